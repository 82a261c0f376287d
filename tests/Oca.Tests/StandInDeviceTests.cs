using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ixdalin.Omneo;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Oca.HostInterface.Interfaces;
using Oca.HostInterface.Windows;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Managers;
using Oca.Occ.Proxies.Managers.Events;
using Oca.Ocf;
using Oca.Ocp1;
using Xunit;

namespace Oca.Tests
{
    /// <summary>
    /// The start of every OCA program against the simulated devices of StandInDevices.xml: browse, connect, read the
    /// device manager; writes, resets and refused connections.
    /// </summary>
    public class StandInDeviceTests
    {
        static StandInDeviceTests()
        {
            Environment.SetEnvironmentVariable("OCA_STANDIN_DEVICES", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInDevices.xml"));
            OcfHostInterface.Instance.Initialize(new OcfHostInterfaceWindowsFactory(new byte[0], string.Empty), 0, 0, 0, 0);
            OcaCommandHandlerController.Instance.Initialize(4096u);
        }

        private static T WaitFor<T>(Func<T> poll) where T : class
        {
            T value = null;
            for (int i = 0; i < 100 && null == (value = poll()); i++)
            {
                Thread.Sleep(50);
            }
            return value;
        }

        private static Ocp1Service Browse(string name)
        {
            Ocp1Service found = null;
            using (OmneoServiceBrowser browser = OmneoHostInterface.Instance.RetrieveServiceBrowser())
            {
                browser.ServiceBrowseReply += (sender, e) => { if (e.ServiceAdded && e.Service.Name == name) found = e.Service; };
                Assert.Equal(ZeroConfStatusCode.SUCCESS, browser.Browse(0, Ocp1Network.InsecureRegistrationType, Ocp1Network.LocalRegistrationDomain, true));
                WaitFor(() => found);
                browser.Terminate(true);
            }
            return found;
        }

        private static OcaSessionID Connect(string host, ushort port)
        {
            return OcaCommandHandlerController.Instance.Connect((OcaONo)9000u, new Ocp1ConnectParameters(new OcaString(host), port, SocketNetworkProtocolType.Tcp, null, new OcaString(host), false, new OcaString(string.Empty)));
        }

        /// <summary>Sends a command and returns the status its answer brings (End* with the handle of ResponseReceived).</summary>
        private static OcaStatus Answer(OcaRootProxy proxy, Func<OcaStatus> send, Func<OcaUint32, OcaStatus> end)
        {
            object handle = null;
            EventHandler<ResponseReceivedEventArgs> received = (sender, e) => handle = e.Handle;
            proxy.ResponseReceived += received;
            Assert.Equal(OcaStatus.OK, send());
            WaitFor(() => handle);
            proxy.ResponseReceived -= received;
            return end((OcaUint32)handle);
        }

        [Fact]
        public void BrowsedDeviceIsConnectedAndItsDeviceManagerRead()
        {
            Ocp1Service service = Browse("TEST-AMP");
            Assert.NotNull(service);
            OcaSessionID sessionID = Connect(service.HostIpAddress, service.Port);
            Assert.NotEqual(OcaSessionID.Invalid, sessionID);
            OcaDeviceManagerProxy deviceManager = new OcaDeviceManagerProxy(sessionID);
            OcaDeviceState state;
            Assert.Equal(OcaStatus.OK, deviceManager.GetState(out state));
            Assert.Equal(OcaDeviceState.Operational, state);
            OcaModelGUID modelGUID;
            Assert.Equal(OcaStatus.OK, deviceManager.GetModelGUID(out modelGUID));
            Assert.Equal(0xAB1200000007UL, (ulong)modelGUID.ToUint64());
            ReadOnlyCollection<OcaVersion> versions;
            Assert.Equal(OcaStatus.OK, new OcaFirmwareManagerProxy(sessionID).GetComponentVersions(out versions));
            Assert.Equal(new uint[] { 2, 1, 300 }, new[] { (uint)versions[0].Major, (uint)versions[0].Minor, (uint)versions[0].Build });
            OcaCommandHandlerController.Instance.Disconnect(sessionID);
        }

        [Fact]
        public void ImageWrittenByAnActiveUpdateIsTheVersionReadAfterTheRestart()
        {
            OcaSessionID sessionID = Connect("test-amp.local.", 51001);
            OcaFirmwareManagerProxy firmware = new OcaFirmwareManagerProxy(sessionID);
            byte[] image = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            Assert.Equal(OcaStatus.OK, Answer(firmware, () => firmware.BeginActiveImageUpdate((OcaComponent)1), firmware.EndBeginActiveImageUpdate));
            Assert.Equal(OcaStatus.OK, Answer(firmware, () => firmware.AddImageData((OcaUint32)1u, new OcaBlob(image)), firmware.EndAddImageData));
            // A wrong checksum is refused at once; the right one (CRC-32 of the image) is taken.
            Assert.Equal(OcaStatus.ProcessingFailed, firmware.VerifyImage(new OmneoCrc(0u)));
            Assert.Equal(OcaStatus.OK, Answer(firmware, () => firmware.VerifyImage(new OmneoCrc(0x40EFAB9Eu)), firmware.EndVerifyImage));
            Assert.Equal(OcaStatus.OK, Answer(firmware, firmware.EndActiveImageUpdate, firmware.EndEndActiveImageUpdate));
            WaitFor(() => OcaCommandHandlerController.Instance.IsSessionIDValid(sessionID) ? null : (object)sessionID);
            OcaSessionID again = OcaSessionID.Invalid;
            WaitFor(() => (again = Connect("127.0.0.1", 51001)) == OcaSessionID.Invalid ? null : (object)again);
            ReadOnlyCollection<OcaVersion> versions;
            Assert.Equal(OcaStatus.OK, new OcaFirmwareManagerProxy(again).GetComponentVersions(out versions));
            Assert.Equal(6u, (uint)versions[1].Build);
        }

        /// <summary>Serves one file once over TFTP on 127.0.0.1 (RFC 1350: blocks of 512 bytes, each acknowledged).</summary>
        private static int ServeOnce(byte[] file)
        {
            UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            new Thread(() =>
            {
                IPEndPoint client = new IPEndPoint(IPAddress.Any, 0);
                server.Receive(ref client);
                using (UdpClient transfer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    for (int block = 1; (block - 1) * 512 <= file.Length; block++)
                    {
                        int length = Math.Min(512, file.Length - ((block - 1) * 512));
                        byte[] data = new byte[4 + length];
                        data[1] = 3;
                        data[3] = (byte)block;
                        Array.Copy(file, (block - 1) * 512, data, 4, length);
                        transfer.Send(data, data.Length, client);
                        transfer.Receive(ref client);
                    }
                }
                server.Close();
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)server.Client.LocalEndPoint).Port;
        }

        [Fact]
        public void PassiveUpdateFetchesTheImageByTftpAndRestartsWithItsVersion()
        {
            byte[] image = new byte[600];
            byte[] trailer = { (byte)'V', (byte)'E', (byte)'R', (byte)':', 0, 3, 0, 2, 0, 1 };
            Array.Copy(trailer, 0, image, image.Length - trailer.Length, trailer.Length);
            int port = ServeOnce(image);
            OcaSessionID sessionID = Connect("127.0.0.1", 51011);
            // The device fetches from the address it is given, an address of this machine.
            Assert.Equal(OcaStatus.OK, new OcaFirmwareManagerProxy(sessionID).BeginPassiveComponentUpdate((OcaComponent)0, new Ocp1NetworkAddress(new OcaString("127.0.0.1"), (ushort)port), new OcaString("image.bin")));
            WaitFor(() => OcaCommandHandlerController.Instance.IsSessionIDValid(sessionID) ? null : (object)sessionID);
            OcaSessionID again = OcaSessionID.Invalid;
            WaitFor(() => (again = Connect("127.0.0.1", 51011)) == OcaSessionID.Invalid ? null : (object)again);
            ReadOnlyCollection<OcaVersion> versions;
            Assert.Equal(OcaStatus.OK, new OcaFirmwareManagerProxy(again).GetComponentVersions(out versions));
            Assert.Equal(new uint[] { 3, 2, 1 }, new[] { (uint)versions[0].Major, (uint)versions[0].Minor, (uint)versions[0].Build });
        }

        [Fact]
        public void StateChangeReachesTheSubscribedEventHandler()
        {
            // As the firmware tool subscribes to the device manager's state before an update.
            OcaSessionID sessionID = Connect("127.0.0.1", 51011);
            OcaDeviceManagerEventHandler handler = new OcaDeviceManagerEventHandler(OcaBlock.GetNewObjectNumber(), false, new OcaString("DeviceManagerEventHandler"));
            OcaBlock.RootBlock.AddObject(handler);
            object changed = null;
            handler.StateChanged += (sender, e) => changed = e.DeviceState;
            OcaSubscriptionManagerProxy subscriptions = new OcaSubscriptionManagerProxy(sessionID);
            OcaEvent ocaEvent = new OcaEvent(new OcaDeviceManagerProxy(sessionID).TargetONo, OcaRootEventHandler.PropertyChangedEventID);
            Assert.Equal(OcaStatus.OK, subscriptions.AddSubscription(ocaEvent, new OcaMethod(handler.ObjectNumber, OcaEventHandler.OnEventMethodID), new OcaBlob(new OcaUint8[0]), OcaNotificationDeliveryMode.Reliable, new Ocp1NetworkAddress(new OcaString(""), (ushort)0)));
            new OcaFirmwareManagerProxy(sessionID).BeginActiveImageUpdate((OcaComponent)0);
            Assert.Equal(OcaDeviceState.Updating, WaitFor(() => changed));
            OcaBlock.RootBlock.RemoveObject(handler.ObjectNumber);
            OcaCommandHandlerController.Instance.Disconnect(sessionID);
        }

        [Fact]
        public void ResetMessageWithTheKeyEndsTheSessionAndTheDeviceComesBack()
        {
            OcaSessionID sessionID = Connect("127.0.0.1", 51011);
            OcaBlobFixedLen key = new OcaBlobFixedLen((ushort)16, new byte[] { 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7 });
            Assert.Equal(OcaStatus.OK, new OcaDeviceManagerProxy(sessionID).SetResetKey(key, new Ocp1NetworkAddress(new OcaString("0.0.0.0"), (ushort)1234)));
            object lost = null;
            OcaCommandHandlerController.Instance.ConnectionLost += (sender, e) => { if (e.SessionID == sessionID) lost = e; };
            OmneoOcp1Network network = new OmneoOcp1Network((OcaONo)9000u, true, new List<Ocp1NetworkSystemInterfaceID>(), new List<string>(), false, new List<OmneoDeviceType>());
            network.Initialize(0, 0, 0, 4096u);
            network.Startup();
            // A wrong key leaves the device as it is.
            network.SendResetMessageToDevice(sessionID, (ushort)1234, new OcaBlobFixedLen((ushort)16, new byte[16]));
            Assert.True((bool)OcaCommandHandlerController.Instance.IsSessionIDValid(sessionID));
            Assert.True(network.SendResetMessageToDevice(sessionID, (ushort)1234, key));
            Assert.NotNull(WaitFor(() => lost));
            Assert.False((bool)OcaCommandHandlerController.Instance.IsSessionIDValid(sessionID));
            Assert.Equal(OcaSessionID.Invalid, Connect("127.0.0.1", 51011));
            Assert.NotNull(Browse("TEST-CTRL"));
            Assert.NotEqual(OcaSessionID.Invalid, Connect("127.0.0.1", 51011));
            network.Shutdown();
        }

        [Fact]
        public void ConnectToAPortWhereNoDeviceListensIsRefused()
        {
            Assert.Equal(OcaSessionID.Invalid, Connect("127.0.0.1", 51999));
        }
    }
}
