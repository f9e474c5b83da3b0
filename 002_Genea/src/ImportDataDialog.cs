/*
 * Collects a list of file paths, which the caller reads back through FileNames after the dialog
 * closes. Add opens a multi-select file dialog, appends only the paths not yet listed and stores
 * the chosen folder as the start folder for the next time. Remove drops every selected entry.
 * After each change, OK is enabled only while at least one path is listed, so the OK button cannot
 * be clicked with an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Genea.Tools.Help;

namespace Genea
{
    /// <summary>
    /// Lets the user choose the GEDCOM files whose data is imported into the database.
    /// </summary>
    public class ImportDataDialog : Form
    {
        private IContainer components;
        private Label labelFiles;
        private ListBox listBoxFiles;
        private Button buttonAdd;
        private Button buttonRemove;
        private Button buttonHelp;
        private Button buttonOk;
        private Button buttonCancel;

        public ImportDataDialog()
        {
            InitializeComponent();
            // Starts disabled because the list is empty at first; the Add and Remove handlers
            // enable it again.
            buttonOk.Enabled = false;
        }

        /// <summary>
        /// Enumerated lazily, so each pass reads the list box's current items in the order they are
        /// shown.
        /// </summary>
        public IEnumerable<string> FileNames
        {
            get
            {
                foreach (string filename in listBoxFiles.Items)
                    yield return filename;
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Multiselect = true;
            dlg.DefaultExt = "ged";
            // Two filter entries, one for GEDCOM files and one for all files; the labels come from
            // localized messages.
            dlg.Filter = Messages.FilterGedcom + "|*.ged|" + Messages.FilterAutomatic + "|*.*";
            dlg.InitialDirectory = EntryPoint.Filenames.GedcomFileLocation;
            dlg.ShowHelp = true;
            dlg.HelpRequest += delegate { HelpLauncher.OpenPage(HelpPages.ImportDataDialog); };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Skips paths already in the list, so picking the same file twice keeps a single
                // entry.
                foreach (string filename in dlg.FileNames)
                    if (!listBoxFiles.Items.Contains(filename))
                        listBoxFiles.Items.Add(filename);
                // FileName is the first selected file; its folder becomes the start folder for the
                // next Add.
                EntryPoint.Filenames.GedcomFileLocation = Path.GetDirectoryName(dlg.FileName);
            }
            // Also runs when the file dialog is cancelled, which leaves the count unchanged.
            buttonOk.Enabled = listBoxFiles.Items.Count > 0;
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Always removes the first selected entry; removing an item also drops it from
            // SelectedItems, so the loop ends once nothing is selected.
            while (listBoxFiles.SelectedItems.Count > 0)
                listBoxFiles.Items.Remove(listBoxFiles.SelectedItems[0]);
            buttonOk.Enabled = listBoxFiles.Items.Count > 0;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpLauncher.OpenPage(HelpPages.ImportDataDialog);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportDataDialog));
            this.labelFiles = new Label();
            this.listBoxFiles = new ListBox();
            this.buttonAdd = new Button();
            this.buttonRemove = new Button();
            this.buttonHelp = new Button();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelFiles
            // 
            resources.ApplyResources(this.labelFiles, "labelFiles");
            this.labelFiles.Name = "labelFiles";
            // 
            // listBoxFiles
            // 
            resources.ApplyResources(this.listBoxFiles, "listBoxFiles");
            this.listBoxFiles.HorizontalScrollbar = true;
            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.SelectionMode = SelectionMode.MultiExtended;
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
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
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ImportDataDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelFiles);
            this.Controls.Add(this.listBoxFiles);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportDataDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
