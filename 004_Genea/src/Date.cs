using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

using Genea.Tools;

namespace Genea {
    /// <summary>
    /// Datumsklasse
    /// </summary>
    [XmlType("date")]
    [Serializable]
    public struct Date : IComparable<Date>, IFormattable {
        #region Felder

        /// <summary>
        /// Tag des Datum
        /// </summary>
        private int day;

        /// <summary>
        /// Monat des Datums
        /// </summary>
        private int month;

        /// <summary>
        /// Jahr des Datums
        /// </summary>
        private int year;

        /// <summary>
        /// Unbekanntes Datum (0000-00-00)
        /// </summary>
        [XmlIgnore]
        public static Date unknownDate = new Date(0, 0, 0);

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initialisiert ein neues Datum.
        /// </summary>
        /// <param name="Day">Tag</param>
        /// <param name="Month">Monat</param>
        /// <param name="Year">Jahr</param>
        public Date(int Day, int Month, int Year) {
            // A struct constructor must assign every field before it can call a property setter,
            // so the raw values are stored first and then passed through the setters for
            // validation.
            this.day = Day;
            this.month = Month;
            this.year = Year;

            // Day is set after year and month are already stored, so it is checked against the
            // real month length; new Date(29, 2, 1900) throws because February 1900 has 28 days.
            this.Day = Day;
            this.Month = Month;
            this.Year = Year;
        }

        /// <summary>
        /// Shortcut
        /// </summary>
        /// <param name="Month">Monat</param>
        /// <param name="Year">Jahr</param>
        public Date(int Month, int Year) : this(0, Month, Year) {
        }

