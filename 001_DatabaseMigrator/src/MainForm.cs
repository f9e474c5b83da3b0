/*
 * Collects connection data for an old database, connects to it and to the target database named in
 * the settings file, then runs a Version0 migration from old to new and shows its statistics. Both
 * connections are kept in Program's static DBConnectionOld and DBConnectionNew, which
 * closeConnections closes. Setup must succeed in full (both connections open and the
 * importer/exporter initialized) before the runner is built; any setup failure is reported and
 * ends the click.
 */
using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.Windows.Forms;
using Genea;
using Genea.ImExport.Database;
using Genea.ImExport.Database.Switch;
using Genea.Tools.Database;
using Genea.Tools.Files;
using Genea.Tools.Migration;
using Genea.Tools.Migration.Version0;
using Genea.Tools.Settings;

namespace DatabaseMigrator
{
    /// <summary>
    /// Hauptfenster: Verbindungsdaten der alten Datenbank, Simulation und Start der Migration in die
    /// Datenbank der Einstellungsdatei.
    /// </summary>
    internal class MainForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxOld;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label labelHostname;
        private System.Windows.Forms.TextBox textBoxHostname;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.TextBox textBoxDatabase;
        private System.Windows.Forms.CheckBox checkBoxSimulation;
        private System.Windows.Forms.Button buttonStart;

        public MainForm()
        {
            InitializeComponent();
            // Preselects the first database type so that comboBoxType.Text names a type on the
            // first click; the DropDownList style allows no typed value.
            comboBoxType.SelectedIndex = 0;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // Importer/exporter index returned by initializing the target connection; the
            // migration runner writes through it.
            int index;
            try
            {
                // int.Parse throws on an empty or non-numeric port, which the catch below reports
                // like a failed connection.
                DatabaseConnectionSettings oldSettings = new DatabaseConnectionSettings(textBoxHostname.Text,
                    int.Parse(textBoxPort.Text), textBoxUsername.Text, textBoxPassword.Text, textBoxDatabase.Text);
                Program.DBConnectionOld = new DatabaseConnection(new OdbcConnection(),
                    Database.GetDatabase(comboBoxType.Text, oldSettings));
                Program.DBConnectionOld.Connect();

                // Ziel wie bei GeneaBackup aus der Einstellungsdatei
                DatabaseConnectionSettings newSettings = (DatabaseConnectionSettings)Program.Settings.GetSetting(
                    SettingsPaths.DatabaseConnectionSettings,
                    (object)new DatabaseConnectionSettings(Filenames.DefaultDatabaseFile.FullName, 0, "genea", "test", "genea"));
                // The target's database type also comes from the settings, defaulting to
                // "firebird".
                Program.DBConnectionNew = new DatabaseConnection(new OdbcConnection(),
                    Database.GetDatabase(Program.Settings.GetSetting(SettingsPaths.DatabaseType, "firebird"), newSettings));
                Program.DBConnectionNew.Connect();
                index = DatenbankInitialisierung.ImExporterInitialisieren(Text, Program.DBConnectionNew, false);
            }
            catch (Exception ex)
            {
                // Closes whatever was opened before the failure, for example the old connection
                // when only the new one failed.
                Trace.WriteLine(ex);
                closeConnections();
                MessageBox.Show(ex.Message, Text);
                return;
            }

            // The runner reads the old database through Version0DatabaseReader and writes through
            // the importer/exporter at index.
            MigrationRunner runner = new MigrationRunner(new Version0Migrator(new Version0DatabaseReader(Program.DBConnectionOld)), index);
            // With Simulation set, the runner is told to simulate rather than migrate; statistics
            // are still shown.
            runner.Simulation = checkBoxSimulation.Checked;
            MigrationStatistics stats = runner.Run();
            // Connections are closed before the statistics dialog opens, so they are not held
            // while it is shown.
            closeConnections();

            new BackupStatisticsDialog(stats).ShowDialog();
        }

        private void closeConnections()
        {
            // Null checks cover a click where setup failed before a connection was assigned.
            if (Program.DBConnectionOld != null)
                Program.DBConnectionOld.Close();
            if (Program.DBConnectionNew != null)
                Program.DBConnectionNew.Close();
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
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Texts, sizes and positions come from the form's resources; buttonStart is the
        /// AcceptButton, so Enter starts the migration.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.groupBoxOld = new System.Windows.Forms.GroupBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.labelHostname = new System.Windows.Forms.Label();
            this.textBoxHostname = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.textBoxDatabase = new System.Windows.Forms.TextBox();
            this.checkBoxSimulation = new System.Windows.Forms.CheckBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.groupBoxOld.SuspendLayout();
            this.SuspendLayout();
            this.groupBoxOld.Controls.Add(this.labelType);
            this.groupBoxOld.Controls.Add(this.comboBoxType);
            this.groupBoxOld.Controls.Add(this.labelHostname);
            this.groupBoxOld.Controls.Add(this.textBoxHostname);
            this.groupBoxOld.Controls.Add(this.labelPort);
            this.groupBoxOld.Controls.Add(this.textBoxPort);
            this.groupBoxOld.Controls.Add(this.labelUsername);
            this.groupBoxOld.Controls.Add(this.textBoxUsername);
            this.groupBoxOld.Controls.Add(this.labelPassword);
            this.groupBoxOld.Controls.Add(this.textBoxPassword);
            this.groupBoxOld.Controls.Add(this.labelDatabase);
            this.groupBoxOld.Controls.Add(this.textBoxDatabase);
            resources.ApplyResources(this.groupBoxOld, "groupBoxOld");
            this.groupBoxOld.Name = "groupBoxOld";
            this.groupBoxOld.TabStop = false;
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Items.AddRange(new object[] {
                resources.GetString("comboBoxType.Items"),
                resources.GetString("comboBoxType.Items1")});
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.Name = "comboBoxType";
            resources.ApplyResources(this.labelHostname, "labelHostname");
            this.labelHostname.Name = "labelHostname";
            resources.ApplyResources(this.textBoxHostname, "textBoxHostname");
            this.textBoxHostname.Name = "textBoxHostname";
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            resources.ApplyResources(this.textBoxPort, "textBoxPort");
            this.textBoxPort.Name = "textBoxPort";
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            resources.ApplyResources(this.labelDatabase, "labelDatabase");
            this.labelDatabase.Name = "labelDatabase";
            resources.ApplyResources(this.textBoxDatabase, "textBoxDatabase");
            this.textBoxDatabase.Name = "textBoxDatabase";
            resources.ApplyResources(this.checkBoxSimulation, "checkBoxSimulation");
            this.checkBoxSimulation.Name = "checkBoxSimulation";
            resources.ApplyResources(this.buttonStart, "buttonStart");
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            this.AcceptButton = this.buttonStart;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.checkBoxSimulation);
            this.Controls.Add(this.groupBoxOld);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.groupBoxOld.ResumeLayout(false);
            this.groupBoxOld.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
