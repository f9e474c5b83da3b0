namespace Genea.Tools.Settings {
    partial class SettingsDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode f체r die Designerunterst체tzung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor ge채ndert werden.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonAbbrechen = new System.Windows.Forms.Button();
			this.tabPageServer = new System.Windows.Forms.TabPage();
			this.groupBoxDatenbank = new System.Windows.Forms.GroupBox();
			this.radioButtonMySQL = new System.Windows.Forms.RadioButton();
			this.radioButtonFirebird = new System.Windows.Forms.RadioButton();
			this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
			this.textBoxPasswort = new System.Windows.Forms.TextBox();
			this.textBoxBenutzername = new System.Windows.Forms.TextBox();
			this.textBoxDatenbankServer = new System.Windows.Forms.TextBox();
			this.labelDatenbankServer = new System.Windows.Forms.Label();
			this.labelDatenbankServerPort = new System.Windows.Forms.Label();
			this.labelBenutzername = new System.Windows.Forms.Label();
			this.labelPasswort = new System.Windows.Forms.Label();
			this.tabControlEinstellungen = new System.Windows.Forms.TabControl();
			this.tabPageDrucker = new System.Windows.Forms.TabPage();
			this.buttonDruckeinstellungen = new System.Windows.Forms.Button();
			this.groupBoxHilfslinie = new System.Windows.Forms.GroupBox();
			this.groupBoxVorschau = new System.Windows.Forms.GroupBox();
			this.labelVorschau = new System.Windows.Forms.Label();
			this.buttonHilfslinienschrift = new System.Windows.Forms.Button();
			this.checkBoxDruckerHilfslinien = new System.Windows.Forms.CheckBox();
			this.buttonHilfslinienfarbe = new System.Windows.Forms.Button();
			this.tabPageInternational = new System.Windows.Forms.TabPage();
			this.groupBoxLanguage = new System.Windows.Forms.GroupBox();
			this.linkLabelTranslate = new System.Windows.Forms.LinkLabel();
			this.labelTranslate = new System.Windows.Forms.Label();
			this.comboBoxCultures = new System.Windows.Forms.ComboBox();
			this.labelCultureInfo = new System.Windows.Forms.Label();
			this.tabPageInput = new System.Windows.Forms.TabPage();
			this.checkBoxCombinedInputUseDuplicateNumbers = new System.Windows.Forms.CheckBox();
			this.tabPageLogging = new System.Windows.Forms.TabPage();
			this.numericUpDownLogfilesNumber = new System.Windows.Forms.NumericUpDown();
			this.labelLogfilesNumber = new System.Windows.Forms.Label();
			this.buttonHilfe = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.button2 = new System.Windows.Forms.Button();
			this.tabPageServer.SuspendLayout();
			this.groupBoxDatenbank.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
			this.tabControlEinstellungen.SuspendLayout();
			this.tabPageDrucker.SuspendLayout();
			this.groupBoxHilfslinie.SuspendLayout();
			this.groupBoxVorschau.SuspendLayout();
			this.tabPageInternational.SuspendLayout();
			this.groupBoxLanguage.SuspendLayout();
			this.tabPageInput.SuspendLayout();
			this.tabPageLogging.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLogfilesNumber)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonAbbrechen
			// 
			this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonAbbrechen, "buttonAbbrechen");
			this.buttonAbbrechen.Name = "buttonAbbrechen";
			// 
			// tabPageServer
			// 
			this.tabPageServer.Controls.Add(this.groupBoxDatenbank);
			this.tabPageServer.Controls.Add(this.numericUpDownPort);
			this.tabPageServer.Controls.Add(this.textBoxPasswort);
			this.tabPageServer.Controls.Add(this.textBoxBenutzername);
			this.tabPageServer.Controls.Add(this.textBoxDatenbankServer);
			this.tabPageServer.Controls.Add(this.labelDatenbankServer);
			this.tabPageServer.Controls.Add(this.labelDatenbankServerPort);
			this.tabPageServer.Controls.Add(this.labelBenutzername);
			this.tabPageServer.Controls.Add(this.labelPasswort);
			resources.ApplyResources(this.tabPageServer, "tabPageServer");
			this.tabPageServer.Name = "tabPageServer";
			this.tabPageServer.UseVisualStyleBackColor = true;
			// 
			// groupBoxDatenbank
			// 
			this.groupBoxDatenbank.Controls.Add(this.radioButtonMySQL);
			this.groupBoxDatenbank.Controls.Add(this.radioButtonFirebird);
			resources.ApplyResources(this.groupBoxDatenbank, "groupBoxDatenbank");
			this.groupBoxDatenbank.Name = "groupBoxDatenbank";
			this.groupBoxDatenbank.TabStop = false;
			// 
			// radioButtonMySQL
			// 
			resources.ApplyResources(this.radioButtonMySQL, "radioButtonMySQL");
			this.radioButtonMySQL.Name = "radioButtonMySQL";
			// 
			// radioButtonFirebird
			// 
			this.radioButtonFirebird.Checked = true;
			resources.ApplyResources(this.radioButtonFirebird, "radioButtonFirebird");
			this.radioButtonFirebird.Name = "radioButtonFirebird";
			this.radioButtonFirebird.TabStop = true;
			// 
			// numericUpDownPort
			// 
			resources.ApplyResources(this.numericUpDownPort, "numericUpDownPort");
			this.numericUpDownPort.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
			this.numericUpDownPort.Name = "numericUpDownPort";
			// 
			// textBoxPasswort
			// 
			resources.ApplyResources(this.textBoxPasswort, "textBoxPasswort");
			this.textBoxPasswort.Name = "textBoxPasswort";
			// 
			// textBoxBenutzername
			// 
			resources.ApplyResources(this.textBoxBenutzername, "textBoxBenutzername");
			this.textBoxBenutzername.Name = "textBoxBenutzername";
			// 
			// textBoxDatenbankServer
			// 
			resources.ApplyResources(this.textBoxDatenbankServer, "textBoxDatenbankServer");
			this.textBoxDatenbankServer.Name = "textBoxDatenbankServer";
			// 
			// labelDatenbankServer
			// 
			resources.ApplyResources(this.labelDatenbankServer, "labelDatenbankServer");
			this.labelDatenbankServer.Name = "labelDatenbankServer";
			// 
			// labelDatenbankServerPort
			// 
			resources.ApplyResources(this.labelDatenbankServerPort, "labelDatenbankServerPort");
			this.labelDatenbankServerPort.Name = "labelDatenbankServerPort";
			// 
			// labelBenutzername
			// 
			resources.ApplyResources(this.labelBenutzername, "labelBenutzername");
			this.labelBenutzername.Name = "labelBenutzername";
			// 
			// labelPasswort
			// 
			resources.ApplyResources(this.labelPasswort, "labelPasswort");
			this.labelPasswort.Name = "labelPasswort";
			// 
			// tabControlEinstellungen
			// 
			this.tabControlEinstellungen.Controls.Add(this.tabPageServer);
			this.tabControlEinstellungen.Controls.Add(this.tabPageDrucker);
			this.tabControlEinstellungen.Controls.Add(this.tabPageInternational);
			this.tabControlEinstellungen.Controls.Add(this.tabPageInput);
			this.tabControlEinstellungen.Controls.Add(this.tabPageLogging);
			resources.ApplyResources(this.tabControlEinstellungen, "tabControlEinstellungen");
			this.tabControlEinstellungen.Name = "tabControlEinstellungen";
			this.tabControlEinstellungen.SelectedIndex = 0;
			// 
			// tabPageDrucker
			// 
			this.tabPageDrucker.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageDrucker.Controls.Add(this.buttonDruckeinstellungen);
			this.tabPageDrucker.Controls.Add(this.groupBoxHilfslinie);
			resources.ApplyResources(this.tabPageDrucker, "tabPageDrucker");
			this.tabPageDrucker.Name = "tabPageDrucker";
			this.tabPageDrucker.UseVisualStyleBackColor = true;
			// 
			// buttonDruckeinstellungen
			// 
			resources.ApplyResources(this.buttonDruckeinstellungen, "buttonDruckeinstellungen");
			this.buttonDruckeinstellungen.Name = "buttonDruckeinstellungen";
			this.buttonDruckeinstellungen.Click += new System.EventHandler(this.buttonDruckeinstellungen_Click);
			// 
			// groupBoxHilfslinie
			// 
			this.groupBoxHilfslinie.Controls.Add(this.groupBoxVorschau);
			this.groupBoxHilfslinie.Controls.Add(this.buttonHilfslinienschrift);
			this.groupBoxHilfslinie.Controls.Add(this.checkBoxDruckerHilfslinien);
			this.groupBoxHilfslinie.Controls.Add(this.buttonHilfslinienfarbe);
			resources.ApplyResources(this.groupBoxHilfslinie, "groupBoxHilfslinie");
			this.groupBoxHilfslinie.Name = "groupBoxHilfslinie";
			this.groupBoxHilfslinie.TabStop = false;
			// 
			// groupBoxVorschau
			// 
			this.groupBoxVorschau.Controls.Add(this.labelVorschau);
			resources.ApplyResources(this.groupBoxVorschau, "groupBoxVorschau");
			this.groupBoxVorschau.Name = "groupBoxVorschau";
			this.groupBoxVorschau.TabStop = false;
			// 
			// labelVorschau
			// 
			this.labelVorschau.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelVorschau, "labelVorschau");
			this.labelVorschau.Name = "labelVorschau";
			// 
			// buttonHilfslinienschrift
			// 
			resources.ApplyResources(this.buttonHilfslinienschrift, "buttonHilfslinienschrift");
			this.buttonHilfslinienschrift.Name = "buttonHilfslinienschrift";
			this.buttonHilfslinienschrift.Click += new System.EventHandler(this.buttonHilfslinienschrift_Click);
			// 
			// checkBoxDruckerHilfslinien
			// 
			resources.ApplyResources(this.checkBoxDruckerHilfslinien, "checkBoxDruckerHilfslinien");
			this.checkBoxDruckerHilfslinien.Name = "checkBoxDruckerHilfslinien";
			this.checkBoxDruckerHilfslinien.CheckedChanged += new System.EventHandler(this.checkBoxDruckerHilfslinien_CheckedChanged);
			// 
			// buttonHilfslinienfarbe
			// 
			resources.ApplyResources(this.buttonHilfslinienfarbe, "buttonHilfslinienfarbe");
			this.buttonHilfslinienfarbe.Name = "buttonHilfslinienfarbe";
			this.buttonHilfslinienfarbe.Click += new System.EventHandler(this.buttonHilfslinienfarbe_Click);
			// 
			// tabPageInternational
			// 
			this.tabPageInternational.Controls.Add(this.groupBoxLanguage);
			resources.ApplyResources(this.tabPageInternational, "tabPageInternational");
			this.tabPageInternational.Name = "tabPageInternational";
			this.tabPageInternational.UseVisualStyleBackColor = true;
			// 
			// groupBoxLanguage
			// 
			this.groupBoxLanguage.Controls.Add(this.linkLabelTranslate);
			this.groupBoxLanguage.Controls.Add(this.labelTranslate);
			this.groupBoxLanguage.Controls.Add(this.comboBoxCultures);
			this.groupBoxLanguage.Controls.Add(this.labelCultureInfo);
			resources.ApplyResources(this.groupBoxLanguage, "groupBoxLanguage");
			this.groupBoxLanguage.Name = "groupBoxLanguage";
			this.groupBoxLanguage.TabStop = false;
			// 
			// linkLabelTranslate
			// 
			resources.ApplyResources(this.linkLabelTranslate, "linkLabelTranslate");
			this.linkLabelTranslate.Name = "linkLabelTranslate";
			this.linkLabelTranslate.TabStop = true;
			this.linkLabelTranslate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTranslate_LinkClicked);
			// 
			// labelTranslate
			// 
			resources.ApplyResources(this.labelTranslate, "labelTranslate");
			this.labelTranslate.Name = "labelTranslate";
			// 
			// comboBoxCultures
			// 
			this.comboBoxCultures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCultures.FormattingEnabled = true;
			this.comboBoxCultures.Items.AddRange(new object[] {
            resources.GetString("comboBoxCultures.Items"),
            resources.GetString("comboBoxCultures.Items1"),
            resources.GetString("comboBoxCultures.Items2")});
			resources.ApplyResources(this.comboBoxCultures, "comboBoxCultures");
			this.comboBoxCultures.Name = "comboBoxCultures";
			// 
			// labelCultureInfo
			// 
			resources.ApplyResources(this.labelCultureInfo, "labelCultureInfo");
			this.labelCultureInfo.MaximumSize = new System.Drawing.Size(350, 0);
			this.labelCultureInfo.Name = "labelCultureInfo";
			// 
			// tabPageInput
			// 
			this.tabPageInput.Controls.Add(this.checkBoxCombinedInputUseDuplicateNumbers);
			resources.ApplyResources(this.tabPageInput, "tabPageInput");
			this.tabPageInput.Name = "tabPageInput";
			this.tabPageInput.UseVisualStyleBackColor = true;
			// 
			// checkBoxCombinedInputUseDuplicateNumbers
			// 
			resources.ApplyResources(this.checkBoxCombinedInputUseDuplicateNumbers, "checkBoxCombinedInputUseDuplicateNumbers");
			this.checkBoxCombinedInputUseDuplicateNumbers.Name = "checkBoxCombinedInputUseDuplicateNumbers";
			this.checkBoxCombinedInputUseDuplicateNumbers.UseVisualStyleBackColor = true;
			// 
			// tabPageLogging
			// 
			this.tabPageLogging.Controls.Add(this.numericUpDownLogfilesNumber);
			this.tabPageLogging.Controls.Add(this.labelLogfilesNumber);
			resources.ApplyResources(this.tabPageLogging, "tabPageLogging");
			this.tabPageLogging.Name = "tabPageLogging";
			this.tabPageLogging.UseVisualStyleBackColor = true;
			// 
			// numericUpDownLogfilesNumber
			// 
			resources.ApplyResources(this.numericUpDownLogfilesNumber, "numericUpDownLogfilesNumber");
			this.numericUpDownLogfilesNumber.Name = "numericUpDownLogfilesNumber";
			// 
			// labelLogfilesNumber
			// 
			resources.ApplyResources(this.labelLogfilesNumber, "labelLogfilesNumber");
			this.labelLogfilesNumber.Name = "labelLogfilesNumber";
			// 
			// buttonHilfe
			// 
			resources.ApplyResources(this.buttonHilfe, "buttonHilfe");
			this.buttonHilfe.Name = "buttonHilfe";
			this.buttonHilfe.Click += new System.EventHandler(this.buttonHilfe_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			// 
			// checkBox1
			// 
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.Name = "checkBox1";
			// 
			// button2
			// 
			resources.ApplyResources(this.button2, "button2");
			this.button2.Name = "button2";
			// 
			// SettingsDialog
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonAbbrechen;
			this.Controls.Add(this.buttonHilfe);
			this.Controls.Add(this.buttonAbbrechen);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.tabControlEinstellungen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsDialog";
			this.ShowInTaskbar = false;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EinstellungenDialog_KeyDown);
			this.tabPageServer.ResumeLayout(false);
			this.tabPageServer.PerformLayout();
			this.groupBoxDatenbank.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
			this.tabControlEinstellungen.ResumeLayout(false);
			this.tabPageDrucker.ResumeLayout(false);
			this.groupBoxHilfslinie.ResumeLayout(false);
			this.groupBoxVorschau.ResumeLayout(false);
			this.tabPageInternational.ResumeLayout(false);
			this.groupBoxLanguage.ResumeLayout(false);
			this.groupBoxLanguage.PerformLayout();
			this.tabPageInput.ResumeLayout(false);
			this.tabPageLogging.ResumeLayout(false);
			this.tabPageLogging.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLogfilesNumber)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	    #endregion
    }
}
