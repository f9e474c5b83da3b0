/*
 * Starts the backup program: it sets up logging, finds and loads the settings file, applies the
 * configured UI culture, builds and opens the database connection, then runs MainForm until it
 * closes. The connection and the importer index are kept in static fields that other code reads
 * through the two properties, so both are set before the form is created. Command-line arguments
 * choose the settings file, the uninstall mode and a backup file to restore. An exception is
 * logged, the log is copied to the desktop and an error report dialog is shown, and logging is
 * shut down in a finally block.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.Odbc;
using Genea;
using Genea.Tools.Settings;
using Genea.Tools.Files;
using Genea.ImExport.Database.Switch;
using System.IO;
using Genea.Tools.Database;
using Genea.ImExport.Database;
using System.Threading;
using System.Globalization;
using Genea.Tools.Parameters;
using Genea.Tools.Help;
using Genea.Tools.Logging;

namespace Genea_Backup
{
	public class EinstiegsPunkt
	{
		/// <summary>
		/// Set once in Main before MainForm is created; read elsewhere through DatenbankVerbindung.
		/// </summary>
		private static DatabaseConnection datenbankVerbindung;
		private static Settings settings;
		private static int defaultDatabaseIndex;

		public static DatabaseConnection DatenbankVerbindung
		{
			get { return datenbankVerbindung; }
		}

		public static int DefaultDatabaseIndex
		{
			get { return defaultDatabaseIndex; }
		}

		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				try
				{
					LoggingUtil.InititializeLogging();
					Trace.WriteLine(LogMessages.BackupStarting);

					string settingsfileArg = ParameterUtils.GetSettingsFile(args);
					FileInfo settingsFile;
					if (settingsfileArg == null)
					{
						settingsFile = findSettingsFile();
					}
					else
					{
						settingsFile = new FileInfo(settingsfileArg);
					}

					Trace.WriteLine(string.Format(LogMessages.UsingSettingsFile, settingsFile.FullName));

					// Must be assigned before applyCultureSettings, which reads this static field.
					settings = new Settings(settingsFile.FullName);

					LoggingUtil.DeleteOldLogFiles(settings.GetSetting(SettingsPaths.LogfileCount, 10));

					// Runs before MainForm exists so that its texts follow the chosen culture;
					// with no culture set, the resource classes follow the thread's
					// CurrentUICulture.
					applyCultureSettings();

					string dbTypeDefaultValue = "firebird";
					string dbType = settings.GetSetting(SettingsPaths.DatabaseType, dbTypeDefaultValue);
					Trace.WriteLine(string.Format(LogMessages.DBType, dbType));

					DatabaseConnectionSettings dbDefaultValue =
						new DatabaseConnectionSettings(Filenames.DefaultDatabaseFile.FullName, 0, "genea", "test", "genea");
					// Without stored connection settings, the default database file and these
					// values are used; the cast needs the stored value to be a
					// DatabaseConnectionSettings.
					DatabaseConnectionSettings dbSettings =
						(DatabaseConnectionSettings)settings.GetSetting(SettingsPaths.DatabaseConnectionSettings, (object)dbDefaultValue);

					Trace.WriteLine(string.Format(LogMessages.DBConnectionSettings, dbSettings));

					Database dbms = Database.GetDatabase(dbType, dbSettings);

					datenbankVerbindung = new DatabaseConnection(new OdbcConnection(), dbms);

					defaultDatabaseIndex = DatenbankInitialisierung.ImExporterInitialisieren(Messages.Database, datenbankVerbindung, false);

					try
					{
						Trace.WriteLine(string.Format(LogMessages.EstablishingDBConnection));
						EinstiegsPunkt.DatenbankVerbindung.Connect();
					}
					catch (Exception ex)
					{
						// A failed Connect is logged and shown with a help link; the return still
						// runs the outer finally.
						Trace.WriteLine(string.Format(LogMessages.DBConnectionError, ex.Message));

						HyperlinkMessageBox mb = new HyperlinkMessageBox(Messages.ExitGeneaFirst, Messages.ExitGeneaFirstTitle,
							CommonHelpPages.DatabaseNotAvailable);
						mb.ShowDialog();

						return;
					}

					MainForm form = new MainForm();

					if (ParameterUtils.FlagIsSet(args, "uninstall", "u"))
					{
						form.Deinstallationsmodus = true;
					}
					// Each argument naming an existing file becomes the restore file and selects
					// tab 1; with several, the last one wins.
					foreach (string s in args)
					{
						if (File.Exists(s))
						{
							form.DateinameWiederherstellen = s;
							form.AktiverTabIndex = 1;
						}
					}

					// Mono ends the program on an exception in an event handler; like .NET, show it and go on.
					Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { new ThreadExceptionDialog(e.Exception).ShowDialog(); };
					Application.Run(form);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
					// Flushed so that the log file is complete before it is copied; true lets an
					// older report on the desktop be overwritten.
					Trace.Flush();
					string desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
					File.Copy(Filenames.GetLogFile(0), Path.Combine(desktopDir, LibGuiLocalizedMessages.ErrorReportFile), true);
					ErrorReportDialog report = new ErrorReportDialog();
					report.ShowDialog();
				}
			}
			finally
			{
				LoggingUtil.ShutdownLogging();
			}
		}

		/// <summary>
		/// Cancelling the dialog leaves the path unchanged, so the loop repeats until an existing
		/// file is chosen.
		/// </summary>
		static FileInfo findSettingsFile()
		{
			FileInfo settingsFile = Filenames.SettingsFile;
			while (!settingsFile.Exists)
			{
				Trace.WriteLine(string.Format(LogMessages.SettingsFileNotFound, settingsFile.FullName));
				HyperlinkMessageBox mb = new HyperlinkMessageBox(Messages.SettingsFileDoesntExist,
					Messages.SettingsFileDoesntExistTitle, HelpPages.SettingsfileNeededForBackup);
				mb.ShowDialog();

				OpenFileDialog foid = new OpenFileDialog();
				foid.Title = Messages.LocateSettingsFile;
				foid.CheckFileExists = true;
				foid.ShowHelp = true;
				foid.HelpRequest += delegate
				{
					HelpLauncher.OpenPage(HelpPages.SettingsfileNeededForBackup);
				};

				if (foid.ShowDialog() == DialogResult.OK)
				{
					settingsFile = new FileInfo(foid.FileName);
				}
			}
			return settingsFile;
		}

		private static void applyCultureSettings()
		{
			string cultureDefaultValue = "Default";
			string culture = settings.GetSetting(SettingsPaths.Culture, cultureDefaultValue);
			// "Default" keeps the current UI culture; any other value goes to CultureInfo, which
			// throws on an unknown name, and Main's catch handles that.
			if (!culture.Equals(cultureDefaultValue))
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
			}
		}
	}
}
