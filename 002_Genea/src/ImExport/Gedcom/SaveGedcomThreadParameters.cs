/*
 * Bundles the target file name, the individuals to write and the GEDCOM writer options into one
 * object, with ThreadNotifications as its base type. The fields are readonly and set only by the
 * constructor, so the bundle cannot be changed after creation.
 */
#region using
using System.Collections.Generic;

using Genea.ImExport.GEDCOM;
using Genea.Tools.Threading;
#endregion using

namespace Genea.ImExport.Gedcom
{
    class SaveGedcomThreadParameters : ThreadNotifications
    {
        #region private Felder
        readonly string filename;
        /// <summary>
        /// Holds the caller's sequence reference, so a lazily built sequence is enumerated only
        /// when a reader iterates it.
        /// </summary>
        readonly IEnumerable<Individual> individuals;
        readonly GedcomWriterOptions writerOptions;
        #endregion private Felder

        #region Konstruktoren
        public SaveGedcomThreadParameters(string Filename, IEnumerable<Individual> Individuals,
            GedcomWriterOptions WriterOptions)
        {
            this.filename = Filename;
            this.individuals = Individuals;
            this.writerOptions = WriterOptions;

        }
        #endregion Konstruktoren

        #region Eigenschaften
        public string Filename { get { return this.filename; } }
        public IEnumerable<Individual> Individuals { get { return this.individuals; } }
        public GedcomWriterOptions WriterOptions { get { return this.writerOptions; } }

        #endregion Eigenschaften
    }
}
