using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Genea.Input
{
    /// <summary>
    /// Eine TextBox, die grau einen Hinweistext zeigt, solange sie leer ist.
    /// </summary>
    public class DefaultTextBox : TextBox
    {
        private string defaultText = "";
        private bool showsDefaultText;
        private Color contentColor = SystemColors.WindowText;

        /// <summary>
        /// Ruft den Hinweistext ab, der bei leerem Inhalt gezeigt wird, oder legt ihn fest.
        /// </summary>
        [Localizable(true)]
        public string DefaultText
        {
            get { return defaultText; }
            set
            {
                defaultText = value ?? "";
                if (showsDefaultText || (base.Text == "" && !Focused))
                {
                    showDefaultText();
                }
            }
        }

        /// <summary>
        /// Ruft den eingegebenen Inhalt ab; "" solange der Hinweistext gezeigt wird.
        /// </summary>
        [Browsable(false)]
        public string Content
        {
            get { return showsDefaultText ? "" : base.Text; }
        }

        /// <summary>
        /// Gibt an, ob etwas eingegeben wurde.
        /// </summary>
        [Browsable(false)]
        public bool HasContent
        {
            get { return Content != ""; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (string.IsNullOrEmpty(value) && !Focused)
                {
                    showDefaultText();
                }
                else
                {
                    hideDefaultText();
                    base.Text = value;
                }
            }
        }

        private void showDefaultText()
        {
            if (!showsDefaultText)
            {
                contentColor = ForeColor;
            }
            showsDefaultText = true;
            base.Text = defaultText;
            base.ForeColor = SystemColors.GrayText;
        }

        private void hideDefaultText()
        {
            if (showsDefaultText)
            {
                showsDefaultText = false;
                base.Text = "";
                base.ForeColor = contentColor;
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // While the hint is shown, the colour is kept for the content.
                if (showsDefaultText)
                {
                    contentColor = value;
                }
                else
                {
                    base.ForeColor = value;
                }
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            hideDefaultText();
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.Text = base.Text.Trim();
            if (base.Text == "")
            {
                showDefaultText();
            }
            base.OnLeave(e);
        }
    }
}
