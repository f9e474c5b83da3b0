/*
 * Prints or previews a graphical family tree by tiling its drawing area over as many pages as it
 * needs, row by row. Each PrintPage callback runs ZeichneAlles. It reloads the guide settings,
 * works out the tile grid on the first page, and shifts and clips the Graphics so that the current
 * tile lands in the drawable area. It then paints every person box with its lines and moves the
 * tile position kept in fields to the next tile. With guides on, each tile gets a frame and a page
 * number, and one extra page shows a numbered grid of all tiles. The position fields return to
 * zero after the last page, so the same instance can print again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Genea.AncestryCharts.Display;
using System.Windows.Forms;

namespace Genea.AncestryCharts {
	public class FamilyTreePrinter {
		#region Hilfslinien
		/// <summary>
		/// Gap between the guide frame and the page number printed below it; set to 3 in
		/// einstellungenUebernehmen.
		/// </summary>
		static int abstandHilfslinieText;
		Brush linienUndTextPinsel;
		bool hilfsLinienZeichnen;
		Font ordnungsText;
		Pen hilfslinien;
		#endregion

		PageSettings seitenEinstellungen;
		PrinterSettings druckerEinstellungen;

		#region Hilfslinien
		bool hilfslinienZeichnen;
		Font hilfslinienSchriftart;
		Color hilfslinienFarbe;
		#endregion

		/// <summary>
		/// Current tile as a 1-based column and row. Zero in either one means no tile has been
		/// printed yet, which makes ZeichneAlles compute the grid anew.
		/// </summary>
		int xPos;
		int yPos;
		/// <summary>
		/// Tile counts across and down.
		/// </summary>
		int benSeitenX;
		int benSeitenY;
		/// <summary>
		/// Half of the amount by which the tiled area exceeds the drawing, used to center the tree
		/// on the tiles.
		/// </summary>
		int uberflX;
		int uberflY;

		/// <summary>
		/// Set after the last tile when guides are on, so that the next PrintPage call prints the
		/// overview grid instead of a tile.
		/// </summary>
		bool letzteseiteZeichnen;

		#region allgemeine Seitenfunktionen

		public void PrintFamilyTree(GraphicalFamilyTree FamilyTree) {
			try {
				var pd = new PrintDocument();
				pd.PrintPage += (sender, e) => ZeichneAlles(FamilyTree, e);
				pd.DocumentName = FamilyTree.Name;
				pd.PrinterSettings = DruckerEinstellungen;
				pd.DefaultPageSettings = SeitenEinstellungen;
				pd.Print();
			} catch (System.ComponentModel.Win32Exception ex) {
				// A Win32Exception with native code 1223 is swallowed and the call just returns;
				// any other code is rethrown.
				if (ex.NativeErrorCode != 1223) throw;
			}
		}

		public void PreviewFamilyTree(GraphicalFamilyTree FamilyTree) {
			var ppd = new PrintPreviewDialog();
			var pd = new PrintDocument();

			pd.PrintPage += (sender, e) => ZeichneAlles(FamilyTree, e);
			pd.DocumentName = FamilyTree.Name;
			pd.PrinterSettings = DruckerEinstellungen;
			pd.DefaultPageSettings = SeitenEinstellungen;
			ppd.Document = pd;
			ppd.ShowDialog();
		}

		public PageSettings SeitenEinstellungen {
			get { return seitenEinstellungen; }
			set { seitenEinstellungen = value; }
		}

		public PrinterSettings DruckerEinstellungen {
			get { return druckerEinstellungen; }
			set { druckerEinstellungen = value; }
		}

		#region Hilfslinien
		public bool HilfslinienZeichnen {
			set { hilfslinienZeichnen = value; }
			get { return hilfslinienZeichnen; }
		}

		public Font HilfslinienSchriftart {
			get { return hilfslinienSchriftart; }
			set { hilfslinienSchriftart = value; }
		}

		public Color HilfslinienFarbe {
			get { return hilfslinienFarbe; }
			set { hilfslinienFarbe = value; }
		}
		#endregion

		/// <summary>
		/// Builds a new brush and a new 4-unit pen from the public properties on every page. This
		/// also resets the pen alignment that letzteSeiteZeichnen changes.
		/// </summary>
		void einstellungenUebernehmen() {
			linienUndTextPinsel = new SolidBrush(HilfslinienFarbe);
			ordnungsText = HilfslinienSchriftart;

			abstandHilfslinieText = 3;
			hilfslinien = new Pen(linienUndTextPinsel, 4);
			hilfslinien.Alignment = PenAlignment.Inset;
			hilfsLinienZeichnen = HilfslinienZeichnen;
		}

		void zeichneHilfslinien(Graphics g, Rectangle MarginBounds) {
			var hp = hilfslinien;
			var font = ordnungsText;

			// Numbers the pages row by row. For example, with 3 tiles across, column 2 of row 2
			// gives 3*1+2 = 5.
			int nummer = benSeitenX * (yPos - 1) + xPos;
			string text = nummer.ToString();
			int textbreite = 0;

			// The frame sits one pen width outside the drawable rectangle, and the number is
			// right-aligned under it.
			g.DrawRectangle(hp, MarginBounds.Left - hilfslinien.Width, MarginBounds.Top - hilfslinien.Width, MarginBounds.Width + 2*hilfslinien.Width, MarginBounds.Height + 2*hilfslinien.Width);

			textbreite = (int)g.MeasureString(text, font).Width;
			g.DrawString(text, font, linienUndTextPinsel, MarginBounds.Right - textbreite, MarginBounds.Bottom + abstandHilfslinieText + hilfslinien.Width);
		}
		#endregion

		#region Stammbaum zeichnen

		void stammbaumZeichnen(Graphics g, System.Collections.Generic.IEnumerable<PersonBox> Kaestchen) {
			// Each box paints its spouse lines and, if present, its siblings line and that line's
			// parents line.
			foreach(var PB in Kaestchen) {
				PB.Paint(g, false);
				lock(PB.SpouseLines) {
					foreach(var SL in PB.SpouseLines.Values) {
						SL.Paint(g);
					}
				}
				if(PB.SiblingsLine != null) {
					PB.SiblingsLine.Paint(g);
					if (PB.SiblingsLine.ParentsLine != null)
						PB.SiblingsLine.ParentsLine.Paint(g);
				}
			}
		}
		#endregion

		protected void letzteSeiteZeichnen(Graphics g, Rectangle MarginBounds) {
			var hp = hilfslinien;
			hp.Alignment = PenAlignment.Center;
			var linienPinsel = linienUndTextPinsel;
			var font = ordnungsText;

			int nummer = 0;
			int texthoehe = 0;
			int textbreite = 0;
			
			// Splits the margin area into a benSeitenX by benSeitenY grid and centers each cell's
			// number in it, using the same row-by-row numbering as zeichneHilfslinien.
			int teilbreite = (int)Math.Floor((float)MarginBounds.Width / (float)benSeitenX);
			int teilhoehe = (int)Math.Floor((float)MarginBounds.Height / (float)benSeitenY);

			g.TranslateTransform(MarginBounds.Left, MarginBounds.Top);

			for(int i = 0; i < benSeitenX; ++i) {
				for(int k = 0; k < benSeitenY; ++k) {
					g.DrawRectangle(hp, teilbreite * i, teilhoehe * k, teilbreite, teilhoehe);
					nummer = i + 1 + (k * benSeitenX);
					string text = nummer.ToString();
					SizeF s = g.MeasureString(text, font);
					texthoehe = (int)s.Height;
					textbreite = (int)s.Width;
					g.DrawString(text, font, linienPinsel, teilbreite * i + teilbreite / 2 - textbreite / 2, teilhoehe * k + teilhoehe / 2 - texthoehe / 2);
				}
			}

			g.TranslateTransform(-MarginBounds.Left, -MarginBounds.Top);
		}

		protected void ZeichneAlles(GraphicalFamilyTree FamilyTree, PrintPageEventArgs e) {
			int transparentuebersetzungX = 0;
			int transparentuebersetzungY = 0;

			Rectangle clip;
			Rectangle marginalien;

			einstellungenUebernehmen();

			// The overview page ends the job and clears all tile state.
			if(letzteseiteZeichnen) {
				letzteSeiteZeichnen(e.Graphics, e.MarginBounds);
				e.HasMorePages = false;
				letzteseiteZeichnen = false;
				yPos = 0;
				xPos = 0;
				benSeitenX = 0;
				benSeitenY = 0;
				uberflX = 0;
				uberflY = 0;
				return;
			}

			// With guides on, the drawable area shrinks by the pen width on every side, and at the
			// bottom also by the number's height plus the gap.
			if(hilfsLinienZeichnen) {
				int texthoehe = texthoeheBerechnen(e.Graphics);
				marginalien = new Rectangle(
					e.MarginBounds.Left + (int)hilfslinien.Width,
					e.MarginBounds.Top + (int)hilfslinien.Width,
					e.MarginBounds.Width - (int)(2 * hilfslinien.Width),
					e.MarginBounds.Height - texthoehe - (int)(2 * hilfslinien.Width) - abstandHilfslinieText
				);
			} else {
				marginalien = e.PageBounds;
			}

			// Example: a drawing 1500 wide on tiles 700 wide gives ceil(2.14) = 3 tiles across,
			// and uberflX = (2100 - 1500) / 2 = 300.
			if(xPos == 0 || yPos == 0) {
				xPos = 1;
				yPos = 1;
				benSeitenX = (int)Math.Ceiling((float)FamilyTree.DrawingAreaSize.Width / (float)marginalien.Width);
				benSeitenY = (int)Math.Ceiling((float)FamilyTree.DrawingAreaSize.Height / (float)marginalien.Height);
				uberflX = (benSeitenX * marginalien.Width - FamilyTree.DrawingAreaSize.Width) / 2;
				uberflY = (benSeitenY * marginalien.Height - FamilyTree.DrawingAreaSize.Height) / 2;
			}

			// The offset adds the centering surplus, moves the tree's outer top-left corner to the
			// origin, and steps back one tile size for each earlier column and row.
			transparentuebersetzungX += uberflX;
			transparentuebersetzungY += uberflY;
			transparentuebersetzungX -= FamilyTree.OuterLeft;
			transparentuebersetzungY -= FamilyTree.OuterTop;
			transparentuebersetzungX -= (xPos - 1) * marginalien.Width;
			transparentuebersetzungY -= (yPos - 1) * marginalien.Height;

			if(hilfsLinienZeichnen) {
				transparentuebersetzungX += marginalien.Left;
				transparentuebersetzungY += marginalien.Top;
			}

			// Printing under Mono draws every page on the same Graphics, so the shift and the clip
			// of this page are undone at its end.
			GraphicsState zustand = e.Graphics.Save();
			e.Graphics.TranslateTransform(transparentuebersetzungX, transparentuebersetzungY);

			if(hilfsLinienZeichnen) {
				// The clip is given in the shifted coordinates, so the offset is subtracted again.
				// It covers the drawable area plus the frame and the number below it.
				clip = new Rectangle(-transparentuebersetzungX + marginalien.Left - (int)hilfslinien.Width, -transparentuebersetzungY + marginalien.Top - (int)hilfslinien.Width, marginalien.Width + (int)(hilfslinien.Width * 2), marginalien.Height + texthoeheBerechnen(e.Graphics) + abstandHilfslinieText + (int)(hilfslinien.Width * 2));
				e.Graphics.SetClip(clip);
			}

			stammbaumZeichnen(e.Graphics, FamilyTree.PersonBoxes);

			if(hilfsLinienZeichnen) {
				// The guides are drawn in page coordinates, so the shift is undone around them.
				e.Graphics.TranslateTransform(-transparentuebersetzungX, -transparentuebersetzungY);
				zeichneHilfslinien(e.Graphics, marginalien);
				e.Graphics.TranslateTransform(transparentuebersetzungX, transparentuebersetzungY);
			}
			e.Graphics.Restore(zustand);

			// Moves to the next column and wraps to the next row after the last column.
			xPos++;
			if(xPos > benSeitenX) {
				xPos = 1;
				yPos++;
			}

			// After the last tile, guides ask for one more page for the overview; otherwise the
			// job ends and the tile state is reset.
			if(yPos > benSeitenY) {
				if(hilfsLinienZeichnen) {
					e.HasMorePages = true;
					letzteseiteZeichnen = true;
				} else {
					e.HasMorePages = false;
					yPos = 0;
					xPos = 0;
					benSeitenX = 0;
					benSeitenY = 0;
					uberflX = 0;
					uberflY = 0;
				}
			} else {
				if(!letzteseiteZeichnen)
					e.HasMorePages = true;
			}
		}

		/// <summary>
		/// Line height of the guide font, measured on a single digit.
		/// </summary>
		int texthoeheBerechnen(Graphics g) { return (int)g.MeasureString("1", ordnungsText).Height; }
	}
}
