/*
 * Shows a text, a marquee progress bar, a help link and a cancel button while other work runs. The
 * caller sets the texts, calls Start, shows the dialog and calls Finish when the work is done.
 * Finish and OnShown share the finished flag, so a Finish that arrives before the dialog is
 * visible still ends it with OK once it appears.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Genea.Tools.Help;

namespace Genea
{
    /// <summary>
    /// Shown while a worker thread runs. Finish closes it with OK; any other way of closing it
    /// (the cancel button, the close box) gives Cancel.
    /// </summary>
    public class WaitDialog : Form
    {
        private IContainer components;
        private Label labelContent;
        private ProgressBar progressBar;
        private LinkLabel linkLabelHelp;
        private Button buttonCancel;

        /// <summary>
        /// This is the page passed to HelpLauncher when the link is clicked.
        /// </summary>
        private string linkTarget;
        private bool finished;

        public WaitDialog()
        {
            InitializeComponent();
        }

        public string ContentText
        {
            set { labelContent.Text = value; }
        }

        public string LinkText
        {
            set { linkLabelHelp.Text = value; }
        }

        public string LinkTarget
        {
            set { linkTarget = value; }
        }

        /// <summary>
        /// Lets the progress bar run.
        /// </summary>
        public void Start()
        {
            progressBar.Style = ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// Closes the dialog with OK. May come before the dialog is shown; it then closes as
        /// soon as it appears.
        /// </summary>
        public void Finish()
        {
            finished = true;
            // While the dialog is hidden, only the flag is set, and OnShown applies the OK result
            // later.
            if (Visible)
                DialogResult = DialogResult.OK;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // This handles the case where Finish already ran before the dialog was shown.
            if (finished)
                DialogResult = DialogResult.OK;
        }

        private void linkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HelpLauncher.OpenPage(linkTarget);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WaitDialog));
            this.labelContent = new Label();
            this.progressBar = new ProgressBar();
            this.linkLabelHelp = new LinkLabel();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelContent
            // 
            resources.ApplyResources(this.labelContent, "labelContent");
            this.labelContent.Name = "labelContent";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // linkLabelHelp
            // 
            resources.ApplyResources(this.linkLabelHelp, "linkLabelHelp");
            this.linkLabelHelp.Name = "linkLabelHelp";
            this.linkLabelHelp.TabStop = true;
            this.linkLabelHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelHelp_LinkClicked);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // WaitDialog
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelContent);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.linkLabelHelp);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
