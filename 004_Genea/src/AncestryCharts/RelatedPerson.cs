using System;

namespace Genea.AncestryCharts
{
	/// <summary>
	/// A related person in an ancestry chart.
	/// </summary>
	public class RelatedPerson
	{
		#region Fields

		private Person person;
		private RelationTypes relationType;

		#endregion
		
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Person">The person in this relation.</param>
		/// <param name="RelationType">The type of this relation.</param>
		public RelatedPerson(Person Person, RelationTypes RelationType)
		{
			person = Person;
			relationType = RelationType;
		}

		#endregion

		#region Properties
		
		/// <summary>
		/// Gets the person.
		/// </summary>
		public Person Person
		{
			get { return person; }
			set { person = value; }
		}

		/// <summary>
		/// Gets the relation type.
		/// </summary>
		public RelationTypes RelationType
		{
			get { return relationType; }
			set { relationType = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reverts the relation type (child -> mother/father, mother/father -> child).
		/// </summary>
		/// <param name="Person">The person this relation is seen from.</param>
		public void RevertRelation(Person Person)
		{
			// Father or mother becomes child; a child becomes father or mother by the gender of
			// the person it is seen from, so the relation reads from the other side.
			if (RelationType == RelationTypes.Father || RelationType == RelationTypes.Mother)
				RelationType = RelationTypes.Child;
			else if (RelationType == RelationTypes.Child)
			{
				// A person whose gender is neither male nor female keeps the Child relation type
				// unchanged.
				if (Person.Individual.Gender == Gender.Male)
					RelationType = RelationTypes.Father;
				else if (Person.Individual.Gender == Gender.Female)
					relationType = RelationTypes.Mother;
			}
		}

		#endregion

		#region Overrides

		public override bool Equals(object obj)
		{
			// Passing null throws instead of returning false, unlike the usual Equals contract.
			if (obj == null)
				throw new ArgumentNullException("obj mustn't be null");
			else
			{
				RelatedPerson rp = obj as RelatedPerson;
				if (rp == null)
					return false;
				else
					return rp.Person.Equals(Person) && rp.RelationType.Equals(RelationType);
			}
		}

		/// <summary>
		/// The hash comes from the relation type only: Equals compares the persons by value, while a
		/// Person hashes by identity.
		/// </summary>
		public override int GetHashCode()
		{
			return relationType.GetHashCode();
		}

		/// <summary>
		/// Returns a simple text witch information about this class instance
		/// (for debugging-purposes only).
		/// </summary>
		/// <returns>A text with information about this class instance.</returns>
		[Obsolete("for debugging-purposes only")]
		public override string ToString()
		{
			return Person.ToString()+" ("+RelationType.ToString()+")";
		}
		#endregion
	}
}
