/*
 * Abstract base for chart connector lines. All subclasses share one static black pen and one
 * separation height, which starts at half a person box's height (160 / 2 = 80). Subclasses raise
 * Moved through fireMovedEvent.
 */
using System;
using System.Drawing;

namespace Genea.AncestryCharts.Display
{
	public abstract class Line : Zeichenobjekt
	{
		public event EventHandler<MoveEventArgs> Moved;

		private static Pen pen;
		private static int seperationLineHeight;

		static Line()
		{
			pen = new Pen(Brushes.Black);
			seperationLineHeight = PersonBox.Height / 2;
		}

		protected Line()
		{

		}

		public static int SeperationLineHeight
		{
			get
			{
				return seperationLineHeight;
			}
			set
			{
				seperationLineHeight = value;
			}
		}
		public static Pen Pen
		{
			get
			{
				return pen;
			}
			set
			{
				pen = value;
			}
		}

		protected void fireMovedEvent(MoveEventArgs args)
		{
			if (this.Moved != null)
			{
				this.Moved(this, args);
			}
		}
	}
}
