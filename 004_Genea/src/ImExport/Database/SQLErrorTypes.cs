using System;

namespace Genea.ImExport.Database
{
	/// <summary>
	/// Ein Enum mit denturschiedenen Arten von SQL-Fehlern, die bei Datenbankzugriffen auftreten können.
	/// </summary>
	public enum SQLErrorTypes
	{
		/// <summary>
		/// UnknownColumn comes first, so it is the default value.
		/// </summary>
		UnknownColumn, UnknownError
	}
}
