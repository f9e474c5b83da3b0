using System;
using Genea.AncestryCharts.Creation;

namespace Genea.AncestryCharts.Actions
{
	/// <summary>
	/// Removes a person from a family tree.
	/// </summary>
	public class RemovePersonAction : Action
	{
		#region Fields

		private RelatedPerson referencePerson;
		private readonly StammbaumTraversion traversion;

        #endregion

        #region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Person">The person to remove.</param>
		/// <param name="FamilyTree">The family tree where to remove the person from.</param>
		public RemovePersonAction(Person Person, FamilyTree FamilyTree) :
			this(Person, FamilyTree, new StandardTraversion(FamilyTree)) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Person">The person to remove.</param>
		/// <param name="FamilyTree">The family tree where to remove the person from.</param>
		/// <param name="Traversion">The family tree traversion.</param>
		public RemovePersonAction(Person Person, FamilyTree FamilyTree, StammbaumTraversion Traversion) :
			base(Person, FamilyTree)
		{
			traversion = Traversion;
		}

		#endregion

		#region Methods
		
		/// <summary>
		/// Executes this action.
		/// </summary>
		public override void Execute()
		{
			// Before-event, base step, tree change, after-event: listeners see the tree state on
			// either side of the removal.
			fireBeforeExecutedEvent();
			base.Execute();
			// The returned relation is kept so Undo can re-attach the person at the same place.
			referencePerson = familyTree.PersonEntfernen(Person);
			fireAfterExecutedEvent();
		}
		
		/// <summary>
		/// Undoes this action.
		/// </summary>
		public override void Undo()
		{
			fireBeforeUndoEvent();
			base.Undo();
			// The stored relation is inverted before the person is found again, so it is read from
			// the other side.
			referencePerson.RevertRelation(Person);
			familyTree.PersonFinden(Person, referencePerson);
			// Traversal continues from the restored person so the relatives below it come back
			// into the tree.
			traversion.Weiterverfolgen(Person);
			fireAfterUndoEvent();
		}
		#endregion

		#region Properties
		
		/// <summary>
		/// Gets the text of this action.
		/// </summary>
		public override string Text
		{
			get
			{
				return String.Format(LibMessages.RemovedPerson, Individual);
			}
		}

		#endregion
	}
}
