/*
 * Provides the backup tool's window with two tabs: one writes the current database into a backup
 * file, the other reads such a file back into the default database. The constructor fills in a
 * dated target path in the backup directory and subscribes to the shared database connection, so
 * the status bar follows its state. Creating runs synchronously: the typed path becomes a Backup,
 * which gets the program version and is written out. Restoring picks a migrator by the version
 * chosen in the combo box, empties the target tables unless the simulation box is checked, then
 * runs a MigrationRunner and shows its statistics. F1 and the help buttons open the help page that
 * matches the active tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Genea;
using Genea.ImExport.Database;
using Genea.Tools.Files;
using Genea.Tools.Help;
using Genea.Tools.Migration;
using Genea.Tools.Migration.Version0;

namespace Genea_Backup
{	/// <summary>
	/// Hauptfenster der Anwendung.
	/// </summary>
	internal class MainForm : System.Windows.Forms.Form
	{
		#region Designervariablen

		private System.Windows.Forms.TabControl tabControlAufgaben;
		private System.Windows.Forms.TabPage tabPageBackupErstellen;
		private System.Windows.Forms.Button buttonBackupErstellenSpeicherortWaehlen;
		private System.Windows.Forms.TextBox textBoxBackupErstellenDateiname;
		private System.Windows.Forms.Label labelBackupErstellenDateiname;
		private System.Windows.Forms.Button buttonBackupErstellen;
		private System.Windows.Forms.TabPage tabPageBackupWiederherstellen;
		private System.Windows.Forms.GroupBox groupBoxBackupWiederherstellenInformationen;
		private System.Windows.Forms.TextBox textBoxBackupWiederherstellenGeaendert;
		private System.Windows.Forms.Label labelBackupWiederherstellenGeaendert;
		private System.Windows.Forms.Label labelBackupWiederherstellenErstellt;
		private System.Windows.Forms.TextBox textBoxBackupWiederherstellenErstellt;
		private System.Windows.Forms.Button buttonBackupWiederherstellenSpeicherortWaehlen;
		private System.Windows.Forms.TextBox textBoxBackupWiederherstellenDateiname;
		private System.Windows.Forms.Label labelBackupWiederherstellenDateiname;
		private System.Windows.Forms.Button buttonBackupWiederherstellen;
		private System.Windows.Forms.Label labelBackupWiederherstellenFortschritt;
		private System.Windows.Forms.ProgressBar progressBarBackupWiederherstellen;
		private System.Windows.Forms.ProgressBar progressBarBackupErstellen;
		private System.Windows.Forms.Label labelBackupErstellenFortschritt;
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips it
		/// through the null check.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Its item texts come from the resource file and must equal the case labels in
		/// buttonBackupWiederherstellen_Click exactly; any other text falls into the default
		/// branch, which asks the user to select a version.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxGeneaVersion;
		private System.Windows.Forms.Label labelGeneaVersion;
		/// <summary>
		/// When checked, restore skips the confirmation prompt and the table deletions, and the
		/// same flag is handed to the MigrationRunner as its Simulation setting.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxRestoreSimulation;
		private System.Windows.Forms.Button buttonCreateHelp;
		private System.Windows.Forms.Button buttonRestoreHelp;
		private System.Windows.Forms.StatusBar statusBar;

		#endregion

		/// <summary>
		/// Dateiendung für Backupdateien.
		/// </summary>
		private const string defaultErweiterung = "genea-backup";
		/// <summary>
		/// Benutzungsdateifilter für Backupdateien.
		/// </summary>
		private readonly string dateiFilterString;
		/// <summary>
		/// Wird auch der Deinstallationsmodus ausgeführt (vor der Deinstallation ist das Bakup anzufertigen)?
		/// </summary>
		private bool deinstallationsModus = false;

		/// <summary>
		/// Wird auch der Deinstallationsmodus ausgeführt (vor der Deinstallation ist das Bakup anzufertigen)?
		/// </summary>
		public bool Deinstallationsmodus
		{
			get { return deinstallationsModus; }
			// Any assignment removes the restore page and shows the uninstall note. Nothing in
			// this class adds the page back, so the form then offers only backup creation.
			set {
				deinstallationsModus = value;
				this.tabControlAufgaben.TabPages.Remove(this.tabPageBackupWiederherstellen); 
				MessageBox.Show(Messages.UninstallModeNote, Messages.UninstallModeNoteTitle); 
			}
		}

		/// <summary>
		/// Order matters: the controls must exist before the filter string and the default path are
		/// set. The current connection state is shown once directly, because subscribing to
		/// StateChange alone does not display it.
		/// </summary>
		public MainForm()
		{	//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			//
			// Dateiendungsstring zusammensetzen
			//
			this.dateiFilterString = dateiFilterStringZusammensetzen();

			//
			// Backuperstellen-Tab aktualisieren
			//
			string backupOrdner = Filenames.BackupDirectory.FullName;
			// The date part uses a fixed pattern, so no culture's date separator ends up in the
			// file name.
			string backupDateiname = Messages.BackupFrom + System.DateTime.Today.ToString("yyyy-MM-dd") + "." + defaultErweiterung;
			// The result has the form backup directory, then the BackupFrom text, then the date
			// and ".genea-backup". The user may overwrite the text box before creating the backup.
			string backupAbsolut = System.IO.Path.Combine(backupOrdner, backupDateiname);

			this.textBoxBackupErstellenDateiname.Text = backupAbsolut;
			
			//
			// Statusbar aktualisieren
			//
			EinstiegsPunkt.DatenbankVerbindung.StateChange += new DatabaseStateChangeHandler(this.datenbankVerbindung_StateChange);
			// The handler is attached to an object that outlives nothing in this form's Dispose;
			// the initial state is displayed here, and later changes arrive through
			// datenbankVerbindung_StateChange.
			this.datenbankVerbindungStatusAnzeigen(EinstiegsPunkt.DatenbankVerbindung.State);

		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{	if (disposing && components != null)
			{	components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Texts, positions and sizes come from the resource file through ApplyResources, so
		/// localized builds differ only in resources. The create progress bar starts with Maximum
		/// 5, and KeyPreview lets MainForm_KeyDown see F1 before the focused control does.
		/// </summary>
		private void InitializeComponent()
		{	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tabControlAufgaben = new System.Windows.Forms.TabControl();
			this.tabPageBackupErstellen = new System.Windows.Forms.TabPage();
			this.buttonCreateHelp = new System.Windows.Forms.Button();
			this.progressBarBackupErstellen = new System.Windows.Forms.ProgressBar();
			this.buttonBackupErstellenSpeicherortWaehlen = new System.Windows.Forms.Button();
			this.textBoxBackupErstellenDateiname = new System.Windows.Forms.TextBox();
			this.buttonBackupErstellen = new System.Windows.Forms.Button();
			this.labelBackupErstellenDateiname = new System.Windows.Forms.Label();
			this.labelBackupErstellenFortschritt = new System.Windows.Forms.Label();
			this.tabPageBackupWiederherstellen = new System.Windows.Forms.TabPage();
			this.buttonRestoreHelp = new System.Windows.Forms.Button();
			this.checkBoxRestoreSimulation = new System.Windows.Forms.CheckBox();
			this.comboBoxGeneaVersion = new System.Windows.Forms.ComboBox();
			this.labelGeneaVersion = new System.Windows.Forms.Label();
			this.groupBoxBackupWiederherstellenInformationen = new System.Windows.Forms.GroupBox();
			this.textBoxBackupWiederherstellenGeaendert = new System.Windows.Forms.TextBox();
			this.textBoxBackupWiederherstellenErstellt = new System.Windows.Forms.TextBox();
			this.labelBackupWiederherstellenErstellt = new System.Windows.Forms.Label();
			this.labelBackupWiederherstellenGeaendert = new System.Windows.Forms.Label();
			this.buttonBackupWiederherstellenSpeicherortWaehlen = new System.Windows.Forms.Button();
			this.textBoxBackupWiederherstellenDateiname = new System.Windows.Forms.TextBox();
			this.buttonBackupWiederherstellen = new System.Windows.Forms.Button();
			this.progressBarBackupWiederherstellen = new System.Windows.Forms.ProgressBar();
			this.labelBackupWiederherstellenDateiname = new System.Windows.Forms.Label();
			this.labelBackupWiederherstellenFortschritt = new System.Windows.Forms.Label();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.tabControlAufgaben.SuspendLayout();
			this.tabPageBackupErstellen.SuspendLayout();
			this.tabPageBackupWiederherstellen.SuspendLayout();
			this.groupBoxBackupWiederherstellenInformationen.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlAufgaben
			// 
			this.tabControlAufgaben.Controls.Add(this.tabPageBackupErstellen);
			this.tabControlAufgaben.Controls.Add(this.tabPageBackupWiederherstellen);
			resources.ApplyResources(this.tabControlAufgaben, "tabControlAufgaben");
			this.tabControlAufgaben.Name = "tabControlAufgaben";
			this.tabControlAufgaben.SelectedIndex = 0;
			this.tabControlAufgaben.SelectedIndexChanged += new System.EventHandler(this.tabControlAufgaben_SelectedIndexChanged);
			// 
			// tabPageBackupErstellen
			// 
			this.tabPageBackupErstellen.Controls.Add(this.buttonCreateHelp);
			this.tabPageBackupErstellen.Controls.Add(this.progressBarBackupErstellen);
			this.tabPageBackupErstellen.Controls.Add(this.buttonBackupErstellenSpeicherortWaehlen);
			this.tabPageBackupErstellen.Controls.Add(this.textBoxBackupErstellenDateiname);
			this.tabPageBackupErstellen.Controls.Add(this.buttonBackupErstellen);
			this.tabPageBackupErstellen.Controls.Add(this.labelBackupErstellenDateiname);
			this.tabPageBackupErstellen.Controls.Add(this.labelBackupErstellenFortschritt);
			resources.ApplyResources(this.tabPageBackupErstellen, "tabPageBackupErstellen");
			this.tabPageBackupErstellen.Name = "tabPageBackupErstellen";
			// 
			// buttonCreateHelp
			// 
			resources.ApplyResources(this.buttonCreateHelp, "buttonCreateHelp");
			this.buttonCreateHelp.Name = "buttonCreateHelp";
			this.buttonCreateHelp.Click += new System.EventHandler(this.buttonCreateHelp_Click);
			// 
			// progressBarBackupErstellen
			// 
			resources.ApplyResources(this.progressBarBackupErstellen, "progressBarBackupErstellen");
			this.progressBarBackupErstellen.Maximum = 5;
			this.progressBarBackupErstellen.Name = "progressBarBackupErstellen";
			// 
			// buttonBackupErstellenSpeicherortWaehlen
			// 
			resources.ApplyResources(this.buttonBackupErstellenSpeicherortWaehlen, "buttonBackupErstellenSpeicherortWaehlen");
			this.buttonBackupErstellenSpeicherortWaehlen.Name = "buttonBackupErstellenSpeicherortWaehlen";
			this.buttonBackupErstellenSpeicherortWaehlen.Click += new System.EventHandler(this.buttonBackupErstellenSpeicherortWaehlen_Click);
			// 
			// textBoxBackupErstellenDateiname
			// 
			resources.ApplyResources(this.textBoxBackupErstellenDateiname, "textBoxBackupErstellenDateiname");
			this.textBoxBackupErstellenDateiname.Name = "textBoxBackupErstellenDateiname";
			// 
			// buttonBackupErstellen
			// 
			resources.ApplyResources(this.buttonBackupErstellen, "buttonBackupErstellen");
			this.buttonBackupErstellen.Name = "buttonBackupErstellen";
			this.buttonBackupErstellen.Click += new System.EventHandler(this.buttonBackupErstellen_Click);
			// 
			// labelBackupErstellenDateiname
			// 
			resources.ApplyResources(this.labelBackupErstellenDateiname, "labelBackupErstellenDateiname");
			this.labelBackupErstellenDateiname.Name = "labelBackupErstellenDateiname";
			// 
			// labelBackupErstellenFortschritt
			// 
			resources.ApplyResources(this.labelBackupErstellenFortschritt, "labelBackupErstellenFortschritt");
			this.labelBackupErstellenFortschritt.Name = "labelBackupErstellenFortschritt";
			// 
			// tabPageBackupWiederherstellen
			// 
			this.tabPageBackupWiederherstellen.Controls.Add(this.buttonRestoreHelp);
			this.tabPageBackupWiederherstellen.Controls.Add(this.checkBoxRestoreSimulation);
			this.tabPageBackupWiederherstellen.Controls.Add(this.comboBoxGeneaVersion);
			this.tabPageBackupWiederherstellen.Controls.Add(this.labelGeneaVersion);
			this.tabPageBackupWiederherstellen.Controls.Add(this.groupBoxBackupWiederherstellenInformationen);
			this.tabPageBackupWiederherstellen.Controls.Add(this.buttonBackupWiederherstellenSpeicherortWaehlen);
			this.tabPageBackupWiederherstellen.Controls.Add(this.textBoxBackupWiederherstellenDateiname);
			this.tabPageBackupWiederherstellen.Controls.Add(this.buttonBackupWiederherstellen);
			this.tabPageBackupWiederherstellen.Controls.Add(this.progressBarBackupWiederherstellen);
			this.tabPageBackupWiederherstellen.Controls.Add(this.labelBackupWiederherstellenDateiname);
			this.tabPageBackupWiederherstellen.Controls.Add(this.labelBackupWiederherstellenFortschritt);
			resources.ApplyResources(this.tabPageBackupWiederherstellen, "tabPageBackupWiederherstellen");
			this.tabPageBackupWiederherstellen.Name = "tabPageBackupWiederherstellen";
			// 
			// buttonRestoreHelp
			// 
			resources.ApplyResources(this.buttonRestoreHelp, "buttonRestoreHelp");
			this.buttonRestoreHelp.Name = "buttonRestoreHelp";
			this.buttonRestoreHelp.Click += new System.EventHandler(this.buttonRestoreHelp_Click);
			// 
			// checkBoxRestoreSimulation
			// 
			resources.ApplyResources(this.checkBoxRestoreSimulation, "checkBoxRestoreSimulation");
			this.checkBoxRestoreSimulation.Name = "checkBoxRestoreSimulation";
			this.checkBoxRestoreSimulation.UseVisualStyleBackColor = true;
			// 
			// comboBoxGeneaVersion
			// 
			this.comboBoxGeneaVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGeneaVersion.FormattingEnabled = true;
			this.comboBoxGeneaVersion.Items.AddRange(new object[] {
				resources.GetString("comboBoxGeneaVersion.Items"),
				resources.GetString("comboBoxGeneaVersion.Items1"),
				resources.GetString("comboBoxGeneaVersion.Items2"),
				resources.GetString("comboBoxGeneaVersion.Items3"),
				resources.GetString("comboBoxGeneaVersion.Items4")});
			resources.ApplyResources(this.comboBoxGeneaVersion, "comboBoxGeneaVersion");
			this.comboBoxGeneaVersion.Name = "comboBoxGeneaVersion";
			// 
			// labelGeneaVersion
			// 
			resources.ApplyResources(this.labelGeneaVersion, "labelGeneaVersion");
			this.labelGeneaVersion.Name = "labelGeneaVersion";
			// 
			// groupBoxBackupWiederherstellenInformationen
			// 
			resources.ApplyResources(this.groupBoxBackupWiederherstellenInformationen, "groupBoxBackupWiederherstellenInformationen");
			this.groupBoxBackupWiederherstellenInformationen.Controls.Add(this.textBoxBackupWiederherstellenGeaendert);
			this.groupBoxBackupWiederherstellenInformationen.Controls.Add(this.textBoxBackupWiederherstellenErstellt);
			this.groupBoxBackupWiederherstellenInformationen.Controls.Add(this.labelBackupWiederherstellenErstellt);
			this.groupBoxBackupWiederherstellenInformationen.Controls.Add(this.labelBackupWiederherstellenGeaendert);
			this.groupBoxBackupWiederherstellenInformationen.Name = "groupBoxBackupWiederherstellenInformationen";
			this.groupBoxBackupWiederherstellenInformationen.TabStop = false;
			// 
			// textBoxBackupWiederherstellenGeaendert
			// 
			resources.ApplyResources(this.textBoxBackupWiederherstellenGeaendert, "textBoxBackupWiederherstellenGeaendert");
			this.textBoxBackupWiederherstellenGeaendert.Name = "textBoxBackupWiederherstellenGeaendert";
			// 
			// textBoxBackupWiederherstellenErstellt
			// 
			resources.ApplyResources(this.textBoxBackupWiederherstellenErstellt, "textBoxBackupWiederherstellenErstellt");
			this.textBoxBackupWiederherstellenErstellt.Name = "textBoxBackupWiederherstellenErstellt";
			// 
			// labelBackupWiederherstellenErstellt
			// 
			resources.ApplyResources(this.labelBackupWiederherstellenErstellt, "labelBackupWiederherstellenErstellt");
			this.labelBackupWiederherstellenErstellt.Name = "labelBackupWiederherstellenErstellt";
			// 
			// labelBackupWiederherstellenGeaendert
			// 
			resources.ApplyResources(this.labelBackupWiederherstellenGeaendert, "labelBackupWiederherstellenGeaendert");
			this.labelBackupWiederherstellenGeaendert.Name = "labelBackupWiederherstellenGeaendert";
			// 
			// buttonBackupWiederherstellenSpeicherortWaehlen
			// 
			resources.ApplyResources(this.buttonBackupWiederherstellenSpeicherortWaehlen, "buttonBackupWiederherstellenSpeicherortWaehlen");
			this.buttonBackupWiederherstellenSpeicherortWaehlen.Name = "buttonBackupWiederherstellenSpeicherortWaehlen";
			this.buttonBackupWiederherstellenSpeicherortWaehlen.Click += new System.EventHandler(this.buttonBackupWiederherstellenSpeicherortWaehlen_Click);
			// 
			// textBoxBackupWiederherstellenDateiname
			// 
			resources.ApplyResources(this.textBoxBackupWiederherstellenDateiname, "textBoxBackupWiederherstellenDateiname");
			this.textBoxBackupWiederherstellenDateiname.Name = "textBoxBackupWiederherstellenDateiname";
			this.textBoxBackupWiederherstellenDateiname.TextChanged += new System.EventHandler(this.textBoxBackupWiederherstellenDateiname_TextChanged);
			// 
			// buttonBackupWiederherstellen
			// 
			resources.ApplyResources(this.buttonBackupWiederherstellen, "buttonBackupWiederherstellen");
			this.buttonBackupWiederherstellen.Name = "buttonBackupWiederherstellen";
			this.buttonBackupWiederherstellen.Click += new System.EventHandler(this.buttonBackupWiederherstellen_Click);
			// 
			// progressBarBackupWiederherstellen
			// 
			resources.ApplyResources(this.progressBarBackupWiederherstellen, "progressBarBackupWiederherstellen");
			this.progressBarBackupWiederherstellen.Name = "progressBarBackupWiederherstellen";
			// 
			// labelBackupWiederherstellenDateiname
			// 
			resources.ApplyResources(this.labelBackupWiederherstellenDateiname, "labelBackupWiederherstellenDateiname");
			this.labelBackupWiederherstellenDateiname.Name = "labelBackupWiederherstellenDateiname";
			// 
			// labelBackupWiederherstellenFortschritt
			// 
			resources.ApplyResources(this.labelBackupWiederherstellenFortschritt, "labelBackupWiederherstellenFortschritt");
			this.labelBackupWiederherstellenFortschritt.Name = "labelBackupWiederherstellenFortschritt";
			// 
			// statusBar
			// 
			resources.ApplyResources(this.statusBar, "statusBar");
			this.statusBar.Name = "statusBar";
			this.statusBar.SizingGrip = false;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.tabControlAufgaben);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.tabControlAufgaben.ResumeLayout(false);
			this.tabPageBackupErstellen.ResumeLayout(false);
			this.tabPageBackupErstellen.PerformLayout();
			this.tabPageBackupWiederherstellen.ResumeLayout(false);
			this.tabPageBackupWiederherstellen.PerformLayout();
			this.groupBoxBackupWiederherstellenInformationen.ResumeLayout(false);
			this.groupBoxBackupWiederherstellenInformationen.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Eigenschaften und Methoden
		
		/// <summary>
		/// Pfad, in dem das Backup erstellt werden soll.
		/// </summary>
		public string DateinameErstellen
		{	get { return this.textBoxBackupErstellenDateiname.Text; }
			// buttonBackupErstellen_Click reads the text box directly, so a value set here is
			// exactly what gets written.
			set { this.textBoxBackupErstellenDateiname.Text = value; }
		}

		/// <summary>
		/// Pfad, von dem ein Backup geladen werden soll.
		/// </summary>
		public string DateinameWiederherstellen
		{	get { return this.textBoxBackupWiederherstellenDateiname.Text; }
			// Setting this raises TextChanged, which refreshes the date fields and enables or
			// disables the restore button.
			set { this.textBoxBackupWiederherstellenDateiname.Text = value; }
		}

		/// <summary>
		/// Aktives Tab.
		/// </summary>
		public int AktiverTabIndex
		{	get { return this.tabControlAufgaben.SelectedIndex; }
			// Index 0 is the create page; index 1 is the restore page only while uninstall mode
			// has not removed it.
			set { this.tabControlAufgaben.SelectedIndex = value; }
		}

		/// <summary>
		/// Erstellt dei Benutzungsdatei-Filterangabe.
		/// </summary>
		private string dateiFilterStringZusammensetzen()
		{	return Messages.FilterGeneaBackup + "|*." + defaultErweiterung + "|" + Messages.FilterAllFiles + "|*.*";
		}

		#endregion

		#region Sonstige Aktionen der Designeroberfläche

		/// <summary>
		/// Auswählung des Speicherortes bei der Backupwiederherstellung.
		/// </summary>
		private void buttonBackupWiederherstellenSpeicherortWaehlen_Click(object sender, System.EventArgs e)
		{	OpenFileDialog savedialog = new OpenFileDialog();

			savedialog.CheckFileExists = true;  // Datei auf Existenz überprüfen
			savedialog.CheckPathExists = true;  // Pfad auf Existenz überprüfen
			savedialog.DefaultExt = defaultErweiterung; // Standarderweiterung der Backupdateien
			savedialog.DereferenceLinks = true; // Verlinkungen auflösen
			savedialog.Filter = dateiFilterString; // Defaultfilter für Backups
			savedialog.Multiselect = false;     // Nur eine Datei auswählbar
			savedialog.RestoreDirectory = true; // Arbeitsverzeichnis wiederherstellen
			savedialog.Title = Messages.WhichBackupRestore; // Titelzeile
			// A directory path is given as FileName so that the dialog opens in the backup
			// directory; RestoreDirectory keeps the process working directory unchanged after the
			// dialog closes.
			savedialog.FileName = Filenames.BackupDirectory.FullName; // aktueller Ordner

			// Hilfe
			savedialog.ShowHelp = true;
            savedialog.HelpRequest += delegate(object val, System.EventArgs arg) { HelpLauncher.OpenPage(HelpPages.RestoreBackup); };

			if (savedialog.ShowDialog() == DialogResult.OK)
			{	// Dateiname übernehmen
				// Setting Text raises textBoxBackupWiederherstellenDateiname_TextChanged, which
				// shows the file dates and updates the restore button.
				this.textBoxBackupWiederherstellenDateiname.Text = savedialog.FileName;
			}
		}

		/// <summary>
		/// Auswahl des Speicherortes bei der Backupanfertigung.
		/// </summary>
		private void buttonBackupErstellenSpeicherortWaehlen_Click(object sender, System.EventArgs e)
		{	string aktuellerName = ( String.IsNullOrEmpty(this.textBoxBackupErstellenDateiname.Text) ? Filenames.BackupDirectory.FullName : this.textBoxBackupErstellenDateiname.Text );
			// Splits the current path into name and folder for the dialog; for example,
			// D\n.genea-backup gives n.genea-backup and D. When the box is empty, the backup
			// directory's full name is split instead, so its last segment is suggested as the file
			// name.
			string aktuellerPfad = Path.GetFileName(aktuellerName);
			string aktuellerOrdner = Path.GetDirectoryName(aktuellerName);
			SaveFileDialog savedialog = new SaveFileDialog();
			
			savedialog.AddExtension = true; // Dateiendung evtl. anhängen
			savedialog.CheckFileExists = false; // Datei auf Existenz überprüfen
			savedialog.CheckPathExists = false; // Pfad auf Existenz überprüfen
			savedialog.CreatePrompt = true; // Datei ggf. anlegen
			savedialog.DefaultExt = defaultErweiterung; // Standarderweiterung der Backupdateien
			savedialog.DereferenceLinks = true; // Verlinkungen auflösen
			savedialog.Filter = dateiFilterString; // Defaultfilter für Backups
			savedialog.OverwritePrompt = true; // Überschreiben bestätigen
			savedialog.RestoreDirectory = true; // Arbeitsverzeichnis wiederherstellen
			savedialog.ValidateNames = true; // Dateinamen validieren
			savedialog.Title = Messages.SaveBackupLocation; // Titelzeile
			savedialog.InitialDirectory = aktuellerOrdner; // aktueller Ordner
			savedialog.FileName = aktuellerPfad; // aktueller Pfad

            // Hilfe
			savedialog.ShowHelp = true;
			// ShowHelp adds a Help button to the dialog, and this handler opens the create help
			// page for it.
			savedialog.HelpRequest += delegate(object val, System.EventArgs arg) { HelpLauncher.OpenPage(HelpPages.CreateBackup); };

			if (savedialog.ShowDialog() == DialogResult.OK)
			{	// Informationen holen
				// FileInfo turns the chosen name into a full path before it goes back into the
				// text box.
				FileInfo neuBackup = new FileInfo(savedialog.FileName);
			
				// Backup-Anlegen-Fenster anpassen
				this.textBoxBackupErstellenDateiname.Text = neuBackup.FullName;
			}

		}
		
		/// <summary>
		/// Reaktion auf Änderung des Verbindungsstatus.
		/// </summary>
		private void datenbankVerbindung_StateChange(object sender, DatabaseConnectionState neu)
		{	this.datenbankVerbindungStatusAnzeigen(neu);
		}

		/// <summary>
		/// Neuen Status anzeigen.
		/// </summary>
		private void datenbankVerbindungStatusAnzeigen(DatabaseConnectionState neu)
		{	switch (neu)
			{	case DatabaseConnectionState.Closed:
					this.statusBar.Text = Messages.DBStatusClosed;
					break;
				// Only Closed and Open change the text; any other state keeps the previous text
				// but is still written to the trace below.
				case DatabaseConnectionState.Open:
					this.statusBar.Text = Messages.DBStatusOpen;
					break;
			}

			// LOG
			System.Diagnostics.Trace.WriteLine(String.Format(LogMessages.DBConnectionState, neu));
		}

		#endregion
		
		#region Seite: Backupanfertigung

		/// <summary>
		/// Backup erstellen.
		/// </summary>
		private void buttonBackupErstellen_Click(object sender, System.EventArgs e)
		{	// LOG
			// Runs synchronously on the UI thread, so the window does not respond until WriteFile
			// returns and the success dialog is closed.
			System.Diagnostics.Trace.WriteLine(LogMessages.WritingBackup);

			// The path is taken as typed; a relative text resolves against the current working
			// directory.
			FileInfo backupFile = new FileInfo(this.textBoxBackupErstellenDateiname.Text);
			Backup backup = new Backup(backupFile);

			// Version des Programms übernehmen
			Assembly a = Assembly.GetAssembly(this.GetType());
			Version v = a.GetName().Version;
			backup.GeneaVersion = String.Format("{0}.{1}.{2}", v.Major, v.Minor, v.Build); // Major.Minor.Build.Revision => Major.Minor.Build

			// Überprüfen, ob eine Verzeichnisstruktur existiert
			DirectoryInfo verzeichnis = backupFile.Directory;
			// The folder is created before WriteFile so that a path typed into a new folder works;
			// Create also builds any missing parent folders.
			if (!verzeichnis.Exists)
			{	// Verzeichnisstruktur anlegen
				verzeichnis.Create();
			}

			// LOG
			System.Diagnostics.Trace.WriteLine(String.Format(LogMessages.WritingBackupFile, backupFile.FullName));
			
			// Backup schreiben
			backup.WriteFile();
			
			// The success dialog links to the restore help page, pointing the user to the way
			// back.
			HyperlinkMessageBox mbox = new HyperlinkMessageBox(Messages.BackupCreatedSuccessfully, Messages.BackupCreatedSuccessfullyTitle, HelpPages.RestoreBackup);
			mbox.ShowDialog();		
			
			// Fortschrittsbalken zurücksetzen
			this.progressBarBackupErstellen.Value = this.progressBarBackupErstellen.Minimum;
			
			// LOG
			System.Diagnostics.Trace.WriteLine(String.Format(LogMessages.WritingBackupFileFinished, backupFile.FullName));
		}

		/// <summary>
		/// Fortschritt wird bei der Backupanfertigung angeahl neuer Nachrichten aktualisiert.
		/// </summary>
		private void backupErstellen_FortschrittGeaendert(Backup sender, Genea.Tools.Migration.BackupProgressEventArgs args)
		{	// NachrichtenzahL/-fortschritt übernehmen
			// Minimum and Maximum are set before Value so that Value lies inside the new range;
			// ProgressBar throws when Value falls outside Minimum and Maximum.
			progressBarBackupErstellen.Minimum = args.ProgressMinimum; 
			progressBarBackupErstellen.Maximum = args.ProgressMaximum;
			progressBarBackupErstellen.Value = args.ProgressCurrent; 
		}

		#endregion
		
		#region Seite: Backupwiederherstellung

		/// <summary>
		/// Fortschritt bei der Backupwiederherstellung aktualisieren.
		/// </summary>
		private void backupWiederherstellen_FortschrittGeaendert(object sender, Genea.Tools.Migration.BackupProgressEventArgs e)
		{	progressBarBackupWiederherstellen.Minimum = e.ProgressMinimum;
			progressBarBackupWiederherstellen.Maximum = e.ProgressMaximum;
			// Same order as for creation: set the range first, then the value.
			progressBarBackupWiederherstellen.Value = e.ProgressCurrent;
		}

		/// <summary>
		/// Backup wiederherstellen.
		/// </summary>
		private void buttonBackupWiederherstellen_Click(object sender, System.EventArgs e)
		{	// LOG
			System.Diagnostics.Trace.WriteLine(LogMessages.RestoringBackup);

			if(!this.checkBoxRestoreSimulation.Checked)
			{	// sicherheitshalber Nachfragen!!
				// Only Yes continues; No and Cancel both return before anything is read or
				// deleted.
				if(MessageBox.Show(Messages.ReallyRestore, Messages.ReallyRestoreTitle, MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
				{	return;
				}
			}
			else
			{	System.Diagnostics.Trace.WriteLine(LogMessages.RestoringBackupSimulation);
			}

			// LOG
			FileInfo backupFile = new FileInfo(this.textBoxBackupWiederherstellenDateiname.Text);
			System.Diagnostics.Trace.WriteLine(String.Format(LogMessages.RestoringBackupFilename, backupFile.FullName));

			// TextChanged disables the button for missing files, but the file can disappear after
			// that check, so it is tested again here.
			if(!backupFile.Exists)
			{	// Die Datei existiert nicht
				MessageBox.Show(Messages.FileDoesntExist);

				// LOG
				System.Diagnostics.Trace.WriteLine(String.Format(LogMessages.RestoringBackupFilenameDoesntExist, backupFile.FullName));
				return;
			}

			// Migrator holen
			Migrator m;
			// SelectedItem is null until the user picks an entry. Null and any unlisted text reach
			// the default branch, which returns before any data is deleted.
			string selected = this.comboBoxGeneaVersion.SelectedItem == null ? null : this.comboBoxGeneaVersion.SelectedItem.ToString();
			switch (selected)
			{	case "1.4":
				case "1.2":
				case "1.0":
					// Files from 1.0, 1.2 and 1.4 are read by the same Backup class and wrapped in
					// a NullMigrator.
					m = new NullMigrator(new Backup(backupFile));
					break;
				case "0.8":
					// The 0.8 and 0.6 formats each have their own reader, and both feed a
					// Version0Migrator.
					m = new Version0Migrator(new Version08Reader(backupFile));
					break;
				case "0.6":
					m = new Version0Migrator(new Version06Reader(backupFile));
					break;
				default:
					MessageBox.Show(Messages.SelectVersion, Messages.SelectVersionTitle);
					return;
			}
            
			// LOG
			System.Diagnostics.Trace.WriteLine(String.Format(LogMessages.RestoringBackupVersion, selected));

			// Deletion happens only outside simulation and before the runner starts, so the
			// migrated data goes into emptied individual, event, multimedia object and multimedia
			// link tables of the default database.
			if(!this.checkBoxRestoreSimulation.Checked)
			{	// Backup wiederherstellen
				
				// LOG
				System.Diagnostics.Trace.WriteLine(LogMessages.DeletingIndividuals);

				// Alle Personen löschen
				Genea.ImExport.ImExportManager.Manager.DeleteAllIndividuals(EinstiegsPunkt.DefaultDatabaseIndex);
                
				// LOG
				System.Diagnostics.Trace.WriteLine(LogMessages.DeletingIndividualEvents);
                
				// Alle Ereignisse löschen
				Genea.ImExport.ImExportManager.Manager.DeleteAllIndividualEvents(EinstiegsPunkt.DefaultDatabaseIndex);
                
				// LOG
				System.Diagnostics.Trace.WriteLine(LogMessages.DeletingMultimediaObjects);

				// Alle Multimediaobjekte löschen
				Genea.ImExport.ImExportManager.Manager.DeleteAllMultimediaObjects(EinstiegsPunkt.DefaultDatabaseIndex);

				// LOG
				System.Diagnostics.Trace.WriteLine(LogMessages.DeletingMultimediaLinks);

				// Alle Multmediaverknüpfungen löschen
				Genea.ImExport.ImExportManager.Manager.DeleteAllMultimediaLinks(EinstiegsPunkt.DefaultDatabaseIndex);
			}
			
			// MigrationsRunner holen

			MigrationRunner runner = new MigrationRunner(m, EinstiegsPunkt.DefaultDatabaseIndex);
			// The same checkbox state that skipped the deletions tells the runner whether this is
			// a simulated run.
			runner.Simulation = this.checkBoxRestoreSimulation.Checked;
			// LOG
			System.Diagnostics.Trace.WriteLine(LogMessages.StartRestoringBackup);
			
			// Migration durchführen
			Genea.Tools.Migration.MigrationStatistics report = runner.Run();

			// LOG
			System.Diagnostics.Trace.WriteLine(LogMessages.FinishedRestoringBackup);

			// Fortschrittsbalken zurücksetzen
			this.progressBarBackupWiederherstellen.Value = this.progressBarBackupWiederherstellen.Minimum;

			// Ergebnisdialog anzeigen
			BackupStatisticsDialog statistik = new BackupStatisticsDialog(report);
			// The dialog is shown in both modes, so a simulation still reports the statistics of
			// the run.
			statistik.ShowDialog();
		}

		/// <summary>
		/// Änderungen im Dateinamen aktualisieren, Ereignisdetails anzeigen.
		/// </summary>
		private void textBoxBackupWiederherstellenDateiname_TextChanged(object sender, System.EventArgs e)
		{	// Überprüfen, ob das Backup existiert
			// Runs on every keystroke and after every dialog selection. File.Exists returns false
			// for empty or invalid paths rather than throwing; in that case both date fields are
			// cleared and the restore button is disabled. The dates use the current culture's
			// default format.
			if(System.IO.File.Exists(this.textBoxBackupWiederherstellenDateiname.Text))
			{	FileInfo backupFile = new FileInfo(this.textBoxBackupWiederherstellenDateiname.Text);
				this.textBoxBackupWiederherstellenErstellt.Text = backupFile.CreationTime.ToString();
				this.textBoxBackupWiederherstellenGeaendert.Text = backupFile.LastWriteTime.ToString();
			}
			else
			{	this.textBoxBackupWiederherstellenErstellt.Text = "";
				this.textBoxBackupWiederherstellenGeaendert.Text = "";
			}

			// Evtl. Button deaktivieren
			this.buttonBackupWiederherstellen.Enabled = System.IO.File.Exists(this.textBoxBackupWiederherstellenDateiname.Text);
		}

		#endregion

		private void tabControlAufgaben_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void buttonCreateHelp_Click(object sender, System.EventArgs e)
		{
			Genea.Tools.Help.HelpLauncher.OpenPage(HelpPages.CreateBackup);
		}

		private void buttonRestoreHelp_Click(object sender, System.EventArgs e)
		{
			Genea.Tools.Help.HelpLauncher.OpenPage(HelpPages.RestoreBackup);
		}

		private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyData must equal F1 alone, so F1 pressed with Shift, Ctrl or Alt does not match.
			// When neither known page is selected, no help opens.
			if(e.KeyData == Keys.F1)
			{
				if(this.tabControlAufgaben.SelectedTab == this.tabPageBackupErstellen)
					Genea.Tools.Help.HelpLauncher.OpenPage(HelpPages.CreateBackup);
				else if(this.tabControlAufgaben.SelectedTab == this.tabPageBackupWiederherstellen)
					Genea.Tools.Help.HelpLauncher.OpenPage(HelpPages.RestoreBackup);
			}
		}
	}
}
