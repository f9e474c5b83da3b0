/*
 * Handler signature that takes a single searchable object, returning nothing.
 */
namespace Genea.ImExport.FuzzySearch
{
	public delegate void ApplySearchCriteriaHandler<T>(T Suchobjekt) where T : IFuzzySearchable<T>;
}
