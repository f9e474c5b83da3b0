using System;

namespace Genea
{
	/// <summary>
	/// Ein Enum der die verschiedenen Typen bezeichnet, die ein <see cref="MultimediaLink"/> verweisen kann.
	/// </summary>
	public enum MultimediaLinkType
	{
		/// <summary>
		/// Unknown 0 is the default of an uninitialised value.
		/// </summary>
		Unknown = 0,
		Individual = 1,
		IndividualEvent = 2
	}
}
