/*
 * Hosts the main window: it builds the menu bar, the workspace tabs and the chart display, then
 * routes each menu command to dialogs, the data-source manager or the display control. Long GEDCOM
 * jobs follow one pattern: a parameters object goes to a worker thread wrapped by catchFailure,
 * and a modal WaitDialog blocks the UI until the worker fires Finished, which is marshalled back
 * with Invoke. Any stored Failure is then rethrown on the UI thread and reported there. The
 * current tree, its status dialog, the lazily created printer and the cached GEDCOM header are
 * kept in fields shared across handlers. Zoom, display options, image location and format, and
 * scanner availability are written to EntryPoint.Settings and read back on the next start.
 */
namespace Genea
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.IO;
    using System.Drawing;
    using Genea.AncestryCharts;
    using Genea.AncestryCharts.Creation;
    using Genea.AncestryCharts.Display;
    using System.Drawing.Printing;
    using Genea.InputAssistance;
    using Genea.Tools.Settings;
    using System.Diagnostics;
    using System.Threading;
    using Genea.ImExport.GEDCOM;
    using Genea.ImExport;
    using Genea.ImExport.Database;
    using Genea.ImExport.IDictionary;
    using Genea.Input;
    using Genea.Tools;
    using Genea.Tools.Migration;
    using Genea.ImExport.Gedcom;
    using Genea.Tools.Help;
    using Genea.Tools.Threading;

    /// <summary>
    /// Das Hauptfenster der Anwendung.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Gibt an, um wieviel prozent der Zoomfaktor bei Mausrad- und Menüereignissen verändert werden soll.
        /// </summary>
        private const float familyTreeDisplayControlZoomFactorStep = 0.1F;

        /// <summary>
        /// The menu bar built in InitializeComponent shows its six top-level entries in the order
        /// of their Index values 0 to 5: Programm, Bearbeiten, Stammbaum, Personendaten, Ansicht
        /// and Hilfe.
        /// </summary>
        private MainMenu mainMenu;
        private MenuItem menuItemProgramm;
        private MenuItem menuItemProgrammBeenden;
        private MenuItem menuItemPersonendaten;
        private MenuItem menuItemStammbaum;
        private MenuItem menuItemHilfe;
        private MenuItem menuItemStammbaumErstellen;
        private MenuItem menuItemProgrammEinstellungen;
        private MenuItem menuItemBearbeiten;
        private MenuItem menuItemBearbeitenRueckgaengig;
        private MenuItem menuItemBearbeitenWiederherstellen;
        private MenuItem menuItemStammbaumSpeichern;
        private MenuItem menuItemStammbaumSpeichernBild;
        private MenuItem menuItemStammbaumSpeichernGEDCOM;
        private MenuItem menuItemHilfeHandbuch;
        private MenuItem menuItemHilfeUeberGenea;
        private MenuItem menuItemSeperator1;
        private MenuItem menuItemStammbaumDruckereinstellungen;
        private MenuItem menuItemStammbaumDruckvorschau;
        private MenuItem menuItemStammbaumDrucken;
        private MenuItem menuItemStammbaumEntfernen;
        private MenuItem menuItemstammbaumStatus;
        private MenuItem menuItemAnsicht;
        private MenuItem menuItemAnsichtAktualisieren;
        private MenuItem menuItemAnsichtEingabehilfe;
        private MenuItem menuItemAnsichtArbeitsbereich;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniert;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGebDatum;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertSterbeDatum;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertBeruf;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnort;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertTaufdatum;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeschlecht;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsort;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnortAnschrift;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsortAnschrift;
        private MenuItem menuItemAnsichtStammbaumDarstellungBenutzerdefiniertAlter;
        private MenuItem menuItemHilfeWebsite;
        private MenuItem menuItemHilfeMailingliste;
        private MenuItem menuItemHilfeSeperator1;
        private MenuItem menuItemHilfeFehlerMelden;
        private MenuItem menuItemHilfeSeperator2;
        private MenuItem menuItemHilfeUebersicht;
        /// <summary>
        /// Shows the person box last selected in the chart; it is set by
        /// stammbaumDarstellungsControl_GewaehltesKaestchenGeandert and keeps its content when the
        /// selection becomes empty.
        /// </summary>
        private PersonDetailControl personDetailControl;
        private TabPage tabPageArbeitsbereichDarstellung;
        /// <summary>
        /// Edits the person box display options; its change event applies them to the current chart
        /// and stores them as the default for the next start.
        /// </summary>
        private PersonBoxDisplayOptionsControl stammbaumDarstellungOptionenAuswahlControl;
        /// <summary>
        /// Its text reflects the database connection state, set by
        /// datenbankVerbindungStatusAnzeigen.
        /// </summary>
        private StatusBar statusBar;
        private TabControl tabControlArbeitsbereich;
        private TabPage tabPageArbeitsbereichPerson;
        private Splitter splitterArbeitsbereich;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The chart view. It holds the GraphicalFamilyTree wrapper, undo and redo stacks,
        /// scrolling and a zoom factor that InitializeComponent limits to the range 0.1 to 2.
        /// </summary>
        private FamilyTreeDisplayControl stammbaumDarstellungsControl;
        private MenuItem menuItemHilfeNewsletter;
        private MenuItem menuItemDataEnter;
        private MenuItem menuItemDataEnterPerson;
        private MenuItem menuItemDataEnterSeperator;
        private MenuItem menuItemDataEnterBirth;
        private MenuItem menuItemDataEnterAdoption;
        private MenuItem menuItemDataEnterBaptism;
        private MenuItem menuItemDataEnterChangeOccupation;
        private MenuItem menuItemDataEnterDeath;
        private MenuItem menuItemDataEnterDivorce;
        private MenuItem menuItemDataEnterMarriage;
        private MenuItem menuItemDataEnterRelocation;
        private MenuItem menuItemDataEnterChangeName;
        private MenuItem menuItemDataEditPerson;
        private MenuItem menuItemDataDeletePerson;
        private MenuItem menuItemDataSeperator1;
        private MenuItem menuItemDataImport;
        private MenuItem menuItemDataExport;
        private MenuItem menuItemFamilyTreeLoad;
        private MenuItem menuItemDataSeperator2;
        private MenuItem menuItemDataSourceOpen;
        /// <summary>
        /// Its submenu gets one entry per data source opened through menuItemDataSourceOpen_Click;
        /// each entry's Tag holds the registration index, and the item is shown only while it has
        /// entries.
        /// </summary>
        private MenuItem menuItemDataSourceClose;
        private MenuItem menuItemDataEnterFuneral;
        private MenuItem menuItemViewSeperator1;
        private MenuItem menuItemViewZoomIn;
        private MenuItem menuItemViewZoomOut;
        private MenuItem menuItemDataEnterSeperator2;
        private MenuItem menuItemDataEnterCombined;
        private MenuItem menuItemDataEnterCombinedBirthBaptism;
        private MenuItem menuItemDataEnterCombinedDeathFuneral;
        private MenuItem menuItemProgramDB;
        private MenuItem menuItemProgramDBClose;
        private MenuItem menuItemProgramDBConnect;
        private MenuItem menuItemDataBrowse;

        /// <summary>
        /// Backing field of ScannenMoeglich; always written through the property so the global
        /// input assistance form stays in step.
        /// </summary>
        private bool scannenMoeglich;
        /// <summary>
        /// Created in the constructor and shut down in OnClosed.
        /// </summary>
        private ScannerSchnittstelle scannerSchnittstelle;
        /// <summary>
        /// The same instances are passed to every SettingsDialog and to the printer built by
        /// createFamilyTreePrinter.
        /// </summary>
        private PrinterSettings druckerEinstellungen;
        private PageSettings seitenEinstellungen;
        /// <summary>
        /// The tree last created or loaded; while it is not null, closing the window asks for
        /// confirmation first.
        /// </summary>
        private FamilyTree stammbaum;
        /// <summary>
        /// Created on the first print or preview and reused afterwards, so its font, colour and
        /// alignment-line settings are read from the settings store only once per window.
        /// </summary>
        private FamilyTreePrinter familyTreePrinter;
        /// <summary>
        /// Belongs to the most recent tree traversal; each create or load replaces it, and the
        /// status menu item reopens it.
        /// </summary>
        private StammbaumErstellenStatusDialog stammbaumStatusDialog;
        /// <summary>
        /// Compared with GedcomHeaderInformation.EmptyHeaderInformation before every GEDCOM write
        /// and filled by createGedcomHeaderInformation the first time it still equals that value,
        /// so later writes reuse the same header.
        /// </summary>
        private GedcomHeaderInformation gedcomHeaderInformation;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">Wahr, wenn verwaltete Ressourcen freigegeben werden sollen.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components such as mainMenu, which is
            // constructed with this container; it is disposed only on an explicit Dispose, not on
            // finalization.
            if (disposing && components != null)
                components.Dispose();
            // The base class disposes the child controls, including the chart and the workspace
            // tabs.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Diese Methode ist erforderlich für die Designerunterstützung. 
        /// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.menuItemProgramm = new System.Windows.Forms.MenuItem();
            this.menuItemProgrammEinstellungen = new System.Windows.Forms.MenuItem();
            this.menuItemProgramDB = new System.Windows.Forms.MenuItem();
            this.menuItemProgramDBClose = new System.Windows.Forms.MenuItem();
            this.menuItemProgramDBConnect = new System.Windows.Forms.MenuItem();
            this.menuItemProgrammBeenden = new System.Windows.Forms.MenuItem();
            this.menuItemBearbeiten = new System.Windows.Forms.MenuItem();
            this.menuItemBearbeitenRueckgaengig = new System.Windows.Forms.MenuItem();
            this.menuItemBearbeitenWiederherstellen = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaum = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumErstellen = new System.Windows.Forms.MenuItem();
            this.menuItemFamilyTreeLoad = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumSpeichern = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumSpeichernBild = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumSpeichernGEDCOM = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumEntfernen = new System.Windows.Forms.MenuItem();
            this.menuItemstammbaumStatus = new System.Windows.Forms.MenuItem();
            this.menuItemSeperator1 = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumDruckereinstellungen = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumDruckvorschau = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumDrucken = new System.Windows.Forms.MenuItem();
            this.menuItemPersonendaten = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnter = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterPerson = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterSeperator = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterBirth = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterBaptism = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterAdoption = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterRelocation = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterChangeOccupation = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterMarriage = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterDivorce = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterChangeName = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterDeath = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterFuneral = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterSeperator2 = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterCombined = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterCombinedBirthBaptism = new System.Windows.Forms.MenuItem();
            this.menuItemDataEnterCombinedDeathFuneral = new System.Windows.Forms.MenuItem();
            this.menuItemDataBrowse = new System.Windows.Forms.MenuItem();
            this.menuItemDataEditPerson = new System.Windows.Forms.MenuItem();
            this.menuItemDataDeletePerson = new System.Windows.Forms.MenuItem();
            this.menuItemDataSeperator1 = new System.Windows.Forms.MenuItem();
            this.menuItemDataImport = new System.Windows.Forms.MenuItem();
            this.menuItemDataExport = new System.Windows.Forms.MenuItem();
            this.menuItemDataSeperator2 = new System.Windows.Forms.MenuItem();
            this.menuItemDataSourceOpen = new System.Windows.Forms.MenuItem();
            this.menuItemDataSourceClose = new System.Windows.Forms.MenuItem();
            this.menuItemAnsicht = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtArbeitsbereich = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtEingabehilfe = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtAktualisieren = new System.Windows.Forms.MenuItem();
            this.menuItemViewSeperator1 = new System.Windows.Forms.MenuItem();
            this.menuItemViewZoomIn = new System.Windows.Forms.MenuItem();
            this.menuItemViewZoomOut = new System.Windows.Forms.MenuItem();
            this.menuItemHilfe = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeHandbuch = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeSeperator1 = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeWebsite = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeMailingliste = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeFehlerMelden = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeNewsletter = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeSeperator2 = new System.Windows.Forms.MenuItem();
            this.menuItemHilfeUeberGenea = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniert = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGebDatum = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertSterbeDatum = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertBeruf = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnort = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnortAnschrift = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsort = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsortAnschrift = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertTaufdatum = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeschlecht = new System.Windows.Forms.MenuItem();
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertAlter = new System.Windows.Forms.MenuItem();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.tabControlArbeitsbereich = new System.Windows.Forms.TabControl();
            this.tabPageArbeitsbereichDarstellung = new System.Windows.Forms.TabPage();
            this.stammbaumDarstellungOptionenAuswahlControl = new Genea.AncestryCharts.Display.PersonBoxDisplayOptionsControl();
            this.tabPageArbeitsbereichPerson = new System.Windows.Forms.TabPage();
            this.personDetailControl = new Genea.AncestryCharts.Display.PersonDetailControl();
            this.splitterArbeitsbereich = new System.Windows.Forms.Splitter();
            this.menuItemHilfeUebersicht = new System.Windows.Forms.MenuItem();
            this.stammbaumDarstellungsControl = new Genea.AncestryCharts.Display.FamilyTreeDisplayControl();
            this.tabControlArbeitsbereich.SuspendLayout();
            this.tabPageArbeitsbereichDarstellung.SuspendLayout();
            this.tabPageArbeitsbereichPerson.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemProgramm,
            this.menuItemBearbeiten,
            this.menuItemStammbaum,
            this.menuItemPersonendaten,
            this.menuItemAnsicht,
            this.menuItemHilfe});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            // 
            // menuItemProgramm
            // 
            this.menuItemProgramm.Index = 0;
            this.menuItemProgramm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemProgrammEinstellungen,
            this.menuItemProgramDB,
            this.menuItemProgrammBeenden});
            resources.ApplyResources(this.menuItemProgramm, "menuItemProgramm");
            // 
            // menuItemProgrammEinstellungen
            // 
            this.menuItemProgrammEinstellungen.Index = 0;
            resources.ApplyResources(this.menuItemProgrammEinstellungen, "menuItemProgrammEinstellungen");
            this.menuItemProgrammEinstellungen.Click += new System.EventHandler(this.menuItemProgrammEinstellungen_Click);
            // 
            // menuItemProgramDB
            // 
            this.menuItemProgramDB.Index = 1;
            this.menuItemProgramDB.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemProgramDBClose,
            this.menuItemProgramDBConnect});
            resources.ApplyResources(this.menuItemProgramDB, "menuItemProgramDB");
            // 
            // menuItemProgramDBClose
            // 
            this.menuItemProgramDBClose.Index = 0;
            resources.ApplyResources(this.menuItemProgramDBClose, "menuItemProgramDBClose");
            this.menuItemProgramDBClose.Click += new System.EventHandler(this.menuItemProgramDBClose_Click);
            // 
            // menuItemProgramDBConnect
            // 
            this.menuItemProgramDBConnect.Index = 1;
            resources.ApplyResources(this.menuItemProgramDBConnect, "menuItemProgramDBConnect");
            this.menuItemProgramDBConnect.Click += new System.EventHandler(this.menuItemProgramDBConnect_Click);
            // 
            // menuItemProgrammBeenden
            // 
            this.menuItemProgrammBeenden.Index = 2;
            resources.ApplyResources(this.menuItemProgrammBeenden, "menuItemProgrammBeenden");
            this.menuItemProgrammBeenden.Click += new System.EventHandler(this.menuItemProgrammBeenden_Click);
            // 
            // menuItemBearbeiten
            // 
            this.menuItemBearbeiten.Index = 1;
            this.menuItemBearbeiten.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemBearbeitenRueckgaengig,
            this.menuItemBearbeitenWiederherstellen});
            resources.ApplyResources(this.menuItemBearbeiten, "menuItemBearbeiten");
            this.menuItemBearbeiten.Popup += new System.EventHandler(this.menuItemBearbeiten_Popup);
            // 
            // menuItemBearbeitenRueckgaengig
            // 
            this.menuItemBearbeitenRueckgaengig.Index = 0;
            resources.ApplyResources(this.menuItemBearbeitenRueckgaengig, "menuItemBearbeitenRueckgaengig");
            this.menuItemBearbeitenRueckgaengig.Click += new System.EventHandler(this.menuItemBearbeitenRueckgaengig_Click);
            // 
            // menuItemBearbeitenWiederherstellen
            // 
            this.menuItemBearbeitenWiederherstellen.Index = 1;
            resources.ApplyResources(this.menuItemBearbeitenWiederherstellen, "menuItemBearbeitenWiederherstellen");
            this.menuItemBearbeitenWiederherstellen.Click += new System.EventHandler(this.menuItemBearbeitenWiederherstellen_Click);
            // 
            // menuItemStammbaum
            // 
            this.menuItemStammbaum.Index = 2;
            this.menuItemStammbaum.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStammbaumErstellen,
            this.menuItemFamilyTreeLoad,
            this.menuItemStammbaumSpeichern,
            this.menuItemStammbaumEntfernen,
            this.menuItemstammbaumStatus,
            this.menuItemSeperator1,
            this.menuItemStammbaumDruckereinstellungen,
            this.menuItemStammbaumDruckvorschau,
            this.menuItemStammbaumDrucken});
            resources.ApplyResources(this.menuItemStammbaum, "menuItemStammbaum");
            // 
            // menuItemStammbaumErstellen
            // 
            this.menuItemStammbaumErstellen.Index = 0;
            resources.ApplyResources(this.menuItemStammbaumErstellen, "menuItemStammbaumErstellen");
            this.menuItemStammbaumErstellen.Click += new System.EventHandler(this.menuItemStammbaumErstellen_Click);
            // 
            // menuItemFamilyTreeLoad
            // 
            this.menuItemFamilyTreeLoad.Index = 1;
            resources.ApplyResources(this.menuItemFamilyTreeLoad, "menuItemFamilyTreeLoad");
            this.menuItemFamilyTreeLoad.Click += new System.EventHandler(this.menuItemFamilyTreeLoad_Click);
            // 
            // menuItemStammbaumSpeichern
            // 
            this.menuItemStammbaumSpeichern.Index = 2;
            this.menuItemStammbaumSpeichern.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStammbaumSpeichernBild,
            this.menuItemStammbaumSpeichernGEDCOM});
            resources.ApplyResources(this.menuItemStammbaumSpeichern, "menuItemStammbaumSpeichern");
            // 
            // menuItemStammbaumSpeichernBild
            // 
            this.menuItemStammbaumSpeichernBild.Index = 0;
            resources.ApplyResources(this.menuItemStammbaumSpeichernBild, "menuItemStammbaumSpeichernBild");
            this.menuItemStammbaumSpeichernBild.Click += new System.EventHandler(this.menuItemStammbaumSpeichernBild_Click);
            // 
            // menuItemStammbaumSpeichernGEDCOM
            // 
            this.menuItemStammbaumSpeichernGEDCOM.Index = 1;
            resources.ApplyResources(this.menuItemStammbaumSpeichernGEDCOM, "menuItemStammbaumSpeichernGEDCOM");
            this.menuItemStammbaumSpeichernGEDCOM.Click += new System.EventHandler(this.menuItemStammbaumSpeichernGEDCOM_Click);
            // 
            // menuItemStammbaumEntfernen
            // 
            this.menuItemStammbaumEntfernen.Index = 3;
            resources.ApplyResources(this.menuItemStammbaumEntfernen, "menuItemStammbaumEntfernen");
            this.menuItemStammbaumEntfernen.Click += new System.EventHandler(this.menuItemStammbaumEntfernen_Click);
            // 
            // menuItemstammbaumStatus
            // 
            this.menuItemstammbaumStatus.Index = 4;
            resources.ApplyResources(this.menuItemstammbaumStatus, "menuItemstammbaumStatus");
            this.menuItemstammbaumStatus.Click += new System.EventHandler(this.menuItemstammbaumStatus_Click);
            // 
            // menuItemSeperator1
            // 
            this.menuItemSeperator1.Index = 5;
            resources.ApplyResources(this.menuItemSeperator1, "menuItemSeperator1");
            // 
            // menuItemStammbaumDruckereinstellungen
            // 
            this.menuItemStammbaumDruckereinstellungen.Index = 6;
            resources.ApplyResources(this.menuItemStammbaumDruckereinstellungen, "menuItemStammbaumDruckereinstellungen");
            this.menuItemStammbaumDruckereinstellungen.Click += new System.EventHandler(this.menuItemStammbaumDruckereinstellungen_Click);
            // 
            // menuItemStammbaumDruckvorschau
            // 
            this.menuItemStammbaumDruckvorschau.Index = 7;
            resources.ApplyResources(this.menuItemStammbaumDruckvorschau, "menuItemStammbaumDruckvorschau");
            this.menuItemStammbaumDruckvorschau.Click += new System.EventHandler(this.menuItemStammbaumDruckvorschau_Click);
            // 
            // menuItemStammbaumDrucken
            // 
            this.menuItemStammbaumDrucken.Index = 8;
            resources.ApplyResources(this.menuItemStammbaumDrucken, "menuItemStammbaumDrucken");
            this.menuItemStammbaumDrucken.Click += new System.EventHandler(this.menuItemStammbaumDrucken_Click);
            // 
            // menuItemPersonendaten
            // 
            this.menuItemPersonendaten.Index = 3;
            this.menuItemPersonendaten.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDataEnter,
            this.menuItemDataBrowse,
            this.menuItemDataEditPerson,
            this.menuItemDataDeletePerson,
            this.menuItemDataSeperator1,
            this.menuItemDataImport,
            this.menuItemDataExport,
            this.menuItemDataSeperator2,
            this.menuItemDataSourceOpen,
            this.menuItemDataSourceClose});
            resources.ApplyResources(this.menuItemPersonendaten, "menuItemPersonendaten");
            this.menuItemPersonendaten.Popup += new System.EventHandler(this.menuItemPersonendaten_Popup);
            // 
            // menuItemDataEnter
            // 
            this.menuItemDataEnter.Index = 0;
            this.menuItemDataEnter.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDataEnterPerson,
            this.menuItemDataEnterSeperator,
            this.menuItemDataEnterBirth,
            this.menuItemDataEnterBaptism,
            this.menuItemDataEnterAdoption,
            this.menuItemDataEnterRelocation,
            this.menuItemDataEnterChangeOccupation,
            this.menuItemDataEnterMarriage,
            this.menuItemDataEnterDivorce,
            this.menuItemDataEnterChangeName,
            this.menuItemDataEnterDeath,
            this.menuItemDataEnterFuneral,
            this.menuItemDataEnterSeperator2,
            this.menuItemDataEnterCombined});
            resources.ApplyResources(this.menuItemDataEnter, "menuItemDataEnter");
            // 
            // menuItemDataEnterPerson
            // 
            this.menuItemDataEnterPerson.Index = 0;
            resources.ApplyResources(this.menuItemDataEnterPerson, "menuItemDataEnterPerson");
            this.menuItemDataEnterPerson.Click += new System.EventHandler(this.menuItemDataEnterPerson_Click);
            // 
            // menuItemDataEnterSeperator
            // 
            this.menuItemDataEnterSeperator.Index = 1;
            resources.ApplyResources(this.menuItemDataEnterSeperator, "menuItemDataEnterSeperator");
            // 
            // menuItemDataEnterBirth
            // 
            this.menuItemDataEnterBirth.Index = 2;
            resources.ApplyResources(this.menuItemDataEnterBirth, "menuItemDataEnterBirth");
            this.menuItemDataEnterBirth.Click += new System.EventHandler(this.menuItemDataEnterBirth_Click);
            // 
            // menuItemDataEnterBaptism
            // 
            this.menuItemDataEnterBaptism.Index = 3;
            resources.ApplyResources(this.menuItemDataEnterBaptism, "menuItemDataEnterBaptism");
            this.menuItemDataEnterBaptism.Click += new System.EventHandler(this.menuItemDataEnterBaptism_Click);
            // 
            // menuItemDataEnterAdoption
            // 
            this.menuItemDataEnterAdoption.Index = 4;
            resources.ApplyResources(this.menuItemDataEnterAdoption, "menuItemDataEnterAdoption");
            this.menuItemDataEnterAdoption.Click += new System.EventHandler(this.menuItemDataEnterAdoption_Click);
            // 
            // menuItemDataEnterRelocation
            // 
            this.menuItemDataEnterRelocation.Index = 5;
            resources.ApplyResources(this.menuItemDataEnterRelocation, "menuItemDataEnterRelocation");
            this.menuItemDataEnterRelocation.Click += new System.EventHandler(this.menuItemDataEnterRelocation_Click);
            // 
            // menuItemDataEnterChangeOccupation
            // 
            this.menuItemDataEnterChangeOccupation.Index = 6;
            resources.ApplyResources(this.menuItemDataEnterChangeOccupation, "menuItemDataEnterChangeOccupation");
            this.menuItemDataEnterChangeOccupation.Click += new System.EventHandler(this.menuItemDataEnterChangeOccupation_Click);
            // 
            // menuItemDataEnterMarriage
            // 
            this.menuItemDataEnterMarriage.Index = 7;
            resources.ApplyResources(this.menuItemDataEnterMarriage, "menuItemDataEnterMarriage");
            this.menuItemDataEnterMarriage.Click += new System.EventHandler(this.menuItemDataEnterMarriage_Click);
            // 
            // menuItemDataEnterDivorce
            // 
            this.menuItemDataEnterDivorce.Index = 8;
            resources.ApplyResources(this.menuItemDataEnterDivorce, "menuItemDataEnterDivorce");
            this.menuItemDataEnterDivorce.Click += new System.EventHandler(this.menuItemDataEnterDivorce_Click);
            // 
            // menuItemDataEnterChangeName
            // 
            this.menuItemDataEnterChangeName.Index = 9;
            resources.ApplyResources(this.menuItemDataEnterChangeName, "menuItemDataEnterChangeName");
            this.menuItemDataEnterChangeName.Click += new System.EventHandler(this.menuItemDataEnterChangeName_Click);
            // 
            // menuItemDataEnterDeath
            // 
            this.menuItemDataEnterDeath.Index = 10;
            resources.ApplyResources(this.menuItemDataEnterDeath, "menuItemDataEnterDeath");
            this.menuItemDataEnterDeath.Click += new System.EventHandler(this.menuItemDataEnterDeath_Click);
            // 
            // menuItemDataEnterFuneral
            // 
            this.menuItemDataEnterFuneral.Index = 11;
            resources.ApplyResources(this.menuItemDataEnterFuneral, "menuItemDataEnterFuneral");
            this.menuItemDataEnterFuneral.Click += new System.EventHandler(this.menuItemDataEnterFuneral_Click);
            // 
            // menuItemDataEnterSeperator2
            // 
            this.menuItemDataEnterSeperator2.Index = 12;
            resources.ApplyResources(this.menuItemDataEnterSeperator2, "menuItemDataEnterSeperator2");
            // 
            // menuItemDataEnterCombined
            // 
            this.menuItemDataEnterCombined.Index = 13;
            this.menuItemDataEnterCombined.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDataEnterCombinedBirthBaptism,
            this.menuItemDataEnterCombinedDeathFuneral});
            resources.ApplyResources(this.menuItemDataEnterCombined, "menuItemDataEnterCombined");
            // 
            // menuItemDataEnterCombinedBirthBaptism
            // 
            this.menuItemDataEnterCombinedBirthBaptism.Index = 0;
            resources.ApplyResources(this.menuItemDataEnterCombinedBirthBaptism, "menuItemDataEnterCombinedBirthBaptism");
            this.menuItemDataEnterCombinedBirthBaptism.Click += new System.EventHandler(this.menuItemDataEnterCombinedBirthBaptism_Click);
            // 
            // menuItemDataEnterCombinedDeathFuneral
            // 
            this.menuItemDataEnterCombinedDeathFuneral.Index = 1;
            resources.ApplyResources(this.menuItemDataEnterCombinedDeathFuneral, "menuItemDataEnterCombinedDeathFuneral");
            this.menuItemDataEnterCombinedDeathFuneral.Click += new System.EventHandler(this.menuItemDataEnterCombinedDeathFuneral_Click);
            // 
            // menuItemDataBrowse
            // 
            this.menuItemDataBrowse.Index = 1;
            resources.ApplyResources(this.menuItemDataBrowse, "menuItemDataBrowse");
            this.menuItemDataBrowse.Click += new System.EventHandler(this.menuItemDataBrowse_Click);
            // 
            // menuItemDataEditPerson
            // 
            this.menuItemDataEditPerson.Index = 2;
            resources.ApplyResources(this.menuItemDataEditPerson, "menuItemDataEditPerson");
            this.menuItemDataEditPerson.Click += new System.EventHandler(this.menuItemDataEditPerson_Click);
            // 
            // menuItemDataDeletePerson
            // 
            this.menuItemDataDeletePerson.Index = 3;
            resources.ApplyResources(this.menuItemDataDeletePerson, "menuItemDataDeletePerson");
            this.menuItemDataDeletePerson.Click += new System.EventHandler(this.menuItemDataDeletePerson_Click);
            // 
            // menuItemDataSeperator1
            // 
            this.menuItemDataSeperator1.Index = 4;
            resources.ApplyResources(this.menuItemDataSeperator1, "menuItemDataSeperator1");
            // 
            // menuItemDataImport
            // 
            this.menuItemDataImport.Index = 5;
            resources.ApplyResources(this.menuItemDataImport, "menuItemDataImport");
            this.menuItemDataImport.Click += new System.EventHandler(this.menuItemDataImport_Click);
            // 
            // menuItemDataExport
            // 
            this.menuItemDataExport.Index = 6;
            resources.ApplyResources(this.menuItemDataExport, "menuItemDataExport");
            this.menuItemDataExport.Click += new System.EventHandler(this.menuItemDataExport_Click);
            // 
            // menuItemDataSeperator2
            // 
            this.menuItemDataSeperator2.Index = 7;
            resources.ApplyResources(this.menuItemDataSeperator2, "menuItemDataSeperator2");
            // 
            // menuItemDataSourceOpen
            // 
            this.menuItemDataSourceOpen.Index = 8;
            resources.ApplyResources(this.menuItemDataSourceOpen, "menuItemDataSourceOpen");
            this.menuItemDataSourceOpen.Click += new System.EventHandler(this.menuItemDataSourceOpen_Click);
            // 
            // menuItemDataSourceClose
            // 
            this.menuItemDataSourceClose.Index = 9;
            resources.ApplyResources(this.menuItemDataSourceClose, "menuItemDataSourceClose");
            // 
            // menuItemAnsicht
            // 
            this.menuItemAnsicht.Index = 4;
            this.menuItemAnsicht.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAnsichtArbeitsbereich,
            this.menuItemAnsichtEingabehilfe,
            this.menuItemAnsichtAktualisieren,
            this.menuItemViewSeperator1,
            this.menuItemViewZoomIn,
            this.menuItemViewZoomOut});
            resources.ApplyResources(this.menuItemAnsicht, "menuItemAnsicht");
            // 
            // menuItemAnsichtArbeitsbereich
            // 
            this.menuItemAnsichtArbeitsbereich.Checked = true;
            this.menuItemAnsichtArbeitsbereich.Index = 0;
            resources.ApplyResources(this.menuItemAnsichtArbeitsbereich, "menuItemAnsichtArbeitsbereich");
            this.menuItemAnsichtArbeitsbereich.Click += new System.EventHandler(this.menuItemAnsichtArbeitsbereich_Click);
            // 
            // menuItemAnsichtEingabehilfe
            // 
            this.menuItemAnsichtEingabehilfe.Index = 1;
            resources.ApplyResources(this.menuItemAnsichtEingabehilfe, "menuItemAnsichtEingabehilfe");
            this.menuItemAnsichtEingabehilfe.Click += new System.EventHandler(this.menuItemAnsichtEingabehilfe_Click);
            // 
            // menuItemAnsichtAktualisieren
            // 
            this.menuItemAnsichtAktualisieren.Index = 2;
            resources.ApplyResources(this.menuItemAnsichtAktualisieren, "menuItemAnsichtAktualisieren");
            this.menuItemAnsichtAktualisieren.Click += new System.EventHandler(this.menuItemAnsichtAktualisieren_Click);
            // 
            // menuItemViewSeperator1
            // 
            this.menuItemViewSeperator1.Index = 3;
            resources.ApplyResources(this.menuItemViewSeperator1, "menuItemViewSeperator1");
            // 
            // menuItemViewZoomIn
            // 
            this.menuItemViewZoomIn.Index = 4;
            resources.ApplyResources(this.menuItemViewZoomIn, "menuItemViewZoomIn");
            this.menuItemViewZoomIn.Click += new System.EventHandler(this.menuItemViewZoomIn_Click);
            // 
            // menuItemViewZoomOut
            // 
            this.menuItemViewZoomOut.Index = 5;
            resources.ApplyResources(this.menuItemViewZoomOut, "menuItemViewZoomOut");
            this.menuItemViewZoomOut.Click += new System.EventHandler(this.menuItemViewZoomOut_Click);
            // 
            // menuItemHilfe
            // 
            this.menuItemHilfe.Index = 5;
            this.menuItemHilfe.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHilfeHandbuch,
            this.menuItemHilfeSeperator1,
            this.menuItemHilfeWebsite,
            this.menuItemHilfeMailingliste,
            this.menuItemHilfeFehlerMelden,
            this.menuItemHilfeNewsletter,
            this.menuItemHilfeSeperator2,
            this.menuItemHilfeUeberGenea});
            resources.ApplyResources(this.menuItemHilfe, "menuItemHilfe");
            // 
            // menuItemHilfeHandbuch
            // 
            this.menuItemHilfeHandbuch.Index = 0;
            resources.ApplyResources(this.menuItemHilfeHandbuch, "menuItemHilfeHandbuch");
            this.menuItemHilfeHandbuch.Click += new System.EventHandler(this.menuItemHilfeHandbuch_Click);
            // 
            // menuItemHilfeSeperator1
            // 
            this.menuItemHilfeSeperator1.Index = 1;
            resources.ApplyResources(this.menuItemHilfeSeperator1, "menuItemHilfeSeperator1");
            // 
            // menuItemHilfeWebsite
            // 
            this.menuItemHilfeWebsite.Index = 2;
            resources.ApplyResources(this.menuItemHilfeWebsite, "menuItemHilfeWebsite");
            this.menuItemHilfeWebsite.Click += new System.EventHandler(this.menuItemHilfeWebsite_Click);
            // 
            // menuItemHilfeMailingliste
            // 
            this.menuItemHilfeMailingliste.Index = 3;
            resources.ApplyResources(this.menuItemHilfeMailingliste, "menuItemHilfeMailingliste");
            this.menuItemHilfeMailingliste.Click += new System.EventHandler(this.menuItemHilfeMailingliste_Click);
            // 
            // menuItemHilfeFehlerMelden
            // 
            this.menuItemHilfeFehlerMelden.Index = 4;
            resources.ApplyResources(this.menuItemHilfeFehlerMelden, "menuItemHilfeFehlerMelden");
            this.menuItemHilfeFehlerMelden.Click += new System.EventHandler(this.menuItemHilfeFehlerMelden_Click);
            // 
            // menuItemHilfeNewsletter
            // 
            this.menuItemHilfeNewsletter.Index = 5;
            resources.ApplyResources(this.menuItemHilfeNewsletter, "menuItemHilfeNewsletter");
            this.menuItemHilfeNewsletter.Click += new System.EventHandler(this.menuItemHilfeNewsletter_Click);
            // 
            // menuItemHilfeSeperator2
            // 
            this.menuItemHilfeSeperator2.Index = 6;
            resources.ApplyResources(this.menuItemHilfeSeperator2, "menuItemHilfeSeperator2");
            // 
            // menuItemHilfeUeberGenea
            // 
            this.menuItemHilfeUeberGenea.Index = 7;
            resources.ApplyResources(this.menuItemHilfeUeberGenea, "menuItemHilfeUeberGenea");
            this.menuItemHilfeUeberGenea.Click += new System.EventHandler(this.menuItemHilfeUeberGenea_Click);
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniert
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniert.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniert, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniert");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGebDatum
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGebDatum.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGebDatum, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGebDatum");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertSterbeDatum
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertSterbeDatum.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertSterbeDatum, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertSterbeDatum");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertBeruf
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertBeruf.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertBeruf, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertBeruf");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnort
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnort.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnort, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnort");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnortAnschrift
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnortAnschrift.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnortAnschrift, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertWohnortAnschrift");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsort
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsort.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsort, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsort");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsortAnschrift
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsortAnschrift.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsortAnschrift, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeburtsortAnschrift");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertTaufdatum
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertTaufdatum.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertTaufdatum, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertTaufdatum");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeschlecht
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeschlecht.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeschlecht, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertGeschlecht");
            // 
            // menuItemAnsichtStammbaumDarstellungBenutzerdefiniertAlter
            // 
            this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertAlter.Index = -1;
            resources.ApplyResources(this.menuItemAnsichtStammbaumDarstellungBenutzerdefiniertAlter, "menuItemAnsichtStammbaumDarstellungBenutzerdefiniertAlter");
            // 
            // statusBar
            // 
            this.statusBar.AccessibleDescription = null;
            this.statusBar.AccessibleName = null;
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.BackgroundImage = null;
            this.statusBar.Font = null;
            this.statusBar.Name = "statusBar";
            // 
            // tabControlArbeitsbereich
            // 
            this.tabControlArbeitsbereich.AccessibleDescription = null;
            this.tabControlArbeitsbereich.AccessibleName = null;
            resources.ApplyResources(this.tabControlArbeitsbereich, "tabControlArbeitsbereich");
            this.tabControlArbeitsbereich.BackgroundImage = null;
            this.tabControlArbeitsbereich.Controls.Add(this.tabPageArbeitsbereichDarstellung);
            this.tabControlArbeitsbereich.Controls.Add(this.tabPageArbeitsbereichPerson);
            this.tabControlArbeitsbereich.Font = null;
            this.tabControlArbeitsbereich.Name = "tabControlArbeitsbereich";
            this.tabControlArbeitsbereich.SelectedIndex = 0;
            // 
            // tabPageArbeitsbereichDarstellung
            // 
            this.tabPageArbeitsbereichDarstellung.AccessibleDescription = null;
            this.tabPageArbeitsbereichDarstellung.AccessibleName = null;
            resources.ApplyResources(this.tabPageArbeitsbereichDarstellung, "tabPageArbeitsbereichDarstellung");
            this.tabPageArbeitsbereichDarstellung.BackgroundImage = null;
            this.tabPageArbeitsbereichDarstellung.Controls.Add(this.stammbaumDarstellungOptionenAuswahlControl);
            this.tabPageArbeitsbereichDarstellung.Font = null;
            this.tabPageArbeitsbereichDarstellung.Name = "tabPageArbeitsbereichDarstellung";
            this.tabPageArbeitsbereichDarstellung.UseVisualStyleBackColor = true;
            // 
            // stammbaumDarstellungOptionenAuswahlControl
            // 
            this.stammbaumDarstellungOptionenAuswahlControl.AccessibleDescription = null;
            this.stammbaumDarstellungOptionenAuswahlControl.AccessibleName = null;
            resources.ApplyResources(this.stammbaumDarstellungOptionenAuswahlControl, "stammbaumDarstellungOptionenAuswahlControl");
            this.stammbaumDarstellungOptionenAuswahlControl.BackgroundImage = null;
            this.stammbaumDarstellungOptionenAuswahlControl.Font = null;
            this.stammbaumDarstellungOptionenAuswahlControl.Name = "stammbaumDarstellungOptionenAuswahlControl";
            this.stammbaumDarstellungOptionenAuswahlControl.DarstellungsOptionenGeaendert += new System.EventHandler(this.stammbaumDarstellungOptionenAuswahlControl_DarstellungsOptionenGeaendert);
            // 
            // tabPageArbeitsbereichPerson
            // 
            this.tabPageArbeitsbereichPerson.AccessibleDescription = null;
            this.tabPageArbeitsbereichPerson.AccessibleName = null;
            resources.ApplyResources(this.tabPageArbeitsbereichPerson, "tabPageArbeitsbereichPerson");
            this.tabPageArbeitsbereichPerson.BackgroundImage = null;
            this.tabPageArbeitsbereichPerson.Controls.Add(this.personDetailControl);
            this.tabPageArbeitsbereichPerson.Font = null;
            this.tabPageArbeitsbereichPerson.Name = "tabPageArbeitsbereichPerson";
            this.tabPageArbeitsbereichPerson.UseVisualStyleBackColor = true;
            // 
            // personDetailControl
            // 
            this.personDetailControl.AccessibleDescription = null;
            this.personDetailControl.AccessibleName = null;
            resources.ApplyResources(this.personDetailControl, "personDetailControl");
            this.personDetailControl.BackgroundImage = null;
            this.personDetailControl.Font = null;
            this.personDetailControl.Name = "personDetailControl";
            this.personDetailControl.PersonenKaestchen = null;
            // 
            // splitterArbeitsbereich
            // 
            this.splitterArbeitsbereich.AccessibleDescription = null;
            this.splitterArbeitsbereich.AccessibleName = null;
            resources.ApplyResources(this.splitterArbeitsbereich, "splitterArbeitsbereich");
            this.splitterArbeitsbereich.BackgroundImage = null;
            this.splitterArbeitsbereich.Font = null;
            this.splitterArbeitsbereich.Name = "splitterArbeitsbereich";
            this.splitterArbeitsbereich.TabStop = false;
            // 
            // menuItemHilfeUebersicht
            // 
            this.menuItemHilfeUebersicht.Index = -1;
            resources.ApplyResources(this.menuItemHilfeUebersicht, "menuItemHilfeUebersicht");
            this.menuItemHilfeUebersicht.Click += new System.EventHandler(this.menuItemHilfeHandbuch_Click);
            // 
            // stammbaumDarstellungsControl
            // 
            this.stammbaumDarstellungsControl.AccessibleDescription = null;
            this.stammbaumDarstellungsControl.AccessibleName = null;
            resources.ApplyResources(this.stammbaumDarstellungsControl, "stammbaumDarstellungsControl");
            this.stammbaumDarstellungsControl.BackColor = System.Drawing.Color.White;
            this.stammbaumDarstellungsControl.BackgroundImage = null;
            this.stammbaumDarstellungsControl.FamilyTree = null;
            this.stammbaumDarstellungsControl.Font = null;
            this.stammbaumDarstellungsControl.Name = "stammbaumDarstellungsControl";
            this.stammbaumDarstellungsControl.ZoomFactor = 1F;
            this.stammbaumDarstellungsControl.ZoomFactorMax = 2F;
            this.stammbaumDarstellungsControl.ZoomFactorMin = 0.1F;
            this.stammbaumDarstellungsControl.FamilyTreeChanged += new System.EventHandler(this.stammbaumDarstellungsControl_FamilyTreeChanged);
            this.stammbaumDarstellungsControl.ZoomFactorChanged += new Genea.SimpleEventHandler<Genea.AncestryCharts.Display.FamilyTreeDisplayControl, System.EventArgs>(this.stammbaumDarstellungsControl_ZoomFactorChanged);
            // 
            // MainForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.stammbaumDarstellungsControl);
            this.Controls.Add(this.splitterArbeitsbereich);
            this.Controls.Add(this.tabControlArbeitsbereich);
            this.Controls.Add(this.statusBar);
            this.Font = null;
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.HauptForm_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HauptForm_KeyDown);
            this.tabControlArbeitsbereich.ResumeLayout(false);
            this.tabPageArbeitsbereichDarstellung.ResumeLayout(false);
            this.tabPageArbeitsbereichPerson.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Importiert GEDCOM-Dateien in die Datenbank, wenn auf den gleichnamigen Menüpunkt geklickt wird.
        /// </summary>
        private void menuItemDataImport_Click(object sender, EventArgs e)
        {
            // Starts the import of one or more GEDCOM files into the main data source on a worker
            // thread while a wait dialog blocks the window.
            Trace.WriteLine(LogMessages.ImportDataGedcom, ClientTraceCategories.Gedcom);
            // Every exception, including a worker failure rethrown below, ends in the bare catch
            // and shows the same help-linked failure box; the exception itself is not logged here.
            try
            {
                // The dialog supplies the list of files chosen by the user; any result other than
                // OK skips the import without a trace entry.
                ImportDataDialog dialog = new ImportDataDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The parameters object carries the file names into the worker and brings its
                    // Failure back; its Finished event signals the end of the work.
                    LoadGedcomThreadParameters parameters = new LoadGedcomThreadParameters(dialog.FileNames);
                    // Wrapping importData with catchFailure stores an exception in the parameters
                    // instead of letting it escape the worker thread.
                    Thread thread = new Thread(catchFailure(importData));
                    thread.Name = "Import Gedcom Data";

                    // The texts and help link shown while the import runs.
                    WaitDialog waitDialog = new WaitDialog();
                    waitDialog.ContentText = Messages.WaitImportData;
                    waitDialog.LinkText = Messages.WaitImportDataLinkText;
                    waitDialog.LinkTarget = HelpPages.ImportData;
                    // Finished is raised on the worker thread, so the wait dialog, which belongs
                    // to the UI thread, is finished through Invoke. The handler is attached before
                    // the thread starts so a quick worker cannot fire Finished unobserved.
                    parameters.Finished += delegate(object _sender, EventArgs _e)
                    {
                        Invoke(new EmptyEventHandler(waitDialog.Finish));
                    };

                    // The worker starts before the dialog is shown; ShowDialog then blocks this
                    // handler until Finish or a user cancel closes the dialog.
                    thread.Start(parameters);
                    waitDialog.Start();
                    // Any result other than OK counts as a cancel. An OK result with a stored
                    // Failure is rethrown into the catch below; otherwise the import finished and
                    // is only traced.
                    if (waitDialog.ShowDialog() != DialogResult.OK)
                    {
                        // Abort raises ThreadAbortException in the worker, which catchFailure
                        // deliberately lets through, so no Failure is recorded for a cancel. Files
                        // already migrated before the abort stay in the target.
                        thread.Abort();
                        Trace.WriteLine(LogMessages.ImportDataGedcomCanceled, ClientTraceCategories.Gedcom);
                    }
                    else if (parameters.Failure != null)
                        throw parameters.Failure;
                    else
                        Trace.WriteLine(LogMessages.ImportDataGedcomFinished, ClientTraceCategories.Gedcom);
                }
            }
            catch
            {
                // The message box carries a link to the help page about failed GEDCOM imports.
                HyperlinkMessageBox msg = new HyperlinkMessageBox(Messages.ImportDataFailed, Messages.ImportDataFailedTitle, HelpPages.GedcomImportFailed);
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Runs a worker on its thread. An exception that ends the work is kept in the parameters,
        /// and the wait is finished, so that the handler on the UI thread reports the failure.
        /// </summary>
        private ParameterizedThreadStart catchFailure(ParameterizedThreadStart Worker)
        {
            // Returns a new delegate that closes over Worker, so one wrapper per thread start
            // keeps each worker's failure with that worker's own parameters.
            return delegate(object Param)
            {
                try
                {
                    // On normal completion the worker fires Finished itself; the wrapper adds
                    // nothing.
                    Worker(Param);
                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    // The object passed to Thread.Start must be a ThreadNotifications; every
                    // caller here passes its own parameters object, whose Failure the UI thread
                    // reads after the wait dialog closes.
                    ThreadNotifications parameters = Param as ThreadNotifications;
                    parameters.Failure = ex;
                    // Firing Finished on failure finishes the wait dialog with an OK result, so
                    // the UI thread sees the stored Failure; otherwise the dialog would not be
                    // finished by the worker at all.
                    parameters.FireFinishedEvent();
                }
            };
        }

        /// <summary>
        /// Liest die GEDCOM-Dateien ein und überträgt deren Inhalt in die Hauptdatenquelle.
        /// </summary>
        /// <param name="Obj">Die Parameter des Imports.</param>
        private void importData(object Obj)
        {
            // Runs on the worker thread; the object is the LoadGedcomThreadParameters built by
            // menuItemDataImport_Click.
            LoadGedcomThreadParameters parameters = Obj as LoadGedcomThreadParameters;
            // One statistics object for all files, so the counts of a run with three files add up
            // the results of all three migrations.
            MigrationStatistics statistics = new MigrationStatistics();

            // Files are handled one after another in the order the dialog returned them; an
            // exception in one file ends the loop, later files are not read, and earlier files
            // have already been migrated.
            foreach (string filename in parameters.Filenames)
            {
                // Each importer and exporter pair shares one dictionary keyed by id. This in-memory
                // set is the source the runner migrates from. Each file gets its own set, since the
                // files' ids overlap; the statistics accumulate across files.
                Dictionary<long, Individual> individuals = new Dictionary<long, Individual>();
                Dictionary<long, IndividualEvent> individualEvents = new Dictionary<long, IndividualEvent>();
                Dictionary<long, MultimediaLink> multimediaLinks = new Dictionary<long, MultimediaLink>();
                Dictionary<long, MultimediaObject> multimediaObjects = new Dictionary<long, MultimediaObject>();

                ImExporterPair<Individual> individualPair = new ImExporterPair<Individual>(
                    new ObjektIDictionaryImporter<Individual>(individuals),
                    new ObjektIDictionaryExporter<Individual>(individuals));
                ImExporterPair<IndividualEvent> individualEventPair = new ImExporterPair<IndividualEvent>(
                    new ObjektIDictionaryImporter<IndividualEvent>(individualEvents),
                    new ObjektIDictionaryExporter<IndividualEvent>(individualEvents));
                ImExporterPair<MultimediaLink> multimediaLinkPair = new ImExporterPair<MultimediaLink>(
                    new ObjektIDictionaryImporter<MultimediaLink>(multimediaLinks),
                    new ObjektIDictionaryExporter<MultimediaLink>(multimediaLinks));
                ImExporterPair<MultimediaObject> multimediaObjectPair = new ImExporterPair<MultimediaObject>(
                    new ObjektIDictionaryImporter<MultimediaObject>(multimediaObjects),
                    new ObjektIDictionaryExporter<MultimediaObject>(multimediaObjects));
                // The set bundles the four pairs under the display name Messages.Database and is
                // the target the GEDCOM reader fills.
                ImExporterSet set = new ImExporterSet(Messages.Database, individualPair, individualEventPair, multimediaLinkPair, multimediaObjectPair);

                Trace.WriteLine(string.Format(LogMessages.ImportDataGedcomFile, filename), ClientTraceCategories.Gedcom);
                // The stream is opened for reading only; the file must exist or OpenRead throws,
                // which catchFailure records as the failure.
                FileInfo file = new FileInfo(filename);
                Stream filestream = file.OpenRead();
                // The reader receives the stream, the bare file name without its directory, and
                // the in-memory set it fills.
                GedcomReader reader = new GedcomReader(filestream, file.Name, set);
                // The runner moves the data from the reader's set into the set registered at
                // EntryPoint.MainImExporterIndex, the main data source.
                MigrationRunner runner = new MigrationRunner(reader, EntryPoint.MainImExporterIndex);
                // Each run adds its counts to the shared statistics object.
                runner.Run(statistics);
                // Closed once the migration of this file has returned normally.
                filestream.Close();
            }

            // Fired only after the last file, which lets the UI thread finish the wait dialog and
            // read an empty Failure as success.
            parameters.FireFinishedEvent();
        }

        /// <summary>
        /// Lädt einen Stammbaum aus einer GEDCOM-Datei, wenn auf den gleichnamigen Menüpunkt geklickt wird.
        /// </summary>
        private void menuItemFamilyTreeLoad_Click(object sender, EventArgs e)
        {
            // Loads a tree from a GEDCOM file: the file becomes a registered data source on a
            // worker thread, then the user picks the starting person and the traversal builds the
            // chart.
            Trace.WriteLine(LogMessages.FamilyTreeLoadGedcom, ClientTraceCategories.Gedcom);
            try
            {
                // Besides the file name the dialog supplies the tree name, the element options and
                // whether persons should also be saved to the database.
                LoadFamilyTreeDialog dialog = new LoadFamilyTreeDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Trace.WriteLine(string.Format(LogMessages.FamilyTreeLoadGedcomFile, dialog.Filename), ClientTraceCategories.Gedcom);
                    // Carries the file name in; the worker fills ImExporterId and Individuals for
                    // the steps after the wait.
                    LoadFamilyTreeThreadParameters parameters = new LoadFamilyTreeThreadParameters(dialog.Filename);
                    // loadFamilyTree runs on the worker and is wrapped so its exceptions come back
                    // as parameters.Failure.
                    Thread thread = new Thread(catchFailure(loadFamilyTree));
                    thread.Name = "Load Family Tree";

                    // The wait dialog keeps its default texts here; only import, export and
                    // open-source set their own.
                    WaitDialog waitDialog = new WaitDialog();
                    // Same marshalling as the import: Finished arrives on the worker thread and
                    // Invoke finishes the dialog on the UI thread.
                    parameters.Finished += delegate(object _sender, EventArgs _e)
                    {
                        Invoke(new EmptyEventHandler(waitDialog.Finish));
                    };

                    thread.Start(parameters);
                    waitDialog.Start();
                    // A result other than OK means the user cancelled the wait, and the worker is
                    // aborted.
                    if (waitDialog.ShowDialog() != DialogResult.OK)
                    {
                        thread.Abort();
                    }
                    else if (parameters.Failure != null)
                        throw parameters.Failure;
                    else
                    {
                        // The person list contains every individual loaded from the file; the
                        // chosen one becomes the starting person of the tree.
                        PersonListDialog personDialog = new PersonListDialog();
                        personDialog.Text = Messages.LoadingFamilyTreeGedcomSelectPersonTitle;
                        personDialog.ListCaption = Messages.LoadingFamilyTreeGedcomSelectPerson;
                        personDialog.Individuals = parameters.Individuals;
                        if (personDialog.ShowDialog() == DialogResult.OK)
                        {
                            Trace.WriteLine(string.Format(LogMessages.FamilyTreeLoadGedcomPerson, personDialog.SelectedIndividual), ClientTraceCategories.Gedcom);
                            // Replaces the current tree; the previous tree and its status dialog
                            // are no longer referenced by this form.
                            stammbaum = new FamilyTree(dialog.FamilyTreeName, personDialog.SelectedIndividual, dialog.ElementOptions);
                            // The display gets its graphical wrapper before the traversal starts,
                            // so the chart exists while it is being filled.
                            stammbaumDarstellungsControl.FamilyTree = new GraphicalFamilyTree(stammbaum);
                            // The traversion reads from the data source registered by
                            // loadFamilyTree; the third argument is the main data source index
                            // when SavePersonsToDatabase is set and -1 otherwise.
                            StammbaumTraversion traversion = new GedcomTraversion(stammbaum, parameters.ImExporterId, dialog.SavePersonsToDatabase ? EntryPoint.MainImExporterIndex : -1);
                            // When the traversion finishes, the chart menu items are enabled.
                            traversion.Finished += new SimpleEventHandler<StammbaumTraversion, EventArgs>(traversionCreate_TraversionBeendet);

                            // The status dialog is made first, so that it counts the starting person too.
                            stammbaumStatusDialog = new StammbaumErstellenStatusDialog(traversion);
                            // Create starts the traversal with the starting person, which the
                            // status dialog created above already counts.
                            stammbaum.Create(traversion);
                            // The status dialog is shown modelessly; it can be brought back later
                            // through the status menu item.
                            Invoke(new ThreadStart(stammbaumStatusDialog.Show));
                        }
                        else
                        {
                            // The user declined to pick a person after a successful load.
                            Trace.WriteLine(LogMessages.FamilyTreeLoadGedcomCanceled, ClientTraceCategories.Gedcom);
                            // The data source registered for this file is removed again when the
                            // manager allows it, so a declined load does not leave it registered.
                            if (ImExportManager.Manager.CanUnregisterImExporterSet(parameters.ImExporterId))
                                ImExportManager.Manager.UnregisterImExporterSet(parameters.ImExporterId);
                        }
                    }
                }
                else
                    Trace.WriteLine(LogMessages.FamilyTreeLoadGedcomCanceled, ClientTraceCategories.Gedcom);
            }
            catch (Exception ex)
            {
                // The failure box is shown and the exception message is logged, unlike the import
                // handler, which logs nothing.
                HyperlinkMessageBox msg = new HyperlinkMessageBox(Messages.ImportDataFailed, Messages.ImportDataFailedTitle, HelpPages.GedcomImportFailed);
                msg.ShowDialog();
                Trace.WriteLine(string.Format(LogMessages.FamilyTreeLoadGedcomError, ex.Message), ClientTraceCategories.Gedcom);
            }
        }

        /// <summary>
        /// Registriert die GEDCOM-Datei als Datenquelle und lädt alle darin enthaltenen Personen.
        /// </summary>
        /// <param name="Param">Die Parameter des Ladevorgangs.</param>
        private void loadFamilyTree(object Param)
        {
            // Runs on the worker thread with the parameters from menuItemFamilyTreeLoad_Click.
            LoadFamilyTreeThreadParameters parameters = Param as LoadFamilyTreeThreadParameters;
            FileInfo file = new FileInfo(parameters.Filename);
            // The opened stream is handed to the set and not closed here; the set is named after
            // the file name without its extension, for example "family" for "family.ged".
            GedcomImExporterSet set = new GedcomImExporterSet(file.OpenRead(), Path.GetFileNameWithoutExtension(file.FullName));
            // Registration returns the index under which the manager keeps this data source from
            // now on.
            int index = ImExportManager.Manager.RegisterImExporterSet(set);
            // The index is needed on the UI thread for the GedcomTraversion or for unregistering
            // after a declined load.
            parameters.ImExporterId = index;
            // All individuals of the new source are read now, so the person list can be filled
            // without further loading.
            parameters.Individuals = ImExportManager.Manager.LoadAllIndividuals(index);
            // Reached only after all three steps succeeded; a failure earlier goes through
            // catchFailure instead.
            parameters.FireFinishedEvent();
        }

        /// <summary>
        /// Exportiert Daten in eine GEDCOM-Datei, wenn auf den gleichnamigen Menüpunkt geklickt wird.
        /// </summary>
        private void menuItemDataExport_Click(object sender, EventArgs e)
        {
            // Exports the individuals chosen in the export dialog to a GEDCOM file on a worker
            // thread, blocking the window with a wait dialog.
            Trace.WriteLine(LogMessages.ExportDataGedcom, ClientTraceCategories.Gedcom);
            try
            {
                // The dialog supplies the target file name, the individuals to write and the
                // writer options.
                ExportDataDialog dialog = new ExportDataDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Carries these three values to exportData and brings any failure back.
                    SaveGedcomThreadParameters parameters = new SaveGedcomThreadParameters(dialog.Filename, dialog.Individuals, dialog.GedcomWriterOptions);
                    // The worker writes the file; catchFailure turns its exceptions into
                    // parameters.Failure.
                    Thread thread = new Thread(catchFailure(exportData));
                    thread.Name = "Import Gedcom Data";

                    WaitDialog waitDialog = new WaitDialog();
                    waitDialog.ContentText = Messages.WaitImportData;
                    waitDialog.LinkText = Messages.WaitImportDataLinkText;
                    // The wait dialog links to the export dialog's help page.
                    waitDialog.LinkTarget = HelpPages.ExportDataDialog;
                    // Finished comes from the worker thread and is marshalled to the UI thread by
                    // Invoke.
                    parameters.Finished += delegate(object _sender, EventArgs _e)
                    {
                        Invoke(new EmptyEventHandler(waitDialog.Finish));
                    };

                    thread.Start(parameters);
                    waitDialog.Start();
                    // Cancel aborts the worker; a stored failure is rethrown into the catch below;
                    // success is traced by exportData itself.
                    if (waitDialog.ShowDialog() != DialogResult.OK)
                        thread.Abort();
                    else if (parameters.Failure != null)
                        throw parameters.Failure;
                }
            }
            catch
            {
                // Any failure of the export, including one from the worker, shows the GEDCOM
                // failure box with its help link.
                HyperlinkMessageBox msg = new HyperlinkMessageBox(Messages.ImportDataFailed, Messages.ImportDataFailedTitle, HelpPages.GedcomImportFailed);
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// Schreibt die ausgewählten Personen in eine GEDCOM-Datei.
        /// </summary>
        /// <param name="Obj">Die Parameter des Exports.</param>
        private void exportData(object Obj)
        {
            // Runs on the worker thread with the parameters from menuItemDataExport_Click.
            SaveGedcomThreadParameters parameters = Obj as SaveGedcomThreadParameters;
            string filename = parameters.Filename;
            Trace.WriteLine(string.Format(LogMessages.ExportDataGedcomFile, filename), ClientTraceCategories.Gedcom);

            // Create makes a new file or truncates an existing one of the same name.
            FileInfo file = new FileInfo(filename);
            GedcomWriter writer = new GedcomWriter();
            Stream filestream = file.Create();
            // The header is built on the first GEDCOM write of this window and cached in the
            // field, shared with menuItemStammbaumSpeichernGEDCOM_Click.
            if (gedcomHeaderInformation.Equals(GedcomHeaderInformation.EmptyHeaderInformation))
                gedcomHeaderInformation = createGedcomHeaderInformation();
            // Writes the chosen individuals with the header and the options from the dialog.
            writer.Write(filestream, parameters.Individuals, gedcomHeaderInformation, parameters.WriterOptions);
            filestream.Close();

            // The completion box is shown before Finished is fired, so the wait dialog stays open
            // until this box is confirmed.
            MessageBox.Show(Messages.ExportDataFinished, Messages.ExportDataFinishedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Trace.WriteLine(LogMessages.ExportDataGedcomFinished, ClientTraceCategories.Gedcom);
            // Firing Finished last lets the UI thread close the wait dialog with no failure
            // recorded.
            parameters.FireFinishedEvent();
        }

        /// <summary>
        /// Öffnet eine GEDCOM-Datei als zusätzliche Datenquelle, wenn auf den gleichnamigen Menüpunkt geklickt wird.
        /// </summary>
        private void menuItemDataSourceOpen_Click(object sender, EventArgs e)
        {
            // Opens a GEDCOM file as an additional data source and adds a matching close entry to
            // the data menu.
            Trace.WriteLine(LogMessages.DataSourceOpen, ClientTraceCategories.Gedcom);
            try
            {
                // The file dialog only accepts paths that exist.
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.CheckPathExists = true;
                dialog.DefaultExt = "ged";
                // Two filter entries: GEDCOM files with the ged extension first, then all files.
                dialog.Filter = Messages.FilterGedcom + "|*.ged|" + Messages.FilterAutomatic + "|*.*";
                // The dialog starts in the configured GEDCOM folder.
                dialog.InitialDirectory = EntryPoint.Filenames.GedcomFileLocation;
                // ShowHelp adds a help button; its HelpRequest opens the help page for additional
                // data sources.
                dialog.ShowHelp = true;
                dialog.HelpRequest += delegate(object _sender, EventArgs _e)
                {
                    HelpLauncher.OpenPage(HelpPages.OpenAdditionalDataSource);
                };

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Trace.WriteLine(string.Format(LogMessages.DataSourceOpenFile, dialog.FileName), ClientTraceCategories.Gedcom);
                    // Built with the single file name, which loadData reads through Filename.
                    LoadGedcomThreadParameters parameters = new LoadGedcomThreadParameters(dialog.FileName);
                    // loadData registers the source on the worker thread.
                    Thread thread = new Thread(catchFailure(loadData));
                    thread.Name = "Load Gedcom Data";

                    WaitDialog waitDialog = new WaitDialog();
                    waitDialog.ContentText = Messages.WaitOpenSource;
                    waitDialog.LinkText = Messages.WaitOpenSourceLinkText;
                    waitDialog.LinkTarget = HelpPages.OpenAdditionalDataSource;
                    // Finished is marshalled to the UI thread to finish the wait dialog.
                    parameters.Finished += delegate(object _sender, EventArgs _e)
                    {
                        Invoke(new EmptyEventHandler(waitDialog.Finish));
                    };

                    thread.Start(parameters);
                    waitDialog.Start();
                    // Cancel aborts the worker; a stored failure is rethrown into the catch;
                    // otherwise the source is open.
                    if (waitDialog.ShowDialog() != DialogResult.OK)
                    {
                        thread.Abort();
                        Trace.WriteLine(LogMessages.DataSourceOpenCanceled, ClientTraceCategories.Gedcom);
                    }
                    else if (parameters.Failure != null)
                        throw parameters.Failure;
                    else
                        Trace.WriteLine(LogMessages.DataSourceOpenSuccess, ClientTraceCategories.Gedcom);
                }
            }
            catch (Exception ex)
            {
                // The failure box is shown and the exception message is logged.
                HyperlinkMessageBox msg = new HyperlinkMessageBox(Messages.ImportDataFailed, Messages.ImportDataFailedTitle, HelpPages.GedcomImportFailed);
                msg.ShowDialog();
                Trace.WriteLine(string.Format(LogMessages.DataSourceOpenError, ex.Message), ClientTraceCategories.Gedcom);
            }
        }

        /// <summary>
        /// Registriert die GEDCOM-Datei als Datenquelle und fügt dem Menü einen Eintrag zum Schließen hinzu.
        /// </summary>
        /// <param name="Obj">Die Parameter des Ladevorgangs.</param>
        private void loadData(object Obj)
        {
            // Runs on the worker thread with the parameters from menuItemDataSourceOpen_Click.
            LoadGedcomThreadParameters parameters = Obj as LoadGedcomThreadParameters;
            string filename = parameters.Filename;
            // The name without extension becomes the text of the close entry, for example "family"
            // for "family.ged".
            string name = Path.GetFileNameWithoutExtension(filename);
            // The stream stays open with the set after registration.
            Stream filestream = File.OpenRead(filename);
            GedcomImExporterSet set = new GedcomImExporterSet(filestream, Path.GetFileNameWithoutExtension(filename));
            // The returned index identifies the source for the later unregistration.
            int index = ImExportManager.Manager.RegisterImExporterSet(set);
            Trace.WriteLine(string.Format(LogMessages.DataSourceOpenIndex, index), ClientTraceCategories.Gedcom);

            // Each opened source gets its own close entry wired to menuItemDataSourceClose_Click.
            MenuItem item = new MenuItem(name, new EventHandler(menuItemDataSourceClose_Click));
            // Tag holds the index boxed as an int; menuItemDataSourceClose_Click unboxes it with a
            // cast to int.
            item.Tag = index;
            // Menus belong to the UI thread, so Add runs there through Invoke; IntAction matches
            // Add's signature, which takes the item and returns its new position.
            Invoke(new IntAction<MenuItem>(menuItemDataSourceClose.MenuItems.Add), new object[] { item });
            // Fired after the entry exists, so a successful open always has its close entry.
            parameters.FireFinishedEvent();
        }

        /// <summary>
        /// Schließt die zum Menüeintrag gehörende Datenquelle.
        /// </summary>
        private void menuItemDataSourceClose_Click(object sender, EventArgs e)
        {
            // The sender is one of the entries created in loadData, whose Tag holds the index.
            MenuItem item = sender as MenuItem;
            int index = (int)item.Tag;
            Trace.WriteLine(string.Format(LogMessages.DataSourceClose, index), ClientTraceCategories.Gedcom);
            try
            {
                // Unregistering comes first; if it throws, the entry stays in the menu and can be
                // tried again.
                ImExportManager.Manager.UnregisterImExporterSet(index);
                // After the last entry is removed, menuItemPersonendaten_Popup hides the close
                // submenu.
                menuItemDataSourceClose.MenuItems.Remove(item);
                Trace.WriteLine(LogMessages.DataSourceCloseSuccess, ClientTraceCategories.Gedcom);
            }
            catch (Exception ex)
            {
                // Failure to unregister is reported to the user and its message logged.
                MessageBox.Show(Messages.CantUnregisterDataSource, Messages.CantUnregisterDataSourceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Trace.WriteLine(string.Format(LogMessages.DataSourceCloseError, ex.Message), ClientTraceCategories.Gedcom);
            }
        }

        /// <summary>
        /// Erstellt ein neues Hauptfenster instanz
        /// </summary>
        public MainForm()
        {
            // The designer controls must exist before the handlers and settings below use them.
            InitializeComponent();

            // The handler is removed again in OnClosed.
            EntryPoint.DatenbankVerbindung.StateChange += new DatabaseStateChangeHandler(datenbankVerbindung_StateChange);
            // The current state is shown once now, since the event only reports later changes.
            datenbankVerbindungStatusAnzeigen(EntryPoint.DatenbankVerbindung.State);

            // Restores the zoom saved by stammbaumDarstellungsControl_ZoomFactorChanged, or 1.0
            // when none is stored.
            stammbaumDarstellungsControl.ZoomFactor = EntryPoint.Settings.GetSetting<float>(SettingsPaths.FamilyTreeZoomFactor, 1.0F);

            // Default display options for the first start; apart from the starting person's normal
            // background they use system colours and fonts.
            PersonBoxDisplayOptions standardEinstellung = new PersonBoxDisplayOptions
            {
                ShowAgeDeceased = true,
                ShowOccupation = true,
                ShowDateOfBirth = true,
                ShowName = true,
                ShowDateOfDeath = true,
                NormalLinesColor = SystemColors.InactiveBorder,
                SelectedLinesColor = SystemColors.ActiveBorder,
                NormalLinesOriginatingPersonColor = SystemColors.InactiveBorder,
                SelectedLinesOriginatingPersonColor = SystemColors.ActiveBorder,
                NormalTextColor = SystemColors.InactiveCaptionText,
                SelectedTextColor = SystemColors.ActiveCaptionText,
                NormalTextOriginatingPersonColor = SystemColors.InactiveCaptionText,
                SelectedTextOriginatingPersonColor = SystemColors.ActiveCaptionText,
                NormalBackgroundColor = SystemColors.InactiveCaption,
                SelectedBackgroundColor = SystemColors.ActiveCaption,
                NormalBackgroundOriginatingPersonColor = Color.FromArgb(7, 23, 67),
                SelectedBackgroundOriginatingPersonColor = SystemColors.ActiveCaption,
                NameFont = SystemFonts.CaptionFont,
                TextFont = SystemFonts.DefaultFont
            };
            // The options saved by the options control take precedence over these defaults; the
            // non-generic GetSetting returns object, hence the cast.
            stammbaumDarstellungOptionenAuswahlControl.DarstellungsOptionen =
                (PersonBoxDisplayOptions)EntryPoint.Settings.GetSetting(SettingsPaths.DefaultDisplayOptions, (object)standardEinstellung);

            // The scanner interface is created before the input assistance form that uses it.
            scannerSchnittstelle = new Genea.InputAssistance.Twain.Twain();
            // The global input assistance form must exist before ScannenMoeglich is set, because
            // the property setter writes to it.
            InputAssistanceForm.GlobaleInstanz = new InputAssistanceForm(scannerSchnittstelle);
            // Init gets the form the scanner works with.
            scannerSchnittstelle.Init(InputAssistanceForm.GlobaleInstanz);
            // Scanning is possible only when a scanner source can be selected.
            ScannenMoeglich = scannerSchnittstelle.QuelleWaehlen();

            // Warns only when the previous run recorded a scanner and none is found now; on a
            // first run without a scanner the default true gives one warning, then false is stored
            // and later runs stay silent.
            if (EntryPoint.Settings.GetSetting<bool>(SettingsPaths.ScannerAvailable, true) && !ScannenMoeglich)
                MessageBox.Show(Messages.NoScanner, Messages.NoScannerTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Stores the result so the next start can compare against it.
            EntryPoint.Settings.PutSetting(SettingsPaths.ScannerAvailable, ScannenMoeglich);

            // Default page and printer settings, shared with the settings dialog and the printer.
            seitenEinstellungen = new PageSettings();
            druckerEinstellungen = new PrinterSettings();

            // Zentrieren
            stammbaumDarstellungsControl.Center();
        }

        /// <summary>
        /// Ersetzte die Versionen aus der API.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // After the base handling the state handler from the constructor is removed, so the
            // shared connection no longer calls into the closed window, and the scanner interface
            // is shut down.
            base.OnClosed(e);

            // Event-Handler entfernen
            EntryPoint.DatenbankVerbindung.StateChange -= new DatabaseStateChangeHandler(datenbankVerbindung_StateChange);

            // Scanner herunterfahren
            scannerSchnittstelle.Beenden();
        }

        /// <summary>
        /// Zeigt eine Fehlermeldung an, wenn keine Verbindung zur Datenbank besteht, und gibt die Ausführung dann frei.
        /// </summary>
        /// <param name="Message">Die eigentliche Fehlermeldung.</param>
        /// <param name="Title">Die Überschrift der Fehlermeldung.</param>
        /// <returns>Wahr, wenn die Ausführung freigegeben ist, falsch, wenn die Ausführung wegen einer fehlenden Datenbankverbindung abgelehnt wird.</returns>
        private bool requireDBConnection(string Message, string Title)
        {
            // Every data entry and tree creation checks the connection through this method first.
            Trace.WriteLine(LogMessages.DBConnectionNeeded, ClientTraceCategories.Database);
            // Only the Open state lets the caller continue; any other state shows the message.
            if (EntryPoint.DatenbankVerbindung.State != DatabaseConnectionState.Open)
            {
                Trace.WriteLine(LogMessages.DBConnectionNotAvailable, ClientTraceCategories.Database);
                // The message box links to the help page about an unavailable database.
                HyperlinkMessageBox msg = new HyperlinkMessageBox(Message, Title, HelpPages.DatabaseNotAvailable);
                msg.ShowDialog();
                // False makes the caller return without showing its dialog.
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Shows a data dialog with the default closing handler, which reopens an empty dialog of
        /// the same type after each OK.
        /// </summary>
        private void showDataDialog(DataDialog Dialog)
        {
            showDataDialog(Dialog, new FormClosedEventHandler(DataDialog_FormClosed));
        }

        /// <summary>
        /// Centres the dialog on the primary screen's working area before showing it.
        /// </summary>
        private void showDataDialog(DataDialog Dialog, FormClosedEventHandler Handler)
        {
            // For a working area of 1280 by 1000 and a dialog of 400 by 300, the position is (440,
            // 350).
            Point pos = new Point(
                (Screen.PrimaryScreen.WorkingArea.Width - Dialog.Width) / 2,
                (Screen.PrimaryScreen.WorkingArea.Height - Dialog.Height) / 2);
            showDataDialog(Dialog, Handler, pos);
        }

        /// <summary>
        /// Shows a data dialog modelessly at the given position with the given closing handler,
        /// after checking the database connection.
        /// </summary>
        private void showDataDialog(DataDialog Dialog, FormClosedEventHandler Handler, Point Position)
        {
            Trace.WriteLine(string.Format(LogMessages.ShowingDialog, Dialog.GetType()), ClientTraceCategories.Dialogs);
            // Without an open connection the dialog is never shown and the handler is not
            // attached.
            if (!requireDBConnection(Messages.NeedDBConnectionForEnteringData, Messages.NeedDBConnectionForEnteringDataTitle))
                return;

            // The handler decides what follows the dialog, such as a new empty dialog or the next
            // step of a combined entry.
            Dialog.FormClosed += Handler;
            Dialog.Location = Position;
            // Show is modeless, so several data dialogs and the main window stay usable together.
            Dialog.Show();
        }

        /// <summary>
        /// Keeps data entry going: each dialog closed with OK is followed by a new empty one at the
        /// same place, until the user closes one without OK.
        /// </summary>
        private void DataDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataDialog dialog = sender as DataDialog;
            Trace.WriteLine(string.Format(LogMessages.DialogClosed, dialog.GetType(), dialog.DialogResult), ClientTraceCategories.Dialogs);
            // Only OK continues; any other result ends the chain.
            if (dialog.DialogResult == DialogResult.OK)
            {
                // The new dialog is created through the dialog type's public parameterless
                // constructor, so every data dialog used here needs one.
                DataDialog newDialog = dialog.GetType().GetConstructor(new Type[0]).Invoke(new object[0]) as DataDialog;
                // Going through showDataDialog again repeats the connection check for each new
                // dialog.
                showDataDialog(newDialog, new FormClosedEventHandler(DataDialog_FormClosed), dialog.Location);
            }
        }

        /// <summary>
        /// Regelt wer auf die Stammbaum-Steuerelemente zugreifen kann.
        /// </summary>
        /// <param name="Aktiviert">Die Elemente sind aktiv.</param>
        private void stammbaumSteuerelementeAktivieren(bool Aktiviert)
        {
            // Enables or disables every command that needs a chart: saving, printing, preview,
            // removing, status and undo and redo. True after a traversal ends, false after the
            // chart is removed.
            menuItemStammbaumSpeichern.Enabled = Aktiviert;
            menuItemStammbaumSpeichernGEDCOM.Enabled = Aktiviert;
            menuItemStammbaumSpeichernBild.Enabled = Aktiviert;

            menuItemStammbaumDrucken.Enabled = Aktiviert;
            menuItemStammbaumDruckvorschau.Enabled = Aktiviert;
            menuItemStammbaumEntfernen.Enabled = Aktiviert;
            menuItemstammbaumStatus.Enabled = Aktiviert;

            menuItemBearbeitenRueckgaengig.Enabled = Aktiviert;
            menuItemBearbeitenWiederherstellen.Enabled = Aktiviert;
        }

        /// <summary>
        /// Ruft ab oder legt fest, ob Scannen möglich ist.
        /// </summary>
        public bool ScannenMoeglich
        {
            // Reads the value stored by the setter.
            get { return scannenMoeglich; }
            set
            {
                // The setter mirrors the value to the global input assistance form, so that form
                // must already exist when this is set.
                scannenMoeglich = value;
                InputAssistanceForm.GlobaleInstanz.ScannenMoeglich = value;
            }
        }

        /// <summary>
        /// Schließt die Datenbankverbindung.
        /// </summary>
        private void closeDatabaseConnection()
        {
            // Closing is expected to raise the connection's state event, which then updates the
            // status bar and the connect and close menu items.
            Trace.WriteLine(LogMessages.DBConnectionClosing, ClientTraceCategories.Database);
            EntryPoint.DatenbankVerbindung.Close();
        }

        /// <summary>
        /// Baut eine neue Verbindung zur Datenbank auf.
        /// </summary>
        private void reconnectToDatabase()
        {
            // Closes and reopens the connection and tells the user when the outcome differs from
            // the state before.
            Trace.WriteLine(LogMessages.DBConnectionReconnect, ClientTraceCategories.Database);
            // The state before the reconnect decides which message is shown at the end.
            bool war_verbunden = EntryPoint.DatenbankVerbindung.State == DatabaseConnectionState.Open;

            // Alte Verbindung schließen
            EntryPoint.DatenbankVerbindung.Close();

            // Mit neuer verbinden
            try
            {
                // A DatabaseException is passed to ReactOnDBError; other exception types are not
                // caught here.
                EntryPoint.DatenbankVerbindung.Connect();
            }
            catch (DatabaseException ex)
            {
                EntryPoint.ReactOnDBError(ex);
            }

            // Open before and closed after shows the lost-connection warning; closed before and
            // open after shows the regained message; an unchanged state shows nothing.
            bool ist_verbunden = EntryPoint.DatenbankVerbindung.State == DatabaseConnectionState.Open;
            if (war_verbunden && !ist_verbunden)
                MessageBox.Show(Messages.DBConnectionLost, Messages.DBConnectionLostTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (!war_verbunden)
                if (ist_verbunden)
                    MessageBox.Show(Messages.DBConnectionRegained, Messages.DBConnectionRegainedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Stammbaum erstellen, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemStammbaumErstellen_Click(object sender, System.EventArgs e)
        {
            // Creates a tree from a database person chosen in the wizard; requires an open
            // connection.
            Trace.WriteLine(LogMessages.CreatingFamilyTree, ClientTraceCategories.FamilyTree);
            if (!requireDBConnection(Messages.NeedDBConnectionForFamilyTree, Messages.NeedDBConnectionForFamilyTreeTitle))
                return;

            // The wizard supplies the tree name, the starting person and the element options.
            CreateFamilyTreeDialog wizard = new CreateFamilyTreeDialog();
            if (wizard.ShowDialog() == DialogResult.OK)
            {
                Trace.WriteLine(string.Format(LogMessages.CreatingFamilyTreeForPerson, wizard.Individual), ClientTraceCategories.FamilyTree);
                // Replaces the current tree, just as loading from GEDCOM does.
                stammbaum = new FamilyTree(wizard.FamilyTreeName, wizard.Individual, wizard.ElementOptions);
                stammbaumDarstellungsControl.FamilyTree = new GraphicalFamilyTree(stammbaum);
                // The standard traversion reads persons from the main data, unlike the GEDCOM
                // traversion used when loading a file.
                StammbaumTraversion traversion = new StandardTraversion(stammbaum);
                // The chart menu items become available once the traversal has finished.
                traversion.Finished +=new SimpleEventHandler<StammbaumTraversion,EventArgs>(traversionCreate_TraversionBeendet);

                // The status dialog is made first, so that it counts the starting person too.
                stammbaumStatusDialog = new StammbaumErstellenStatusDialog(traversion);
                // Create starts the traversal with the starting person, already counted by the
                // status dialog.
                stammbaum.Create(traversion);
                // Shown modelessly so the user can work while the tree is being built.
                Invoke(new ThreadStart(stammbaumStatusDialog.Show));
            }
        }

        /// <summary>
        /// Zeigt den Status des angezeigten Stammbaums, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemstammbaumStatus_Click(object sender, EventArgs e)
        {
            // Show and Activate bring the current status dialog back to the front whether it was
            // hidden or behind other windows.
            stammbaumStatusDialog.Show();
            stammbaumStatusDialog.Activate();
        }

        /// <summary>
        /// Setzt Steuerelemente auf den Anfagszustand zurück.
        /// </summary>
        private void traversionCreate_TraversionBeendet(StammbaumTraversion sender, EventArgs e)
        {
            // Called when a traversal finishes, whether it was started by creating or by loading a
            // tree.
            Trace.WriteLine(LogMessages.FinishedCreatingFamilyTree, ClientTraceCategories.FamilyTree);
            stammbaumSteuerelementeAktivieren(true);
        }

        /// <summary>
        /// Program verlassen, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemProgrammBeenden_Click(object sender, System.EventArgs e)
        {
            Trace.WriteLine(LogMessages.ClosingGenea, ClientTraceCategories.Genea);
            // Exit still raises the form's closing event, so HauptForm_Closing can cancel it while
            // a tree exists.
            Application.Exit();
        }

        /// <summary>
        /// Einstellungsdialog aufrufen, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemProgrammEinstellungen_Click(object sender, System.EventArgs e)
        {
            // The dialog edits the shared page and printer settings.
            Trace.WriteLine(string.Format(LogMessages.ShowingDialog, typeof(SettingsDialog)), ClientTraceCategories.Settings);
            SettingsDialog dialog = new SettingsDialog(seitenEinstellungen, druckerEinstellungen);
            // Any OK result reconnects to the database, whether or not the connection settings
            // were touched.
            if (dialog.ShowDialog() == DialogResult.OK)
                reconnectToDatabase();
            Trace.WriteLine(string.Format(LogMessages.DialogClosed, typeof(SettingsDialog), dialog.DialogResult), ClientTraceCategories.Settings);
        }

        /// <summary>
        /// Zeigt den Über-Dialog an, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemHilfeUeberGenea_Click(object sender, System.EventArgs e)
        {
            Trace.WriteLine(string.Format(LogMessages.ShowingDialog, typeof(AboutGeneaDialog)), ClientTraceCategories.Genea);
            // The about dialog receives the path of the licence file.
            AboutGeneaDialog formAboutDialog = new AboutGeneaDialog(EntryPoint.Filenames.LicenseFilename);
            formAboutDialog.ShowDialog();
            Trace.WriteLine(string.Format(LogMessages.DialogClosed, typeof(AboutGeneaDialog), formAboutDialog.DialogResult), ClientTraceCategories.Genea);
        }

        private void menuItemAnsichtArbeitsbereich_Click(object sender, EventArgs e)
        {
            // Toggles the check mark and uses the new state for both controls.
            MenuItem item = sender as MenuItem;
            item.Checked = !item.Checked;

            // The tab control and the splitter beside it are always shown or hidden together.
            tabControlArbeitsbereich.Visible = item.Checked;
            splitterArbeitsbereich.Visible = item.Checked;
        }

        /// <summary>
        /// Speichert den Stammbaum als GEDCOM-Datei, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemStammbaumSpeichernGEDCOM_Click(object sender, System.EventArgs e)
        {
            // Saves the chart's individuals as GEDCOM directly on the UI thread, without a worker
            // thread or wait dialog.
            GraphicalFamilyTree stammbaumObjekt = stammbaumDarstellungsControl.FamilyTree;
            Trace.WriteLine(string.Format(LogMessages.FamilyTreeSaveAsGedcom, stammbaumObjekt), ClientTraceCategories.GraphicalFamilyTree);

            // The export dialog is preset with the chart's individuals and a file name made of the
            // tree name, for example "Tree.ged", and ExportAllData is set to false.
            ExportDataDialog dialog = new ExportDataDialog();
            dialog.Individuals = stammbaumObjekt.FamilyTree.Individuals;
            dialog.Filename = stammbaumObjekt.Name + ".ged";
            dialog.ExportAllData = false;
            // The user may change file name, selection and options; the dialog's values are used
            // as returned.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FileInfo file = new FileInfo(dialog.Filename);
                GedcomWriter writer = new GedcomWriter();
                // Create overwrites an existing file of the same name.
                Stream filestream = file.Create();
                // Shares the cached header with exportData.
                if (gedcomHeaderInformation.Equals(GedcomHeaderInformation.EmptyHeaderInformation))
                    gedcomHeaderInformation = createGedcomHeaderInformation();
                writer.Write(filestream, dialog.Individuals, gedcomHeaderInformation, dialog.GedcomWriterOptions);
                // Flushed before closing so everything is written before the completion message
                // appears.
                filestream.Flush();
                filestream.Close();
                MessageBox.Show(Messages.ExportDataFinished, Messages.ExportDataFinishedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Trace.WriteLine(string.Format(LogMessages.FamilyTreeSaveAsGedcomSuccess, stammbaumObjekt, dialog.Filename), ClientTraceCategories.GraphicalFamilyTree);
            }
            else
                Trace.WriteLine(string.Format(LogMessages.FamilyTreeSaveAsGedcomCanceled, stammbaumObjekt), ClientTraceCategories.GraphicalFamilyTree);
        }

        /// <summary>
        /// Builds the GEDCOM header from the product name, company name and assembly version of the
        /// running application.
        /// </summary>
        private GedcomHeaderInformation createGedcomHeaderInformation()
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetAssembly(GetType());
            Version ver = asm.GetName().Version;
            // ApprovedSystemId is set to an empty string.
            return new GedcomHeaderInformation
            {
                ApplicationName = Application.ProductName,
                ApplicationVendor = Application.CompanyName,
                ApplicationVersionNumber = string.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build),
                ApprovedSystemId = ""
            };
        }

        /// <summary>
        /// Die letzte Aktion aus dem Rückgängig-Puffer ausführen, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemBearbeitenRueckgaengig_Click(object sender, EventArgs e)
        {
            // Undoes the action on top of the display control's undo stack.
            this.stammbaumDarstellungsControl.LetzteAktionRueckgaengig();
        }

        /// <summary>
        /// Die letzte Aktion aus dem Wiederherstellen-Puffer ausführen, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemBearbeitenWiederherstellen_Click(object sender, EventArgs e)
        {
            // Redoes the action on top of the display control's redo stack.
            this.stammbaumDarstellungsControl.LetzteAktionWiederherstellen();
        }

        /// <summary>
        /// Informiert, wenn sich der Status der Datenbankverbindung geändert hat.
        /// </summary>
        /// <param name="sender">Sender des Ereignisses</param>
        /// <param name="neu">Der neue Status der Datenbankverbindung</param>
        private void datenbankVerbindung_StateChange(object sender, DatabaseConnectionState neu)
        {
            // The connection raises this whenever its state changes.
            datenbankVerbindungStatusAnzeigen(neu);
        }

        /// <summary>
        /// Updates the status bar and shows only the menu item that fits the new state.
        /// </summary>
        private void datenbankVerbindungStatusAnzeigen(DatabaseConnectionState neu)
        {
            Trace.WriteLine(string.Format(LogMessages.DBConnectionStateChanged, neu), ClientTraceCategories.Database);
            // Only Closed and Open are handled; any other state leaves the status bar and menu as
            // they were.
            switch (neu)
            {
                case DatabaseConnectionState.Closed:
                    statusBar.Text = Messages.DBStatusClosed;
                    // While closed, only the connect item is visible.
                    menuItemProgramDBConnect.Visible = true;
                    menuItemProgramDBClose.Visible = false;
                    break;

                case DatabaseConnectionState.Open:
                    statusBar.Text = Messages.DBStatusOpen;
                    // While open, only the close item is visible.
                    menuItemProgramDBConnect.Visible = false;
                    menuItemProgramDBClose.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Beruhigt den Benutzer, wenn sich das Programm schließt, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void HauptForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Asks only while a tree exists; No and Cancel both cancel the closing, only Yes lets
            // the window close.
            if (stammbaum != null)
                if (MessageBox.Show(Messages.ReallyExit, Messages.ReallyExitTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                    e.Cancel = true;
        }

        /// <summary>
        /// Navigiert zum entsprechenden Reiter im Einstellungsdialog, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemStammbaumDruckereinstellungen_Click(object sender, System.EventArgs e)
        {
            // Same as the settings command, but opens the dialog on the printer settings tab.
            Trace.WriteLine(string.Format(LogMessages.ShowingDialog, typeof(SettingsDialog)), ClientTraceCategories.Settings);
            SettingsDialog dialog = new SettingsDialog(seitenEinstellungen, druckerEinstellungen);
            dialog.DruckerEinstellungenTabAuswaehlen();
            // An OK result reconnects to the database here as well.
            if (dialog.ShowDialog() == DialogResult.OK)
                reconnectToDatabase();
            Trace.WriteLine(string.Format(LogMessages.DialogClosed, typeof(SettingsDialog), dialog.DialogResult), ClientTraceCategories.Settings);
        }

        /// <summary>
        /// Fügt der Statusanzeige die eine Person aus dem Stammbaum hinzu, wenn diese ausgewählt wird.
        /// </summary>
        private void stammbaumDarstellungsControl_GewaehltesKaestchenGeandert(GraphicalFamilyTree sender, EventArgs e)
        {
            // An empty selection keeps the person shown in the detail control.
            if (sender.SelectedBox == null)
                return;

            // The detail control shows the newly selected person box.
            personDetailControl.PersonenKaestchen = sender.SelectedBox;
        }

        /// <summary>
        /// Ermöglicht den Zugriff auf die letzte Rückgängig bzw Wiederherstellen- Aktion vor dem Öffnen des Menüpunktes
        /// </summary>
        private void menuItemBearbeiten_Popup(object sender, EventArgs e)
        {
            // Rebuilt every time the menu opens, so enabled state and text follow the current undo
            // and redo stacks.
            if (stammbaumDarstellungsControl.AnzahlRueckgaengigAktionen > 0)
            {
                menuItemBearbeitenRueckgaengig.Enabled = true;
                // The text names the next action, for example Messages.Undo followed by ": " and
                // that action's text.
                menuItemBearbeitenRueckgaengig.Text = Messages.Undo + ": " + stammbaumDarstellungsControl.NaechsteRueckgaengigAktion.Text;
            }
            else
            {
                menuItemBearbeitenRueckgaengig.Enabled = false;
                menuItemBearbeitenRueckgaengig.Text = Messages.Undo;
            }

            // The redo item follows the same rule as the undo item.
            if (stammbaumDarstellungsControl.AnzahlWiederherstellenAktionen > 0)
            {
                menuItemBearbeitenWiederherstellen.Enabled = true;
                menuItemBearbeitenWiederherstellen.Text = Messages.Redo + ": " + stammbaumDarstellungsControl.NaechsteWiederherstellenAktion.Text;
            }
            else
            {
                menuItemBearbeitenWiederherstellen.Enabled = false;
                menuItemBearbeitenWiederherstellen.Text = Messages.Redo;
            }
        }

        /// <summary>
        /// Lässt den Stammbaum neuzeichnen.
        /// </summary>
        private void menuItemAnsichtAktualisieren_Click(object sender, EventArgs e)
        {
            // Refresh repaints the chart at once.
            stammbaumDarstellungsControl.Refresh();
        }

        /// <summary>
        /// Schaltet die Anzeige der Eingabehilfe ein oder aus, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        private void menuItemAnsichtEingabehilfe_Click(object sender, EventArgs e)
        {
            // Toggles the check mark and makes the input assistance form visible or hidden to
            // match.
            MenuItem item = sender as MenuItem;
            item.Checked = !item.Checked;

            InputAssistanceForm.GlobaleInstanz.Visible = item.Checked;
        }

        /// <summary>
        /// Menü aktualisieren.
        /// </summary>
        private void menuItemAnsicht_Popup(object sender, EventArgs e)
        {
            // Alten Wert wiederherstellen
            InputAssistanceForm.GlobaleInstanz.Visible = !InputAssistanceForm.GlobaleInstanz.Visible;
        }

        /// <summary>
        /// Aktualisiert den Wert im Ansichtsmenü, wenn der Sichtbarkeitsstatus des Eingabehilfefensters geändert wurde.
        /// </summary>
        /// <param name="sender">Das Eingabehilfefenster</param>
        /// <param name="e">Nichts interessantes</param>
        private void eingabehilfeForm_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps the check mark in step when the input assistance form is shown or hidden by
            // other means.
            InputAssistanceForm eingabehilfeForm = sender as InputAssistanceForm;

            menuItemAnsichtEingabehilfe.Checked = eingabehilfeForm.Visible;
        }

        /// <summary>
        /// Stammbaum löschen, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        /// <param name="sender">nichts interessantes</param>
        /// <param name="e">nichts interessantes</param>
        private void menuItemStammbaumEntfernen_Click(object sender, EventArgs e)
        {
            // Only Yes removes the chart; No and Cancel keep it.
            if (MessageBox.Show(Messages.DeleteFamilyTree, Messages.DeleteFamilyTreeTitle, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                // Clearing the display removes the chart from view.
                stammbaumDarstellungsControl.FamilyTree = null;
                // Without a chart, the save, print, status and undo commands are disabled.
                stammbaumSteuerelementeAktivieren(false);
            }
        }

        /// <summary>
        /// Zeigt die Druckvorschau, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        /// <param name="sender">nichts interessantes</param>
        /// <param name="e">nichts interessantes</param>
        private void menuItemStammbaumDruckvorschau_Click(object sender, EventArgs e)
        {
            // Shows the print preview of the current chart.
            Trace.WriteLine(string.Format(LogMessages.FamilyTreePrintPreview, stammbaum), ClientTraceCategories.FamilyTree);
            try
            {
                // The printer is created once and reused for preview and printing.
                if (familyTreePrinter == null)
                    familyTreePrinter = createFamilyTreePrinter();

                // A chart with a starting person box is required; otherwise the user is asked to
                // create a tree first.
                if (stammbaumDarstellungsControl.FamilyTree != null && stammbaumDarstellungsControl.FamilyTree.OriginatingPersonBox != null)
                    familyTreePrinter.PreviewFamilyTree(stammbaumDarstellungsControl.FamilyTree);
                else
                    MessageBox.Show(Messages.CreateFamilyTreeBeforePrintPreview, Messages.CreateFamilyTreeBeforePrintPreviewTitle);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Druckt den Stammbaum direkt aus, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        /// <param name="sender">nichts interessantes</param>
        /// <param name="e">nichts interessantes</param>
        private void menuItemStammbaumDrucken_Click(object sender, EventArgs e)
        {
            // Prints the current chart with the shared page and printer settings.
            Trace.WriteLine(string.Format(LogMessages.FamilyTreePrint, stammbaum), ClientTraceCategories.FamilyTree);
            try
            {
                // Shares the lazily created printer with the preview command.
                if (familyTreePrinter == null)
                    familyTreePrinter = createFamilyTreePrinter();

                // The same condition as the preview: a chart with a starting person box.
                if (stammbaumDarstellungsControl.FamilyTree != null && stammbaumDarstellungsControl.FamilyTree.OriginatingPersonBox != null)
                    familyTreePrinter.PrintFamilyTree(stammbaumDarstellungsControl.FamilyTree);
                else
                    MessageBox.Show(Messages.CreateFamilyTreeBeforePrintPrinting, Messages.CreateFamilyTreeBeforePrintPrintingTitle);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the printer from the shared page and printer settings and the stored
        /// alignment-line settings.
        /// </summary>
        private FamilyTreePrinter createFamilyTreePrinter()
        {
            FamilyTreePrinter result = new FamilyTreePrinter();
            // Without a stored font, a 12-point regular default font is used; settings store fonts
            // and colours as serializable wrappers.
            SerializableFont font = EntryPoint.Settings.GetSetting(SettingsPaths.PrintingAlignmentLinesFont, (object)new SerializableFont("Times New Roman", 12f, FontStyle.Regular)) as SerializableFont;
            // Without a stored colour, red is used.
            SerializableColor colour = EntryPoint.Settings.GetSetting(SettingsPaths.PrintingAlignmentLinesColor, (object)(SerializableColor)Color.Red) as SerializableColor;

            result.SeitenEinstellungen = seitenEinstellungen;
            result.DruckerEinstellungen = druckerEinstellungen;
            // Alignment lines are drawn unless the setting says otherwise.
            result.HilfslinienZeichnen = EntryPoint.Settings.GetSetting<bool>(SettingsPaths.PrintingShowAlignmentLines, true);
            // The wrappers are converted back to a Font and a Color by explicit casts.
            result.HilfslinienSchriftart = (Font)font;
            result.HilfslinienFarbe = (Color)colour;
            return result;
        }

        /// <summary>
        /// Zeigt die Bild-Speichern-Dialog an, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        /// <param name="sender">nichts interessantes</param>
        /// <param name="e">nichts interessantes</param>
        private void menuItemStammbaumSpeichernBild_Click(object sender, EventArgs e)
        {
            // Saves the chart as an image file and remembers folder and format for the next save.
            Trace.WriteLine(string.Format(LogMessages.FamilyTreeSaveAsImage, this.stammbaumDarstellungsControl.FamilyTree), ClientTraceCategories.GraphicalFamilyTree);

            // The extension of the last saved image, ".png" when none is stored.
            string format = EntryPoint.Settings.GetSetting<string>(SettingsPaths.FamilyTreeImageFormat, ".png");

            FamilyTreeImageWriter imageWriter = new FamilyTreeImageWriter();
            FamilyTreeDisplayControl stammbaumDarstellungsControl = this.stammbaumDarstellungsControl;

            SaveFileDialog dialog = new SaveFileDialog();
            string savedPath = EntryPoint.Filenames.FamilyTreeImageLocation;
            // The filter lists the image formats the writer supports.
            dialog.Filter = imageWriter.UnterstuetzteBildformate();
            dialog.AddExtension = true;
            dialog.DereferenceLinks = true;
            dialog.RestoreDirectory = true;
            dialog.ValidateNames = true;
            // The proposed file name is the tree name plus the remembered extension, for example
            // "Tree.png".
            dialog.FileName = stammbaumDarstellungsControl.FamilyTree.Name + format;
            // The remembered folder is used only when it still exists.
            if (Directory.Exists(savedPath))
                dialog.InitialDirectory = savedPath;
            dialog.ShowHelp = true;
            // The help button opens the help page for saving a chart as an image.
            dialog.HelpRequest += delegate(object _sender, EventArgs _e)
            {
                HelpLauncher.OpenPage(HelpPages.SaveFamilyTreeAsImage);
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The writer receives the remembered format string together with the chosen file
                // name.
                imageWriter.WriteImage(dialog.FileName, stammbaumDarstellungsControl.FamilyTree, format);
                // After saving "charts/tree.jpg", the folder "charts" and the extension ".jpg" are
                // stored, so the next save proposes "Tree.jpg" in that folder.
                EntryPoint.Settings.PutSetting(SettingsPaths.FamilyTreeImageLocation, Directory.GetParent(dialog.FileName).FullName);
                EntryPoint.Settings.PutSetting(SettingsPaths.FamilyTreeImageFormat, Path.GetExtension(dialog.FileName));
                Trace.WriteLine(string.Format(LogMessages.FamilyTreeSaveAsImageSuccess, stammbaumDarstellungsControl.FamilyTree, dialog.FileName), ClientTraceCategories.GraphicalFamilyTree);
            }
            else
                Trace.WriteLine(string.Format(LogMessages.FamilyTreeSaveAsImageCanceled, stammbaumDarstellungsControl.FamilyTree), ClientTraceCategories.GraphicalFamilyTree);
        }

        /// <summary>
        /// Wertet den Shortcut des gedrückten Knopfes aus.
        /// </summary>
        /// <param name="sender">Die Instanz des Hauptformulars</param>
        /// <param name="e">Keine interessanten Informationen</param>
        private void HauptForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees keys before the focused
            // control; a key counts as handled when the display control processed it as a
            // shortcut.
            e.Handled = stammbaumDarstellungsControl.ShortcutVerarbeiten(e.KeyCode);
        }

        /// <summary>
        /// Ruft die Hilfe über Genea auf, wenn auf den Menüpunkt der gleichnamige geklickt wird.
        /// </summary>
        /// <param name="sender">Keine interessanten Informationen</param>
        /// <param name="e">Keine interessanten Informationen</param>
        private void menuItemHilfeHandbuch_Click(object sender, EventArgs e)
        {
            // Opens the index page of the help.
            HelpLauncher.OpenPage(HelpPages.Index);
        }

        /// <summary>
        /// Opens the release page for the running version in the default handler.
        /// </summary>
        private void menuItemHilfeWebsite_Click(object sender, EventArgs e)
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetAssembly(GetType());
            Version ver = asm.GetName().Version;
            string version = string.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build);
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            // The target is the release base followed by the version and a slash, for example the
            // base plus "/1.2.3/".
            p.StartInfo.FileName = string.Format("{0}/{1}/", LibGuiLocalizedMessages.ReleaseWebsiteBase, version);
            // The "open" verb lets the shell choose the program for the target.
            p.StartInfo.Verb = "open";
            HelpLauncher.Start(p);
        }

        private void menuItemHilfeMailingliste_Click(object sender, EventArgs e)
        {
            // Opens the mailing list target in the default handler.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = LibGuiLocalizedMessages.MailinglistUser;
            p.StartInfo.Verb = "open";
            HelpLauncher.Start(p);
        }

        private void menuItemHilfeFehlerMelden_Click(object sender, EventArgs e)
        {
            // Opens the bug report target in the default handler.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = Messages.ReportBug;
            p.StartInfo.Verb = "open";
            HelpLauncher.Start(p);
        }

        private void stammbaumDarstellungOptionenAuswahlControl_DarstellungsOptionenGeaendert(object sender, EventArgs e)
        {
            // The sender is the options control whose options changed.
            PersonBoxDisplayOptionsControl stammbaumDarstellungOptionenAuswahlControl = sender as PersonBoxDisplayOptionsControl;

            // Applies the new options to the current chart when one is shown.
            if (stammbaumDarstellungsControl.FamilyTree != null)
                stammbaumDarstellungsControl.FamilyTree.PersonBoxDisplayOptions = stammbaumDarstellungOptionenAuswahlControl.DarstellungsOptionen;

            // Stores the options as the default read by the constructor on the next start.
            EntryPoint.Settings.PutSetting(SettingsPaths.DefaultDisplayOptions, stammbaumDarstellungOptionenAuswahlControl.DarstellungsOptionen);
        }

        private void menuItemHilfeNewsletter_Click(object sender, EventArgs e)
        {
            // Opens the newsletter registration target in the default handler.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = Messages.MailinglistNewsRegister;
            p.StartInfo.Verb = "open";
            HelpLauncher.Start(p);
        }

        /// <summary>
        /// Each single data entry command creates its dialog and shows it through showDataDialog,
        /// so the connection is checked and a new empty dialog follows each OK.
        /// </summary>
        private void menuItemDataEnterPerson_Click(object sender, EventArgs e)
        {
            PersonDataDialog dialog = new PersonDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Birth entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterBirth_Click(object sender, EventArgs e)
        {
            BirthDataDialog dialog = new BirthDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Adoption entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterAdoption_Click(object sender, EventArgs e)
        {
            AdoptionDataDialog dialog = new AdoptionDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Baptism entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterBaptism_Click(object sender, EventArgs e)
        {
            BaptismDataDialog dialog = new BaptismDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Occupation change entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterChangeOccupation_Click(object sender, EventArgs e)
        {
            ChangeOccupationDataDialog dialog = new ChangeOccupationDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Death entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterDeath_Click(object sender, EventArgs e)
        {
            DeathDataDialog dialog = new DeathDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Funeral entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterFuneral_Click(object sender, EventArgs e)
        {
            FuneralDataDialog dialog = new FuneralDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Divorce entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterDivorce_Click(object sender, EventArgs e)
        {
            DivorceDataDialog dialog = new DivorceDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Marriage entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterMarriage_Click(object sender, EventArgs e)
        {
            MarriageDataDialog dialog = new MarriageDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Relocation entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterRelocation_Click(object sender, EventArgs e)
        {
            RelocationDataDialog dialog = new RelocationDataDialog();
            showDataDialog(dialog);
        }

        /// <summary>
        /// Name change entry, repeating after each OK.
        /// </summary>
        private void menuItemDataEnterChangeName_Click(object sender, EventArgs e)
        {
            RenamingDataDialog dialog = new RenamingDataDialog();
            showDataDialog(dialog);
        }

        private void menuItemDataEditPerson_Click(object sender, EventArgs e)
        {
            // Lets the user pick a person and then opens the person dialog for it.
            Trace.WriteLine(LogMessages.EditingPerson, ClientTraceCategories.Dialogs);
            SelectPersonDialog dialog = new SelectPersonDialog();
            // The unknown individual cannot be picked for editing.
            dialog.ShowUnknownIndividual = false;
            dialog.Show();
            // The handler is attached after the modeless Show, which is enough because the dialog
            // closes only through the user.
            dialog.FormClosed += delegate(object _sender, FormClosedEventArgs _e)
            {
                if (dialog.DialogResult != DialogResult.OK)
                {
                    Trace.WriteLine(LogMessages.EditingPersonCancel, ClientTraceCategories.Dialogs);
                    return;
                }
                // The edit dialog is shown directly, without the connection check and without the
                // repeat-after-OK chain of showDataDialog.
                PersonDataDialog secondDialog = new PersonDataDialog(dialog.Person);
                secondDialog.Show();
            };
        }

        private void menuItemDataDeletePerson_Click(object sender, EventArgs e)
        {
            // Lets the user pick a person and deletes it from the data sources.
            Trace.WriteLine(LogMessages.DeletingPerson, ClientTraceCategories.Dialogs);
            SelectPersonDialog dialog = new SelectPersonDialog();
            // The unknown individual cannot be picked for deletion.
            dialog.ShowUnknownIndividual = false;
            dialog.Show();
            dialog.FormClosed += delegate(object _sender, FormClosedEventArgs _e)
            {
                if (dialog.DialogResult != DialogResult.OK)
                {
                    Trace.WriteLine(LogMessages.DeletingPersonCanceled, ClientTraceCategories.Dialogs);
                    return;
                }
                // The chosen person is deleted by its id as soon as the selection dialog closes
                // with OK.
                ImExportManager.Manager.DeleteIndividual(dialog.Person.Id);
                Trace.WriteLine(string.Format(LogMessages.DeletingPersonFinished, dialog.Person, dialog.Person.Id), ClientTraceCategories.Dialogs);
            };
        }

        private void stammbaumDarstellungsControl_FamilyTreeChanged(object sender, EventArgs e)
        {
            // Each new GraphicalFamilyTree gets its selection handler and the options currently
            // set in the options control.
            if (stammbaumDarstellungsControl.FamilyTree != null)
            {
                // Connects chart selection to the person detail tab.
                stammbaumDarstellungsControl.FamilyTree.SelectedBoxChanged += new SimpleEventHandler<GraphicalFamilyTree, EventArgs>(this.stammbaumDarstellungsControl_GewaehltesKaestchenGeandert);
                stammbaumDarstellungsControl.FamilyTree.PersonBoxDisplayOptions = this.stammbaumDarstellungOptionenAuswahlControl.DarstellungsOptionen;
            }
        }

        private void menuItemPersonendaten_Popup(object sender, EventArgs e)
        {
            // The close submenu is shown only while at least one opened data source has an entry.
            menuItemDataSourceClose.Visible = this.menuItemDataSourceClose.MenuItems.Count > 0;
        }

        private void stammbaumDarstellungsControl_ZoomFactorChanged(FamilyTreeDisplayControl sender, EventArgs e)
        {
            // Every zoom change is stored, so the next start resumes at the same zoom.
            EntryPoint.Settings.PutSetting(SettingsPaths.FamilyTreeZoomFactor, sender.ZoomFactor);
        }

        private void menuItemViewZoomIn_Click(object sender, EventArgs e)
        {
            // Zooms in by the step constant; the display control keeps the factor within the 0.1
            // to 2 limits set in InitializeComponent.
            this.stammbaumDarstellungsControl.ZoomIn(familyTreeDisplayControlZoomFactorStep);
        }

        private void menuItemViewZoomOut_Click(object sender, EventArgs e)
        {
            // Zooms out by the same step.
            this.stammbaumDarstellungsControl.ZoomOut(familyTreeDisplayControlZoomFactorStep);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Base handling runs first, then the wheel is applied to the chart.
            base.OnMouseWheel(e);

            // Without a chart the wheel does nothing further.
            if (this.stammbaumDarstellungsControl.FamilyTree == null) return;

            // Only Ctrl alone zooms; with Ctrl+Shift, ModifierKeys is not exactly Control and the
            // wheel scrolls instead.
            if (ModifierKeys == Keys.Control)
            {
                // A positive delta, the wheel turned away from the user, zooms in; a negative
                // delta zooms out; zero does nothing.
                if (e.Delta > 0)
                {
                    this.stammbaumDarstellungsControl.ZoomIn(familyTreeDisplayControlZoomFactorStep);
                    return;
                }

                if (e.Delta < 0)
                {
                    this.stammbaumDarstellungsControl.ZoomOut(familyTreeDisplayControlZoomFactorStep);
                    return;
                }
            }
            else
            {
                // Without Ctrl, a positive delta scrolls up and a negative delta scrolls down.
                if (e.Delta > 0)
                {
                    this.stammbaumDarstellungsControl.ScrollUp();
                    return;
                }

                if (e.Delta < 0)
                {
                    this.stammbaumDarstellungsControl.ScrollDown();
                }
            }
        }

        /// <summary>
        /// Starts a combined entry in which birth and baptism dialogs alternate until one is closed
        /// without OK.
        /// </summary>
        private void menuItemDataEnterCombinedBirthBaptism_Click(object sender, EventArgs e)
        {
            BirthDataDialog dialog = new BirthDataDialog();
            // Closing the birth dialog with OK opens the matching baptism dialog.
            showDataDialog(dialog, new FormClosedEventHandler(birthDialog_showBaptismDialog));
        }

        /// <summary>
        /// Opens the baptism dialog for the child just entered, at the birth dialog's position.
        /// </summary>
        private void birthDialog_showBaptismDialog(object sender, FormClosedEventArgs e)
        {
            BirthDataDialog birthDialog = sender as BirthDataDialog;
            if (birthDialog.DialogResult == DialogResult.OK)
            {
                BaptismDataDialog baptismDialog = new BaptismDataDialog();
                // The baptism dialog is preset with the child from the birth dialog.
                baptismDialog.Individual = birthDialog.Child;
                // With CombinedInputDuplicateNumbers set, off by default, the birth number is
                // copied and the duplicate-number question is suppressed for it.
                if (EntryPoint.Settings.GetSetting<bool>(SettingsPaths.CombinedInputDuplicateNumbers, false))
                {
                    baptismDialog.Number = birthDialog.Number;
                    baptismDialog.SuppressDuplicateNumberQuestion = true;
                }
                // Closing the baptism dialog with OK opens the next birth dialog.
                showDataDialog(baptismDialog, new FormClosedEventHandler(baptismDialog_showBirthDialog), birthDialog.Location);
            }
        }

        /// <summary>
        /// Continues the chain with a new empty birth dialog at the baptism dialog's position.
        /// </summary>
        private void baptismDialog_showBirthDialog(object sender, FormClosedEventArgs e)
        {
            BaptismDataDialog baptismDialog = sender as BaptismDataDialog;
            if (baptismDialog.DialogResult == DialogResult.OK)
            {
                BirthDataDialog birthDialog = new BirthDataDialog();
                showDataDialog(birthDialog, new FormClosedEventHandler(birthDialog_showBaptismDialog), baptismDialog.Location);
            }
        }

        /// <summary>
        /// Starts a combined entry in which death and funeral dialogs alternate until one is closed
        /// without OK.
        /// </summary>
        private void menuItemDataEnterCombinedDeathFuneral_Click(object sender, EventArgs e)
        {
            DeathDataDialog dialog = new DeathDataDialog();
            // Closing the death dialog with OK opens the matching funeral dialog.
            showDataDialog(dialog, new FormClosedEventHandler(deathDialog_showFuneralDialog));
        }

        /// <summary>
        /// Opens the funeral dialog for the person just entered, at the death dialog's position.
        /// </summary>
        private void deathDialog_showFuneralDialog(object sender, FormClosedEventArgs e)
        {
            DeathDataDialog deathDialog = sender as DeathDataDialog;
            if (deathDialog.DialogResult == DialogResult.OK)
            {
                FuneralDataDialog funeralDialog = new FuneralDataDialog();
                // The funeral dialog is preset with the individual from the death dialog.
                funeralDialog.Individual = deathDialog.Individual;
                // With CombinedInputDuplicateNumbers set, the death number is copied and the
                // duplicate-number question is suppressed for it.
                if (EntryPoint.Settings.GetSetting<bool>(SettingsPaths.CombinedInputDuplicateNumbers, false))
                {
                    funeralDialog.Number = deathDialog.Number;
                    funeralDialog.SuppressDuplicateNumberQuestion = true;
                }
                // Closing the funeral dialog with OK opens the next death dialog.
                showDataDialog(funeralDialog, new FormClosedEventHandler(funeralDialog_showDeathDialog), deathDialog.Location);
            }
        }

        /// <summary>
        /// Continues the chain with a new empty death dialog at the funeral dialog's position.
        /// </summary>
        private void funeralDialog_showDeathDialog(object sender, FormClosedEventArgs e)
        {
            FuneralDataDialog funeralDialog = sender as FuneralDataDialog;
            if (funeralDialog.DialogResult == DialogResult.OK)
            {
                DeathDataDialog deathDialog = new DeathDataDialog();
                showDataDialog(deathDialog, new FormClosedEventHandler(deathDialog_showFuneralDialog), funeralDialog.Location);
            }
        }

        /// <summary>
        /// Handles the Click-Event of the MenuItem for closing the database connection
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventInfo</param>
        private void menuItemProgramDBClose_Click(object sender, EventArgs e)
        {
            // Visible only while the connection is open, as set by
            // datenbankVerbindungStatusAnzeigen.
            closeDatabaseConnection();
        }

        /// <summary>
        /// Handles the Click-Event of the MenuItem for connecting to the database
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventInfo</param>
        private void menuItemProgramDBConnect_Click(object sender, EventArgs e)
        {
            // Visible only while the connection is closed; the reconnect reports a regained
            // connection.
            reconnectToDatabase();
        }

        /// <summary>
        /// Handles the Click-Event of the MenuItem for browsing data
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventInfo</param>
        private void menuItemDataBrowse_Click(object sender, EventArgs e)
        {
            // The browse dialog is modal and blocks the main window until it closes.
            BrowseDataDialog dialog = new BrowseDataDialog();
            dialog.ShowDialog();
        }
    }
}
