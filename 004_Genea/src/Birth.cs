/*
 * Models a birth event that links one child to a father and a mother, and records the child's new
 * name, an address and an address of birth for the events table and for XML. Each participant is
 * held as an id plus a lazily loaded Individual. Setting the id drops the cached object, setting
 * the object overwrites the id, and reading the id prefers the cached object's Id. Through
 * IChangeName, IChangeAddress and IChangeParents only the child can have a name, address or
 * parents changed. Most per-person queries throw an InternalException for anyone who is neither
 * the child nor a parent.
 */
namespace Genea;

using System;
using System.Collections.Generic;

using ImExport.Database;
using System.Xml.Serialization;

/// <summary>
/// Summary of class Birth.
/// This event occurs whe a child is born.
/// </summary>
[Table("events")]
[XmlRoot("IndividualEvent")]
public class Birth : IndividualEvent, IChangeAddress, IChangeName, IChangeParents
{
    /// <summary>
    /// This is the fallback id, used only while child is null; once child is set or loaded, ChildId
    /// reports child.Id instead.
    /// </summary>
    private long childId;
    private Individual child;
    private long fatherId;
    private Individual father;
    private long motherId;
    private Individual mother;
    private IndividualName newName;
    private string address;
    private string addressOfBirth;

    /// <summary>
    /// A shared sentinel, built once by the static constructor and returned by both UnknownBirth
    /// and UnknownValue.
    /// </summary>
    private static readonly Birth unknownBirth;

    static Birth()
    {
        unknownBirth = new Birth();
    }

    public Birth()
    {
        // Both assignments equal the getters' starting values: the default name, and empty text
        // for a null address. The setters' equality checks therefore hold and no data-changed
        // event fires during construction.
        NewName = default(IndividualName);
        Address = "";
    }

    [Column("person_id", 0L)]
    [XmlElement("ChildId")]
    public long ChildId
    {
        get
        {
            // A loaded child wins over the stored id, so the id and the object cannot disagree
            // once Child has been set or read.
            if (child != null)
            {
                return child.Id;
            }
            return childId;
        }
        set
        {
            if (value == childId)
                return;
            if (ChildId == value)
                return;
            // Example: with child id 7 loaded, setting 42 stores 42, clears child and reports the
            // change as 7 to 42.
            long old = ChildId;
            childId = value;
            // Dropping the cached child makes the next Child read load the individual for the new
            // id.
            child = null;
            fireParticipantChangedEvent(old, value);
        }
    }

    [XmlIgnore]
    public Individual Child
    {
        get
        {
            if (child == null)
            {
                // The individual is loaded on first read and cached, so the lookup is not repeated
                // until ChildId is set again.
                child = ImExport.ImExportManager.Manager.LoadIndividual(childId);
            }
            return child;
        }
        set
        {
            if (value == null)
            {
                // Null stands for the unknown individual, so this setter never leaves the field
                // null, and that individual's Id becomes the stored id.
                value = Individual.UnknownIndividual;
            }
            // Comparing through the getter may load the current child first, so the old value
            // reported below is an actual individual.
            if (Child == value)
                return;
            Individual old = Child;
            child = value;
            childId = value.Id;
            fireParticipantChangedEvent(old, value);
        }
    }

    /// <summary>
    /// Uses the same id and object pairing as ChildId, applied to the mother.
    /// </summary>
    [Column("mother_id", 0L)]
    [XmlElement("MotherId")]
    public long MotherId
    {
        get
        {
            if (mother != null)
            {
                return mother.Id;
            }
            return motherId;
        }
        set
        {
            if (value == MotherId)
                return;
            if (MotherId == value)
                return;
            long old = MotherId;
            motherId = value;
            mother = null;
            fireParticipantChangedEvent(old, value);
        }
    }

    [XmlIgnore]
    public Individual Mother
    {
        get
        {
            if (mother == null)
            {
                mother = ImExport.ImExportManager.Manager.LoadIndividual(motherId);
            }
            return mother;
        }
        set
        {
            if (value == null)
            {
                value = Individual.UnknownIndividual;
            }
            if (Mother == value)
                return;
            Individual old = Mother;
            mother = value;
            motherId = value.Id;
            fireParticipantChangedEvent(old, value);
        }
    }

