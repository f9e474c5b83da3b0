/*
 * Punkt holds an integer X/Y pair together with two per-instance flags, istWelt and istSkaliert.
 * The page point WeltSeite and the scaling factor are static, so every Punkt shares them.
 * Assigning a different value to either raises a private static event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Genea.AncestryCharts.Display
{
    public class Punkt
    {
        private int weltX;

        private int weltY;

        private bool istWelt;

        private bool istSkaliert;

        /// <summary>
        /// Static, so changing it affects every Punkt at once rather than one instance.
        /// </summary>
        private static Point weltSeite;

        private static float skalierungsfaktor;

        private static event EventHandler WeltSeiteGeaendert;

        private static event EventHandler SkalierungsfaktorGeaendert;

        /// <summary>
        /// Unpacks the Point and forwards its X and Y to the integer constructor.
        /// </summary>
        public Punkt(Point P, bool IstWelt, bool IstSkaliert) : this(P.X, P.Y, IstWelt, IstSkaliert)
        {
        }

        public Punkt(int x, int y, bool IstWelt, bool IstSkaliert)
        {
        }

        public static Point WeltSeite
        {
            get
            {
                return weltSeite;
            }
            set
            {
                // The event fires only on a real change; assigning the current value again raises
                // nothing.
                if (weltSeite != value)
                {
                    weltSeite = value;
                    OnWeltSeiteGeaendert();
                }
            }
        }

        public static float Skalierungsfaktor
        {
            get
            {
                return skalierungsfaktor;
            }
            set
            {
                // The float comparison is exact, so 1.0f followed by 1.0000001f still counts as a
                // change and raises the event.
                if (skalierungsfaktor != value)
                {
                    skalierungsfaktor = value;
                    OnSkalierungsfaktorGeaendert();
                }
            }
        }

        protected static void OnWeltSeiteGeaendert()
        {
            if (WeltSeiteGeaendert != null)
            {
                // The sender is null because the event is static, so handlers cannot learn the
                // source from it.
                WeltSeiteGeaendert(null, new EventArgs());
            }
        }

        protected static void OnSkalierungsfaktorGeaendert()
        {
            if (SkalierungsfaktorGeaendert != null)
            {
                SkalierungsfaktorGeaendert(null, new EventArgs());
            }
        }

        public void ZuWelt()
        {
            // Returns at once when istWelt is already set.
            if (istWelt) return;
        }

        public void ZuSeite()
        {
            if (istWelt) return;
        }

        public void Skalieren()
        {
            if (istSkaliert) return;
        }

        public void DeSkalieren()
        {
            if (istSkaliert) return;
        }

        /// <summary>
        /// X reads and writes weltX directly; neither flag changes what is stored or returned.
        /// </summary>
        public int X
        {
            get
            {
                return weltX;
            }
            set
            {
                weltX = value;
            }
        }

        public int Y
        {
            get
            {
                return weltY;
            }
            set
            {
                weltY = value;
            }
        }
    }
}
