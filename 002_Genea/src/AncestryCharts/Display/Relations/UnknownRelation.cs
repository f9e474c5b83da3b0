namespace Genea.AncestryCharts.Display.Relations
{
    /// <summary>
    /// The box of the person the tree starts from: it has no reference box and no lines.
    /// </summary>
    public sealed class UnknownRelation : Relation
    {
        public UnknownRelation(PersonBox GefundenePerson, GraphicalFamilyTree FamilyTree)
            : base(GefundenePerson, null, FamilyTree)
        { }

        public override int CalculateXCoordinate()
        {
            return 0;
        }

        public override void InsertLines()
        {
        }
    }
}
