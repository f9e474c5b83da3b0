using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Genea.AncestryCharts;
using Genea.AncestryCharts.Creation;
using Genea.ImExport;
using Genea.ImExport.GEDCOM;
using Xunit;
using Xunit.Abstractions;

namespace Genea.Tests.Gedcom
{
    [Collection(TestDatabase.Collection)]
    public class ZzScratchGedfix
    {
        readonly ITestOutputHelper o;
        public ZzScratchGedfix(ITestOutputHelper O) { o = O; }

        static int load(out Dictionary<string, Individual> p)
        {
            var set = new GedcomImExporterSet(File.OpenRead("/work/main/tests/Genea.Tests/Gedcom/family.ged"), "scratch");
            int index = ((ImExportManagerCore)ImExportManager.Manager).RegisterImExporterSet(set);
            p = ImExportManager.Manager.LoadAllIndividuals(index).ToDictionary(i => i.Name.Given);
            return index;
        }

        [Fact]
        public void Item1_TreeWithSaving()
        {
            var db = TestDatabase.ImExporterId;
            int index = load(out var p);
            var tree = new FamilyTree("t", p["Karl"], ElementOptions.Everything);
            var trav = new GedcomTraversion(tree, index, db);
            var fin = new ManualResetEvent(false);
            Exception err = null;
            trav.Finished += (s, e) => fin.Set();
            tree.Create(trav);
            Assert.True(fin.WaitOne(20000));
            o.WriteLine("tree: " + string.Join(", ", tree.Individuals.Select(i => i.Name.ToString() + "#" + i.Id)));
            var kdb = ImExportManager.Manager.LoadAllIndividuals(db).Where(i => i.Name.Given == "Karl").ToList();
            foreach (var k in kdb) o.WriteLine("db karl " + k.Id + " father=" + k.Father.Name + " mother=" + k.Mother.Name + " birth=" + k.DateOfBirth + " spouse=" + string.Join(",", k.Events.Values.OfType<Marriage>().Select(m => m.Wife.Name.ToString())) + " births=" + k.Events.Values.Count(e => e is Birth));
        }

        [Fact]
        public void Item2_Search()
        {
            int index = load(out var p);
            var t = new Individual() { Name = new IndividualName { Given = "Karl", Surname = "Müller" } };
            var found = ImExportManager.Manager.LoadSimilarObjectsFuzzy(t, new[] { index }).ToList();
            o.WriteLine("fuzzy: " + string.Join(", ", found.Select(r => r.ToString())));
            o.WriteLine("similar: " + ImExportManager.Manager.LoadSimilarIndividuals(t, new[] { index }).Count());
        }

        [Fact]
        public void Stored()
        {
            var set = new GedcomImExporterSet(File.OpenRead("/work/main/tests/Genea.Tests/Gedcom/family.ged"), "scratch");
            var indis = (Dictionary<long, Individual>)typeof(GedcomImExporterSet).GetField("indis", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(set);
            foreach (var kv in indis) o.WriteLine(kv.Key + ": name=" + kv.Value.NameString + " temp=" + kv.Value.TemporaryEvents.Count + " ev=" + kv.Value.Events.Count + " birth=" + kv.Value.DateOfBirth + " g=" + kv.Value.GenderDBString);
            var evs = (Dictionary<long, IndividualEvent>)typeof(GedcomImExporterSet).GetField("events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(set);
            foreach (var kv in evs) o.WriteLine(kv.Key + ": " + kv.Value.GetType().Name + " " + string.Join(",", kv.Value.ParticipantIds));
        }

        [Fact]
        public void Item3_NotGedcom()
        {
            var ex = Record.Exception(() => new GedcomImExporterSet(new MemoryStream(Encoding.UTF8.GetBytes("hello world\nthis is no gedcom\n")), "x"));
            o.WriteLine("exception: " + ex);
        }

        [Fact]
        public void Item4_Images()
        {
            int index = load(out var p);
            o.WriteLine("links of Johann: " + p["Johann"].MultimediaLinks.Count());
            o.WriteLine("objects of Johann: " + p["Johann"].MultimediaObjects.Count());
        }

        [Fact]
        public void Item5_Births()
        {
            int index = load(out var p);
            o.WriteLine("Karl births: " + p["Karl"].Events.Values.Count(e => e is Birth) + " Eva births: " + p["Eva"].Events.Values.Count(e => e is Birth));
            o.WriteLine("all events: " + ImExportManager.Manager.LoadAllIndividualEvents(index).Count());
            var ms = new MemoryStream();
            new GedcomWriter().Write(ms, p.Values, GedcomHeaderInformation.EmptyHeaderInformation, GedcomWriterOptions.DefaultOptions);
            var set2 = new GedcomImExporterSet(new MemoryStream(ms.ToArray()), "re");
            int i2 = ((ImExportManagerCore)ImExportManager.Manager).RegisterImExporterSet(set2);
            var p2 = ImExportManager.Manager.LoadAllIndividuals(i2).ToDictionary(i => i.Name.Given);
            o.WriteLine("reread Karl births: " + p2["Karl"].Events.Values.Count(e => e is Birth) + " Eva births: " + p2["Eva"].Events.Values.Count(e => e is Birth) + " all " + ImExportManager.Manager.LoadAllIndividualEvents(i2).Count());
            o.WriteLine(System.Text.Encoding.UTF8.GetString(ms.ToArray()));
        }
    }
}
