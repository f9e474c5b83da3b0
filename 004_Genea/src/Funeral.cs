using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using Genea.ImExport.Database;

namespace Genea
{
	/// <summary>
	/// Articulates an funeral.
	/// </summary>
	[Table("events")]
	[XmlRoot("IndividualEvent")]
	public class Funeral: IndividualEvent
	{
		/// <summary>
		/// The id and the loaded person are kept side by side; a loaded person wins, and its id is
		/// returned in place of the stored id.
		/// </summary>
		private long individualId;
		private Individual individual;
		
		private FuneralType type;
		private string address;
		
		private long executingPersonId;
		private Individual executingPerson;
		
		public Funeral()
		: base()
		{
		}
		
		[Column("person_id", 0L)]
		[XmlElement("IndividualId")]
		public long IndividualId {
			get { 
				if (individual != null) {
					return individual.Id;
				}
				return individualId;
			}
			set { 
				// Setting the same id again returns early, so no change event is raised.
				if (value == IndividualId) return;
				if (IndividualId == value) return;
				
				long oldIndiId = IndividualId;
				
				individualId = value;
				// The cached person is dropped so the next read loads the person for the new id.
				individual = null;

				fireParticipantChangedEvent(oldIndiId, value);
			}
		}
		
		[XmlIgnore]
		public Individual Individual {
			get { 
				if (individual == null) {
					// Loaded lazily on first read and cached; an id of 0 is still passed to the
					// loader.
					individual = ImExport.ImExportManager.Manager.LoadIndividual(individualId);
				}
				return individual;
			}
			set { 
				// Null is stored as the unknown individual, so the getter never returns null after
				// a set.
				if (value == null)
					value = Individual.UnknownIndividual;
				// Reading the property here may trigger the lazy load before the comparison.
				if (this.Individual == value)
					return;
				
				Individual oldIndividual = this.Individual;
				
				individual = value;
				// The id follows the assigned person so both fields stay consistent.
				individualId = value.Id;
				
				fireParticipantChangedEvent(oldIndividual, value);
			}
		}
		
		[Column("executing_person_id", 0L)]
		[XmlElement("ExecutingPersonId")]
		public long ExecutingPersonId {
			get { 
				if (executingPerson != null) {
					return executingPerson.Id;
				}
				return executingPersonId;
			}
			set { 
				if (value == ExecutingPersonId) return;
				if (ExecutingPersonId == value) return;
				
				long oldExecutingPersonId = ExecutingPersonId;
				
				executingPersonId = value;
				executingPerson = null;

				fireParticipantChangedEvent(oldExecutingPersonId, value);
			}
		}
		
		[XmlIgnore]
		public Individual ExecutingPerson {
			get { 
				if (executingPerson == null) {
					// Same lazy load and caching as for the funeral's own individual.
					executingPerson = ImExport.ImExportManager.Manager.LoadIndividual(executingPersonId);
				}
				return executingPerson;
			}
			set { 
				if (value == null)
					value = Individual.UnknownIndividual;
				if (ExecutingPerson == value)
					return;
				
				Individual oldExecutingPerson = ExecutingPerson;
				executingPerson = value;
				executingPersonId = value.Id;
				
				fireParticipantChangedEvent(oldExecutingPerson, executingPerson);
			}
		}
		
		[Column("address", "")]
		[XmlElement("Address")]
		public string Address {
			get {
				// Null is reported as an empty string, so the Equals call in the setter always has
				// a receiver.
				if (address != null)
					return address;
				else
					return "";
			}
			set { 
				// Assigning null when the stored value is null still raises a change event,
				// because "" differs from null.
				if (!Address.Equals(value)) {
					address = value;
					fireDataChangedEvent();
				}
			}
		}
		
		[Column("specification", FuneralType.Unknown)]
		[XmlIgnore]
		public FuneralType Type {
			get { return type; }
			set { 
				if (!Type.Equals(value)) {
					type = value;
					fireDataChangedEvent();
				}
			}
		}
		
		[XmlElement("Type")]
		public string TypeString {
			get { return type.ToString(); }
			// Enum.Parse throws for a name that is not a FuneralType member; the Type setter
			// raises the change event.
			set { Type = (FuneralType)Enum.Parse(typeof(FuneralType), value); }
		}
		
		/// <summary>
		/// EventType has no setter and always returns Funeral; the false argument appears to mark
		/// the column as handled differently on save.
		/// </summary>
		[Column("\"type\"", EventTypes.None, false)]
		[XmlIgnore]
		public override EventTypes EventType {
			get { return EventTypes.Funeral; }
		}
		
		[XmlIgnore]
		public override string EventTypeLocalized {
			get {
				return LibMessages.Funeral;
			}
		}

		private static readonly Funeral unknownFuneral;
		[XmlIgnore]
		public static Funeral UnknownFuneral {
			get { return unknownFuneral; }
		}
		[XmlIgnore]
		public override IndividualEvent UnknownValue {
			get { return UnknownFuneral; }
		}
		
		/// <summary>
		/// The shared unknown instance is created once, when the type is first used.
		/// </summary>
		static Funeral()
		{
			unknownFuneral = new Funeral();
		}
		
		public override object Clone()
		{
			Funeral funeral = new Funeral();
			CopyTo(funeral);
			return funeral;
		}
		
