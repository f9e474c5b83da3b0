/*
 * Tests building family trees and editing them through the display control's actions, against the
 * shared test database. The constructor saves a three-generation family through the manager and
 * uses a per-instance tag as every surname, so that SQL counts find only this instance's rows. It
 * also adds births and marriages to the parents' and spouses' Events by hand, so the objects in
 * memory match what loading would give. create builds a FamilyTree, wraps it in a
 * GraphicalFamilyTree and pumps the message loop until the traversal's Finished event fires. Undo
 * and "follow" run in other threads, so waitFor polls for their result. The later tests drive
 * MainForm and answer its modal dialogs through a timer or GeneaHost.Answering.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Genea.AncestryCharts;
using Genea.AncestryCharts.Actions;
using Genea.AncestryCharts.Creation;
using Genea.AncestryCharts.Display;
using Genea.ImExport;
using Genea.ImExport.FuzzySearch;
using Genea.Input;
using Genea.Tests.Editor;
using Genea.Tools.Settings;
using Xunit;

namespace Genea.Tests.Charts
{
    /// <summary>
    /// A family filled through LibGenea (grandparents, father with two marriages, siblings and a
    /// half-sister), its tree built as Family tree > Create does and edited through the actions
    /// FamilyTreeDisplayControl runs.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class FamilyTreeTests
    {
        /// <summary>
        /// "T" plus the clock's ticks modulo 100000000; for example, ticks ending in 123456789 give
        /// "T23456789".
        /// </summary>
        private readonly string tag = "T" + DateTime.Now.Ticks % 100000000;
        private readonly Individual karl, anna, hans, erna, maria, berta, peter, paul, lisa;

        /// <summary>
        /// Karl and Anna (married 1925) are the parents of Hans and Erna; Hans has Peter and Paul
        /// with Maria (married 1955) and Lisa with Berta (married 1965). Parents are made before
        /// their children because make takes the parent objects.
        /// </summary>
        public FamilyTreeTests()
        {
            // The host must be started on the test database before the first save.
            GeneaHost.Start(TestDatabase.Connection);
            karl = make("Karl", Gender.Male, 1900, null, null);
            anna = make("Anna", Gender.Female, 1902, null, null);
            marry(karl, anna, 1925);
            hans = make("Hans", Gender.Male, 1930, karl, anna);
            erna = make("Erna", Gender.Female, 1932, karl, anna);
            maria = make("Maria", Gender.Female, 1931, null, null);
            berta = make("Berta", Gender.Female, 1935, null, null);
            marry(hans, maria, 1955);
            marry(hans, berta, 1965);
            peter = make("Peter", Gender.Male, 1957, hans, maria);
            paul = make("Paul", Gender.Male, 1960, hans, maria);
            lisa = make("Lisa", Gender.Female, 1967, hans, berta);
        }

        private Individual make(string Given, Gender Gender, int Year, Individual Father, Individual Mother)
        {
            Individual i = new Individual();
            i.Name = new IndividualName(tag, Given);
            i.Gender = Gender;
            // Only the year is known, so each birth date holds a year alone.
            i.DateOfBirth = new Date(Year);
            if (Father != null) i.Father = Father;
            if (Mother != null) i.Mother = Mother;
            // After the save, each birth carries an id, which is used below as its key in each
            // parent's Events.
            ImExportManager.Manager.SaveIndividualFallback(i, TestDatabase.ImExporterId);
            // The parents list the birth among their events, as when read from the database.
            foreach (Birth b in i.GetOwnBirths())
                foreach (Individual parent in new[] { Father, Mother }.Where(p => p != null))
                    parent.Events.Add(b.Id, b);
            return i;
        }

        private static void marry(Individual Husband, Individual Wife, int Year)
        {
            Marriage m = new Marriage();
            m.Husband = Husband;
            m.Wife = Wife;
            m.Date = new Date(Year);
            // The marriage is saved under the husband's id and added to both spouses' Events by
            // its id, as a loaded person would hold it.
            ImExportManager.Manager.SaveIndividualEvent(m, DataStores.Individuals, Husband.Id);
            Husband.Events.Add(m.Id, m);
            Wife.Events.Add(m.Id, m);
        }

        /// <summary>The defaults of CreateFamilyTreeDialog.</summary>
        private static ElementOptions defaults(bool Spouses)
        {
            // Spouses switches the spouse search and the search for children by other partners;
            // father, mother and main-family children are searched and traced either way.
            return new ElementOptions
            {
                SearchChildrenInOtherFamilies = Spouses, SearchSpouses = Spouses, SearchChildrenInMainFamily = true,
                TraceChildrenInMainFamily = true, SearchMother = true, TraceMother = true, SearchFather = true, TraceFather = true
            };
        }

        /// <summary>A Control shows the tree while it is built, as in the program.</summary>
        private static GraphicalFamilyTree create(Individual Root, ElementOptions Options, FamilyTreeDisplayControl Control = null)
        {
            // "test" is the tree's name, which a later test checks as the print document's name.
            FamilyTree tree = new FamilyTree("test", Root, Options);
            GraphicalFamilyTree graphical = new GraphicalFamilyTree(tree);
            // The control gets the graphical tree before Create, so it shows the tree while it
            // grows.
            if (Control != null)
                Control.FamilyTree = graphical;
            StandardTraversion traversion = new StandardTraversion(tree);
            ManualResetEvent finished = new ManualResetEvent(false);
            traversion.Finished += delegate { finished.Set(); };
            tree.Create(traversion);
            // Up to 300 waits of 100 ms each, 30 s in all; DoEvents between the waits lets the UI
            // thread process messages, including dialogs opened while the tree is built.
            for (int i = 0; i < 300 && !finished.WaitOne(100); i++)
                Application.DoEvents();
            // Fails the test if building did not finish within that time.
            Assert.True(finished.WaitOne(0));
            return graphical;
        }

        /// <summary>Traversions of undo and "follow" run in their own thread.</summary>
        private static void waitFor(Func<bool> Condition)
        {
            // Polls up to 100 times at 100 ms, then sleeps 300 ms more before the final check, so
            // that work still running when the condition first holds can end.
            for (int i = 0; i < 100 && !Condition(); i++)
                Thread.Sleep(100);
            Thread.Sleep(300);
            Assert.True(Condition());
        }

        private static object run(FamilyTreeDisplayControl Control, AncestryCharts.Actions.Action Action)
        {
            // Actions go through the control rather than being executed directly, so they land on
            // its undo list, as the undo counts in later tests show.
            return GeneaHost.Call(Control, "aktionAusfuehren", Action);
        }

        [Fact]
        public void TreeShowsEveryRelativeWithTheirLinesAndNoBoxesOverlap()
        {
            // With spouses on, all nine persons of the family get a box.
            GraphicalFamilyTree g = create(peter, defaults(true));
            Func<Individual, PersonBox> box = i => g.GetPersonBox(i.Id);

            Assert.Equal(9, g.PersonBoxesCount);
            Assert.True(box(peter).IsOriginatingPerson);
            SpouseLine parents = box(peter).SpouseLineOfParents;
            Assert.Same(box(hans), parents.FatherBox);
            Assert.Same(box(maria), parents.MotherBox);
            Assert.Equal(1955, parents.Marriage.Date.Year);
            Assert.Same(box(peter).SiblingsLine, box(paul).SiblingsLine);
            // The half-sister hangs from the second marriage, the father from his parents.
            Assert.Same(box(berta), box(lisa).SpouseLineOfParents.MotherBox);
            Assert.Same(box(hans), box(lisa).SpouseLineOfParents.FatherBox);
            Assert.Same(box(karl), box(hans).SpouseLineOfParents.FatherBox);
            Assert.Same(box(anna), box(hans).SpouseLineOfParents.MotherBox);
            Assert.Contains(box(erna), box(hans).SiblingsLine.PersonBoxes);
            // Generations stack downwards: the grandfather above the father, the father above
            // Peter.
            Assert.True(box(karl).Top < box(hans).Top && box(hans).Top < box(peter).Top);

            // Boxes on the same row must be at least a box width plus the spacing apart; for
            // example, with a Width of 100 and a spacing of 20, Left values on one row must differ
            // by 120 or more.
            foreach (PersonBox a in g.PersonBoxes)
                foreach (PersonBox b in g.PersonBoxes.Where(b => b != a && b.Top == a.Top))
                    Assert.True(Math.Abs(a.Left - b.Left) >= PersonBox.Width + g.PersonBoxDistanceVertical, a.Person + " / " + b.Person);
        }

        /// <summary>
        /// The grandparents, an aunt, a sibling, a half-sister and her mother (a second wife off the line) of the
        /// starting person, the wife of a starting person whose parents are not in the tree, and a child of the
        /// starting person (with and without children of its own).
        /// </summary>
        [Fact]
        public void RemoveAnAncestorOrSiblingIsUndoneAndRedone()
        {
            // The starting person, the removed person and the person whose parents' line shows it back in place.
            foreach (var (root, gone, below) in new[] { (peter, karl, hans), (peter, anna, hans), (peter, erna, erna),
                (peter, paul, paul), (peter, lisa, lisa), (peter, berta, lisa), (hans, maria, peter),
                (hans, lisa, lisa), (karl, hans, hans) })
            {
                // A fresh tree is built on each pass, since the removal changes it; for (peter,
                // erna, erna), Erna herself comes back and must hang from Karl and Anna again.
                GraphicalFamilyTree g = create(root, defaults(true));
                FamilyTreeDisplayControl control = new FamilyTreeDisplayControl();
                control.FamilyTree = g;
                // The selected box is the one the remove command acts on.
                g.SelectedBox = g.GetPersonBox(gone.Id);
                // Yes confirms the removal prompt.
                GeneaHost.Answering(DialogResult.Yes, () => GeneaHost.Call(control, "menuItemEntfernen_Click", null, EventArgs.Empty));
                Assert.False(g.ContainsPerson(gone.Id));

                // Undo rebuilds the tree in its own thread, so the check waits; redo is checked at
                // once.
                control.LetzteAktionRueckgaengig();
                waitFor(() => g.ContainsPerson(gone.Id));
                // For (peter, karl, hans), Karl's return must give Hans's parents' line Karl as
                // its father box again.
                Assert.Same(g.GetPersonBox(below.Father.Id), g.GetPersonBox(below.Id).SpouseLineOfParents.FatherBox);
                Assert.Same(g.GetPersonBox(below.Mother.Id), g.GetPersonBox(below.Id).SpouseLineOfParents.MotherBox);

                control.LetzteAktionWiederherstellen();
                Assert.False(g.ContainsPerson(gone.Id));
            }
        }

        [Fact]
        public void PartnerMotherAndChildAreAddedBesideTheirRelativesAndUndone()
        {
            // Eva, Olga and Tom exist only in the database until an action adds them to the tree.
            Individual eva = make("Eva", Gender.Female, 1959, null, null);
            Individual olga = make("Olga", Gender.Female, 1905, null, null);
            Individual tom = make("Tom", Gender.Male, 1985, null, null);
            GraphicalFamilyTree g = create(peter, defaults(true));
            FamilyTreeDisplayControl control = new FamilyTreeDisplayControl();
            control.FamilyTree = g;
            PersonBox peterBox = g.GetPersonBox(peter.Id), mariaBox = g.GetPersonBox(maria.Id);

            // Peter is male, so the new couple line has him as father box and Eva beside him on
            // his row.
            run(control, new AddSpouseAction(peterBox.Person, eva, g.FamilyTree));
            SpouseLine couple = peterBox.SpouseLines[eva.Id];
            Assert.Same(peterBox, couple.FatherBox);
            Assert.Same(g.GetPersonBox(eva.Id), couple.MotherBox);
            Assert.Equal(peterBox.Top, g.GetPersonBox(eva.Id).Top);

            // Olga becomes Maria's mother and is placed above her.
            run(control, new SetMotherAction(mariaBox.Person, olga, g.FamilyTree));
            Assert.Same(g.GetPersonBox(olga.Id), mariaBox.SpouseLineOfParents.MotherBox);
            Assert.True(g.GetPersonBox(olga.Id).Top < mariaBox.Top);

            run(control, new AddChildAction(peterBox.Person, tom, g.FamilyTree));
            Assert.Same(peterBox, g.GetPersonBox(tom.Id).SpouseLineOfParents.FatherBox);

            // Three undos reverse the three actions in reverse order, leaving none to undo and
            // three to redo.
            control.LetzteAktionRueckgaengig();
            control.LetzteAktionRueckgaengig();
            control.LetzteAktionRueckgaengig();
            Assert.False(g.ContainsPerson(tom.Id) || g.ContainsPerson(olga.Id) || g.ContainsPerson(eva.Id));
            Assert.Equal(0, control.AnzahlRueckgaengigAktionen);
            Assert.Equal(3, control.AnzahlWiederherstellenAktionen);
        }

        /// <summary>A new parent takes the old one's place in the tree; undo puts back the parent the database had.</summary>
        [Fact]
        public void SettingAParentIsUndoneAndRedone()
        {
            Individual otto = make("Otto", Gender.Male, 1900, null, null);
            // An occupation without a date, as a GEDCOM OCCU is read, among the old mother's events.
            ChangeOccupation job = new ChangeOccupation() { Individual = maria, Occupation = "Farmer" };
            // Saved on Maria's id and added to her events, so the mother being replaced has a
            // dateless event besides her births.
            ImExportManager.Manager.SaveIndividualEvent(job, DataStores.Individuals, maria.Id);
            maria.Events.Add(job.Id, job);
            GraphicalFamilyTree g = create(peter, defaults(true));
            FamilyTreeDisplayControl control = new FamilyTreeDisplayControl();
            control.FamilyTree = g;

            // Otto starts without children.
            Assert.Empty(otto.Children);
            run(control, new SetFatherAction(g.GetPersonBox(erna.Id).Person, otto, g.FamilyTree));
            Assert.Same(g.GetPersonBox(otto.Id), g.GetPersonBox(erna.Id).SpouseLineOfParents.FatherBox);
            // Paul's box hangs from his father only, though his mother is in the tree.
            run(control, new SetMotherAction(g.GetPersonBox(paul.Id).Person, berta, g.FamilyTree));
            Assert.Same(g.GetPersonBox(berta.Id), g.GetPersonBox(paul.Id).SpouseLineOfParents.MotherBox);
            // The new parents' loaded events hold the births, so their next trees show the children.
            Assert.Equal(new[] { erna }, otto.Children);
            Assert.Contains(paul, berta.Children);
            Assert.DoesNotContain(paul, maria.Children);

            // The first undo reverses the mother change, the second the father change.
            control.LetzteAktionRueckgaengig();
            control.LetzteAktionRueckgaengig();
            Assert.Equal(maria, paul.Mother);
            Assert.Same(g.GetPersonBox(maria.Id), g.GetPersonBox(paul.Id).SpouseLineOfParents.MotherBox);
            Assert.Same(g.GetPersonBox(karl.Id), g.GetPersonBox(erna.Id).SpouseLineOfParents.FatherBox);
            Assert.Empty(otto.Children);
            Assert.Contains(erna, karl.Children);
            Assert.Contains(paul, maria.Children);

            // Redo repeats the action undone last, the father change, so Otto is Erna's father
            // again and Karl loses her.
            control.LetzteAktionWiederherstellen();
            Assert.Same(g.GetPersonBox(otto.Id), g.GetPersonBox(erna.Id).SpouseLineOfParents.FatherBox);
            Assert.Equal(new[] { erna }, otto.Children);
            Assert.DoesNotContain(erna, karl.Children);
        }

        /// <summary>Counts the events of type Type of Person in the database, with the father or mother given, if any.</summary>
        private long events(string Type, Individual Person, string Parent = "father_id", Individual Relative = null)
        {
            // Joins each event to the search names of its person and, through the column named by
            // Parent, of that parent; the LEFT JOIN keeps events without that parent.
            OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) FROM events e JOIN indi_search p ON p.id = e.person_id LEFT JOIN indi_search r ON r.id = e." +
                Parent + " WHERE e.type = ? AND p.name LIKE ? AND COALESCE(r.name, '') LIKE ?", TestDatabase.Connection.OdbcConnection);
            // The patterns match names ending in the given name, a space and the tag, such as
            // "%Rita T23456789". Without a Relative the third pattern is empty, and COALESCE turns
            // a missing parent into '', so only events lacking that parent count.
            foreach (string arg in new[] { Type, "%" + Person.Name.Given + " " + tag, Relative == null ? "" : "%" + Relative.Name.Given + " " + tag })
                cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, arg);
            return Convert.ToInt64(cmd.ExecuteScalar());
        }

        /// <summary>A new child of the second wife gets the starting person as father; undo takes him back in tree and database.</summary>
        [Fact]
        public void FatherSetOnAChildOfTheStartingPersonIsUndoneAndRedone()
        {
            Individual rita = make("Rita", Gender.Female, 1968, null, null);
            GraphicalFamilyTree g = create(hans, defaults(true));
            FamilyTreeDisplayControl control = new FamilyTreeDisplayControl();
            control.FamilyTree = g;
            // Rita joins as Berta's child, then gets Hans as her father.
            run(control, new AddChildAction(g.GetPersonBox(berta.Id).Person, rita, g.FamilyTree));
            run(control, new SetFatherAction(g.GetPersonBox(rita.Id).Person, hans, g.FamilyTree));

            // Undo takes off the father only: Rita still hangs from Berta and has exactly one
            // birth without a father in the database.
            control.LetzteAktionRueckgaengig();
            Assert.Null(g.GetPersonBox(rita.Id).SpouseLineOfParents.FatherBox);
            Assert.Same(g.GetPersonBox(berta.Id), g.GetPersonBox(rita.Id).SpouseLineOfParents.MotherBox);
            Assert.Equal(1, events("Birth", rita));

            // Redo puts Hans back on that same birth, so there is still one.
            control.LetzteAktionWiederherstellen();
            Assert.Same(g.GetPersonBox(hans.Id), g.GetPersonBox(rita.Id).SpouseLineOfParents.FatherBox);
            Assert.Equal(1, events("Birth", rita, "father_id", hans));

            // A child of the starting person gets a new father and stays below its mother.
            Individual otto = make("Otto", Gender.Male, 1930, null, null);
            // Peter's father changes from Hans to Otto while Peter stays under Maria; undo and
            // redo switch the father on his one birth back and forth.
            run(control, new SetFatherAction(g.GetPersonBox(peter.Id).Person, otto, g.FamilyTree));
            Assert.Same(g.GetPersonBox(otto.Id), g.GetPersonBox(peter.Id).SpouseLineOfParents.FatherBox);
            Assert.Same(g.GetPersonBox(maria.Id), g.GetPersonBox(peter.Id).SpouseLineOfParents.MotherBox);
            Assert.Equal(1, events("Birth", peter, "father_id", otto));

            control.LetzteAktionRueckgaengig();
            Assert.Same(g.GetPersonBox(hans.Id), g.GetPersonBox(peter.Id).SpouseLineOfParents.FatherBox);
            Assert.Equal(1, events("Birth", peter, "father_id", hans));
            control.LetzteAktionWiederherstellen();
            Assert.Same(g.GetPersonBox(otto.Id), g.GetPersonBox(peter.Id).SpouseLineOfParents.FatherBox);
            Assert.Equal(1, events("Birth", peter, "father_id", otto));
        }

        /// <summary>The parent goes onto the child's own birth; undo takes the parent off it again.</summary>
        [Fact]
        public void AddedChildKeepsItsOneBirth()
        {
            Individual rita = make("Rita", Gender.Female, 1968, null, null);
            GraphicalFamilyTree g = create(hans, defaults(true));
            FamilyTreeDisplayControl control = new FamilyTreeDisplayControl();
            control.FamilyTree = g;
            run(control, new AddChildAction(g.GetPersonBox(berta.Id).Person, rita, g.FamilyTree));
            // One birth with Berta as mother and none without a mother: the child's existing birth
            // gained the mother, and no second birth was stored.
            Assert.Equal(1, events("Birth", rita, "mother_id", berta));
            Assert.Equal(0, events("Birth", rita, "mother_id"));

            control.LetzteAktionRueckgaengig();
            // After undo, the single birth has no mother again.
            Assert.Equal(1, events("Birth", rita, "mother_id"));

            // A parent of unknown gender whose child names it as father is put on the father's
            // side; undo takes it off there and keeps the mother.
            Individual kim = make("Kim", Gender.Unknown, 1940, null, null);
            // Ute names Kim as her father, which puts Kim on the father's side despite the unknown
            // gender.
            make("Ute", Gender.Female, 1962, kim, null);
            // Tina already has Berta as her mother.
            Individual tina = make("Tina", Gender.Female, 1970, null, berta);
            g = create(kim, defaults(true));
            control.FamilyTree = g;
            // Adding Tina as Kim's child writes Kim into her birth's father column; undo clears it
            // and leaves Berta.
            run(control, new AddChildAction(g.GetPersonBox(kim.Id).Person, tina, g.FamilyTree));
            Assert.Equal(1, events("Birth", tina, "father_id", kim));
            control.LetzteAktionRueckgaengig();
            Assert.Equal(1, events("Birth", tina, "mother_id", berta));
            Assert.Equal(0, events("Birth", tina, "father_id", kim));
        }

        /// <summary>Each undo of an edit takes the added occupation back out of person and database; each redo adds it once.</summary>
        [Fact]
        public void EditOfAPersonIsUndoneAndRedone()
        {
            GraphicalFamilyTree g = create(peter, defaults(true));
            FamilyTreeDisplayControl control = new FamilyTreeDisplayControl();
            control.FamilyTree = g;
            // Edit… hands the dialog a clone with the person's id.
            Individual edited = paul.CloneGeneric();
            // The clone gets Paul's id so the action edits Paul.
            edited.Id = paul.Id;
            edited.Occupation = "Smith";
            run(control, new ChangePersonalDataAction(g.GetPersonBox(paul.Id).Person, g.FamilyTree, edited));

            // Three undo and redo rounds: after each undo the occupation is empty in memory and no
            // ChangeOccupation event is in the database.
            for (int i = 0; i < 3; i++)
            {
                control.LetzteAktionRueckgaengig();
                Assert.Equal("", paul.Occupation);
                Assert.Equal(0, events("ChangeOccupation", paul));
                control.LetzteAktionWiederherstellen();
            }
            // After the last redo the occupation is back and stored once, so repeated redos add no
            // duplicates.
            Assert.Equal("Smith", paul.Occupation);
            Assert.Equal(1, events("ChangeOccupation", paul));
        }

        /// <summary>The son's father is refused as partner of a grandchild.</summary>
        [Fact]
        public void PartnerOfAnotherGenerationIsRefused()
        {
            GraphicalFamilyTree g = create(hans, defaults(true));
            FamilyTreeDisplayControl control = new FamilyTreeDisplayControl();
            control.FamilyTree = g;
            // Lisa is selected, and the partner offered below is Karl, her grandfather.
            g.SelectedBox = g.GetPersonBox(lisa.Id);
            List<string> titles = new List<string>();
            // The menu command opens modal dialogs that block the call; a timer ticking every 300
            // ms inside their message loop answers them.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += delegate
            {
                // In the person dialog, Karl is added to the list and selected; any other modal
                // form's title is recorded; every form is closed with OK.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (form is SelectPersonDialog)
                        GeneaHost.Field<ListView>(form, "listViewPersonen").Items.Add((ListViewItem)GeneaHost.Call(form, "personToListViewItem", karl)).Selected = true;
                    else
                        titles.Add(form.Text);
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            GeneaHost.Call(control, "menuItemBeziehungenPartnerHinzufuegen_Click", null, EventArgs.Empty);
            timer.Dispose();
            // Only the refusal message appeared, and no action reached the undo list.
            Assert.Equal(new[] { GeneaHost.Message("CantSetAsPartnerTitle") }, titles);
            Assert.Equal(0, control.AnzahlRueckgaengigAktionen);
        }

        [Fact]
        public void FollowingSpousesAddsBothWivesAndTheirChildren()
        {
            // Without the spouse search, neither wife is in Hans's tree.
            GraphicalFamilyTree g = create(hans, defaults(false));
            Assert.False(g.ContainsPerson(maria.Id) || g.ContainsPerson(berta.Id));
            FamilyTreeDisplayControl control = new FamilyTreeDisplayControl();
            control.FamilyTree = g;

            // The trace action follows the spouses in another thread, so the test waits for both
            // wives and Lisa.
            run(control, new TraceFamilyTreeSpousesAction(g.GetPersonBox(hans.Id).Person, g.FamilyTree));
            waitFor(() => g.ContainsPerson(maria.Id) && g.ContainsPerson(berta.Id) && g.ContainsPerson(lisa.Id));
            Assert.Same(g.GetPersonBox(berta.Id), g.GetPersonBox(hans.Id).SpouseLines[berta.Id].MotherBox);
        }

        /// <summary>A man married twice, his tree seen from him and from a child of the second marriage.</summary>
        [Fact]
        public void BothMarriagesAreDrawnApartWithTheirChildrenUnderTheirOwnLine()
        {
            // Checked once from Hans and once from Lisa.
            foreach (Individual root in new[] { hans, lisa })
            {
                GraphicalFamilyTree g = create(root, defaults(true));
                PersonBox man = g.GetPersonBox(hans.Id);
                // No box stands between him and either wife.
                foreach (PersonBox wife in new[] { g.GetPersonBox(maria.Id), g.GetPersonBox(berta.Id) })
                    Assert.DoesNotContain(g.PersonBoxes, b => b.Top == man.Top && Math.Min(man.Left, wife.Left) < b.Left && b.Left < Math.Max(man.Left, wife.Left));
                // Each marriage's children hang from a bar of their own.
                Assert.False(g.GetPersonBox(peter.Id).SiblingsLine.Area.IntersectsWith(g.GetPersonBox(lisa.Id).SiblingsLine.Area));
            }
        }

        /// <summary>
        /// Printing under Mono draws every page on one Graphics, the preview each on a new one: each printed page
        /// of a tree spanning several pages is the page the preview shows.
        /// </summary>
        [Fact]
        public void EveryPrintedPageIsThePageOfThePreview()
        {
            GraphicalFamilyTree g = create(peter, defaults(true));
            // The same font is used for names, box text and guide lines.
            System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 12);
            g.PersonBoxDisplayOptions = new PersonBoxDisplayOptions { ShowName = true, NameFont = font, TextFont = font };
            // Two printers with equal settings: one draws the printed pages, the other the
            // preview.
            Func<FamilyTreePrinter> printer = () => new FamilyTreePrinter { HilfslinienZeichnen = true,
                HilfslinienSchriftart = font, HilfslinienFarbe = System.Drawing.Color.Red };
            FamilyTreePrinter print = printer(), preview = printer();
            // Clears the graphics, makes a page event with 20-pixel margins inside 400 by 300 and
            // calls ZeichneAlles; the Clear keeps the previous page off the reused printer
            // graphics.
            Func<FamilyTreePrinter, System.Drawing.Graphics, System.Drawing.Printing.PrintPageEventArgs> page = (p, graphics) =>
            {
                graphics.Clear(System.Drawing.Color.White);
                var e = new System.Drawing.Printing.PrintPageEventArgs(graphics, new System.Drawing.Rectangle(20, 20, 360, 260), new System.Drawing.Rectangle(0, 0, 400, 300), null);
                GeneaHost.Call(p, "ZeichneAlles", g, e);
                return e;
            };
            // The PNG bytes of a bitmap, so two pages are compared byte by byte.
            Func<System.Drawing.Bitmap, byte[]> png = bitmap =>
            {
                var stream = new System.IO.MemoryStream();
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            };
            // One bitmap and Graphics serve every printed page; each preview page gets a new pair.
            using (var printed = new System.Drawing.Bitmap(400, 300))
            using (var printerGraphics = System.Drawing.Graphics.FromImage(printed))
            {
                int pages = 0;
                // pages++ runs after each drawn page, so it ends as the page count; the loop stops
                // when the printer reports no more pages.
                for (bool more = true; more; pages++)
                    using (var shown = new System.Drawing.Bitmap(400, 300))
                    using (var previewGraphics = System.Drawing.Graphics.FromImage(shown))
                    {
                        more = page(print, printerGraphics).HasMorePages;
                        page(preview, previewGraphics);
                        Assert.Equal(png(shown), png(printed));
                    }
                // More than 2 pages ensures that later pages on the reused graphics were compared
                // too.
                Assert.True(pages > 2);
            }
        }

        /// <summary>
        /// Each option of the create dialog switched on in turn for Hans's tree, shown while it is built as Family
        /// tree > Create does: traced spouses bring their children by others (Berta's son Rudi), guessing missing
        /// relations asks for each unknown parent of a traced person (Karl's and Anna's), and the persons keep the
        /// options for following them later (a restricted search down to the grandparents).
        /// </summary>
        [Fact]
        public void EveryCreateOptionBuildsTheTree()
        {
            // Rudi is Berta's son without a father, reachable only when Berta is traced as a
            // spouse.
            Individual rudi = make("Rudi", Gender.Male, 1962, null, berta);
            // Each option is switched on alone, on top of the defaults.
            foreach (string option in new[] { "TraceChildrenInOtherFamilies", "TraceSpouses", "GuessMissingRelations", "RestrictSearch" })
            {
                object options = defaults(true);
                typeof(ElementOptions).GetProperty(option).SetValue(options, true);
                GraphicalFamilyTree g = null;
                // Cancel answers every box; titles collects them.
                List<string> titles = GeneaHost.Answering(DialogResult.Cancel, () => g = create(hans, (ElementOptions)options, new FamilyTreeDisplayControl()));
                // With TraceSpouses, Rudi makes a tenth box.
                Assert.Equal(option == "TraceSpouses" ? 10 : 9, g.PersonBoxesCount);
                Assert.Equal(option == "TraceSpouses", g.ContainsPerson(rudi.Id));
                // Guessing asks four times, for the unknown father and mother of Karl and of Anna.
                Assert.Equal(option == "GuessMissingRelations" ? 4 : 0, titles.Count);
                // The option is kept on the starting person's options, and RestrictSearch reaches
                // Karl as well.
                Assert.True((bool)typeof(ElementOptions).GetProperty(option).GetValue(g.FamilyTree.Ausgangsperson.ElementOptions));
                Assert.Equal(option == "RestrictSearch", g.GetPersonBox(karl.Id).Person.ElementOptions.RestrictSearch);
            }

            // The person chosen for Karl's unknown father (the first asked for) becomes his father, above him.
            Individual otto = make("Otto", Gender.Male, 1870, null, null);
            ElementOptions guess = defaults(true);
            guess.GuessMissingRelations = true;
            bool chosen = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            // The first dialog that lists Otto gets him selected and answers OK; every dialog
            // after that is cancelled. A dialog that does not yet list him stays open until a
            // later tick.
            timer.Tick += delegate
            {
                foreach (SelectPersonDialog dialog in Application.OpenForms.OfType<SelectPersonDialog>().ToList())
                {
                    ListViewItem item = GeneaHost.Field<ListView>(dialog, "listViewPersonen").Items.Cast<ListViewItem>()
                        .FirstOrDefault(i => ((SearchResult<Individual>)i.Tag).FoundObject.Id == otto.Id);
                    if (chosen || item != null)
                    {
                        if (!chosen) item.Selected = true;
                        dialog.DialogResult = chosen ? DialogResult.Cancel : DialogResult.OK;
                        chosen = true;
                    }
                }
            };
            timer.Start();
            GraphicalFamilyTree tree = create(peter, guess, new FamilyTreeDisplayControl());
            timer.Dispose();
            // Karl's father is now Otto in memory and in the tree.
            Assert.Equal(otto.Id, karl.Father.Id);
            Assert.Same(tree.GetPersonBox(otto.Id), tree.GetPersonBox(karl.Id).SpouseLineOfParents.FatherBox);

            // Parents switched off in the dialog stay off in the options it gives: Hans's tree has neither parent.
            ElementOptions noParents = defaults(true);
            // All four parent flags are switched off.
            noParents.SearchFather = noParents.TraceFather = noParents.SearchMother = noParents.TraceMother = false;
            // The dialog receives the options and gives them back, and the tree is built from what
            // it returns.
            using (CreateFamilyTreeDialog dialog = new CreateFamilyTreeDialog { ElementOptions = noParents })
                tree = create(hans, dialog.ElementOptions);
            Assert.False(tree.ContainsPerson(karl.Id) || tree.ContainsPerson(anna.Id));
        }

        /// <summary>Genea's main window showing Peter's tree, as Family tree > Create leaves it.</summary>
        private MainForm shown(out GraphicalFamilyTree Tree)
        {
            // The form is shown first so its control displays the tree as it is built; its finish
            // handler is called by hand to reach the state Create leaves.
            MainForm form = new MainForm();
            form.Show();
            Tree = create(peter, defaults(true), GeneaHost.Field<FamilyTreeDisplayControl>(form, "stammbaumDarstellungsControl"));
            GeneaHost.Call(form, "traversionCreate_TraversionBeendet", null, EventArgs.Empty);
            return form;
        }

        [Fact]
        public void DisplayOptionsOfTheWorkspaceRedrawTheTreeAndAreStored()
        {
            using (MainForm form = shown(out GraphicalFamilyTree g))
            {
                bool redrawn = false;
                g.PersonBoxDisplayOptionsChanged += delegate { redrawn = true; };
                CheckBox occupation = GeneaHost.Field<CheckBox>(GeneaHost.Field<PersonBoxDisplayOptionsControl>(form, "stammbaumDarstellungOptionenAuswahlControl"), "checkBoxBeruf");
                // Toggling the occupation check box must raise the tree's options event.
                occupation.Checked = !occupation.Checked;
                Assert.True(redrawn);
                Assert.Equal(occupation.Checked, g.GetPersonBox(peter.Id).PersonBoxDisplayOptions.ShowOccupation);
                // A new Settings object read from the settings file in GeneaHost.Dir sees the
                // stored default options.
                Settings stored = new Settings(Path.Combine(GeneaHost.Dir, "settings"));
                Assert.Equal(occupation.Checked, ((PersonBoxDisplayOptions)stored.GetSetting(SettingsPaths.DefaultDisplayOptions, (object)null)).ShowOccupation);
                form.Close();
            }
        }

        /// <summary>The file dialog opens on the folder saved before; the name typed there decides the format, remembered for next time.</summary>
        [Fact]
        public void TreeIsSavedAsImageInTheChosenFormat()
        {
            // The tag keeps the file name unique to this instance.
            string file = Path.Combine(GeneaHost.Dir, tag + ".jpg");
            // The file dialog opens on this folder.
            EntryPoint.Settings.PutSetting(SettingsPaths.FamilyTreeImageLocation, GeneaHost.Dir);
            using (MainForm form = shown(out GraphicalFamilyTree g))
            {
                // The callback types the file name into the dialog's editable combo box and
                // presses its accept button.
                GeneaHost.Answering(DialogResult.OK, () => GeneaHost.Call(form, "menuItemStammbaumSpeichernBild_Click", null, EventArgs.Empty), dialog =>
                {
                    dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.GetFileName(file);
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(file))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
                    // The image width is the drawing width plus twice the box height; for example,
                    // a 1000-pixel drawing with 40-pixel boxes gives 1080.
                    Assert.Equal(g.DrawingAreaSize.Width + 2 * PersonBox.Height, image.Width);
                }
                // The format typed in the name is remembered as the image format setting.
                Assert.Equal(".jpg", EntryPoint.Settings.GetSetting<string>(SettingsPaths.FamilyTreeImageFormat, ""));
                form.Close();
            }
        }

        /// <summary>The previewed document has the tree's pages and the overview sheet after them.</summary>
        [Fact]
        public void PrintPreviewShowsTheTree()
        {
            using (MainForm form = shown(out GraphicalFamilyTree g))
            {
                PrintDocument document = null;
                PreviewPrintController pages = new PreviewPrintController();
                // The callback captures the preview dialog's document.
                List<string> titles = GeneaHost.Answering(DialogResult.OK, () => GeneaHost.Call(form, "menuItemStammbaumDruckvorschau_Click", null, EventArgs.Empty),
                    dialog => document = ((PrintPreviewDialog)dialog).Document);
                Assert.Single(titles);
                Assert.Equal(g.Name, document.DocumentName);
                // A PreviewPrintController renders the pages into memory, so they can be counted
                // without a printer.
                document.PrintController = pages;
                document.Print();
                // At least the tree's page plus the overview sheet.
                Assert.True(pages.GetPreviewPageInfo().Length >= 2);
                form.Close();
            }
        }

        [Fact]
        public void TreeIsRemovedFromViewOnlyWhenConfirmed()
        {
            using (MainForm form = shown(out GraphicalFamilyTree g))
            {
                FamilyTreeDisplayControl control = GeneaHost.Field<FamilyTreeDisplayControl>(form, "stammbaumDarstellungsControl");
                // No keeps the tree in view.
                GeneaHost.Answering(DialogResult.No, () => GeneaHost.Call(form, "menuItemStammbaumEntfernen_Click", null, EventArgs.Empty));
                Assert.Same(g, control.FamilyTree);
                Assert.Equal(new[] { GeneaHost.Message("DeleteFamilyTreeTitle") },
                    GeneaHost.Answering(DialogResult.Yes, () => GeneaHost.Call(form, "menuItemStammbaumEntfernen_Click", null, EventArgs.Empty)));
                Assert.Null(control.FamilyTree);
                // With no tree left, the save menu item is disabled.
                Assert.False(GeneaHost.Field<MenuItem>(form, "menuItemStammbaumSpeichern").Enabled);
                form.Close();
            }
        }

        /// <summary>The export dialog offers the tree's persons; the file written holds each of them once.</summary>
        [Fact]
        public void TreeIsSavedAsGedcom()
        {
            string file = Path.Combine(GeneaHost.Dir, tag + ".ged");
            using (MainForm form = shown(out GraphicalFamilyTree g))
            {
                List<string> titles = GeneaHost.Answering(DialogResult.OK, () => GeneaHost.Call(form, "menuItemStammbaumSpeichernGEDCOM_Click", null, EventArgs.Empty),
                    dialog => { if (dialog is ExportDataDialog) ((ExportDataDialog)dialog).Filename = file; });
                Assert.Equal(GeneaHost.Message("ExportDataFinishedTitle"), titles.Last());
                string text = File.ReadAllText(file);
                // Nine INDI records, one per person in the tree; Multiline lets ^ match at each
                // line start.
                Assert.Equal(9, Regex.Matches(text, @"^0 @\w+@ INDI", RegexOptions.Multiline).Count);
                // Each person's GIVN line must appear, ending in CRLF.
                Assert.All(g.FamilyTree.Individuals, i => Assert.Contains("2 GIVN " + i.Name.Given + "\r\n", text));
                form.Close();
            }
        }
    }
}
