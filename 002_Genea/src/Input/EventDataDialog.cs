using System.Diagnostics;
using System.Windows.Forms;
using Genea.ImExport;
using Genea.Tools.Settings;

namespace Genea.Input
{
	/// <summary>
	/// Basis der Dialoge zum Erfassen und Bearbeiten eines Ereignisses.
	/// </summary>
	public abstract class EventDataDialog : InputAssistance.InputAssistedDialog
	{
		/// <summary>
		/// Die Person, für die das Ereignis im Personendialog erfasst wird, oder null.
		/// </summary>
		private Individual usedIndividual;
		private bool suppressDuplicateNumberQuestion;

		/// <summary>
		/// In insert mode the next number is filled in here, before the derived dialog copies it
		/// into its new event.
		/// </summary>
		protected EventDataDialog(bool InsertMode)
			: base(InsertMode)
		{
			if (InsertMode)
			{
				getNumber(SettingsPaths.NumberEvent);
			}
		}

		/// <summary>
		/// Ein neues Ereignis aus den Werten der Controls.
		/// </summary>
		public abstract IndividualEvent DialogData { get; set; }

		/// <summary>
		/// Das gespeicherte (zu speichernde) Ereignis.
		/// </summary>
		public abstract IndividualEvent DialogObject { get; }

		/// <summary>
		/// Die Person des Personendialogs, zu dem das Ereignis hinzugefügt wird.
		/// </summary>
		public virtual Individual UsedIndividual
		{
			get { return usedIndividual; }
			set { usedIndividual = value; }
		}

		/// <summary>
		/// Sperrt die Auswahl der gegebenen Person.
		/// </summary>
		public abstract void LockIndividualSelection(Individual Indi);

		/// <summary>
		/// Unterdrückt die Frage nach einer doppelten Nummer.
		/// </summary>
		public bool SuppressDuplicateNumberQuestion
		{
			get { return suppressDuplicateNumberQuestion; }
			set { suppressDuplicateNumberQuestion = value; }
		}

		public override long ObjectId
		{
			get { return DialogObject.Id; }
		}

		public override MultimediaLinkType MultimediaLinkTarget
		{
			get { return MultimediaLinkType.IndividualEvent; }
		}

		public override bool DataChanged()
		{
			return !DialogData.Equals(DialogObject) || base.DataChanged();
		}

		/// <summary>
		/// The person of the person dialog, not yet stored, is offered in the search.
		/// </summary>
		protected void selectPersonControl_BeforeSelectPerson(object sender, PersonEventArgs e)
		{
			if (UsedIndividual != null)
			{
				e.PreAddedIndividuals.Add(UsedIndividual);
			}
		}

		/// <summary>
		/// A duplicate number stops saving only if the user answers No.
		/// </summary>
		protected override bool canSave()
		{
			if (!base.canSave())
				return false;

			if (!SuppressDuplicateNumberQuestion && !checkForDoubleNumber()
			    && MessageBox.Show(Messages.DuplicateNumberIndividual, Messages.DuplicateNumberIndividualTitle,
			                       MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
				return false;

			return true;
		}

		/// <summary>
		/// Checks whether another event has the number that has been entered.
		/// </summary>
		private bool checkForDoubleNumber()
		{
			if (string.IsNullOrEmpty(Number)) return true;
			if (!InsertMode && DialogObject.Number.Equals(Number)) return true;

			UntypedEvent searchEvent = new UntypedEvent();
			searchEvent.Number = Number;
			return ImExportManager.Manager.GetSimilarIndividualEventCount(searchEvent, EntryPoint.MainImExporterIndex) == 0;
		}

		/// <summary>
		/// The entered data goes into the event object. An event entered for a person of the person
		/// dialog joins that person's events and is saved with the person; any other is saved now.
		/// </summary>
		protected override void save()
		{
			Trace.WriteLine(LogMessages.SavingEvent, ClientTraceCategories.Dialogs);
			DialogData.CopyTo(DialogObject);

			if (UsedIndividual != null)
			{
				DialogObject.ReplaceIndividual(UsedIndividual, UsedIndividual.IndividualObject);
				UsedIndividual.Events.Add(DialogObject.Id, DialogObject);
			}
			else if (SaveAutomatically)
			{
				if (DialogObject.Id != 0)
					ImExportManager.Manager.SaveIndividualEvent(DialogObject);
				else
					ImExportManager.Manager.SaveIndividualEvent(DialogObject, EntryPoint.MainImExporterIndex);

				// The persons of the event, possibly already loaded with their events, know it from
				// now on: those it belongs to (as their loading finds it), not officiants or witnesses.
				foreach (Individual participant in DialogObject.Participants)
				{
					if (participant != Individual.UnknownIndividual && DialogObject.IsActiveParticipant(participant) && !participant.Events.ContainsKey(DialogObject.Id))
						participant.Events.Add(DialogObject.Id, DialogObject);
				}
			}

			saveNumber(SettingsPaths.NumberEvent);
			Trace.WriteLine(string.Format(LogMessages.SavedEvent, DialogObject.Id), ClientTraceCategories.Dialogs);

			base.save();
		}
	}
}
