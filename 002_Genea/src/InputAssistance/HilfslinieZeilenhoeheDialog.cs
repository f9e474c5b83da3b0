/*
 * A fixed-size modal dialog for entering a whole-number row height from 1 to 9999; its OK and
 * Cancel buttons set the dialog result, and callers preset or read the value through Zeilenhoehe,
 * while texts and layout come from the form's resources.
 */
using System.Windows.Forms;

namespace Genea.InputAssistance
{
	public class HilfslinieZeilenhoeheDialog : Form
	{
		public HilfslinieZeilenhoeheDialog()
		{
			InitializeComponent();
		}

		public int Zeilenhoehe
		{
			get { return (int)numericUpDownZeilenhoehe.Value; }
			// NumericUpDown throws ArgumentOutOfRangeException rather than clamping when given a
			// value outside 1 to 9999.
			set { numericUpDownZeilenhoehe.Value = value; }
		}

		/// <summary>
		/// Release the resources used by the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Initialize the component.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HilfslinieZeilenhoeheDialog));
			buttonOk = new System.Windows.Forms.Button();
			buttonAbbrechen = new System.Windows.Forms.Button();
			numericUpDownZeilenhoehe = new System.Windows.Forms.NumericUpDown();
			labelZeilenhöhe = new System.Windows.Forms.Label();
			labelTipp = new System.Windows.Forms.Label();
			groupBoxTipp = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(numericUpDownZeilenhoehe)).BeginInit();
			groupBoxTipp.SuspendLayout();
			this.SuspendLayout();
			buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(buttonOk, "buttonOk");
			buttonOk.Name = "buttonOk";
			buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(buttonAbbrechen, "buttonAbbrechen");
			buttonAbbrechen.Name = "buttonAbbrechen";
			resources.ApplyResources(numericUpDownZeilenhoehe, "numericUpDownZeilenhoehe");
			numericUpDownZeilenhoehe.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			numericUpDownZeilenhoehe.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			numericUpDownZeilenhoehe.Name = "numericUpDownZeilenhoehe";
			numericUpDownZeilenhoehe.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			resources.ApplyResources(labelZeilenhöhe, "labelZeilenhöhe");
			labelZeilenhöhe.Name = "labelZeilenhöhe";
			resources.ApplyResources(labelTipp, "labelTipp");
			labelTipp.Name = "labelTipp";
			groupBoxTipp.Controls.Add(this.labelTipp);
			resources.ApplyResources(groupBoxTipp, "groupBoxTipp");
			groupBoxTipp.Name = "groupBoxTipp";
			groupBoxTipp.TabStop = false;
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonAbbrechen;
			this.Controls.Add(this.groupBoxTipp);
			this.Controls.Add(this.numericUpDownZeilenhoehe);
			this.Controls.Add(this.buttonAbbrechen);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelZeilenhöhe);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HilfslinieZeilenhoeheDialog";
			((System.ComponentModel.ISupportInitialize)(numericUpDownZeilenhoehe)).EndInit();
			groupBoxTipp.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Label labelZeilenhöhe;
		private Label labelTipp;
		private Button buttonOk;
		private Button buttonAbbrechen;
		private NumericUpDown numericUpDownZeilenhoehe;
		private GroupBox groupBoxTipp;
		private System.ComponentModel.Container components;
	}
}
