using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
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
    /// device manager; a state change reaches the subscribed event handler.
    /// </summary>
    public class StandInDeviceTests
    {
        static StandInDeviceTests()
        {
            // The variable is set first, and the singletons are initialized once before either
            // test connects.
            Environment.SetEnvironmentVariable("OCA_STANDIN_DEVICES", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInDevices.xml"));
            OcfHostInterface.Instance.Initialize(new OcfHostInterfaceWindowsFactory(new byte[0], string.Empty), 0, 0, 0, 0);
            OcaCommandHandlerController.Instance.Initialize(4096u);
        }

        private static T WaitFor<T>(Func<T> poll) where T : class
        {
            // Returns the first non-null poll result, or null after 100 tries at 50 ms, about 5 s.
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
                // Matches only added services with exactly this name. found is written from the
                // browser's callback and read by the polling loop.
                browser.ServiceBrowseReply += (sender, e) => { if (e.ServiceAdded && e.Service.Name == name) found = e.Service; };
                Assert.Equal(ZeroConfStatusCode.SUCCESS, browser.Browse(0, Ocp1Network.InsecureRegistrationType, Ocp1Network.LocalRegistrationDomain, true));
                // The returned value is not used. found is read after the browser ends and is null
                // if no match appeared.
                WaitFor(() => found);
                // Stops browsing before the browser is disposed.
                browser.Terminate(true);
            }
            return found;
        }

        private static OcaSessionID Connect(string host, ushort port)
        {
            // Returns the session id. The test checks it against OcaSessionID.Invalid to detect a
            // failed connect.
            return OcaCommandHandlerController.Instance.Connect((OcaONo)9000u, new Ocp1ConnectParameters(new OcaString(host), port, SocketNetworkProtocolType.Tcp, null, new OcaString(host), false, new OcaString(string.Empty)));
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
            // Compares the model GUID as its 64-bit value.
            Assert.Equal(0xAB1200000007UL, (ulong)modelGUID.ToUint64());
            ReadOnlyCollection<OcaVersion> versions;
            Assert.Equal(OcaStatus.OK, new OcaFirmwareManagerProxy(sessionID).GetComponentVersions(out versions));
            // Checks only the major, minor and build numbers of the first component version.
            Assert.Equal(new uint[] { 2, 1, 300 }, new[] { (uint)versions[0].Major, (uint)versions[0].Minor, (uint)versions[0].Build });
            OcaCommandHandlerController.Instance.Disconnect(sessionID);
        }

        [Fact]
        public void StateChangeReachesTheSubscribedEventHandler()
        {
            // As the firmware tool subscribes to the device manager's state before an update.
            OcaSessionID sessionID = Connect("127.0.0.1", 51011);
            // A fresh object number from the block keeps the handler apart from existing objects.
            // Adding the handler to the root block places it where the subscription's method
            // address points.
            OcaDeviceManagerEventHandler handler = new OcaDeviceManagerEventHandler(OcaBlock.GetNewObjectNumber(), false, new OcaString("DeviceManagerEventHandler"));
            OcaBlock.RootBlock.AddObject(handler);
            object changed = null;
            // changed holds the boxed device state once the event fires and stays null until then,
            // which is what WaitFor polls.
            handler.StateChanged += (sender, e) => changed = e.DeviceState;
            OcaSubscriptionManagerProxy subscriptions = new OcaSubscriptionManagerProxy(sessionID);
            OcaEvent ocaEvent = new OcaEvent(new OcaDeviceManagerProxy(sessionID).TargetONo, OcaRootEventHandler.PropertyChangedEventID);
            // The subscription targets the handler's OnEvent method with reliable delivery. The
            // empty blob and address are passed as they are.
            Assert.Equal(OcaStatus.OK, subscriptions.AddSubscription(ocaEvent, new OcaMethod(handler.ObjectNumber, OcaEventHandler.OnEventMethodID), new OcaBlob(new OcaUint8[0]), OcaNotificationDeliveryMode.Reliable, new Ocp1NetworkAddress(new OcaString(""), (ushort)0)));
            // Starting an active image update on component 0 is expected to move the device to
            // Updating, and that change arrives as a property-changed event.
            new OcaFirmwareManagerProxy(sessionID).BeginActiveImageUpdate((OcaComponent)0);
            Assert.Equal(OcaDeviceState.Updating, WaitFor(() => changed));
            // Removes the handler from the root block before disconnecting.
            OcaBlock.RootBlock.RemoveObject(handler.ObjectNumber);
            OcaCommandHandlerController.Instance.Disconnect(sessionID);
        }
    }
}
