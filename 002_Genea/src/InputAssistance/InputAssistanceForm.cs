/*
 * Hosts a topmost window that shows one page image beside four fields naming its place in a
 * source: type, origin, number and sub-number. The fields, the shown image and the current record
 * id together form a MultimediaObject through FormData, and that object is the key for looking up,
 * saving, moving and deleting images through ImExportManager.Manager. A currentId of 0 means the
 * shown image has no database record. When built with a scanner interface, each field change made
 * outside a paused block reloads the matching image from the database, and scanned images arrive
 * through the scanner's events. Field values, zoom, size and location are written to the settings
 * when the form hides and read back when it shows with no record loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Genea.ImExport;

namespace Genea.InputAssistance
{
    public partial class InputAssistanceForm : Form
    {
        /// <summary>
        /// Raised after the type field changes, unless pauseEvents is set; the argument is a
        /// FormData snapshot taken at firing time. The other three Source events follow the same
        /// rule.
        /// </summary>
        public event EventHandler<SimpleEventArgs<MultimediaObject>> SourceTypeChanged;
        public event EventHandler<SimpleEventArgs<MultimediaObject>> SourceOriginChanged;
        public event EventHandler<SimpleEventArgs<MultimediaObject>> SourceNumberChanged;
        public event EventHandler<SimpleEventArgs<MultimediaObject>> SourceIndexChanged;
        /// <summary>
        /// Re-raises an image received from the scanner after it has been shown in the page
        /// control, unless pauseEvents is set.
        /// </summary>
        public event EventHandler<SimpleEventArgs<Image>> BildGeladen;

        /// <summary>
        /// Backing store of GlobaleInstanz; nothing in this class assigns it, so it holds whatever
        /// instance a caller registers.
        /// </summary>
        private static InputAssistanceForm global;

        /// <summary>
        /// Toolbar handlers in the same order as the toolbar buttons, so a button's index in
        /// symbolLeiste.Buttons selects its handler; separators take null slots. Adding, removing
        /// or reordering a toolbar button needs the same change here.
        /// </summary>
        private EventHandler[] buttonEventhandler;

        /// <summary>
        /// While true, the fire methods and OnBildGeladen raise nothing; it is set around blocks
        /// that write several fields at once, so listeners don't reload the image for each
        /// intermediate state of the key.
        /// </summary>
        private bool pauseEvents;

        private int seiteYMouseDown;

        /// <summary>
        /// Database id of the shown image, 0 when the image came from a file or a scan, was
        /// deleted, or no record was found. Saving and scanning require 0; moving and exporting to
        /// a file require a non-zero id.
        /// </summary>
        private long currentId;

        /// <summary>
        /// Set only by the scanner constructor; with the parameterless constructor it stays null
        /// and ScannenMoeglich stays false, which keeps buttonNeuLaden_Click from using it.
        /// </summary>
        private ScannerSchnittstelle scannerSchnittstelle;

        /// <summary>
        /// Starts false; both constructors set it again through the property so the scan controls
        /// match.
        /// </summary>
        private bool scannenMoeglich = false;
        public bool ScannenMoeglich
        {
            get
            {
                return scannenMoeglich;
            }
            set
            {
                // Besides storing the flag, the setter enables or disables both scan triggers so
                // they match it.
                scannenMoeglich = value;
                toolBarButtonNeuScannen.Enabled = value;
                menuItemBildNeuScannen.Enabled = value;
            }
        }

        /// <summary>
        /// Shared slot for one form instance; the getter returns null until some caller sets it.
        /// </summary>
        public static InputAssistanceForm GlobaleInstanz
        {
            get { return InputAssistanceForm.global; }
            set { InputAssistanceForm.global = value; }
        }

        #region DialogDatahandling
        /// <summary>
        /// Combines the id, the shown image and the four field values into a MultimediaObject. Each
        /// get builds a new object, so changing the result does not touch the form until it is
        /// assigned back.
        /// </summary>
        public MultimediaObject FormData
        {
            get
            {
                return new MultimediaObject()
                {
                    Id = currentId,
                    Image = seitenDarstellungsControl.Bild,
                    SourceIndex = this.SourceIndex,
                    SourceNumber = this.SourceNumber,
                    SourceOrigin = this.SourceOrigin,
                    SourceType = this.SourceType
                };
            }
            set
            {
                // Null clears the form to its defaults: no record, no image, number and sub-number
                // 1, empty type and origin. Events stay paused throughout, so no lookup runs.
                if (value == null)
                {
                    pauseEvents = true;
                    currentId = 0;
                    seitenDarstellungsControl.Bild = null;
                    this.SourceIndex = 1;
                    this.SourceNumber = 1;
                    this.SourceOrigin = "";
                    this.SourceType = "";
                    pauseEvents = false;
                }
                else
                {
                    // Pausing keeps the four field setters from each triggering a database lookup
                    // for a half-filled key.
                    pauseEvents = true;
                    currentId = value.Id;
                    // A zero number or sub-number counts as unset and keeps the value already
                    // shown. The number comes first, because setting it resets the sub-number.
                    if (value.SourceNumber != 0)
                    {
                        this.SourceNumber = value.SourceNumber;
                    }
                    if(value.SourceIndex != 0)
                    {
                        this.SourceIndex = value.SourceIndex;
                    }
                    // Type and origin are taken even when empty; a null value here would throw in
                    // their setters, which call Equals on it.
                    this.SourceOrigin = value.SourceOrigin;
                    this.SourceType = value.SourceType;
                    pauseEvents = false;

                    // A supplied image is shown as is and keeps value.Id. Without one, image and
                    // id are looked up by the fields just set, so value.Id can be replaced by the
                    // id of the record found, or by 0.
                    if (value.Image != null)
                    {
                        seitenDarstellungsControl.Bild = value.Image;
                    }
                    else
                    {
                        LoadImageFromFormData();
                    }
                }
            }
        }
        /// <summary>
        /// Reads and writes the type combo box text. The setter does nothing when the text is
        /// already equal; otherwise it writes the text and fires SourceTypeChanged. The value must
        /// not be null, since Equals is called on it.
        /// </summary>
        public String SourceType
        {
            get
            {
                return comboBoxType.Text;
            }
            set
            {
                if (!value.Equals(this.SourceType))
                {
                    this.comboBoxType.Text = value;
                    fireSourceTypeChangedEvent();
                }
            }
        }

        /// <summary>
        /// Same pattern as SourceType, for the origin combo box.
        /// </summary>
        public String SourceOrigin
        {
            get
            {
                return comboBoxOrigin.Text;
            }
            set
            {
                if (!value.Equals(this.SourceOrigin))
                {
                    comboBoxOrigin.Text = value;
                    fireSourceOriginChangedEvent();
                }
            }
        }
        /// <summary>
        /// Maps to numericUpDownNumber, whose designer range is 1 to 999; assigning a value outside
        /// it makes the control throw ArgumentOutOfRangeException. A changed value also resets the
        /// sub-number to 1 through fireSourceNumberChangedEvent.
        /// </summary>
        public int SourceNumber
        {
            get
            {
                return (int)numericUpDownNumber.Value;
            }
            set
            {
                if (!value.Equals(this.SourceNumber))
                {
                    numericUpDownNumber.Value = (decimal)value;
                    fireSourceNumberChangedEvent();
                }
            }
        }
        /// <summary>
        /// Maps to numericUpDownSubNumber, also limited to 1 to 999; only a differing value is
        /// written and announced.
        /// </summary>
        public int SourceIndex
        {
            get
            {
                return (int)numericUpDownSubNumber.Value;
            }
            set
            {
                if (!value.Equals(this.SourceIndex))
                {
                    numericUpDownSubNumber.Value = (decimal)value;
                    fireSourceIndexChangedEvent();
                }
            }
        }
        #endregion

        /// <summary>
        /// Lets callers move the guide line down through the page control without reaching into the
        /// form.
        /// </summary>
        public void HilfslinieNachUntenSetzen()
        {
            this.seitenDarstellungsControl.HilfslinieNachUntenSetzen();
        }

        /// <summary>
        /// Showing and hiding double as the load and save points for the form's state.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible == true)
            {
                Trace.WriteLine(LogMessages.ShowInputAssistance, ClientTraceCategories.InputAssistance);
                // Settings are restored only when no record is loaded, so a form that was handed a
                // record through FormData keeps it. Events are paused while the four fields are
                // set, and a single lookup follows at the end.
                if (currentId == 0)
                {
                    seitenDarstellungsControl.ZoomFaktor = EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceZoomLevel, 1.0f);

                    pauseEvents = true;
                    SourceType = EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSourceType, "");
                    SourceOrigin = EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSourceOrigin, "");
                    SourceNumber = EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSourceNumber, 1);
                    SourceIndex = EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSourceIndex, 1);
                    pauseEvents = false;

                    LoadImageFromFormData();
                }
                // The current guide line height is written on every show; OnLoad reads the same
                // setting, with 20 as default.
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSubsidiaryLinesHeight, seitenDarstellungsControl.HilfslinieZeilenhoehe);

                // An empty size or location, the default when nothing was stored, keeps the
                // designer's value. Point.Empty is (0,0), so a location stored exactly at the top
                // left corner is treated as absent too.
                Size size = (Size)EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSize, (object)Size.Empty);
                if (!size.IsEmpty)
                {
                    this.Size = size;
                }
                Point point = (Point)EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceLocation, (object)Point.Empty);
                if (!point.IsEmpty)
                {
                    this.Location = point;
                }
            }
            else
            {
                // Hiding, which also happens on every close attempt, stores zoom, the four field
                // values, size and location.
                Trace.WriteLine(LogMessages.HideInputAssistance, ClientTraceCategories.InputAssistance);

                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceZoomLevel, seitenDarstellungsControl.ZoomFaktor);
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSourceType, SourceType);
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSourceOrigin, SourceOrigin);
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSourceNumber, SourceNumber);
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSourceIndex, SourceIndex);
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSize, this.Size);
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceLocation, this.Location);
            }
        }

        /// <summary>
        /// Builds the form without scanner support.
        /// </summary>
        public InputAssistanceForm()
        {
            pauseEvents = false;
            InitializeComponent();
            // Seventeen entries for the seventeen toolbar buttons; the null slots at indexes 2, 6,
            // 12 and 15 are where the separators sit.
            this.buttonEventhandler = new EventHandler[]{buttonAusDatei_Click, buttonNeuLaden_Click, null, buttonSpeichern_Click,
                buttonBearbeiten_Click, buttonLoeschen_Click, null, buttonHineinzoomen_Click, buttonHinauszoomen_Click,
                buttonZoomNormal_Click, buttonZoomSeite_Click, buttonZoomSeitenbreite_Click, null, buttonHilfslinieNachUnten_Click, 
                buttonHilfslinieNachOben_Click, null, buttonAusDB_Click};

            // Must follow InitializeComponent, since the setter touches the toolbar button and the
            // menu item.
            ScannenMoeglich = false;
        }

        /// <summary>
        /// Adds scanner support: scanned images go to the page control, the end of a transfer or a
        /// closed connection re-enables the form, and every change of a source field reloads the
        /// matching image from the database.
        /// </summary>
        public InputAssistanceForm(ScannerSchnittstelle ScannerSchnittstelle)
            : this()
        {
            scannerSchnittstelle = ScannerSchnittstelle;
            this.scannerSchnittstelle.BildGeladen += new EventHandler<SimpleEventArgs<Image>>(scannerSchnittstelle_BildGeladen);
            this.scannerSchnittstelle.UebertragungBeendet += new EventHandler(scannerSchnittstelle_UebertragungBeendet);
            ScannerSchnittstelle.VerbindungGeschlossen +=new EventHandler(ScannerSchnittstelle_VerbindungGeschlossen);
            ScannenMoeglich = true;
            this.SourceOriginChanged += new EventHandler<SimpleEventArgs<Genea.MultimediaObject>>(EingabehilfeForm_SourceOriginChanged);
            this.SourceIndexChanged += new EventHandler<SimpleEventArgs<Genea.MultimediaObject>>(EingabehilfeForm_SourceIndexChanged);
            this.SourceNumberChanged += new EventHandler<SimpleEventArgs<Genea.MultimediaObject>>(EingabehilfeForm_SourceNumberChanged);
            this.SourceTypeChanged += new EventHandler<SimpleEventArgs<Genea.MultimediaObject>>(EingabehilfeForm_SourceTypeChanged);
        }

        /// <summary>
        /// These four handlers ignore the event data and reread the fields through
        /// LoadImageFromFormData.
        /// </summary>
        private void EingabehilfeForm_SourceTypeChanged(object sender, SimpleEventArgs<MultimediaObject> e)
        {
            LoadImageFromFormData();
        }

        private void EingabehilfeForm_SourceNumberChanged(object sender, SimpleEventArgs<MultimediaObject> e)
        {
            LoadImageFromFormData();
        }

        private void EingabehilfeForm_SourceIndexChanged(object sender, SimpleEventArgs<MultimediaObject> e)
        {
            LoadImageFromFormData();
        }

        private void EingabehilfeForm_SourceOriginChanged(object sender, SimpleEventArgs<MultimediaObject> e)
        {
            LoadImageFromFormData();
        }

        /// <summary>
        /// The payload is FormData read at firing time, so it already holds the new text.
        /// </summary>
        protected void fireSourceTypeChangedEvent()
        {
            if (SourceTypeChanged != null && !pauseEvents)
            {
                SourceTypeChanged(this, new SimpleEventArgs<MultimediaObject>(FormData));
            }
        }

        protected void fireSourceOriginChangedEvent()
        {
            if (SourceOriginChanged != null && !pauseEvents)
            {
                SourceOriginChanged(this, new SimpleEventArgs<MultimediaObject>(FormData));
            }
        }

        /// <summary>
        /// Sets the sub-number back to 1 before any check, so this happens even while events are
        /// paused; if the sub-number was not 1, that assignment raises SourceIndexChanged before
        /// SourceNumberChanged. Example: number 4, sub-number 7, the user picks number 5: the
        /// sub-number becomes 1, then both events fire with FormData holding 5 and 1.
        /// </summary>
        protected void fireSourceNumberChangedEvent()
        {
            this.SourceIndex = 1;
            if (SourceNumberChanged != null && !pauseEvents)
            {
                SourceNumberChanged(this, new SimpleEventArgs<MultimediaObject>(FormData));
            }
        }

        protected void fireSourceIndexChangedEvent()
        {
            if (SourceIndexChanged != null && !pauseEvents)
            {
                SourceIndexChanged(this, new SimpleEventArgs<MultimediaObject>(FormData));
            }
        }

        /// <summary>
        /// Forwards scanner images to BildGeladen listeners; suppressed while pauseEvents is set.
        /// </summary>
        protected void OnBildGeladen(SimpleEventArgs<Image> args)
        {
            if (this.BildGeladen != null && !pauseEvents)
            {
                this.BildGeladen(this, args);
            }
        }

        /// <summary>
        /// Guide line height comes from the settings, and HilfslinieOben starts equal to it, for
        /// example 20 and 20 when the setting is absent.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            seitenDarstellungsControl.HilfslinieZeilenhoehe = EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceSubsidiaryLinesHeight, 20);
            seitenDarstellungsControl.HilfslinieOben = seitenDarstellungsControl.HilfslinieZeilenhoehe;
        }

        /// <summary>
        /// Shows the scanned image first, then re-raises the event. currentId is left as is, and
        /// buttonNeuLaden_Click only starts a scan when it is 0, so the image counts as unsaved.
        /// </summary>
        private void scannerSchnittstelle_BildGeladen(object sender, SimpleEventArgs<Image> e)
        {
            seitenDarstellungsControl.Bild = e.Object;
            OnBildGeladen(e);
        }

        /// <summary>
        /// Re-enables the form that buttonNeuLaden_Click disabled when the transfer started.
        /// </summary>
        private void scannerSchnittstelle_UebertragungBeendet(object sender, EventArgs e)
        {
            this.Enabled = true;
        }

        /// <summary>
        /// Maps a toolbar click to its handler by the button's position. Example: a click on
        /// toolBarButtonZoomSeite, index 10, calls buttonZoomSeite_Click. An index beyond the array
        /// shows Messages.NoEventhandler instead.
        /// </summary>
        private void symbolLeiste_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;
            int buttonIndex = toolBar.Buttons.IndexOf(e.Button);
            if (buttonIndex < this.buttonEventhandler.Length )
            {
                buttonEventhandler[buttonIndex](this, new EventArgs());
            }
            else
            {
                MessageBox.Show(Messages.NoEventhandler);
            }
        }

        /// <summary>
        /// A closed scanner connection also re-enables the form, so it is usable again after the
        /// connection ends as well as after a finished transfer.
        /// </summary>
        private void ScannerSchnittstelle_VerbindungGeschlossen(object sender, EventArgs e)
        {
            this.Enabled = true;
        }

        /// <summary>
        /// Scanning is refused while a database record is shown, so a scan cannot replace it on
        /// screen; the user has to pick an empty place first. The form is disabled until the
        /// scanner reports the end of the transfer or a closed connection.
        /// </summary>
        private void buttonNeuLaden_Click(object sender, EventArgs e)
        {
            if (ScannenMoeglich)
            {
                if (currentId != 0)
                {
                    MessageBox.Show(Messages.ChosePlaceForImage, Messages.ChosePlaceForImageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                this.Enabled = false;
                scannerSchnittstelle.UebertragungBeginnen();
                Trace.WriteLine(LogMessages.ImageScanned, ClientTraceCategories.InputAssistance);
            }
        }

        private void menuItemBildNeuScannen_Click(object sender, EventArgs e)
        {
            // The menu item scans as the button does: into an empty place, with the form disabled.
            buttonNeuLaden_Click(sender, e);
        }

        /// <summary>
        /// Toolbar and menu zoom actions both delegate to the page control, which holds the zoom
        /// state.
        /// </summary>
        private void buttonHineinzoomen_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.Hineinzoomen();
        }

        private void buttonHinauszoomen_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.Hinauszoomen();
        }

        private void buttonZoomNormal_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.ZoomNormal();
        }

        private void buttonZoomSeite_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.ZoomSeite();
        }

        private void buttonZoomSeitenbreite_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.ZoomSeitenbreite();
        }

        /// <summary>
        /// Keeps the form open if it gets closed
        /// </summary>
        /// <remarks>
        /// Writes new size and location to settings
        /// </remarks>
        private void EingabehilfeForm_Closing(object sender, CancelEventArgs e)
        {
            this.Visible = false;           // will cause the writing of new size and location to settings if this.Visible = true
            // Cancelling keeps the instance and its state alive so it can be shown again; the
            // close button only hides the form.
            e.Cancel = true;
        }

        private void numericUpDownNumber_ValueChanged(object sender, EventArgs e)
        {
            fireSourceNumberChangedEvent();
        }

        private void numericUpDownIndex_ValueChanged(object sender, EventArgs e)
        {
            fireSourceIndexChangedEvent();
        }

        /// <summary>
        /// Toggles the check mark and passes it on; the item starts checked, matching
        /// HilfslinieAnzeigen = true in the designer.
        /// </summary>
        private void menuItemBildHilfslinieAnzeigen_Click(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            menuItem.Checked = !menuItem.Checked;
            seitenDarstellungsControl.HilfslinieAnzeigen = menuItem.Checked;
        }

        private void menuItemZoomHineinzoomen_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.Hineinzoomen();
        }

        private void menuItemZoomHinauszoomen_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.Hinauszoomen();
        }

        private void menuItemZoomNormal_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.ZoomNormal();
        }

        private void menuItemZoomSeite_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.ZoomSeite();
        }

        private void menuItemZoomSeitenbreite_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.ZoomSeitenbreite();
        }

        private void buttonHilfslinieNachUnten_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.HilfslinieNachUntenSetzen();
        }

        private void buttonHilfslinieNachOben_Click(object sender, EventArgs e)
        {
            seitenDarstellungsControl.HilfslinieNachObenSetzen();
        }

        /// <summary>
        /// The dialog starts with the current line height, and a cancelled dialog leaves it
        /// unchanged. TopMost matches this form's own TopMost setting so the dialog is not placed
        /// behind it.
        /// </summary>
        private void menuItemHilfslinieZeilenhoehe_Click(object sender, EventArgs e)
        {
            HilfslinieZeilenhoeheDialog dialog = new HilfslinieZeilenhoeheDialog();
            dialog.Zeilenhoehe = seitenDarstellungsControl.HilfslinieZeilenhoehe;
            dialog.TopMost = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                seitenDarstellungsControl.HilfslinieZeilenhoehe = dialog.Zeilenhoehe;
            }
        }

        /// <summary>
        /// Wired to the sub-number control's ValueChanged in the designer.
        /// </summary>
        private void numericUpDownSubNumber_ValueChanged(object sender, EventArgs e)
        {
            fireSourceIndexChangedEvent();
        }

        /// <summary>
        /// The menu items reuse the toolbar handlers and pass null event data, which those handlers
        /// do not read.
        /// </summary>
        private void menuItemScannen_Click(object sender, EventArgs e)
        {
            buttonNeuLaden_Click(this, null);
        }

        private void menuItemOeffnen_Click(object sender, EventArgs e)
        {
            buttonAusDatei_Click(this, null);
        }

        private void menuItemSpeichern_Click(object sender, EventArgs e)
        {
            buttonSpeichern_Click(this, null);
        }

        private void menuItemBearbeiten_Click(object sender, EventArgs e)
        {
            buttonBearbeiten_Click(this, null);
        }

        private void menuItemLoeschen_Click(object sender, EventArgs e)
        {
            buttonLoeschen_Click(this, null);
        }

        /// <summary>
        /// Loads a picture file into the page control only; the source fields are left alone, so a
        /// later save files it under the place currently shown.
        /// </summary>
        private void buttonAusDatei_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(LogMessages.LoadingImageFromFile, ClientTraceCategories.InputAssistance);

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = Messages.FilterAllImageFormats + "|*.bmp;*.emf;*.gif;*.jpg;*.jpeg;*.png;*.tiff;*.wmf"
                            + "|" + Messages.FilterBMP + "|*.bmp"
                            + "|" + Messages.FilterEMF + "|*.emf"
                            + "|" + Messages.FilterGIF + "|*.gif"
                            + "|" + Messages.FilterJPG + "|*.jpg;*.jpeg"
                            + "|" + Messages.FilterPNG + "|*.png"
                            + "|" + Messages.FilterTIFF + "|*.tiff"
                            + "|" + Messages.FilterWMF + "|*.wmf";
            dialog.AddExtension = true;
            dialog.DereferenceLinks = true;
            dialog.RestoreDirectory = true;
            dialog.ValidateNames = true;
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Trace.WriteLine(string.Format(LogMessages.LoadingImageFromFileFilename, dialog.FileName), ClientTraceCategories.InputAssistance);
                // new Bitmap throws for a file GDI+ cannot read, and nothing here catches it.
                Bitmap bitmap = new Bitmap(dialog.FileName);
                seitenDarstellungsControl.Bild = bitmap;

                //ID der Seite auf null setzen, da kein Datensatz in der Datenbank mehr angesprochen wird, da Laden aus file.
                currentId = 0;

                Trace.WriteLine(string.Format(LogMessages.LoadingImageFromFileFinished, dialog.FileName), ClientTraceCategories.InputAssistance);
            }
        }

        /// <summary>
        /// Two cases: with no record (id 0) only the shown image is cleared after confirmation;
        /// with a record, it is deleted from the database and the id reset to 0, while the image
        /// stays on screen as an unsaved image that could be saved again.
        /// </summary>
        private void buttonLoeschen_Click(object sender, EventArgs e)
        {
            // Nothing to do when there is neither an image nor a record.
            if (seitenDarstellungsControl.Bild == null && currentId == 0)
            {
                MessageBox.Show(Messages.NothingToDelete, Messages.NothingToDeleteTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Trace.WriteLine(string.Format(LogMessages.DeletingImage, currentId), ClientTraceCategories.InputAssistance);

            if (currentId == 0)
            {
                if (MessageBox.Show(Messages.ReallyDeleteImage, Messages.ReallyDeleteImageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.seitenDarstellungsControl.Bild = null;
                }
                else
                {
                    Trace.WriteLine(string.Format(LogMessages.DeletingImageCanceled, currentId), ClientTraceCategories.InputAssistance);
                }
            }
            else
            {
                if (MessageBox.Show(Messages.ReallyDeleteImageDB, Messages.ReallyDeleteImageDBTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    Trace.WriteLine(string.Format(LogMessages.DeletingImageCanceled, currentId), ClientTraceCategories.InputAssistance);
                    return;
                }
                ImExportManager.Manager.DeleteMultimediaObject(currentId);

                currentId = 0;
            }

            Trace.WriteLine(string.Format(LogMessages.DeletingImageFinished, currentId), ClientTraceCategories.InputAssistance);
        }

        /// <summary>
        /// Stores the shown image under the place given by the four fields. A non-zero id means it
        /// is already stored, and no image means nothing to store. The place is looked up first:
        /// two or more matches stop with a message, one match is overwritten after a yes, none
        /// creates a new record.
        /// </summary>
        private void buttonSpeichern_Click(object sender, EventArgs e)
        {
            if (currentId != 0)
            {
                MessageBox.Show(Messages.ImageAlreadySaved, Messages.ImageAlreadySavedTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (seitenDarstellungsControl.Bild == null)
            {
                MessageBox.Show(Messages.NoImageToSave, Messages.NoImageToSaveTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Trace.WriteLine(LogMessages.SavingImage, ClientTraceCategories.InputAssistance);

            List<MultimediaObject> mmoList;
            MultimediaObject formData = FormData.Clone(false);
            mmoList = new List<MultimediaObject>(ImExportManager.Manager.LoadSimilarMultimediaObjects(formData, EntryPoint.MainImExporterIndex));

            if (mmoList.Count > 1)
            {
                MessageBox.Show(Messages.InconsistentDB, Messages.InconsistentDBTitle);
                Trace.WriteLine(LogMessages.SavingImageInconsistantDB, ClientTraceCategories.Database);
            }
            else if (mmoList.Count == 1)
            {
                if (MessageBox.Show(Messages.PlaceAlreadyInUse, Messages.PlaceAlreadyInUseTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    Trace.WriteLine(LogMessages.SavingImageDontReplace, ClientTraceCategories.InputAssistance);
                    return;
                }

                Trace.WriteLine(string.Format(LogMessages.SavingImageReplacing, mmoList[0].Id), ClientTraceCategories.InputAssistance);
                // Copies a fresh snapshot of the form into the record that already holds this
                // place, then saves it and adopts its id.
                FormData.CopyTo(mmoList[0]);
                ImExportManager.Manager.SaveMultimediaObject(mmoList[0]);
                currentId = mmoList[0].Id;
                Trace.WriteLine(string.Format(LogMessages.SavingImageReplaced, mmoList[0].Id), ClientTraceCategories.InputAssistance);

            }
            else
            {
                Trace.WriteLine(LogMessages.SavingImageNew, ClientTraceCategories.InputAssistance);

                MultimediaObject newMmo = new MultimediaObject();
                FormData.CopyTo(newMmo);
                ImExportManager.Manager.SaveMultimediaObjectFallback(newMmo, EntryPoint.MainImExporterIndex);
                // Assigning FormData back shows the fields from newMmo while events are paused and
                // takes over the Id that newMmo carries after the save.
                FormData = newMmo;

                Trace.WriteLine(string.Format(LogMessages.SavingImageNewFinished, currentId), ClientTraceCategories.InputAssistance);
            }
        }

        /// <summary>
        /// Looks up the record for the place in the four fields and makes it current: one match
        /// shows its image and id, no match clears both to no image and id 0, and several matches
        /// only warn and leave the display as it was.
        /// </summary>
        private void LoadImageFromFormData()
        {
            Trace.WriteLine(LogMessages.LoadingImageFromDB, ClientTraceCategories.InputAssistance);

            try
            {
                List<MultimediaObject> mmoList;
                MultimediaObject formData = FormData.Clone(false);
                mmoList = new List<MultimediaObject>(ImExportManager.Manager.LoadSimilarMultimediaObjects(formData, EntryPoint.MainImExporterIndex));

                if (mmoList.Count > 1)
                {
                    MessageBox.Show(Messages.InconsistentDB, Messages.InconsistentDBTitle);
                    Trace.WriteLine(LogMessages.LoadingImageFromDBInconsistantDB, ClientTraceCategories.InputAssistance);
                }
                else if (mmoList.Count == 1)
                {
                    currentId = mmoList[0].Id;
                    seitenDarstellungsControl.Bild = mmoList[0].Image;
                    Trace.WriteLine(string.Format(LogMessages.LoadingImageFromDBSuccess, currentId), ClientTraceCategories.InputAssistance);
                }
                else
                {
                    currentId = 0;
                    seitenDarstellungsControl.Bild = null;
                    Trace.WriteLine(string.Format(LogMessages.LoadingImageFromDBNothingFound), ClientTraceCategories.InputAssistance);
                }
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException from the lookup is treated as a missing database
                // connection; the dialog links to the matching help page. Other exceptions are not
                // caught here.
                HyperlinkMessageBox messageBox = new HyperlinkMessageBox(Messages.NoDBConnection,
                    Messages.NoDBConnectionTitle, Genea.Tools.Help.HelpPages.DatabaseNotAvailable);
                messageBox.ShowDialog();
                Trace.WriteLine(string.Format(LogMessages.LoadingImageFromDBError, ex.Message), ClientTraceCategories.InputAssistance);
            }
        }

        /// <summary>
        /// Moves a saved image to another place, so an unsaved image must be saved first. The
        /// dialog gets the current snapshot; on OK the new place is written into a fresh snapshot
        /// carrying the same id, saved, and assigned back with events paused, so the field changes
        /// trigger no lookup.
        /// </summary>
        public void buttonBearbeiten_Click(object sender, EventArgs e)
        {
            if (currentId == 0)
            {
                MessageBox.Show(Messages.SaveImageBeforeMoving, Messages.SaveImageBeforeMovingTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Trace.WriteLine(string.Format(LogMessages.MovingImage, currentId), ClientTraceCategories.InputAssistance);

            BildVerschiebenDialog bearbeiten = new BildVerschiebenDialog(FormData);
            if (bearbeiten.ShowDialog() == DialogResult.OK)
            {
                MultimediaObject formData = FormData;
                formData.SourceIndex = bearbeiten.SourceIndex;
                formData.SourceNumber = bearbeiten.SourceNumber;
                formData.SourceOrigin = bearbeiten.SourceOrigin;
                formData.SourceType = bearbeiten.SourceType;

                //Übergabe des geänderten Bildes an den Controller
                ImExportManager.Manager.SaveMultimediaObject(formData);
                FormData = formData;

                Trace.WriteLine(string.Format(LogMessages.MovingImageFinished, currentId), ClientTraceCategories.InputAssistance);
            }
            else
            {
                Trace.WriteLine(string.Format(LogMessages.MovingImageCanceled, currentId), ClientTraceCategories.InputAssistance);
            }

        }

        private void buttonAusDB_Click(object sender, EventArgs e)
        {
            // Only save if image is in database
            SaveToFile();
        }

        /// <summary>
        /// Exports the shown record's image to a file; the format follows the file name's
        /// extension, not the chosen filter entry.
        /// </summary>
        public void SaveToFile()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            // Requires both an image and a record id.
            if (seitenDarstellungsControl.Bild == null || currentId == 0)
            {
                MessageBox.Show(Messages.CantSaveImageNotInDB, Messages.CantSaveImageNotInDBTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Trace.WriteLine(string.Format(LogMessages.SaveImageToFile, currentId), ClientTraceCategories.InputAssistance);

            ImageFormat imageFormat;
            // The last used extension, .jpg when none is stored, is appended to a name typed
            // without one.
            String defaultExtension = EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceImageFormat, ".jpg");

            dialog.Filter = Messages.FilterAutomatic + "|*.*"
                            + "|" + Messages.FilterBMP + "|*.bmp"
                            + "|" + Messages.FilterEMF + "|*.emf"
                            + "|" + Messages.FilterGIF + "|*.gif"
                            + "|" + Messages.FilterJPG + "|*.jpg;*.jpeg"
                            + "|" + Messages.FilterPNG + "|*.png"
                            + "|" + Messages.FilterTIFF + "|*.tiff"
                            + "|" + Messages.FilterWMF + "|*.wmf";

            dialog.AddExtension = true;
            dialog.DereferenceLinks = true;
            dialog.RestoreDirectory = true;
            dialog.ValidateNames = true;
            dialog.InitialDirectory = EntryPoint.Settings.GetSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceImageLocation,
                Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));

            dialog.ShowHelp = true;

            dialog.HelpRequest += delegate(object s, EventArgs args)
            {
                Genea.Tools.Help.HelpLauncher.OpenPage(Genea.Tools.Help.HelpPages.InputAssistanceForm);
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Trace.WriteLine(string.Format(LogMessages.SaveImageToFileFilename, currentId, dialog.FileName), ClientTraceCategories.InputAssistance);

                // Example: "page" becomes "page.jpg" and is saved as JPEG; "Scan.PNG" keeps its
                // name and is saved as PNG, since the extension is lower-cased first; "x.tif"
                // matches no case and throws NotSupportedException, which this method does not
                // catch.
                String fileExtension = Path.GetExtension(dialog.FileName);
                if (string.IsNullOrEmpty(fileExtension))
                {
                    fileExtension = defaultExtension;
                    dialog.FileName += defaultExtension;
                }
                fileExtension = fileExtension.ToLower();
                switch (fileExtension)
                {
                    case ".bmp":
                        imageFormat = ImageFormat.Bmp;
                        break;
                    case ".emf":
                        imageFormat = ImageFormat.Emf;
                        break;
                    case ".gif":
                        imageFormat = ImageFormat.Gif;
                        break;
                    case ".jpg":
                    case ".jpeg":
                        imageFormat = ImageFormat.Jpeg;
                        break;
                    case ".tiff":
                        imageFormat = ImageFormat.Tiff;
                        break;
                    case ".png":
                        imageFormat = ImageFormat.Png;
                        break;
                    case ".wmf":
                        imageFormat = ImageFormat.Wmf;
                        break;
                    default:
                        throw new NotSupportedException(Messages.UnknownFiletype + ": " + fileExtension);
                }
                seitenDarstellungsControl.Bild.Save(dialog.FileName, imageFormat);
                // Folder and lower-cased extension become the defaults for the next export, stored
                // only after a successful save.
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceImageLocation, Path.GetDirectoryName(dialog.FileName));
                EntryPoint.Settings.PutSetting(Genea.Tools.Settings.SettingsPaths.InputAssistanceImageFormat, fileExtension);

                Trace.WriteLine(string.Format(LogMessages.SaveImageToFileFinished, currentId, dialog.FileName), ClientTraceCategories.InputAssistance);
            }
            else
            {
                Trace.WriteLine(string.Format(LogMessages.SaveImageToFileCanceled, currentId), ClientTraceCategories.InputAssistance);
            }
        }

        private void launchHelp(String HelpLink)
        {
            Genea.Tools.Help.HelpLauncher.OpenPage(HelpLink);
        }

        /// <summary>
        /// Handles Leave for both up/down controls, so the control is taken from the sender.
        /// </summary>
        private void numericUpDown_Leave(object sender, EventArgs e)
        {
            //Eliminate the maximum of the up/down if the textbox field would again be given the focus
            NumericUpDown control = sender as NumericUpDown;
            control.Value = control.Value;
        }

        private void menuItemAusDB_Click(object sender, EventArgs e)
        {
            SaveToFile();
        }

        /// <summary>
        /// Fires on every text change, including each keystroke, so with scanner support each
        /// keystroke triggers a database lookup.
        /// </summary>
        private void comboBoxType_TextChanged(object sender, EventArgs e)
        {
            fireSourceTypeChangedEvent();
        }

        private void comboBoxOrigin_TextChanged(object sender, EventArgs e)
        {
            fireSourceOriginChangedEvent();
        }

        private void menuItemHelpItem_Click(object sender, EventArgs e)
        {
            launchHelp(Genea.Tools.Help.HelpPages.InputAssistanceForm);
        }

        /// <summary>
        /// KeyPreview is on in the designer, so this sees keys before the focused control; only the
        /// configured help shortcut is handled.
        /// </summary>
        private void InputAssistanceForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Shortcuts.Parse(ShortcutKeys.Help))
            {
                launchHelp(Genea.Tools.Help.HelpPages.InputAssistanceForm);
            }
        }

    }
}
