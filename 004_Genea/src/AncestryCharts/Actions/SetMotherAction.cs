using System;
using Genea.ImExport;
using Action = Genea.AncestryCharts.Actions.Action;

namespace Genea.AncestryCharts.Actions
{
    /// <summary>
    /// Action for setting the mother of a person
    /// </summary>
    public class SetMotherAction : Action
    {
        private Person newMother, oldMother;

        /// <summary>
        /// Creates a new SetMotherAction
        /// </summary>
        /// <param name="Person">The person to which the mother should be set</param>
        /// <param name="NewMother">The individual that is the mother</param>
        public SetMotherAction(Person Person, Individual NewMother,FamilyTree FamilyTree)
            : base(Person,FamilyTree)
        {
            // The mother node is created once, when the action is built, so repeated Execute and
            // Undo reuse it.
            newMother = FamilyTree.StammbaumPersonErstellen(NewMother, Person, RelationTypes.Mother, person.ElementOptions.RestrictSearch);
            // The previous mother is captured at construction. If the mother changes between
            // construction and Execute, Undo restores this earlier value.
            oldMother = FamilyTree.StammbaumPersonErstellen(Person.Individual.Mother, Person, RelationTypes.Mother, person.ElementOptions.RestrictSearch);
        }

        /// <summary>
        /// Executes the action, meaning that the mother is set
        /// </summary>
        public override void Execute()
        {
            this.fireBeforeExecutedEvent();
            base.Execute();

            Individual.Mother = this.newMother.Individual;
            ImExportManager.Manager.SaveIndividual(this.person.Individual);
            this.giveChangeParentsEventTo(Individual.Mother);
            this.fireAfterExecutedEvent();
        }

        /// <summary>
        /// Reverts the changes that were made by the last Execute, meaning that the mother is unset or set to its old value
        /// </summary>
        public override void Undo()
        {
            this.fireBeforeUndoEvent();
            base.Undo();

            // With no previous mother the person is reset to the unknown individual rather than
            // null.
            Individual.Mother = oldMother == null ? Individual.UnknownIndividual : this.oldMother.Individual;
            // The change is persisted on Undo too, so the stored record matches the in-memory
            // state.
            ImExportManager.Manager.SaveIndividual(this.person.Individual);
            this.giveChangeParentsEventTo(Individual.Mother);
            this.fireAfterUndoEvent();
        }

        /// <summary>
        /// Returns the description for the action
        /// </summary>
        public override string Text
        {
            get
            {
                return String.Format(LibMessages.SetMother, this.newMother.Individual, Individual);
            }
        }
    }
}
