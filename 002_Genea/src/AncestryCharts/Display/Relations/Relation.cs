using System;

namespace Genea.AncestryCharts.Display.Relations
{
    public abstract class Relation
    {
        private readonly PersonBox foundPersonBox;
        private readonly PersonBox referencePersonBox;
        private readonly GraphicalFamilyTree familyTree;

        public PersonBox FoundPersonBox
        {
            get { return this.foundPersonBox; }
        }

        public PersonBox ReferencePersonBox
        {
            get { return this.referencePersonBox; }
        }

        public GraphicalFamilyTree FamilyTree
        {
            get { return this.familyTree; }
        }

        /// <summary>
        /// Maps the relation type to the concrete relation object; any type not handled below
        /// yields null, so callers must be ready for that.
        /// </summary>
        public static Relation CreateRelation(RelationTypes RelationType, PersonBox FoundPersonBox, PersonBox ReferencePersonBox, GraphicalFamilyTree FamilyTree)
        {
            switch (RelationType)
            {
                // Both self cases fall back to an UnknownRelation built from the found box alone,
                // without the reference box.
                case RelationTypes.OriginatingPerson:
                case RelationTypes.None:
                    // Au cas où ?
                    return new UnknownRelation(FoundPersonBox, FamilyTree);

                case RelationTypes.Spouse:
                    {
                        // Stays null when no marriage of the reference person has the found person
                        // as partner, and SpouseRelation then receives null.
                        Marriage foundPersonMarriage = null;
                        foreach (Marriage marriage in ReferencePersonBox.Individual.GetMarriages(SortOrder.Ascending))
                        {
                            // Equals is called on the found individual, so a marriage without a
                            // loaded partner is simply skipped.
                            if (FoundPersonBox.Individual.Equals(marriage.GetPartnerOf(ReferencePersonBox.Individual)))
                            {
                                foundPersonMarriage = marriage;
                                // Only the first matching marriage in date order is kept.
                                break;
                            }
                        }
                        return new SpouseRelation(FoundPersonBox, ReferencePersonBox, foundPersonMarriage, FamilyTree);
                    }

                // A removed child comes back with Known when its parent's gender is unknown.
                case RelationTypes.Known:
                case RelationTypes.Child:
                    return new ChildRelation(FoundPersonBox, ReferencePersonBox, FamilyTree);

                case RelationTypes.Mother:
                    return new MotherRelation(FoundPersonBox, ReferencePersonBox, FamilyTree);

                case RelationTypes.Father:
                    return new FatherRelation(FoundPersonBox, ReferencePersonBox, FamilyTree);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Only reachable from subclasses; the three references are stored as given, and the
        /// properties expose them read-only.
        /// </summary>
        protected Relation(PersonBox FoundPersonBox, PersonBox ReferencePersonBox, GraphicalFamilyTree FamilyTree)
        {
            this.foundPersonBox = FoundPersonBox;
            this.referencePersonBox = ReferencePersonBox;
            this.familyTree = FamilyTree;
        }

        /// <summary>
        /// Méthode permettant de calculer la position des 2 lignes partant du coin supérieur droit de l'encadré de la personne trouvée, 
        /// représentant le bord inférieur de l'éventuel médaillon de la relation
        /// La dernière coordonnée calculée convient donc pour un entourage à relation, mais un entourage sans relation a le dernier point
        /// de coordonnée à la ligne verticale en pointillé... Il faut la modifier en hérité...
        /// </summary>
        /// <returns>La position des 2 lignes partant du coin supérieur droit de l'encadré de la personne</returns>
        public abstract int CalculateXCoordinate();

        /// <summary>
        /// Méthode permettant de placer les 2 lignes partant du coin supérieur droit de l'encadré de la personne trouvée, 
        /// représentant le bord inférieur de l'éventuel médaillon de la relation
        /// dans le dessin de l'arbre généalogique
        /// </summary>
        public abstract void InsertLines();
    }
}
