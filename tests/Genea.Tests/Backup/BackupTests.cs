/*
 * Tests the backup program and the restore of backups, current and version 0, against a scratch
 * database of their own that ScratchDatabase registers once per run under the suffix "backup".
 * Each test empties that database through the ImExportManager, then either fills it or writes a
 * backup text to a temp file, runs a MigrationRunner over a reader of the file and compares the
 * database with content(). content() lists rows without their ids, so data restored under new ids
 * still compares equal. The backup form reaches the database through static fields of
 * EinstiegsPunkt, which are set by reflection before the form is made, and every temp file is
 * deleted in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Genea.ImExport;
using Genea.ImExport.Database;
using Genea.Tests.Editor;
using Genea.Tools.Migration;
using Genea.Tools.Migration.Version0;
using Genea_Backup;
using Xunit;

namespace Genea.Tests
{
    /// <summary>
    /// GeneaBackup's jobs on a database of its own (test database + "_backup"), which they empty
    /// and fill as the restore does.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class BackupTests
    {
        /// <summary>
        /// Shortcut to the manager's shared instance; each save and delete below passes set, so it
        /// acts on the scratch database.
        /// </summary>
        private static ImExportManager M { get { return ImExportManager.Manager; } }
        /// <summary>
        /// The id Registered returns for the scratch database; the first call in a run creates the
        /// database from the schema file, and later calls reuse it.
        /// </summary>
        private readonly int set = ScratchDatabase.Registered("backup");
        /// <summary>
        /// Connection calls Registered itself, so this field works whatever order the initializers
        /// run in; content() and the backup form use it.
        /// </summary>
        private readonly DatabaseConnection db = ScratchDatabase.Connection("backup");

        /// <summary>As the restore handler does before a real restore.</summary>
        private void deleteAll()
        {
            // Clearing all four kinds of rows leaves content() empty, which the simulation test
            // relies on.
            M.DeleteAllIndividuals(set);
            M.DeleteAllIndividualEvents(set);
            M.DeleteAllMultimediaObjects(set);
            M.DeleteAllMultimediaLinks(set);
        }

        /// <summary>Persons, events and media without their ids: participants by their birth names.</summary>
        private List<string> content()
        {
            // Format template for a subquery that gives the new name of a person's Birth event, so
            // rows name people by birth name instead of by ids, which differ after a restore;
            // string.Format(name, "e.father_id") yields a subquery with b.person_id = e.father_id.
            const string name = "(SELECT b.new_name FROM events b WHERE b.type = 'Birth' AND b.person_id = {0})";
            // One row per event: its own columns, then the birth names of the person, the father
            // and the mother; Rows sorts each block ordinally, so insertion order does not matter.
            List<string> rows = ScratchDatabase.Rows(db, "SELECT e.type, e.date, e.address, e.address_father, e.new_name, e.new_occupation, e.new_name_father, e.new_name_mother, "
                + string.Format(name, "e.person_id") + ", " + string.Format(name, "e.father_id") + ", " + string.Format(name, "e.mother_id") + " FROM events e");
            // Individuals are compared by gender alone; their names come in through the Birth
            // subqueries.
            rows.AddRange(ScratchDatabase.Rows(db, "SELECT gender FROM individuals"));
            // The left joins keep an object that has no link, or a link that has no event; the
            // image data is compared by its MD5 hash, which keeps rows short for large images.
            rows.AddRange(ScratchDatabase.Rows(db, "SELECT o.source_type, o.source_number, o.source_index, MD5(o.data), e.type, " + string.Format(name, "l.individual_id") + ", l.description FROM multimedia_objects o "
                + "LEFT JOIN multimedia_links l ON l.multimedia_id = o.id LEFT JOIN events e ON e.id = l.event_id"));
            // Three blocks, each sorted on its own and appended in fixed order (events, genders,
            // media); tests index into this order.
            return rows;
        }

        private Individual person(Gender Gender, string Given, string Surname, Individual Father, Individual Mother)
        {
            // The person is saved first so that it has an id the birth can refer to; its name
            // exists only as the birth's NewName.
            Individual p = new Individual() { Gender = Gender };
            M.SaveIndividual(p, set);
            // Every person made here is born on 3 July 1890; father and mother may be null.
            Birth b = new Birth() { Child = p, Father = Father, Mother = Mother, Date = new Date(3, 7, 1890), NewName = new IndividualName(Surname, Given) };
            M.SaveIndividualEvent(b, set);
            return p;
        }

        [Fact]
        public void BackupIsWrittenThenRestoredOrSimulated()
        {
            deleteAll();
            Individual johann = person(Gender.Male, "Johann", "Meier", null, null);
            Individual anna = person(Gender.Female, "Anna", "Schulz", null, null);
            person(Gender.Male, "Karl", "Meier", johann, anna);
            Marriage marriage = new Marriage() { Husband = johann, Wife = anna, Date = new Date(1, 5, 1915) };
            M.SaveIndividualEvent(marriage, set);
            MultimediaObject image = new MultimediaObject() { SourceType = "KB", SourceNumber = 3, SourceIndex = 12, BinaryData = new byte[] { 1, 2, 3 } };
            M.SaveMultimediaObject(image, set);
            M.SaveMultimediaLink(new MultimediaLink(MultimediaLinkType.IndividualEvent, marriage.Id, image.Id) { Description = "Trauung" }, set);
            List<string> before = content();
            // The link points at the marriage event, so the event-type column reads Marriage, the
            // individual column is empty and the description comes last.
            Assert.Contains("KB, 3, 12, 5289df737df57326fcdd22597afb1fac, Marriage, , Trauung", before);

            // the backup is written from the program's database by its button; the box saying so closes with OK
            typeof(EinstiegsPunkt).GetField("defaultDatabaseIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, set);
            // The connection is set alongside the importer index so that both name the same
            // scratch database.
            typeof(EinstiegsPunkt).GetField("datenbankVerbindung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, db);
            // A Guid in "N" format (32 hex digits, no hyphens) makes the file name unique.
            FileInfo file = new FileInfo(Path.Combine(Path.GetTempPath(), "genea-tests-" + Guid.NewGuid().ToString("N") + ".genea-backup"));
            // The true argument lets Activator use a non-public constructor; the using block
            // disposes the form after the backup.
            using (Form form = (Form)Activator.CreateInstance(typeof(Backup).Assembly.GetType("Genea_Backup.MainForm"), true))
            {
                // The property names the file the backup is written to, here the temp file.
                form.GetType().GetProperty("DateinameErstellen").SetValue(form, file.FullName);
                // The expected list holds one title: the click shows a single box, "Backup
                // created", which is answered with OK.
                Assert.Equal(new[] { "Backup created" }, Editor.GeneaHost.Answering(DialogResult.OK, () => Editor.GeneaHost.Call(form, "buttonBackupErstellen_Click", null, EventArgs.Empty)));
            }
            // Emptying the database after the backup means the restore has to recreate every row
            // from the file.
            deleteAll();
            try
            {
                // With Simulation set, the runner only counts what it would restore; the
                // Assert.Empty below shows that nothing is written.
                MigrationRunner simulation = new MigrationRunner(new NullMigrator(new Backup(file)), set) { Simulation = true };
                MigrationStatistics stats = simulation.Run();
                // 3 persons, 4 events (three births and the marriage), 1 image and 1 link.
                Assert.Equal(new[] { 3, 4, 1, 1 }, new[] { stats.IndividualsOK, stats.IndividualEventsOK, stats.MultimediaObjectsOK, stats.MultimediaLinksOK });
                Assert.Empty(content());

                // A second runner over a fresh reader does the real restore; content() then equals
                // the snapshot, so names, dates, image hash and link description survive under new
                // ids.
                new MigrationRunner(new NullMigrator(new Backup(file)), set).Run();
                Assert.Equal(before, content());
            }
            finally
            {
                // Deleted in finally, so a failed assertion leaves no file behind.
                file.Delete();
            }
        }

        [Fact]
        public void UnknownEventTypeAbortsTheRestore()
        {
            FileInfo file = new FileInfo(Path.GetTempFileName());
            // A hand-written current backup holding one event whose xsi:type is Christening; the
            // runner throws InvalidDataException even in simulation, which writes nothing.
            File.WriteAllText(file.FullName, "<GeneaBackup Version=\"1.4.3\"><Individuals/><IndividualEvents>"
                + "<IndividualEvent xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"Christening\" Id=\"1\"/>"
                + "</IndividualEvents><MultimediaObjects/><MultimediaLinks/></GeneaBackup>");
            try
            {
                Assert.Throws<InvalidDataException>(() => new MigrationRunner(new NullMigrator(new Backup(file)), set) { Simulation = true }.Run());
            }
            finally
            {
                file.Delete();
            }
        }

        /// <summary>A version 0.8 backup; the 0.6 one has the same content under German names.</summary>
        private const string backup08 = @"<?xml version=""1.0"" encoding=""utf-8""?>
<genea-backup><Name>Meier</Name>
  <persons>
    <person Id=""1""><first-name>Johann</first-name><last-name-at-birth>Meier</last-name-at-birth><father-id>0</father-id><mother-id>0</mother-id>
      <date-of-birth day=""3"" month=""7"" year=""1890""/><date-of-baptism day=""10"" month=""7"" year=""1890""/>
      <residence-location OrtId=""1"" Anschrift=""Hauptstr. 1""/><birth-location OrtId=""0"" Anschrift=""""/>
      <occupation>Bauer</occupation><date-of-death day=""0"" month=""0"" year=""0""/><gender>maennlich</gender></person>
    <person Id=""2""><first-name>Anna</first-name><last-name-at-birth>Schulz</last-name-at-birth><father-id>0</father-id><mother-id>0</mother-id>
      <date-of-birth day=""0"" month=""0"" year=""1892""/><date-of-baptism day=""0"" month=""0"" year=""0""/>
      <residence-location OrtId=""0"" Anschrift=""""/><birth-location OrtId=""0"" Anschrift=""""/>
      <occupation></occupation><date-of-death day=""1"" month=""2"" year=""1960""/><gender>weiblich</gender></person>
    <person Id=""3""><first-name>Karl</first-name><last-name-at-birth>Meier</last-name-at-birth><father-id>1</father-id><mother-id>2</mother-id>
      <date-of-birth day=""5"" month=""8"" year=""1920""/><date-of-baptism day=""0"" month=""0"" year=""0""/>
      <residence-location OrtId=""0"" Anschrift=""""/><birth-location OrtId=""1"" Anschrift=""""/>
      <occupation></occupation><date-of-death day=""0"" month=""0"" year=""0""/><gender>maennlich</gender></person>
  </persons>
  <marriages>
    <marriage id=""7""><date day=""1"" month=""5"" year=""1915""/><wife-id>2</wife-id><husband-id>1</husband-id>
      <last-name-after-marriage-wife>Meier</last-name-after-marriage-wife><last-name-after-marriage-husband>Meier</last-name-after-marriage-husband></marriage>
  </marriages>
  <cities><city id=""1"" name=""Musterstadt"" zip=""12345""/></cities>
  <images><image id=""4""><type>KB</type><book-number>3</book-number><page-number>12</page-number><blob>AQID</blob></image></images>
  <image-record-connections>
    <image-record-connection id=""9""><record-id>3</record-id><scanned-page-id>4</scanned-page-id></image-record-connection>
  </image-record-connections>
</genea-backup>";

        /// <summary>
        /// Pairs of 0.8 and 0.6 names, applied in order by Replace. Trailing spaces, leading spaces
        /// and brackets keep a pair off longer names: "person " leaves "persons" alone, "marriage "
        /// leaves "marriages" and "last-name-after-marriage-wife" alone, and " id=" only touches
        /// attributes.
        /// </summary>
        private static readonly string[] names06 = { "genea-backup", "Backup", "persons", "Personen", "person ", "Person ", "/person>", "/Person>",
            "first-name", "Vorname", "last-name-at-birth", "NachnameBeiGeburt", "father-id", "VaterId", "mother-id", "MutterId",
            "date-of-birth", "Geburtsdatum", "date-of-baptism", "Taufdatum", "residence-location", "Wohnadresse", "birth-location", "Geburtsadresse",
            "occupation", "Beruf", "date-of-death", "Sterbedatum", "gender", "Geschlecht", "marriages", "Heiraten", "marriage ", "Heirat ", "/marriage>", "/Heirat>",
            "wife-id", "BrautId", "husband-id", "BraeutigamId", "last-name-after-marriage-wife", "NachnameNachHeiratBraut",
            "last-name-after-marriage-husband", "NachnameNachHeiratBraeutigam", "cities", "Orte", "city ", "Ort ", "images", "Bilder", "image ", "Bild ", "/image>", "/Bild>",
            "<type>", "<Buchtyp>", "</type>", "</Buchtyp>", "book-number", "BuchNr", "page-number", "Seite", "blob", "Bilddaten",
            "image-record-connections", "BildDatensatzVerweise", "image-record-connection ", "BildDatensatzVerweis ", "/image-record-connection>", "/BildDatensatzVerweis>",
            "record-id", "DatensatzId", "scanned-page-id", "GescannteSeiteId", " id=", " Id=", " day=", " Tag=", " month=", " Monat=", " year=", " Jahr=",
            " name=", " Name=", " zip=", " PLZ=" };

        [Theory]
        [InlineData("0.8")]
        [InlineData("0.6")]
        public void OldBackupIsRestored(string Version)
        {
            string text = backup08;
            // The 0.6 text replaces each even entry with the odd entry after it; for example
            // "<first-name>" becomes "<Vorname>".
            if (Version == "0.6")
                for (int i = 0; i < names06.Length; i += 2)
                    text = text.Replace(names06[i], names06[i + 1]);
            FileInfo file = new FileInfo(Path.GetTempFileName());
            File.WriteAllText(file.FullName, text);
            deleteAll();
            try
            {
                // The cast gives the conditional the common type Version0Reader, which both
                // readers share.
                Version0Reader reader = Version == "0.8" ? (Version0Reader)new Version08Reader(file) : new Version06Reader(file);
                MigrationStatistics stats = new MigrationRunner(new Version0Migrator(reader), set).Run();
                // The 8 events are three births, Johann's baptism, occupation and relocation,
                // Anna's death and the marriage; baptism and death dates that are all zeros give
                // no event.
                Assert.Equal(new[] { 3, 8, 1, 1 }, new[] { stats.IndividualsOK, stats.IndividualEventsOK, stats.MultimediaObjectsOK, stats.MultimediaLinksOK });
            }
            finally
            {
                file.Delete();
            }
            // Rows 0 to 7 are the events and rows 8 to 10 the genders; row 11 is the image, which
            // record-id 3 links to person 3, Karl.
            List<string> rows = content();
            // The ordinal sort puts Baptism before Birth and the lowercase genders after the
            // events. Dates read yyyymmdd with 00 for unknown parts, so Anna's year-only birth
            // gives 18920000. Karl's birth-location OrtId 1 becomes "12345 Musterstadt", the zip
            // and name of city 1. Johann's residence gives a Relocation with "Hauptstr. 1" and the
            // same city. In the Marriage, husband and wife fill the father and mother columns, and
            // their names after marriage become the new names.
            Assert.Equal(new[] {
                "Baptism, 18900710, , , , , , , |Johann|||Meier||, , ",
                "Birth, 18900703, , , |Johann|||Meier||, , , , |Johann|||Meier||, , ",
                "Birth, 18920000, , , |Anna|||Schulz||, , , , |Anna|||Schulz||, , ",
                "Birth, 19200805, , 12345 Musterstadt, |Karl|||Meier||, , , , |Karl|||Meier||, |Johann|||Meier||, |Anna|||Schulz||",
                "ChangeOccupation, , , , , Bauer, , , |Johann|||Meier||, , ",
                "Death, 19600201, , , , , , , |Anna|||Schulz||, , ",
                "Marriage, 19150501, , , , , ||||Meier||, ||||Meier||, , |Johann|||Meier||, |Anna|||Schulz||",
                "Relocation, , Hauptstr. 1, 12345 Musterstadt, , , , , , |Johann|||Meier||, , ",
                "f", "m", "m" }, rows.GetRange(0, 11));
            // the image keeps its own size and is linked to its record, Karl
            Assert.Equal("KB, 3, 12, 5289df737df57326fcdd22597afb1fac, , |Karl|||Meier||, ", rows[11]);
        }

        /// <summary>An image of an old backup is read whole, also past 10 MB; one that can't be decoded stops the restore and stores no blank page.</summary>
        [Fact]
        public void ImageOfAnOldBackupIsReadWholeOrStopsTheRestore()
        {
            // 11 MiB plus 5 bytes (11534341 bytes), above 10 MB; the seed 1 gives the same bytes
            // on every run.
            byte[] large = new byte[11 * 1024 * 1024 + 5];
            new Random(1).NextBytes(large);
            // The first blob is the data in Base64; the second contains '!', which is outside the
            // Base64 alphabet, so it cannot be decoded.
            foreach (string blob in new[] { Convert.ToBase64String(large), "AQ!D" })
            {
                FileInfo file = new FileInfo(Path.GetTempFileName());
                // Only the blob element of the 0.8 text changes, so the rest restores as in
                // OldBackupIsRestored.
                File.WriteAllText(file.FullName, backup08.Replace("<blob>AQID</blob>", "<blob>" + blob + "</blob>"));
                // The database is emptied on each pass, so the final count sees only this pass's
                // object.
                deleteAll();
                try
                {
                    MigrationRunner runner = new MigrationRunner(new Version0Migrator(new Version08Reader(file)), set);
                    if (blob == "AQ!D")
                        Assert.Throws<System.Xml.XmlException>(() => runner.Run());
                    else
                        runner.Run();
                }
                finally
                {
                    file.Delete();
                }
                // The stored LENGTH(data) must equal the input length exactly; after the failed
                // pass, no object row may exist at all.
                Assert.Equal(blob == "AQ!D" ? new string[0] : new[] { large.Length.ToString() }, ScratchDatabase.Rows(db, "SELECT LENGTH(data) FROM multimedia_objects"));
            }
        }

        [Fact]
        public void RestoreIsOfferedOnlyForAnExistingFile()
        {
            // The connection is set before the form is created.
            typeof(EinstiegsPunkt).GetField("datenbankVerbindung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, db);
            Type type = typeof(Backup).Assembly.GetType("Genea_Backup.MainForm");
            using (Form form = (Form)Activator.CreateInstance(type, true))
            {
                // The button is a private field, so it is read by reflection.
                Button restore = (Button)type.GetField("buttonBackupWiederherstellen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                PropertyInfo fileName = type.GetProperty("DateinameWiederherstellen");
                // The button is disabled with no file name and for a file that does not exist; the
                // backup program's own assembly file serves as a file that surely exists.
                Assert.False(restore.Enabled);
                fileName.SetValue(form, Path.Combine(Path.GetTempPath(), "no-such.genea-backup"));
                Assert.False(restore.Enabled);
                fileName.SetValue(form, typeof(Backup).Assembly.Location);
                Assert.True(restore.Enabled);
                // the default name holds the date without the culture's separators
                Assert.Equal(Genea.Tools.Files.Filenames.BackupDirectory.FullName, Path.GetDirectoryName((string)type.GetProperty("DateinameErstellen").GetValue(form)));
            }
        }

        /// <summary>GeneaBackup connects to the database of its settings file; in uninstall mode it notes so and offers only the backup.</summary>
        [Theory]
        [InlineData("")]
        [InlineData("-u")]
        public void StartsWithTheSettingsFileAndInUninstallModeOffersOnlyTheBackup(string Args)
        {
            // Starts EinstiegsPunkt with the settings suffix "_backup" and Args; the callback
            // counts the form's tab pages, and the returned list holds the titles of the boxes
            // shown.
            int tabs = 0;
            List<string> titles = GeneaHost.RunMain(typeof(EinstiegsPunkt), "_backup", Args,
                form => tabs = GeneaHost.Field<TabControl>(form, "tabControlAufgaben").TabPages.Count);
            // The expected title is read from the program's Messages resources.
            string note = new ResourceManager("Genea_Backup.Messages", typeof(EinstiegsPunkt).Assembly).GetString("UninstallModeNoteTitle");
            Assert.Equal(Args == "" ? new string[0] : new[] { note }, titles);
            // Uninstall mode leaves one tab instead of two.
            Assert.Equal(Args == "" ? 2 : 1, tabs);
            // "_backup" is the same name ScratchDatabase.Create gives for the suffix "backup", so
            // the settings file leads to the scratch database.
            Assert.Equal(TestDatabase.Settings.Database + "_backup", EinstiegsPunkt.DatenbankVerbindung.OdbcConnection.Database);
        }
    }
}
