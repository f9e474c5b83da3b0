using System.Collections.Generic;
using Genea.Tools.Threading;

namespace Genea.ImExport.Gedcom {
	/// <summary>
	/// Carries the file a family tree is loaded from to the thread, and the registered source's
	/// index and its persons back.
	/// </summary>
	class LoadFamilyTreeThreadParameters : ThreadNotifications {
		readonly string filename;
		public string Filename { get { return filename; } }

		public int ImExporterId { get; set; }

		public IEnumerable<Individual> Individuals { get; set; }

		public LoadFamilyTreeThreadParameters(string Filename) {
			this.filename = Filename;
		}
	}
}
