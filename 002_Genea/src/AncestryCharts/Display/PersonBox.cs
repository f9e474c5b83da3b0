/*
 * Shows one person in an ancestry chart as a fixed 320 × 160 box. It paints the individual's name,
 * dates, addresses and occupation, then the spouse, siblings and parents lines attached to it. The
 * position lives in topLeft, and the cached area rectangle is rebuilt whenever Left, Top or Move
 * changes it. Horizontal moves raise Moved with the distance and a trace of the individual ids
 * moved so far. Which rows appear depends on the display options combined with whether the
 * individual has that data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

using static Genea.EntryPoint;

namespace Genea.AncestryCharts.Display
{
	public class PersonBox : Zeichenobjekt
	{
		private readonly Person person;
		private Point topLeft;
		/// <summary>
		/// Keyed by a long id; Paint draws every line in it under a lock on the dictionary itself.
		/// </summary>
		private Dictionary<long, SpouseLine> spouseLines;
		private SiblingsLine siblingsLine;
		/// <summary>
		/// Stays an empty rectangle until Left, Top or Move first runs calculateArea; the
		/// constructor does not set it.
		/// </summary>
		private Rectangle area;
		private bool isOriginatingPerson;
		private PersonBoxDisplayOptions displayOptions;

        public event EventHandler DisplayOptionsChanged;
        public event SimpleEventHandler<PersonBox, MoveEventArgs> Moved;

		private static Size size;
		private static int width;
		private static int height;

		private static Image symbolMale;
		private static Image symbolFemale;
		private static Image symbolUnknownGender;

		/// <summary>
		/// Fixes the size at 320 × 160 for all boxes and loads the three gender icons. An icon
		/// whose file is missing stays null, and Paint then skips the gender symbol.
		/// </summary>
		static PersonBox()
		{
			width = 320;
			height = width / 2;
			size = new Size(Width, Height);

			if (File.Exists(Filenames.IconMaleFilename))
			{
				symbolMale = Image.FromFile(Filenames.IconMaleFilename);
			}

			if (File.Exists(Filenames.IconFemaleFilename))
			{
				symbolFemale = Image.FromFile(Filenames.IconFemaleFilename);
			}

			if (File.Exists(Filenames.IconGenderUnknownFilename))
			{
				symbolUnknownGender = Image.FromFile(Filenames.IconGenderUnknownFilename);
			}
		}

		public PersonBox(Person Person, PersonBoxDisplayOptions DisplayOptions)
		{
            // Only Person is checked; DisplayOptions is stored as given, yet Paint and the Show
            // properties read it.
            if (Person == null) { throw new ArgumentNullException("Person"); }

			person = Person;
			displayOptions = DisplayOptions;
			topLeft = new Point(0, 0);
			spouseLines = new Dictionary<long, SpouseLine>();
			isOriginatingPerson = false;
			person.RelationChanged += person_RelationChanged;
		}

		void person_RelationChanged(Person sender, RelationChangedEventArgs e)
		{
			// Once both parents are the unknown person, the siblings line is cut from its parents
			// line, so this box no longer paints that parents line.
			if (this.SiblingsLine != null && this.Person.Father == Person.UnknownPerson && this.Person.Mother == Person.UnknownPerson)
			{
				this.SiblingsLine.ParentsLine = null;
			}
		}

		public int GenerationNumber
		{
			get
			{
				return person.GenerationNumber;
			}
		}
		public Dictionary<long, SpouseLine> SpouseLines
		{
			get
			{
				return spouseLines;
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
				siblingsLine = value;
			}
		}
		public PersonBoxDisplayOptions PersonBoxDisplayOptions
		{
			get
			{
				return displayOptions;
			}
			set
			{
				displayOptions = value;
				fireDisplayOptionsChangedEvent();
			}
		}

		public static int Width
		{
			get
			{
				return width;
			}
		}
		public static int Height
		{
			get
			{
				return height;
			}
		}
		public static Size Size
		{
			get
			{
				return size;
			}
		}

		public Person Person
		{
			get
			{
				return person;
			}
		}
		public Individual Individual
		{
			get
			{
				return this.Person.Individual;
			}
		}

		public bool IsOriginatingPerson
		{
			get
			{
				return isOriginatingPerson;
			}
			set
			{
				isOriginatingPerson = value;
			}
		}

		public override Rectangle Area
		{
			get
			{
				return area;
			}
		}

		public SpouseLine SpouseLineOfParents
		{
			get
			{
				// Walks siblings line, then parents line, then spouse line, and returns null at
				// the first missing link.
				if (this.SiblingsLine == null) { return null; }
				if (this.SiblingsLine.ParentsLine == null) { return null; }

				return this.SiblingsLine.ParentsLine.SpouseLine;
			}
		}

		private Brush getBackgroundBrush(bool IsSelected)
		{
			// There are four cases: selection picks the selected or normal colour set, and the
			// originating variant of that set is used only when this box is the originating person
			// and highlighting is on. For example, unselected, originating and highlighting off
			// gives NormalBackgroundColor.
			Color c;
			if (IsSelected)
			{
				if (IsOriginatingPerson && this.PersonBoxDisplayOptions.HighlightOriginatingPerson) { c = this.PersonBoxDisplayOptions.SelectedBackgroundOriginatingPersonColor; }
				else { c = this.PersonBoxDisplayOptions.SelectedBackgroundColor; }
			}
			else
			{
				if (IsOriginatingPerson && this.PersonBoxDisplayOptions.HighlightOriginatingPerson) { c = this.PersonBoxDisplayOptions.NormalBackgroundOriginatingPersonColor; }
				else { c = this.PersonBoxDisplayOptions.NormalBackgroundColor; }
			}

			return new SolidBrush(c);
		}
		private Brush getTextBrush(bool IsSelected)
		{
			Color c;
			if (IsSelected)
			{
				if (IsOriginatingPerson && this.PersonBoxDisplayOptions.HighlightOriginatingPerson) { c = this.PersonBoxDisplayOptions.SelectedTextOriginatingPersonColor; }
				else { c = this.PersonBoxDisplayOptions.SelectedTextColor; }
			}
			else
			{
				if (IsOriginatingPerson && this.PersonBoxDisplayOptions.HighlightOriginatingPerson) { c = this.PersonBoxDisplayOptions.NormalTextOriginatingPersonColor; }
				else { c = this.PersonBoxDisplayOptions.NormalTextColor; }
			}

			return new SolidBrush(c);
		}
		/// <summary>
		/// Uses the same four-way choice as getBackgroundBrush, here for the frame and the
		/// separator line.
		/// </summary>
		private Pen getLinesPen(bool IsSelected)
		{
			Color c;
			if (IsSelected)
			{
				if (IsOriginatingPerson && this.PersonBoxDisplayOptions.HighlightOriginatingPerson) { c = this.PersonBoxDisplayOptions.SelectedLinesOriginatingPersonColor; }
				else { c = this.PersonBoxDisplayOptions.SelectedLinesColor; }
			}
			else
			{
				if (IsOriginatingPerson && this.PersonBoxDisplayOptions.HighlightOriginatingPerson) { c = this.PersonBoxDisplayOptions.NormalLinesOriginatingPersonColor; }
				else { c = this.PersonBoxDisplayOptions.NormalLinesColor; }
			}

			return new Pen(c);
		}

		public override void Paint(Graphics g)
		{
			Paint(g, false);
		}
		/// <summary>
		/// Lays the content out from top to bottom, each row's y computed from the one above, so a
		/// hidden row adds no space and later rows move up.
		/// </summary>
		public void Paint(Graphics g, bool IsSelected)
		{
			var i = this.Individual;

			var textBrush = getTextBrush(IsSelected);
			var linesPen = getLinesPen(IsSelected);

			g.FillRectangle(getBackgroundBrush(IsSelected), area);
			g.DrawRectangle(getLinesPen(IsSelected), area);

			if (ShowGender && genderSymbol != null)
			{
				g.DrawImage(genderSymbol, this.topLeft.X + 10, this.topLeft.Y + 10);
			}

			// The name is measured even when it is hidden, so the separator line always leaves
			// room for its height.
			var sizeOfName = g.MeasureString(i.Name.ToString(), this.PersonBoxDisplayOptions.NameFont).ToSize();
			if (ShowName)
			{
				// Centred horizontally: a 100-pixel-wide name in the 320 box starts at x + 110.
				g.DrawString(i.Name.ToString(), this.PersonBoxDisplayOptions.NameFont, textBrush, this.topLeft.X + (Width - sizeOfName.Width) / 2, this.topLeft.Y + 10);
			}

			int top = this.topLeft.Y + 20 + sizeOfName.Height;
			g.DrawLine(linesPen, this.topLeft.X, top, this.topLeft.X + Width, top);

			// With birth, death and age shown the text is "* <birth> - † <death> (<age> J.)"; with
			// the age alone it is " <age> J." with a leading space and no parentheses.
			string dateStrg = "";
			bool datePart = false;
			if (ShowDateOfBirth)
			{
				datePart = true;
				dateStrg = "* " + i.DateOfBirth.ToString();
				if (ShowDateOfDeath) { dateStrg += " - "; }
			}
			if (ShowDateOfDeath)
			{
				datePart = true;
				dateStrg += "† " + i.DateOfDeath.ToString();
			}
			if (ShowAge)
			{
				dateStrg += " ";
				if (datePart) { dateStrg += "("; }
				dateStrg += i.Age.ToString() + " J.";
				if (datePart) { dateStrg += ")"; }
			}

			int dateLine;
			if (dateStrg != "")
			{
				// The first text row sits 15 below the separator; every following row adds 20.
				dateLine = top + 15;
				g.DrawString(dateStrg, this.PersonBoxDisplayOptions.TextFont, textBrush, this.topLeft.X + 20, dateLine);
			}
			else
			{
				dateLine = top;
			}

			int baptismLine;
			if (ShowDateOfBaptism)
			{
				baptismLine = dateLine + 20;
				string baptismStrg = "Taufe: " + i.DateOfBaptism.ToString();
				g.DrawString(baptismStrg, this.PersonBoxDisplayOptions.TextFont, textBrush, this.topLeft.X + 20, baptismLine);
			}
			else
			{
				baptismLine = dateLine;
			}
			int leftAddress = this.topLeft.X + 20;

			int adrOfBirthLine;
			// Computed whether or not an address is shown, so both address values start in one
			// column: the width of the label "Geb. Adr.: " plus 10 pixels right of the labels.
			int addrOfBirthRightPos = leftAddress + (int)g.MeasureString("Geb. Adr.: ", this.PersonBoxDisplayOptions.TextFont).Width + 10;
			if (ShowAddressOfBirth)
			{
				string addressOfBirth = i.AddressOfBirth;

				adrOfBirthLine = baptismLine + 20;
				g.DrawString("Geb. Adr.: ", this.PersonBoxDisplayOptions.TextFont, textBrush, leftAddress, adrOfBirthLine);
				g.DrawString(addressOfBirth, this.PersonBoxDisplayOptions.TextFont, textBrush, addrOfBirthRightPos, adrOfBirthLine);
			}
			else
			{
				adrOfBirthLine = baptismLine;
			}

			int adrLine;
			if (ShowAddress)
			{
				string address = i.Address;

				adrLine = adrOfBirthLine + 20;
				g.DrawString("Adr.: ", this.PersonBoxDisplayOptions.TextFont, textBrush, leftAddress, adrLine);
				g.DrawString(address, this.PersonBoxDisplayOptions.TextFont, textBrush, addrOfBirthRightPos, adrLine);
			}
			else
			{
				adrLine = adrOfBirthLine;
			}

			int occupationLine;
			if (ShowOccupation)
			{
				occupationLine = adrLine + 20;
				g.DrawString("Beruf: " + i.Occupation, this.PersonBoxDisplayOptions.TextFont, textBrush, this.topLeft.X + 20, occupationLine);
			}
			else
			{
				occupationLine = adrLine;
			}

			// Enumerates under the dictionary's own monitor, so code that changes SpouseLines
			// while holding the same lock cannot alter it mid-iteration.
			lock (SpouseLines)
			{
				foreach (var sL in SpouseLines.Values)
				{
					sL.Paint(g);
				}
			}


			// The parents line is painted by this child's box, reached through its siblings line.
			if (this.SiblingsLine != null)
			{
				this.SiblingsLine.Paint(g);
				if (this.SiblingsLine.ParentsLine != null)
				{
					this.SiblingsLine.ParentsLine.Paint(g);
				}
			}
		}

		public int Left
		{
			get
			{
				return topLeft.X;
			}
			set
			{
				// The distance is taken before topLeft changes: moving from x 40 to 100 reports
				// 60.
				int distance = value - topLeft.X;

				topLeft.X = value;

				calculateArea();

				if (Moved != null)
				{
					// Starts a new, empty trace; the Top setter raises no event at all.
					Moved(this, new MoveEventArgs(distance, new Dictionary<long, int>()));
				}
			}
		}
		public int Top
		{
			get
			{
				return topLeft.Y;
			}
			set
			{
				topLeft.Y = value;

				calculateArea();
			}
		}

		private Image genderSymbol
		{
			get
			{
				// Any other gender value uses the unknown-gender icon.
				if (this.Individual.Gender == Gender.Male) { return symbolMale; }
				else if (this.Individual.Gender == Gender.Female) { return symbolFemale; }
				else { return symbolUnknownGender; }
			}
		}

		public bool ShowName
		{
			get
			{
				// Each Show property is false when its option is off, and otherwise true only when
				// the data exists: a non-empty text, or a date other than Date.UnknownDate.
				if (this.PersonBoxDisplayOptions.ShowName == false) { return false; }

				return (this.Individual.Name.ToString() != "");
			}
		}
		public bool ShowDateOfBirth
		{
			get
			{
				if (this.PersonBoxDisplayOptions.ShowDateOfBirth == false) { return false; }

				return (!(this.Individual.DateOfBirth.Equals(Date.UnknownDate)));
			}
		}
		public bool ShowDateOfDeath
		{
			get
			{
				if (this.PersonBoxDisplayOptions.ShowDateOfDeath == false) { return false; }

				return (!(this.Individual.DateOfDeath.Equals(Date.UnknownDate)));
			}
		}
		public bool ShowOccupation
		{
			get
			{
				if (this.PersonBoxDisplayOptions.ShowOccupation == false) { return false; }

				return (this.Individual.Occupation != "");
			}
		}
		public bool ShowAddress
		{
			get
			{
				if (this.PersonBoxDisplayOptions.ShowAddress == false) { return false; }

				return (this.Individual.Address != "");
			}
		}
		public bool ShowAddressOfBirth
		{
			get
			{
				if (this.PersonBoxDisplayOptions.ShowAddressOfBirth == false) { return false; }

				return (this.Individual.AddressOfBirth != "");
			}
		}
		public bool ShowDateOfBaptism
		{
			get
			{
				if (this.PersonBoxDisplayOptions.ShowDateOfBaptism == false) { return false; }

				return (!(this.Individual.DateOfBaptism.Equals(Date.UnknownDate)));
			}
		}
		public bool ShowGender
		{
			get
			{
				// Depends on the option only; Paint still checks that the icon was loaded.
				return (this.PersonBoxDisplayOptions.ShowGender);
			}
		}

		public bool ShowAge
		{
			get
			{
				// An age of -1 hides the age whatever the options say; otherwise living and
				// deceased people follow separate options.
				if (this.Individual.Age == -1) { return false; }

				else
				{
					if (!this.Individual.Deceased)
					{
						return this.PersonBoxDisplayOptions.ShowAgeLiving;
					}
					else
					{
						return this.PersonBoxDisplayOptions.ShowAgeDeceased;
					}
				}
			}
		}

		public void Move(int Strecke)
		{
			// Starts a fresh trace, to which Move then adds this individual's id.
			Move(Strecke, new Dictionary<long, int>());
		}

		private void calculateArea()
		{
			// Size is the shared static 320 × 160, so every box has the same area dimensions.
			this.area = new Rectangle(this.topLeft, Size);
		}

		protected void fireDisplayOptionsChangedEvent()
		{
			if (this.DisplayOptionsChanged != null)
			{
				this.DisplayOptionsChanged(this, new EventArgs());
			}
		}

		public void Move(int Distance, Dictionary<long, int> MovingTrace)
		{
			// Records this individual before moving. Dictionary.Add throws ArgumentException if
			// the id is already in the trace, so a box can move only once per trace.
			MovingTrace.Add(Individual.Id, Distance);
			topLeft.X += Distance;
			calculateArea();
			fireMovedEvent(new MoveEventArgs(Distance, MovingTrace));
		}
		private void fireMovedEvent(MoveEventArgs e)
		{
			if (Moved != null)
			{
				Moved(this, e);
			}
		}
	}
	/// <summary>
	/// Event data carrying a single PersonBox; the box can be replaced after construction.
	/// </summary>
	public class PersonBoxEventArgs : EventArgs
	{
		private PersonBox personBox;
		public PersonBoxEventArgs(PersonBox Box)
		{
			personBox = Box;
		}
		public PersonBox PersonBox
		{
			get
			{
				return personBox;
			}
			set
			{
				personBox = value;
			}
		}
	}
}
