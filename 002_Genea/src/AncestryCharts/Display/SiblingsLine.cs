/*
 * Draws the horizontal connector above a group of sibling person boxes and a short vertical drop
 * from it to the top centre of each box. It listens to the shared box list for additions and
 * removals, to each box's Moved event and to the parents line's Moved event. Each of these
 * recomputes the end points and then raises this line's own Moved event, so objects attached to it
 * can follow. The end points span the outermost box centres and are stretched to reach the parents
 * line when a known parent exists. The line is drawn only with known parents or at least two
 * siblings.
 */
using System;
using Genea.Tools.Collections;
using System.Drawing;

namespace Genea.AncestryCharts.Display
{
	public class SiblingsLine : Line
	{
        /// <summary>
        /// Shared with the caller; boxes must be added and removed through this list so their Moved
        /// subscriptions stay in step.
        /// </summary>
        private readonly ListWithEvents<PersonBox> personBoxes;
		/// <summary>
		/// End points of the horizontal line; their Y is one SeperationLineHeight above the box
		/// that set them.
		/// </summary>
		private Point left, right;
		private ParentsLine parentsLine;
		private Rectangle area;

		#region Konstruktoren
		/// <summary>
		/// ParentsLine is still null here, so the first calculation ignores parents; it becomes
		/// part of the span on the next recalculation after ParentsLine is assigned.
		/// </summary>
		public SiblingsLine(ListWithEvents<PersonBox> PersonBoxes)
		{
			this.personBoxes = PersonBoxes;
			this.personBoxes.ObjectAdded += new EventHandler<ListeEventArgs<PersonBox>>(this.personBoxes_ObjectAdded);
			this.personBoxes.ObjectRemoved += new EventHandler<ListeEventArgs<PersonBox>>(this.personBoxes_ObjectRemoved);

			foreach (PersonBox persBox in this.personBoxes)
			{
				persBox.Moved += this.personBox_Moved;
			}

			this.calculatePoints();
			this.fireMovedEvent(new MoveEventArgs(0, new System.Collections.Generic.Dictionary<long, int>()));
		}
		#endregion Konstruktoren

		#region Eigenschaften
	    public ListWithEvents<PersonBox> PersonBoxes { get { return this.personBoxes; } }
        /// <summary>
        /// Short-circuiting matters: fatherKnown and motherKnown dereference ParentsLine and are
        /// only reached after the null check.
        /// </summary>
        private bool parentsKnown { get { return (this.ParentsLine != null) && (this.fatherKnown  || this.motherKnown); } }
	    private bool fatherKnown { get { return this.ParentsLine.SpouseLine.FatherBox != null && !this.ParentsLine.SpouseLine.FatherBox.Individual.Equals(Individual.UnknownIndividual); } }
	    private bool motherKnown { get { return this.ParentsLine.SpouseLine.MotherBox != null && !this.ParentsLine.SpouseLine.MotherBox.Individual.Equals(Individual.UnknownIndividual); } }
        /// <summary>
        /// A single sibling with no known parent gets no line at all.
        /// </summary>
        private bool paintLine { get { return (this.parentsKnown || (this.PersonBoxes.Count > 1)); } }
        /// <summary>
        /// Resets the ends to int.MaxValue and int.MinValue each time, so the first box sets both.
        /// For boxes at Left 100 and 300 the ends are 100 + Width/2 and 300 + Width/2.
        /// </summary>
        private void calculatePoints()
		{
			this.left = new Point(int.MaxValue, 0);
			this.right = new Point(int.MinValue, 0);

		    bool changed = false;
		    int x;

			foreach (PersonBox persBox in this.personBoxes)
			{
				x = persBox.Left + PersonBox.Width/2;
				if (x < this.left.X)
				{
                    this.left = new Point(x, persBox.Top - SeperationLineHeight);
					changed = true;
				}
				if (x > this.right.X)
				{
                    this.right = new Point(x, persBox.Top - SeperationLineHeight);
					changed = true;
				}
			}

			// Only one side is stretched: a parents line left of the span moves the left end, and
			// one right of it moves the right end. Y is kept.
			if (this.parentsKnown )
			{
				if (this.ParentsLine.Left < this.left.X)
				{
                    this.left.X = this.ParentsLine.Left;
					changed = true;
				} 
				else if (this.ParentsLine.Left > this.right.X)
				{
					this.right.X = this.ParentsLine.Left;
					changed = true;
				}
			}

			// The area is a strip SeperationLineHeight tall, starting at the line's Y and as wide
			// as the span.
			this.area = new Rectangle(this.left.X, this.left.Y, this.right.X - this.left.X, Line.SeperationLineHeight);

			// Since the sentinels are reset, any non-empty list sets changed, so this fires on
			// most calls, and every caller fires again afterwards.
			if (changed)
			{
				this.fireMovedEvent(new MoveEventArgs(0, new System.Collections.Generic.Dictionary<long, int>()));
			}
		}

