/*
 * Edits a funeral: the deceased, the date, the place, the funeral type and the executing person.
 * FuneralData copies values between these controls and a Funeral object. EventDataDialog compares
 * DialogData with DialogObject to detect changes, and on save copies the first into the second.
 * Setting UsedIndividual always puts that person into the deceased's selector and locks it.
 */
using System.Collections.Generic;

namespace Genea.Input
{
	/// <summary>
	/// EventDataDialog zum Erfassen einer Bestattung
	/// </summary>
	public class FuneralDataDialog : EventDataDialog
	{
		/// <summary>
		/// The stored entry. In edit mode it is the caller's object, which save overwrites with the
		/// control values.
		/// </summary>
		private readonly Funeral funeral;
		private System.ComponentModel.IContainer components;
		private SelectPersonControl personControlPerson;
		private DateControl datumControl;
		private AddressControl adressControlOrt;
		private FuneralTypeControl funeralTypeControl;
		private SelectPersonControl personControlExecutingPerson;
		private System.Windows.Forms.Label labelPerson;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Label labelExecutingPerson;

		/// <summary>
		/// The base constructor has already set Number to the next event number when this body
		/// copies it.
		/// </summary>
		public FuneralDataDialog() : base(true)
		{
			InitializeComponent();
			// Only the number is copied into the new entry; edits are read back through FuneralData.
			funeral = new Funeral();
			funeral.Number = Number;
			// Both selectors offer the person-dialog person in their search, including the
			// executing person's selector.
			personControlPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlExecutingPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public FuneralDataDialog(Funeral Funeral) : base(false)
		{
			InitializeComponent();
			funeral = Funeral;
			// Loads the entry into the controls so that DataChanged starts out false.
			FuneralData = Funeral;
			personControlPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
			personControlExecutingPerson.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public Funeral Funeral
		{
			get { return funeral; }
		}

		public Funeral FuneralData
		{
			// Builds a fresh Funeral on every call, so changing the result never touches the entry
			// held in funeral.
			get { return new Funeral { Individual = Individual, Date = Date, Address = Address, Type = Type, ExecutingPerson = ExecutingPerson, Description = Description, Number = Number }; }
			// value must be a non-null Funeral. A different event type reaches here as null
			// through DialogData and throws on the first line.
			set
			{
				Individual = value.Individual;
				Date = value.Date;
				Address = value.Address;
				Type = value.Type;
				ExecutingPerson = value.ExecutingPerson;
				Description = value.Description;
				Number = value.Number;
			}
		}

		public override IndividualEvent DialogData
		{
			get { return FuneralData; }
			set { FuneralData = value as Funeral; }
		}

		public override IndividualEvent DialogObject
		{
			// Returns the stored object itself, whose Id the base class uses as ObjectId.
			get { return Funeral; }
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

		public string Address
		{
			get { return adressControlOrt.Address; }
			set { adressControlOrt.Address = value; }
		}

		public FuneralType Type
		{
			get { return funeralTypeControl.SelectedFuneralType; }
			set { funeralTypeControl.SelectedFuneralType = value; }
		}

		public Individual ExecutingPerson
		{
			get { return personControlExecutingPerson.Person; }
			set { personControlExecutingPerson.Person = value; }
		}

		/// <summary>
		/// The deceased is yielded first, then the executing person.
		/// </summary>
		protected override IEnumerable<SelectPersonControl> SelectPersonControls
		{
			get
			{
				yield return personControlPerson;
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
				// The person always becomes the deceased, never the executing person, so
				// LockIndividualSelection below finds it in the first check.
				Individual = value;
				LockIndividualSelection(value);
			}
		}

		/// <summary>
		/// If Indi is in neither selector, an InternalException is thrown. If Indi is in both, only
		/// the deceased's selector is disabled.
		/// </summary>
		public override void LockIndividualSelection(Individual Indi)
		{
			// Checked in this order and stops at the first match.
			if (Indi.Equals(Individual))
			{
				personControlPerson.Enabled = false;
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
			get { return Tools.Help.HelpPages.FuneralDataDialog; }
		}

		#region Eventhandling Control

		/// <summary>
		/// Only two shortcuts act here: SelectPerson opens the search for the deceased and
		/// EnterDate focuses the date. The executing person has no key of its own.
		/// </summary>
		private void FuneralDataDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FuneralDataDialog));
			this.personControlPerson = new Genea.Input.SelectPersonControl();
			this.labelPerson = new System.Windows.Forms.Label();
			this.datumControl = new Genea.Input.DateControl();
			this.adressControlOrt = new Genea.Input.AddressControl();
			this.funeralTypeControl = new Genea.Input.FuneralTypeControl();
			this.labelType = new System.Windows.Forms.Label();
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
			this.tabPageGeneral.Controls.Add(this.labelPerson);
			this.tabPageGeneral.Controls.Add(this.personControlPerson);
			this.tabPageGeneral.Controls.Add(this.datumControl);
			this.tabPageGeneral.Controls.Add(this.adressControlOrt);
			this.tabPageGeneral.Controls.Add(this.labelType);
			this.tabPageGeneral.Controls.Add(this.funeralTypeControl);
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
			// adressControlOrt
			// 
			this.adressControlOrt.Address = "";
			resources.ApplyResources(this.adressControlOrt, "adressControlOrt");
			this.adressControlOrt.Name = "adressControlOrt";
			// 
			// labelType
			// 
			resources.ApplyResources(this.labelType, "labelType");
			this.labelType.Name = "labelType";
			// 
			// funeralTypeControl
			// 
			resources.ApplyResources(this.funeralTypeControl, "funeralTypeControl");
			this.funeralTypeControl.Name = "funeralTypeControl";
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
			// FuneralDataDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "FuneralDataDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FuneralDataDialog_KeyDown);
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
			// Always reached, so the base form releases its resources even when disposing is
			// false.
			base.Dispose(disposing);
		}
	}
}
