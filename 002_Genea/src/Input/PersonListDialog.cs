/*
 * A modal dialog for picking one individual from a list. Individuals is passed through to the
 * PersonListControl. After each selection change, the OK button is enabled only while a row is
 * selected. Double-clicking a selected row closes the dialog with OK. The help button or the
 * configured help key opens this dialog's help page. After the dialog returns, the caller reads
 * SelectedIndividual.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Genea.Tools.Help;

namespace Genea.Input
{
	/// <summary>
	/// Dialog zur Auswahl einer Person
	/// </summary>
	public class PersonListDialog : Form
	{
		private IContainer components;

		#region Forms-Designer

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PersonListDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.personListControl = new PersonListControl();
			this.SuspendLayout();

			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";

			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;

			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;

			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);

			resources.ApplyResources(this.personListControl, "personListControl");
			this.personListControl.FullRowSelect = true;
			this.personListControl.MultiSelect = false;
			this.personListControl.Name = "personListControl";
			this.personListControl.UseCompatibleStateImageBehavior = false;
			this.personListControl.View = System.Windows.Forms.View.Details;
			this.personListControl.DoubleClick += new System.EventHandler(this.personListControl_DoubleClick);
			this.personListControl.SelectedIndexChanged += new System.EventHandler(this.personListControl_SelectedIndexChanged);

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.personListControl);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PersonListDialog";
			this.KeyDown += new KeyEventHandler(this.PersonListDialog_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private Label label1;
		private Button buttonOk;
		private Button buttonCancel;
		private Button buttonHelp;
		private PersonListControl personListControl;

		#endregion

		#region Konstruktoren

		public PersonListDialog()
		{
			InitializeComponent();

			// These set the columns, in this order: name, birth date, death date, father and
			// mother.
			this.personListControl.Fields = new PersonListFields[] { PersonListFields.Name, PersonListFields.DateOfBirth, PersonListFields.DateOfDeath, PersonListFields.Father, PersonListFields.Mother };
		}

		#endregion

		#region Einstellungen

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable<Individual> Individuals
		{
			get { return this.personListControl.Individuals; }
			set { this.personListControl.Individuals = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Individual SelectedIndividual
		{
			get
			{
				// MultiSelect is false, so at most one item is selected. Null is returned when
				// nothing is selected or when the item's Tag is not an Individual.
				if (this.personListControl.SelectedItems.Count == 0)
					return null;

				return this.personListControl.SelectedItems[0].Tag as Individual;
			}
		}

		public string ListCaption
		{
			get { return this.label1.Text; }
			set { this.label1.Text = value; }
		}

		#endregion

		private void launchHelp()
		{
			HelpLauncher.OpenPage(HelpPages.PersonListDialog);
		}

		private void personListControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.buttonOk.Enabled = this.personListControl.SelectedItems.Count > 0;
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			this.launchHelp();
		}

		/// <summary>
		/// A double-click with no selection does nothing, so the dialog cannot close with OK and a
		/// null SelectedIndividual this way.
		/// </summary>
		private void personListControl_DoubleClick(object sender, EventArgs e)
		{
			if (this.personListControl.SelectedItems.Count > 0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// KeyPreview is true, so the form sees this key before the focused list does.
		/// </summary>
		private void PersonListDialog_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.Help))
				this.launchHelp();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
