/*
 * Models a divorce event with two participants, a husband and a wife, each of whom may get a new
 * name, address and occupation through it, plus a cause. Participants are held both as ids and as
 * lazily loaded Individual objects: the id properties are what the database and XML store, while
 * the Individual properties load the person through ImExportManager on first read. Each setter
 * compares with the current value and raises a participant or data change event only on a real
 * change. Explicit interface methods route a per-person get or set to the husband's or the wife's
 * field.
 */
using System;
using System.Xml.Serialization;
using Genea.ImExport;
using Genea.ImExport.Database;

namespace Genea {
	[XmlRoot("IndividualEvent")]
	[Table("events")]
	public class Divorce : IndividualEvent, IChangeName, IChangeAddress, IChangeOccupation {
		long husbandId;
		Individual husband;
		IndividualName newNameHusband;
		string addressHusband;
		string occupationHusband;
		
		long wifeId;
		Individual wife;
		IndividualName newNameWife;
		string addressWife;
		string occupationWife;

		string cause;
		
		/// <summary>
		/// Shared placeholder instance, built once in the static constructor and handed out by
		/// UnknownDivorce and UnknownValue.
		/// </summary>
		static readonly Divorce unknownDivorce;
		
		static Divorce() {
			unknownDivorce =  new Divorce();
		}
		
		public Divorce() : base() {
			this.NewNameHusband = default(IndividualName);
			this.AddressHusband = "";
			this.OccupationHusband = "";
			
			this.NewNameWife = default(IndividualName);
			this.AddressHusband = "";
			this.OccupationWife = "";
			
			this.Cause = "";
		}

		#region Properties
		[XmlElement("WifeId")]
		[Column("mother_id",0L)]
		public long WifeId {
			// While an Individual is cached, the id comes from that object, so it follows the
			// object's current Id; otherwise the stored raw id is returned.
			get {
				if (wife != null) { return wife.Id; }
				return wifeId;
			}
			// Storing a new id drops the cached Individual, so the next read of Wife loads the
			// person with the new id; the event receives the old and new ids.
			set {
				if (value == this.WifeId) { return; }
				if (this.WifeId == value) { return; }
				long oldId = this.WifeId;
				wifeId = value;
				wife = null;
				fireParticipantChangedEvent(oldId, value);
			}
		}
		
		[XmlIgnore]
		public Individual Wife {
			get {
				// The person is loaded on first access and then cached, so later reads return the
				// same object until WifeId or Wife is set again.
				if (wife == null) { wife =  ImExportManager.Manager.LoadIndividual(wifeId); }
				return wife;
			}
			set {
				// A null wife is replaced by Individual.UnknownIndividual, so the cached object
				// and the id are always taken from a real object.
				if (value == null) { value = Individual.UnknownIndividual; }
				if (this.Wife == value) { return; }
				Individual oldIndi = this.Wife;
				wife = value;
				wifeId = value.Id;
				// Unlike the id setter, this event receives the old and new Individual objects;
				// reading the old wife above may itself trigger a load.
				fireParticipantChangedEvent(oldIndi, value);
			}
		}
		
		[XmlElement("HusbandId")]
		[Column("father_id",0L)]
		public long HusbandId {
			// Same scheme as WifeId: the cached husband's Id wins over the stored raw id.
			get {
				if (husband != null) { return husband.Id; }
				return husbandId;
			}
			set {
				if (value == this.HusbandId) { return; }
				if (this.HusbandId == value) { return; }
				long oldId = this.HusbandId;
				husbandId = value;
				// Dropping the cached husband makes the next read of Husband load the person with
				// the new id.
				husband = null;
				fireParticipantChangedEvent(oldId, value);
			}
		}
		
