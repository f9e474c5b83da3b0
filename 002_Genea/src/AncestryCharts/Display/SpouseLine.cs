using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static Genea.EntryPoint;

namespace Genea.AncestryCharts.Display {
	/// <summary>
	/// This class represents the line indicating the marriage of the two parents in a
	/// parents line.
	/// </summary>
	/// <seealso cref="Genea.AncestryCharts.Display.ParentsLine"/>
	public class SpouseLine: Line
	{
		/// <summary>	The father box.	</summary>
		/// <value>Stores a reference to the bounding box of the father's node in the ancestry chart.</value>
		/// <remarks>
		/// Updated on changing <see cref="Genea.AncestryCharts.Display.SpouseLine.FatherBox">FatherBox</see>.
		/// </remarks>
		protected PersonBox fatherBox;

		/// <summary>	The mother box.	</summary>
		/// <value>Stores a reference to the bounding box of the mother's node in the ancestry chart.</value>
		/// <remarks>
		/// Updated on changing <see cref="Genea.AncestryCharts.Display.SpouseLine.MotherBox">MotherBox</see>.
		/// </remarks>
		protected PersonBox motherBox;

		/// <summary>	Area.	</summary>
		/// <value>The bounding area of the line. This combines the <see cref="Genea.AncestryCharts.Display.SpouseLine.FatherBox">FatherBox</see>
		/// and the <see cref="Genea.AncestryCharts.Display.SpouseLine.MotherBox">MotherBox</see>.</value>
		Rectangle area;

		/// <summary>	The marriage.	</summary>
		/// <value>If set, displays this marriage instead of a partnership.</value>
		private Marriage marriage;

		/// <summary>	The parents line.	</summary>
		/// <value>A reference to the <see cref="Genea.AncestryCharts.Display.ParentsLine">ParentsLine</see> that links the father and the mother together.</value>
		private ParentsLine parentsLine;

		/// <summary>	The "married symbol".	</summary>
		/// <value>The symbol that will be displayed if both the <see cref="Genea.AncestryCharts.Display.SpouseLine.MotherBox">MotherBox</see> and
		/// the <see cref="Genea.AncestryCharts.Display.SpouseLine.FatherBox">FatherBox</see> are set and
		/// the <see cref="Genea.AncestryCharts.Display.SpouseLine.Marriage">Marriage</see> is set.</value>
		private static Image symbolMarriage;

		/// <summary>	The "unmarried symbol".	</summary>
		/// <value>The symbol that will be displayed if both the <see cref="Genea.AncestryCharts.Display.SpouseLine.MotherBox">MotherBox</see> and
		/// the <see cref="Genea.AncestryCharts.Display.SpouseLine.FatherBox">FatherBox</see> are set and no marriage is set.</value>
		private static Image symbolPartnership;

		/// <summary>	The p 1.	</summary>
		private Point p1;

		/// <summary>	The p 2.	</summary>
		private Point p2;

		/// <summary>	The p 3.	</summary>
		private Point p3;

		/// <summary>	The p 4.	</summary>
		private Point p4;

		/// <summary>	The font text.	</summary>
		private static Font fontText = new Font("Times New Roman", 10f);

		/// <summary>	The brush text.	</summary>
		private static Brush brushText = Brushes.Black;


		/// <summary>	Static constructor.	</summary>
		static SpouseLine()
		{
			// Import symbols:
			if (System.IO.File.Exists(Filenames.IconMarriageFilename))
				SpouseLine.symbolMarriage = Image.FromFile(Filenames.IconMarriageFilename);
			// Each symbol is loaded only if its file exists. A missing file leaves the symbol
			// null, and Paint then draws neither that symbol nor the date. Image.FromFile keeps
			// the file locked while the image exists.
			if (System.IO.File.Exists(Filenames.IconPartnershipUnmarriedFilename))
				SpouseLine.symbolPartnership = Image.FromFile(Filenames.IconPartnershipUnmarriedFilename);
		}

