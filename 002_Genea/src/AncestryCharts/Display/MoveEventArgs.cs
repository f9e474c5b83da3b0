using System;
using System.Collections.Generic;

namespace Genea.AncestryCharts.Display
{
	/// <summary>
	/// Describes one horizontal move of a box or line. The trace maps each individual id already
	/// moved by this move to its distance, so pushed boxes never push back.
	/// </summary>
	public class MoveEventArgs : EventArgs
	{
		private readonly int distance;
		private readonly Dictionary<long, int> movingTrace;

		public MoveEventArgs(int Distance, Dictionary<long, int> MovingTrace)
		{
			distance = Distance;
			movingTrace = MovingTrace;
		}

		public int Distance
		{
			get { return distance; }
		}

		public Dictionary<long, int> MovingTrace
		{
			get { return movingTrace; }
		}
	}
}
