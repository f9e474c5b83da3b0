/*
 * A tabbed, fixed-size About dialog that shows the program's version, license text and contact
 * links. The constructor reads the license text from a file if one is given and exists, and
 * otherwise shows a fallback message. It also builds a three-part version string from the assembly
 * that holds this form's runtime type. That version string is shown on the form and reused later
 * when the homepage link is clicked. Both link handlers build a Process with the "open" verb and
 * pass it to HelpLauncher.Start.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace Genea
{
	/// <summary>
	/// Über-genea.
	/// </summary>
	public class AboutGeneaDialog : System.Windows.Forms.Form
	{
		private readonly string versionNumber;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageInformationen;
		private System.Windows.Forms.TabPage tabPageKontakt;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.LinkLabel linkLabelGeneaHomepage;
		private System.Windows.Forms.TextBox textBoxGPLText;
		private System.Windows.Forms.Label labelEntwickler;
		private System.Windows.Forms.Label labelInformationen2;
		private System.Windows.Forms.Label labelInformationen1;
		private System.Windows.Forms.TabPage tabPageGPL;
		private System.Windows.Forms.TabPage tabPageLizenz;
		private System.Windows.Forms.Label labelLizenz;
		private System.Windows.Forms.Label labelDeveloper1;
		private System.Windows.Forms.Label labelDeveloper2;
		private System.Windows.Forms.Label labelDeveloper3;
		private System.Windows.Forms.LinkLabel linkLabelMailinglist;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelWebsiteText;
		private System.Windows.Forms.Label labelMailinglistText;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelLogo;
		private System.Windows.Forms.Label labelVersionContent;

		/// <summary>
		/// InitializeComponent has to run first, because the controls filled in below stay null
		/// until it has created them.
		/// </summary>
		public AboutGeneaDialog(string LicenseFile) 
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// A null or empty path gives no FileInfo at all, which avoids building one from an
			// empty path and sends control to the fallback message.
			System.IO.FileInfo license = String.IsNullOrEmpty(LicenseFile) ? null : new System.IO.FileInfo(LicenseFile);
			System.IO.StreamReader sr;
			if (license != null && license.Exists)
			{
				// The whole file is read as text into the read-only license box.
				sr = new System.IO.StreamReader(license.OpenRead());
				textBoxGPLText.Text = sr.ReadToEnd();
			}
			else
			{
				textBoxGPLText.Text = LibGuiMessages.LicenseNotFound;
			}
			
			// GetType returns the runtime type, so a subclass defined in another assembly would
			// show that assembly's version.
			Assembly assembly = Assembly.GetAssembly(this.GetType());
			Version version = assembly.GetName().Version;
			versionNumber = String.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
			labelVersionContent.Text = versionNumber;
		}

		/// <summary>
		/// Passing an empty path always leads to the license-not-found text.
		/// </summary>
		public AboutGeneaDialog() : this("")
		{
		}

		private void linkLabelGeneaHomepage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			// This relies on versionNumber from the constructor. With version "2.1.3" the target
			// is the release base, then "/2.1.3/".
			string homePage = String.Format(@"{0}/{1}/", LibGuiLocalizedMessages.ReleaseWebsiteBase, versionNumber);
			process.StartInfo.FileName = homePage;
			process.StartInfo.Verb = "open";
			Genea.Tools.Help.HelpLauncher.Start(process);
		}

		private void linkLabelMailinglist_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.FileName = LibGuiMessages.MailinglistUser;
			process.StartInfo.Verb = "open";
			Genea.Tools.Help.HelpLauncher.Start(process);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when Dispose is called explicitly. The null
			// check matters because InitializeComponent never assigns components.
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutGeneaDialog));
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageInformationen = new System.Windows.Forms.TabPage();
			this.labelVersionContent = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelInformationen2 = new System.Windows.Forms.Label();
			this.labelInformationen1 = new System.Windows.Forms.Label();
			this.tabPageLizenz = new System.Windows.Forms.TabPage();
			this.labelLogo = new System.Windows.Forms.Label();
			this.labelLizenz = new System.Windows.Forms.Label();
			this.tabPageGPL = new System.Windows.Forms.TabPage();
			this.textBoxGPLText = new System.Windows.Forms.TextBox();
			this.tabPageKontakt = new System.Windows.Forms.TabPage();
			this.labelMailinglistText = new System.Windows.Forms.Label();
			this.labelWebsiteText = new System.Windows.Forms.Label();
			this.linkLabelMailinglist = new System.Windows.Forms.LinkLabel();
			this.labelDeveloper3 = new System.Windows.Forms.Label();
			this.labelDeveloper2 = new System.Windows.Forms.Label();
			this.labelDeveloper1 = new System.Windows.Forms.Label();
			this.labelEntwickler = new System.Windows.Forms.Label();
			this.linkLabelGeneaHomepage = new System.Windows.Forms.LinkLabel();
			this.buttonOk = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabPageInformationen.SuspendLayout();
			this.tabPageLizenz.SuspendLayout();
			this.tabPageGPL.SuspendLayout();
			this.tabPageKontakt.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.AccessibleDescription = null;
			this.pictureBoxLogo.AccessibleName = null;
			resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
			this.pictureBoxLogo.BackgroundImage = null;
			this.pictureBoxLogo.Font = null;
			this.pictureBoxLogo.ImageLocation = null;
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.TabStop = false;
			// 
			// tabControl
			// 
			this.tabControl.AccessibleDescription = null;
			this.tabControl.AccessibleName = null;
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.BackgroundImage = null;
			this.tabControl.Controls.Add(this.tabPageInformationen);
			this.tabControl.Controls.Add(this.tabPageLizenz);
			this.tabControl.Controls.Add(this.tabPageGPL);
			this.tabControl.Controls.Add(this.tabPageKontakt);
			this.tabControl.Font = null;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			// 
			// tabPageInformationen
			// 
			this.tabPageInformationen.AccessibleDescription = null;
			this.tabPageInformationen.AccessibleName = null;
			resources.ApplyResources(this.tabPageInformationen, "tabPageInformationen");
			this.tabPageInformationen.BackgroundImage = null;
			this.tabPageInformationen.Controls.Add(this.labelVersionContent);
			this.tabPageInformationen.Controls.Add(this.labelVersion);
			this.tabPageInformationen.Controls.Add(this.labelInformationen2);
			this.tabPageInformationen.Controls.Add(this.labelInformationen1);
			this.tabPageInformationen.Font = null;
			this.tabPageInformationen.Name = "tabPageInformationen";
			this.tabPageInformationen.UseVisualStyleBackColor = true;
			// 
			// labelVersionContent
			// 
			this.labelVersionContent.AccessibleDescription = null;
			this.labelVersionContent.AccessibleName = null;
			resources.ApplyResources(this.labelVersionContent, "labelVersionContent");
			this.labelVersionContent.Name = "labelVersionContent";
			// 
			// labelVersion
			// 
			this.labelVersion.AccessibleDescription = null;
			this.labelVersion.AccessibleName = null;
			resources.ApplyResources(this.labelVersion, "labelVersion");
			this.labelVersion.Name = "labelVersion";
			// 
			// labelInformationen2
			// 
			this.labelInformationen2.AccessibleDescription = null;
			this.labelInformationen2.AccessibleName = null;
			resources.ApplyResources(this.labelInformationen2, "labelInformationen2");
			this.labelInformationen2.Font = null;
			this.labelInformationen2.Name = "labelInformationen2";
			// 
			// labelInformationen1
			// 
			this.labelInformationen1.AccessibleDescription = null;
			this.labelInformationen1.AccessibleName = null;
			resources.ApplyResources(this.labelInformationen1, "labelInformationen1");
			this.labelInformationen1.Font = null;
			this.labelInformationen1.Name = "labelInformationen1";
			// 
			// tabPageLizenz
			// 
			this.tabPageLizenz.AccessibleDescription = null;
			this.tabPageLizenz.AccessibleName = null;
			resources.ApplyResources(this.tabPageLizenz, "tabPageLizenz");
			this.tabPageLizenz.BackgroundImage = null;
			this.tabPageLizenz.Controls.Add(this.labelLogo);
			this.tabPageLizenz.Controls.Add(this.labelLizenz);
			this.tabPageLizenz.Font = null;
			this.tabPageLizenz.Name = "tabPageLizenz";
			this.tabPageLizenz.UseVisualStyleBackColor = true;
			// 
			// labelLogo
			// 
			this.labelLogo.AccessibleDescription = null;
			this.labelLogo.AccessibleName = null;
			resources.ApplyResources(this.labelLogo, "labelLogo");
			this.labelLogo.Font = null;
			this.labelLogo.Name = "labelLogo";
			// 
			// labelLizenz
			// 
			this.labelLizenz.AccessibleDescription = null;
			this.labelLizenz.AccessibleName = null;
			resources.ApplyResources(this.labelLizenz, "labelLizenz");
			this.labelLizenz.Font = null;
			this.labelLizenz.Name = "labelLizenz";
			// 
			// tabPageGPL
			// 
			this.tabPageGPL.AccessibleDescription = null;
			this.tabPageGPL.AccessibleName = null;
			resources.ApplyResources(this.tabPageGPL, "tabPageGPL");
			this.tabPageGPL.BackgroundImage = null;
			this.tabPageGPL.Controls.Add(this.textBoxGPLText);
			this.tabPageGPL.Font = null;
			this.tabPageGPL.Name = "tabPageGPL";
			this.tabPageGPL.UseVisualStyleBackColor = true;
			// 
			// textBoxGPLText
			// 
			this.textBoxGPLText.AccessibleDescription = null;
			this.textBoxGPLText.AccessibleName = null;
			resources.ApplyResources(this.textBoxGPLText, "textBoxGPLText");
			this.textBoxGPLText.BackgroundImage = null;
			this.textBoxGPLText.Name = "textBoxGPLText";
			this.textBoxGPLText.ReadOnly = true;
			// 
			// tabPageKontakt
			// 
			this.tabPageKontakt.AccessibleDescription = null;
			this.tabPageKontakt.AccessibleName = null;
			resources.ApplyResources(this.tabPageKontakt, "tabPageKontakt");
			this.tabPageKontakt.BackgroundImage = null;
			this.tabPageKontakt.Controls.Add(this.labelMailinglistText);
			this.tabPageKontakt.Controls.Add(this.labelWebsiteText);
			this.tabPageKontakt.Controls.Add(this.linkLabelMailinglist);
			this.tabPageKontakt.Controls.Add(this.labelDeveloper3);
			this.tabPageKontakt.Controls.Add(this.labelDeveloper2);
			this.tabPageKontakt.Controls.Add(this.labelDeveloper1);
			this.tabPageKontakt.Controls.Add(this.labelEntwickler);
			this.tabPageKontakt.Controls.Add(this.linkLabelGeneaHomepage);
			this.tabPageKontakt.Font = null;
			this.tabPageKontakt.Name = "tabPageKontakt";
			this.tabPageKontakt.UseVisualStyleBackColor = true;
			// 
			// labelMailinglistText
			// 
			this.labelMailinglistText.AccessibleDescription = null;
			this.labelMailinglistText.AccessibleName = null;
			resources.ApplyResources(this.labelMailinglistText, "labelMailinglistText");
			this.labelMailinglistText.Font = null;
			this.labelMailinglistText.Name = "labelMailinglistText";
			// 
			// labelWebsiteText
			// 
			this.labelWebsiteText.AccessibleDescription = null;
			this.labelWebsiteText.AccessibleName = null;
			resources.ApplyResources(this.labelWebsiteText, "labelWebsiteText");
			this.labelWebsiteText.Font = null;
			this.labelWebsiteText.Name = "labelWebsiteText";
			// 
			// linkLabelMailinglist
			// 
			this.linkLabelMailinglist.AccessibleDescription = null;
			this.linkLabelMailinglist.AccessibleName = null;
			resources.ApplyResources(this.linkLabelMailinglist, "linkLabelMailinglist");
			this.linkLabelMailinglist.Font = null;
			this.linkLabelMailinglist.Name = "linkLabelMailinglist";
			this.linkLabelMailinglist.TabStop = true;
			this.linkLabelMailinglist.UseCompatibleTextRendering = true;
			this.linkLabelMailinglist.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelMailinglist_LinkClicked);
			// 
			// labelDeveloper3
			// 
			this.labelDeveloper3.AccessibleDescription = null;
			this.labelDeveloper3.AccessibleName = null;
			resources.ApplyResources(this.labelDeveloper3, "labelDeveloper3");
			this.labelDeveloper3.Font = null;
			this.labelDeveloper3.Name = "labelDeveloper3";
			// 
			// labelDeveloper2
			// 
			this.labelDeveloper2.AccessibleDescription = null;
			this.labelDeveloper2.AccessibleName = null;
			resources.ApplyResources(this.labelDeveloper2, "labelDeveloper2");
			this.labelDeveloper2.Font = null;
			this.labelDeveloper2.Name = "labelDeveloper2";
			// 
			// labelDeveloper1
			// 
			this.labelDeveloper1.AccessibleDescription = null;
			this.labelDeveloper1.AccessibleName = null;
			resources.ApplyResources(this.labelDeveloper1, "labelDeveloper1");
			this.labelDeveloper1.Font = null;
			this.labelDeveloper1.Name = "labelDeveloper1";
			// 
			// labelEntwickler
			// 
			this.labelEntwickler.AccessibleDescription = null;
			this.labelEntwickler.AccessibleName = null;
			resources.ApplyResources(this.labelEntwickler, "labelEntwickler");
			this.labelEntwickler.Font = null;
			this.labelEntwickler.Name = "labelEntwickler";
			// 
			// linkLabelGeneaHomepage
			// 
			this.linkLabelGeneaHomepage.AccessibleDescription = null;
			this.linkLabelGeneaHomepage.AccessibleName = null;
			resources.ApplyResources(this.linkLabelGeneaHomepage, "linkLabelGeneaHomepage");
			this.linkLabelGeneaHomepage.Font = null;
			this.linkLabelGeneaHomepage.Name = "linkLabelGeneaHomepage";
			this.linkLabelGeneaHomepage.TabStop = true;
			this.linkLabelGeneaHomepage.UseCompatibleTextRendering = true;
			this.linkLabelGeneaHomepage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGeneaHomepage_LinkClicked);
			// 
			// buttonOk
			// 
			this.buttonOk.AccessibleDescription = null;
			this.buttonOk.AccessibleName = null;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.BackgroundImage = null;
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Font = null;
			this.buttonOk.Name = "buttonOk";
			// 
			// AboutGeneaDialog
			// 
			this.AcceptButton = this.buttonOk;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.CancelButton = this.buttonOk;
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.pictureBoxLogo);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutGeneaDialog";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabPageInformationen.ResumeLayout(false);
			this.tabPageInformationen.PerformLayout();
			this.tabPageLizenz.ResumeLayout(false);
			this.tabPageGPL.ResumeLayout(false);
			this.tabPageGPL.PerformLayout();
			this.tabPageKontakt.ResumeLayout(false);
			this.tabPageKontakt.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