		[XmlIgnore]
		public Individual Husband {
			get {
				if (husband == null) { husband = ImExportManager.Manager.LoadIndividual(husbandId); }
				return husband;
			}
			set {
				// A null husband becomes Individual.UnknownIndividual, as for Wife.
				if (value == null) { value = Individual.UnknownIndividual; }
				if (this.Husband == value) { return; }
				Individual oldIndi = this.Husband;
				husband = value;
				husbandId = value.Id;
				fireParticipantChangedEvent(oldIndi, value);
			}
		}
		
		[XmlIgnore]
		public IndividualName NewNameWife {
			get { return newNameWife; }
			set {
				if (!this.NewNameWife.Equals(value)) {
					newNameWife = value;
					fireDataChangedEvent();
				}
			}
		}
		
		[XmlIgnore]
		public IndividualName NewNameHusband {
			get { return newNameHusband; }
			set {
				if (!this.NewNameHusband.Equals(value)) {
					newNameHusband = value;
					fireDataChangedEvent();
				}
			}
		}
		
		[Column("new_name_father","")]
		[XmlElement("NewNameHusband")]
		public string NewNameHusbandDBString {
			// Persisted form of NewNameHusband: reading converts with ToDBString, writing parses
			// with FromDBString and goes through the NewNameHusband setter, so an event fires only
			// when the parsed name differs.
			get { return this.NewNameHusband.ToDBString(); }
			set { this.NewNameHusband = IndividualName.FromDBString(value); }
		}
		
		[Column("address_mother","")]
		[XmlElement("AddressWife")]
		public string AddressWife {
			get {
				// A null field reads as an empty string, which lets the setter call Equals on the
				// current value without a null check.
				if (addressWife == null) { return "";}
				return this.addressWife;
			}
			set { if (!this.AddressWife.Equals(value)) {
						this.addressWife = value;
						fireDataChangedEvent();
					} }
		}
		
		[XmlElement("NewNameWife")]
		[Column("new_name_mother","")]
		public string NewNameWifeDBString {
			get { return this.NewNameWife.ToDBString(); }
			set { this.NewNameWife = IndividualName.FromDBString(value); }
		}
		
		[XmlElement("AddressHusband")]
		[Column("address_father","")]
		public string AddressHusband {
			get {
				if (addressHusband == null) { return "";}
				return this.addressHusband;
			}
			set { if (!this.AddressHusband.Equals(value)) {
						this.addressHusband = value;
						fireDataChangedEvent();
					} }
		}
		
		[Column("new_occupation_mother","")]
		[XmlElement("OccupationWife")]
		public string OccupationWife {
			get {
				if (occupationWife == null) { return "";}
				return this.occupationWife;
			}
			set { if (!this.OccupationWife.Equals(value)) {
						this.occupationWife = value;
						fireDataChangedEvent();
					} }
		}
		
		[Column("new_occupation_father","")]
		[XmlElement("OccupationHusband")]
		public string OccupationHusband {
			get {
				if (occupationHusband == null) { return "";}
				return this.occupationHusband;
			}
			set { if (!this.OccupationHusband.Equals(value)) {
						this.occupationHusband = value;
						fireDataChangedEvent();
					} }
		}
		
		[Column("cause","")]
		[XmlElement("Cause")]
		public string Cause {
			get {
				if (cause == null) {return ""; }
				return this.cause; }
			set {if (!this.Cause.Equals(value)) {
					this.cause = value;
					fireDataChangedEvent();
				} }
		}

		[XmlIgnore]
		public static Divorce UnknownDivorce {
			get { return unknownDivorce; }
		}
		
		[XmlIgnore]
		public override IndividualEvent UnknownValue {
			get { return UnknownDivorce; }
		}

		[Column("\"type\"", EventTypes.None, false)]
		[XmlIgnore]
		public override EventTypes EventType {
			// The value is fixed for this class; the "type" column is declared here with
			// EventTypes.None as its default.
			get { return EventTypes.Divorce; }
		}
		
		[XmlIgnore]
		public override String EventTypeLocalized {
			get { return LibMessages.Divorce; }
		}
		#endregion

