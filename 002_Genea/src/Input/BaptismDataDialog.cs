/*
 * A dialog for a baptism entry built on EventDataDialog, with three person selectors (baptized
 * person, godfather, executing person) and a date control, while number and description come from
 * the base class. The parameterless constructor creates a fresh Baptism as the target record. The
 * other constructor keeps the given Baptism and loads its values into the controls. Reading
 * BaptismData copies the current control values into a new Baptism, so the stored record is not
 * changed by reading. UsedIndividual places a person in the baptized slot and disables that
 * selector.
 */
using System.Collections.Generic;

namespace Genea.Input
{
	/// <summary>
	/// EventDataDialog zum Erfassen eines Tauf­eintrags
	/// </summary>
	public class BaptismDataDialog : EventDataDialog
	{
		private readonly Baptism baptism;
		private System.ComponentModel.IContainer components;
		private SelectPersonControl personAuswahlControl;
		private DateControl datumControl;
		private System.Windows.Forms.Label labelBaptizedPerson;
		private System.Windows.Forms.Label labelGodfather;
		private SelectPersonControl selectPersonControlGodfather;
		private SelectPersonControl selectPersonControlExecutingPerson;
		private System.Windows.Forms.Label labelExecutingPerson;
		
		/// ------------------------------------------------------------------------------------
		/// <summary>
		/// Erforderlicher Designerkonstruktor.
		/// </summary>
		/// ------------------------------------------------------------------------------------
		public BaptismDataDialog() : base(true)
		{
			InitializeComponent();
			// baptism erzeugen, die neuen Daten in diesem Eintrag sammeln:
			baptism = new Baptism();
			// Copies the number already held by the base dialog into the new record.
			baptism.Number = Number;
			// The handler is attached after InitializeComponent, because the selector exists only
			// from then on.
			personAuswahlControl.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public BaptismDataDialog(Baptism Baptism) : base(false)
		{
			InitializeComponent();
			// der Parameter Baptism enthält den zu bearbeitenden Taufeintrag
			baptism = Baptism;
			// Must follow InitializeComponent, since every setter writes straight into a control.
			BaptismData = Baptism;
			personAuswahlControl.PersonWirdAusgewaehlt += selectPersonControl_BeforeSelectPerson;
		}

		public Baptism Baptism
		{
			get { return baptism; }
		}
		
		public Baptism BaptismData
		{
			// Each read builds a new object from the controls, so two reads never return the same
			// instance.
			get { return new Baptism { Date = Date, Individual = Individual, Description = Description, Godfather = Godfather, ExecutingPerson = ExecutingPerson, Number = Number }; }
			set
			{
				Date = value.Date;
				Individual = value.Individual;
				Description = value.Description;
				Godfather = value.Godfather;
				ExecutingPerson = value.ExecutingPerson;
				Number = value.Number;
			}
		}

		public override IndividualEvent DialogData
		{
			get { return BaptismData; }
			// The value must be a Baptism, because as yields null otherwise and the setter then
			// dereferences it.
			set { BaptismData = value as Baptism; }
		}
		
		public override IndividualEvent DialogObject
		{
			get { return Baptism; }
		}
		
		public Individual Individual
		{
			get { return personAuswahlControl.Person; }
			set { personAuswahlControl.Person = value; }
		}
		
		public Individual Godfather
		{
			get { return selectPersonControlGodfather.Person; }
			set { selectPersonControlGodfather.Person = value; }
		}
		
		public Individual ExecutingPerson
		{
			get { return selectPersonControlExecutingPerson.Person; }
			set { selectPersonControlExecutingPerson.Person = value; }
		}
		
		public Date Date
		{
			get { return datumControl.Date; }
			set { datumControl.Date = value; }
		}

		protected override IEnumerable<SelectPersonControl> SelectPersonControls
		{
			get
			{
				// Order is baptized person, godfather, executing person.
				yield return personAuswahlControl;
				yield return selectPersonControlGodfather;
				yield return selectPersonControlExecutingPerson;
			}
		}

		public override Individual UsedIndividual
		{
			get { return base.UsedIndividual; }
			set
			{
				base.UsedIndividual = value;
				personAuswahlControl.Person = value;
				// Runs after the baptized selector has been given the person, so the first check
				// in LockIndividualSelection matches and that selector is disabled.
				LockIndividualSelection(value);
			}
		}

		/// <summary>
		/// Indi must not be null. The slots are tested in a fixed order and only the first match is
		/// disabled; for example, a person who is both godfather and executing person locks only
		/// the godfather selector. If no slot matches, an InternalException is thrown.
		/// </summary>
		public override void LockIndividualSelection(Individual Indi)
		{
			if (Indi.Equals(Individual))
			{
				personAuswahlControl.Enabled = false;
				return;
			}
			if (Indi.Equals(Godfather))
			{
				selectPersonControlGodfather.Enabled = false;
				return;
			}
			if (Indi.Equals(ExecutingPerson))
			{
				selectPersonControlExecutingPerson.Enabled = false;
				return;
			}
			throw new InternalException("person mismatch");
		}

		public override string HelpLink
		{
			get { return Tools.Help.HelpPages.BaptismDataDialog; }
		}

		#region Eventhandling Control

		private void BaptismDataDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The key data is compared with the parsed shortcut, so modifiers must match exactly.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
				personAuswahlControl.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDate))
				datumControl.Focus();
		}

		#endregion
		
		// Die für den Designer erforderliche Methode – Inhalt dieser Methode nicht mit
		// dem Code-Editor ändern.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaptismDataDialog));
			this.personAuswahlControl = new Genea.Input.SelectPersonControl();
			this.datumControl = new Genea.Input.DateControl();
			this.labelBaptizedPerson = new System.Windows.Forms.Label();
			this.labelGodfather = new System.Windows.Forms.Label();
			this.selectPersonControlGodfather = new Genea.Input.SelectPersonControl();
			this.selectPersonControlExecutingPerson = new Genea.Input.SelectPersonControl();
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
			this.tabPageGeneral.Controls.Add(this.selectPersonControlExecutingPerson);
			this.tabPageGeneral.Controls.Add(this.labelExecutingPerson);
			this.tabPageGeneral.Controls.Add(this.selectPersonControlGodfather);
			this.tabPageGeneral.Controls.Add(this.labelGodfather);
			this.tabPageGeneral.Controls.Add(this.personAuswahlControl);
			this.tabPageGeneral.Controls.Add(this.datumControl);
			this.tabPageGeneral.Controls.Add(this.labelBaptizedPerson);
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
			// personAuswahlControl
			// 
			resources.ApplyResources(this.personAuswahlControl, "personAuswahlControl");
			this.personAuswahlControl.Name = "personAuswahlControl";
			this.personAuswahlControl.ShowUnknownIndividual = true;
			// 
			// datumControl
			// 
			resources.ApplyResources(this.datumControl, "datumControl");
			this.datumControl.Name = "datumControl";
			// 
			// labelBaptizedPerson
			// 
			resources.ApplyResources(this.labelBaptizedPerson, "labelBaptizedPerson");
			this.labelBaptizedPerson.Name = "labelBaptizedPerson";
			// 
			// labelGodfather
			// 
			resources.ApplyResources(this.labelGodfather, "labelGodfather");
			this.labelGodfather.Name = "labelGodfather";
			// 
			// selectPersonControlGodfather
			// 
			resources.ApplyResources(this.selectPersonControlGodfather, "selectPersonControlGodfather");
			this.selectPersonControlGodfather.Name = "selectPersonControlGodfather";
			this.selectPersonControlGodfather.ShowUnknownIndividual = true;
			// 
			// selectPersonControlExecutingPerson
			// 
			resources.ApplyResources(this.selectPersonControlExecutingPerson, "selectPersonControlExecutingPerson");
			this.selectPersonControlExecutingPerson.Name = "selectPersonControlExecutingPerson";
			this.selectPersonControlExecutingPerson.ShowUnknownIndividual = true;
			// 
			// labelExecutingPerson
			// 
			resources.ApplyResources(this.labelExecutingPerson, "labelExecutingPerson");
			this.labelExecutingPerson.Name = "labelExecutingPerson";
			// 
			// BaptismDataDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "BaptismDataDialog";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BaptismDataDialog_KeyDown);
			this.tabControl.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabPageGeneral.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	
		/// ------------------------------------------------------------------------------------
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		/// ------------------------------------------------------------------------------------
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
