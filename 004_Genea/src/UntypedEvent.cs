/*
 * Models an individual event of no specific type that refers to up to three people by id only: the
 * individual, the father and the mother. Because it holds ids and no Individual objects,
 * Participants and ReplaceIndividual do nothing, while ParticipantIds and ReplaceIndividualId work
 * on the ids. Equals treats the event as a pattern: each non-zero id must match the corresponding
 * id taken from the other event, and zero ids match anything.
 */
using System;
using System.Collections.Generic;
using Genea.ImExport;
using Genea.ImExport.Database;
using System.Xml.Serialization;

namespace Genea
{
	/// <summary>
	/// This class represents an event with some unknown type
	/// </summary>
	public class UntypedEvent : IndividualEvent
	{
		/// <summary>
		/// returns EventTypes.None
		/// </summary>
        [Column("\"type\"", EventTypes.None, false)]
        public override EventTypes EventType
        {
            get { return EventTypes.None; }
        }
		/// <summary>
		/// returns an empty string
		/// </summary>
		[XmlIgnore]
        public override string EventTypeLocalized
        {
            get { return ""; }
        }

        public override IndividualEvent UnknownValue
        {
            // Each call returns a fresh instance with all three ids zero.
            get { return new UntypedEvent(); }
        }

        public override object Clone()
        {
            // Copies only the three ids; no other properties are set on the new instance.
            return new UntypedEvent() { IndividualId = IndividualId, FatherId = FatherId, MotherId = MotherId };
        }
        //================================================================================
        // IndividualEvent-Specific
        //================================================================================

        private long individualId;

        [Column("person_id", 0L)]
        public long IndividualId
        {
            get { return individualId; }
            set { individualId = value; }
        }

        private long fatherId;

        [Column("father_id", 0L)]
        public long FatherId
        {
            get { return fatherId; }
            set { fatherId = value; }
        }

        private long motherId;

        [Column("mother_id", 0L)]
        public long MotherId
        {
            get { return motherId; }
            set { motherId = value; }
        }

        public override IEnumerable<Individual> Participants
        {
            get { yield break; }
        }

        public override IEnumerable<long> ParticipantIds
        {
            get
            {
                // Yields all three slots in the order father, mother, individual, including slots
                // that are still zero.
                yield return FatherId;
                yield return MotherId;
                yield return IndividualId;
            }
        }

        public override void ReplaceIndividual(Individual Indi1, Individual Indi2)
        {

        }

        public override void ReplaceIndividualId(long Id1, long Id2)
        {
            // Only the first slot holding Id1 is changed, checked in the order father, mother,
            // individual; if the same id sits in two slots, the later one keeps it.
            if (FatherId.Equals(Id1))
            {
                FatherId = Id2;
            }
            else if (MotherId.Equals(Id1))
            {
                MotherId = Id2;
            }
            else if (IndividualId.Equals(Id1))
            {
                IndividualId = Id2;
            }
        }

        public override IEnumerable<RelatedPerson> GetRelations(Individual Individual)
        {
            // Only the event's own individual may be asked; any other individual raises
            // InternalException, and a match yields no relations.
            if (!Individual.Id.Equals(IndividualId))
            {
                throw new InternalException("person mismatch");
            }
            yield break;
        }


        public override int GetOrderNumber(Individual Indi)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override bool IsActiveParticipant(Individual Individual)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException();
            }

            IndividualEvent Ereignis2 = obj as IndividualEvent;
            // Objects that are not events compare unequal.
            if (Ereignis2 == null)
            {
                return false;
            }

            // Slots stay zero when the other event's type does not supply them.
            long id1 = 0, id2 = 0, id3 = 0;
            // IChangeParents supplies all three ids, while the single-person event types below
            // fill only the individual slot.
            if (Ereignis2 is IChangeParents)
            {
                IChangeParents Ereignis2K = Ereignis2 as IChangeParents;
                id1 = Ereignis2K.IndividualId;
                id2 = Ereignis2K.FatherId;
                id3 = Ereignis2K.MotherId;
            }
            else if (Ereignis2 is Baptism)
            {
                id1 = (Ereignis2 as Baptism).IndividualId;
            }
            else if (Ereignis2 is Death)
            {
                id1 = (Ereignis2 as Death).IndividualId;
            }
            else if (Ereignis2 is ChangeOccupation)
            {
                // ChangeOccupation is read through its Id property rather than an IndividualId.
                id1 = (Ereignis2 as ChangeOccupation).Id;
            }
            else if (Ereignis2 is Marriage)
            {
                // A marriage fills the father slot with the husband and the mother slot with the
                // wife, leaving the individual slot zero.
                id2 = (Ereignis2 as Marriage).HusbandId;
                id3 = (Ereignis2 as Marriage).WifeId;
            }
            else if (Ereignis2 is Relocation)
            {
                id1 = (Ereignis2 as Relocation).IndividualId;
            }
            else if (Ereignis2 is Renaming)
            {
                id1 = (Ereignis2 as Renaming).IndividualId;
            }
            else if (Ereignis2 is Funeral)
            {
                id1 = (Ereignis2 as Funeral).IndividualId;
            }

            // A zero id on this event acts as a wildcard. For example, with IndividualId 5 and the
            // other ids zero, a Baptism for individual 5 is equal, while a Marriage is not,
            // because its individual slot stays 0.
            if (!this.IndividualId.Equals(0))
            {
                if (!this.IndividualId.Equals(id1))
                {
                    return false;
                }
            }
            if (!this.FatherId.Equals(0))
            {
                if (!this.FatherId.Equals(id2))
                {
                    return false;
                }
            }
            if (!this.MotherId.Equals(0))
            {
                if (!this.MotherId.Equals(id3))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


    }
}