    /// <summary>
    /// Uses the same id and object pairing as ChildId, applied to the father.
    /// </summary>
    [XmlElement("FatherId")]
    [Column("father_id", 0L)]
    public long FatherId
    {
        get
        {
            if (father != null)
            {
                return father.Id;
            }
            return fatherId;
        }
        set
        {
            if (value == FatherId)
                return;
            if (FatherId == value)
                return;
            long old = FatherId;
            fatherId = value;
            father = null;
            fireParticipantChangedEvent(old, value);
        }
    }

    [XmlIgnore]
    public Individual Father
    {
        get
        {
            if (father == null)
            {
                father = ImExport.ImExportManager.Manager.LoadIndividual(fatherId);
            }
            return father;
        }
        set
        {
            if (value == null)
            {
                value = Individual.UnknownIndividual;
            }
            if (Father == value)
                return;
            Individual old = Father;
            father = value;
            fatherId = value.Id;
            fireParticipantChangedEvent(old, value);
        }
    }

    [XmlElement("Address")]
    [Column("address", "")]
    public string Address
    {
        get
        {
            // A null field reads as empty text, so callers and the setter's Equals call never see
            // null.
            if (address != null)
            {
                return address;
            }
            return "";
        }
        set
        {
            // The value is stored, and the data-changed notification raised, only on an actual
            // change.
            if (!Address.Equals(value))
            {
                address = value;
                fireDataChangedEvent();
            }
        }
    }

    /// <summary>
    /// Stored in the address_father column, with the same null-as-empty and change-only rules as
    /// Address.
    /// </summary>
    [XmlElement("AddressOfBirth")]
    [Column("address_father", "")]
    public string AddressOfBirth
    {
        get
        {
            if (addressOfBirth != null)
            {
                return addressOfBirth;
            }
            return "";
        }
        set
        {
            if (!AddressOfBirth.Equals(value))
            {
                addressOfBirth = value;
                fireDataChangedEvent();
            }
        }
    }

    /// <summary>
    /// Excluded from XML; the name is persisted through NewNameDBString instead.
    /// </summary>
    [XmlIgnore]
    public IndividualName NewName
    {
        get => newName;
        set
        {
            if (!NewName.Equals(value))
            {
                newName = value;
                fireDataChangedEvent();
            }
        }
    }

    /// <summary>
    /// The string form of NewName, used for both the new_name column and the NewName XML element.
    /// Setting it parses with FromDBString and then goes through NewName's change check.
    /// </summary>
    [XmlElement("NewName")]
    [Column("new_name", "")]
    public string NewNameDBString
    {
        get => NewName.ToDBString();
        set => NewName = IndividualName.FromDBString(value);
    }

    #region IChange*

    /// <summary>
    /// Only the child receives a new name from a birth: a parent gets the default name and anyone
    /// else causes an InternalException. The child is checked first, so someone recorded as both
    /// child and parent gets NewName.
    /// </summary>
    IndividualName IChangeName.GetNewName(Individual Individual)
    {
        if (Child.Equals(Individual))
        {
            return NewName;
        }
        if (Father.Equals(Individual))
        {
            return default(IndividualName);
        }
        if (Mother.Equals(Individual))
        {
            return default(IndividualName);
        }
        throw new InternalException("person mismatch");
    }

    /// <summary>
    /// Only the child may be renamed here; the value goes through NewName, so a change is raised
    /// only when the name differs.
    /// </summary>
    void IChangeName.SetNewName(Individual Individual, IndividualName IndividualName)
    {
        if (!Child.Equals(Individual))
        {
            throw new InternalException("person mismatch");
        }
        NewName = IndividualName;
    }

    /// <summary>
    /// Follows the same pattern as GetNewName: the child's address is Address, a parent gets empty
    /// text and anyone else throws.
    /// </summary>
    string IChangeAddress.GetNewAddress(Individual Individual)
    {
        if (Child.Equals(Individual))
        {
            return Address;
        }
        if (Father.Equals(Individual))
        {
            return "";
        }
        if (Mother.Equals(Individual))
        {
            return "";
        }
        throw new InternalException("person mismatch");
    }

    void IChangeAddress.SetNewAddress(Individual Individual, string NewAddress)
    {
        if (!Child.Equals(Individual))
        {
            throw new InternalException("person mismatch");
        }
        Address = NewAddress;
    }

