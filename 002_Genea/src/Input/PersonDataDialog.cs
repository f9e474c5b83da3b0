/*
 * Edits one individual in a tabbed dialog: the general page shows name, gender, occupation, dates,
 * addresses and parents, and the course-of-life page lists the individual's events. Edits go to a
 * working copy (IndividualData), not to the real individual (IndividualObject). The controls'
 * change handlers write into the copy at once, and save copies everything back, repoints events at
 * the real individual and persists through ImExportManager. Notifications from the copy's event
 * collection keep the list view current and record removed events for save. New events are created
 * by reflection from the type held in a menu item's Tag, and events are edited in dialogs looked
 * up in EntryPoint.EventDialogTypes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

using Genea;
using Genea.Tools;
using Genea.Tools.Help;
using Genea.Tools.Settings;
using Genea.Tools.Collections;

using Genea.ImExport;

using Adoption = Genea.Adoption;
using Baptism = Genea.Baptism;
using Birth = Genea.Birth;
using ChangeOccupation = Genea.ChangeOccupation;
using Death = Genea.Death;
using Divorce = Genea.Divorce;
using Marriage = Genea.Marriage;
using Relocation = Genea.Relocation;
using Renaming = Genea.Renaming;
using Funeral = Genea.Funeral;

namespace Genea.Input
{
	/// <summary>
	/// The base dialog supplies Number, Description, InsertMode, SaveAutomatically, textBoxNumber
	/// and the canSave/save flow that this class overrides.
	/// </summary>
	public class PersonDataDialog : InputAssistance.InputAssistedDialog
	{
		#region Konstruktoren

		/// <summary>
		/// Insert mode: the real individual and the working copy start as two fresh, separate
		/// Individual objects.
		/// </summary>
		public PersonDataDialog()
			: this(true, new Individual(), new Individual())
		{
			// Runs after the chained constructor has already written Number into the working copy,
			// so the real individual starts with the same number.
			this.IndividualObject.Number = this.Number;
		}

		/// <summary>
		/// Edit mode: P stays the real individual and a clone becomes the working copy, so edits
		/// stay off P until save copies them back.
		/// </summary>
		public PersonDataDialog(Individual P)
			: this(false, P, P.CloneGeneric())
		{
		}

		private PersonDataDialog(bool InsertMode, Individual IndividualObject, Individual IndividualData)
			: base(InsertMode)
		{
			this.InitializeComponent();
			
			// The field is readonly: the real individual stays the same object for the dialog's
			// lifetime, and only its contents change.
			this.individualObject = IndividualObject;
			
			individualEventListViewItems = new Dictionary<IndividualEvent, ListViewItem>();
			
			// The setter fills the controls and the list view, so individualEventListViewItems must
			// already exist when it runs.
			this.IndividualData = IndividualData;
			// Links the working copy back to the real individual it stands for.
			this.IndividualData.IndividualObject = this.IndividualObject;
			
			// Whatever Number holds after getNumber is written into the working copy, replacing
			// the number that the setter has just shown.
			this.getNumber(SettingsPaths.NumberIndividual);
			individualData.Number = this.Number;

            // Created before any collection handler is attached below, because those handlers fill
            // and empty this list.
            removedEvents = new List<IndividualEvent>();
			
			// determine which events have been removed during editing
			this.IndividualData.Events.ObjectRemoved += Events_ObjectRemoved;
            
			// restore the events, if they were added again are re-added

			this.IndividualData.Events.ObjectAdded += Events_ObjectAdded;

            

			// Handlers on one event run in the order of subscription, so removal tracking runs
			// before these display handlers for the same notification.
			this.IndividualData.Events.ObjectAdded += Events_ObjectAddedDisplay;
			this.IndividualData.Events.ObjectRemoved += Events_ObjectRemovedDisplay;
			// Refills the general page from the working copy after each added event.
			this.IndividualData.Events.ObjectAdded += UpdateSummaryPage;
			
			// Zuordnung der Markierungspunkte in den Tags der ToolStripMenuItems festlegen.
			this.toolStripMenuItemAddAdoption.Tag = typeof(Adoption);
			this.toolStripMenuItemAddBaptism.Tag = typeof(Baptism);
			this.toolStripMenuItemAddBirth.Tag = typeof(Birth);
			this.toolStripMenuItemAddChangeOfOccupation.Tag = typeof(ChangeOccupation);
			this.toolStripMenuItemAddDeath.Tag = typeof(Death);
			this.toolStripMenuItemAddDivorce.Tag = typeof(Divorce);
			this.toolStripMenuItemAddMarriage.Tag = typeof(Marriage);
			this.toolStripMenuItemAddRelocation.Tag = typeof(Relocation);
			this.toolStripMenuItemAddRenaming.Tag = typeof(Renaming);
			this.toolStripMenuItemAddFuneral.Tag = typeof(Funeral);
		}

		#endregion

		#region Eventhandling

        /// <summary>
        /// Undoes a removal: an event that returns to the collection in the same session is dropped
        /// from removedEvents, so save does not detach this individual from it. Example: removing a
        /// marriage and then adding it again leaves the list empty.
        /// </summary>
        void Events_ObjectAdded(DictionaryWithEvents<long, IndividualEvent> sender, ListeEventArgs<KeyValuePair<long, IndividualEvent>> args)
        {
            IndividualEvent evt = args.Objekt.Value;

            if (removedEvents.Contains(evt))
            {
                removedEvents.Remove(evt);
            }
        }


        /// <summary>
        /// Records each event removed from the working copy; save later stores these with this
        /// individual replaced by the unknown individual.
        /// </summary>
        void Events_ObjectRemoved(DictionaryWithEvents<long, IndividualEvent> sender, ListeEventArgs<KeyValuePair<long, IndividualEvent>> args)
        {
            IndividualEvent evt = args.Objekt.Value;
            removedEvents.Add(evt);
        }

        /// <summary>
        /// Only events that have a row are removed from the view and the map; the removal of an
        /// event that was never shown is ignored.
        /// </summary>
        void Events_ObjectRemovedDisplay(DictionaryWithEvents<long, IndividualEvent> sender, ListeEventArgs<KeyValuePair<long, IndividualEvent>> args)
        {
            IndividualEvent evt = args.Objekt.Value;

            if (individualEventListViewItems.ContainsKey(evt))
            {
                ListViewItem item = individualEventListViewItems[evt];
                listViewEvents.Items.Remove(item);
                individualEventListViewItems.Remove(evt);
            }
        }

        /// <summary>
        /// Shows an added event only when the real individual is an active participant; otherwise
        /// the event gets no row and no map entry.
        /// </summary>
        void Events_ObjectAddedDisplay(DictionaryWithEvents<long, IndividualEvent> sender, ListeEventArgs<KeyValuePair<long, IndividualEvent>> args)
        {
            IndividualEvent evt = args.Objekt.Value;
           
            if (evt.IsActiveParticipant(this.IndividualObject))
            {
                ListViewItem item = this.individualEventToListViewItem(evt);
                // Dictionary.Add throws ArgumentException if the event already has an entry, so an
                // event may be added only once while the dialog is open.
                individualEventListViewItems.Add(evt, item);
                listViewEvents.Items.Add(item);
            }
        }

		#endregion

		#region Öffentliche Eigenschaften

		/// <summary>
		/// These properties read and write the controls, not the working copy; the handlers in the
		/// updates region carry control values into IndividualData.
		/// </summary>
		public string Occupation
		{
			get { return this.nameTextBoxBeruf.Text; }
			set { this.nameTextBoxBeruf.Text = value; }
		}

		public IndividualName IndividualName
		{
			get { return this.individualnameControl.IndividualName; }
			set { this.individualnameControl.IndividualName = value; }
		}

		public Gender Gender
		{
			get { return this.geschlechtControl.SelectedGender; }
			set { this.geschlechtControl.SelectedGender = value; }
		}

		public Date DateOfBirth
		{
			get { return this.datumControlGeburt.Date; }
			set { this.datumControlGeburt.Date = value; }
		}

		public Date DateOfBaptism
		{
			get { return this.datumControlTaufe.Date; }
			set { this.datumControlTaufe.Date = value; }
		}

		public Date DateOfDeath
		{
			get { return this.datumControlTod.Date; }
			set { this.datumControlTod.Date = value; }
		}

		public Date DateOfFuneral
		{
			get { return this.dateControlFuneral.Date; }
			set { this.dateControlFuneral.Date = value; }
		}

		public string AddressOfBirth
		{
			get { return this.adressControlGeburtsort.Address; }
			set { this.adressControlGeburtsort.Address = value; }
		}

		public string Address
		{
			get { return this.adressControlWohnadresse.Address; }
			set { this.adressControlWohnadresse.Address = value; }
		}

		public Individual Father
		{
			get { return this.personControlVater.Person; }
			set { this.personControlVater.Person = value; }
		}

		public Individual Mother
		{
			get { return this.personControlMutter.Person; }
			set { this.personControlMutter.Person = value; }
		}

		public IEnumerable<IndividualEvent> IndividualEvents
		{
			// Only events that have a row, those with active participation, not every event in the
			// working copy.
			get { return this.individualEventListViewItems.Keys; }
		}

		public IndividualEvent SelectedEvent
		{
			get
			{
				// The list view allows single selection only, so the first selected item is the
				// whole selection; with nothing selected the result is null.
				if (this.listViewEvents.SelectedItems.Count == 0)
				{
					return null;
				}
				// Tag holds the event set in individualEventToListViewItem.
				return this.listViewEvents.SelectedItems[0].Tag as IndividualEvent;
			}
		}

		/// <summary>
		/// Man sollte es nicht benutzen.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Individual IndividualObject
		{
			// The persisted instance; edits reach it only through personSpeichern.
			get { return this.individualObject; }
		}

		/// <summary>
		/// Man sollte es nicht benutzen.
		/// </summary>
		public Individual IndividualData
		{
			get { return this.individualData; }
			set
			{
				// Replacing the working copy refills every control and rebuilds the rows from the
				// new copy's events in GetOrderedEvents order. The list view's ascending sort then
				// orders the rows by their date text.
				this.individualData = value;
				this.updateSummaryFields();
				// Events auflisten
				this.listViewEvents.Items.Clear();
				foreach (IndividualEvent evt in value.GetOrderedEvents())
				{
					// Here active participation is checked against the working copy itself.
					if (evt.IsActiveParticipant(this.IndividualData))
					{
						ListViewItem item = this.individualEventToListViewItem(evt);
						this.listViewEvents.Items.Add(item);
						// The guard keeps the first row recorded for an event and avoids the
						// exception Dictionary.Add would throw when the setter runs again for
						// events that are already mapped.
						if (!this.individualEventListViewItems.ContainsKey(evt))
						{
							this.individualEventListViewItems.Add(evt, item);
						}
					}
				}
			}
		}

		/// <summary>
		/// Pushes each summary value of the working copy into its control; UpdateSummaryPage also
		/// calls it after events change.
		/// </summary>
		private void updateSummaryFields()
		{
			this.Address = this.individualData.Address;
			this.AddressOfBirth = this.individualData.AddressOfBirth;
			this.DateOfBaptism = this.individualData.DateOfBaptism;
			this.DateOfBirth = this.individualData.DateOfBirth;
			this.DateOfDeath = this.individualData.DateOfDeath;
			this.DateOfFuneral = this.individualData.DateOfFuneral;
			this.Father = this.individualData.Father;
			this.Gender = this.individualData.Gender;
			this.Mother = this.individualData.Mother;
			this.IndividualName = this.individualData.Name;
			this.Occupation = this.individualData.Occupation;
			this.Description = this.individualData.Description;
			this.Number = this.individualData.Number;

		}

		public override MultimediaLinkType MultimediaLinkTarget
		{
			// Multimedia links made in this dialog target an individual, identified by ObjectId.
			get { return MultimediaLinkType.Individual; }
		}

		public override long ObjectId
		{
			// The real individual's Id; checkForDoubleNumber treats 0 as not yet stored.
			get { return this.IndividualObject.Id; }
		}

		#endregion

		#region Private Methoden

		// private options
		private readonly Individual individualObject;
		/// <summary>
		/// Working copy bound to the controls; it is replaced only through the IndividualData
		/// setter.
		/// </summary>
		private Individual individualData;
		/// <summary>
		/// Events removed from the working copy during this session and not re-added; save consumes
		/// them.
		/// </summary>
		private readonly List<IndividualEvent> removedEvents;
        /// <summary>
        /// Maps each displayed event to its row; the display handlers and Event_UpdateDisplay find
        /// rows through it.
        /// </summary>
        private Dictionary<IndividualEvent, ListViewItem> individualEventListViewItems;

		private ListViewItem individualEventToListViewItem(IndividualEvent Event)
		{
			// First makes the event refer to the real individual instead of the working copy, then
			// builds the date, localized type and description columns from the real individual's
			// point of view.
			Event.ReplaceIndividual(this.IndividualData, this.IndividualObject);
			ListViewItem item = new ListViewItem();
			item.Text = Event.Date.ToString();
			item.SubItems.Add(Event.EventTypeLocalized);
			// These subscriptions keep the row and the general page in step with later changes to
			// the event, including changes made in a dialog opened by editEvent.
			Event.DataChanged += Event_UpdateDisplay;
			Event.DataChanged += UpdateSummaryPage;
            item.SubItems.Add(Event.ToString(IndividualObject));
			item.Tag = Event;
			return item;
		}

		/// <summary>
		/// One method serves both the collection's ObjectAdded notification and each event's
		/// DataChanged.
		/// </summary>
		private void UpdateSummaryPage(object sender, EventArgs e)
		{
			this.updateSummaryFields();
		}

		private void Event_UpdateDisplay(IndividualEvent sender, EventArgs e)
		{
			// The indexer throws KeyNotFoundException for an event without an entry, so
			// DataChanged must only reach events that are mapped here.
			ListViewItem item = this.individualEventListViewItems[sender];
			// After clearing, Text is set again and the type and description columns are added in
			// the same order as in individualEventToListViewItem.
			item.SubItems.Clear();
			item.Text = sender.Date.ToString();
			item.SubItems.Add(sender.EventTypeLocalized);
            item.SubItems.Add(sender.ToString( this.IndividualObject));
		}

		private void personControlMutter_PersonWirdAusgewaehlt(object sender, PersonEventArgs e)
		{
			// Raised while a mother is being chosen; the candidate in the event args is preset to
			// female and given this dialog's current name.
			e.Individual.Gender = Gender.Female;
			e.Individual.Name = this.IndividualName;
		}

		private void personControlVater_PersonWirdAusgewaehlt(object sender, PersonEventArgs e)
		{
			// Same for the father, preset to male.
			e.Individual.Gender = Gender.Male;
			e.Individual.Name = this.IndividualName;
		}

		/// <summary>
		/// Commits the working copy: individual data first, then temporary and regular events are
		/// pointed at the real individual, then an optional fallback save.
		/// </summary>
		private void personSpeichern()
		{
			Trace.WriteLine(string.Format(LogMessages.SavingIndividual, this.IndividualObject), ClientTraceCategories.Dialogs);

			// falls die Daten in dieser Sitzung noch nicht übernommen worden sind, übernehmen
			IndividualData.CopyTo(this.IndividualObject);
			
			// iterate over all temporary events, and let the individual replace unknown individual
			// with this individual
			foreach (IndividualEvent evt in IndividualObject.TemporaryEvents)
			{
				evt.ReplaceIndividual(IndividualData, IndividualObject);
			}

            // iterate over all events, copy the new values to the actual event, and replace
			// unknown individual with this individual
			foreach (IndividualEvent evt in IndividualData.Events.Values)
			{
				// Relies on each event Id in the working copy also being a key in the real
				// individual's Events; the copy's values overwrite that stored event.
				evt.CopyTo(IndividualObject.Events[evt.Id]);
				// After copying, the working copy's own event object is also repointed at the real
				// individual.
				evt.ReplaceIndividual(this.IndividualData, this.IndividualObject);
			}

            // When set, the individual is written at once through the main importer/exporter.
            if (this.SaveAutomatically)
            {
                ImExportManager.Manager.SaveIndividualFallback(IndividualObject, EntryPoint.MainImExporterIndex);
            }

			Trace.WriteLine(string.Format(LogMessages.SavedIndividual, this.IndividualObject), ClientTraceCategories.Dialogs);
		}

		private void buttonAbbrechen_Click(object sender, EventArgs e)
		{
			// Closes without calling personSpeichern or save, so the real individual keeps its
			// fields; event removals made with the remove button were already persisted.
			Trace.WriteLine(string.Format(LogMessages.SavingIndividualCancled, this.IndividualObject), ClientTraceCategories.Dialogs);
			this.Close();
		}

		#endregion

		private void PersonBearbeitenDialog_KeyDown(object sender, KeyEventArgs e)
		{
			// Compares the pressed keys with the configured shortcuts in turn; the first match
			// acts and returns. EnterDate focuses the birth date.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectFather))
			{
				this.personControlVater.OpenSearchDialog();
				return;
			}
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectWife))
			{
				this.personControlMutter.OpenSearchDialog();
				return;
			}
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.GenderMale))
			{
				this.geschlechtControl.SelectedGender = Gender.Male;
				return;
			}
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.GenderFemale))
			{
				this.geschlechtControl.SelectedGender = Gender.Female;
				return;
			}
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDate))
			{
				this.datumControlGeburt.Focus();
				return;
			}
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterName))
			{
				this.individualnameControl.Focus();
				return;
			}
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.GenderMale))
			{
				this.geschlechtControl.SelectedGender = Gender.Male;
				return;
			}
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.GenderFemale))
			{
				this.geschlechtControl.SelectedGender = Gender.Female;
				return;
			}
		}

		private void buttonHilfe_Click(object sender, EventArgs e)
		{
			// Opens the same page that HelpLink reports.
			HelpLauncher.OpenPage(HelpPages.PersonDataDialog);
		}

		/// <summary>Gibt an, ob die Daten seit dem letztem Speichern geändert wurden.</summary>
		public override bool DataChanged()
		{
			// Changed if the real individual no longer equals the working copy, or if the base
			// dialog reports changes of its own.
			return (!this.IndividualObject.Equals(this.IndividualData) || base.DataChanged());
		}

		private void buttonEventAdd_Click(object sender, EventArgs e)
		{
			// Opens the add menu at the mouse pointer; each of its items is handled by
			// menuItemAddEvent_Click.
			this.contextMenuStripAddEvent.Show(Control.MousePosition);
		}

		private void buttonEventEdit_Click(object sender, EventArgs e)
		{
			// With no selection, editEvent receives null and returns.
			this.editEvent(this.SelectedEvent);
		}

		private void editEvent(IndividualEvent IEvent)
		{
			if (IEvent == null)
			{
				return;
			}

			Trace.WriteLine(string.Format(LogMessages.EditEvent, this.IndividualObject, IEvent), ClientTraceCategories.Dialogs);
			
			// The dialog type is chosen by the event's EventType; an unmapped type makes the
			// dictionary indexer throw.
			Type t = EntryPoint.EventDialogTypes[IEvent.EventType];
			// Looks for a constructor that takes one parameter of the event's runtime type, so a
			// Baptism event needs a dialog constructor that accepts a Baptism.
			Type[] parameterTypes = new Type[] { IEvent.GetType() };
			object[] parameterObjects = new object[] { IEvent };

			System.Reflection.ConstructorInfo ci = t.GetConstructor(parameterTypes);

			if (ci == null)
			{
				throw new InternalException("class " + t.ToString() + " does not have an ctor accep paramters of the following types: " + parameterTypes.ToString());
			}

			EventDataDialog eventDialog;
			try
			{
				// "as" yields null when the constructed object is not an EventDataDialog.
				eventDialog = ci.Invoke(parameterObjects) as EventDataDialog;
			}
			catch (Exception ex)
			{
				throw new InternalException("error while creating dialog of type " + t.ToString() + " for editing a event", ex);
			}

			// The dialog is given the real individual, and Show is non-modal, so this method
			// returns at once. Later edits come back through the event's DataChanged
			// subscriptions.
			eventDialog.LockIndividualSelection( this.IndividualObject );
			eventDialog.Show();
		}

        protected override IEnumerable<SelectPersonControl> SelectPersonControls
        {
            get
            {
                // Mother first, then father; this is the set of person selectors handed to the
                // base dialog.
                yield return personControlMutter;
                yield return personControlVater;
            }
        }


        /// <summary>
        /// A duplicate number does not block saving on its own: the Yes/No question appears only
        /// when the check fails, because &amp;&amp; short-circuits, and only No aborts.
        /// </summary>
        protected override bool canSave()
        {
            // base canSave method
            if (base.canSave() == false) return false;

            // check for double number
            if (checkForDoubleNumber() == false && MessageBox.Show(Messages.DuplicateNumberIndividual, Messages.DuplicateNumberIndividualTitle,
                                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                return false;

            // passed
            return true;
        }

        protected override void save()
        {
            // Runs first so the real individual holds its final data before removed events are
            // stored and the number setting is saved.
            personSpeichern();

            // save removed events
            foreach (IndividualEvent evt in this.removedEvents)
            {
                // replacing unknown individual with the original individual
                // in order to not save unknown individual as a participant
                evt.ReplaceIndividual(this.IndividualObject, Individual.UnknownIndividual);
                
                // save the event with its new context
                ImExportManager.Manager.SaveIndividualEvent(evt);
            }
            
            // Stores the number under the same settings path that getNumber read in the
            // constructor.
            saveNumber(SettingsPaths.NumberIndividual);
            
            base.save();
        }

        /// <summary>
        /// Check whether there is another individual that has the number that has been entered
        /// </summary>
        /// <returns>true if the number is unique, false otherwise</returns>
        private bool checkForDoubleNumber()
        {
            // if number is empty, ignore it for this check
            if (string.IsNullOrEmpty(this.Number)) return true;

            // create individual that has the number that has been entered
            Individual searchIndividual = new Individual();
            // Example: editing a stored individual whose number is A12 and leaving A12 skips the
            // query. Changing it to A13 while another stored individual has A13 gives a count of 1
            // and returns false.
            searchIndividual.Number = this.Number;

            // when inserting, or editing a person not saved yet (ObjectId 0), we do not need to check for a match with this individual (it does not exist yet)
            if (InsertMode || ObjectId == 0)
			{
				// therefore returning whether the number is not used by any other individual
				if (ImExportManager.Manager.GetSimilarIndividualCount(searchIndividual, EntryPoint.MainImExporterIndex) > 0) 
					return false;			
			}
            else
			{
                // if individuals number has been changed from an existing number to the empty string in the last save operation, 
                // changing the number back to the original one in this session, due to optimization reasons, the number will not be displayed
                // thus user will believe that the number hasn't been changed and that there has been a double number dialog previously, even
                // if it hasn't been showed

                // therefore I substituted this -> this.Number with IndividualObject.Number
                if (!this.IndividualObject.Number.Equals(this.Number))
                    if (ImExportManager.Manager.GetSimilarIndividualCount(searchIndividual, DataStores.Individuals, this.ObjectId) > 0) 
						return false;
			}
		
			// Reached when no query ran or no other match was found.
			return true;
		}

		private void listViewEvents_DoubleClick(object sender, EventArgs e)
		{
			// A double click outside any row leaves the selection empty, and nothing opens.
			if (this.SelectedEvent != null)
			{
				this.editEvent(this.SelectedEvent);
			}
		}

		#region updates

		private void individualnameControl_IndividualNameChanged(object sender, EventArgs e)
		{
			// Each handler in this region copies its control's value into the working copy as soon
			// as it changes, so DataChanged and save see the current input.
			this.IndividualData.Name = this.IndividualName;
		}

		private void geschlechtControl_GenderChanged(object sender, EventArgs e)
		{
			this.IndividualData.Gender = this.Gender;
		}

		private void nameTextBoxBeruf_TextChanged(object sender, EventArgs e)
		{
			this.IndividualData.Occupation = this.Occupation;
		}
		
		private void datumControlGeburt_DatumGeaendert(object sender, EventArgs e)
		{
			this.IndividualData.DateOfBirth = this.DateOfBirth;
		}

		private void datumControlTaufe_DatumGeaendert(object sender, EventArgs e)
		{
			this.IndividualData.DateOfBaptism = this.DateOfBaptism;
		}

		private void datumControlTod_DatumGeaendert(object sender, EventArgs e)
		{
			this.IndividualData.DateOfDeath = this.DateOfDeath;
		}

		private void dateControlFuneral_DateChanged(object sender, EventArgs e)
		{
			this.IndividualData.DateOfFuneral = this.DateOfFuneral;
		}

		private void adressControlGeburtsort_AddressChanged(object sender, EventArgs e)
		{
			this.IndividualData.AddressOfBirth = this.AddressOfBirth;
		}

		private void adressControlWohnadresse_AddressChanged(object sender, EventArgs e)
		{
			this.IndividualData.Address = this.Address;
		}

		private void personControlMutter_PersonGeaendert(object sender, EventArgs e)
		{
			this.IndividualData.Mother = this.Mother;
		}

		private void personControlVater_PersonGeaendert(object sender, EventArgs e)
		{
			this.IndividualData.Father = this.Father;
		}
		private void textBoxDescription_TextChanged(object sender, EventArgs e)
		{
			this.IndividualData.Description = this.Description;

		}
		private void textBoxNumber_Leave(object sender, EventArgs e)
		{
			// The number is taken only when the box loses focus, not on every keystroke.
			this.IndividualData.Number = textBoxNumber.Content;
		}
	
		#endregion

		#region add event

		private void menuItemAddEvent_Click(object sender, EventArgs e)
		{
			// All add-menu items share this handler and differ only in their Tag, which the
			// constructor sets to an event type.
			ToolStripItem senderAsIndividual = sender as ToolStripItem;
			if (senderAsIndividual == null)
			{
				throw new InternalException("the sender of the event must be a ToolStripItem");
			}

			Type TypeOfEvent = senderAsIndividual.Tag as Type;
			if (TypeOfEvent == null)
			{
				throw new InternalException("the sender's tag must be the type of the corresponding event");
			}

			Trace.WriteLine(string.Format(LogMessages.AddingEvent, this.IndividualObject, TypeOfEvent), ClientTraceCategories.Dialogs);

			System.Reflection.ConstructorInfo eventctor = TypeOfEvent.GetConstructor(new Type[0]);
			if (eventctor == null)
			{
				throw new InternalException(TypeOfEvent.ToString() + " doesn't have a parameterless ctor");
			}

			IndividualEvent newEvent;
			try
			{
				// The new event is built only to read its EventType. Example: the Death item
				// carries typeof(Death), and the Death's EventType selects the dialog type; the
				// event itself is not stored here.
				newEvent = eventctor.Invoke(new object[0]) as IndividualEvent;
			}
			catch (Exception ex)
			{
				throw new InternalException("error while creating new instance of " + TypeOfEvent.ToString(), ex);
			}

			EventTypes eventType = newEvent.EventType;

			// Checked before the lookup so an unmapped type gives an InternalException that names
			// the event type.
			if (!EntryPoint.EventDialogTypes.ContainsKey(eventType))
			{
				throw new InternalException("unknown event type: " + TypeOfEvent.ToString());
			}

			Type TypeOfDialog = EntryPoint.EventDialogTypes[eventType];

			System.Reflection.ConstructorInfo dialogctor = TypeOfDialog.GetConstructor(new Type[0]);
			if (dialogctor == null)
			{
				throw new InternalException("dialog-type " + TypeOfDialog.ToString() + " doesn't have a parameterless ctor");
			}
			
			EventDataDialog newDialog;
			try
			{
				newDialog = dialogctor.Invoke(new object[0]) as EventDataDialog;
			}
			catch (Exception ex)
			{
				throw new InternalException("error while creating new instance of " + TypeOfDialog.ToString(), ex);
			}
			
			// The dialog works with the working copy, not the real individual.
			newDialog.UsedIndividual = this.IndividualData;

			// Modal; the result is only logged, and rows appear through the collection's
			// ObjectAdded handlers.
			DialogResult dr = newDialog.ShowDialog();
			if (dr == DialogResult.OK)
			{
				Trace.WriteLine(string.Format(LogMessages.AddingEventSuccess, this.IndividualObject, newDialog.DialogObject), ClientTraceCategories.Dialogs);
			}
			else
			{
				Trace.WriteLine(string.Format(LogMessages.AddingEventCanceled, this.IndividualObject, TypeOfEvent), ClientTraceCategories.Dialogs);
			}

		}

		#endregion
		
		public override string HelpLink
		{
			// The same page that the help button opens.
			get { return HelpPages.PersonDataDialog; }
		}

		#region remove

		private void buttonEventRemove_Click(object sender, EventArgs e)
		{
			// Unlike other edits, a removal is persisted at once, not at save.
			if (this.SelectedEvent == null)
				return;

			IndividualEvent indEvent = this.SelectedEvent;
			
			Trace.WriteLine(string.Format(LogMessages.RemovingEvent, this.IndividualObject, indEvent), ClientTraceCategories.Dialogs);			
			
			// replace our individual by unknown individual
			indEvent.ReplaceIndividual(this.IndividualObject, Individual.UnknownIndividual);
			
			// save the event with the new nodes right now (since the node will not be stored in events of deledet individual)
			if (eventHasKnownActiveParticipants(indEvent) == true)
            {
                ImExportManager.Manager.SaveIndividualEvent(indEvent);
            }
			// if no known participants are left, delete the event
			else
			{
				ImExportManager.Manager.DeleteIndividualEvent( indEvent.Id );
			}

			// removing the event in our own individual event list
			IndividualObject.Events.Remove(indEvent.Id);

			// removing event from list view
			foreach (ListViewItem item in this.listViewEvents.Items)
			{
				// Finds the row whose Tag is the selected event and removes only that row.
				if (item.Tag == this.SelectedEvent)
				{
					listViewEvents.Items.Remove(item);
					break;
				}
			}

			Trace.WriteLine(string.Format(LogMessages.RemovedEvent, IndividualObject, indEvent), ClientTraceCategories.Dialogs);
		}

		/// <summary>
		/// True if any participant other than the unknown individual still takes an active part;
		/// passive participants do not count, and an empty participant list gives false.
		/// </summary>
		private bool eventHasKnownActiveParticipants(IndividualEvent IEvent)
        {
			foreach (Individual I in IEvent.Participants)
			{
				if (I != Individual.UnknownIndividual && IEvent.IsActiveParticipant(I)) return true;
			}

			return false;
		}

		#endregion
        /// <summary>
        /// Designer controls; InitializeComponent creates them and wires their handlers.
        /// </summary>
        private TabPage tabPageCourseOfLife;
        private Button buttonEventRemove;
        private Button buttonEventEdit;
        private Button buttonEventAdd;
        private ColumnHeader columnHeaderDate;
        private ColumnHeader columnHeaderEvent;
        private ColumnHeader columnHeaderDescription;
        private GroupBox groupBoxPerson;
        private NameTextBox nameTextBoxBeruf;
        private GeschlechtControl geschlechtControl;
        private Label labelName;
        private Label labelGeschlecht;
        private Label labelBeruf;
        private GroupBox groupBoxDaten;
        private DateControl datumControlTod;
        private DateControl datumControlGeburt;
        private DateControl datumControlTaufe;
        private GroupBox groupBoxAddresses;
        private AddressControl adressControlWohnadresse;
        private AddressControl adressControlGeburtsort;
        private GroupBox groupBoxEltern;
        private SelectPersonControl personControlVater;
        private SelectPersonControl personControlMutter;
        private IndividualnameControl individualnameControl;
        private ListView listViewEvents;
        private ContextMenuStrip contextMenuStripAddEvent;
        private ToolStripMenuItem toolStripMenuItemAddBirth;
        private ToolStripMenuItem toolStripMenuItemAddAdoption;
        private ToolStripMenuItem toolStripMenuItemAddBaptism;
        private ToolStripMenuItem toolStripMenuItemAddChangeOfOccupation;
        private ToolStripMenuItem toolStripMenuItemAddDivorce;
        private ToolStripMenuItem toolStripMenuItemAddDeath;
        private ToolStripMenuItem toolStripMenuItemAddMarriage;
        private ToolStripMenuItem toolStripMenuItemAddRelocation;
        private ToolStripMenuItem toolStripMenuItemAddRenaming;
        private IContainer components;
        private System.Windows.Forms.ErrorProvider errorProviderMotherDirty;
        private Label labelMother;
        private Label labelFather;
        private System.Windows.Forms.ErrorProvider errorProviderFatherDirty;
		private ToolStripMenuItem toolStripMenuItemAddFuneral;
		private DateControl dateControlFuneral;

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns the context menu and both error providers, which were created with
			// it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonDataDialog));
            this.groupBoxPerson = new System.Windows.Forms.GroupBox();
            this.individualnameControl = new Genea.Input.IndividualnameControl();
            this.nameTextBoxBeruf = new Genea.Input.NameTextBox();
            this.geschlechtControl = new Genea.Input.GeschlechtControl();
            this.labelName = new System.Windows.Forms.Label();
            this.labelBeruf = new System.Windows.Forms.Label();
            this.labelGeschlecht = new System.Windows.Forms.Label();
            this.groupBoxDaten = new System.Windows.Forms.GroupBox();
            this.dateControlFuneral = new Genea.Input.DateControl();
            this.datumControlTod = new Genea.Input.DateControl();
            this.datumControlGeburt = new Genea.Input.DateControl();
            this.datumControlTaufe = new Genea.Input.DateControl();
            this.groupBoxAddresses = new System.Windows.Forms.GroupBox();
            this.adressControlWohnadresse = new Genea.Input.AddressControl();
            this.adressControlGeburtsort = new Genea.Input.AddressControl();
            this.groupBoxEltern = new System.Windows.Forms.GroupBox();
            this.personControlVater = new Genea.Input.SelectPersonControl();
            this.personControlMutter = new Genea.Input.SelectPersonControl();
            this.labelMother = new System.Windows.Forms.Label();
            this.labelFather = new System.Windows.Forms.Label();
            this.tabPageCourseOfLife = new System.Windows.Forms.TabPage();
            this.buttonEventRemove = new System.Windows.Forms.Button();
            this.buttonEventEdit = new System.Windows.Forms.Button();
            this.buttonEventAdd = new System.Windows.Forms.Button();
            this.listViewEvents = new System.Windows.Forms.ListView();
            this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEvent = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripAddEvent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddBirth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddBaptism = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddAdoption = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddChangeOfOccupation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddRelocation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddMarriage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddRenaming = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddDivorce = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddDeath = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddFuneral = new System.Windows.Forms.ToolStripMenuItem();
            this.errorProviderMotherDirty = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderFatherDirty = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBoxPerson.SuspendLayout();
            this.groupBoxDaten.SuspendLayout();
            this.groupBoxAddresses.SuspendLayout();
            this.groupBoxEltern.SuspendLayout();
            this.tabPageCourseOfLife.SuspendLayout();
            this.contextMenuStripAddEvent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMotherDirty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderFatherDirty)).BeginInit();
            this.SuspendLayout();
            // 
            // bildverknuepfungsControl
            // 
            resources.ApplyResources(this.bildverknuepfungsControl, "bildverknuepfungsControl");
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageCourseOfLife);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.SetChildIndex(this.tabPageCourseOfLife, 0);
            this.tabControl.Controls.SetChildIndex(this.tabPageGeneral, 0);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.groupBoxPerson);
            this.tabPageGeneral.Controls.Add(this.groupBoxDaten);
            this.tabPageGeneral.Controls.Add(this.groupBoxAddresses);
            this.tabPageGeneral.Controls.Add(this.groupBoxEltern);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            // 
            // textBoxDescription
            // 
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);


            // 
            // textBoxNumber
            // 
            resources.ApplyResources(this.textBoxNumber, "textBoxNumber");
            this.textBoxNumber.Leave += new System.EventHandler(this.textBoxNumber_Leave);
            // 
            // groupBoxPerson
            // 
            this.groupBoxPerson.Controls.Add(this.individualnameControl);
            this.groupBoxPerson.Controls.Add(this.nameTextBoxBeruf);
            this.groupBoxPerson.Controls.Add(this.geschlechtControl);
            this.groupBoxPerson.Controls.Add(this.labelName);
            this.groupBoxPerson.Controls.Add(this.labelBeruf);
            this.groupBoxPerson.Controls.Add(this.labelGeschlecht);
            resources.ApplyResources(this.groupBoxPerson, "groupBoxPerson");
            this.groupBoxPerson.Name = "groupBoxPerson";
            this.groupBoxPerson.TabStop = false;
            // 
            // individualnameControl
            // 
            resources.ApplyResources(this.individualnameControl, "individualnameControl");
            this.individualnameControl.Name = "individualnameControl";
            this.individualnameControl.NameText = "";
            this.individualnameControl.ReadOnly = false;
            this.individualnameControl.TextboxEnabled = true;
            this.individualnameControl.IndividualNameChanged += new System.EventHandler(this.individualnameControl_IndividualNameChanged);
            // 
            // nameTextBoxBeruf
            // 
            resources.ApplyResources(this.nameTextBoxBeruf, "nameTextBoxBeruf");
            this.nameTextBoxBeruf.Name = "nameTextBoxBeruf";
            this.nameTextBoxBeruf.TextChanged += new System.EventHandler(this.nameTextBoxBeruf_TextChanged);
            // 
            // geschlechtControl
            // 
            resources.ApplyResources(this.geschlechtControl, "geschlechtControl");
            this.geschlechtControl.Name = "geschlechtControl";
            this.geschlechtControl.GenderChanged += new System.EventHandler(this.geschlechtControl_GenderChanged);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelBeruf
            // 
            resources.ApplyResources(this.labelBeruf, "labelBeruf");
            this.labelBeruf.Name = "labelBeruf";
            // 
            // labelGeschlecht
            // 
            resources.ApplyResources(this.labelGeschlecht, "labelGeschlecht");
            this.labelGeschlecht.Name = "labelGeschlecht";
            // 
            // groupBoxDaten
            // 
            this.groupBoxDaten.Controls.Add(this.dateControlFuneral);
            this.groupBoxDaten.Controls.Add(this.datumControlTod);
            this.groupBoxDaten.Controls.Add(this.datumControlGeburt);
            this.groupBoxDaten.Controls.Add(this.datumControlTaufe);
            resources.ApplyResources(this.groupBoxDaten, "groupBoxDaten");
            this.groupBoxDaten.Name = "groupBoxDaten";
            this.groupBoxDaten.TabStop = false;
            // 
            // dateControlFuneral
            // 
            resources.ApplyResources(this.dateControlFuneral, "dateControlFuneral");
            this.dateControlFuneral.Name = "dateControlFuneral";
            this.dateControlFuneral.DateChanged += new System.EventHandler(this.dateControlFuneral_DateChanged);
            // 
            // datumControlTod
            // 
            resources.ApplyResources(this.datumControlTod, "datumControlTod");
            this.datumControlTod.Name = "datumControlTod";
            this.datumControlTod.DateChanged += new System.EventHandler(this.datumControlTod_DatumGeaendert);
            // 
            // datumControlGeburt
            // 
            resources.ApplyResources(this.datumControlGeburt, "datumControlGeburt");
            this.datumControlGeburt.Name = "datumControlGeburt";
            this.datumControlGeburt.DateChanged += new System.EventHandler(this.datumControlGeburt_DatumGeaendert);
            // 
            // datumControlTaufe
            // 
            resources.ApplyResources(this.datumControlTaufe, "datumControlTaufe");
            this.datumControlTaufe.Name = "datumControlTaufe";
            this.datumControlTaufe.DateChanged += new System.EventHandler(this.datumControlTaufe_DatumGeaendert);
            // 
            // groupBoxAddresses
            // 
            this.groupBoxAddresses.Controls.Add(this.adressControlWohnadresse);
            this.groupBoxAddresses.Controls.Add(this.adressControlGeburtsort);
            resources.ApplyResources(this.groupBoxAddresses, "groupBoxAddresses");
            this.groupBoxAddresses.Name = "groupBoxAddresses";
            this.groupBoxAddresses.TabStop = false;
            // 
            // adressControlWohnadresse
            // 
            this.adressControlWohnadresse.Address = "";
            resources.ApplyResources(this.adressControlWohnadresse, "adressControlWohnadresse");
            this.adressControlWohnadresse.Name = "adressControlWohnadresse";
            this.adressControlWohnadresse.AddressChanged += new System.EventHandler(this.adressControlWohnadresse_AddressChanged);
            // 
            // adressControlGeburtsort
            // 
            this.adressControlGeburtsort.Address = "";
            resources.ApplyResources(this.adressControlGeburtsort, "adressControlGeburtsort");
            this.adressControlGeburtsort.Name = "adressControlGeburtsort";
            this.adressControlGeburtsort.AddressChanged += new System.EventHandler(this.adressControlGeburtsort_AddressChanged);
            // 
            // groupBoxEltern
            // 
            this.groupBoxEltern.Controls.Add(this.personControlVater);
            this.groupBoxEltern.Controls.Add(this.personControlMutter);
            this.groupBoxEltern.Controls.Add(this.labelMother);
            this.groupBoxEltern.Controls.Add(this.labelFather);
            resources.ApplyResources(this.groupBoxEltern, "groupBoxEltern");
            this.groupBoxEltern.Name = "groupBoxEltern";
            this.groupBoxEltern.TabStop = false;
            // 
            // personControlVater
            // 
            resources.ApplyResources(this.personControlVater, "personControlVater");
            this.personControlVater.Name = "personControlVater";
            this.personControlVater.ShowUnknownIndividual = true;
            this.personControlVater.PersonGeaendert += new System.EventHandler(this.personControlVater_PersonGeaendert);
            this.personControlVater.PersonWirdAusgewaehlt += new System.EventHandler<PersonEventArgs>(this.personControlVater_PersonWirdAusgewaehlt);
            // 
            // personControlMutter
            // 
            resources.ApplyResources(this.personControlMutter, "personControlMutter");
            this.personControlMutter.Name = "personControlMutter";
            this.personControlMutter.ShowUnknownIndividual = true;
            this.personControlMutter.PersonGeaendert += new System.EventHandler(this.personControlMutter_PersonGeaendert);
            this.personControlMutter.PersonWirdAusgewaehlt += new System.EventHandler<PersonEventArgs>(this.personControlMutter_PersonWirdAusgewaehlt);
            // 
            // labelMother
            // 
            resources.ApplyResources(this.labelMother, "labelMother");
            this.labelMother.Name = "labelMother";
            // 
            // labelFather
            // 
            resources.ApplyResources(this.labelFather, "labelFather");
            this.labelFather.Name = "labelFather";
            // 
            // tabPageCourseOfLife
            // 
            this.tabPageCourseOfLife.Controls.Add(this.buttonEventRemove);
            this.tabPageCourseOfLife.Controls.Add(this.buttonEventEdit);
            this.tabPageCourseOfLife.Controls.Add(this.buttonEventAdd);
            this.tabPageCourseOfLife.Controls.Add(this.listViewEvents);
            resources.ApplyResources(this.tabPageCourseOfLife, "tabPageCourseOfLife");
            this.tabPageCourseOfLife.Name = "tabPageCourseOfLife";
            this.tabPageCourseOfLife.UseVisualStyleBackColor = true;
            // 
            // buttonEventRemove
            // 
            resources.ApplyResources(this.buttonEventRemove, "buttonEventRemove");
            this.buttonEventRemove.Name = "buttonEventRemove";
            this.buttonEventRemove.UseVisualStyleBackColor = true;
            this.buttonEventRemove.Click += new System.EventHandler(this.buttonEventRemove_Click);
            // 
            // buttonEventEdit
            // 
            resources.ApplyResources(this.buttonEventEdit, "buttonEventEdit");
            this.buttonEventEdit.Name = "buttonEventEdit";
            this.buttonEventEdit.UseVisualStyleBackColor = true;
            this.buttonEventEdit.Click += new System.EventHandler(this.buttonEventEdit_Click);
            // 
            // buttonEventAdd
            // 
            resources.ApplyResources(this.buttonEventAdd, "buttonEventAdd");
            this.buttonEventAdd.Name = "buttonEventAdd";
            this.buttonEventAdd.UseVisualStyleBackColor = true;
            this.buttonEventAdd.Click += new System.EventHandler(this.buttonEventAdd_Click);
            // 
            // listViewEvents
            // 
            resources.ApplyResources(this.listViewEvents, "listViewEvents");
            this.listViewEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDate,
            this.columnHeaderEvent,
            this.columnHeaderDescription});
            this.listViewEvents.FullRowSelect = true;
            this.listViewEvents.HideSelection = false;
            this.listViewEvents.MultiSelect = false;
            this.listViewEvents.Name = "listViewEvents";
            this.listViewEvents.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewEvents.UseCompatibleStateImageBehavior = false;
            this.listViewEvents.View = System.Windows.Forms.View.Details;
            this.listViewEvents.DoubleClick += new System.EventHandler(this.listViewEvents_DoubleClick);
            // 
            // columnHeaderDate
            // 
            resources.ApplyResources(this.columnHeaderDate, "columnHeaderDate");
            // 
            // columnHeaderEvent
            // 
            resources.ApplyResources(this.columnHeaderEvent, "columnHeaderEvent");
            // 
            // columnHeaderDescription
            // 
            resources.ApplyResources(this.columnHeaderDescription, "columnHeaderDescription");
            // 
            // contextMenuStripAddEvent
            // 
            this.contextMenuStripAddEvent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddBirth,
            this.toolStripMenuItemAddBaptism,
            this.toolStripMenuItemAddAdoption,
            this.toolStripMenuItemAddChangeOfOccupation,
            this.toolStripMenuItemAddRelocation,
            this.toolStripMenuItemAddMarriage,
            this.toolStripMenuItemAddRenaming,
            this.toolStripMenuItemAddDivorce,
            this.toolStripMenuItemAddDeath,
            this.toolStripMenuItemAddFuneral});
            this.contextMenuStripAddEvent.Name = "contextMenuStripAddEvent";
            resources.ApplyResources(this.contextMenuStripAddEvent, "contextMenuStripAddEvent");
            // 
            // toolStripMenuItemAddBirth
            // 
            this.toolStripMenuItemAddBirth.Name = "toolStripMenuItemAddBirth";
            resources.ApplyResources(this.toolStripMenuItemAddBirth, "toolStripMenuItemAddBirth");
            this.toolStripMenuItemAddBirth.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddBaptism
            // 
            this.toolStripMenuItemAddBaptism.Name = "toolStripMenuItemAddBaptism";
            resources.ApplyResources(this.toolStripMenuItemAddBaptism, "toolStripMenuItemAddBaptism");
            this.toolStripMenuItemAddBaptism.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddAdoption
            // 
            this.toolStripMenuItemAddAdoption.Name = "toolStripMenuItemAddAdoption";
            resources.ApplyResources(this.toolStripMenuItemAddAdoption, "toolStripMenuItemAddAdoption");
            this.toolStripMenuItemAddAdoption.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddChangeOfOccupation
            // 
            this.toolStripMenuItemAddChangeOfOccupation.Name = "toolStripMenuItemAddChangeOfOccupation";
            resources.ApplyResources(this.toolStripMenuItemAddChangeOfOccupation, "toolStripMenuItemAddChangeOfOccupation");
            this.toolStripMenuItemAddChangeOfOccupation.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddRelocation
            // 
            this.toolStripMenuItemAddRelocation.Name = "toolStripMenuItemAddRelocation";
            resources.ApplyResources(this.toolStripMenuItemAddRelocation, "toolStripMenuItemAddRelocation");
            this.toolStripMenuItemAddRelocation.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddMarriage
            // 
            this.toolStripMenuItemAddMarriage.Name = "toolStripMenuItemAddMarriage";
            resources.ApplyResources(this.toolStripMenuItemAddMarriage, "toolStripMenuItemAddMarriage");
            this.toolStripMenuItemAddMarriage.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddRenaming
            // 
            this.toolStripMenuItemAddRenaming.Name = "toolStripMenuItemAddRenaming";
            resources.ApplyResources(this.toolStripMenuItemAddRenaming, "toolStripMenuItemAddRenaming");
            this.toolStripMenuItemAddRenaming.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddDivorce
            // 
            this.toolStripMenuItemAddDivorce.Name = "toolStripMenuItemAddDivorce";
            resources.ApplyResources(this.toolStripMenuItemAddDivorce, "toolStripMenuItemAddDivorce");
            this.toolStripMenuItemAddDivorce.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddDeath
            // 
            this.toolStripMenuItemAddDeath.Name = "toolStripMenuItemAddDeath";
            resources.ApplyResources(this.toolStripMenuItemAddDeath, "toolStripMenuItemAddDeath");
            this.toolStripMenuItemAddDeath.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // toolStripMenuItemAddFuneral
            // 
            this.toolStripMenuItemAddFuneral.Name = "toolStripMenuItemAddFuneral";
            resources.ApplyResources(this.toolStripMenuItemAddFuneral, "toolStripMenuItemAddFuneral");
            this.toolStripMenuItemAddFuneral.Click += new System.EventHandler(this.menuItemAddEvent_Click);
            // 
            // errorProviderMotherDirty
            // 
            this.errorProviderMotherDirty.ContainerControl = this.personControlMutter;
            // 
            // errorProviderFatherDirty
            // 
            this.errorProviderFatherDirty.ContainerControl = this.personControlMutter;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "PersonDataDialog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PersonBearbeitenDialog_KeyDown);
            this.Controls.SetChildIndex(this.textBoxNumber, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.bildverknuepfungsControl, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonHelp, 0);
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.groupBoxPerson.ResumeLayout(false);
            this.groupBoxPerson.PerformLayout();
            this.groupBoxDaten.ResumeLayout(false);
            this.groupBoxAddresses.ResumeLayout(false);
            this.groupBoxEltern.ResumeLayout(false);
            this.groupBoxEltern.PerformLayout();
            this.tabPageCourseOfLife.ResumeLayout(false);
            this.contextMenuStripAddEvent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderMotherDirty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderFatherDirty)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
