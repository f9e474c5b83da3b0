using System;

namespace Genea.ImExport
{
	/// <summary>
	/// Ein Enum dass alle verschiedenen Datenspeicher bezeichnet,
	/// welche zur Datenableage genutzt werden können.
	/// </summary>
	public enum DataStores
	{
		/// <summary>
		/// Names each separate data store; the order gives the numeric values.
		/// </summary>
		Individuals,
		IndividualEvents,
		MultimediaObjects,
		MultimediaLinks
	}
}
