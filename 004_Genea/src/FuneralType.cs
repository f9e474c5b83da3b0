namespace Genea
{
	/// <summary>
	/// Represents the funeral type.
	/// </summary>
	public enum FuneralType
	{
		/// <summary>
		/// Stored in the specification column; Unknown 0 is the column default.
		/// </summary>
		Unknown = 0,
		Burrial = 1,
		Cremation = 2,
		Other = 3
	}
}
