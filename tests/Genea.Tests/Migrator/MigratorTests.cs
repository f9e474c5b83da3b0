/*
 * Tests the DatabaseMigrator program. A version-0 schema is created in a scratch database and
 * filled with rows, and its reader, loaded by reflection from the migrator assembly, feeds a
 * MigrationRunner. The runner moves individuals, the events derived from their columns, and
 * scanned pages with their links into a scratch registered set. Two further tests start the
 * program's Main through GeneaHost: one fills the window's fields and clicks start, the other
 * passes a bad setting and checks the error report written to the desktop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Genea.ImExport;
using Genea.ImExport.Database;
using Genea.Tests.Editor;
using Genea.Tools.Migration;
using Genea.Tools.Migration.Version0;
using Genea.Tools.Settings;
using Xunit;

namespace Genea.Tests
{
    /// <summary>
    /// DatabaseMigrator's job: an old version-0 database (test database + "_v0") migrated into a
    /// current one (test database + "_migrator").
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class MigratorTests
    {
        /// <summary>
        /// Dates are CHAR(8) strings of year, month and day, with zeros for unknown parts; ids of 0
        /// stand for no parent or place.
        /// </summary>
        private const string version0 = @"
CREATE TABLE personen (id BIGINT, vater_id BIGINT, mutter_id BIGINT, vorname VARCHAR(80), nachname VARCHAR(80), geschlecht VARCHAR(20),
  geburtsdatum CHAR(8), taufdatum CHAR(8), geburtsort_id BIGINT, geburtsanschrift VARCHAR(80), sterbedatum CHAR(8), wohnort_id BIGINT,
  wohnanschrift VARCHAR(80), beruf VARCHAR(80));
CREATE TABLE heiraten (id BIGINT, braut_id BIGINT, braeutigam_id BIGINT, datum CHAR(8), nachname_nach_heirat_braut VARCHAR(80),
  nachname_nach_heirat_braeutigam VARCHAR(80));
CREATE TABLE orte (id BIGINT, plz INT, name VARCHAR(80));
CREATE TABLE gescannte_seiten (id BIGINT, buch_typ VARCHAR(20), buch_nr VARCHAR(20), seite VARCHAR(20), bilddaten BLOB);
CREATE TABLE verweise (id BIGINT, typ VARCHAR(20), datensatz_id BIGINT, gescannte_seiten_id BIGINT);";

        [Fact]
        public void Version0DatabaseIsMigratedOrSimulated()
        {
            DatabaseConnection old = ScratchDatabase.Create("v0", version0);
            const string person = "INSERT INTO personen VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            // Three persons: a father with residence and occupation, a mother with only a birth
            // year and a death date, and their child with birth and baptism dates, birthplace and
            // birth address. Then a marriage of persons 2 and 1, place 1, and one scanned page
            // linked by a verweise row to marriage 7.
            ScratchDatabase.Execute(old, person, 1, 0, 0, "Johann", "Meier", "maennlich", "18900703", "00000000", 0, "", "00000000", 1, "Hauptstr. 1", "Bauer");
            ScratchDatabase.Execute(old, person, 2, 0, 0, "Anna", "Schulz", "weiblich", "18920000", "00000000", 0, "", "19600201", 0, "", "");
            ScratchDatabase.Execute(old, person, 3, 1, 2, "Karl", "Meier", "maennlich", "19200805", "19200810", 1, "Kirchweg 2", "00000000", 0, "", "");
            ScratchDatabase.Execute(old, "INSERT INTO heiraten VALUES (?, ?, ?, ?, ?, ?)", 7, 2, 1, "19150501", "Meier", "Meier");
            ScratchDatabase.Execute(old, "INSERT INTO orte VALUES (?, ?, ?)", 1, 12345, "Musterstadt");
            ScratchDatabase.Execute(old, "INSERT INTO gescannte_seiten VALUES (?, ?, ?, ?, ?)", 4, "KB", "3", "12", new byte[] { 1, 2, 3 });
            ScratchDatabase.Execute(old, "INSERT INTO verweise VALUES (?, ?, ?, ?)", 9, "Heirat", 7, 4);

            int set = ScratchDatabase.Registered("migrator");
            DatabaseConnection db = ScratchDatabase.Connection("migrator");
            // The target set is emptied first, so the row counts and event lists below see only
            // this migration's output.
            ImExportManager.Manager.DeleteAllIndividuals(set);
            ImExportManager.Manager.DeleteAllIndividualEvents(set);
            ImExportManager.Manager.DeleteAllMultimediaObjects(set);
            ImExportManager.Manager.DeleteAllMultimediaLinks(set);
            // throwOnError true makes a missing migrator assembly fail the test at once.
            Type readerType = Type.GetType("DatabaseMigrator.Version0DatabaseReader, DatabaseMigrator", true);

            // Simulation runs first and must report the same statistics while writing no rows; run
            // in the other order, the simulation pass would find 3 individuals already present.
            foreach (bool simulation in new[] { true, false })
            {
                Version0Reader reader = (Version0Reader)Activator.CreateInstance(readerType, old);
                MigrationRunner runner = new MigrationRunner(new Version0Migrator(reader), set) { Simulation = simulation };
                MigrationStatistics stats = runner.Run();
                // The 8 events are 3 births, 1 baptism, 1 death, 1 marriage, and a relocation plus
                // an occupation change built from the father's residence and occupation columns.
                Assert.Equal(new[] { 3, 8, 0, 1, 1 }, new[] { stats.IndividualsOK, stats.IndividualEventsOK, stats.IndividualEventsSkipped, stats.MultimediaObjectsOK, stats.MultimediaLinksOK });
                Assert.Equal(simulation ? 0 : 3, ScratchDatabase.Rows(db, "SELECT id FROM individuals").Count);
            }

            // The subquery reads the name from a person's Birth event, so each event row below
            // names its person, father and mother.
            const string name = "(SELECT b.new_name FROM events b WHERE b.type = 'Birth' AND b.person_id = {0})";
            List<string> events = ScratchDatabase.Rows(db, "SELECT e.type, e.date, e.address, e.address_father, e.new_occupation, "
                + string.Format(name, "e.person_id") + ", " + string.Format(name, "e.father_id") + ", " + string.Format(name, "e.mother_id") + " FROM events e");
            Assert.Equal(new[] {
                "Baptism, 19200810, , , , |Karl|||Meier||, , ",
                "Birth, 18900703, , , , |Johann|||Meier||, , ",
                "Birth, 18920000, , , , |Anna|||Schulz||, , ",
                "Birth, 19200805, , Kirchweg 2, 12345 Musterstadt, , |Karl|||Meier||, |Johann|||Meier||, |Anna|||Schulz||",
                "ChangeOccupation, , , , Bauer, |Johann|||Meier||, , ",
                "Death, 19600201, , , , |Anna|||Schulz||, , ",
                "Marriage, 19150501, , , , , |Johann|||Meier||, |Anna|||Schulz||",
                "Relocation, , Hauptstr. 1, 12345 Musterstadt, , , |Johann|||Meier||, , " }, events);
            // The three scanned bytes come back as hex 010203, and the link points to the Marriage
            // event, as the verweise row for record 7 stated.
            Assert.Equal(new[] { "KB, 3, 12, 010203, Marriage" }, ScratchDatabase.Rows(db, "SELECT o.source_type, o.source_number, o.source_index, HEX(o.data), e.type "
                + "FROM multimedia_objects o JOIN multimedia_links l ON l.multimedia_id = o.id JOIN events e ON e.id = l.event_id"));
        }

        /// <summary>The old database named in the window is migrated into the one of the settings file.</summary>
        [Fact]
        public void MigratorStartsWithTheSettingsFileAndMigratesFromItsWindow()
        {
            // A unique given name lets the check at the end find this run's person among those of
            // earlier runs.
            string name = "Ottilie" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DatabaseConnection old = ScratchDatabase.Create("v0", version0);
            ScratchDatabase.Execute(old, "INSERT INTO personen VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", 1, 0, 0, name, "Meier", "weiblich", "18920000", "00000000", 0, "", "00000000", 0, "", "");
            int set = ScratchDatabase.Registered("migrator");
            Type program = Type.GetType("DatabaseMigrator.Program, DatabaseMigrator", true);

            // The callback fills the login fields and the old database name in the program's
            // window and presses start; RunMain returns the titles it collects, and the test
            // expects exactly one.
            List<string> titles = GeneaHost.RunMain(program, "_migrator", "", form =>
            {
                GeneaHost.Field<TextBox>(form, "textBoxUsername").Text = "genea";
                GeneaHost.Field<TextBox>(form, "textBoxPassword").Text = "test";
                GeneaHost.Field<TextBox>(form, "textBoxDatabase").Text = TestDatabase.Settings.Database + "_v0";
                GeneaHost.Field<Button>(form, "buttonStart").PerformClick();
            });
            // The program's set stays registered in this process: its connection is opened again for the tests after.
            ((DatabaseConnection)program.GetProperty("DBConnectionNew").GetValue(null)).Connect();

            Assert.Single(titles);
            Assert.Single(ImExportManager.Manager.LoadAllIndividuals(set), i => i.Name.Given == name);
        }

        /// <summary>A failed start replaces the report of an earlier crash on the desktop and shows the error report.</summary>
        [Fact]
        public void FailedStartReplacesTheErrorReportOnTheDesktop()
        {
            // The report lies on the desktop under the localized file name; the folder is created
            // in case the test account has none.
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop), report = Path.Combine(desktop, LibGuiLocalizedMessages.ErrorReportFile);
            Directory.CreateDirectory(desktop);
            // Placeholder content lets the test see that the report was overwritten: afterwards it
            // must mention FormatException.
            File.WriteAllText(report, "earlier crash");
            try
            {
                // A non-numeric value for the logfile count setting makes startup fail, so the
                // callback has nothing to do; the only window expected is the error report dialog.
                List<string> titles = GeneaHost.RunMain(Type.GetType("DatabaseMigrator.Program, DatabaseMigrator", true), "_migrator", "", form => { },
                    new[] { SettingsPaths.LogfileCount, "zehn" });
                Assert.Equal(new[] { new ErrorReportDialog().Text }, titles);
                Assert.Contains("FormatException", File.ReadAllText(report));
            }
            finally
            {
                // Deleted even when an assertion fails, so no report is left on the desktop.
                File.Delete(report);
            }
        }
    }
}
