using System;
using System.Drawing;
using System.Windows.Forms;

namespace Genea.InputAssistance
{
    /// <summary>
    /// Schnittstelle zu einem Scanner: Quelle wählen, Übertragung beginnen, Bilder liefern,
    /// Ende der Übertragung oder der Verbindung melden und herunterfahren.
    /// </summary>
    public abstract class ScannerSchnittstelle
    {
        public event EventHandler<SimpleEventArgs<Image>> BildGeladen;
        public event EventHandler UebertragungBeendet;
        public event EventHandler VerbindungGeschlossen;

        /// <summary>
        /// Verbindet die Schnittstelle mit dem Fenster, dessen Nachrichtenschleife sie benutzt.
        /// </summary>
        public abstract void Init(Form Besitzer);

        /// <summary>
        /// Wählt die Quelle; false, wenn keine Quelle vorhanden ist.
        /// </summary>
        public abstract bool QuelleWaehlen();

        public abstract void UebertragungBeginnen();

        public abstract void Beenden();

        protected void OnBildGeladen(Image Bild)
        {
            if (BildGeladen != null)
            {
                BildGeladen(this, new SimpleEventArgs<Image>(Bild));
            }
        }

        protected void OnUebertragungBeendet()
        {
            if (UebertragungBeendet != null)
            {
                UebertragungBeendet(this, new EventArgs());
            }
        }

        protected void OnVerbindungGeschlossen()
        {
            if (VerbindungGeschlossen != null)
            {
                VerbindungGeschlossen(this, new EventArgs());
            }
        }
    }
}
