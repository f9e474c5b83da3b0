/*
 * Shows one genealogy person read-only and forwards option changes from an embedded options
 * selector. Assigning Person copies that individual's fields into text boxes and rebuilds the
 * event list in ascending order. Assigning PersonenKaestchen does the same through the box's
 * individual, then enables the options selector. Changes reported by the selector are re-raised as
 * this control's own ElementOptionenGeandert event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Genea;
using Genea.AncestryCharts.Creation;

namespace Genea.AncestryCharts.Display
{
	public class PersonDetailControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelVater;
		private System.Windows.Forms.Label labelMutter;
		private System.Windows.Forms.Label labelGeburt;
		private System.Windows.Forms.Label labelTaufdatum;
		private System.Windows.Forms.Label labelWohnadresse;
		private System.Windows.Forms.Label labelBeruf;
        private TextBox textBoxName;
        private TextBox textBoxVater;
        private TextBox textBoxMutter;
        private TextBox textBoxGeburt;
        private TextBox textBoxTaufdatum;
        private TextBox textBoxWohnadresse;
        private TextBox textBoxBeruf;
        private Label labelEvents;
        private System.ComponentModel.Container components;
        private StammbaumElementOptionenAuswahlControl stammbaumElementOptionenAuswahlControl;
        private TextBox textBoxId;
        private Label labelId;
        private ListView listViewEvents;
        private ColumnHeader columnHeaderDate;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderDescription;
        private Label labelNumber;
        private TextBox textBoxNumber;
        private TextBox textBoxDateOfDeath;
        private Label labelDateOfDeath;

		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base class
		/// release the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonDetailControl));
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelVater = new System.Windows.Forms.Label();
            this.textBoxVater = new System.Windows.Forms.TextBox();
            this.labelMutter = new System.Windows.Forms.Label();
            this.textBoxMutter = new System.Windows.Forms.TextBox();
            this.labelGeburt = new System.Windows.Forms.Label();
            this.textBoxGeburt = new System.Windows.Forms.TextBox();
            this.labelTaufdatum = new System.Windows.Forms.Label();
            this.textBoxTaufdatum = new System.Windows.Forms.TextBox();
            this.labelWohnadresse = new System.Windows.Forms.Label();
            this.textBoxWohnadresse = new System.Windows.Forms.TextBox();
            this.labelBeruf = new System.Windows.Forms.Label();
            this.textBoxBeruf = new System.Windows.Forms.TextBox();
            this.labelEvents = new System.Windows.Forms.Label();
            this.textBoxId = new System.Windows.Forms.TextBox();
            this.labelId = new System.Windows.Forms.Label();
            this.listViewEvents = new System.Windows.Forms.ListView();
            this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.labelNumber = new System.Windows.Forms.Label();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.textBoxDateOfDeath = new System.Windows.Forms.TextBox();
            this.labelDateOfDeath = new System.Windows.Forms.Label();
            this.stammbaumElementOptionenAuswahlControl = new Genea.AncestryCharts.Creation.StammbaumElementOptionenAuswahlControl();
            this.SuspendLayout();
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            // 
            // labelVater
            // 
            resources.ApplyResources(this.labelVater, "labelVater");
            this.labelVater.Name = "labelVater";
            // 
            // textBoxVater
            // 
            resources.ApplyResources(this.textBoxVater, "textBoxVater");
            this.textBoxVater.Name = "textBoxVater";
            this.textBoxVater.ReadOnly = true;
            // 
            // labelMutter
            // 
            resources.ApplyResources(this.labelMutter, "labelMutter");
            this.labelMutter.Name = "labelMutter";
            // 
            // textBoxMutter
            // 
            resources.ApplyResources(this.textBoxMutter, "textBoxMutter");
            this.textBoxMutter.Name = "textBoxMutter";
            this.textBoxMutter.ReadOnly = true;
            // 
            // labelGeburt
            // 
            resources.ApplyResources(this.labelGeburt, "labelGeburt");
            this.labelGeburt.Name = "labelGeburt";
            // 
            // textBoxGeburt
            // 
            resources.ApplyResources(this.textBoxGeburt, "textBoxGeburt");
            this.textBoxGeburt.Name = "textBoxGeburt";
            this.textBoxGeburt.ReadOnly = true;
            // 
            // labelTaufdatum
            // 
            resources.ApplyResources(this.labelTaufdatum, "labelTaufdatum");
            this.labelTaufdatum.Name = "labelTaufdatum";
            // 
            // textBoxTaufdatum
            // 
            resources.ApplyResources(this.textBoxTaufdatum, "textBoxTaufdatum");
            this.textBoxTaufdatum.Name = "textBoxTaufdatum";
            this.textBoxTaufdatum.ReadOnly = true;
            // 
            // labelWohnadresse
            // 
            resources.ApplyResources(this.labelWohnadresse, "labelWohnadresse");
            this.labelWohnadresse.Name = "labelWohnadresse";
            // 
            // textBoxWohnadresse
            // 
            resources.ApplyResources(this.textBoxWohnadresse, "textBoxWohnadresse");
            this.textBoxWohnadresse.Name = "textBoxWohnadresse";
            this.textBoxWohnadresse.ReadOnly = true;
            // 
            // labelBeruf
            // 
            resources.ApplyResources(this.labelBeruf, "labelBeruf");
            this.labelBeruf.Name = "labelBeruf";
            // 
            // textBoxBeruf
            // 
            resources.ApplyResources(this.textBoxBeruf, "textBoxBeruf");
            this.textBoxBeruf.Name = "textBoxBeruf";
            this.textBoxBeruf.ReadOnly = true;
            // 
            // labelEvents
            // 
            resources.ApplyResources(this.labelEvents, "labelEvents");
            this.labelEvents.Name = "labelEvents";
            // 
            // textBoxId
            // 
            resources.ApplyResources(this.textBoxId, "textBoxId");
            this.textBoxId.Name = "textBoxId";
            this.textBoxId.ReadOnly = true;
            // 
            // labelId
            // 
            resources.ApplyResources(this.labelId, "labelId");
            this.labelId.Name = "labelId";
            // 
            // listViewEvents
            // 
            resources.ApplyResources(this.listViewEvents, "listViewEvents");
            this.listViewEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDate,
            this.columnHeaderType,
            this.columnHeaderDescription});
            this.listViewEvents.FullRowSelect = true;
            this.listViewEvents.Name = "listViewEvents";
            this.listViewEvents.UseCompatibleStateImageBehavior = false;
            this.listViewEvents.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderDate
            // 
            resources.ApplyResources(this.columnHeaderDate, "columnHeaderDate");
            // 
            // columnHeaderType
            // 
            resources.ApplyResources(this.columnHeaderType, "columnHeaderType");
            // 
            // columnHeaderDescription
            // 
            resources.ApplyResources(this.columnHeaderDescription, "columnHeaderDescription");
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.labelNumber.Name = "labelNumber";
            // 
            // textBoxNumber
            // 
            resources.ApplyResources(this.textBoxNumber, "textBoxNumber");
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.ReadOnly = true;
            // 
            // textBoxDateOfDeath
            // 
            resources.ApplyResources(this.textBoxDateOfDeath, "textBoxDateOfDeath");
            this.textBoxDateOfDeath.Name = "textBoxDateOfDeath";
            this.textBoxDateOfDeath.ReadOnly = true;
            // 
            // labelDateOfDeath
            // 
            resources.ApplyResources(this.labelDateOfDeath, "labelDateOfDeath");
            this.labelDateOfDeath.Name = "labelDateOfDeath";
            // 
            // stammbaumElementOptionenAuswahlControl
            // 
            resources.ApplyResources(this.stammbaumElementOptionenAuswahlControl, "stammbaumElementOptionenAuswahlControl");
            this.stammbaumElementOptionenAuswahlControl.Name = "stammbaumElementOptionenAuswahlControl";
            this.stammbaumElementOptionenAuswahlControl.ElementOptionenGeaendert += new System.EventHandler(this.stammbaumElementOptionenAuswahlControl1_ElementOptionenGeaendert);
            // 
            // PersonDetailControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBoxDateOfDeath);
            this.Controls.Add(this.labelDateOfDeath);
            this.Controls.Add(this.textBoxNumber);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.listViewEvents);
            this.Controls.Add(this.textBoxId);
            this.Controls.Add(this.stammbaumElementOptionenAuswahlControl);
            this.Controls.Add(this.textBoxBeruf);
            this.Controls.Add(this.textBoxWohnadresse);
            this.Controls.Add(this.textBoxTaufdatum);
            this.Controls.Add(this.textBoxGeburt);
            this.Controls.Add(this.textBoxMutter);
            this.Controls.Add(this.textBoxVater);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelId);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelVater);
            this.Controls.Add(this.labelMutter);
            this.Controls.Add(this.labelGeburt);
            this.Controls.Add(this.labelTaufdatum);
            this.Controls.Add(this.labelWohnadresse);
            this.Controls.Add(this.labelBeruf);
            this.Controls.Add(this.labelEvents);
            this.Name = "PersonDetailControl";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		
		/// <summary>
		/// Listeners receive this control as sender, not the embedded options selector that
		/// reported the change.
		/// </summary>
		public event EventHandler ElementOptionenGeandert;

		Individual person;
        PersonBox personenKaestchen;

		public PersonDetailControl()
		{
			InitializeComponent();
		}

		public PersonBox PersonenKaestchen {
			get {
				return personenKaestchen;
			}
			// The order matters: the Person setter disables the options selector, so it is enabled
			// only afterwards. A null box is ignored and the previous box stays selected.
			set {
				if (value == null) { return; }

				personenKaestchen = value;
				Person = value.Individual;
                stammbaumElementOptionenAuswahlControl.Enabled = true;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public Individual Person
		{
			get
			{
				return person;
			}
			set
			{
				// A null value leaves the previous person and every displayed field unchanged.
				if (value == null) { return; }

				person = value;

				// Steuercontrol deaktivieren für das Hauptelement
				stammbaumElementOptionenAuswahlControl.Enabled = false;

				textBoxName.Text = value.Name.ToString();
				textBoxVater.Text = value.Father.ToString();
				// The parent objects are kept in Tag so handlers can get the individual, not just
				// its text.
				textBoxVater.Tag = value.Father;
				textBoxMutter.Text = value.Mother.ToString();
				textBoxMutter.Tag = value.Mother;
				textBoxGeburt.Text = value.DateOfBirth.ToString() + " in " + value.AddressOfBirth;
				textBoxTaufdatum.Text = value.DateOfBaptism.ToString();
				textBoxWohnadresse.Text = value.Address;
				textBoxBeruf.Text = value.Occupation;
				textBoxId.Text = value.Id.ToString();
                textBoxNumber.Text = value.Number;
                textBoxDateOfDeath.Text = value.DateOfDeath.ToString();
				
                // Clearing first keeps events of a previously shown person from staying in the
                // list.
                listViewEvents.Items.Clear();
				foreach (IndividualEvent ev in value.GetOrderedEvents(SortOrder.Ascending)) {
					listViewEvents.Items.Add(individualEventToListViewItem(ev));
				}
			}
		}

		/// <summary>
		/// Builds a row with the date, the localized type and a description written relative to the
		/// currently shown person. The Tag keeps the event itself.
		/// </summary>
		private ListViewItem individualEventToListViewItem(IndividualEvent Event)
		{
			return new ListViewItem {
				Text = Event.Date.ToString(),
				SubItems = {
					Event.EventTypeLocalized,
					Event.ToString(person)
				},
				Tag = Event
			};
		}

		protected void OnElementOptionenGeandert()
		{
			// Raising is skipped when nobody has subscribed.
			if (ElementOptionenGeandert != null) {
				ElementOptionenGeandert(this, new EventArgs());
			}
		}

		private void stammbaumElementOptionenAuswahlControl1_ElementOptionenGeaendert(object sender, EventArgs e)
		{
			OnElementOptionenGeandert();
		}
	}
}