		public override void CopyTo(IndividualEvent IEvent)
		{
			base.CopyTo(IEvent);
			// The cast yields null for a non-Funeral target, and the next line then throws a
			// NullReferenceException.
			Funeral funeral = IEvent as Funeral;
			funeral.Address = Address;
			funeral.Type = Type;
			// A loaded person is copied as the object and only an id is copied as the id, so the
			// copy does not force a load.
			if (individual != null) {
				funeral.Individual = Individual;
			} else {
				funeral.IndividualId = IndividualId;
			}
			if (executingPerson != null) {
				funeral.ExecutingPerson = ExecutingPerson;
			} else {
				funeral.ExecutingPersonId = ExecutingPersonId;
			}
		}
		
		/// <summary>
		/// gets an order number that can be used to sort
		/// an event in an relative manner.
		/// Greater numbers are later in time.
		/// This method should be implemented efficiently
		/// because it's used in a sorting operation a lot.
		/// </summary>
		public override int GetOrderNumber(Individual Indi)
		{
			if (Indi.Equals(this.Individual)) {
				// The buried person sorts at a fixed position; the executing person sorts last, at
				// int.MaxValue.
				return 1200;
			} else if (Indi.Equals(this.ExecutingPerson)) {
				return int.MaxValue;
			} else {
				throw new InternalException("person mismatch");
			}
		}
		
		/// <summary>
		/// gets wether an individual is an active
		/// participant in this individual event.
		/// "Active" means "involved in creating this event"
		/// </summary>
		/// <param name="Individual">the individual to check</param>
		/// <returns>true if the given individual is an active
		/// participant in this individual event.</returns>
		public override bool IsActiveParticipant(Individual Individual)
		{
			// Only the buried person counts as active; the executing person takes part passively.
			if (Individual.Equals(this.Individual)) {
				return true;
			} else if (Individual.Equals(this.ExecutingPerson)) {
				return false;
			} else {
				throw new InternalException("person mismatch");
			}
		}
		
		/// <summary>
		/// gets a list of all participants that are
		/// involved in this individual event
		/// </summary>
		[XmlIgnore]
		public override IEnumerable<Individual> Participants {
			get { 
				// Both participants are loaded; either may be the unknown individual.
				yield return this.Individual;
				yield return ExecutingPerson;
			}
		}
		
		/// <summary>
		/// gets a list of all participant ids that are
		/// involved in this individual event
		/// </summary>
		[XmlIgnore]
		public override IEnumerable<long> ParticipantIds {
			get { 
				yield return IndividualId;
				yield return ExecutingPersonId;
			}
		}
		
		/// <summary>
		/// replaces all occurences of Indi1 with Indi2
		/// in this indiviual event.
		/// </summary>
		/// <param name="Indi1">Individual to replace</param>
		/// <param name="Indi2">Individual to use instead</param>
		public override void ReplaceIndividual(Individual Indi1, Individual Indi2)
		{
			if (this.Individual.Equals(Indi1)) {
				this.Individual = Indi2;
			}
			
			if (ExecutingPerson.Equals(Indi1)) {
				ExecutingPerson = Indi2;
			}
		}
		
		/// <summary>
		/// replaces all occurences of an individual of Id1 with an individual of id Id2
		/// in this indiviual event.
		/// </summary>
		/// <param name="Id1">Id of Individual to replace</param>
		/// <param name="Id2">Id of individual to use instead</param>
		public override void ReplaceIndividualId(long Id1, long Id2)
		{
			if (IndividualId.Equals(Id1)) {
				IndividualId = Id2;
			}
			
			if (ExecutingPersonId.Equals(Id1)) {
				ExecutingPersonId = Id2;
			}
		}
		
		/// <summary>
		/// Gets a list relations from Individual to others
		/// </summary>
		/// <param name="Individual">Individual of whom to list relations</param>
		/// <returns>a list of persons that hava a relation to this individual</returns>
		public override IEnumerable<RelatedPerson> GetRelations(Individual Individual)
		{
			// The check runs only once enumeration starts, because the method is an iterator.
			if (!Individual.Equals(this.Individual) && !Individual.Equals(this.ExecutingPerson)) {
				throw new InternalException("person mismatch");
			}
			
			// no relations from a funeral.
			yield break;
		}
		
		public override bool Equals(object obj)
		{
			// A null argument throws instead of returning false, which differs from the usual
			// Equals contract.
			if (obj == null)
				throw new ArgumentNullException("obj mustn't be null");
			
			Funeral other = obj as Funeral;
			if (other == null)
				return false;
			
			if (!base.Equals(other))
				return false;
			
			// Participants are compared by id, so loaded and unloaded persons with the same id are
			// equal.
			if (!IndividualId.Equals(other.IndividualId))
				 return false;
			
			if (!ExecutingPersonId.Equals(other.ExecutingPersonId))
				 return false;
			
			return true;
		}
		
		public override string ToString(Individual Indi)
		{
			if (Indi.Equals(this.Individual)) {
				return string.Format(Genea.LibMessages.FuneralFormat, this.Individual);
			} else if (Indi.Equals(ExecutingPerson)) {
				// The executing person gets no text for this event.
				return "";
			} else {
				throw new InternalException("person mismatch");
			}
		}
		
		public override string ToString()
		{
			return LibMessages.FuneralFormatIndividual;
		}
	}
}