    /// <summary>
    /// The individual whose parents this event defines is the child, so both members forward to
    /// Child and ChildId.
    /// </summary>
    [XmlIgnore]
    Individual IChangeParents.Individual
    {
        get
        {
            return Child;
        }
        set
        {
            Child = value;
        }
    }

    [XmlIgnore]
    long IChangeParents.IndividualId
    {
        get
        {
            return ChildId;
        }
        set
        {
            ChildId = value;
        }
    }

    #endregion IChange*

    #region Implemenating IndividualEvent

    [XmlIgnore]
    public static Birth UnknownBirth
    {
        get => unknownBirth;
    }

    [XmlIgnore]
    public override IndividualEvent UnknownValue
    {
        get => UnknownBirth;
    }

    /// <summary>
    /// The type is fixed for every Birth and has no setter.
    /// </summary>
    [XmlIgnore]
    [Column("\"type\"", EventTypes.None, false)]
    public override EventTypes EventType
    {
        get => EventTypes.Birth;
    }

    [XmlIgnore]
    public override string EventTypeLocalized
    {
        get => LibMessages.Birth;
    }

    /// <summary>
    /// Each participant is copied as an object only when it is already loaded, otherwise as its id,
    /// so the copy never triggers a load. The target's setters raise their own change
    /// notifications, and IEvent is expected to be a Birth.
    /// </summary>
    public override void CopyTo(IndividualEvent IEvent)
    {
        base.CopyTo(IEvent);
        Birth birth = IEvent as Birth;
        birth.Address = Address;
        birth.AddressOfBirth = AddressOfBirth;
        if (child != null)
        {
            birth.Child = Child;
        }
        else
        {
            birth.ChildId = ChildId;
        }
        if (father != null)
        {
            birth.Father = Father;
        }
        else
        {
            birth.FatherId = FatherId;
        }
        if (mother != null)
        {
            birth.Mother = Mother;
        }
        else
        {
            birth.MotherId = MotherId;
        }
        birth.NewName = NewName;
    }

