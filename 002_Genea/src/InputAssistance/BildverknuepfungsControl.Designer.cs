namespace Genea.InputAssistance
{
	partial class BildverknuepfungsControl
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxEingabehilfe;
		private System.Windows.Forms.CheckBox checkBoxBildVerknuepfen;
		private System.Windows.Forms.Button buttonEingabehilfeAnzeigen;
		private System.ComponentModel.Container components = null;
	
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

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BildverknuepfungsControl));
			this.groupBoxEingabehilfe = new System.Windows.Forms.GroupBox();
			this.buttonEingabehilfeAnzeigen = new System.Windows.Forms.Button();
			this.checkBoxBildVerknuepfen = new System.Windows.Forms.CheckBox();
			this.groupBoxEingabehilfe.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxEingabehilfe
			// 
			this.groupBoxEingabehilfe.AccessibleDescription = null;
			this.groupBoxEingabehilfe.AccessibleName = null;
			resources.ApplyResources(this.groupBoxEingabehilfe, "groupBoxEingabehilfe");
			this.groupBoxEingabehilfe.BackgroundImage = null;
			this.groupBoxEingabehilfe.Controls.Add(this.buttonEingabehilfeAnzeigen);
			this.groupBoxEingabehilfe.Controls.Add(this.checkBoxBildVerknuepfen);
			this.groupBoxEingabehilfe.Font = null;
			this.groupBoxEingabehilfe.Name = "groupBoxEingabehilfe";
			this.groupBoxEingabehilfe.TabStop = false;
			// 
			// buttonEingabehilfeAnzeigen
			// 
			this.buttonEingabehilfeAnzeigen.AccessibleDescription = null;
			this.buttonEingabehilfeAnzeigen.AccessibleName = null;
			resources.ApplyResources(this.buttonEingabehilfeAnzeigen, "buttonEingabehilfeAnzeigen");
			this.buttonEingabehilfeAnzeigen.BackgroundImage = null;
			this.buttonEingabehilfeAnzeigen.Font = null;
			this.buttonEingabehilfeAnzeigen.Name = "buttonEingabehilfeAnzeigen";
			this.buttonEingabehilfeAnzeigen.Click += new System.EventHandler(this.buttonEingabehilfeAnzeigen_Click);
			// 
			// checkBoxBildVerknuepfen
			// 
			this.checkBoxBildVerknuepfen.AccessibleDescription = null;
			this.checkBoxBildVerknuepfen.AccessibleName = null;
			resources.ApplyResources(this.checkBoxBildVerknuepfen, "checkBoxBildVerknuepfen");
			this.checkBoxBildVerknuepfen.BackgroundImage = null;
			this.checkBoxBildVerknuepfen.Font = null;
			this.checkBoxBildVerknuepfen.Name = "checkBoxBildVerknuepfen";
			// 
			// BildverknuepfungsControl
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBoxEingabehilfe);
			this.Font = null;
			this.Name = "BildverknuepfungsControl";
			this.groupBoxEingabehilfe.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
