/*
 * Tests the open interface in two parts. FramingTests writes a login message with Marshal, reads
 * the header's class id and length, and hands the rest of the stream to
 * OpenInterfaceClassMarshaller.GetMessage. ClientTests runs an OiController.Controller built from
 * a temporary events file, and an OpenInterfaceNetClient connects to it over loopback. xUnit makes
 * a new ClientTests instance for each test, so every test gets its own file, controller and
 * client, and Dispose removes them afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Ixdalin.PRAESENSA.OpenInterface;
using Xunit;

namespace OpenInterface.Tests
{
    public class FramingTests
    {
        [Fact]
        public void LoginFrameRoundTripsThroughTheMarshaller()
        {
            // The non-ASCII character checks that the string encoding survives the round trip.
            OIP_Login login = new OIP_Login("operator", "pässword");
            // The buffer is exactly login.Size bytes. The frame holds a class id, then a length
            // that equals the whole frame with its header, then the body.
            byte[] frame = new byte[login.Size];
            login.Marshal(new BinaryWriter(new MemoryStream(frame)));

            BinaryReader r = new BinaryReader(new MemoryStream(frame));
            uint classId = r.ReadUInt32();
            uint length = r.ReadUInt32();
            OIP_Login read = OpenInterfaceClassMarshaller.GetMessage(classId, length, r) as OIP_Login;

            Assert.Equal(0x447002u, classId);
            Assert.Equal((uint)frame.Length, length);
            Assert.Equal("operator", read.Username);
            Assert.Equal("pässword", read.Password);
            // The reader ends exactly at the end of the frame, so GetMessage read the whole body
            // and nothing past it.
            Assert.Equal(frame.Length, r.BaseStream.Position);
        }

        [Fact]
        public void CutShortBodyGivesNoMessage()
        {
            OIP_Login login = new OIP_Login("operator", "password");
            byte[] frame = new byte[login.Size];
            login.Marshal(new BinaryWriter(new MemoryStream(frame)));

            // The stream covers all but the last 10 bytes. The header reads intact but the body is
            // short, and GetMessage returns null instead of throwing.
            BinaryReader r = new BinaryReader(new MemoryStream(frame, 0, frame.Length - 10));
            Assert.Null(OpenInterfaceClassMarshaller.GetMessage(r.ReadUInt32(), r.ReadUInt32(), r));
        }
    }

    public class ClientTests : IDisposable
    {
        private readonly string events = Path.GetTempFileName();
        private readonly OiController.Controller controller;
        private readonly int port;
        private readonly OpenInterfaceNetClient client = new OpenInterfaceNetClient();

        public ClientTests()
        {
            // The user "logging" with "secret" is the login the tests accept. The DET_Fan1Fault
            // line with id 101 and unit "AMP-1" is the existing fault the event test expects.
            File.WriteAllText(events, "login logging secret\nexist | DET_Fan1Fault | 101 | UnitEventOriginator s:\"AMP-1\" |\n");
            controller = new OiController.Controller(events);
            // Port 0 asks for any free port; Start returns the one it bound, and the tests build
            // their connect address from it.
            port = controller.Start(0);
        }

        public void Dispose()
        {
            // The client disconnects before the controller stops. In the broken-connection test,
            // Stop is called a second time here.
            client.Disconnect();
            controller.Stop();
            File.Delete(events);
        }

        [Fact]
        public void ConnectedClientGetsTheExistingFaultAsEvent()
        {
            List<OIDiagEventEventArgs> received = new List<OIDiagEventEventArgs>();
            ManualResetEvent arrived = new ManualResetEvent(false);
            client.DiagEventNotification += delegate(object sender, OIDiagEventEventArgs e) { received.Add(e); arrived.Set(); };

            Assert.Equal(TOIErrorCode.OIERROR_OK, client.Connect("127.0.0.1:" + port, "logging", "secret", true, false));
            // Subscribing to the fault group makes the controller send the faults that already
            // exist, marked OIACT_EXISTING_LAST.
            Assert.Equal(TOIErrorCode.OIERROR_OK, client.SetSubscriptionEvents(true, TOIDiagEventGroup.OIDEG_FAULTEVENTGROUP));

            // Waits up to five seconds for the first event, which arrives on the client's
            // callback.
            Assert.True(arrived.WaitOne(5000));
            DET_Fan1Fault fault = Assert.IsType<DET_Fan1Fault>(received[0].Event);
            Assert.Equal(TOIActionType.OIACT_EXISTING_LAST, received[0].ActionType);
            Assert.Equal(101u, fault.EventId);
            Assert.Equal(TOIDiagEventGroup.OIDEG_FAULTEVENTGROUP, fault.EventGroup);
            Assert.Equal("AMP-1", ((UnitEventOriginator)fault.AddEventOriginator).UnitName);
        }

        [Fact]
        public void WrongPasswordIsBadCredentials()
        {
            Assert.Equal(TOIErrorCode.OIERROR_BAD_CREDENTIALS, client.Connect("127.0.0.1:" + port, "logging", "wrong", true, false));
        }

        [Fact]
        public void LostControllerRaisesConnectionBroken()
        {
            ManualResetEvent broken = new ManualResetEvent(false);
            client.ConnectionBroken += delegate { broken.Set(); };
            Assert.Equal(TOIErrorCode.OIERROR_OK, client.Connect("127.0.0.1:" + port, "logging", "secret", true, false));

            // Stopping the controller drops the open connection, and the client must notice it and
            // raise ConnectionBroken within 20 seconds.
            controller.Stop();

            Assert.True(broken.WaitOne(20000));
        }
    }
}
