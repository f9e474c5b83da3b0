/*
 * Models a renaming event that gives one individual a new name, with an optional cause, stored in
 * the events table and in XML. The individual is held as an id plus a lazily loaded Individual:
 * setting the id drops the cached object, and setting the object overwrites the id. The event has
 * a single participant, and most per-person methods throw an InternalException for anyone else.
 * CanChangeName answers false instead of throwing.
 */
namespace Genea;

using System;
using System.Collections.Generic;

using ImExport.Database;
using System.Xml.Serialization;

/// <summary>
/// Summary of class Renaming.
/// </summary>
[Table("events")]
[XmlRoot("IndividualEvent")]
public class Renaming : IndividualEvent, IChangeName
{
    /// <summary>
    /// This fallback id is used only while individual is null; a loaded individual's Id takes
    /// precedence.
    /// </summary>
    private long individualId;
    private Individual individual;
    private IndividualName name;
    private string cause;
    /// <summary>
    /// A shared sentinel, built once by the static constructor and returned by UnknownRenaming and
    /// UnknownValue.
    /// </summary>
    private static readonly Renaming unknownRenaming;

    static Renaming()
    {
        unknownRenaming = new Renaming();
    }

    public Renaming()
    {
        // Both assignments equal the getters' starting values, so no data-changed event fires
        // during construction.
        NewName = default(IndividualName);
        Cause = "";
    }

    [XmlElement("IndividualId")]
    [Column("person_id", 0L)]
    public long IndividualId
    {
        get
        {
            if (individual != null)
            {
                return individual.Id;
            }
            return individualId;
        }

        set
        {
            if (value == IndividualId)
                return;
            if (IndividualId == value)
                return;
            // The change is reported from the old effective id; for example, replacing a loaded
            // individual with id 7 by 42 reports 7 to 42.
            long old = IndividualId;
            individualId = value;
            // Clearing the cached individual makes the next Individual read load the person for
            // the new id.
            individual = null;
            fireParticipantChangedEvent(old, value);
        }
    }

    [XmlIgnore]
    public Individual Individual
    {
        get
        {
            if (individual == null)
            {
                // The individual is loaded on first read and kept until IndividualId is set again.
                individual = ImExport.ImExportManager.Manager.LoadIndividual(individualId);
            }
            return individual;
        }

        set
        {
            if (value == null)
            {
                // Null is stored as the unknown individual, whose Id then becomes the stored id.
                value = Individual.UnknownIndividual;
            }
            if (Individual == value)
                return;
            Individual old = Individual;
            individual = value;
            individualId = value.Id;
            fireParticipantChangedEvent(old, value);
        }
    }

    /// <summary>
    /// Excluded from XML; NewNameDBString carries the name to the new_name column and the NewName
    /// element.
    /// </summary>
    [XmlIgnore]
    public IndividualName NewName
    {
        get => name;
        set
        {
            if (!NewName.Equals(value))
            {
                name = value;
                fireDataChangedEvent();
            }
        }
    }

    [XmlElement("NewName")]
    [Column("new_name", "")]
    public string NewNameDBString
    {
        get => NewName.ToDBString();
        set => NewName = IndividualName.FromDBString(value);
    }

