/*
 * Pairs an individual with a relation type as an immutable value fixed at construction.
 */
namespace Genea {
	public class RelatedPerson {
		readonly RelationTypes relation;
		readonly Individual individual;
		
		public RelatedPerson(RelationTypes Relation, Individual Individual) {
			relation = Relation;
			individual = Individual;
		}

		public RelationTypes Relation {
			get { return relation; }
		}
		
		public Individual Individual {
			get { return individual; }
		}
	}
}
