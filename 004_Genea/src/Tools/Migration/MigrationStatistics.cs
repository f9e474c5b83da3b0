/*
 * Holds five counters of a migration or restore run as plain settable integers that start at zero
 * and are not range-checked.
 */
using System;

namespace Genea.Tools.Migration
{
	/// <summary>
	/// Counts the objects a migration run has written or skipped.
	/// </summary>
	public class MigrationStatistics
	{
		/// <summary>
		/// BackupStatisticsDialog copies these counters into labels once, in its constructor, so
		/// later changes are not shown.
		/// </summary>
		private int individualsOK;
		private int individualEventsOK;
		private int individualEventsSkipped;
		private int multimediaObjectsOK;
		private int multimediaLinksOK;

		public MigrationStatistics()
		{
		}

		public int IndividualsOK
		{
			get { return individualsOK; }
			set { individualsOK = value; }
		}

		public int IndividualEventsOK
		{
			get { return individualEventsOK; }
			set { individualEventsOK = value; }
		}

		public int IndividualEventsSkipped
		{
			get { return individualEventsSkipped; }
			set { individualEventsSkipped = value; }
		}

		public int MultimediaObjectsOK
		{
			get { return multimediaObjectsOK; }
			set { multimediaObjectsOK = value; }
		}

		public int MultimediaLinksOK
		{
			get { return multimediaLinksOK; }
			set { multimediaLinksOK = value; }
		}
	}
}
