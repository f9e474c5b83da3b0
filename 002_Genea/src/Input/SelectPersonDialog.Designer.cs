#pragma warning disable 1591

namespace Genea.Input
{
  partial class SelectPersonDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      // Mono keeps a disposed form with an ErrorProvider reachable: the found persons are let go,
      // so that a data source they come from can be closed.
      if (disposing)
        listViewPersonen.Items.Clear();
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPersonDialog));
      this.listViewPersonen = new System.Windows.Forms.ListView();
      this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderGeburtsDatumOrt = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderVater = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderMutter = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderWahrscheinlichkeit = new System.Windows.Forms.ColumnHeader();
      this.contextMenuPerson = new System.Windows.Forms.ContextMenu();
      this.menuItemPersonDetailsZeigen = new System.Windows.Forms.MenuItem();
      this.groupBoxDaten = new System.Windows.Forms.GroupBox();
      this.textBoxNumber = new System.Windows.Forms.TextBox();
      this.labelNumber = new System.Windows.Forms.Label();
      this.dateControlFuneral = new Genea.Input.DateControl();
      this.datumControlTod = new Genea.Input.DateControl();
      this.datumControlTaufe = new Genea.Input.DateControl();
      this.geschlechtControl = new Genea.Input.GeschlechtControl();
      this.addressControl1 = new Genea.Input.AddressControl();
      this.datumControlGeburt = new Genea.Input.DateControl();
      this.nameTextBoxBeruf = new Genea.Input.NameTextBox();
      this.individualnameControl1 = new Genea.Input.IndividualnameControl();
      this.personControlPartner = new Genea.Input.SelectPersonControl();
      this.personControlMutter = new Genea.Input.SelectPersonControl();
      this.personControlVater = new Genea.Input.SelectPersonControl();
      this.adressControlWohnort = new Genea.Input.AddressControl();
      this.labelName = new System.Windows.Forms.Label();
      this.labelGeschlecht = new System.Windows.Forms.Label();
      this.labelBeruf = new System.Windows.Forms.Label();
      this.labelFather = new System.Windows.Forms.Label();
      this.labelMother = new System.Windows.Forms.Label();
      this.labelPartner = new System.Windows.Forms.Label();
      this.buttonOk = new System.Windows.Forms.Button();
      this.buttonAbbrechen = new System.Windows.Forms.Button();
      this.buttonPersonenSuchen = new System.Windows.Forms.Button();
      this.buttonNeuePersonEingeben = new System.Windows.Forms.Button();
      this.buttonHilfe = new System.Windows.Forms.Button();
      this.errorProviderDirtyIndividual = new System.Windows.Forms.ErrorProvider(this.components);
      this.statusStrip = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
      this.groupBoxDaten.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProviderDirtyIndividual)).BeginInit();
      this.statusStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // listViewPersonen
      // 
      resources.ApplyResources(this.listViewPersonen, "listViewPersonen");
      this.listViewPersonen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderGeburtsDatumOrt,
            this.columnHeaderVater,
            this.columnHeaderMutter,
            this.columnHeaderWahrscheinlichkeit});
      this.listViewPersonen.ContextMenu = this.contextMenuPerson;
      this.listViewPersonen.FullRowSelect = true;
      this.listViewPersonen.HideSelection = false;
      this.listViewPersonen.MultiSelect = false;
      this.listViewPersonen.Name = "listViewPersonen";
      this.listViewPersonen.UseCompatibleStateImageBehavior = false;
      this.listViewPersonen.View = System.Windows.Forms.View.Details;
      this.listViewPersonen.SelectedIndexChanged += new System.EventHandler(this.listViewPersonen_SelectedIndexChanged);
      this.listViewPersonen.DoubleClick += new System.EventHandler(this.listViewPersonen_DoubleClick);
      this.listViewPersonen.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewPersonen_ColumnClick);
      // 
      // columnHeaderName
      // 
      resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
      // 
      // columnHeaderGeburtsDatumOrt
      // 
      resources.ApplyResources(this.columnHeaderGeburtsDatumOrt, "columnHeaderGeburtsDatumOrt");
      // 
      // columnHeaderVater
      // 
      resources.ApplyResources(this.columnHeaderVater, "columnHeaderVater");
      // 
      // columnHeaderMutter
      // 
      resources.ApplyResources(this.columnHeaderMutter, "columnHeaderMutter");
      // 
      // columnHeaderWahrscheinlichkeit
      // 
      resources.ApplyResources(this.columnHeaderWahrscheinlichkeit, "columnHeaderWahrscheinlichkeit");
      // 
      // contextMenuPerson
      // 
      this.contextMenuPerson.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemPersonDetailsZeigen});
      // 
      // menuItemPersonDetailsZeigen
      // 
      this.menuItemPersonDetailsZeigen.Index = 0;
      resources.ApplyResources(this.menuItemPersonDetailsZeigen, "menuItemPersonDetailsZeigen");
      this.menuItemPersonDetailsZeigen.Click += new System.EventHandler(this.menuItemPersonDetailsZeigen_Click);
      // 
      // groupBoxDaten
      // 
      resources.ApplyResources(this.groupBoxDaten, "groupBoxDaten");
      this.groupBoxDaten.Controls.Add(this.textBoxNumber);
      this.groupBoxDaten.Controls.Add(this.labelNumber);
      this.groupBoxDaten.Controls.Add(this.dateControlFuneral);
      this.groupBoxDaten.Controls.Add(this.datumControlTod);
      this.groupBoxDaten.Controls.Add(this.datumControlTaufe);
      this.groupBoxDaten.Controls.Add(this.geschlechtControl);
      this.groupBoxDaten.Controls.Add(this.addressControl1);
      this.groupBoxDaten.Controls.Add(this.datumControlGeburt);
      this.groupBoxDaten.Controls.Add(this.nameTextBoxBeruf);
      this.groupBoxDaten.Controls.Add(this.individualnameControl1);
      this.groupBoxDaten.Controls.Add(this.personControlPartner);
      this.groupBoxDaten.Controls.Add(this.personControlMutter);
      this.groupBoxDaten.Controls.Add(this.personControlVater);
      this.groupBoxDaten.Controls.Add(this.adressControlWohnort);
      this.groupBoxDaten.Controls.Add(this.labelName);
      this.groupBoxDaten.Controls.Add(this.labelGeschlecht);
      this.groupBoxDaten.Controls.Add(this.labelBeruf);
      this.groupBoxDaten.Controls.Add(this.labelFather);
      this.groupBoxDaten.Controls.Add(this.labelMother);
      this.groupBoxDaten.Controls.Add(this.labelPartner);
      this.groupBoxDaten.Name = "groupBoxDaten";
      this.groupBoxDaten.TabStop = false;
      // 
      // textBoxNumber
      // 
      resources.ApplyResources(this.textBoxNumber, "textBoxNumber");
      this.textBoxNumber.Name = "textBoxNumber";
      // 
      // labelNumber
      // 
      resources.ApplyResources(this.labelNumber, "labelNumber");
      this.labelNumber.Name = "labelNumber";
      // 
      // dateControlFuneral
      // 
      resources.ApplyResources(this.dateControlFuneral, "dateControlFuneral");
      this.dateControlFuneral.Name = "dateControlFuneral";
      // 
      // datumControlTod
      // 
      resources.ApplyResources(this.datumControlTod, "datumControlTod");
      this.datumControlTod.Name = "datumControlTod";
      // 
      // datumControlTaufe
      // 
      resources.ApplyResources(this.datumControlTaufe, "datumControlTaufe");
      this.datumControlTaufe.Name = "datumControlTaufe";
      // 
      // geschlechtControl
      // 
      resources.ApplyResources(this.geschlechtControl, "geschlechtControl");
      this.geschlechtControl.Name = "geschlechtControl";
      // 
      // addressControl1
      // 
      this.addressControl1.Address = "";
      resources.ApplyResources(this.addressControl1, "addressControl1");
      this.addressControl1.Name = "addressControl1";
      // 
      // datumControlGeburt
      // 
      resources.ApplyResources(this.datumControlGeburt, "datumControlGeburt");
      this.datumControlGeburt.Name = "datumControlGeburt";
      // 
      // nameTextBoxBeruf
      // 
      resources.ApplyResources(this.nameTextBoxBeruf, "nameTextBoxBeruf");
      this.nameTextBoxBeruf.Name = "nameTextBoxBeruf";
      // 
      // individualnameControl1
      // 
      resources.ApplyResources(this.individualnameControl1, "individualnameControl1");
      this.individualnameControl1.Name = "individualnameControl1";
      this.individualnameControl1.NameText = "";
      this.individualnameControl1.ReadOnly = false;
      this.individualnameControl1.TextboxEnabled = true;
      // 
      // personControlPartner
      // 
      resources.ApplyResources(this.personControlPartner, "personControlPartner");
      this.personControlPartner.Name = "personControlPartner";
      this.personControlPartner.ShowUnknownIndividual = true;
      this.personControlPartner.PersonWirdAusgewaehlt += new System.EventHandler<PersonEventArgs>(this.personControlPartner_PersonWirdAusgewaehlt);
      // 
      // personControlMutter
      // 
      resources.ApplyResources(this.personControlMutter, "personControlMutter");
      this.personControlMutter.Name = "personControlMutter";
      this.personControlMutter.ShowUnknownIndividual = true;
      this.personControlMutter.PersonWirdAusgewaehlt += new System.EventHandler<PersonEventArgs>(this.personControlMutter_PersonWirdAusgewaehlt);
      // 
      // personControlVater
      // 
      resources.ApplyResources(this.personControlVater, "personControlVater");
      this.personControlVater.Name = "personControlVater";
      this.personControlVater.ShowUnknownIndividual = true;
      this.personControlVater.PersonWirdAusgewaehlt += new System.EventHandler<PersonEventArgs>(this.personControlVater_PersonWirdAusgewaehlt);
      // 
      // adressControlWohnort
      // 
      this.adressControlWohnort.Address = "";
      resources.ApplyResources(this.adressControlWohnort, "adressControlWohnort");
      this.adressControlWohnort.Name = "adressControlWohnort";
      // 
      // labelName
      // 
      resources.ApplyResources(this.labelName, "labelName");
      this.labelName.Name = "labelName";
      // 
      // labelGeschlecht
      // 
      resources.ApplyResources(this.labelGeschlecht, "labelGeschlecht");
      this.labelGeschlecht.Name = "labelGeschlecht";
      // 
      // labelBeruf
      // 
      resources.ApplyResources(this.labelBeruf, "labelBeruf");
      this.labelBeruf.Name = "labelBeruf";
      // 
      // labelFather
      // 
      resources.ApplyResources(this.labelFather, "labelFather");
      this.labelFather.Name = "labelFather";
      // 
      // labelMother
      // 
      resources.ApplyResources(this.labelMother, "labelMother");
      this.labelMother.Name = "labelMother";
      // 
      // labelPartner
      // 
      resources.ApplyResources(this.labelPartner, "labelPartner");
      this.labelPartner.Name = "labelPartner";
      // 
      // buttonOk
      // 
      resources.ApplyResources(this.buttonOk, "buttonOk");
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // buttonAbbrechen
      // 
      resources.ApplyResources(this.buttonAbbrechen, "buttonAbbrechen");
      this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonAbbrechen.Name = "buttonAbbrechen";
      this.buttonAbbrechen.Click += new System.EventHandler(this.buttonAbbrechen_Click);
      // 
      // buttonPersonenSuchen
      // 
      resources.ApplyResources(this.buttonPersonenSuchen, "buttonPersonenSuchen");
      this.buttonPersonenSuchen.Name = "buttonPersonenSuchen";
      this.buttonPersonenSuchen.Click += new System.EventHandler(this.buttonPersonenSuchen_Click);
      // 
      // buttonNeuePersonEingeben
      // 
      resources.ApplyResources(this.buttonNeuePersonEingeben, "buttonNeuePersonEingeben");
      this.buttonNeuePersonEingeben.Name = "buttonNeuePersonEingeben";
      this.buttonNeuePersonEingeben.Click += new System.EventHandler(this.buttonNeuePersonEingeben_Click);
      // 
      // buttonHilfe
      // 
      resources.ApplyResources(this.buttonHilfe, "buttonHilfe");
      this.buttonHilfe.Name = "buttonHilfe";
      this.buttonHilfe.Click += new System.EventHandler(this.buttonHilfe_Click);
      // 
      // errorProviderDirtyIndividual
      // 
      this.errorProviderDirtyIndividual.ContainerControl = this;
      // 
      // statusStrip
      // 
      this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
      resources.ApplyResources(this.statusStrip, "statusStrip");
      this.statusStrip.Name = "statusStrip";
      this.statusStrip.SizingGrip = false;
      // 
      // toolStripStatusLabel
      // 
      this.toolStripStatusLabel.Name = "toolStripStatusLabel";
      resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
      // 
      // toolStripProgressBar
      // 
      this.toolStripProgressBar.Name = "toolStripProgressBar";
      resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
      // 
      // SelectPersonDialog
      // 
      this.AcceptButton = this.buttonOk;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.buttonAbbrechen;
      this.Controls.Add(this.statusStrip);
      this.Controls.Add(this.buttonHilfe);
      this.Controls.Add(this.buttonNeuePersonEingeben);
      this.Controls.Add(this.buttonPersonenSuchen);
      this.Controls.Add(this.buttonAbbrechen);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.listViewPersonen);
      this.Controls.Add(this.groupBoxDaten);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelectPersonDialog";
      this.Load += new System.EventHandler(this.PersonAuswahlDialog_Load);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PersonAuswahlDialog_KeyUp);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PersonAuswahlDialog_KeyDown);
      this.groupBoxDaten.ResumeLayout(false);
      this.groupBoxDaten.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProviderDirtyIndividual)).EndInit();
      this.statusStrip.ResumeLayout(false);
      this.statusStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ListView listViewPersonen;
    private System.Windows.Forms.ColumnHeader columnHeaderName;
    private System.Windows.Forms.ColumnHeader columnHeaderVater;
    private System.Windows.Forms.ColumnHeader columnHeaderMutter;
    private System.Windows.Forms.ColumnHeader columnHeaderWahrscheinlichkeit;
    private System.Windows.Forms.GroupBox groupBoxDaten;
    private System.Windows.Forms.Label labelBeruf;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Button buttonAbbrechen;
    private SelectPersonControl personControlVater;
    private SelectPersonControl personControlMutter;
    private System.Windows.Forms.ContextMenu contextMenuPerson;
    private System.Windows.Forms.MenuItem menuItemPersonDetailsZeigen;
    private System.Windows.Forms.ColumnHeader columnHeaderGeburtsDatumOrt;
    private DateControl datumControlGeburt;
    private DateControl datumControlTaufe;
    private DateControl datumControlTod;
    private System.Windows.Forms.Label labelGeschlecht;
    private AddressControl adressControlWohnort;
    private SelectPersonControl personControlPartner;
    private GeschlechtControl geschlechtControl;
    private System.Windows.Forms.Button buttonPersonenSuchen;
    private System.Windows.Forms.Button buttonNeuePersonEingeben;
    private System.Windows.Forms.Button buttonHilfe;
    private NameTextBox nameTextBoxBeruf;
    private System.Windows.Forms.Label labelName;
    private IndividualnameControl individualnameControl1;
    private AddressControl addressControl1;
    private System.Windows.Forms.Label labelFather;
    private System.Windows.Forms.Label labelMother;
    private System.Windows.Forms.Label labelPartner;
    private System.Windows.Forms.ErrorProvider errorProviderDirtyIndividual;
    private DateControl dateControlFuneral;
    private System.Windows.Forms.TextBox textBoxNumber;
    private System.Windows.Forms.Label labelNumber;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
    private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
  }
}

#pragma warning restore 1591
