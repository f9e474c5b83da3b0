using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Genea.AncestryCharts.Creation
{
	/// <summary>
	/// Basisklasse für Routinen zum Stammbaum-Durchwandern
	/// </summary>
	public abstract class StammbaumTraversion
	{
		/// <summary>
		/// Gibt den konstanten Timeout, nach dem der Thread abgeschossen wird, zurück
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		private static readonly int threadKillTimeout = 500;

		/// <summary>
		/// Ereignis, das ausgelöst wird, wenn die Traversion startet
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		private event SimpleEventHandler<StammbaumTraversion, EventArgs> started;
		/// <summary>
		/// Ereignis, das ausgelöst wird, wenn die Traversion stoppt
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		private event SimpleEventHandler<StammbaumTraversion, EventArgs> finished;

		/// <summary>
		/// Ereignis, das ausgelöst wird, wenn die Traversion startet
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		public event SimpleEventHandler<StammbaumTraversion, EventArgs> Started
		{
			add { started += value; }
			remove { started -= value; }
		}
		/// <summary>
		/// Ereignis, das ausgelöst wird, wenn die Traversion stoppt
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		public event SimpleEventHandler<StammbaumTraversion, EventArgs> Finished
		{
			add { finished += value; }
			remove { finished -= value; }
		}


		/// <summary>
		/// Der Thread, in dem die Traversion aktuell ausgeführt wird
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		private Thread workerThread;

		/// <summary>
		/// Gibt den Namen des Threads des Algorithmus zurück <b>(abstract)</b>
		/// </summary>
		/// <value>Der Threadname</value>
		/// <remarks>Seit 1.1.0</remarks>
		public abstract string ThreadName { get; }



		/// <summary>
		/// Starten der Traversion im Thread <b>(abstract, protected)</b>
		/// </summary>
		/// <param name="Person">Die Person, von der aus die Traversion startet</param>
		/// <remarks>Seit 1.1.0</remarks>
		protected abstract void startThread(object Person);

		/// <summary>
		/// Der zu durchwandernde Familienstammbaum
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		private readonly FamilyTree familyTree;

		/// <summary>
		/// Dictionary der bisher analysierten Personen
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		protected Dictionary<long, Person> analysiertePersonen;

		/// <summary>
		/// Erstellt eine neue Instanz der StammbaumTraversion - Klasse
		/// </summary>
		/// <param name="Tree">Der zu traversierende Stammbaum</param>
		/// <remarks>Seit 1.1.0</remarks>
		protected StammbaumTraversion(FamilyTree Tree)
		{
			// The tree is fixed for this instance's lifetime.
			familyTree = Tree;

			// Calls the abstract ThreadName from the base constructor, so a derived class must not
			// rely on its own constructor having run there.
			workerThread = new Thread(
				new ParameterizedThreadStart(this.startThread));
			workerThread.Name = ThreadName;

			analysiertePersonen = new Dictionary<long, Person>();
		}

		/// <summary>
		/// Durchwandert den Stammbaum von <paramref name="Person"/> aus
		/// </summary>
		/// <param name="Person">Die Person, von der aus diese StammbaumTraversion den Stammbaum durchlaufen soll</param>
		/// <remarks>Seit 1.1.0</remarks>
		public void Weiterverfolgen(Person Person)
		{
			Trace.WriteLine(string.Format(LogMessages.TraversionTracePerson,
				this, FamilyTree, Person),
				TraceCategories.Traversion);

			// A running traversal gets threadKillTimeout (500 ms) to finish; after that it is
			// aborted and awaited until it has really ended.
			if (workerThread.IsAlive)
			{
				if (!workerThread.Join(threadKillTimeout))
				{
					workerThread.Abort();
					workerThread.Join();
				}
			}

			// A new thread is needed every time because a thread can be started only once; this
			// one gets no name, unlike the first.
			workerThread = new Thread(
				new ParameterizedThreadStart(startThread));
			workerThread.Start(Person);
		}

		/// <summary>
		/// Bricht die durch <see cref="Weiterverfolgen"/> angestoßene Traversion dieses Stammbaums ab
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		public void Cancel()
		{
			Trace.WriteLine(string.Format(LogMessages.TraversionCancel, this, FamilyTree), TraceCategories.Traversion);

			if (workerThread.IsAlive)
			{
				// Aborting and then joining makes Cancel wait until the thread has really ended,
				// so IsRunning is false afterwards.
				workerThread.Abort();
				workerThread.Join();
			}

			Trace.WriteLine(string.Format(LogMessages.TraversionCanceled, this, FamilyTree), TraceCategories.Traversion);
		}
		/// <summary>
		/// Der Stammbaum, der durchwandert wird
		/// </summary>
		/// <value>Der Stammbaum</value>
		/// <remarks>Seit 1.1.0</remarks>
		public FamilyTree FamilyTree
		{
			get { return familyTree; }
		}

		/// <summary>
		/// Gibt ein Wert zurück, der angibt, ob der Algorithmus aktuell ausgeführt wird
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		public bool IsRunning
		{
			get { return workerThread.IsAlive; }
		}

		/// <summary>
		/// Löst das <see cref="Started"/> - Ereignis aus
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		protected void fireStartedEvent()
		{
			Trace.WriteLine(string.Format(LogMessages.TraversionStart,
				this, FamilyTree), TraceCategories.Traversion);

			// Handlers run on the traversal thread, so Windows Forms handlers must marshal to the
			// UI thread themselves.
			if (started != null)
				started(this, new EventArgs());
		}

		/// <summary>
		/// Löst das <see cref="Finished"/> - Ereignis aus
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		protected void fireFinishedEvent()
		{
			Trace.WriteLine(string.Format(LogMessages.TraversionFinish,
				this, FamilyTree), TraceCategories.Traversion);

			if (finished != null)
				finished(this, new EventArgs());
		}

		/// <summary>
		/// Gibt den Namen des Threads zurück
		/// </summary>
		/// <returns><see cref="ThreadName"/></returns>
		/// <remarks>Seit 1.1.0</remarks>
		public override string ToString()
		{
			return ThreadName;
		}
	}

	/// <summary>
	/// Stellt Daten bezüglich des Events für eine während der Durchwanderung gefundenen Person zur Verfügung
	/// </summary>
	/// <remarks>Seit 1.1.0</remarks>
	public class PersonGefundenEventArgs : EventArgs
	{
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="PersonGefundenEventArgs"/> - Klasse
		/// </summary>
		/// <param name="StammbaumPerson">Die im Stammbaum schon existierende Person</param>
		/// <param name="Bezugsperson">Die Bezugsperson (Kind, Ehemann, Ehefrau), die während der Durchwanderung gefunden wurde</param>
		/// <remarks>Seit 1.1.0</remarks>
		public PersonGefundenEventArgs(Person StammbaumPerson, RelatedPerson Bezugsperson)
		{
			// Only StammbaumPerson can be replaced later by a handler; Bezugsperson is fixed here.
			stammbaumPerson = StammbaumPerson;
			bezugsperson = Bezugsperson;
		}

		/// <summary>
		/// Die im Stammbaum schon existierende Person
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		private Person stammbaumPerson;
		/// <summary>
		/// Die Bezugsperson (Kind, Ehemann, Ehefrau), die während der Durchwanderung gefunden wurde
		/// </summary>
		/// <remarks>Seit 1.1.0</remarks>
		private readonly RelatedPerson bezugsperson;

		/// <summary>
		/// Gibt die im Stammbaum schon existierende Person zurück oder setzt sie
		/// </summary>
		/// <value>Die im Stammbaum schon existierende Person</value>
		/// <remarks>Seit 1.1.0</remarks>
		public Person StammbaumPerson
		{
			get { return stammbaumPerson; }
			set { stammbaumPerson = value; }
		}
		/// <summary>
		/// Gibt die Bezugsperson (Kind, Ehemann, Ehefrau) zurück, die während der Durchwanderung gefunden wurde
		/// </summary>
		/// <value>Die Bezugsperson (Kind, Ehemann, Ehefrau)</value>
		/// <remarks>Seit 1.1.0</remarks>
		public RelatedPerson Bezugsperson
		{
			get { return bezugsperson; }
		}

	}
}
