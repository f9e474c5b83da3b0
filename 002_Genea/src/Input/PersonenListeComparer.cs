/*
 * Orders ListView rows by the text of one column, either ascending or descending. Rows tagged with
 * the unknown individual come first, whatever the direction. Column 4 is compared numerically
 * after its last character is dropped, and empty cells there sort first. Other columns use string
 * comparison. Column -1 treats all rows as equal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Genea.Input
{
    /// <summary>
    /// Allows sorting of a PersonenListeControl
    /// by clicking a column.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "erbt von bereits bestehender Klasse")]
    class PersonenListeComparer : IComparer, IComparer<ListViewItem>
    {
        /// <summary>
        /// Index into SubItems; -1 disables sorting.
        /// </summary>
        private int nrSpalte;
        private bool aufsteigend;

        /// <summary>
        /// Column 4 by default, which in turn forces descending order.
        /// </summary>
        public PersonenListeComparer() : this(4) { }
        public PersonenListeComparer(int NrSpalte)
        {
            // Direction must be set before the column, because choosing column 4 then overrides it
            // to descending.
            this.Aufsteigend = true;
            this.NrSpalte = NrSpalte;
	    }

        /// <summary>
		/// Erfragt die Spalte, nach der sortiert werden soll.
		/// </summary>
        public int NrSpalte
        {
            get { return this.nrSpalte; }
            set
            {
                // Only column 4 changes the direction; any other column keeps the current one, so
                // set Aufsteigend afterwards to sort column 4 ascending.
                this.nrSpalte = value;

                if (this.nrSpalte == 4)
                {
                    this.Aufsteigend = false;
                }
            }
        }

        /// <summary>
        /// Erfragt die Sortierrichtung.
        /// </summary>
        public bool Aufsteigend
        {
            get { return this.aufsteigend; }
            set { this.aufsteigend = value; }
        }

        private int richtungModifikator
        {
            get { return (this.aufsteigend ? 1 : -1); }
        }

        public int Compare(ListViewItem item1, ListViewItem item2)
        {
            // Zero stays zero after the sign, so every pair compares equal.
            if (this.nrSpalte == -1)
            {
                return 0 * this.richtungModifikator;
            }

            // Checked before the sign is applied, so unknown rows stay at the top in both
            // directions.
            if (item1.Tag.Equals(Individual.UnknownIndividual))
            {
                return -1;
            }

            if (item2.Tag.Equals(Individual.UnknownIndividual))
            {
                return 1;
            }

            string str1 = item1.SubItems[this.nrSpalte].Text;
            string str2 = item2.SubItems[this.nrSpalte].Text;

            // Empty cells return -1 or +1 without the direction sign, so they stay first even when
            // descending.
            if (this.nrSpalte == 4)
            {
                if (String.IsNullOrEmpty(str1))
                {
                    return String.IsNullOrEmpty(str2) ? 0 : -1;
                }

                if (String.IsNullOrEmpty(str2))
                {
                    return +1;
                }

                // The text minus its last character is parsed with the current culture; "30" plus
                // one trailing character gives 30.
                float pc1 = Single.Parse(str1.Substring(0, str1.Length - 1));
                float pc2 = Single.Parse(str2.Substring(0, str2.Length - 1));

                return pc1.CompareTo(pc2) * this.richtungModifikator;
            }

            // Culture-sensitive string comparison, flipped by the sign for descending order.
            return (str1.CompareTo(str2) * this.richtungModifikator);
        }

        /// <summary>
        /// Non-ListViewItem arguments become null before the typed overload reads them.
        /// </summary>
        public int Compare(object Item1, object Item2)
        {
          return this.Compare(Item1 as ListViewItem , Item2 as ListViewItem);
        }
    }
}
