/*
 * A fixed-size dialog whose heading, texts and image all come from the form's resources. Its link
 * starts a mailto target stored in the code, using the "open" verb, through HelpLauncher.Start. OK
 * is the accept button and closes the dialog with DialogResult.OK.
 */
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genea
{
	/// <summary>
	/// ErrorReportDialog.
	/// </summary>
	public class ErrorReportDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBoxFehler;
		private System.Windows.Forms.Label labelUeberschrift;
		private System.Windows.Forms.Label labelText1;
		private System.Windows.Forms.LinkLabel linkLabelText2;
		private System.Windows.Forms.Label labelText3;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Label label1;

		public ErrorReportDialog()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		/// <summary>
		/// The recipient is fixed in code, not taken from resources, so localized builds all share
		/// the same target.
		/// </summary>
		private void linkLabelText2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.FileName = "mailto:developers@mailinglist.example";
			process.StartInfo.Verb = "open";
			Genea.Tools.Help.HelpLauncher.Start(process);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// This only releases the designer container, and only on explicit disposal. The check
			// handles a container that was never created.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorReportDialog));
			this.pictureBoxFehler = new System.Windows.Forms.PictureBox();
			this.labelUeberschrift = new System.Windows.Forms.Label();
			this.labelText1 = new System.Windows.Forms.Label();
			this.linkLabelText2 = new System.Windows.Forms.LinkLabel();
			this.labelText3 = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFehler)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBoxFehler
			// 
			resources.ApplyResources(this.pictureBoxFehler, "pictureBoxFehler");
			this.pictureBoxFehler.Name = "pictureBoxFehler";
			this.pictureBoxFehler.TabStop = false;
			// 
			// labelUeberschrift
			// 
			resources.ApplyResources(this.labelUeberschrift, "labelUeberschrift");
			this.labelUeberschrift.Name = "labelUeberschrift";
			// 
			// labelText1
			// 
			resources.ApplyResources(this.labelText1, "labelText1");
			this.labelText1.Name = "labelText1";
			// 
			// linkLabelText2
			// 
			resources.ApplyResources(this.linkLabelText2, "linkLabelText2");
			this.linkLabelText2.Name = "linkLabelText2";
			this.linkLabelText2.TabStop = true;
			this.linkLabelText2.UseCompatibleTextRendering = true;
			this.linkLabelText2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelText2_LinkClicked);
			// 
			// labelText3
			// 
			resources.ApplyResources(this.labelText3, "labelText3");
			this.labelText3.Name = "labelText3";
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ErrorReportDialog
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelText3);
			this.Controls.Add(this.linkLabelText2);
			this.Controls.Add(this.labelText1);
			this.Controls.Add(this.labelUeberschrift);
			this.Controls.Add(this.pictureBoxFehler);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FehlerberichtDialog";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFehler)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion		
	}
}
