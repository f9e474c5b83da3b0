using System;
using System.Diagnostics;
using System.Windows.Forms;
using Genea.ImExport;
using Genea.Input;

namespace Genea.InputAssistance
{
	/// <summary>
	/// Datendialog, dessen Eintrag mit dem Bild der Eingabehilfe verknüpft werden kann.
	/// </summary>
	public class InputAssistedDialog : DataDialog
	{
		protected BildverknuepfungsControl bildverknuepfungsControl;

		/// <summary>
		/// Die beim Öffnen geladene Verknüpfung, oder null.
		/// </summary>
		private MultimediaLink multimediaLink;

		public InputAssistedDialog(bool InsertMode)
			: base(InsertMode)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.bildverknuepfungsControl = new BildverknuepfungsControl();
			this.SuspendLayout();
			// 
			// bildverknuepfungsControl
			// 
			this.bildverknuepfungsControl.Name = "bildverknuepfungsControl";
			// 
			// InputAssistedDialog
			// 
			this.Controls.Add(this.bildverknuepfungsControl);
			this.Name = "InputAssistedDialog";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Die Art des Datensatzes, mit dem das Bild verknüpft wird.
		/// </summary>
		public virtual MultimediaLinkType MultimediaLinkTarget
		{
			get { return MultimediaLinkType.Unknown; }
		}

		/// <summary>
		/// In edit mode the image linked to the entry is shown in the input assistance.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!InsertMode && ObjectId != 0)
			{
				MultimediaLink search = new MultimediaLink(MultimediaLinkTarget, ObjectId, 0);
				DataStores store = MultimediaLinkTarget == MultimediaLinkType.Individual ? DataStores.Individuals : DataStores.IndividualEvents;
				foreach (MultimediaLink link in ImExportManager.Manager.LoadSimilarMultimediaLinks(search, store, ObjectId))
				{
					multimediaLink = link;
					bildverknuepfungsControl.BildAnzeigen(link.MultimediaId);
					break;
				}
			}
		}

		/// <summary>
		/// A link needs a page that is stored, so with an unsaved page nothing is saved.
		/// </summary>
		protected override bool canSave()
		{
			if (bildverknuepfungsControl.VerweisSpeichernGewaehlt && InputAssistanceForm.GlobaleInstanz.FormData.Id == 0)
			{
				MessageBox.Show(Messages.SaveImageBeforeLinking, Messages.SaveImageBeforeMovingTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			return base.canSave();
		}

		/// <summary>
		/// Runs after the derived dialog has saved its entry, so ObjectId is known. A chosen link
		/// is created or pointed at the image now shown; an unchosen one is deleted.
		/// </summary>
		protected override void save()
		{
			base.save();
			if (bildverknuepfungsControl.VerweisSpeichernGewaehlt)
			{
				long multimediaId = InputAssistanceForm.GlobaleInstanz.FormData.Id;
				if (multimediaLink == null)
				{
					Trace.WriteLine(string.Format(LogMessages.CreatingMultimediaLink, multimediaId, ObjectId), ClientTraceCategories.InputAssistance);
					multimediaLink = new MultimediaLink(MultimediaLinkTarget, ObjectId, multimediaId);
					ImExportManager.Manager.SaveMultimediaLinkFallback(multimediaLink, EntryPoint.MainImExporterIndex);
					Trace.WriteLine(string.Format(LogMessages.CreatingMultimediaLinkFinished, multimediaId, ObjectId), ClientTraceCategories.InputAssistance);
				}
				else if (multimediaLink.MultimediaId != multimediaId)
				{
					Trace.WriteLine(string.Format(LogMessages.UpdatingMultimediaLink, ObjectId, multimediaId), ClientTraceCategories.InputAssistance);
					multimediaLink.MultimediaId = multimediaId;
					ImExportManager.Manager.SaveMultimediaLink(multimediaLink);
				}
			}
			else if (multimediaLink != null)
			{
				Trace.WriteLine(string.Format(LogMessages.DeletingMultimediaLink, multimediaLink.MultimediaId), ClientTraceCategories.InputAssistance);
				ImExportManager.Manager.DeleteMultimediaLink(multimediaLink.Id);
				multimediaLink = null;
			}
		}
	}
}
