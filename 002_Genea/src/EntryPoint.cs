using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Genea.ImExport.Database;
using Genea.ImExport.Database.Switch;
using Genea.Input;
using Genea.Tools.Database;
using Genea.Tools.Files;
using Genea.Tools.Help;
using Genea.Tools.Logging;
using Genea.Tools.Parameters;
using Genea.Tools.Settings;

namespace Genea
{
	/// <summary>
	/// Static entry point. It also holds the settings, the file names, the database connection and
	/// the dialog type of each event type that other code reads through the static properties.
	/// </summary>
	public static class EntryPoint
	{
		private static Settings settings;
		private static Filenames filenames;
		private static DatabaseConnection datenbankVerbindung;
		private static int mainImExporterIndex;
		private static readonly IDictionary<EventTypes, Type> eventDialogTypes = new Dictionary<EventTypes, Type>();

		public static Settings Settings
		{
			get { return settings; }
		}

		public static Filenames Filenames
		{
			get { return filenames; }
		}

		public static DatabaseConnection DatenbankVerbindung
		{
			get { return datenbankVerbindung; }
		}

		public static int MainImExporterIndex
		{
			get { return mainImExporterIndex; }
		}

		public static IDictionary<EventTypes, Type> EventDialogTypes
		{
			get { return eventDialogTypes; }
		}

		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				try
				{
					LoggingUtil.InititializeLogging();
					Trace.WriteLine(LogMessages.GeneaStarting, ClientTraceCategories.Genea);

					// A settings file given on the command line takes precedence. Otherwise the
					// default settings file is used; a missing one starts empty.
					string settingsFile = ParameterUtils.GetSettingsFile(args);
					if (settingsFile == null)
						settingsFile = Tools.Files.Filenames.SettingsFile.FullName;
					Trace.WriteLine(File.Exists(settingsFile) ? LogMessages.NotFirstRun : LogMessages.FirstRun, ClientTraceCategories.Settings);

					Trace.WriteLine(LogMessages.InitSettingsFromFile, ClientTraceCategories.Settings);
					settings = new Settings(settingsFile);
					filenames = new Filenames(Application.StartupPath, settings);
					Trace.WriteLine(LogMessages.FinishedInitSettings, ClientTraceCategories.Settings);

					LoggingUtil.DeleteOldLogFiles(settings.GetSetting(SettingsPaths.LogfileCount, 10));

					// Must run before any Messages string is read.
					applyCultureSettings();

					string dbType = settings.GetSetting(SettingsPaths.DatabaseType, "firebird");
					Trace.WriteLine(string.Format(LogMessages.DBType, dbType), ClientTraceCategories.Database);
					DatabaseConnectionSettings dbSettings = (DatabaseConnectionSettings)settings.GetSetting(SettingsPaths.DatabaseConnectionSettings,
						(object)new DatabaseConnectionSettings(Tools.Files.Filenames.DefaultDatabaseFile.FullName, 0, "genea", "test", "genea"));
					Trace.WriteLine(string.Format(LogMessages.DBConnectionSettings, dbSettings), ClientTraceCategories.Database);

					datenbankVerbindung = new DatabaseConnection(new OdbcConnection(), ImExport.Database.Switch.Database.GetDatabase(dbType, dbSettings));
					mainImExporterIndex = DatenbankInitialisierung.ImExporterInitialisieren(Messages.Database, datenbankVerbindung);

					// Without a connection Genea still opens; the user can connect later from the
					// menu.
					try
					{
						Trace.WriteLine(LogMessages.EstablishingDBConnection, ClientTraceCategories.Database);
						datenbankVerbindung.Connect();
					}
					catch (DatabaseException ex)
					{
						ReactOnDBError(ex);
					}

					eventDialogTypes[EventTypes.Birth] = typeof(BirthDataDialog);
					eventDialogTypes[EventTypes.Baptism] = typeof(BaptismDataDialog);
					eventDialogTypes[EventTypes.Adoption] = typeof(AdoptionDataDialog);
					eventDialogTypes[EventTypes.Marriage] = typeof(MarriageDataDialog);
					eventDialogTypes[EventTypes.Divorce] = typeof(DivorceDataDialog);
					eventDialogTypes[EventTypes.Relocation] = typeof(RelocationDataDialog);
					eventDialogTypes[EventTypes.Renaming] = typeof(RenamingDataDialog);
					eventDialogTypes[EventTypes.Death] = typeof(DeathDataDialog);
					eventDialogTypes[EventTypes.ChangeOccupation] = typeof(ChangeOccupationDataDialog);
					eventDialogTypes[EventTypes.Funeral] = typeof(FuneralDataDialog);

					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					// Mono ends the program on an exception in an event handler; like .NET, show it and go on
					// (e.g. a data dialog whose save is refused stays open).
					Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { new ThreadExceptionDialog(e.Exception).ShowDialog(); };
					Application.Run(new MainForm());
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString(), ClientTraceCategories.Genea);
					Trace.Flush();
					string desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
					File.Copy(Tools.Files.Filenames.GetLogFile(0), Path.Combine(desktopDir, LibGuiLocalizedMessages.ErrorReportFile), true);
					ErrorReportDialog report = new ErrorReportDialog();
					report.ShowDialog();
				}
			}
			finally
			{
				Trace.WriteLine(LogMessages.ExitingGenea, ClientTraceCategories.Genea);
				LoggingUtil.ShutdownLogging();
			}
		}

		/// <summary>
		/// Logs the database error and tells the user; the program goes on without a connection.
		/// </summary>
		public static void ReactOnDBError(DatabaseException Ex)
		{
			Trace.WriteLine(LogMessages.DatabaseError + Ex.Message, ClientTraceCategories.Database);
			HyperlinkMessageBox msg = new HyperlinkMessageBox(Messages.NoDBConnection + Environment.NewLine + Ex.Message,
				Messages.NoDBConnectionTitle, HelpPages.DatabaseNotAvailable);
			msg.ShowDialog();
		}

		private static void applyCultureSettings()
		{
			string culture = settings.GetSetting(SettingsPaths.Culture, "Default");
			// "Default" keeps the thread's UI culture.
			if (!culture.Equals("Default"))
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
		}
	}
}
