/*
 * Handler signature that gets the searcher and arguments, returning bool.
 */
using Genea;
using Genea.ImExport.FuzzySearch;

namespace Genea.ImExport.FuzzySearch
{
	public delegate bool AbortSearchEventHandler<T>(FuzzySearcher<T> sender, AbortSearchEventArgs<T> args) where T : IFuzzySearchable<T>;
}
