/*
 * Collects what loading a family tree from a GEDCOM file needs: the file path, typed in or picked
 * by browsing, a tree name, the element options, and whether persons are saved to the database.
 * Changing the path renames the tree after the file and enables OK only while the file exists. The
 * element options start from a stored default and are stored back when OK is clicked. Callers read
 * the results through the properties after the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Genea.AncestryCharts;
using Genea.AncestryCharts.Creation;
using Genea.Tools.Help;
using Genea.Tools.Settings;

namespace Genea
{
    /// <summary>
    /// Asks for the GEDCOM file a family tree is loaded from, the tree's name, its elements and
    /// whether the persons are saved to the database.
    /// </summary>
    public class LoadFamilyTreeDialog : Form
    {
        private IContainer components;
        private Label labelFilename;
        private TextBox textBoxFilename;
        private Button buttonFilenameBrowse;
        private Label labelName;
        private TextBox textBoxName;
        private CheckBox checkBoxSavePersons;
        private GroupBox groupBoxOptionen;
        private StammbaumElementOptionenAuswahlControl stammbaumElementOptionenAuswahlControl;
        private Button buttonHelp;
        private Button buttonOk;
        private Button buttonCancel;

        public LoadFamilyTreeDialog()
        {
            InitializeComponent();
            // OK stays disabled until the path names an existing file.
            buttonOk.Enabled = false;

            // The same stored defaults as for creating a family tree from the database.
            this.ElementOptions = (ElementOptions)EntryPoint.Settings.GetSetting(SettingsPaths.DefaultElementOptions, (object)ElementOptions.Everything);
        }

        public string Filename
        {
            get { return textBoxFilename.Text; }
            set { textBoxFilename.Text = value; }
        }

        public string FamilyTreeName
        {
            get { return textBoxName.Text; }
            set { textBoxName.Text = value; }
        }

        /// <summary>
        /// Hidden from designer serialization because the value lives in the embedded options
        /// control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ElementOptions ElementOptions
        {
            get { return stammbaumElementOptionenAuswahlControl.ElementOptionen; }
            set { stammbaumElementOptionenAuswahlControl.ElementOptionen = value; }
        }

        public bool SavePersonsToDatabase
        {
            get { return checkBoxSavePersons.Checked; }
        }

        private void buttonFilenameBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.DefaultExt = "ged";
            dlg.Filter = Messages.FilterGedcom + "|*.ged|" + Messages.FilterAutomatic + "|*.*";
            dlg.InitialDirectory = EntryPoint.Filenames.GedcomFileLocation;
            dlg.ShowHelp = true;
            dlg.HelpRequest += delegate { HelpLauncher.OpenPage(HelpPages.LoadFamilyTreeDialog); };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Filename = dlg.FileName;
                // The chosen file's folder becomes the starting folder for the next GEDCOM browse.
                EntryPoint.Filenames.GedcomFileLocation = Path.GetDirectoryName(dlg.FileName);
            }
        }

        private void textBoxFilename_TextChanged(object sender, EventArgs e)
        {
            // The tree is named after the file until the user gives it another name.
            FamilyTreeName = Path.GetFileNameWithoutExtension(Filename);
            // Every change of the path text, typed or browsed, overwrites the name; for example
            // ...\family.ged gives family. File.Exists is false for an empty or malformed path, so
            // OK stays off then.
            buttonOk.Enabled = File.Exists(Filename);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Stored only on OK, not on cancel, so the next dialog starts with the options last
            // confirmed.
            EntryPoint.Settings.PutSetting(SettingsPaths.DefaultElementOptions, this.ElementOptions);
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpLauncher.OpenPage(HelpPages.LoadFamilyTreeDialog);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoadFamilyTreeDialog));
            this.labelFilename = new Label();
            this.textBoxFilename = new TextBox();
            this.buttonFilenameBrowse = new Button();
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.checkBoxSavePersons = new CheckBox();
            this.groupBoxOptionen = new GroupBox();
            this.stammbaumElementOptionenAuswahlControl = new StammbaumElementOptionenAuswahlControl();
            this.buttonHelp = new Button();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.groupBoxOptionen.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFilename
            // 
            resources.ApplyResources(this.labelFilename, "labelFilename");
            this.labelFilename.Name = "labelFilename";
            // 
            // textBoxFilename
            // 
            resources.ApplyResources(this.textBoxFilename, "textBoxFilename");
            this.textBoxFilename.Name = "textBoxFilename";
            this.textBoxFilename.TextChanged += new EventHandler(this.textBoxFilename_TextChanged);
            // 
            // buttonFilenameBrowse
            // 
            resources.ApplyResources(this.buttonFilenameBrowse, "buttonFilenameBrowse");
            this.buttonFilenameBrowse.Name = "buttonFilenameBrowse";
            this.buttonFilenameBrowse.UseVisualStyleBackColor = true;
            this.buttonFilenameBrowse.Click += new EventHandler(this.buttonFilenameBrowse_Click);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // checkBoxSavePersons
            // 
            resources.ApplyResources(this.checkBoxSavePersons, "checkBoxSavePersons");
            this.checkBoxSavePersons.Name = "checkBoxSavePersons";
            this.checkBoxSavePersons.UseVisualStyleBackColor = true;
            // 
            // groupBoxOptionen
            // 
            resources.ApplyResources(this.groupBoxOptionen, "groupBoxOptionen");
            this.groupBoxOptionen.Controls.Add(this.stammbaumElementOptionenAuswahlControl);
            this.groupBoxOptionen.Name = "groupBoxOptionen";
            this.groupBoxOptionen.TabStop = false;
            // 
            // stammbaumElementOptionenAuswahlControl
            // 
            resources.ApplyResources(this.stammbaumElementOptionenAuswahlControl, "stammbaumElementOptionenAuswahlControl");
            this.stammbaumElementOptionenAuswahlControl.Dock = DockStyle.Fill;
            this.stammbaumElementOptionenAuswahlControl.Name = "stammbaumElementOptionenAuswahlControl";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // LoadFamilyTreeDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelFilename);
            this.Controls.Add(this.textBoxFilename);
            this.Controls.Add(this.buttonFilenameBrowse);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.checkBoxSavePersons);
            this.Controls.Add(this.groupBoxOptionen);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadFamilyTreeDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.groupBoxOptionen.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
