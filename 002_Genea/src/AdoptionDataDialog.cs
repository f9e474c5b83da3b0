/*
 * Shows and edits one adoption event: the adopted person, the adoptive father and mother, the
 * date, a cause, a new name and an address, plus the description and number inherited from the
 * base dialog. The parameterless constructor starts from an empty Adoption. The other constructor
 * keeps the given Adoption and loads its values into the controls. Every data property reads or
 * writes its control directly. AdoptionData builds a fresh Adoption from those controls, while
 * DialogObject returns the stored instance. Before the inherited save runs, save may first create
 * and store a new person for the adopted child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Genea.ImExport;
using Genea.Input;
using Genea.Tools.Help;

namespace Genea
{
	/// <summary>
	/// Dialog zum ändern von Adoptionsdaten
	/// </summary>
	public class AdoptionDataDialog : EventDataDialog
	{
		/// <summary>
		/// Verwaltet die Adoptions-/Adoptiver-Eltern-Structur
		/// </summary>
		private readonly Adoption adoption;
        

		#region Controlvariablen		
		private IContainer components;
		private SelectPersonControl personAuswahlControlAdoptedPerson;
		private GroupBox groupBoxData;
		private AddressControl addressControl;
		private TextBox textBoxCause;
		private Label labelCause;
		private DateControl datumControl;
		private SelectPersonControl personAuswahlControlMother;
		private SelectPersonControl personAuswahlControlFather;
		private Label labelNewName;
		private IndividualnameControl individualnameControl;
		private Label labelAdoptedPerson;
		private Label label2;
		private Label label1;
		#endregion

#region Konstruktoren
        /// <summary>
        /// Initialisiert ein neue Instanz der Klasse AdoptionDataDialog
        /// Neue Initialisierung.
        /// </summary>
		public AdoptionDataDialog() : base(true)
		{
			// InitializeComponent must run first, because it creates the selector controls whose
			// events are subscribed below.
			InitializeComponent();
            adoption = new Adoption();

			// Copies the dialog's current Number into the new record, so the record and the number
			// field start out with the same value.
			adoption.Number = Number;

			// All three selectors share one handler, so the same check runs whichever of them is
			// about to pick a person.
			personAuswahlControlAdoptedPerson.PersonWirdAusgewaehlt += this.selectPersonControl_BeforeSelectPerson;
			personAuswahlControlFather.PersonWirdAusgewaehlt += this.selectPersonControl_BeforeSelectPerson;
			personAuswahlControlMother.PersonWirdAusgewaehlt += this.selectPersonControl_BeforeSelectPerson;

		}

        /// <summary>
        /// Initialisiert ein neue Instanz der Klasse AdoptionDataDialog
        /// Bearbeiten der gegeben Adoption.
        /// </summary>
        /// <param name="Adoption">Die zu bearbeitende Adoption.</param>
		public AdoptionDataDialog(Adoption Adoption) : base(false)
		{
			InitializeComponent();

            // The reference is kept so that DialogObject returns the very object that was passed
            // in. The next line only copies its values into the controls, and this class never
            // writes edits back into it.
            adoption = Adoption;

			AdoptionData = Adoption;

			personAuswahlControlAdoptedPerson.PersonWirdAusgewaehlt += this.selectPersonControl_BeforeSelectPerson;
			personAuswahlControlFather.PersonWirdAusgewaehlt += this.selectPersonControl_BeforeSelectPerson;
			personAuswahlControlMother.PersonWirdAusgewaehlt += this.selectPersonControl_BeforeSelectPerson;
		}
        #endregion

        /// <summary>
        /// Ruft die Adoptions ab.
        /// </summary>
		public Adoption Adoption
		{
			get { return adoption; }
		}

        /// <summary>
        /// Ruft die Adoptionsdaten ab, oder legt diese fest.
        /// </summary>
		public Adoption AdoptionData
		{
			get
			{
				// Each read builds a new Adoption from the current control values, so two reads
				// return different instances and the stored adoption field is left unchanged.
				return new Adoption
				                	{
				                		Date = Date,
				                		Father = Father,
				                		Individual = Individual,
				                		Mother = Mother,
				                		NewName = NewName,
				                		Cause = Cause,
				                		Address = Address,
				                		Description = Description,
				                		Number = Number
				                	};
			}
			set
			{
				// A null value fails at this first access. Because DialogData passes its value
				// through an "as" cast, any IndividualEvent that is not an Adoption arrives here
				// as null and fails too.
				Date = value.Date;
				Father = value.Father;
				Individual = value.Individual;
				Mother = value.Mother;
				NewName = value.NewName;
				Cause = value.Cause;
				Address = value.Address;
				Description = value.Description;
				Number = value.Number;
			}
		}

        /// <summary>
        /// Ruft die DialogDaten ab, oder legt diese fest.
        /// </summary>
		public override IndividualEvent DialogData
		{
			// Returns a snapshot built from the controls, whereas DialogObject returns the stored
			// Adoption instance.
			get { return AdoptionData; }
			set { AdoptionData = value as Adoption; }
		}

        /// <summary>
        /// Ruft den Dialog-Datenbankverwaltungsstructur ab
        /// </summary>
		public override IndividualEvent DialogObject
		{
			get { return Adoption; }
		}

        /// <summary>
        /// Ruft das Adoptierte Kind ab, oder legt dieses fest.
        /// </summary>
		public Individual Individual
		{
			get { return personAuswahlControlAdoptedPerson.Person; }
			set { personAuswahlControlAdoptedPerson.Person = value; }
		}
        
        /// <summary>
        /// Ruft den Adoptiv-Vater ab, oder legt diese fest
        /// </summary>
		public Individual Father
		{
			get { return personAuswahlControlFather.Person; }
			set { personAuswahlControlFather.Person = value; }
		}

        /// <summary>
        /// Ruft die Adoptiv-Mutter ab, oder legt diese fest
        /// </summary>
		public Individual Mother
		{
			get { return personAuswahlControlMother.Person; }
			set { personAuswahlControlMother.Person = value; }
		}

        /// <summary>
        /// Ruft das Datum ab, oder legt dieses fest.
        /// </summary>
		public Date Date
		{
			get { return datumControl.Date; }
			set { datumControl.Date = value; }
		}

        /// <summary>
        /// Ruft den Grund ab, oder legt diesen fest.
        /// </summary>
		public string Cause
		{
			get { return textBoxCause.Text; }
			set { textBoxCause.Text = value; }
		}

        /// <summary>
        /// Ruft den Neuen Namen ab, oder legt die fest
        /// </summary>
		public IndividualName NewName
		{
			get { return individualnameControl.IndividualName; }
			set { individualnameControl.IndividualName = value; }
		}

        /// <summary>
        /// Ruft die neue Adresse ab, oder legt diese fest.
        /// </summary>
		public string Address
		{
			get { return addressControl.Address; }
			set { addressControl.Address = value; }
		}

        /// <summary>
        /// Ruft eine Auflistung der Personenauswahlcontrols ab
        /// </summary>
		protected override IEnumerable<SelectPersonControl> SelectPersonControls
    	{
	        get
	        {
	            // Yields the selectors in the order adopted person, father, mother.
	            yield return this.personAuswahlControlAdoptedPerson;
	            yield return this.personAuswahlControlFather;
	            yield return this.personAuswahlControlMother;
	        }
    	}

        /// <summary>
        /// Speichern des Ereignisses
        /// </summary>
		protected override void save()
		{
			//Prüfen Ob genügend Informationen vorliegen um einen Datensatz für die UnknownIndividual zu 
			//erzeugen
			if (Individual == Genea.Individual.UnknownIndividual)
			{
				// An unknown child gets a real record only when the dialog holds extra data for
				// it, meaning an address that differs from "" or a name other than
				// IndividualName.Empty. If neither is present, the child stays the unknown
				// placeholder.
				if (Address != "" || !NewName.Equals(IndividualName.Empty))
				{
					//Wir haben die selben Informationen für diesen Fall, deshalb schreiben wir analog zum Trauungsdialog
					Individual = new Individual();
					// The new person is stored through the fallback call before base.save runs, so
					// the saved adoption already refers to that person.
					ImExportManager.Manager.SaveIndividualFallback(Individual, EntryPoint.MainImExporterIndex);
				}
			}
			base.save();
		}

        /// <summary>
        /// Sperren der person in der Personenauswahl
        /// 
        /// Die Adoption Funktioniert folgendermaßen:
        /// 
        /// ADOPTIVFAMILIE -- (AdoptedChild -> AdoptedInEvent) -->  ENDE
        /// DATENHINTERGRUND -- (AdoptedChild -> SelfAdoptedEvent)-->  ADOPTIERTERUSER
        /// 
        /// Deshalb darf der Adoptiv Elternteil und das Kind
        /// niemals verändert werden
        /// </summary>
        /// <param name="Indi">Die zu sperrende Person</param>
		public override void LockIndividualSelection(Individual Indi)
		{
			// Checks the child first, then the father, then the mother. If Indi equals more than
			// one of them, only the first match is disabled. Any other person throws
			// InternalException, and a null Indi fails when Equals is called on it.
			if (Indi.Equals(Individual))
			{
				personAuswahlControlAdoptedPerson.Enabled = false;
			}
			else if (Indi.Equals(Father))
			{
				personAuswahlControlFather.Enabled = false;
			}
			else if (Indi.Equals(Mother))
			{
				personAuswahlControlMother.Enabled = false;
			}
			else
			{
				throw new InternalException("person mismatch");			
			}
		}

        /// <summary>
        /// Ruft den Link zur Hilfe im Internet ab.
        /// </summary>
		public override string HelpLink
		{
			get { return HelpPages.AdoptionDataDialog; }
		}

		#region Events
		private void AdoptionDataDialog_KeyDown(object sender, KeyEventArgs e)
		{
			// Each parsed shortcut is compared with the complete KeyData, modifiers included, and
			// only the first match acts.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
				this.personAuswahlControlAdoptedPerson.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectFather))
				this.personAuswahlControlFather.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectMother))
				this.personAuswahlControlMother.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDate))
				this.datumControl.Focus();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterName))
				this.individualnameControl.Focus();
		}
		#endregion
		#region Dispose
		/// <summary>
		/// Gibt die verwendeten Ressourcen frei.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit dispose. The base dispose
			// runs in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Komponenten-Designer

		/// <summary>
		/// All three person selectors get ShowUnknownIndividual = true. The adopted-person selector
		/// is placed straight on the general tab, and the parent selectors, date, cause, name and
		/// address go into groupBoxData.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdoptionDataDialog));
            this.personAuswahlControlAdoptedPerson = new Genea.Input.SelectPersonControl();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.individualnameControl = new Genea.Input.IndividualnameControl();
            this.addressControl = new Genea.Input.AddressControl();
            this.textBoxCause = new System.Windows.Forms.TextBox();
            this.datumControl = new Genea.Input.DateControl();
            this.personAuswahlControlMother = new Genea.Input.SelectPersonControl();
            this.personAuswahlControlFather = new Genea.Input.SelectPersonControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCause = new System.Windows.Forms.Label();
            this.labelNewName = new System.Windows.Forms.Label();
            this.labelAdoptedPerson = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBoxData.SuspendLayout();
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
            this.tabPageGeneral.Controls.Add(this.personAuswahlControlAdoptedPerson);
            this.tabPageGeneral.Controls.Add(this.groupBoxData);
            this.tabPageGeneral.Controls.Add(this.labelAdoptedPerson);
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
            // personAuswahlControlAdoptedPerson
            // 
            resources.ApplyResources(this.personAuswahlControlAdoptedPerson, "personAuswahlControlAdoptedPerson");
            this.personAuswahlControlAdoptedPerson.Name = "personAuswahlControlAdoptedPerson";
            this.personAuswahlControlAdoptedPerson.ShowUnknownIndividual = true;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.individualnameControl);
            this.groupBoxData.Controls.Add(this.addressControl);
            this.groupBoxData.Controls.Add(this.textBoxCause);
            this.groupBoxData.Controls.Add(this.datumControl);
            this.groupBoxData.Controls.Add(this.personAuswahlControlMother);
            this.groupBoxData.Controls.Add(this.personAuswahlControlFather);
            this.groupBoxData.Controls.Add(this.label1);
            this.groupBoxData.Controls.Add(this.label2);
            this.groupBoxData.Controls.Add(this.labelCause);
            this.groupBoxData.Controls.Add(this.labelNewName);
            resources.ApplyResources(this.groupBoxData, "groupBoxData");
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.TabStop = false;
            // 
            // individualnameControl
            // 
            resources.ApplyResources(this.individualnameControl, "individualnameControl");
            this.individualnameControl.Name = "individualnameControl";
            // 
            // addressControl
            // 
            this.addressControl.Address = "";
            resources.ApplyResources(this.addressControl, "addressControl");
            this.addressControl.Name = "addressControl";
            // 
            // textBoxCause
            // 
            resources.ApplyResources(this.textBoxCause, "textBoxCause");
            this.textBoxCause.Name = "textBoxCause";
            // 
            // datumControl
            // 
            resources.ApplyResources(this.datumControl, "datumControl");
            this.datumControl.Name = "datumControl";
            // 
            // personAuswahlControlMother
            // 
            resources.ApplyResources(this.personAuswahlControlMother, "personAuswahlControlMother");
            this.personAuswahlControlMother.Name = "personAuswahlControlMother";
            this.personAuswahlControlMother.ShowUnknownIndividual = true;
            // 
            // personAuswahlControlFather
            // 
            resources.ApplyResources(this.personAuswahlControlFather, "personAuswahlControlFather");
            this.personAuswahlControlFather.Name = "personAuswahlControlFather";
            this.personAuswahlControlFather.ShowUnknownIndividual = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelCause
            // 
            resources.ApplyResources(this.labelCause, "labelCause");
            this.labelCause.Name = "labelCause";
            // 
            // labelNewName
            // 
            resources.ApplyResources(this.labelNewName, "labelNewName");
            this.labelNewName.Name = "labelNewName";
            // 
            // labelAdoptedPerson
            // 
            resources.ApplyResources(this.labelAdoptedPerson, "labelAdoptedPerson");
            this.labelAdoptedPerson.Name = "labelAdoptedPerson";
            // 
            // AdoptionDataDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "AdoptionDataDialog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AdoptionDataDialog_KeyDown);
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.groupBoxData.ResumeLayout(false);
            this.groupBoxData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
