using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;

using Genea.Tools;
using Genea.AncestryCharts.Display;
using Genea.AncestryCharts.Display.Relations;
using Genea.AncestryCharts.Creation;

namespace Genea.AncestryCharts
{
    /// <summary>
    /// Holds a the FamilyTree object containing all persons and implements
    /// traversion of family trees so the persons get placed in correct relation
    /// to each other
    /// 
    /// Also gets display information from the display objects.
    /// 
    /// </summary>
    public class GraphicalFamilyTree
    {
        /// <summary>
        /// Person data comes from this tree; the boxes are built and removed only in response to
        /// its traversal events, subscribed in the constructor.
        /// </summary>
        private readonly FamilyTree familyTree;        

        private readonly int marginHorizontal;
        private readonly int marginVertical;
        
        private int outerLeft;
        private int outerRight;
        private int outerBottom;
        private int outerTop;
     
        private readonly int personBoxDistanceVertical;

        /// <summary>
        /// Keyed by Individual.Id. An id of 0 is never given a box, so every lookup first skips id
        /// 0, and a missing key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<long, PersonBox> personBoxes;
        private PersonBox selectedBox;

        private PersonBoxDisplayOptions personBoxDisplayOptions;

        /// <summary>
        /// This event is raised whenever the property PersonBoxDisplayOptions of this instance changes
        /// </summary>    
        public event SimpleEventHandler<GraphicalFamilyTree, EventArgs> PersonBoxDisplayOptionsChanged;

        /// <summary>
        /// This event is raised whenever the property SelectedBox of this instance changes
        /// </summary>    
        public event SimpleEventHandler<GraphicalFamilyTree, EventArgs> SelectedBoxChanged;

        /// <summary>
        /// This event is raised wit hevery new personbox
        /// </summary>
        public event SimpleEventHandler<GraphicalFamilyTree, PersonBoxEventArgs> PersonBoxAdded;

        /// <summary>
        /// This event is raised whenever a personbox is removed
        /// </summary>
        public event SimpleEventHandler<GraphicalFamilyTree, PersonBoxEventArgs> PersonBoxRemoved;

        /// <summary>
        /// This event is raised whenever the property DrawingArea of this instance changes
        /// </summary>
        public event SimpleEventHandler<GraphicalFamilyTree, EventArgs> DrawingAreaChanged;




        /// <summary>
        /// Creates a new instance of the GraphicalFamilyTree class. 
        /// </summary>
        /// <param name="FamilyTree">
        /// The FamilyTree instance holding all the persons of the chart.
        /// </param>        
        public GraphicalFamilyTree(FamilyTree FamilyTree)
        {
            familyTree = FamilyTree;
            personBoxDisplayOptions = new PersonBoxDisplayOptions();
            personBoxDisplayOptions.ShowDateOfBirth = true;
            personBoxDisplayOptions.ShowDateOfDeath = true;
            // The vertical box distance is one box height, and both margins reuse it, so changing
            // PersonBox.Height scales all three.
            personBoxDistanceVertical = PersonBox.Height;

            marginHorizontal = personBoxDistanceVertical;
            marginVertical = personBoxDistanceVertical;
            
            // Every box is created, linked and removed from inside these handlers, so they must be
            // attached before any traversal starts.
            familyTree.NeuePersonGefunden += new SimpleEventHandler<FamilyTree, PersonGefundenEventArgs>(Traversion_NewPersonFound);
            familyTree.PersonGefunden += new SimpleEventHandler<FamilyTree,PersonGefundenEventArgs>(Traversion_PersonFound);
            familyTree.PersonEntfernt += new SimpleEventHandler<FamilyTree, SimpleEventArgs<Person>>(Traversion_PersonRemoved);

            // The drawing area starts as a zero-size rectangle at the origin and only ever grows;
            // removing a box never shrinks it.
            outerLeft = 0;            
            outerRight = 0;            
            outerBottom = 0;
            outerTop = 0;          

            personBoxes = new Dictionary<long, PersonBox>();           
        }

