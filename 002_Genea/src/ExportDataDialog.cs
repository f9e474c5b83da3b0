/*
 * Windows Forms dialog that gathers the settings for a GEDCOM export: a target file, either every
 * individual or a hand-picked list, and the writer options. Each handler that changes the
 * checkbox, the list or the filename recomputes exportPossible, and only then enables OK. Once the
 * form is shown, the save-file picker opens at once, and the folder chosen there is stored in
 * EntryPoint.Filenames.GedcomFileLocation. After OK, the caller reads Filename, Individuals and
 * GedcomWriterOptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Genea.ImExport;
using Genea.ImExport.GEDCOM;
using Genea.Tools.Help;
using Genea.Input;

namespace Genea
{
    public class ExportDataDialog : Form
    {
        /// <summary>
        /// Starts as GedcomWriterOptions.DefaultOptions and is replaced only when the settings
        /// dialog returns OK.
        /// </summary>
        private GedcomWriterOptions writerOptions;

        private IContainer components;
        private Button buttonFilenameBrowse;
        private TextBox textBoxFilename;
        private Label labelFilename;
        private Button buttonCancel;
        private Button buttonOk;
        private Button buttonHelp;
        private Label labelPersons;
        private Button buttonIndividualsAdd;
        private Button buttonIndividualsRemove;
        private GroupBox groupBoxIndividuals;
        private CheckBox checkBoxExportAllData;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderBirth;
        private ColumnHeader columnHeaderFather;
        private ColumnHeader columnHeaderMother;
        private ColumnHeader columnHeaderInfo;
        private ListView listViewIndividuals;
        private Button buttonSettings;

        public ExportDataDialog()
        {
            InitializeComponent();
            writerOptions = GedcomWriterOptions.DefaultOptions;
        }

        /// <summary>
        /// While all data is exported, the hand-picked list is ignored by Individuals, so the list
        /// and its add and remove buttons in the group box are disabled.
        /// </summary>
        private void checkBoxExportAllData_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in groupBoxIndividuals.Controls)
                c.Enabled = !ExportAllData;

            buttonOk.Enabled = exportPossible;
        }

        // Properties ///////////////////////////////////////////////////
        public GedcomWriterOptions GedcomWriterOptions
        {
            get { return writerOptions; }
            set { writerOptions = value; }
        }

        public string Filename
        {
            get { return textBoxFilename.Text; }
            set { textBoxFilename.Text = value; }
        }

        public bool ExportAllData
        {
            get { return checkBoxExportAllData.Checked; }
            set { checkBoxExportAllData.Checked = value; }
        }

        /// <summary>
        /// For example, with the checkbox ticked and "C:\a.ged" entered, this is true; with it
        /// unticked and an empty list, it is false whatever the filename is.
        /// </summary>
        private bool exportPossible
        {
            get { return (ExportAllData || listViewIndividuals.Items.Count != 0) && isValidFilename; }
        }

        private bool isValidFilename
        {
            get
            {
                // Rejects anything shorter than a minimal name such as "x.ged"; "a.g" fails here.
                if (Filename.Length < 4) /* x.ged */
                    return false;

                // Invalid path characters are rejected before the Path calls below look at the
                // string.
                if (Filename.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                    return false;

                string directoryName = Path.GetDirectoryName(Filename);
                string fileName = Path.GetFileName(Filename);

                // A bare name such as "x.ged" has an empty directory part and is refused, so a
                // folder must always be given; "C:\x.ged" yields "C:\" and "x.ged" and passes.
                if (String.IsNullOrEmpty(directoryName) || String.IsNullOrEmpty(fileName))
                    return false;

                foreach (char c in Path.GetInvalidPathChars())
                    if (directoryName.Contains(c.ToString()))
                        return false;
                foreach (char c in Path.GetInvalidFileNameChars())
                    if (fileName.Contains(c.ToString()))
                        return false;
                return true;
            }
        }


        public IEnumerable<Individual> Individuals
        {
            // Enumerated lazily, so in the all-data case each enumeration loads every individual
            // again through ImExportManager.
            get
            {
                if (ExportAllData)
                    foreach (Individual indi in ImExportManager.Manager.LoadAllIndividuals(EntryPoint.MainImExporterIndex))
                        yield return indi;
                else
                    foreach(ListViewItem item in listViewIndividuals.Items)
                        yield return item.Tag as Individual;
            }
            // Clears the list first, so assigning replaces the selection instead of appending to
            // it.
            set
            {
                listViewIndividuals.Items.Clear();
                addIndividuals(value);
            }
        }
        //////////////////////////////////////////////////////////////////
        private void buttonIndividualsRemove_Click(object sender, EventArgs e)
        {
            foreach(ListViewItem item in listViewIndividuals.SelectedItems)
                listViewIndividuals.Items.Remove(item);

            // Removing items may empty the list, which disables OK unless all data is exported.
            buttonOk.Enabled = exportPossible;
        }

        private void addIndividual(Individual Indi)
        {
            listViewIndividuals.Items.Add(individualToListViewItem(Indi));
        }

        /// <summary>
        /// Tag keeps the Individual so that Individuals can return it later; the last column is
        /// filled with an empty string.
        /// </summary>
        private ListViewItem individualToListViewItem(Individual Indi)
        {
            ListViewItem newItem = new ListViewItem();
            newItem.Text = Indi.Name.ToString();

            string date = Indi.DateOfBirth.ToString();
            // With a birth date of "1900" and a non-empty place "Town", the Birth column shows
            // "1900, Town"; with an empty place, only the date is shown.
            if (Indi.AddressOfBirth != "")
                date += ", " + Indi.AddressOfBirth;
            newItem.SubItems.Add(date);

            newItem.SubItems.Add(Indi.Father.Name.ToString());
            newItem.SubItems.Add(Indi.Mother.Name.ToString());
            newItem.SubItems.Add("");

            newItem.Tag = Indi;
            return newItem;
        }

        private void addIndividuals(IEnumerable<Individual> Indis)
        {
            foreach (Individual indi in Indis)
                addIndividual(indi);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs after the base class raises Shown, so the file picker appears over the visible
            // dialog; cancelling it keeps the current Filename.
            this.selectFile();
        }

        private void buttonIndividualsAdd_Click(object sender, EventArgs e)
        {
            SelectPersonDialog dlg = new SelectPersonDialog();
            dlg.ShowUnknownIndividual = false;
            dlg.MultiSelect = true;

            // Picked individuals are appended with no duplicate check, and OK is re-evaluated even
            // when the picker is cancelled.
            if(dlg.ShowDialog() == DialogResult.OK)
                addIndividuals(dlg.Individuals);

            buttonOk.Enabled = exportPossible;
        }

        private void buttonFilenameBrowse_Click(object sender, EventArgs e)
        {
            this.selectFile();
        }

        private void selectFile()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "ged";
            dlg.Filter = Messages.FilterGedcom + "|*.ged|" + Messages.FilterAutomatic + "|*.*";
            dlg.InitialDirectory = EntryPoint.Filenames.GedcomFileLocation;
            // Preloads the current name and the last export folder, so reopening starts where the
            // previous choice left off.
            dlg.FileName = Filename;

            dlg.ShowHelp = true;
            dlg.HelpRequest += delegate { HelpLauncher.OpenPage(HelpPages.ExportDataDialog);  };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Filename = dlg.FileName;
                EntryPoint.Filenames.GedcomFileLocation = Path.GetDirectoryName(dlg.FileName);
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpLauncher.OpenPage(HelpPages.ExportDataDialog);
        }

        private void textBoxFilename_TextChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = exportPossible;
        }

        private void buttonSettings_Click(object sender, EventArgs e)
        {
            GedcomWriterOptionsDialog dlg = new GedcomWriterOptionsDialog();
            // The options are replaced only on OK, so cancelling leaves the current settings as
            // they were.
            dlg.WriterOptions = GedcomWriterOptions;

            if (dlg.ShowDialog() == DialogResult.OK)
                GedcomWriterOptions = dlg.WriterOptions;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The CheckedChanged handler is attached before Checked is set to true, so it already runs
        /// during construction: the group box starts disabled, and OK starts disabled because the
        /// filename is still empty.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDataDialog));
            this.buttonFilenameBrowse = new Button();
            this.textBoxFilename = new TextBox();
            this.labelFilename = new Label();
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.buttonHelp = new Button();
            this.listViewIndividuals = new ListView();
            this.columnHeaderName = new ColumnHeader();
            this.columnHeaderBirth = new ColumnHeader();
            this.columnHeaderFather = new ColumnHeader();
            this.columnHeaderMother = new ColumnHeader();
            this.columnHeaderInfo = new ColumnHeader();
            this.labelPersons = new Label();
            this.buttonIndividualsAdd = new Button();
            this.buttonIndividualsRemove = new Button();
            this.groupBoxIndividuals = new GroupBox();
            this.checkBoxExportAllData = new CheckBox();
            this.buttonSettings = new Button();
            this.groupBoxIndividuals.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFilenameBrowse
            // 
            resources.ApplyResources(this.buttonFilenameBrowse, "buttonFilenameBrowse");
            this.buttonFilenameBrowse.Name = "buttonFilenameBrowse";
            this.buttonFilenameBrowse.UseVisualStyleBackColor = true;
            this.buttonFilenameBrowse.Click += new EventHandler(this.buttonFilenameBrowse_Click);
            // 
            // textBoxFilename
            // 
            resources.ApplyResources(this.textBoxFilename, "textBoxFilename");
            this.textBoxFilename.Name = "textBoxFilename";
            this.textBoxFilename.TextChanged += new EventHandler(this.textBoxFilename_TextChanged);
            // 
            // labelFilename
            // 
            resources.ApplyResources(this.labelFilename, "labelFilename");
            this.labelFilename.Name = "labelFilename";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // listViewIndividuals
            // 
            resources.ApplyResources(this.listViewIndividuals, "listViewIndividuals");
            this.listViewIndividuals.Columns.AddRange(new ColumnHeader[] {
                this.columnHeaderName,
                this.columnHeaderBirth,
                this.columnHeaderFather,
                this.columnHeaderMother,
                this.columnHeaderInfo});
            this.listViewIndividuals.FullRowSelect = true;
            this.listViewIndividuals.HideSelection = false;
            this.listViewIndividuals.Name = "listViewIndividuals";
            this.listViewIndividuals.UseCompatibleStateImageBehavior = false;
            this.listViewIndividuals.View = View.Details;
            // 
            // column headers
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            resources.ApplyResources(this.columnHeaderBirth, "columnHeaderBirth");
            resources.ApplyResources(this.columnHeaderFather, "columnHeaderFather");
            resources.ApplyResources(this.columnHeaderMother, "columnHeaderMother");
            resources.ApplyResources(this.columnHeaderInfo, "columnHeaderInfo");
            // 
            // labelPersons
            // 
            resources.ApplyResources(this.labelPersons, "labelPersons");
            this.labelPersons.Name = "labelPersons";
            // 
            // buttonIndividualsAdd
            // 
            resources.ApplyResources(this.buttonIndividualsAdd, "buttonIndividualsAdd");
            this.buttonIndividualsAdd.Name = "buttonIndividualsAdd";
            this.buttonIndividualsAdd.UseVisualStyleBackColor = true;
            this.buttonIndividualsAdd.Click += new EventHandler(this.buttonIndividualsAdd_Click);
            // 
            // buttonIndividualsRemove
            // 
            resources.ApplyResources(this.buttonIndividualsRemove, "buttonIndividualsRemove");
            this.buttonIndividualsRemove.Name = "buttonIndividualsRemove";
            this.buttonIndividualsRemove.UseVisualStyleBackColor = true;
            this.buttonIndividualsRemove.Click += new EventHandler(this.buttonIndividualsRemove_Click);
            // 
            // groupBoxIndividuals
            // 
            resources.ApplyResources(this.groupBoxIndividuals, "groupBoxIndividuals");
            this.groupBoxIndividuals.Controls.Add(this.listViewIndividuals);
            this.groupBoxIndividuals.Controls.Add(this.buttonIndividualsAdd);
            this.groupBoxIndividuals.Controls.Add(this.buttonIndividualsRemove);
            this.groupBoxIndividuals.Name = "groupBoxIndividuals";
            this.groupBoxIndividuals.TabStop = false;
            // 
            // checkBoxExportAllData
            // 
            resources.ApplyResources(this.checkBoxExportAllData, "checkBoxExportAllData");
            this.checkBoxExportAllData.CheckedChanged += new EventHandler(this.checkBoxExportAllData_CheckedChanged);
            this.checkBoxExportAllData.Checked = true;
            this.checkBoxExportAllData.CheckState = CheckState.Checked;
            this.checkBoxExportAllData.Name = "checkBoxExportAllData";
            this.checkBoxExportAllData.UseVisualStyleBackColor = true;
            // 
            // buttonSettings
            // 
            resources.ApplyResources(this.buttonSettings, "buttonSettings");
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.UseVisualStyleBackColor = true;
            this.buttonSettings.Click += new EventHandler(this.buttonSettings_Click);
            // 
            // ExportDataDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonSettings);
            this.Controls.Add(this.textBoxFilename);
            this.Controls.Add(this.checkBoxExportAllData);
            this.Controls.Add(this.groupBoxIndividuals);
            this.Controls.Add(this.labelPersons);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelFilename);
            this.Controls.Add(this.buttonFilenameBrowse);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportDataDialog";
            this.groupBoxIndividuals.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
