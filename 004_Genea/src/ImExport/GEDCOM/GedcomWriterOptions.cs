/*
 * Holds the settings for writing GEDCOM output, together with one shared default set of them.
 */
using System.Globalization;
using System.Threading;

namespace Genea.ImExport.GEDCOM
{
    /// <summary>
    /// A value made with new has a null CultureInfo and ExportMultimediaObjects false, unlike
    /// DefaultOptions.
    /// </summary>
    public struct GedcomWriterOptions
    {
        /// <summary>
        /// Runs once at type initialization, so the default culture is whatever the current
        /// thread's culture is at that moment, and multimedia export is switched on.
        /// </summary>
        static GedcomWriterOptions()
        {
            defaultOptions = new GedcomWriterOptions();
            defaultOptions.CultureInfo = Thread.CurrentThread.CurrentCulture;
            defaultOptions.ExportMultimediaObjects = true;
        }

        private CultureInfo cultureInfo;

        public CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }

        private bool exportMultimediaObjects;

        public bool ExportMultimediaObjects
        {
            get { return exportMultimediaObjects; }
            set { exportMultimediaObjects = value; }
        }
        private static readonly GedcomWriterOptions defaultOptions;

        /// <summary>
        /// Being a struct, the property returns a copy, so changing the returned value leaves the
        /// stored defaults untouched.
        /// </summary>
        public static GedcomWriterOptions DefaultOptions
        {
            get { return defaultOptions; }
        }
    }
}
