/*
 * Saves two individuals with the same given name and a fresh surname into the registered test set,
 * then runs the fuzzy similarity search with a query equal to one of them. The exact match must
 * score 100, and the one born five years later must score at least 90 but below 100.
 */
using System;
using System.Linq;
using Genea;
using Genea.ImExport;
using Genea.ImExport.FuzzySearch;
using Xunit;

namespace Genea.Tests.LibGenea
{
    [Collection(TestDatabase.Collection)]
    public class FuzzySearchTests
    {
        /// <summary>
        /// Builds an unsaved male with only a name and a birth date, the fields the fuzzy search
        /// compares here.
        /// </summary>
        private static Individual person(string Given, string Surname, Date Birth)
        {
            Individual i = new Individual();
            i.Gender = Gender.Male;
            i.Name = new IndividualName(Surname, Given);
            i.DateOfBirth = Birth;
            return i;
        }

        [Fact]
        public void ExactMatchRanksAboveNearOne()
        {
            int set = TestDatabase.ImExporterId;
            // A random eight-character suffix keeps the surname unique per run, so rows left in
            // the shared database by earlier runs cannot match and each Single below finds exactly
            // one result.
            string surname = "Fuzzy" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Individual exact = person("Johann", surname, new Date(1, 2, 1800));
            Individual near = person("Johann", surname, new Date(1, 2, 1805));
            ImExportManager.Manager.SaveIndividual(exact, set);
            ImExportManager.Manager.SaveIndividual(near, set);

            SearchResult<Individual>[] results = ImExportManager.Manager
                .LoadSimilarObjectsFuzzy(person("Johann", surname, new Date(1, 2, 1800)), new[] { set })
                .ToArray();

            // both match the name, the near one is born five years off
            SearchResult<Individual> exactResult = results.Single(r => r.FoundObject.Id == exact.Id);
            SearchResult<Individual> nearResult = results.Single(r => r.FoundObject.Id == near.Id);
            Assert.Equal(100, exactResult.Probability);
            Assert.InRange(nearResult.Probability, 90, 99.9f);
        }
    }
}
