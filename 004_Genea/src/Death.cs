/*
 * Models a death as an individual event with one participant, mapped to the events table and
 * serialized as IndividualEvent XML. The participant is held either as an id or as a loaded
 * Individual: IndividualId prefers the loaded object's id, and Individual loads lazily through
 * ImExportManager from the stored id. Setters compare with the current value before writing, then
 * fire a participant or data change event. Methods taking an individual check it against the
 * participant and throw InternalException on a mismatch, while the CanChange members answer false
 * instead.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using Genea.ImExport.Database;

namespace Genea
{
	/// <summary>
	/// Articulates the death of an individual.
	/// </summary>
	[Table("events")]
	[XmlRoot("IndividualEvent")]
	public class Death: IndividualEvent, IChangeAddress, IChangeOccupation
	{
		private long individualId;
		private Individual individual;
		
		private string address;
		private string cause;
		private string occupation;
		
		public Death()
		: base()
		{
		}
		
		[Column("person_id", 0L)]
		[XmlElement("IndividualId")]
		public long IndividualId {
			// The loaded individual wins over the stored id, so reading the id does not trigger a
			// load.
			get { 
				if (individual != null) {
					return individual.Id;
				}
				return individualId;
			}
			set { 
				if (IndividualId == value) return;
				
				long oldIndiId = IndividualId;
				
				// The cached individual is dropped so that the next Individual read loads the one
				// with the new id.
				individualId = value;
				individual = null;

				fireParticipantChangedEvent(oldIndiId, value);
			}
		}
		
		[XmlIgnore]
		public Individual Individual {
			get { 
				// Lazy load: the first read after the id changes costs one load through
				// ImExportManager.
				if (individual == null) {
					individual = ImExport.ImExportManager.Manager.LoadIndividual(individualId);
				}
				return individual;
			}
			set { 
				if (value == null)
					value = Individual.UnknownIndividual;
				// Reading this.Individual here loads the old participant if needed, so the event
				// receives the old object.
				if (this.Individual == value)
					return;
				
				Individual oldIndividual = this.Individual;
				
				individual = value;
				individualId = value.Id;
				
				fireParticipantChangedEvent(oldIndividual, value);
			}
		}
		
		[Column("address", "")]
		[XmlElement("Address")]
		public string Address {
			// The setter compares against this getter, so a stored null counts as an empty string,
			// and setting an equal string fires no event.
			get { return address != null ? address : ""; }
			set { 
				if (!Address.Equals(value)) {
					address = value;
					fireDataChangedEvent();
				}
			}
		}
		
		[Column("cause", "")]
		[XmlElement("Cause")]
		public string Cause {
			get { return cause != null ? cause : ""; }
			set { 
				if (!Cause.Equals(value)) {
					cause = value;
					fireDataChangedEvent();
				}
			}
		}
		
		[Column("new_occupation", "")]
		[XmlElement("Occupation")]
		public string Occupation {
			get { return occupation != null ? occupation : ""; }
			set { 
				if (!Occupation.Equals(value)) {
					occupation = value;
					fireDataChangedEvent();
				}
			}
		}
		
		/// <summary>
		/// DatabaseImporter strips the quotes when matching result columns to properties. This
		/// property has no setter, so loading skips it and the class alone fixes the type.
		/// </summary>
		[Column("\"type\"", EventTypes.None, false)]
		[XmlIgnore]
		public override EventTypes EventType {
			get { return EventTypes.Death; }
		}
		
		[XmlIgnore]
		public override string EventTypeLocalized {
			get {
				return LibMessages.Death;
			}
		}

		private static readonly Death unknownDeath;
		[XmlIgnore]
		public static Death UnknownDeath {
			get { return unknownDeath; }
		}
		[XmlIgnore]
		public override IndividualEvent UnknownValue {
			get { return UnknownDeath; }
		}
		
		/// <summary>
		/// Built once per type, so UnknownDeath and UnknownValue return the same shared instance.
		/// </summary>
		static Death()
		{
			unknownDeath = new Death();
		}
		
		public override object Clone()
		{
			Death death = new Death();
			CopyTo(death);
			return death;
		}
		
		public override void CopyTo(IndividualEvent IEvent)
		{
			base.CopyTo(IEvent);
			Death death = IEvent as Death;
			death.Address = Address;
			death.Cause = Cause;
			death.Occupation = Occupation;
			// Copies the loaded object when there is one, otherwise just the id, so copying does
			// not force the participant to load.
			if (individual != null) {
				death.Individual = Individual;
			} else {
				death.IndividualId = IndividualId;
			}
		}
		
		/// <summary>
		/// gets an order number that can be used to sort
		/// an event in an relative manner.
		/// Greater numbers are later in time.
		/// </summary>
		public override int GetOrderNumber(Individual Indi)
		{
			// Comparing with this.Individual loads the participant if it is not loaded yet; any
			// other individual throws.
			if (Indi.Equals(this.Individual)) {
				// after a divorce, before the funeral
				return 1100;
			} else {
				throw new InternalException("person mismatch");
			}
		}
		
		public override bool IsActiveParticipant(Individual Individual)
		{
			if (Individual.Equals(this.Individual)) {
				return true;
			} else {
				throw new InternalException("person mismatch");
			}
		}
		
		[XmlIgnore]
		public override IEnumerable<Individual> Participants {
			get { 
				yield return this.Individual;
			}
		}
		
		[XmlIgnore]
		public override IEnumerable<long> ParticipantIds {
			get { 
				yield return IndividualId;
			}
		}
		
		public override void ReplaceIndividual(Individual Indi1, Individual Indi2)
		{
			if (this.Individual.Equals(Indi1)) {
				this.Individual = Indi2;
			}
		}
		
		public override void ReplaceIndividualId(long Id1, long Id2)
		{
			// Works on ids alone and goes through the IndividualId setter, so a replacement fires
			// the participant event without loading anyone.
			if (IndividualId.Equals(Id1)) {
				IndividualId = Id2;
			}
		}
		
		public override IEnumerable<RelatedPerson> GetRelations(Individual Individual)
		{
			// Because this is an iterator, the check runs only when the caller starts enumerating
			// the result, not at the call itself.
			if (!Individual.Equals(this.Individual)) {
				throw new InternalException("person mismatch");
			}
			
			// no relations from a death.
			yield break;
		}
		
		#region IChangeAddress, IChangeOccupation
		string IChangeAddress.GetNewAddress(Individual Individual)
		{
			if (!this.Individual.Equals(Individual))
				throw new InternalException("person mismatch");
			return Address;
		}
		
		void IChangeAddress.SetNewAddress(Individual Individual, string NewAddress)
		{
			if (!this.Individual.Equals(Individual))
				throw new InternalException("person mismatch");
			Address = NewAddress;
		}
		
		/// <summary>
		/// Answers false for another individual, where the getter and setter throw.
		/// </summary>
		bool IChangeAddress.CanChangeAddress(Individual Individual)
		{
			return Individual.Equals(this.Individual);
		}
		
		string IChangeOccupation.GetNewOccupation(Individual Individual)
		{
			if (!this.Individual.Equals(Individual))
				throw new InternalException("person mismatch");
			return Occupation;
		}
		
		void IChangeOccupation.SetNewOccupation(Individual Individual, string NewOccupation)
		{
			if (!this.Individual.Equals(Individual))
				throw new InternalException("person mismatch");
			Occupation = NewOccupation;
		}
		
		bool IChangeOccupation.CanChangeOccupation(Individual Individual)
		{
			return Individual.Equals(this.Individual);
		}
		#endregion
		
		public override bool Equals(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj mustn't be null");
			
			Death other = obj as Death;
			if (other == null)
				return false;
			
			if (!base.Equals(other))
				return false;
			
			// Compared by id, which avoids loading the participant of either object.
			if (!IndividualId.Equals(other.IndividualId))
				 return false;
			
			return Address.Equals(other.Address) && Cause.Equals(other.Cause) && Occupation.Equals(other.Occupation);
		}
		
		public override int GetHashCode()
		{
			// Deaths equal under this Equals are also equal under base.Equals, so the base hash
			// stays consistent with it.
			return base.GetHashCode();
		}
		
		public override string ToString(Individual Indi)
		{
			if (Indi.Equals(this.Individual)) {
				return string.Format(LibMessages.DeathFormat, this.Individual);
			} else {
				throw new InternalException("person mismatch");
			}
		}
		
		public override string ToString()
		{
			return LibMessages.DeathIndividualFormat;
		}
	}
}
