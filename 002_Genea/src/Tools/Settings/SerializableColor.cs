using System.Drawing;

namespace Genea.Tools.Settings
{
	/// <summary>
	/// A colour the settings file can store; converts to and from <see cref="Color"/>.
	/// </summary>
	public class SerializableColor
	{
		public SerializableColor()
		{
		}

		public SerializableColor(Color Color)
		{
			Argb = Color.ToArgb();
		}

		public int Argb { get; set; }

		public static implicit operator Color(SerializableColor Color)
		{
			return Color == null ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(Color.Argb);
		}

		public static implicit operator SerializableColor(Color Color)
		{
			return new SerializableColor(Color);
		}
	}
}
