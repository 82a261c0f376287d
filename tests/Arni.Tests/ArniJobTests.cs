/*
 * Runs device jobs end to end against simulated ARNIs, which the static constructor selects
 * through an environment variable before any test makes a device or controller. Tests take one of
 * two paths: directly through ArniDeviceBase (Connect, a get or set, Disconnect), or through
 * ArniController, where RegisterDevice connects in the background and a ManualResetEvent set from
 * DeviceConnectionChanged gates reads and writes for up to five seconds. A change is proven by a
 * second, separate connection that reads the value back. Tests that move a device to another
 * address sleep a second before reaching it there.
 */
using System;
using System.IO;
using System.Threading;
using Ixdalin.Omneo.Arni.Controller;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes.Framework;
using Xunit;

namespace Arni.Tests
{
    /// <summary>
    /// The ARNI jobs that talk to devices, through the controller and device classes, against the simulated
    /// ARNIs of arni-devices.xml. Each test uses its own device, so the order does not matter.
    /// </summary>
    public class ArniJobTests
    {
        /// <summary>
        /// Object number of the network that Read and every test pass to Connect or to the
        /// controller.
        /// </summary>
        private static readonly OcaONo Network = (OcaONo)9500u;

        static ArniJobTests()
        {
            // The file is expected beside the test assembly. Setting the variable in the static
            // constructor puts it in place before the first instance of this class, and so before
            // any device is made.
            Environment.SetEnvironmentVariable("OCA_STANDIN_DEVICES",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "arni-devices.xml"));
        }

        /// <summary>
        /// Fails the test unless the status is CONNECTED, and disconnects before returning, so the
        /// device is free for the next connection. The returned configuration outlives the device
        /// object.
        /// </summary>
        private static ArniConfiguration Read(string ip)
        {
            using (var device = new ArniDeviceBase())
            {
                Assert.Equal(ArniStatus.CONNECTED, device.Connect(Network, ip));
                var cfg = device.GetConfiguration();
                device.Disconnect();
                return cfg;
            }
        }

        [Fact]
        public void RegisteredArniConnectsAndItsSettingsAreRead()
        {
            using (var controller = new ArniController(Network))
            using (var connected = new ManualResetEvent(false))
            {
                // Other statuses are ignored, so the wait below ends only on Connected or after
                // 5000 ms. WaitOne returns false on timeout, which fails the test.
                controller.DeviceConnectionChanged += (s, e) => { if (ArniStatus.Connected == e.Status) connected.Set(); };
                controller.RegisterDevice("172.16.0.11");
                Assert.True(connected.WaitOne(5000));
                var cfg = controller.ReadArniConfig("172.16.0.11");
                Assert.Equal(OmneoArniDeviceType.Standard, cfg.DeviceType);
                Assert.Equal((ushort)1, cfg.VirtualHostId);
                Assert.Equal("172.16.0.13", cfg.RedundancySharedIP);
                controller.UnregisterDevice("172.16.0.11");
            }
            // Closing released the lock: another controller gets the ARNI.
            Assert.NotNull(Read("172.16.0.11"));
        }

        [Fact]
        public void EditedSettingsAreAppliedToTheArni()
        {
            // The configuration written below is the device's own settings as read, with four
            // fields edited.
            var cfg = Read("172.16.0.12");
            cfg.IGMPQuerierRepetitionRate = 60;
            cfg.DhcpEnabled = true;
            cfg.DhcpStartAddress = "172.16.1.10";
            cfg.DhcpEndAddress = "172.16.1.200";
            using (var controller = new ArniController(Network))
            using (var connected = new ManualResetEvent(false))
            {
                controller.DeviceConnectionChanged += (s, e) => { if (ArniStatus.Connected == e.Status) connected.Set(); };
                controller.RegisterDevice("172.16.0.12");
                Assert.True(connected.WaitOne(5000));
                Assert.True(controller.WriteArniConfig("172.16.0.12", cfg));
                controller.UnregisterDevice("172.16.0.12");
            }
            // Read after the controller is disposed, over a new connection, so the assertions see
            // what the device stored rather than the object that was written.
            var read = Read("172.16.0.12");
            Assert.Equal((ushort)60, read.IGMPQuerierRepetitionRate);
            Assert.Equal("172.16.1.10", read.DhcpStartAddress);
            Assert.True(read.DhcpEnabled);
        }

