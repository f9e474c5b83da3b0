using System;
using Genea;

namespace Genea.AncestryCharts.Creation
{
	/// <summary>
	/// exception that may occur when bulding an ancestry-chart (stammbaum)
	/// </summary>
	internal class TraversionException : Exception
	{
		private readonly Person person;
		
		/// <summary>
		/// creates
		/// </summary>
		/// <param name="Person"></param>
		public TraversionException(Person Person, string Text)
			: base(Text)
		{
			this.person = Person;
		}

		/// <summary>
		/// the person concerned
		/// </summary>
		public Person Person
		{
			get { return person;}
		}
	}
}
