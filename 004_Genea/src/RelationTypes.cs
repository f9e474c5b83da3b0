namespace Genea
{
	public enum RelationTypes
	{
		/// <summary>
		/// Values are powers of two so that they can be combined as flags.
		/// </summary>
		None = 1,
		Father = 2,
		Mother = 4,
		Child = 8,
		Spouse = 16,
		OriginatingPerson = 32,
		OtherParent = 64,
		/// <summary>
		/// A parent of unknown gender: father or mother.
		/// </summary>
		Known = Father | Mother
	}
}
