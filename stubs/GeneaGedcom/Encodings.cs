// Stand-in for the outside GEDCOM library "GeneaGedcom" (see Model.cs). This file: the BLOB code
// of GEDCOM 5.5 and a decoder for the ANSEL character set.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GeneaGedcom
{
	/// <summary>
	/// GEDCOM 5.5 BLOB: every 6 bits (3 bytes → 4 characters, high bits first) as one of the
	/// characters '.', '/', '0'-'9', 'A'-'Z', 'a'-'z'.
	/// </summary>
	internal static class Blob
	{
		private const string alphabet = "./0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

		public static string Encode(byte[] Data)
		{
			var text = new StringBuilder();
			for (int i = 0; i < Data.Length; i += 3)
			{
				int count = System.Math.Min(3, Data.Length - i);
				int bits = Data[i] << 16 | (count > 1 ? Data[i + 1] << 8 : 0) | (count > 2 ? Data[i + 2] : 0);
				for (int j = 0; j <= count; j++)
					text.Append(alphabet[(bits >> (18 - 6 * j)) & 0x3F]);
			}
			return text.ToString();
		}

		/// <summary>Characters outside the code (blanks, line ends) are ignored.</summary>
		public static byte[] Decode(string Text)
		{
			var data = new MemoryStream();
			int bits = 0, count = 0;
			foreach (char c in Text)
			{
				int value = alphabet.IndexOf(c);
				if (value < 0)
					continue;
				bits = bits << 6 | value;
				if (++count == 4)
				{
					data.WriteByte((byte)(bits >> 16));
					data.WriteByte((byte)(bits >> 8));
					data.WriteByte((byte)bits);
					bits = count = 0;
				}
			}
			if (count > 1)
			{
				bits <<= 6 * (4 - count);
				data.WriteByte((byte)(bits >> 16));
				if (count > 2)
					data.WriteByte((byte)(bits >> 8));
			}
			return data.ToArray();
		}
	}

	/// <summary>
	/// ANSEL (ANSI Z39.47): ASCII below 0x80, special letters 0xA1-0xC8, and combining marks
	/// 0xE0-0xFE written before the letter they belong to.
	/// </summary>
	internal static class Ansel
	{
		private static readonly Dictionary<int, char> characters = new Dictionary<int, char>
		{
			{ 0xA1, 'Ł' }, { 0xA2, 'Ø' }, { 0xA3, 'Đ' }, { 0xA4, 'Þ' }, { 0xA5, 'Æ' }, { 0xA6, 'Œ' }, { 0xA7, 'ʹ' },
			{ 0xA8, '·' }, { 0xA9, '♭' }, { 0xAA, '®' }, { 0xAB, '±' }, { 0xAC, 'Ơ' }, { 0xAD, 'Ư' }, { 0xAE, 'ʼ' },
			{ 0xB0, 'ʻ' }, { 0xB1, 'ł' }, { 0xB2, 'ø' }, { 0xB3, 'đ' }, { 0xB4, 'þ' }, { 0xB5, 'æ' }, { 0xB6, 'œ' },
			{ 0xB7, 'ʺ' }, { 0xB8, 'ı' }, { 0xB9, '£' }, { 0xBA, 'ð' }, { 0xBC, 'ơ' }, { 0xBD, 'ư' }, { 0xC0, '°' },
			{ 0xC1, 'ℓ' }, { 0xC2, '℗' }, { 0xC3, '©' }, { 0xC4, '♯' }, { 0xC5, '¿' }, { 0xC6, '¡' }, { 0xC7, 'ß' },
			{ 0xC8, '€' },
			{ 0xE0, '\u0309' }, { 0xE1, '\u0300' }, { 0xE2, '\u0301' }, { 0xE3, '\u0302' }, { 0xE4, '\u0303' },
			{ 0xE5, '\u0304' }, { 0xE6, '\u0306' }, { 0xE7, '\u0307' }, { 0xE8, '\u0308' }, { 0xE9, '\u030C' },
			{ 0xEA, '\u030A' }, { 0xEB, '\uFE20' }, { 0xEC, '\uFE21' }, { 0xED, '\u0315' }, { 0xEE, '\u030B' },
			{ 0xEF, '\u0310' }, { 0xF0, '\u0327' }, { 0xF1, '\u0328' }, { 0xF2, '\u0323' }, { 0xF3, '\u0324' },
			{ 0xF4, '\u0325' }, { 0xF5, '\u0333' }, { 0xF6, '\u0332' }, { 0xF7, '\u0326' }, { 0xF8, '\u031C' },
			{ 0xF9, '\u032E' }, { 0xFA, '\uFE22' }, { 0xFB, '\uFE23' }, { 0xFE, '\u0313' }
		};

		public static string Decode(byte[] Bytes)
		{
			var text = new StringBuilder();
			var marks = new StringBuilder();
			foreach (byte b in Bytes)
			{
				if (b >= 0xE0 && characters.ContainsKey(b))
				{
					marks.Append(characters[b]);
					continue;
				}
				text.Append(b < 0x80 ? (char)b : characters.ContainsKey(b) ? characters[b] : '?');
				text.Append(marks);
				marks.Clear();
			}
			return text.ToString().Normalize(NormalizationForm.FormC);
		}
	}
}
