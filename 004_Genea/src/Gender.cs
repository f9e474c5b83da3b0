using System;

namespace Genea
{
	/// <summary>
	/// Das Geschlecht einer Person. Der Standardwert ist Unknown.
	/// </summary>
	[Serializable]
	public struct Gender : IComparable<Gender>
	{
		/// <summary>
		/// 0 = unbekannt, 1 = männlich, 2 = weiblich
		/// </summary>
		private readonly int value;

		private Gender(int Value)
		{
			this.value = Value;
		}

		public static readonly Gender Unknown = new Gender(0);
		public static readonly Gender Male = new Gender(1);
		public static readonly Gender Female = new Gender(2);

		/// <summary>
		/// Gibt das Geschlecht in der DB-String-Repräsentation ("m", "f" oder "u").
		/// </summary>
		public string ToDBString()
		{
			if (this == Male) { return "m"; }
			if (this == Female) { return "f"; }
			return "u";
		}

		/// <summary>
		/// Explizite Konvertierung von der DB-String-Repräsentation; alles außer "m" und "f" ist unbekannt.
		/// </summary>
		public static explicit operator Gender(string DBString)
		{
			if (DBString == "m") { return Male; }
			if (DBString == "f") { return Female; }
			return Unknown;
		}

		/// <summary>
		/// Das andere Geschlecht; unbekannt bleibt unbekannt.
		/// </summary>
		public static Gender operator !(Gender G)
		{
			if (G == Male) { return Female; }
			if (G == Female) { return Male; }
			return Unknown;
		}

		public static bool operator ==(Gender G1, Gender G2)
		{
			return G1.value == G2.value;
		}

		public static bool operator !=(Gender G1, Gender G2)
		{
			return G1.value != G2.value;
		}

		public override bool Equals(object obj)
		{
			return obj is Gender && this == (Gender)obj;
		}

		public override int GetHashCode()
		{
			return value;
		}

		public int CompareTo(Gender other)
		{
			return value.CompareTo(other.value);
		}

		public override string ToString()
		{
			if (this == Male) { return LibMessages.Male; }
			if (this == Female) { return LibMessages.Female; }
			return LibMessages.UnknownGender;
		}
	}
}
