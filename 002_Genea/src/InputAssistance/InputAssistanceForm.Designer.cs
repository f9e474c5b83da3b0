namespace Genea.InputAssistance
{
    partial class InputAssistanceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputAssistanceForm));
            this.symbolLeiste = new System.Windows.Forms.ToolBar();
            this.toolBarButtonAusDatei = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonNeuScannen = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeperator1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSpeichern = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonBearbeiten = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonLoeschen = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonVergroessern = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonVerkleinern = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonZoomNormal = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonZoomSeite = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonZoomSeitenbreite = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonHilfslinieNachUnten = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonHilfslinieNachOben = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator4 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonAusDB = new System.Windows.Forms.ToolBarButton();
            this.imageListToolbar = new System.Windows.Forms.ImageList(this.components);
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.groupBoxSeitenInformationen = new System.Windows.Forms.GroupBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.comboBoxOrigin = new System.Windows.Forms.ComboBox();
            this.labelOrigin = new System.Windows.Forms.Label();
            this.numericUpDownSubNumber = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownNumber = new System.Windows.Forms.NumericUpDown();
            this.labelBuchTyp = new System.Windows.Forms.Label();
            this.labelBuchType = new System.Windows.Forms.Label();
            this.labelSequenceNumber = new System.Windows.Forms.Label();
            this.labelSubSequenceNumber = new System.Windows.Forms.Label();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.menuItemImage = new System.Windows.Forms.MenuItem();
            this.menuItemOeffnen = new System.Windows.Forms.MenuItem();
            this.menuItemScannen = new System.Windows.Forms.MenuItem();
            this.menuItemImageSeperator1 = new System.Windows.Forms.MenuItem();
            this.menuItemSpeichern = new System.Windows.Forms.MenuItem();
            this.menuItemBearbeiten = new System.Windows.Forms.MenuItem();
            this.menuItemLoeschen = new System.Windows.Forms.MenuItem();
            this.menuItemImageSeperator2 = new System.Windows.Forms.MenuItem();
            this.menuItemAusDB = new System.Windows.Forms.MenuItem();
            this.menuItemZoom = new System.Windows.Forms.MenuItem();
            this.menuItemZoomHineinzoomen = new System.Windows.Forms.MenuItem();
            this.menuItemZoomHinauszoomen = new System.Windows.Forms.MenuItem();
            this.menuItemZoomNormal = new System.Windows.Forms.MenuItem();
            this.menuItemZoomSeite = new System.Windows.Forms.MenuItem();
            this.menuItemZoomSeitenbreite = new System.Windows.Forms.MenuItem();
            this.menuItemHilfslinie = new System.Windows.Forms.MenuItem();
            this.menuItemHilfslinieZeilenhoehe = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItemHelpItem = new System.Windows.Forms.MenuItem();
            this.menuItemBildNeuScannen = new System.Windows.Forms.MenuItem();
            this.menuItemBildHilfslinieAnzeigen = new System.Windows.Forms.MenuItem();
            this.seitenDarstellungsControl = new Genea.InputAssistance.SeitenDarstellungsControl();
            this.groupBoxSeitenInformationen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSubNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // symbolLeiste
            // 
            this.symbolLeiste.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonAusDatei,
            this.toolBarButtonNeuScannen,
            this.toolBarButtonSeperator1,
            this.toolBarButtonSpeichern,
            this.toolBarButtonBearbeiten,
            this.toolBarButtonLoeschen,
            this.toolBarButtonSeparator2,
            this.toolBarButtonVergroessern,
            this.toolBarButtonVerkleinern,
            this.toolBarButtonZoomNormal,
            this.toolBarButtonZoomSeite,
            this.toolBarButtonZoomSeitenbreite,
            this.toolBarButtonSeparator3,
            this.toolBarButtonHilfslinieNachUnten,
            this.toolBarButtonHilfslinieNachOben,
            this.toolBarButtonSeparator4,
            this.toolBarButtonAusDB});
            resources.ApplyResources(this.symbolLeiste, "symbolLeiste");
            this.symbolLeiste.ImageList = this.imageListToolbar;
            this.symbolLeiste.Name = "symbolLeiste";
            this.symbolLeiste.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.symbolLeiste_ButtonClick);
            // 
            // toolBarButtonAusDatei
            // 
            resources.ApplyResources(this.toolBarButtonAusDatei, "toolBarButtonAusDatei");
            this.toolBarButtonAusDatei.Name = "toolBarButtonAusDatei";
            // 
            // toolBarButtonNeuScannen
            // 
            resources.ApplyResources(this.toolBarButtonNeuScannen, "toolBarButtonNeuScannen");
            this.toolBarButtonNeuScannen.Name = "toolBarButtonNeuScannen";
            // 
            // toolBarButtonSeperator1
            // 
            this.toolBarButtonSeperator1.Name = "toolBarButtonSeperator1";
            this.toolBarButtonSeperator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonSpeichern
            // 
            resources.ApplyResources(this.toolBarButtonSpeichern, "toolBarButtonSpeichern");
            this.toolBarButtonSpeichern.Name = "toolBarButtonSpeichern";
            // 
            // toolBarButtonBearbeiten
            // 
            resources.ApplyResources(this.toolBarButtonBearbeiten, "toolBarButtonBearbeiten");
            this.toolBarButtonBearbeiten.Name = "toolBarButtonBearbeiten";
            // 
            // toolBarButtonLoeschen
            // 
            resources.ApplyResources(this.toolBarButtonLoeschen, "toolBarButtonLoeschen");
            this.toolBarButtonLoeschen.Name = "toolBarButtonLoeschen";
            // 
            // toolBarButtonSeparator2
            // 
            this.toolBarButtonSeparator2.Name = "toolBarButtonSeparator2";
            this.toolBarButtonSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonVergroessern
            // 
            resources.ApplyResources(this.toolBarButtonVergroessern, "toolBarButtonVergroessern");
            this.toolBarButtonVergroessern.Name = "toolBarButtonVergroessern";
            // 
            // toolBarButtonVerkleinern
            // 
            resources.ApplyResources(this.toolBarButtonVerkleinern, "toolBarButtonVerkleinern");
            this.toolBarButtonVerkleinern.Name = "toolBarButtonVerkleinern";
            // 
            // toolBarButtonZoomNormal
            // 
            resources.ApplyResources(this.toolBarButtonZoomNormal, "toolBarButtonZoomNormal");
            this.toolBarButtonZoomNormal.Name = "toolBarButtonZoomNormal";
            // 
            // toolBarButtonZoomSeite
            // 
            resources.ApplyResources(this.toolBarButtonZoomSeite, "toolBarButtonZoomSeite");
            this.toolBarButtonZoomSeite.Name = "toolBarButtonZoomSeite";
            // 
            // toolBarButtonZoomSeitenbreite
            // 
            resources.ApplyResources(this.toolBarButtonZoomSeitenbreite, "toolBarButtonZoomSeitenbreite");
            this.toolBarButtonZoomSeitenbreite.Name = "toolBarButtonZoomSeitenbreite";
            // 
            // toolBarButtonSeparator3
            // 
            this.toolBarButtonSeparator3.Name = "toolBarButtonSeparator3";
            this.toolBarButtonSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonHilfslinieNachUnten
            // 
            resources.ApplyResources(this.toolBarButtonHilfslinieNachUnten, "toolBarButtonHilfslinieNachUnten");
            this.toolBarButtonHilfslinieNachUnten.Name = "toolBarButtonHilfslinieNachUnten";
            // 
            // toolBarButtonHilfslinieNachOben
            // 
            resources.ApplyResources(this.toolBarButtonHilfslinieNachOben, "toolBarButtonHilfslinieNachOben");
            this.toolBarButtonHilfslinieNachOben.Name = "toolBarButtonHilfslinieNachOben";
            // 
            // toolBarButtonSeparator4
            // 
            this.toolBarButtonSeparator4.Name = "toolBarButtonSeparator4";
            this.toolBarButtonSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonAusDB
            // 
            resources.ApplyResources(this.toolBarButtonAusDB, "toolBarButtonAusDB");
            this.toolBarButtonAusDB.Name = "toolBarButtonAusDB";
            // 
            // imageListToolbar
            // 
            this.imageListToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbar.ImageStream")));
            this.imageListToolbar.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListToolbar.Images.SetKeyName(0, "aktualisieren.png");
            this.imageListToolbar.Images.SetKeyName(1, "Hineinzoomen.png");
            this.imageListToolbar.Images.SetKeyName(2, "Hinauszoomen.png");
            this.imageListToolbar.Images.SetKeyName(3, "Zoom-1-1.png");
            this.imageListToolbar.Images.SetKeyName(4, "Zoom-Seite.png");
            this.imageListToolbar.Images.SetKeyName(5, "Zoom-Seitenbreite.png");
            this.imageListToolbar.Images.SetKeyName(6, "PfeilNachOben.png");
            this.imageListToolbar.Images.SetKeyName(7, "PfeilNachUnten.png");
            this.imageListToolbar.Images.SetKeyName(8, "Bild-Öffnen.png");
            this.imageListToolbar.Images.SetKeyName(9, "Bild-Speichern.png");
            this.imageListToolbar.Images.SetKeyName(10, "Bild-Löschen.png");
            this.imageListToolbar.Images.SetKeyName(11, "Bild-Bearbeiten.png");
            this.imageListToolbar.Images.SetKeyName(12, "Bild-AusDB.png");
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            // 
            // groupBoxSeitenInformationen
            // 
            this.groupBoxSeitenInformationen.Controls.Add(this.comboBoxType);
            this.groupBoxSeitenInformationen.Controls.Add(this.comboBoxOrigin);
            this.groupBoxSeitenInformationen.Controls.Add(this.labelOrigin);
            this.groupBoxSeitenInformationen.Controls.Add(this.numericUpDownSubNumber);
            this.groupBoxSeitenInformationen.Controls.Add(this.numericUpDownNumber);
            this.groupBoxSeitenInformationen.Controls.Add(this.labelBuchTyp);
            this.groupBoxSeitenInformationen.Controls.Add(this.labelBuchType);
            this.groupBoxSeitenInformationen.Controls.Add(this.labelSequenceNumber);
            this.groupBoxSeitenInformationen.Controls.Add(this.labelSubSequenceNumber);
            resources.ApplyResources(this.groupBoxSeitenInformationen, "groupBoxSeitenInformationen");
            this.groupBoxSeitenInformationen.Name = "groupBoxSeitenInformationen";
            this.groupBoxSeitenInformationen.TabStop = false;
            // 
            // comboBoxType
            // 
            this.comboBoxType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.TextChanged += new System.EventHandler(this.comboBoxType_TextChanged);
            // 
            // comboBoxOrigin
            // 
            this.comboBoxOrigin.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOrigin, "comboBoxOrigin");
            this.comboBoxOrigin.Name = "comboBoxOrigin";
            this.comboBoxOrigin.TextChanged += new System.EventHandler(this.comboBoxOrigin_TextChanged);
            // 
            // labelOrigin
            // 
            resources.ApplyResources(this.labelOrigin, "labelOrigin");
            this.labelOrigin.Name = "labelOrigin";
            // 
            // numericUpDownSubNumber
            // 
            resources.ApplyResources(this.numericUpDownSubNumber, "numericUpDownSubNumber");
            this.numericUpDownSubNumber.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownSubNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSubNumber.Name = "numericUpDownSubNumber";
            this.numericUpDownSubNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSubNumber.ValueChanged += new System.EventHandler(this.numericUpDownSubNumber_ValueChanged);
            this.numericUpDownSubNumber.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // numericUpDownNumber
            // 
            resources.ApplyResources(this.numericUpDownNumber, "numericUpDownNumber");
            this.numericUpDownNumber.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumber.Name = "numericUpDownNumber";
            this.numericUpDownNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumber.ValueChanged += new System.EventHandler(this.numericUpDownNumber_ValueChanged);
            this.numericUpDownNumber.Leave += new System.EventHandler(this.numericUpDown_Leave);
            // 
            // labelBuchTyp
            // 
            resources.ApplyResources(this.labelBuchTyp, "labelBuchTyp");
            this.labelBuchTyp.Name = "labelBuchTyp";
            // 
            // labelBuchType
            // 
            resources.ApplyResources(this.labelBuchType, "labelBuchType");
            this.labelBuchType.Name = "labelBuchType";
            // 
            // labelSequenceNumber
            // 
            resources.ApplyResources(this.labelSequenceNumber, "labelSequenceNumber");
            this.labelSequenceNumber.Name = "labelSequenceNumber";
            // 
            // labelSubSequenceNumber
            // 
            resources.ApplyResources(this.labelSubSequenceNumber, "labelSubSequenceNumber");
            this.labelSubSequenceNumber.Name = "labelSubSequenceNumber";
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemImage,
            this.menuItemZoom,
            this.menuItemHilfslinie,
            this.menuItemHelp});
            // 
            // menuItemImage
            // 
            this.menuItemImage.Index = 0;
            this.menuItemImage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemOeffnen,
            this.menuItemScannen,
            this.menuItemImageSeperator1,
            this.menuItemSpeichern,
            this.menuItemBearbeiten,
            this.menuItemLoeschen,
            this.menuItemImageSeperator2,
            this.menuItemAusDB});
            resources.ApplyResources(this.menuItemImage, "menuItemImage");
            // 
            // menuItemOeffnen
            // 
            this.menuItemOeffnen.Index = 0;
            resources.ApplyResources(this.menuItemOeffnen, "menuItemOeffnen");
            this.menuItemOeffnen.Click += new System.EventHandler(this.menuItemOeffnen_Click);
            // 
            // menuItemScannen
            // 
            this.menuItemScannen.Index = 1;
            resources.ApplyResources(this.menuItemScannen, "menuItemScannen");
            this.menuItemScannen.Click += new System.EventHandler(this.menuItemScannen_Click);
            // 
            // menuItemImageSeperator1
            // 
            this.menuItemImageSeperator1.Index = 2;
            resources.ApplyResources(this.menuItemImageSeperator1, "menuItemImageSeperator1");
            // 
            // menuItemSpeichern
            // 
            this.menuItemSpeichern.Index = 3;
            resources.ApplyResources(this.menuItemSpeichern, "menuItemSpeichern");
            this.menuItemSpeichern.Click += new System.EventHandler(this.menuItemSpeichern_Click);
            // 
            // menuItemBearbeiten
            // 
            this.menuItemBearbeiten.Index = 4;
            resources.ApplyResources(this.menuItemBearbeiten, "menuItemBearbeiten");
            this.menuItemBearbeiten.Click += new System.EventHandler(this.menuItemBearbeiten_Click);
            // 
            // menuItemLoeschen
            // 
            this.menuItemLoeschen.Index = 5;
            resources.ApplyResources(this.menuItemLoeschen, "menuItemLoeschen");
            this.menuItemLoeschen.Click += new System.EventHandler(this.menuItemLoeschen_Click);
            // 
            // menuItemImageSeperator2
            // 
            this.menuItemImageSeperator2.Index = 6;
            resources.ApplyResources(this.menuItemImageSeperator2, "menuItemImageSeperator2");
            // 
            // menuItemAusDB
            // 
            this.menuItemAusDB.Index = 7;
            resources.ApplyResources(this.menuItemAusDB, "menuItemAusDB");
            this.menuItemAusDB.Click += new System.EventHandler(this.menuItemAusDB_Click);
            // 
            // menuItemZoom
            // 
            this.menuItemZoom.Index = 1;
            this.menuItemZoom.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemZoomHineinzoomen,
            this.menuItemZoomHinauszoomen,
            this.menuItemZoomNormal,
            this.menuItemZoomSeite,
            this.menuItemZoomSeitenbreite});
            resources.ApplyResources(this.menuItemZoom, "menuItemZoom");
            // 
            // menuItemZoomHineinzoomen
            // 
            this.menuItemZoomHineinzoomen.Index = 0;
            resources.ApplyResources(this.menuItemZoomHineinzoomen, "menuItemZoomHineinzoomen");
            this.menuItemZoomHineinzoomen.Click += new System.EventHandler(this.menuItemZoomHineinzoomen_Click);
            // 
            // menuItemZoomHinauszoomen
            // 
            this.menuItemZoomHinauszoomen.Index = 1;
            resources.ApplyResources(this.menuItemZoomHinauszoomen, "menuItemZoomHinauszoomen");
            this.menuItemZoomHinauszoomen.Click += new System.EventHandler(this.menuItemZoomHinauszoomen_Click);
            // 
            // menuItemZoomNormal
            // 
            this.menuItemZoomNormal.Index = 2;
            resources.ApplyResources(this.menuItemZoomNormal, "menuItemZoomNormal");
            this.menuItemZoomNormal.Click += new System.EventHandler(this.menuItemZoomNormal_Click);
            // 
            // menuItemZoomSeite
            // 
            this.menuItemZoomSeite.Index = 3;
            resources.ApplyResources(this.menuItemZoomSeite, "menuItemZoomSeite");
            this.menuItemZoomSeite.Click += new System.EventHandler(this.menuItemZoomSeite_Click);
            // 
            // menuItemZoomSeitenbreite
            // 
            this.menuItemZoomSeitenbreite.Index = 4;
            resources.ApplyResources(this.menuItemZoomSeitenbreite, "menuItemZoomSeitenbreite");
            this.menuItemZoomSeitenbreite.Click += new System.EventHandler(this.menuItemZoomSeitenbreite_Click);
            // 
            // menuItemHilfslinie
            // 
            this.menuItemHilfslinie.Index = 2;
            this.menuItemHilfslinie.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHilfslinieZeilenhoehe});
            resources.ApplyResources(this.menuItemHilfslinie, "menuItemHilfslinie");
            // 
            // menuItemHilfslinieZeilenhoehe
            // 
            this.menuItemHilfslinieZeilenhoehe.Index = 0;
            resources.ApplyResources(this.menuItemHilfslinieZeilenhoehe, "menuItemHilfslinieZeilenhoehe");
            this.menuItemHilfslinieZeilenhoehe.Click += new System.EventHandler(this.menuItemHilfslinieZeilenhoehe_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Index = 3;
            this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHelpItem});
            resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
            // 
            // menuItemHelpItem
            // 
            this.menuItemHelpItem.Index = 0;
            resources.ApplyResources(this.menuItemHelpItem, "menuItemHelpItem");
            this.menuItemHelpItem.Click += new System.EventHandler(this.menuItemHelpItem_Click);
            // 
            // menuItemBildNeuScannen
            // 
            this.menuItemBildNeuScannen.Index = -1;
            resources.ApplyResources(this.menuItemBildNeuScannen, "menuItemBildNeuScannen");
            this.menuItemBildNeuScannen.Click += new System.EventHandler(this.menuItemBildNeuScannen_Click);
            // 
            // menuItemBildHilfslinieAnzeigen
            // 
            this.menuItemBildHilfslinieAnzeigen.Checked = true;
            this.menuItemBildHilfslinieAnzeigen.Index = -1;
            resources.ApplyResources(this.menuItemBildHilfslinieAnzeigen, "menuItemBildHilfslinieAnzeigen");
            this.menuItemBildHilfslinieAnzeigen.Click += new System.EventHandler(this.menuItemBildHilfslinieAnzeigen_Click);
            // 
            // seitenDarstellungsControl
            // 
            resources.ApplyResources(this.seitenDarstellungsControl, "seitenDarstellungsControl");
            this.seitenDarstellungsControl.Bild = null;
            this.seitenDarstellungsControl.HilfslinieAnzeigen = true;
            this.seitenDarstellungsControl.HilfslinieOben = 0;
            this.seitenDarstellungsControl.HilfslinieZeilenhoehe = 1;
            this.seitenDarstellungsControl.Name = "seitenDarstellungsControl";
            this.seitenDarstellungsControl.ZoomFaktor = 1F;
            this.seitenDarstellungsControl.ZoomFaktorSchritt = 0.1F;
            // 
            // InputAssistanceForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.seitenDarstellungsControl);
            this.Controls.Add(this.groupBoxSeitenInformationen);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.symbolLeiste);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.Name = "InputAssistanceForm";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.EingabehilfeForm_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InputAssistanceForm_KeyDown);
            this.groupBoxSeitenInformationen.ResumeLayout(false);
            this.groupBoxSeitenInformationen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSubNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.ToolBar symbolLeiste;
        private System.Windows.Forms.ToolBarButton toolBarButtonNeuScannen;
        private System.Windows.Forms.ToolBarButton toolBarButtonVergroessern;
        private System.Windows.Forms.ToolBarButton toolBarButtonVerkleinern;
        private System.Windows.Forms.GroupBox groupBoxSeitenInformationen;
        private System.Windows.Forms.Label labelBuchTyp;
        private System.Windows.Forms.Label labelSequenceNumber;
        private System.Windows.Forms.NumericUpDown numericUpDownNumber;
        private System.Windows.Forms.ImageList imageListToolbar;
        private System.Windows.Forms.ToolBarButton toolBarButtonZoomNormal;
        private System.Windows.Forms.ToolBarButton toolBarButtonZoomSeite;
        private System.Windows.Forms.ToolBarButton toolBarButtonZoomSeitenbreite;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItemZoom;
        private System.Windows.Forms.MenuItem menuItemBildNeuScannen;
        private System.Windows.Forms.MenuItem menuItemBildHilfslinieAnzeigen;
        private System.Windows.Forms.MenuItem menuItemZoomHineinzoomen;
        private System.Windows.Forms.MenuItem menuItemZoomHinauszoomen;
        private System.Windows.Forms.MenuItem menuItemZoomNormal;
        private System.Windows.Forms.MenuItem menuItemZoomSeite;
        private System.Windows.Forms.MenuItem menuItemZoomSeitenbreite;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeperator1;
        private System.Windows.Forms.ToolBarButton toolBarButtonHilfslinieNachUnten;
        private System.Windows.Forms.ToolBarButton toolBarButtonHilfslinieNachOben;
        private System.Windows.Forms.MenuItem menuItemHilfslinie;
        private System.Windows.Forms.MenuItem menuItemHilfslinieZeilenhoehe;
        private SeitenDarstellungsControl seitenDarstellungsControl;
        private System.Windows.Forms.Label labelBuchType;
        private System.Windows.Forms.Label labelSubSequenceNumber;
        private System.Windows.Forms.NumericUpDown numericUpDownSubNumber;
        private System.Windows.Forms.MenuItem menuItemImage;
        private System.Windows.Forms.MenuItem menuItemImageSeperator1;
        private System.Windows.Forms.MenuItem menuItemOeffnen;
        private System.Windows.Forms.MenuItem menuItemScannen;
        private System.Windows.Forms.MenuItem menuItemSpeichern;
        private System.Windows.Forms.MenuItem menuItemBearbeiten;
        private System.Windows.Forms.MenuItem menuItemLoeschen;
        private System.Windows.Forms.ToolBarButton toolBarButtonAusDatei;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator2;
        private System.Windows.Forms.ToolBarButton toolBarButtonSpeichern;
        private System.Windows.Forms.ToolBarButton toolBarButtonLoeschen;
        private System.Windows.Forms.ToolBarButton toolBarButtonBearbeiten;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator3;
        private System.Windows.Forms.MenuItem menuItemImageSeperator2;
        private System.Windows.Forms.MenuItem menuItemAusDB;
        private System.Windows.Forms.ToolBarButton toolBarButtonAusDB;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator4;
        private System.Windows.Forms.ComboBox comboBoxOrigin;
        private System.Windows.Forms.Label labelOrigin;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.MenuItem menuItemHelp;
        private System.Windows.Forms.MenuItem menuItemHelpItem;
    }
}
