using System;
using System.Collections.Generic;
using Genea;
using Genea.AncestryCharts.Actions;
using Genea.AncestryCharts.Creation;

namespace Genea.AncestryCharts.Actions
{
	public abstract class TraceFamilyTreeAction : Action
	{
		/// <summary>
		/// the persons that have been found during trace action
		/// </summary>
		private List<Person> foundPersons;

		protected ElementOptions newOptions;
		protected ElementOptions oldOptions;

		private SimpleEventHandler<StammbaumTraversion, EventArgs> traversionFinishedHandler;
		
		private StammbaumTraversion traversion;

		private SimpleEventHandler<FamilyTree, PersonGefundenEventArgs> personFoundHandler;

		/// <summary>
		/// Both option fields start as the person's current options. newOptions is changed by
		/// subclasses before Execute applies it.
		/// </summary>
		public TraceFamilyTreeAction(Person Person, FamilyTree FamilyTree, StammbaumTraversion Traversion) : base(Person, FamilyTree)
		{
			this.foundPersons = new List<Person>();
			
			this.traversion = Traversion;
			
			newOptions = person.ElementOptions;
			oldOptions = person.ElementOptions;
	
			traversionFinishedHandler = new SimpleEventHandler<StammbaumTraversion, EventArgs>(this.traversion_TraversionBeendet);
			personFoundHandler = new SimpleEventHandler<FamilyTree, PersonGefundenEventArgs>(this.traversion_NewPersonFound);

			//check for illegal arguments
			if (!this.traversion.FamilyTree.Equals(FamilyTree))
				throw new ArgumentException("the given traversion must operate on the given family tree");

		}

		/// <summary>
		/// runs the trace and queues every found person to the foundPersons list
		/// </summary>
		public override void Execute()
		{
			this.fireBeforeExecutedEvent();

			// Clears persons from an earlier run so a Redo does not remove them twice on the next
			// Undo.
			foundPersons.Clear();

			// Subscribed before the trace starts so every person it adds is recorded.
			familyTree.NeuePersonGefunden += this.personFoundHandler;
			
			base.Execute();

			this.person.ElementOptions = newOptions;
		
			this.traversion.Weiterverfolgen(this.person);

			// Subscribed only after Weiterverfolgen returns, so a running earlier trace that ends in
			// that call does not detach this one; a trace that has already ended detaches here.
			this.traversion.Finished += this.traversionFinishedHandler;
			if (!this.traversion.IsRunning)
				this.traversion_TraversionBeendet(this.traversion, EventArgs.Empty);
		
			this.fireAfterExecutedEvent();
		}

		private void traversion_TraversionBeendet(object sender, EventArgs e)
		{
			// Detaches both handlers so later traces by other actions are not recorded here.
			this.familyTree.NeuePersonGefunden -= this.personFoundHandler;

			traversion.Finished -= this.traversionFinishedHandler;
		}

		public override void Undo()
		{
			this.fireBeforeUndoEvent();

			base.Undo();

			person.ElementOptions = oldOptions;

			// Removes persons in reverse order of discovery, latest additions first.
			foundPersons.Reverse();
			foreach (Person foundPerson in foundPersons)
				familyTree.PersonEntfernen(foundPerson);
			foundPersons.Clear();

			this.fireAfterUndoEvent();
		}

		private void traversion_NewPersonFound(object sender, PersonGefundenEventArgs e)
		{
			foundPersons.Add(e.StammbaumPerson);
		}
	}
}
