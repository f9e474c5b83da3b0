/*
 * Holds a marriage record in a form while it is edited. The parameterless constructor starts a new
 * entry. The other constructor loads an existing Marriage into the controls through the
 * MarriageData setter. Each typed property, such as Husband or Date, reads and writes one control
 * directly, and reading MarriageData gathers them all into a new Marriage. The five person
 * selectors are exposed to the base through SelectPersonControls and share the base handler
 * selectPersonControl_BeforeSelectPerson. Setting UsedIndividual places a person in the husband or
 * wife slot and then disables that selector.
 */
using System.Collections.Generic;

namespace Genea.Input
{
	/// <summary>
	/// EventDataDialog zum Erfassen einer Trauung
	/// </summary>
	public class MarriageDataDialog : EventDataDialog
	{
		/// <summary>
		/// The entry this dialog stands for is fixed at construction and returned by DialogObject,
		/// while DialogData returns a separate snapshot read from the controls.
		/// </summary>
		private readonly Marriage marriage;
		private System.ComponentModel.IContainer components;
		private SelectPersonControl personControlHusband;
		private SelectPersonControl personControlWife;
		private DateControl datumControl;
		private AddressControl adressControlTrauungsort;
		private AddressControl adressControlWohnort;
		private IndividualnameControl individualnameControlHusband;
		private IndividualnameControl individualnameControlWife;
		private NameTextBox nameTextBoxBerufHusband;
		private NameTextBox nameTextBoxBerufWife;
		private SelectPersonControl personControlWitnessHusband;
		private SelectPersonControl personControlWitnessWife;
		private SelectPersonControl personControlExecutingPerson;
		private System.Windows.Forms.Label labelHusband;
		private System.Windows.Forms.Label labelWife;
		private System.Windows.Forms.Label labelNewNameHusband;
		private System.Windows.Forms.Label labelNewNameWife;
		private System.Windows.Forms.Label labelOccupationHusband;
		private System.Windows.Forms.Label labelOccupationWife;
		private System.Windows.Forms.Label labelWitnessHusband;
		private System.Windows.Forms.Label labelWitnessWife;
		private System.Windows.Forms.Label labelExecutingPerson;

