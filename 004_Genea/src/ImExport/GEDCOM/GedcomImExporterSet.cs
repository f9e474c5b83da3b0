/*
 * Reads a GEDCOM stream once, when the set is constructed, into four in-memory dictionaries. It
 * exposes them through the same importer/exporter pairs that the rest of the import code uses.
 */
using System.Collections.Generic;
using System.IO;
using Genea;
using Genea.ImExport;
using Genea.ImExport.IDictionary;

namespace Genea.ImExport.GEDCOM
{
	/// <summary>
	/// A simple system, that reads gedcom and exposes the database-like interface
	/// through in-memory importers and exporters.
	/// This avoids the need for a completly new concept.
	/// </summary>
	public class GedcomImExporterSet : ImExporterSet
	{
		/// <summary>
		/// Each dictionary is shared by the importer and the exporter of its pair, so objects
		/// written through the exporter are what the importer later returns.
		/// </summary>
		System.Collections.Generic.Dictionary<long, Individual> indis = new Dictionary<long, Individual>();
		System.Collections.Generic.Dictionary<long, IndividualEvent> events = new Dictionary<long, IndividualEvent>();
		System.Collections.Generic.Dictionary<long, MultimediaLink> mls = new Dictionary<long, MultimediaLink>();
		System.Collections.Generic.Dictionary<long, MultimediaObject> mos = new Dictionary<long, MultimediaObject>();

		public GedcomImExporterSet(Stream Stream, string SourceName)
			: base(SourceName, null, null, null, null)
		{
			// The base receives null pairs; they are filled here through the protected setters
			// before the reader is created.
			Individuals = new ImExporterPair<Individual>(
				new ObjektIDictionaryImporter<Individual>(indis),
				new ObjektIDictionaryExporter<Individual>(indis));

			IndividualEvents = new ImExporterPair<IndividualEvent>(
				new ObjektIDictionaryImporter<IndividualEvent>(events),
				new ObjektIDictionaryExporter<IndividualEvent>(events));

			MultimediaLinks = new ImExporterPair<MultimediaLink>(
				new ObjektIDictionaryImporter<MultimediaLink>(mls),
				new ObjektIDictionaryExporter<MultimediaLink>(mls));

			MultimediaObjects = new ImExporterPair<MultimediaObject>(
				new ObjektIDictionaryImporter<MultimediaObject>(mos),
				new ObjektIDictionaryExporter<MultimediaObject>(mos));


			// The reader is given this set with all four pairs already in place; the migration
			// statistics object is created for this load and is not kept.
			GedcomReader reader = new GedcomReader(Stream, SourceName, this);
			reader.Load(new Tools.Migration.MigrationStatistics());
		}
	}
}
