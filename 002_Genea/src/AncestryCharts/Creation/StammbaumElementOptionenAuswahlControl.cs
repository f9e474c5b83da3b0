/*
 * Shows twelve check boxes and maps them one-to-one onto the flags of an ElementOptions. Five
 * pairs search for and trace mother, father, half-siblings, siblings and spouses, and two more
 * guess missing relations and restrict the search. Reading ElementOptionen takes a snapshot of the
 * boxes, and assigning it writes every flag back. Every check-state change, whether from the user
 * or from the setter, raises ElementOptionenGeaendert through one shared handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Genea.AncestryCharts.Creation
{
	public class StammbaumElementOptionenAuswahlControl : System.Windows.Forms.UserControl
	{
		private Container components;
		/// <summary>
		/// Ten boxes start checked; the boxes for guessing missing relations and restricting the
		/// search start unchecked, so a fresh control reports those two flags as false.
		/// </summary>
		private CheckBox checkBoxMutterWeiterverfolgen, checkBoxMutterSuchen, checkBoxVaterWeiterverfolgen,
			checkBoxVaterSuchen, checkBoxHalbgeschwisterWeiterverfolgen, checkBoxHalbgeschwisterSuchen, checkBoxGeschwisterWeiterverfolgen, checkBoxGeschwisterSuchen,
			checkBoxEhepartnerWeiterverfolgen, checkBoxFehlendeVerbindungenErraten, checkBoxSucheEinschraenken, checkBoxEhepartnerSuchen;


		protected override void Dispose(bool disposing)
		{
		    if (disposing && components != null)
		    {
		        components.Dispose();
		    }
		    base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(StammbaumElementOptionenAuswahlControl));
			this.checkBoxMutterWeiterverfolgen = new CheckBox();
			this.checkBoxMutterSuchen = new CheckBox();
			this.checkBoxVaterWeiterverfolgen = new CheckBox();
			this.checkBoxVaterSuchen = new CheckBox();
			this.checkBoxHalbgeschwisterWeiterverfolgen = new CheckBox();
			this.checkBoxHalbgeschwisterSuchen = new CheckBox();
			this.checkBoxGeschwisterWeiterverfolgen = new CheckBox();
			this.checkBoxGeschwisterSuchen = new CheckBox();
			this.checkBoxEhepartnerWeiterverfolgen = new CheckBox();
			this.checkBoxEhepartnerSuchen = new CheckBox();
			this.checkBoxFehlendeVerbindungenErraten = new CheckBox();
			this.checkBoxSucheEinschraenken = new CheckBox();
			this.SuspendLayout();
			// 
			// checkBoxMutterWeiterverfolgen
			// 
			resources.ApplyResources(this.checkBoxMutterWeiterverfolgen, "checkBoxMutterWeiterverfolgen");
			this.checkBoxMutterWeiterverfolgen.Checked = true;
			this.checkBoxMutterWeiterverfolgen.CheckState = CheckState.Checked;
			this.checkBoxMutterWeiterverfolgen.Name = "checkBoxMutterWeiterverfolgen";
			this.checkBoxMutterWeiterverfolgen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxMutterSuchen
			// 
			resources.ApplyResources(this.checkBoxMutterSuchen, "checkBoxMutterSuchen");
			this.checkBoxMutterSuchen.Checked = true;
			this.checkBoxMutterSuchen.CheckState = CheckState.Checked;
			this.checkBoxMutterSuchen.Name = "checkBoxMutterSuchen";
			this.checkBoxMutterSuchen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxVaterWeiterverfolgen
			// 
			resources.ApplyResources(this.checkBoxVaterWeiterverfolgen, "checkBoxVaterWeiterverfolgen");
			this.checkBoxVaterWeiterverfolgen.Checked = true;
			this.checkBoxVaterWeiterverfolgen.CheckState = CheckState.Checked;
			this.checkBoxVaterWeiterverfolgen.Name = "checkBoxVaterWeiterverfolgen";
			this.checkBoxVaterWeiterverfolgen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxVaterSuchen
			// 
			resources.ApplyResources(this.checkBoxVaterSuchen, "checkBoxVaterSuchen");
			this.checkBoxVaterSuchen.Checked = true;
			this.checkBoxVaterSuchen.CheckState = CheckState.Checked;
			this.checkBoxVaterSuchen.Name = "checkBoxVaterSuchen";
			this.checkBoxVaterSuchen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxHalbgeschwisterWeiterverfolgen
			// 
			resources.ApplyResources(this.checkBoxHalbgeschwisterWeiterverfolgen, "checkBoxHalbgeschwisterWeiterverfolgen");
			this.checkBoxHalbgeschwisterWeiterverfolgen.Checked = true;
			this.checkBoxHalbgeschwisterWeiterverfolgen.CheckState = CheckState.Checked;
			this.checkBoxHalbgeschwisterWeiterverfolgen.Name = "checkBoxHalbgeschwisterWeiterverfolgen";
			this.checkBoxHalbgeschwisterWeiterverfolgen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxHalbgeschwisterSuchen
			// 
			resources.ApplyResources(this.checkBoxHalbgeschwisterSuchen, "checkBoxHalbgeschwisterSuchen");
			this.checkBoxHalbgeschwisterSuchen.Checked = true;
			this.checkBoxHalbgeschwisterSuchen.CheckState = CheckState.Checked;
			this.checkBoxHalbgeschwisterSuchen.Name = "checkBoxHalbgeschwisterSuchen";
			this.checkBoxHalbgeschwisterSuchen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxGeschwisterWeiterverfolgen
			// 
			resources.ApplyResources(this.checkBoxGeschwisterWeiterverfolgen, "checkBoxGeschwisterWeiterverfolgen");
			this.checkBoxGeschwisterWeiterverfolgen.Checked = true;
			this.checkBoxGeschwisterWeiterverfolgen.CheckState = CheckState.Checked;
			this.checkBoxGeschwisterWeiterverfolgen.Name = "checkBoxGeschwisterWeiterverfolgen";
			this.checkBoxGeschwisterWeiterverfolgen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxGeschwisterSuchen
			// 
			resources.ApplyResources(this.checkBoxGeschwisterSuchen, "checkBoxGeschwisterSuchen");
			this.checkBoxGeschwisterSuchen.Checked = true;
			this.checkBoxGeschwisterSuchen.CheckState = CheckState.Checked;
			this.checkBoxGeschwisterSuchen.Name = "checkBoxGeschwisterSuchen";
			this.checkBoxGeschwisterSuchen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxEhepartnerWeiterverfolgen
			// 
			resources.ApplyResources(this.checkBoxEhepartnerWeiterverfolgen, "checkBoxEhepartnerWeiterverfolgen");
			this.checkBoxEhepartnerWeiterverfolgen.Checked = true;
			this.checkBoxEhepartnerWeiterverfolgen.CheckState = CheckState.Checked;
			this.checkBoxEhepartnerWeiterverfolgen.Name = "checkBoxEhepartnerWeiterverfolgen";
			this.checkBoxEhepartnerWeiterverfolgen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxEhepartnerSuchen
			// 
			resources.ApplyResources(this.checkBoxEhepartnerSuchen, "checkBoxEhepartnerSuchen");
			this.checkBoxEhepartnerSuchen.Checked = true;
			this.checkBoxEhepartnerSuchen.CheckState = CheckState.Checked;
			this.checkBoxEhepartnerSuchen.Name = "checkBoxEhepartnerSuchen";
			this.checkBoxEhepartnerSuchen.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxFehlendeVerbindungenErraten
			// 
			resources.ApplyResources(this.checkBoxFehlendeVerbindungenErraten, "checkBoxFehlendeVerbindungenErraten");
			this.checkBoxFehlendeVerbindungenErraten.Name = "checkBoxFehlendeVerbindungenErraten";
			this.checkBoxFehlendeVerbindungenErraten.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// checkBoxSucheEinschraenken
			// 
			resources.ApplyResources(this.checkBoxSucheEinschraenken, "checkBoxSucheEinschraenken");
			this.checkBoxSucheEinschraenken.Name = "checkBoxSucheEinschraenken";
			this.checkBoxSucheEinschraenken.UseVisualStyleBackColor = true;
			this.checkBoxSucheEinschraenken.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
			// 
			// StammbaumElementOptionenAuswahlControl
			// 
			this.Controls.Add(this.checkBoxSucheEinschraenken);
			this.Controls.Add(this.checkBoxFehlendeVerbindungenErraten);
			this.Controls.Add(this.checkBoxMutterWeiterverfolgen);
			this.Controls.Add(this.checkBoxMutterSuchen);
			this.Controls.Add(this.checkBoxVaterWeiterverfolgen);
			this.Controls.Add(this.checkBoxVaterSuchen);
			this.Controls.Add(this.checkBoxHalbgeschwisterWeiterverfolgen);
			this.Controls.Add(this.checkBoxHalbgeschwisterSuchen);
			this.Controls.Add(this.checkBoxGeschwisterWeiterverfolgen);
			this.Controls.Add(this.checkBoxGeschwisterSuchen);
			this.Controls.Add(this.checkBoxEhepartnerWeiterverfolgen);
			this.Controls.Add(this.checkBoxEhepartnerSuchen);
			this.Name = "StammbaumElementOptionenAuswahlControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public event EventHandler ElementOptionenGeaendert;

		public StammbaumElementOptionenAuswahlControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Hidden serialization keeps the designer from writing this computed value into
		/// InitializeComponent; the boxes' own Checked settings supply the defaults.
		/// </summary>
		[DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ElementOptions ElementOptionen
		{
			// The returned object is detached from the boxes, so changing its flags has no effect
			// until it is assigned back through the setter.
			get
			{
                // Builds a new ElementOptions on every read from the current check box states.
                return new ElementOptions()
                           {
                               SearchChildrenInOtherFamilies = this.checkBoxHalbgeschwisterSuchen.Checked,
							   TraceChildrenInOtherFamilies = this.checkBoxHalbgeschwisterWeiterverfolgen.Checked,
							   SearchSpouses = this.checkBoxEhepartnerSuchen.Checked,
							   TraceSpouses = this.checkBoxEhepartnerWeiterverfolgen.Checked,
							   SearchFather = this.checkBoxVaterSuchen.Checked,
							   TraceFather = this.checkBoxVaterWeiterverfolgen.Checked,
							   SearchMother = this.checkBoxMutterSuchen.Checked,
							   TraceMother = this.checkBoxMutterWeiterverfolgen.Checked,
							   SearchChildrenInMainFamily = this.checkBoxGeschwisterSuchen.Checked,
							   TraceChildrenInMainFamily = this.checkBoxGeschwisterWeiterverfolgen.Checked,
							   GuessMissingRelations = this.checkBoxFehlendeVerbindungenErraten.Checked,
                               RestrictSearch = this.checkBoxSucheEinschraenken.Checked};
			}
			set
			{
				// value must not be null, since each flag is read from it. Every assignment that
				// changes a box raises CheckStateChanged, so listeners may hear one event per
				// changed box before the final one.
				this.checkBoxHalbgeschwisterSuchen.Checked = value.SearchChildrenInOtherFamilies;
				this.checkBoxHalbgeschwisterWeiterverfolgen.Checked = value.TraceChildrenInOtherFamilies;

				this.checkBoxEhepartnerSuchen.Checked = value.SearchSpouses;
				this.checkBoxEhepartnerWeiterverfolgen.Checked = value.TraceSpouses;

				this.checkBoxGeschwisterSuchen.Checked = value.SearchChildrenInMainFamily;
				this.checkBoxGeschwisterWeiterverfolgen.Checked = value.TraceChildrenInMainFamily;

				this.checkBoxVaterSuchen.Checked = value.SearchFather;
				this.checkBoxVaterWeiterverfolgen.Checked = value.TraceFather;

				this.checkBoxMutterSuchen.Checked = value.SearchMother;
				this.checkBoxMutterWeiterverfolgen.Checked = value.TraceMother;

                this.checkBoxFehlendeVerbindungenErraten.Checked = value.GuessMissingRelations;
                this.checkBoxSucheEinschraenken.Checked = value.RestrictSearch;

                // Raised unconditionally, so subscribers are told even when the assigned options
                // match the boxes and no box fired.
                this.OnElementOptionenGeaendert();
			}
		}

		/// <summary>
		/// Raises the event only when a handler is attached, with the control as sender and empty
		/// arguments.
		/// </summary>
		private void OnElementOptionenGeaendert()
		{
			if (this.ElementOptionenGeaendert != null)
			{
				this.ElementOptionenGeaendert(this, new EventArgs());
			}
		}

        #region ereignisse

        /// <summary>
        /// Wired to all twelve boxes, so listeners cannot tell which option changed and must reread
        /// ElementOptionen.
        /// </summary>
        private void checkBox_CheckStateChanged(object sender, EventArgs e)
		{
			this.OnElementOptionenGeaendert();
		}

        #endregion ereignisse
	}
}
