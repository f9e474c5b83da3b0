/*
 * Represents a move of one individual as an IndividualEvent stored in the events table, holding
 * the new address and the cause. The participant is kept both as an id and as a lazily loaded
 * Individual: the id is used until the object is requested, then ImExportManager loads it and it
 * is cached. Changing either side fires a participant-changed event. Address and cause fire a
 * data-changed event only on a real change. The IChangeAddress members read and write the address
 * after checking that the given individual is the participant.
 */
using System;
using System.Xml.Serialization;
using Genea.ImExport;
using Genea.ImExport.Database;
using System.Collections.Generic;

namespace Genea
{
  /// <summary>
  /// Enthält ein Datum/Ereignis, das einen Umzug darstellt.
  /// </summary>
  [XmlRoot("IndividualEvent")]
  [Table("events")]
  public class Relocation : IndividualEvent, IChangeAddress
  {
    #region Member
    /// <summary>
    /// Die Id der mit diesem Umzug verbundenen <see cref="Person"></see>.
    /// </summary>
    private long individualId;
    /// <summary>
    /// Die Individuum, das umgezogen ist.
    /// </summary>
    private Individual individual;
    /// <summary>
    /// Die Adresse, die die <see cref="Person"></see>, die mit diesem Umzug verbunden ist, zu der Zeit des Umzugs hatte.
    /// </summary>
    private string address;
    /// <summary>
    /// Der Grund, weshalb die <see cref="Person"></see>, die mit diesem Umzug verbunden ist, umgezogen war.
    /// </summary>
    private string cause;
    /// <summary>
    /// Ein unbekannter Umzug.
    /// </summary>
    private static readonly Relocation unknownRelocation;
    #endregion

    #region Konstruktoren
    /// <summary>
    /// Der Konstruktor der Klasse Umzug.
    /// </summary>
    static Relocation()
    {
      // The shared instance returned by UnknownRelocation and UnknownValue.
      unknownRelocation = new Relocation();
    }

    /// <summary>
    /// Der Konstruktor der Klasse Umzug.
    /// </summary>
    public Relocation()
    {
      // Both fields start out null and read as "", so these assignments find no change and fire no
      // event.
      Address = "";
      Cause = "";
    }
    #endregion

    #region Eigenschaften
    [XmlElement("IndividualId")]
    [Column("person_id", 0L)]
    public long IndividualId
    {
      get
      {
        // Once an Individual is cached, its Id wins over the stored id.
        if (individual != null)
          return individual.Id;
        else
          return this.individualId;
      }
      set
      {
        // Setting the current id again returns early, so no event fires.
        if (value == this.IndividualId)
          return;
        if (this.IndividualId == value)
          return;
        long OldIndividualId = IndividualId;
        individualId = value;
        // Dropping the cached object makes the next Individual access load the person for the new
        // id.
        individual = null;
        fireParticipantChangedEvent(OldIndividualId, value);
      }
    }

