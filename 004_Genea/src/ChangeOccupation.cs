/*
 * Models one person's change of occupation as an individual event stored in the events table and
 * serialized as XML. The event refers to its person either by a loaded Individual or by a bare id.
 * Setting the id drops the cached Individual, and reading Individual loads it by id through
 * ImExportManager on first use. Occupation and Cause read as an empty string when unset, and every
 * real change raises a data or participant change event. The person-checked members throw an
 * InternalException when asked about anyone but the event's own individual.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;

using Genea.Tools;

namespace Genea
{
    [ImExport.Database.Table("events")]
    [XmlRoot("IndividualEvent")]
    public class ChangeOccupation : IndividualEvent, IChangeOccupation
    {
        /// <summary>
        /// Shared placeholder returned by UnknownValue. It is built by the default constructor, so
        /// it has empty texts and IndividualId 0.
        /// </summary>
        static private ChangeOccupation unknownOccupationChange;

        static ChangeOccupation()
        {
            unknownOccupationChange = new ChangeOccupation();
        }
        public ChangeOccupation()
        {
            // Through the setters these are no-ops on a fresh instance. The getters already yield
            // "" for null fields, so nothing is stored and no event fires.
            Occupation = "";
            Cause = "";
        }

        long individualId;
        Individual individual;
        string occupation;
        string cause;

        [ImExport.Database.Column("person_id", 0L)]
        [XmlElement("IndividualId")]
        public long IndividualId
        {
            get
            {
                // A loaded Individual takes precedence; the stored id is only used while nothing
                // is cached.
                if (individual != null)
                    return individual.Id;
                else
                    return individualId;
            }
            set
            {
                if (value == IndividualId)
                    return;
                if (IndividualId == value)
                    return;
                long oldValue = IndividualId;
                individualId = value;
                // Clearing the cached Individual makes the next Individual read load the person
                // for the new id.
                individual = null;
                fireParticipantChangedEvent(oldValue, value);
            }
        }

        [XmlIgnore]
        public Individual Individual
        {
            get
            {
                // Lazy load: the first read fetches the person for individualId and caches it. As
                // a result, reading Individual, ToString or Participants can reach the
                // import/export store.
                if (individual == null)
                    individual = Genea.ImExport.ImExportManager.Manager.LoadIndividual(individualId);
                return individual;
            }
            set
            {
                // Null becomes the unknown individual. The comparison that follows is by reference
                // and may itself trigger the lazy load.
                if (value == null)
                    value = Individual.UnknownIndividual;
                if (this.Individual == value)
                    return;
                Individual oldValue = this.Individual;
                individual = value;
                individualId = value.Id;
                fireParticipantChangedEvent(oldValue, value);
            }
        }

        [ImExport.Database.Column("new_occupation", "")]
        [XmlElement("Occupation")]
        public string Occupation
        {
            get
            {
                if (occupation != null)
                    return occupation;
                else
                    return "";
            }
            set
            {
                // Compares against the getter, so setting null on an unset field counts as a
                // change and fires. Null is then stored, while later reads still give "".
                if (!Occupation.Equals(value))
                {
                    occupation = value;
                    fireDataChangedEvent();
                }
            }
        }

        [XmlElement("Cause")]
        [ImExport.Database.Column("cause", "")]
        public string Cause
        {
            get
            {
                if (cause != null)
                    return cause;
                else
                    return "";
            }
            set
            {
                if (!Cause.Equals(value))
                {
                    cause = value;
                    fireDataChangedEvent();
                }
            }
        }

        [XmlIgnore]
        static public ChangeOccupation UnknownChangeOccupation
        {
            get { return ChangeOccupation.unknownOccupationChange; }
        }

        [XmlIgnore]
        public override IndividualEvent UnknownValue
        {
            get { return ChangeOccupation.UnknownChangeOccupation; }
        }

        /// <summary>
        /// Art des Ereignisses, z.B. Geburt/Tod/Hochzeit
        /// </summary>
        [ImExport.Database.Column("\"type\"", EventTypes.None, false)]
        [XmlIgnore]
        public override EventTypes EventType
        {
            get { return EventTypes.ChangeOccupation; }
        }

        [XmlIgnore]
        public override string EventTypeLocalized
        {
            get { return LibMessages.ChangeOccupation; }
        }

        string IChangeOccupation.GetNewOccupation(Individual Individual)
        {
            if (!this.Individual.Equals(Individual))
                throw new InternalException("person mismatch");
            return this.Occupation;
        }
        void IChangeOccupation.SetNewOccupation(Individual Individual, string NewOccupation)
        {
            if (!this.Individual.Equals(Individual))
                throw new InternalException("person mismatch");
            this.Occupation = NewOccupation;
        }


        /// <summary>
        /// kopiert alle Daten von this nach IEvent
        /// </summary>
        /// <param name="IEvent">Ziel des Kopiervorgangs</param>
        public override void CopyTo(IndividualEvent IEvent)
        {
            base.CopyTo(IEvent);
            // The target must be a ChangeOccupation. Any other IndividualEvent leaves c null, and
            // the next line throws a NullReferenceException.
            ChangeOccupation c = IEvent as ChangeOccupation;
            c.Cause = this.Cause;
            // Copies the Individual only when it is already loaded; otherwise just the id is
            // passed, so copying never triggers a load.
            if (individual != null)
                c.Individual = this.Individual;
            else
                c.IndividualId = this.IndividualId;
            c.Occupation = this.Occupation;
        }

        /// <summary>
        /// vergleicht, ob obj das gleiche ist wie this
        /// </summary>
        /// <param name="obj">das Vergleichsobjekt</param>
        /// <returns>true, wenn die beiden Ereignisse gleich sind</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj mustn't be null");
            ChangeOccupation c = obj as ChangeOccupation;
            if (c == null) return false;
            // Equal only if the base data, participant id, cause and occupation all match; the id
            // comparison does not load the person.
            if (base.Equals(c))
                if (this.IndividualId.Equals(c.IndividualId))
                    if (this.Cause.Equals(c.Cause))
                        if (this.Occupation.Equals(c.Occupation))
                            return true;
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Erstellt eine vollkommene Kopie von this
        /// </summary>
        /// <returns>eine Kopie</returns>
        public override object Clone()
        {
            // A fresh instance filled through CopyTo; a loaded Individual is shared by reference
            // with the copy.
            ChangeOccupation c = new ChangeOccupation();
            this.CopyTo(c);
            return c;
        }

        public override string ToString()
        {
            return String.Format(LibMessages.ChangeOccupationFormat, this.Individual, Occupation);
        }

        public override string ToString(Individual Indi)
        {
            if (!Indi.Equals(this.Individual))
                throw new InternalException("person mismatch");
            return String.Format(LibMessages.ChangeOccupationIndividualFormat, Occupation);
        }

        [XmlIgnore]
        public override IEnumerable<Individual> Participants
        {
            get
            {
                // Iterator: the single participant is produced, and loaded if needed, only when
                // enumeration starts.
                yield return this.Individual;
            }
        }

        [XmlIgnore]
        public override IEnumerable<long> ParticipantIds
        {
            get
            {
                // Yields the id without loading the person.
                yield return this.IndividualId;
            }
        }

        public override void ReplaceIndividual(Individual Indi1, Individual Indi2)
        {
            // Reference comparison against the current Individual. Indi2 goes through the setter,
            // so null becomes the unknown individual and a participant change fires if the value
            // differs.
            if (Individual == Indi1)
                Individual = Indi2;
        }
        public override void ReplaceIndividualId(long Id1, long Id2)
        {
            if (IndividualId == Id1)
                IndividualId = Id2;
        }

        public override IEnumerable<RelatedPerson> GetRelations(Individual Individual)
        {
            // Because this is an iterator, the mismatch check runs only once the result is
            // enumerated, not at the call; a matching person gets no relations.
            if (!Individual.Equals(this.Individual))
                throw new InternalException("person mismatch");
            yield break;
        }

        public override int GetOrderNumber(Individual Indi)
        {
            // Fixed order value for this event type's own participant; any other person throws.
            if (Indi.Equals(Individual))
                return 400;
            else
                throw new InternalException("person mismatch");
        }

        /// <summary>
        /// Gibt an, ob die übergebene Person aktiv an dem genealogischen Ereignis teilnimmt.
        /// </summary>
        /// <param name="Individual">die zu prüfende Person</param>
        /// <returns>true, wenn die Person die Teilnehmerin des Ereignisses ist</returns>
        public override bool IsActiveParticipant(Individual Individual)
        {
            // Never returns false: the only participant is active, and any other person throws.
            if (Individual.Equals(this.Individual))
                return true;
            else
                throw new InternalException("person mismatch");
        }
        bool IChangeOccupation.CanChangeOccupation(Individual Individual)
        {
            // Unlike the other person checks, a mismatch gives false here instead of throwing.
            if (Individual.Equals(this.Individual))
                return true;
            else
                return false;
        }
    }
}