        /// <summary>
        /// Shortcut
        /// </summary>
        /// <param name="Year">Jahr</param>
        public Date(int Year) : this(0, 0, Year) {
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Tag.
        /// </summary>
        [XmlAttribute("day")]
        public int Day {
            get { return day; }
            set
            {
                if (value < 0 || value > 31) {
                    throw new ArgumentException("Tag muss zwischen 0 und 31 liegen");
                }
                // The day is only checked against the month length when both year and month are
                // known (non-zero), so 31 is accepted while the month is 0. DateTime.DaysInMonth
                // throws ArgumentOutOfRangeException for a year outside 1..9999.
                if (year != 0 && month != 0 && value > DateTime.DaysInMonth(year, month)) {
                    throw new ArgumentException("Der angegebene Monat hat im angegebenen Jahr nicht so viele Tage");
                }
                day = value;
            }
        }

        /// <summary>
        /// Monat.
        /// </summary>
        [XmlAttribute("month")]
        public int Month {
            get { return month; }
            set
            {
                // 0 stands for an unknown month.
                if (value >= 0 && value <= 12) {
                    month = value;
                } else {
                    throw new ArgumentException(string.Format("Invalid month-number: {0}", value));
                }
            }
        }

        /// <summary>
        /// Jahr.
        /// </summary>
        [XmlAttribute("year")]
        public int Year {
            get { return year; }
            set
            {
                // Any year is accepted, including 0 for unknown.
                year = value;
            }
        }

        /// <summary>
        /// Heutiges Datum (Today)
        /// </summary>
        [XmlIgnore]
        public static Date Today {
            get { return DateTime.Today; }
        }

        /// <summary>
        /// Unbekanntes Datum
        /// </summary>
        [XmlIgnore]
        public static Date UnknownDate {
            get { return unknownDate; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// The hash function is suitable for use in hashing algorithms and data structures
        /// like a hash table.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode() {
                return base.GetHashCode();
        }

        /// <summary>
        /// Vergleichsoperation für Datum im Genauigkeitsgrad Tag-Monat-Jahr
        /// </summary>
        /// <param name="D">Datum</param>
        /// <returns>D1.Year == D2.Year AND D1.Month == D2.Month AND D1.Day == D2.Day</returns>
        public override bool Equals(object D) {
            // Null throws instead of returning false, and any object that is not a Date throws
            // InvalidCastException at the unboxing cast.
            if (D == null)
                throw new ArgumentNullException("D");
            Date TempD = (Date)D;
            return this.Year == TempD.Year && this.Month == TempD.Month && this.Day == TempD.Day;
        }

        /// <summary>
        /// Vergleichsoperation für Datum mit Unschärfe.
        /// UnknownDate = UnknownDate
        /// Monat, Jahr gleich .AND. Tag ungleich oder 0 = Monatstagsunschärfe
        /// Monat gleich        .AND. Jahr oder Tag ungleich oder 0 = Monatsunschärfe
        /// Jahr gleich         .AND. Tag oder Monat ungleich oder 0 = Jahresunschärfe
        /// </summary>
        public bool EqualsFuzzy(object D) {
            if (D == null) {
                throw new NullReferenceException("D");
            }

            Date TempD = (Date)D;
            // The unknown date matches every date.
            if (Equals(UnknownDate) || TempD.Equals(UnknownDate)) {
                // unbekanntes Datum kann mit keinem Datum verglichen werden
                return true;
            }

            // Jahr kann 0 sein
            if (Year == TempD.Year || Year == 0 || TempD.Year == 0) {
                // Monat kann 0 sein
                if (Month == TempD.Month || Month == 0 || TempD.Month == 0) {
                    // Tag kann 0 sein
                    if (Day == TempD.Day || Day == 0 || TempD.Day == 0) {
                        return true;
                    }
                }
            }

            return false;
        }

        #region Overloads

        /// <summary>
        /// Implizite Konvertierung eines Systemdatums in das Datumsformat des Programms
        /// </summary>
        /// <param name="D">Datum der Systemklasse DateTime</param>
        /// <returns>Datum in der Klasse Genea.Date</returns>
        public static implicit operator Date(DateTime D) {
            // A DateTime always has all three parts, so the result is never unknown.
            return new Date(D.Day, D.Month, D.Year);
        }

        /// <summary>
        /// Explizite Konvertierung von einem String im Datenbankformat in das Datumsformat des Programms
        /// </summary>
        /// <param name="DBString">Datum im Datenbankformat YYYYMMDD z.B. "17791219" für 19.12.1779</param>
        /// <returns>Datum in der Klasse Genea.Date; bei leerem String wird ein Unbekanntes Datum zurückgegeben</returns>
        public static explicit operator Date(string DBString) {
            if (string.IsNullOrEmpty(DBString)) {
                return UnknownDate;
            }

            try {
                // "17791219" gives Y=1779, M=12, D=19. Any characters after the eighth are
                // ignored. A shorter string makes Substring throw, and that exception is wrapped
                // below.
                int Y = int.Parse(DBString.Substring(0, 4));
                int M = int.Parse(DBString.Substring(4, 2));
                int D = int.Parse(DBString.Substring(6, 2));

                if (D == 0 && M == 0 && Y == 0) {
                    return UnknownDate;
                } else {
                    return new Date(D, M, Y);
                }

            } catch (Exception e) {
                // Invalid month or day values rejected by the setters also end up here as a
                // FormatException.
                throw new FormatException("Der Parameter DBString wird im Format YYYYMMDD erwartet.", e);
            }
        }


        /// <summary>
        /// Vergleicht zwei Genea-Daten anhand ihrer DB-String-Repräsentation.
        /// </summary>
        /// <param name="D1">Datum 1</param>
        /// <param name="D2">Datum 2</param>
        /// <returns>True, wenn D1 kleiner D2</returns>
        public static bool operator <(Date D1, Date D2) {
            // Dates are ordered by the numeric value of YYYYMMDD, with unknown parts counting as
            // 0. 00.05.1900 (19000500) sorts before 01.05.1900 (19000501), and the unknown date
            // sorts first.
            string T1 = D1.ToDBString();
            string T2 = D2.ToDBString();
            return long.Parse(T1) < long.Parse(T2);
        }

        /// <summary>
        /// Vergleicht zwei Genea-Daten anhand ihrer DB-String-Repräsentation.
        /// </summary>
        /// <param name="D1">Datum 1</param>
        /// <param name="D2">Datum 2</param>
        /// <returns>True, wenn D1 größer D2</returns>
        public static bool operator >(Date D1, Date D2) {
            string T1 = D1.ToDBString();
            string T2 = D2.ToDBString();
            return long.Parse(T1) > long.Parse(T2);
        }

        /// <summary>
        /// Überladen des Minus-Operators.
        /// Liefert die Zeitspanne zwischen zwei Daten.
        /// </summary>
        /// <param name="D1">Datum, von dem die Zeitspanne ausgegangen wird</param>
        /// <param name="D2">Datum, auf das Bezug genommen wird</param>
        /// <returns>Zeitspanne
        /// (wenn in D1 oder D2 das unbekannte Datum angegeben ist, dann Rückgabe von Zeitspanne.Zero
        /// ("00:00:00"))</returns>
        public static TimeSpan operator -(Date D1, Date D2) {
            if (D1.Equals(UnknownDate) || D2.Equals(UnknownDate))
                return TimeSpan.Zero;

            // Unknown parts are treated as 1, so 00.00.1900 counts as 1 January 1900 and year 0
            // counts as year 1.
            int D1Day = (D1.Day == 0) ? 1 : D1.Day;
            int D1Month = (D1.Month == 0) ? 1 : D1.Month;
            int D1Year = (D1.Year == 0) ? 1 : D1.Year;

            int D2Day = (D2.Day == 0) ? 1 : D2.Day;
            int D2Month = (D2.Month == 0) ? 1 : D2.Month;
            int D2Year = (D2.Year == 0) ? 1 : D2.Year;

            DateTime dt1 = new DateTime(D1Year, D1Month, D1Day);
            DateTime dt2 = new DateTime(D2Year, D2Month, D2Day);

            // The result is positive when D1 is later than D2.
            return dt1 - dt2;
        }

        /// <summary>
        /// Gibt das Datum in einem lesbaren Format zurück.
        /// </summary>
        /// <returns>TT.MM.JJJJ, wenn jede Einheit vorhanden (!= 0) ist;
        /// MM.JJJJ, wenn TT = 0;
        /// JJJJ, wenn TT, MM = 0;
        /// (wenn TT, MM, JJJJ gleich 0 ist, also "00.00.0000", dann Rückgabe von LibMessages.UnknownDate)
        /// </returns>
        public override string ToString() {
            if (this.Equals(UnknownDate))
                return LibMessages.UnknownDate;
            string RetVal = "";
            // The month is shown only when the year is known, and the day only when the month is
            // known. A date with year 0 and month 5 yields "". No zero padding is added, so 5
            // March 1900 gives "5.3.1900".
            if (this.Year != 0) {
                RetVal = this.Year.ToString();
                if (this.Month != 0) {
                    RetVal = this.Month.ToString() + "." + RetVal;
                    if (this.Day != 0) {
                        RetVal = this.Day.ToString() + "." + RetVal;
                    }
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Gibt das Datum in der DB-String-Repräsentation YYYYMMDD
        /// </summary>
        /// <returns>YYYYMMDD</returns>
        public string ToDBString() {
            // The year is padded to 4 digits, so day 7, month 3, year 812 gives "08120307". A year
            // above 9999 yields more than 8 digits and breaks the fixed-width parsing in the
            // string conversion.
            string RetVal = Year < 10 ? "000" : Year < 100 ? "00" : Year < 1000 ? "0" : "";
            RetVal += Year.ToString();
            RetVal += (Month < 10 ? "0" : "") + Month.ToString();
            RetVal += (Day < 10 ? "0" : "") + Day.ToString();
            return RetVal;
        }

        /// <summary>
        /// Kompatibilität zu GEDCOM (<seealso cref="System.IComparable.CompareTo"/>).
        /// </summary>
        /// <param name="Datum">Datum</param>
        /// <returns>-1, wenn kleiner; 0, wenn gleich; 1, wenn größer.</returns>
        public int CompareTo(Date Datum) {
            // This matches the < and > operators. Dates that EqualsFuzzy treats as matching can
            // still compare non-zero.
            if (this < Datum)
                return -1;
            if (this > Datum)
                return 1;
            return 0;
        }

        /// <summary>
        /// Liefert ein Datums-Objekt, entsprechend dem aktuellen Datumsformat.
        /// </summary>
        public static object Parse(string DateString) {
            // The pattern comes from the UI culture, not CurrentCulture.
            string Format = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
            return DateTools.ParseDate(Format, DateString);
        }

        #endregion

        #region IFormattable Members

        public string ToString(string format, IFormatProvider formatProvider) {
            if (format == null)
                format = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;

            // "dd" must be replaced before "d" and "MM" before "M". Otherwise the single-letter
            // replacement would hit each letter of the pair. With "dd.MM.yyyy", 5 March 1900 gives
            // "05.03.1900".
            format = format.Replace("dd", string.Format("{0:00}", Day));
            format = format.Replace("d", string.Format("{0:0}", Day));
            format = format.Replace("MM", string.Format("{0:00}", Month));
            format = format.Replace("M", string.Format("{0:0}", Month));
            format = format.Replace("yyyy", string.Format("{0:0000}", Year));

            return format;
        }

        #endregion

        #endregion
    }
}
