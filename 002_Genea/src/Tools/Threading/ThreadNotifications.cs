using System;

namespace Genea.Tools.Threading {
	/// <summary>
	/// Raises Finished with empty event args; nothing happens when no handler is attached.
	/// </summary>
	class ThreadNotifications {
		public event EventHandler Finished;

		/// <summary>
		/// The exception that ended the thread's work, or null.
		/// </summary>
		public Exception Failure { get; set; }

		public void FireFinishedEvent() {
			if (Finished != null)
				Finished(this, new EventArgs());
		}
	}
}
