/*
 * Edits a birth event. The child, father and mother selectors, the date, the birth place, the
 * residence and a new name are held in controls, while the number and description come from the
 * EventDataDialog base. The constructor without arguments prepares a new Birth that holds only the
 * number; the other constructor keeps the given Birth and loads it into the controls. BirthData
 * copies values between the controls and a Birth object, while Birth returns the entry being
 * edited. Setting UsedIndividual puts that person in as the child and disables the child selector.
 */
using System.Collections.Generic;

namespace Genea.Input
{
	/// <summary>
	/// EventDataDialog zum Erfassen einer Geburt
	/// </summary>
	public class BirthDataDialog : EventDataDialog
	{
		/// <summary>
		/// Not readonly, since personControlChild_PersonGeaendert can replace the edited entry.
		/// </summary>
		private Birth birth;
		private System.ComponentModel.IContainer components;
		private SelectPersonControl personControlChild;
		private SelectPersonControl personControlFather;
		private SelectPersonControl personControlMother;
		private DateControl datumControl;
		private AddressControl adressControlGeburtsort;
		private AddressControl adressControlWohnort;
		private IndividualnameControl individualnameControl;
		private System.Windows.Forms.Label labelChild;
		private System.Windows.Forms.Label labelFather;
		private System.Windows.Forms.Label labelMother;
		private System.Windows.Forms.Label labelNewName;

