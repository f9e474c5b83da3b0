/*
 * Plain record of public fields: a string type and three long ids.
 */
namespace Genea.Tools.Migration.Version0
{
	public struct Verweis
	{
		public long Id;
		public string Typ;
		public long DatensatzId;
		public long GescannteSeiteId;
	}
}
