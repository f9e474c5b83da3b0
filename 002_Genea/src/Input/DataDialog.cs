using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using Genea.Tools;

namespace Genea.Input
{
    /// <summary>
    /// provides a user input dialog to add to and edit the database
    /// </summary>
    public class DataDialog : Form
    {
        private IContainer components;
        protected Button buttonHelp;
        protected Button buttonCancel;
        protected Button buttonOk;
        protected TabControl tabControl;
        protected TabPage tabPageGeneral;
        private TabPage tabPageDescription;
        protected TextBox textBoxDescription;
        private ErrorProvider errorProviderDirtyIndividuals;
        protected DefaultTextBox textBoxNumber;

        /// <summary>
        /// storage of the SaveAutomatically setting
        /// </summary>
        private bool saveAutomatically;

        /// <summary>
        /// clean up any resources being used
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// set up the controls of the dialog
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataDialog));
            this.buttonHelp = new Button();
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.tabControl = new TabControl();
            this.tabPageGeneral = new TabPage();
            this.tabPageDescription = new TabPage();
            this.textBoxDescription = new TextBox();
            this.errorProviderDirtyIndividuals = new ErrorProvider(this.components);
            this.textBoxNumber = new DefaultTextBox();
            this.tabControl.SuspendLayout();
            this.tabPageDescription.SuspendLayout();
            ((ISupportInitialize)(this.errorProviderDirtyIndividuals)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            this.buttonHelp.AccessibleDescription = null;
            this.buttonHelp.AccessibleName = null;
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.BackgroundImage = null;
            this.errorProviderDirtyIndividuals.SetError(this.buttonHelp, resources.GetString("buttonHelp.Error"));
            this.buttonHelp.Font = null;
            this.errorProviderDirtyIndividuals.SetIconAlignment(this.buttonHelp, ((ErrorIconAlignment)(resources.GetObject("buttonHelp.IconAlignment"))));
            this.errorProviderDirtyIndividuals.SetIconPadding(this.buttonHelp, ((int)(resources.GetObject("buttonHelp.IconPadding"))));
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.errorProviderDirtyIndividuals.SetError(this.buttonCancel, resources.GetString("buttonCancel.Error"));
            this.buttonCancel.Font = null;
            this.errorProviderDirtyIndividuals.SetIconAlignment(this.buttonCancel, ((ErrorIconAlignment)(resources.GetObject("buttonCancel.IconAlignment"))));
            this.errorProviderDirtyIndividuals.SetIconPadding(this.buttonCancel, ((int)(resources.GetObject("buttonCancel.IconPadding"))));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.AccessibleDescription = null;
            this.buttonOk.AccessibleName = null;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackgroundImage = null;
            this.errorProviderDirtyIndividuals.SetError(this.buttonOk, resources.GetString("buttonOk.Error"));
            this.buttonOk.Font = null;
            this.errorProviderDirtyIndividuals.SetIconAlignment(this.buttonOk, ((ErrorIconAlignment)(resources.GetObject("buttonOk.IconAlignment"))));
            this.errorProviderDirtyIndividuals.SetIconPadding(this.buttonOk, ((int)(resources.GetObject("buttonOk.IconPadding"))));
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // tabControl
            // 
            this.tabControl.AccessibleDescription = null;
            this.tabControl.AccessibleName = null;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.BackgroundImage = null;
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageDescription);
            this.errorProviderDirtyIndividuals.SetError(this.tabControl, resources.GetString("tabControl.Error"));
            this.tabControl.Font = null;
            this.errorProviderDirtyIndividuals.SetIconAlignment(this.tabControl, ((ErrorIconAlignment)(resources.GetObject("tabControl.IconAlignment"))));
            this.errorProviderDirtyIndividuals.SetIconPadding(this.tabControl, ((int)(resources.GetObject("tabControl.IconPadding"))));
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.AccessibleDescription = null;
            this.tabPageGeneral.AccessibleName = null;
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.BackgroundImage = null;
            this.tabPageGeneral.Font = null;
            // No error icon for the tab pages: Mono places it beside the control in its parent, and
            // a TabControl accepts only tab pages.
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tabPageDescription
            // 
            this.tabPageDescription.AccessibleDescription = null;
            this.tabPageDescription.AccessibleName = null;
            resources.ApplyResources(this.tabPageDescription, "tabPageDescription");
            this.tabPageDescription.BackgroundImage = null;
            this.tabPageDescription.Controls.Add(this.textBoxDescription);
            this.tabPageDescription.Font = null;
            this.tabPageDescription.Name = "tabPageDescription";
            this.tabPageDescription.UseVisualStyleBackColor = true;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.AcceptsReturn = true;
            this.textBoxDescription.AcceptsTab = true;
            this.textBoxDescription.AccessibleDescription = null;
            this.textBoxDescription.AccessibleName = null;
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.BackgroundImage = null;
            this.errorProviderDirtyIndividuals.SetError(this.textBoxDescription, resources.GetString("textBoxDescription.Error"));
            this.textBoxDescription.Font = null;
            this.errorProviderDirtyIndividuals.SetIconAlignment(this.textBoxDescription, ((ErrorIconAlignment)(resources.GetObject("textBoxDescription.IconAlignment"))));
            this.errorProviderDirtyIndividuals.SetIconPadding(this.textBoxDescription, ((int)(resources.GetObject("textBoxDescription.IconPadding"))));
            this.textBoxDescription.Name = "textBoxDescription";
            // 
            // errorProviderDirtyIndividuals
            // 
            this.errorProviderDirtyIndividuals.ContainerControl = this;
            resources.ApplyResources(this.errorProviderDirtyIndividuals, "errorProviderDirtyIndividuals");
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.AccessibleDescription = null;
            this.textBoxNumber.AccessibleName = null;
            resources.ApplyResources(this.textBoxNumber, "textBoxNumber");
            this.textBoxNumber.BackgroundImage = null;
            this.errorProviderDirtyIndividuals.SetError(this.textBoxNumber, resources.GetString("textBoxNumber.Error"));
            this.textBoxNumber.Font = null;
            this.textBoxNumber.ForeColor = SystemColors.WindowText;
            this.errorProviderDirtyIndividuals.SetIconAlignment(this.textBoxNumber, ((ErrorIconAlignment)(resources.GetObject("textBoxNumber.IconAlignment"))));
            this.errorProviderDirtyIndividuals.SetIconPadding(this.textBoxNumber, ((int)(resources.GetObject("textBoxNumber.IconPadding"))));
            this.textBoxNumber.Name = "textBoxNumber";
            // 
            // DataDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.textBoxNumber);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Font = null;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataDialog";
            this.KeyDown += new KeyEventHandler(this.DataDialog_KeyDown);
            this.tabControl.ResumeLayout(false);
            this.tabPageDescription.ResumeLayout(false);
            this.tabPageDescription.PerformLayout();
            ((ISupportInitialize)(this.errorProviderDirtyIndividuals)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Defaults to insert mode.
        /// </summary>
        [Obsolete("just there for not breaking the designer")]
        protected DataDialog()
            : this(true)
        {
        }

        /// <summary>
        /// constructor for a data dialog
        /// </summary>
        /// <param name="InsertMode">if true, we want to insert new data, otherwise we are updating old data</param>
        public DataDialog(bool InsertMode)
        {
            // Must run first; the button text below needs buttonOk to exist.
            InitializeComponent();
            // The cancel button closes the dialog only through buttonCancel_Click, so that No and
            // Cancel in its question keep the dialog open.
            buttonCancel.DialogResult = DialogResult.None;
            saveAutomatically = true;
            insertMode = InsertMode;
            // Insert mode offers "save and next", edit mode "save changes".
            if (insertMode)
            {
                buttonOk.Text = Messages.SaveAndNext;
            }
            else
            {
                buttonOk.Text = Messages.SaveChanges;
            }
        }

        /// <summary>
        /// the number of the entry
        /// </summary>
        public string Number
        {
            get => textBoxNumber.Content;
            set => textBoxNumber.Text = value;
        }

        /// <summary>
        /// the description of the entry
        /// </summary>
        public string Description
        {
            get => textBoxDescription.Text;
            set => textBoxDescription.Text = value;
        }

        /// <summary>
        /// the database id or 0 if this is a new entry
        /// </summary>
        public virtual long ObjectId
        {
            // 0 marks a new entry.
            get { return 0L; }
        }

        /// <summary>
        /// determines if this dialog ist to save automatically or not
        /// </summary>
        public bool SaveAutomatically
        {
            get => saveAutomatically;
            set => saveAutomatically = value;
        }

        /// <summary>
        /// true is we are in insert mode
        /// </summary>
        /// <remarks>In this mode e.g. a "save and next" would be shown</remarks>
        public bool InsertMode
        {
            get { return insertMode; }
        }

        /// <summary>
        /// a list of select person controls in this dialog
        /// </summary>
        protected virtual IEnumerable<SelectPersonControl> SelectPersonControls
        {
            get
            {
                // No person controls by default, so the dirty check passes unless a derived dialog
                // supplies some.
                yield break;
            }
        }
        /// <summary>
        /// storage of the InsertMode to forward to children
        /// </summary>
        private readonly bool insertMode;
        /// <summary>
        /// Cancel (reset) the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            bool nocancel = false;
            if (DataChanged())
            {
                // Only Yes closes the dialog; both No and Cancel in the message box keep it open
                // with the entered data.
                nocancel = (DialogResult.Yes != MessageBox.Show(Messages.DataNotSaved,
                    Messages.DataNotSavedTitle, MessageBoxButtons.YesNoCancel));
            }

            if (!nocancel)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// determines if the data has been changed in the control and can be saved
        /// </summary>
        /// <returns>true if something has changed that can be saved</returns>
        public virtual bool DataChanged()
        {
            // Returns false by default, so the base dialog never warns on cancel and always
            // refuses to save.
            return false;
        }

        /// <summary>
        /// determines if the process can save now
        /// </summary>
        /// <returns>true, if the data has been changed</returns>
        /// <remarks>
        /// checks for entry empty, no data set or any other known reason why the saving process might be aborted here
        /// when overwriting this, use the call to the ancestor class AT THE END rather than at the beginning
        /// </remarks>
        protected virtual bool canSave()
        {
            // Change detection runs before the dirty-person check, so an unchanged dialog reports
            // "no data changed" and never marks a person control.
            if (!DataChanged())
            {
                MessageBox.Show(Messages.NoDataChanged, Messages.NoDataChangedTitle);
                return false;
            }

            if (!checkForDirtyIndividuals())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// performs the actual saving process
        /// </summary>
        /// <remarks>
        /// when overwriting this, keep in mind that you need a DataChanged before the save process, otherwise the
        /// canSave will yield "no data changed" absolutely always
        /// </remarks>
        protected virtual void save()
        {
        }

        /// <summary>
        /// OK has been clicked, so store the data automatically
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (canSave())
            {
                // The result is set and the dialog closed only after save returns, so an exception
                // from save leaves the dialog open.
                save();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// check to see if we have selected a person that has been loaded dirty
        /// </summary>
        /// <returns>true, if all controls are ok. returns false if there is illegal data in a PersonControl</returns>
        private bool checkForDirtyIndividuals()
        {
            // Clear earlier markers first so a control fixed since the last attempt no longer
            // shows the error.
            errorProviderDirtyIndividuals.Clear();

            // Stops at the first dirty control, so only one control is marked per attempt; an
            // empty sequence always passes.
            foreach (SelectPersonControl personControl in SelectPersonControls)
            {
                if (personControl.IsDirty)
                {
                    errorProviderDirtyIndividuals.SetError(personControl, Messages.PersonDirty);

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// the help link of this dialog
        /// </summary>
        public virtual string HelpLink
        {
            // An empty link is passed unchanged to the help launcher.
            get { return ""; }
        }

        /// <summary>
        /// start up the help system
        /// </summary>
        private void launchHelp()
        {
            Tools.Help.HelpLauncher.OpenPage(HelpLink);
        }

        /// <summary>
        /// retrieve the number record and increase it by one to autofill the number textbox
        /// </summary>
        /// <param name="SettingsPath">the database label of the number</param>
        protected void getNumber(string SettingsPath)
        {
            // Without loaded settings the number box is left as it is.
            if (null == EntryPoint.Settings)
            {
                return;
            }
            // -1 means no stored number; saveNumber also writes -1 when the entry has no digits,
            // so both cases skip the autofill.
            int number = EntryPoint.Settings.GetSetting(SettingsPath, -1);
            // A number already entered is never overwritten; only an empty box gets the next
            // value.
            if (!number.Equals(-1)
                && !textBoxNumber.HasContent)
            {
                // A stored 41 fills the box with "42".
                Number = (number + 1).ToString();
                textBoxNumber.Focus();
            }
            // Logged even when nothing was filled in, including the -1 case.
            System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.LoadedNumber, number), ClientTraceCategories.Settings);
        }

        /// <summary>
        /// save the number into the DB settings
        /// </summary>
        /// <param name="SettingsPath">database label of the number field</param>
        protected void saveNumber(string SettingsPath)
        {
            if (string.IsNullOrEmpty(Number))
            {
                return;
            }
            string numberString = "";
            int tmp;
            // Keeps only the digit characters of the entry, e.g. "A-12b3" becomes "123" and is
            // stored as 123.
            foreach (char c in Number)
            {
                if (int.TryParse(c.ToString(), out tmp))
                {
                    numberString += c;
                }
            }
            int number;
            if (string.IsNullOrEmpty(numberString))
            {
                // An entry without digits stores -1, which getNumber reads as no stored number.
                number = -1;
            }
            else
            {
                number = int.Parse(numberString);
            }
            EntryPoint.Settings.PutSetting(SettingsPath, number);
            System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.StoredNumber, number), ClientTraceCategories.Settings);
        }

        /// <summary>
        /// the help button is klicked, launch help
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            launchHelp();
        }

        /// <summary>
        /// check if a shortcut has been pressed within this form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so the form sees these keys before the focused control does.
            if (e.KeyData == Shortcuts.Parse(ShortcutKeys.Help))
            {
                launchHelp();
                // Return so a help key press never also switches to the description tab.
                return;
            }
            if (e.KeyData == Shortcuts.Parse(ShortcutKeys.EnterDescription))
            {
                tabControl.SelectedTab = tabPageDescription;
                textBoxDescription.Focus();
            }
        }
    }
}
