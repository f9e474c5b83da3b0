/*
 * Plain record of public fields: a long id, three strings, raw bytes.
 */
namespace Genea.Tools.Migration.Version0
{
	public struct GescannteSeite
	{
		public long Id;
		public string Buchtyp;
		public string BuchNr;
		public string Seite;
		public byte[] Bilddaten;
	}
}
