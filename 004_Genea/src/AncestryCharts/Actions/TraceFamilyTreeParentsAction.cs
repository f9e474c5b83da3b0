/*
 * Defines the action that traces both parents of a person; it only presets the search and trace
 * flags that the inherited Execute applies before tracing.
 */
using Genea;
using Genea.AncestryCharts.Creation;

namespace Genea.AncestryCharts.Actions
{
	public class TraceFamilyTreeParentsAction : TraceFamilyTreeAction
	{
		/// <summary>
		/// create
		/// </summary>
		/// <param name="Person"></param>
		/// <param name="FamilyTree"></param>
		public TraceFamilyTreeParentsAction(Person Person, FamilyTree FamilyTree) : this(Person, FamilyTree, new StandardTraversion(FamilyTree)) { }
		public TraceFamilyTreeParentsAction(Person Person, FamilyTree FamilyTree, StammbaumTraversion Traversion) : base(Person, FamilyTree, Traversion)
		{
			// These flags go into newOptions, which the base constructor filled from the person's
			// current options and which Execute assigns to the person.
			newOptions.SearchMother  = true;
			newOptions.TraceMother   = true;
			newOptions.SearchFather  = true;
			newOptions.TraceFather   = true;
		}

		public override string Text
		{
			get 
			{
				return string.Format(LibMessages.SearchParents, this.Individual);
			}
		}
	}
}
