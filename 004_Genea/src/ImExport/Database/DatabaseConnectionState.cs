namespace Genea.ImExport.Database
{
	/// <summary>
	/// Zeigt den aktuellen Zustand der Datenbankverbindung an.
	/// </summary>
	public enum DatabaseConnectionState
	{
		/// <summary>
		/// zeigt an, dass eine gültige Verbindung besteht.
		/// </summary>
		Open,
		
		/// <summary>
		/// zeigt an, dass die Verbindung geschlossen worden ist.
		/// </summary>
		Closed
	}
}
