/*
 * Stores a font's family name, size and style as plain settable properties for the settings file,
 * and converts implicitly to and from Font, with null turning into null both ways.
 */
using System.Drawing;

namespace Genea.Tools.Settings
{
	/// <summary>
	/// A font the settings file can store; converts to and from <see cref="Font"/>.
	/// </summary>
	public class SerializableFont
	{
		public SerializableFont()
		{
		}

		public SerializableFont(string FamilyName, float EmSize, FontStyle Style)
		{
			this.FamilyName = FamilyName;
			this.EmSize = EmSize;
			this.Style = Style;
		}

		public string FamilyName { get; set; }
		public float EmSize { get; set; }
		public FontStyle Style { get; set; }

		public static implicit operator Font(SerializableFont Font)
		{
			return Font == null ? null : new Font(Font.FamilyName, Font.EmSize, Font.Style);
		}

		public static implicit operator SerializableFont(Font Font)
		{
			// Size is kept in the font's own unit, but the unit itself isn't stored, and the Font
			// conversion above creates its font in points.
			return Font == null ? null : new SerializableFont(Font.FontFamily.Name, Font.Size, Font.Style);
		}
	}
}
