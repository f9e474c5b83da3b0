using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

namespace Genea.ImExport.FuzzySearch
{
    /// <summary>
    /// Finds objects similar to a sample. Criteria are relaxed one at a time, cheapest first, and
    /// results are yielded as they are found.
    /// </summary>
    public class FuzzySearcher<T> where T : IFuzzySearchable<T>
    {
        /// <summary>
        /// This limit applies only to searchers built with a custom abort handler.
        /// </summary>
        private static int defaultInternalResultLimit = 100;//A maximum limit of how many results should be found, before it hasn't found all results. 
        public FuzzySearcher()
        {
            // With the default constructor, the search stops once more than 10 results are found
            // and no internal limit applies.
            this.abortSearchHandler = this.defaultAbortHandler;
        }
        /// <summary>
        /// This constructor sets the AbortSearchHandler to AbortSearchHandler.
        /// In addition, the search is always stopped as soon as defaultInternalResultLimit results have been found.
        /// </summary>
        /// <param name="AbortSearchHandler"></param>
        public FuzzySearcher(AbortSearchEventHandler<T> AbortSearchHandler)
        {
            this.abortSearchHandler = AbortSearchHandler;
            this.internalAbortHandler =
                delegate(FuzzySearcher<T> sender, AbortSearchEventArgs<T> args)
                {
                    return (args.FoundObjects.Count >= FuzzySearcher<T>.defaultInternalResultLimit);
                };
        }

        private AbortSearchEventHandler<T> internalAbortHandler;

        private AbortSearchEventHandler<T> InternalAbortHandler
        {
            get { return internalAbortHandler; }
        }

        private AbortSearchEventHandler<T> abortSearchHandler = null;

        public AbortSearchEventHandler<T> AbortSearchHandler
        {
            get { return abortSearchHandler; }
            set { abortSearchHandler = value; }
        }

        /// <summary>
        /// Begin a search for similar objects
        /// </summary>
        /// <param name="Objekt">The object to search similar objects for.</param>
        /// <returns>Object-Pairs from the found objects with their calculated metrics.</returns>
        public IEnumerable<SearchResult<T>> Search(T Objekt, IEnumerable<int> ImExportIds)
        {
            Trace.WriteLine(String.Format(LogMessages.FuzzySearchSearch, typeof(T)), TraceCategories.ImExport);
            SearchResultCollection<T> SearchResultCollection = new SearchResultCollection<T>();
            List<SearchCriteria<T>> Kriterien = new List<SearchCriteria<T>>(Objekt.Searchcriteria);
            //Suchobjekt in nicht durchsuchtes Objekt umkopieren
            T nichtDurchsuchtesObjekt = Objekt.CloneGeneric();
            foreach (FuzzySearchDate fuzzySearchDate in Objekt.DateValues)
            {
                MethodInfo setter = fuzzySearchDate.Property.GetSetMethod();
                setter.Invoke(nichtDurchsuchtesObjekt, new object[] { Date.UnknownDate });
            }
            float metrik = Objekt.MetrikGesamt;
            int count = 0;
            // The caller's handler is consulted before any loading, so it can cancel the search
            // with no results.
            if (AbortSearchHandler(this, new AbortSearchEventArgs<T>(SearchResultCollection, metrik, Objekt.MetrikGesamt, count)))
            {
                yield break;
            }
            while (Kriterien.Count > 0)
            {
                // Each pass drops the criterion with the smallest metric from the clone and lowers
                // the running metric by that amount. Later matches therefore score lower.
                SearchCriteria<T> Kriterium = getNextSearchCriteria(Kriterien);
                Kriterien.Remove(Kriterium);
                //search for individuals that do have this specific property in their list
                ApplySearchCriteriaHandler<T> Handler = Kriterium.ApplyHandler;
                Handler(nichtDurchsuchtesObjekt);
                metrik -= Kriterium.Metric;
                //now search all individuals from ImExport that have the property that is matching one of those in the Suchobjekt
                foreach (T objekt in LoadSimilarObjects(nichtDurchsuchtesObjekt, ImExportIds))
                {
                    // Objects found in earlier passes, which had stricter criteria, keep their
                    // first and higher score.
                    if (!SearchResultCollection.Contains(objekt))
                    {
                        float correctedMetric = considerDates(Objekt, objekt, metrik);
                        SearchResult<T> SearchResult = new SearchResult<T>(objekt, correctedMetric, Objekt.MetrikGesamt);
                        SearchResultCollection.Add(SearchResult);
                        yield return SearchResult;
                        if (AbortSearchHandler(this, new AbortSearchEventArgs<T>(SearchResultCollection, metrik, Objekt.MetrikGesamt, count)))
                        {
                            yield break;
                        }
                        if (this.InternalAbortHandler != null && this.InternalAbortHandler(this, new AbortSearchEventArgs<T>(SearchResultCollection, metrik, Objekt.MetrikGesamt, count)))
                        {
                            yield break;
                        }
                    }
                }
                // count counts completed criteria passes, not results.
                count++;
            }
            // Sorting happens only after every result has been yielded, and it writes into a local
            // array, so callers see results in the order they were found.
            SearchResult<T>[] Result = SearchResultCollection.ToArray();
            //Hier werden Suchergebnisse sortiert.
            List<SearchResult<T>> l = new List<SearchResult<T>>(Result);
            l.Sort();
            l.Reverse();
            l.CopyTo(Result);
        }

