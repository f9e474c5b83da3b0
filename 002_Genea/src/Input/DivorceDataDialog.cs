/*
 * Edits a divorce event: both partners, the date, the cause, and each partner's new name, address
 * and occupation, each shown in its own control and exposed as a property of the same name.
 * DivorceData copies values between the controls and a Divorce object. DialogData returns that
 * copy and DialogObject returns the stored entry, so EventDataDialog can compare them in
 * DataChanged and copy one into the other on save. Setting UsedIndividual places the person on one
 * side by gender and then disables that selector.
 */
using System.Collections.Generic;

namespace Genea.Input
{
	/// <summary>
	/// EventDataDialog zum Erfassen einer Scheidung
	/// </summary>
	public class DivorceDataDialog : EventDataDialog
	{
		/// <summary>
		/// The stored entry. In edit mode it is the object the caller passed, so saving writes the
		/// changes straight into it.
		/// </summary>
		private readonly Divorce divorce;
		private System.ComponentModel.IContainer components;
		private SelectPersonControl personControlHusband;
		private SelectPersonControl personControlWife;
		private DateControl datumControl;
		private TrimmedTextBox textBoxCause;
		private IndividualnameControl individualnameControlHusband;
		private IndividualnameControl individualnameControlWife;
		private AddressControl adressControlHusband;
		private AddressControl adressControlWife;
		private NameTextBox nameTextBoxBerufHusband;
		private NameTextBox nameTextBoxBerufWife;
		private System.Windows.Forms.Label labelHusband;
		private System.Windows.Forms.Label labelWife;
		private System.Windows.Forms.Label labelCause;
		private System.Windows.Forms.Label labelNewNameHusband;
		private System.Windows.Forms.Label labelNewNameWife;
		private System.Windows.Forms.Label labelOccupationHusband;
		private System.Windows.Forms.Label labelOccupationWife;

