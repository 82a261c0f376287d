using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ixdalin.Omneo.Events;
using Ixdalin.Omneo.MelriRia.App.GUI.Controls;
using Ixdalin.Omneo.MelriRia.ApplicationLayer;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.GUI.Dialogs;
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;
using Oca.Occ.DataTypes.EventSubscription;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// Starts the tool's layers once against the simulated devices of melriria-devices.xml (AMP-1, AMP-2, MIX-1;
    /// AMP-1 "Out 1" already feeds AMP-2 "In 1" by unicast).
    /// </summary>
    public class SimulatedNetwork : IDisposable
    {
        public SimulatedNetwork()
        {
            // Sets the variable before the controller starts, so the device file is in place when
            // the layers come up.
            Environment.SetEnvironmentVariable("OCA_STANDIN_DEVICES", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "melriria-devices.xml"));
            MainController.Instance.Initialize((sender, e) => { });
            // Polls up to 200 times at 50 ms, about ten seconds, for all three devices. The result
            // is ignored, so a device that is still missing shows up as a failed lookup inside a
            // test.
            DeviceJobTests.WaitFor(() => 3 == MainController.Instance.ViewModelController.DeviceViewModels.Count);
        }

        public void Dispose()
        {
            // Disposes the shared controller after all tests of the class have run.
            MainController.Instance.Dispose();
        }
    }

    public class DeviceJobTests : IClassFixture<SimulatedNetwork>
    {
        /// <summary>
        /// Checks the condition before each sleep and once more at the end, so the result reflects
        /// the final state. With the default 200 tries the wait lasts at most about 10 s (200 × 50
        /// ms) plus the time the checks take. A condition that is already true returns at once.
        /// </summary>
        internal static bool WaitFor(Func<bool> condition, int tries = 200)
        {
            for (int i = 0; i < tries && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        private static DeviceViewModel Device(string name)
        {
            // Single throws when no device, or more than one device, has the name.
            return MainController.Instance.ViewModelController.DeviceViewModels.Single(d => d.Name == name);
        }

        private static bool Routes(ReceiveChannelViewModel rx, TransmitChannelViewModel tx, ConnectionState state)
        {
            // Polls the routing state shown for the pair until it equals the expected state or the
            // wait runs out.
            return WaitFor(() => state == rx.GetRoutingState(tx));
        }

        [Fact]
        public void DiscoveredDevicesShowTheirChannelsAndTheExistingRoute()
        {
            // Expects the four transmit channels on AMP-1 and the four receive channels on MIX-1
            // that the device file sets up.
            Assert.Equal(4, Device("AMP-1").TxChannelViewModels.Count);
            Assert.Equal(4, Device("MIX-1").RxChannelViewModels.Count);
            Assert.True(Device("AMP-2").RxChannelViewModels[0].IsReceiving(Device("AMP-1").TxChannelViewModels[0]));
        }

        [Fact]
        public void UnicastRouteIsMadeAndDeleted()
        {
            var tx = Device("AMP-1").TxChannelViewModels[1];
            var rx = Device("AMP-2").RxChannelViewModels[1];
            // SetupConnection returns whether the request was accepted. The route itself appears
            // later, which is why its state is polled.
            Assert.True(rx.SetupConnection(false, tx, ConnectionSetupEnum.Unicast));
            Assert.True(Routes(rx, tx, ConnectionState.UnsecureUnicast));

            // Removal is also asynchronous, so the test waits until the receiver no longer reports
            // the transmitter.
            rx.RemoveConnection(tx);
            Assert.True(WaitFor(() => !rx.IsReceiving(tx)));
        }

        [Fact]
        public void MulticastRouteIsMade()
        {
            var tx = Device("AMP-1").TxChannelViewModels[2];
            var rx = Device("MIX-1").RxChannelViewModels[2];
            Assert.True(rx.SetupConnection(false, tx, ConnectionSetupEnum.Multicast));
            Assert.True(Routes(rx, tx, ConnectionState.UnsecuredMulticast));
        }

        /// <summary>
        /// Reads a private instance field by name through reflection.
        /// </summary>
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void DevicesOneToOneLinkSwitchesToOneToMany()
        {
            var tx = Device("AMP-1").TxChannelViewModels[0];
            var rx = Device("MIX-1").RxChannelViewModels[1];
            var switched = Device("AMP-2").RxChannelViewModels[0];
            // MIX-1 "In 2" takes AMP-1 "Out 1" one-to-many, so the one-to-one link of the device data (to AMP-2 "In 1") switches
            // over. The removal of AMP-1's one-to-one flow is held until a later flow change of AMP-1 has been handled, where
            // their delivery lets the later one pass it; delivered in order, it waits a second.
            object proxy = typeof(DeviceManager).GetMethod("FindDeviceProxyById", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(DeviceManager.Instance, new object[] { tx.DeviceReferenceId });
            // Follows three private fields down to the handler that holds the direct-flows-changed
            // delegate. The inner two fields share a name, one nesting level each.
            object handler = Field(Field(Field(proxy, "m_omneoEventHandler"), "m_networkDanteEventHandler"), "m_networkDanteEventHandler");
            // This private delegate field raises direct-flow changes. Writing it replaces every
            // subscriber at once, and tool keeps the list that was there before.
            FieldInfo raised = handler.GetType().GetField("m_directFlowsChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            Delegate tool = (Delegate)raised.GetValue(handler);
            using (ManualResetEvent later = new ManualResetEvent(false))
            {
                // hold delays a deletion notice for up to one second, or until release sees a
                // change that is not a deletion. Because hold runs first, the tool's own handlers
                // receive that deletion only afterwards.
                EventHandler<OmneoDirectFlowsChangedEventArgs> hold = (sender, e) => { if (OcaPropertyChangeType.ItemDeleted == e.ChangeType) later.WaitOne(1000); };
                EventHandler<OmneoDirectFlowsChangedEventArgs> release = (sender, e) => { if (OcaPropertyChangeType.ItemDeleted != e.ChangeType) later.Set(); };
                // Invocation follows the argument order: hold, then the tool's existing handlers,
                // then release.
                raised.SetValue(handler, Delegate.Combine(hold, tool, release));
                try
                {
                    Assert.True(rx.SetupConnection(false, tx, ConnectionSetupEnum.Multicast));
                    Assert.True(Routes(rx, tx, ConnectionState.UnsecuredMulticast));
                    // The old one-to-one receiver must now show the same multicast state, which
                    // shows that it was switched over.
                    Assert.True(Routes(switched, tx, ConnectionState.UnsecuredMulticast));
                }
                finally
                {
                    // Puts the original delegate list back so later tests get delivery without the
                    // added delay.
                    raised.SetValue(handler, tool);
                }
            }
        }

        [Fact]
        public void LocalLoopbackRouteIsMade()
        {
            // The transmitter and receiver are both on MIX-1, so the requested unicast route is
            // expected to show as a local loopback.
            var tx = Device("MIX-1").TxChannelViewModels[3];
            var rx = Device("MIX-1").RxChannelViewModels[0];
            Assert.True(rx.SetupConnection(false, tx, ConnectionSetupEnum.Unicast));
            Assert.True(Routes(rx, tx, ConnectionState.LocalLoopBack));
        }

        [Fact]
        public void LabelBasedRouteIsShownAndDeleted()
        {
            var tx = Device("AMP-1").TxChannelViewModels[3];
            var rx = Device("MIX-1").RxChannelViewModels[3];
            // Nothing is set up first, so this route is expected to come from the device data.
            Assert.True(Routes(rx, tx, ConnectionState.LabelBased));

            rx.RemoveConnection(tx);
            // After removal, the test waits for the state to go back to NoConnection.
            Assert.True(Routes(rx, tx, ConnectionState.NoConnection));
        }

        [Fact]
        public void SavedSettingsAreThoseOfTheRebootedDevice()
        {
            // Holds the reference so the finally block can rename the device even if the test
            // stops early.
            Guid mix = Device("MIX-1").DeviceReference;
            try
            {
                // Opens and cleans up the overview window before any device change, checking that
                // it opens with AMP-1 in the name field.
                using (DeviceOverviewWindow window = new DeviceOverviewWindow(false))
                {
                    window.Show();
                    Assert.Equal("AMP-1", window.Controls.Find("txtbDeviceName", true)[0].Text);
                    window.Cleanup();
                }
                Assert.True(DeviceManager.Instance.ChangeDeviceName(mix, "MIX-2"));
                Assert.True(DeviceManager.Instance.ChangeDeviceLatency(mix, 0.005f));
                Assert.True(DeviceManager.Instance.ChangeDeviceNetworkMode(mix, DeviceNetworkModeEnum.RapidSpanningTree));
                // Name, latency and network mode are changed before the reboot. The checks below
                // expect the device to come back with them.
                Assert.True(DeviceManager.Instance.RebootDevice(mix));

                // The old reference must first vanish from the list, after which the device must
                // reappear with the new settings. The 0.005 passed to ChangeDeviceLatency is
                // checked as 5000 in RxLatency.
                Assert.True(WaitFor(() => MainController.Instance.ViewModelController.DeviceViewModels.All(d => d.DeviceReference != mix)));
                Assert.True(WaitFor(() => MainController.Instance.ViewModelController.DeviceViewModels.Any(d => d.Name == "MIX-2"
                    && 5000 == d.RxLatency && DeviceNetworkModeEnum.RapidSpanningTree == d.CurrentNetworkMode)));
            }
            finally
            {
                // Renames the device back by the reference held at the start, then waits for MIX-1
                // with its four receive channels so later tests find it. The wait's result is not
                // checked.
                DeviceManager.Instance.ChangeDeviceName(mix, "MIX-1");
                WaitFor(() => MainController.Instance.ViewModelController.DeviceViewModels.Any(d => d.Name == "MIX-1" && 4 == d.RxChannelViewModels.Count));
            }
        }

        [Fact]
        public void LockedRouteIsRestoredAfterARestart()
        {
            var tx = Device("AMP-1").TxChannelViewModels[0];
            var rx = Device("AMP-2").RxChannelViewModels[0];
            // Locked as the lock button does; the restart finds the lock and its connections in the stored files.
            RestoreManager.Instance.Locked = true;
            MainController.Instance.ViewModelController.LockAudioPresets = true;
            RestoreManager.Instance.Locked = false;
            // Shuts the restore manager down. Initialize below starts it again with the lock flag
            // that the view model holds.
            RestoreManager.Instance.Shutdown();
            // The routing control is sized and drawn off screen so that a pixel can be sampled.
            RoutingControl routing = new RoutingControl() { Size = new Size(300, 300) };
            try
            {
                Assert.True(RestoreManager.Instance.Initialize(MainController.Instance.ViewModelController.LockAudioPresets));
                using (Bitmap bitmap = new Bitmap(300, 300))
                {
                    routing.DrawToBitmap(bitmap, new Rectangle(0, 0, 300, 300));
                    Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(38, 38).ToArgb());
                }

                // With the lock set, a removed route is expected to come back. The test first
                // waits for the route to go, then waits up to 400 tries, about 20 s, for it to
                // return.
                rx.RemoveConnection(tx);
                Assert.True(WaitFor(() => !rx.IsReceiving(tx)));
                Assert.True(WaitFor(() => rx.IsReceiving(tx), 400));
            }
            finally
            {
                // Cleans up the control and clears both lock flags so later tests run unlocked.
                routing.Cleanup();
                RestoreManager.Instance.Locked = false;
                MainController.Instance.ViewModelController.LockAudioPresets = false;
            }
        }
    }
}
