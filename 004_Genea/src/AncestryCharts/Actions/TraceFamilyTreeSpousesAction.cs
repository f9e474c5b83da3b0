/*
 * Builds a family-tree tracing action that, unlike its base, also searches for and traces spouses;
 * its display text names the individual through a localized partner-search message.
 */
using System;
using Genea.AncestryCharts.Creation;

namespace Genea.AncestryCharts.Actions {
	public class TraceFamilyTreeSpousesAction : TraceFamilyTreeAction {
		
		/// <summary>
		/// Without a given traversal object, a new StandardTraversion over the same FamilyTree is
		/// used.
		/// </summary>
		public TraceFamilyTreeSpousesAction(Person Person, FamilyTree FamilyTree) : this(Person, FamilyTree, new StandardTraversion(FamilyTree)) { }
		
		public TraceFamilyTreeSpousesAction(Person Person, FamilyTree FamilyTree, StammbaumTraversion Traversion) : base(Person, FamilyTree, Traversion) {
			newOptions.SearchSpouses = true;
			newOptions.TraceSpouses = true;
		}

		public override string Text {
			get { return String.Format(LibMessages.SearchPartners, Individual); }
		}
	}
}
