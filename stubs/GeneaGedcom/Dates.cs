// Stand-in for the outside GEDCOM library "GeneaGedcom" (see Model.cs). This file: the DATE values
// of GEDCOM 5.5, their parsing and their GEDCOM text (ToString).
using System;
using System.Text.RegularExpressions;

namespace GeneaGedcom
{
	public enum Month
	{
		Unknown = 0, January, February, March, April, May, June, July, August, September, October, November, December
	}

	/// <summary>
	/// Hebrew months, numbered as System.Globalization.HebrewCalendar counts them in a leap year;
	/// in a common year (no Adar Sheni) the parser gives Nisan..Elul one lower, as that calendar does.
	/// </summary>
	public enum MonthHebrew
	{
		Unknown = 0, Tishri, Heshvan, Kislev, Tevet, Shevat, Adar, AdarSheni, Nisan, Iyar, Sivan, Tammuz, Av, Elul
	}

	public enum Calendars
	{
		Unknown, Gregorian, Julian, Hebrew, Roman, French
	}

	public abstract class DateValue
	{
		private static readonly Regex approximated = new Regex(@"^(ABT|CAL|EST)\s+(.+)$");
		private static readonly Regex interpreted = new Regex(@"^INT\s+(.+?)\s*\((.*)\)$");
		private static readonly Regex period = new Regex(@"^(?:FROM\s+(.+?))?\s*(?:\bTO\s+(.+))?$");
		private static readonly Regex range = new Regex(@"^(?:BEF\s+(.+)|AFT\s+(.+)|BET\s+(.+?)\s+AND\s+(.+))$");

		/// <summary>Parses a DATE value; what is no valid date becomes a DatePhrase. Never throws.</summary>
		public static DateValue Parse(string Text)
		{
			string text = (Text ?? "").Trim();
			if (text.Length == 0)
				return null;
			string upper = text.ToUpperInvariant();
			if (upper.StartsWith("(") && upper.EndsWith(")"))
				return new DatePhrase(text.Substring(1, text.Length - 2));

			Match m = interpreted.Match(upper);
			if (m.Success && Date.TryParse(m.Groups[1].Value, out Date d1))
				return new DateInterpreted(d1, text.Substring(m.Groups[2].Index, m.Groups[2].Length));
			m = approximated.Match(upper);
			if (m.Success && Date.TryParse(m.Groups[2].Value, out d1))
				return new DateApproximated(m.Groups[1].Value, d1);
			m = range.Match(upper);
			if (m.Success)
			{
				var r = new DateRange();
				if (m.Groups[1].Success && Date.TryParse(m.Groups[1].Value, out d1))
					r.BeforeDate = d1;
				else if (m.Groups[2].Success && Date.TryParse(m.Groups[2].Value, out d1))
					r.AfterDate = d1;
				else if (m.Groups[3].Success && Date.TryParse(m.Groups[3].Value, out d1) && Date.TryParse(m.Groups[4].Value, out Date d2))
				{
					r.BetweenDate1 = d1;
					r.BetweenDate2 = d2;
				}
				else
					return new DatePhrase(text);
				return r;
			}
			if (upper.StartsWith("FROM") || upper.StartsWith("TO"))
			{
				m = period.Match(upper);
				Date from = null, to = null;
				if (m.Success && (!m.Groups[1].Success || Date.TryParse(m.Groups[1].Value, out from))
					&& (!m.Groups[2].Success || Date.TryParse(m.Groups[2].Value, out to)) && (from != null || to != null))
					// an open end takes the other bound, so both are always set
					return new DatePeriod(from ?? to, to ?? from);
				return new DatePhrase(text);
			}
			if (Date.TryParse(upper, out d1))
				return d1;
			return new DatePhrase(text);
		}
	}