    [XmlIgnore()]
    public Individual Individual
    {
      get
      {
        // Loaded on first access and kept until IndividualId is changed.
        if (individual == null)
          individual = ImExportManager.Manager.LoadIndividual(individualId);
        return individual;
      }
      set
      {
        // Null is replaced with Individual.UnknownIndividual, so a set never leaves the field
        // null; reading this.Individual for the comparison may trigger a load first.
        if (value == null)
          value = Individual.UnknownIndividual;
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
    public string Address
    {
      get
      {
        if (address != null)
          return address;
        return "";
      }
      set
      {
        // Comparison goes through the getter. With the field null, setting "" changes nothing;
        // setting null over "" stores null and fires an event, though the getter still returns "".
        if (!(Address.Equals(value)))
        {
          address = value;
          fireDataChangedEvent();
        }
      }
    }

    [Column("cause", "")]
    [XmlElement("Cause")]
    public string Cause
    {
      get
      {
        if (cause != null)
          return cause;
        return "";
      }
      set
      {
        if (!(Cause.Equals(value)))
        {
          cause = value;
          fireDataChangedEvent();
        }
      }
    }

    /// <summary>
    /// Ruft den unbekannten Umzug ab.
    /// </summary>
    [XmlIgnore()]
    public static Relocation UnknownRelocation
    {
      get
      {
        return unknownRelocation;
      }
    }

    [XmlIgnore()]
    public override IndividualEvent UnknownValue
    {
      get
      {
        // Returns the shared instance, not a new one.
        return Relocation.UnknownRelocation;
      }
    }

    #endregion

    /// <summary>
    /// EventType is fixed to Relocation, and IndividualEventSubclassSelector maps the stored type
    /// back to this class.
    /// </summary>
    [Column("\"type\"", EventTypes.None, false)]
    [XmlIgnore()]
    public override EventTypes EventType
    {
      get
      {
        return EventTypes.Relocation;
      }
    }

    public override string EventTypeLocalized
    {
      get
      {
        return LibMessages.Relocation;
      }
    }

    #region IChangeAddress Members

    string IChangeAddress.GetNewAddress(Individual Individual)
    {
      // A different individual throws instead of returning a value.
      if (!this.Individual.Equals(Individual))
        throw new InternalException("person mismatch");

      return Address;
    }

    void IChangeAddress.SetNewAddress(Individual Individual, string NewAddress)
    {
      if (!this.Individual.Equals(Individual))
        throw new InternalException("person mismatch");

      this.Address = NewAddress;
    }

    #endregion

    #region IClonable
    public override void  CopyTo(IndividualEvent IEvent)
    {
      base.CopyTo(IEvent);
      Relocation Relocation = IEvent as Relocation;
      Relocation.Address = Address;
      Relocation.Cause = Cause;
      // Copies the object only if it is already loaded and otherwise just the id, so copying never
      // triggers a load from the manager.
      if (individual != null)
        Relocation.Individual = this.Individual;
      else
        Relocation.IndividualId = IndividualId;
    }

    #endregion

    #region IEquatable<Umzug> Members

    public override bool Equals(object obj)
    {
      // Null returns false; equality needs equal base data, participant id, address and cause.
      if (obj == null)
        return false;
      Relocation B = obj as Relocation;
      if (B == null)
        return false;


      if (base.Equals(B))
        if (this.IndividualId.Equals(B.IndividualId))
          if (Address.Equals(B.Address))
            if (Cause.Equals(B.Cause))
              return true;
      return false;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    #endregion
    
    public override object Clone()
    {
      // Builds a default Relocation and fills it through CopyTo, so the clone shares the
      // participant object when it is loaded.
      Relocation Target = new Relocation();
      this.CopyTo(Target);
      return Target;
    }

    public override string ToString()
    {
      // Formatting reads Individual and may therefore load it.
      return String.Format(LibMessages.RelocationFormat, this.Individual, Address);
    }

    public override string ToString(Individual Indi)
    {
      if (!Indi.Equals(this.Individual))
        throw new InternalException("person mismatch");
      
      return String.Format(LibMessages.RelocationIndividualFormat, Address);
    }
    
    #region PersonenEreignis Members

    /// <summary> 
    /// Ruft eine Sammlung von beteiligten Individuen ab, mit denen dieses Ereignis verknüpft ist.
    /// </summary>
    [XmlIgnore()]
    public override IEnumerable<Individual> Participants
    {
      // Exactly one participant, loaded if needed.
      get { yield return this.Individual; ; }
    }

    /// <summary> 
    /// Ruft die Ids der beteiligten Individuen ab, mit denen dieses Ereignis verknüpft ist.
    /// </summary>
    [XmlIgnore()]
    public override IEnumerable<long> ParticipantIds
    {
      get { yield return this.IndividualId; }
    }

    public override void ReplaceIndividual(Individual Indi1, Individual Indi2)
    {
      // Only acts when Indi1 is the current participant; a null Indi2 becomes the unknown
      // individual through the setter.
      if (this.Individual == Indi1)
        this.Individual = (Indi2);
    }

    public override void ReplaceIndividualId(long Id1, long Id2)
    {
      if (this.IndividualId == Id1)
        this.IndividualId = Id2;
    }

    /// <summary> 
    /// Ruft die Beziehungen einer bestimmten Person zu den anderen Individuen im Ereignis ab.
    /// </summary> 
    public override IEnumerable<RelatedPerson> GetRelations(Individual Individual)
    {
      if (!(Individual.Equals(this.Individual)))
        throw new InternalException("person mismatch");

      yield break;
    }

    public override int GetOrderNumber(Individual Indi)
    {
      // The participant gets a fixed order number; any other individual throws.
      if (Indi.Equals(this.Individual))
        return 800;
      throw new InternalException("person mismatch");
    }

    public override bool IsActiveParticipant(Individual Individual)
    {
      // Any other individual throws instead of yielding false, whereas CanChangeAddress returns
      // false in that case.
      if (Individual.Equals(this.Individual))
        return true;
      throw new InternalException("person mismatch");
    }

    #endregion

    public bool CanChangeAddress(Individual Individual)
    {
      if (Individual.Equals(this.Individual))
        return true;
      return false;
    }
  }
}
