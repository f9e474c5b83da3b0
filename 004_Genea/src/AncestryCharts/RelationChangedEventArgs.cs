/*
 * Event data for a relation change: the person who was replaced, the person who replaced them and
 * the relation type involved. All three come from the constructor and each can be overwritten
 * afterwards through its setter.
 */
using System;

namespace Genea.AncestryCharts
{
	public class RelationChangedEventArgs : EventArgs
	{
		private Person replacedPerson;
		private Person replacingPerson;
		private RelationTypes relationType;

		public RelationChangedEventArgs(Person ReplacedPerson, Person ReplacingPerson, RelationTypes RelationType)
		{
			replacedPerson = ReplacedPerson;
			replacingPerson = ReplacingPerson;
			relationType = RelationType;
		}

		public Person ReplacedPerson
		{
			get { return replacedPerson; }
			set { replacedPerson = value; }
		}

		public Person ReplacingPerson
		{
			get { return replacingPerson; }
			set { replacingPerson = value; }
		}

		public RelationTypes RelationType
		{
			get { return relationType; }
			set { relationType = value; }
		}
	}
}
