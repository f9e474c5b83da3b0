/*
 * Shows a page image that can be zoomed and scrolled, with a horizontal guide line that can be
 * moved up or down by one line height. Changing ZoomFaktor or Bild raises its event, then
 * recalculates the scroll area from image size times zoom, then repaints. Guide position and line
 * height are kept in image pixels and scaled by the zoom factor wherever they meet screen or
 * scroll values. Pressing the mouse starts a drag. On release, the guide line moves to the release
 * point and the line height becomes the dragged distance. Leaving or entering the control cancels
 * the drag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Genea.InputAssistance
{
    public class SeitenDarstellungsControl : UserControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Scale from image pixels to screen pixels. The setter keeps it above zero.
        /// </summary>
        private float zoomFaktor;
        private float zoomFaktorSchritt;
        private Image bild;
        /// <summary>
        /// Top of the guide line in image pixels, before zoom.
        /// </summary>
        private int hilfslinieTop;
        private bool hilfslinieAnzeigen;
        private int hilfslinieZeilenHoehe;
        private EventHandler zoomfaktorGeaendert;
        private EventHandler bildGeaendert;
        private Point seiteMouseDown;
        private Point seiteMouseMove;
        /// <summary>
        /// True from a mouse press until release, leave or enter. While it is set, mouse moves
        /// repaint and the release updates the guide line.
        /// </summary>
        private bool zeilenhoeheFestlegen;

        public event EventHandler ZoomfaktorGeaendert
        {
            add { zoomfaktorGeaendert = (EventHandler)Delegate.Combine(zoomfaktorGeaendert, value); }
            remove { zoomfaktorGeaendert = (EventHandler)Delegate.Remove(zoomfaktorGeaendert, value); }
        }

        public event EventHandler BildGeaendert
        {
            add { bildGeaendert = (EventHandler)Delegate.Combine(bildGeaendert, value); }
            remove { bildGeaendert = (EventHandler)Delegate.Remove(bildGeaendert, value); }
        }

        public SeitenDarstellungsControl()
        {
            InitializeComponent();

            // Setting the zoom factor already raises the change event and sizes the scroll area.
            // With no image yet, the scroll area equals the control size.
            this.ZoomFaktor = 1;
            this.ZoomFaktorSchritt = 0.1F;
            this.HilfslinieAnzeigen = true;

            MouseDown += SeitenDarstellungsControl_MouseDown;
        }

        public Image Bild
        {
            get { return bild; }
            set
            {
                bild = value;
                OnBildGeaendert();
            }
        }

        public bool HilfslinieAnzeigen
        {
            get { return hilfslinieAnzeigen; }
            set { hilfslinieAnzeigen = value; }
        }

        public void Hineinzoomen()
        {
            ZoomFaktor += ZoomFaktorSchritt;
        }

        public void Hinauszoomen()
        {
            // A result of zero or below is ignored by the setter, so zooming out stops before the
            // factor would become non-positive.
            ZoomFaktor -= ZoomFaktorSchritt;
        }

        public void ZoomNormal()
        {
            ZoomFaktor = 1;
        }

        public void ZoomSeite()
        {
            if (bild == null)
                return;
            // Picks the smaller ratio so the whole page fits. For example, a 400×300 client and an
            // 800×1000 image give min(0.5, 0.3) = 0.3.
            ZoomFaktor = Math.Min((float)ClientSize.Width / (float)bild.Width,
                                 (float)ClientSize.Height / (float)bild.Height);
        }

        public void ZoomSeitenbreite()
        {
            if (bild == null)
                return;
            // Fits the width only. The same 400-wide client and 800-wide image give 0.5, and the
            // height may then need scrolling.
            ZoomFaktor = (float)ClientSize.Width / (float)bild.Width;
        }

        public float ZoomFaktor
        {
            get { return zoomFaktor; }
            set
            {
                if (value <= 0)
                    return;
                zoomFaktor = value;
                OnZoomfaktorGeaendert();
            }
        }

        public float ZoomFaktorSchritt
        {
            get { return zoomFaktorSchritt; }
            set
            {
                zoomFaktorSchritt = value;
            }
        }

        private void abmessungenBerechnen()
        {
            if (bild == null)
            {
                // With no image, the scroll area is just the control size, so nothing scrolls.
                AutoScrollMinSize = Size;
                return;
            }
            SizeF zoomedSize = new SizeF(bild.Width * ZoomFaktor, bild.Height * ZoomFaktor);

            // For example, an 800×1000 image at zoom 0.5 makes the scrollable area 400×500.
            AutoScrollMinSize = zoomedSize.ToSize();
        }

        public void HilfslinieNachUntenSetzen()
        {
            // Line positions are in image pixels while AutoScrollMinSize is zoomed, so they are
            // scaled by the zoom factor before the comparison.
            if ((HilfslinieOben + HilfslinieZeilenhoehe) * ZoomFaktor >= AutoScrollMinSize.Height)
                return;

            // The move is allowed only if the next line still ends above the bottom of the zoomed
            // image. For example, top 100, height 20 and zoom 2 give 240, which is compared with
            // AutoScrollMinSize.Height.
            HilfslinieOben += HilfslinieZeilenhoehe;

            //Bild neu zentrieren
            if ((HilfslinieOben + HilfslinieZeilenhoehe) * ZoomFaktor >
                Math.Abs(AutoScrollPosition.Y) + Height)
            {
                // AutoScrollPosition reads back negative offsets but is set with positive ones,
                // hence Math.Abs. The view then scrolls down by half the control height.
                Point scroll = new Point(Math.Abs(AutoScrollPosition.X), Math.Abs(AutoScrollPosition.Y));
                scroll.Y += Height / 2;
                AutoScrollPosition = scroll;
            }

            Refresh();
        }

        public void HilfslinieNachObenSetzen()
        {
            // Stops before the line would go above the top of the image.
            if (HilfslinieOben - HilfslinieZeilenhoehe < 0)
                return;

            HilfslinieOben -= HilfslinieZeilenhoehe;

            //Bild neu zentrieren
            if ((HilfslinieOben - HilfslinieZeilenhoehe) * ZoomFaktor < 
                Math.Abs(AutoScrollPosition.Y))
            {
                // Scrolls up by half the control height once the line one step above the new
                // position lies above the visible top.
                Point scroll = new Point(Math.Abs(AutoScrollPosition.X), Math.Abs(AutoScrollPosition.Y));
                scroll.Y -= Height / 2;
                AutoScrollPosition = scroll;
            }

            Refresh();
        }

        public int HilfslinieOben
        {
            get { return hilfslinieTop; }
            set
            {
                hilfslinieTop = value;
            }
        }

        public int HilfslinieZeilenhoehe
        {
            get { return hilfslinieZeilenHoehe; }
            set
            {
                // A height of 0, such as from a click without a drag, becomes 1 so that moving the
                // line always changes its position. Negative values are stored as given.
                if (value == 0)
                    value = 1;
                hilfslinieZeilenHoehe = value;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            seiteMouseDown = new Point(e.X, e.Y);
            zeilenhoeheFestlegen = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (!zeilenhoeheFestlegen)
                return;

            // The dragged distance is converted to image pixels. For example, a 30-pixel drag at
            // zoom 1.5 gives a line height of 20.
            int height = (int)(Math.Abs(seiteMouseDown.Y - e.Y) / ZoomFaktor);

            // The release point becomes the line position, in image coordinates, and includes the
            // scroll offset.
            HilfslinieOben = (int)((e.Y - AutoScrollPosition.Y) / ZoomFaktor);
            HilfslinieZeilenhoehe = height;
            zeilenhoeheFestlegen = false;
            seiteMouseDown = Point.Empty;

            Refresh();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            //Beim Betreten des Bildes wird das Aufziehen
            //der Hilfslinie zurückgesetzt
            zeilenhoeheFestlegen = false;
            seiteMouseDown = Point.Empty;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            //Falls die Maus das Bild verlässt wird das aufziehen
            //der Hilfslinie abgebrochen
            zeilenhoeheFestlegen = false;
            seiteMouseDown = Point.Empty;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Repaints only while a drag is active, so the preview line follows the pointer.
            if (zeilenhoeheFestlegen)
            {
                seiteMouseMove = new Point(e.X, e.Y);
                Refresh();
            }
        }

        protected void OnZoomfaktorGeaendert()
        {
            // Handlers run before the scroll area is recalculated, so they see the new factor but
            // the old AutoScrollMinSize.
            if (zoomfaktorGeaendert != null)
                zoomfaktorGeaendert(this, new EventArgs());
            abmessungenBerechnen();
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (bild == null)
                return;

            //Scrollposition anwenden
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);

            //Zoom anwenden
            e.Graphics.ScaleTransform(ZoomFaktor, ZoomFaktor);

            e.Graphics.DrawImage(bild, new Point(0,0));
            
            //Hilfslinien anzeigen
            if (HilfslinieAnzeigen)
            {
                Pen hilfslinienFarbe = new Pen(Color.Blue, 5);

                // Dividing Width by the zoom factor makes the line span the control width on
                // screen.
                e.Graphics.DrawLine(
                    hilfslinienFarbe,
                    0, 
                    hilfslinieTop, 
                    Width / ZoomFaktor, 
                    hilfslinieTop);
            }

            //Falls ein Zeilenbereich aufgezogen wird
            if (zeilenhoeheFestlegen && !seiteMouseDown.IsEmpty)
            {
                Pen geradeGezeichnetePen = new Pen(Color.Blue);
                // Draws a vertical preview from the press point down or up to the current pointer
                // height.
                e.Graphics.DrawLine(
                    geradeGezeichnetePen,
                    seiteMouseDown,
                    new Point(seiteMouseDown.X, seiteMouseMove.Y));
            }

        }

        protected void OnBildGeaendert()
        {
            // Raised before the scroll area is recalculated and the control repaints for the new
            // image.
            if (bildGeaendert != null)
                bildGeaendert(this, new EventArgs());
            abmessungenBerechnen();
            Refresh();
        }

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
            this.Name = "SeitenDarstellungsControl";
        }

        private void SeitenDarstellungsControl_MouseDown(object sender, MouseEventArgs e)
        {
        }
    }
}
