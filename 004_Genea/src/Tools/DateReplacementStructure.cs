/*
 * An immutable group of a format pattern, a regular expression string and the date part that they
 * relate to. All three values are fixed by the constructor and only exposed through getters.
 */
using Genea.ImExport.Database;

namespace Genea.Tools
{
	struct DateReplacementStructure
	{
		private readonly string formatPattern;
		private readonly string regexString;
		private readonly DateParts datePart;
		
		public DateReplacementStructure(string FormatPattern, string RegexString, DateParts DatePart)
		{
			this.formatPattern = FormatPattern;
			this.regexString = RegexString;
			this.datePart = DatePart;
		}
		
		public string FormatPattern
		{
			get
			{
				return this.formatPattern;
			}
		}
		
		public string RegexString
		{
			get 
			{
				return this.regexString;
			}
		}
		
		public DateParts DatePart
		{
			get
			{
				return this.datePart;
			}
		}
	}
}
