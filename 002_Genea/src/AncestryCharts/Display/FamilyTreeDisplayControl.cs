/*
 * Shows a graphical family tree in a WinForms control and lets the user scroll, zoom, drag person
 * boxes sideways and edit people and relations through a context menu or a double click. A mouse
 * position is turned into world coordinates in two steps: FamilyTree.PageToWorld with the current
 * ScrollPosition, then division by the zoom factor. OnPaint applies the reverse transform to the
 * Graphics object. Each edit is built as an Action and run by aktionAusfuehren, which keeps an
 * undo stack and a redo stack. Refresh, scrolling to a box and scrollbar updates check
 * InvokeRequired and marshal to the control's thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using Genea;
using Genea.Input;

using Genea.AncestryCharts.Creation;
using Genea.AncestryCharts.Actions;

namespace Genea.AncestryCharts.Display
{
    /// <summary>
    /// Control, auf dem ein Stammbaum angezeigt wird.
    /// </summary>
    public class FamilyTreeDisplayControl : Control
    {
        #region Felder

        /// <summary>
        /// plastische Fläche, in der sich die Personenkästchen befinden
        /// </summary>
        private GraphicalFamilyTree stammbaum;

        /// <summary>
        /// Stapel, aus dem zurückgemachte Aktionen wiederhergestellt werden
        /// </summary>
        private Stack<AncestryCharts.Actions.Action> wiederherstellenStack;

        /// <summary>
        /// Stapel, in den zurückgemachte Aktionen gelegt werden
        /// </summary>
        private Stack<AncestryCharts.Actions.Action> rueckgaengigStack;

        /// <summary>
        /// Letzte Position auf der Seite, an der geklickt wurde in scrolling coordinates.
        /// </summary>
        private Point seiteLetzterKlick;

        /// <summary>
        /// Diese Variable gibt an, ob ein Drag and drop in Progress ist oder nicht.
        /// </summary>
        private bool drag = false;

        /// <summary>
        /// Seitenkordinate, an der der Drag-and-Drop angefangen wurde.
        /// In scrolling coordinates.
        /// </summary>
        private Point seiteDragStart;

        /// <summary>
        /// Weltkoordinate des Kästchens, an der der Drag-and-drop angefangen wurde.
        /// </summary>
        private Point weltKaestchenDragStart;

        /// <summary>
        /// Handler des ZoomFactorChanged-Ereignisses.
        /// </summary>
        private SimpleEventHandler<FamilyTreeDisplayControl, EventArgs> zoomFactorChanged;

        /// <summary>
        /// The Value of each scrollbar is the scroll position on its axis, and their Minimum and
        /// Maximum form the scroll range that ScrollRectangleBorders reports. ScrollRectangle,
        /// OnResize and updateScrollbars set these values.
        /// </summary>
        private HScrollBar hScrollBar;
        private VScrollBar vScrollBar;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The Click handlers of these items all act on stammbaum.SelectedBox, which MouseDown sets
        /// to the box under the cursor just before it opens contextMenuPerson.
        /// </summary>
        private MenuItem menuItemStammbaumVerfolgenEhepartner;
        private MenuItem menuItemStammbaumVerfolgenEltern;
        private MenuItem menuItemStammbaumVerfolgenKinder;
        private MenuItem menuItemStammbaumVerfolgen;
        /// <summary>
        /// Opened by MouseDown on a right click, and only when the click hit a person box.
        /// </summary>
        private ContextMenu contextMenuPerson;
        private MenuItem menuItemBearbeiten;
        private MenuItem menuItemEntfernen;
        private MenuItem menuItemBeziehungen;
        private MenuItem menuItemBeziehungenKindHinzufuegen;
        private MenuItem menuItemBeziehungenVaterFestlegen;
        private MenuItem menuItemBeziehungenMutterFestlegen;
        private MenuItem menuItemBeziehungenPartnerHinzufuegen;
        private MenuItem menuItemSeperator1;
        /// <summary>
        /// Backing delegate of FamilyTreeChanged. fireFamilyTreeChangedEvent invokes it after every
        /// assignment to FamilyTree, including an assignment of null.
        /// </summary>
        private EventHandler familyTreeChanged;

        #endregion

        /// <summary>
        /// Scale from world units to page pixels, where 1.0 means unscaled. Every zoom and unzoom
        /// helper multiplies or divides by this value. Only ZoomIn and ZoomOut check zoomFactorMin
        /// and zoomFactorMax; the ZoomFactor setter accepts any value.
        /// </summary>
        private float zoomFactor = 1.0f;
        private float zoomFactorMin = 0.1f;
        private float zoomFactorMax = 2f;

        /// <summary>
        /// Holds the last rectangle given to ScrollRectangle. The FamilyTree setter and
        /// updateScrollbars pass it already zoomed.
        /// </summary>
        private Rectangle zoomRectangle = Rectangle.Empty;

        protected PersonBox hoveredBox = null;
        protected DateTime hoveredTimestamp = DateTime.MinValue;

        #region Elementfunktionen

        /// <summary>
        /// the drag and drop action is stopped, so that the resolution
        /// and the values are configured for a new drag and drop action.
        /// </summary>
        private void stopDrag()
        {
            // With drag cleared, MouseUp returns at once, so a press that leaves or re-enters the
            // control never moves a box.
            drag = false;
            seiteDragStart = Point.Empty;
            weltKaestchenDragStart = Point.Empty;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// zuerst die Hintergrundfarbe färben, dann die Leitungslinien zeichnen
        /// und schließlich die Kästchen drüberzeichnen.
        /// Anschließend ist dann ein schöner Stammbaum da.
        /// </summary>
        /// <param name="e">enthält alle Informationen fürs Zeichnen wie zum Beispiel
        /// die Gesamtgröße des Platzes, der verwendet werden kann und den verwendeten
        /// Zeichenstift.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The method returns before base.OnPaint, so Paint subscribers get no call while no
            // tree is set.
            if (FamilyTree == null)
                return;

            // Painted lines are keyed by their hash code, so a line reached from more than one box
            // is drawn once per paint call.
            Dictionary<long, Line> linien = new Dictionary<long, Line>();

            Graphics g = e.Graphics;

            // 1. Zoom und Scrollen anwenden
            Point UL = new Point(0, 0);
            // ScaleTransform is applied before TranslateTransform, so the translation is given in
            // unscaled units and is scaled afterwards. For that reason the page offset of the
            // world origin is divided by the zoom factor first. For example, at zoom 2 a page
            // offset of 100 becomes a translation of 50, which the scale turns back into 100
            // pixels.
            Point UL2 = unzoom(this.FamilyTree.WorldToPage(UL, ScrollPosition));
            g.ScaleTransform(zoomFactor, zoomFactor);
            g.TranslateTransform(UL2.X, UL2.Y);

            // 2. PaintEventArgs anpassen
            PaintEventArgs pea = new PaintEventArgs(e.Graphics, unzoom(new Rectangle(this.FamilyTree.PageToWorld(e.ClipRectangle.Location, ScrollPosition), e.ClipRectangle.Size)));
            base.OnPaint(e);

            // The test rectangle is widened so that boxes and lines lying partly outside the clip
            // are still drawn. For example, a clip of (0,0,100,80) is offset to (50,40,100,80) and
            // then inflated to (-50,-40,300,240).
            Rectangle ClipRectangle = pea.ClipRectangle;
            ClipRectangle.Offset(ClipRectangle.Width / 2, ClipRectangle.Height / 2);
            ClipRectangle.Inflate(ClipRectangle.Width, ClipRectangle.Height);

            // The lock is held for the whole loop, so other code that locks the same collection
            // waits until the frame is painted.
            lock (stammbaum.PersonBoxes)
            {
                foreach (PersonBox pk in stammbaum.PersonBoxes)
                {
                    // Each box is told whether it is the selected one, so it can draw itself
                    // highlighted.
                    if (pk.Area.IntersectsWith(ClipRectangle))
                        pk.Paint(g, stammbaum.SelectedBox == pk);
                    // The spouse lines of each box are locked on their own collection while they
                    // are enumerated.
                    lock (pk.SpouseLines)
                    {
                        foreach (Line partnerVerbindung in pk.SpouseLines.Values)
                        {
                            if (linien.ContainsKey(partnerVerbindung.GetHashCode()))
                                continue;
                            // A line is recorded only once it has been painted. A line outside the
                            // clip is therefore tested again when the next box that shares it
                            // comes up.
                            if (partnerVerbindung.Area.IntersectsWith(ClipRectangle))
                            {
                                partnerVerbindung.Paint(g);
                                linien.Add(partnerVerbindung.GetHashCode(), partnerVerbindung);
                            }
                        }
                    }
                    // The siblings line is painted when the box itself lies in the test rectangle.
                    // The parents line below is tested against its own Area.
                    if (pk.SiblingsLine != null)
                    {
                        if (!linien.ContainsKey(pk.SiblingsLine.GetHashCode()))
                        {
                            if (pk.Area.IntersectsWith(ClipRectangle))
                            {
                                pk.SiblingsLine.Paint(g);
                                linien.Add(pk.SiblingsLine.GetHashCode(), pk.SiblingsLine);
                            }
                        }
                        // The parents line is reached only through a box's siblings line and
                        // shares the same record of painted lines.
                        if (pk.SiblingsLine.ParentsLine != null && !linien.ContainsKey(pk.SiblingsLine.ParentsLine.GetHashCode()))
                        {
                            if (pk.SiblingsLine.ParentsLine.Area.IntersectsWith(ClipRectangle))
                            {
                                pk.SiblingsLine.ParentsLine.Paint(g);
                                linien.Add(pk.SiblingsLine.ParentsLine.GetHashCode(), pk.SiblingsLine.ParentsLine);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refresh repaints at once instead of only marking the control invalid. When called from
        /// another thread, the method invokes itself on the control's thread, and Invoke blocks the
        /// caller until that repaint is done.
        /// </summary>
        public void ThreadSafeRefresh()
        {
            if (InvokeRequired)
            {
                leererEventHandler leererDelegate = ThreadSafeRefresh;
                Invoke(leererDelegate);
                return;
            }

            Refresh();
        }

        #endregion
        #region Ereignisbehandlung

        #region Mausereignisse

        /// <summary>
        /// wenn die Maus wieder in den Controlbereich reinkommt, wird das Drag and drop
        /// in jedem Fall beendet.
        /// </summary>
        /// <param name="sender">Objekt, das den Event aufruft</param>
        /// <param name="e">normale Eventparameter, keine Besonderheiten</param>
        private void StammbaumDarstellungsControl_MouseEnter(object sender, EventArgs e)
        {
            stopDrag();
        }

        /// <summary>
        /// wenn die Maus aus dem Controlbereich rausgeht, wird das Drag and drop beendet.
        /// </summary>
        /// <param name="sender">Objekt, das den Event aufruft</param>
        /// <param name="e">normale Eventparameter, keine Besonderheiten</param>
        private void StammbaumDarstellungsControl_MouseLeave(object sender, EventArgs e)
        {
            stopDrag();
        }

        /// <summary>
        /// die StammbaumDarstellung muss initialisiert werden, wenn die Maus gedrückt wird.
        /// </summary>
        /// <param name="sender">Objekt, das den Event aufruft</param>
        /// <param name="e">Eventparameter mit den aktuellen Mauskoordinaten</param>
        private void StammbaumDarstellungsControl_MouseDown(object sender, MouseEventArgs e)
        {
            // While the tree is being created, clicks neither select a box nor start a drag.
            if (stammbaum == null || stammbaum.IsBeingCreated)
                return;

            // Drag-and-drop vorbereiten:
            seiteLetzterKlick = new Point(e.X, e.Y); // ohne Scrollkorrektur!

            // The page point is shifted by the scroll position first and unzoomed second, the
            // reverse of the transform in OnPaint. DoubleClick reuses seiteLetzterKlick with the
            // same conversion.
            Point wltStrt = unzoom(FamilyTree.PageToWorld(seiteLetzterKlick, ScrollPosition)); // mit Scrollkorrektur!
            // The selection is always replaced, so a click on empty space sets SelectedBox to null
            // and returns.
            stammbaum.SelectedBox = stammbaum.GetBoxAtWorldPosition(wltStrt);

            if (stammbaum.SelectedBox == null)
                return; // Abbruch, wenn kein Kästchen angeklickt wird

            // The refresh paints the newly selected box as highlighted before the context menu
            // opens at the click point.
            if (e.Button == MouseButtons.Right)
            {
                ThreadSafeRefresh();

                contextMenuPerson.Show(this, seiteLetzterKlick);
            }
            else if (e.Button == MouseButtons.Left)
            {
                // The SizeWE cursor matches the drag, which only changes the box's Left. The box's
                // world position at the start is kept so that MouseUp can add the horizontal
                // offset to it.
                Cursor = Cursors.SizeWE;
                drag = true;
                seiteDragStart = seiteLetzterKlick;
                weltKaestchenDragStart = new Point(stammbaum.SelectedBox.Left, stammbaum.SelectedBox.Top);
            }
        }

        /// <Summary>
        /// die Verschiebeaktion muss ausgeführt werden, wenn die Maus losgelassen wird.
        /// </Summary>
        /// <param name="sender">Objekt, das den Event aufruft</param>
        /// <param name="e">Eventparameter mit den aktuellen Mauskoordinaten</param>
        private void StammbaumDarstellungsControl_MouseUp(object sender, MouseEventArgs e)
        {
            // A MouseUp with no drag in progress does nothing. This covers right clicks, clicks
            // that missed a box, and drags cancelled by MouseLeave.
            if (stammbaum == null || stammbaum.IsBeingCreated)
                return;

            if (!drag) return;

            Point mausposition = new Point(e.X, e.Y);
            // Only the horizontal page distance is used, converted to world units. For example, at
            // zoom 2 a 60 pixel move to the right moves the box 30 world units, so Left becomes
            // weltKaestchenDragStart.X + 30.
            int oerterVerschieben = unzoom(mausposition.X - seiteDragStart.X);

            // The move is written straight to the box and not run as an Action, so it does not go
            // onto the undo stack.
            stammbaum.SelectedBox.Left = weltKaestchenDragStart.X + oerterVerschieben;

            ThreadSafeRefresh();
            stopDrag();
        }

        #endregion
        #region Befehlsimplementationen

        /// <summary>
        /// Runs an action and records it for undo. When Execute throws, a message box shows the
        /// error and neither stack changes. Invalidate in finally asks for a repaint in both cases.
        /// </summary>
        private void aktionAusfuehren(AncestryCharts.Actions.Action Aktion)
        {
            Trace.WriteLine(string.Format(LogMessages.ExecuteAction, Aktion.GetType()), ClientTraceCategories.FamilyTree);
            try
            {
                Aktion.Execute();
                // The action is pushed only after Execute has returned without an exception.
                rueckgaengigStack.Push(Aktion);
                // A newly executed action discards the redo history, because the redo entries were
                // undone from a state that no longer exists.
                wiederherstellenStack.Clear();
                Trace.WriteLine(LogMessages.ExecuteActionSuccess, ClientTraceCategories.FamilyTree);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Messages.ErrorWhileExecutingAction + "\n" + ex.Message, Messages.ErrorWhileExecutingActionTitle);
                Trace.WriteLine(string.Format(LogMessages.ExecuteActionError, ex.Message), ClientTraceCategories.FamilyTree);
            }
            finally
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Does nothing on an empty undo stack. The action is popped before Undo runs, so if Undo
        /// throws, the action is on neither stack afterwards.
        /// </summary>
        private void aktionRueckgaengigMachen()
        {
            if (rueckgaengigStack.Count == 0)
                return;
            try
            {
                AncestryCharts.Actions.Action Aktion = rueckgaengigStack.Pop();
                Trace.WriteLine(string.Format(LogMessages.UndoAction, Aktion), ClientTraceCategories.FamilyTree);
                Aktion.Undo();
                wiederherstellenStack.Push(Aktion);
                Trace.WriteLine(LogMessages.UndoActionSuccess, ClientTraceCategories.FamilyTree);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Messages.ErrorWhileUndoingAction + "\n" + ex.Message, Messages.ErrorWhileUndoingActionTitle);
                Trace.WriteLine(string.Format(LogMessages.UndoActionError, ex.Message), ClientTraceCategories.FamilyTree);
            }
            finally
            {
                Refresh();
            }
        }

        /// <summary>
        /// Redo calls Execute again, moves the action back onto the undo stack and leaves the rest
        /// of the redo stack unchanged. If Execute throws, the popped action is on neither stack.
        /// </summary>
        private void aktionWiederherstellen()
        {
            if (wiederherstellenStack.Count == 0)
                return;
            try
            {
                AncestryCharts.Actions.Action Aktion = wiederherstellenStack.Pop();
                Trace.WriteLine(string.Format(LogMessages.RedoAction, Aktion), ClientTraceCategories.FamilyTree);
                Aktion.Execute();
                rueckgaengigStack.Push(Aktion);
                Trace.WriteLine(LogMessages.RedoActionSuccess, ClientTraceCategories.FamilyTree);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Messages.ErrorWhileRedoingAction + "\n" + ex.Message, Messages.ErrorWhileRedoingActionTitle);
                Trace.WriteLine(string.Format(LogMessages.RedoActionError, ex.Message), ClientTraceCategories.FamilyTree);
            }
            finally
            {
                Refresh();
            }
        }

        /// <summary>
        /// Callers can check this before reading NaechsteRueckgaengigAktion, because Stack.Peek
        /// throws InvalidOperationException when the stack is empty.
        /// </summary>
        public int AnzahlRueckgaengigAktionen
        {
            get { return rueckgaengigStack.Count; }
        }

        public AncestryCharts.Actions.Action NaechsteRueckgaengigAktion
        {
            get { return rueckgaengigStack.Peek(); }
        }

        /// <summary>
        /// Callers can check this before reading NaechsteWiederherstellenAktion, because Peek
        /// throws on an empty stack.
        /// </summary>
        public int AnzahlWiederherstellenAktionen
        {
            get { return wiederherstellenStack.Count; }
        }

        public AncestryCharts.Actions.Action NaechsteWiederherstellenAktion
        {
            get { return wiederherstellenStack.Peek(); }
        }

        public void LetzteAktionRueckgaengig()
        {
            // Unlike aktionRueckgaengigMachen, this has no empty check and no exception handling.
            // Pop throws on an empty stack.
            AncestryCharts.Actions.Action Aktion = rueckgaengigStack.Pop();
            Aktion.Undo();
            // The action reaches the redo stack only after Undo returns. An exception from Undo
            // leaves it on neither stack and skips the Refresh.
            wiederherstellenStack.Push(Aktion);
            Refresh();
        }

        public void LetzteAktionWiederherstellen()
        {
            // Unlike aktionWiederherstellen, this calls Redo instead of Execute and has no empty
            // check.
            AncestryCharts.Actions.Action Aktion = wiederherstellenStack.Pop();
            Aktion.Redo();
            // The action goes back onto the undo stack only after Redo returns. The redo stack is
            // not cleared, so the remaining entries can still be redone.
            rueckgaengigStack.Push(Aktion);
            Refresh();
        }

        #endregion
        #endregion
        #region Konstruktoren

        /// <summary>
        /// Konstruktor, der die Komponenten initialisiert, die Scrollbars hinzufügt
        /// und die Stapel für Rückgängig und Wiederherstellen anlegt.
        /// </summary>
        public FamilyTreeDisplayControl()
            : base()
        {
            // InitializeComponent creates the scrollbars and menu items, which must exist before
            // the scrollbars are added to Controls.
            InitializeComponent();

            this.Controls.Add(hScrollBar);
            this.Controls.Add(vScrollBar);

            wiederherstellenStack = new Stack<AncestryCharts.Actions.Action>();
            rueckgaengigStack = new Stack<AncestryCharts.Actions.Action>();
            // Every change of ZoomFactor recomputes the scroll range, LargeChange and SmallChange
            // through updateScrollbars.
            ZoomFactorChanged += new SimpleEventHandler<FamilyTreeDisplayControl, EventArgs>(FamilyTreeDisplayControl_UpdateView);
        }

        #endregion
        #region Properties

        #region Stammbaum

        public GraphicalFamilyTree FamilyTree
        {

            get
            {
                return stammbaum;
            }
            set
            {


                // Handlers are removed from the old tree before the field is replaced, so the old
                // tree stops notifying this control. A new delegate instance with the same target
                // and method removes the subscribed one, because delegates compare by target and
                // method.
                if (stammbaum != null)
                {
                    stammbaum.PersonBoxAdded -= new SimpleEventHandler<GraphicalFamilyTree, PersonBoxEventArgs>(Traversion_NeuePersonGefunden);
                    stammbaum.FamilyTree.UnbekanntePersonGefunden -= new SimpleEventHandler<FamilyTree, PersonGefundenEventArgs>(Traversion_UnbekanntePersonGefunden);
                    stammbaum.SelectedBoxChanged -= new SimpleEventHandler<GraphicalFamilyTree, EventArgs>(stammbaum_GewaehltesKaestchenGeandert);
                    stammbaum.DrawingAreaChanged -= new SimpleEventHandler<GraphicalFamilyTree, EventArgs>(stammbaum_DrawingAreaChanged);
                    stammbaum.PersonBoxDisplayOptionsChanged -= new SimpleEventHandler<GraphicalFamilyTree, EventArgs>(darstellungsOptionen_WertGeaendert);
                }

                stammbaum = value;

                if (stammbaum != null)
                {
                    stammbaum.PersonBoxAdded += new SimpleEventHandler<GraphicalFamilyTree, PersonBoxEventArgs>(Traversion_NeuePersonGefunden);
                    stammbaum.FamilyTree.UnbekanntePersonGefunden += new SimpleEventHandler<FamilyTree, PersonGefundenEventArgs>(Traversion_UnbekanntePersonGefunden);
                    stammbaum.SelectedBoxChanged += new SimpleEventHandler<GraphicalFamilyTree, EventArgs>(stammbaum_GewaehltesKaestchenGeandert);
                    stammbaum.DrawingAreaChanged += new SimpleEventHandler<GraphicalFamilyTree, EventArgs>(stammbaum_DrawingAreaChanged);
                    stammbaum.PersonBoxDisplayOptionsChanged += new SimpleEventHandler<GraphicalFamilyTree, EventArgs>(darstellungsOptionen_WertGeaendert);

                    // The first scroll range is the client area centered on the world origin,
                    // zoomed. For example, an 800x600 client at zoom 1 gives (-400,-300,800,600),
                    // and the ScrollRectangle setter adds the tree's margins. The stammbaum field
                    // must be set before this, because that setter reads its margins.
                    ScrollRectangle = zoom(new Rectangle(
                        -ClientSize.Width / 2,
                        -ClientSize.Height / 2,
                        ClientSize.Width,
                        ClientSize.Height));

                    // Starts the view at the top-left corner of the range. The ScrollPosition
                    // setter clamps this point to the scrollbar limits.
                    ScrollPosition = ScrollRectangle.Location;
                }
                Refresh();

                // Raised after the repaint, whether the new value is a tree or null.
                fireFamilyTreeChangedEvent();
            }
        }

        /// <summary>
        /// A change of the box display options only needs a repaint. ThreadSafeRefresh handles a
        /// call from another thread.
        /// </summary>
        private void darstellungsOptionen_WertGeaendert(GraphicalFamilyTree sender, EventArgs e)
        {
            ThreadSafeRefresh();
        }

        private void stammbaum_GewaehltesKaestchenGeandert(GraphicalFamilyTree sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the tree's drawing area grows or shrinks, the scroll range and the scrollbar
        /// visibility are recomputed.
        /// </summary>
        private void stammbaum_DrawingAreaChanged(GraphicalFamilyTree sender, EventArgs e)
        {
            updateScrollbars();
        }

        #endregion

        #region Shortcuts

        /// <summary>
        /// Behandelt Shortcuts wie Pfeiltasten, um in der Darstellung zu scrollen.
        /// </summary>
        /// <param name="Key">Tastenschlüssel</param>
        /// <returns>true, wenn der Shortcut erkannt wurde, andernfalls false</returns>
        public bool ShortcutVerarbeiten(Keys Key)
        {
            // Prior and Next are the Page Up and Page Down keys. They scroll by the same step as
            // the up and down arrows. Any other key returns false, so KeyDown leaves the event
            // unhandled.
            switch (Key)
            {
                case Keys.Up:
                case Keys.Prior:
                    ScrollUp();
                    return true;
                case Keys.Next:
                case Keys.Down:
                    ScrollDown();
                    return true;
                case Keys.Left:
                    ScrollLeft();
                    return true;
                case Keys.Right:
                    ScrollRight();
                    return true;
            }
            return false;
        }

        #endregion

        #region Verbundene Funktion

        /// <summary>
        /// The target comes from the size of the scroll range and LargeChange. For example, Width
        /// 1000 and hScrollBar.LargeChange 400 give X = 500 - 200 = 300. The ScrollPosition setter
        /// then clamps the point to the scrollbar limits.
        /// </summary>
        public void Center()
        {
            ScrollPosition = new Point(
                ScrollRectangleBorders.Width / 2 - hScrollBar.LargeChange / 2,
                ScrollRectangleBorders.Height / 2 - vScrollBar.LargeChange / 2);
        }
        
        /// <summary>
        /// Moves one LargeChange to the right and stops at Width minus the step. For example, with
        /// Width 1000, step 200 and x 900, the new X is 800 instead of 1100.
        /// </summary>
        public void ScrollRight()
        {
            int y = ScrollPosition.Y;
            int x = ScrollPosition.X;
            int offset = hScrollBar.LargeChange;
            if (x > ScrollRectangleBorders.Width - offset)
                ScrollPosition = new Point(ScrollRectangleBorders.Width - offset, y);
            else
                ScrollPosition = new Point(x + offset, y);
        }

        /// <summary>
        /// Moves one LargeChange to the left and stops at the left edge of the range. For example,
        /// with Left -500, step 200 and x -400, the new X is -500.
        /// </summary>
        public void ScrollLeft()
        {
            int y = ScrollPosition.Y;
            int x = ScrollPosition.X;
            int offset = hScrollBar.LargeChange;
            if (x - offset < ScrollRectangleBorders.Left)
                ScrollPosition = new Point(ScrollRectangleBorders.Left, y);
            else
                ScrollPosition = new Point(x - offset, y);
        }

        /// <summary>
        /// Moves down by the step and stops at the bottom edge of the range.
        /// </summary>
        public void ScrollDown()
        {
            int y = ScrollPosition.Y;
            int x = ScrollPosition.X;
            int offset = hScrollBar.LargeChange;
            if (y + offset < ScrollRectangleBorders.Bottom)
                ScrollPosition = new Point(x, y + offset);
            else
                ScrollPosition = new Point(x, ScrollRectangleBorders.Bottom);
        }

        /// <summary>
        /// Moves up by the step and stops at the top edge of the range.
        /// </summary>
        public void ScrollUp()
        {
            int y = ScrollPosition.Y;
            int x = ScrollPosition.X;
            int offset = hScrollBar.LargeChange;
            if (y - offset > ScrollRectangleBorders.Top)
                ScrollPosition = new Point(x, y - offset);
            else
                ScrollPosition = new Point(x, ScrollRectangleBorders.Top);
        }

        /// <Summary>
        /// Scrollen und so, damit man das Personenkästchen sehen kann.
        /// </Summary>
        /// <param name="Kaestchen">Personenkästchen, zu dem gescrollt werden soll</param>
        public void ScrollZuPersonenkaestchen(PersonBox Kaestchen)
        {
            // The position puts the box in the middle of the control: the box's offset from the
            // tree's outer edge, minus half the free space, plus the margin. For example, Left
            // 1000, OuterLeft 200, Width 800, box width 100 and margin 50 give 1000 - 200 - 350 +
            // 50 = 500.
            int x = Kaestchen.Left - stammbaum.OuterLeft - (Width - PersonBox.Width) / 2 + stammbaum.MarginHorizontal;
            int y = Kaestchen.Top - stammbaum.OuterTop - (Height - PersonBox.Height) / 2 + stammbaum.MarginVertical;

            // Only the assignment to ScrollPosition goes to the control's thread. x and y are
            // already computed on the calling thread.
            Tools.EmptyEventHandler scr = delegate()
            {
                ScrollPosition = new Point(x, y);
            };
            if (InvokeRequired)
            {
                Invoke(scr);
                return;
            }
            scr();
        }

        /// <summary>
        /// Methode, die AbortSearchHandlern zugewiesen wird, damit sie die IndividualQuerySearch
        /// abbrechen
        /// </summary>
        /// <param name="sender">Suchobjekt</param>
        /// <param name="args">Event-Argumente</param>
        /// <returns>true, wenn die Suche abgebrochen werden soll</returns>
        private bool ungenaueSuche_SucheAbbrechen(object sender, Genea.ImExport.FuzzySearch.AbortSearchEventArgs<Individual> args)
        {
            // alle Personen ausschließen, die überhaupt nicht zur Suchanfrage passen
            Genea.ImExport.FuzzySearch.SearchResultCollection<Individual> sammlung = new Genea.ImExport.FuzzySearch.SearchResultCollection<Individual>();
            // Results whose Metric is more than 15 below MetricPossible are collected first and
            // removed in a second loop, so FoundObjects is not changed while it is being
            // enumerated. For example, MetricPossible 40 and Metric 20 give a gap of 20, and that
            // result is removed; Metric 30 gives a gap of 10, and it stays.
            foreach (Genea.ImExport.FuzzySearch.SearchResult<Individual> ergebnis in args.FoundObjects)
            {
                float metrikTolleranz = ergebnis.MetricPossible - ergebnis.Metric;
                if (metrikTolleranz > 15)
                    sammlung.Add(ergebnis);
            }
            foreach (Genea.ImExport.FuzzySearch.SearchResult<Individual> ergebnis in sammlung)
            {
                args.FoundObjects.Remove(ergebnis.FoundObject);
            }
            // Returns true as soon as PassCount is above zero, which the summary describes as
            // aborting the search.
            return (args.PassCount > 0);
        }

        /// <summary>
        /// Überprüft, ob die Werte einigermaßen zusammenpassen.
        /// </summary>
        /// <param name="Bezugsperson">beruhigende Person</param>
        /// <param name="NeuePerson">unsichere Person</param>
        /// <param name="Typ">Person der unsicheren Person zur beruhigenden Person</param>
        /// <returns>true, wenn der Ausschluss scheitert, sonst false</returns>
        private bool verbindungPruefen(Person Bezugsperson, Individual NeuePerson, RelationTypes Typ)
        {
            // Only a person who is already in the tree is checked against its generation. Anyone
            // else is accepted.
            if (stammbaum.ContainsPerson(NeuePerson.Id))
                return verbindungPruefen(Bezugsperson, stammbaum.FamilyTree.GetStammbaumPerson(NeuePerson.Id), Typ);
            return true;
        }

        /// <summary>
        /// Überprüft, ob die Generation der Person im Stammbaum zur Beziehung passt.
        /// </summary>
        /// <param name="Bezugsperson">beruhigende Person</param>
        /// <param name="NeuePerson">unsichere Person</param>
        /// <param name="Typ">Person der unsicheren Person zur beruhigenden Person</param>
        /// <returns>true, wenn die Generation passt oder die Person nicht angezeigt wird, sonst false</returns>
        private bool verbindungPruefen(Person Bezugsperson, Person NeuePerson, RelationTypes Typ)
        {
            // The relation type sets the generation the other person's box must have: the same for
            // a spouse, one lower for a child, one higher for a father or mother. For example, a
            // reference person in generation 3 needs a child in generation 2 and a parent in
            // generation 4. Any other type expects generation 0. The bitmask test also counts a
            // type that combines Father and Mother flags as a parent.
            int generation = Bezugsperson.GenerationNumber;
            int erwarteteGeneration;
            if (Typ == RelationTypes.Spouse)
                erwarteteGeneration = generation;
            else if (Typ == RelationTypes.Child)
                erwarteteGeneration = generation - 1;
            else if ((Typ & (RelationTypes.Father | RelationTypes.Mother)) != 0)
                erwarteteGeneration = generation + 1;
            else
                erwarteteGeneration = 0;

            foreach (PersonBox kaestchen in stammbaum.PersonBoxes)
            {
                // The first box of the person decides the result. If no box matches, the
                // connection is accepted.
                if (kaestchen.Person.Equals(NeuePerson))
                    return kaestchen.GenerationNumber == erwarteteGeneration;
            }
            return true;
        }

        #endregion
        #region Ereignisse

        /// <summary>
        /// Löst das FamilyTreeChanged-Ereignis aus.
        /// </summary>
        private void fireFamilyTreeChangedEvent()
        {
            Trace.WriteLine(string.Format("family tree changed to {0}", this.FamilyTree), ClientTraceCategories.GraphicalFamilyTree);

            // The FamilyTreeChanged subscribers receive this control as sender and empty
            // EventArgs.
            if (familyTreeChanged != null) familyTreeChanged(this, new EventArgs());
        }

        private void Traversion_NeuePersonGefunden(GraphicalFamilyTree sender, PersonBoxEventArgs e)
        {
            ThreadSafeRefresh();
        }

        private void Traversion_PersonGefunden(object sender, PersonGefundenEventArgs e)
        {
            ThreadSafeRefresh();
        }

        #region Contextmenübefehle

        private void menuItemBearbeiten_Click(object sender, EventArgs e)
        {
            // The dialog edits a copy that keeps the original Id. The person in the tree stays
            // unchanged until ChangePersonalDataAction applies the copy, so cancelling the dialog
            // leaves nothing to undo.
            Individual DarzustellendesIndividual = stammbaum.SelectedBox.Individual.CloneGeneric();
            DarzustellendesIndividual.Id = stammbaum.SelectedBox.Individual.Id;

            PersonDataDialog nad = new PersonDataDialog(DarzustellendesIndividual);
            nad.SaveAutomatically = false; // Änderungen werden nach Schließen noch nicht geschrieben
            if (nad.ShowDialog() == DialogResult.OK)
            {
                // The action receives the tree's Person, the tree and the edited copy, so running
                // it through aktionAusfuehren makes the edit undoable.
                ChangePersonalDataAction ChangeNameAction = new ChangePersonalDataAction(stammbaum.SelectedBox.Person, stammbaum.FamilyTree, DarzustellendesIndividual);

                aktionAusfuehren(ChangeNameAction);
            }
        }

        private void menuItemEntfernen_Click(object sender, EventArgs e)
        {
            // The action is built before the question is asked, but it only runs on Yes. No and
            // Cancel both leave the tree unchanged.
            RemovePersonAction RemovePersonAction = new RemovePersonAction(stammbaum.SelectedBox.Person, stammbaum.FamilyTree);
            if (MessageBox.Show(Messages.RemoveFromFamilyTree, Messages.RemoveFromFamilyTreeTitle, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                aktionAusfuehren(RemovePersonAction);
        }

        private void menuItemBeziehungenKindHinzufuegen_Click(object sender, EventArgs e)
        {
            Individual ZuErweiternderIndividual = stammbaum.SelectedBox.Individual;

            SelectPersonDialog persAD = new SelectPersonDialog();
            persAD.ShowUnknownIndividual = false;
            // The dialog is prefilled with a name derived for a child and with a suggested birth
            // year of the parent's year plus IdealAgeForGettingChildren. A birth year of 0 counts
            // as unknown and leaves the date empty.
            persAD.IndividualName = stammbaum.SelectedBox.Individual.Name.GetPossibleNameByRelation(RelationTypes.Child);
            if (stammbaum.SelectedBox.Individual.DateOfBirth.Year != 0)
                persAD.DateOfBirth = new Date(stammbaum.SelectedBox.Individual.DateOfBirth.Year + Individual.IdealAgeForGettingChildren);

            // For a male person the dialog's father option is turned off, otherwise the mother
            // option.
            if (ZuErweiternderIndividual.Gender == Gender.Male)
                persAD.VaterKannAusgewaehltWerden = false;
            else
                persAD.MutterKannAusgewaehltWerden = false;

            if (persAD.ShowDialog() == DialogResult.OK)
            {
                // A chosen person who is already shown must sit one generation below the selected
                // box. If not, a message is shown and nothing is added.
                if (!verbindungPruefen(stammbaum.SelectedBox.Person, persAD.Person, RelationTypes.Child))
                {
                    MessageBox.Show(Messages.CantSetAsChild, Messages.CantSetAsChildTitle, MessageBoxButtons.OK);
                    return;
                }

                AddChildAction addChildAction = new AddChildAction(stammbaum.SelectedBox.Person, persAD.Person, stammbaum.FamilyTree);
                aktionAusfuehren(addChildAction);
            }
        }
        
        private void menuItemBeziehungenVaterFestlegen_Click(object sender, EventArgs e)
        {
            SelectPersonDialog persAD = new SelectPersonDialog();
            persAD.IndividualName = stammbaum.SelectedBox.Individual.Name.GetPossibleNameByRelation(RelationTypes.Father);
            persAD.Gender = Gender.Male;
            // The suggested birth year is the child's year minus IdealAgeForGettingChildren. Year
            // 0 again leaves the date unset.
            if (stammbaum.SelectedBox.Individual.DateOfBirth.Year != 0)
                persAD.DateOfBirth = new Date(stammbaum.SelectedBox.Individual.DateOfBirth.Year - Individual.IdealAgeForGettingChildren);
            // Allows the unknown individual to be chosen as father.
            persAD.ShowUnknownIndividual = true;

            if (persAD.ShowDialog() == DialogResult.OK)
            {
                // The generation check runs only for a person who is already in the tree. Thanks
                // to short-circuit evaluation, a new person skips the check and becomes the father
                // directly.
                if (stammbaum.ContainsPerson(persAD.Person.Id) && !verbindungPruefen(stammbaum.SelectedBox.Person, persAD.Person, RelationTypes.Father))
                {
                    MessageBox.Show(Messages.CantSetAsFather, Messages.CantSetAsFatherTitle, MessageBoxButtons.OK);
                    return;
                }

                SetFatherAction SetFAct = new SetFatherAction(stammbaum.SelectedBox.Person, persAD.Person, stammbaum.FamilyTree);
                aktionAusfuehren(SetFAct);
            }
        }

        private void menuItemBeziehungenMutterFestlegen_Click(object sender, EventArgs e)
        {
            SelectPersonDialog persAD = new SelectPersonDialog();
            persAD.IndividualName = stammbaum.SelectedBox.Individual.Name.GetPossibleNameByRelation(RelationTypes.Mother);
            persAD.Gender = Gender.Female;
            if (stammbaum.SelectedBox.Individual.DateOfBirth.Year != 0)
                persAD.DateOfBirth = new Date(stammbaum.SelectedBox.Individual.DateOfBirth.Year - Individual.IdealAgeForGettingChildren);
            persAD.ShowUnknownIndividual = true;
            if (persAD.ShowDialog() == DialogResult.OK)
            {
                // The same rule as for the father: the check runs only for people already in the
                // tree, and a mother must be one generation above.
                if (stammbaum.ContainsPerson(persAD.Person.Id) && !verbindungPruefen(stammbaum.SelectedBox.Person, persAD.Person, RelationTypes.Mother))
                {
                    MessageBox.Show(Messages.CantSetAsMother, Messages.CantSetAsMotherTitle, MessageBoxButtons.OK);
                    return;
                }

                SetMotherAction SetMAct = new SetMotherAction(stammbaum.SelectedBox.Person, persAD.Person, stammbaum.FamilyTree);
                aktionAusfuehren(SetMAct);
            }

        }

        private void menuItemBeziehungenPartnerHinzufuegen_Click(object sender, EventArgs e)
        {
            SelectPersonDialog persAD = new SelectPersonDialog();
            // The dialog suggests the opposite gender, using the ! operator of Gender, and the
            // selected person's birth date.
            persAD.Gender = !stammbaum.SelectedBox.Individual.Gender;
            persAD.DateOfBirth = stammbaum.SelectedBox.Individual.DateOfBirth;
            persAD.ShowUnknownIndividual = false;

            if (persAD.ShowDialog() == DialogResult.OK)
            {
                // A spouse who is already shown must be in the same generation as the selected
                // box.
                if (!verbindungPruefen(stammbaum.SelectedBox.Person, persAD.Person, RelationTypes.Spouse))
                {
                    MessageBox.Show(Messages.CantSetAsPartner, Messages.CantSetAsPartnerTitle, MessageBoxButtons.OK);
                    return;
                }
                AddSpouseAction addSpouseAction = new AddSpouseAction(stammbaum.SelectedBox.Person, persAD.Person, stammbaum.FamilyTree);
                aktionAusfuehren(addSpouseAction);
            }
        }

        private void menuItemStammbaumVerfolgenEhepartner_Click(object sender, EventArgs e)
        {
            // Following a branch of the tree is run as an Action too, so it appears on the undo
            // stack like an edit.
            TraceFamilyTreeSpousesAction TraceSpousesAction = new TraceFamilyTreeSpousesAction(stammbaum.SelectedBox.Person, stammbaum.FamilyTree);

            aktionAusfuehren(TraceSpousesAction);
        }

        private void menuItemStammbaumVerfolgenKinder_Click(object sender, EventArgs e)
        {
            TraceFamilyTreeChildrenAction TraceChildrenAction = new TraceFamilyTreeChildrenAction(stammbaum.SelectedBox.Person, stammbaum.FamilyTree);

            aktionAusfuehren(TraceChildrenAction);
        }

        private void menuItemStammbaumVerfolgenEltern_Click(object sender, EventArgs e)
        {
            TraceFamilyTreeParentsAction TraceParentsAction = new TraceFamilyTreeParentsAction(stammbaum.SelectedBox.Person, stammbaum.FamilyTree);

            aktionAusfuehren(TraceParentsAction);
        }

        #endregion

        [Obsolete]
        private void PersonenKaestchen_ElementOptionenGeaendert(PersonBox sender, EventArgs e)
        {
            Individual pi = sender.Individual;

            StammbaumTraversion zt = new StandardTraversion(stammbaum.FamilyTree);
            zt.Weiterverfolgen(stammbaum.FamilyTree.GetStammbaumPerson(pi.Id));
        }

        /// <summary>
        /// behandelt Element-Shortcuts wie Pfeiltasten usw.
        /// </summary>
        /// <param name="sender">Objekt, das den Event aufruft</param>
        /// <param name="e">KeyEventArgs mit der gedrückten Taste</param>
        private void StammbaumDarstellungsControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks the key as handled only when ShortcutVerarbeiten recognised it.
            e.Handled = ShortcutVerarbeiten(e.KeyCode);
        }

        /// <summary>
        /// Wenn kein Stammbaum angezeigt wird, werden die Scrollbars beim Ändern
        /// der Größe an die neue Größe angepasst und ausgeblendet.
        /// </summary>
        /// <param name="e">normale Eventparameter, keine Besonderheiten</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Without a tree, the range is centered on 0 and spans the unzoomed client size, and
            // both bars are hidden. For example, an 800 pixel wide client at zoom 1 gives -400 to
            // 400 with LargeChange 800. With a tree shown, updateScrollbars sets these values
            // instead.
            if (FamilyTree == null)
            {
                hScrollBar.Minimum = -unzoom(ClientSize.Width / 2);
                hScrollBar.Maximum = unzoom(ClientSize.Width / 2);
                hScrollBar.LargeChange = unzoom(ClientSize.Width);
                hScrollBar.Value = 0;
                hScrollBar.Visible = false;
                vScrollBar.Minimum = -unzoom(ClientSize.Height / 2);
                vScrollBar.Maximum = unzoom(ClientSize.Height / 2);
                vScrollBar.LargeChange = unzoom(ClientSize.Height);
                vScrollBar.Value = 0;
                vScrollBar.Visible = false;
            }
        }

        #endregion
        #region Rohdaten

        /// <summary>
        /// wenn eine unbekannte Person in einem StammbaumDarstellungsControl auftaucht,
        /// kann man eine Person für diesen Posten hinzufügen
        /// </summary>
        /// <param name="sender">der Stammbaum, der gerade verfolgt wird</param>
        /// <param name="e">Eventparameter mit der gefundenen Person und der Bezugsperson</param>
        private void Traversion_UnbekanntePersonGefunden(FamilyTree sender, PersonGefundenEventArgs e)
        {
            // Only a person placeholder that is not known yet triggers the dialog.
            if (e.StammbaumPerson.IsKnown)
            {
                return;
            }

            Trace.WriteLine(LogMessages.FamilyTreeUnknownPersonFound, ClientTraceCategories.FamilyTree);

            SelectPersonDialog persAD = new SelectPersonDialog();
            persAD.ShowUnknownIndividual = true;

            // ErzeugungsStufe counts how many clues the dialog can be prefilled with: a known name
            // of the reference person, a known birth date, and a Mother or Father relation.
            int ErzeugungsStufe = 0;
            if (!e.Bezugsperson.Person.Individual.Name.Equals(IndividualName.Empty))
            {
                persAD.IndividualName = e.Bezugsperson.Person.Individual.Name.GetPossibleNameByRelation(e.Bezugsperson.RelationType);
                ErzeugungsStufe++;
            }
            if (!e.Bezugsperson.Person.Individual.DateOfBirth.Equals(Date.UnknownDate))
            {
                persAD.DateOfBirth = new Date(e.Bezugsperson.Person.Individual.DateOfBirth.Year - Individual.IdealAgeForGettingChildren);
                ErzeugungsStufe++;
            }

            // Only missing mothers and fathers are asked for. Every other relation returns before
            // the dialog is prepared any further.
            switch (e.Bezugsperson.RelationType)
            {
                case RelationTypes.Mother:
                    persAD.Gender = Gender.Female;
                    ErzeugungsStufe++;

                    persAD.Text = Messages.SelectMother;
                    break;
                case RelationTypes.Father:
                    persAD.Gender = Gender.Male;
                    ErzeugungsStufe++;

                    persAD.Text = Messages.SelectFather;
                    break;
                default:
                    return;
            }

            // When the dialog opens, the Shown handler starts its search with
            // ungenaueSuche_SucheAbbrechen as the abort callback.
            persAD.Shown += new EventHandler(personAuswahlDialog_Shown);

            // Because the relation always adds one clue at this point, at least a known name or a
            // known birth date is also needed. For example, an empty name with a known date and
            // relation Father gives 2, and the dialog opens; with both unknown the count is 1, and
            // the method returns.
            if (ErzeugungsStufe < 2)
                return;

            // The reference person's box is selected and scrolled into view, so the user sees
            // whose parent is being chosen.
            stammbaum.SelectedBox = stammbaum.GetPersonBox(e.Bezugsperson.Person.Individual.Id);
            ScrollZuPersonenkaestchen(stammbaum.SelectedBox);

            if (persAD.ShowDialog() == DialogResult.OK)
            {
                Trace.WriteLine(string.Format(LogMessages.FamilyTreeReplaceUnknownPerson, persAD.Person), ClientTraceCategories.FamilyTree);
                // If the user chooses the unknown individual itself, the placeholder stays as it
                // is.
                if (!object.ReferenceEquals(persAD.Person, Individual.UnknownIndividual))
                {
                    // The new tree person replaces the placeholder in the event argument. It is
                    // built from the old placeholder and keeps its RestrictSearch option.
                    e.StammbaumPerson = stammbaum.FamilyTree.StammbaumPersonErstellen(
                        persAD.Person,
                        e.StammbaumPerson,
                        RelationTypes.None,
                        e.StammbaumPerson.ElementOptions.RestrictSearch);
                }
            }
        }

        private void personAuswahlDialog_Shown(object sender, EventArgs e)
        {
            // This handler is attached only to SelectPersonDialog instances in this control, so
            // the as cast matches them.
            SelectPersonDialog spd = sender as SelectPersonDialog;
            spd.PersonenSuchen(ungenaueSuche_SucheAbbrechen);
        }

        /// <summary>
        /// wenn man auf ein Kästchen doppelklickt, soll deren Name bearbeitet werden,
        /// damit nicht noch ein Klick verloren geht. 
        /// </summary>
        /// <param name="sender">Objekt, das den Event aufruft</param>
        /// <param name="e">normale Eventparameter, keine Besonderheiten</param>
        private void StammbaumDarstellungsControl_DoubleClick(object sender, EventArgs e)
        {
            if (FamilyTree == null) return;
            // DoubleClick carries no coordinates, so the point saved by the preceding MouseDown is
            // converted in the same way as there.
            Point wPos = unzoom(this.FamilyTree.PageToWorld(seiteLetzterKlick, ScrollPosition));
            PersonBox kaestchen = this.FamilyTree.GetBoxAtWorldPosition(wPos);
            if (kaestchen == null)
                return; // Abbruch, wenn kein Kästchen angeklickt wird

            // As in menuItemBearbeiten_Click, the dialog edits a clone with the same Id, and only
            // the action writes the changes back into the tree.
            Individual ind = stammbaum.SelectedBox.Individual.Clone() as Individual;
            ind.Id = stammbaum.SelectedBox.Individual.Id;
            PersonDataDialog nrd = new PersonDataDialog(ind);
            nrd.SaveAutomatically = false; // Änderungen werden nach Schließen noch nicht geschrieben
            if (nrd.ShowDialog() == DialogResult.OK)
            {
                ChangePersonalDataAction ChangeNameAction = new ChangePersonalDataAction(kaestchen.Person, stammbaum.FamilyTree, ind);
                aktionAusfuehren(ChangeNameAction);
            }
        }

        private void StammbaumDarstellungsControl_Scroll(object sender, ScrollEventArgs e)
        {
            // ThumbTrack is not listed, so dragging a scroll thumb repaints only when
            // ThumbPosition or EndScroll arrives.
            if (e.Type == ScrollEventType.EndScroll ||
                e.Type == ScrollEventType.LargeDecrement ||
                e.Type == ScrollEventType.LargeIncrement ||
                e.Type == ScrollEventType.ThumbPosition ||
                e.Type == ScrollEventType.EndScroll ||
                e.Type == ScrollEventType.SmallDecrement ||
                e.Type == ScrollEventType.SmallIncrement)
            {
                Invalidate(DisplayRectangle);
            }
        }

        #endregion

        #region Eigenschaften

        #region Zoom

        /// <summary>
        /// The add and remove accessors are Synchronized, so they lock on this instance and
        /// concurrent subscriptions do not lose a handler.
        /// </summary>
        public event SimpleEventHandler<FamilyTreeDisplayControl, EventArgs> ZoomFactorChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                zoomFactorChanged = (SimpleEventHandler<FamilyTreeDisplayControl, EventArgs>)Delegate.Combine(zoomFactorChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                zoomFactorChanged = (SimpleEventHandler<FamilyTreeDisplayControl, EventArgs>)Delegate.Remove(zoomFactorChanged, value);
            }
        }

        /// <summary>
        /// Subscribed in the constructor, so every zoom change recomputes the scrollbars.
        /// </summary>
        private void FamilyTreeDisplayControl_UpdateView(FamilyTreeDisplayControl sender, EventArgs e)
        {
            updateScrollbars();
        }

        #endregion

        #region Scrolling

        protected Point ScrollPosition
        {
            // The scroll position is stored only in the scrollbar values, in zoomed world units.
            get { return new Point(hScrollBar.Value, vScrollBar.Value); }
            set
            {
                // An unchanged position skips both the assignment and the repaint.
                if (value.Equals(ScrollPosition)) return;

                // Each axis is clamped to its scrollbar's Minimum and Maximum. For example, with a
                // range of -100 to 900, X = 1200 becomes 900.
                if (value.X > hScrollBar.Maximum)
                    hScrollBar.Value = hScrollBar.Maximum;
                else if (value.X < hScrollBar.Minimum)
                    hScrollBar.Value = hScrollBar.Minimum;
                else
                    hScrollBar.Value = value.X;

                if (value.Y > vScrollBar.Maximum)
                    vScrollBar.Value = vScrollBar.Maximum;
                else if (value.Y < vScrollBar.Minimum)
                    vScrollBar.Value = vScrollBar.Minimum;
                else
                    vScrollBar.Value = value.Y;

                // Setting Value in code does not raise the scrollbar's Scroll event, so the
                // repaint is requested here.
                Invalidate();
            }
        }


        public float ZoomFactor
        {
            get { return zoomFactor; }
            set
            {
                // Uses an exact float comparison. ZoomFactorChanged is raised only when the value
                // actually changes.
                if (zoomFactor.Equals(value)) return;
                zoomFactor = value;
                fireZoomFactorChanged();
            }
        }

        /// <summary>
        /// The upper bound used by ZoomIn. It is not checked against ZoomFactorMin.
        /// </summary>
        public float ZoomFactorMax
        {
            get { return zoomFactorMax; }
            set { zoomFactorMax = value; }
        }

        /// <summary>
        /// The lower bound used by ZoomOut.
        /// </summary>
        public float ZoomFactorMin
        {
            get { return zoomFactorMin; }
            set { zoomFactorMin = value; }
        }

        private void fireZoomFactorChanged()
        {
            // Invokes the subscribers, including FamilyTreeDisplayControl_UpdateView, on the
            // calling thread.
            if (zoomFactorChanged != null)
                zoomFactorChanged(this, new EventArgs());
        }

        #endregion
        /// <summary>
        /// vergrößert die Darstellung um Step
        /// </summary>
        /// <param name="Step">vergrößerung</param>
        public void ZoomIn(float Step)
        {
            // A step that would exceed the maximum is ignored, not clamped. For example, at 1.9
            // with step 0.2 and maximum 2, the zoom stays at 1.9.
            if (ZoomFactor + Step <= ZoomFactorMax)
                ZoomFactor += Step;
        }

        /// <summary>
        /// verkleinert Darstellung um Step
        /// </summary>
        /// <param name="Step">Verkleinerung</param>
        public void ZoomOut(float Step)
        {
            // A step below the minimum is ignored in the same way. For example, at 0.15 with step
            // 0.1 and minimum 0.1, the zoom stays at 0.15.
            if (ZoomFactor - Step >= ZoomFactorMin)
                ZoomFactor -= Step;
        }

        #endregion

        #region Property StammbaumBorders

        /// <summary>
        /// Größe des Stammbaums, also die Breite und Höhe des gesamten Bildes
        /// </summary>
        protected Rectangle ScrollRectangleBorders
        {
            get
            {
                // Built from the scrollbar limits. For example, Minimum -450 and Maximum 450 give
                // Left -450 and Width 900.
                return new Rectangle(
                    new Point(hScrollBar.Minimum, vScrollBar.Minimum),
                    new Size(hScrollBar.Maximum - hScrollBar.Minimum, vScrollBar.Maximum - vScrollBar.Minimum));
            }
        }

        #endregion

        #region Fensterkoordinaten

        /// <summary>
        /// Einfenstergröße wird ohne Zoom betrachtet zurückgegeben. In Weltkoordinaten. 
        /// </summary>
        protected Rectangle ScrollRectangle
        {
            get
            {
                return zoomRectangle;
            }
            set
            {
                // Each scrollbar gets the rectangle plus the tree's margin on both sides. For
                // example, (-400,-300,800,600) with margins 50 and 40 gives -450 to 450
                // horizontally and -340 to 340 vertically. stammbaum must not be null here.
                zoomRectangle = value;
                hScrollBar.Minimum = value.Left - stammbaum.MarginHorizontal;
                hScrollBar.Maximum = value.Left + value.Width + stammbaum.MarginHorizontal;

                vScrollBar.Minimum = value.Top - stammbaum.MarginVertical;
                vScrollBar.Maximum = value.Top + value.Height + stammbaum.MarginVertical;
            }
        }

        #endregion

        /// <summary>
        /// Zoomt einen Fliesskommawert
        /// </summary>
        /// <param name="f">der Fliesskommawert</param>
        /// <returns>der Fliesskommawert</returns>
        private float zoom(float f)
        {
            return f * ZoomFactor;
        }

        /// <summary>
        /// Unzoomt einen Fliesskommawert
        /// </summary>
        /// <param name="f">der Fliesskommawert</param>
        /// <returns>der Fliesskommawert</returns>
        private float unzoom(float f)
        {
            return f / ZoomFactor;
        }

        /// <summary>
        /// Zoomt einen int-Wert.
        /// </summary>
        /// <param name="i">der int-Wert</param>
        /// <returns>der int-Wert</returns>
        private int zoom(int i)
        {
            // The cast truncates toward zero. For example, 7 at zoom 0.5 gives 3.
            return (int)((float)i * zoomFactor);
        }

        /// <summary>
        /// Unzoomt einen int-Wert.
        /// </summary>
        /// <param name="i">der int-Wert</param>
        /// <returns>der int-Wert</returns>
        private int unzoom(int i)
        {
            // The cast truncates toward zero. For example, 5 at zoom 2 gives 2, so a page distance
            // converted to world units can lose up to one unit.
            return (int)((float)i / zoomFactor);
        }

        /// <summary>
        /// Zoomt eine Size
        /// </summary>
        /// <param name="s">die Size</param>
        /// <returns>die Size</returns>
        private Size zoom(Size s)
        {
            return new Size(zoom(s.Width), zoom(s.Height));
        }

        /// <summary>
        /// Unzoomt eine Size
        /// </summary>
        /// <param name="s">die Size</param>
        /// <returns>die Size</returns>
        private Size unzoom(Size s)
        {
            return new Size(unzoom(s.Width), unzoom(s.Height));
        }

        /// <summary>
        /// Zoomt eine Point
        /// </summary>
        /// <param name="p">die Point</param>
        /// <returns>die Point</returns>
        private Point zoom(Point p)
        {
            // Scrollbar-Korrektur ist nicht im Zoom enthalten, sondern vorher anbringen.
            return new Point(zoom(p.X), zoom(p.Y));
        }

        /// <summary>
        /// Unzoomt eine Point
        /// </summary>
        /// <param name="p">die Point</param>
        /// <returns>die Point</returns>
        private Point unzoom(Point p)
        {
            // Like zoom, this applies only the scale. The scroll offset must be handled by
            // PageToWorld or WorldToPage before or after it.
            return new Point(unzoom(p.X), unzoom(p.Y));
        }

        /// <summary>
        /// Zoomt eine Rectangle
        /// </summary>
        /// <param name="r">die Rectangle</param>
        /// <returns>die Rectangle</returns>
        private Rectangle zoom(Rectangle r)
        {
            // Location and size are scaled separately. For example, (10,10,15,15) at zoom 0.5
            // gives (5,5,7,7).
            return new Rectangle(zoom(r.Location), zoom(r.Size));
        }

        /// <summary>
        /// Unzoomt eine Rectangle
        /// </summary>
        /// <param name="r">der Rectangle</param>
        /// <returns>der Rectangle</returns>
        private Rectangle unzoom(Rectangle r)
        {
            return new Rectangle(unzoom(r.Location), unzoom(r.Size));
        }

        /// <summary>
        /// Lets updateScrollbars pass the drawing area size through Invoke.
        /// </summary>
        private delegate void groesseFestlegenDelegate(Size s);

        /// <summary>
        /// the scrolling start and end position are invalidated, which makes a new calculation neccessary
        /// </summary>
        private void updateScrollbars()
        {
            if (FamilyTree == null) return;

            // Both values are read on the calling thread before they are handed to the control's
            // thread.
            Size groesse = this.FamilyTree.DrawingAreaSize;
            Rectangle rec = this.FamilyTree.DrawingArea;

            groesseFestlegenDelegate gfd = delegate(Size s)
            {
                // LargeChange is half of the client size and SmallChange a quarter, both zoomed.
                // For example, a 600 pixel high client at zoom 1.5 gives LargeChange 450 and
                // SmallChange 225.
                vScrollBar.LargeChange = zoom(ClientSize.Height / 2);
                hScrollBar.LargeChange = zoom(ClientSize.Width / 2);
                vScrollBar.SmallChange = zoom(ClientSize.Height / 4);
                hScrollBar.SmallChange = zoom(ClientSize.Width / 4);

                // The scroll range follows the zoomed drawing area, plus the margins added by the
                // ScrollRectangle setter.
                ScrollRectangle = zoom(rec);
                // A bar is shown only when the drawing area size is larger than that bar's
                // LargeChange.
                vScrollBar.Visible = (groesse.Height > vScrollBar.LargeChange);
                hScrollBar.Visible = (groesse.Width > hScrollBar.LargeChange);

                Invalidate();
            };

            if (InvokeRequired)
            {
                // Invoke blocks until the scrollbars on the control's thread have been updated.
                Invoke(gfd, groesse);
                return;
            }
            gfd(groesse);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container before the base control is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FamilyTreeDisplayControl));
            this.contextMenuPerson = new System.Windows.Forms.ContextMenu();
            this.menuItemBearbeiten = new System.Windows.Forms.MenuItem();
            this.menuItemEntfernen = new System.Windows.Forms.MenuItem();
            this.menuItemBeziehungen = new System.Windows.Forms.MenuItem();
            this.menuItemBeziehungenKindHinzufuegen = new System.Windows.Forms.MenuItem();
            this.menuItemBeziehungenVaterFestlegen = new System.Windows.Forms.MenuItem();
            this.menuItemBeziehungenMutterFestlegen = new System.Windows.Forms.MenuItem();
            this.menuItemBeziehungenPartnerHinzufuegen = new System.Windows.Forms.MenuItem();
            this.menuItemSeperator1 = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumVerfolgen = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumVerfolgenEltern = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumVerfolgenKinder = new System.Windows.Forms.MenuItem();
            this.menuItemStammbaumVerfolgenEhepartner = new System.Windows.Forms.MenuItem();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // contextMenuPerson
            // 
            this.contextMenuPerson.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemBearbeiten,
            this.menuItemEntfernen,
            this.menuItemBeziehungen,
            this.menuItemSeperator1,
            this.menuItemStammbaumVerfolgen});
            // 
            // menuItemBearbeiten
            // 
            this.menuItemBearbeiten.Index = 0;
            resources.ApplyResources(this.menuItemBearbeiten, "menuItemBearbeiten");
            this.menuItemBearbeiten.Click += new System.EventHandler(this.menuItemBearbeiten_Click);
            // 
            // menuItemEntfernen
            // 
            this.menuItemEntfernen.Index = 1;
            resources.ApplyResources(this.menuItemEntfernen, "menuItemEntfernen");
            this.menuItemEntfernen.Click += new System.EventHandler(this.menuItemEntfernen_Click);
            // 
            // menuItemBeziehungen
            // 
            this.menuItemBeziehungen.Index = 2;
            this.menuItemBeziehungen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemBeziehungenKindHinzufuegen,
            this.menuItemBeziehungenVaterFestlegen,
            this.menuItemBeziehungenMutterFestlegen,
            this.menuItemBeziehungenPartnerHinzufuegen});
            resources.ApplyResources(this.menuItemBeziehungen, "menuItemBeziehungen");
            // 
            // menuItemBeziehungenKindHinzufuegen
            // 
            this.menuItemBeziehungenKindHinzufuegen.Index = 0;
            resources.ApplyResources(this.menuItemBeziehungenKindHinzufuegen, "menuItemBeziehungenKindHinzufuegen");
            this.menuItemBeziehungenKindHinzufuegen.Click += new System.EventHandler(this.menuItemBeziehungenKindHinzufuegen_Click);
            // 
            // menuItemBeziehungenVaterFestlegen
            // 
            this.menuItemBeziehungenVaterFestlegen.Index = 1;
            resources.ApplyResources(this.menuItemBeziehungenVaterFestlegen, "menuItemBeziehungenVaterFestlegen");
            this.menuItemBeziehungenVaterFestlegen.Click += new System.EventHandler(this.menuItemBeziehungenVaterFestlegen_Click);
            // 
            // menuItemBeziehungenMutterFestlegen
            // 
            this.menuItemBeziehungenMutterFestlegen.Index = 2;
            resources.ApplyResources(this.menuItemBeziehungenMutterFestlegen, "menuItemBeziehungenMutterFestlegen");
            this.menuItemBeziehungenMutterFestlegen.Click += new System.EventHandler(this.menuItemBeziehungenMutterFestlegen_Click);
            // 
            // menuItemBeziehungenPartnerHinzufuegen
            // 
            this.menuItemBeziehungenPartnerHinzufuegen.Index = 3;
            resources.ApplyResources(this.menuItemBeziehungenPartnerHinzufuegen, "menuItemBeziehungenPartnerHinzufuegen");
            this.menuItemBeziehungenPartnerHinzufuegen.Click += new System.EventHandler(this.menuItemBeziehungenPartnerHinzufuegen_Click);
            // 
            // menuItemSeperator1
            // 
            this.menuItemSeperator1.Index = 3;
            resources.ApplyResources(this.menuItemSeperator1, "menuItemSeperator1");
            // 
            // menuItemStammbaumVerfolgen
            // 
            this.menuItemStammbaumVerfolgen.Index = 4;
            this.menuItemStammbaumVerfolgen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStammbaumVerfolgenEltern,
            this.menuItemStammbaumVerfolgenKinder,
            this.menuItemStammbaumVerfolgenEhepartner});
            resources.ApplyResources(this.menuItemStammbaumVerfolgen, "menuItemStammbaumVerfolgen");
            // 
            // menuItemStammbaumVerfolgenEltern
            // 
            this.menuItemStammbaumVerfolgenEltern.Index = 0;
            resources.ApplyResources(this.menuItemStammbaumVerfolgenEltern, "menuItemStammbaumVerfolgenEltern");
            this.menuItemStammbaumVerfolgenEltern.Click += new System.EventHandler(this.menuItemStammbaumVerfolgenEltern_Click);
            // 
            // menuItemStammbaumVerfolgenKinder
            // 
            this.menuItemStammbaumVerfolgenKinder.Index = 1;
            resources.ApplyResources(this.menuItemStammbaumVerfolgenKinder, "menuItemStammbaumVerfolgenKinder");
            this.menuItemStammbaumVerfolgenKinder.Click += new System.EventHandler(this.menuItemStammbaumVerfolgenKinder_Click);
            // 
            // menuItemStammbaumVerfolgenEhepartner
            // 
            this.menuItemStammbaumVerfolgenEhepartner.Index = 2;
            resources.ApplyResources(this.menuItemStammbaumVerfolgenEhepartner, "menuItemStammbaumVerfolgenEhepartner");
            this.menuItemStammbaumVerfolgenEhepartner.Click += new System.EventHandler(this.menuItemStammbaumVerfolgenEhepartner_Click);
            // 
            // hScrollBar
            // 
            resources.ApplyResources(this.hScrollBar, "hScrollBar");
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.StammbaumDarstellungsControl_Scroll);
            // 
            // vScrollBar
            // 
            resources.ApplyResources(this.vScrollBar, "vScrollBar");
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.StammbaumDarstellungsControl_Scroll);
            // 
            // FamilyTreeDisplayControl
            // 
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.DoubleClick += new System.EventHandler(this.StammbaumDarstellungsControl_DoubleClick);
            this.MouseLeave += new System.EventHandler(this.StammbaumDarstellungsControl_MouseLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StammbaumDarstellungsControl_MouseDown);
            this.MouseEnter += new System.EventHandler(this.StammbaumDarstellungsControl_MouseEnter);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StammbaumDarstellungsControl_MouseUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StammbaumDarstellungsControl_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Delegat zum Aufrufen von ThreadSafeRefresh im GUI-Thread
        /// </summary>
        private delegate void leererEventHandler();


        #region Event-Implementation

        #region FamilyTreeChanged-Event

        /// <summary>
        /// The add and remove accessors are Synchronized on this instance, like those of
        /// ZoomFactorChanged.
        /// </summary>
        public event EventHandler FamilyTreeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                familyTreeChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                familyTreeChanged -= value;
            }
        }

        #endregion
        #endregion
    }
}
