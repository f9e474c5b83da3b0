/*
 * Plain record of public fields: three long ids, and the date kept as string.
 */
namespace Genea.Tools.Migration.Version0
{
	public struct Heirat
	{
		public long Id;
		public long BrautId;
		public long BraeutigamId;
		public string Datum;
		public string NachnameNachHeiratBraut;
		public string NachnameNachHeiratBraeutigam;
	}
}
