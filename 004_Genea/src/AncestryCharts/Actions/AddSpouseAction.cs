using System;

using System.Collections.Generic;
using Action = Genea.AncestryCharts.Actions.Action;
using Genea.ImExport;

namespace Genea.AncestryCharts.Actions
{
	/// <summary>
	/// Action for adding a spouse to a person
    /// The Marriage Class is used as event
	/// </summary>
	public class AddSpouseAction : Action
	{
		private Person spouse;
        private Marriage marriage;
        /// <summary>
		/// Creates a new AddSpouseAction
		/// </summary>
		/// <param name="Person">The person to which a spouse should added</param>
		/// <param name="Partner">The individual that is the spouse</param>
        public AddSpouseAction(Person Person, Individual Partner, FamilyTree FamilyTree)
			: base(Person, FamilyTree)
		{
            // The spouse node is created when the action is built, not on Execute, so Undo can
            // remove the same node.
            spouse = FamilyTree.StammbaumPersonErstellen(Partner, Person, RelationTypes.Spouse, person.ElementOptions.RestrictSearch);
		}

		/// <summary>
		/// Executes the action, meaning that the spouse is added
		/// </summary>
		public override void Execute()
		{
		    this.fireBeforeExecutedEvent();
			base.Execute();

			// Throws when both people have the same gender. This happens after base.Execute and
			// the before-executed event have already run.
			if (spouse.Individual.Gender == person.Individual.Gender)
			{
                throw new InvalidOperationException(LibMessages.SameSex);
			}
            this.marriage = new Marriage();
            // Any gender other than Male places the person as Wife.
            if (person.Individual.Gender == Gender.Male)
            {
                this.marriage.Husband = person.Individual;
                this.marriage.Wife = spouse.Individual;
            }
            else
            {
                this.marriage.Husband = spouse.Individual;
                this.marriage.Wife = person.Individual;
            }
            // The marriage is saved with its husband and wife already set, so it gets its Id
            // before being used as a key in both event lists below.
            ImExportManager.Manager.SaveIndividualEvent(this.marriage, DataStores.Individuals, this.person.Individual.Id);//This is a trick, because we cannot save first and then in a seperate step we save the HusbandId and WifeId
            // This must follow the save, because the Id comes from it.
            this.Individual.Events.Add(this.marriage.Id, this.marriage);
            this.spouse.Individual.Events.Add(this.marriage.Id, this.marriage);

            this.familyTree.PersonFinden(this.spouse, new RelatedPerson(person, RelationTypes.Spouse));
			this.fireAfterExecutedEvent();
		}

		/// <summary>
		/// Reverts the changes that were made by the last Execute, meaning that the spouse is removed
		/// </summary>
		public override void Undo()
		{
            this.fireBeforeUndoEvent();
            base.Undo();
            // Undo runs in reverse order: detach from both people, delete the stored event, then
            // remove the spouse node.
            this.Individual.Events.Remove(this.marriage.Id);
            this.spouse.Individual.Events.Remove(this.marriage.Id);
            ImExportManager.Manager.DeleteIndividualEvent(this.marriage.Id);
            familyTree.PersonEntfernen(this.spouse);
			this.fireAfterUndoEvent();
		}

		/// <summary>
		/// Returns the description for the action
		/// </summary>
		public override string Text
		{
			get
			{
                return String.Format(LibMessages.AddedPartner, this.spouse.Individual, Individual);
			}
		}
	}
}
