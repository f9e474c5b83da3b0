/*
 * Passes GEDCOM load input to a worker thread as either one file name or a list of them. Whichever
 * constructor is used, the other field stays null.
 */
using System.Collections.Generic;
using Genea.Tools.Threading;

namespace Genea.ImExport.Gedcom {
	class LoadGedcomThreadParameters : ThreadNotifications {
		readonly string filename;
		public string Filename { get { return filename; } }

		readonly IEnumerable<string> filenames;
		public IEnumerable<string> Filenames { get { return filenames; } }

		public LoadGedcomThreadParameters(string Filename) {
			this.filename = Filename;
		}

		public LoadGedcomThreadParameters(IEnumerable<string> Filenames) {
			this.filenames = Filenames;
		}
	}
}