		#region Convenience Methods
		/// <summary>
		/// The husband is checked first, so if one person is both partners the husband's value is
		/// used; anyone else raises InternalException. Comparing may load both participants.
		/// </summary>
		string IChangeAddress.GetNewAddress(Individual Individual) {
			if (this.Husband.Equals(Individual)) { return this.AddressHusband; }
			if (this.Wife.Equals(Individual)) { return this.AddressWife; }
			throw new InternalException("person mismatch");
		}
		
		void IChangeAddress.SetNewAddress(Individual Individual, string NewAddress) {
			if (this.Husband.Equals(Individual)) { this.AddressHusband = NewAddress; return; }
			if (this.Wife.Equals(Individual)) { this.AddressWife = NewAddress; return; }
			throw new InternalException("person mismatch");
		}
		
		/// <summary>
		/// Same husband-first lookup as the address methods, for the new name.
		/// </summary>
		IndividualName IChangeName.GetNewName(Individual Individual) {
			if (this.Husband.Equals(Individual)) { return this.NewNameHusband; }
			if (this.Wife.Equals(Individual)) { return this.NewNameWife; }
			throw new InternalException("person mismatch");
		}
		
		void IChangeName.SetNewName(Individual Individual, IndividualName IndividualName) {
			if (this.Husband.Equals(Individual)) { this.NewNameHusband = IndividualName; return; }
			if (this.Wife.Equals(Individual)) { this.NewNameWife = IndividualName; return; }
			throw new InternalException("person mismatch");
		}
		
		string IChangeOccupation.GetNewOccupation(Individual Individual) {
			if (this.Husband.Equals(Individual)) { return this.OccupationHusband; }
			if (this.Wife.Equals(Individual)) { return this.OccupationWife; }
			throw new InternalException("person mismatch");
		}
		
		void IChangeOccupation.SetNewOccupation(Individual Individual, string NewOccupation) {
			if (this.Husband.Equals(Individual)) { this.OccupationHusband = NewOccupation; return; }
			if (this.Wife.Equals(Individual)) { this.OccupationWife = NewOccupation; return; }
			throw new InternalException("person mismatch");
		}
		#endregion
		
		#region IndividualEvent
		/// <summary>
		/// Copies the base data, then each field through the target's setters, so the target raises
		/// its own change events for each differing value; reading Husband and Wife here loads them
		/// if needed.
		/// </summary>
		public override void CopyTo(IndividualEvent IEvent) {
			base.CopyTo(IEvent);
			Divorce divorce = IEvent as Divorce;
			divorce.AddressHusband = this.AddressHusband;
			divorce.AddressWife = this.AddressWife;
			divorce.Cause = this.Cause;
			divorce.Husband = this.Husband;
			divorce.NewNameHusband = this.NewNameHusband;
			divorce.NewNameWife = this.NewNameWife;
			divorce.OccupationHusband = this.OccupationHusband;
			divorce.OccupationWife = this.OccupationWife;
			divorce.Wife = this.Wife;
		}
		
		/// <summary>
		/// Participants are compared by id, which does not load them; names and strings are
		/// compared by value.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj == null) { throw new ArgumentNullException("obj mustn't be null"); }
			Divorce divorce = obj as Divorce;
			if (divorce == null) { return false; }
			if (!base.Equals(divorce)) { return false; }
			if (!this.HusbandId.Equals(divorce.HusbandId)) { return false; }
			if (!this.NewNameHusband.Equals(divorce.NewNameHusband)) { return false; }
			if (!this.AddressHusband.Equals(divorce.AddressHusband)) { return false; }
			if (!this.OccupationHusband.Equals(divorce.OccupationHusband)) { return false; }
			if (!this.WifeId.Equals(divorce.WifeId)) { return false; }
			if (!this.NewNameWife.Equals(divorce.NewNameWife)) { return false; }
			if (!this.AddressWife.Equals(divorce.AddressWife)) { return false; }
			if (!this.OccupationWife.Equals(divorce.OccupationWife)) { return false; }
			if (!this.Cause.Equals(divorce.Cause)) { return false; }
			return true;
		}
		
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		
		public override Object Clone() {
			// The new instance receives a full copy through CopyTo.
			Divorce divorce = new Divorce();
			this.CopyTo(divorce);
			return divorce;
		}
		