		/// <summary>	Constructor.	</summary>
		/// <param name="PersonBox">	PersonBox a box displaying the person.	</param>
		public SpouseLine( PersonBox PersonBox )
		{
            // A null box leaves both boxes null and the points at their defaults, so Center
            // returns Point.Empty.
            if (PersonBox == null)
                return;

			// Every gender other than Male, including unknown, places the single person on the
			// mother's side.
			if( PersonBox.Individual.Gender == Gender.Male )
				this.FatherBox = PersonBox;
			else
				this.MotherBox = PersonBox;
		}

		/// <summary>	Constructor.	</summary>
		/// <param name="Box1">	The first box.	</param>
		/// <param name="Box2">	The second box.	</param>
		public SpouseLine( PersonBox Box1, PersonBox Box2 )
		{
			// Two persons of the same known gender are rejected, and so is a pair whose genders
			// are both unknown. Each box assignment fires Moved.
			if( Box1.Individual.Gender == Gender.Male )
				if( Box2.Individual.Gender == Gender.Male )
					throw new ArgumentException( "both persons are male" );
				else
				{
					this.FatherBox = Box1;
					this.MotherBox = Box2;
				}
			else if( Box1.Individual.Gender == Gender.Female )
				if( Box2.Individual.Gender == Gender.Female )
					throw new ArgumentException( "both persons are female" );
				else
				{
					this.MotherBox = Box1;
					this.FatherBox = Box2;
				}
			else if( Box2.Individual.Gender == Gender.Male )
			{
				this.FatherBox = Box2;
				this.MotherBox = Box1;
			}
			else if( Box2.Individual.Gender == Gender.Female )
			{
				this.FatherBox = Box1;
				this.MotherBox = Box2;
			}
			else
				throw new ArgumentException( "the gender of both persons is unknown" );
		}

		/// <summary>	Constructor.	</summary>
		/// <param name="FatherBox">	FatherBox the box displaying the father.	</param>
		/// <param name="MotherBox">	MotherBox the box displaying the mother.	</param>
		/// <param name="Marriage"> 	The marriage.	</param>
		public SpouseLine( PersonBox FatherBox, PersonBox MotherBox, Marriage Marriage )
			: this( FatherBox, MotherBox )
		{
			// The marriage is set after the points were calculated. It only selects the symbol and
			// the date that Paint shows.
			this.marriage = Marriage;
		}

		/// <summary>	The parents line.	</summary>
		/// <value>A reference to the <see cref="Genea.AncestryCharts.Display.ParentsLine">ParentsLine</see> that links the father and the mother together.</value>
		public ParentsLine ParentsLine
		{
			get { return this.parentsLine; }
			set { this.parentsLine = value; }
		}


		/// <summary>	Gets a value indicating whether the show symbols.	</summary>
		/// <value>True if show symbols, false if not.</value>
		private bool showSymbols
		{
			get { return this.bothPartnersKnown; }
		}

		/// <summary>	Gets the area.	</summary>
		public override Rectangle Area
		{
			get {
				return area;
			}
		}

		/// <summary>	This method calculates the points used to display the lines.	</summary>
		private void calculatePoints(){
			// p1 is below the centre of the father's box and p2 is one separation height lower. p3
			// is at the same depth below the mother, and p4 is back up at the bottom of her box,
			// so the lines form a U.
			if( this.FatherBox == null && this.MotherBox == null ){
				p1 = new Point( 0, 0 );
				p2 = new Point( 0, 0 );
			}else if( this.MotherBox == null ){
				// With only one partner, p3 and p4 keep whatever values they held before. They are
				// read only when both boxes are set.
				p1 = new Point( this.FatherBox.Left + PersonBox.Width / 2, this.FatherBox.Top + PersonBox.Height );
				p2 = new Point( p1.X, p1.Y + Line.SeperationLineHeight );
			}else if( this.FatherBox == null ){
				p1 = new Point( this.MotherBox.Left + PersonBox.Width / 2, this.MotherBox.Top + PersonBox.Height );
				p2 = new Point( p1.X, p1.Y + Line.SeperationLineHeight );
			}else{
				p1 = new Point( this.FatherBox.Left + PersonBox.Width / 2, this.FatherBox.Top + PersonBox.Height );
				p2 = new Point( p1.X, p1.Y + Line.SeperationLineHeight );
				p3 = new Point( this.MotherBox.Left + PersonBox.Width / 2, this.MotherBox.Top + PersonBox.Height + Line.SeperationLineHeight );
				p4 = new Point( p3.X, this.MotherBox.Top + PersonBox.Height );
			}

			// With one partner the area has zero width, since p2.X equals p1.X.
			if( this.MotherBox == null || this.FatherBox == null )
				this.area = new Rectangle( p1.X, p1.Y, p2.X - p1.X, Line.SeperationLineHeight );
			else
				this.area = new Rectangle( p1.X, p1.Y, p3.X - p1.X, Line.SeperationLineHeight );
		}

