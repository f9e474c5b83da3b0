using System;
using System.Collections.Generic;

namespace Genea.AncestryCharts.Creation
{
	/// <summary>
	/// Eine Familie aus Vater, Mutter und Kindern im Stammbaum; Vater und Mutter können null sein.
	/// </summary>
	public class Familie
	{
		private readonly Person vater;
		private readonly Person mutter;
		private readonly List<Person> kinder;

		public Familie(Person Vater, Person Mutter, List<Person> Kinder)
		{
			this.vater = Vater;
			this.mutter = Mutter;
			this.kinder = Kinder;
		}

		public Person Vater
		{
			get { return vater; }
		}

		public Person Mutter
		{
			get { return mutter; }
		}

		public List<Person> Kinder
		{
			get { return kinder; }
		}
	}
}
