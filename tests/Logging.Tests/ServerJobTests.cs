/*
 * Integration tests for the logging server. A simulated Open Interface controller feeds a client
 * whose fault events are written to a test database. A WCF duplex service pushes event changes to
 * a registered viewer and checks log-on credentials. An old database is converted to a newer
 * version. Events arrive on other threads, so the tests poll with short sleeps, and the
 * constructor ensures the server database exists first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using Ixdalin.PRAESENSA.LoggingApplication.Server;
using TOIErrorCode = Ixdalin.PRAESENSA.OpenInterface.TOIErrorCode;
using Xunit;

namespace Logging.Tests
{
    public class ServerJobTests
    {
        public ServerJobTests()
        {
            // xUnit builds a new instance for every test, so this check runs before each one.
            TestDatabase.EnsureServerDatabase();
        }

        [Fact]
        public void ConnectToController_LogsItsExistingFaultsAndNewEvents()
        {
            string eventsFile = Path.GetTempFileName();
            // The controller reads its script from this file. It holds a login line, a fault 101
            // that already exists when the client connects, a user event 202 that follows, and a
            // line that resolves fault 101.
            File.WriteAllLines(eventsFile, new[] {
                "login logging logging",
                "exist | DET_Fan1Fault | 101 | UnitEventOriginator s:\"AMP-1\" |",
                "+1 | DET_UserLogIn | 202 | UserEventOriginator s:\"CST-1\" s:\"operator\" |",
                "+1 | resolve | 101" });
            OiController.Controller controller = new OiController.Controller(eventsFile);
            // Port 0 makes the controller pick a free port, and Start returns it for the client to
            // connect to.
            int port = controller.Start(0);
            List<DiagEvent> received = new List<DiagEvent>();
            OpenInterfaceClient client = new OpenInterfaceClient("System 1", "localhost:" + port, port);
            // Events are raised on another thread, hence the lock around the shared list.
            client.DiagEventChanged += delegate(object sender, DiagEventChangedEventArgs arguments) { lock (received) { received.Add(arguments.Event); } };
            try
            {
                Assert.Equal(TOIErrorCode.OIERROR_OK, client.Connect());
                // Waits at most 50 × 100 ms = 5 s for both the existing fault and the new user
                // event.
                for (int wait = 0; wait < 50 && received.Count < 2; wait++)
                {
                    Thread.Sleep(100);
                }

                using (TestDatabase database = new TestDatabase())
                {
                    FaultEventsAccess faults = new FaultEventsAccess(database.File, database.Expiration(1));
                    FaultEvent fault = (FaultEvent)received.Find(delegate(DiagEvent e) { return e.Group == EventGroup.Fault; });
                    bool changed;
                    // UpdateEvent writes the received fault into the Fault Events table and
                    // returns its row, which carries the system name the client was given.
                    DataRow row = faults.UpdateEvent(fault, out changed);
                    Assert.Equal("System 1", row["System Name"]);
                    Assert.Equal(TranslateEventItem.Status(EventState.New), row["Status"]);
                    Assert.Equal(101, row["ID"]);
                    // Exactly one row exists after the update, so the fault was inserted once.
                    Assert.Equal(1, database.Execute("SELECT COUNT(*) FROM [Fault Events]"));
                    faults.Dispose();
                }
                Assert.Contains(received, delegate(DiagEvent e) { return e.Group == EventGroup.General && e.Id == 202; });

                // Acknowledge all, then reset all: the controller's reset of the resolved fault reaches the server as Reset, with its time and originator.
                Assert.True(client.AckAllFaults());
                Thread.Sleep(1500);
                Assert.True(client.ResetAllFaults());
                // Polls for up to 5 s for a fault event whose status has become Reset.
                for (int wait = 0; wait < 50 && !received.Exists(delegate(DiagEvent e) { return e is FaultEvent && ((FaultEvent)e).Status == EventState.Reset; }); wait++)
                {
                    Thread.Sleep(100);
                }
                FaultEvent reset = (FaultEvent)received.Find(delegate(DiagEvent e) { return e.Id == 101 && e is FaultEvent && ((FaultEvent)e).Status == EventState.Reset; });
                Assert.InRange(reset.ResetTime, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
                // The originator joins the user name from the script's login line with the
                // client's address.
                Assert.Equal("logging (IP 127.0.0.1)", reset.ResetOriginator);
            }
            finally
            {
                client.Disconnect();
                controller.Stop();
                File.Delete(eventsFile);
            }
        }

        [Fact]
        public void ViewerSession_GetsPushedEventsAndLogsOnWithTheControllerCredentials()
        {
            // The service address must be known before the host opens, so a free port is found
            // first.
            int port = FreePort();
            // SecurityMode.None carries no credentials on the channel, so the validator is
            // exercised directly further down.
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            string address = "net.tcp://localhost:" + port + "/loggingapplicationserver";
            ServiceHost host = new ServiceHost(typeof(LoggingApplicationServer));
            host.AddServiceEndpoint(typeof(ILoggingApplicationServer), binding, address);
            host.Open();
            EventRepeater repeater = new EventRepeater();
            List<EventChangedEventArgs> pushed = new List<EventChangedEventArgs>();
            repeater.EventChangedLocally += delegate(object sender, EventChangedEventArgs[] arguments) { lock (pushed) { pushed.AddRange(arguments); } };
            // The repeater is the callback object, and the server's pushes arrive at its
            // EventChangedLocally event.
            DuplexChannelFactory<ILoggingApplicationServer> factory = new DuplexChannelFactory<ILoggingApplicationServer>(new InstanceContext(repeater), binding, address);
            ILoggingApplicationServer server = factory.CreateChannel();
            try
            {
                // The change raised below only reaches callbacks that have registered, so this
                // call must come first.
                server.RegisterEventChanged();
                DataTable table = new DataTable("Fault Events");
                table.Columns.Add("System Name", typeof(string));
                table.Columns.Add("Acknowledge Time", typeof(DateTime));
                DataRow row = table.Rows.Add("System 1", DBNull.Value);
                // The row goes through the server singleton, which passes it to the registered
                // callbacks.
                LoggingApplicationServerArray.getInstance().EventChange(row, 0, EventGroup.Fault);
                for (int wait = 0; wait < 50 && pushed.Count == 0; wait++)
                {
                    Thread.Sleep(100);
                }

                Assert.Single(pushed);
                Assert.Equal(EventGroup.Fault, pushed[0].Group);
                // DBNull.Value survives the trip, so an unset acknowledge time stays apart from a
                // real time.
                Assert.Equal(new object[] { "System 1", DBNull.Value }, pushed[0].ItemArray);
                Assert.Equal(TranslateEventItem.Status(EventState.Reset), server.TranslateResetStatus());
                // LogOn takes the SHA-1 hash of the password, whereas the validator below takes
                // the plain text.
                Assert.False(server.LogOn("logging", Sha1("wrong")));
                Assert.True(server.LogOn("logging", Sha1("logging")));
                LoggingApplicationServerValidator validator = new LoggingApplicationServerValidator();
                Assert.Throws<System.IdentityModel.Tokens.SecurityTokenException>(() => validator.Validate("logging", "wrong"));
                validator.Validate("logging", "logging");
            }
            finally
            {
                ((ICommunicationObject)server).Abort();
                factory.Abort();
                host.Abort();
            }
        }

        [Fact]
        public void Convert_AddsTheCallIdColumnToAVersion10Database()
        {
            using (TestDatabase database = new TestDatabase())
            {
                // Dropping CallID and setting the version to 1.0 gives the database the shape of a
                // version 1.0 file.
                database.Execute("ALTER TABLE [Call Events] DROP COLUMN [CallID]");
                database.Execute("UPDATE [Database Version] SET [Database Version] = '1.0'");
                DatabaseConvert convert = new DatabaseConvert(database.File);

                // Convert returns false here, yet the asserts below show the column added, the
                // version raised and a backup kept.
                Assert.False(convert.Convert("1.1"));

                // This query fails unless CallID exists again. It counts 0 because no row has a
                // value in that column.
                Assert.Equal(0, database.Execute("SELECT COUNT([CallID]) FROM [Call Events]"));
                Assert.Equal("1.1", new DatabaseConvert(database.File).DatabaseVersion);
                // The database as it was before conversion is kept in the same folder as
                // Logging0.old.mdb.
                Assert.True(File.Exists(Path.Combine(database.Folder, "Logging0.old.mdb")));
            }
        }

        private static byte[] Sha1(string password)
        {
            // The password's ASCII bytes are hashed, matching the form LogOn receives.
            return new SHA1CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes(password));
        }

        private static int FreePort()
        {
            // Port 0 lets the system assign a free port. The listener is stopped so the service
            // host can bind that port, though nothing reserves it in between.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