		/// <summary>	Gets a value indicating whether the lines are painted.	</summary>
		/// <value>True if paint lines, false if not.</value>
		private bool paintLines 
		{
			// Lines are painted when the parents line has at least one sibling box, even if a
			// partner is missing or unknown. This lets children hang from a single-parent stub.
			get { return (this.ParentsLine != null && this.ParentsLine.SiblingsLine != null && this.ParentsLine.SiblingsLine.PersonBoxes.Count > 0) || this.bothPartnersKnown; }
		}

		/// <summary>	Gets a value indicating whether the both partners known.	</summary>
		/// <value>True if both partners known, false if not.</value>
		private bool bothPartnersKnown
		{
			// A box holding Individual.UnknownIndividual counts as unknown, just like a missing
			// box. Both then hide the symbols.
			get { return this.FatherBox != null && !this.FatherBox.Individual.Equals(Individual.UnknownIndividual) && this.MotherBox != null && !this.MotherBox.Individual.Equals(Individual.UnknownIndividual); }
		}

		/// <summary>	Draws the spouse line.	</summary>
		/// <param name="g">	The Graphics to paint on.	</param>
		public override void Paint( Graphics g )
		{
			if( !this.paintLines )
				return;

			g.DrawLine( Pen, this.p1, this.p2 );
			if( this.MotherBox != null && this.FatherBox != null )
			{
				g.DrawLine( Pen, this.p2, this.p3 );
				g.DrawLine( Pen, this.p3, this.p4 );
			}

			string dateString = "";
			SizeF amount;

			// The date is shown only for a marriage with a known date. Otherwise dateString stays
			// empty, and the height of the space kept above the line is taken from the width of
			// "M".
			if( this.marriage != null && !this.marriage.Date.Equals(Date.UnknownDate) )
			{
				dateString = this.marriage.Date.ToString();
				amount = g.MeasureString( dateString, FontText );
			}else
				amount = new SizeF(0, g.MeasureString( "M", FontText).Width);

			if( this.Symbol != null && this.showSymbols )
			{
				// Symbol and date are centred as one block between p2 and p3, with 5 pixels
				// between them, and placed 8 pixels plus the text height above the horizontal
				// line. For example, p2.X 100, p3.X 300, date width 60 and symbol width 20 give X
				// = 100 + (200 - 60 - 20 - 5) / 2 = 157.
				Point point1 =
					new Point( ( this.p2.X + ( this.p3.X - this.p2.X - (int)amount.Width - Symbol.Width - 5 ) / 2 ),
						this.p2.Y - (int)amount.Height - 8 );

				g.DrawImage( Symbol, point1 );
				g.DrawString( dateString, FontText, BrushText, point1.X + Symbol.Width + 5, point1.Y );
			}
		}

		/// <summary>	Gets the center.	</summary>
		public Point Center
		{
			get
			{
				if( this.MotherBox == null && this.FatherBox == null )
					return Point.Empty;
				// The centre lies halfway along the horizontal segment. For example, p2.X 100 and
				// p3.X 300 give X 200. With one partner it is the bottom of the stub.
				if( this.MotherBox != null && this.FatherBox != null )
					return new Point( p2.X + (p3.X - p2.X) / 2, p2.Y );
				else
					return new Point( p2.X, p2.Y );
			}
		}

