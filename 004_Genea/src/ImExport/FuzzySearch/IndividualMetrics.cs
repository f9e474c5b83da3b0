
namespace Genea.ImExport.FuzzySearch
{
	/// <summary>
	/// Weights for matching similar people; the date weights add one point for each 365 days of
	/// difference.
	/// </summary>
	public class IndividualMetrics
	{
		public static readonly float Nothing = 0;
		public static readonly float Occupation = 2; // die Übereinstimmung des Berufs kann auch vernachlässigt werden
		public static readonly float DateOfBirthPerDay = 1/365.0f; // ein Punkt pro Jahr Unterschied in der Geburt
		/// <summary>
		/// An unknown date costs 20 points, the same as a 20-year gap at 1/365 per day.
		/// </summary>
		public static readonly float DateOfBirthUnknown = 10*2; // bei unbekanntem Datum kommen die Punkte, als hätten sich die Personen um 20 Jahre unterschieden
		public static readonly float AddressOfBirth = 10; // ist die Adresse identisch, kommt ein Bonus von 10 Punkten
		public static readonly float Gender = 80; // das Geschlecht muss auf jeden Fall gleich sein
		public static readonly float Marriage = 30; // die Übereinstimmung der Eheleute ist relativ entscheidend
		public static readonly float Mother = 80; // die Mutter ist das wirkliche Merkmal, das eine Frau von ihrem Geschlecht unterschiedet (das ist in diesem Fall die eigentliche Äußerlichkeit)
		public static readonly float OtherNameParts = 10; // bei Matching der Namensteile ist eine Übereinstimmung der anderen Teile nur noch ein leichtes Kriterium
		public static readonly float Surname = 50; // durch angenommene Namen ist diese Übereinstimmung nicht sehr entscheidend
		public static readonly float DateOfDeathPerDay = 1/365.0f; // ein Punkt pro Jahr Unterschied
		public static readonly float DateOfDeathUnknown = 10*2; // Tod hat keine Zuordnungsfunktion (außer für die Reihenfolge)
		public static readonly float DateOfBaptismPerDay = 1/365.0f; // ein Punkt pro Jahr Unterschied
		public static readonly float DateOfBaptismUnknown = 10*2; // Taufdatum hat keine Zuordnungsfunktion
		public static readonly float DateOfFuneralPerDay = 1/365.0f; // ein Punkt pro Jahr Unterschied
		public static readonly float DateOfFuneralUnknown = 10*2; // Bestattungsdatum hat keine Zuordenungsfunktion
		public static readonly float Father = 80; // der Vater ist das wirkliche Merkmal, das einen Mann von seinem Geschlecht unterscheidet (das ist in diesem Fall die eigentliche Äußerlichkeit)
		public static readonly float GivenName = 60; // der Name ist recht aussagekräftig, aber ähnliche Namen sind möglich
		public static readonly float Address = 5; // aufgrund von Namensangleichung, Umzügen etc sind Übereinstimmungen unwichtig

		/// <summary>
		/// Sum of the fixed weights only, without the date terms: 2+10+80+30+80+10+50+80+60+5 =
		/// 407.
		/// </summary>
		public static readonly float All = Occupation + AddressOfBirth + Gender + Marriage + Mother + OtherNameParts + Surname + Father + GivenName + Address;
	}
}
