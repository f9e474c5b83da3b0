/*
 * Plain record of public fields: a long id, an int, a name.
 */
namespace Genea.Tools.Migration.Version0
{
	public struct Ort
	{
		public long Id;
		public int PLZ;
		public string Name;
	}
}
