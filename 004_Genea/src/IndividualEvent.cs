using System;
using System.Collections.Generic;
using Genea;
using Genea.ImExport.Database;
using System.Xml;
using System.Xml.Serialization;

namespace Genea
{
	[XmlInclude(typeof(Birth))]
	[XmlInclude(typeof(Marriage))]
	[XmlInclude(typeof(Death))]
	[XmlInclude(typeof(Adoption))]
	[XmlInclude(typeof(Baptism))]
	[XmlInclude(typeof(ChangeOccupation))]
	[XmlInclude(typeof(Divorce))]
	[XmlInclude(typeof(Funeral))]
	[XmlInclude(typeof(Relocation))]
	[XmlInclude(typeof(Renaming))]
	[Table("events")]
	[SubclassSelector(typeof(IndividualEventSubclassSelector))]
	public abstract class IndividualEvent : OwnedObject<IndividualEvent>, IImExportable<IndividualEvent>, ICloneable, IComparable<IndividualEvent>
	{
		public abstract EventTypes EventType
		{ get; }

		public abstract string EventTypeLocalized
		{ get; }

		public abstract IndividualEvent UnknownValue
		{ get; }

		public abstract object Clone();

		/// <summary>
		/// Determines the order number of a person in this event. Returns
		/// 0 for a person not participating in this event.
		/// </summary>
		/// <param name="Indi"></param>
		/// <returns></returns>
		public abstract int GetOrderNumber(Individual Indi);


		/// <summary>
		/// Returns the participants of an event in a given order. Returns an empty list if nothing is known.
		/// </summary>
		/// <returns></returns>
		public abstract IEnumerable<Individual> Participants
		{ get; }

		public abstract IEnumerable<long> ParticipantIds
		{ get; }


		#region methods to replace individuals
		/// <summary>
		/// replaces Indi1 by Indi2 and vice versa
		/// </summary>
		/// <param name="Indi1"></param>
		/// <param name="Indi2"></param>
		public abstract void ReplaceIndividual(Individual Indi1, Individual Indi2);

		/// <summary>
		/// replaces Id1 by Id2 and vice versa
		/// </summary>
		/// <param name="Id1"></param>
		/// <param name="Id2"></param>
		public abstract void ReplaceIndividualId(long Id1, long Id2);

		#endregion

		/// <summary>
		/// Gets the persons that are related to the given person. A relation
		/// implies every person the two persons are bound to in this relation.
		/// E.g. birth between boy and mother, between boy and father. As
		/// the father and the mother do not have a relation to one another they
		/// shouldn't be returned.
		/// Some are never related to the given person: e.g. a witness in a
		/// marriage.
		/// </summary>
		/// <param name="Individual"></param>
		/// <returns></returns>
		public abstract IEnumerable<RelatedPerson> GetRelations(Individual Individual);

		/// <summary>
		/// Was a person an active participant of the event. I.e. the person formed
		/// the event e.g. bride and groom or a child or a person that got named (renaming)
		/// </summary>
		public abstract bool IsActiveParticipant(Individual Individual);


		#region events


		public event SimpleEventHandler<IndividualEvent, IndividualChangedEventArgs> ParticipantChanged;

		public event SimpleEventHandler<IndividualEvent, EventArgs> DateChanged;


		public event SimpleEventHandler<IndividualEvent, EventArgs> DataChanged;


		#endregion

		#region fields

		private long id;
		[XmlAttribute("Id")]
		public long Id
		{
			get { return id; }
			set { id = value; }
		}

		private string number;
		[Column("number", "")]
		[XmlAttribute("Number")]
		public string Number
		{
			get { return number; }
			// Trims on set; a null value throws.
			set { number = value.Trim(); }
		}

		private Date date;
		[XmlIgnore]
		public Date Date
		{
			get { return date; }
			set
			{
				// No event when the date is unchanged. date is compared through Equals, so the
				// Date type must allow this on its default value.
				if (date.Equals(value))
					return;
				date = value;

				// Fires DateChanged and then DataChanged.
				this.fireDateChangedEvent();
			}
		}

