/*
 * Collects fuzzy-search results keyed by the found object, so each object appears once however
 * many criteria matched it.
 */
using System;
using System.Collections.Generic;

namespace Genea.ImExport.FuzzySearch
{
    class SearchResultCollection<T> : IEnumerable<SearchResult<T>> where T : IImExportable<T>
    {
        #region Data
        /// <summary>
        /// Keys depend on T's Equals and GetHashCode to recognise the same object.
        /// </summary>
        Dictionary<T, SearchResult<T>> objects = new Dictionary<T, SearchResult<T>>();
        #endregion
        #region Get
        public int Count
        {
            get { return objects.Count; }
        }
        public bool Contains(T Object)
        {
            return objects.ContainsKey(Object);
        }
        public void Add(SearchResult<T> SearchResult)
        {
            // A repeat hit does not add a second entry: its metric is multiplied into the stored
            // result and the new result object is discarded, so metrics 0.5 and then 0.4 leave
            // 0.2.
            if (objects.ContainsKey(SearchResult.Object))
            {
                SearchResult<T> persistierenderSuchergebnis = objects[SearchResult.Object];
                persistierenderSuchergebnis.Metrik *= SearchResult.Metrik;
            }
            else
            {
                objects.Add(SearchResult.Object, SearchResult);
            }
        }
        public SearchResult<T>[] ToArray()
        {
            // Entries come out in dictionary enumeration order, not by metric, so callers sort
            // them if they need ranking.
            SearchResult<T>[] Result = new SearchResult<T>[objects.Count];
            int i = 0;
            foreach (KeyValuePair<T, SearchResult<T>> Pair in objects)
            {
                Result[i++] = Pair.Value;
            }
            return Result;
        }
        #endregion
        #region IEnumerable<SearchResult<T>> Member
        public IEnumerator<SearchResult<T>> GetEnumerator()
        {
            foreach (KeyValuePair<T,SearchResult<T>> Pair in this.objects)
            {
            	yield return Pair.Value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

    }
}