	/// <summary>
	/// A single date. Dates of calendars without an own class here (unknown, Roman, French) keep
	/// their text.
	/// </summary>
	public class Date : DateValue
	{
		private static readonly string[] monthsGregorian = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };
		private static readonly string[] monthsHebrew = { "TSH", "CSH", "KSL", "TVT", "SHV", "ADR", "ADS", "NSN", "IYR", "SVN", "TMZ", "AAV", "ELL" };
		private static readonly Regex escape = new Regex(@"^@#D(GREGORIAN|JULIAN|HEBREW|FRENCH R|ROMAN|UNKNOWN)@\s*(.*)$");
		private static readonly Regex dayMonthYear = new Regex(@"^(?:(?:(\d{1,2})\s+)?([A-Z]{3})\s+)?(\d{1,4})(?:/(\d\d))?$");

		private readonly Calendars calendar;
		private readonly string text;

		protected Date() { }

		private Date(Calendars Calendar, string Text)
		{
			calendar = Calendar;
			text = Text;
		}

		public virtual Calendars Calendar { get { return calendar; } }

		public DateCalendar DateCalendar { get { return this as DateCalendar; } }

		public override string ToString()
		{
			string name = calendar == Calendars.French ? "FRENCH R" : calendar.ToString().ToUpperInvariant();
			return "@#D" + name + "@ " + text;
		}

		protected static string MonthText(Month Month)
		{
			return Month == Month.Unknown ? "" : monthsGregorian[(int)Month - 1] + " ";
		}

		protected static string DayText(int Day)
		{
			return Day > 0 ? Day + " " : "";
		}

		internal static bool TryParse(string Text, out Date Date)
		{
			Date = null;
			string calendarName = "GREGORIAN";
			string text = Text.Trim();
			Match m = escape.Match(text);
			if (m.Success)
			{
				calendarName = m.Groups[1].Value;
				text = m.Groups[2].Value;
			}
			switch (calendarName)
			{
				case "UNKNOWN":
					Date = new Date(Calendars.Unknown, text);
					return true;
				case "ROMAN":
					Date = new Date(Calendars.Roman, text);
					return true;
				case "FRENCH R":
					Date = new Date(Calendars.French, text);
					return true;
			}

			m = dayMonthYear.Match(text);
			if (!m.Success)
				return false;
			int day = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0;
			int year = int.Parse(m.Groups[3].Value);
			if (m.Groups[1].Success && day == 0)
				return false;
			if (calendarName == "HEBREW")
			{
				int month = m.Groups[2].Success ? Array.IndexOf(monthsHebrew, m.Groups[2].Value) + 1 : 0;
				if (month == 0 && m.Groups[2].Success || m.Groups[4].Success)
					return false;
				if (month > (int)MonthHebrew.AdarSheni && !isHebrewLeapYear(year))
					month--;
				else if (month == (int)MonthHebrew.AdarSheni && !isHebrewLeapYear(year))
					return false;
				Date = new DateHebrew(day, (MonthHebrew)month, year);
				return true;
			}
			int gregorianMonth = m.Groups[2].Success ? Array.IndexOf(monthsGregorian, m.Groups[2].Value) + 1 : 0;
			if (gregorianMonth == 0 && m.Groups[2].Success)
				return false;
			if (calendarName == "JULIAN")
			{
				if (m.Groups[4].Success)
					return false;
				Date = new DateJulian(day, (Month)gregorianMonth, year);
				return true;
			}
			// dual year 1699/00: the year counted from 1 January
			YearGregorian yearGregorian = new YearGregorian(year);
			if (m.Groups[4].Success)
			{
				yearGregorian = new YearGregorian(year / 100 * 100 + int.Parse(m.Groups[4].Value));
				if (yearGregorian.Year < year)
					yearGregorian = new YearGregorian(yearGregorian.Year + 100);
				yearGregorian.DualYear = year;
			}
			Date = new DateGregorian(day, (Month)gregorianMonth, yearGregorian);
			return true;
		}

		private static bool isHebrewLeapYear(int Year)
		{
			return (7 * Year + 1) % 19 < 7;
		}

