using Genea.AncestryCharts.Creation;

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
	class ReplacePersonAction : Action
	{
		private readonly Person newPerson;
		private RelatedPerson referencePerson;
		private readonly StammbaumTraversion traversion;
		
		/// <summary>
		/// The family tree is passed to the base constructor and also checked against the traversal
		/// so that both operate on the same tree.
		/// </summary>
		public ReplacePersonAction(Person ReplacedPerson, Person ReplacingPerson, FamilyTree FamilyTree, StammbaumTraversion Traversion)
			:base(ReplacedPerson, FamilyTree)
		{
			newPerson = ReplacingPerson;
			traversion = Traversion;
			if (!Traversion.FamilyTree.Equals(FamilyTree))
			{
				throw new System.ArgumentException("the given traversion must operate on the given family tree");
			}
		}

		public override void Execute()
		{
			this.fireBeforeExecutedEvent();
			base.Execute();
			// The removal returns the position the person held, which Execute stores so that Undo
			// can put the original person back in the same place.
			referencePerson = familyTree.PersonEntfernen(Person);
			// The replacement takes over the stored position before the traversal continues from
			// it.
			familyTree.PersonFinden(newPerson, referencePerson);
			traversion.Weiterverfolgen(newPerson);
			this.fireAfterExecutedEvent();
		}

		public override void Undo()
		{
			this.fireBeforeUndoEvent();
			base.Undo();
			RelatedPerson newPersonPosition = familyTree.PersonEntfernen(newPerson);
			// Removing the new person must yield the same position as the original removal;
			// otherwise the tree changed in between and Undo stops with an exception.
			if (!newPersonPosition.Equals(referencePerson))
			{
				throw new InternalException("Die beiden Bezugspersonen müssten eigentlich gleich sein. Unbedingt Code prüfen");
			}
			// Undo requires a prior Execute, since referencePerson is only set there.
			familyTree.PersonFinden(Person, referencePerson);
			traversion.Weiterverfolgen(Person);
			this.fireAfterUndoEvent();
		}

		public override string Text
		{
			get { return string.Format(LibMessages.PersonReplaced, Person.Individual, newPerson.Individual); }
		}
	}
}
