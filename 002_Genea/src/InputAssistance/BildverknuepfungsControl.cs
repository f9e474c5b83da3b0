/*
 * A control for linking an image, made of a checkbox that chooses whether to keep the link and a
 * button that shows or hides the shared input-assistance form. BildAnzeigen loads a multimedia
 * object by id, hands it to InputAssistanceForm.GlobaleInstanz, remembers the id, and checks and
 * enables the checkbox. If loading throws InvalidOperationException, it logs the error and shows a
 * message box with a help link, and none of that state changes. The button toggles the form and
 * relabels itself.
 */
using System;
using System.Windows.Forms;

using Genea.ImExport;
using Genea.Tools.Help;

namespace Genea.InputAssistance
{
    public partial class BildverknuepfungsControl : UserControl
    {
        /// <summary>
        /// Holds the id of the last object that loaded successfully. It is 0 until the first
        /// successful load.
        /// </summary>
        private long geradeGeladenerVerweisId;

        public BildverknuepfungsControl()
        {
            InitializeComponent();
            
            beschriftungUpdaten();
        }
        
        public long GeradeGeladenerVerweisId
        {
            get { return geradeGeladenerVerweisId; }
        }
        
        /// <summary>
        ///lädt das Mulitmediaobjekt mit dem Identifier GlobalId. Zeigt es in der Eingabehilfe an und setzt die CheckBox zum Verknüpfen des Bildes
        ///</summary>
        public void BildAnzeigen(long GlobalId) 
        {
            try
            {    
                System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.ShowImageInInputAssistance, GlobalId), ClientTraceCategories.InputAssistance);
        
                // If this call throws, none of the assignments below run.
                MultimediaObject mmo = ImExportManager.Manager.LoadMultimediaObject(GlobalId);
                checkBoxBildVerknuepfen.Checked = true;
                geradeGeladenerVerweisId  = GlobalId; 
                // GlobaleInstanz must exist at this point, because it is dereferenced without a
                // check.
                InputAssistanceForm.GlobaleInstanz.FormData = mmo;       
                checkBoxBildVerknuepfen.Enabled = true;
                
                System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.ShowImageInInputAssistanceSuccess, GlobalId), ClientTraceCategories.InputAssistance);
        
            }
            catch (InvalidOperationException ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.ShowImageInInputAssistanceError, GlobalId, ex.Message), ClientTraceCategories.InputAssistance);
        
                HyperlinkMessageBox msgBox = new HyperlinkMessageBox(Messages.NeedDBConnectionForEnteringData, Messages.NeedDBConnectionForEnteringDataTitle, HelpPages.DatabaseNotAvailable);
                msgBox.ShowDialog();
            }
        }
        
        private void buttonEingabehilfeAnzeigen_Click(object sender, EventArgs e)
        {
            //Verfügbarkeit der Eingabehilfe muss oben prinzipiell überprüft worden sein
            InputAssistanceForm.GlobaleInstanz.Visible = !InputAssistanceForm.GlobaleInstanz.Visible;
            // Brings the button text in line with the visibility that was just toggled.
            beschriftungUpdaten();
        }
        
        private void beschriftungUpdaten()
        {
            // When no global form exists, the button keeps the text set by the designer resources.
            if (InputAssistanceForm.GlobaleInstanz == null) return;
        
    	    // The text names the action the next click will perform: Hide while the form is
    	    // visible, Show otherwise.
    	    if(InputAssistanceForm.GlobaleInstanz.Visible) buttonEingabehilfeAnzeigen.Text = Messages.Hide;
    	    else buttonEingabehilfeAnzeigen.Text = Messages.Show;
        }
   
        /// <summary>
        /// Tells callers whether the link should be stored. BildAnzeigen sets it to true after a
        /// successful load.
        /// </summary>
        public bool VerweisSpeichernGewaehlt
        {
            get { return checkBoxBildVerknuepfen.Checked; }
            set { checkBoxBildVerknuepfen.Checked = value; }
        }
    }
}
