/*
 * Exercises the scanning input assistance form on the test database with pages taken from images
 * rather than from a scanner. open starts the host, builds the form with a TWAIN interface that
 * finds no source, and places it at a fixed source type, this instance's origin, number 3 and
 * index 2. page reaches the private display control, whose image stands for the current page.
 * stored queries the multimedia objects kept at one index of that place. The tests save a page,
 * step away and back, move it through the edit dialog and delete it, and replace a page at a used
 * place only after a Yes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Genea.ImExport;
using Genea.InputAssistance;
using Genea.Tests.Editor;
using Xunit;

namespace Genea.Tests.Charts
{
    /// <summary>
    /// The input assistance as MainForm builds it (with the TWAIN scanner interface): a page
    /// from a file is saved at its place, found again, moved and deleted.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class InputAssistanceTests
    {
        /// <summary>
        /// "Ort" plus the tick count modulo 100000000, so stored finds only the pages of this
        /// instance.
        /// </summary>
        private readonly string origin = "Ort" + DateTime.Now.Ticks % 100000000;

        private InputAssistanceForm open()
        {
            GeneaHost.Start(TestDatabase.Connection);
            var twain = new Genea.InputAssistance.Twain.Twain();
            InputAssistanceForm form = new InputAssistanceForm(twain);
            // Init comes before QuelleWaehlen, which has to report no source for the form to work
            // without scanning.
            twain.Init(form);
            // No TWAIN data source manager here: no source, and the form works on from files.
            form.ScannenMoeglich = twain.QuelleWaehlen();
            Assert.False(form.ScannenMoeglich);
            form.SourceType = "Taufbuch";
            form.SourceOrigin = origin;
            form.SourceNumber = 3;
            // Index 2 is where both tests save their first page.
            form.SourceIndex = 2;
            return form;
        }

        private static SeitenDarstellungsControl page(InputAssistanceForm Form)
        {
            return GeneaHost.Field<SeitenDarstellungsControl>(Form, "seitenDarstellungsControl");
        }

        private MultimediaObject[] stored(int Index)
        {
            // The query carries only the place; LoadSimilarMultimediaObjects returns the stored
            // objects that match it.
            MultimediaObject query = new MultimediaObject { SourceType = "Taufbuch", SourceOrigin = origin, SourceNumber = 3, SourceIndex = Index };
            return ImExportManager.Manager.LoadSimilarMultimediaObjects(query, TestDatabase.ImExporterId).ToArray();
        }

        [Fact]
        public void PageIsSavedAtItsPlaceFoundAgainMovedAndDeleted()
        {
            using (InputAssistanceForm form = open())
            {
                page(form).Bild = new Bitmap(60, 80);
                GeneaHost.Call(form, "buttonSpeichern_Click", null, EventArgs.Empty);
                // Exactly one object at index 2, keeping the image's 60 by 80 size.
                MultimediaObject saved = Assert.Single(stored(2));
                Assert.Equal(new Size(60, 80), saved.Image.Size);

                // Another place shows nothing; going back loads the stored page.
                form.SourceIndex = 1;
                // An empty index shows no image; going back reloads the stored page with the same
                // id.
                Assert.Null(page(form).Bild);
                form.SourceIndex = 2;
                Assert.Equal(saved.Id, form.FormData.Id);
                Assert.NotNull(page(form).Bild);

                // The move dialog starts on the current place; moved to page 5, the page leaves page 2.
                int shown = 0;
                // Fill reads the move dialog's index before changing it to 5, then the dialog is
                // closed with OK.
                GeneaHost.Answering(DialogResult.OK, () => form.buttonBearbeiten_Click(null, EventArgs.Empty),
                    dialog => { shown = ((BildVerschiebenDialog)dialog).SourceIndex; ((BildVerschiebenDialog)dialog).SourceIndex = 5; });
                // The dialog started at index 2; afterwards the page is gone from 2 and found once
                // at 5.
                Assert.Equal(2, shown);
                Assert.Empty(stored(2));
                Assert.Equal(new Size(60, 80), Assert.Single(stored(5)).Image.Size);

                // The delete is confirmed with Yes, which also resets FormData's id to zero.
                GeneaHost.Answering(DialogResult.Yes, () => GeneaHost.Call(form, "buttonLoeschen_Click", null, EventArgs.Empty));
                Assert.Empty(stored(5));
                Assert.Equal(0, form.FormData.Id);
            }
        }

        [Fact]
        public void SavingAtAPlaceInUseReplacesThePageOnlyWhenConfirmed()
        {
            using (InputAssistanceForm form = open())
            {
                page(form).Bild = new Bitmap(60, 80);
                GeneaHost.Call(form, "buttonSpeichern_Click", null, EventArgs.Empty);
                // The id of the first page, expected to survive the replacement.
                long id = Assert.Single(stored(2)).Id;

                // A second page from a file at the same place.
                typeof(InputAssistanceForm).GetField("currentId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, 0L);
                // With currentId reset to zero above, the new image counts as a second page for
                // the same place.
                page(form).Bild = new Bitmap(30, 40);
                // Answered No, the stored page keeps its 60 by 80 image.
                GeneaHost.Answering(DialogResult.No, () => GeneaHost.Call(form, "buttonSpeichern_Click", null, EventArgs.Empty));
                Assert.Equal(new Size(60, 80), Assert.Single(stored(2)).Image.Size);

                // Answered Yes, the stored page keeps its id and takes the 30 by 40 image.
                GeneaHost.Answering(DialogResult.Yes, () => GeneaHost.Call(form, "buttonSpeichern_Click", null, EventArgs.Empty));
                MultimediaObject replaced = Assert.Single(stored(2));
                Assert.Equal(id, replaced.Id);
                Assert.Equal(new Size(30, 40), replaced.Image.Size);
                // Removes the page so that no test data remains at this place.
                ImExportManager.Manager.DeleteMultimediaObject(id);
            }
        }
    }
}
