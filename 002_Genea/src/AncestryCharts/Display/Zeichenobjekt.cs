using System.Drawing;
using System.Drawing.Drawing2D;

namespace Genea.AncestryCharts.Display
{
	/// <summary>
	/// konkrete Objekte, die auf dem <see cref="Genea.AncestryCharts.Display.Control"/> gezeichnet werden
	/// => Schachteln und Linien
	/// </summary>
	public abstract class Zeichenobjekt
	{
		/// <summary>
		/// Region the object occupies on the control; each subclass supplies it.
		/// </summary>
		public abstract System.Drawing.Rectangle Area
		{
			get;
		}
		public abstract void Paint(Graphics g);
	}
}
