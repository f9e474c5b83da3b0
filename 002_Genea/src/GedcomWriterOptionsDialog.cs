/*
 * Offers the GEDCOM languages as neutral cultures whose three-letter ISO code is in
 * GedcomWriter.SupportedLanguageCodes, sorted by display name, plus an image-export checkbox.
 * WriterOptions builds a new options object from the controls when read and copies an options
 * object into the controls when set. A caller sets WriterOptions, shows the dialog and reads
 * WriterOptions back after OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Genea.ImExport.GEDCOM;

namespace Genea
{
    /// <summary>
    /// Edits the options of a GEDCOM export: the language of the file and whether images are
    /// written into it.
    /// </summary>
    public class GedcomWriterOptionsDialog : Form
    {
        private IContainer components;
        private Label labelLanguage;
        private ComboBox comboBoxLanguage;
        private CheckBox checkBoxExportMultimediaObjects;
        private Button buttonOk;
        private Button buttonCancel;

        public GedcomWriterOptionsDialog()
        {
            InitializeComponent();

            // Only languages the GEDCOM header can name are offered.
            List<CultureInfo> cultures = new List<CultureInfo>();
            // Neutral cultures list each language once rather than once per region.
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
                if (new List<string>(GedcomWriter.SupportedLanguageCodes).Contains(culture.ThreeLetterISOLanguageName))
                    cultures.Add(culture);
            // Display names follow the current UI culture, so the order can change with the
            // interface language.
            cultures.Sort(delegate(CultureInfo a, CultureInfo b) { return a.DisplayName.CompareTo(b.DisplayName); });
            // Items stay CultureInfo objects and only show DisplayName, so the getter can cast
            // SelectedItem back.
            comboBoxLanguage.DisplayMember = "DisplayName";
            comboBoxLanguage.Items.AddRange(cultures.ToArray());
        }

        /// <summary>
        /// Hidden stops the designer from serializing a value that is computed from the controls.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GedcomWriterOptions WriterOptions
        {
            get
            {
                GedcomWriterOptions options = new GedcomWriterOptions();
                // Without a selection, the invariant culture is used.
                options.CultureInfo = comboBoxLanguage.SelectedItem as CultureInfo ?? CultureInfo.InvariantCulture;
                options.ExportMultimediaObjects = checkBoxExportMultimediaObjects.Checked;
                return options;
            }
            set
            {
                // Clearing first leaves nothing selected when no entry matches; for example, an
                // option culture de-DE has code "deu" and so selects the neutral German entry.
                comboBoxLanguage.SelectedIndex = -1;
                if (value.CultureInfo != null)
                    foreach (CultureInfo culture in comboBoxLanguage.Items)
                        if (culture.ThreeLetterISOLanguageName == value.CultureInfo.ThreeLetterISOLanguageName)
                            comboBoxLanguage.SelectedItem = culture;
                checkBoxExportMultimediaObjects.Checked = value.ExportMultimediaObjects;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK and Cancel set DialogResult, so either closes the dialog without a click handler;
        /// Enter and Escape trigger them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GedcomWriterOptionsDialog));
            this.labelLanguage = new Label();
            this.comboBoxLanguage = new ComboBox();
            this.checkBoxExportMultimediaObjects = new CheckBox();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelLanguage
            // 
            resources.ApplyResources(this.labelLanguage, "labelLanguage");
            this.labelLanguage.Name = "labelLanguage";
            // 
            // comboBoxLanguage
            // 
            resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
            this.comboBoxLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            // 
            // checkBoxExportMultimediaObjects
            // 
            resources.ApplyResources(this.checkBoxExportMultimediaObjects, "checkBoxExportMultimediaObjects");
            this.checkBoxExportMultimediaObjects.Name = "checkBoxExportMultimediaObjects";
            this.checkBoxExportMultimediaObjects.UseVisualStyleBackColor = true;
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
            // GedcomWriterOptionsDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.comboBoxLanguage);
            this.Controls.Add(this.checkBoxExportMultimediaObjects);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GedcomWriterOptionsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