		internal static string HebrewMonthText(MonthHebrew Month, int Year)
		{
			int month = (int)Month;
			if (month == 0)
				return "";
			if (month > (int)MonthHebrew.Adar && !isHebrewLeapYear(Year))
				month++;
			return monthsHebrew[month - 1] + " ";
		}
	}

	public abstract class DateCalendar : Date
	{
	}

	public class YearGregorian
	{
		public YearGregorian(int Year)
		{
			this.Year = Year;
		}

		public int Year { get; }

		/// <summary>The first year of a dual year (1699 of 1699/00), else 0.</summary>
		internal int DualYear { get; set; }

		public override string ToString()
		{
			return DualYear != 0 ? DualYear + "/" + (Year % 100).ToString("00") : Year.ToString();
		}
	}

	public class DateGregorian : DateCalendar
	{
		public DateGregorian(int Day, Month Month, YearGregorian Year)
		{
			this.Day = Day;
			this.Month = Month;
			this.Year = Year;
		}

		public int Day { get; }
		public Month Month { get; }
		public YearGregorian Year { get; }

		public override Calendars Calendar { get { return Calendars.Gregorian; } }

		public override string ToString()
		{
			return (Month == Month.Unknown ? "" : DayText(Day) + MonthText(Month)) + Year;
		}
	}

	public class DateJulian : DateCalendar
	{
		public DateJulian(int Day, Month Month, int Year)
		{
			this.Day = Day;
			this.Month = Month;
			this.Year = Year;
		}

		public int Day { get; }
		public Month Month { get; }
		public int Year { get; }

		public override Calendars Calendar { get { return Calendars.Julian; } }

		public override string ToString()
		{
			return "@#DJULIAN@ " + (Month == Month.Unknown ? "" : DayText(Day) + MonthText(Month)) + Year;
		}
	}

	public class DateHebrew : DateCalendar
	{
		public DateHebrew(int Day, MonthHebrew Month, int Year)
		{
			this.Day = Day;
			this.Month = Month;
			this.Year = Year;
		}

		public int Day { get; }
		public MonthHebrew Month { get; }
		public int Year { get; }

		public override Calendars Calendar { get { return Calendars.Hebrew; } }

		public override string ToString()
		{
			return "@#DHEBREW@ " + (Month == MonthHebrew.Unknown ? "" : DayText(Day) + HebrewMonthText(Month, Year)) + Year;
		}
	}

	/// <summary>ABT, CAL or EST date.</summary>
	public class DateApproximated : DateValue
	{
		public DateApproximated(string Approximation, Date Date)
		{
			this.Approximation = Approximation;
			this.Date = Date;
		}

		public string Approximation { get; }
		public Date Date { get; }

		public override string ToString()
		{
			return Approximation + " " + Date;
		}
	}

	public class DateInterpreted : DateValue
	{
		public DateInterpreted(Date Date, string Phrase)
		{
			this.Date = Date;
			this.Phrase = Phrase;
		}

		public Date Date { get; }
		public string Phrase { get; }

		public override string ToString()
		{
			return "INT " + Date + " (" + Phrase + ")";
		}
	}

	public class DatePeriod : DateValue
	{
		public DatePeriod(Date FromDate, Date ToDate)
		{
			this.FromDate = FromDate;
			this.ToDate = ToDate;
		}

		public Date FromDate { get; set; }
		public Date ToDate { get; set; }

		public override string ToString()
		{
			return "FROM " + FromDate + " TO " + ToDate;
		}
	}

	/// <summary>BEF (BeforeDate), AFT (AfterDate) or BET..AND (BetweenDate1, BetweenDate2).</summary>
	public class DateRange : DateValue
	{
		public Date AfterDate { get; set; }
		public Date BeforeDate { get; set; }
		public Date BetweenDate1 { get; set; }
		public Date BetweenDate2 { get; set; }

		public override string ToString()
		{
			if (AfterDate != null)
				return "AFT " + AfterDate;
			if (BeforeDate != null)
				return "BEF " + BeforeDate;
			return "BET " + BetweenDate1 + " AND " + BetweenDate2;
		}
	}

	public class DatePhrase : DateValue
	{
		public DatePhrase(string Phrase)
		{
			this.Phrase = Phrase;
		}

		public string Phrase { get; }

		public override string ToString()
		{
			return "(" + Phrase + ")";
		}
	}
}
