/*
 * Drives the data entry dialogs against the shared test database by invoking their private OK
 * handler through reflection, letting GeneaHost answer every message box, and then checks the
 * stored rows with direct SQL counts. Each test first calls GeneaHost.Start so that EntryPoint
 * holds the test connection. The helpers person and enter create a person or an event through the
 * real dialogs. Every number a test writes begins with the per-instance tag, so queries can pick
 * out this test's rows among the other data in the shared database. The tests cover parents, each
 * event type, combined entries, duplicate numbers, refused input, cancel confirmation, fuzzy
 * search with edit and delete, page links of the input assistance, and browsing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Genea.ImExport;
using Genea.Input;
using Genea.Tests.Editor;
using Genea.Tools.Settings;
using Xunit;

namespace Genea.Tests.DataEntry
{
    /// <summary>
    /// The data entry jobs through the dialogs' own OK handler (canSave, save) on the test database.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class DataEntryTests
    {
        /// <summary>
        /// "DE" plus the tick count modulo 100000000, so at most eight digits follow the prefix;
        /// ticks ending in 0000012345 give "DE12345". xUnit builds a new instance for each test, so
        /// each test gets its own tag.
        /// </summary>
        private readonly string tag = "DE" + DateTime.Now.Ticks % 100000000;

        /// <summary>
        /// Runs Sql as a scalar command on the test database's ODBC connection and returns the
        /// first column of the first row as a long. It also serves for SELECT id and for INSERT or
        /// DELETE, where the result is ignored.
        /// </summary>
        private static long count(string Sql, params object[] Args)
        {
            OdbcCommand cmd = new OdbcCommand(Sql, TestDatabase.Connection.OdbcConnection);
            // ODBC binds ? placeholders by position, so the names only need to differ: the
            // arguments become p0, p1, and so on, in the order of the question marks.
            foreach (object arg in Args)
                cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, arg);
            // A statement with no result set makes ExecuteScalar return null, which
            // Convert.ToInt64 turns into 0.
            return Convert.ToInt64(cmd.ExecuteScalar());
        }

        /// <summary>Clicks OK as the user does; returns the titles of the message boxes it shows.</summary>
        private static List<string> ok(DataDialog Dialog, DialogResult Answer = DialogResult.OK)
        {
            // The handler is looked up on the DataDialog base, so the same call works for every
            // person and event dialog; it gets a null sender.
            MethodInfo click = typeof(DataDialog).GetMethod("buttonOk_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            // Answering closes each modal box the click opens with Answer, so an empty list means
            // the save went through without a question.
            return GeneaHost.Answering(Answer, () =>
            {
                // Unwrapping lets tests assert on the handler's own exception, such as the
                // InvalidOperationException of a birth without a person.
                try { click.Invoke(Dialog, new object[] { null, EventArgs.Empty }); }
                catch (TargetInvocationException ex) { throw ex.InnerException; }
            });
        }

        /// <summary>
        /// Enters a new individual through PersonDataDialog with a fixed birth date and optional
        /// parents, then returns the object the dialog saved. The queries in this class rely on
        /// that date, in its stored eight-digit year-month-day form.
        /// </summary>
        private Individual person(string Name, Gender Gender, string Number, Individual Father = null, Individual Mother = null)
        {
            PersonDataDialog dialog = new PersonDataDialog();
            dialog.IndividualName = IndividualName.Parse(Name);
            dialog.Gender = Gender;
            dialog.Father = Father;
            dialog.Mother = Mother;
            dialog.DateOfBirth = new Date(3, 4, 1850);
            // The same tagged number goes onto the dialog and onto its IndividualData.
            dialog.Number = dialog.IndividualData.Number = tag + Number;
            ok(dialog);
            // The test stops here unless the OK handler closed the dialog with OK, for example
            // when a question box was shown instead.
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            return dialog.IndividualObject;
        }

        /// <summary>
        /// Creates an event dialog of DialogType and puts Person into the property named Role,
        /// since the property for the person differs between dialog types (Father, Husband,
        /// Individual, Child). The result is not checked here; callers assert on DialogResult.
        /// </summary>
        private EventDataDialog enter(Type DialogType, string Role, Individual Person, string Number)
        {
            EventDataDialog dialog = (EventDataDialog)Activator.CreateInstance(DialogType);
            DialogType.GetProperty(Role).SetValue(dialog, Person);
            dialog.Number = tag + Number;
            ok(dialog);
            return dialog;
        }

        [Fact]
        public void PersonIsEnteredWithBothParents()
        {
            GeneaHost.Start(TestDatabase.Connection);
            Individual father = person("Hans Weber", Gender.Male, "F");
            Individual mother = person("Grete Weber", Gender.Female, "M");
            person("Karl Weber", Gender.Male, "C", father, mother);

            // Exactly one birth must join the child, father and mother by their tagged numbers,
            // carrying the birth date that person sets.
            Assert.Equal(1, count("SELECT COUNT(*) FROM events e JOIN individuals c ON e.person_id = c.id JOIN individuals f ON e.father_id = f.id " +
                "JOIN individuals m ON e.mother_id = m.id WHERE e.type = 'Birth' AND e.date = '18500403' AND c.number = ? AND f.number = ? AND m.number = ?",
                tag + "C", tag + "F", tag + "M"));
        }

        /// <summary>
        /// The last assertion expects the tag's digits plus one: with a tag of "DE0001234",
        /// Substring(2) parses to 1234, so "1235" is expected; leading zeros vanish in the parse.
        /// </summary>
        [Fact]
        public void EachEventIsSavedAndShownOnThePerson()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // Saving a person already creates its birth, so the person starts with exactly one
            // event.
            Individual karl = person("Karl Weber", Gender.Male, "K");
            Assert.Single(karl.Events);
            // Ten dialog types, each mapped to the role property that takes the person: Father for
            // birth and adoption, Husband for marriage and divorce, Individual for the rest.
            var roles = new Dictionary<Type, string>
            {
                { typeof(BirthDataDialog), "Father" }, { typeof(BaptismDataDialog), "Individual" }, { typeof(AdoptionDataDialog), "Father" },
                { typeof(RelocationDataDialog), "Individual" }, { typeof(ChangeOccupationDataDialog), "Individual" }, { typeof(MarriageDataDialog), "Husband" },
                { typeof(DivorceDataDialog), "Husband" }, { typeof(RenamingDataDialog), "Individual" }, { typeof(DeathDataDialog), "Individual" },
                { typeof(FuneralDataDialog), "Individual" },
            };
            foreach (var role in roles)
            {
                // Each number ends in the dialog type's name, so all ten match the LIKE pattern
                // tag%DataDialog, while the birth from person (tag plus "K") does not.
                EventDataDialog dialog = enter(role.Key, role.Value, karl, role.Key.Name);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // A non-zero Id shows that the event was stored.
                Assert.NotEqual(0, dialog.DialogObject.Id);
            }

            // The person can sit in any of the three person columns depending on the role, hence
            // the join on IN; ten distinct types means each dialog stored its own kind of event.
            Assert.Equal(10, count("SELECT COUNT(DISTINCT e.type) FROM events e JOIN individuals p ON p.id IN (e.person_id, e.father_id, e.mother_id) " +
                "WHERE p.number = ? AND e.number LIKE ?", tag + "K", tag + "%DataDialog"));
            // The person, loaded with its events before, knows the new ones, as the detail view and the tree show them.
            Assert.Equal(10, karl.Events.Values.Select(e => e.EventType).Distinct().Count());
            // The next event dialog offers the following number.
            Assert.Equal((int.Parse(tag.Substring(2)) + 1).ToString(), new BirthDataDialog().Number);
        }

        [Fact]
        public void CombinedEntriesCarryThePersonAndNumberToTheSecondDialog()
        {
            Settings settings = GeneaHost.Start(TestDatabase.Connection);
            // With this setting on, the second dialog of a combined entry takes over the first
            // one's number.
            settings.PutSetting(SettingsPaths.CombinedInputDuplicateNumbers, true);
            Individual otto = person("Otto Weber", Gender.Male, "O");
            using (MainForm form = new MainForm())
            {
                // Each pair is a private menu handler and the role property that takes the person
                // on the first dialog of that combination.
                foreach (string[] pair in new[] { new[] { "menuItemDataEnterCombinedBirthBaptism_Click", "Child" }, new[] { "menuItemDataEnterCombinedDeathFuneral_Click", "Individual" } })
                {
                    GeneaHost.Call(form, pair[0], null, EventArgs.Empty);
                    // The handler leaves its dialog among the open forms, where the test takes the
                    // last one as the dialog just opened.
                    EventDataDialog first = Application.OpenForms.OfType<EventDataDialog>().Last();
                    first.GetType().GetProperty(pair[1]).SetValue(first, otto);
                    // The number is the tag plus the role name, so the final count can find both
                    // events of each pair.
                    first.Number = tag + pair[1];
                    ok(first);

                    // OK on the first dialog is expected to open the second one, holding the
                    // person in Individual and the same number.
                    EventDataDialog second = Application.OpenForms.OfType<EventDataDialog>().Last();
                    Assert.NotSame(first, second);
                    Assert.Same(otto, second.GetType().GetProperty("Individual").GetValue(second));
                    Assert.Equal(first.Number, second.Number);
                    // The same number is meant, so saving asks nothing.
                    Assert.Empty(ok(second));
                    // Disposing every open event dialog before the next pair lets Last find only
                    // the dialogs that the next pair opens.
                    Application.OpenForms.OfType<EventDataDialog>().ToList().ForEach(d => d.Dispose());
                }
            }
            // Two combinations with two events each give four rows.
            Assert.Equal(4, count("SELECT COUNT(*) FROM events WHERE number IN (?, ?)", tag + "Child", tag + "Individual"));
        }

        [Fact]
        public void DuplicateNumberIsQuestioned()
        {
            GeneaHost.Start(TestDatabase.Connection);
            Individual anna = person("Anna Weber", Gender.Female, "A");
            // The same title is expected for a duplicate event number and for a duplicate person
            // number.
            string title = GeneaHost.Message("DuplicateNumberIndividualTitle");
            enter(typeof(RelocationDataDialog), "Individual", anna, "R");

            // A second relocation for the same person with the number already stored.
            RelocationDataDialog again = new RelocationDataDialog { Individual = anna, Number = tag + "R" };
            // Answered No, the box is shown and nothing is saved; answered Yes on the same dialog,
            // it is shown again and the event is saved, so two rows remain.
            Assert.Equal(new[] { title }, ok(again, DialogResult.No));
            Assert.Equal(new[] { title }, ok(again, DialogResult.Yes));
            Assert.Equal(2, count("SELECT COUNT(*) FROM events WHERE number = ?", tag + "R"));

            // A person with the number of an existing one; answered No, the count stays at one.
            PersonDataDialog twin = new PersonDataDialog { IndividualName = IndividualName.Parse("Anna Zwilling"), Number = tag + "A" };
            Assert.Equal(new[] { title }, ok(twin, DialogResult.No));
            Assert.Equal(1, count("SELECT COUNT(*) FROM individuals WHERE number = ?", tag + "A"));
        }

        [Fact]
        public void BadDateAndMissingPersonAreRefused()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // A standalone DateControl is tested through its private masked box and validating
            // handler.
            DateControl date = new DateControl();
            MaskedTextBox box = GeneaHost.Field<MaskedTextBox>(date, "maskedTextBoxDate");
            // Sets the text and runs the Validating handler directly, as leaving the field would.
            Action<string> type = text =>
            {
                box.Text = text;
                GeneaHost.Call(date, "maskedTextBoxDate_Validating", box, new CancelEventArgs());
            };
            // The Date's own text form is accepted by the mask and read back unchanged.
            type(new Date(3, 4, 1850).ToString(null, null));
            Assert.Equal(new Date(3, 4, 1850), date.Date);
            // The separator is the third character of the mask with its escape backslashes
            // removed; a mask of 00.00.0000 turns the text into 99.99.9999, which fits the mask
            // but is no valid date.
            type("99/99/9999".Replace('/', box.Mask.Replace("\\", "")[2]));
            // An invalid entry leaves UnknownDate and sets the InvalidDate error on the box.
            Assert.Equal(Date.UnknownDate, date.Date);
            Assert.Equal(GeneaHost.Message("InvalidDate"), GeneaHost.Field<ErrorProvider>(date, "errorProviderDate").GetError(box));

            // Nothing entered: not saved; a birth without any person: the save is refused.
            BirthDataDialog birth = new BirthDataDialog();
            // An untouched dialog only shows the NoDataChanged box.
            Assert.Equal(new[] { GeneaHost.Message("NoDataChangedTitle") }, ok(birth));
            birth.Date = new Date(1, 1, 1900);
            birth.Number = tag + "X";
            // With a date and a number but no person, the OK handler throws, the dialog does not
            // close with OK, and no row with that number exists.
            Assert.Throws<InvalidOperationException>(() => ok(birth));
            Assert.NotEqual(DialogResult.OK, birth.DialogResult);
            Assert.Equal(0, count("SELECT COUNT(*) FROM events WHERE number = ?", tag + "X"));
        }

        /// <summary>
        /// Cancel of changed data, in a shown dialog, closes it only when its question is answered Yes; No keeps it
        /// open with the data (the death dialog wires its cancel button once more).
        /// </summary>
        [Fact]
        public void CancelOfChangedDataClosesTheDialogOnlyWhenConfirmed()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // Both factories give a dialog with changed data: a person with a name, a death with a
            // cause.
            Func<DataDialog>[] dialogs = { () => new PersonDataDialog { IndividualName = IndividualName.Parse("Erna " + tag) }, () => new DeathDataDialog { Cause = "Fieber" } };
            // Each dialog kind is shown twice, once answering the cancel question with No and once
            // with Yes.
            foreach (Func<DataDialog> make in dialogs)
                foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Yes })
                {
                    DataDialog dialog = make();
                    int ticks = 0;
                    // Both WinForms timers tick on the message loop of ShowDialog; answering sets
                    // the result of every other modal form, which is the cancel question, every
                    // 200 ms.
                    using (Timer answering = new Timer { Interval = 200 }, clicking = new Timer { Interval = 300 })
                    {
                        answering.Tick += delegate
                        {
                            // The dialog itself is modal while shown, so it is excluded; otherwise
                            // it would be closed with the answer.
                            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != dialog).ToList())
                                box.DialogResult = answer;
                        };
                        clicking.Tick += delegate
                        {
                            // The first tick, about 300 ms in, clicks Cancel; the fourth, about
                            // 1200 ms in, closes a dialog that is still open with Abort. So No
                            // yields Abort and Yes yields Cancel.
                            if (++ticks == 1) GeneaHost.Field<Button>(dialog, "buttonCancel").PerformClick();
                            else if (ticks == 4) dialog.DialogResult = DialogResult.Abort;
                        };
                        answering.Start();
                        clicking.Start();
                        Assert.Equal(answer == DialogResult.No ? DialogResult.Abort : DialogResult.Cancel, dialog.ShowDialog());
                    }
                    // ShowDialog does not dispose the form, so it is disposed here.
                    dialog.Dispose();
                }
        }

        [Fact]
        public void PersonIsFoundByMisspeltNameEditedAndDeleted()
        {
            GeneaHost.Start(TestDatabase.Connection);
            person("Kunigunde Zwanziger", Gender.Female, "Z");
            // An unsaved individual whose surname differs by one letter serves as the search
            // pattern.
            Individual search = new Individual { Name = IndividualName.Parse("Kunigunde Zwanzger") };
            // The fuzzy search can return other people from the shared database; the tagged number
            // picks out the one entered above.
            Individual found = ImExportManager.Manager.LoadSimilarObjectsFuzzy(search, (s, a) => false)
                .Select(r => r.FoundObject).First(i => i.Number == tag + "Z");

            // Editing with a new occupation is expected to add an event that carries it for this
            // person.
            PersonDataDialog edit = new PersonDataDialog(found) { Occupation = "Weberin" };
            ok(edit);
            Assert.Equal(1, count("SELECT COUNT(*) FROM events e JOIN individuals p ON p.id = e.person_id WHERE p.number = ? AND e.new_occupation = 'Weberin'", tag + "Z"));

            // count reads the first column, here the person's id, kept for the rows inserted and
            // deleted below.
            long row = count("SELECT id FROM individuals WHERE number = ?", tag + "Z");
            ImExportManager.Manager.DeleteIndividual(found.Id);
            Assert.Equal(0, count("SELECT COUNT(*) FROM individuals WHERE number = ?", tag + "Z"));
            // Deleting keeps the person's events (as the program does). One of them read in a later
            // session (here written behind the cache) still loads and shows, its person empty.
            count("INSERT INTO events (type, person_id, number) VALUES ('Birth', ?, ?)", row, tag + "O");
            // Loaded fresh, the event is still read; its text has an empty name, and the child
            // keeps a non-zero id.
            Birth orphan = (Birth)ImExportManager.Manager.LoadAllIndividualEvents(TestDatabase.ImExporterId).Single(e => e.Number == tag + "O");
            Assert.StartsWith("Birth: , the child of", orphan.ToString());
            Assert.NotEqual(0, orphan.Child.Id);
            // They go here so that no event of the shared test database names a missing person.
            count("DELETE FROM events WHERE person_id = ?", row);
        }

        [Fact]
        public void NewPersonEnteredFromTheSearchKeepsOneBirth()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // Searched without a number; the data dialog gets its own (as the stored number fills it), not yet used.
            using (SelectPersonDialog select = new SelectPersonDialog { IndividualName = IndividualName.Parse("Kunigunde Zwanzger") })
            {
                // The new-person button of the search dialog opens a PersonDataDialog, taken as
                // the last one open.
                GeneaHost.Call(select, "buttonNeuePersonEingeben_Click", null, EventArgs.Empty);
                PersonDataDialog dialog = Application.OpenForms.OfType<PersonDataDialog>().Last();
                // The name entered differs from the one searched for, and it is this name that
                // must end up stored.
                dialog.IndividualName = IndividualName.Parse("Kunigunde Zwanziger");
                dialog.Number = dialog.IndividualData.Number = tag + "S";
                Assert.Empty(ok(dialog));
            }
            // One birth, carrying the name entered, not the one searched for.
            Assert.Equal(1, count("SELECT COUNT(*) FROM events e JOIN individuals p ON p.id = e.person_id WHERE p.number = ? AND e.type = 'Birth'", tag + "S"));
            // indi_search must hold the tagged person with the entered surname.
            Assert.Equal(1, count("SELECT COUNT(*) FROM indi_search WHERE number = ? AND name LIKE '%Zwanziger%'", tag + "S"));
        }

        /// <summary>A birth entered for a person who has one (holding the name) goes onto that one.</summary>
        [Fact]
        public void BirthEnteredForAPersonGoesOntoItsBirth()
        {
            GeneaHost.Start(TestDatabase.Connection);
            // person already gives the child a birth, so the dialog below has to update it rather
            // than add a second one.
            Individual father = person("Hans Weber", Gender.Male, "BF");
            Individual child = person("Karla Weber", Gender.Female, "BC");
            ok(new BirthDataDialog { Child = child, Father = father, Number = tag + "BB" });

            Assert.Equal(1, count("SELECT COUNT(*) FROM events e JOIN individuals c ON e.person_id = c.id WHERE e.type = 'Birth' AND c.number = ?", tag + "BC"));
            // The single birth now has the father and keeps the date and name from the earlier
            // entry.
            Assert.Equal(1, count("SELECT COUNT(*) FROM events e JOIN individuals c ON e.person_id = c.id JOIN individuals f ON e.father_id = f.id " +
                "WHERE e.type = 'Birth' AND e.date = '18500403' AND e.new_name LIKE '%Karla%' AND c.number = ? AND f.number = ?", tag + "BC", tag + "BF"));
        }

        [Fact]
        public void PageOfTheInputAssistanceIsLinkedToThePersonAndUnlinked()
        {
            GeneaHost.Start(TestDatabase.Connection);
            var twain = new Genea.InputAssistance.Twain.Twain();
            using (InputAssistance.InputAssistanceForm assistance = new InputAssistance.InputAssistanceForm(twain))
            {
                // The assistance form is set as the global instance for the test and cleared in
                // finally, so later tests start without one.
                InputAssistance.InputAssistanceForm.GlobaleInstanz = assistance;
                try
                {
                    // The tagged origin keeps this page apart from the pages of other tests.
                    assistance.SourceOrigin = tag;
                    GeneaHost.Field<InputAssistance.SeitenDarstellungsControl>(assistance, "seitenDarstellungsControl").Bild = new System.Drawing.Bitmap(20, 20);
                    // Saving the 20 by 20 image stores the page; a non-zero FormData id confirms
                    // it.
                    GeneaHost.Call(assistance, "buttonSpeichern_Click", null, EventArgs.Empty);
                    Assert.NotEqual(0, assistance.FormData.Id);

                    PersonDataDialog dialog = new PersonDataDialog { IndividualName = IndividualName.Parse("Lina Weber") };
                    dialog.Number = dialog.IndividualData.Number = tag + "L";
                    // Ticking the link option makes the person's save also store a link to the
                    // current page.
                    GeneaHost.Field<InputAssistance.BildverknuepfungsControl>(dialog, "bildverknuepfungsControl").VerweisSpeichernGewaehlt = true;
                    ok(dialog);
                    // Counts the links of kind Individual that belong to the tagged person.
                    string linked = "SELECT COUNT(*) FROM multimedia_links l JOIN individuals p ON p.id = l.individual_id WHERE l.link_to = 'Individual' AND p.number = ?";
                    Assert.Equal(1, count(linked, tag + "L"));

                    // Opened again, the dialog shows the linked page; unticked, the link goes.
                    PersonDataDialog edit = new PersonDataDialog(dialog.IndividualObject) { Occupation = "Magd" };
                    // OnLoad runs directly because the dialog is never shown; it sets the link
                    // option from the stored link.
                    GeneaHost.Call(edit, "OnLoad", EventArgs.Empty);
                    InputAssistance.BildverknuepfungsControl link = GeneaHost.Field<InputAssistance.BildverknuepfungsControl>(edit, "bildverknuepfungsControl");
                    Assert.True(link.VerweisSpeichernGewaehlt);
                    // Unticked and saved again, the link row is removed.
                    link.VerweisSpeichernGewaehlt = false;
                    ok(edit);
                    Assert.Equal(0, count(linked, tag + "L"));
                }
                finally
                {
                    InputAssistance.InputAssistanceForm.GlobaleInstanz = null;
                }
            }
        }

        [Fact]
        public void BaptismShowsOnTheBaptizedOnlyNotOnGodfatherOrOfficiant()
        {
            GeneaHost.Start(TestDatabase.Connection);
            Individual child = person("Paul Weber", Gender.Male, "P");
            Individual godfather = person("Georg Weber", Gender.Male, "G");
            Individual pastor = person("Pfarrer Lang", Gender.Male, "T");
            // One baptism naming three people in different roles.
            ok(new BaptismDataDialog { Individual = child, Godfather = godfather, ExecutingPerson = pastor, Date = new Date(5, 4, 1850), Number = tag + "T" });

            // Only the baptized person gets the date; the godfather and the officiant keep
            // UnknownDate.
            Assert.Equal(new Date(5, 4, 1850), child.DateOfBaptism);
            Assert.Equal(Date.UnknownDate, godfather.DateOfBaptism);
            Assert.Equal(Date.UnknownDate, pastor.DateOfBaptism);
        }

        [Fact]
        public void PersonLinkedToAnUnsavedPageIsNotSavedUntilThePageIs()
        {
            GeneaHost.Start(TestDatabase.Connection);
            using (InputAssistance.InputAssistanceForm assistance = new InputAssistance.InputAssistanceForm(new Genea.InputAssistance.Twain.Twain()))
            {
                InputAssistance.InputAssistanceForm.GlobaleInstanz = assistance;
                try
                {
                    assistance.SourceOrigin = tag;
                    // The page has an image but is not stored yet.
                    GeneaHost.Field<InputAssistance.SeitenDarstellungsControl>(assistance, "seitenDarstellungsControl").Bild = new System.Drawing.Bitmap(20, 20);
                    PersonDataDialog dialog = new PersonDataDialog { IndividualName = IndividualName.Parse("Ida Weber") };
                    dialog.Number = dialog.IndividualData.Number = tag + "I";
                    GeneaHost.Field<InputAssistance.BildverknuepfungsControl>(dialog, "bildverknuepfungsControl").VerweisSpeichernGewaehlt = true;
                    // With the link option ticked, OK shows the SaveImageBeforeMoving box and the
                    // person is not saved.
                    Assert.Equal(new[] { GeneaHost.Message("SaveImageBeforeMovingTitle") }, ok(dialog));
                    Assert.Equal(0, count("SELECT COUNT(*) FROM individuals WHERE number = ?", tag + "I"));

                    // Once the page is saved, OK saves the person once, with its link.
                    GeneaHost.Call(assistance, "buttonSpeichern_Click", null, EventArgs.Empty);
                    ok(dialog);
                    Assert.Equal(1, count("SELECT COUNT(*) FROM multimedia_links l JOIN individuals p ON p.id = l.individual_id WHERE p.number = ?", tag + "I"));
                    Assert.Equal(1, count("SELECT COUNT(*) FROM individuals WHERE number = ?", tag + "I"));
                }
                finally
                {
                    InputAssistance.InputAssistanceForm.GlobaleInstanz = null;
                }
            }
        }

        [Fact]
        public void BrowsingListsThePersons()
        {
            GeneaHost.Start(TestDatabase.Connection);
            Individual browsed = person("Bruno Weber", Gender.Male, "B");
            using (BrowseDataDialog dialog = new BrowseDataDialog())
            {
                // Showing the dialog and pumping the queue lets its load handlers fill the person
                // list.
                dialog.Show();
                Application.DoEvents();
                // The list must contain the person saved just before.
                Assert.Contains(GeneaHost.Field<PersonListControl>(dialog, "personListControl").Individuals, i => i.Id == browsed.Id);
                dialog.Close();
            }
        }
    }
}
