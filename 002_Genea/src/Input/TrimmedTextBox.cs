using System;
using System.Windows.Forms;

namespace Genea.Input
{
    /// <summary>
    /// Eine TextBox, die führende und folgende Leerzeichen beim Verlassen entfernt.
    /// </summary>
    public class TrimmedTextBox : TextBox
    {
        /// <summary>
        /// Verlassen des Controls -- Leerzeichen entfernen.
        /// </summary>
        /// <param name="e">Die EventArgumente.</param>
        protected override void OnLeave(EventArgs e)
        {
            Text = Text.Trim();
            base.OnLeave(e);
        }
    }
}
