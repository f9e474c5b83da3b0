using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Genea.Input
{
	/// <summary>
	/// Zeigt eine Person an und lässt sie über den SelectPersonDialog auswählen.
	/// </summary>
	public class SelectPersonControl : UserControl
	{
		private TextBox textBoxPerson;
		private Button buttonSelect;
		private Individual person = Individual.UnknownIndividual;
		private bool showUnknownIndividual = true;

		/// <summary>
		/// Wird vor dem Öffnen des Suchdialogs ausgelöst; die Vorgaben der Suche (Geschlecht,
		/// Name, vorab gelistete Personen) werden in den PersonEventArgs gesetzt.
		/// </summary>
		public event EventHandler<PersonEventArgs> PersonWirdAusgewaehlt;

		/// <summary>
		/// Wird ausgelöst, nachdem eine andere Person gesetzt wurde.
		/// </summary>
		public event EventHandler PersonGeaendert;

		public SelectPersonControl()
		{
			InitializeComponent();
			anzeigen();
		}

		#region Komponentendesigner
		private void InitializeComponent()
		{
			this.textBoxPerson = new TextBox();
			this.buttonSelect = new Button();
			this.SuspendLayout();
			// textBoxPerson
			this.textBoxPerson.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxPerson.Location = new Point(0, 0);
			this.textBoxPerson.Name = "textBoxPerson";
			this.textBoxPerson.ReadOnly = true;
			this.textBoxPerson.Size = new Size(170, 21);
			this.textBoxPerson.TabStop = false;
			this.textBoxPerson.DoubleClick += new EventHandler(this.buttonSelect_Click);
			// buttonSelect
			this.buttonSelect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonSelect.Location = new Point(172, 0);
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.Size = new Size(28, 22);
			this.buttonSelect.TabIndex = 0;
			this.buttonSelect.Text = "...";
			this.buttonSelect.Click += new EventHandler(this.buttonSelect_Click);
			// SelectPersonControl
			this.Controls.Add(this.buttonSelect);
			this.Controls.Add(this.textBoxPerson);
			this.Name = "SelectPersonControl";
			this.Size = new Size(200, 22);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Ruft die ausgewählte Person ab oder legt sie fest; nie null.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Individual Person
		{
			get { return person; }
			set
			{
				if (value == null)
				{
					value = Individual.UnknownIndividual;
				}
				if (value == person)
				{
					return;
				}
				person = value;
				anzeigen();
				if (PersonGeaendert != null)
				{
					PersonGeaendert(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gibt an, ob die unbekannte Person im Suchdialog angeboten wird.
		/// </summary>
		public bool ShowUnknownIndividual
		{
			get { return showUnknownIndividual; }
			set { showUnknownIndividual = value; }
		}

		/// <summary>
		/// Gibt an, ob die gewählte Person neu und noch nicht gespeichert ist. Die Arbeitskopie
		/// eines Personendialogs zählt nicht: sie wird mit ihrer Person gespeichert.
		/// </summary>
		[Browsable(false)]
		public bool IsDirty
		{
			get { return person != Individual.UnknownIndividual && person.Id == 0 && person.IndividualObject == person; }
		}

		/// <summary>
		/// Öffnet den Dialog zur Personensuche.
		/// </summary>
		public void OpenSearchDialog()
		{
			PersonEventArgs args = new PersonEventArgs(new Individual());
			if (PersonWirdAusgewaehlt != null)
			{
				PersonWirdAusgewaehlt(this, args);
			}

			using (SelectPersonDialog dialog = new SelectPersonDialog(args.PreAddedIndividuals))
			{
				dialog.ShowUnknownIndividual = ShowUnknownIndividual;
				dialog.IndividualName = args.Individual.Name;
				dialog.Gender = args.Individual.Gender;
				dialog.DateOfBirth = args.Individual.DateOfBirth;
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK && dialog.Person != null)
				{
					Person = dialog.Person;
				}
			}
		}

		private void anzeigen()
		{
			textBoxPerson.Text = person.ToString();
		}

		private void buttonSelect_Click(object sender, EventArgs e)
		{
			OpenSearchDialog();
		}
	}
}