    /// <summary>
    /// Requires base.Equals, then compares participants by id, which avoids loading individuals,
    /// and finally the name and both addresses. A non-Birth argument gives false, and null throws
    /// ArgumentNullException.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            throw new ArgumentNullException("obj mustn't be null");
        }
        Birth e = obj as Birth;
        if (e == null)
        {
            return false;
        }
        if (base.Equals(e))
        {
            if (ChildId.Equals(e.ChildId))
            {
                if (FatherId.Equals(e.FatherId))
                {
                    if (MotherId.Equals(e.MotherId))
                    {
                        if (NewName.Equals(e.NewName) && Address.Equals(e.Address))
                        {
                            return AddressOfBirth.Equals(e.AddressOfBirth);
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Uses only the base hash, so the Birth-specific fields compared in Equals do not affect it.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override object Clone()
    {
        // A fresh Birth receives all base and Birth fields through CopyTo.
        Birth clone = new Birth();
        this.CopyTo(clone);
        return clone;
    }

    private string getChildGenderIndication(Individual Indi)
    {
        // Picks the male, female or unknown-gender child wording from Child.Gender; any other
        // gender value falls through to the unknown wording.
        if (Child.Gender == Gender.Male)
        {
            return LibMessages.ChildMale;
        }
        if (Child.Gender == Gender.Female)
        {
            return LibMessages.ChildFemale;
        }
        return LibMessages.ChildUnknownGender;
    }

    public override string ToString()
    {
        string childGenderIndication = getChildGenderIndication(Child);
        // Fills BirthFormat with the new name, the child gender wording, the father and the
        // mother, in that argument order.
        return string.Format(LibMessages.BirthFormat, NewName, childGenderIndication, Father, Mother);
    }

    /// <summary>
    /// Describes the event from Indi's point of view: the child sees its parents, and a parent sees
    /// the child gender wording, the new name and the other parent. Roles are checked in the order
    /// child, father, mother, so the first match decides.
    /// </summary>
    public override string ToString(Individual Indi)
    {
        string childGenderIndication = getChildGenderIndication(Indi);
        if (Indi.Equals(Child))
        {
            return string.Format(LibMessages.BirthChildFormat, childGenderIndication, Father, Mother);
        }
        if (Indi.Equals(Father))
        {
            return string.Format(LibMessages.BirthParentsFormat, childGenderIndication, NewName, Mother);
        }
        if (Indi.Equals(Mother))
        {
            return string.Format(LibMessages.BirthParentsFormat, childGenderIndication, NewName, Father);
        }

        throw new InternalException("person mismatch");
    }

    /// <summary>
    /// Always yields exactly three entries, in the order child, father, mother, loading each
    /// lazily; ParticipantIds uses the same order without loading anyone.
    /// </summary>
    [XmlIgnore]
    public override IEnumerable<Individual> Participants
    {
        get
        {
            yield return Child;
            yield return Father;
            yield return Mother;
        }
    }

    [XmlIgnore]
    public override IEnumerable<long> ParticipantIds
    {
        get
        {
            yield return ChildId;
            yield return FatherId;
            yield return MotherId;
        }
    }

    /// <summary>
    /// Each slot is checked separately, so an individual in several slots is replaced in all of
    /// them. Example: if Indi1 is both Child and Father, both become Indi2. A null Indi2 becomes
    /// the unknown individual through the setters.
    /// </summary>
    public override void ReplaceIndividual(Individual Indi1, Individual Indi2)
    {
        if (Child == Indi1)
        {
            Child = Indi2;
        }
        if (Father == Indi1)
        {
            Father = Indi2;
        }
        if (Mother == Indi1)
        {
            Mother = Indi2;
        }
    }

    /// <summary>
    /// Applies the same per-slot replacement to ids; each changed slot's id setter drops its cached
    /// individual.
    /// </summary>
    public override void ReplaceIndividualId(long Id1, long Id2)
    {
        if (ChildId == Id1)
        {
            ChildId = Id2;
        }
        if (FatherId == Id1)
        {
            FatherId = Id2;
        }
        if (MotherId == Id1)
        {
            MotherId = Id2;
        }
    }

    /// <summary>
    /// Either parent gets one Child relation, and the child gets Father and then Mother. Because
    /// this is an iterator, the person-mismatch exception is thrown only when the sequence is
    /// enumerated, not at the call.
    /// </summary>
    public override IEnumerable<RelatedPerson> GetRelations(Individual Individual)
    {
        if (Individual.Equals(Mother))
        {
            yield return new RelatedPerson(RelationTypes.Child, Child);
        }
        else if (Individual.Equals(Father))
        {
            yield return new RelatedPerson(RelationTypes.Child, Child);
        }
        else if (Individual.Equals(Child))
        {
            yield return new RelatedPerson(RelationTypes.Father, Father);
            yield return new RelatedPerson(RelationTypes.Mother, Mother);
        }
        else
        {
            throw new InternalException("person mismatch");
        }
    }

    /// <summary>
    /// Ranks the child 100 and either parent 600; anyone else throws.
    /// </summary>
    public override int GetOrderNumber(Individual Indi)
    {
        if (Indi.Equals(Child))
        {
            return 100;
        }
        if (Indi.Equals(Father) || Indi.Equals(Mother))
        {
            return 600;
        }
        throw new InternalException("person mismatch");
    }

    /// <summary>
    /// This never returns false: a participant gives true and anyone else throws.
    /// </summary>
    public override bool IsActiveParticipant(Individual Individual)
    {
        if (Individual.Equals(Child) || Individual.Equals(Father) || Individual.Equals(Mother))
        {
            return true;
        }
        throw new InternalException("person mismatch");
    }

    /// <summary>
    /// Only the child may have its address changed; parents and outsiders get false rather than an
    /// exception.
    /// </summary>
    bool IChangeAddress.CanChangeAddress(Individual Individual)
    {
        if (Individual.Equals(Child))
        {
            return true;
        }
        return false;
    }

    bool IChangeName.CanChangeName(Individual Individual)
    {
        if (Individual.Equals(Child))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the child's parents are defined by this event, so only the child gets true.
    /// </summary>
    bool IChangeParents.CanChangeParents(Individual Individual)
    {
        if (Individual.Equals(Child))
        {
            return true;
        }
        return false;
    }

    #endregion Implemenating IndividualEvent
}
