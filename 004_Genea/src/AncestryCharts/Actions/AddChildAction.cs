namespace Genea.AncestryCharts.Actions
{
    using System;

    /// <summary>
    /// Puts this action's person on the child's birth (a new one for a child without), saves both,
    /// and can be undone.
    /// </summary>
    public class AddChildAction : Action
    {
        private AncestryCharts.Person child;
        private AncestryCharts.Person oldParent;
        private Birth birth;
        private bool birthCreated;

        public AddChildAction(AncestryCharts.Person Person, Individual Child, AncestryCharts.FamilyTree FamilyTree)
            : base(Person, FamilyTree)          
        {
            // The child's tree person is created at construction, so Execute and Undo both work on
            // the same instance.
            this.child = FamilyTree.StammbaumPersonErstellen(Child, Person, RelationTypes.Child, Person.ElementOptions.RestrictSearch);
        }

        public override void Execute()
        {
            fireBeforeExecutedEvent();
            base.Execute();

            // One birth per person: a child that has one gets the parent on it.
            birthCreated = child.Individual.GetOwnBirths().Count == 0;
            birth = birthCreated ? new Birth() : child.Individual.GetOwnBirths()[0];
            birth.Child = child.Individual;

            // The birth records the person as father or mother by gender; with no gender set,
            // guessGender uses the roles seen in existing children.
            if (Individual.Gender == Gender.Male)
            {
                birth.Father = Individual;
            }
            else if (Individual.Gender == Gender.Female)
            {
                birth.Mother = Individual;
            }
            else
                guessGender(birth);

            // The same birth event is stored on both parent and child under one Id.
            Individual.Events.Add(birth.Id, birth);
            if (birthCreated)
                child.Individual.Events.Add(birth.Id, birth);

            ImExport.ImExportManager.Manager.SaveIndividual(child.Individual);
            ImExport.ImExportManager.Manager.SaveIndividual(Individual);
            this.familyTree.PersonFinden(this.child, new RelatedPerson(this.Person, RelationTypes.Child));
            fireAfterExecutedEvent();
        }

        void guessGender(Birth birth)
        {
            foreach (Individual child in Individual.Children)
            {
                if (child.Father.Equals(Individual))
                {
                    birth.Father = Individual;
                    return;
                }
                else if (child.Mother.Equals(Individual))
                {
                    birth.Mother = Individual;
                    return;
                }
            }

            // Thrown when the person has no children to read a parental role from.
            throw new InvalidOperationException(LibMessages.UnknownSex);
        }

        public override void Undo()
        {
            fireBeforeUndoEvent();
            base.Undo();
            this.familyTree.PersonEntfernen(this.child);
            // The birth leaves the parent's events, whose participant the parent no longer is.
            Individual.Events.Remove(birth.Id);
            // A birth the action made goes again; on the child's own birth the parent is reset.
            if (birthCreated)
            {
                child.Individual.Events.Remove(birth.Id);
                ImExport.ImExportManager.Manager.DeleteIndividualEvent(birth.Id);
            }
            // The side Execute put the person on is reset, also when guessGender chose it;
            // oldParent is never set here, so the parent becomes UnknownIndividual.
            if (birth.Father.Equals(Individual))
            {
                child.Individual.Father = oldParent == null ? Individual.UnknownIndividual : oldParent.Individual;
                
            }
            else
            {
                child.Individual.Mother = oldParent == null ? Individual.UnknownIndividual : oldParent.Individual;
            }
            ImExport.ImExportManager.Manager.SaveIndividual(child.Individual);
            fireAfterUndoEvent();
        }

        public AncestryCharts.Person Child
        {
            get { return child; }
        }

        public override string Text
        {
            get
            {
                return string.Format(LibMessages.AddedChild, Child.Individual, Individual);
            }
        }
    }
}
