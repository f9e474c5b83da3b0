/*
 * Windows Forms dialog with three check-box lists (persons, marriages, places) and two buttons.
 * The constructor builds every control through InitializeComponent. OK closes the dialog with
 * DialogResult.OK and Cancel with DialogResult.Cancel, because they are wired as AcceptButton and
 * CancelButton, so Enter and Escape work too.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Genea
{
    /// <summary>
    /// Bestätigungsdialog für die Import- und Exporttransaktionen 
    /// </summary>
    public class TransaktionenAuswahlDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private Label labelPersonen;
        /// <summary>
        /// Details view with check boxes and four columns: name, birth date and place, father,
        /// mother.
        /// </summary>
        private ListView listViewPersonen;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderGeburtsdatumOrt;
        private ColumnHeader columnHeaderVater;
        private ColumnHeader columnHeaderMutter;
        private Label labelHeiraten;
        private ColumnHeader columnHeaderPLZ;
        private ColumnHeader columnHeaderOrtsname;
        private ListView listViewOrte;
        private ListView listViewHeiraten;
        private ColumnHeader columnHeaderBraut;
        private ColumnHeader columnHeaderBraeutigam;
        private ColumnHeader columnHeaderDatum;
        private Button buttonOK;
        private Button buttonAbbrechen;
        private Label labelOrte;
        //////////////////////////////////////////////////////////////////////
        // Ctor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TransaktionenAuswahlDialog()
        {
            // Every control field is null until this call creates it.
            InitializeComponent();
        }

        /// <summary>
        /// Freigabe
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not from the finalizer.
            if (disposing)
                if (components != null)
                    components.Dispose();

            // The base form disposes the controls added to Controls.
            base.Dispose(disposing);
        }
        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Methode für Designerunterstützung - Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPersonen = new System.Windows.Forms.Label();
            this.listViewPersonen = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderGeburtsdatumOrt = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderVater = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMutter = new System.Windows.Forms.ColumnHeader();
            this.labelHeiraten = new System.Windows.Forms.Label();
            this.listViewOrte = new System.Windows.Forms.ListView();
            this.columnHeaderPLZ = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrtsname = new System.Windows.Forms.ColumnHeader();
            this.labelOrte = new System.Windows.Forms.Label();
            this.listViewHeiraten = new System.Windows.Forms.ListView();
            this.columnHeaderBraut = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBraeutigam = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDatum = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonAbbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPersonen
            // 
            this.labelPersonen.AutoSize = true;
            this.labelPersonen.Location = new System.Drawing.Point(8, 8);
            this.labelPersonen.Name = "labelPersonen";
            this.labelPersonen.Size = new System.Drawing.Size(56, 16);
            this.labelPersonen.TabIndex = 0;
            this.labelPersonen.Text = "Personen:";
            // 
            // listViewPersonen
            // 
            this.listViewPersonen.CheckBoxes = true;
            this.listViewPersonen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                this.columnHeaderName,
                                                                                                this.columnHeaderGeburtsdatumOrt,
                                                                                                this.columnHeaderVater,
                                                                                                this.columnHeaderMutter});
            this.listViewPersonen.Location = new System.Drawing.Point(8, 24);
            this.listViewPersonen.Name = "listViewPersonen";
            this.listViewPersonen.Size = new System.Drawing.Size(424, 104);
            this.listViewPersonen.TabIndex = 2;
            this.listViewPersonen.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 103;
            // 
            // columnHeaderGeburtsdatumOrt
            // 
            this.columnHeaderGeburtsdatumOrt.Text = "Geburtsdatum und -ort";
            this.columnHeaderGeburtsdatumOrt.Width = 119;
            // 
            // columnHeaderVater
            // 
            this.columnHeaderVater.Text = "Vater";
            this.columnHeaderVater.Width = 100;
            // 
            // columnHeaderMutter
            // 
            this.columnHeaderMutter.Text = "Mutter";
            this.columnHeaderMutter.Width = 94;
            // 
            // labelHeiraten
            // 
            this.labelHeiraten.AutoSize = true;
            this.labelHeiraten.Location = new System.Drawing.Point(8, 144);
            this.labelHeiraten.Name = "labelHeiraten";
            this.labelHeiraten.Size = new System.Drawing.Size(50, 16);
            this.labelHeiraten.TabIndex = 3;
            this.labelHeiraten.Text = "Heiraten:";
            // 
            // listViewOrte
            // 
            this.listViewOrte.CheckBoxes = true;
            this.listViewOrte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                            this.columnHeaderPLZ,
                                                                                            this.columnHeaderOrtsname});
            this.listViewOrte.Location = new System.Drawing.Point(8, 296);
            this.listViewOrte.Name = "listViewOrte";
            this.listViewOrte.Size = new System.Drawing.Size(424, 104);
            this.listViewOrte.TabIndex = 4;
            this.listViewOrte.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderPLZ
            // 
            this.columnHeaderPLZ.Text = "PLZ";
            this.columnHeaderPLZ.Width = 100;
            // 
            // columnHeaderOrtsname
            // 
            this.columnHeaderOrtsname.Text = "Name";
            this.columnHeaderOrtsname.Width = 94;
            // 
            // labelOrte
            // 
            this.labelOrte.AutoSize = true;
            this.labelOrte.Location = new System.Drawing.Point(8, 280);
            this.labelOrte.Name = "labelOrte";
            this.labelOrte.Size = new System.Drawing.Size(29, 16);
            this.labelOrte.TabIndex = 5;
            this.labelOrte.Text = "Orte:";
            // 
            // listViewHeiraten
            // 
            this.listViewHeiraten.CheckBoxes = true;
            this.listViewHeiraten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                               this.columnHeaderBraut,
                                                                                               this.columnHeaderBraeutigam,
                                                                                               this.columnHeaderDatum});
            this.listViewHeiraten.Location = new System.Drawing.Point(8, 160);
            this.listViewHeiraten.Name = "listViewHeiraten";
            this.listViewHeiraten.Size = new System.Drawing.Size(424, 104);
            this.listViewHeiraten.TabIndex = 6;
            this.listViewHeiraten.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderBraut
            // 
            this.columnHeaderBraut.Text = "Braut";
            this.columnHeaderBraut.Width = 128;
            // 
            // columnHeaderBraeutigam
            // 
            this.columnHeaderBraeutigam.Text = "Bräutigam";
            this.columnHeaderBraeutigam.Width = 122;
            // 
            // columnHeaderDatum
            // 
            this.columnHeaderDatum.Text = "Datum";
            this.columnHeaderDatum.Width = 115;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(440, 24);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            // 
            // buttonAbbrechen
            // 
            this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbbrechen.Location = new System.Drawing.Point(440, 56);
            this.buttonAbbrechen.Name = "buttonAbbrechen";
            this.buttonAbbrechen.TabIndex = 8;
            this.buttonAbbrechen.Text = "Abbrechen";
            // 
            // TransaktionenAuswahlDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonAbbrechen;
            this.ClientSize = new System.Drawing.Size(520, 405);
            this.Controls.Add(this.buttonAbbrechen);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewHeiraten);
            this.Controls.Add(this.labelOrte);
            this.Controls.Add(this.listViewOrte);
            this.Controls.Add(this.labelHeiraten);
            this.Controls.Add(this.listViewPersonen);
            this.Controls.Add(this.labelPersonen);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TransaktionenAuswahlDialog";
            this.Text = "Transaktionen auswählen";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
