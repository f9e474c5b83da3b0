/*
 * Loads application settings into a tabbed dialog, lets the user edit them, and writes them back
 * only when OK is clicked. The constructor reads each value from EntryPoint.Settings, falling back
 * to a default, and pushes it into a control. The public properties read and write those controls
 * directly, so the controls hold the state and no separate copy exists. Print and page settings
 * are the exception: they are passed in, replaced if the page setup dialog is confirmed, and read
 * back by the caller through SeitenEinstellungen and DruckerEinstellungen.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Genea.Tools.Help;
using System.Globalization;
using System.Diagnostics;
using Genea.ImExport.Database.Switch;

namespace Genea.Tools.Settings
{
	public partial class SettingsDialog : Form
	{
		#region events

		/// <summary>
		/// Declared for culture changes, but no code in this class raises it.
		/// </summary>
		public event EventHandler<SimpleEventArgs<CultureInfo>> CultureChanged;

		#endregion

		#region variables from designer

		private Button buttonOk;
		private Button buttonAbbrechen;
		private TabPage tabPageServer;
		private GroupBox groupBoxDatenbank;
		private RadioButton radioButtonMySQL;
		private RadioButton radioButtonFirebird;
		private NumericUpDown numericUpDownPort;
		private Label labelPasswort;
		private TextBox textBoxPasswort;
		private TextBox textBoxBenutzername;
		private Label labelBenutzername;
		private Label labelDatenbankServerPort;
		private TextBox textBoxDatenbankServer;
		private Label labelDatenbankServer;
		private TabControl tabControlEinstellungen;
		private TabPage tabPageDrucker;
		private CheckBox checkBoxDruckerHilfslinien;
		private GroupBox groupBoxHilfslinie;
		private Button buttonDruckeinstellungen;
		private PageSettings seitenEinstellungen;
		private PrinterSettings druckerEinstellungen;
		private Label labelVorschau;
		private Button buttonHilfslinienschrift;
		private Button buttonHilfslinienfarbe;
		private GroupBox groupBoxVorschau;
		private Button buttonHilfe;
		private TabPage tabPageInternational;
		private GroupBox groupBox2;
		private Label label1;
		private Button button1;
		private CheckBox checkBox1;
		private Button button2;
		private GroupBox groupBoxLanguage;
		private Label labelCultureInfo;
		private ComboBox comboBoxCultures;
		private Label labelTranslate;
		private LinkLabel linkLabelTranslate;
		private TabPage tabPageInput;
		private CheckBox checkBoxCombinedInputUseDuplicateNumbers;
        private TabPage tabPageLogging;
        private NumericUpDown numericUpDownLogfilesNumber;
        private Label labelLogfilesNumber;

		#endregion

		#region fields

		/// <summary>
		/// Fallback for the log file count when the setting is missing.
		/// </summary>
		readonly int defaultLogFileCount = 10;

		#endregion

		#region constructor

		public SettingsDialog(PageSettings cSeitenEinstellungen, PrinterSettings cDruckerEinstellungen)
		{
			InitializeComponent();
			// Replaces the designer's port limit of 65536 with int.MaxValue, so any int port
			// stored in the settings can be assigned to Value without going out of range.
			numericUpDownPort.Maximum = int.MaxValue;

            // configure database server settings
            string dbType = EntryPoint.Settings.GetSetting(SettingsPaths.DatabaseType, "firebird");
            // Any stored value other than exactly "mysql", including a differently cased one,
            // selects Firebird.
            if ("mysql".Equals(dbType))
			{
				radioButtonMySQL.Checked = true;
			}
			else
			{
				radioButtonFirebird.Checked = true;
			}
            // The fallback connection puts the default database file's full path in the hostname
            // slot with port 0.
            DatabaseConnectionSettings connectionSettings = (DatabaseConnectionSettings)EntryPoint.Settings.GetSetting(
                SettingsPaths.DatabaseConnectionSettings,
                new DatabaseConnectionSettings(Tools.Files.Filenames.DefaultDatabaseFile.FullName,0,"genea","test","genea"));

            textBoxDatenbankServer.Text = connectionSettings.Hostname;
            numericUpDownPort.Value = connectionSettings.Port;
			textBoxBenutzername.Text = connectionSettings.Username;
			textBoxPasswort.Text = connectionSettings.Password;

			// configure print settings
			druckerEinstellungen = cDruckerEinstellungen;
			seitenEinstellungen = cSeitenEinstellungen;

			// Assigning through this property also sets the preview text, so it must run after
			// InitializeComponent.
			hilfslinienAnzeigen = EntryPoint.Settings.GetSetting(SettingsPaths.PrintingShowAlignmentLines, true);
			AlignmentLinesColor = EntryPoint.Settings.GetSetting(SettingsPaths.PrintingAlignmentLinesColor, (SerializableColor)(Color.Red));
			AlignmentLinesFont = EntryPoint.Settings.GetSetting(SettingsPaths.PrintingAlignmentLinesFont, new SerializableFont("Times New Roman", 12, FontStyle.Regular));

			// configure language settings
			initLanguageComboBox();
			// The setter throws if the stored value, or the "Default" fallback, is not in the
			// culture mapping.
			Culture = EntryPoint.Settings.GetSetting(SettingsPaths.Culture, "Default");

			// configure input settings
			CombinedInputUseDuplicateNumbers = EntryPoint.Settings.GetSetting(SettingsPaths.CombinedInputDuplicateNumbers, false);

            // logging settings
            LogFileCount = EntryPoint.Settings.GetSetting(SettingsPaths.LogfileCount, defaultLogFileCount);
        }

		#endregion

		#region private methods


		private void initLanguageComboBox()
		{
			// Each comma-separated entry becomes one item, in the same order that the Culture
			// property uses to index LanguageListCultureMapping.
			string langs = Messages.LanguageList;
			string[] langsArray = langs.Split(',');
			comboBoxCultures.Items.Clear();
			foreach (string lang in langsArray)
			{
				comboBoxCultures.Items.Add(lang);
			}
		}


		/// <summary>
		/// Because the designer gives this button DialogResult.OK, the dialog closes after this
		/// handler has written everything. Cancel skips it, so no setting is stored.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			// write the settings
			EntryPoint.Settings.PutSetting(
                SettingsPaths.DatabaseType,
				radioButtonMySQL.Checked ? "mysql" : "firebird");

			// The database name is always "genea", whatever the user entered; the cast is safe
			// because the port maximum is int.MaxValue.
			DatabaseConnectionSettings connectionSettings = new DatabaseConnectionSettings(
				textBoxDatenbankServer.Text, (int)numericUpDownPort.Value,
				textBoxBenutzername.Text,textBoxPasswort.Text, "genea");

            EntryPoint.Settings.PutSetting(SettingsPaths.DatabaseConnectionSettings, connectionSettings);

			EntryPoint.Settings.PutSetting(SettingsPaths.PrintingShowAlignmentLines, checkBoxDruckerHilfslinien.Checked);
			// Color and font are taken from the preview label, which holds the current choice.
			EntryPoint.Settings.PutSetting(SettingsPaths.PrintingAlignmentLinesColor, (SerializableColor)(labelVorschau.ForeColor));
			EntryPoint.Settings.PutSetting(SettingsPaths.PrintingAlignmentLinesFont, (SerializableFont)(labelVorschau.Font));
			EntryPoint.Settings.PutSetting(SettingsPaths.Culture, Culture);
			EntryPoint.Settings.PutSetting(SettingsPaths.CombinedInputDuplicateNumbers, CombinedInputUseDuplicateNumbers);

            EntryPoint.Settings.PutSetting(SettingsPaths.LogfileCount, LogFileCount);
		}

		private void buttonDruckeinstellungen_Click(object sender, EventArgs e)
		{
			PageSetupDialog dlg = new PageSetupDialog();
			dlg.AllowMargins = true;
			dlg.AllowOrientation = true;
			dlg.AllowPaper = true;
			dlg.AllowPrinter = true;
			dlg.PrinterSettings = druckerEinstellungen;
			dlg.PageSettings = seitenEinstellungen;

			// Cancelling leaves both stored settings objects unchanged.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// we need to convert between printerunit and tenths of a millimeter down below
				dlg.PageSettings.Margins = PrinterUnitConvert.Convert(dlg.PageSettings.Margins, PrinterUnit.Display, PrinterUnit.TenthsOfAMillimeter);

				// finally, take over the settings
				seitenEinstellungen = dlg.PageSettings;
				druckerEinstellungen = dlg.PrinterSettings;
			}
		}

		private void checkBoxDruckerHilfslinien_CheckedChanged(object sender, EventArgs e)
		{
			// The setter writes Checked back unchanged, so no further CheckedChanged is raised;
			// the call only refreshes the preview text.
			hilfslinienAnzeigen = (sender as CheckBox).Checked;
		}

		#endregion

		#region c# properties

		public string Culture
		{
			get
			{
				// Items and mapping are matched by position. The list must have a selection:
				// SelectedIndex -1 would index outside the array.
				int selectedIndex = comboBoxCultures.SelectedIndex;
				string langs = Messages.LanguageListCultureMapping;
				string[] cultureArray = langs.Split(',');
				return cultureArray[selectedIndex];
			}
			set
			{
				string langs = Messages.LanguageListCultureMapping;
				string[] cultureArray = langs.Split(',');

				int index = -1;
				// The first exact, case-sensitive match wins; with duplicates the later ones are
				// never chosen.
				for (int i = 0; i < cultureArray.Length; i++)
				{
					if (cultureArray[i].Equals(value))
					{
						index = i;
						break;
					}
				}

				if (index == -1)
				{
					throw new InternalException(string.Format("Could not find {0} in comboBoxCultures", value));
				}
				else
				{
					comboBoxCultures.SelectedIndex = index;
				}
			}
		}

		public bool CombinedInputUseDuplicateNumbers
		{
			get
			{
				return checkBoxCombinedInputUseDuplicateNumbers.Checked;
			}
			set
			{
				checkBoxCombinedInputUseDuplicateNumbers.Checked = value;
			}
		}

		public SerializableColor AlignmentLinesColor
		{
			get
			{
				// The color is read back from the preview label, so the label is the only place it
				// is stored.
				return (SerializableColor)labelVorschau.ForeColor;
			}
			set
			{
				labelVorschau.ForeColor = value;
			}
		}

		public SerializableFont AlignmentLinesFont
		{
			get
			{
				return (SerializableFont)labelVorschau.Font;
			}
			set
			{
				labelVorschau.Font = value;
			}
		}

		/// <summary>
		/// Mirrors the check box; "--1--" shows a sample line in the preview, and empty text hides
		/// it.
		/// </summary>
		bool hilfslinienAnzeigen
		{
			get
			{
				return checkBoxDruckerHilfslinien.Checked;
			}
			set
			{
				// Checked must be set first because the text below is computed from it.
				checkBoxDruckerHilfslinien.Checked = value;
				// show preview text only when alignment lines are enabled
				labelVorschau.Text
					= this.hilfslinienAnzeigen
					? "--1--"
					: "";
			}
		}

		public PageSettings SeitenEinstellungen
		{
			get { return seitenEinstellungen; }
		}

		public PrinterSettings DruckerEinstellungen
		{
			get { return druckerEinstellungen; }
		}

        public int LogFileCount
        {
            get { return (int)numericUpDownLogfilesNumber.Value; }
            // Values outside the control's Minimum and Maximum make NumericUpDown throw
            // ArgumentOutOfRangeException.
            set { numericUpDownLogfilesNumber.Value = value; }
        }

		#endregion

		#region helper methods

		/// <summary>
		/// Lets a caller open the dialog directly on the printer tab.
		/// </summary>
		public void DruckerEinstellungenTabAuswaehlen()
		{
			tabControlEinstellungen.SelectedTab = tabPageDrucker;
		}

		#endregion

		private void buttonHilfslinienfarbe_Click(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = labelVorschau.ForeColor;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				labelVorschau.ForeColor = dlg.Color;
			}
		}

		private void buttonHilfslinienschrift_Click(object sender, EventArgs e)
		{
			FontDialog dlg = new FontDialog();
			// Limits selectable sizes to 4 through 72 points.
			dlg.MaxSize = 72;
			dlg.MinSize = 4;
			dlg.Font = labelVorschau.Font;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				labelVorschau.Font = dlg.Font;
			}
		}

		private void buttonHilfe_Click(object sender, EventArgs e)
		{
			SettingsDialog.launchHelp();
		}

		static void launchHelp()
		{
			HelpLauncher.OpenPage(HelpPages.SettingsDialog);
		}
		#region Handling global schortcuts
		private void EinstellungenDialog_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is enabled in the designer, so the form sees the help shortcut even while
			// a child control has focus.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.Help))
			{
				launchHelp();
			}
		}
		#endregion

		private void linkLabelTranslate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The file name is taken from the resource string and opened with the "open" verb, so
			// the shell decides which program handles it.
			HelpLauncher.Start(new Process
			{
				StartInfo =
				{
					FileName = Messages.MailinglistDevelopers,
					Verb = "open",
				}
			});
		}
	}
}
