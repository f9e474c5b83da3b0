/*
 * Models one person whose name, address, occupation, parents, births, deaths and similar facts are
 * not held in fields but derived from events: a dictionary of stored events keyed by id, plus a
 * list of events with id 0 that are not yet stored. Getters walk these events in the order
 * IndividualEvent sorts them. Setters write into the latest or earliest matching event, or add a
 * new Birth, Relocation, Baptism, Death, Funeral or ChangeOccupation. The first read of Events on
 * an instance with a nonzero Id and autoloading on pulls its events from ImExportManager. Handlers
 * on the event dictionary follow participant changes and raise RelationChanged, and the shared
 * UnknownIndividual sentinel refuses changes through its data setters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

using Genea.ImExport;
using Genea.ImExport.Database;
using Genea.ImExport.FuzzySearch;
using Genea.Tools.Collections;

namespace Genea {
	[XmlType("Individual")]
	[global::Genea.ImExport.Database.Table("individuals", "indi_search")]
	public class Individual : OwnedObject<Individual>, IFuzzySearchable<Individual>, IImExportable<Individual>, ICloneable {

		#region Eigenschaften (Database)
		/// <summary>Die interne Identifikationsnumer dieses Datensatzes. Die Identifikationsnummer wird von ImExportManager vergeben und verwaltet.</summary>
		private Int64 id;
		/// <summary>Die interne Identifikationsnumer dieses Datensatzes. Die Identifikationsnummer wird von ImExportManager vergeben und verwaltet.</summary>
		[XmlAttribute("Id")]
		public Int64 Id {
			get { return id; }
			set {
				// UnknownIndividual is one static instance shared by every reference to an unknown
				// person, so each data setter throws InternalException on it. Because this setter
				// refuses too, the sentinel's id stays at its default 0, which FatherId and
				// MotherId return as the unknown id.
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				id = value;
			}
		}

		/// <summary>Eine Nummer oder ein eindeutiges Kürzel der Person. Diese kann zur Einordnung verwendet werden. Diese ist nicht mit der internen identifikationsnummer zu verwechseln.</summary>
		private string number;
		/// <summary>Eine Nummer oder ein eindeutiges Kürzel der Person. Diese kann zur Einordnung verwendet werden. Diese ist nicht mit der internen identifikationsnummer zu verwechseln.</summary>
		[XmlAttribute("Number")]
		[global::Genea.ImExport.Database.Column("number", "")]
		public string Number {
			get { return number; }
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				// Stores the value without surrounding white space, so " 12 " and "12" become the
				// same number; a null value throws from Trim.
				number = value.Trim();
			}
		}

		/// <summary>Der Name der Person.</summary>
		[XmlIgnore]
		public IndividualName Name {
			// The current name is the combination of every name-changing event, oldest first, that
			// is GetNameBefore with no stopping event.
			get { return GetNameBefore(null); }
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				// Equal names leave the events untouched. Otherwise the foreach takes only the
				// first event it yields, which is the latest name-changing one, and returns; only
				// when there is none is a new Birth with this person as child created.
				if (value.Equals(this.Name)) { return; }

				foreach (IChangeName e in GetChangeNameEvents(SortOrder.Descending)) {
					e.SetNewName(this.IndividualObject, value);
					return;
				}
				// The new Birth is added under its own Id; if that Id is 0, the ObjectAdded
				// handler events_CheckForTemporaryEvents moves it into TemporaryEvents.
				Birth e_birth = new Birth();
				e_birth.Child = this.IndividualObject;
				e_birth.NewName = value;
				this.Events.Add(e_birth.Id, e_birth);
			}
		}

		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("name", "", true, true, ComparisonType.Name)]
		public string NameString {
			// Database form of Name; the setter parses the string and goes through Name, so
			// setting it writes into the latest name-changing event or a new Birth.
			get { return Name.ToDBString(); }
			set { Name = IndividualName.FromDBString(value); }
		}

		/// <summary>
		/// Folds IndividualName.Combine over the name-changing events in ascending order, starting
		/// from an empty name, and stops before the given event, which is matched by reference.
		/// With events A, B and C, GetNameBefore(B) combines only A's name, while null or an event
		/// not in the list combines all three.
		/// </summary>
		public IndividualName GetNameBefore(IChangeName Event) {
			IndividualName name = new IndividualName();
			foreach (IChangeName e in GetChangeNameEvents(SortOrder.Ascending)) {
				if (e == Event && Event != null) { break; }
				name = IndividualName.Combine(name, e.GetNewName(this.IndividualObject));
			}
			return name;
		}

		/// <summary>Das Geschlecht dieser Person.</summary>
		private Gender gender;
		/// <summary>Das Geschlecht dieser Person.</summary>
		[XmlIgnore]
		public Gender Gender {
			get { return gender; }
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				gender = value;
			}
		}
		/// <summary>Das Geschlecht dieser Person.</summary>
		[XmlElement("Gender")]
		[global::Genea.ImExport.Database.Column("gender", "u", false)]
		public string GenderDBString {
			get { return this.Gender.ToDBString(); }
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				// The string is turned into a Gender by the explicit cast, and the result goes
				// through the Gender setter.
				this.Gender = (Gender)value;
			}
		}

		/// <summary>Eine Beschreibung der Person.</summary>
		private string description;
		/// <summary>Eine Beschreibung der Person.</summary>
		[XmlElement("Description")]
		[global::Genea.ImExport.Database.Column("description", "", true)]
		public string Description {
			get { return description; }
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				description = value;
			}
		}

		/// <summary>Die ID des Lebenspartners.</summary>
		private long partnerId;
		/// <summary>Die ID des Lebenspartners.</summary>
		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("partners", (long)0, true, true)]
		public long PartnerId {
			// A plain stored id where 0 means no partner; Searchcriteria omits the Marriage
			// criterion on 0, and removeMarriage clears it back to 0.
			get { return partnerId; }
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				partnerId = value;
			}
		}
		#endregion

		/// <summary>Eine Person ohne Ereignisse, deren Geschlecht nicht bekannt ist.</summary>
		private static readonly Individual unknownIndividual = new Individual();

		/// <summary>Eine Person ohne Ereignisse, deren Geschlecht nicht bekannt ist.</summary>
		public static Individual UnknownIndividual { get { return unknownIndividual; } }

		/// <summary>Eine Person ohne Ereignisse, deren Geschlecht nicht bekannt ist.</summary>
		[XmlIgnore]
		public Individual UnknownValue { get { return UnknownIndividual; } }

		/// <summary>
		/// Das höchste Alter (in Jahren), welches eine Person erreichen kann.
		/// </summary>
		public static readonly int MaximumAge = 115;
		/// <summary>
		/// Das Alter, in dem ein Mensch am wahrscheinlichsten Kinder bekommt.
		/// </summary>
		public static readonly int IdealAgeForGettingChildren = 23;

		#region Implementation of ICloneable
		public object Clone() { return CloneGeneric(); }
		/// <summary>
		/// Builds a fresh Individual and lets CopyTo fill it. Id, PartnerId and IndividualObject
		/// are not copied, so the clone has Id 0 and, while that holds, its Events getter never
		/// starts a load from the store.
		/// </summary>
		public Individual CloneGeneric() {
			Individual Object = new Individual();
			CopyTo(Object);
			return Object;
		}

		/// <summary>
		/// When set, this instance acts for another Individual: event filters, name and address
		/// lookups and newly created events use that one as the participant. When null, the
		/// instance stands for itself.
		/// </summary>
		[XmlIgnore]
		private Individual individualObject;
		[XmlIgnore]
		public Individual IndividualObject {
			get { if (this.individualObject != null) { return this.individualObject; } else { return this; } }
			set { this.individualObject = value; }
		}

		public void CopyTo(Individual Object) {
			Object.Gender = this.Gender;
			Object.Description = Description;
			Object.Number = Number;
			// AutoloadEvents and eventsLoaded are copied before the target's Events is first read
			// below, so these copied flags, not the target's own, decide whether that read loads
			// from the store.
			Object.AutoloadEvents = AutoloadEvents;
			Object.eventsLoaded = eventsLoaded;

			// Merges keyed events into the target without removing keys that only the target has.
			// A missing key gets a clone rewritten from this person to the target. An existing key
			// keeps the target's event object and has the rewritten clone copied onto it, so
			// references to that object stay valid.
			foreach (KeyValuePair<long, IndividualEvent> kvp in Events) {
				if (!Object.Events.ContainsKey(kvp.Key)) {
					IndividualEvent InEvent = kvp.Value.Clone() as IndividualEvent;
					InEvent.ReplaceIndividual(this.IndividualObject, Object);
					// Gives the clone the source event's Id so the event's Id matches the key it
					// is stored under.
					InEvent.Id = kvp.Value.Id;
					Object.Events.Add(kvp.Key, InEvent);
				} else {
					IndividualEvent OutEvent = Object.Events[kvp.Key];
					IndividualEvent InEvent = kvp.Value.Clone() as IndividualEvent;
					InEvent.ReplaceIndividual(this.IndividualObject, Object);
					InEvent.CopyTo(OutEvent);
				}
			}

			IndividualEvent e2;
			// A temporary event has no key: one changed or dropped here goes from the target, so
			// that its changed copy below replaces it instead of joining it.
			foreach (IndividualEvent e in new List<IndividualEvent>(Object.TemporaryEvents)) {
				if (!this.TemporaryEvents.Contains(e)) { Object.TemporaryEvents.Remove(e); }
			}
			// Adds a clone of each source temporary event that the target does not already contain
			// by Equals, with this person replaced by the target.
			foreach (IndividualEvent e in this.TemporaryEvents) {
				if (!Object.TemporaryEvents.Contains(e)) {
					e2 = (e.Clone() as IndividualEvent);
					e2.ReplaceIndividual(this, Object);
					Object.TemporaryEvents.Add(e2);
				}
			}
		}
		#endregion

		#region Equals und GetHashCode
		public override bool Equals(object obj) {
			// A null argument throws ArgumentNullException instead of returning false; an object
			// of any other type is simply unequal.
			if (obj == null) { throw new ArgumentNullException("obj mustn't be null"); }
			if (!(obj is Individual)) { return false; }
			return Equals(obj as Individual, true);
		}
		/// <summary>
		/// With fuzzy matching an Id of 0 matches any Id, so 0 and 42 pass while 17 and 42 fail;
		/// without it the ids must be identical. Gender, description and number must then agree,
		/// the keyed events must match by key and Equals, and the temporary events must be
		/// contained in each other both ways. Reading Events here can trigger a load on either
		/// side.
		/// </summary>
		public bool Equals(Individual individual, bool FuzzyIdMatching) {
			if (FuzzyIdMatching) {
				if (this.Id != individual.Id && this.Id != 0 && individual.Id != 0) { return false; }
			} else {
				if (this.Id != individual.id) { return false; }
			}
			if (!this.Gender.Equals(individual.Gender)) { return false; }
			if (!this.Description.Equals(individual.Description)) { return false; }
			if (!this.Number.Equals(individual.Number)) { return false; }

			if (!this.Events.Count.Equals(individual.Events.Count)) { return false; }

			foreach (KeyValuePair<long, IndividualEvent> kvp in this.Events) {
				if (!individual.Events.ContainsKey(kvp.Key)) { return false; }
				if (!kvp.Value.Equals(individual.Events[kvp.Key])) { return false; }
			}

			foreach (IndividualEvent e in this.TemporaryEvents) {
				if (!individual.temporaryEvents.Contains(e)) { return false; }
			}
			foreach (IndividualEvent e in individual.TemporaryEvents) {
				if (!this.TemporaryEvents.Contains(e)) { return false; }
			}


			return true;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		#endregion

		#region RelationChanged
		public event SimpleEventHandler<Individual, PersonRelationEventArgs> RelationChanged;
		/// <summary>
		/// Raises RelationChanged with this person as sender; with no subscribers nothing happens.
		/// </summary>
		private void fireRelationChangedEvent(PersonRelationEventArgs args) {
			if (this.RelationChanged != null) {
				this.RelationChanged(this, args);
			}
		}

		#endregion

		#region Construktors
		public Individual() {
			this.description = "";
			this.number = "";
			// The dictionary's add and remove notifications keep TemporaryEvents, the participant
			// subscriptions and RelationChanged in step with the events held.
			events = new DictionaryWithEvents<long, IndividualEvent>();
			events.ObjectAdded += new SimpleEventHandler<DictionaryWithEvents<long, IndividualEvent>, ListeEventArgs<KeyValuePair<long, IndividualEvent>>>(events_CheckForTemporaryEvents);
			events.ObjectAdded += new SimpleEventHandler<DictionaryWithEvents<long, IndividualEvent>, ListeEventArgs<KeyValuePair<long, IndividualEvent>>>(events_RelationsEventAdded);
			events.ObjectRemoved += new SimpleEventHandler<DictionaryWithEvents<long, IndividualEvent>, ListeEventArgs<KeyValuePair<long, IndividualEvent>>>(events_RelationEventRemoved);
			temporaryEvents = new List<IndividualEvent>();
			// The sentinel is built by this constructor while its static field is still null, so
			// this assignment does not trip the guard against changing UnknownIndividual.
			this.Gender = Gender.Unknown;
			// New instances load their events on first access by default; CopyTo overwrites this
			// flag on its target.
			this.AutoloadEvents = true;
		}
		#endregion

		/// <summary>Gibt den Namen der Person als String zurück.</summary>
		/// <returns>Name, Geburtsdatum, Sterbedatum.</returns>
		public override string ToString() {
			// The sentinel prints a fixed localized text. Otherwise the dates choose the form
			// "Name", "Name ( - death)", "Name (birth)" or "Name (birth - death)", with unknown
			// dates left out.
			if (this == UnknownIndividual) { return LibMessages.UnknownPerson; }
			if (DateOfBirth.Equals(Date.UnknownDate)) {
				if (DateOfDeath.Equals(Date.UnknownDate)) {
					return Name.ToString();
				} else {
					return Name.ToString() + " ( - " + DateOfDeath.ToString() + ")";
				}
			} else if (DateOfDeath.Equals(Date.UnknownDate)) {
				return Name.ToString() + " (" + DateOfBirth.ToString() + ")";
			}
			return Name.ToString() + " (" + DateOfBirth.ToString() + " - " + DateOfDeath.ToString() + ")";
		}

		#region Implementation of IFu<SearchCrit>
		[XmlIgnore]
		public IEnumerable<SearchCriteria<Individual>> Searchcriteria {
			// Always yields the Nothing criterion first, then one criterion for each feature this
			// person has, in this fixed order. Each criterion is paired with a method that clears
			// that feature on a given Individual through its setters. Reading Mother or Father
			// here throws InvalidOperationException when several parents are named and the own
			// births name different ones.
			get {
				yield return new SearchCriteria<Individual>(IndividualMetrics.Nothing, nix);
				if (this.Occupation != "") { yield return new SearchCriteria<Individual>(IndividualMetrics.Occupation, removeOccupation); }
				if (this.AddressOfBirth != "") { yield return new SearchCriteria<Individual>(IndividualMetrics.AddressOfBirth, removeAddressOfBirth); }
				if (this.Gender != Gender.Unknown) { yield return new SearchCriteria<Individual>(IndividualMetrics.Gender, removeGender); }
				if (this.PartnerId != 0) { yield return new SearchCriteria<Individual>(IndividualMetrics.Marriage, removeMarriage); }
				if (this.Mother != UnknownIndividual) { yield return new SearchCriteria<Individual>(IndividualMetrics.Mother, removeMother); }
				if (this.Name.Surname != "") { yield return new SearchCriteria<Individual>(IndividualMetrics.Surname, removeSurname); }
				if (this.Father != UnknownIndividual) { yield return new SearchCriteria<Individual>(IndividualMetrics.Father, removeFather); }
				if (this.Name.Given != "") { yield return new SearchCriteria<Individual>(IndividualMetrics.GivenName, removeGivenName); }
				if (this.Address != "") { yield return new SearchCriteria<Individual>(IndividualMetrics.Address, removeAddress); }
				// Prefix, suffix, nickname and surname prefix share one criterion, present when
				// any of them is non-empty.
				if (this.Name.Nickname != "" || this.Name.Prefix != "" || this.Name.Suffix != "" || this.Name.SurnamePrefix != "") { yield return new SearchCriteria<Individual>(IndividualMetrics.OtherNameParts, removeOtherNameParts); }
			}
		}

		private void removeOtherNameParts(Genea.Individual Indi) {
			// Edits the current name and writes it back through Name, which stores it in the
			// latest name-changing event or a new Birth.
			IndividualName name = Indi.Name;
			name.Nickname = "";
			name.Prefix = "";
			name.Suffix = "";
			name.SurnamePrefix = "";

			Indi.Name = name;
		}

		private void removeAddress(Genea.Individual Indi) {
			Indi.Address = "";
		}

		private void removeFather(Genea.Individual Indi) {
			// Setting the sentinel through Father writes it into the latest parents-changing
			// event, and the Fathers list skips the sentinel.
			Indi.Father = UnknownIndividual;
		}

		private void removeGivenName(Genea.Individual Indi) {
			IndividualName name = Indi.Name;
			name.Given = "";
			Indi.Name = name;
		}

		private void removeSurname(Genea.Individual Indi) {
			IndividualName name = Indi.Name;
			name.Surname = "";
			Indi.Name = name;
		}

		private void removeMother(Genea.Individual Indi) {
			// Same as removeFather, for the mother.
			Indi.Mother = UnknownIndividual;
		}

		private void removeMarriage(Genea.Individual Indi) {
			Indi.PartnerId = 0;
		}

		private void removeGender(Genea.Individual Indi) {
			Indi.Gender = Genea.Gender.Unknown;
		}

		private void removeAddressOfBirth(Genea.Individual Indi) {
			Indi.AddressOfBirth = "";
		}

		private void removeOccupation(Genea.Individual Indi) {
			Indi.Occupation = "";
		}

		/// <summary>
		/// Clears nothing; this is the action paired with the Nothing criterion.
		/// </summary>
		private void nix(Genea.Individual Object) {
		}
		#endregion

		#region Implementation of IFuzzySearchable
		[XmlIgnore]
		public IEnumerable<FuzzySearchDate> DateValues {
			get {
				// Each date is named by its property name and read by reflection, so renaming
				// DateOfBirth or the other date properties makes GetProperty return null here.
				yield return new FuzzySearchDate(GetType().GetProperty("DateOfBirth"), IndividualMetrics.DateOfBirthPerDay, IndividualMetrics.DateOfBirthUnknown);
				yield return new FuzzySearchDate(GetType().GetProperty("DateOfBaptism"), IndividualMetrics.DateOfBaptismPerDay, IndividualMetrics.DateOfBaptismUnknown);
				yield return new FuzzySearchDate(GetType().GetProperty("DateOfDeath"), IndividualMetrics.DateOfDeathPerDay, IndividualMetrics.DateOfDeathUnknown);
				yield return new FuzzySearchDate(GetType().GetProperty("DateOfFuneral"), IndividualMetrics.DateOfFuneralPerDay, IndividualMetrics.DateOfFuneralUnknown);
			}
		}

		[XmlIgnore]
		public float MetrikGesamt { get { return IndividualMetrics.All; } }

		#endregion

		#region Adresse
		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("address", "", true, true, ComparisonType.ContainsInList)]
		public string Address {
			// The last non-empty address in ascending order wins: events with the addresses "A",
			// "" and then "B" give "B". An empty address never overwrites an earlier one, and with
			// no address at all the result is "".
			get {
				string address = "";
				string addressOfThisApparence;
				foreach (IChangeAddress e in GetChangeAddressEvents(SortOrder.Ascending)) {
					addressOfThisApparence = e.GetNewAddress(this.IndividualObject);
					if (addressOfThisApparence != "") { address = addressOfThisApparence; } //Die letzte gültige Adresse setzt sich durch
				}
				return address;
			}
			// Only the latest address-changing event, taken in descending order, receives the new
			// address; with none, a new Relocation for this person is added.
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value == this.Address) { return; }

				foreach (IChangeAddress e in GetChangeAddressEvents(SortOrder.Descending)) {
					e.SetNewAddress(this.IndividualObject, value);
					return;
				}
				Relocation e_relocation = new Relocation();
				e_relocation.Individual = this.IndividualObject;
				e_relocation.Address = value;
				this.Events.Add(e_relocation.Id, e_relocation);
			}
		}

		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("address_birth", "", true, true, ComparisonType.ContainsInList)]
		public string AddressOfBirth {
			// Prefers the first own birth, oldest first, with a non-empty AddressOfBirth, then the
			// first one with a non-empty Address; with neither it returns "".
			get {
				foreach (Birth b in GetOwnBirths(SortOrder.Ascending)) {
					if (b.AddressOfBirth != "") { return b.AddressOfBirth; }
				}

				foreach (Birth b in GetOwnBirths(SortOrder.Ascending)) {
					if (b.Address != "") { return b.Address; }
				}

				return "";
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value == this.AddressOfBirth) { return; }

				// The earliest own birth receives the place; with no own birth, a new Birth with
				// this person as child is added.
				if (this.GetOwnBirths().Count > 0) {
					Birth e = this.GetOwnBirths()[0];
					e.AddressOfBirth = value;
				} else {
					Birth e_birth = new Birth();
					e_birth.Child = this.IndividualObject;
					e_birth.AddressOfBirth = value;
					this.Events.Add(e_birth.Id, e_birth);
				}
			}
		}
		#endregion

		#region Geburt
		/// <summary>Das Datum der Geburt<para/>Das erste bekannte Datum der eigenen Geburtsereignisse wird zurückgegeben. Ist kein solches vorhanden, so wird Date.UnknownDate zurückgegeben.</summary>
		[XmlIgnore]
		public Date DateOfBirth {
			// Returns the date of the earliest own birth whose date is known; births with an
			// unknown date are skipped, and Date.UnknownDate comes back when none has one.
			get {
				foreach (Birth b in GetOwnBirths(SortOrder.Ascending)) {
					if (!b.Date.Equals(Date.UnknownDate)) { return b.Date; }
				}
				return Date.UnknownDate;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(this.DateOfBirth)) { return; }
				// Writes into the earliest own birth in ascending order; with none, a new Birth
				// for this person is added.
				if (this.GetOwnBirths().Count > 0) {
					Birth e = this.GetOwnBirths()[0];
					e.Date = value;
				} else {
					Birth e = new Birth();
					e.Child = this.IndividualObject;
					e.Date = value;
					this.Events.Add(e.Id, e);
				}
			}
		}

		/// <summary>
		/// Read-only database column holding DateOfBirth in its ToDBString form, with "00000000" as
		/// the column default.
		/// </summary>
		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("date_birth", "00000000", true, true, ComparisonType.ContainsInList)]
		public string DateOfBirthString { get { return DateOfBirth.ToDBString(); } }
		#endregion

		#region Taufe
		[XmlIgnore]
		public Date DateOfBaptism {
			get {
				// The foreach casts each Baptism-typed event to Baptism; the earliest one with a
				// known date wins.
				foreach (Baptism b in GetEventsByType(EventTypes.Baptism, SortOrder.Ascending)) {
					if (!b.Date.Equals(Date.UnknownDate)) { return b.Date; }
				}
				return Date.UnknownDate;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(this.DateOfBaptism)) { return; }
				// The setter sorts descending, so the latest baptism receives the date, unlike
				// DateOfBirth, which writes into the earliest birth.
				IList<IndividualEvent> baptisms = GetEventsByType(EventTypes.Baptism, SortOrder.Descending);
				if (baptisms.Count > 0) {
					Baptism e = baptisms[0] as Baptism;
					e.Date = value;
				} else {
					Baptism e = new Baptism();
					e.Individual = this.IndividualObject;
					e.Date = value;
					this.Events.Add(e.Id, e);
				}
			}
		}

		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("date_baptism", "00000000", true, true, ComparisonType.ContainsInList)]
		public string DateOfBaptismString { get { return DateOfBaptism.ToDBString(); } }

		#endregion

		#region Todesfall
		[XmlIgnore]
		public Date DateOfDeath {
			get {
				// Earliest death event with a known date; Age tests this date's Year against 0 to
				// tell whether a death date is known.
				foreach (Death e in GetEventsByType(EventTypes.Death, SortOrder.Ascending)) {
					if (!e.Date.Equals(Date.UnknownDate)) { return e.Date; }
				}
				return Date.UnknownDate;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(this.DateOfDeath)) { return; }
				// The latest death event takes the new date, or a new Death for this person is
				// added.
				IList<IndividualEvent> deaths = GetEventsByType(EventTypes.Death, SortOrder.Descending);
				if (deaths.Count > 0) {
					Death e = deaths[0] as Death;
					e.Date = value;
				} else {
					Death e = new Death();
					e.Individual = this.IndividualObject;
					e.Date = value;
					this.Events.Add(e.Id, e);
				}
			}
		}

		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("date_death", "00000000", true, true, ComparisonType.ContainsInList)]
		public string DateOfDeathString { get { return DateOfDeath.ToDBString(); } }

		#endregion

		#region Beerdigung
		[XmlIgnore]
		public Date DateOfFuneral {
			get {
				// Earliest funeral with a known date, or Date.UnknownDate.
				foreach (Funeral e in GetEventsByType(EventTypes.Funeral, SortOrder.Ascending)) {
					if (!e.Date.Equals(Date.UnknownDate)) { return e.Date; }
				}
				return Date.UnknownDate;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(this.DateOfFuneral)) { return; }
				// The latest funeral takes the new date, or a new Funeral for this person is
				// added.
				IList<IndividualEvent> funeral = GetEventsByType(EventTypes.Funeral, SortOrder.Descending);
				if (funeral.Count > 0) {
					Funeral e = (Funeral)funeral[0];
					e.Date = value;
				} else {
					Funeral e = new Funeral();
					e.Individual = this.IndividualObject;
					e.Date = value;
					this.Events.Add(e.Id, e);
				}
			}
		}

		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("date_funeral", "00000000", true, true, ComparisonType.ContainsInList)]
		public string DateOfFuneralhString { get { return DateOfFuneral.ToDBString(); } }

		#endregion

		#region Parents
		#region Väter
		[XmlIgnore]
		public IList<Individual> Fathers {
			// Collects the distinct fathers from all parents-changing events, oldest first,
			// skipping the sentinel, so a father named by two events appears once.
			get {
				List<Individual> tmp = new List<Individual>();
				Individual father;
				foreach (IChangeParents e in GetChangeParentsEvents(SortOrder.Ascending)) {
					if (!e.CanChangeParents(this.IndividualObject)) { continue; }
					father = e.Father;
					if (father != UnknownIndividual && !tmp.Contains(father)) { tmp.Add(father); }
				}
				return tmp;
			}
		}

		//if Fathers.Count > 1 return the father from birth or if not available UnknownIndividual
		[XmlIgnore]
		public Individual Father {
			// With several fathers only the own births decide: they give their one common father,
			// UnknownIndividual if no birth names one, and InvalidOperationException if they name
			// different ones. For example, a birth naming F1 and another parents event naming F2
			// give F1.
			get {
				if (this.Fathers.Count > 1) { return extractFatherFromBirths(GetOwnBirths()); }
				if (this.Fathers.Count == 1) { return this.Fathers[this.Fathers.Count - 1]; }
				return UnknownIndividual;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(this.Father)) { return; }
				// Writes into the latest parents-changing event, which need not be a birth, and
				// stops; with none, a new Birth naming the father is added.
				foreach (IChangeParents e in GetChangeParentsEvents(SortOrder.Descending)) {
					e.Father = value;
					return;
				}
				Birth e_birth = new Birth();
				e_birth.Child = this.IndividualObject;
				e_birth.Father = value;
				this.Events.Add(e_birth.Id, e_birth);

			}
		}
		/// <summary>
		/// Distinct known fathers over the given births; none gives the sentinel, and more than one
		/// throws.
		/// </summary>
		private Individual extractFatherFromBirths(IEnumerable<Birth> Births) {
			List<Individual> tmp = new List<Individual>();
			foreach (Birth b in Births) {
				if (!b.Father.Equals(UnknownIndividual) && !tmp.Contains(b.Father)) { tmp.Add(b.Father); }
			}
			if (tmp.Count == 0) { return UnknownIndividual; }
			if (tmp.Count > 1) { throw new InvalidOperationException("can't return father, because multiple birth-events are present"); }
			return tmp[0];
		}
		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("fathers", (long)0, true, true, ComparisonType.ContainsInList)]
		public Int64 FatherId {
			// Unlike Father, reads only own births: one birth gives its FatherId, several must
			// agree through extractFatherIdFromBirths, and none gives UnknownIndividual.Id, which
			// is 0.
			get {
				IList<Birth> births = GetOwnBirths();
				if (GetOwnBirths().Count > 1) { return extractFatherIdFromBirths(births); }
				if (GetOwnBirths().Count == 1) { return GetOwnBirths()[0].FatherId; }
				return UnknownIndividual.Id;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(this.FatherId)) { return; }
				// Several own births make the father ambiguous, so setting throws before anything
				// changes, even when the births agree; otherwise the latest parents-changing event
				// gets the id.
				if (GetOwnBirths().Count > 1) { throw new InvalidOperationException("can't set father, because multiple birth-events are present"); }
				foreach (IChangeParents e in GetChangeParentsEvents(SortOrder.Descending)) {
					e.FatherId = value;
					return;
				}
				Birth e_birth = new Birth();
				e_birth.Child = this.IndividualObject;
				e_birth.FatherId = value;
				this.Events.Add(e_birth.Id, e_birth);
			}
		}
		/// <summary>
		/// Ids equal to UnknownIndividual.Id are skipped, so births naming 0, 7 and 7 give 7, while
		/// births naming 7 and 9 throw.
		/// </summary>
		private Int64 extractFatherIdFromBirths(IEnumerable<Birth> Births) {
			List<Int64> tmp = new List<long>();
			foreach (Birth b in Births) {
				if (!b.FatherId.Equals(UnknownIndividual.Id) && !tmp.Contains(b.FatherId)) { tmp.Add(b.FatherId); }
			}
			if (tmp.Count == 0) { return UnknownIndividual.Id; }
			if (tmp.Count > 1) { throw new InvalidOperationException("can't return father, because multiple birth-events are present"); }
			return tmp[0];
		}
		#endregion
		#region Mütter
		/// <summary>Gibt eine Liste mit allen als Mutter eingetragenen Personen zurück.</summary>
		[XmlIgnore]
		public IList<Individual> Mothers {
			// Same collection as Fathers, for the mother named in each parents-changing event.
			get {
				List<Individual> tmp = new List<Individual>();
				Individual mother;
				foreach (IChangeParents e in GetChangeParentsEvents(SortOrder.Ascending)) {
					if (!e.CanChangeParents(this.IndividualObject)) { continue; }
					mother = e.Mother;
					if (mother != UnknownIndividual && !tmp.Contains(mother)) { tmp.Add(mother); }
				}
				return tmp;
			}
		}

		//if Mothers.Count > 1 return the mother from birth or if not available UnknownIndividual
		[XmlIgnore]
		public Individual Mother {
			// Same rule as Father: with several mothers the own births must name a single one, or
			// InvalidOperationException is thrown.
			get {
				if (this.Mothers.Count > 1) { return extractMotherFromBirths(GetOwnBirths()); }
				if (this.Mothers.Count == 1) { return this.Mothers[this.Mothers.Count - 1]; }
				return UnknownIndividual;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(this.Mother)) { return; }
				foreach (IChangeParents e in GetChangeParentsEvents(SortOrder.Descending)) {
					e.Mother = value;
					return;
				}
				Birth e_birth = new Birth();
				e_birth.Child = this.IndividualObject;
				e_birth.Mother = value;
				this.Events.Add(e_birth.Id, e_birth);
			}
		}
		private Individual extractMotherFromBirths(IEnumerable<Birth> Births) {
			List<Individual> tmp = new List<Individual>();
			foreach (Birth b in Births) {
				if (!b.Mother.Equals(UnknownIndividual) && !tmp.Contains(b.Mother)) { tmp.Add(b.Mother); }
			}
			if (tmp.Count == 0) { return UnknownIndividual; }
			if (tmp.Count > 1) { throw new InvalidOperationException("can't return mother, because multiple birth-events are present"); }
			return tmp[0];
		}
		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("mothers", (long)0, true, true, ComparisonType.ContainsInList)]
		public Int64 MotherId {
			get {
				// Reads only own births, like FatherId; one birth gives its MotherId, and none
				// gives 0.
				List<Birth> births = new List<Birth>(GetOwnBirths());
				if (births.Count > 1) { return extractMotherIdFromBirths(births); }
				if (GetOwnBirths().Count == 1) { return GetOwnBirths()[0].MotherId; }
				return UnknownIndividual.Id;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(this.MotherId)) { return; }
				// Several own births make setting throw; otherwise the latest parents-changing
				// event gets the id, or a new Birth is added.
				if (GetOwnBirths().Count > 1) { throw new InvalidOperationException("can't set mother, because multiple birth-events are present"); }
				foreach (IChangeParents e in GetChangeParentsEvents(SortOrder.Descending)) {
					e.MotherId = value;
					return;
				}
				Birth e_birth = new Birth();
				e_birth.Child = this.IndividualObject;
				e_birth.MotherId = value;
				this.Events.Add(e_birth.Id, e_birth);
			}
		}
		private Int64 extractMotherIdFromBirths(IEnumerable<Birth> Births) {
			List<Int64> tmp = new List<long>();
			foreach (Birth b in Births) {
				if (!b.MotherId.Equals(UnknownIndividual.Id) && !tmp.Contains(b.MotherId)) { tmp.Add(b.MotherId); }
			}
			if (tmp.Count == 0) { return UnknownIndividual.Id; }
			if (tmp.Count > 1) { throw new InvalidOperationException("can't return mother, because multiple birth-events are present"); }
			return tmp[0];
		}
		#endregion
		#endregion

		#region HalfSiblings, Siblings, Childrens
		/// <summary>
		/// Gibt eine Liste mit allen Kindern zurück, bei deren Geburt die Person als Mutter oder Vater eingetragen ist.
		/// </summary>
		/// <returns>Liste der Kinder der Person.</returns>
		[XmlIgnore]
		public IList<Individual> Children {
			// Only events already in this person's Events count, which loadEvents also fills by
			// querying this id as father and mother. Each matching birth adds its child, so a
			// child named by two births appears twice.
			get {
				List<Individual> children = new List<Individual>();

				foreach (IChangeParents e in GetBirthsOfChildren(SortOrder.Ascending)) {
					if (e.Mother.Equals(IndividualObject) || e.Father.Equals(IndividualObject)) {
						children.Add(e.Individual);
					}
				}

				return children.AsReadOnly();
			}
		}

		/// <summary>
		/// Gibt eine Liste mit allen Geschwistern (Vollgeschwister) zurück.
		/// </summary>
		/// <returns>Liste aller Geschwister.</returns>
		[XmlIgnore]
		public List<Individual> Siblings {
			// Full siblings are the mother's children whose father equals this person's father.
			// Nothing excludes this person, so it can appear in its own list, and an unknown
			// mother yields the sentinel's children.
			get {
				List<Individual> tmp = new List<Individual>();
				foreach (Individual i in this.Mother.Children) {
					if (i.Father.Equals(this.Father)) { tmp.Add(i); }
				}
				return tmp;
			}
		}

		/// <summary>
		/// Gibt eine Liste mit allen Halbgeschwistern zurück.
		/// </summary>
		/// <returns>Liste aller Halbgeschwister.</returns>
		[XmlIgnore]
		public List<Individual> HalfSiblings {
			// Children of the mother with another father, followed by children of the father with
			// another mother.
			get {
				List<Individual> tmp = new List<Individual>();
				foreach (Individual i in this.Mother.Children) {
					if (!i.Father.Equals(this.Father)) { tmp.Add(i); }
				}
				foreach (Individual i in this.Father.Children) {
					if (!i.Mother.Equals(this.Mother)) { tmp.Add(i); }
				}
				return tmp;
			}
		}

		#endregion

		///<summary>Gibt das Alter der Person in Jahren an.</summary>
		///<returns>Alter der Person (in Jahren). -1 wenn unbestimmt.</returns>
		[XmlIgnore]
		public int Age {
			get {
				int erg;
				// A death Year of 0 means no death date is known. A person still counted as
				// deceased then yields -1; otherwise the result is the current year minus the
				// birth year. Only years are subtracted: a birth year Y and a death year Y+80 give
				// 80, and any result above MaximumAge gives -1.
				if (DateOfDeath.Year == 0) {	//Hat noch nicht gelebt oder ist Unbekannt
					if (this.Deceased) { return -1; }
					erg = Date.Today.Year - this.DateOfBirth.Year;
				} else {
					erg = this.DateOfDeath.Year - this.DateOfBirth.Year;
				}
				if (erg > MaximumAge) { return -1; }
				return erg;
			}
		}

		///<summary>Gibt an ob die Person verstorben ist.</summary>
		[XmlIgnore]
		public bool Deceased {
			get {
				// Any death event counts, even one without a date. Otherwise a birth year more
				// than MaximumAge years back counts too, and a birth year of 0 always does.
				if (GetEventsByType(EventTypes.Death, SortOrder.Ascending).Count > 0) { return true; }
				int erg;
				erg = Date.Today.Year - this.DateOfBirth.Year;
				if (erg > MaximumAge) { return true; }
				return false;
			}
		}

		#region Occupation
		[XmlIgnore]
		[global::Genea.ImExport.Database.Column("occupation", "", true, true, ComparisonType.ContainsInList)]
		public string Occupation {
			// Like Address, the last non-empty occupation in ascending order wins, and the setter
			// writes into the latest occupation-changing event or adds a ChangeOccupation.
			get {
				string occupation = "";
				string occupationOfThisApparence;
				foreach (IChangeOccupation e in GetChangeOccupationEvents(SortOrder.Ascending)) {
					occupationOfThisApparence = e.GetNewOccupation(this.IndividualObject);
					if (occupationOfThisApparence != "") { occupation = occupationOfThisApparence; } //Der letzte gültige Beruf setzt sich durch
				}
				return occupation;
			}
			set {
				if (this == UnknownIndividual) { throw new InternalException("never change the unknown individual"); }
				if (value.Equals(Occupation)) { return; }

				foreach (IChangeOccupation e in GetChangeOccupationEvents(SortOrder.Descending)) {
					e.SetNewOccupation(this.IndividualObject, value);
					return;
				}
				ChangeOccupation e_insert = new ChangeOccupation();
				e_insert.Individual = this.IndividualObject;
				e_insert.Occupation = value;
				this.Events.Add(e_insert.Id, e_insert);

			}
		}
		#endregion

		#region Multimedia
		[XmlIgnore]
		public IEnumerable<MultimediaLink> MultimediaLinks {
			get {
				// A link with type Individual, this Id and 0 serves as the template for finding
				// similar links in the store; nothing is cached, so each read queries again.
				MultimediaLink similar = new MultimediaLink(MultimediaLinkType.Individual, this.Id, 0);
				return ImExportManager.Manager.LoadSimilarMultimediaLinks(similar, DataStores.Individuals, this.Id);
			}
		}

		[XmlIgnore]
		public IEnumerable<MultimediaObject> MultimediaObjects {
			get {
				foreach (MultimediaLink ml in MultimediaLinks) {
					// A link without a multimedia object (id 0) has none to give.
					if (ml.MultimediaId == 0) { continue; }
					yield return ImExportManager.Manager.LoadMultimediaObject(ml.MultimediaId);
				}
			}
		}
		#endregion

		#region Ereignisse
		private readonly DictionaryWithEvents<long, IndividualEvent> events;
		/// <summary>Stellt ein Wörterbuch aller Ereignisse der Person zur Verfügung.</summary>
		[XmlIgnore]
		public DictionaryWithEvents<long, IndividualEvent> Events {
			get {
				// Loads at most once per instance while eventsLoaded stays true; with an Id of 0
				// or AutoloadEvents off, only what is already in memory is returned.
				if (this.Id != 0 && !eventsLoaded && this.autoLoadEvents) {
					loadEvents();
				}
				return events;
			}
		}
		/// <summary>
		/// Sets eventsLoaded before clearing the dictionary and adding. The handlers of the cleared
		/// events and the adds below go through the Events getter, and with the flag already set
		/// that getter does not start another load.
		/// The store is queried three times: for events naming this id as the individual, as father
		/// and as mother.
		/// </summary>
		private void loadEvents() {
			eventsLoaded = true;
			events.Clear();

			UntypedEvent searchable = new UntypedEvent();
			searchable.IndividualId = this.Id;
			foreach (IndividualEvent ie in ImExportManager.Manager.LoadSimilarIndividualEvents(searchable, DataStores.Individuals, this.Id)) {
				this.Events.Add(ie.Id, ie);
			}

			//Search for matching events where the current individual serves as Father
			searchable = new UntypedEvent();
			searchable.FatherId = this.Id;
			foreach (IndividualEvent ie in ImExportManager.Manager.LoadSimilarIndividualEvents(searchable, DataStores.Individuals, this.Id)) {
				this.Events.Add(ie.Id, ie);
			}

			//Search for matching events where the current individual serves as Mother
			searchable = new UntypedEvent();
			searchable.MotherId = this.Id;
			foreach (IndividualEvent ie in ImExportManager.Manager.LoadSimilarIndividualEvents(searchable, DataStores.Individuals, this.Id)) {
				this.Events.Add(ie.Id, ie);
			}

		}

		private void events_RelationEventRemoved(DictionaryWithEvents<long, IndividualEvent> sender, ListeEventArgs<KeyValuePair<long, IndividualEvent>> args) {
			// Detaches the participant handler that was attached when the event was added, so a
			// removed event no longer reports changes here.
			args.Objekt.Value.ParticipantChanged -= new SimpleEventHandler<IndividualEvent, IndividualChangedEventArgs>(events_RelationEventChanged);

			bool relationChanged = false;
			// RelationChanged is raised only when this person still takes part in the event,
			// reporting each related person as removed, with a null new individual.
			foreach (Individual participant in args.Objekt.Value.Participants) {
				if (participant.Equals(this.IndividualObject)) {
					relationChanged = true;
					break;
				}
			}
			if (!relationChanged) { return; }

			foreach (RelatedPerson p in args.Objekt.Value.GetRelations(this.IndividualObject)) {
				fireRelationChangedEvent(new PersonRelationEventArgs(p.Individual, null, p.Relation));
			}
		}

		private void events_RelationsEventAdded(DictionaryWithEvents<long, IndividualEvent> sender, ListeEventArgs<KeyValuePair<long, IndividualEvent>> args) {
			// Attaches the participant handler and reports each person related through the new
			// event as added, with a null old individual.
			args.Objekt.Value.ParticipantChanged += new SimpleEventHandler<IndividualEvent, IndividualChangedEventArgs>(events_RelationEventChanged);

			foreach (RelatedPerson p in args.Objekt.Value.GetRelations(this.IndividualObject)) {
				fireRelationChangedEvent(new PersonRelationEventArgs(null, p.Individual, p.Relation));
			}
		}

		private void events_RelationEventChanged(IndividualEvent sender, IndividualChangedEventArgs e) {
			// When this person is the participant being replaced, it drops the event, by key if
			// the event is stored or from TemporaryEvents if its Id is 0, and reports no relation
			// change.
			if (e.OldIndividual == this.IndividualObject) {
				// When the new participant resolves to the same IndividualObject (for example a
				// clone pointing back at this one), nothing has really left, so the event is kept.
				if (e.NewIndividual.IndividualObject == this.IndividualObject) { return; }
				if (sender.Id != 0) { this.Events.Remove(sender.Id); } else { this.TemporaryEvents.Remove(sender); }
				return;
			}
			// The old participant that holds the event gives it up first, by its own rule above, so
			// that all its events name it again when the relation change below is handled.
			IndividualEvent held;
			if (e.OldIndividual == e.OldIndividual.IndividualObject && e.OldIndividual.events.TryGetValue(sender.Id, out held) && held == sender) { e.OldIndividual.events_RelationEventChanged(sender, e); }
			// Otherwise only relations to the new participant are reported, as a change from the
			// old individual to the new one.
			foreach (RelatedPerson p in sender.GetRelations(this.IndividualObject)) {
				if (p.Individual == e.NewIndividual) { fireRelationChangedEvent(new PersonRelationEventArgs(e.OldIndividual, e.NewIndividual, p.Relation)); }
			}
		}

		private void events_CheckForTemporaryEvents(DictionaryWithEvents<long, IndividualEvent> sender, ListeEventArgs<KeyValuePair<long, IndividualEvent>> args) {
			// Key 0 marks an event that is not yet stored; it is taken out of the keyed dictionary
			// and kept in TemporaryEvents, so the dictionary holds only events with real ids.
			if (args.Objekt.Key == 0) {
				this.Events.Remove(args.Objekt);
				this.temporaryEvents.Add(args.Objekt.Value);
			}
		}

		/// <summary>
		/// Only loadEvents sets this to true, and only CopyTo can copy a false value onto an
		/// instance.
		/// </summary>
		private bool eventsLoaded = false;
		private bool autoLoadEvents;

		///<summary>Legt fest ob Events automatisch beim ersten Zugriff von anderen Quellen geladen werden dürfen.</summary>
		[XmlIgnore]
		public bool AutoloadEvents {
			get { return this.autoLoadEvents; }
			set { this.autoLoadEvents = value; }
		}

		/// <summary>Eine Liste der Events die sich im Bearbeitungsmodus befinden und noch nicht in der Datenbank eingetragen sind.</summary>
		private readonly List<IndividualEvent> temporaryEvents;
		/// <summary>Eine Liste der Events die sich im Bearbeitungsmodus befinden und noch nicht in der Datenbank eingetragen sind.</summary>
		[XmlIgnore]
		public IList<IndividualEvent> TemporaryEvents { get { return this.temporaryEvents; } }

		[XmlIgnore]
		public IEnumerable<IndividualEvent> AllEvents {
			// Yields stored events first and temporary ones after them; reading Events here can
			// trigger the lazy load.
			get {
				foreach (IndividualEvent e in Events.Values) { yield return e; }
				foreach (IndividualEvent e in TemporaryEvents) { yield return e; }
			}
		}
		#endregion

		#region IndividualEvents
		#region access methods
		/// <summary>
		/// Each access method sorts a snapshot of AllEvents and lazily yields the events of one
		/// kind whose Can check accepts IndividualObject; the setters treat the first event yielded
		/// in Descending order as the latest.
		/// </summary>
		public IEnumerable<IChangeAddress> GetChangeAddressEvents(SortOrder SortOrder) {
			foreach (IndividualEvent e in GetOrderedEvents(SortOrder)) {
				IChangeAddress e_changeAddres = e as IChangeAddress;
				if (e_changeAddres != null && e_changeAddres.CanChangeAddress(this.IndividualObject)) { yield return e_changeAddres; }
			}
		}

		public IEnumerable<IChangeName> GetChangeNameEvents(SortOrder SortOrder) {
			foreach (IndividualEvent e in GetOrderedEvents(SortOrder)) {
				IChangeName e_rename = e as IChangeName;
				if (e_rename != null && e_rename.CanChangeName(this.IndividualObject)) { yield return e_rename; }
			}
		}

		public IEnumerable<IChangeParents> GetChangeParentsEvents(SortOrder SortOrder) {
			foreach (IndividualEvent e in GetOrderedEvents(SortOrder)) {
				IChangeParents e_cp = e as IChangeParents;
				if (e_cp != null && e_cp.CanChangeParents(this.IndividualObject)) { yield return e_cp; }
			}
		}

		public IEnumerable<IChangeOccupation> GetChangeOccupationEvents(SortOrder SortOrder) {
			foreach (IndividualEvent e in GetOrderedEvents(SortOrder)) {
				IChangeOccupation e_co = e as IChangeOccupation;
				if (e_co != null && e_co.CanChangeOccupation(this.IndividualObject)) { yield return e_co; }
			}
		}

		/// <summary>
		/// Filters only by EventType, with no participant check, and builds a read-only list at
		/// once so that callers can use Count and indexing.
		/// </summary>
		public ReadOnlyCollection<IndividualEvent> GetEventsByType(EventTypes Type, SortOrder SortOrder) {
			List<IndividualEvent> tmp = new List<IndividualEvent>();
			foreach (IndividualEvent e in GetOrderedEvents(SortOrder)) {
				if (e.EventType == Type) { tmp.Add(e); }
			}
			return tmp.AsReadOnly();
		}

		/// <summary>
		/// Ascending list of own births; the setters use its Count and its first element.
		/// </summary>
		public ReadOnlyCollection<Birth> GetOwnBirths() {
			List<Birth> tmp = new List<Birth>(GetOwnBirths(SortOrder.Ascending));
			return tmp.AsReadOnly();
		}

		public IEnumerable<Birth> GetOwnBirths(SortOrder SortOrder) {
			foreach (IndividualEvent ievent in GetEventsByType(EventTypes.Birth, SortOrder)) {
				Birth b = ievent as Birth;
				// A birth counts as one's own when its Child equals IndividualObject, so an
				// instance standing in for another collects that one's births.
				if (b.Child.Equals(this.IndividualObject)) { yield return b; }
			}
		}

		public IEnumerable<Birth> GetBirthsOfChildren(SortOrder SortOrder) {
			foreach (IndividualEvent ievent in GetEventsByType(EventTypes.Birth, SortOrder)) {
				Birth b = ievent as Birth;
				// Births where this person is the father or the mother, the source for Children.
				if (b.Father.Equals(this.IndividualObject) || b.Mother.Equals(this.IndividualObject)) { yield return b; }
			}
		}

		public IEnumerable<Marriage> GetMarriages(SortOrder SortOrder) {
			foreach (IndividualEvent ievent in GetEventsByType(EventTypes.Marriage, SortOrder)) {
				// Every Marriage-typed event in this person's events, with no check of who the
				// partners are.
				yield return (ievent as Marriage);
			}
		}
		/// <summary>
		/// Returns the first marriage, oldest first, in which GetPartnerOf(this) equals Partner, or
		/// null. The comparison uses Individual.Equals, whose fuzzy id rule lets an Id of 0 match
		/// any id.
		/// </summary>
		public Marriage GetMarriageWith(Individual Partner) {
			foreach (Marriage m in GetMarriages(SortOrder.Ascending)) {
				Individual p = m.GetPartnerOf(this);
				if (p.Equals(Partner)) { return m; }
			}
			return null;
		}

		private IEnumerable<IndividualEvent> OrderedEventsAsc {
			get {
				List<IndividualEvent> ret = new List<IndividualEvent>();
				foreach (IndividualEvent ie in this.AllEvents) { ret.Add(ie); }
				// List.Sort uses IndividualEvent's own comparison, so that comparison defines what
				// ascending means for every getter above.
				ret.Sort();
				return ret.AsReadOnly();
			}
		}
		private IEnumerable<IndividualEvent> OrderedEventsDesc {
			get {
				List<IndividualEvent> ret = new List<IndividualEvent>();
				foreach (IndividualEvent ie in this.AllEvents) { ret.Add(ie); }
				ret.Sort();
				// Descending is the ascending sort reversed, so its first element is the one that
				// ascending order puts last.
				ret.Reverse();
				return ret.AsReadOnly();
			}
		}
		public IEnumerable<IndividualEvent> GetOrderedEvents(SortOrder SortOrder) {
			if (SortOrder == SortOrder.Ascending) { return OrderedEventsAsc; } else { return OrderedEventsDesc; }
		}

		public IEnumerable<IndividualEvent> GetOrderedEvents() {
			return GetOrderedEvents(SortOrder.Ascending);
		}

		public IEnumerable<IndividualEvent> GetOrderedEvents(SortOrder SortOrder, bool ExcludeInactive) {
			foreach (IndividualEvent e in GetOrderedEvents(SortOrder)) {
				// With ExcludeInactive true, only events in which IsActiveParticipant accepts
				// IndividualObject remain; false passes every event.
				if (!ExcludeInactive || e.IsActiveParticipant(this.IndividualObject)) { yield return e; }
			}
		}
		#endregion
		#endregion
	}
}
