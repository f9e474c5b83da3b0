namespace Genea
{
	/// <summary>
	/// Represents the type of an individual event.
	/// </summary>
	public enum EventTypes
	{
		None = 0,
		Birth = 1,
		Baptism = 2,
		Adoption = 3,
		Marriage = 4,
		Divorce = 5,
		Relocation = 6,
		Renaming = 7,
		Death = 8,
		ChangeOccupation = 9,
		/// <summary>
		/// The numbers are stored in the type column, so existing values must not change.
		/// </summary>
		Funeral = 10
	}
}
