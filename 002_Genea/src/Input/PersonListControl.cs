/*
 * A details-view list that shows one row per Individual and one column per PersonListFields entry.
 * The field list fixes both the column order and the subitem order of each row. Each row is built
 * by createListViewItem from getFieldValue and carries its Individual in Tag, which the selection
 * properties and UpdateIndividual read back. Assigning Fields rebuilds the columns and then every
 * row. Assigning Individuals copies the sequence and rebuilds every row, while AddIndividual
 * appends a single row.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Genea.Input
{
    public class PersonListControl: ListView
    {
        /// <summary>
        /// The order of this list is the column order, and each row's subitems follow it index by
        /// index.
        /// </summary>
        IList<PersonListFields> fields;
        /// <summary>
        /// Kept in step with Items by AddIndividual and redraw, so that redraw can rebuild every
        /// row from it.
        /// </summary>
        IList<Individual> individuals;
        private System.ComponentModel.IContainer components;
        public PersonListControl()
        {
            InitializeComponent();

            fields = new List<PersonListFields>();
            individuals = new List<Individual>();
        }

        /// <summary>
        /// Hidden so that the designer does not write the list into generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<PersonListFields> Fields
        {
            get { return fields; }
            set
            {
                // The given list is stored itself, not copied. Later changes to that list show up
                // only when Fields is assigned again.
                fields = value;
                // createColumns reads the member fields rather than its argument, so the
                // assignment above must come first.
                createColumns(value);
                // Rows are rebuilt after the columns so that each row has one subitem per new
                // column.
                redraw();
            }
        }

        public void AddIndividual(Individual Indi)
        {
            individuals.Add(Indi);
            Items.Add(createListViewItem(Indi));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<Individual> Individuals
        {
            get 
            {
                // Returns the internal list itself, not a copy.
                return individuals;
            }
            set 
            {
                // Copies the sequence, so later changes to the caller's collection do not reach
                // the rows.
                individuals = new List<Individual>(value); redraw();
            }
        }

        public Individual SelectedIndividual 
        {
            get 
            {
                // Returns null when nothing is selected. When several rows are selected, it
                // returns the first entry of SelectedItems.
                if (SelectedItems.Count <= 0) return null;
                return SelectedItems[0].Tag as Individual;
            }
        }

        public IEnumerable<Individual> SelectedIndividuals 
        {
            get 
            {
                // Yields lazily. A row whose Tag is not an Individual yields null.
                foreach (ListViewItem item in SelectedItems)
                    yield return item.Tag as Individual;
            }
        }

        private void createColumns(IEnumerable<PersonListFields> Fields)
        {
            Columns.Clear();
            foreach (PersonListFields field in fields)
                Columns.Add(GetColumnText(field));

            // The client width is split evenly with integer division. For example, 601 pixels over
            // 4 columns gives 150 each. With no columns the loop body never runs, so there is no
            // division by zero.
            foreach (ColumnHeader columnHeader in Columns)
                columnHeader.Width = ClientSize.Width / Columns.Count;
        }

        private void redraw()
        {
            Items.Clear();
            foreach (Individual individual in individuals)
                Items.Add(createListViewItem(individual));
        }

        private ListViewItem createListViewItem(Individual Indi)
        {
            // The first string becomes the item text and the rest become subitems. An empty field
            // list gives a row with no text.
            string[] SubItems = new string[fields.Count];
            for (int i = 0; i < SubItems.Length; i++)
                SubItems[i] = getFieldValue(Indi, fields[i]);

            ListViewItem result = new ListViewItem(SubItems);
            // Tag links the row to its Individual, so selection and UpdateIndividual can find the
            // object again.
            result.Tag = Indi;
            return result;
        }

        /// <summary>
        /// Age and AgeDeadOnly share one header. Any value not listed throws InternalException.
        /// </summary>
        public string GetColumnText(PersonListFields Field)
        {
            switch (Field)
            {
                case PersonListFields.Address: return Messages.Address;
                case PersonListFields.AddressOfBirth: return Messages.AddressOfBirth; ;
                case PersonListFields.Age: return Messages.Age;
                case PersonListFields.AgeDeadOnly: return Messages.Age;
                case PersonListFields.DateOfBaptism: return Messages.DateOfBaptism;
                case PersonListFields.DateOfBirth: return Messages.DateOfBirth;
                case PersonListFields.DateOfDeath: return Messages.DateOfDeath;
                case PersonListFields.Father: return Messages.Father;
                case PersonListFields.FirstName: return Messages.FirstName;
                case PersonListFields.Gender: return Messages.Gender;
                case PersonListFields.Id: return Messages.Id;
                case PersonListFields.LastName: return Messages.LastName;
                case PersonListFields.Mother: return Messages.Mother;
                case PersonListFields.Name: return Messages.Name;
                case PersonListFields.NumberOfChildren: return Messages.NumberOfChildren;
                case PersonListFields.NumberOfHalfSiblings: return Messages.NumberOfHalfSiblings;
                case PersonListFields.NumberOfSiblings: return Messages.NumberOfSiblings;
                case PersonListFields.Occupation: return Messages.Occupation;
                default:
                    throw new InternalException(string.Format("unknown field {0}", Field));
            }
        }

        private string getFieldValue(Individual Individual, PersonListFields Field)
        {
            switch (Field)
            {
                case PersonListFields.Address: return Individual.Address;
                case PersonListFields.AddressOfBirth: return Individual.AddressOfBirth;
                // The age is shown only when the person is deceased and the age is not -1. A
                // living person with age 40 shows an empty cell.
                case PersonListFields.AgeDeadOnly: return Individual.Deceased ? (Individual.Age != -1 ? Individual.Age.ToString() : "") : "";
                case PersonListFields.Age: return Individual.Age != -1 ? Individual.Age.ToString() : "";
                // Dates equal to Date.UnknownDate are shown as empty cells rather than as text.
                case PersonListFields.DateOfBaptism: return Individual.DateOfBaptism.Equals(Date.UnknownDate) ? "" : Individual.DateOfBaptism.ToString();
                case PersonListFields.DateOfBirth: return Individual.DateOfBirth.Equals(Date.UnknownDate) ? "" : Individual.DateOfBirth.ToString();
                case PersonListFields.DateOfDeath: return Individual.DateOfDeath.Equals(Date.UnknownDate) ? "" : Individual.DateOfDeath.ToString();
                // Father and Mother are compared against the UnknownIndividual sentinel, which
                // gives an empty cell.
                case PersonListFields.Father: return Individual.Father == Individual.UnknownIndividual ? "" : Individual.Father.ToString();
                case PersonListFields.FirstName: return Individual.Name.Given;
                case PersonListFields.Gender: return Individual.Gender == Gender.Unknown ? "" : Individual.Gender.ToString();
                case PersonListFields.Id: return Individual.Id.ToString();
                case PersonListFields.LastName: return Individual.Name.Surname;
                case PersonListFields.Mother: return Individual.Mother == Individual.UnknownIndividual ? "" : Individual.Mother.ToString();
                case PersonListFields.Name: return Individual.Name.ToString();
                // Counts of zero appear as empty cells, and any other count appears as its number.
                case PersonListFields.NumberOfChildren: return Individual.Children.Count != 0 ? Individual.Children.Count.ToString() : "";
                case PersonListFields.NumberOfHalfSiblings: return Individual.HalfSiblings.Count != 0 ? Individual.HalfSiblings.Count.ToString() : "";
                case PersonListFields.NumberOfSiblings: return Individual.Siblings.Count == 0 ? "" : Individual.Siblings.Count.ToString();
                case PersonListFields.Occupation: return Individual.Occupation;
                default:
                    throw new InternalException(string.Format("unknown Field {0}", Field));
            }
        }

        /// <summary>
        /// Replaces the row whose Tag is this very instance (reference comparison). If no row
        /// matches, nr stays -1 and no row is changed.
        /// </summary>
        internal void UpdateIndividual(Individual Individual)
        { 
            // If the same instance sits in several rows, nr ends at the last match, so only that
            // row is replaced.
            int nr = -1;
            foreach (ListViewItem item in Items)
                if (item.Tag == Individual) nr = Items.IndexOf(item);
            if (nr < 0) return;
            // The row is rebuilt from the object's current values. The individuals list is not
            // touched.
            Items[nr] = createListViewItem(Individual);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // PersonListControl
            // 
            this.FullRowSelect = true;
            this.HideSelection = false;
            this.View = System.Windows.Forms.View.Details;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
