/*
 * A WinForms user control that edits a PersonBoxDisplayOptions object through check boxes, two
 * font pickers and four color pickers. Assigning DarstellungsOptionen stores the object, fills
 * missing fonts with system fonts and copies every option into the controls through
 * anzeigeAktualisieren. From then on, each control's handler writes its value straight back into
 * that same stored object and raises DarstellungsOptionenGeaendert. Two flags, doUpdate and
 * farbenEventsArbarbeiten, keep the refresh and the color handlers from working on half-set state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Genea.AncestryCharts.Display;

namespace Genea.AncestryCharts.Display {
	public class PersonBoxDisplayOptionsControl : System.Windows.Forms.UserControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox checkBoxBeruf;
		private System.Windows.Forms.CheckBox checkBoxWohnort;
		private System.Windows.Forms.CheckBox checkBoxGeburtsdatum;
		private System.Windows.Forms.CheckBox checkBoxSterbedatum;
		private System.Windows.Forms.CheckBox checkBoxGeburtsort;
		private System.Windows.Forms.CheckBox checkBoxGeschlecht;
		private System.Windows.Forms.CheckBox checkBoxTaufdatum;
		private System.Windows.Forms.Label labelEigenschaften;
		private System.Windows.Forms.Label labelNameFont;
		private System.Windows.Forms.TextBox textBoxNameFont;
		private System.Windows.Forms.Button buttonNameFont;
		private System.Windows.Forms.Label labelTextFont;
		private System.Windows.Forms.Button buttonTextFont;
		private System.Windows.Forms.TextBox textBoxTextFont;
		private System.Windows.Forms.CheckBox checkBoxAusgangspersonHervorheben;
		private System.Windows.Forms.GroupBox groupBoxDaten;
		private System.Windows.Forms.GroupBox groupBoxNormalMarkiert;
		private System.Windows.Forms.GroupBox groupBoxNormalNichtMarkiert;
		private System.Windows.Forms.TabControl tabControlFarben;
		private System.Windows.Forms.TabPage tabPageNormal;
		private System.Windows.Forms.TabPage tabPageAusgangsperson;
		private System.Windows.Forms.GroupBox groupBoxSchriften;
		private System.Windows.Forms.GroupBox groupBoxFarben;
		private System.Windows.Forms.GroupBox groupBoxMarkiert;
		private System.Windows.Forms.GroupBox groupBoxNormal;
		private System.Windows.Forms.GroupBox groupBoxMarkiertAusgangsperson;
		private System.Windows.Forms.GroupBox groupBoxNormalAusgangsperson;
		private KaestchenFarbenAuswahlControl kaestchenFarbenAuswahlControlNormalAusgangsperson;
		private KaestchenFarbenAuswahlControl kaestchenFarbenAuswahlControlMarkiertAusgangsperson;
		private KaestchenFarbenAuswahlControl kaestchenFarbenAuswahlControlNormal;
		private KaestchenFarbenAuswahlControl kaestchenFarbenAuswahlControlMarkiert;
		/// <summary>
		/// The options object being edited; every handler below writes into it, and
		/// anzeigeAktualisieren reads from it.
		/// </summary>
		private PersonBoxDisplayOptions optionen;
		private System.Windows.Forms.CheckBox checkBoxAlterLebend;

		/// <summary>
		/// Cached copies of the fonts shown in the read-only text boxes; they also seed the font
		/// dialogs as the preselected font.
		/// </summary>
		private System.Drawing.Font textFont;
		private System.Drawing.Font nameFont;
		private System.Windows.Forms.CheckBox checkBoxAlterVerstorben;

		/// <summary>
		/// Raised after each change the user makes; it carries no details, so listeners read
		/// DarstellungsOptionen to get the new values.
		/// </summary>
		public event EventHandler DarstellungsOptionenGeaendert;


		public PersonBoxDisplayOptionsControl() {
			InitializeComponent();
			// Goes through the setter rather than the field, so optionen is set, its fonts are
			// defaulted and the controls are filled before any handler can run.
			DarstellungsOptionen = new PersonBoxDisplayOptions();
		}


		/// <summary>
		/// Hidden keeps the designer from writing this property into InitializeComponent code.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public Genea.AncestryCharts.Display.PersonBoxDisplayOptions DarstellungsOptionen {
			get {
				return optionen;
			}
			set {
				// While doUpdate is false, any call to anzeigeAktualisieren returns at once; it is
				// set back to true before the single refresh below.
				doUpdate = false;
				optionen = value;
				// Missing fonts are filled in on the assigned object itself, so the caller's
				// options also end up with these system fonts.
				if (optionen.NameFont == null)
					optionen.NameFont = SystemFonts.CaptionFont;
				if (optionen.TextFont == null)
					optionen.TextFont = SystemFonts.DefaultFont;
				doUpdate = true;
				anzeigeAktualisieren();
			}
		}

		/// <summary>
		/// Gate for anzeigeAktualisieren; false only inside the DarstellungsOptionen setter.
		/// </summary>
		private bool doUpdate = true;
		/// <summary>
		/// Gate for the four color-picker handlers; false only while anzeigeAktualisieren pushes
		/// colors into the pickers.
		/// </summary>
		private bool farbenEventsArbarbeiten = true;
		/// <summary>
		/// Copies every value from optionen into the controls. Setting Checked to a different value
		/// runs that check box's CheckedChanged handler, which writes the same value back and
		/// raises the change event; only the color handlers are muted.
		/// </summary>
		private void anzeigeAktualisieren() {
			if (doUpdate) {
				checkBoxAlterLebend.Checked = optionen.ShowAgeLiving;
				checkBoxAlterVerstorben.Checked = optionen.ShowAgeDeceased;
				checkBoxBeruf.Checked = optionen.ShowOccupation;
				checkBoxGeburtsdatum.Checked = optionen.ShowDateOfBirth;
				checkBoxGeburtsort.Checked = optionen.ShowAddressOfBirth;
				checkBoxGeschlecht.Checked = optionen.ShowGender;
				checkBoxSterbedatum.Checked = optionen.ShowDateOfDeath;
				checkBoxTaufdatum.Checked = optionen.ShowDateOfBaptism;
				checkBoxWohnort.Checked = optionen.ShowAddress;
				textFont = optionen.TextFont;
				// Shows the font as name and point size; for example, a font named X of size 8.25
				// gives "X, 8.25", with the decimal separator taken from the current culture.
				textBoxTextFont.Text = textFont.Name + ", " + textFont.Size.ToString();
				nameFont = optionen.NameFont;
				textBoxNameFont.Text = nameFont.Name + ", " + nameFont.Size.ToString();
				checkBoxAusgangspersonHervorheben.Checked = optionen.HighlightOriginatingPerson;
				// If a picker raises FarbeGeaendert while its three colors are set one by one, its
				// handler would read a half-updated set and copy it into optionen; muting the
				// handlers here prevents that.
				farbenEventsArbarbeiten = false;
				// 1. Farben für markierte Personen
				kaestchenFarbenAuswahlControlMarkiert.Hintergrundfarbe = optionen.SelectedBackgroundColor;
				kaestchenFarbenAuswahlControlMarkiert.Linienfarbe = optionen.SelectedLinesColor;
				kaestchenFarbenAuswahlControlMarkiert.Textfarbe = optionen.SelectedTextColor;
				// 2. Farben für normale Personen
				kaestchenFarbenAuswahlControlNormal.Hintergrundfarbe = optionen.NormalBackgroundColor;
				kaestchenFarbenAuswahlControlNormal.Linienfarbe = optionen.NormalLinesColor;
				kaestchenFarbenAuswahlControlNormal.Textfarbe = optionen.NormalTextColor;
				// 3. Farben für markierten Stammvater
				kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Hintergrundfarbe = optionen.SelectedBackgroundOriginatingPersonColor;
				kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Linienfarbe = optionen.SelectedLinesOriginatingPersonColor;
				kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Textfarbe = optionen.SelectedTextOriginatingPersonColor;
				// 4. Farben für normalen Stammvater
				kaestchenFarbenAuswahlControlNormalAusgangsperson.Hintergrundfarbe = optionen.NormalBackgroundOriginatingPersonColor;
				kaestchenFarbenAuswahlControlNormalAusgangsperson.Linienfarbe = optionen.NormalLinesOriginatingPersonColor;
				kaestchenFarbenAuswahlControlNormalAusgangsperson.Textfarbe = optionen.NormalTextOriginatingPersonColor;
				farbenEventsArbarbeiten = true;
			}
		}

		/// <summary>
		/// With no subscribers the delegate is null and nothing happens; the sender is this control
		/// and the arguments are empty.
		/// </summary>
		protected void OnDarstellungsOptionenGeaendert() {
			if (DarstellungsOptionenGeaendert != null)
				DarstellungsOptionenGeaendert(this, new EventArgs());
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components is only disposed when disposing is true and it was created; the base
			// class then disposes the child controls.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonBoxDisplayOptionsControl));
			this.checkBoxBeruf = new System.Windows.Forms.CheckBox();
			this.checkBoxWohnort = new System.Windows.Forms.CheckBox();
			this.checkBoxGeburtsdatum = new System.Windows.Forms.CheckBox();
			this.checkBoxSterbedatum = new System.Windows.Forms.CheckBox();
			this.checkBoxGeburtsort = new System.Windows.Forms.CheckBox();
			this.groupBoxDaten = new System.Windows.Forms.GroupBox();
			this.checkBoxAlterVerstorben = new System.Windows.Forms.CheckBox();
			this.labelEigenschaften = new System.Windows.Forms.Label();
			this.checkBoxTaufdatum = new System.Windows.Forms.CheckBox();
			this.checkBoxAlterLebend = new System.Windows.Forms.CheckBox();
			this.checkBoxGeschlecht = new System.Windows.Forms.CheckBox();
			this.checkBoxAusgangspersonHervorheben = new System.Windows.Forms.CheckBox();
			this.buttonTextFont = new System.Windows.Forms.Button();
			this.textBoxTextFont = new System.Windows.Forms.TextBox();
			this.labelTextFont = new System.Windows.Forms.Label();
			this.buttonNameFont = new System.Windows.Forms.Button();
			this.textBoxNameFont = new System.Windows.Forms.TextBox();
			this.labelNameFont = new System.Windows.Forms.Label();
			this.groupBoxNormalMarkiert = new System.Windows.Forms.GroupBox();
			this.groupBoxNormalNichtMarkiert = new System.Windows.Forms.GroupBox();
			this.tabControlFarben = new System.Windows.Forms.TabControl();
			this.tabPageNormal = new System.Windows.Forms.TabPage();
			this.groupBoxMarkiert = new System.Windows.Forms.GroupBox();
			this.kaestchenFarbenAuswahlControlMarkiert = new Genea.AncestryCharts.Display.KaestchenFarbenAuswahlControl();
			this.groupBoxNormal = new System.Windows.Forms.GroupBox();
			this.kaestchenFarbenAuswahlControlNormal = new Genea.AncestryCharts.Display.KaestchenFarbenAuswahlControl();
			this.tabPageAusgangsperson = new System.Windows.Forms.TabPage();
			this.groupBoxMarkiertAusgangsperson = new System.Windows.Forms.GroupBox();
			this.kaestchenFarbenAuswahlControlMarkiertAusgangsperson = new Genea.AncestryCharts.Display.KaestchenFarbenAuswahlControl();
			this.groupBoxNormalAusgangsperson = new System.Windows.Forms.GroupBox();
			this.kaestchenFarbenAuswahlControlNormalAusgangsperson = new Genea.AncestryCharts.Display.KaestchenFarbenAuswahlControl();
			this.groupBoxSchriften = new System.Windows.Forms.GroupBox();
			this.groupBoxFarben = new System.Windows.Forms.GroupBox();
			this.groupBoxDaten.SuspendLayout();
			this.tabControlFarben.SuspendLayout();
			this.tabPageNormal.SuspendLayout();
			this.groupBoxMarkiert.SuspendLayout();
			this.groupBoxNormal.SuspendLayout();
			this.tabPageAusgangsperson.SuspendLayout();
			this.groupBoxMarkiertAusgangsperson.SuspendLayout();
			this.groupBoxNormalAusgangsperson.SuspendLayout();
			this.groupBoxSchriften.SuspendLayout();
			this.groupBoxFarben.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxBeruf
			// 
			resources.ApplyResources(this.checkBoxBeruf, "checkBoxBeruf");
			this.checkBoxBeruf.Name = "checkBoxBeruf";
			this.checkBoxBeruf.CheckedChanged += new System.EventHandler(this.checkBoxBeruf_CheckedChanged);
			// 
			// checkBoxWohnort
			// 
			resources.ApplyResources(this.checkBoxWohnort, "checkBoxWohnort");
			this.checkBoxWohnort.Name = "checkBoxWohnort";
			this.checkBoxWohnort.CheckedChanged += new System.EventHandler(this.checkBoxWohnort_CheckedChanged);
			// 
			// checkBoxGeburtsdatum
			// 
			resources.ApplyResources(this.checkBoxGeburtsdatum, "checkBoxGeburtsdatum");
			this.checkBoxGeburtsdatum.Name = "checkBoxGeburtsdatum";
			this.checkBoxGeburtsdatum.CheckedChanged += new System.EventHandler(this.checkBoxGeburtsdatum_CheckedChanged);
			// 
			// checkBoxSterbedatum
			// 
			resources.ApplyResources(this.checkBoxSterbedatum, "checkBoxSterbedatum");
			this.checkBoxSterbedatum.Name = "checkBoxSterbedatum";
			this.checkBoxSterbedatum.CheckedChanged += new System.EventHandler(this.checkBoxSterbedatum_CheckedChanged);
			// 
			// checkBoxGeburtsort
			// 
			resources.ApplyResources(this.checkBoxGeburtsort, "checkBoxGeburtsort");
			this.checkBoxGeburtsort.Name = "checkBoxGeburtsort";
			this.checkBoxGeburtsort.CheckedChanged += new System.EventHandler(this.checkBoxGeburtsort_CheckedChanged);
			// 
			// groupBoxDaten
			// 
			resources.ApplyResources(this.groupBoxDaten, "groupBoxDaten");
			this.groupBoxDaten.Controls.Add(this.checkBoxAlterVerstorben);
			this.groupBoxDaten.Controls.Add(this.labelEigenschaften);
			this.groupBoxDaten.Controls.Add(this.checkBoxTaufdatum);
			this.groupBoxDaten.Controls.Add(this.checkBoxAlterLebend);
			this.groupBoxDaten.Controls.Add(this.checkBoxGeschlecht);
			this.groupBoxDaten.Controls.Add(this.checkBoxGeburtsdatum);
			this.groupBoxDaten.Controls.Add(this.checkBoxGeburtsort);
			this.groupBoxDaten.Controls.Add(this.checkBoxBeruf);
			this.groupBoxDaten.Controls.Add(this.checkBoxSterbedatum);
			this.groupBoxDaten.Controls.Add(this.checkBoxWohnort);
			this.groupBoxDaten.Name = "groupBoxDaten";
			this.groupBoxDaten.TabStop = false;
			// 
			// checkBoxAlterVerstorben
			// 
			resources.ApplyResources(this.checkBoxAlterVerstorben, "checkBoxAlterVerstorben");
			this.checkBoxAlterVerstorben.Name = "checkBoxAlterVerstorben";
			this.checkBoxAlterVerstorben.CheckedChanged += new System.EventHandler(this.checkBoxAlterVerstorben_CheckedChanged);
			// 
			// labelEigenschaften
			// 
			resources.ApplyResources(this.labelEigenschaften, "labelEigenschaften");
			this.labelEigenschaften.Name = "labelEigenschaften";
			// 
			// checkBoxTaufdatum
			// 
			resources.ApplyResources(this.checkBoxTaufdatum, "checkBoxTaufdatum");
			this.checkBoxTaufdatum.Name = "checkBoxTaufdatum";
			this.checkBoxTaufdatum.CheckedChanged += new System.EventHandler(this.checkBoxTaufdatum_CheckedChanged);
			// 
			// checkBoxAlterLebend
			// 
			resources.ApplyResources(this.checkBoxAlterLebend, "checkBoxAlterLebend");
			this.checkBoxAlterLebend.Name = "checkBoxAlterLebend";
			this.checkBoxAlterLebend.CheckedChanged += new System.EventHandler(this.checkBoxAlterLebend_CheckedChanged);
			// 
			// checkBoxGeschlecht
			// 
			resources.ApplyResources(this.checkBoxGeschlecht, "checkBoxGeschlecht");
			this.checkBoxGeschlecht.Name = "checkBoxGeschlecht";
			this.checkBoxGeschlecht.CheckedChanged += new System.EventHandler(this.checkBoxGeschlecht_CheckedChanged);
			// 
			// checkBoxAusgangspersonHervorheben
			// 
			resources.ApplyResources(this.checkBoxAusgangspersonHervorheben, "checkBoxAusgangspersonHervorheben");
			this.checkBoxAusgangspersonHervorheben.Checked = true;
			this.checkBoxAusgangspersonHervorheben.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAusgangspersonHervorheben.Name = "checkBoxAusgangspersonHervorheben";
			this.checkBoxAusgangspersonHervorheben.CheckedChanged += new System.EventHandler(this.checkBoxAusgangspersonHervorheben_CheckedChanged);
			// 
			// buttonTextFont
			// 
			resources.ApplyResources(this.buttonTextFont, "buttonTextFont");
			this.buttonTextFont.Name = "buttonTextFont";
			this.buttonTextFont.Click += new System.EventHandler(this.buttonTextFont_Click);
			// 
			// textBoxTextFont
			// 
			resources.ApplyResources(this.textBoxTextFont, "textBoxTextFont");
			this.textBoxTextFont.Name = "textBoxTextFont";
			this.textBoxTextFont.ReadOnly = true;
			this.textBoxTextFont.TabStop = false;
			// 
			// labelTextFont
			// 
			resources.ApplyResources(this.labelTextFont, "labelTextFont");
			this.labelTextFont.Name = "labelTextFont";
			// 
			// buttonNameFont
			// 
			resources.ApplyResources(this.buttonNameFont, "buttonNameFont");
			this.buttonNameFont.Name = "buttonNameFont";
			this.buttonNameFont.Click += new System.EventHandler(this.buttonNameFont_Click);
			// 
			// textBoxNameFont
			// 
			resources.ApplyResources(this.textBoxNameFont, "textBoxNameFont");
			this.textBoxNameFont.Name = "textBoxNameFont";
			this.textBoxNameFont.ReadOnly = true;
			this.textBoxNameFont.TabStop = false;
			// 
			// labelNameFont
			// 
			resources.ApplyResources(this.labelNameFont, "labelNameFont");
			this.labelNameFont.Name = "labelNameFont";
			// 
			// groupBoxNormalMarkiert
			// 
			resources.ApplyResources(this.groupBoxNormalMarkiert, "groupBoxNormalMarkiert");
			this.groupBoxNormalMarkiert.Name = "groupBoxNormalMarkiert";
			this.groupBoxNormalMarkiert.TabStop = false;
			// 
			// groupBoxNormalNichtMarkiert
			// 
			resources.ApplyResources(this.groupBoxNormalNichtMarkiert, "groupBoxNormalNichtMarkiert");
			this.groupBoxNormalNichtMarkiert.Name = "groupBoxNormalNichtMarkiert";
			this.groupBoxNormalNichtMarkiert.TabStop = false;
			// 
			// tabControlFarben
			// 
			resources.ApplyResources(this.tabControlFarben, "tabControlFarben");
			this.tabControlFarben.Controls.Add(this.tabPageNormal);
			this.tabControlFarben.Controls.Add(this.tabPageAusgangsperson);
			this.tabControlFarben.Name = "tabControlFarben";
			this.tabControlFarben.SelectedIndex = 0;
			// 
			// tabPageNormal
			// 
			this.tabPageNormal.Controls.Add(this.groupBoxMarkiert);
			this.tabPageNormal.Controls.Add(this.groupBoxNormal);
			resources.ApplyResources(this.tabPageNormal, "tabPageNormal");
			this.tabPageNormal.Name = "tabPageNormal";
			// 
			// groupBoxMarkiert
			// 
			resources.ApplyResources(this.groupBoxMarkiert, "groupBoxMarkiert");
			this.groupBoxMarkiert.Controls.Add(this.kaestchenFarbenAuswahlControlMarkiert);
			this.groupBoxMarkiert.Name = "groupBoxMarkiert";
			this.groupBoxMarkiert.TabStop = false;
			// 
			// kaestchenFarbenAuswahlControlMarkiert
			// 
			this.kaestchenFarbenAuswahlControlMarkiert.Hintergrundfarbe = System.Drawing.Color.Empty;
			this.kaestchenFarbenAuswahlControlMarkiert.Linienfarbe = System.Drawing.Color.Empty;
			resources.ApplyResources(this.kaestchenFarbenAuswahlControlMarkiert, "kaestchenFarbenAuswahlControlMarkiert");
			this.kaestchenFarbenAuswahlControlMarkiert.Name = "kaestchenFarbenAuswahlControlMarkiert";
			this.kaestchenFarbenAuswahlControlMarkiert.Textfarbe = System.Drawing.Color.Empty;
			this.kaestchenFarbenAuswahlControlMarkiert.FarbeGeaendert += new System.EventHandler(this.farbenAuswahlControlMarkiert_FarbenGaendert);
			// 
			// groupBoxNormal
			// 
			resources.ApplyResources(this.groupBoxNormal, "groupBoxNormal");
			this.groupBoxNormal.Controls.Add(this.kaestchenFarbenAuswahlControlNormal);
			this.groupBoxNormal.Name = "groupBoxNormal";
			this.groupBoxNormal.TabStop = false;
			// 
			// kaestchenFarbenAuswahlControlNormal
			// 
			this.kaestchenFarbenAuswahlControlNormal.Hintergrundfarbe = System.Drawing.Color.Empty;
			this.kaestchenFarbenAuswahlControlNormal.Linienfarbe = System.Drawing.Color.Empty;
			resources.ApplyResources(this.kaestchenFarbenAuswahlControlNormal, "kaestchenFarbenAuswahlControlNormal");
			this.kaestchenFarbenAuswahlControlNormal.Name = "kaestchenFarbenAuswahlControlNormal";
			this.kaestchenFarbenAuswahlControlNormal.Textfarbe = System.Drawing.Color.Empty;
			this.kaestchenFarbenAuswahlControlNormal.FarbeGeaendert += new System.EventHandler(this.farbenAuswahlControlNormal_FarbenGaendert);
			// 
			// tabPageAusgangsperson
			// 
			this.tabPageAusgangsperson.Controls.Add(this.groupBoxMarkiertAusgangsperson);
			this.tabPageAusgangsperson.Controls.Add(this.groupBoxNormalAusgangsperson);
			resources.ApplyResources(this.tabPageAusgangsperson, "tabPageAusgangsperson");
			this.tabPageAusgangsperson.Name = "tabPageAusgangsperson";
			// 
			// groupBoxMarkiertAusgangsperson
			// 
			resources.ApplyResources(this.groupBoxMarkiertAusgangsperson, "groupBoxMarkiertAusgangsperson");
			this.groupBoxMarkiertAusgangsperson.Controls.Add(this.kaestchenFarbenAuswahlControlMarkiertAusgangsperson);
			this.groupBoxMarkiertAusgangsperson.Name = "groupBoxMarkiertAusgangsperson";
			this.groupBoxMarkiertAusgangsperson.TabStop = false;
			// 
			// kaestchenFarbenAuswahlControlMarkiertAusgangsperson
			// 
			this.kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Hintergrundfarbe = System.Drawing.Color.Empty;
			this.kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Linienfarbe = System.Drawing.Color.Empty;
			resources.ApplyResources(this.kaestchenFarbenAuswahlControlMarkiertAusgangsperson, "kaestchenFarbenAuswahlControlMarkiertAusgangsperson");
			this.kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Name = "kaestchenFarbenAuswahlControlMarkiertAusgangsperson";
			this.kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Textfarbe = System.Drawing.Color.Empty;
			this.kaestchenFarbenAuswahlControlMarkiertAusgangsperson.FarbeGeaendert += new System.EventHandler(this.farbenAuswahlControlMarkiertAusgangsperson_FarbenGaendert);
			// 
			// groupBoxNormalAusgangsperson
			// 
			resources.ApplyResources(this.groupBoxNormalAusgangsperson, "groupBoxNormalAusgangsperson");
			this.groupBoxNormalAusgangsperson.Controls.Add(this.kaestchenFarbenAuswahlControlNormalAusgangsperson);
			this.groupBoxNormalAusgangsperson.Name = "groupBoxNormalAusgangsperson";
			this.groupBoxNormalAusgangsperson.TabStop = false;
			// 
			// kaestchenFarbenAuswahlControlNormalAusgangsperson
			// 
			this.kaestchenFarbenAuswahlControlNormalAusgangsperson.Hintergrundfarbe = System.Drawing.Color.Empty;
			this.kaestchenFarbenAuswahlControlNormalAusgangsperson.Linienfarbe = System.Drawing.Color.Empty;
			resources.ApplyResources(this.kaestchenFarbenAuswahlControlNormalAusgangsperson, "kaestchenFarbenAuswahlControlNormalAusgangsperson");
			this.kaestchenFarbenAuswahlControlNormalAusgangsperson.Name = "kaestchenFarbenAuswahlControlNormalAusgangsperson";
			this.kaestchenFarbenAuswahlControlNormalAusgangsperson.Textfarbe = System.Drawing.Color.Empty;
			this.kaestchenFarbenAuswahlControlNormalAusgangsperson.FarbeGeaendert += new System.EventHandler(this.farbenAuswahlControlNormalAusgangsperson_FarbenGaendert);
			// 
			// groupBoxSchriften
			// 
			resources.ApplyResources(this.groupBoxSchriften, "groupBoxSchriften");
			this.groupBoxSchriften.Controls.Add(this.textBoxTextFont);
			this.groupBoxSchriften.Controls.Add(this.textBoxNameFont);
			this.groupBoxSchriften.Controls.Add(this.buttonTextFont);
			this.groupBoxSchriften.Controls.Add(this.buttonNameFont);
			this.groupBoxSchriften.Controls.Add(this.labelNameFont);
			this.groupBoxSchriften.Controls.Add(this.labelTextFont);
			this.groupBoxSchriften.Name = "groupBoxSchriften";
			this.groupBoxSchriften.TabStop = false;
			// 
			// groupBoxFarben
			// 
			resources.ApplyResources(this.groupBoxFarben, "groupBoxFarben");
			this.groupBoxFarben.Controls.Add(this.checkBoxAusgangspersonHervorheben);
			this.groupBoxFarben.Controls.Add(this.tabControlFarben);
			this.groupBoxFarben.Name = "groupBoxFarben";
			this.groupBoxFarben.TabStop = false;
			// 
			// PersonDataOptionsControl
			// 
			this.Controls.Add(this.groupBoxFarben);
			this.Controls.Add(this.groupBoxSchriften);
			this.Controls.Add(this.groupBoxDaten);
			this.Name = "PersonDataOptionsControl";
			resources.ApplyResources(this, "$this");
			this.groupBoxDaten.ResumeLayout(false);
			this.groupBoxDaten.PerformLayout();
			this.tabControlFarben.ResumeLayout(false);
			this.tabPageNormal.ResumeLayout(false);
			this.groupBoxMarkiert.ResumeLayout(false);
			this.groupBoxNormal.ResumeLayout(false);
			this.tabPageAusgangsperson.ResumeLayout(false);
			this.groupBoxMarkiertAusgangsperson.ResumeLayout(false);
			this.groupBoxNormalAusgangsperson.ResumeLayout(false);
			this.groupBoxSchriften.ResumeLayout(false);
			this.groupBoxSchriften.PerformLayout();
			this.groupBoxFarben.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each check box handler copies its new Checked state into one option flag and then raises
		/// the change event, so listeners see the updated value.
		/// </summary>
		private void checkBoxGeburtsdatum_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowDateOfBirth = checkBoxGeburtsdatum.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		/// <summary>
		/// Same pattern as the other check boxes: Checked becomes ShowDateOfDeath.
		/// </summary>
		private void checkBoxSterbedatum_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowDateOfDeath = checkBoxSterbedatum.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		private void checkBoxBeruf_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowOccupation = checkBoxBeruf.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		private void checkBoxWohnort_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowAddress = checkBoxWohnort.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		/// <summary>
		/// Same pattern: Checked becomes ShowAddressOfBirth.
		/// </summary>
		private void checkBoxGeburtsort_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowAddressOfBirth = checkBoxGeburtsort.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		private void checkBoxTaufdatum_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowDateOfBaptism = checkBoxTaufdatum.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		private void checkBoxGeschlecht_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowGender = checkBoxGeschlecht.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		/// <summary>
		/// The living and deceased age options are separate flags, so both can be on or off
		/// independently.
		/// </summary>
		private void checkBoxAlterLebend_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowAgeLiving = checkBoxAlterLebend.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		private void checkBoxAlterVerstorben_CheckedChanged(object sender, System.EventArgs e) {
			optionen.ShowAgeDeceased = checkBoxAlterVerstorben.Checked;
			OnDarstellungsOptionenGeaendert();
		}

		/// <summary>
		/// The dialog opens with the current name font selected. Cancel leaves optionen, the cache
		/// and the text box unchanged; on OK all three are updated before the event fires.
		/// </summary>
		private void buttonNameFont_Click(object sender, System.EventArgs e) {
			FontDialog dialog = new FontDialog();
			dialog.Font = nameFont;
			if (dialog.ShowDialog() == DialogResult.OK) {
				optionen.NameFont = dialog.Font;
				nameFont = optionen.NameFont;
				textBoxNameFont.Text = nameFont.Name + ", " + nameFont.Size.ToString();
				OnDarstellungsOptionenGeaendert();
			}
		}

		/// <summary>
		/// Mirrors buttonNameFont_Click for the body-text font.
		/// </summary>
		private void buttonTextFont_Click(object sender, System.EventArgs e) {
			FontDialog dialog = new FontDialog();
			dialog.Font = textFont;
			if (dialog.ShowDialog() == DialogResult.OK) {
				optionen.TextFont = dialog.Font;
				textFont = optionen.TextFont;
				textBoxTextFont.Text = textFont.Name + ", " + textFont.Size.ToString();
				OnDarstellungsOptionenGeaendert();
			}
		}

		/// <summary>
		/// Also runs during anzeigeAktualisieren, because the designer starts this box as checked
		/// and a false option unchecks it. Removing the tab only hides the originating-person
		/// pickers; their colors stay in optionen. The Contains check stops the page from being
		/// added twice.
		/// </summary>
		private void checkBoxAusgangspersonHervorheben_CheckedChanged(object sender, System.EventArgs e) {
			bool neuerWert = (sender as CheckBox).Checked;
			if (neuerWert) {
				if (!tabControlFarben.TabPages.Contains(tabPageAusgangsperson))
					tabControlFarben.TabPages.Add(tabPageAusgangsperson);
			} else {
				tabControlFarben.TabPages.Remove(tabPageAusgangsperson);
			}
			optionen.HighlightOriginatingPerson = neuerWert;
			OnDarstellungsOptionenGeaendert();
		}

		/// farben Veränderung abfangen
		private void farbenAuswahlControlNormal_FarbenGaendert(object sender, System.EventArgs e) {
			if (farbenEventsArbarbeiten) {
				optionen.NormalBackgroundColor = kaestchenFarbenAuswahlControlNormal.Hintergrundfarbe;
				optionen.NormalLinesColor = kaestchenFarbenAuswahlControlNormal.Linienfarbe;
				optionen.NormalTextColor = kaestchenFarbenAuswahlControlNormal.Textfarbe;
				OnDarstellungsOptionenGeaendert();
			}
		}

		/// farben Veränderung abfangen
		private void farbenAuswahlControlMarkiert_FarbenGaendert(object sender, System.EventArgs e) {
			if (farbenEventsArbarbeiten) {
				optionen.SelectedBackgroundColor = kaestchenFarbenAuswahlControlMarkiert.Hintergrundfarbe;
				optionen.SelectedLinesColor = kaestchenFarbenAuswahlControlMarkiert.Linienfarbe;
				optionen.SelectedTextColor = kaestchenFarbenAuswahlControlMarkiert.Textfarbe;
				OnDarstellungsOptionenGeaendert();
			}
		}

		/// farben Veränderung abfangen
		private void farbenAuswahlControlNormalAusgangsperson_FarbenGaendert(object sender, System.EventArgs e) {
			if (farbenEventsArbarbeiten) {
				optionen.NormalBackgroundOriginatingPersonColor = kaestchenFarbenAuswahlControlNormalAusgangsperson.Hintergrundfarbe;
				optionen.NormalLinesOriginatingPersonColor = kaestchenFarbenAuswahlControlNormalAusgangsperson.Linienfarbe;
				optionen.NormalTextOriginatingPersonColor = kaestchenFarbenAuswahlControlNormalAusgangsperson.Textfarbe;
				OnDarstellungsOptionenGeaendert();
			}
		}
		/// farben Veränderung abfangen
		private void farbenAuswahlControlMarkiertAusgangsperson_FarbenGaendert(object sender, System.EventArgs e) {
			if (farbenEventsArbarbeiten) {
				optionen.SelectedBackgroundOriginatingPersonColor = kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Hintergrundfarbe;
				optionen.SelectedLinesOriginatingPersonColor = kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Linienfarbe;
				optionen.SelectedTextOriginatingPersonColor = kaestchenFarbenAuswahlControlMarkiertAusgangsperson.Textfarbe;
				OnDarstellungsOptionenGeaendert();
			}
		}

		/// <summary>
		/// Refreshes every control from optionen, then raises the change event; no event is
		/// subscribed to this method in this class.
		/// </summary>
		[Obsolete("no longer in use")]
		private void optionen_WertGeaendert(object sender, EventArgs e) {
			anzeigeAktualisieren();
			OnDarstellungsOptionenGeaendert();
		}
	}
}
