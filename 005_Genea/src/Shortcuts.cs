/*
 * Turns a shortcut string into one combined Keys value by OR-ing every plus-separated key name, so
 * "Control+Shift+S" yields Keys.Control | Keys.Shift | Keys.S.
 */
using System;
using System.Windows.Forms;

namespace Genea
{
	public static class Shortcuts
	{
		public static Keys Parse( string Str )
		{
			string[] parts = Str.Split( new string[] {"+"}, StringSplitOptions.RemoveEmptyEntries );
			if( parts.Length == 0 )
			{
				throw new FormatException( "no key given: " + Str );
			}
			
			Keys result = Keys.None;
			foreach( var part in parts )
			{
				// Names are trimmed and matched case-insensitively, and an unknown name makes
				// Enum.Parse throw.
				result |= (Keys) Enum.Parse( typeof( Keys ), part.Trim(), true );
			}
			
			return result;
		}
	}
}