		public BirthDataDialog() : base(true)
		{
			InitializeComponent();
			// Only the number is copied into the new entry; edits are read back through BirthData.
			birth = new Birth();
			birth.Number = Number;
			personControlChild.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			// Only the dialog for a new entry follows child changes, so an existing birth passed
			// to the other constructor always stays the edited entry.
			personControlChild.PersonGeaendert += personControlChild_PersonGeaendert;
			personControlFather.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlMother.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public BirthDataDialog(Birth Birth) : base(false)
		{
			InitializeComponent();
			birth = Birth;
			// The same instance stays in birth, so DialogObject returns the caller's object while
			// the controls hold its values.
			BirthData = Birth;
			personControlChild.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlFather.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlMother.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public Birth Birth
		{
			get { return birth; }
		}

		public Birth BirthData
		{
			// Builds a fresh Birth on every call, so changing the result never touches the entry
			// held in birth.
			get { return new Birth { Child = Child, Father = Father, Mother = Mother, Date = Date, AddressOfBirth = AddressOfBirth, Address = Address, NewName = NewName, Description = Description, Number = Number }; }
			set
			{
				Child = value.Child;
				Father = value.Father;
				Mother = value.Mother;
				Date = value.Date;
				AddressOfBirth = value.AddressOfBirth;
				Address = value.Address;
				NewName = value.NewName;
				Description = value.Description;
				Number = value.Number;
			}
		}

		public override IndividualEvent DialogData
		{
			get { return BirthData; }
			// The value must be a Birth; for any other event type the cast gives null.
			set { BirthData = value as Birth; }
		}

		public override IndividualEvent DialogObject
		{
			get { return Birth; }
		}

		public Individual Child
		{
			get { return personControlChild.Person; }
			set { personControlChild.Person = value; }
		}

		public Individual Father
		{
			get { return personControlFather.Person; }
			set { personControlFather.Person = value; }
		}

		public Individual Mother
		{
			get { return personControlMother.Person; }
			set { personControlMother.Person = value; }
		}

		public Date Date
		{
			get { return datumControl.Date; }
			set { datumControl.Date = value; }
		}

		public string AddressOfBirth
		{
			get { return adressControlGeburtsort.Address; }
			set { adressControlGeburtsort.Address = value; }
		}

		public string Address
		{
			get { return adressControlWohnort.Address; }
			set { adressControlWohnort.Address = value; }
		}

		public IndividualName NewName
		{
			get { return individualnameControl.IndividualName; }
			set { individualnameControl.IndividualName = value; }
		}

		/// <summary>
		/// Hands all three selectors to the base class in the order child, father, mother.
		/// </summary>
		protected override IEnumerable<SelectPersonControl> SelectPersonControls
		{
			get
			{
				yield return personControlChild;
				yield return personControlFather;
				yield return personControlMother;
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
				Child = value;
				LockIndividualSelection(value);
			}
		}

		public override void LockIndividualSelection(Individual Indi)
		{
			// Checked in this order and stops at the first match.
			if (Indi.Equals(Child))
			{
				personControlChild.Enabled = false;
				return;
			}
			if (Indi.Equals(Father))
			{
				personControlFather.Enabled = false;
				return;
			}
			if (Indi.Equals(Mother))
			{
				personControlMother.Enabled = false;
				return;
			}
			// Reached when the person is in none of the three selectors, for example when the lock
			// is attempted before Child holds that person.
			throw new InternalException("person mismatch");
		}

		public override string HelpLink
		{
			get { return Tools.Help.HelpPages.BirthBaptismDataDialog; }
		}

		#region Eventhandling Control

		/// <summary>
		/// One birth per person: a child that has one gets the entered data on it, so it is shown;
		/// another child gets a new birth again.
		/// </summary>
		private void personControlChild_PersonGeaendert(object sender, System.EventArgs e)
		{
			// Applies only when the dialog was not opened for a fixed person. If the chosen child
			// already has births, the first one becomes the edited entry and its data fills the
			// controls. The number typed so far is restored afterwards: if "12" was entered and
			// the stored birth has another number, "12" stays.
			if (UsedIndividual == null && Child.GetOwnBirths().Count > 0)
			{
				string number = Number;
				birth = Child.GetOwnBirths()[0];
				BirthData = birth;
				Number = number;
			}
			else if (birth.Id != 0)
			{
				// Choosing another child after a stored birth was loaded switches to a fresh
				// Birth, so the stored entry is no longer what Birth returns; the controls keep
				// the values already shown.
				birth = new Birth();
			}
		}

		private void BirthDataDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Each shortcut is parsed on every key press, and only the first match runs: the three
			// person shortcuts open a search, and the other two move focus.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
				personControlChild.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectFather))
				personControlFather.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectMother))
				personControlMother.OpenSearchDialog();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BirthDataDialog));
			this.personControlChild = new Genea.Input.SelectPersonControl();
			this.labelChild = new System.Windows.Forms.Label();
			this.personControlFather = new Genea.Input.SelectPersonControl();
			this.labelFather = new System.Windows.Forms.Label();
			this.personControlMother = new Genea.Input.SelectPersonControl();
			this.labelMother = new System.Windows.Forms.Label();
			this.datumControl = new Genea.Input.DateControl();
			this.adressControlGeburtsort = new Genea.Input.AddressControl();
			this.adressControlWohnort = new Genea.Input.AddressControl();
			this.individualnameControl = new Genea.Input.IndividualnameControl();
			this.labelNewName = new System.Windows.Forms.Label();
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
			this.tabPageGeneral.Controls.Add(this.labelChild);
			this.tabPageGeneral.Controls.Add(this.personControlChild);
			this.tabPageGeneral.Controls.Add(this.labelFather);
			this.tabPageGeneral.Controls.Add(this.personControlFather);
			this.tabPageGeneral.Controls.Add(this.labelMother);
			this.tabPageGeneral.Controls.Add(this.personControlMother);
			this.tabPageGeneral.Controls.Add(this.datumControl);
			this.tabPageGeneral.Controls.Add(this.adressControlGeburtsort);
			this.tabPageGeneral.Controls.Add(this.adressControlWohnort);
			this.tabPageGeneral.Controls.Add(this.labelNewName);
			this.tabPageGeneral.Controls.Add(this.individualnameControl);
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
			// labelChild
			// 
			resources.ApplyResources(this.labelChild, "labelChild");
			this.labelChild.Name = "labelChild";
			// 
			// personControlChild
			// 
			resources.ApplyResources(this.personControlChild, "personControlChild");
			this.personControlChild.Name = "personControlChild";
			this.personControlChild.ShowUnknownIndividual = true;
			// 
			// labelFather
			// 
			resources.ApplyResources(this.labelFather, "labelFather");
			this.labelFather.Name = "labelFather";
			// 
			// personControlFather
			// 
			resources.ApplyResources(this.personControlFather, "personControlFather");
			this.personControlFather.Name = "personControlFather";
			this.personControlFather.ShowUnknownIndividual = true;
			// 
			// labelMother
			// 
			resources.ApplyResources(this.labelMother, "labelMother");
			this.labelMother.Name = "labelMother";
			// 
			// personControlMother
			// 
			resources.ApplyResources(this.personControlMother, "personControlMother");
			this.personControlMother.Name = "personControlMother";
			this.personControlMother.ShowUnknownIndividual = true;
			// 
			// datumControl
			// 
			resources.ApplyResources(this.datumControl, "datumControl");
			this.datumControl.Name = "datumControl";
			// 
			// adressControlGeburtsort
			// 
			this.adressControlGeburtsort.Address = "";
			resources.ApplyResources(this.adressControlGeburtsort, "adressControlGeburtsort");
			this.adressControlGeburtsort.Name = "adressControlGeburtsort";
			// 
			// adressControlWohnort
			// 
			this.adressControlWohnort.Address = "";
			resources.ApplyResources(this.adressControlWohnort, "adressControlWohnort");
			this.adressControlWohnort.Name = "adressControlWohnort";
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
			// BirthDataDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "BirthDataDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BirthDataDialog_KeyDown);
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
			base.Dispose(disposing);
		}
	}
}