		/// <summary>
		/// Moves the Moved subscription from the old parents line to the new one. Assigning does
		/// not recalculate; the span updates on the next move event.
		/// </summary>
		public ParentsLine ParentsLine
		{
			get { return this.parentsLine; }
			set { 
				if (this.parentsLine != null) this.parentsLine.Moved -= parentsLine_Moved;

				this.parentsLine = value;

				if (this.parentsLine != null) this.parentsLine.Moved += parentsLine_Moved;
			}
		}
		/// <summary>
		/// Midpoint of the span, for example 200 for ends at 100 and 300.
		/// </summary>
		public int CenterX { get { return (this.left.X + this.right.X)/2; } }

		public override Rectangle Area { get { return this.area; } }
        #endregion
        /// <summary>
        /// Each vertical drop runs from a box's top up by SeperationLineHeight, meeting the
        /// horizontal line when the boxes share a Top.
        /// </summary>
        public override void Paint(Graphics g)
        {
          if (this.paintLine)
          {
                g.DrawLine(Line.Pen, this.left, this.right);

                Point p1, p2;

                foreach (PersonBox persBox in this.personBoxes)
                {
                    p1 = new Point(persBox.Left + PersonBox.Width/2, persBox.Top);
                    p2 = new Point(p1.X, persBox.Top - Line.SeperationLineHeight);
                    g.DrawLine(Line.Pen, p1, p2);
                }
            }

        }
        #region Ereignisse
        /// <summary>
        /// Subscribes the new box before recalculating, so its later moves also update the line.
        /// </summary>
        private void personBoxes_ObjectAdded(object sender, ListeEventArgs<PersonBox> e)
		{
			PersonBox persBox =  e.Objekt;

			persBox.Moved += this.personBox_Moved;

			this.calculatePoints();
			this.fireMovedEvent(new MoveEventArgs(0, new System.Collections.Generic.Dictionary<long, int>()));
		}

		/// <summary>
		/// Unsubscribes so a removed box no longer moves this line and is no longer kept referenced
		/// by this handler.
		/// </summary>
		private void personBoxes_ObjectRemoved(object sender, ListeEventArgs<PersonBox> e)
		{
			PersonBox persBox =  e.Objekt;

			persBox.Moved -= this.personBox_Moved;

			this.calculatePoints();
			this.fireMovedEvent(new MoveEventArgs(0, new System.Collections.Generic.Dictionary<long, int>()));
		}

		private void personBox_Moved(PersonBox sender, MoveEventArgs e)
		{
			this.calculatePoints();
			this.fireMovedEvent(new MoveEventArgs(0, new System.Collections.Generic.Dictionary<long, int>()));
		}

		private void parentsLine_Moved(object sender, MoveEventArgs e)
		{
			this.calculatePoints();
			this.fireMovedEvent(new MoveEventArgs(0, new System.Collections.Generic.Dictionary<long, int>()));
		}
        #endregion Ereignisse
    }
}
