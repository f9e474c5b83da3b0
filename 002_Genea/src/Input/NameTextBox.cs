using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Genea.Input
{
    /// <summary>
    /// Erweitert die normale TextBox.
    /// Kann funktionen zur 
    /// Umwandlung der Inhalte in Großschreibung haben.
    /// </summary>
    public class NameTextBox : TrimmedTextBox
    {


        /// <summary>
        /// Gibt an bei welchen Zeichen danach ein Großbuchstabe kommen muss.
        /// </summary>
        private readonly List<char> trennzeichen;


        /// <summary>
        /// Initialisiert ein neue Instanz der Klasse <see cref="NameTextBox"/>.
        /// </summary>
        public NameTextBox()
        {
            // Elemente initiailisieren.
            trennzeichen = new List<char>(new[] { ' ', '-'});
        }



        /// <summary>
        /// Verlassen des Controls -- Formartierung
        /// überprüfen.
        /// </summary>
        /// <param name="e">Die EventArgumente.</param>
        protected override void OnLeave(EventArgs e)
        {
            // Capitalises the first character and each character after a space or hyphen,
            // lowercases all others; "anna-maria  von" becomes "Anna-Maria  Von".
            bool isUpperCase = true;
            int pos = 0;

            // Text is reassigned inside the loop, but foreach keeps enumerating the string read at
            // the start, so pos always matches c.
            foreach (char c in Text)
            {
                var text = Text.ToCharArray();
                
                if (isUpperCase)
                    // Ist in Großschreibung
                    text[pos] = Char.ToUpper(c);
                else
                    // Ist in kleinschreibung.
                    text[pos] = Char.ToLower(c);

                Text = new string(text);

                pos++;
                // Überprüfen ob beim nächsten Schreiben
                // eine Groß-klein Kombination kommt.
                isUpperCase = this.trennzeichen.Contains(c);
            }

            // Runs after reformatting so Leave handlers already see the capitalised text.
            base.OnLeave(e);
        }

    }
}
