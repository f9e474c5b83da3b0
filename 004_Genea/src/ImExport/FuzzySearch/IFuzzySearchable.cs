using System;
using System.Collections.Generic;

namespace Genea.ImExport.FuzzySearch
{
	/// <summary>
	/// Ein FuzzySearchable Objekt kennt auch seine FuzzySearchCriteria, also die Kriterien für die fuzzyartige Suche (ungefähre Ähnlichkeitssuche).
	/// </summary>
	public interface IFuzzySearchable<T> : IImExportable<T>, ICloneable where T : IFuzzySearchable<T>
	{
		IEnumerable<SearchCriteria<T>> Searchcriteria {
			get;
		}
		
		IEnumerable<FuzzySearchDate> DateValues {
			get;
		}
		
		float MetrikGesamt {
			get;
		}
		
		/// <summary>
		/// A typed clone, so callers do not need to cast the object returned by ICloneable.Clone.
		/// </summary>
		T CloneGeneric ();
	}
}
