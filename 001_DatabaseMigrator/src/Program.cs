using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Genea.Tools.Logging;
using Genea.Tools.Files;
using Genea.Tools.Settings;
using Genea.Tools.Parameters;
using Genea.ImExport.Database;
using Genea;

namespace DatabaseMigrator
{
    /// <summary>
    /// Entry point. It also holds the settings and both database connections as shared static state
    /// for the GUI.
    /// </summary>
    static class Program
    {
        private static DatabaseConnection dbConnectionOld;
        private static DatabaseConnection dbConnectionNew;
        private static Settings settings;
        private static Filenames filenames;

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
           try
            {
                // Logging starts first so that the later start-up steps and the GUI are traced to
                // the log file.
                LoggingUtil.InititializeLogging();
                Trace.WriteLine(LogMessages.DBMigratorStarting);
                string settingsFile = ParameterUtils.GetSettingsFile(args);
                // A settings file given on the command line takes precedence. Otherwise the
                // default settings file is used.
                Settings = new Settings(settingsFile==null?Filenames.SettingsFile.FullName:settingsFile);
                // Keeps at most the configured number of log files, or 10 if the setting is
                // absent.
                LoggingUtil.DeleteOldLogFiles(Settings.GetSetting(SettingsPaths.LogfileCount, 10));

                //Show the main GUI
                 Application.EnableVisualStyles();
                 // Must run before the first window is created, which is why it comes before
                 // Application.Run.
                 Application.SetCompatibleTextRenderingDefault(false);
                 // Mono ends the program on an exception in an event handler; like .NET, show it and go on.
                 Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { new ThreadExceptionDialog(e.Exception).ShowDialog(); };
                 Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                // An error outside the window's handlers ends the GUI. The exception is written to
                // the current log file, index 0, which is then copied to the desktop for the report.
                Trace.WriteLine(ex.ToString());
                Trace.Flush();
                string user = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                File.Copy(Filenames.GetLogFile(0), Path.Combine(user,
                    LibGuiLocalizedMessages.ErrorReportFile), true);
                new ErrorReportDialog().ShowDialog();
            }
            finally
            {
                // Runs after the log copy in the catch block, so logging stays active until the
                // report has been copied.
                LoggingUtil.ShutdownLogging();
            }
        }

        public static Settings Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        public static DatabaseConnection DBConnectionNew
        {
            get { return dbConnectionNew; }
            set { dbConnectionNew = value; }
        }

        public static DatabaseConnection DBConnectionOld
        {
            get { return dbConnectionOld; }
            set { dbConnectionOld = value; }
        }
    }
}
