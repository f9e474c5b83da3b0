/*
 * Shows the persons and events from the database on two tab pages and fills each page only when it
 * is shown. seiteAnzeigen runs once on load for the selected tab and again on every tab change. It
 * loads a page only while that page's list is still empty, so later switches reuse the rows
 * already loaded. Both loads read from the source at EntryPoint.MainImExporterIndex through
 * ImExportManager.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Genea.ImExport;
using Genea.Tools.Help;

namespace Genea.Input
{
	/// <summary>
	/// Dialog zum Durchsehen der Personen und Ereignisse der Datenbank.
	/// </summary>
	public class BrowseDataDialog : Form
	{
		private IContainer components = null;
		private TabControl tabControl;
		private TabPage tabPageIndividuals;
		private TabPage tabPageEvents;
		private PersonListControl personListControl;
		private ListView listViewEvents;
		private ColumnHeader columnHeaderDate;
		private ColumnHeader columnHeaderEvent;
		private ColumnHeader columnHeaderDescription;
		private Button buttonClose;
		private Button buttonHelp;

		public BrowseDataDialog()
		{
			InitializeComponent();
			// Sets the person list's columns: id, name, birth date, death date, father and mother.
			this.personListControl.Fields = new PersonListFields[] { PersonListFields.Id, PersonListFields.Name, PersonListFields.DateOfBirth, PersonListFields.DateOfDeath, PersonListFields.Father, PersonListFields.Mother };
		}

		/// <summary>
		/// Each page is filled from the database when it is first shown.
		/// </summary>
		private void seiteAnzeigen(TabPage Seite)
		{
			Trace.WriteLine(string.Format(LogMessages.BrowsePage, Seite.Text), ClientTraceCategories.Dialogs);
			// The emptiness check is the only load guard, so a query that returns nothing is run
			// again on every visit to the page.
			if (Seite == tabPageIndividuals && personListControl.Items.Count == 0)
			{
				personListControl.Individuals = ImExportManager.Manager.LoadAllIndividuals(EntryPoint.MainImExporterIndex);
			}
			else if (Seite == tabPageEvents && listViewEvents.Items.Count == 0)
			{
				foreach (IndividualEvent evt in ImExportManager.Manager.LoadAllIndividualEvents(EntryPoint.MainImExporterIndex))
				{
					// One row per event: the date text, the localized event type, then the event's
					// own text, with the event object kept in Tag.
					ListViewItem item = new ListViewItem(evt.Date.ToString());
					item.SubItems.Add(evt.EventTypeLocalized);
					item.SubItems.Add(evt.ToString());
					item.Tag = evt;
					listViewEvents.Items.Add(item);
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The tab handler is attached after InitializeComponent has set the initial selection,
			// so the first page is filled here instead.
			seiteAnzeigen(tabControl.SelectedTab);
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			seiteAnzeigen(tabControl.SelectedTab);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			HelpLauncher.OpenPage(HelpPages.BrowseData);
		}

		private void BrowseDataDialog_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so the help shortcut works while any child control has focus.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.Help))
				HelpLauncher.OpenPage(HelpPages.BrowseData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowseDataDialog));
			this.tabControl = new TabControl();
			this.tabPageIndividuals = new TabPage();
			this.personListControl = new PersonListControl();
			this.tabPageEvents = new TabPage();
			this.listViewEvents = new ListView();
			this.columnHeaderDate = new ColumnHeader();
			this.columnHeaderEvent = new ColumnHeader();
			this.columnHeaderDescription = new ColumnHeader();
			this.buttonClose = new Button();
			this.buttonHelp = new Button();
			this.tabControl.SuspendLayout();
			this.tabPageIndividuals.SuspendLayout();
			this.tabPageEvents.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Controls.Add(this.tabPageIndividuals);
			this.tabControl.Controls.Add(this.tabPageEvents);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPageIndividuals
			// 
			this.tabPageIndividuals.Controls.Add(this.personListControl);
			resources.ApplyResources(this.tabPageIndividuals, "tabPageIndividuals");
			this.tabPageIndividuals.Name = "tabPageIndividuals";
			this.tabPageIndividuals.UseVisualStyleBackColor = true;
			// 
			// personListControl
			// 
			resources.ApplyResources(this.personListControl, "personListControl");
			this.personListControl.FullRowSelect = true;
			this.personListControl.MultiSelect = false;
			this.personListControl.Name = "personListControl";
			this.personListControl.UseCompatibleStateImageBehavior = false;
			this.personListControl.View = View.Details;
			// 
			// tabPageEvents
			// 
			this.tabPageEvents.Controls.Add(this.listViewEvents);
			resources.ApplyResources(this.tabPageEvents, "tabPageEvents");
			this.tabPageEvents.Name = "tabPageEvents";
			this.tabPageEvents.UseVisualStyleBackColor = true;
			// 
			// listViewEvents
			// 
			resources.ApplyResources(this.listViewEvents, "listViewEvents");
			this.listViewEvents.Columns.AddRange(new ColumnHeader[] {
			this.columnHeaderDate,
			this.columnHeaderEvent,
			this.columnHeaderDescription});
			this.listViewEvents.FullRowSelect = true;
			this.listViewEvents.MultiSelect = false;
			this.listViewEvents.Name = "listViewEvents";
			this.listViewEvents.UseCompatibleStateImageBehavior = false;
			this.listViewEvents.View = View.Details;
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
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
			// 
			// BrowseDataDialog
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonClose;
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.tabControl);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "BrowseDataDialog";
			this.KeyDown += new KeyEventHandler(this.BrowseDataDialog_KeyDown);
			this.tabControl.ResumeLayout(false);
			this.tabPageIndividuals.ResumeLayout(false);
			this.tabPageEvents.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
