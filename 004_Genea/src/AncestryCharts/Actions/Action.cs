using System;
using Genea;

namespace Genea.AncestryCharts.Actions
{
	/// <summary>
	/// kapselt zeitlich begrenzte Veränderungen am Archiv
	/// </summary>
	public abstract class Action
	{
		/// <summary>
		/// Base for undoable changes to the tree. Executed tracks state so Undo can refuse to run
		/// before Execute; subclasses call base.Execute/base.Undo to keep that flag right.
		/// </summary>
		protected readonly Person person;
		protected readonly FamilyTree familyTree;

		protected readonly int generationNumber;

		private bool executed;

		public event EventHandler BeforeExecuted;

		public event EventHandler AfterExecuted;

		public event EventHandler BeforeUndo;

		public event EventHandler AfterUndo;

		/// <summary>
		/// erstellt eine Aktion für <paramref name="Person"/>
		/// Die Aktion wird weder ausgeführt noch zum Archiv hinzugefügt
		/// </summary>
		/// <param name="Person"></param>
		protected Action(Person Person, FamilyTree FamilyTree)
		{
			person = Person;
			familyTree = FamilyTree;

			executed = false;
		}


		public abstract string Text { get; }

		/// <summary>
		/// führt die Aktion aus
		/// </summary>
		public virtual void Execute()
		{
			// Only sets the flag; subclasses must call this from their override or Undo will
			// throw.
			executed = true;
		}
		/// <summary>
		/// macht die Aktion rückgängig
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// die Aktion wurde noch nicht ausgeführt
		/// </exception>
		public virtual void Undo()
		{
			// Undo before any Execute, or a second Undo in a row, throws here.
			if (!executed)
				throw new InvalidOperationException("Die Aktion wurde noch nicht ausgeführt und kann somit nicht rückgängig gemacht werden");
			
			executed = false;
		}




		/// <summary>
		/// hebt Undo auf - d.h. stellt den vor Undo herrschenden Zustand wieder her
		/// </summary>
		public virtual void Redo()
		{
			// Redo is a plain re-execute, so Execute must be repeatable after an Undo.
			Execute();
		}

		/// <summary>
		/// Hands the person's newest birth or adoption, which now names To as parent, to the
		/// loaded events of To; the old parent's own handler gives it up.
		/// </summary>
		protected void giveChangeParentsEventTo(Individual To)
		{
			foreach (IChangeParents cp in Individual.GetChangeParentsEvents(SortOrder.Descending))
			{
				IndividualEvent e = (IndividualEvent)cp;
				if (To != Individual.UnknownIndividual && !To.Events.ContainsKey(e.Id)) To.Events.Add(e.Id, e);
				return;
			}
		}

		protected Person Person
		{
			get { return person; }
		}

		protected Individual Individual
		{
			get { return person.Individual; }
		}

		public override string ToString()
		{
			return this.Text;
		}
	
		public bool Executed
		{
			get
			{
				return executed;
			}
			protected set
			{
				executed = value;
			}
		}
		protected void fireBeforeExecutedEvent()
		{
			// Reads Individual through person, so person must not be null when events fire.
			System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.BeforeExecuteAction, GetType(), Individual), TraceCategories.Action);

			if (BeforeExecuted != null)
				BeforeExecuted(this, new EventArgs());
		}

		protected void fireAfterExecutedEvent()
		{
			System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.AfterExecuteAction, GetType(), Individual), TraceCategories.Action);

			if (AfterExecuted != null)
				AfterExecuted(this, new EventArgs());
		}

		protected void fireBeforeUndoEvent()
		{
			System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.BeforeUndoAction, GetType(), Individual), TraceCategories.Action);

			if (BeforeUndo != null)
				BeforeUndo(this, new EventArgs());
		}

		protected void fireAfterUndoEvent()
		{
			System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.AfterUndoAction, GetType(), Individual), TraceCategories.Action);

			if (AfterUndo != null)
				AfterUndo(this, new EventArgs());
		}
	}
}