		/// <summary>	The marriage.	</summary>
		/// <value>If set, displays this marriage instead of a bonding between partners.</value>
		public Marriage Marriage
		{
			get { return marriage; }
			set { marriage = value; }
		}

		/// <summary>	The symbol.	</summary>
		/// <value>Contains the symbol to insert between the <see cref="Genea.AncestryCharts.Display.SpouseLine.FatherBox">FatherBox</see> and
		/// the <see cref="Genea.AncestryCharts.Display.SpouseLine.MotherBox">MotherBox</see>.</value>
		public Image Symbol 
		{
			// Any non-null marriage selects the marriage symbol, even when its date is unknown.
			get { return this.marriage != null ? symbolMarriage : symbolPartnership; }
		}

		/// <summary>	The father box.	</summary>
		/// <value>Describes the <see cref="Genea.AncestryCharts.Display.PersonBox">PersonBox</see> that represents the father.</value>
		public PersonBox FatherBox
		{
			get { return fatherBox; }
			set 
			{
				// The old box is unsubscribed before it is replaced, so that moving it later no
				// longer recalculates this line.
				if( fatherBox != null ) fatherBox.Moved -= new SimpleEventHandler<PersonBox, MoveEventArgs>( this.PersonBox_Moved );

				this.fatherBox = value; 
				
				if( fatherBox != null ) fatherBox.Moved += new SimpleEventHandler<PersonBox, MoveEventArgs>( this.PersonBox_Moved );
				// Points are recalculated on every assignment, including null. Moved is then fired
				// with offset 0 and an empty map.
				this.calculatePoints();
				this.fireMovedEvent(new MoveEventArgs(0, new Dictionary<long, int>()));
			}
		}

		/// <summary>	The mother box.	</summary>
		/// <value>Describes the <see cref="Genea.AncestryCharts.Display.PersonBox">PersonBox</see> that represents the mother.</value>
		public PersonBox MotherBox
		{
			get { return motherBox; }
			set 
			{
				// Same rule as FatherBox: unsubscribe the old box first, then recalculate and fire
				// Moved.
				if( motherBox != null ) motherBox.Moved -= new SimpleEventHandler<PersonBox, MoveEventArgs>( this.PersonBox_Moved );

				this.motherBox = value; 

				if( motherBox != null ) motherBox.Moved += new SimpleEventHandler<PersonBox, MoveEventArgs>( this.PersonBox_Moved );
				this.calculatePoints();
				this.fireMovedEvent(new MoveEventArgs(0, new Dictionary<long, int>()));
			}
		}

		/// <summary>	The font text.	</summary>
		/// <value>Describes the font the note is displayed in.</value>
		public static Font FontText
		{
			// Font and brush are static, so changing them affects every spouse line.
			get { return fontText; }
			set { fontText = value; }
		}

		/// <summary>	The brush text.	</summary>
		/// <value>Describes the brush used to paint the note.</value>
		public static Brush BrushText
		{
			get { return brushText; }
			set { brushText = value; }
		}

		/// <summary>	Person box moved.	</summary>
		/// <param name="sender">	Source of the event.	</param>
		/// <param name="e">		Event information.	</param>
		/// <remarks>
		/// If the <see cref="Genea.AncestryCharts.Display.PersonBox">PersonBox</see> of the mother or the father notifies the <see cref="Genea.AncestryCharts.Display.SpouseLine">SpouseLine</see> of changes in the position of those objects, this method calculates the new positions of all drawn elements and 
		/// fires the Moved event of this line.
		/// </remarks>
		private void PersonBox_Moved( PersonBox sender, MoveEventArgs e )
		{
			this.calculatePoints();
			this.fireMovedEvent(new MoveEventArgs(0, new Dictionary<long, int>()));
		}

	}
}
