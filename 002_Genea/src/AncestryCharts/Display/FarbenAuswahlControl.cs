/*
 * A user control that shows a caption, a preview panel filled with the current color, and a button
 * that opens a color dialog. Clicking the button seeds the dialog with the stored color. On OK,
 * the Farbe setter stores the choice, repaints the panel and raises FarbeGaendert. The caption
 * text lives only in the label.
 */
namespace Genea.AncestryCharts.Display
{
	/// <summary>
	/// Steuerelement zur Auswahl einer Farbe mit Beschriftung und Vorschau.
	/// </summary>
	public class FarbenAuswahlControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelBeschriftung;
		private System.Windows.Forms.Panel panelHintergrund;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button buttonFarbeAendern;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FarbenAuswahlControl));
			this.labelBeschriftung = new System.Windows.Forms.Label();
			this.panelHintergrund = new System.Windows.Forms.Panel();
			this.buttonFarbeAendern = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelBeschriftung
			// 
			resources.ApplyResources(this.labelBeschriftung, "labelBeschriftung");
			this.labelBeschriftung.Name = "labelBeschriftung";
			// 
			// panelHintergrund
			// 
			resources.ApplyResources(this.panelHintergrund, "panelHintergrund");
			this.panelHintergrund.Name = "panelHintergrund";
			// 
			// buttonFarbeAendern
			// 
			resources.ApplyResources(this.buttonFarbeAendern, "buttonFarbeAendern");
			this.buttonFarbeAendern.Name = "buttonFarbeAendern";
			this.buttonFarbeAendern.Click += new System.EventHandler(this.buttonFarbeAendern_Click);
			// 
			// FarbenAuswahlControl
			// 
			this.Controls.Add(this.buttonFarbeAendern);
			this.Controls.Add(this.panelHintergrund);
			this.Controls.Add(this.labelBeschriftung);
			this.Name = "FarbenAuswahlControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		// Events
		public event System.EventHandler FarbeGaendert;

		public FarbenAuswahlControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		// Properties
		private System.Drawing.Color farbe;
		public System.Drawing.Color Farbe
		{
			get
			{
				return this.farbe;
			}
			set
			{
				// The field starts as the default Color, so assigning that same value first does
				// nothing, and the panel keeps the color set in InitializeComponent. A repeated
				// value never raises the event.
				if (farbe == value)
				    return;
				this.farbe = value;
				// The panel is repainted before the event fires, so handlers already see the new
				// preview.
				this.panelHintergrund.BackColor = value;
				this.OnFarbeGeaendert();
			}
		}
		
		[System.ComponentModel.Localizable(true)]
		public string Beschriftung
		{
			get
			{
				return this.labelBeschriftung.Text;
			}
			set
			{
				this.labelBeschriftung.Text = value;
			}
		}
		
		// Methods
		protected void OnFarbeGeaendert()
		{
			// With no subscribers the raise is skipped.
			if (this.FarbeGaendert != null)
			{
				this.FarbeGaendert(this, new System.EventArgs());
			}
		}
		
		// Eventhandling Controls
		private void buttonFarbeAendern_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
			cd.Color = this.farbe;
			// A cancelled dialog leaves the color and the panel unchanged.
			if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			    this.Farbe = cd.Color;
		}
		
	}
}
