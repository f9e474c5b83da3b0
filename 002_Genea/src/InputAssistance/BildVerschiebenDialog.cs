/*
 * Shows an image's current source position (type, origin, number, index) beside editable target
 * fields, and allows saving only when the target position is free. The constructor fills the
 * target fields through DialogData and the initial fields directly, then disables the save button.
 * Each change to a target field runs ErlaubteEingabe, which looks up stored objects matching the
 * target and enables or disables the button from the result. DialogData returns the target values
 * as a new object for the caller.
 */
using System.Collections.Generic;

namespace Genea.InputAssistance
{
   using System;
   using System.ComponentModel;
   using System.Resources;
   using System.Windows.Forms;
   using Genea.ImExport;

   /// <summary>
   /// represents a dialog containing information about an image to be moved
   /// </summary>
   public class BildVerschiebenDialog : Form
   {
      // variables
      private NumericUpDown numericUpDownNewIndex;
      private Label labelNewIndex;
      private NumericUpDown numericUpDownNewNumber;
      private Label labelNewNumber;
      private Button buttonSpeichern;
      private Label labelNewType;
      private GroupBox groupBoxSeitenInformationen;
      private GroupBox groupBoxAnfangswerte;
      private Label labelOldNumber;
      private Label labelOldType;
      private Label labelOldIndex;
      private Label labelTipp;
      private NumericUpDown numericUpDownOldNumber;
      private NumericUpDown numericUpDownOldIndex;
      private Button buttonAbbrechen;

      // disposed by framework
      private IContainer components;
      
      /// <summary>
      /// The Old controls only display the values given to the constructor and have no handlers
      /// wired; only the New controls affect the save button.
      /// </summary>
      private ComboBox comboBoxOldOrigin;
      private ComboBox comboBoxOldType;
      private ComboBox comboBoxNewOrigin;
      private ComboBox comboBoxNewType;
      private Label labelOldOrigin;
      private Label labelNewOrigin;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="Object">information about the image to be moved</param>
      public BildVerschiebenDialog(MultimediaObject Object)
      {
         this.InitializeComponent();
         // Assigning DialogData fills the target controls, which can raise their change events and
         // run ErlaubteEingabe before the initial values are shown.
         this.DialogData = Object;

         this.numericUpDownOldNumber.Value = Object.SourceNumber;
         this.numericUpDownOldIndex.Value = Object.SourceIndex;
         this.comboBoxOldOrigin.Text = Object.SourceOrigin;
         this.comboBoxOldType.Text = Object.SourceType;

         // Set last so that any enabling triggered while filling the fields above is undone; the
         // button stays disabled until the user edits a target field.
         this.buttonSpeichern.Enabled = false;
      }

      /// <summary>
      /// Gets or sets the source type
      /// </summary>
      public string SourceType
      {
         get
         {
            return this.comboBoxNewType.Text;
         }

         set
         {
            this.comboBoxNewType.Text = value;
         }
      }

      /// <summary>
      /// Gets or sets the source number
      /// </summary>
      public int SourceNumber
      {
         get
         {
            return (int)this.numericUpDownNewNumber.Value;
         }

         set
         {
            // NumericUpDown rejects values outside 1..999 with an exception; such values fall back
            // to the minimum, so 1500 or 0 both become 1.
            try
            {
               this.numericUpDownNewNumber.Value = value;
            }
            catch
            {
               this.numericUpDownNewNumber.Value = this.numericUpDownNewNumber.Minimum;
            }
         }
      }

      /// <summary>
      /// Gets or sets the source origin
      /// </summary>
      public string SourceOrigin
      {
         get
         {
            return this.comboBoxNewOrigin.Text;
         }

         set
         {
            this.comboBoxNewOrigin.Text = value;
         }
      }

      /// <summary>
      /// Gets or sets the source index
      /// </summary>
      public int SourceIndex
      {
         get
         {
            return (int)this.numericUpDownNewIndex.Value;
         }

         set
         {
            try
            {
               this.numericUpDownNewIndex.Value = value;
            }
            catch
            {
               // Same fallback as for the number. The range here is 1..9999, matching the old
               // index.
               this.numericUpDownNewIndex.Value = this.numericUpDownNewIndex.Minimum;
            }
         }
      }

