/*
 * Bundles an importer and an exporter for one type so both travel as one unit. Two pairs count as
 * equal when the base comparison passes and both their importers and their exporters compare
 * equal.
 */
using System;

namespace Genea.ImExport {
	public class ImExporterPair<T> where T : IImExportable<T> {
		readonly ObjectImporter<T> importer;
		readonly ObjectExporter<T> exporter;
		
		public ImExporterPair(ObjectImporter<T> Importer, ObjectExporter<T> Exporter) {
			importer = Importer;
			exporter = Exporter;
		}
		
		public ObjectImporter<T> Importer {
			get { return importer; }
		}
		
		public ObjectExporter<T> Exporter {
			get { return exporter; }
		}

		public override bool Equals(object obj) {
			if (obj == null) { throw new ArgumentNullException(); }
			ImExporterPair<T>  pair = obj as ImExporterPair<T>;
			if (pair == null) { return false; }
			if (!base.Equals(obj)) { return false; }
			if (!Importer.Equals(pair.Importer)) { return false; }
			if (!Exporter.Equals(pair.Exporter)) { return false; }
			return true;
		}
		
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}
}
