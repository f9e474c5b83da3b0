/*
 * Plain record of public fields; each field ending in Id is a long key, and dates are kept as
 * unparsed strings.
 */
namespace Genea.Tools.Migration.Version0
{
	public struct Person
	{
		public long Id;
		public long VaterId;
		public long MutterId;
		public string Vorname;
		public string Nachname;
		public string Geschlecht;
		public string Geburtsdatum;
		public string Taufdatum;
		public long GeburtsortId;
		public string Geburtsanschrift;
		public string Sterbedatum;
		public long WohnortId;
		public string Wohnanschrift;
		public string Beruf;
	}
}
