/*
 * Tests saving, loading, updating and deleting individuals, events of each kind and multimedia
 * objects through the shared ImExportManager on the test database, plus the similar-individual
 * search. Every row a test writes carries this instance's random mark, in Number or, for
 * multimedia, in Description. That lets count check the row totals and lets Dispose remove
 * leftovers after a failing test. Each step that must read the database runs in apart and hands
 * back only ids, types or plain values. Because of that, the next step holds no object from the
 * step before.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Genea.ImExport;
using Genea.ImExport.Database;
using Genea.ImExport.Database.Switch;
using Xunit;

namespace Genea.Tests
{
    /// <summary>
    /// The database jobs through ImExportManager on the MariaDB test database. Every object is
    /// marked with a number (or description) of its own, and Dispose deletes what is left.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class DatabaseTests : IDisposable
    {
        private static ImExportManager M { get { return ImExportManager.Manager; } }
        /// <summary>
        /// The set id is passed only on the first save of a new object; later saves of the same
        /// object update it without it.
        /// </summary>
        private readonly int set = TestDatabase.ImExporterId;
        /// <summary>
        /// "dbtest" plus the first 10 hex digits of a fresh Guid, 16 characters in all, so rows of
        /// parallel or earlier test instances never match.
        /// </summary>
        private readonly string mark = "dbtest" + Guid.NewGuid().ToString("N").Substring(0, 10);

        public void Dispose()
        {
            // Events are deleted first, found through any individual holding the mark as person,
            // father or mother. Once those individuals are gone, this join could no longer find
            // their events.
            foreach (string sql in new[] { "DELETE e FROM events e JOIN individuals i ON i.id IN (e.person_id, e.father_id, e.mother_id) WHERE i.number = ?",
                                           "DELETE FROM individuals WHERE number = ?", "DELETE FROM multimedia_objects WHERE description = ?" })
            {
                // ODBC placeholders are positional, so the single "?" takes the one unnamed
                // parameter.
                OdbcCommand cmd = new OdbcCommand(sql, TestDatabase.Connection.OdbcConnection);
                cmd.Parameters.AddWithValue("", mark);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs Work on a thread of its own, then lets the manager's weak cache lose the objects
        /// it made, so that the next load reads the database.
        /// </summary>
        private static T apart<T>(Func<T> Work)
        {
            T result = default(T);
            ExceptionDispatchInfo error = null;
            // The exception is caught on the worker thread because an unhandled one there would
            // end the test process. It is captured so it can be rethrown here with its original
            // stack.
            Thread thread = new Thread(() => { try { result = Work(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } });
            thread.Start();
            thread.Join();
            if (error != null) error.Throw();
            // Collections are repeated with finalizers awaited in between, so objects freed only
            // after a finalizer runs are also gone before the next load.
            for (int i = 0; i < 3; i++) { GC.Collect(); GC.WaitForPendingFinalizers(); }
            return result;
        }

        /// <summary>
        /// The table name is concatenated into the SQL, so only tables with a number column can be
        /// counted.
        /// </summary>
        private long count(string table)
        {
            OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) FROM " + table + " WHERE number = ?", TestDatabase.Connection.OdbcConnection);
            cmd.Parameters.AddWithValue("", mark);
            return Convert.ToInt64(cmd.ExecuteScalar());
        }

        [Fact]
        public void IndividualIsSavedLoadedUpdatedAndDeleted()
        {
            long id = apart(() => {
                // The quote, double quote and backslash check that the description survives the
                // round trip unchanged.
                Individual p = new Individual() { Number = mark, Gender = Gender.Female, Description = "Anna's \"notes\" \\" };
                M.SaveIndividual(p, set);
                // Only the id leaves the thread, because returning p would keep the object alive
                // past apart.
                return p.Id;
            });
            apart(() => {
                Individual p = M.LoadIndividual(id);
                Assert.Equal(Gender.Female, p.Gender);
                Assert.Equal("Anna's \"notes\" \\", p.Description);
                Assert.Equal(mark, p.Number);
                p.Description = "changed";
                // Called without the set, this updates the row that already exists; the count
                // below shows no second row was made.
                M.SaveIndividual(p);
                return 0;
            });
            Assert.Equal("changed", apart(() => M.LoadIndividual(id).Description));
            Assert.Equal(1, count("individuals"));

            // The delete needs no fresh load, so it runs outside apart.
            M.DeleteIndividual(id);
            Assert.Equal(0, count("individuals"));
        }

        [Fact]
        public void EventsOfEveryKindAreSavedLoadedUpdatedAndDeleted()
        {
            // The id is set by the worker thread and read only after apart has joined it.
            long personId = 0;
            Dictionary<long, Type> ids = apart(() => {
                Individual p = new Individual() { Number = mark };
                M.SaveIndividual(p, set);
                personId = p.Id;
                // There is one object of each event class, so ids.First below finds exactly one
                // per type. The person is linked through different roles: Child, Individual or
                // Husband.
                IndividualEvent[] events = {
                    new Birth() { Child = p, Address = "Hof" }, new Baptism() { Individual = p },
                    new Adoption() { Individual = p, Cause = "Waise" }, new Marriage() { Husband = p, Address = "Kirche" },
                    new Divorce() { Husband = p, Cause = "Streit" }, new Relocation() { Individual = p, Address = "Stadt" },
                    new Renaming() { Individual = p, NewName = new IndividualName("Neu", "Hans") },
                    new Death() { Individual = p }, new ChangeOccupation() { Individual = p, Occupation = "Schmied" },
                    new Funeral() { Individual = p, Type = FuneralType.Cremation } };
                Dictionary<long, Type> saved = new Dictionary<long, Type>();
                foreach (IndividualEvent e in events)
                {
                    // The mark in Number is what count("events") finds.
                    e.Number = mark;
                    e.Date = new Date(2, 3, 1850);
                    M.SaveIndividualEvent(e, set);
                    // Add would throw on a repeated id, so the ten saves must return ten distinct
                    // ids.
                    saved.Add(e.Id, e.GetType());
                }
                return saved;
            });

            long relocationId = apart(() => {
                // The person's events are found by searching the events he takes part in.
                Assert.Equal(ids.Count, M.LoadIndividual(personId).Events.Count);
                foreach (KeyValuePair<long, Type> kv in ids)
                {
                    IndividualEvent e = M.LoadIndividualEvent(kv.Key);
                    Assert.IsType(kv.Value, e);
                    Assert.Equal(new Date(2, 3, 1850), e.Date);
                    // Whichever role the person has in the event, he must be among its
                    // participants.
                    Assert.Contains(personId, e.ParticipantIds);
                }
                Assert.Equal("Hof", ((Birth)M.LoadIndividualEvent(ids.First(kv => kv.Value == typeof(Birth)).Key)).Address);
                Assert.Equal(FuneralType.Cremation, ((Funeral)M.LoadIndividualEvent(ids.First(kv => kv.Value == typeof(Funeral)).Key)).Type);
                Assert.Equal("Hans", ((Renaming)M.LoadIndividualEvent(ids.First(kv => kv.Value == typeof(Renaming)).Key)).NewName.Given);

                Relocation r = (Relocation)M.LoadIndividualEvent(ids.First(kv => kv.Value == typeof(Relocation)).Key);
                r.Address = "Dorf";
                // A year-only date replaces the full date, checking that the missing day and month
                // are stored as such.
                r.Date = new Date(1860);
                M.SaveIndividualEvent(r);
                return r.Id;
            });
            apart(() => {
                Relocation r = (Relocation)M.LoadIndividualEvent(relocationId);
                Assert.Equal("Dorf", r.Address);
                Assert.Equal(new Date(1860), r.Date);
                return 0;
            });

            // Events are deleted before the person; count must reach 0 even though Dispose would
            // also clear them.
            foreach (long id in ids.Keys) M.DeleteIndividualEvent(id);
            Assert.Equal(0, count("events"));
            M.DeleteIndividual(personId);
        }

        [Fact]
        public void ImageComesBackByteForByte()
        {
            // Seed 4 makes the bytes the same on every run. The 200000-byte image is then replaced
            // by a 1000-byte one. Array equality also compares lengths, so any tail left from the
            // larger image fails the test.
            Random random = new Random(4);
            byte[] first = new byte[200000], second = new byte[1000];
            random.NextBytes(first);
            random.NextBytes(second);

            long id = apart(() => {
                // The later asserts show that the first three arguments are SourceType,
                // SourceOrigin and SourceNumber. The fourth argument, 1, is not checked.
                MultimediaObject mo = new MultimediaObject("scan", null, 3, 1, first) { Description = mark };
                M.SaveMultimediaObject(mo, set);
                return mo.Id;
            });
            apart(() => {
                MultimediaObject mo = M.LoadMultimediaObject(id);
                Assert.Equal(first, mo.BinaryData);
                mo.BinaryData = second;
                M.SaveMultimediaObject(mo);
                return 0;
            });
            apart(() => {
                MultimediaObject mo = M.LoadMultimediaObject(id);
                Assert.Equal(second, mo.BinaryData);
                Assert.Equal("scan", mo.SourceType);
                // A null origin must come back as null, not as an empty string.
                Assert.Null(mo.SourceOrigin);
                Assert.Equal(3, mo.SourceNumber);
                return 0;
            });
            M.DeleteMultimediaObject(id);
        }

        /// <summary>
        /// Both persons made here share the mark as surname, the given name, the address and the
        /// birth date, so only gender tells them apart. Since the surname is the mark, no other
        /// test's rows can match.
        /// </summary>
        private Individual person(Gender gender)
        {
            Individual p = new Individual() { Number = mark, Gender = gender };
            p.Name = new IndividualName(mark, "Wilhelmine");
            p.Address = "Musterstadt";
            p.DateOfBirth = new Date(1, 5, 1901);
            return p;
        }

        [Fact]
        public void SearchFindsTheRightPersonThroughIndiSearch()
        {
            Individual wanted = person(Gender.Female), other = person(Gender.Male);
            M.SaveIndividual(wanted, set);
            M.SaveIndividual(other, set);

            // A single value of a list column (address, date_birth) is found, and the
            // conditions beside it still apply.
            Individual template = person(Gender.Female);
            // With Number emptied, only gender, name, address and birth date remain in the
            // template, and gender alone must exclude the male person.
            template.Number = "";
            Assert.Equal(new[] { wanted.Id }, M.LoadSimilarIndividuals(template, new[] { set }).Select(i => i.Id));
            // The count must agree with the single result loaded above.
            Assert.Equal(1, M.GetSimilarIndividualCount(template, set));

            // Only the day changes, 1 May to 2 May 1901, and nothing may be found, so birth dates
            // are matched down to the day.
            template.DateOfBirth = new Date(2, 5, 1901);
            Assert.Empty(M.LoadSimilarIndividuals(template, new[] { set }));
        }
    }
}
