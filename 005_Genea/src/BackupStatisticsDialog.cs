/*
 * Shows the counters of a MigrationStatistics run in a fixed-size dialog. Each counter has a
 * caption label and a value label, and all texts, sizes and positions come from the form's
 * resources.
 */
using System.Windows.Forms;
using Genea.Tools.Migration;

namespace Genea
{
	/// <summary>
	/// Zeigt das Ergebnis einer (simulierten) Wiederherstellung oder Migration an.
	/// </summary>
	public class BackupStatisticsDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelIndividuals;
		private System.Windows.Forms.Label labelIndividualEvents;
		private System.Windows.Forms.Label labelIndividualEventsSkipped;
		private System.Windows.Forms.Label labelMultimediaObjects;
		private System.Windows.Forms.Label labelMultimediaLinks;
		private System.Windows.Forms.Label labelIndividualsValue;
		private System.Windows.Forms.Label labelIndividualEventsValue;
		private System.Windows.Forms.Label labelIndividualEventsSkippedValue;
		private System.Windows.Forms.Label labelMultimediaObjectsValue;
		private System.Windows.Forms.Label labelMultimediaLinksValue;
		private System.Windows.Forms.Button buttonOk;

		/// <summary>
		/// Erstellt einen neuen <see cref="BackupStatisticsDialog"/>.
		/// </summary>
		/// <param name="Statistics">Die Zähler des Laufs.</param>
		public BackupStatisticsDialog(MigrationStatistics Statistics)
		{
			// Must run first, because the value labels exist only after it. The counts are copied
			// once and do not follow later changes to Statistics.
			InitializeComponent();

			labelIndividualsValue.Text = Statistics.IndividualsOK.ToString();
			labelIndividualEventsValue.Text = Statistics.IndividualEventsOK.ToString();
			labelIndividualEventsSkippedValue.Text = Statistics.IndividualEventsSkipped.ToString();
			labelMultimediaObjectsValue.Text = Statistics.MultimediaObjectsOK.ToString();
			labelMultimediaLinksValue.Text = Statistics.MultimediaLinksOK.ToString();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Frees the designer container when disposing, then lets Form release the rest.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Creates the controls and applies resources to each. It makes buttonOk both the accept
		/// and the cancel button with DialogResult OK, so Enter, Esc and the button all close the
		/// dialog with OK.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupStatisticsDialog));
			this.labelIndividuals = new System.Windows.Forms.Label();
			this.labelIndividualEvents = new System.Windows.Forms.Label();
			this.labelIndividualEventsSkipped = new System.Windows.Forms.Label();
			this.labelMultimediaObjects = new System.Windows.Forms.Label();
			this.labelMultimediaLinks = new System.Windows.Forms.Label();
			this.labelIndividualsValue = new System.Windows.Forms.Label();
			this.labelIndividualEventsValue = new System.Windows.Forms.Label();
			this.labelIndividualEventsSkippedValue = new System.Windows.Forms.Label();
			this.labelMultimediaObjectsValue = new System.Windows.Forms.Label();
			this.labelMultimediaLinksValue = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			resources.ApplyResources(this.labelIndividuals, "labelIndividuals");
			this.labelIndividuals.Name = "labelIndividuals";
			resources.ApplyResources(this.labelIndividualEvents, "labelIndividualEvents");
			this.labelIndividualEvents.Name = "labelIndividualEvents";
			resources.ApplyResources(this.labelIndividualEventsSkipped, "labelIndividualEventsSkipped");
			this.labelIndividualEventsSkipped.Name = "labelIndividualEventsSkipped";
			resources.ApplyResources(this.labelMultimediaObjects, "labelMultimediaObjects");
			this.labelMultimediaObjects.Name = "labelMultimediaObjects";
			resources.ApplyResources(this.labelMultimediaLinks, "labelMultimediaLinks");
			this.labelMultimediaLinks.Name = "labelMultimediaLinks";
			resources.ApplyResources(this.labelIndividualsValue, "labelIndividualsValue");
			this.labelIndividualsValue.Name = "labelIndividualsValue";
			resources.ApplyResources(this.labelIndividualEventsValue, "labelIndividualEventsValue");
			this.labelIndividualEventsValue.Name = "labelIndividualEventsValue";
			resources.ApplyResources(this.labelIndividualEventsSkippedValue, "labelIndividualEventsSkippedValue");
			this.labelIndividualEventsSkippedValue.Name = "labelIndividualEventsSkippedValue";
			resources.ApplyResources(this.labelMultimediaObjectsValue, "labelMultimediaObjectsValue");
			this.labelMultimediaObjectsValue.Name = "labelMultimediaObjectsValue";
			resources.ApplyResources(this.labelMultimediaLinksValue, "labelMultimediaLinksValue");
			this.labelMultimediaLinksValue.Name = "labelMultimediaLinksValue";
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonOk;
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelMultimediaLinksValue);
			this.Controls.Add(this.labelMultimediaObjectsValue);
			this.Controls.Add(this.labelIndividualEventsSkippedValue);
			this.Controls.Add(this.labelIndividualEventsValue);
			this.Controls.Add(this.labelIndividualsValue);
			this.Controls.Add(this.labelMultimediaLinks);
			this.Controls.Add(this.labelMultimediaObjects);
			this.Controls.Add(this.labelIndividualEventsSkipped);
			this.Controls.Add(this.labelIndividualEvents);
			this.Controls.Add(this.labelIndividuals);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BackupStatisticsDialog";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
