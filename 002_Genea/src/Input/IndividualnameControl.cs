using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Genea.Input
{
	/// <summary>
	/// Control zum Eingeben eines Personennamens als ein Text.
	/// </summary>
	public class IndividualnameControl : UserControl
	{
		private TrimmedTextBox textBoxName;
		private IndividualName individualName;
		private bool nameWirdGesetzt;

		/// <summary>
		/// Wird beim Ändern des Namens ausgelöst.
		/// </summary>
		public event EventHandler IndividualNameChanged;

		public IndividualnameControl()
		{
			InitializeComponent();
			individualName = IndividualName.Empty;
		}

		#region Komponentendesigner
		private void InitializeComponent()
		{
			this.textBoxName = new TrimmedTextBox();
			this.SuspendLayout();
			// textBoxName
			this.textBoxName.Dock = DockStyle.Fill;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.TabIndex = 0;
			this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
			// IndividualnameControl
			this.Controls.Add(this.textBoxName);
			this.Name = "IndividualnameControl";
			this.Size = new Size(200, 20);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Ruft den Namen ab oder legt ihn fest.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IndividualName IndividualName
		{
			get { return individualName; }
			set
			{
				individualName = value;
				nameWirdGesetzt = true;
				textBoxName.Text = value.ToString();
				nameWirdGesetzt = false;
				fireIndividualNameChanged();
			}
		}

		/// <summary>
		/// Ruft den angezeigten Text ab oder legt ihn fest.
		/// </summary>
		public string NameText
		{
			get { return textBoxName.Text; }
			set { textBoxName.Text = value; }
		}

		public bool ReadOnly
		{
			get { return textBoxName.ReadOnly; }
			set { textBoxName.ReadOnly = value; }
		}

		public bool TextboxEnabled
		{
			get { return textBoxName.Enabled; }
			set { textBoxName.Enabled = value; }
		}

		/// <summary>
		/// The text is read as "Given Surname", "Surname, Given" or GEDCOM "Given /Surname/"; a
		/// text none of them fits is kept as the display name.
		/// </summary>
		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			if (nameWirdGesetzt)
			{
				return;
			}
			try
			{
				individualName = IndividualName.Parse(textBoxName.Text);
			}
			catch (FormatException)
			{
				individualName = new IndividualName(textBoxName.Text.Trim());
			}
			fireIndividualNameChanged();
		}

		private void fireIndividualNameChanged()
		{
			if (IndividualNameChanged != null)
			{
				IndividualNameChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			textBoxName.Focus();
		}
	}
}
