/*
 * Groups three color pickers, for background, lines and text, and passes a change in any of them
 * on as a single FarbeGeaendert event. The three color properties hold no state of their own: each
 * one reads and writes its picker's Farbe directly.
 */
namespace Genea.AncestryCharts.Display
{
	/// <summary>
	/// Steuerelement zur Auswahl der Hintergrund-, Linien- und Textfarbe eines Kästchens.
	/// </summary>
	public class KaestchenFarbenAuswahlControl : System.Windows.Forms.UserControl
	{
		private FarbenAuswahlControl farbenAuswahlControlHintergrund;
		private FarbenAuswahlControl farbenAuswahlControlLinien;
		private FarbenAuswahlControl farbenAuswahlControlText;

		// Events
		public event System.EventHandler FarbeGeaendert;

		public KaestchenFarbenAuswahlControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KaestchenFarbenAuswahlControl));
			this.farbenAuswahlControlHintergrund = new FarbenAuswahlControl();
			this.farbenAuswahlControlLinien = new FarbenAuswahlControl();
			this.farbenAuswahlControlText = new FarbenAuswahlControl();
			this.SuspendLayout();
			// 
			// farbenAuswahlControlHintergrund
			// 
			resources.ApplyResources(this.farbenAuswahlControlHintergrund, "farbenAuswahlControlHintergrund");
			this.farbenAuswahlControlHintergrund.Name = "farbenAuswahlControlHintergrund";
			this.farbenAuswahlControlHintergrund.FarbeGaendert += new System.EventHandler(this.farbenAuswahlControl_FarbeGaendert);
			// 
			// farbenAuswahlControlLinien
			// 
			resources.ApplyResources(this.farbenAuswahlControlLinien, "farbenAuswahlControlLinien");
			this.farbenAuswahlControlLinien.Name = "farbenAuswahlControlLinien";
			this.farbenAuswahlControlLinien.FarbeGaendert += new System.EventHandler(this.farbenAuswahlControl_FarbeGaendert);
			// 
			// farbenAuswahlControlText
			// 
			resources.ApplyResources(this.farbenAuswahlControlText, "farbenAuswahlControlText");
			this.farbenAuswahlControlText.Name = "farbenAuswahlControlText";
			this.farbenAuswahlControlText.FarbeGaendert += new System.EventHandler(this.farbenAuswahlControl_FarbeGaendert);
			// 
			// KaestchenFarbenAuswahlControl
			// 
			this.Controls.Add(this.farbenAuswahlControlText);
			this.Controls.Add(this.farbenAuswahlControlLinien);
			this.Controls.Add(this.farbenAuswahlControlHintergrund);
			this.Name = "KaestchenFarbenAuswahlControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}

		// Properties
		public System.Drawing.Color Hintergrundfarbe
		{
			get { return this.farbenAuswahlControlHintergrund.Farbe; }
			set { this.farbenAuswahlControlHintergrund.Farbe = value; }
		}

		public System.Drawing.Color Linienfarbe
		{
			get { return this.farbenAuswahlControlLinien.Farbe; }
			set { this.farbenAuswahlControlLinien.Farbe = value; }
		}

		public System.Drawing.Color Textfarbe
		{
			get { return this.farbenAuswahlControlText.Farbe; }
			set { this.farbenAuswahlControlText.Farbe = value; }
		}

		// Methods
		protected void OnFarbeGeaendert()
		{
			// Without subscribers the event is null, so it is raised only when someone listens.
			if (this.FarbeGeaendert != null)
			{
				this.FarbeGeaendert(this, new System.EventArgs());
			}
		}

		// Eventhandling Controls
		private void farbenAuswahlControl_FarbeGaendert(object sender, System.EventArgs e)
		{
			// One handler serves all three pickers and drops the sender, so listeners read the
			// three properties to see the current colors.
			this.OnFarbeGeaendert();
		}
	}
}
