/*
 * Holds one individual's place in a family-tree chart: its generation number, display options and
 * links to father, mother, children and spouses. The Father and Mother setters keep both sides
 * consistent. They remove this person from the old parent's children, add it to the new parent's,
 * then raise RelationChanged. Each Person listens to its Individual's RelationChanged and undoes
 * the matching link when a former relative is reported. Siblings are derived on demand from the
 * parents' child lists rather than stored. One shared UnknownPerson stands for a missing relative,
 * and its ElementOptions, Father and Mother setters throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace Genea.AncestryCharts
{
    /// <summary>
    /// Beinhaltet die persönlichen Daten einer Person im Stammbaum
    /// </summary>
    public class Person
    {
        /// <summary>
        /// Shared placeholder built once in the static constructor. The setters compare against it
        /// by reference, since Person defines no == operator of its own.
        /// </summary>
        readonly private static Person unknownPerson;

        private readonly Individual individual;
        private readonly int generationNumber;
        private ElementOptions elementOptions;
        private Person father;
        /// <summary>
        /// Previous parent, overwritten on every Father assignment. It lets the old link be undone
        /// and reported after the new value is stored; motherBackup does the same for Mother.
        /// </summary>
        private Person fatherBackup;
        private Person mother;
        private Person motherBackup;
        private List<Person> children;
        /// <summary>
        /// Cached sibling list. It stays null until Siblings or a parent reset first computes it,
        /// and it is kept as is while both parents are null.
        /// </summary>
        private List<Person> siblings;
        private List<Person> spouses;

        public event SimpleEventHandler<Person, RelationChangedEventArgs> RelationChanged;

        static Person()
        {
            unknownPerson = new Person(Individual.UnknownIndividual, 0, ElementOptions.Nothing);
        }

        /// <summary>
        /// Erstellt eine Instanz von der Person
        /// </summary>
        /// <param name="GenerationNumber">GenerationenNummer, ist die Generationenzahl 2, dann ist die Person eine Mutter (-> 2*Mutternummer eines Kindes = uGenerationNr des Kindes), ist die Generationsnummer 1, so ist sie ein Vater</param>
        /// <param name="ElementOptions">GrafischeDaten des Person</param>
        public Person(Individual Person, int GenerationNumber, ElementOptions ElementOptions)
        {
            children = new List<Person>();
            spouses = new List<Person>();
            individual = Person;
            generationNumber = GenerationNumber;
            this.elementOptions = ElementOptions;
            // Subscribing ties this chart node to its Individual, so relation changes on the data
            // side clear the links here. A null Person argument fails on this line.
            individual.RelationChanged += new SimpleEventHandler<Individual, PersonRelationEventArgs>(person_RelationChanged);
        }

        private void person_RelationChanged(Individual sender, PersonRelationEventArgs e)
        {
            // A null former person means the relation is new, so there is no old link to undo.
            if (e.AltePerson == null)
                return;
            switch (e.Beziehung)
            {
                // Going through the setter also removes this person from the old parent's children
                // and raises RelationChanged.
                case RelationTypes.Father:
                    this.Father = null;
                    break;
                case RelationTypes.Mother:
                    this.Mother = null;
                    break;
                case RelationTypes.Child:
                    // Only the child whose Individual matches is touched. This person's link in it
                    // is cleared whether this person is the child's father or mother, compared by
                    // reference.
                    foreach (Person child in Children)
                    {
                        if (e.AltePerson.Equals(child.Individual))
                        {
                            if (child.Father == this)
                                child.Father = null;
                            else if (child.Mother == this)
                                child.Mother = null;
                            // Leaving the loop at once is required. Clearing the child's parent
                            // calls removeChild on this person, which changes the children list
                            // being enumerated, so continuing the foreach would throw.
                            break;
                        }
                    }
                    break;
                case RelationTypes.Spouse:
                    foreach (Person spouse in Spouses)
                    {
                        if (e.AltePerson.Equals(spouse.Individual))
                        {
                            // As above, the break right after Remove keeps the foreach from
                            // resuming over the changed list.
                            Spouses.Remove(spouse);
                            break;
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Die unbekannte Person
        /// </summary>
        public static Person UnknownPerson
        {
            get { return Person.unknownPerson; }
        }

        /// <summary>
        /// Person
        /// </summary>
        public Individual Individual
        {
            get { return individual; }
        }

        /// <summary>
        /// Generationennummer, Vater = 1, Mutter = 2 + uGenerationsnummer des Kindes
        /// </summary>
        public int GenerationNumber
        {
            get { return generationNumber; }
        }

        /// <summary>
        /// Grafische Daten des Elements
        /// </summary>
        public ElementOptions ElementOptions
        {
            get { return this.elementOptions; }
            set
            {
                // Reference check: only the shared placeholder is locked, while other Persons
                // holding an unknown Individual can still be changed.
                if (this == Person.UnknownPerson)
                    throw new InternalException("can't change the unknown person");
                this.elementOptions = value;
            }
        }

        /// <summary>
        /// Vater der Person
        /// </summary>
        public Person Father
        {
            get { return father; }
            set
            {
                if (this == Person.UnknownPerson)
                    throw new InternalException("can't change the unknown person");
                fatherBackup = father;
                // Assigning the same parent again returns without touching the lists or firing, so
                // repeating an assignment adds no duplicate child.
                if (fatherBackup == value) return;
                // Siblings are computed while the old parent is still set. When the last parent is
                // removed, the Siblings getter keeps this list instead of an empty one.
                if (value == null)
                    searchSiblings();
                father = value;
                if (fatherBackup != null)
                    fatherBackup.removeChild(this);
                if (father != null)
                    father.addChild(this);
                fireRelationChangedEvent(new RelationChangedEventArgs(fatherBackup, father, RelationTypes.Father));
            }
        }
        private void fireRelationChangedEvent(RelationChangedEventArgs e)
        {
            // Null sides of the change are logged as the unknown person with id 0.
            Trace.WriteLine(String.Format(LogMessages.PersonRelationChanged, 
                e.ReplacingPerson == null ? Person.UnknownPerson : e.ReplacingPerson, e.ReplacingPerson == null ? 0 : e.ReplacingPerson.Individual.Id,
                e.ReplacedPerson == null ? Person.UnknownPerson : e.ReplacedPerson, e.ReplacedPerson == null ? 0 : e.ReplacedPerson.Individual.Id,
                e.RelationType,
                this, Individual.Id), 
                TraceCategories.Person);
            if (RelationChanged != null)
                RelationChanged(this, e);
        }

        /// <summary>
        /// evt. Mutter der Person
        /// </summary>
        public Person Mother
        {
            get { return mother; }
            set
            {
                if (this == Person.UnknownPerson)
                    throw new InternalException("can't change the unknown person");
                motherBackup = mother;
                if (motherBackup == value) return;
                if (value == null)
                    searchSiblings();
                mother = value;
                if (motherBackup != null)
                    motherBackup.removeChild(this);
                if (mother != null)
                    mother.addChild(this);
                fireRelationChangedEvent(new RelationChangedEventArgs(motherBackup, mother, RelationTypes.Mother));
            }
        }

        private void removeChild(Person Kind)
        {
            children.Remove(Kind);
        }

        private void addChild(Person Kind)
        {
            children.Add(Kind);
        }

        /// <summary>
        /// evt. Kinder der Person
        /// </summary>
        public IEnumerable<Person> Children
        {
            get { return children; }
        }

        /// <summary>
        /// evt. Geschwister
        /// </summary>
        public ReadOnlyCollection<Person> Siblings
        {
            get
            {
                // With a parent present the list is rebuilt on every read, so it follows later
                // changes to the parents' children; the caller only gets a read-only view.
                if (Father != null || Mother != null)
                    searchSiblings();
                else if (siblings == null)
                    siblings = new List<Person>();
                return siblings.AsReadOnly();
            }
        }



        /// <summary>
        /// When both parents are set, the result holds full siblings. For example, father's
        /// children {A, B, self} and mother's children {B, self} give {B, self}. With one parent,
        /// all of that parent's children count. The list includes this person itself whenever it is
        /// registered among the parent's children, as the Father and Mother setters do.
        /// </summary>
        private void searchSiblings()
        {
            siblings = new List<Person>();
            if (Father != null)
            {
                foreach (Person child in Father.Children)
                {
                    if (Mother == null)
                        siblings.Add(child);
                    else
                        foreach (Person otherchild in Mother.Children)
                        {
                            if (otherchild.Equals(child))
                            {
                                siblings.Add(child);
                                break;
                            }
                        }
                }
            }
            else
                if (Mother != null)
                foreach (Person child in Mother.Children)
                    siblings.Add(child);
        }

        /// <summary>
        /// ist die Person bekannt
        /// </summary>
        public bool IsKnown
        {
            get
            {
                // Uses the two-argument Equals with false against the shared unknown individual
                // and returns the negation.
                return !Individual.Equals(Individual.UnknownIndividual, false);
            }
        }

        /// <summary>
        /// Ehepartner
        /// </summary>
        public List<Person> Spouses
        {
            // Returns the live list, so callers add and remove spouses directly, and no
            // RelationChanged is raised for those changes.
            get { return spouses; }
        }

        /// <summary>
        /// Vergleicht zwei Personen des Stammbaums
        /// </summary>
        /// <param name="obj">Objekt vom Typ StammbaumPerson</param>
        /// <returns>true, wenn die Peronen identisch sind</returns>
        public override bool Equals(object obj)
        {
            // Null throws instead of returning false. Two Persons are equal when their Individuals
            // are, and such a pair must share the GenerationNumber or an InternalException
            // follows.
            if (obj == null) throw new ArgumentNullException("obj mustn't be null");
            Person altePerson = obj as Person;
            if (altePerson == null) return false;
            else
            {
                if (this.Individual.Equals(altePerson.Individual))
                {
                    if (this.GenerationNumber != altePerson.GenerationNumber)
                        throw new InternalException("StammbaumPersonen für die gleiche Person müssten eigentlich gleiche EbebenNr haben");
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Erstellt einen HashCode (für Hashtabelleninhalt) für eine Instanz von StammbabumPerson
        /// </summary>
        /// <returns>HashCode, der für den Stammbaum verwendet werden kann</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return Individual.ToString();
        }
    }
}
