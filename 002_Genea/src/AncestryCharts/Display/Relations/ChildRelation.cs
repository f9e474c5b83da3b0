using System.Collections.Generic;
using Genea.Tools.Collections;
using Genea.AncestryCharts.Display;

namespace Genea.AncestryCharts.Display.Relations
{
    /// <summary>
    /// Places a child relative to a parent box, among the siblings already drawn under the same
    /// couple, ordered by date of birth.
    /// </summary>
    public sealed class ChildRelation: Relation
    {
        private List<PersonBox> aeltereGeschwister;
        private List<PersonBox> juengereGeschwister;

        private PersonBox elternteil;
        private SpouseLine partnerlinieDerEltern;

        /// <summary>
        /// GefundenePerson must have the reference person as father or mother, or an
        /// InternalException is thrown.
        /// </summary>
        public ChildRelation(PersonBox GefundenePerson, PersonBox Bezugsperson, 
               GraphicalFamilyTree FamilyTree)
            : base(GefundenePerson, Bezugsperson, FamilyTree)
        {
            elternteil = Bezugsperson;       
                
            // Ermitteln zu wem 
            //      (wenn 0, dann kommt IndividualId eigentlich gar nicht vor ^^, 
            //        wenn 1 dann hat der Ehepartner keine Geschwister, 
            //              ansonsten kann die SpouseLine nicht gefunden werden o_O)
            if (GefundenePerson.Individual.FatherId == elternteil.Individual.Id)
            {
                if (elternteil.SpouseLines.ContainsKey(GefundenePerson.Individual.MotherId))
                {
                    partnerlinieDerEltern = elternteil.SpouseLines[GefundenePerson.Individual.MotherId];
                }
                else
                {
                    
                    
                    partnerlinieDerEltern = null;
                }
            }
            else if (GefundenePerson.Individual.MotherId == elternteil.Individual.Id)
            {
                if (elternteil.SpouseLines.ContainsKey(GefundenePerson.Individual.FatherId))
                {
                    partnerlinieDerEltern = elternteil.SpouseLines[GefundenePerson.Individual.FatherId];
                }
                else
                {
                    
                    partnerlinieDerEltern = null;
                }
            }
            else
            {
                throw new InternalException("Sollte eigentlich nie vorkommen können");
            }

            aeltereGeschwister = new List<PersonBox>();
            juengereGeschwister = new List<PersonBox>();
            // Das Einzelkind finden geht nicht, deswegen wird hier ausgestiegen
            if (partnerlinieDerEltern == null)
            {
                return;
            }

            // Die Geschwisterlinie gibt es immer, auch wenn es keine Eltern gibt:
            //     in dem Fall werden die Eltern geklont
            ParentsLine parentsLine = partnerlinieDerEltern.ParentsLine;
            // Any line created here is not attached to the spouse line, so it serves only as a
            // source of siblings.
            if (parentsLine == null)
            {
                parentsLine = new ParentsLine(partnerlinieDerEltern, null);
            }

            SiblingsLine siblingsLine = parentsLine.SiblingsLine;
            if (siblingsLine == null)
            {
                siblingsLine = new SiblingsLine(new ListWithEvents<PersonBox>());
            }

            // Die folgende Schleife bestimmt welche Personen älter und welche jünger als die FoundPersonBox sind
            Individual otherIndividual;
            foreach (PersonBox otherPersonBox in siblingsLine.PersonBoxes)
            {
                otherIndividual = otherPersonBox.Individual;
                // Siblings born earlier go to juengereGeschwister and all others, including equal
                // dates, to aeltereGeschwister; CalculateXCoordinate relies on these lists exactly
                // as filled.
                if (otherIndividual.DateOfBirth < GefundenePerson.Individual.DateOfBirth)
                {
                    juengereGeschwister.Add(otherPersonBox);
                }
                else
                {
                    aeltereGeschwister.Add(otherPersonBox);
                }                                
            }

            // Die gefundene Person wird der Geschwisterlinie hinzugefügt
            if (!siblingsLine.PersonBoxes.Contains(GefundenePerson))
            {
                siblingsLine.PersonBoxes.Add(GefundenePerson);
            }
        }       