        /// <summary>
        /// Clears this person's side of each shared spouse line first, so the line no longer points
        /// at a box that is being discarded.
        /// </summary>
        private void Traversion_PersonRemoved(FamilyTree sender, SimpleEventArgs<Person> e)
        {
            Individual individual = e.Object.Individual;
            // Throws if the removed person never got a box, as happens for the unknown individual
            // skipped when persons are found.
            PersonBox box = personBoxes[individual.Id];

            Trace.WriteLine(string.Format(LogMessages.PersonBoxRemoved, box),
                ClientTraceCategories.GraphicalFamilyTree);

            foreach (SpouseLine line in box.SpouseLines.Values)
            {
                if (line.FatherBox != null && line.FatherBox.Individual.Equals(individual))
                {
                    line.FatherBox = null;
                }
                else if (line.MotherBox != null && line.MotherBox.Individual.Equals(individual))
                {
                    line.MotherBox = null;
                }                
            }

            // The removed event is raised only after the box is detached from the dictionary and
            // every line, so handlers see the final state.
            RemovePersonBox(box);
            firePersonBoxRemovedEvent(box);
        }

        /// <summary>
        /// Enumerates all personboxes of this family tree, then calculations can be made
        /// </summary>
        public IEnumerable<PersonBox> PersonBoxes
        {
            get
            {
                return personBoxes.Values;
            }
        }
      
        public string Name
        {
            get { return FamilyTree.Name; }
        }

        /// <summary>
        /// The horizontal margin around the ancestry chart in world coordinates
        /// </summary>
        public int MarginHorizontal
        {
            get { return marginHorizontal; }
        }

        /// <summary>
        /// The Veritical margin around the ancestry chart in world coordinates
        /// </summary>
        public int MarginVertical
        {
            get { return marginVertical; }
        }

        /// <summary>
        /// Detaches the box from its siblings line and from every spouse's line dictionary; the
        /// partner's spouse-line entry, keyed by this id, is removed as well.
        /// </summary>
        public void RemovePersonBox(PersonBox Box)
        {
            Trace.WriteLine(string.Format(LogMessages.RemovePersonBox, Box), ClientTraceCategories.GraphicalFamilyTree);
            long Id = Box.Individual.Id;

            // Only removal and insertion lock the dictionary; reads and enumeration elsewhere do
            // not take this lock.
            lock (personBoxes)
            {
                personBoxes.Remove(Id);
            }
            
            // Remove from anything combined with the person box
            if (Box.SiblingsLine != null)
            {
                Box.SiblingsLine.PersonBoxes.Remove(Box);
                Box.SiblingsLine = null;
            }

            foreach (SpouseLine spouseLine in Box.SpouseLines.Values)
            {
                if (spouseLine.MotherBox == Box && spouseLine.FatherBox != null)
                {
                    spouseLine.FatherBox.SpouseLines.Remove(Box.Individual.Id);
                }
                else if (spouseLine.FatherBox == Box && spouseLine.MotherBox != null)
                {
                    spouseLine.MotherBox.SpouseLines.Remove(Box.Individual.Id);
                }
                // Clearing the marriage keeps the line from describing a couple that has lost one
                // partner.
                spouseLine.Marriage = null;
            }

            Box.SpouseLines.Clear();
            Box.SpouseLines.Clear();

            Trace.WriteLine(string.Format(LogMessages.RemovePersonBoxSuccess, Box),
                ClientTraceCategories.GraphicalFamilyTree);            
        }

