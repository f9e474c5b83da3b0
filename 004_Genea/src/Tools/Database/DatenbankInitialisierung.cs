/*
 * Registers with the global ImExportManager a named set of database importers and exporters for
 * individuals, events, multimedia objects and multimedia links. The shorter overloads chain into
 * the four-argument one. They default to enabled importers and to a single connection used for
 * both reading and writing.
 */
using System.Data.Common;
using Genea.ImExport;
using Genea.ImExport.Database;

namespace Genea.Tools.Database {
    public class DatenbankInitialisierung {
        /// <summary>
        /// Uses the same connection for import and export, with importers enabled.
        /// </summary>
        public static int ImExporterInitialisieren(
            string Name,
            DatabaseConnection
            DatenbankVerbindung) {
            return ImExporterInitialisieren(Name, DatenbankVerbindung, false);
        }

        public static int ImExporterInitialisieren(
            string Name,
            DatabaseConnection
            DatenbankVerbindung,
            bool DisableImporters) {
            return ImExporterInitialisieren(Name, DatenbankVerbindung, DatenbankVerbindung, DisableImporters);
        }

        /// <summary>
        /// Each exporter writes to DBExport and each importer reads from DBImport; returns whatever
        /// RegisterImExporterSet returns for the new set.
        /// </summary>
        public static int ImExporterInitialisieren(string Name,
                                                   DatabaseConnection DBExport,
                                                   DatabaseConnection DBImport,
                                                   bool DisableImporters) {
            ObjectExporter<Individual> indiOutWriter = new DatabaseExporter<Individual>(DBExport);
            ObjectImporter<Individual> indiReader = new DatabaseImporter<Individual>(DBImport);
            ImExporterPair<Individual> indiReaderWriter = new ImExporterPair<Individual>(indiReader, indiOutWriter);

            ObjectExporter<IndividualEvent> eventOutWriter = new DatabaseExporter<IndividualEvent>(DBExport);
            ObjectImporter<IndividualEvent> eventReader = new DatabaseImporter<IndividualEvent>(DBImport);
            ImExporterPair<IndividualEvent> eventReaderWriter = new ImExporterPair<IndividualEvent>(eventReader,
                                                                                                    eventOutWriter);

            ObjectExporter<MultimediaObject> mmOutWriter = new DatabaseExporter<MultimediaObject>(DBExport);
            ObjectImporter<MultimediaObject> mmReader = new DatabaseImporter<MultimediaObject>(DBImport);
            ImExporterPair<MultimediaObject> mmReaderWriter = new ImExporterPair<MultimediaObject>(mmReader, mmOutWriter);

            ObjectExporter<MultimediaLink> mmlOutWriter = new DatabaseExporter<MultimediaLink>(DBExport);
            ObjectImporter<MultimediaLink> mmlReader = new DatabaseImporter<MultimediaLink>(DBImport);
            ImExporterPair<MultimediaLink> mmlReaderWriter = new ImExporterPair<MultimediaLink>(mmlReader, mmlOutWriter);

            // Pairs are passed in the order individuals, events, multimedia links, multimedia
            // objects.
            ImExporterSet IES = new ImExporterSet(Name, indiReaderWriter, eventReaderWriter, mmlReaderWriter,
                                                 mmReaderWriter);
            // Only the importers are switched off by DisableImporters; the exporters are created
            // and registered either way.
            IES.ImportersEnabled = !DisableImporters;
            return ImExportManager.Manager.RegisterImExporterSet(IES);
        }
    }
}
