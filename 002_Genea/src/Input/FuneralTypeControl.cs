using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Genea.Input
{
	/// <summary>
	/// Eingabesteuerelement für den Typ einer Bestattung
	/// </summary>
	public class FuneralTypeControl : UserControl
	{
		#region Variablen/Felder/Events

		private readonly List<FuneralType> types;

		private IContainer components;
		private ComboBox comboBox;

		/// <summary>
		/// Tritt auf, wenn ein Element ausgewählt wurde und die Eigenschaft SelectedIndex geändert wird.
		/// </summary>
		public event EventHandler FuneralTypeChanged;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Erstellt eine neue Instanz von FuneralTypeControl
		/// </summary>
		public FuneralTypeControl()
		{
			InitializeComponent();

			// Item positions must match the order of types below, because the index is the only
			// link between a label and its FuneralType.
			this.comboBox.Items.Clear();
			this.comboBox.Items.Add(Messages.FuneralTypeUnknown);
			this.comboBox.Items.Add(Messages.FuneralTypeBurrial);
			this.comboBox.Items.Add(Messages.FuneralTypeCremation);
			this.comboBox.Items.Add(Messages.FuneralTypeOther);
			// Starts on Unknown so that SelectedFuneralType has a valid index from the start.
			this.comboBox.SelectedIndex = 0;

			this.types = new List<FuneralType>(new FuneralType[] { FuneralType.Unknown, FuneralType.Burrial, FuneralType.Cremation, FuneralType.Other });
		}

		#endregion

		#region Einstellungen/Eigenschaften

		/// <summary>
		/// Ruft einen Typ ab oder legt einen fest.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FuneralType SelectedFuneralType
		{
			get { return this.types[this.comboBox.SelectedIndex]; }
			// A value missing from types gives IndexOf -1, which clears the selection; the getter
			// then throws for index -1.
			set { this.comboBox.SelectedIndex = this.types.IndexOf(value); }
		}

		#endregion

		private void fireGenderChangedEvent()
		{
			if (this.FuneralTypeChanged != null)
				this.FuneralTypeChanged(this, new EventArgs());
		}

		/// <summary>
		/// Fires both for the user's choices and for changes made through SelectedFuneralType.
		/// </summary>
		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.fireGenderChangedEvent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// comboBox
			// 
			this.comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox.FormattingEnabled = true;
			this.comboBox.Location = new System.Drawing.Point(0, 0);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(121, 21);
			this.comboBox.TabIndex = 0;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// FuneralTypeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboBox);
			this.Name = "FuneralTypeControl";
			this.Size = new System.Drawing.Size(121, 21);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
