namespace Genea.ImExport.Database
{
	/// <summary>
	/// Der Vergleichsmodus.
	/// </summary>
	public enum ComparisonType
	{
		/// <summary>
		/// Equals comes first, so it is the default value of the mode.
		/// </summary>
		Equals,
		ContainsInList,
		ContainsPartsInList,
		Name
	}
}
