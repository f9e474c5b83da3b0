using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Genea.Tools
{
	/// <summary>
	/// Liest Daten im Format des kurzen Datumsmusters (z.B. "dd.MM.yyyy") und baut die passende
	/// Eingabemaske. Unbekannte Datumsteile werden als 0 geschrieben.
	/// </summary>
	public static class DateTools
	{
		/// <summary>
		/// Longer patterns first, so "dd" is found before "d".
		/// </summary>
		private static readonly DateReplacementStructure[] replacements = new DateReplacementStructure[] {
			new DateReplacementStructure("yyyy", @"(\d{1,4})", DateParts.Year),
			new DateReplacementStructure("dd", @"(\d{1,2})", DateParts.Day),
			new DateReplacementStructure("d", @"(\d{1,2})", DateParts.Day),
			new DateReplacementStructure("MM", @"(\d{1,2})", DateParts.Month),
			new DateReplacementStructure("M", @"(\d{1,2})", DateParts.Month)
		};

		private static DateReplacementStructure? findReplacement(string Format, int Position)
		{
			foreach (DateReplacementStructure r in replacements)
			{
				if (string.CompareOrdinal(Format, Position, r.FormatPattern, 0, r.FormatPattern.Length) == 0)
					return r;
			}
			return null;
		}

		/// <summary>
		/// Liest ein Datum im angegebenen Format.
		/// </summary>
		/// <param name="Format">Datumsmuster, z.B. "dd.MM.yyyy"</param>
		/// <param name="DateString">Datum, z.B. "19.12.1779" oder "00.00.1779"</param>
		/// <returns>das Datum als Genea.Date</returns>
		/// <exception cref="FormatException">wenn DateString nicht zum Format passt</exception>
		public static object ParseDate(string Format, string DateString)
		{
			StringBuilder regex = new StringBuilder("^");
			List<DateParts> parts = new List<DateParts>();
			for (int i = 0; i < Format.Length; )
			{
				DateReplacementStructure? r = findReplacement(Format, i);
				if (r.HasValue)
				{
					regex.Append(r.Value.RegexString);
					parts.Add(r.Value.DatePart);
					i += r.Value.FormatPattern.Length;
				}
				else
				{
					regex.Append(Regex.Escape(Format[i].ToString()));
					i++;
				}
			}
			regex.Append("$");

			Match match = Regex.Match(DateString == null ? "" : DateString.Trim(), regex.ToString());
			if (!match.Success)
				throw new FormatException(string.Format("\"{0}\" does not match the date format {1}", DateString, Format));

			int day = 0, month = 0, year = 0;
			for (int i = 0; i < parts.Count; i++)
			{
				int value = int.Parse(match.Groups[i + 1].Value);
				switch (parts[i])
				{
					case DateParts.Day: day = value; break;
					case DateParts.Month: month = value; break;
					case DateParts.Year: year = value; break;
				}
			}
			return new Date(day, month, year);
		}

		/// <summary>
		/// Baut die Maske für eine MaskedTextBox, z.B. "00\.00\.0000" für "dd.MM.yyyy".
		/// </summary>
		public static string BuildMaskString(string ShortDatePattern)
		{
			StringBuilder mask = new StringBuilder();
			for (int i = 0; i < ShortDatePattern.Length; )
			{
				DateReplacementStructure? r = findReplacement(ShortDatePattern, i);
				if (r.HasValue)
				{
					mask.Append(r.Value.DatePart == DateParts.Year ? "0000" : "00");
					i += r.Value.FormatPattern.Length;
				}
				else
				{
					// Escaped, so that '.' and '/' stay the pattern's own characters.
					mask.Append('\\').Append(ShortDatePattern[i]);
					i++;
				}
			}
			return mask.ToString();
		}
	}
}
