/*
 * Tests the historical queries and the expiry and flush operations of the event-access classes
 * against a fresh database per test. Each instance first makes sure the server's own database
 * exists. Events are inserted with known times and IDs. The tests then check counts and row IDs,
 * the rows left in the tables, and the lines moved into the general.csv overflow file in the test
 * database's folder.
 */
using System;
using System.Data;
using System.IO;
using Ixdalin.PRAESENSA.LoggingApplication.Server;
using Xunit;

namespace Logging.Tests
{
    public class EventsAccessTests
    {
        public EventsAccessTests()
        {
            TestDatabase.EnsureServerDatabase();
        }

        /// <summary>
        /// Ten days back, so the historical tests use times far from today's date boundary.
        /// </summary>
        private static readonly DateTime Day = DateTime.Today.AddDays(-10);

        [Fact]
        public void HistoricalCountAndBlocks_RunTheJetQueriesOnTheDatabase()
        {
            using (TestDatabase database = new TestDatabase())
            {
                database.AddGeneralEvent("A", Day.AddHours(1), 1);
                database.AddGeneralEvent("B", Day.AddHours(2), 2);
                database.AddGeneralEvent("A", Day.AddHours(3), 3);
                database.AddGeneralEvent("A", Day.AddHours(9), 4);
                GeneralEventsAccess events = new GeneralEventsAccess(database.File, database.Expiration(1));

                // The range from Day to Day + 4 h includes the events at 1, 2 and 3 hours but not
                // the one at 9 hours, giving 3. With the filter "A", only the events at 1 and 3
                // hours remain, giving 2.
                Assert.Equal(3, events.GetHistoricalCount(Day, Day.AddHours(4)));
                Assert.Equal(2, events.GetHistoricalCount(Day, Day.AddHours(4), new[] { "A" }));

                // Blocks come oldest first; the next block starts a second after the last event of a block.
                DataTable first = events.GetHistoricalEventsForAllSystems(2, Day, Day.AddHours(4)).Tables[0];
                // A block size of 2 returns the two oldest events, IDs 1 and 2.
                Assert.Equal(new object[] { 1, 2 }, new object[] { first.Rows[0]["ID"], first.Rows[1]["ID"] });
                // The second block starts at Day + 2 h + 1 s, after event 2, so event 2 is not
                // returned twice.
                DateTime next = ((DateTime)first.Rows[1]["Event Time"]).AddSeconds(1);
                DataTable second = events.GetHistoricalEvents(2, next, Day.AddHours(4), new[] { "A", "B" }).Tables[0];
                // Only event 3, at Day + 3 h, lies between the new start and Day + 4 h.
                Assert.Equal(1, second.Rows.Count);
                Assert.Equal(3, second.Rows[0]["ID"]);
                events.Dispose();
            }
        }

        [Fact]
        public void HistoricalQueries_WithNoSystemCheckedFindNothing()
        {
            using (TestDatabase database = new TestDatabase())
            {
                database.AddGeneralEvent("A", Day.AddHours(1), 1);
                GeneralEventsAccess events = new GeneralEventsAccess(database.File, database.Expiration(1));
                // An empty system list means that no system is selected, not that every system is.
                // Both queries therefore find nothing.
                Assert.Equal(0, events.GetHistoricalCount(Day, Day.AddHours(4), new string[0]));
                Assert.Equal(0, events.GetHistoricalEvents(10, Day, Day.AddHours(4), new string[0]).Tables[0].Rows.Count);
                events.Dispose();
            }
        }

        [Fact]
        public void RemoveExpiredEvents_MovesEventsBeforeTheCutoffDayToTheOverflowFile()
        {
            using (TestDatabase database = new TestDatabase())
            {
                // With a one-day expiration, the cut-off is the start of yesterday. "Old", at
                // 23:00 the day before yesterday, is moved out, while "Kept", at 01:00 yesterday,
                // stays, even though only two hours separate them.
                database.AddGeneralEvent("Old", DateTime.Today.AddDays(-2).AddHours(23), 1);
                database.AddGeneralEvent("Kept", DateTime.Today.AddDays(-1).AddHours(1), 2);
                GeneralEventsAccess events = new GeneralEventsAccess(database.File, database.Expiration(1));

                events.RemoveExpiredEvents();

                Assert.Equal(1, database.Execute("SELECT COUNT(*) FROM [General Events] WHERE [ID] = 2"));
                Assert.Equal(0, database.Execute("SELECT COUNT(*) FROM [General Events] WHERE [ID] = 1"));
                string[] overflow = File.ReadAllLines(Path.Combine(database.Folder, "general.csv"));
                Assert.Single(overflow);
                // Each overflow line starts with the quoted system name.
                Assert.StartsWith("\"Old\"", overflow[0]);
                events.Dispose();
            }
        }

        [Fact]
        public void RemoveExpiredEvents_OfFaultsTakesOnlyResetFaults()
        {
            using (TestDatabase database = new TestDatabase())
            {
                DateTime old = DateTime.Today.AddDays(-5);
                // The three "?" parameters are filled in order: Status, Event Time, ID.
                string insert = "INSERT INTO [Fault Events] ([System Name], [Status], [Event Type], [Event Time], [ID], [Updated]) VALUES ('S', ?, 'Fault', ?, ?, 1)";
                database.Execute(insert, "Reset", old, 1);
                // Both faults are five days old. Only the one with status "Reset" is expired and
                // removed.
                database.Execute(insert, "New", old, 2);
                FaultEventsAccess faults = new FaultEventsAccess(database.File, database.Expiration(1));

                faults.RemoveExpiredEvents();

                Assert.Equal(0, database.Execute("SELECT COUNT(*) FROM [Fault Events] WHERE [ID] = 1"));
                Assert.Equal(1, database.Execute("SELECT COUNT(*) FROM [Fault Events] WHERE [ID] = 2"));
                faults.Dispose();
            }
        }

        [Fact]
        public void FlushEvents_MovesTodaysEventsToTheOverflowFileToo()
        {
            using (TestDatabase database = new TestDatabase())
            {
                // The event is one minute old and the expiration is 30 days, yet FlushEvents still
                // moves it, so flushing does not depend on age.
                database.AddGeneralEvent("Now", DateTime.Now.AddMinutes(-1), 1);
                GeneralEventsAccess events = new GeneralEventsAccess(database.File, database.Expiration(30));

                events.FlushEvents();

                Assert.Equal(0, database.Execute("SELECT COUNT(*) FROM [General Events]"));
                Assert.Single(File.ReadAllLines(Path.Combine(database.Folder, "general.csv")));
                events.Dispose();
            }
        }
    }
}
