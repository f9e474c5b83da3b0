/*
 * Ascending comes first, so the default value is Ascending.
 */
namespace Genea
{
	public enum SortOrder
	{
		Ascending, Descending
	}
}
