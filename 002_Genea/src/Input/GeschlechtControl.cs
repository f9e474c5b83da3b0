using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Genea.Input
{
	/// <summary>
	/// Control zur Auswahl eines Geschlechtes
	/// </summary>
	public class GeschlechtControl : UserControl
	{
		private ComboBox comboBox;
		private System.ComponentModel.Container components = null;
		private EventHandler genderChanged;

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Komponentendesigner
		private void InitializeComponent()
		{
			this.comboBox = new ComboBox();
			this.SuspendLayout();
			// 
			// comboBox
			// 
			this.comboBox.Dock = DockStyle.Fill;
			this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox.Location = new Point(0, 0);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new Size(121, 21);
			this.comboBox.TabIndex = 0;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// GeschlechtControl
			// 
			this.Controls.Add(this.comboBox);
			this.Name = "GeschlechtControl";
			this.Size = new Size(121, 21);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events
        /// <summary>
        /// Wird beim Ändern des Geschlechtes aufgerufen
        /// </summary>
		public event EventHandler GenderChanged
		{
			add { this.genderChanged = (EventHandler)Delegate.Combine(this.genderChanged, value); }
			remove { this.genderChanged = (EventHandler)Delegate.Remove(this.genderChanged, value); }
		}
		#endregion

		/// <summary>
        /// Initialisiert ein neue Instanz der Klasse GeschlechtControl.
		/// </summary>
		public GeschlechtControl()
		{
			// The combo box only exists after InitializeComponent, so items can be filled only
			// after it.
			InitializeComponent();
			comboBox.Items.Clear();
			comboBox.Items.Add(Gender.Unknown);
			comboBox.Items.Add(Gender.Male);
			comboBox.Items.Add(Gender.Female);
			// Selecting index 0 raises SelectedIndexChanged, so GenderChanged can fire during
			// construction if a handler is already attached.
			comboBox.SelectedIndex = 0;
		}

		/// <summary>
        /// Ruft das ausgewählte Geschlecht ab oder legt dieses fest.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Gender SelectedGender
		{
            get 
            { 
                // Never null after construction, because the list always holds three entries and
                // index 0 is selected at start.
                return (Gender)comboBox.SelectedItem; 
            }
            set
            {
                // A value not in the list leaves the selection unchanged; a value equal to the
                // current one fires no change event.
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    if ((Gender)comboBox.Items[i] == value)
                    {
                        comboBox.SelectedIndex = i;
                    }
                }
            }
		}

        /// <summary>
        /// Löst das Geschlecht ändern ereignis aus, so es registriert ist.
        /// </summary>
		private void fireGenderChangedEvent()
		{
			// The null check skips the call when no handler is attached.
			if (genderChanged != null)
				genderChanged(this, new EventArgs());
		}

		#region Eventhandler
        /// <summary>
        /// Behandelt das Auswählen eines anderen Eintrages im Geschlecht.
        /// </summary>
        /// <param name="sender">Wer hat dieses Ereignis ausgelöst?</param>
        /// <param name="e">EventArgumente</param>
		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			fireGenderChangedEvent();
		}
		#endregion
	}
}
