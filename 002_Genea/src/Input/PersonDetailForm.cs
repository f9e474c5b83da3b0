namespace Genea.Input
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Genea;
    using Genea.AncestryCharts.Display;
    using Genea.Tools.Help;

    /// <summary>
    ///   Zeigt eine ausführliche Beschreibung einer Person an.
    /// </summary>
    public class PersonDetailForm : Form
    {
        /// <summary>
        ///   Zu beschreibende Person
        /// </summary>
        private Individual person;

        private Button buttonSchliessen;
        private PersonDetailControl personDetailControl;

        /// <summary>
        ///   Erforderliche Designervariable.
        /// </summary>
        private Container components = null;

        private Button buttonHilfe;

        /// <summary>
        ///   Erstellt eine neue Instanz für die <see
        ///    cref="Genea.Input.PersonDetailForm" /> Klasse.
        /// </summary>
        public PersonDetailForm()
        {
            InitializeComponent();
        }

        /// <summary>
        ///   Erstellt eine neue Instanz für die <see
        ///    cref="Genea.Input.PersonDetailForm" /> Klasse
        ///   für die gegebene Person.
        /// </summary>
        /// <param name="P">
        ///   Eine Genea.Individual.
        /// </param>
        public PersonDetailForm(Individual P)
            : this()
        {
            // The chained this() runs InitializeComponent first, so personDetailControl already
            // exists when the setter forwards the person to it.
            Individual = P;
        }

        /// <summary>
        ///   Beschriebene Person.
        /// </summary>
        public Individual Individual
        {
            get
            {
                return person;
            }
            set
            {
                person = value;
                // The setter needs personDetailControl to exist, so it must not run before
                // InitializeComponent. A null value is passed to the control unchanged.
                personDetailControl.Person = value;
            }
        }

        private void buttonSchliessen_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void PersonDetailForm_KeyUp(object sender, KeyEventArgs e)
        {
            // This catches Escape even while a child control has focus, because KeyPreview is true
            // and the form sees keys first.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void buttonHilfe_Click(object sender, System.EventArgs e)
        {
            HelpLauncher.OpenPage(HelpPages.PersonDetailForm);
        }

        /// <summary>
        ///   Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">
        ///   True, wenn verwaltete Ressourcen gelöscht werden sollen.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Other components are released only on an explicit Dispose, and only if a container
            // was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        ///   Erforderliche Methode für die Designerunterstützung -
        ///    der Inhalt der Methode darf nicht mit dem Code-Editor
        ///    geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonDetailForm));
            this.buttonSchliessen = new System.Windows.Forms.Button();
            this.buttonHilfe = new System.Windows.Forms.Button();
            this.personDetailControl = new Genea.AncestryCharts.Display.PersonDetailControl();
            this.SuspendLayout();
            // buttonSchliessen
            resources.ApplyResources(this.buttonSchliessen, "buttonSchliessen");
            this.buttonSchliessen.Name = "buttonSchliessen";
            this.buttonSchliessen.Click += new System.EventHandler(this.buttonSchliessen_Click);
            // buttonHilfe
            resources.ApplyResources(this.buttonHilfe, "buttonHilfe");
            this.buttonHilfe.Name = "buttonHilfe";
            this.buttonHilfe.Click += new System.EventHandler(this.buttonHilfe_Click);
            // personDetailControl
            resources.ApplyResources(this.personDetailControl, "personDetailControl");
            this.personDetailControl.Name = "personDetailControl";
            this.personDetailControl.PersonenKaestchen = null;
            // PersonDetailForm
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonHilfe);
            this.Controls.Add(this.personDetailControl);
            this.Controls.Add(this.buttonSchliessen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PersonDetailForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PersonDetailForm_KeyUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
