using System;

namespace Genea.ImExport.Database
{
	/// <summary>
	/// Ein Enum mit denturschiedenen Arten von Fehlern, die beim Zugriff auf die Datenbank auftreten können.
	/// </summary>
	public enum DatabaseErrorTypes
	{
		/// <summary>
		/// SQLError comes first, so it is the default value.
		/// </summary>
		SQLError, DatabaseNotAvailable, UnknownError
	}
}
