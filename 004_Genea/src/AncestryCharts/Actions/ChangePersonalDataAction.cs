using Genea.ImExport;

namespace Genea.AncestryCharts.Actions
{
	/// <summary>
	/// Actions that are supposed to be executed by the user (and undone later on)
	/// should encapsulate all necessary code for executing the action as well as
	/// undoing the action.
	/// 
	/// That means that a person action ReChange personal data is told about the
	/// old and the new personal data in the c'tor which makes it magically redoable
	/// and undoable wherever it is called from.
	/// </summary>
	public class ChangePersonalDataAction : Action
	{
		private readonly Individual backupPerson;
		private readonly Individual newData;
		
		/// <summary>
		/// The current individual is cloned now, before any change, so Undo can restore the state
		/// as it was when the action was created.
		/// </summary>
		public ChangePersonalDataAction(Person Person, FamilyTree FamilyTree, Individual NeueDaten)
			:base(Person, FamilyTree)
		{
			newData = NeueDaten;
			backupPerson = Person.Individual.CloneGeneric();
		}

		public override void Execute()
		{
			this.fireBeforeExecutedEvent();
			base.Execute();
			// The new data is copied into the existing individual rather than replacing it, so
			// other references to that object see the change.
			newData.CopyTo(Individual);
			ImExportManager.Manager.SaveIndividual(Individual);
			this.fireAfterExecutedEvent();
		}

		public override void Undo()
		{
			this.fireBeforeUndoEvent();
			base.Undo();
			// Undo copies back the snapshot taken in the constructor and drops the events the edit
			// added; running Execute again adds them anew.
			backupPerson.CopyTo(Individual);
			foreach (long id in new System.Collections.Generic.List<long>(Individual.Events.Keys))
				if (!backupPerson.Events.ContainsKey(id))
				{
					Individual.Events.Remove(id);
					ImExportManager.Manager.DeleteIndividualEvent(id);
				}
			ImExportManager.Manager.SaveIndividual(Individual);
			this.fireAfterUndoEvent();
		}

		public override string Text
		{
			get { return string.Format(LibMessages.ChangedData, Individual); }
		}
	}
}
