using System;
using System.Collections.Generic;

namespace Genea
{
	/// <summary>
	/// 	Vergleicht zwei <see cref="Individual"/>-Instanzen anhand der Regeln für Auflistungen.
	/// </summary>
	public class PersonComparer : IComparer<Individual>
	{
		private PersonComparerFelder feld;

		/// <summary>
		/// 	Erzeugt ein neues <see cref="PersonComparer"/>-Objekt.
		/// </summary>
		public PersonComparer()
			: this(PersonComparerFelder.Name)
		{
		}

		/// <summary>
		///     Erzeugt ein neues <see cref="PersonComparer"/>-Objekt und gibt das zu vergleichende Feld an.
		/// </summary>
		/// <param name="Feld">
		/// 	Das Feld, für welches der Vergleich gelten soll.
		/// </param>
		public PersonComparer (PersonComparerFelder Feld)
		{
			this.feld = Feld;
		}


		/// <summary>
		///     Vergleicht zwei <see cref="Individual"/>-Instanzen.
		/// </summary>
		/// <param name="Person1">
		/// 	Die erste <see cref="Individual"/>.
		/// </param>
		/// <param name="Person2">
		/// 	Die zweite <see cref="Individual"/>.
		/// </param>
		/// <returns>
		/// 	Ein <see cref="System.Int32"/> mit der Gleichheit der <see cref="Individual"/> nach folgendem Muster:
		///     <code>0, wenn Person1 gleich Person2
		///           1, wenn Person1 größer als Person2
		///          -1, wenn Person1 kleiner als Person2</code>
		/// </returns>
		public int Compare (Individual Person1, Individual Person2)
		{
			// Null people are rejected instead of being sorted first or last.
			if(Person1 == null) throw new ArgumentNullException("Person1 mustn't be null");
			if(Person2 == null) throw new ArgumentNullException("Person2 mustn't be null");
			
			// Sorts by the single field chosen at construction; a field without a case here
			// compares every pair as equal (0).
			switch(feld) {
				case PersonComparerFelder.Name:
					IndividualName name = Person1.Name;
					return name.CompareTo(Person2.Name);
				case PersonComparerFelder.DateOfBirth:
					Date dateOfBirth = Person1.DateOfBirth;
					return dateOfBirth.CompareTo(Person2.DateOfBirth);
				case PersonComparerFelder.DateOfBaptism:
					Date dateOfBaptism = Person1.DateOfBaptism;
					return dateOfBaptism.CompareTo(Person2.DateOfBaptism);
				case PersonComparerFelder.DateOfDeath:
					return Person1.DateOfDeath.CompareTo(Person2.DateOfDeath);
				case PersonComparerFelder.Age:
					int age = Person1.Age;
					return age.CompareTo(Person2.Age);
				case PersonComparerFelder.Occupation:
					return Person1.Occupation.CompareTo(Person2.Occupation);
				case PersonComparerFelder.Gender:
					return Person1.Gender.CompareTo(Person2.Gender);
				case PersonComparerFelder.IsDeceased:
					return Person1.Deceased.CompareTo(Person2.Deceased);
				case PersonComparerFelder.Father:
					// Father and Mother must be non-null for every person compared, or this
					// throws.
					IndividualName fatherName = Person1.Father.Name;
					return fatherName.CompareTo(Person2.Father.Name);
				case PersonComparerFelder.Mother:
					return Person1.Mother.Name.CompareTo(Person2.Mother.Name);
				case PersonComparerFelder.NumberOfChildren:
					// Sorts by the number of children only, so people with the same count compare
					// equal.
					return Person1.Children.Count.CompareTo(Person2.Children.Count);
				default:
					return 0;
			}
		}
	}
}
