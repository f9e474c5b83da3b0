/*
 * Holds a name change for one person in a form while it is edited, with a person selector, a date,
 * the new name and a cause. One constructor starts a new entry, and the other copies an existing
 * Renaming into the controls through RenamingData. Reading RenamingData collects the controls into
 * a fresh object. UsedIndividual assigns the person and then disables the selector.
 */
using System.Collections.Generic;

namespace Genea.Input
{
	/// <summary>
	/// EventDataDialog zum Erfassen einer Namensänderung
	/// </summary>
	public class RenamingDataDialog : EventDataDialog
	{
		/// <summary>
		/// Fixed at construction and returned by DialogObject; the controls never write back into
		/// it.
		/// </summary>
		private readonly Renaming renaming;
		private System.ComponentModel.IContainer components;
		private SelectPersonControl personControlPerson;
		private DateControl datumControl;
		private IndividualnameControl individualnameControl;
		private TrimmedTextBox textBoxCause;
		private System.Windows.Forms.Label labelPerson;
		private System.Windows.Forms.Label labelNewName;
		private System.Windows.Forms.Label labelCause;

		/// <summary>
		/// Passes true to the base constructor for a new entry, while the editing constructor
		/// passes false.
		/// </summary>
		public RenamingDataDialog() : base(true)
		{
			InitializeComponent();
			// Only the number is copied into the new entry; edits are read back through RenamingData.
			renaming = new Renaming();
			renaming.Number = Number;
			// InitializeComponent must run before this line, since it creates the selector.
			personControlPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public RenamingDataDialog(Renaming Renaming) : base(false)
		{
			InitializeComponent();
			renaming = Renaming;
			// The setter reads each field of the argument, so a null Renaming throws here.
			RenamingData = Renaming;
			personControlPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public Renaming Renaming
		{
			get { return renaming; }
		}

		public Renaming RenamingData
		{
			// Builds a fresh Renaming on every call, so changing the result never touches the entry
			// held in renaming.
			get { return new Renaming { Individual = Individual, Date = Date, NewName = NewName, Cause = Cause, Description = Description, Number = Number }; }
			set
			{
				Individual = value.Individual;
				Date = value.Date;
				NewName = value.NewName;
				Cause = value.Cause;
				Description = value.Description;
				Number = value.Number;
			}
		}

		public override IndividualEvent DialogData
		{
			get { return RenamingData; }
			// A value of any other type turns into null through as, and the setter then throws on
			// value.Individual.
			set { RenamingData = value as Renaming; }
		}

		public override IndividualEvent DialogObject
		{
			get { return Renaming; }
		}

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

		/// <summary>
		/// Reads and writes the name control directly, with no copy kept in the dialog.
		/// </summary>
		public IndividualName NewName
		{
			get { return individualnameControl.IndividualName; }
			set { individualnameControl.IndividualName = value; }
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
				// Assigned whatever the person's gender, since this dialog has only one selector.
				Individual = value;
				LockIndividualSelection(value);
			}
		}

		/// <summary>
		/// A null Indi throws on Equals, and a person other than the one selected throws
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
			get { return Tools.Help.HelpPages.RenamingDataDialog; }
		}

		#region Eventhandling Control

		private void RenamingDataDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The first matching shortcut wins: SelectPerson opens the search, EnterDate focuses
			// the date and EnterName focuses the new-name control.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
				personControlPerson.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDate))
				datumControl.Focus();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterName))
				individualnameControl.Focus();
		}

		#endregion

		// Die für den Designer erforderliche Methode – Inhalt dieser Methode nicht mit
		// dem Code-Editor ändern.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenamingDataDialog));
			this.personControlPerson = new Genea.Input.SelectPersonControl();
			this.labelPerson = new System.Windows.Forms.Label();
			this.datumControl = new Genea.Input.DateControl();
			this.individualnameControl = new Genea.Input.IndividualnameControl();
			this.labelNewName = new System.Windows.Forms.Label();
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
			this.tabPageGeneral.Controls.Add(this.labelNewName);
			this.tabPageGeneral.Controls.Add(this.individualnameControl);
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
			// labelNewName
			// 
			resources.ApplyResources(this.labelNewName, "labelNewName");
			this.labelNewName.Name = "labelNewName";
			// 
			// individualnameControl
			// 
			resources.ApplyResources(this.individualnameControl, "individualnameControl");
			this.individualnameControl.Name = "individualnameControl";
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
			// RenamingDataDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "RenamingDataDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RenamingDataDialog_KeyDown);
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
			// components is released only for an explicit Dispose when it is set, and base.Dispose
			// runs in every case.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
