using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Genea.ImExport;
using Genea.ImExport.Database;

namespace Genea
{
	/// <summary>
	/// Describes a baptism event of a person.
	/// </summary>
	[Table("events")]
	[XmlRoot("IndividualEvent")]
	public class Baptism : IndividualEvent
	{
		#region Fields
		
	    private long individualId;
	    
	    private Individual individual;
	    
	    private long godfatherId;
	    
	    private Individual godfather;
	    
	    private long executingPersonId;
	    
	    private Individual executingPerson;
	    
	    private static readonly Baptism unknownBaptism;
	    
		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Static constructor.
		/// </summary>
		static Baptism()
		{
			// One shared instance serves as the unknown baptism for every caller.
			unknownBaptism = new Baptism();
		}
		#endregion
		
		#region Properties

        /// <summary>
        /// Gets or sets the person who joins the baptism.
        /// </summary>
        [XmlElement("IndividualId")]
        [Column("person_id", 0L)]
        public long IndividualId
        {
            get
            {
                // Once an individual is loaded, its Id wins over the stored id.
                if (individual != null)
                    return individual.Id;
                
                return individualId;
            }
            set
            {
                // The same check appears twice; in both, an unchanged id fires no event.
                if (value == IndividualId)
                    return;
                
                if (IndividualId == value)
                    return; // ID was only temporary
                
                long oldValue = IndividualId;
                individualId = value;
                // The loaded individual is dropped so the getter reloads for the new id.
                individual = null;
                fireParticipantChangedEvent(oldValue, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the person who joins the baptism.
        /// </summary>
        [XmlIgnore]
        public Individual Individual
        {
            get
            {
                // Loads on first access through the global manager; id 0 is still passed to the
                // loader.
                if (individual == null)
                    individual = ImExportManager.Manager.LoadIndividual(individualId);
                return individual;
            }
            set 
            {
                // Null becomes the unknown individual, so the field is never set to null by this
                // setter.
                if (value == null)
                    value = Individual.UnknownIndividual;

                // Reads the getter, which may load from the datasource before comparing.
                if (Individual == value)
                    return;
                
                Individual oldValue = Individual;
                individual = value;
                // The id follows the object so IndividualId and Individual agree.
                individualId = value.Id;
                fireParticipantChangedEvent(oldValue, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the godfathers id.
        /// </summary>
        [Column("witness_id", 0L)]
        [XmlElement("GodfatherId")]
        public long GodfatherId
        {
            get
            {
                // Same lazy rule as IndividualId: a loaded godfather's Id takes priority.
                if (godfather != null)
                    return godfather.Id;
                else
                    return godfatherId;
            }
            set
            {
                if (value == GodfatherId)
                	return;
                if (GodfatherId == value)
                    return; // id was only temporary
                
                long oldValue = GodfatherId;
                godfatherId = value;
                godfather = null;
                // The event carries ids here, while the Godfather setter passes individuals.
                fireParticipantChangedEvent(oldValue, godfatherId);
            }
        }
        
        /// <summary>
        /// Gets or sets the godfather.
        /// </summary>
        [XmlIgnore]
        public Individual Godfather
        {
            get
            {
                // Lazy load like Individual; repeated access after a null result loads again.
                if (godfather == null)
                    godfather = ImExportManager.Manager.LoadIndividual(godfatherId);
                return godfather;
            }
            set
            {
                if (value == null)
                    value = Individual.UnknownIndividual;
                // Compares references, so two equal but separate individuals still count as a
                // change.
                if (Godfather == value)
                    return;
                
                Individual oldValue = Godfather;
                godfather = value;
                godfatherId = value.Id;
                fireParticipantChangedEvent(oldValue, godfather);
            }
        }
        
        /// <summary>
        /// Gets or sets the id of the minister.
        /// </summary>
        [Column("executing_person_id", 0L)]
        [XmlElement("ExecutingPersonId")]
        public long ExecutingPersonId
        {
            get
            {
                // A loaded minister's Id takes priority over the stored id.
                if (executingPerson != null)
                    return executingPerson.Id;
                else
                    return executingPersonId;
            }
            set
            {
                if (value == ExecutingPersonId)
                	return;
                
                if (ExecutingPersonId == value)
                    return; // id was only temporary
                
                long oldValue = ExecutingPersonId;
                executingPersonId = value;
                executingPerson = null;
                fireParticipantChangedEvent(oldValue, executingPersonId);
            }
        }
        
        /// <summary>
        /// Gets or sets the minister.
        /// </summary>
        [XmlIgnore]
        public Individual ExecutingPerson
        {
            get
            {
                // The minister is loaded on first access from the stored id.
                if (executingPerson == null)
                    executingPerson = ImExportManager.Manager.LoadIndividual(executingPersonId);
                return executingPerson;
            }
            set
            {
                // Null maps to the unknown individual, as for the other participants.
                if (value == null)
                    value = Individual.UnknownIndividual;
                if (ExecutingPerson == value)
                    return;
                
                Individual oldValue = ExecutingPerson;
                executingPerson = value;
                executingPersonId = value.Id;
                fireParticipantChangedEvent(oldValue, executingPerson);
            }
        }

		/// <summary>
		/// Gets the unknown baptism.
		/// </summary>
		[XmlIgnore]
		public static Baptism UnknownBaptism
		{
			get
			{
				return unknownBaptism;
			}
		}
		
		/// <summary>
		/// Gets the unknown value for this this individual event.
		/// </summary>
		[XmlIgnore]
		public override IndividualEvent UnknownValue
		{
			get
			{
				return UnknownBaptism;
			}
		}
		
		/// <summary>
		/// Gets the type of this individual event.
		/// </summary>
		[XmlIgnore]
        [Column("\"type\"", EventTypes.None, true)]
        public override EventTypes EventType
        {
        	// Constant type; the column attribute marks it for storing the event type.
        	get
        	{
        		return EventTypes.Baptism;
        	}
        }
		
        /// <summary>
        /// Gets a localized string describing the type of this individual event.
        /// </summary>
		[XmlIgnore]
		public override string EventTypeLocalized
		{
			get
			{
				return LibMessages.Baptism;
			}
		}
		#endregion

        #region methods
		
        /// <summary>
        /// Copies values of this baptism to another baptism.
        /// </summary>
        /// <param name="IEvent">The baptism to copy current values to.</param>
        public override void CopyTo(IndividualEvent IEvent)
        {
            // Base fields are copied first, then the participants.
            base.CopyTo (IEvent);
            // The cast target must be a Baptism; another event type yields null and the next
            // assignment throws.
            Baptism birth = IEvent as Baptism;
            // Loaded participants are copied as objects and the others as ids, so copying never
            // triggers a load.
            if (individual != null)
                birth.Individual = Individual;
            else
                birth.IndividualId = IndividualId;
            if (godfather != null)
                birth.Godfather = godfather;
            else
                birth.GodfatherId = GodfatherId;
            if (executingPerson != null)
                birth.ExecutingPerson = ExecutingPerson;
            else
            {
                birth.ExecutingPersonId = ExecutingPersonId;
            }
        }
		
        /// <summary>
        /// Determines whether the given object equals this baptism.
        /// </summary>
        /// <returns>True, if the given object equals this baptism; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Null throws instead of returning false, as in the other Equals overrides.
			if (obj == null)
				throw new ArgumentNullException("obj mustn't be null");
			
			Baptism baptism = obj as Baptism;
			
			if (baptism == null)
				return false;
            if (!base.Equals(baptism))
                return false;
            // Participants are compared by id only, so no individual gets loaded.
            if (!IndividualId.Equals(baptism.IndividualId))
                return false;
            if (!GodfatherId.Equals(baptism.GodfatherId))
                return false;
            if (!ExecutingPersonId.Equals(baptism.ExecutingPersonId))
                return false;
            return true;
        }

        /// <summary>
        /// Gets a hash code for this baptism.
        /// </summary>
        /// <returns>Returns a hash code for this baptism.</returns>
        public override int GetHashCode()
        {
            // The hash ignores the participant ids that Equals compares.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a clone of this <c>Baptism</c> object.
        /// </summary>
        /// <returns>A new <c>Baptism</c> object with the same values as this one.</returns>
        public override object Clone()
        {
            Baptism result = new Baptism();
            // A clone shares loaded participant objects with the source; only the event is new.
            CopyTo(result);
            return result;
        }
		
        /// <summary>
        /// Gets a string that represents the current baptism.
        /// </summary>
        /// <returns>Returns a string that represents the current baptism.</returns>
        public override string ToString()
        {
            return String.Format(LibMessages.BaptismFormat, this.Individual);
        }
		
        /// <summary>
        /// Gets a string that represents the current baptism.
        /// </summary>
        /// <param name="Indi">The person for whom to create the string.</param>
        /// <returns>Returns a string that represents the current baptism.</returns>
        public override string ToString(Individual Indi)
        {
            // Each participant check may load that individual through the getter.
            if (Indi.Equals(Individual))
                return LibMessages.BaptismIndividualFormat;
            else if (Indi.Equals(Godfather) || Indi.Equals(ExecutingPerson))
                return "";
            else
                throw new InternalException("person mismatch");
        }
        
		/// <summary>
        /// Gets a list of all Persons who took part at this baptism.
        /// </summary>
        [XmlIgnore]
        public override IEnumerable<Individual> Participants
        {
            get
            {
            	// Each participant is loaded lazily as the sequence is enumerated.
            	yield return Individual;
                yield return Godfather;
                yield return ExecutingPerson;
            }
        }
        
      	/// <summary>
        /// Gets a list of all Persons who took part at this baptism.
        /// </summary>
        [XmlIgnore]
        public override IEnumerable<long> ParticipantIds
        {
            get
            {
            	yield return IndividualId;
                yield return GodfatherId;
                yield return ExecutingPersonId;
            }
        }
        
        /// <summary>
        /// Replaces every occurence one person with another one.
        /// </summary>
        /// <param name="Indi1">This individual occurence should be replaced.</param>
        /// <param name="Indi2">The new individual occurence.</param>
        public override void ReplaceIndividual(Individual Indi1, Individual Indi2)
        {
            // Reference comparison; each role is checked on its own, so one person in several
            // roles is replaced in all of them.
            if (Individual == Indi1)
                Individual = Indi2;
            if (Godfather == Indi1)
                Godfather = Indi2;
            if (ExecutingPerson == Indi1)
                ExecutingPerson = Indi2;
        }

        /// <summary>
        /// Replaces every occurence one person with another one.
        /// </summary>
        /// <param name="Id1">The individual Id occurence to be replaced.</param>
        /// <param name="Id2">The new individual Id occurence.</param>
        public override void ReplaceIndividualId(long Id1, long Id2)
        {
            // Each id setter fires its own change event when the value changes.
            if (IndividualId == Id1)
                IndividualId = Id2;
            if (GodfatherId == Id1)
                GodfatherId = Id2;
            if (ExecutingPersonId == Id1)
                ExecutingPersonId = Id2;
        }
        
		/// <summary>
        /// Gets all persons who are related to a person in this baptism.
        /// This is useful to build a computer's view of this baptism.
        /// </summary>
        /// <param name="Individual">The person to which the family is computed.</param>
        public override IEnumerable<RelatedPerson> GetRelations(Individual Individual)
        {
            // Baptism adds no relations; it only checks that the person takes part, then yields
            // nothing.
            if (!Individual.Equals(this.Individual) && !Individual.Equals(Godfather) && !Individual.Equals(ExecutingPerson))
                throw new InternalException("person mismatch");
            // Iterator body: the mismatch exception only appears when the caller enumerates.
            yield break;
        }

        /// <summary>
        /// Gets the priority of this baptism for a given person. The lower the
        /// order number is, the more on top this event is in an event list for that person. 
        /// </summary>
        /// <param name="Indi">The person for which to get the order number.</param>
        /// <returns>Returns the priority of this christening when compared to
        /// other events of that person.</returns>
        public override int GetOrderNumber(Individual Indi)
        {
            // 200 ranks the baptized person's baptism; int.MaxValue puts it last for godfather and
            // minister.
            if (Indi.Equals(Individual))
                return 200;
            else if (Indi.Equals(Godfather) || Indi.Equals(ExecutingPerson))
                return int.MaxValue;
            else
                throw new InternalException("person mismatch");
        }

        /// <summary>
        /// Gets a value indicating whether or not the given person
        /// actively takes part in this person (in comparison to being
        /// just a godparent, for example, which doesn't actively take
        /// part).
        /// </summary>
        /// <param name="Individual">The person for whom the information is queried.</param>
        /// <returns>A value indicating whether or not the given person
        /// actively takes part in this person (in comparison to being
        /// just a godparent, for example, which doesn't actively take
        /// part).</returns>
        public override bool IsActiveParticipant(Individual Individual)
        {
            // Only the baptized person counts as active; godfather and minister do not.
            if (Individual.Equals(this.Individual))
                return true;
            else if (Individual.Equals(Godfather) || Individual.Equals(ExecutingPerson))
                return false;
            else
                throw new InternalException("person mismatch");
        }
		#endregion
		
	}
}