        /// <summary>
        /// The box is placed just left of the earliest-born sibling in juengereGeschwister. Failing
        /// that, it sits right of the latest-born sibling in aeltereGeschwister, or at the centre
        /// of the parents' line when that list is empty.
        /// </summary>
        public override int CalculateXCoordinate()
        {            
            // Ausrichtung des Kindes:             
            if (juengereGeschwister.Count == 0) // Es gibt keine jüngeren Geshwister
            {
                if (partnerlinieDerEltern == null)// Einzelkind
                {
                    return 0;
                }
                else // Kein einzelkind
                {
                    if (aeltereGeschwister.Count == 0)
                    {
                        return partnerlinieDerEltern.Center.X;
                    }
                    else
                    {
                        PersonBox juengsterAelterer = null;
                        foreach (PersonBox now in aeltereGeschwister)
                        {
                            if (juengsterAelterer == null || now.Individual.DateOfBirth > juengsterAelterer.Individual.DateOfBirth)
                            {
                                juengsterAelterer = now;
                            }
                        }
                        // This is offset from the sibling's Left by the spacing only, not by
                        // Width; the overlap pass on Move(0) then pushes the boxes apart.
                        return juengsterAelterer.Left + FamilyTree.PersonBoxDistanceVertical;
                    }
                }
            }
            else // Es gibt jüngere:
            {
                PersonBox aeltesterJuengerer = null;
                foreach (PersonBox now in juengereGeschwister)
                {
                    if (aeltesterJuengerer == null || now.Individual.DateOfBirth < aeltesterJuengerer.Individual.DateOfBirth)
                    {
                        aeltesterJuengerer = now;
                    }
                }
                // For example, with a sibling Left of 500, spacing 60 and width 100, the result is
                // 340.
                return aeltesterJuengerer.Left - FamilyTree.PersonBoxDistanceVertical - PersonBox.Width;
            }
        }

        public override void InsertLines()
        {
            // Erzeuge eine Verbindungslinie zwischen den beiden Partnern, falls nicht vorhanden
            // Direkt zu diesem ChildRelation gehört dieser Schritt genau genommen nicht,
            // erleichtert jedoch den Umgang mit fehlenden Daten
            SpouseLine spouseLine =partnerLinieSuchen();
            if (spouseLine == null)
            {
                spouseLine = new SpouseLine(elternteil);
                // Key 0 stands for an unknown partner, and partnerLinieSuchen falls back to this
                // key.
                elternteil.SpouseLines.Add(0, spouseLine);
            }

            ParentsLine parentsLine = spouseLine.ParentsLine;
            if (parentsLine == null)
            {
                parentsLine = new ParentsLine(spouseLine, null);
                spouseLine.ParentsLine = parentsLine;
            }

            SiblingsLine siblingsLine = parentsLine.SiblingsLine;
            if (siblingsLine == null) //erste Geschwis terlinie zwischen den Eltern
            {
                if (FoundPersonBox.SiblingsLine == null)
                {
                    // The first child under this couple starts the siblings line; a child that
                    // already has a line brings it to the parents instead.
                    siblingsLine = new SiblingsLine(new ListWithEvents<PersonBox>(new List<PersonBox>( new PersonBox[] { FoundPersonBox } )));
                    siblingsLine.ParentsLine = parentsLine;
                }
                else //FoundPersonBox hat bereits eine Geschwislinie, Eltern bekommen diese
                {
                    siblingsLine = FoundPersonBox.SiblingsLine;
                }

                parentsLine.SiblingsLine = siblingsLine;
            }
            else
            {
                if (!siblingsLine.PersonBoxes.Contains(FoundPersonBox))
                {
                    siblingsLine.PersonBoxes.Add(FoundPersonBox);
                }                
            }

            FoundPersonBox.SiblingsLine = siblingsLine;
        }

        private SpouseLine partnerLinieSuchen()
        {
            SpouseLine spouseLine = null;

            // Da es nur männliche(Vaterlinie) und weibliche(Mutterlinie) Geschwisterlinien gibt, müssen die j
            // den weibliche bzw männlichen Ehepartner der PersonBox finden und dort die Linie erzeugen       
            Individual otherParent =
                elternteil.Individual.Gender == Gender.Male ?
                    FoundPersonBox.Individual.Mother :
                    FoundPersonBox.Individual.Father;

            if (ReferencePersonBox.SpouseLines.ContainsKey(otherParent.Id))
            {
                spouseLine = ReferencePersonBox.SpouseLines[otherParent.Id];
            }

            // Suche nach einer im Verhältnis zum anderen Partner nicht verheirateten Spuselinie
            if (spouseLine == null && ReferencePersonBox.SpouseLines.ContainsKey(0))
            {
                spouseLine = ReferencePersonBox.SpouseLines[0];
            }
            return spouseLine;
        }
    }
}
