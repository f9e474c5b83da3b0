/*
 * Shows a live status window for a family-tree traversion. It subscribes to the traversion's
 * Started and Finished events and to the tree's NeuePersonGefunden event, and turns each one into
 * label and progress-bar updates. Every setter, and the switch between running and finished,
 * checks InvokeRequired and uses Invoke, so the handlers can be called from a thread other than
 * the UI thread. While the traversion runs, a timer cycles the progress bar. On finish the bar is
 * filled, the timer stops and the cancel button becomes a close button. A user close only hides
 * the window.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Genea.AncestryCharts.Creation
{
	public class StammbaumErstellenStatusDialog : Form
	{
		#region Variablen/Felder/Events

		/// <summary>
		/// The backing fields hold the values that are currently shown, so the getters return them
		/// without reading the labels.
		/// </summary>
		private Individual ausgangsperson;
		private int personenGefunden;
		private int generationen;
		private bool stammbaumErstellenBeendet;
		private int bisJahr;
		/// <summary>
		/// This is the traversion whose events drive the dialog and which the cancel button stops.
		/// </summary>
		private readonly StammbaumTraversion traversion;

		private Label labelAusgangspersonText;
		private Label labelAusgangsperson;
		private Label labelGefundenePersonen;
		private Label labelGefundenePersonenText;
		private Button buttonAbbrechen;

		private readonly Container components = null;
		private Label labelGenerationen;
		private Label labelGenerationenText;
		private Label labelBisText;
		private Label labelBis;
		private System.Timers.Timer timerStatus;
		private ProgressBar progressBar;

		#endregion

		#region Konstruktoren

		public StammbaumErstellenStatusDialog(StammbaumTraversion Traversion)
		{
			this.traversion = Traversion;
			this.traversion.Started += new SimpleEventHandler<StammbaumTraversion, EventArgs>(traversion_TraversionStartet);
			this.traversion.Finished += new SimpleEventHandler<StammbaumTraversion, EventArgs>(traversion_TraversionBeendet);
			this.traversion.FamilyTree.NeuePersonGefunden += new SimpleEventHandler<FamilyTree, PersonGefundenEventArgs>(this.Traversion_NeuePersonGefunden);

			// This call must come before the Ausgangsperson assignment below, because that setter
			// writes into labelAusgangsperson.
			this.InitializeComponent();

			if (this.traversion.FamilyTree.Ausgangsperson == null)
				this.Ausgangsperson = Individual.UnknownIndividual;
			else
				this.Ausgangsperson = this.traversion.FamilyTree.Ausgangsperson.Individual;
		}

		/// <summary>
		/// Unknown persons are ignored. Generations counts only the non-empty levels, so levels
		/// holding 1, 3 and 0 persons give 2. BisJahr keeps the smallest non-zero birth year and
		/// treats 0 as unset: 1890 sets it, 1850 then lowers it, and 1900 or a year of 0 leaves it
		/// alone. The person count is read from the tree, not counted per event.
		/// </summary>
		private void Traversion_NeuePersonGefunden(FamilyTree sender, PersonGefundenEventArgs e)
		{
			if (e.StammbaumPerson == Person.UnknownPerson)
				return;

			int generationen = 0;
			foreach (System.Collections.Generic.Dictionary<long, Person> personen in sender.Ebenen.Values)
				if (personen.Count > 0)
					generationen++;
			this.Generationen = generationen;

			int bisJahr = e.StammbaumPerson.Individual.DateOfBirth.Year;
			if (bisJahr != 0 && (e.StammbaumPerson.Individual.DateOfBirth.Year < this.BisJahr || this.BisJahr == 0))
				this.BisJahr = bisJahr;

			this.PersonenGefunden = sender.Personen.Count;
		}

		/// <summary>
		/// If the form has a parent, it is first moved using the parent's size. It is then brought
		/// to the front and switched to the finished state.
		/// </summary>
		private void traversion_TraversionBeendet(StammbaumTraversion sender, EventArgs e)
		{
			if (this.Parent != null)
				this.Location = new System.Drawing.Point(this.Left + (this.Parent.Width - this.Width) / 2, this.Parent.Top + (this.Parent.Height - this.Height) / 2);

			this.threadSafeActivate();

			this.stammbaumErstellenBeendetFestlegen(true);
		}

		/// <summary>
		/// Invoke blocks the calling thread until Activate has run on the UI thread.
		/// </summary>
		private void threadSafeActivate()
		{
			if (this.InvokeRequired)
				this.Invoke(new StammbaumErstellenStatusDialog.emptyDelegate(() => this.Activate()));
			else
				this.Activate();
		}

		private void traversion_TraversionStartet(StammbaumTraversion sender, EventArgs e)
		{
			this.stammbaumErstellenBeendetFestlegen(false);
		}

		#endregion

		#region Einstellungen/Eigenschaften

		public Individual Ausgangsperson
		{
			get { return this.ausgangsperson; }
			// The value must not be null, because its Name is read to fill the label.
			set
			{
				this.ausgangsperson = value;
				Action<string> fuelleAusgangspersonText = delegate(string Name)
				{
					this.labelAusgangsperson.Text = Name;
				};

				if (this.InvokeRequired)
					this.Invoke(fuelleAusgangspersonText, value.Name.ToString());
				else
					fuelleAusgangspersonText(value.Name.ToString());
			}
		}

		public int PersonenGefunden
		{
			get { return this.personenGefunden; }
			set
			{
				this.personenGefunden = value;
				Action<int> setzePersonenGefunden = delegate(int Count)
				{
					this.labelGefundenePersonen.Text = Count.ToString();
				};

				if (this.InvokeRequired)
					this.Invoke(setzePersonenGefunden, value);
				else
					setzePersonenGefunden(value);
			}
		}

		public int Generationen
		{
			get { return this.generationen; }
			set
			{
				this.generationen = value;
				Action<int> setzeGenerationen = delegate(int Count)
				{
					this.labelGenerationen.Text = Count.ToString();
				};

				if (this.InvokeRequired)
					this.Invoke(setzeGenerationen, value);
				else
					setzeGenerationen(value);
			}
		}

		/// <summary>
		/// A year of 0 is shown as an empty label, which matches the "unset" meaning used in
		/// Traversion_NeuePersonGefunden.
		/// </summary>
		public int BisJahr
		{
			get { return this.bisJahr; }
			set
			{
				this.bisJahr = value;
				Action<int> setzeBis = delegate(int Year)
				{
					this.labelBis.Text = Year == 0 ? "" : Year.ToString();
				};

				if (this.InvokeRequired)
					this.Invoke(setzeBis, value);
				else
					setzeBis(value);
			}
		}

		/// <summary>
		/// The Started and Finished handlers call stammbaumErstellenBeendetFestlegen directly, so
		/// this field changes only through this setter.
		/// </summary>
		public bool StammbaumErstellenBeendet
		{
			get { return this.stammbaumErstellenBeendet; }
			set
			{
				this.stammbaumErstellenBeendet = value;
				Action<bool> stammbaumErstellenBeendetFestlegen = this.stammbaumErstellenBeendetFestlegen;
				if (this.InvokeRequired)
					this.Invoke(stammbaumErstellenBeendetFestlegen, value);
				else
					stammbaumErstellenBeendetFestlegen(value);
			}
		}

		/// <summary>
		/// This method moves itself onto the UI thread. When finished, the button reads Close and
		/// returns OK, and the bar is full. When started, the button reads Cancel and returns
		/// Abort, and the bar is empty. The timer runs only while the traversion is not finished. A
		/// NullReferenceException raised while doing this is swallowed.
		/// </summary>
		private void stammbaumErstellenBeendetFestlegen(bool Beendet)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Action<bool>(this.stammbaumErstellenBeendetFestlegen), Beendet);
				return;
			}

			try
			{
				if (Beendet)
				{
					this.Text = Messages.CreatingFamilyTreeFinished;
					this.buttonAbbrechen.Text = Messages.Close;
					this.buttonAbbrechen.DialogResult = DialogResult.OK;
					this.progressBar.Value = this.progressBar.Maximum;
				}
				else
				{
					this.Text = Messages.CreatingFamilyTree;
					this.buttonAbbrechen.Text = Messages.Cancel;
					this.buttonAbbrechen.DialogResult = DialogResult.Abort;
					this.progressBar.Value = this.progressBar.Minimum;
				}
				this.timerStatus.Enabled = !Beendet;
			}
			catch (NullReferenceException)
			{
			}
		}

		#endregion

		/// <summary>
		/// The traversion is cancelled even when the button already reads Close. The form is
		/// hidden, not closed, so it can be shown again.
		/// </summary>
		private void buttonAbbrechen_Click(object sender, EventArgs e)
		{
			this.traversion.Cancel();
			this.timerStatus.Stop();
			this.Visible = false;
		}

		/// <summary>
		/// Closed by the user, the dialog is only hidden, so Family tree > Status shows it again.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Visible = false;
			}
			base.OnFormClosing(e);
		}

		/// <summary>
		/// Because SynchronizingObject is the form, this handler runs on the UI thread. The modulo
		/// wraps the value: with Maximum 100, the value 99 becomes 0, so the bar never stays full
		/// while running.
		/// </summary>
		private void timerStatus_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			this.progressBar.Value = (this.progressBar.Value + 1) % this.progressBar.Maximum;
		}

		#region Windows-Code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StammbaumErstellenStatusDialog));
			this.labelAusgangspersonText = new System.Windows.Forms.Label();
			this.labelAusgangsperson = new System.Windows.Forms.Label();
			this.labelGenerationen = new System.Windows.Forms.Label();
			this.labelGefundenePersonen = new System.Windows.Forms.Label();
			this.labelGenerationenText = new System.Windows.Forms.Label();
			this.labelGefundenePersonenText = new System.Windows.Forms.Label();
			this.buttonAbbrechen = new System.Windows.Forms.Button();
			this.labelBisText = new System.Windows.Forms.Label();
			this.labelBis = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.timerStatus = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.timerStatus)).BeginInit();
			this.SuspendLayout();
			// 
			// labelAusgangspersonText
			// 
			resources.ApplyResources(this.labelAusgangspersonText, "labelAusgangspersonText");
			this.labelAusgangspersonText.Name = "labelAusgangspersonText";
			// 
			// labelAusgangsperson
			// 
			resources.ApplyResources(this.labelAusgangsperson, "labelAusgangsperson");
			this.labelAusgangsperson.Name = "labelAusgangsperson";
			// 
			// labelGenerationen
			// 
			resources.ApplyResources(this.labelGenerationen, "labelGenerationen");
			this.labelGenerationen.Name = "labelGenerationen";
			// 
			// labelGefundenePersonen
			// 
			resources.ApplyResources(this.labelGefundenePersonen, "labelGefundenePersonen");
			this.labelGefundenePersonen.Name = "labelGefundenePersonen";
			// 
			// labelGenerationenText
			// 
			resources.ApplyResources(this.labelGenerationenText, "labelGenerationenText");
			this.labelGenerationenText.Name = "labelGenerationenText";
			// 
			// labelGefundenePersonenText
			// 
			resources.ApplyResources(this.labelGefundenePersonenText, "labelGefundenePersonenText");
			this.labelGefundenePersonenText.Name = "labelGefundenePersonenText";
			// 
			// buttonAbbrechen
			// 
			this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Abort;
			resources.ApplyResources(this.buttonAbbrechen, "buttonAbbrechen");
			this.buttonAbbrechen.Name = "buttonAbbrechen";
			this.buttonAbbrechen.Click += new System.EventHandler(this.buttonAbbrechen_Click);
			// 
			// labelBisText
			// 
			resources.ApplyResources(this.labelBisText, "labelBisText");
			this.labelBisText.Name = "labelBisText";
			// 
			// labelBis
			// 
			resources.ApplyResources(this.labelBis, "labelBis");
			this.labelBis.Name = "labelBis";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// timerStatus
			// 
			this.timerStatus.Enabled = true;
			this.timerStatus.SynchronizingObject = this;
			this.timerStatus.Elapsed += new System.Timers.ElapsedEventHandler(this.timerStatus_Elapsed);
			// 
			// StammbaumErstellenStatusDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.labelBis);
			this.Controls.Add(this.buttonAbbrechen);
			this.Controls.Add(this.labelGefundenePersonen);
			this.Controls.Add(this.labelGenerationen);
			this.Controls.Add(this.labelAusgangsperson);
			this.Controls.Add(this.labelBisText);
			this.Controls.Add(this.labelGefundenePersonenText);
			this.Controls.Add(this.labelGenerationenText);
			this.Controls.Add(this.labelAusgangspersonText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StammbaumErstellenStatusDialog";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.timerStatus)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// This parameterless delegate lets threadSafeActivate pass its Activate lambda to Invoke.
		/// </summary>
		private delegate void emptyDelegate();
		#endregion
	}
}
