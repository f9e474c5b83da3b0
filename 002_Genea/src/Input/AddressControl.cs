/*
 * A user control that pairs a caption label with an address text box. Address reads and writes the
 * text box, while Caption and Text both read and write the label. Every text change in the box,
 * including one made by assigning Address, is passed on to subscribers as AddressChanged.
 */
namespace Genea.Input
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// control for entering and showing an address
	/// </summary>
	public class AddressControl : UserControl
	{
	    private Label labelCaption;
	    private TextBox textBoxAddress;
	    private Container components = null;
	    
	    /// <summary>
	    /// Raised by textBoxAddress_TextChanged, which InitializeComponent wires to the box's
	    /// TextChanged event.
	    /// </summary>
	    public event EventHandler AddressChanged;
	        
	    public AddressControl()
	    {
	        InitializeComponent();
	    }

	    public string Address
	    {
	        get { return textBoxAddress.Text; }
	        set { textBoxAddress.Text = value; }
	    }
	    
	    [Localizable(true)]
	    public string Caption
	    {
	        get { return labelCaption.Text; }
	        set { labelCaption.Text = value; }
	    }

        /// <summary>
        /// Text is overridden so that anything assigning the control's Text changes the caption
        /// label, exactly like Caption.
        /// </summary>
        public override string Text
        {
            get { return labelCaption.Text; }
        
            set { labelCaption.Text = value; }
        }
        
        
	    /// <summary>
	    /// Selects the whole content, from position 0 over the full text length, of the text box
	    /// that sent the event.
	    /// </summary>
	    private void textBox_Enter(object sender, EventArgs e)
	    {
	        TextBox txt = sender as TextBox;
	        txt.SelectionStart = 0;
	        txt.SelectionLength = txt.Text.Length;
	    }

        private void fireAddressChangedEvent()
        {
            // The delegate is null while nobody has subscribed, so it is checked before it is
            // invoked.
            if (AddressChanged != null) 
                AddressChanged(this, new System.EventArgs());
        }
        
	    private void textBoxAddress_TextChanged(object sender, EventArgs e)
	    {
	        fireAddressChangedEvent();
	    }

	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose( bool disposing )
	    {
	        if( disposing && components != null )
	        {
	            components.Dispose();
	        }
	        base.Dispose( disposing );
	    }

	    #region Component Designer generated code
	    /// <summary>
	    /// Required method for Designer support - do not modify
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
	        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressControl));
	        this.labelCaption = new System.Windows.Forms.Label();
	        this.textBoxAddress = new System.Windows.Forms.TextBox();
	        this.SuspendLayout();
	        // 
	        // labelCaption
	        // 
	        resources.ApplyResources(this.labelCaption, "labelCaption");
	        this.labelCaption.Name = "labelCaption";
	        // 
	        // textBoxAddress
	        // 
	        this.textBoxAddress.AcceptsReturn = true;
	        resources.ApplyResources(this.textBoxAddress, "textBoxAddress");
	        this.textBoxAddress.Name = "textBoxAddress";
	        this.textBoxAddress.TextChanged += new System.EventHandler(this.textBoxAddress_TextChanged);
	        // 
	        // AddressControl
	        // 
	        this.Controls.Add(this.textBoxAddress);
	        this.Controls.Add(this.labelCaption);
	        this.Name = "AddressControl";
	        resources.ApplyResources(this, "$this");
	        this.ResumeLayout(false);
	        this.PerformLayout();
	    }
	    #endregion
	}
}
