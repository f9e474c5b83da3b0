using System;

namespace Genea.Tools
{
	/// <summary>
	/// Enum mit verschiedenen Datumsbestandteilen.
	/// </summary>
	enum DateParts
	{
		/// <summary>
		/// Day comes first, so it is the default value.
		/// </summary>
		Day, Month, Year
	}
}
