/*
 * Collects the starting individual, a name and element options for a new family tree. The
 * constructor loads the saved default element options, falling back to the listed search and trace
 * flags all set on. Pressing OK writes the current options back as the new default. Picking a
 * known individual suggests a name and enables OK, and a toggle button resizes the form to show or
 * hide the options group. Key preview lets shortcut keys open the person search or help from any
 * control.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Genea.AncestryCharts;


namespace Genea.AncestryCharts.Creation
{
	public class CreateFamilyTreeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxOptionen;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonAbbrechen;
		private System.ComponentModel.Container components;
		private Genea.Input.SelectPersonControl personAuswahlControl;
		private System.Windows.Forms.Button buttonHilfe;
		/// <summary>
		/// Starts false, so the first click on the toggle button expands the form.
		/// </summary>
		private bool showExtendedOptions;
		private System.Windows.Forms.Button buttonMehr;
		private StammbaumElementOptionenAuswahlControl stammbaumElementOptionenAuswahlControl;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelPerson;

		public CreateFamilyTreeDialog()
		{
			InitializeComponent();

			// Must follow InitializeComponent, because the property writes into the options
			// control created there.
			this.ElementOptions =
				EntryPoint.Settings.GetSetting(Tools.Settings.SettingsPaths.DefaultElementOptions, new ElementOptions() {
						SearchChildrenInOtherFamilies = true,
						SearchSpouses = true,
						SearchChildrenInMainFamily = true,
						TraceChildrenInMainFamily = true,
						SearchMother = true,
						TraceMother = true,
						SearchFather = true,
						TraceFather = true
					});
            
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Individual Individual
		{
			get
			{
				return personAuswahlControl.Person;
			}
			set
			{
				personAuswahlControl.Person = value;
			}
		}

		public string FamilyTreeName
		{
			get
			{
				return textBoxName.Text;
			}
			set
			{
				textBoxName.Text = value;
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ElementOptions ElementOptions
        {
              get
              {
                    return stammbaumElementOptionenAuswahlControl.ElementOptionen;
              }
              set
              {
                    stammbaumElementOptionenAuswahlControl.ElementOptionen = value;
              }
        }

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Runs only for OK; Cancel closes without touching the stored defaults, so canceled
			// edits are not remembered.
			EntryPoint.Settings.PutSetting(Tools.Settings.SettingsPaths.DefaultElementOptions, this.ElementOptions);
		}

		private void personAuswahlControl_PersonGeaendert(object sender, System.EventArgs e)
		{
			// The object casts force a reference comparison, so only the UnknownIndividual
			// instance itself disables OK, whatever equality operator the type defines.
			if ((object)personAuswahlControl.Person != (object)Individual.UnknownIndividual)
			{
				// Overwrites any name the user typed each time the selected person changes.
				this.FamilyTreeName = Messages.FamilyTreeFor + personAuswahlControl.Person.Name;
				buttonOk.Enabled = true;
				buttonOk.Focus();
			}
			else
				buttonOk.Enabled = false;
		}

		private void buttonHilfe_Click(object sender, System.EventArgs e)
		{
			Genea.Tools.Help.HelpLauncher.OpenPage(Tools.Help.HelpPages.CreateFamilyTreeDialog);
		}

		private void StammbaumErstellenDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyData includes modifiers, so the whole key combination must match; this works from
			// child controls because KeyPreview is set.
			if (e.KeyData == Shortcuts.Parse(ShortcutKeys.SelectPerson))
				personAuswahlControl.OpenSearchDialog();
			else if (e.KeyData == Shortcuts.Parse(ShortcutKeys.Help))
				Genea.Tools.Help.HelpLauncher.OpenPage(Tools.Help.HelpPages.CreateFamilyTreeDialog);
		}

		private void buttonMehr_Click(object sender, EventArgs e)
		{
			// The flag flips before the check, so the branch applies the new state.
			this.showExtendedOptions = !this.showExtendedOptions;
			if (this.showExtendedOptions)
			{
				this.Height = 397;
				this.buttonMehr.Text = Messages.Less;
			}
			else
			{
				this.Height = 128;
				this.buttonMehr.Text = Messages.More;
			}
		}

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

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateFamilyTreeDialog));
			this.groupBoxOptionen = new System.Windows.Forms.GroupBox();
			this.stammbaumElementOptionenAuswahlControl = new Genea.AncestryCharts.Creation.StammbaumElementOptionenAuswahlControl();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonAbbrechen = new System.Windows.Forms.Button();
			this.buttonHilfe = new System.Windows.Forms.Button();
			this.buttonMehr = new System.Windows.Forms.Button();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.personAuswahlControl = new Genea.Input.SelectPersonControl();
			this.labelPerson = new System.Windows.Forms.Label();
			this.groupBoxOptionen.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxOptionen
			// 
			this.groupBoxOptionen.Controls.Add(this.stammbaumElementOptionenAuswahlControl);
			resources.ApplyResources(this.groupBoxOptionen, "groupBoxOptionen");
			this.groupBoxOptionen.Name = "groupBoxOptionen";
			this.groupBoxOptionen.TabStop = false;
			// 
			// stammbaumElementOptionenAuswahlControl
			// 
			resources.ApplyResources(this.stammbaumElementOptionenAuswahlControl, "stammbaumElementOptionenAuswahlControl");
			this.stammbaumElementOptionenAuswahlControl.Name = "stammbaumElementOptionenAuswahlControl";
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonAbbrechen
			// 
			this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonAbbrechen, "buttonAbbrechen");
			this.buttonAbbrechen.Name = "buttonAbbrechen";
			// 
			// buttonHilfe
			// 
			resources.ApplyResources(this.buttonHilfe, "buttonHilfe");
			this.buttonHilfe.Name = "buttonHilfe";
			this.buttonHilfe.Click += new System.EventHandler(this.buttonHilfe_Click);
			// 
			// buttonMehr
			// 
			resources.ApplyResources(this.buttonMehr, "buttonMehr");
			this.buttonMehr.Name = "buttonMehr";
			this.buttonMehr.Click += new System.EventHandler(this.buttonMehr_Click);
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
			// 
			// personAuswahlControl
			// 
			resources.ApplyResources(this.personAuswahlControl, "personAuswahlControl");
			this.personAuswahlControl.Name = "personAuswahlControl";
			this.personAuswahlControl.ShowUnknownIndividual = false;
			this.personAuswahlControl.PersonGeaendert += new System.EventHandler(this.personAuswahlControl_PersonGeaendert);
			// 
			// labelPerson
			// 
			resources.ApplyResources(this.labelPerson, "labelPerson");
			this.labelPerson.Name = "labelPerson";
			// 
			// CreateFamilyTreeDialog
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonAbbrechen;
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.buttonMehr);
			this.Controls.Add(this.buttonHilfe);
			this.Controls.Add(this.personAuswahlControl);
			this.Controls.Add(this.buttonAbbrechen);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBoxOptionen);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelPerson);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateFamilyTreeDialog";
			this.ShowInTaskbar = false;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StammbaumErstellenDialog_KeyDown);
			this.groupBoxOptionen.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