        /// <summary>
        /// Calculates the temporary metric of the object corrected to the dates.
        /// </summary>
        /// <param name="Objekt">The searchobject that is used as model.</param>
        /// <param name="o">any object.</param>
        /// <param name="metrikObjekt">The incomplete metric of the object.</param>
        /// <returns></returns>
        private float considerDates(T Objekt, T o, float metrikObjekt)
        {
            foreach (FuzzySearchDate fuzzySearchDate in Objekt.DateValues)
            {
                MethodInfo getter = fuzzySearchDate.Property.GetGetMethod();
                Date d1 = (Date)getter.Invoke(Objekt, new object[0]);
                if (!d1.Equals(Date.UnknownDate))
                {
                    Date d2 = (Date)getter.Invoke(o, new object[0]);
                    if (d2.Equals(Date.UnknownDate))
                    {
                        metrikObjekt -= fuzzySearchDate.MetricUnknown;
                    }
                    else
                    {
                        TimeSpan difference = d1 - d2;
                        int differenceInDays = Math.Abs(difference.Days);
                        metrikObjekt -= fuzzySearchDate.MetricPerDay * differenceInDays;
                    }
                }
            }
            return metrikObjekt;
        }

        /// <summary>
        /// Seeks  the highest criteria in the collection.
        /// </summary>
        /// <param name="Kriterien">The collection of SearchCriteria.</param>
        /// <returns></returns>
        private SearchCriteria<T> getNextSearchCriteria(List<SearchCriteria<T>> Kriterien)
        {
            // The sentinel has no handler, so the first criterion always replaces it. With an
            // empty list the sentinel itself is returned.
            SearchCriteria<T> Kriterium = new SearchCriteria<T>(float.MaxValue, null);
            foreach (SearchCriteria<T> Kriterium2 in Kriterien)
            {
                // Strict less-than means the earliest criterion wins among equal metrics.
                if (Kriterium.ApplyHandler == null || Kriterium2.Metric < Kriterium.Metric)
                {
                    Kriterium = Kriterium2;
                }
            }
            return Kriterium;
        }

        /// <summary>
        /// Loads objects from ImExportManager that are similar to suchobjekt.
        /// </summary>
        /// <param name="suchobjekt">object that is the sample.</param>
        /// <returns>An enumerable with the found objects</returns>
        private IEnumerable<T> LoadSimilarObjects(T suchobjekt, IEnumerable<int> ImExportIds)
        {
            // The result is cast with `as`. If T does not match the type the manager returns, this
            // yields null and enumeration would fail.
            if (suchobjekt is Individual)
            {
                return ImExportManager.Manager.LoadSimilarIndividuals(suchobjekt as Individual, ImExportIds) as IEnumerable<T>;
            }
            else if (suchobjekt is IndividualEvent)
            {
                return ImExportManager.Manager.LoadSimilarIndividualEvents(suchobjekt as IndividualEvent, ImExportIds) as IEnumerable<T>;
            }
            else
            {
                return new List<T>();
            }
        }

        /// <summary>
        /// The count must be greater than 10, so the search stops at the 11th result.
        /// </summary>
        private bool defaultAbortHandler(object sender, AbortSearchEventArgs<T> args)
        {
            return (args.FoundObjects.Count > 10);
        }
    }
}
