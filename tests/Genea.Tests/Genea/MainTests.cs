/*
 * GeneaHost prepares Genea's static EntryPoint as the program's start would: a fresh settings file
 * in a temporary folder, file names, the database connection and the importer index. It adds
 * reflection helpers to call private handlers, read private fields and fetch messages, plus
 * Answering, which closes modal boxes from a timer and reports their titles, and RunMain, which
 * runs a program's Main in a folder of its own. MainTests open the main window and check the
 * menus, database state, settings, zoom and workspace, help links, the selection dialogs, tree
 * status and the question on exit. Each test calls Start first, since EntryPoint's static fields
 * are shared by every test in the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Genea.AncestryCharts;
using Genea.AncestryCharts.Creation;
using Genea.ImExport.Database;
using Genea.ImExport.Database.Switch;
using Genea.Tools.Files;
using Genea.Tools.Logging;
using Genea.Tools.Settings;
using Xunit;

namespace Genea.Tests.Editor
{
    /// <summary>
    /// Sets up Genea's EntryPoint as Main does (settings file, file names, the test database) and
    /// reaches the main window's private handlers.
    /// </summary>
    internal static class GeneaHost
    {
        /// <summary>
        /// One temporary folder, named with a hyphen-free GUID, shared by every test of the run
        /// because the field is static.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "genea-main-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Every call rewrites the settings file with only the scanner marked unavailable, so
        /// settings from an earlier test do not carry over. EntryPoint's private static fields are
        /// then set by name, and the returned Settings lets a test change or read them.
        /// </summary>
        public static Settings Start(DatabaseConnection Connection)
        {
            Directory.CreateDirectory(Dir);
            string file = Path.Combine(Dir, "settings");
            File.WriteAllText(file, "<settings><ScannerAvailable>False</ScannerAvailable></settings>");
            Settings settings = new Settings(file);
            set("settings", settings);
            set("filenames", new Filenames(Dir, settings));
            set("datenbankVerbindung", Connection);
            set("mainImExporterIndex", TestDatabase.ImExporterId);
            return settings;
        }

        public static void set(string Field, object Value)
        {
            // GetField returns null for a name that does not exist, so a wrong name ends in a
            // NullReferenceException here.
            typeof(EntryPoint).GetField(Field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Value);
        }

        public static object Call(object Target, string Method, params object[] Args)
        {
            try
            {
                // The method is looked up on the runtime type of Target, and the handler's own
                // exception is rethrown in place of the reflection wrapper.
                return Target.GetType().GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Target, Args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T Field<T>(object Target, string Name)
        {
            // Reads a private instance field of Target's runtime type and casts it to T.
            return (T)Target.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Target);
        }

        public static string Message(string Key)
        {
            // Reads the text under Key from the Genea.Messages resources of MainForm's assembly
            // for the current UI culture, which tests compare with box titles.
            return new ResourceManager("Genea.Messages", typeof(MainForm).Assembly).GetString(Key);
        }

        /// <summary>
        /// Runs Action; every modal window it opens is filled in by Fill, if given, and closed with
        /// Answer. Returns their titles.
        /// </summary>
        public static List<string> Answering(DialogResult Answer, Action Action, Action<Form> Fill = null)
        {
            List<string> titles = new List<string>();
            // A WinForms timer ticks only while a message loop runs, here the loop of each modal
            // window that Action opens; every 300 ms each open modal form is recorded, filled and
            // closed by setting its DialogResult.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    titles.Add(form.Text);
                    if (Fill != null) Fill(form);
                    form.DialogResult = Answer;
                }
            };
            timer.Start();
            try
            {
                Action();
            }
            finally
            {
                // Disposing the timer in finally keeps it from closing windows of later tests,
                // even when Action throws.
                timer.Dispose();
            }
            return titles;
        }

        /// <summary>
        /// Runs a program's Main as its process would, in a folder of its own with Args and
        /// "--settings=mine", a settings file for the test database with Suffix; Window is done on
        /// its main window, which is then closed; Setting, if given, is one more setting of the file.
        /// Returns the titles of the modal windows, answered OK.
        /// </summary>
        public static List<string> RunMain(Type Program, string Suffix, string Args, Action<Form> Window, string[] Setting = null)
        {
            // Each program gets a subfolder named after its type; the old working directory is
            // kept to restore it in finally.
            string dir = Path.Combine(Dir, Program.Name), old = Environment.CurrentDirectory;
            Directory.CreateDirectory(dir);
            DatabaseConnectionSettings db = TestDatabase.Settings;
            // Suffix is appended to the database name, so a run can use a database of its own.
            db.Database += Suffix;
            // The old settings file is deleted first, so the new one holds only the settings put
            // below.
            File.Delete(Path.Combine(dir, "mine"));
            Settings settings = new Settings(Path.Combine(dir, "mine"));
            settings.PutSetting(SettingsPaths.DatabaseType, "mysql");
            settings.PutSetting(SettingsPaths.DatabaseConnectionSettings, (object)db);
            // Setting is a pair: Setting[0] is the path and Setting[1] the value.
            if (Setting != null) settings.PutSetting(Setting[0], Setting[1]);
            // A process starts its logging once.
            typeof(LoggingUtil).GetField("logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Waits for the first non-modal form from the program's assembly; stopping the timer
            // first makes Window run once, and closing that form ends Main's message loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += delegate
            {
                Form main = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !f.Modal && f.GetType().Assembly == Program.Assembly);
                if (main == null) return;
                timer.Stop();
                Window(main);
                main.Close();
            };
            timer.Start();
            // With the folder as working directory, the relative "--settings=mine" names the file
            // written above.
            Environment.CurrentDirectory = dir;
            try
            {
                // Args with an empty string gives just "--settings=mine"; "a b" gives "a", "b",
                // "--settings=mine". Main runs inside Answering, so its modal boxes are closed
                // with OK.
                return Answering(DialogResult.OK, () => Program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { (Args + " --settings=mine").Trim().Split(' ') }));
            }
            finally
            {
                timer.Dispose();
                // The working directory is restored even when Main throws.
                Environment.CurrentDirectory = old;
            }
        }
    }

    [Collection(TestDatabase.Collection)]
    public class MainTests
    {
        private static MainForm show()
        {
            // Showing the form and pumping the queue once lets its load handlers run before the
            // checks.
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void MainWindowShowsEveryMenuAndTheDatabaseState()
        {
            GeneaHost.Start(TestDatabase.Connection);
            using (MainForm form = show())
            {
                // The six top menus in this order, each with at least one item, and the status bar
                // showing an open database.
                Assert.Equal(new[] { "&Program", "&Edit", "&Family tree", "&Data", "&View", "&Help" },
                    form.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Assert.All(form.Menu.MenuItems.Cast<MenuItem>(), m => Assert.NotEmpty(m.MenuItems));
                Assert.Equal(GeneaHost.Message("DBStatusOpen"), GeneaHost.Field<StatusBar>(form, "statusBar").Text);
                // Without a tree its menu items stay disabled until one is created.
                Assert.False(GeneaHost.Field<MenuItem>(form, "menuItemStammbaumSpeichern").Enabled);
                form.Close();
            }
        }

        [Fact]
        public void SettingsDialogKeepsItsValues()
        {
            Settings settings = GeneaHost.Start(TestDatabase.Connection);
            // Sets the log file count and the server, picks MySQL and clicks OK, which writes the
            // settings file.
            Action<int, string> save = (logfiles, server) =>
            {
                using (SettingsDialog dialog = new SettingsDialog(new PageSettings(), new PrinterSettings()))
                {
                    dialog.LogFileCount = logfiles;
                    GeneaHost.Field<TextBox>(dialog, "textBoxDatenbankServer").Text = server;
                    GeneaHost.Field<RadioButton>(dialog, "radioButtonMySQL").Checked = true;
                    GeneaHost.Call(dialog, "buttonOk_Click", null, EventArgs.Empty);
                }
            };
            save(5, "db.example");
            // A second save with a different count must overwrite the first value.
            save(10, "db.example");

            // Reading the file again checks what was written to disk, not the object held in
            // memory.
            settings = new Settings(Path.Combine(GeneaHost.Dir, "settings"));
            Assert.Equal(10, settings.GetSetting(SettingsPaths.LogfileCount, 0));
            Assert.Equal("mysql", settings.GetSetting(SettingsPaths.DatabaseType, ""));
            // EntryPoint gets the settings read back, so the new dialog shows the stored values.
            GeneaHost.set("settings", settings);
            using (SettingsDialog dialog = new SettingsDialog(new PageSettings(), new PrinterSettings()))
            {
                Assert.Equal("db.example", GeneaHost.Field<TextBox>(dialog, "textBoxDatenbankServer").Text);
                Assert.Equal("Default", dialog.Culture);
                // Compared as ARGB because Color equality also compares the name and known-color
                // state, not only the channels.
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((System.Drawing.Color)dialog.AlignmentLinesColor).ToArgb());
            }
        }

        [Fact]
        public void DatabaseConnectionClosesAndReopensFromTheMenu()
        {
            GeneaHost.Start(TestDatabase.Connection);
            using (MainForm form = show())
            {
                try
                {
                    // Closing from the menu closes the shared connection and shows the closed text
                    // in the status bar.
                    GeneaHost.Call(form, "menuItemProgramDBClose_Click", null, EventArgs.Empty);
                    Assert.Equal(DatabaseConnectionState.Closed, TestDatabase.Connection.State);
                    Assert.Equal(GeneaHost.Message("DBStatusClosed"), GeneaHost.Field<StatusBar>(form, "statusBar").Text);

                    // Reconnecting shows exactly one box, titled DBConnectionRegained, and
                    // restores the open text.
                    List<string> titles = GeneaHost.Answering(DialogResult.OK, () => GeneaHost.Call(form, "menuItemProgramDBConnect_Click", null, EventArgs.Empty));
                    Assert.Equal(new[] { GeneaHost.Message("DBConnectionRegainedTitle") }, titles);
                    Assert.Equal(GeneaHost.Message("DBStatusOpen"), GeneaHost.Field<StatusBar>(form, "statusBar").Text);
                }
                finally
                {
                    // The connection is reopened if needed, since later tests share it.
                    if (TestDatabase.Connection.State != DatabaseConnectionState.Open)
                        TestDatabase.Connection.Connect();
                    form.Close();
                }
            }
        }

        [Fact]
        public void ServerThatIsDownIsReportedAndGeneaGoesOn()
        {
            DatabaseConnectionSettings down = TestDatabase.Settings;
            // Port 1 makes the connection attempt fail.
            down.Port = 1;
            // A new connection to the failing settings, leaving the shared one untouched.
            DatabaseConnection connection = new DatabaseConnection(new OdbcConnection(), ImExport.Database.Switch.Database.GetDatabase("mysql", down));
            GeneaHost.Start(connection);
            using (MainForm form = show())
            {
                // The failed connect shows one NoDBConnection box, leaves the connection closed
                // and the importer without a source, and the window goes on.
                List<string> titles = GeneaHost.Answering(DialogResult.OK, () => GeneaHost.Call(form, "menuItemProgramDBConnect_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { GeneaHost.Message("NoDBConnectionTitle") }, titles);
                Assert.Equal(DatabaseConnectionState.Closed, connection.State);
                Assert.False(new DatabaseImporter<Individual>(connection).SourceAvailable);
                Assert.Equal(GeneaHost.Message("DBStatusClosed"), GeneaHost.Field<StatusBar>(form, "statusBar").Text);
                form.Close();
            }
        }

        [Fact]
        public void ZoomIsStoredAndWorkspaceHidesAndShows()
        {
            Settings settings = GeneaHost.Start(TestDatabase.Connection);
            using (MainForm form = show())
            {
                // Two steps in and one out should leave 1.1 stored after refresh, compared to
                // three decimals.
                GeneaHost.Call(form, "menuItemViewZoomIn_Click", null, EventArgs.Empty);
                GeneaHost.Call(form, "menuItemViewZoomIn_Click", null, EventArgs.Empty);
                GeneaHost.Call(form, "menuItemViewZoomOut_Click", null, EventArgs.Empty);
                GeneaHost.Call(form, "menuItemAnsichtAktualisieren_Click", null, EventArgs.Empty);
                Assert.Equal(1.1F, settings.GetSetting<float>(SettingsPaths.FamilyTreeZoomFactor, 0F), 3);

                MenuItem workspace = GeneaHost.Field<MenuItem>(form, "menuItemAnsichtArbeitsbereich");
                TabControl panel = GeneaHost.Field<TabControl>(form, "tabControlArbeitsbereich");
                // The handler gets the menu item as sender; the first call hides the workspace,
                // the second shows it again with the item checked.
                GeneaHost.Call(form, "menuItemAnsichtArbeitsbereich_Click", workspace, EventArgs.Empty);
                Assert.False(panel.Visible);
                GeneaHost.Call(form, "menuItemAnsichtArbeitsbereich_Click", workspace, EventArgs.Empty);
                Assert.True(panel.Visible && workspace.Checked);
                form.Close();
            }
        }

        [Fact]
        public void HelpMenuOpensItsLinksThroughTheShellAndTheAboutBox()
        {
            string opened = Path.Combine(GeneaHost.Dir, "opened.txt");
            string browser = Path.Combine(GeneaHost.Dir, "browser.sh");
            GeneaHost.Start(TestDatabase.Connection);
            // A shell script that appends its first argument to opened.txt, one line per call.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
            // The help handlers are expected to open their targets through the command named by
            // BROWSER; it is cleared in finally.
            Environment.SetEnvironmentVariable("BROWSER", browser);
            using (MainForm form = show())
            {
                try
                {
                    foreach (string handler in new[] { "menuItemHilfeHandbuch_Click", "menuItemHilfeWebsite_Click", "menuItemHilfeMailingliste_Click", "menuItemHilfeFehlerMelden_Click", "menuItemHilfeNewsletter_Click" })
                        GeneaHost.Call(form, handler, null, EventArgs.Empty);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("BROWSER", null);
                }
                string[] expected = { "https://genea.example/doc/index.html", "https://genea.example/release/1.4.3/", "mailto:users@mailinglist.example",
                    GeneaHost.Message("ReportBug"), GeneaHost.Message("MailinglistNewsRegister") };
                // The links open asynchronously, so the test polls up to 100 times 100 ms, ten
                // seconds, until every expected line is there.
                for (int i = 0; i < 100 && !(File.Exists(opened) && expected.All(File.ReadAllLines(opened).Contains)); i++)
                    Thread.Sleep(100);
                // Every expected target must be among the lines written; other lines do not fail
                // the test.
                Assert.Subset(new HashSet<string>(File.ReadAllLines(opened)), new HashSet<string>(expected));

                // The about box is the only modal window the handler opens.
                Assert.Single(GeneaHost.Answering(DialogResult.OK, () => GeneaHost.Call(form, "menuItemHilfeUeberGenea_Click", null, EventArgs.Empty)));
                form.Close();
            }
        }

        [Fact]
        public void CreateAndSelectPersonOfferOkOnlyForAChosenPerson()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // The person is not saved; the dialogs only need an object to choose.
            Individual someone = new Individual { Name = new IndividualName("Ok", "Otto") };
            using (CreateFamilyTreeDialog create = new CreateFamilyTreeDialog())
            using (Genea.Input.SelectPersonDialog select = new Genea.Input.SelectPersonDialog(new[] { someone }))
            {
                create.Show();
                select.Show();
                Button createOk = GeneaHost.Field<Button>(create, "buttonOk"), selectOk = GeneaHost.Field<Button>(select, "buttonOk");
                // Neither OK button is enabled before a person is chosen; setting Individual and
                // selecting the list row enables both.
                Assert.False(createOk.Enabled || selectOk.Enabled);
                create.Individual = someone;
                GeneaHost.Field<ListView>(select, "listViewPersonen").Items[0].Selected = true;
                Assert.True(createOk.Enabled && selectOk.Enabled);
            }
        }

        /// <summary>Family tree > Status shows again the status dialog of the tree created, after the user closed it.</summary>
        [Fact]
        public void StatusShowsTheStatusOfTheTreeShown()
        {
            GeneaHost.Start(TestDatabase.Connection);
            Individual root = new Individual { Name = new IndividualName("Status", "Stella"), Gender = Gender.Female, DateOfBirth = new Date(1900) };
            // The starting person is saved first so the tree can be built from the database.
            Genea.ImExport.ImExportManager.Manager.SaveIndividualFallback(root, TestDatabase.ImExporterId);
            using (MainForm form = show())
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
                // The timer fills the create-tree wizard with the starting person and closes it
                // with OK while the menu handler waits on it.
                timer.Tick += delegate
                {
                    foreach (CreateFamilyTreeDialog wizard in Application.OpenForms.OfType<CreateFamilyTreeDialog>().ToList())
                    {
                        wizard.Individual = root;
                        wizard.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                GeneaHost.Call(form, "menuItemStammbaumErstellen_Click", null, EventArgs.Empty);
                timer.Dispose();
                MenuItem status = GeneaHost.Field<MenuItem>(form, "menuItemstammbaumStatus");
                // Waits up to ten seconds, pumping messages, until the status item is enabled,
                // which the test takes as the tree being ready.
                for (int i = 0; i < 100 && !status.Enabled; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                Form dialog = Application.OpenForms.OfType<StammbaumErstellenStatusDialog>().Last();
                // Closing the status dialog only hides it; the status menu item shows the same
                // instance again.
                dialog.Close();
                Assert.False(dialog.Visible);

                GeneaHost.Call(form, "menuItemstammbaumStatus_Click", null, EventArgs.Empty);
                Assert.True(dialog.Visible);
                Assert.Equal(root.Name.ToString(), GeneaHost.Field<Label>(dialog, "labelAusgangsperson").Text);
                // The starting person, found before the traversal, counts too.
                FamilyTree tree = GeneaHost.Field<FamilyTree>(form, "stammbaum");
                // The count must equal the tree's persons, the starting person included; labelBis
                // shows the starting person's birth year.
                Assert.Equal(tree.Personen.Count.ToString(), GeneaHost.Field<Label>(dialog, "labelGefundenePersonen").Text);
                Assert.Equal(tree.Ausgangsperson.Individual.DateOfBirth.Year.ToString(), GeneaHost.Field<Label>(dialog, "labelBis").Text);
                dialog.Dispose();
                // With a tree shown, closing asks for confirmation, answered Yes.
                GeneaHost.Answering(DialogResult.Yes, form.Close);
            }
        }

        [Fact]
        public void ExitAsksOnlyWhileATreeIsShown()
        {
            GeneaHost.Start(TestDatabase.Connection);
            using (MainForm form = show())
            {
                CancelEventArgs closing = new CancelEventArgs();
                // Without a tree the closing handler asks nothing and does not cancel.
                Assert.Empty(GeneaHost.Answering(DialogResult.No, () => GeneaHost.Call(form, "HauptForm_Closing", form, closing)));
                Assert.False(closing.Cancel);

                // An instance built without its constructor is enough, since the handler only
                // checks whether a tree is present.
                form.GetType().GetField("stammbaum", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(form, FormatterServices.GetUninitializedObject(typeof(FamilyTree)));
                // With a tree, the ReallyExit question appears; No cancels the close, and Yes,
                // after the flag is reset, lets it go on.
                Assert.Equal(new[] { GeneaHost.Message("ReallyExitTitle") }, GeneaHost.Answering(DialogResult.No, () => GeneaHost.Call(form, "HauptForm_Closing", form, closing)));
                Assert.True(closing.Cancel);
                closing.Cancel = false;
                GeneaHost.Answering(DialogResult.Yes, () => GeneaHost.Call(form, "HauptForm_Closing", form, closing));
                Assert.False(closing.Cancel);
                // Removing the tree again lets the final Close go through without a question.
                form.GetType().GetField("stammbaum", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, null);
                form.Close();
            }
        }
    }
}
