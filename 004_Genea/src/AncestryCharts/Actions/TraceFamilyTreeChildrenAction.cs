/*
 * An action for tracing a person's children in a family tree. It takes the base action's options
 * and also turns on searching and tracing children in the main family and searching spouses.
 */
namespace Genea.AncestryCharts.Actions
{
	public class TraceFamilyTreeChildrenAction : TraceFamilyTreeAction
	{
		/// <summary>
		/// Delegates to the full constructor with a StandardTraversion over the same tree.
		/// </summary>
		public TraceFamilyTreeChildrenAction(Person Person, FamilyTree FamilyTree)
			:this(Person, FamilyTree, new Creation.StandardTraversion(FamilyTree))
		{
		}
		
		public TraceFamilyTreeChildrenAction(Person Person, FamilyTree FamilyTree, Creation.StammbaumTraversion Traversion)
			:base(Person, FamilyTree, Traversion)
		{
			newOptions.SearchChildrenInMainFamily = true;
			newOptions.TraceChildrenInMainFamily = true;
			newOptions.SearchSpouses = true;
		}

		public override string Text {
			get {
				return string.Format(LibMessages.SearchChildren, Individual);
			}
		}
	}
}