		/// <summary>
		/// The base constructor runs first and, in insert mode, fills in the next event number, so
		/// Number already holds it below.
		/// </summary>
		public DivorceDataDialog() : base(true)
		{
			InitializeComponent();
			// Only the number is copied into the new entry; edits are read back through DivorceData.
			divorce = new Divorce();
			divorce.Number = Number;
			// Both selectors use the base handler, which adds the person of the person dialog to
			// their search so that person can be picked before it is stored.
			personControlHusband.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlWife.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public DivorceDataDialog(Divorce Divorce) : base(false)
		{
			InitializeComponent();
			divorce = Divorce;
			// Loads the entry into the controls. Without this the dialog would open empty, and
			// DataChanged would report a change at once.
			DivorceData = Divorce;
			personControlHusband.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlWife.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public Divorce Divorce
		{
			get { return divorce; }
		}

		public Divorce DivorceData
		{
			// Builds a fresh Divorce on every call, so changing the result never touches the entry
			// held in divorce.
			get { return new Divorce { Husband = Husband, Wife = Wife, Date = Date, Cause = Cause, NewNameHusband = NewNameHusband, NewNameWife = NewNameWife, AddressHusband = AddressHusband, AddressWife = AddressWife, OccupationHusband = OccupationHusband, OccupationWife = OccupationWife, Description = Description, Number = Number }; }
			// value must be a non-null Divorce. DialogData passes value as Divorce, so any other
			// event type arrives here as null and the first line throws.
			set
			{
				Husband = value.Husband;
				Wife = value.Wife;
				Date = value.Date;
				Cause = value.Cause;
				NewNameHusband = value.NewNameHusband;
				NewNameWife = value.NewNameWife;
				AddressHusband = value.AddressHusband;
				AddressWife = value.AddressWife;
				OccupationHusband = value.OccupationHusband;
				OccupationWife = value.OccupationWife;
				Description = value.Description;
				Number = value.Number;
			}
		}

		public override IndividualEvent DialogData
		{
			get { return DivorceData; }
			set { DivorceData = value as Divorce; }
		}

		public override IndividualEvent DialogObject
		{
			// Returns the stored object itself, not a copy. EventDataDialog takes its Id as
			// ObjectId.
			get { return Divorce; }
		}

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

		public string Cause
		{
			get { return textBoxCause.Text; }
			set { textBoxCause.Text = value; }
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

		public string AddressHusband
		{
			get { return adressControlHusband.Address; }
			set { adressControlHusband.Address = value; }
		}

		public string AddressWife
		{
			get { return adressControlWife.Address; }
			set { adressControlWife.Address = value; }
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

		/// <summary>
		/// The base dialog receives both person selectors, husband first.
		/// </summary>
		protected override IEnumerable<SelectPersonControl> SelectPersonControls
		{
			get
			{
				yield return personControlHusband;
				yield return personControlWife;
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
				// Only Gender.Female goes to Wife; every other gender value goes to Husband. value
				// must not be null, or this line throws.
				if (value.Gender == Gender.Female)
					Wife = value;
				else
					Husband = value;
				LockIndividualSelection(value);
			}
		}

		/// <summary>
		/// Indi must already be in one of the two selectors. If the same person sits in both, only
		/// the husband's selector is disabled.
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
			throw new InternalException("person mismatch");
		}

		public override string HelpLink
		{
			get { return Tools.Help.HelpPages.DivorceDataDialog; }
		}

		#region Eventhandling Control

		/// <summary>
		/// The SelectPerson shortcut opens the husband's search, SelectWife opens the wife's, and
		/// EnterDate moves focus to the date. Any other key does nothing here.
		/// </summary>
		private void DivorceDataDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DivorceDataDialog));
			this.personControlHusband = new Genea.Input.SelectPersonControl();
			this.labelHusband = new System.Windows.Forms.Label();
			this.personControlWife = new Genea.Input.SelectPersonControl();
			this.labelWife = new System.Windows.Forms.Label();
			this.datumControl = new Genea.Input.DateControl();
			this.textBoxCause = new Genea.Input.TrimmedTextBox();
			this.labelCause = new System.Windows.Forms.Label();
			this.individualnameControlHusband = new Genea.Input.IndividualnameControl();
			this.labelNewNameHusband = new System.Windows.Forms.Label();
			this.individualnameControlWife = new Genea.Input.IndividualnameControl();
			this.labelNewNameWife = new System.Windows.Forms.Label();
			this.adressControlHusband = new Genea.Input.AddressControl();
			this.adressControlWife = new Genea.Input.AddressControl();
			this.nameTextBoxBerufHusband = new Genea.Input.NameTextBox();
			this.labelOccupationHusband = new System.Windows.Forms.Label();
			this.nameTextBoxBerufWife = new Genea.Input.NameTextBox();
			this.labelOccupationWife = new System.Windows.Forms.Label();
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
			this.tabPageGeneral.Controls.Add(this.labelCause);
			this.tabPageGeneral.Controls.Add(this.textBoxCause);
			this.tabPageGeneral.Controls.Add(this.labelNewNameHusband);
			this.tabPageGeneral.Controls.Add(this.individualnameControlHusband);
			this.tabPageGeneral.Controls.Add(this.labelNewNameWife);
			this.tabPageGeneral.Controls.Add(this.individualnameControlWife);
			this.tabPageGeneral.Controls.Add(this.adressControlHusband);
			this.tabPageGeneral.Controls.Add(this.adressControlWife);
			this.tabPageGeneral.Controls.Add(this.labelOccupationHusband);
			this.tabPageGeneral.Controls.Add(this.nameTextBoxBerufHusband);
			this.tabPageGeneral.Controls.Add(this.labelOccupationWife);
			this.tabPageGeneral.Controls.Add(this.nameTextBoxBerufWife);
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
			// labelCause
			// 
			resources.ApplyResources(this.labelCause, "labelCause");
			this.labelCause.Name = "labelCause";
			// 
			// textBoxCause
			// 
			resources.ApplyResources(this.textBoxCause, "textBoxCause");
			this.textBoxCause.Name = "textBoxCause";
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
			// adressControlHusband
			// 
			this.adressControlHusband.Address = "";
			resources.ApplyResources(this.adressControlHusband, "adressControlHusband");
			this.adressControlHusband.Name = "adressControlHusband";
			// 
			// adressControlWife
			// 
			this.adressControlWife.Address = "";
			resources.ApplyResources(this.adressControlWife, "adressControlWife");
			this.adressControlWife.Name = "adressControlWife";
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
			// DivorceDataDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "DivorceDataDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DivorceDataDialog_KeyDown);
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
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Runs whether disposing is true or false, so the base form always releases its own
			// resources.
			base.Dispose(disposing);
		}
	}
}
