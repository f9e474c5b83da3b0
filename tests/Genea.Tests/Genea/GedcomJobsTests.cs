/*
 * Runs the GEDCOM import, export, tree-loading, data-source and person-search paths against a
 * shared test database. Each test writes a small GEDCOM file with three persons and one family
 * under a surname unique to this test instance, so rows left by other tests can be filtered out.
 * MainForm worker methods are called through GeneaHost.Call, and their parameter objects are built
 * by reflection from type names. Every test except the last starts GeneaHost with the test
 * connection before it uses ImExportManager.Manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Genea.AncestryCharts;
using Genea.AncestryCharts.Creation;
using Genea.ImExport;
using Genea.ImExport.GEDCOM;
using Xunit;

namespace Genea.Tests.Editor
{
    /// <summary>
    /// The GEDCOM jobs through MainForm's worker methods, joined with the classes as its menu
    /// handlers join them.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class GedcomJobsTests
    {
        /// <summary>
        /// Eight hex characters from a fresh GUID. Filtering on this surname keeps persons from
        /// other runs in the shared database out of every count.
        /// </summary>
        private readonly string surname = "Gj" + Guid.NewGuid().ToString("N").Substring(0, 8);

        private string file(string Name, string Father, string Child)
        {
            string path = Path.Combine(GeneaHost.Dir, Name + ".ged");
            // File.WriteAllText does not create missing folders, so the directory must exist
            // first.
            Directory.CreateDirectory(GeneaHost.Dir);
            File.WriteAllText(path, string.Join("\n",
                "0 HEAD", "1 GEDC", "2 VERS 5.5", "1 CHAR UTF-8",
                "0 @I1@ INDI", "1 NAME " + Father + " /" + surname + "/", "1 SEX M", "1 BIRT", "2 DATE 12 MAR 1850", "1 FAMS @F1@",
                "0 @I2@ INDI", "1 NAME Anna /" + surname + "/", "1 SEX F", "1 FAMS @F1@",
                "0 @I3@ INDI", "1 NAME " + Child + " /" + surname + "/", "1 SEX M", "1 BIRT", "2 DATE 5 MAY 1880", "1 FAMC @F1@", "1 OBJE", "2 FILE photo.jpg",
                "0 @F1@ FAM", "1 HUSB @I1@", "1 WIFE @I2@", "1 MARR", "2 DATE 1 JUN 1875", "1 CHIL @I3@", "0 TRLR", ""));
            return path;
        }

        /// <summary>
        /// Looks up the type by name in MainForm's assembly. An unknown name makes GetType return
        /// null, and CreateInstance then throws.
        /// </summary>
        private static object parameters(string Type, params object[] Arguments)
        {
            return Activator.CreateInstance(typeof(MainForm).Assembly.GetType("Genea.ImExport.Gedcom." + Type), Arguments);
        }

        /// <summary>
        /// Reads a public property by reflection. A misspelled property name makes GetProperty
        /// return null, so this fails with a NullReferenceException.
        /// </summary>
        private static T get<T>(object Parameters, string Property)
        {
            return (T)Parameters.GetType().GetProperty(Property).GetValue(Parameters);
        }

        private static MainForm worker()
        {
            // GetUninitializedObject runs no constructor or field initializer, so the form has no
            // window or controls. It only suits worker methods that don't use them.
            return (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
        }

        private IEnumerable<string> names(IEnumerable<Individual> Individuals)
        {
            // Keeps the full names that carry this instance's surname and sorts them, so
            // comparisons ignore load order.
            return Individuals.Select(i => i.Name.ToString()).Where(n => n.Contains(surname)).OrderBy(n => n);
        }

        [Fact]
        public void TwoImportedFilesKeepTheirOwnPersonsAndEvents()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // The cast to object passes the string array as one constructor argument. Without it,
            // the array would itself become the params array.
            GeneaHost.Call(worker(), "importData", parameters("LoadGedcomThreadParameters", (object)new[] { file("a", "Johann", "Karl"), file("b", "Peter", "Eva") }));

            List<Individual> stored = ImExportManager.Manager.LoadAllIndividuals(TestDatabase.ImExporterId).Where(i => i.Name.ToString().Contains(surname)).ToList();
            // Each file has its own Anna, so two Annas are expected: the import keeps them apart
            // instead of merging them by name.
            Assert.Equal(new[] { "Anna", "Anna", "Eva", "Johann", "Karl", "Peter" }, stored.Select(i => i.Name.ToString().Split(' ')[0]).OrderBy(n => n));
            Individual eva = stored.Single(i => i.Name.ToString().StartsWith("Eva"));
            Assert.StartsWith("Peter", eva.Father.Name.ToString());
            Assert.StartsWith("Anna", eva.Mother.Name.ToString());
            // "5 MAY 1880" in the file comes back as day.month.year without padding.
            Assert.Equal("5.5.1880", eva.DateOfBirth.ToString());
        }

        [Fact]
        public void ExportedPersonsReadBackWithTheSameData()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // Registers the file as a source directly, without a worker, and keeps the returned id
            // to load its persons.
            int source = ((ImExportManagerCore)ImExportManager.Manager).RegisterImExporterSet(new GedcomImExporterSet(File.OpenRead(file("c", "Johann", "Karl")), "c"));
            List<Individual> persons = ImExportManager.Manager.LoadAllIndividuals(source).ToList();
            string target = Path.Combine(GeneaHost.Dir, "export.ged");

            // OK answers any message box, and exactly one is expected: the finished message.
            List<string> titles = GeneaHost.Answering(DialogResult.OK, () => GeneaHost.Call(worker(), "exportData",
                parameters("SaveGedcomThreadParameters", target, persons, GedcomWriterOptions.DefaultOptions)));
            Assert.Equal(new[] { GeneaHost.Message("ExportDataFinishedTitle") }, titles);
            // Both parents and the child refer to the same family, yet only one FAM record may be
            // written. The \r? also accepts CRLF line ends.
            Assert.Single(Regex.Matches(File.ReadAllText(target), @"^0 @\w+@ FAM\r?$", RegexOptions.Multiline)); // one record per couple

            int read = ((ImExportManagerCore)ImExportManager.Manager).RegisterImExporterSet(new GedcomImExporterSet(File.OpenRead(target), "export"));
            // Record ids differ between the two sources, so each person is reduced to name, birth
            // date and parents' names. Sorting makes record order irrelevant.
            Func<IEnumerable<Individual>, IEnumerable<string>> data = list => list.Select(i => i.Name + " " + i.DateOfBirth + " " + i.Father.Name + " " + i.Mother.Name).OrderBy(t => t);
            Assert.Equal(data(persons), data(ImExportManager.Manager.LoadAllIndividuals(read)));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TreeLoadedFromAFileShowsItsRelatives(bool SavePersonsToDatabase)
        {
            GeneaHost.Start(TestDatabase.Connection);
            // The parameter object is kept, because after the call it carries the loaded
            // Individuals and the ImExporterId.
            object load = parameters("LoadFamilyTreeThreadParameters", file("d", "Johann", "Karl"));
            GeneaHost.Call(worker(), "loadFamilyTree", load);
            IEnumerable<Individual> individuals = get<IEnumerable<Individual>>(load, "Individuals");
            foreach (string start in new[] { "Karl", "Johann" })
            {
                FamilyTree tree = new FamilyTree("d", individuals.Single(i => i.Name.ToString().StartsWith(start)), ElementOptions.Everything);
                // Passes -1 when persons should not be saved. The last assertion checks both
                // cases.
                StammbaumTraversion traversion = new GedcomTraversion(tree, get<int>(load, "ImExporterId"), SavePersonsToDatabase ? TestDatabase.ImExporterId : -1);
                ManualResetEvent finished = new ManualResetEvent(false);
                traversion.Finished += delegate { finished.Set(); };
                tree.Create(traversion);
                // Finished is awaited through an event with a 20-second limit, since the traversal
                // may finish on another thread.
                Assert.True(finished.WaitOne(20000));
                Assert.Equal(new[] { "Anna", "Johann", "Karl" }, names(tree.Individuals).Select(n => n.Split(' ')[0]));
                // From the father, the child hangs below the couple.
                Person karl = start == "Karl" ? tree.Ausgangsperson : tree.Ausgangsperson.Children.Single();
                // From Karl, the starting person is Karl himself. From Johann, Karl is his single
                // child.
                Assert.Equal(new[] { "Johann", "Anna" }, new[] { karl.Father, karl.Mother }.Select(p => p.Individual.Name.Given));
            }
            // Both traversals save the same three persons, yet only three rows are expected, not
            // six.
            Assert.Equal(SavePersonsToDatabase ? 3 : 0, names(ImExportManager.Manager.LoadAllIndividuals(TestDatabase.ImExporterId)).Count());
        }

        [Fact]
        public void FileOpenedAsDataSourceLendsItsPersonsUntilClosed()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // A real, shown form is needed here, because loadData adds the source to the close
            // menu.
            using (MainForm form = new MainForm())
            {
                form.Show();
                GeneaHost.Call(form, "loadData", parameters("LoadGedcomThreadParameters", file("e", "Johann", "Karl")));
                // The close submenu's first item stands for the newly opened source, and its Tag
                // holds the source id.
                MenuItem item = GeneaHost.Field<MenuItem>(form, "menuItemDataSourceClose").MenuItems[0];
                int source = (int)item.Tag;
                List<long> ids = ImExportManager.Manager.GetAllIndividualIds(new[] { source }).ToList();
                Assert.Equal(3, ids.Count);
                // The source's persons must also appear in the list fetched without a source
                // filter.
                Assert.Subset(new HashSet<long>(ImExportManager.Manager.GetAllIndividualIds()), new HashSet<long>(ids));

                // Calls the click handler directly. Afterwards the menu entry and all three ids
                // must be gone.
                GeneaHost.Call(form, "menuItemDataSourceClose_Click", item, EventArgs.Empty);
                Assert.Empty(GeneaHost.Field<MenuItem>(form, "menuItemDataSourceClose").MenuItems);
                Assert.Empty(ImExportManager.Manager.GetAllIndividualIds().Intersect(ids));
                form.Close();
            }
        }

        [Fact]
        public void SearchFindsTheDataSourcesPersonsByNameAndDateAndLetsItClose()
        {
            GeneaHost.Start(TestDatabase.Connection);
            int source = ((ImExportManagerCore)ImExportManager.Manager).RegisterImExporterSet(new GedcomImExporterSet(File.OpenRead(file("f", "Johann", "Karl")), "f"));
            using (Genea.Input.SelectPersonDialog dialog = new Genea.Input.SelectPersonDialog { ShowUnknownIndividual = false })
            {
                dialog.Show();
                // Searches by surname with an empty given name, narrowed by Karl's birth date.
                dialog.IndividualName = new IndividualName(surname, "");
                dialog.DateOfBirth = new Date(5, 5, 1880);
                dialog.PersonenSuchen(delegate { return false; });
                Thread search = GeneaHost.Field<Thread>(dialog, "searchPeopleThread");
                // Processes window messages until the search thread ends, so waiting does not
                // stall the dialog's message loop.
                while (search.IsAlive)
                    Application.DoEvents();
                // Karl is expected in the first row.
                Assert.Equal("Karl " + surname, GeneaHost.Field<ListView>(dialog, "listViewPersonen").Items[0].Text);
            }
            // The dialog's objects let the persons go only once their finalizers have run.
            for (int i = 0; i < 3; i++) { GC.Collect(); GC.WaitForPendingFinalizers(); }
            ((ImExportManagerCore)ImExportManager.Manager).UnregisterImExporterSet(source);
        }

        [Fact]
        public void ExportDialogWithoutFileNameCantBeConfirmed()
        {
            // Needs no database, so GeneaHost is not started.
            using (ExportDataDialog dialog = new ExportDataDialog())
            {
                Button ok = GeneaHost.Field<Button>(dialog, "buttonOk");
                // OK stays disabled until a file name is set, and setting Filename enables it.
                Assert.False(ok.Enabled);
                dialog.Filename = Path.Combine(GeneaHost.Dir, "all.ged");
                Assert.True(ok.Enabled);
            }
        }
    }
}
