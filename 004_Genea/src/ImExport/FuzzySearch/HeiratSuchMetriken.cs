namespace Genea.ImExport.FuzzySearch
{
	/// <summary>
	/// Alle Metriken die für die Ähnlichkeitsprüfung bei Heirats-Metriken zulässsig sind
	/// </summary>
	public class HeiratSuchMetriken
	{
        /// <summary>
        /// Weights of each matching field; a zero weight leaves that field out of the score.
        /// </summary>
        public static readonly float Alle = 0.0f;                             //Einbeziehung aller Werte
        public static readonly float Braut = 50.0f;                           //Braut-vorname
        public static readonly float Braeutigam = 50.0f;                      //Bräutigam-Vorname
        public static readonly float DatumProTag = 0.0f;                      //Ein Tag Unterschied bei Heiratsdatum
        public static readonly float DatumUnbekannt = 10.0f;                  //Falls das Heiratsdatum unbekannt ist
        public static readonly float NachnameNachHeiratBraut = 20.0f;         //Nachname nach der Heirat (Braut)
        public static readonly float NachnameNachHeiratBraeutigam = 20.0f;    //Nachname nach der Heirat (Bräutigam)
        /// <summary>
        /// Gesamt = 50 + 50 + 20 + 20 = 140; the date weights are not included in it.
        /// </summary>
        public static readonly float Gesamt = Braut + Braeutigam + NachnameNachHeiratBraeutigam + NachnameNachHeiratBraut;   //Gesamtsumme  
	}
}
