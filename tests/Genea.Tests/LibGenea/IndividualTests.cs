/*
 * Tests how an Individual derives its dates, name, parents, children, age and text from the events
 * it holds, and how setting a death date creates or reuses a Death event. Also tests how events
 * are ordered, and which relations an event reports for each participant. The family helper builds
 * one child whose Birth event is shared by reference with both parents' event dictionaries, which
 * lets the parents reach the child and the child its parents. A second class checks that Date
 * parses its own text under the German UI culture.
 */
using System.Collections.Generic;
using System.Linq;
using Genea;
using Xunit;

namespace Genea.Tests.LibGenea
{
    public class IndividualTests
    {
        /// <summary>
        /// Sets only gender and number; names and dates come from events added afterwards.
        /// </summary>
        private static Individual person(Gender Gender, string Number)
        {
            Individual i = new Individual();
            i.Gender = Gender;
            i.Number = Number;
            return i;
        }

        /// <summary>A child with birth (name, parents), baptism and death, the parents holding the birth too.</summary>
        private static Individual family(out Individual Father, out Individual Mother)
        {
            Father = person(Gender.Male, "1");
            Mother = person(Gender.Female, "2");
            Individual child = person(Gender.Female, "3");

            // The birth links child, father and mother and carries the child's name, so the
            // child's Name and its parents are read from this one event.
            Birth birth = new Birth();
            birth.Child = child;
            birth.Father = Father;
            birth.Mother = Mother;
            birth.NewName = new IndividualName("Muster", "Anna");
            birth.Date = new Date(19, 12, 1779);
            Baptism baptism = new Baptism();
            baptism.Individual = child;
            baptism.Date = new Date(24, 12, 1779);
            Death death = new Death();
            death.Individual = child;
            death.Date = new Date(3, 5, 1850);
            death.Cause = "fever";

            // Events are keyed by their Id, and the same Birth object goes into all three
            // dictionaries, which is how father.Children finds the child.
            child.Events.Add(birth.Id, birth);
            child.Events.Add(baptism.Id, baptism);
            child.Events.Add(death.Id, death);
            Father.Events.Add(birth.Id, birth);
            Mother.Events.Add(birth.Id, birth);
            return child;
        }

        [Fact]
        public void IndividualGivesDatesNameAndParentsFromItsEvents()
        {
            Individual father, mother;
            Individual child = family(out father, out mother);

            Assert.Equal(new Date(19, 12, 1779), child.DateOfBirth);
            Assert.Equal(new Date(24, 12, 1779), child.DateOfBaptism);
            Assert.Equal(new Date(3, 5, 1850), child.DateOfDeath);
            Assert.Equal("Anna Muster", child.Name.ToString());
            Assert.Same(father, child.Father);
            Assert.Same(mother, child.Mother);
            Assert.Equal(new[] { child }, father.Children);
            // The expected 71 is the death year minus the birth year; counting completed years
            // would give 70, because the death falls before the birthday in that year.
            Assert.Equal(71, child.Age);
            // The text is the name followed by birth and death date in parentheses.
            Assert.Equal("Anna Muster (19.12.1779 - 3.5.1850)", child.ToString());
        }

        [Fact]
        public void DateOfDeathSetterCreatesOrUpdatesTheDeath()
        {
            Individual i = person(Gender.Male, "7");
            // Zero day and month mark a date known only by its year; with no Death present, the
            // setter adds one, and Single shows that it is the only event.
            i.DateOfDeath = new Date(0, 0, 1900);
            Death death = Assert.IsType<Death>(i.AllEvents.Single());
            Assert.Same(i, death.Individual);

            // A second assignment changes the date of the existing Death instead of adding another
            // event.
            i.DateOfDeath = new Date(1, 2, 1901);
            Assert.Same(death, i.AllEvents.Single());
            Assert.Equal(new Date(1, 2, 1901), death.Date);
        }

        [Fact]
        public void EventsAreOrderedByDateThenByOrderNumber()
        {
            Individual father, mother;
            Individual child = family(out father, out mother);
            // Ascending by date gives birth, then baptism five days later, then death; descending
            // reverses the whole list.
            Assert.Equal(new[] { EventTypes.Birth, EventTypes.Baptism, EventTypes.Death },
                child.GetOrderedEvents().Select(e => e.EventType).ToArray());
            Assert.Equal(new[] { EventTypes.Death, EventTypes.Baptism, EventTypes.Birth },
                child.GetOrderedEvents(SortOrder.Descending).Select(e => e.EventType).ToArray());

            // without dates the order numbers decide: funeral after death after birth
            Individual i = person(Gender.Male, "8");
            Funeral funeral = new Funeral();
            funeral.Individual = i;
            Death death = new Death();
            death.Individual = i;
            Birth birth = new Birth();
            birth.Child = i;
            // The events are added in reverse order and carry no dates, so the expected order
            // birth, death, funeral can only come from their order numbers; GetOrderedEvents also
            // covers TemporaryEvents.
            i.TemporaryEvents.Add(funeral);
            i.TemporaryEvents.Add(death);
            i.TemporaryEvents.Add(birth);
            Assert.Equal(new IndividualEvent[] { birth, death, funeral }, i.GetOrderedEvents());
        }

        [Fact]
        public void EventsGiveTheirRelations()
        {
            Individual father, mother;
            Individual child = family(out father, out mother);
            // GetOwnBirths yields births in which this individual is the child, here the one
            // shared birth.
            Birth birth = child.GetOwnBirths().Single();
            Death death = (Death)child.GetEventsByType(EventTypes.Death, SortOrder.Ascending).Single();

            // Seen from the child, the birth relates to father and then mother in that order; seen
            // from the father, its single relation is the child.
            Assert.Equal(new[] { RelationTypes.Father, RelationTypes.Mother }, birth.GetRelations(child).Select(r => r.Relation).ToArray());
            Assert.Equal(new[] { father, mother }, birth.GetRelations(child).Select(r => r.Individual));
            Assert.Equal(child, birth.GetRelations(father).Single().Individual);
            // A death has no other participants: it yields no relations, the child counts as
            // active, and asking the order number for a non-participant throws InternalException.
            Assert.Empty(death.GetRelations(child));
            Assert.True(death.IsActiveParticipant(child));
            Assert.Throws<InternalException>(() => death.GetOrderNumber(father));
            Assert.Equal("Death: " + child, death.ToString(child));
        }
    }
}

namespace Genea.Tests.LibGenea
{
    public class DateParseTests
    {
        [Fact]
        public void DateParsesWhatItWritesInTheUICulturePattern()
        {
            // Date formats and parses after the UI culture, so the culture is switched for the
            // test and restored in finally, leaving other tests on this thread unaffected.
            System.Globalization.CultureInfo old = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The round trip covers a full date, a year-only date with zero day and month, and
                // a three-digit year.
                foreach (Date d in new[] { new Date(19, 12, 1779), new Date(0, 0, 1779), new Date(0, 3, 812) })
                    Assert.Equal(d, (Date)Date.Parse(d.ToString(null, null)));
                // An underscore placeholder fails as FormatException; a day that does not exist in
                // its month only has to throw some exception.
                Assert.Throws<System.FormatException>(() => Date.Parse("__.12.1779"));
                Assert.ThrowsAny<System.Exception>(() => Date.Parse("31.02.1779"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = old;
            }
        }
    }
}
