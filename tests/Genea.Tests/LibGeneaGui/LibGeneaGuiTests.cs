/*
 * Tests for the GUI support library, each run in its own temporary directory that the constructor
 * creates and Dispose removes, so files written by one test never reach another. Settings are
 * checked by writing, then reopening the same file. Log rotation and pruning run under a
 * redirected XDG_CONFIG_HOME. Argument and shortcut parsing are checked directly, and dialogs are
 * built so their controls can be read by name. Tests that change process-wide state (an
 * environment variable, the Trace listeners) restore it in a finally block.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Genea.Tools.Files;
using Genea.Tools.Help;
using Genea.Tools.Logging;
using Genea.Tools.Parameters;
using Genea.Tools.Settings;
using Xunit;

namespace Genea.Tests.LibGeneaGui
{
    public class LibGeneaGuiTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each test instance gets a folder
        /// name of its own.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "genea-gui-" + Guid.NewGuid().ToString("N"));

        public LibGeneaGuiTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// Deleting recursively also removes the settings, log and report files the tests write
        /// inside.
        /// </summary>
        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void SettingsKeepEveryValueTypeInTheFile()
        {
            string file = Path.Combine(dir, "genea.conf");
            Settings settings = new Settings(file);
            DateTime date = new DateTime(2024, 5, 17, 13, 45, 0);
            settings.PutSetting(SettingsPaths.LogfileCount, 7);
            settings.PutSetting(SettingsPaths.FamilyTreeZoomFactor, 1.5F);
            settings.PutSetting(SettingsPaths.ScannerAvailable, false);
            settings.PutSetting(SettingsPaths.DatabaseType, "mysql");
            settings.PutSetting("LastBackup", date);
            settings.PutSetting(SettingsPaths.InputAssistanceLocation, (object)new Point(3, 4));
            // The second write to the same path replaces the first, so reading it back must give
            // (5, 6).
            settings.PutSetting(SettingsPaths.InputAssistanceLocation, (object)new Point(5, 6));
            // a node that holds a text first takes the type of the object stored there afterwards
            settings.PutSetting("Window", "");
            settings.PutSetting("Window", (object)new Size(7, 8));

            // A fresh Settings on the same file drops in-memory state, so the asserts below see
            // only what reached the file.
            settings = new Settings(file);
            Assert.Equal(7, settings.GetSetting(SettingsPaths.LogfileCount, 10));
            Assert.Equal(1.5F, settings.GetSetting<float>(SettingsPaths.FamilyTreeZoomFactor, 1.0F));
            Assert.False(settings.GetSetting<bool>(SettingsPaths.ScannerAvailable, true));
            Assert.Equal("mysql", settings.GetSetting<string>(SettingsPaths.DatabaseType, "firebird"));
            Assert.Equal(date, settings.GetSetting("LastBackup", DateTime.MinValue));
            Assert.Equal(new Point(5, 6), settings.GetSetting(SettingsPaths.InputAssistanceLocation, Point.Empty));
            // This path was never written, so the given default must come back unchanged.
            Assert.Equal(".png", settings.GetSetting<string>(SettingsPaths.FamilyTreeImageFormat, ".png"));
            // Also never written; the object overload returns the default, which is cast back to
            // Size.
            Assert.Equal(Size.Empty, (Size)settings.GetSetting(SettingsPaths.InputAssistanceSize, (object)Size.Empty));
            Assert.Equal(new Size(7, 8), (Size)settings.GetSetting("Window", (object)Size.Empty));
        }

        [Fact]
        public void LogFilesRotateStayReadableAndOldOnesAreDeleted()
        {
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // The test relies on the data directory and log file names resolving under this
            // variable, which keeps its files inside dir.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            try
            {
                Directory.CreateDirectory(Filenames.DataDirectory.FullName);
                // Distinct contents per number let the asserts trace where each file moved.
                for (int i = 0; i < 4; i++)
                {
                    File.WriteAllText(Filenames.GetLogFile(i), "log " + i);
                }
                LoggingUtil.InititializeLogging();
                // Initializing shifts each existing log up one number: old 0 becomes 1 and old 3
                // becomes 4.
                Assert.Equal("log 0", File.ReadAllText(Filenames.GetLogFile(1)));
                Assert.Equal("log 3", File.ReadAllText(Filenames.GetLogFile(4)));

                // With 3, numbers 3 and above are removed while number 2 stays.
                LoggingUtil.DeleteOldLogFiles(3);
                Assert.True(File.Exists(Filenames.GetLogFile(2)));
                Assert.False(File.Exists(Filenames.GetLogFile(3)));
                Assert.False(File.Exists(Filenames.GetLogFile(4)));

                // The crash handlers copy the open log under the name the error report tells.
                Trace.Flush();
                // Trace.Flush above writes buffered output first, so the copy holds the deletion
                // message; the dialog text must name this same file.
                string report = Path.Combine(dir, LibGuiLocalizedMessages.ErrorReportFile);
                File.Copy(Filenames.GetLogFile(0), report);
                Assert.Contains("Deleting log files from number 3", File.ReadAllText(report));
                using (ErrorReportDialog dialog = new ErrorReportDialog())
                    Assert.Contains(Path.GetFileName(report), dialog.Controls.Find("labelText1", true)[0].Text);
                // Logging is shut down before the variable is restored and Dispose deletes the
                // directory the log was written to.
                LoggingUtil.ShutdownLogging();
            }
            finally
            {
                // Setting null removes the variable again if it was unset before the test.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            }
        }

        [Fact]
        public void ArgumentsGiveSettingsFileAndFlags()
        {
            // With two --settings entries the later one, "test_1", is expected.
            string[] args = { "-u", "--settings=/tmp/genea.conf", "--settings=test_1" };
            Assert.Equal("test_1", ParameterUtils.GetSettingsFile(args));
            Assert.Null(ParameterUtils.GetSettingsFile(new[] { "--settings=a.conf" }));
            Assert.True(ParameterUtils.FlagIsSet(args, "uninstall", "u"));
            Assert.True(ParameterUtils.FlagIsSet(new[] { "--uninstall" }, "uninstall", "u"));
            // Combined short flags ("-ux") and a long name in another case are both expected not
            // to count as the flag.
            Assert.False(ParameterUtils.FlagIsSet(new[] { "-ux", "--Uninstall" }, "uninstall", "u"));
        }

        [Fact]
        public void ShortcutIsParsed()
        {
            // Lowercase names and spaces around the plus signs are accepted; modifiers and key
            // combine with OR.
            Assert.Equal(Keys.Control | Keys.Shift | Keys.S, Shortcuts.Parse("control+ shift +s"));
            Assert.Equal(Keys.F1, Shortcuts.Parse("F1"));
            // A lone "+" gives FormatException, while an unknown key name gives ArgumentException.
            Assert.Throws<FormatException>(() => Shortcuts.Parse("+"));
            Assert.Throws<ArgumentException>(() => Shortcuts.Parse("control+nokey"));
        }

        [Fact]
        public void AboutBoxShowsLicenseFileOrNotice()
        {
            string license = Path.Combine(dir, "LICENSE.txt");
            File.WriteAllText(license, "license terms");
            // The notice is read from the resources the dialog uses, so no localized text is
            // written into the test.
            string notFound = new ResourceManager("Genea.LibGuiMessages", typeof(AboutGeneaDialog).Assembly).GetString("LicenseNotFound");
            Assert.False(string.IsNullOrEmpty(notFound));
            foreach (string file in new[] { license, Path.Combine(dir, "missing.txt") })
            {
                using (AboutGeneaDialog about = new AboutGeneaDialog(file))
                {
                    // Show runs before the controls are read, so text filled in while the form
                    // loads is present.
                    about.Show();
                    Assert.Equal(file == license ? "license terms" : notFound, about.Controls.Find("textBoxGPLText", true)[0].Text);
                    Assert.Equal("1.4.3", about.Controls.Find("labelVersionContent", true)[0].Text);
                }
            }
        }

        [Fact]
        public void MessageBoxLinkOpensHelpPage()
        {
            StringWriter trace = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(trace);
            Trace.Listeners.Add(listener);
            try
            {
                using (HyperlinkMessageBox box = new HyperlinkMessageBox("No database", "Error", CommonHelpPages.DatabaseNotAvailable))
                {
                    box.Show();
                    Assert.Equal("Error", box.Text);
                    // The control is looked up by its name exactly as spelled here.
                    LinkLabel link = (LinkLabel)box.Controls.Find("linkLabelFurhterHelp", true)[0];
                    // OnLinkClicked is protected, so reflection raises the click event without a
                    // mouse.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                }
                // Flushing first makes the listener's output visible in the writer before it is
                // searched.
                listener.Flush();
                Assert.Contains("Opening help page https://genea.example/doc/database-not-available.html", trace.ToString());
            }
            finally
            {
                // Removing the listener stops later trace output from going to this writer.
                Trace.Listeners.Remove(listener);
            }
        }
    }
}