        private void Traversion_NewPersonFound(FamilyTree sender,
            PersonGefundenEventArgs e)
        {
            // The placeholder unknown individual is never drawn, so no box, line or event is
            // produced for it.
            if (e.StammbaumPerson.Individual.Id == Individual.UnknownIndividual.Id)
            {
                return;
            }

            Individual referenceIndividual = e.Bezugsperson.Person.Individual;

            Trace.WriteLine(
                string.Format(LogMessages.NewPersonFound, referenceIndividual),
                ClientTraceCategories.GraphicalFamilyTree);

            // A reference id of 0 means there is no reference person, so the relation is built
            // without a reference box.
            PersonBox referencePersonBox = referenceIndividual.Id == 0? null: personBoxes[referenceIndividual.Id];

            Individual foundIndividual = e.StammbaumPerson.Individual;

            PersonBox foundPersonBox = new PersonBox(e.StammbaumPerson, PersonBoxDisplayOptions);
            foundPersonBox.Moved +=new SimpleEventHandler<PersonBox, MoveEventArgs>(PersonBox_Moved);

            if (e.Bezugsperson.RelationType == RelationTypes.None)
            {
                foundPersonBox.IsOriginatingPerson = true;
            }

            Relation relation = Relation.CreateRelation(e.Bezugsperson.RelationType, 
                foundPersonBox, referencePersonBox, this);

            // This locks the value collection returned by PersonBoxes, not the dictionary that
            // RemovePersonBox locks, so the two do not exclude each other.
            lock (PersonBoxes)
            {
                personBoxes.Add(foundIndividual.Id, foundPersonBox);
            }

            // Lines must exist before the x coordinate is computed, because the child placement
            // reads siblings and spouse lines.
            relation.InsertLines();

            // Y comes only from the generation; X depends on the relation to the reference box.
            foundPersonBox.Top = GenerationNumberToWorldYCoordinate(e.StammbaumPerson.GenerationNumber);
            foundPersonBox.Left = relation.CalculateXCoordinate();


            // Move all person boxes that are overlapping with this person box
            foundPersonBox.Move(0);

            // The drawing area is widened only after the overlap pass, so it covers the box's
            // final position.
            calculateDrawingArea(foundPersonBox);            

            firePersonBoxAddedEvent(foundPersonBox);

            Trace.WriteLine(string.Format(LogMessages.PersonBoxAdded, referencePersonBox),
                ClientTraceCategories.GraphicalFamilyTree);
        }

        public PersonBoxDisplayOptions PersonBoxDisplayOptions
        {
            get
            {
                return personBoxDisplayOptions;
            }
            // Shares one options instance with every box, so a later change to that instance
            // reaches all boxes without raising this event.
            set
            {                
                personBoxDisplayOptions = value;
                foreach (PersonBox box in PersonBoxes)
                {
                    box.PersonBoxDisplayOptions = value;
                }
                firePersonBoxDisplayOptionsChangedEvent();
            }
        }

        /// <summary>
        /// Raised for a person that already has a box; it adds only the lines for the new relation
        /// and never moves boxes.
        /// </summary>
        private void Traversion_PersonFound(FamilyTree sender, PersonGefundenEventArgs e)
        {
            if (object.ReferenceEquals(e.StammbaumPerson, Person.UnknownPerson))
            {
                return;
            }

            Person referencePerson = e.Bezugsperson.Person;
            Individual referenceIndividual = referencePerson.Individual;
            PersonBox referencePersonBox = referenceIndividual.Id ==0? null: personBoxes[referenceIndividual.Id];            

            Person foundPerson = e.StammbaumPerson;

            Individual foundIndividual = foundPerson.Individual;
            PersonBox foundPersonBox = personBoxes[foundIndividual.Id];

            if (e.Bezugsperson.RelationType == RelationTypes.Spouse)
            {
                SpouseLine spouseLine;
                
                // Nur wenn die Linie noch nicht angelegt wurde wird sie neu angelegt
                if (foundPersonBox.SpouseLines.ContainsKey(referenceIndividual.Id))
                {
                    spouseLine = foundPersonBox.SpouseLines[referenceIndividual.Id];
                }
                else
                {
                    spouseLine = new SpouseLine(referencePersonBox, foundPersonBox);
                    foundPersonBox.SpouseLines.Add(referenceIndividual.Id, spouseLine);
                    // referencePersonBox is null when the reference id is 0, and this call would
                    // then throw.
                    if (!referencePersonBox.SpouseLines.ContainsKey(foundIndividual.Id))
                    {
                        referencePersonBox.SpouseLines.Add(foundIndividual.Id, spouseLine);
                    }
                }

                Marriage marriage = foundIndividual.GetMarriageWith(referenceIndividual);
                if (spouseLine != null)
                {
                    spouseLine.Marriage = marriage;
                }
            }
            else
            {
                Relation relation = Relation.CreateRelation(e.Bezugsperson.RelationType,
                    foundPersonBox, referencePersonBox, this);

                relation.InsertLines();
            }
        }

