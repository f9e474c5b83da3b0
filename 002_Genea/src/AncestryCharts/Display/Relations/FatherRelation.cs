using System.Collections.Generic;
using Genea.Tools.Collections;
using Genea.Tools;

namespace Genea.AncestryCharts.Display.Relations
{
    public sealed class FatherRelation : Relation
    {
        public FatherRelation(PersonBox GefundenePerson, PersonBox Bezugsperson, GraphicalFamilyTree FamilyTree)
            : base(GefundenePerson, Bezugsperson, FamilyTree)
        { }

        /// <summary>
        /// The father is placed at the child's left edge, in line with the child.
        /// </summary>
        public override int CalculateXCoordinate()
        {
            // setze nach links
            return ReferencePersonBox.Left;
        }

        /// <summary>
        /// inserts lines into the 
        /// familyTree
        /// </summary>
        public override void InsertLines()
        {
            // steht schon mindestens ein Kind auf der Leinwand?
            SiblingsLine Kinderdings = ReferencePersonBox.SiblingsLine;
            if (Kinderdings == null)
            {
                // The child becomes the only member of a new siblings line.
                List<PersonBox> Kinder = new List<PersonBox>(new PersonBox[] { ReferencePersonBox });
                Kinderdings = new SiblingsLine(new ListWithEvents<PersonBox>(Kinder));
                ReferencePersonBox.SiblingsLine = Kinderdings;
            }

            // Hat das Kind schon eine Familie?
            ParentsLine KindElternDings = Kinderdings.ParentsLine;
            // If there is no parents line, the child has no family yet, so one is created and
            // linked both ways to the siblings line.
            if (KindElternDings == null)
            {
                // dann vereine Eltern und Geschwister
                KindElternDings = new ParentsLine(null, ReferencePersonBox.SiblingsLine);
                KindElternDings.SiblingsLine = Kinderdings;
                Kinderdings.ParentsLine = KindElternDings;
            }

            // ist der Elternteil schon auf der Leinwand?
            SpouseLine Spouse = KindElternDings.SpouseLine;
            if (Spouse == null)
            {
                Spouse = new SpouseLine(FoundPersonBox);
                // Elternteil <--> ElternTeilDings <--> Kind
                Spouse.ParentsLine = KindElternDings;
                KindElternDings.SpouseLine = Spouse;
            }
            else
            {
                // DER Elternteil ist bereits vorhanden - jetzt 
                // muss der andere Elternteil eingefügt werden
                Spouse.FatherBox = FoundPersonBox;
                if (Spouse.MotherBox != null)
                {
                    // Key 0 marks a spouse line whose partner was not yet known. Now that the
                    // father is known, the mother's entry is moved under his Id.
                    Spouse.MotherBox.SpouseLines.Remove(0);          // kann 'null' enthalten
                    if (!Spouse.MotherBox.SpouseLines.ContainsKey(FoundPersonBox.Individual.Id))
                    {
                        Spouse.MotherBox.SpouseLines.Add(FoundPersonBox.Individual.Id, Spouse);
                    }
                }
            }
            // With no mother yet, the father's line is stored under key 0, the same placeholder
            // key the mother's side drops once the partner is known.
            long MotherId = Spouse.MotherBox == null ? 0 : Spouse.MotherBox.Individual.Id;
            // This guard keeps a repeated insert from adding the same key twice.
            if (!FoundPersonBox.SpouseLines.ContainsKey(MotherId))
            {
                FoundPersonBox.SpouseLines.Add(MotherId, Spouse);
            }
        }
    }
}
