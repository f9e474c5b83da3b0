using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;

using Genea;
using Genea.AncestryCharts.Display;


namespace Genea.AncestryCharts
{
    public class FamilyTreeImageWriter
    {
        #region Felder

        private int randInPixel;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Gibt die default-Werte für diverse Aspekte des Ausgabebildes an
        /// </summary>
        public FamilyTreeImageWriter()
        {
            //einen zusätzlichen Rand von der Höhe der PersonBox einstellen:
            randInPixel = PersonBox.Height;
        }
        #endregion

        #region öffentliche Methoden

        /// <summary>
        /// gibt die unterstützten Bildformate als Dateifilter zurück
        /// </summary>
        public string UnterstuetzteBildformate()
        {
            //bestimmt aus welchen Formaten für die Bildspeicherung ausgewählt werden kann:
            return Genea.Messages.FilterAutomatic + "|*.*|" +
                Genea.Messages.FilterPNG + "|*.png|" +
                Genea.Messages.FilterGIF + "|*.gif|" +
                Genea.Messages.FilterJPG + "|*.jpg;*.jpeg|" +
                Genea.Messages.FilterEMF + "|*.emf|" +
                Genea.Messages.FilterTIFF + "|*.tiff|" +
                Genea.Messages.FilterWMF + "|*.wmf|" +
                Genea.Messages.FilterBMP + "|*.bmp";
        }

        /// <summary>
        /// schreibt den Stammbaum als Bild in eine Datei
        /// </summary>
        /// <param name="Filename">Filename der Datei, in die das Bild geschrieben werden soll</param>
        /// <param name="FamilyTree">Grafisch aufbereiteter Stammbaum, der geschrieben werden soll</param>
        /// <param name="DefaultExtension">Erweiterung des Filenames, falls dieser im mitgegebenen String nicht enthalten ist</param>
        public void WriteImage(string Filename, GraphicalFamilyTree FamilyTree, string DefaultExtension)
        {
            Trace.WriteLine(string.Format(LogMessages.FamilyTreeWriteImage, FamilyTree, Filename), ClientTraceCategories.FamilyTree);
            
            Bitmap bitmap;
            Graphics g;
            string extension;
            ImageFormat format;
            
            //Bitmap in Größe des Stammbaumes + festgelegtem Rand erstellen:
            bitmap = new Bitmap(FamilyTree.DrawingAreaSize.Width + 2 * randInPixel, FamilyTree.DrawingAreaSize.Height + 2 * randInPixel);
            g = Graphics.FromImage(bitmap);
            
            //Extension auslesen und klein schreiben:
            extension = Path.GetExtension(Filename);
            // Lower-cased so ".PNG" and ".png" select the same format in the switch below.
            extension = extension.ToLower();

            //Hintergrund zeichnen (weiß):
            g.Clear(Color.White);

            //Stammbaum-Verschieben zum ausfliltern unnötiger Freiräume + Rand zeichnen:
            g.TranslateTransform(-FamilyTree.OuterLeft + randInPixel, -FamilyTree.OuterTop + randInPixel);

            //Stammbaum zeichnen:
            stammbaumZeichnen(g, FamilyTree.PersonBoxes);

            //Extension bestimmen -> wenn keine eingegeben wurde die DefaultEextension verwenden
            if (extension == "")
            {
                extension = DefaultExtension;
                Filename = Filename + DefaultExtension;
            }

            //entsprechende Speicherformat setzen:
            switch (extension)
            {
                case ".bmp": format = ImageFormat.Bmp; break;
                case ".emf": format = ImageFormat.Emf; break;
                case ".gif": format = ImageFormat.Gif; break;
                case ".jpg": case ".jpeg": format = ImageFormat.Jpeg; break;
                case ".tiff": format = ImageFormat.Tiff; break;
                case ".wmf": format = ImageFormat.Wmf; break;
                case ".png": format = ImageFormat.Png; break;
                // Unlisted extensions throw only after the whole tree has been drawn; the file is
                // not written then.
                default: throw new NotSupportedException(string.Format("unknown extension \"{0}\" for saving image-file", extension));
            }    
            
            //Bild in Datei speichern:
            bitmap.Save(Filename, format);
            
            Trace.WriteLine(string.Format(LogMessages.FamilyTreeWriteImageSuccess, FamilyTree, Filename, format), ClientTraceCategories.FamilyTree);
        }
        #endregion

        #region private Methoden

        /// <summary>
        /// zeichnet die PersonBoxes inklusive aller spezifischen Linien
        /// </summary>
        /// <param name="g">der Graphics-Kontext</param>
        /// <param name="Kaestchen">die zu zeichnenden PersonBoxes</param>
        private void stammbaumZeichnen(Graphics g, IEnumerable<PersonBox> Kaestchen)
        {
            // Boxes are drawn in sequence order, so later boxes and their lines paint over earlier
            // ones.
            foreach (PersonBox kaestchen in Kaestchen)
            {
                kaestchen.Paint(g, false);
                
                // Locked because the spouse line map may be changed elsewhere while it is being
                // enumerated here.
                lock (kaestchen.SpouseLines)
                    foreach (Line line in kaestchen.SpouseLines.Values)
                        line.Paint(g);
                
                if (kaestchen.SiblingsLine != null)
                {
                    kaestchen.SiblingsLine.Paint(g);
                    if (kaestchen.SiblingsLine.ParentsLine != null)
                        kaestchen.SiblingsLine.ParentsLine.Paint(g);
                }
            }
        }
        #endregion
        
        #region public Eigenschaften
        
        /// <summary>
        /// gibt den Rand um den Stammbaum im Bild in Pixeln an
        /// </summary>
        public int RandInPixel
        {
            get { return randInPixel; }
            // A new margin affects only images written afterwards; it defaults to the person box
            // height.
            set { randInPixel = value; }
        }
        #endregion
    }
}