		/// <summary>
		/// Stored as the date's database string; setting it converts back through the explicit Date
		/// cast.
		/// </summary>
		[Column("\"date\"", "00000000")]
		[XmlElement("Date")]
		public string DateDBString
		{
			get { return this.Date.ToDBString(); }
			set
			{
				this.Date = (Date)value;
			}
		}

		private string description;
		[Column("description", "")]
		[XmlElement("Description")]
		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		[XmlAttribute("Type")]
		public string EventTypeType
		{
			get { return this.EventType.ToString(); }
		}
		#endregion

		protected IndividualEvent()
		{
			this.Id = 0;
			// Date first, since the setter reads the current date; Number and Description get
			// empty strings so Equals never meets null.
			this.Date = Date.UnknownDate;
			this.Description = "";
			this.Number = "";
		}

		public virtual void CopyTo(IndividualEvent IEvent)
		{
			IEvent.Date = this.Date;
			IEvent.Description = this.Description;
			IEvent.Number = this.Number;
		}

		#region overridden methods
		public override bool Equals(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj mustn't be null");

			IndividualEvent ievent = obj as IndividualEvent;
			if (ievent == null)
				return false;

			if (!this.Date.Equals(ievent.Date))
				return false;

			if (!this.Description.Equals(ievent.Description))
				return false;

			if (!this.Number.Equals(ievent.Number))
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion

		public virtual string ToString(Individual Indi)
		{
			return this.ToString();
		}

		#region IComparable<IndividualEvent> Members

		/// <summary>
		/// Compares two events according to their date in ascending order. If the dates are equal
		/// or unknown, the events are compared by the order number of a participant they have in common.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(IndividualEvent other)
		{
			if (other == null)
				return 1;
			if (object.ReferenceEquals(this, other))
				return 0;

			//compare by dates (ascending) if both are known
			if (!this.Date.Equals(Date.UnknownDate) && !other.Date.Equals(Date.UnknownDate))
			{
				int result = (this.Date.CompareTo(other.Date));
				if (result != 0)
					return result;
			}

			Individual Indi = null;

			// The break leaves only the inner loop, so a later shared participant replaces an
			// earlier one and the last match is used.
			foreach (Individual I in Participants)
				foreach (Individual P in other.Participants)
					if (I.Equals(P))
					{
						Indi = I;
						break;
					}
			// Two events with no known date pair and no shared participant cannot be ordered and
			// throw.
			if (Indi == null)
				throw new InternalException("the events don't have a common participant, nor do both have a date");
			return this.compareTo(other, Indi);
		}

		/// <summary>
		/// Compares two events by date and, if that doesn't decide, by the order number of the given participant.
		/// </summary>
		private int compareTo(IndividualEvent other, Individual Indi)
		{
			if (object.ReferenceEquals(this, other))
				return 0;

			//compare by dates (ascending) if both are known
			if (!this.Date.Equals(Date.UnknownDate) && !other.Date.Equals(Date.UnknownDate))
			{
				int result = (this.Date.CompareTo(other.Date));
				if (result != 0)
					return result;
			}

			if (Indi == null)
				throw new ArgumentNullException("Indi");
			// A participant missing from an event has order number 0 and sorts first.
			return (this.GetOrderNumber(Indi).CompareTo(other.GetOrderNumber(Indi)));
		}
		#endregion

		#region events firing
		protected void fireParticipantChangedEvent(Individual OldParticipant, Individual NewParticipant)
		{
			if (this.ParticipantChanged != null)
				this.ParticipantChanged(this, new IndividualChangedEventArgs(OldParticipant, NewParticipant));
		}

		/// <summary>
		/// The ids are not passed on; only DataChanged fires, and ParticipantChanged does not.
		/// </summary>
		protected void fireParticipantChangedEvent(long OldParticipantId, long NewParticipantId)
		{
			this.fireDataChangedEvent();
		}

		private void fireDateChangedEvent()
		{
			if (this.DateChanged != null)
				this.DateChanged(this, new EventArgs());

			this.fireDataChangedEvent();
		}

		protected void fireDataChangedEvent()
		{
			if (this.DataChanged != null)
				this.DataChanged(this, new EventArgs());
		}
		#endregion
	}
}