    [XmlElement("Cause")]
    [Column("cause", "")]
    public string Cause
    {
        get
        {
            // A null cause reads as empty text, and the setter stores and notifies only on an
            // actual change.
            if (cause != null)
            {
                return cause;
            }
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

    #region IChangeName Members

    IndividualName IChangeName.GetNewName(Individual Individual)
    {
        // Only the renamed individual can read or set the new name; anyone else throws.
        if (!this.Individual.Equals(Individual))
        {
            throw new InternalException("person mismatch");
        }

        return NewName;
    }

    void IChangeName.SetNewName(Individual Individual, IndividualName IndividualName)
    {
        if (!this.Individual.Equals(Individual))
        {
            throw new InternalException("person mismatch");
        }

        NewName = IndividualName;
    }

    #endregion IChangeName Members

    #region IndividualEvent

    [XmlIgnore]
    public static Renaming UnknownRenaming
    {
        get => unknownRenaming;
    }

    [XmlIgnore]
    public override IndividualEvent UnknownValue
    {
        get => UnknownRenaming;
    }

    [XmlIgnore]
    [Column("\"type\"", EventTypes.None, false)]
    public override EventTypes EventType
    {
        get => EventTypes.Renaming;
    }

    [XmlIgnore]
    public override string EventTypeLocalized
    {
        get => LibMessages.Renaming;
    }

    /// <summary>
    /// Copies the individual as an object only if it is already loaded, otherwise as its id, so no
    /// load happens during the copy. IEvent is expected to be a Renaming.
    /// </summary>
    public override void CopyTo(IndividualEvent IEvent)
    {
        base.CopyTo(IEvent);
        Renaming rename = IEvent as Renaming;
        rename.Cause = Cause;
        if (individual != null)
        {
            rename.Individual = Individual;
        }
        else
        {
            rename.IndividualId = IndividualId;
        }
        rename.NewName = NewName;
    }


    /// <summary>
    /// Requires base.Equals, then compares the individual by id, which avoids a load, followed by
    /// the new name and the cause. Null throws, and a non-Renaming gives false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            throw new ArgumentNullException("obj mustn't be null");
        }
        Renaming p = obj as Renaming;
        if (p == null)
        {
            return false;
        }
        if (base.Equals(p))
        {
            if (IndividualId.Equals(p.IndividualId))
            {
                if (NewName.Equals(p.NewName))
                {
                    return Cause.Equals(p.Cause);
                }
            }
        }
        return false;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override object Clone()
    {
        Renaming r = new Renaming();
        CopyTo(r);
        return r;
    }

    public override string ToString()
    {
        // The old name is the individual's name before this event, so the text shows both the old
        // and the new name.
        IndividualName oldName = Individual.GetNameBefore(this);
        return string.Format(LibMessages.RenamingFormat, oldName, NewName);
    }

    public override string ToString(Individual Indi)
    {
        if (!Indi.Equals(Individual))
        {
            throw new InternalException("person mismatch");
        }
        return string.Format(LibMessages.RenamingIndividualFormat, NewName);
    }

    [XmlIgnore]
    public override IEnumerable<Individual> Participants
    {
        get
        {
            // A renaming has exactly one participant, the renamed individual.
            yield return Individual;
        }
    }

    [XmlIgnore]
    public override IEnumerable<long> ParticipantIds
    {
        get
        {
            yield return IndividualId;
        }
    }

    public override void ReplaceIndividual(Individual Indi1, Individual Indi2)
    {
        // Replaces only when the current individual equals Indi1 under ==; a null Indi2 becomes
        // the unknown individual through the setter.
        if (Individual == Indi1)
        {
            Individual = Indi2;
        }
    }

    public override void ReplaceIndividualId(long Id1, long Id2)
    {
        if (IndividualId == Id1)
        {
            IndividualId = Id2;
        }
    }

    /// <summary>
    /// A renaming links nobody else, so the sequence is empty; because this is an iterator, the
    /// mismatch check runs only once enumeration starts.
    /// </summary>
    public override IEnumerable<RelatedPerson> GetRelations(Individual Individual)
    {
        if (!Individual.Equals(this.Individual))
        {
            throw new InternalException("person mismatch");
        }

        yield break;
    }

    /// <summary>
    /// Ranks the renamed individual 900; anyone else throws.
    /// </summary>
    public override int GetOrderNumber(Individual Indi)
    {
        if (!Indi.Equals(Individual))
        {
            throw new InternalException("person mismatch");
        }

        return 900;
    }

    public override bool IsActiveParticipant(Individual Individual)
    {
        if (!Individual.Equals(this.Individual))
        {
            throw new InternalException("person mismatch");
        }

        return true;
    }

    /// <summary>
    /// Unlike the other per-person methods, this gives false for a non-participant rather than
    /// throwing.
    /// </summary>
    public bool CanChangeName(Individual Individual)
    {
        if (!Individual.Equals(this.Individual))
        {
            return false;
        }
        return true;
    }
    #endregion IndividualEvent
}