      /// <summary>
      /// this method checks whether the current input is allowed or not and enables/disables the button accordingly
      /// </summary>
      /// <param name="sender">the parent</param>
      /// <param name="e">eventargs</param>
      private void ErlaubteEingabe(object sender, EventArgs e)
      {
          // The probe object is built from the target fields only.
          MultimediaObject newObject =
              new MultimediaObject(this.SourceType, this.SourceOrigin, this.SourceNumber, this.SourceIndex, null);
          List<MultimediaObject> column =
                    new List<MultimediaObject>(
                        ImExportManager.Manager.LoadSimilarMultimediaObjects(newObject, EntryPoint.MainImExporterIndex));

        // More than one stored match for one position is treated as an inconsistent database and
        // thrown out of this event handler.
        if (column.Count > 1)
        {
            throw new InternalException(Messages.InconsistentDB);
        }
        else if (column.Count > 0)
        {
            // Exactly one match: the target position is already taken, so saving is blocked.
            this.buttonSpeichern.Enabled = false;
        }
        else
        {
            // No match: the target position is free.
            this.buttonSpeichern.Enabled = true;
        }
      }

      /// <summary>
      /// Gets or sets the dialog data
      /// </summary>
      public MultimediaObject DialogData
      {
         get
         {
            // Only the four source fields are copied into a fresh object, and every other member
            // keeps its default; each read returns a new instance, so changing it does not affect
            // the dialog.
            MultimediaObject obj = new MultimediaObject();
            obj.SourceIndex = this.SourceIndex;
            obj.SourceNumber = this.SourceNumber;
            obj.SourceOrigin = this.SourceOrigin;
            obj.SourceType = this.SourceType;
            return obj;
         }

         set
         {
            // Goes through the property setters, so out-of-range numbers end up at each control's
            // minimum instead of throwing.
            this.SourceIndex = value.SourceIndex;
            this.SourceNumber = value.SourceNumber;
            this.SourceOrigin = value.SourceOrigin;
            this.SourceType = value.SourceType;
         }
      }

