using System.Collections.Generic;
using Genea.Tools.Collections;

namespace Genea.AncestryCharts.Display.Relations
{
    public sealed class MotherRelation : Relation
    {
        public MotherRelation(PersonBox GefundenePerson, PersonBox Bezugsperson, GraphicalFamilyTree FamilyTree)
            : base(GefundenePerson, Bezugsperson, FamilyTree)
        { }

        /// <summary>
        /// The mother is placed right of the child, one box and one spacing away.
        /// </summary>
        public override int CalculateXCoordinate()
        {
            // setze nach rechts
            return ReferencePersonBox.Left + PersonBox.Width + FamilyTree.PersonBoxDistanceVertical;
        }

        /// <summary>
        /// inserts lines into the familyTree; the mirror of FatherRelation.InsertLines
        /// </summary>
        public override void InsertLines()
        {
            // steht schon mindestens ein Kind auf der Leinwand?
            SiblingsLine Kinderdings = ReferencePersonBox.SiblingsLine;
            if (Kinderdings == null)
            {
                List<PersonBox> Kinder = new List<PersonBox>(new PersonBox[] { ReferencePersonBox });
                Kinderdings = new SiblingsLine(new ListWithEvents<PersonBox>(Kinder));
                ReferencePersonBox.SiblingsLine = Kinderdings;
            }

            // Hat das Kind schon eine Familie?
            ParentsLine KindElternDings = Kinderdings.ParentsLine;
            if (KindElternDings == null)
            {
                KindElternDings = new ParentsLine(null, ReferencePersonBox.SiblingsLine);
                KindElternDings.SiblingsLine = Kinderdings;
                Kinderdings.ParentsLine = KindElternDings;
            }

            // ist der Elternteil schon auf der Leinwand?
            SpouseLine Spouse = KindElternDings.SpouseLine;
            if (Spouse == null)
            {
                Spouse = new SpouseLine(FoundPersonBox);
                Spouse.ParentsLine = KindElternDings;
                KindElternDings.SpouseLine = Spouse;
            }
            else
            {
                // der Vater ist bereits vorhanden - jetzt wird die Mutter eingefügt
                Spouse.MotherBox = FoundPersonBox;
                if (Spouse.FatherBox != null)
                {
                    Spouse.FatherBox.SpouseLines.Remove(0);
                    if (!Spouse.FatherBox.SpouseLines.ContainsKey(FoundPersonBox.Individual.Id))
                    {
                        Spouse.FatherBox.SpouseLines.Add(FoundPersonBox.Individual.Id, Spouse);
                    }
                }
            }
            long FatherId = Spouse.FatherBox == null ? 0 : Spouse.FatherBox.Individual.Id;
            if (!FoundPersonBox.SpouseLines.ContainsKey(FatherId))
            {
                FoundPersonBox.SpouseLines.Add(FatherId, Spouse);
            }
        }
    }
}
