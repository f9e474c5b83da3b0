/*
 * Reads GEDCOM text through a GedcomImExporterSet registered with the shared manager and checks
 * the results. The checks cover persons, parents, marriages, notes, multimedia and the Date that
 * each GEDCOM date form becomes. Persons are also written back with GedcomWriter, and the output
 * is read again through the same path. load registers every stream as a new set and keys its
 * persons by given name. Given names must therefore be unique within one file, since ToDictionary
 * throws on a duplicate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Genea.AncestryCharts;
using Genea.AncestryCharts.Creation;
using Genea.ImExport;
using Genea.ImExport.GEDCOM;
using Xunit;

namespace Genea.Tests.Gedcom
{
    /// <summary>
    /// family.ged: Johann and Anna (married), their son Karl, his wife Maria, their daughter Eva;
    /// one date of each GEDCOM form. In the database's collection, which runs alone, since
    /// ImExportManager is one for all.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class GedcomTests
    {
        /// <summary>
        /// CallerFilePath fills Source with this source file's path when compiling, so family.ged
        /// is opened beside the source and that folder must exist where the tests run.
        /// </summary>
        static Stream fixture([CallerFilePath] string Source = "")
        {
            return File.OpenRead(Path.Combine(Path.GetDirectoryName(Source), "family.ged"));
        }

        /// <summary>Loads a GEDCOM file as Genea loads a family tree: a registered set, all its persons.</summary>
        static Dictionary<string, Individual> load(Stream Stream)
        {
            return load(Stream, out int index);
        }

        static Dictionary<string, Individual> load(Stream Stream, out int Index)
        {
            var set = new GedcomImExporterSet(Stream, "test");
            // RegisterImExporterSet is called on the ImExportManagerCore type, so the cast throws
            // unless the manager is that class. The returned index selects the set in the loads.
            int index = Index = ((ImExportManagerCore)ImExportManager.Manager).RegisterImExporterSet(set);
            return ImExportManager.Manager.LoadAllIndividuals(index).ToDictionary(i => i.Name.Given);
        }

        static string write(IEnumerable<Individual> Individuals)
        {
            var stream = new MemoryStream();
            // An empty header and the default options are used.
            new GedcomWriter().Write(stream, Individuals, GedcomHeaderInformation.EmptyHeaderInformation, GedcomWriterOptions.DefaultOptions);
            // ToArray also works on a closed MemoryStream, so this check is what shows the writer
            // left the stream open.
            Assert.True(stream.CanRead); // flushed, not closed
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static Stream stream(string Text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(Text));
        }

        static void assertFamily(Dictionary<string, Individual> p)
        {
            // The check asks for exactly these five given names, nothing more.
            Assert.Equal(new[] { "Anna", "Eva", "Johann", "Karl", "Maria" }, p.Keys.OrderBy(k => k));
            Individual johann = p["Johann"], anna = p["Anna"], karl = p["Karl"], maria = p["Maria"], eva = p["Eva"];
            Assert.Equal("Müller", johann.Name.Surname);
            Assert.Equal(Gender.Male, johann.Gender);
            Assert.Equal(Gender.Female, anna.Gender);
            Assert.Equal(new Date(12, 3, 1850), johann.DateOfBirth);        // exact
            Assert.Equal(new Date(1920), johann.DateOfDeath);               // ABT
            Assert.Equal(new Date(1850), anna.DateOfBirth);                 // BET 1852 AND 1854: common decade
            Assert.Equal(new Date(1925), anna.DateOfDeath);                 // CAL
            Assert.Equal(new Date(5, 5, 1875), johann.GetMarriageWith(anna).Date);
            Assert.Equal(johann, karl.Father);
            Assert.Equal(anna, karl.Mother);
            Assert.Equal(new Date(3, 1880), karl.DateOfBirth);              // month and year
            // In 1880 the Julian calendar ran 12 days behind: 20 March plus 12 days is 32 March,
            // which is 1 April.
            Assert.Equal(new Date(1, 4, 1880), karl.DateOfBaptism);         // Julian 20 MAR 1880
            Assert.Equal(new Date(1882), maria.DateOfBirth);                // year
            Assert.Equal(new Date(1950), maria.DateOfDeath);                // BEF
            // 1905 and 1906 lie in the same decade, so the range is reduced to 1900.
            Assert.Equal(new Date(1900), karl.GetMarriageWith(maria).Date); // FROM 1905 TO 1906
            Assert.Equal(karl, eva.Father);
            Assert.Equal(maria, eva.Mother);
            // one birth per child, though BIRT, FAMC and CHIL name the family
            Assert.Single(karl.GetChangeParentsEvents(SortOrder.Ascending));
            Assert.Single(eva.GetChangeParentsEvents(SortOrder.Ascending));
            Assert.Equal(new Date(3, 6, 1910), eva.DateOfBirth);            // INT
            // A date phrase gives UnknownDate rather than a guessed date.
            Assert.Equal(Date.UnknownDate, eva.DateOfBaptism);              // phrase
            Assert.Equal(new Date(1990), eva.DateOfDeath);                  // AFT
            Assert.Equal(new Date(1991), eva.DateOfFuneral);                // EST
        }

        [Fact]
        public void ReadsPersonsEventsParentsAndDates()
        {
            using (Stream file = fixture())
            {
                Dictionary<string, Individual> persons = load(file, out int index);
                assertFamily(persons);
                // The note's two lines come back joined by a single "\n".
                Assert.Equal("Bauer in Ried, später Müller\nzweite Zeile mit @", persons["Johann"].Description);
                // Single fails unless the file yields exactly one object and one link.
                MultimediaObject image = ImExportManager.Manager.LoadAllMultimediaObjects(index).Single();
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, image.BinaryData);
                MultimediaLink link = ImExportManager.Manager.LoadAllMultimediaLinks(index).Single();
                Assert.Equal(image.Id, link.MultimediaId);
                Assert.Equal(persons["Johann"].Id, link.IndividualId);
            }
        }

        [Fact]
        public void RegisteredFileLendsItsPersonsToSearches()
        {
            int index;
            using (Stream file = fixture())
                load(file, out index);

            // Only the template's set fields count: the men first, then, without the gender, all.
            List<string> found = ImExportManager.Manager.LoadSimilarObjectsFuzzy(new Individual { Gender = Gender.Male }, new[] { index })
                .Select(r => r.FoundObject.Name.Given).ToList();

            // Take(2) followed by OrderBy makes the check independent of which man ranks first. A
            // count of 5 shows the women are returned too, so gender ranks the results rather than
            // filtering them.
            Assert.Equal(new[] { "Johann", "Karl" }, found.Take(2).OrderBy(n => n));
            Assert.Equal(5, found.Count);
        }

        [Fact]
        public void OccupationIsWrittenAndReadBack()
        {
            // A minimal file with one person is loaded, all its persons are written, and the
            // output is loaded again below.
            string text = write(load(stream("0 HEAD\n0 @I1@ INDI\n1 NAME Karl /Bauer/\n1 OCCU Schmied\n0 TRLR\n")).Values);

            // The writer ends lines with CRLF even though the input used "\n".
            Assert.Contains("1 OCCU Schmied\r\n", text);
            Assert.Equal("Schmied", load(stream(text))["Karl"].Occupation);
        }

        [Fact]
        public void SelectionWithRelativesOutsideIsWritten()
        {
            Dictionary<string, Individual> persons;
            using (Stream file = fixture())
                persons = load(file);

            // Only Karl and Eva are written, so Karl's parents and Eva's mother are outside the
            // selection.
            Dictionary<string, Individual> back = load(stream(write(new[] { persons["Karl"], persons["Eva"] })));

            Assert.Equal(back["Karl"], back["Eva"].Father);
            // A parent outside the selection comes back as UnknownIndividual, not null, while the
            // link to Karl inside it survives.
            Assert.Equal(Individual.UnknownIndividual, back["Eva"].Mother);
            Assert.Equal(Individual.UnknownIndividual, back["Karl"].Father);
        }
    }
}
