using System;

namespace Genea.Tools.Threading {
	/// <summary>
	/// Raises Finished with empty event args; nothing happens when no handler is attached.
	/// </summary>
	class ThreadNotifications {
		public event EventHandler Finished;

		public void FireFinishedEvent() {
			if (Finished != null)
				Finished(this, new EventArgs());
		}
	}
}