      /// <summary>
      /// this method ensures that the selected control has the current entered value
      /// </summary>
      /// <param name="sender">the selected control</param>
      /// <param name="e">eventargs</param>
      private void numericUpDown_Leave(object sender, EventArgs e)
      {
         var control = sender as NumericUpDown;
         // Reading Value makes NumericUpDown parse text the user typed but has not committed yet,
         // so ValueChanged and thus ErlaubteEingabe see that value before focus moves on.
         control.Value = control.Value;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
      protected override void Dispose(bool disposing)
      {
         // InitializeComponent never creates components, so it stays null here and only the base
         // disposal runs.
         if (disposing && (this.components != null))
         {
            this.components.Dispose();
         }

         base.Dispose(disposing);
      }

      #region Vom Designer generierter Code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          var resources = new System.ComponentModel.ComponentResourceManager(typeof(BildVerschiebenDialog));
          this.labelNewType = new System.Windows.Forms.Label();
          this.numericUpDownNewIndex = new System.Windows.Forms.NumericUpDown();
          this.labelNewIndex = new System.Windows.Forms.Label();
          this.numericUpDownNewNumber = new System.Windows.Forms.NumericUpDown();
          this.labelNewNumber = new System.Windows.Forms.Label();
          this.buttonSpeichern = new System.Windows.Forms.Button();
          this.buttonAbbrechen = new System.Windows.Forms.Button();
          this.groupBoxSeitenInformationen = new System.Windows.Forms.GroupBox();
          this.labelNewOrigin = new System.Windows.Forms.Label();
          this.comboBoxNewOrigin = new System.Windows.Forms.ComboBox();
          this.comboBoxNewType = new System.Windows.Forms.ComboBox();
          this.groupBoxAnfangswerte = new System.Windows.Forms.GroupBox();
          this.labelOldOrigin = new System.Windows.Forms.Label();
          this.comboBoxOldOrigin = new System.Windows.Forms.ComboBox();
          this.comboBoxOldType = new System.Windows.Forms.ComboBox();
          this.numericUpDownOldNumber = new System.Windows.Forms.NumericUpDown();
          this.numericUpDownOldIndex = new System.Windows.Forms.NumericUpDown();
          this.labelOldNumber = new System.Windows.Forms.Label();
          this.labelOldType = new System.Windows.Forms.Label();
          this.labelOldIndex = new System.Windows.Forms.Label();
          this.labelTipp = new System.Windows.Forms.Label();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNewIndex)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNewNumber)).BeginInit();
          this.groupBoxSeitenInformationen.SuspendLayout();
          this.groupBoxAnfangswerte.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOldNumber)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOldIndex)).BeginInit();
          this.SuspendLayout();
          // 
          // labelNewType
          // 
          resources.ApplyResources(this.labelNewType, "labelNewType");
          this.labelNewType.Name = "labelNewType";
          // 
          // numericUpDownNewIndex
          // 
          resources.ApplyResources(this.numericUpDownNewIndex, "numericUpDownNewIndex");
          this.numericUpDownNewIndex.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
          this.numericUpDownNewIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
          this.numericUpDownNewIndex.Name = "numericUpDownNewIndex";
          this.numericUpDownNewIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
          this.numericUpDownNewIndex.ValueChanged += new System.EventHandler(this.ErlaubteEingabe);
          this.numericUpDownNewIndex.Leave += new System.EventHandler(this.numericUpDown_Leave);
          // 
          // labelNewIndex
          // 
          resources.ApplyResources(this.labelNewIndex, "labelNewIndex");
          this.labelNewIndex.Name = "labelNewIndex";
          // 
          // numericUpDownNewNumber
          // 
          resources.ApplyResources(this.numericUpDownNewNumber, "numericUpDownNewNumber");
          this.numericUpDownNewNumber.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
          this.numericUpDownNewNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
          this.numericUpDownNewNumber.Name = "numericUpDownNewNumber";
          this.numericUpDownNewNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
          this.numericUpDownNewNumber.ValueChanged += new System.EventHandler(this.ErlaubteEingabe);
          this.numericUpDownNewNumber.Leave += new System.EventHandler(this.numericUpDown_Leave);
          // 
          // labelNewNumber
          // 
          resources.ApplyResources(this.labelNewNumber, "labelNewNumber");
          this.labelNewNumber.Name = "labelNewNumber";
          // 
          // buttonSpeichern
          // 
          this.buttonSpeichern.DialogResult = System.Windows.Forms.DialogResult.OK;
          resources.ApplyResources(this.buttonSpeichern, "buttonSpeichern");
          this.buttonSpeichern.Name = "buttonSpeichern";
          // 
          // buttonAbbrechen
          // 
          this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          resources.ApplyResources(this.buttonAbbrechen, "buttonAbbrechen");
          this.buttonAbbrechen.Name = "buttonAbbrechen";
          // 
          // groupBoxSeitenInformationen
          // 
          this.groupBoxSeitenInformationen.Controls.Add(this.comboBoxNewOrigin);
          this.groupBoxSeitenInformationen.Controls.Add(this.comboBoxNewType);
          this.groupBoxSeitenInformationen.Controls.Add(this.numericUpDownNewNumber);
          this.groupBoxSeitenInformationen.Controls.Add(this.numericUpDownNewIndex);
          this.groupBoxSeitenInformationen.Controls.Add(this.labelNewOrigin);
          this.groupBoxSeitenInformationen.Controls.Add(this.labelNewNumber);
          this.groupBoxSeitenInformationen.Controls.Add(this.labelNewType);
          this.groupBoxSeitenInformationen.Controls.Add(this.labelNewIndex);
          resources.ApplyResources(this.groupBoxSeitenInformationen, "groupBoxSeitenInformationen");
          this.groupBoxSeitenInformationen.Name = "groupBoxSeitenInformationen";
          this.groupBoxSeitenInformationen.TabStop = false;
          // 
          // labelNewOrigin
          // 
          resources.ApplyResources(this.labelNewOrigin, "labelNewOrigin");
          this.labelNewOrigin.Name = "labelNewOrigin";
          // 
          // comboBoxNewOrigin
          // 
          this.comboBoxNewOrigin.FormattingEnabled = true;
          resources.ApplyResources(this.comboBoxNewOrigin, "comboBoxNewOrigin");
          this.comboBoxNewOrigin.Name = "comboBoxNewOrigin";
          this.comboBoxNewOrigin.TextChanged += new System.EventHandler(this.ErlaubteEingabe);
          // 
          // comboBoxNewType
          // 
          this.comboBoxNewType.FormattingEnabled = true;
          resources.ApplyResources(this.comboBoxNewType, "comboBoxNewType");
          this.comboBoxNewType.Name = "comboBoxNewType";
          this.comboBoxNewType.TextChanged += new System.EventHandler(this.ErlaubteEingabe);
          // 
          // groupBoxAnfangswerte
          // 
          this.groupBoxAnfangswerte.Controls.Add(this.comboBoxOldOrigin);
          this.groupBoxAnfangswerte.Controls.Add(this.comboBoxOldType);
          this.groupBoxAnfangswerte.Controls.Add(this.numericUpDownOldNumber);
          this.groupBoxAnfangswerte.Controls.Add(this.numericUpDownOldIndex);
          this.groupBoxAnfangswerte.Controls.Add(this.labelOldOrigin);
          this.groupBoxAnfangswerte.Controls.Add(this.labelOldNumber);
          this.groupBoxAnfangswerte.Controls.Add(this.labelOldType);
          this.groupBoxAnfangswerte.Controls.Add(this.labelOldIndex);
          resources.ApplyResources(this.groupBoxAnfangswerte, "groupBoxAnfangswerte");
          this.groupBoxAnfangswerte.Name = "groupBoxAnfangswerte";
          this.groupBoxAnfangswerte.TabStop = false;
          // 
          // labelOldOrigin
          // 
          resources.ApplyResources(this.labelOldOrigin, "labelOldOrigin");
          this.labelOldOrigin.Name = "labelOldOrigin";
          // 
          // comboBoxOldOrigin
          // 
          this.comboBoxOldOrigin.FormattingEnabled = true;
          resources.ApplyResources(this.comboBoxOldOrigin, "comboBoxOldOrigin");
          this.comboBoxOldOrigin.Name = "comboBoxOldOrigin";
          // 
          // comboBoxOldType
          // 
          this.comboBoxOldType.FormattingEnabled = true;
          resources.ApplyResources(this.comboBoxOldType, "comboBoxOldType");
          this.comboBoxOldType.Name = "comboBoxOldType";
          // 
          // numericUpDownOldNumber
          // 
          resources.ApplyResources(this.numericUpDownOldNumber, "numericUpDownOldNumber");
          this.numericUpDownOldNumber.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
          this.numericUpDownOldNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
          this.numericUpDownOldNumber.Name = "numericUpDownOldNumber";
          this.numericUpDownOldNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
          // 
          // numericUpDownOldIndex
          // 
          resources.ApplyResources(this.numericUpDownOldIndex, "numericUpDownOldIndex");
          this.numericUpDownOldIndex.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
          this.numericUpDownOldIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
          this.numericUpDownOldIndex.Name = "numericUpDownOldIndex";
          this.numericUpDownOldIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
          // 
          // labelOldNumber
          // 
          resources.ApplyResources(this.labelOldNumber, "labelOldNumber");
          this.labelOldNumber.Name = "labelOldNumber";
          // 
          // labelOldType
          // 
          resources.ApplyResources(this.labelOldType, "labelOldType");
          this.labelOldType.Name = "labelOldType";
          // 
          // labelOldIndex
          // 
          resources.ApplyResources(this.labelOldIndex, "labelOldIndex");
          this.labelOldIndex.Name = "labelOldIndex";
          // 
          // labelTipp
          // 
          resources.ApplyResources(this.labelTipp, "labelTipp");
          this.labelTipp.Name = "labelTipp";
          // 
          // BildVerschiebenDialog
          // 
          this.AcceptButton = this.buttonSpeichern;
          resources.ApplyResources(this, "$this");
          this.CancelButton = this.buttonAbbrechen;
          this.Controls.Add(this.labelTipp);
          this.Controls.Add(this.groupBoxSeitenInformationen);
          this.Controls.Add(this.buttonAbbrechen);
          this.Controls.Add(this.buttonSpeichern);
          this.Controls.Add(this.groupBoxAnfangswerte);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
          this.Name = "BildVerschiebenDialog";
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNewIndex)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNewNumber)).EndInit();
          this.groupBoxSeitenInformationen.ResumeLayout(false);
          this.groupBoxSeitenInformationen.PerformLayout();
          this.groupBoxAnfangswerte.ResumeLayout(false);
          this.groupBoxAnfangswerte.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOldNumber)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOldIndex)).EndInit();
          this.ResumeLayout(false);

      }
      #endregion
   }
}
