/*
 * A user control that pairs a caption label with a masked text box for entering a date, using an
 * input mask built from the current UI culture's short date pattern. Setting the Date property
 * writes the formatted text and raises DateChanged. User edits reach the TypeValidationCompleted
 * handler, either by .NET's own type check or by the Validating handler's parse. That handler
 * stores the parsed date or Date.UnknownDate and raises DateChanged only when the stored value
 * changes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using Genea.Tools;
using System.Globalization;


namespace Genea.Input
{
    public class DateControl : UserControl
    {
        private Label labelBeschriftung;
        private MaskedTextBox maskedTextBoxDate;
        private ErrorProvider errorProviderDate;
        private Date currentDate;
        /// <summary>
        /// Holds the DateChanged subscribers, invoked by fireDateChangedEvent.
        /// </summary>
        private EventHandler cb;
        System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(DateControl));
			this.labelBeschriftung = new System.Windows.Forms.Label();
			this.maskedTextBoxDate = new System.Windows.Forms.MaskedTextBox();
			this.errorProviderDate = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProviderDate)).BeginInit();
			this.SuspendLayout();
			// 
			// labelBeschriftung
			// 
			resources.ApplyResources(this.labelBeschriftung, "labelBeschriftung");
			this.labelBeschriftung.Name = "labelBeschriftung";
			// 
			// maskedTextBoxDate
			// 
			resources.ApplyResources(this.maskedTextBoxDate, "maskedTextBoxDate");
			this.maskedTextBoxDate.Name = "maskedTextBoxDate";
			this.maskedTextBoxDate.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
			this.maskedTextBoxDate.TypeValidationCompleted += new System.Windows.Forms.TypeValidationEventHandler(this.maskedTextBoxDate_TypeValidationCompleted);
			this.maskedTextBoxDate.Validating += new System.ComponentModel.CancelEventHandler(this.maskedTextBoxDate_Validating);
			// 
			// errorProviderDate
			// 
			this.errorProviderDate.ContainerControl = this;
			// 
			// DateControl
			// 
			this.Controls.Add(this.maskedTextBoxDate);
			this.Controls.Add(this.labelBeschriftung);
			this.Name = "DateControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.errorProviderDate)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
        }

        // Event, das aufgerufen wird, wenn das angezeigt Datum sich ändert
        public event EventHandler DateChanged
        {
            // Synchronized makes add and remove lock on the instance, so concurrent subscriptions
            // do not overwrite each other's delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cb += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cb -= value; }
        }

        public DateControl()
        {
            InitializeComponent();

            // With ValidatingType set, the box parses its text as Date on validation and reports
            // the outcome through TypeValidationCompleted.
            maskedTextBoxDate.ValidatingType = typeof(Date);
            maskedTextBoxDate.Mask = DateTools.BuildMaskString(CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern);
            // With prompts and literals kept, Text still holds the separators and any unfilled
            // prompt characters, and that is the string Date.Parse receives.
            maskedTextBoxDate.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
        }

        [Localizable(true)]
        public string Caption
        {
            get { return labelBeschriftung.Text; }
            set { labelBeschriftung.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public Date Date
        {
            get { return currentDate; }
            set
            {
                // Assigning an equal date does nothing, so neither the text nor subscribers are
                // touched.
                if (!currentDate.Equals(value))
                {
                    maskedTextBoxDate.Text = value.ToString(CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern, null);
                    currentDate = value;

                    fireDateChangedEvent();
                }
            }
        }

        private void fireDateChangedEvent()
        {
            if (cb != null) cb(this, new EventArgs());
        }

        private void numericTextBoxJahr_TextChanged(object sender, EventArgs e)
        {
            fireDateChangedEvent();
        }

        /// <summary>
        /// Mono's MaskedTextBox never checks the text against ValidatingType, so the text is
        /// parsed here as .NET does and handed to the same handler; a second pass changes nothing.
        /// </summary>
        private void maskedTextBoxDate_Validating(object sender, CancelEventArgs e)
        {
            object date = null;
            string message = "";
            try
            {
                date = Date.Parse(maskedTextBoxDate.Text);
            }
            catch (Exception ex)
            {
                // As in .NET, any failure to parse (bad format or a day the month lacks) makes
                // the input invalid.
                message = ex.Message;
            }
            // A null result from the catch marks the input invalid, and the exception text becomes
            // the validation message.
            maskedTextBoxDate_TypeValidationCompleted(sender, new TypeValidationEventArgs(typeof(Date), date != null, date, message));
        }

        private void maskedTextBoxDate_TypeValidationCompleted(Object sender, TypeValidationEventArgs e)
        {
            Date newCurrentDate;

            if (e.IsValidInput)
            {
                newCurrentDate = (Date)e.ReturnValue;
                errorProviderDate.Clear();
            }
            else
            {
                newCurrentDate = Date.UnknownDate;
                // The error icon appears only once every required mask position is filled, so an
                // empty or half-typed entry becomes UnknownDate without an error.
                if (maskedTextBoxDate.MaskCompleted)
                {
                    errorProviderDate.SetError(maskedTextBoxDate, Messages.InvalidDate);
                }
            }
            // Raising the event only on a real change keeps a second validation pass with the same
            // text from notifying subscribers twice.
            if (!newCurrentDate.Equals(currentDate))
            {
                currentDate = newCurrentDate;
                fireDateChangedEvent();
            }
        }
    }
}