		/// <summary>
		/// Passes true to the base constructor for a new entry; the other constructor passes false
		/// for an existing one.
		/// </summary>
		public MarriageDataDialog() : base(true)
		{
			// Must run first, because the selector fields subscribed to below are only created
			// inside InitializeComponent.
			InitializeComponent();
			// Only the number is copied into the new entry; edits are read back through MarriageData.
			marriage = new Marriage();
			marriage.Number = Number;
			// All five selectors report to one base handler. A selector added later needs a line
			// here, a line in the other constructor and an entry in SelectPersonControls.
			personControlHusband.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlWife.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlWitnessHusband.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlWitnessWife.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlExecutingPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public MarriageDataDialog(Marriage Marriage) : base(false)
		{
			InitializeComponent();
			// Keeps the caller's object itself, while the next line only copies its values into
			// the controls; a null argument throws there on value.Husband.
			marriage = Marriage;
			MarriageData = Marriage;
			personControlHusband.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlWife.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlWitnessHusband.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlWitnessWife.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlExecutingPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		/// <summary>
		/// Returns the held entry without reading the controls, so edits made in the form do not
		/// show here.
		/// </summary>
		public Marriage Marriage
		{
			get { return marriage; }
		}

		public Marriage MarriageData
		{
			// Builds a fresh Marriage on every call, so changing the result never touches the entry
			// held in marriage.
			get { return new Marriage { Husband = Husband, Wife = Wife, Date = Date, AddressOfMarriage = AddressOfMarriage, Address = Address, NewNameHusband = NewNameHusband, NewNameWife = NewNameWife, OccupationHusband = OccupationHusband, OccupationWife = OccupationWife, WitnessHusband = WitnessHusband, WitnessWife = WitnessWife, ExecutingPerson = ExecutingPerson, Description = Description, Number = Number }; }
			// Description and Number are not declared in this class and go to members of the base
			// dialog.
			set
			{
				Husband = value.Husband;
				Wife = value.Wife;
				Date = value.Date;
				AddressOfMarriage = value.AddressOfMarriage;
				Address = value.Address;
				NewNameHusband = value.NewNameHusband;
				NewNameWife = value.NewNameWife;
				OccupationHusband = value.OccupationHusband;
				OccupationWife = value.OccupationWife;
				WitnessHusband = value.WitnessHusband;
				WitnessWife = value.WitnessWife;
				ExecutingPerson = value.ExecutingPerson;
				Description = value.Description;
				Number = value.Number;
			}
		}

		public override IndividualEvent DialogData
		{
			get { return MarriageData; }
			// Only a Marriage works here. Any other type becomes null through as, and the setter
			// then throws on value.Husband.
			set { MarriageData = value as Marriage; }
		}

		public override IndividualEvent DialogObject
		{
			get { return Marriage; }
		}

		/// <summary>
		/// This and the properties after it have no field of their own, so the control is the only
		/// storage and a read returns what is shown at that moment.
		/// </summary>
		public Individual Husband
		{
			get { return personControlHusband.Person; }
			set { personControlHusband.Person = value; }
		}

		public Individual Wife
		{
			get { return personControlWife.Person; }
			set { personControlWife.Person = value; }
		}

		public Date Date
		{
			get { return datumControl.Date; }
			set { datumControl.Date = value; }
		}

		public string AddressOfMarriage
		{
			get { return adressControlTrauungsort.Address; }
			set { adressControlTrauungsort.Address = value; }
		}

		public string Address
		{
			get { return adressControlWohnort.Address; }
			set { adressControlWohnort.Address = value; }
		}

		public IndividualName NewNameHusband
		{
			get { return individualnameControlHusband.IndividualName; }
			set { individualnameControlHusband.IndividualName = value; }
		}

		public IndividualName NewNameWife
		{
			get { return individualnameControlWife.IndividualName; }
			set { individualnameControlWife.IndividualName = value; }
		}

		public string OccupationHusband
		{
			get { return nameTextBoxBerufHusband.Text; }
			set { nameTextBoxBerufHusband.Text = value; }
		}

		public string OccupationWife
		{
			get { return nameTextBoxBerufWife.Text; }
			set { nameTextBoxBerufWife.Text = value; }
		}

		public Individual WitnessHusband
		{
			get { return personControlWitnessHusband.Person; }
			set { personControlWitnessHusband.Person = value; }
		}

		public Individual WitnessWife
		{
			get { return personControlWitnessWife.Person; }
			set { personControlWitnessWife.Person = value; }
		}

		public Individual ExecutingPerson
		{
			get { return personControlExecutingPerson.Person; }
			set { personControlExecutingPerson.Person = value; }
		}

		protected override IEnumerable<SelectPersonControl> SelectPersonControls
		{
			get
			{
				yield return personControlHusband;
				yield return personControlWife;
				yield return personControlWitnessHusband;
				yield return personControlWitnessWife;
				yield return personControlExecutingPerson;
			}
		}

		public override Individual UsedIndividual
		{
			get { return base.UsedIndividual; }
			set
			{
				// The person must be put into the selection control before locking, because
				// LockIndividualSelection compares against it and would otherwise throw.
				base.UsedIndividual = value;
				// Any gender other than Female goes to the husband slot. For example, a Female
				// person fills Wife and leaves Husband unchanged.
				if (value.Gender == Gender.Female)
					Wife = value;
				else
					Husband = value;
				LockIndividualSelection(value);
			}
		}

		/// <summary>
		/// A null Indi throws a NullReferenceException on Equals, and a person in no slot throws
		/// InternalException. If one person sits in two slots, such as Husband and WitnessHusband,
		/// only the husband selector is disabled.
		/// </summary>
		public override void LockIndividualSelection(Individual Indi)
		{
			// Checked in this order and stops at the first match.
			if (Indi.Equals(Husband))
			{
				personControlHusband.Enabled = false;
				return;
			}
			if (Indi.Equals(Wife))
			{
				personControlWife.Enabled = false;
				return;
			}
			if (Indi.Equals(WitnessHusband))
			{
				personControlWitnessHusband.Enabled = false;
				return;
			}
			if (Indi.Equals(WitnessWife))
			{
				personControlWitnessWife.Enabled = false;
				return;
			}
			if (Indi.Equals(ExecutingPerson))
			{
				personControlExecutingPerson.Enabled = false;
				return;
			}
			throw new InternalException("person mismatch");
		}

		public override string HelpLink
		{
			get { return Tools.Help.HelpPages.MarriageDataDialog; }
		}

		#region Eventhandling Control

		private void MarriageDataDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only the first matching shortcut acts: SelectPerson opens the husband's search, and
			// keys matching none are left alone.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
				personControlHusband.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectWife))
				personControlWife.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDate))
				datumControl.Focus();
		}

		#endregion

		// Die für den Designer erforderliche Methode – Inhalt dieser Methode nicht mit
		// dem Code-Editor ändern.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarriageDataDialog));
			this.personControlHusband = new Genea.Input.SelectPersonControl();
			this.labelHusband = new System.Windows.Forms.Label();
			this.personControlWife = new Genea.Input.SelectPersonControl();
			this.labelWife = new System.Windows.Forms.Label();
			this.datumControl = new Genea.Input.DateControl();
			this.adressControlTrauungsort = new Genea.Input.AddressControl();
			this.adressControlWohnort = new Genea.Input.AddressControl();
			this.individualnameControlHusband = new Genea.Input.IndividualnameControl();
			this.labelNewNameHusband = new System.Windows.Forms.Label();
			this.individualnameControlWife = new Genea.Input.IndividualnameControl();
			this.labelNewNameWife = new System.Windows.Forms.Label();
			this.nameTextBoxBerufHusband = new Genea.Input.NameTextBox();
			this.labelOccupationHusband = new System.Windows.Forms.Label();
			this.nameTextBoxBerufWife = new Genea.Input.NameTextBox();
			this.labelOccupationWife = new System.Windows.Forms.Label();
			this.personControlWitnessHusband = new Genea.Input.SelectPersonControl();
			this.labelWitnessHusband = new System.Windows.Forms.Label();
			this.personControlWitnessWife = new Genea.Input.SelectPersonControl();
			this.labelWitnessWife = new System.Windows.Forms.Label();
			this.personControlExecutingPerson = new Genea.Input.SelectPersonControl();
			this.labelExecutingPerson = new System.Windows.Forms.Label();
			this.tabControl.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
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
			resources.ApplyResources(this.tabControl, "tabControl");
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Controls.Add(this.labelHusband);
			this.tabPageGeneral.Controls.Add(this.personControlHusband);
			this.tabPageGeneral.Controls.Add(this.labelWife);
			this.tabPageGeneral.Controls.Add(this.personControlWife);
			this.tabPageGeneral.Controls.Add(this.datumControl);
			this.tabPageGeneral.Controls.Add(this.adressControlTrauungsort);
			this.tabPageGeneral.Controls.Add(this.adressControlWohnort);
			this.tabPageGeneral.Controls.Add(this.labelNewNameHusband);
			this.tabPageGeneral.Controls.Add(this.individualnameControlHusband);
			this.tabPageGeneral.Controls.Add(this.labelNewNameWife);
			this.tabPageGeneral.Controls.Add(this.individualnameControlWife);
			this.tabPageGeneral.Controls.Add(this.labelOccupationHusband);
			this.tabPageGeneral.Controls.Add(this.nameTextBoxBerufHusband);
			this.tabPageGeneral.Controls.Add(this.labelOccupationWife);
			this.tabPageGeneral.Controls.Add(this.nameTextBoxBerufWife);
			this.tabPageGeneral.Controls.Add(this.labelWitnessHusband);
			this.tabPageGeneral.Controls.Add(this.personControlWitnessHusband);
			this.tabPageGeneral.Controls.Add(this.labelWitnessWife);
			this.tabPageGeneral.Controls.Add(this.personControlWitnessWife);
			this.tabPageGeneral.Controls.Add(this.labelExecutingPerson);
			this.tabPageGeneral.Controls.Add(this.personControlExecutingPerson);
			resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
			// 
			// textBoxDescription
			// 
			resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
			// 
			// textBoxNumber
			// 
			resources.ApplyResources(this.textBoxNumber, "textBoxNumber");
			// 
			// labelHusband
			// 
			resources.ApplyResources(this.labelHusband, "labelHusband");
			this.labelHusband.Name = "labelHusband";
			// 
			// personControlHusband
			// 
			resources.ApplyResources(this.personControlHusband, "personControlHusband");
			this.personControlHusband.Name = "personControlHusband";
			this.personControlHusband.ShowUnknownIndividual = true;
			// 
			// labelWife
			// 
			resources.ApplyResources(this.labelWife, "labelWife");
			this.labelWife.Name = "labelWife";
			// 
			// personControlWife
			// 
			resources.ApplyResources(this.personControlWife, "personControlWife");
			this.personControlWife.Name = "personControlWife";
			this.personControlWife.ShowUnknownIndividual = true;
			// 
			// datumControl
			// 
			resources.ApplyResources(this.datumControl, "datumControl");
			this.datumControl.Name = "datumControl";
			// 
			// adressControlTrauungsort
			// 
			this.adressControlTrauungsort.Address = "";
			resources.ApplyResources(this.adressControlTrauungsort, "adressControlTrauungsort");
			this.adressControlTrauungsort.Name = "adressControlTrauungsort";
			// 
			// adressControlWohnort
			// 
			this.adressControlWohnort.Address = "";
			resources.ApplyResources(this.adressControlWohnort, "adressControlWohnort");
			this.adressControlWohnort.Name = "adressControlWohnort";
			// 
			// labelNewNameHusband
			// 
			resources.ApplyResources(this.labelNewNameHusband, "labelNewNameHusband");
			this.labelNewNameHusband.Name = "labelNewNameHusband";
			// 
			// individualnameControlHusband
			// 
			resources.ApplyResources(this.individualnameControlHusband, "individualnameControlHusband");
			this.individualnameControlHusband.Name = "individualnameControlHusband";
			// 
			// labelNewNameWife
			// 
			resources.ApplyResources(this.labelNewNameWife, "labelNewNameWife");
			this.labelNewNameWife.Name = "labelNewNameWife";
			// 
			// individualnameControlWife
			// 
			resources.ApplyResources(this.individualnameControlWife, "individualnameControlWife");
			this.individualnameControlWife.Name = "individualnameControlWife";
			// 
			// labelOccupationHusband
			// 
			resources.ApplyResources(this.labelOccupationHusband, "labelOccupationHusband");
			this.labelOccupationHusband.Name = "labelOccupationHusband";
			// 
			// nameTextBoxBerufHusband
			// 
			resources.ApplyResources(this.nameTextBoxBerufHusband, "nameTextBoxBerufHusband");
			this.nameTextBoxBerufHusband.Name = "nameTextBoxBerufHusband";
			// 
			// labelOccupationWife
			// 
			resources.ApplyResources(this.labelOccupationWife, "labelOccupationWife");
			this.labelOccupationWife.Name = "labelOccupationWife";
			// 
			// nameTextBoxBerufWife
			// 
			resources.ApplyResources(this.nameTextBoxBerufWife, "nameTextBoxBerufWife");
			this.nameTextBoxBerufWife.Name = "nameTextBoxBerufWife";
			// 
			// labelWitnessHusband
			// 
			resources.ApplyResources(this.labelWitnessHusband, "labelWitnessHusband");
			this.labelWitnessHusband.Name = "labelWitnessHusband";
			// 
			// personControlWitnessHusband
			// 
			resources.ApplyResources(this.personControlWitnessHusband, "personControlWitnessHusband");
			this.personControlWitnessHusband.Name = "personControlWitnessHusband";
			this.personControlWitnessHusband.ShowUnknownIndividual = true;
			// 
			// labelWitnessWife
			// 
			resources.ApplyResources(this.labelWitnessWife, "labelWitnessWife");
			this.labelWitnessWife.Name = "labelWitnessWife";
			// 
			// personControlWitnessWife
			// 
			resources.ApplyResources(this.personControlWitnessWife, "personControlWitnessWife");
			this.personControlWitnessWife.Name = "personControlWitnessWife";
			this.personControlWitnessWife.ShowUnknownIndividual = true;
			// 
			// labelExecutingPerson
			// 
			resources.ApplyResources(this.labelExecutingPerson, "labelExecutingPerson");
			this.labelExecutingPerson.Name = "labelExecutingPerson";
			// 
			// personControlExecutingPerson
			// 
			resources.ApplyResources(this.personControlExecutingPerson, "personControlExecutingPerson");
			this.personControlExecutingPerson.Name = "personControlExecutingPerson";
			this.personControlExecutingPerson.ShowUnknownIndividual = true;
			// 
			// MarriageDataDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "MarriageDataDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MarriageDataDialog_KeyDown);
			this.tabControl.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabPageGeneral.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose with a non-null components,
			// while base.Dispose runs in every case.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