        /// <summary>
        /// This method transforms generation number into world coordinates (y-Axis only)
        /// </summary>
        /// <param name="GenerationNumber">
        /// The number that should be transformed
        /// </param>
        /// <returns>
        /// The translated number (calculated from the distance on the y-axis)
        /// </returns>
        public int GenerationNumberToWorldYCoordinate(int GenerationNumber)
        {
            // ebenennr x (menschenboxhöhe + 3x Linientiefe)
            return -(GenerationNumber *
                (Line.SeperationLineHeight *3 + PersonBox.Height));
        }

        /// <summary>
        /// Transforms a point from one coordinate system to an other
        /// The page to world transformation adds the PagePosition to move from one coordinate system to an other
        /// </summary>
        /// <param name="punkt">
        /// The point that should be transformed
        /// </param>
        /// <param name="PagePosition">
        /// The position of the page in world coordinates.
        /// </param>
        /// <returns>
        /// The transformed point
        /// </returns>
        public Point PageToWorld(Point punkt, Point PagePosition)
        {
            int worldX = punkt.X + PagePosition.X;
            int worldY = punkt.Y + PagePosition.Y;

            return new Point(worldX, worldY);
        }

        /// <summary>
        /// Transforms a point from one coordinate system to an other
        /// The world to page transformation subtracts the PagePosition to move from one coordinate system to an other
        /// </summary>
        /// <param name="punkt">
        /// The point that should be transformed
        /// </param>
        /// <param name="PagePosition">
        /// The position of the page in world coordinates.
        /// </param>
        /// <returns>
        /// The transformed point
        /// </returns>
        public Point WorldToPage(Point punkt, Point PagePosition)
        {
            int PageX = punkt.X - PagePosition.X;
            int PageY = punkt.Y - PagePosition.Y;

            return new Point(PageX, PageY);
        }

        /// <summary>
        /// Transforms a Rectangle from page to world coordinate system
        /// </summary>
        /// <param name="rechteck">
        /// The rectangle to be transformed
        /// </param>
        /// <param name="PagePosition">
        /// The position of the page in world coordinates.
        /// </param>
        /// <returns>
        /// The transformed rectangle instance
        /// </returns>
        public Rectangle PageToWorld(Rectangle rechteck, Point PagePosition)
        {
            return new Rectangle(PageToWorld(rechteck.Location, PagePosition), rechteck.Size);
        }

        /// <summary>
        /// Transforms a Rectangle from world coordinate system to a page coordinate system
        /// </summary>
        /// <param name="rechteck">
        /// The rectangle instance to be transformed
        /// </param>
        /// <param name="PagePosition">
        /// The position of the page in world coordinates.
        /// </param>
        /// <returns>
        /// The transformed rectangle
        /// </returns>
        public Rectangle WorldToPage(Rectangle rechteck, Point PagePosition)
        {
            return new Rectangle(WorldToPage(rechteck.Location, PagePosition), rechteck.Size);
        }