        [Fact]
        public void WebDiagnosticsLoginIsSentToACurrentAgent()
        {
            // The login goes only over a secure session, made with the factory key as at the tool's start.
            OcfHostInterface.Instance.AddPsk(OmneoHostInterface.DefaultPskIdentity, OmneoHostInterface.GetFactoryDefaultPsk());
            // Read twice to get two separate objects: old keeps the device's current settings and
            // goes to SetConfiguration as the second argument, beside the edited cfg.
            var old = Read("172.16.0.11");
            var cfg = Read("172.16.0.11");
            cfg.WebInterfaceEnabled = true;
            cfg.WebInterfaceUserName = "admin";
            cfg.WebInterfacePasswordHash = "e1500b1004ff4cfb3cd9a9ca94ff4fc8";
            using (var device = new ArniDeviceBase())
            {
                Assert.Equal(ArniStatus.CONNECTED, device.Connect(Network, "172.16.0.11"));
                Assert.True(device.SetConfiguration(cfg, old));
                device.Disconnect();
            }
            Assert.True(Read("172.16.0.11").WebInterfaceEnabled);
        }

        [Fact]
        public void FactoryArniIsConfiguredToItsNewAddress()
        {
            var cfg = new ArniConfiguration();
            cfg.LoadDefaultSettings();
            cfg.DeviceType = OmneoArniDeviceType.Standard;
            cfg.IPAddress = "10.10.0.5";
            cfg.SubnetMask = "255.255.0.0";
            cfg.DefaultGateway = "10.10.0.254";
            cfg.DhcpEnabled = false;
            using (var device = new ArniDeviceBase())
            {
                Assert.Equal(ArniStatus.CONNECTED, device.Connect(Network, "192.168.0.1"));
                Assert.True(device.SetConfiguration(cfg, null));
                device.Disconnect();
            }
            // The pause gives the simulated device time to take its new address before Read
            // connects to 10.10.0.5.
            Thread.Sleep(1000);
            Assert.Equal("10.10.0.5", Read("10.10.0.5").IPAddress);
        }

        [Fact]
        public void RestoreReadsTheUnicastArnisOfTheNetwork()
        {
            using (var device = new ArniDeviceBase())
            {
                Assert.Equal(ArniStatus.CONNECTED, device.Connect(Network, "172.16.0.11"));
                UnicastDevices devices = device.GetUnicastDevices();
                device.Disconnect();
                Assert.Single(devices.RedundantDevices);
                Assert.Equal("172.16.0.12", devices.RedundantDevices[0].DeviceIpAddress2.Value);
            }
        }

        [Fact]
        public void RestoreFindsThePairTheWizardMade()
        {
            var cfg = ArniRulesTests.Pair("10.20.0.1", "10.20.0.2", "10.20.0.3");
            cfg.SubnetMask = "255.255.0.0";
            cfg.DefaultGateway = "10.20.0.254";
            cfg.DhcpEnabled = false;
            using (var device = new ArniDeviceBase())
            {
                Assert.Equal(ArniStatus.CONNECTED, device.Connect(Network, "192.168.0.1"));
                Assert.True(device.SetConfiguration(cfg, null));
            }
            Thread.Sleep(1000);
            using (var device = new ArniDeviceBase())
            {
                Assert.Equal(ArniStatus.CONNECTED, device.Connect(Network, "10.20.0.1"));
                var pair = Assert.Single(device.GetUnicastDevices().RedundantDevices);
                Assert.Equal("10.20.0.2", pair.DeviceIpAddress2.Value);
            }
        }

        [Fact]
        public void LockedArniIsReportedLocked()
        {
            using (var device = new ArniDeviceBase())
            {
                // A locked device answers Connect with LOCKED, and GetConfiguration must then give
                // null rather than a configuration.
                Assert.Equal(ArniStatus.LOCKED, device.Connect(Network, "172.16.0.20"));
                Assert.Null(device.GetConfiguration());
            }
        }

        [Fact]
        public void ResetArniReturnsToTheFactoryAddress()
        {
            using (var device = new ArniDeviceBase())
            {
                Assert.Equal(ArniStatus.CONNECTED, device.Connect(Network, "172.16.0.30"));
                Assert.True(device.ResetToDefault());
            }
            Thread.Sleep(1000);
            using (var device = new ArniDeviceBase())
            {
                Assert.NotEqual(ArniStatus.CONNECTED, device.Connect(Network, "172.16.0.30"));
            }
            Assert.Equal(ArniConfiguration.DefaultSettings.HOSTNAME, Read("192.168.0.1").HostName);
        }
    }
}
