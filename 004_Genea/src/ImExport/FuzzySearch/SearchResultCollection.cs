using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Genea.ImExport.FuzzySearch
{
	/// <summary>
	/// Enthält eine Sammlung von Suchergebnissen.
	/// </summary>
	public class SearchResultCollection<T> : IEnumerable<SearchResult<T>>
        where T : IFuzzySearchable<T>
	{
		/// <summary>
		/// Die Suchergbenisse als Dictionary.
		/// </summary>
		private Dictionary<long, SearchResult<T>> gefundeneObjekte;

		/// <summary>
		/// Der Konstruktor der Klasse SucheErgebnisSammlung.
		/// </summary>
		public SearchResultCollection()
		{
            gefundeneObjekte = new Dictionary<long, SearchResult<T>>();
        }

		/// <summary>
		/// Fügt ein Suchergebnis hinzu.
		/// </summary>
		/// <param name="SearchResult">Das hinzuzufügende Ergebnis.</param>
		public void Add(SearchResult<T> SearchResult)
		{
			// Results are keyed by the found object's Id; a second result for the same Id is
			// ignored, even if its probability is higher.
			if (!this.Contains(SearchResult.FoundObject))
        {
          Trace.WriteLine(String.Format(LogMessages.FuzzySearchResult, typeof(T), SearchResult.FoundObject, SearchResult.FoundObject.Id, SearchResult.Probability),
            TraceCategories.ImExport);
        gefundeneObjekte.Add(SearchResult.FoundObject.Id, SearchResult);
      }
		}

		/// <summary>
		///  Ruft die Anzahl der gefundenen Objekte und Wahrscheinlichkeiten ab.
		/// </summary>
		public int Count
		{
			get 
			{
				return gefundeneObjekte.Count;
			}
		}

		/// <summary>
		/// Entfernt ein Suchergebnis.
		/// </summary>
		/// <param name="S">Das zu entfernende Suchergebnis.</param>
		public void Remove(T S)
		{
      gefundeneObjekte.Remove(S.Id);
		}

		/// <summary>
		/// Konvertiert die <see cref="SearchResultCollection"></see> in ein Array.
		/// </summary>
		public SearchResult<T>[] ToArray()
		{
      List<SearchResult<T>> result = new List<SearchResult<T>>(gefundeneObjekte.Count);
      foreach (SearchResult<T> Fund in gefundeneObjekte.Values)
        result.Add(Fund);
      // Sort uses the results' own ordering, then Reverse puts the highest first, assuming that
      // ordering is ascending by probability.
      result.Sort();
      result.Reverse();
      return result.ToArray();
		}

		/// <summary>
		/// Prüft, ob ein bestimmtes Individuum in der Suchergebnis-Sammlung enthalten ist.
		/// </summary>
		/// <param name="Objekt">Das zu suchende Individuum.</param>
		public bool Contains(IImExportable<T> Objekt)
		{
      return gefundeneObjekte.ContainsKey(Objekt.Id);
		}

    #region IEnumerable<T> Member

    IEnumerator<SearchResult<T>> IEnumerable<SearchResult<T>>.GetEnumerator()
    {
      // Enumeration follows dictionary order, unsorted; use ToArray for ranked output.
      return this.gefundeneObjekte.Values.GetEnumerator();
    }

    #endregion

    #region IEnumerable Member

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.gefundeneObjekte.Values.GetEnumerator();
    }

    #endregion

    public override string ToString()
    {
      return String.Format(LibMessages.SearchResultCollectionFormat, Count);
    }
  }
}
