namespace Genea.AncestryCharts.Display.Relations
{
    /// <summary>
    /// Places a partner beside the reference person and joins both by the spouse line of their
    /// marriage (none: a partnership).
    /// </summary>
    public sealed class SpouseRelation : Relation
    {
        private readonly Marriage marriage;

        public SpouseRelation(PersonBox GefundenePerson, PersonBox Bezugsperson, Marriage Marriage, GraphicalFamilyTree FamilyTree)
            : base(GefundenePerson, Bezugsperson, FamilyTree)
        {
            marriage = Marriage;
        }

        public override int CalculateXCoordinate()
        {
            // Steht rechts schon ein anderer Partner, kommt dieser links neben die Bezugsperson, so
            // hat jede Ehe ihre eigene Linie. Er steht eins zu weit rechts: ein Kästchen an seinem
            // Platz weicht beim Verschieben dann nach links aus, nicht auf die Bezugsperson zu.
            foreach (SpouseLine line in ReferencePersonBox.SpouseLines.Values)
            {
                PersonBox partner = line.FatherBox == ReferencePersonBox ? line.MotherBox : line.FatherBox;
                if (partner != null && partner != FoundPersonBox && partner.Left > ReferencePersonBox.Left)
                    return ReferencePersonBox.Left - PersonBox.Width - FamilyTree.PersonBoxDistanceVertical + 1;
            }
            // setze nach rechts neben die Bezugsperson
            return ReferencePersonBox.Left + PersonBox.Width + FamilyTree.PersonBoxDistanceVertical;
        }

        public override void InsertLines()
        {
            long foundId = FoundPersonBox.Individual.Id;
            long referenceId = ReferencePersonBox.Individual.Id;

            SpouseLine spouseLine;
            if (ReferencePersonBox.SpouseLines.ContainsKey(foundId))
            {
                spouseLine = ReferencePersonBox.SpouseLines[foundId];
                // A line kept when this partner was removed (its children still hang from it) takes
                // the box back.
                if (FoundPersonBox.Individual.Gender == Gender.Male)
                    spouseLine.FatherBox = FoundPersonBox;
                else
                    spouseLine.MotherBox = FoundPersonBox;
            }
            else
            {
                spouseLine = new SpouseLine(ReferencePersonBox, FoundPersonBox, marriage);
                ReferencePersonBox.SpouseLines.Add(foundId, spouseLine);
            }

            if (!FoundPersonBox.SpouseLines.ContainsKey(referenceId))
            {
                FoundPersonBox.SpouseLines.Add(referenceId, spouseLine);
            }
        }
    }
}
