/*
 * Carries a progress position and its upper and lower bounds to handlers of backup progress
 * events; all three values stay settable after construction.
 */
using System;

namespace Genea.Tools.Migration
{
	/// <summary>
	/// Event argument to be passed to the BackupProgressEvent-Handler about the
	/// impexport-current progress state
	/// </summary>
	public class BackupProgressEventArgs : EventArgs
	{
		private int progressCurrent;
		private int progressMaximum;
		private int progressMinimum;
		
		/// <summary>
		/// Arguments come in current, maximum, minimum order, and nothing checks that the current
		/// value lies between the bounds.
		/// </summary>
		public BackupProgressEventArgs(int Progress, int ProgressMax, int ProgressMin)
		{
			progressCurrent = Progress;
			progressMaximum = ProgressMax;
			progressMinimum = ProgressMin;
		}
		
		public int ProgressCurrent{
			get {return progressCurrent;}
			set {progressCurrent = value;}
		}
		
		public int ProgressMaximum{
			get {return progressMaximum;}
			set {progressMaximum = value;}
		}
		
		public int ProgressMinimum{
			get {return progressMinimum;}
			set {progressMinimum = value;}
		}
	}
}
