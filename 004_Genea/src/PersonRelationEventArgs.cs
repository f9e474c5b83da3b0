using System;

namespace Genea
{
    /// <summary>
    /// Diese Klasse beschreibt den Beziehungstypen
    /// </summary>
    public class PersonRelationEventArgs : System.EventArgs
    {
        Individual altePerson;
        Individual neuePerson;
        RelationTypes beziehung;

        /// <summary>
        /// Erstellt die EventArgs für PersonRelation
        /// </summary>
        /// <param name="AltePerson">vorherige Person in der Beziehung,kann null sein, dann war es frühern die unbekannte Person in dieser Beziehung (--> neue Beziehung)</param>
        /// <param name="NeuePerson">neue Person in der Beziehung, kann null sein, dann ist es nun die unbekannte Person in dieser Beziehung (--> Beziehung weggefallen)</param>
        /// <param name="Beziehung">Art der Beziehung (siehe RelationTypes)</param>
        public PersonRelationEventArgs(Individual AltePerson, Individual NeuePerson, RelationTypes Beziehung)
        {
            // The values are stored as given; null keeps its meaning as the unknown person.
            this.altePerson = AltePerson;
            this.neuePerson = NeuePerson;
            this.beziehung = Beziehung;
        }

        /// <summary>
        /// vorherige Person in dieser Beziehung, kann null sein, dann war die unbekannte Person zuvor in dieser Beziehung
        /// </summary>
        public Individual AltePerson
        {
            get { return this.altePerson; }
            set { this.altePerson = value; }
        }

        /// <summary>
        /// neue Person in dieser Beziehung, kann null sein, dann ist nun die unbekannte Person in dieser Beziehung
        /// </summary>
        public Individual NeuePerson
        {
            get { return this.neuePerson; }
            set { this.neuePerson = value; }
        }

        /// <summary>
        /// Art der Beziehung (siehe RelationTypes)
        /// </summary>
        public RelationTypes Beziehung
        {
            get { return this.beziehung; }
            set { this.beziehung = value; }
        }
    }
}
