/*
 * Shows an error message in a borderless, read-only text box, together with a window title and a
 * link to a help page. The constructor stores the help location, and a click on the link passes it
 * unchanged to HelpLauncher.OpenPage. OK is both the accept and cancel button, so Enter and Escape
 * both close the dialog with DialogResult.OK.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Genea.Tools.Help;

namespace Genea
{
	/// <summary>
	/// Stellt einen Fehler in Form einer Nachricht mit einem Link auf die Hilfe dar
	/// </summary>
	public class HyperlinkMessageBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept from the constructor until the link is clicked. It is never checked for null or
		/// empty here.
		/// </summary>
		private string helpPage;


		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBoxFehler;
		private System.Windows.Forms.LinkLabel linkLabelFurhterHelp;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.TextBox textBoxMessage;
		/// <summary>
		/// Erstellt einen neuen <see cref="HyperlinkMessageBox"/>.
		/// </summary>
		/// <param name="Message">Die Fehlernachricht.</param>
		/// <param name="Title">Der Fenstertitel.</param>
		/// <param name="LinkLocation">Die Ressource im Hilfesystem ("LocalLinkFiles").</param>
		public HyperlinkMessageBox(string Message, string Title, string LinkLocation)
		{
			InitializeComponent();

			textBoxMessage.Text = Message;
			// This is set after InitializeComponent, so it replaces any title that ApplyResources
			// put on the form.
			this.Text = Title;
			helpPage = LinkLocation;
		}

		private void linkLabelFurhterHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The location goes to the help system exactly as the caller passed it.
			HelpLauncher.OpenPage(helpPage);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperlinkMessageBox));
			this.pictureBoxFehler = new System.Windows.Forms.PictureBox();
			this.linkLabelFurhterHelp = new System.Windows.Forms.LinkLabel();
			this.buttonOk = new System.Windows.Forms.Button();
			this.textBoxMessage = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFehler)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBoxFehler
			// 
			resources.ApplyResources(this.pictureBoxFehler, "pictureBoxFehler");
			this.pictureBoxFehler.Name = "pictureBoxFehler";
			this.pictureBoxFehler.TabStop = false;
			// 
			// linkLabelFurhterHelp
			// 
			resources.ApplyResources(this.linkLabelFurhterHelp, "linkLabelFurhterHelp");
			this.linkLabelFurhterHelp.Name = "linkLabelFurhterHelp";
			this.linkLabelFurhterHelp.TabStop = true;
			this.linkLabelFurhterHelp.UseCompatibleTextRendering = true;
			this.linkLabelFurhterHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFurhterHelp_LinkClicked);
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// textBoxMessage
			// 
			this.textBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBoxMessage, "textBoxMessage");
			this.textBoxMessage.Name = "textBoxMessage";
			this.textBoxMessage.ReadOnly = true;
			// 
			// HyperlinkMessageBox
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonOk;
			this.Controls.Add(this.textBoxMessage);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.linkLabelFurhterHelp);
			this.Controls.Add(this.pictureBoxFehler);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HyperlinkMessageBox";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFehler)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