        /// <summary>
        /// Gets a WindowsForm.PersonBox instance for a id of a person
        /// </summary>
        /// <param name="IndividualId">
        /// Id of the person whose PersonBox should be returned
        /// </param>
        /// <returns>
        /// A WindowsForm.PersonBox instance
        /// </returns>
        public PersonBox GetPersonBox(long IndividualId)
        {
            return personBoxes[IndividualId];
        }

        /// <summary>
        /// Gets a value indicating if the chart contains a specific person or not
        /// </summary>
        /// <param name="IndividualId">
        /// The id of the person to test
        /// </param>
        /// <returns>
        /// true if the person is contained a specific family chart; otherwise false.
        /// </returns>
        public bool ContainsPerson(long IndividualId)
        {
            return personBoxes.ContainsKey(IndividualId);
        }

        /// <summary>
        /// The currently selected personbox
        /// </summary>
        public PersonBox SelectedBox
        {
            get
            {
                return selectedBox;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Setting the same box again, or setting null, raises no event; the selection can
                // never be cleared through this setter.
                if (selectedBox == null || !value.Equals(selectedBox))
                {                    
                    selectedBox = value;
                    fireSelectedBoxChangedEvent();                    
                }
            }
        }       

        /// <summary>
        /// Raises the PersonBoxDisplayOptionsChanged event.
        /// </summary>
        protected void firePersonBoxDisplayOptionsChangedEvent()
        {
            if (PersonBoxDisplayOptionsChanged != null)
            {
                PersonBoxDisplayOptionsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The space in point the personbox have between each other
        /// </summary>
        public int PersonBoxDistanceVertical
        {
            get { return personBoxDistanceVertical; }
        }

        /// <summary>
        /// provides info about the rectangle the ancestry chart uses in world coordinates
        /// </summary>       
        public Size DrawingAreaSize
        {
            get
            {
                return new Size(outerRight - outerLeft, 
                    outerBottom - outerTop);
            }
        }

        /// <summary>
        /// Rectangle the ancestry chart uses in world coordinates
        /// </summary>
        public Rectangle DrawingArea
        {
            get
            {
                return new Rectangle(new Point(outerLeft, outerTop), DrawingAreaSize);
            }
        }        
       
        public int OuterTop
        {
            get { return outerTop; }
        }

        public int OuterLeft
        {
            get { return outerLeft; }
        }

        public int OuterRight
        {
            get { return outerRight; }
        }

        public int OuterBottom
        {
            get { return outerBottom; }
        }

        public FamilyTree FamilyTree
        {
            get { return familyTree; }
        }

        public int PersonBoxesCount
        {
            get
            {
                return personBoxes.Count;
            }
        }

        public Dictionary<int, Dictionary<long, Person>> Generations
        {
            get
            {
                return familyTree.Ebenen;
            }
        }

        public PersonBox OriginatingPersonBox
        {
            get
            {
                return personBoxes[familyTree.Ausgangsperson.Individual.Id];
            }
        }

        private void fireSelectedBoxChangedEvent()
        {
            Trace.WriteLine(
                string.Format("selected personbox of {0} ({1})", 
                SelectedBox.Person,
                SelectedBox.Person.Individual.Id),                
                ClientTraceCategories.GraphicalFamilyTree);

            if (SelectedBoxChanged != null)
            {
                SelectedBoxChanged(this, new EventArgs());
            }            
        }

        private void firePersonBoxAddedEvent(PersonBox PersonBox)
        {
            Trace.WriteLine(
                string.Format("added a personbox for {0} ({1})",
                PersonBox.Person,
                PersonBox.Person.Individual.Id),
                ClientTraceCategories.GraphicalFamilyTree);

            if (PersonBoxAdded != null)
            {
                PersonBoxAdded(this, new PersonBoxEventArgs(PersonBox));
            } 
        }

        private void firePersonBoxRemovedEvent(PersonBox PersonBox)
        {
            Trace.WriteLine(
                string.Format("removed personbox of {0} ({1})",
                PersonBox.Person,
                PersonBox.Person.Individual.Id),
                ClientTraceCategories.GraphicalFamilyTree);

            if (PersonBoxRemoved != null)
            {
                PersonBoxRemoved(this, new PersonBoxEventArgs(PersonBox));
            }
        }

        public bool IsBeingCreated
        {
            get
            {
                return familyTree.WirdGeradeErstellt;
            }
        }

        private void calculateDrawingArea(PersonBox Box)
        {               
            if (Box.Left < outerLeft)
            {
                outerLeft = Box.Left;
            }

            // Only box positions are counted; the Width and Height constants give each box's
            // extent, and the margins are not added here.
            if (Box.Left + PersonBox.Width > outerRight)
            {
                outerRight = Box.Left + PersonBox.Width;
            }

            if (Box.Top < outerTop)
            {
                outerTop = Box.Top;
            }

            if (Box.Top + PersonBox.Height > outerBottom)
            {
                outerBottom = Box.Top + PersonBox.Height;
            }

            // Raised on every call, even when no bound changed.
            fireDrawingRegionChangedEvent();
        }

        /// <summary>
        /// Pushes each same-generation box that comes within Width + PersonBoxDistanceVertical of
        /// the moved box away by the shortfall. For example, with width 100, distance 60 and a gap
        /// of 120, the box moves 40. The recursion continues through each pushed box's own Moved
        /// event.
        /// </summary>
        private void PersonBox_Moved(PersonBox sender, MoveEventArgs e)
        {            
            // Found new positions of all other boxes
            int currentGeneration = sender.Person.GenerationNumber;
            Dictionary<long, Person> generation = FamilyTree.Ebenen[currentGeneration];
            PersonBox boxInSameGeneration;
            PersonBox selectedBox = sender;
            int distance;
            int compliance;

            lock (generation.Values)
            {
                foreach (Person person in generation.Values)
                {
                    if (person.Individual.Id == 0)
                    {
                        continue;
                    }
                    boxInSameGeneration = personBoxes[person.Individual.Id];
                    if (object.ReferenceEquals(boxInSameGeneration, selectedBox))
                    {
                        continue;
                    }

                    distance = boxInSameGeneration.Left - selectedBox.Left;
                    compliance = PersonBox.Width + PersonBoxDistanceVertical;

                    if (Math.Abs(distance) < compliance)
                    {
                        if (distance < 0)
                        {
                            // MovingTrace records each box's direction of movement, so a box
                            // already moving right is not pushed left; this stops boxes from
                            // bouncing back and forth without end.
                            if (!e.MovingTrace.ContainsKey(person.Individual.Id) || e.MovingTrace[person.Individual.Id] < 0)
                            {
                                boxInSameGeneration.Move(-(compliance - Math.Abs(distance)), e.MovingTrace);
                            }
                        }
                        else
                        {
                            if (!e.MovingTrace.ContainsKey(person.Individual.Id) || e.MovingTrace[person.Individual.Id] > 0)
                            {
                                boxInSameGeneration.Move(compliance - Math.Abs(distance), e.MovingTrace);
                            }
                        }
                    }
                }


                calculateDrawingArea(sender);
            }
        }

        public PersonBox GetBoxAtWorldPosition(Point WorldPosition)
        {
            lock (personBoxes.Values)
            {
                foreach (PersonBox personBox in personBoxes.Values)
                {
                    // The comparison is strict, so a point exactly on a box edge hits no box; if
                    // boxes overlap, the first one enumerated wins.
                    if (WorldPosition.X > personBox.Left && WorldPosition.X < personBox.Left + PersonBox.Width &&
                        WorldPosition.Y > personBox.Top && WorldPosition.Y < personBox.Top + PersonBox.Height)
                    {
                        return personBox;
                    }
                }
                return null;
            }
        }

        private void fireDrawingRegionChangedEvent()
        {
            if (DrawingAreaChanged != null)
            {
                DrawingAreaChanged(this, new EventArgs());
            }            
        }
    }
}