		public override string ToString() {
			return String.Format(LibMessages.DivorceFormat, Husband, Wife, Cause);
		}
		
		/// <summary>
		/// Formats the event from the given person's view, naming the other partner and the cause;
		/// a person who is neither partner raises InternalException.
		/// </summary>
		public override string ToString(Individual Indi) {
			if (Indi.Equals(Husband)) {
				return String.Format(LibMessages.DivorceIndividualFormat, Wife, Cause);
			} else if (Indi.Equals(Wife)) {
				return String.Format(LibMessages.DivorceIndividualFormat, Husband, Cause);
			} else throw new InternalException("person mismatch");
		}
		
		[XmlIgnore]
		public override System.Collections.Generic.IEnumerable<Individual> Participants {
			get {
				yield return this.Wife;
				yield return this.Husband;
			}
		}
		
		[XmlIgnore]
		public override System.Collections.Generic.IEnumerable<long> ParticipantIds {
			get {
				yield return this.WifeId;
				yield return this.HusbandId;
			}
		}
		
		public override void ReplaceIndividual(Individual Indi1, Individual Indi2) {
			// Compares by reference, not Equals, so only the very same Individual object is
			// replaced; if it is both wife and husband, both are replaced.
			if ((object)this.Wife == (object)Indi1) { this.Wife = Indi2; }
			if ((object)this.Husband == (object)Indi1) { this.Husband = Indi2; }
		}
		
		public override void ReplaceIndividualId(long Id1, long Id2) {
			// Both checks run, so an id held by both partners is replaced in both.
			if (this.WifeId == Id1) { this.WifeId = Id2; }
			if (this.HusbandId == Id1) { this.HusbandId = Id2; }
		}
		
		/// <summary>
		/// As an iterator this runs nothing until enumerated; then it checks membership and yields
		/// no relations.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<RelatedPerson> GetRelations(Individual Individual) {
			if (!Individual.Equals(this.Wife) && !Individual.Equals(this.Husband)) { throw new InternalException("person mismatch"); }
			yield break;
		}
		
		public override int GetOrderNumber(Individual Indi) {
			// Both partners get the same order number.
			if (Indi.Equals(this.Husband) || Indi.Equals(this.Wife)) { return 1000; }
			throw new InternalException("person mismatch");
		}
		
		public override bool IsActiveParticipant(Individual Individual) {
			if (Individual.Equals(this.Husband) || Individual.Equals(this.Wife)) { return true; }
			throw new InternalException("person mismatch");
		}
		#endregion

		#region IChangeName
		/// <summary>
		/// Unlike the get and set methods, a person who is not a partner gets false instead of an
		/// exception.
		/// </summary>
		bool IChangeName.CanChangeName(Individual Individual) {
			if (Individual.Equals(this.Husband)) { return true; }
			if (Individual.Equals(this.Wife)) { return true; }
			return false;
		}
		#endregion
		
		#region IChangeAddress
		bool IChangeAddress.CanChangeAddress(Individual Individual) {
			if (Individual.Equals(this.Husband)) { return true; }
			if (Individual.Equals(this.Wife)) { return true; }
			return false;
		}
		#endregion
		
		#region IChangeOccupation
		bool IChangeOccupation.CanChangeOccupation(Individual Individual) {
			if (Individual.Equals(this.Husband)) { return true; }
			if (Individual.Equals(this.Wife)) { return true; }
			return false;
		}
		#endregion
	}
}
