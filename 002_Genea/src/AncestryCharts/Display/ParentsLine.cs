/*
 * Draws the vertical connector that drops from the centre of a couple's spouse line, down by
 * Line.SeperationLineHeight. Both the spouse line and the siblings line must be set before any
 * points exist; until then top and bottom stay Point.Empty and nothing is painted. When the spouse
 * line raises Moved, the points are recomputed and this line raises its own Moved with distance 0
 * and an empty trace.
 */
using System;
using System.Drawing;

using static Genea.EntryPoint;

namespace Genea.AncestryCharts.Display
{
	public class ParentsLine : Line
	{
		private SpouseLine spouseLine;
		private Point top;
		private Point bottom;

		private SiblingsLine siblingsLine;

		private Rectangle area;

		public ParentsLine(SpouseLine SpouseLine, SiblingsLine SiblingsLine)
		{
			this.SiblingsLine = SiblingsLine;
			this.SpouseLine = SpouseLine;

			calculatePoints();
		}

		public override void Paint(Graphics g)
		{
			// A spouse-line centre at exactly (0,0) also counts as unset here, so that line is
			// skipped.
			if (top == Point.Empty || bottom == Point.Empty) { return; }

			g.DrawLine(Pen, this.top, this.bottom);
		}

		public SpouseLine SpouseLine
		{
			get
			{
				return spouseLine;
			}
			set
			{
				if (spouseLine != null)
				{
					spouseLine.Moved -= SpousesLine_Moved;
				}

				spouseLine = value;
				if (spouseLine != null)
				{
					spouseLine.Moved += SpousesLine_Moved;
					calculatePoints();
				}
			}
		}
		public SiblingsLine SiblingsLine
		{
			get
			{
				return siblingsLine;
			}
			set
			{
				EventHandler<MoveEventArgs> eh = SiblingsLine_Moved;

				if (siblingsLine != null)
				{
					siblingsLine.Moved -= eh;
				}

                siblingsLine = value;
				if (siblingsLine != null)
				{
					siblingsLine.Moved += eh;
					calculatePoints();
				}
			}
		}

		public override Rectangle Area
		{
			get
			{
				return area;
			}
		}

		public int Left
		{
			get
			{
				if (top.X != bottom.X)
				{
					throw new InternalException("Punkte müssen eigentlich übereinander liegen; dürfte somit nie vorkommen");
				}

				return top.X;
			}
		}

		private void calculatePoints()
		{
			if (this.SpouseLine == null || this.SiblingsLine == null)
			{
				this.top = Point.Empty;
				this.bottom = Point.Empty;

				return;
			}

			top = spouseLine.Center;
			bottom = new Point(spouseLine.Center.X, spouseLine.Center.Y + SeperationLineHeight);
			// With the default height of 80, a centre at (100, 40) gives bottom (100, 120) and an
			// area 1 pixel wide and 80 high.
			area = new Rectangle(top.X, top.Y, 1, bottom.Y - top.Y);
		}

		private void SiblingsLine_Moved(object sender, MoveEventArgs e)
		{
		}
		private void SpousesLine_Moved(object sender, MoveEventArgs e)
		{
			calculatePoints();
			this.fireMovedEvent(new MoveEventArgs(0, new System.Collections.Generic.Dictionary<long, int>()));
		}
	}
}
