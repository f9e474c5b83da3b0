/*
 * Edits the data of a death event on the general tab of an EventDataDialog: person, date,
 * occupation, residence address and cause. The parameterless constructor starts a new Death that
 * takes the dialog's Number and leaves the person selectable. The other constructor loads an
 * existing Death into the controls and disables the person selector. DeathData moves values
 * between the controls and a fresh Death object. Death returns the object held since construction,
 * which the dialog never updates. Two keyboard shortcuts open the person search or focus the date
 * field.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Genea;
using Genea.Tools.Help;


namespace Genea.Input
{
    public class DeathDataDialog : EventDataDialog
    {
        private Container components;
        private TextBox textBoxCause;
        private Label labelCause;
        private AddressControl adressControlWohnort;
        private SelectPersonControl personControlPerson;
        private TrimmedTextBox textBoxBeruf;
        private DateControl datumControlTod;
        private Label labelBeruf;
        private Label labelPerson;

        /// <summary>
        /// Set once in a constructor, either created or passed in. Edited values are read through
        /// DeathData, not written into this object.
        /// </summary>
        private readonly Death death;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeathDataDialog));
            this.textBoxCause = new TextBox();
            this.labelCause = new Label();
            this.adressControlWohnort = new AddressControl();
            this.personControlPerson = new SelectPersonControl();
            this.textBoxBeruf = new TrimmedTextBox();
            this.datumControlTod = new DateControl();
            this.labelBeruf = new Label();
            this.labelPerson = new Label();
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
            this.tabPageGeneral.Controls.Add(this.textBoxCause);
            this.tabPageGeneral.Controls.Add(this.adressControlWohnort);
            this.tabPageGeneral.Controls.Add(this.personControlPerson);
            this.tabPageGeneral.Controls.Add(this.textBoxBeruf);
            this.tabPageGeneral.Controls.Add(this.datumControlTod);
            this.tabPageGeneral.Controls.Add(this.labelPerson);
            this.tabPageGeneral.Controls.Add(this.labelBeruf);
            this.tabPageGeneral.Controls.Add(this.labelCause);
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
            // textBoxCause
            // 
            resources.ApplyResources(this.textBoxCause, "textBoxCause");
            this.textBoxCause.Name = "textBoxCause";
            // 
            // labelCause
            // 
            resources.ApplyResources(this.labelCause, "labelCause");
            this.labelCause.Name = "labelCause";
            // 
            // adressControlWohnort
            // 
            this.adressControlWohnort.Address = "";
            resources.ApplyResources(this.adressControlWohnort, "adressControlWohnort");
            this.adressControlWohnort.Name = "adressControlWohnort";
            // 
            // personControlPerson
            // 
            resources.ApplyResources(this.personControlPerson, "personControlPerson");
            this.personControlPerson.Name = "personControlPerson";
            this.personControlPerson.ShowUnknownIndividual = true;
            // 
            // textBoxBeruf
            // 
            resources.ApplyResources(this.textBoxBeruf, "textBoxBeruf");
            this.textBoxBeruf.Name = "textBoxBeruf";
            // 
            // datumControlTod
            // 
            resources.ApplyResources(this.datumControlTod, "datumControlTod");
            this.datumControlTod.Name = "datumControlTod";
            // 
            // labelBeruf
            // 
            resources.ApplyResources(this.labelBeruf, "labelBeruf");
            this.labelBeruf.Name = "labelBeruf";
            // 
            // labelPerson
            // 
            resources.ApplyResources(this.labelPerson, "labelPerson");
            this.labelPerson.Name = "labelPerson";
            // 
            // DeathDataDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "DeathDataDialog";
            this.KeyDown += new KeyEventHandler(this.SterbedatenBearbeitenDialog_KeyDown);
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Konstruktoren
        /// <summary>
        /// Copies the dialog's current Number into the new Death, so both start with the same
        /// number.
        /// </summary>
        public DeathDataDialog() : base(true)
        {
            this.InitializeComponent();

            this.death = new Death();
            this.death.Number = this.Number;
            this.personControlPerson.PersonWirdAusgewaehlt += this.selectPersonControl_BeforeSelectPerson;
        }

        /// <summary>
        /// Loading through DeathData fills every control from the given Death, which therefore must
        /// not be null.
        /// </summary>
        public DeathDataDialog(Death Death)
            : base(false)
        {
            this.InitializeComponent();

            this.death = Death;

            this.DeathData = Death;

            this.personControlPerson.Enabled = false;
            this.personControlPerson.PersonWirdAusgewaehlt += this.selectPersonControl_BeforeSelectPerson; 
        }
        #endregion

        #region Eigenschaften
        public Death Death { get { return this.death; } }
        public Death DeathData
        {
            get
            {
                // Builds a new Death on each read, so repeated reads give separate objects holding
                // the same control values.
                Death sterbedaten = new Death();

                sterbedaten.Address = this.Address;
                sterbedaten.Cause = this.Cause;
                sterbedaten.Date = this.Date;

                sterbedaten.Individual = this.Individual;
                sterbedaten.Description = this.Description;
                sterbedaten.Occupation = this.Occupation;
                sterbedaten.Number = this.Number;

                return sterbedaten;
            }
            set
            {
                // Writes every field into its control, replacing the user's input; a null value
                // throws.
                this.Address = value.Address;
                this.Cause = value.Cause;
                this.Date = value.Date;

                this.Individual = value.Individual;
                this.Description = value.Description;
                this.Occupation = value.Occupation;
                this.Number = value.Number;
            }
        }

        public override IndividualEvent DialogObject { get { return this.Death; } }
        public override IndividualEvent DialogData
        {
            get { return this.DeathData; }
            // Anything other than a Death turns into null through the as cast, and the DeathData
            // setter then reads its members.
            set { this.DeathData = value as Death; }
        }

        /// <summary>
        /// These pass straight through to the controls and keep no copy, so they always reflect
        /// what is currently shown.
        /// </summary>
        public Individual Individual { get { return personControlPerson.Person; } set { personControlPerson.Person = value; } }
        public Date Date { get { return datumControlTod.Date; } set { datumControlTod.Date = value; } }
        public string Occupation { get { return textBoxBeruf.Text; } set { textBoxBeruf.Text = value; } }
        public string Address { get { return adressControlWohnort.Address; } set { adressControlWohnort.Address = value; } }
        public string Cause { get { return textBoxCause.Text; } set { textBoxCause.Text = value; } }

        /// <summary>
        /// The lock then compares value with the selector's Person, which was set to value on the
        /// line before.
        /// </summary>
        public override Individual UsedIndividual
        {
            get { return base.UsedIndividual; }
            set
            {
                base.UsedIndividual = value;
                this.personControlPerson.Person = value;

                this.LockIndividualSelection(value);
            }
        }

        /// <summary>
        /// The only selector of this dialog, handed to the base class for its per-selector work.
        /// </summary>
        protected override IEnumerable<SelectPersonControl> SelectPersonControls
        {
            get
            {
                yield return this.personControlPerson;
            }
        }

        /// <summary>
        /// Disables the selector only when Indi equals the selected person; otherwise it throws. A
        /// null Indi fails on the Equals call.
        /// </summary>
        public override void LockIndividualSelection(Individual Indi)
        {
            if (Indi.Equals(this.Individual))
            {
                this.personControlPerson.Enabled = false;
            }
            else
            {
                throw new InternalException("person mismatch");
            }
        }

        #endregion Eigenschaften

        #region Ereignisse

        /// <summary>
        /// Overwrites any typed address and occupation with the chosen person's values; choosing
        /// the unknown individual leaves both fields as they are.
        /// </summary>
        private void personControlPerson_PersonGeaendert(object sender, EventArgs e)
        {
            if (this.personControlPerson.Person != Individual.UnknownIndividual)
            {
                Individual Individual = this.personControlPerson.Person;
                this.adressControlWohnort.Address = Individual.Address;
                this.textBoxBeruf.Text = Individual.Occupation;
            }
        }

        /// <summary>
        /// Compares the whole KeyData, modifiers included, so the keys must match the parsed
        /// shortcut exactly.
        /// </summary>
        private void SterbedatenBearbeitenDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
            {
                this.personControlPerson.OpenSearchDialog();
            }
            else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDate))
            {
                this.datumControlTod.Focus();
            }
        }

        #endregion Ereignisse
        /// <summary>
        /// Wird für die Hilfe verwendet.
        /// </summary>
        public override string HelpLink { get { return HelpPages.DeathDataDialog; } }
    }
}
