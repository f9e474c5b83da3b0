/*
 * Holds a relocation record for one person in a form while it is edited, with a single person
 * selector, a date, an address and a cause. The parameterless constructor starts a new entry, and
 * the other one copies an existing Relocation into the controls. RelocationData reads those
 * controls back into a new object. UsedIndividual fills the person and then disables the selector.
 */
using System.Collections.Generic;

namespace Genea.Input
{
	/// <summary>
	/// EventDataDialog zum Erfassen eines Umzugs
	/// </summary>
	public class RelocationDataDialog : EventDataDialog
	{
		/// <summary>
		/// This entry is fixed at construction and is what DialogObject returns; it is not updated
		/// from the controls.
		/// </summary>
		private readonly Relocation relocation;
		private System.ComponentModel.IContainer components;
		private SelectPersonControl personControlPerson;
		private DateControl datumControl;
		private AddressControl adressControlWohnort;
		private TrimmedTextBox textBoxCause;
		private System.Windows.Forms.Label labelPerson;
		private System.Windows.Forms.Label labelCause;

		/// <summary>
		/// Passes true to the base constructor for a new entry, while the other constructor passes
		/// false.
		/// </summary>
		public RelocationDataDialog() : base(true)
		{
			InitializeComponent();
			// Only the number is copied into the new entry; edits are read back through RelocationData.
			relocation = new Relocation();
			relocation.Number = Number;
			// InitializeComponent has to run before this line, or the selector would still be
			// null.
			personControlPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public RelocationDataDialog(Relocation Relocation) : base(false)
		{
			InitializeComponent();
			relocation = Relocation;
			// Copies the values into the controls, while the field above keeps the object itself.
			RelocationData = Relocation;
			personControlPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public Relocation Relocation
		{
			get { return relocation; }
		}

		public Relocation RelocationData
		{
			// Builds a fresh Relocation on every call, so changing the result never touches the entry
			// held in relocation.
			get { return new Relocation { Individual = Individual, Date = Date, Address = Address, Cause = Cause, Description = Description, Number = Number }; }
			// value must not be null, since every field is read from it.
			set
			{
				Individual = value.Individual;
				Date = value.Date;
				Address = value.Address;
				Cause = value.Cause;
				Description = value.Description;
				Number = value.Number;
			}
		}

		public override IndividualEvent DialogData
		{
			get { return RelocationData; }
			// Any object that is not a Relocation becomes null through as, and the setter then
			// throws on value.Individual.
			set { RelocationData = value as Relocation; }
		}

		public override IndividualEvent DialogObject
		{
			get { return Relocation; }
		}

		/// <summary>
		/// The control is the only storage, so the value read is what the form shows at that
		/// moment.
		/// </summary>
		public Individual Individual
		{
			get { return personControlPerson.Person; }
			set { personControlPerson.Person = value; }
		}

		public Date Date
		{
			get { return datumControl.Date; }
			set { datumControl.Date = value; }
		}

		public string Address
		{
			get { return adressControlWohnort.Address; }
			set { adressControlWohnort.Address = value; }
		}

		public string Cause
		{
			get { return textBoxCause.Text; }
			set { textBoxCause.Text = value; }
		}

		protected override IEnumerable<SelectPersonControl> SelectPersonControls
		{
			get
			{
				yield return personControlPerson;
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
				// There is no gender check here, because the single selector takes any person.
				Individual = value;
				LockIndividualSelection(value);
			}
		}

		/// <summary>
		/// A null Indi throws on Equals, and a person other than the selected one throws
		/// InternalException.
		/// </summary>
		public override void LockIndividualSelection(Individual Indi)
		{
			// Checked in this order and stops at the first match.
			if (Indi.Equals(Individual))
			{
				personControlPerson.Enabled = false;
				return;
			}
			throw new InternalException("person mismatch");
		}

		public override string HelpLink
		{
			get { return Tools.Help.HelpPages.RelocationDataDialog; }
		}

		#region Eventhandling Control

		private void RelocationDataDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Of the two shortcuts, SelectPerson opens the person search and EnterDate moves focus
			// to the date; other keys pass unhandled.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
				personControlPerson.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDate))
				datumControl.Focus();
		}

		#endregion

		// Die für den Designer erforderliche Methode – Inhalt dieser Methode nicht mit
		// dem Code-Editor ändern.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelocationDataDialog));
			this.personControlPerson = new Genea.Input.SelectPersonControl();
			this.labelPerson = new System.Windows.Forms.Label();
			this.datumControl = new Genea.Input.DateControl();
			this.adressControlWohnort = new Genea.Input.AddressControl();
			this.textBoxCause = new Genea.Input.TrimmedTextBox();
			this.labelCause = new System.Windows.Forms.Label();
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
			this.tabPageGeneral.Controls.Add(this.labelPerson);
			this.tabPageGeneral.Controls.Add(this.personControlPerson);
			this.tabPageGeneral.Controls.Add(this.datumControl);
			this.tabPageGeneral.Controls.Add(this.adressControlWohnort);
			this.tabPageGeneral.Controls.Add(this.labelCause);
			this.tabPageGeneral.Controls.Add(this.textBoxCause);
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
			// labelPerson
			// 
			resources.ApplyResources(this.labelPerson, "labelPerson");
			this.labelPerson.Name = "labelPerson";
			// 
			// personControlPerson
			// 
			resources.ApplyResources(this.personControlPerson, "personControlPerson");
			this.personControlPerson.Name = "personControlPerson";
			this.personControlPerson.ShowUnknownIndividual = true;
			// 
			// datumControl
			// 
			resources.ApplyResources(this.datumControl, "datumControl");
			this.datumControl.Name = "datumControl";
			// 
			// adressControlWohnort
			// 
			this.adressControlWohnort.Address = "";
			resources.ApplyResources(this.adressControlWohnort, "adressControlWohnort");
			this.adressControlWohnort.Name = "adressControlWohnort";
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
			// RelocationDataDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "RelocationDataDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RelocationDataDialog_KeyDown);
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
			// components is disposed only when disposing is true and it is set, and base.Dispose
			// always runs.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
