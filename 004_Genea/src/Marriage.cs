/*
 * Represents a marriage event that links a husband and a wife, each with an optional new name, new
 * occupation and witness, plus an executing person, two addresses and the base event data. Every
 * person role is held as a pair: an id and a lazily loaded Individual. The id properties are what
 * the XML and database mappings read and write, while the object properties load through
 * ImExportManager on first access. Any setter that actually changes a value raises a
 * participant-changed or data-changed notification from the base class. The class answers the
 * name, address and occupation change interfaces for its two spouses, and reports relations,
 * ordering and roles for anyone in the event, throwing InternalException for anyone outside it.
 */
using System;
using System.Collections.Generic;
using GDB = Genea.ImExport.Database;
using XML = System.Xml.Serialization;

namespace Genea {

[XML.XmlRoot("IndividualEvent")]
[GDB.Table("events")]
public class Marriage : IndividualEvent,
                         IChangeName,
                         IChangeAddress,
                         IChangeOccupation {
	/// <summary>
	/// Shared placeholder built once by the static constructor with the parameterless constructor,
	/// and handed out by UnknownMarriage and UnknownValue.
	/// </summary>
	private static readonly Marriage unknownMarriage;

	static Marriage() {
		unknownMarriage = new Marriage();
	}

	/// <summary>
	/// Starts with empty names and strings because the setters call Equals on the current value
	/// before replacing it; person ids stay 0 and no Individual is loaded.
	/// </summary>
	public Marriage() {
		NewNameHusband = new IndividualName();
		OccupationHusband = "";
		NewNameWife = new IndividualName();
		OccupationWife = "";
		Address = "";
	}

	public Marriage(Individual Individual) :
		this(Individual, Individual.UnknownIndividual) {
	}

	/// <summary>
	/// Roles come from gender. If the first individual is male or female, it takes that role and
	/// the second must be of the other gender or Unknown. Otherwise the second individual's gender
	/// decides. Example: first Unknown and second Male gives Wife = first, Husband = second. Two
	/// Unknown individuals, or two of the same gender, throw ArgumentException.
	/// </summary>
	public Marriage(Individual Individual1, Individual Individual2) {
		if (Individual1.Gender == Gender.Male) {
			if ((Individual2.Gender == Gender.Female) || (Individual2.Gender == Gender.Unknown)) {
				Husband = Individual1;
				Wife = Individual2;
			} else {
				throw new ArgumentException("could not decide on roles of individuals");
			}
		} else if (Individual1.Gender == Gender.Female) {
			if ((Individual2.Gender == Gender.Male) || (Individual2.Gender == Gender.Unknown)) {
				Wife = Individual1;
				Husband = Individual2;
			} else {
				throw new ArgumentException("could not decide on roles of individuals");
			}
		} else if (Individual2.Gender == Gender.Male) {
			Wife = Individual1;
			Husband = Individual2;
		} else if (Individual2.Gender == Gender.Female) {
			Husband = Individual1;
			Wife = Individual2;
		} else {
			throw new ArgumentException("could not decide on roles of individuals");
		}
	}

	#region event-specific property IDs
	/// <summary>
	/// Each role is kept twice: an id that works without loading anything, and a cached Individual
	/// whose Id, once present, takes precedence over the stored id.
	/// </summary>
	private long husbandId;
	private Individual husband;
	private IndividualName newNameHusband;
	private string occupationHusband;
	private long witnessIdHusband;
	private Individual witnessHusband;

	private long wifeId;
	private Individual wife;
	private IndividualName newNameWife;
	private string occupationWife;
	private long witnessIdWife;
	private Individual witnessWife;

	private string address;
	private string addressOfMarriage;

	private long executingPersonId;
	private Individual executingPerson;
	#endregion
	#region properties of the wife
	[XML.XmlElement("WifeId")]
	[GDB.Column("mother_id", 0L)]
	public long WifeId {
		get {
			// A loaded wife is authoritative, so her current Id wins over wifeId.
			return ((wife != null) ? (wife.Id) : (wifeId));
		}
		set {
			if (value == WifeId)
				return;
			if (WifeId == value)
				return;
			long e = WifeId;
			// Storing the id drops the cached object, so the next Wife read loads the individual
			// matching the new id; the old and new ids go to the participant-changed notification.
			wifeId = value;
			wife = null;
			fireParticipantChangedEvent(e, value);
		}
	}
	[XML.XmlIgnore]
	public Individual Wife {
		get {
			// Lazy load: wife stays null until first read, then the result of LoadIndividual for
			// wifeId is cached.
			if (wife == null)
				wife = ImExport.ImExportManager.Manager.LoadIndividual(wifeId);
			return wife;
		}
		set {
			// Null is stored as Individual.UnknownIndividual. The comparison reads Wife, which may
			// load the current wife before she is replaced.
			if (value == null)
				value = Individual.UnknownIndividual;
			if (Wife == value)
				return;
			Individual old = Wife;
			wife = value;
			// Keeps the id in step with the object so WifeId and the mother_id column agree.
			wifeId = value.Id;
			fireParticipantChangedEvent(old, value);
		}
	}
	#endregion
	#region properties of the husband
	[XML.XmlElement("HusbandId")]
	[GDB.Column("father_id", 0L)]
	public long HusbandId {
		get {
			return ((husband != null) ? (husband.Id) : (husbandId));
		}
		set {
			if (value == HusbandId)
				return;
			if (HusbandId == value)
				return;
			long e = HusbandId;
			husbandId = value;
			husband = null;
			fireParticipantChangedEvent(e, value);
		}
	}
	[XML.XmlIgnore]
	public Individual Husband {
		get {
			if (husband == null)
				husband = ImExport.ImExportManager.Manager.LoadIndividual(husbandId);
			return husband;
		}
		set {
			// Null becomes UnknownIndividual; the old husband, possibly just loaded, is passed to
			// the notification along with the new one.
			if (value == null)
				value = Individual.UnknownIndividual;
			if (Husband == value)
				return;
			Individual old = Husband;
			husband = value;
			husbandId = value.Id;
			fireParticipantChangedEvent(old, value);
		}
	}
	#endregion
	#region properties of the groom & bride
	[XML.XmlIgnore]
	public IndividualName NewNameWife {
		get {
			return newNameWife;
		}
		set {
			if (!(NewNameWife.Equals(value))) {
				newNameWife = value;
				fireDataChangedEvent();
			}
		}
	}

	[GDB.Column("new_name_mother", "")]
	[XML.XmlElement("NewNameWife")]
	public string NewNameWifeDBString {
		get {
			return NewNameWife.ToDBString();
		}
		set {
			NewNameWife = IndividualName.FromDBString(value);
		}
	}

	[XML.XmlIgnore]
	public IndividualName NewNameHusband {
		get {
			return newNameHusband;
		}
		set {
			if (!(NewNameHusband.Equals(value))) {
				newNameHusband = value;
				fireDataChangedEvent();
			}
		}
	}

	[GDB.Column("new_name_father", "")]
	[XML.XmlElement("NewNameHusband")]
	public string NewNameHusbandDBString {
		get {
			return NewNameHusband.ToDBString();
		}
		set {
			NewNameHusband = IndividualName.FromDBString(value);
		}
	}

	[GDB.Column("address", "")]
	[XML.XmlElement("Address")]
	public string Address {
		get {
			return ((address != null) ? (address) : (""));
		}
		set {
			if (!(Address.Equals(value))) {
				address = value;
				fireDataChangedEvent();
			}
		}
	}

	[XML.XmlElement("AddressOfMarriage")]
	[GDB.Column("address_father", "")]
	public string AddressOfMarriage {
		get {
			return ((addressOfMarriage != null) ? (addressOfMarriage) : (""));
		}
		set {
			if (!(AddressOfMarriage.Equals(value))) {
				addressOfMarriage = value;
				fireDataChangedEvent();
			}
		}
	}

	[XML.XmlElement("OccupationWife")]
	[GDB.Column("new_occupation_mother", "")]
	public string OccupationWife {
		get {
			return ((occupationWife != null) ? (occupationWife) : (""));
		}
		set {
			if (!(OccupationWife.Equals(value))) {
				occupationWife = value;
				fireDataChangedEvent();
			}
		}
	}

	[XML.XmlElement("OccupationHusband")]
	[GDB.Column("new_occupation_father", "")]
	public string OccupationHusband {
		get {
			return ((occupationHusband != null) ? (occupationHusband) : (""));
		}
		set {
			if (!(OccupationHusband.Equals(value))) {
				occupationHusband = value;
				fireDataChangedEvent();
			}
		}
	}

	[GDB.Column("witness_mother_id", 0L)]
	[XML.XmlElement("WitnessIdWife")]
	public long WitnessIdWife {
		get {
			return ((witnessWife != null) ? (witnessWife.Id) : (witnessIdWife));
		}
		set {
			if (value == WitnessIdWife)
				return;
			if (WitnessIdWife == value)
				return;
			long old = WitnessIdWife;
			witnessIdWife = value;
			witnessWife = null;
			fireParticipantChangedEvent(old, witnessIdWife);
		}
	}
	[XML.XmlIgnore]
	public Individual WitnessWife {
		get {
			if (witnessWife == null)
				witnessWife = ImExport.ImExportManager.Manager.LoadIndividual(witnessIdWife);
			return witnessWife;
		}
		set {
			if (value == null)
				value = Individual.UnknownIndividual;
			if (WitnessWife == value)
				return;
			Individual old = WitnessWife;
			witnessWife = value;
			witnessIdWife = value.Id;
			fireParticipantChangedEvent(old, witnessWife);
		}
	}

	[GDB.Column("witness_father_id", 0L)]
	[XML.XmlElement("WitnessIdHusband")]
	public long WitnessIdHusband {
		get {
			return ((witnessHusband != null) ? (witnessHusband.Id) : (witnessIdHusband));
		}
		set {
			if (value == WitnessIdHusband)
				return;
			if (WitnessIdHusband == value)
				return;
			long e = WitnessIdHusband;
			witnessIdHusband = value;
			witnessHusband = null;
			fireParticipantChangedEvent(e, witnessIdHusband);
		}
	}
	[XML.XmlIgnore]
	public Individual WitnessHusband {
		get {
			if (witnessHusband == null)
				witnessHusband = ImExport.ImExportManager.Manager.LoadIndividual(witnessIdHusband);
			return witnessHusband;
		}
		set {
			if (value == null)
				value = Individual.UnknownIndividual;
			if (WitnessHusband == value)
				return;
			Individual e = WitnessHusband;
			witnessHusband = value;
			witnessIdHusband = value.Id;
			fireParticipantChangedEvent(e, witnessHusband);
		}
	}
	#endregion

	#region properties of the executing person
	[GDB.Column("executing_person_id", 0L)]
	[XML.XmlElement("ExecutingPersonId")]
	public long ExecutingPersonId {
		get {
			return ((executingPerson != null) ? (executingPerson.Id) : (executingPersonId));
		}
		set {
			if (value == ExecutingPersonId)
				return;
			if (ExecutingPersonId == value)
				return;
			long e = ExecutingPersonId;
			executingPersonId = value;
			executingPerson = null;
			fireParticipantChangedEvent(e, executingPersonId);
		}
	}
	[XML.XmlIgnore]
	public Individual ExecutingPerson {
		get {
			if (executingPerson == null)
				executingPerson = ImExport.ImExportManager.Manager
				                             .LoadIndividual(executingPersonId);
			return executingPerson;
		}
		set {
			if (value == null)
				value = Individual.UnknownIndividual;
			if (ExecutingPerson == value)
				return;
			Individual e = ExecutingPerson;
			executingPerson = value;
			executingPersonId = value.Id;
			fireParticipantChangedEvent(e, executingPerson);
		}
	}
	#endregion

	/// <summary>
	/// Collects candidate end events: every Death or Funeral of either spouse, and any Divorce
	/// whose other party is this marriage's partner. Entries are keyed by Date in a
	/// SortedDictionary. It returns the earliest entry whose date is known, or null when there is
	/// none.
	/// </summary>
	public IndividualEvent GetEndOfMarriage() {
		SortedDictionary<Date,IndividualEvent> list = new SortedDictionary<Date,IndividualEvent>();
		foreach (IndividualEvent e in Husband.AllEvents) {
			if ((e.EventType == EventTypes.Death) ||
				(e.EventType == EventTypes.Funeral)) {
				list.Add(e.Date, e);
			} else if (e.EventType == EventTypes.Divorce) {
				Divorce e2 = e as Divorce;
				if (e2.Wife == Wife)
					list.Add(e2.Date, e2);
			}
		}
		foreach (IndividualEvent e in Wife.AllEvents) {
			if ((e.EventType == EventTypes.Death) ||
				(e.EventType == EventTypes.Funeral)) {
				list.Add(e.Date, e);
			} else if (e.EventType == EventTypes.Divorce) {
				Divorce e2 = e as Divorce;
				// A divorce already taken from the husband's events is not added a second time
				// from the wife's.
				if ((e2.Husband == Husband) && !list.ContainsValue(e2))
					list.Add(e2.Date, e2);
			}
		}
		// Values come in ascending Date order, so a death dated before a divorce is returned ahead
		// of it; entries with Date.UnknownDate are passed over.
		foreach (IndividualEvent e in list.Values) {
			if (!e.Date.Equals(Date.UnknownDate))
				return e;
		}
		return null;
	}

	/// <summary>
	/// Compares ids, not objects. If Person's id differs from WifeId, Wife is returned; otherwise,
	/// if it differs from HusbandId, Husband is returned. So the husband gets Wife, the wife gets
	/// Husband, and anyone matching both ids gets UnknownIndividual. Passing UnknownIndividual
	/// throws InternalException.
	/// </summary>
	public Individual GetPartnerOf(Individual Person) {
		if (Person == Individual.UnknownIndividual)
			throw new InternalException("Kann den Partner einer unbekannten Person nicht ermitteln.");
		if (!(WifeId.Equals(Person.Id)))
			return Wife;
		if (!(HusbandId.Equals(Person.Id)))
			return Husband;
		return Individual.UnknownIndividual;
	}

	[XML.XmlIgnore]
	public new static Marriage UnknownMarriage {
		get {
			return unknownMarriage;
		}
	}

	[XML.XmlIgnore]
	public override IndividualEvent UnknownValue {
		get {
			return UnknownMarriage;
		}
	}

	[GDB.Column("\"type\"", EventTypes.None, false)]
	[XML.XmlIgnore]
	public override EventTypes EventType {
		get {
			return EventTypes.Marriage;
		}
	}

	[XML.XmlIgnore]
	public override string EventTypeLocalized {
		get {
			return LibMessages.Marriage;
		}
	}

	#region interface implementations
	/// <summary>
	/// Both spouses read the one Address; anyone else throws InternalException.
	/// </summary>
	string IChangeAddress.GetNewAddress(Individual Individual) {
		if (Husband.Equals(Individual) || Wife.Equals(Individual))
			return Address;
		throw new InternalException("person mismatch");
	}

	void IChangeAddress.SetNewAddress(Individual Individual, string NewAddress) {
		if (Husband.Equals(Individual) || Wife.Equals(Individual)) {
			Address = NewAddress;
			return;
		}
		throw new InternalException("person mismatch");
	}

	/// <summary>
	/// Husband is checked first, so an individual in both roles reads and writes the husband's
	/// values.
	/// </summary>
	IndividualName IChangeName.GetNewName(Individual Individual) {
		if (Husband.Equals(Individual))
			return NewNameHusband;
		if (Wife.Equals(Individual))
			return NewNameWife;
		throw new InternalException("person mismatch");
	}

	void IChangeName.SetNewName(Individual Individual, IndividualName IndividualName) {
		if (Husband.Equals(Individual)) {
			NewNameHusband = IndividualName;
			return;
		}
		if (Wife.Equals(Individual)) {
			NewNameWife = IndividualName;
			return;
		}
		throw new InternalException("person mismatch");
	}

	string IChangeOccupation.GetNewOccupation(Individual Individual) {
		if (Husband.Equals(Individual))
			return OccupationHusband;
		if (Wife.Equals(Individual))
			return OccupationWife;
		throw new InternalException("person mismatch");
	}

	void IChangeOccupation.SetNewOccupation(Individual Individual, string NewOccupation) {
		if (Husband.Equals(Individual)) {
			OccupationHusband = NewOccupation;
			return;
		}
		if (Wife.Equals(Individual)) {
			OccupationWife = NewOccupation;
			return;
		}
		throw new InternalException("person mismatch");
	}

	/// <summary>
	/// True only for the two spouses, not for witnesses or the executing person.
	/// </summary>
	bool IChangeName.CanChangeName(Individual Individual) {
		if (Individual.Equals(Husband))
			return true;
		if (Individual.Equals(Wife))
			return true;
		return false;
	}

	bool IChangeAddress.CanChangeAddress(Individual Individual) {
		if (Individual.Equals(Husband))
			return true;
		if (Individual.Equals(Wife))
			return true;
		return false;
	}

	bool IChangeOccupation.CanChangeOccupation(Individual Individual) {
		if (Individual.Equals(Husband))
			return true;
		if (Individual.Equals(Wife))
			return true;
		return false;
	}
	#endregion

	#region event-specific methods

	/// <summary>
	/// Base fields are copied first. Each role is copied as the loaded Individual when its field is
	/// already set, and otherwise as the id only, so copying never forces a load from
	/// ImExportManager. IEvent must be a Marriage.
	/// </summary>
	public override void CopyTo(IndividualEvent IEvent) {
		base.CopyTo(IEvent);
		Marriage m = IEvent as Marriage;
		m.Address = Address;
		m.AddressOfMarriage = AddressOfMarriage;
		if (husband != null) {
			m.Husband = Husband;
		} else {
			m.HusbandId = HusbandId;
		}
		if (witnessHusband != null) {
			m.WitnessHusband = WitnessHusband;
		} else {
			m.WitnessIdHusband = WitnessIdHusband;
		}
		m.NewNameHusband = NewNameHusband;
		m.NewNameWife = NewNameWife;
		m.OccupationHusband = OccupationHusband;
		m.OccupationWife = OccupationWife;
		if (wife != null) {
			m.Wife = Wife;
		} else {
			m.WifeId = WifeId;
		}
		if (witnessWife != null) {
			m.WitnessWife = WitnessWife;
		} else {
			m.WitnessIdWife = WitnessIdWife;
		}
		if (executingPerson != null) {
			m.ExecutingPerson = ExecutingPerson;
		} else {
			m.ExecutingPersonId = ExecutingPersonId;
		}
	}

	/// <summary>
	/// A null argument throws ArgumentNullException rather than returning false, and a non-Marriage
	/// returns false. The check compares base data, then role ids rather than loaded objects,
	/// names, occupations and both addresses.
	/// </summary>
	public override bool Equals(object obj) {
		if (obj == null)
			throw new ArgumentNullException("obj mustn't be null");
		Marriage e = obj as Marriage;
		if (e == null)
			return false;
		
		if (!(base.Equals(e)))
			return false;
		if (!(HusbandId.Equals(e.HusbandId)))
			return false;
		if (!(NewNameHusband.Equals(e.NewNameHusband)))
			return false;
		if (!(OccupationHusband.Equals(e.OccupationHusband)))
			return false;
		if (!(WifeId.Equals(e.WifeId)))
			return false;
		if (!(NewNameWife.Equals(e.NewNameWife)))
			return false;
		if (!(OccupationWife.Equals(e.OccupationWife)))
			return false;
		if (!(Address.Equals(e.Address)))
			return false;
		if (!(AddressOfMarriage.Equals(e.AddressOfMarriage)))
			return false;
		if (!(WitnessIdHusband.Equals(e.WitnessIdHusband)))
			return false;
		if (!(WitnessIdWife.Equals(e.WitnessIdWife)))
			return false;
		if (!(ExecutingPersonId.Equals(e.ExecutingPersonId)))
			return false;
		return true;
	}

	public override int GetHashCode() {
		return base.GetHashCode();
	}

	/// <summary>
	/// Starts from the parameterless constructor so the names are non-null for the setters' Equals
	/// checks, then lets CopyTo fill it in.
	/// </summary>
	public override object Clone() {
		Marriage copy = new Marriage();
		CopyTo(copy);
		return copy;
	}

	public override string ToString() {
		// Reading Husband and Wife here may load both from ImExportManager.
		return String.Format(LibMessages.MarriageFormat, Husband, Wife);
	}

	/// <summary>
	/// For a spouse this describes the other spouse; witnesses and the executing person get "", and
	/// anyone else throws.
	/// </summary>
	public override string ToString(Individual Indi) {
		if (Indi.Equals(Husband))
			return String.Format(LibMessages.MarriageIndividualFormat, Wife);
		if (Indi.Equals(Wife))
			return String.Format(LibMessages.MarriageIndividualFormat, Husband);
		if (Indi.Equals(WitnessWife) || Indi.Equals(WitnessHusband) || Indi.Equals(ExecutingPerson))
			return "";
		throw new InternalException("person mismatch");
	}
	#endregion
	#region IHasParticipant Members

	[XML.XmlIgnore]
	public override IEnumerable<Individual> Participants {
		get {
			yield return Wife;
			yield return Husband;
			yield return WitnessHusband;
			yield return WitnessWife;
			yield return ExecutingPerson;
		}
	}

	[XML.XmlIgnore]
	public override IEnumerable<long> ParticipantIds {
		get {
			yield return WifeId;
			yield return HusbandId;
			yield return WitnessIdHusband;
			yield return WitnessIdWife;
			yield return ExecutingPersonId;
		}
	}

	/// <summary>
	/// Each role is checked on its own, so an individual holding several roles is replaced in all
	/// of them, with one notification per change.
	/// </summary>
	public override void ReplaceIndividual(Individual Indi1, Individual Indi2) {
		if (Wife == Indi1)
			Wife = Indi2;
		if (Husband == Indi1)
			Husband = Indi2;
		if (WitnessHusband == Indi1)
			WitnessHusband = Indi2;
		if (WitnessWife == Indi1)
			WitnessWife = Indi2;
		if (ExecutingPerson == Indi1)
			ExecutingPerson = Indi2;
	}

	/// <summary>
	/// Each id that matches is replaced; setting an id also clears that role's cached Individual.
	/// </summary>
	public override void ReplaceIndividualId(long Id1, long Id2) {
		if (WifeId == Id1)
			WifeId = Id2;
		if (HusbandId == Id1)
			HusbandId = Id2;
		if (WitnessIdHusband == Id1)
			WitnessIdHusband = Id2;
		if (WitnessIdWife == Id1)
			WitnessIdWife = Id2;
		if (ExecutingPersonId == Id1)
			ExecutingPersonId = Id2;
	}

	/// <summary>
	/// Only the spouses relate to each other, as Spouse. Witnesses and the executing person yield
	/// nothing, and anyone else throws.
	/// </summary>
	public override IEnumerable<RelatedPerson> GetRelations(Individual Individual) {
		if (Individual.Equals(Husband)) {
			yield return new RelatedPerson(RelationTypes.Spouse, Wife);
			yield break;
		}
		if (Individual.Equals(Wife)) {
			yield return new RelatedPerson(RelationTypes.Spouse, Husband);
			yield break;
		}
		if (Individual.Equals(WitnessHusband) ||
			Individual.Equals(WitnessWife) ||
		    Individual.Equals(ExecutingPerson))
			yield break;
		throw new InternalException("person mismatch");
	}

	/// <summary>
	/// Spouses rank 500 and the other participants Int32.MaxValue, so those sort after the spouses.
	/// </summary>
	public override int GetOrderNumber(Individual Indi) {
		if (Indi.Equals(Wife) || Indi.Equals(Husband))
			return 500;
		if (Indi.Equals(WitnessWife) ||
		    Indi.Equals(WitnessHusband) ||
		    Indi.Equals(ExecutingPerson))
			return Int32.MaxValue;
		throw new InternalException("person mismatch");
	}

	/// <summary>
	/// Only the spouses count as active; witnesses and the executing person are passive.
	/// </summary>
	public override bool IsActiveParticipant(Individual Individual) {
		if (Individual.Equals(Wife) || Individual.Equals(Husband))
			return true;
		if (Individual.Equals(WitnessWife) ||
		    Individual.Equals(WitnessHusband) ||
		    Individual.Equals(ExecutingPerson))
			return false;
		throw new InternalException("person mismatch");
	}
	#endregion

}
}
