/*
 * Reads command-line arguments: the value of a --settings= option, and whether a flag is present
 * in long or short form.
 */
using System;
using System.Text.RegularExpressions;

namespace Genea.Tools.Parameters
{
	public static class ParameterUtils
	{
		public static string GetSettingsFile( string[] args )
		{
			// The value must consist of word characters only, so "--settings=my.conf" does not
			// match and is skipped; the first matching argument wins.
			string pattern = @"^--settings=(\w+)$";
			Regex regex = new Regex( pattern );
			foreach( string s in args )
			{
				Match match = regex.Match( s );
				if( match.Success )
				{
					return match.Groups[ 1 ].Value;
				}
			}
			return null;
		}
		
		public static bool FlagIsSet( string[] args, string LongName, string ShortName )
		{
			string longFlag = string.Format( "--{0}", LongName );
			string shortFlag = string.Format( "-{0}", ShortName );
			foreach( string s in args )
			{
				// Comparison is exact and case-sensitive, so "--Verbose" does not match the long
				// name "verbose".
				if( s.Equals( longFlag ) )
				{
					return true;
				}
				if( s.Equals( shortFlag ) )
				{
					return true;
				}
			}
			return false;
		}
	}
}
