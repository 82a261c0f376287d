using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.Arni.UI;
using Ixdalin.Omneo.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Xunit;

namespace Arni.Tests
{
    /// <summary>
    /// The rules the ARNI jobs rest on: pairing, virtual host ids, out-of-sync comparison, the file.
    /// </summary>
    public class ArniRulesTests
    {
        /// <summary>
        /// Starts from the default settings and sets only the type, the own address, redundancy
        /// with peer and shared address, and the two host names.
        /// PairStillAtVirtualHostIdZeroIsNotInSync relies on the defaults leaving VirtualHostId at
        /// zero.
        /// </summary>
        internal static ArniConfiguration Pair(string ip, string peer, string shared)
        {
            var c = new ArniConfiguration();
            c.LoadDefaultSettings();
            c.DeviceType = OmneoArniDeviceType.Standard;
            c.IPAddress = ip;
            c.RedundancyEnabled = true;
            c.RedundancyPeerIP = peer;
            c.RedundancySharedIP = shared;
            c.HostName = "arni-p";
            c.HostNameRedundant = "arni-s";
            return c;
        }

        [Fact]
        public void PairGivesPrimaryAndSecondaryStatesAndSecondaryHalf()
        {
            var cfg = Pair("172.16.0.11", "172.16.0.12", "172.16.0.13");
            // DeviceStates gives one entry per half: the primary first, then the peer with Primary
            // false.
            var states = ArniNetworkConfiguration.DeviceStates(cfg);
            Assert.Equal(2, states.Count);
            Assert.Equal(ArniDeviceState.DeviceType.StandardPrimary, states[0].ArniType);
            Assert.Equal("172.16.0.12", states[1].IPAddress);
            Assert.False(states[1].Primary);
            // SecondaryDevice mirrors the pair: the peer address becomes IPAddress, the own
            // address becomes RedundancyPeerIP, and HostNameRedundant becomes HostName.
            var sec = cfg.SecondaryDevice;
            Assert.Equal("172.16.0.12", sec.IPAddress);
            Assert.Equal("172.16.0.11", sec.RedundancyPeerIP);
            Assert.Equal("arni-s", sec.HostName);
        }

        [Fact]
        public void FreeVirtualHostIdFillsTheFirstGap()
        {
            var net = new ArniNetworkConfiguration();
            // Ids 1, 2 and 4 are taken, each pair on its own addresses. The added pair has no id
            // set, so AddArni must give it 3, the lowest free id, not 5 after the highest.
            foreach (ushort id in new ushort[] { 1, 2, 4 })
            {
                var c = Pair("10.0.0." + id, "10.0.1." + id, "10.0.2." + id);
                c.VirtualHostId = id;
                net.AddArni(c);
            }
            var added = Pair("10.0.0.9", "10.0.1.9", "10.0.2.9");
            net.AddArni(added);
            Assert.Equal((ushort)3, added.VirtualHostId);
        }

        [Fact]
        public void OutOfSyncComparisonSeesAChangedSettingOnEitherHalf()
        {
            var stored = Pair("172.16.0.11", "172.16.0.12", "172.16.0.13");
            stored.VirtualHostId = 5;
            // Clone gives a separate copy, so flipping DhcpEnabled on it leaves stored unchanged
            // and EqualsPrimary must see the difference.
            var device = stored.Clone();
            Assert.True(stored.EqualsPrimary(device));
            Assert.True(stored.EqualsSecondary(stored.SecondaryDevice));
            device.DhcpEnabled = !device.DhcpEnabled;
            Assert.False(stored.EqualsPrimary(device));
            var sec = stored.SecondaryDevice;
            // Only the secondary half gets a different id (7 against 5), and EqualsSecondary must
            // report it.
            sec.VirtualHostId = 7;
            Assert.False(stored.EqualsSecondary(sec));
        }

        [Fact]
        public void PairStillAtVirtualHostIdZeroIsNotInSync()
        {
            var stored = Pair("172.16.0.11", "172.16.0.12", "172.16.0.13");
            // Even an exact clone compares unequal while VirtualHostId is zero, so a pair that has
            // not yet been given an id counts as out of sync.
            Assert.False(stored.EqualsPrimary(stored.Clone()));
            Assert.False(stored.EqualsSecondary(stored.SecondaryDevice));
        }

        [Fact]
        public void RemovingThePrimaryPromotesItsPeer()
        {
            var net = new ArniNetworkConfiguration();
            net.AddArni(Pair("172.16.0.11", "172.16.0.12", "172.16.0.13"));
            // RemoveDevice returns the configuration that stays: the peer, turned into a
            // standalone device under its own address and host name.
            var left = net.RemoveDevice("172.16.0.11");
            Assert.Equal("172.16.0.12", left.IPAddress);
            Assert.Equal("arni-s", left.HostName);
            Assert.False(left.RedundancyEnabled);
            Assert.Equal(1, net.DeviceCount);
        }

        [Fact]
        public void SaveAndLoadKeepTheDevices()
        {
            var net = new ArniNetworkConfiguration();
            net.AddArni(Pair("172.16.0.11", "172.16.0.12", "172.16.0.13"));
            // Written to the temp folder and deleted once the form check is done. Save reports
            // success with true.
            string file = Path.Combine(Path.GetTempPath(), "arni-rules-test.nc");
            Assert.True(net.Save(file));
            var loaded = ArniNetworkConfiguration.Load(file);
            // Opened by the tool, with ARNIs whose Connected event comes while they are registered.
            using (var form = new MainForm())
            {
                var controller = new AtOnceController(loaded);
                // The controller, the file name and OnDeviceConnectionChanged are private members
                // reached by name through reflection. Renaming any of them breaks this test at run
                // time, not at build time.
                typeof(MainForm).GetField("m_controller", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, controller);
                typeof(MainForm).GetField("m_configurationFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, file);
                controller.DeviceConnectionChanged += (EventHandler<ArniDeviceConnectionChangedEventArgs>)Delegate.CreateDelegate(
                    typeof(EventHandler<ArniDeviceConnectionChangedEventArgs>), form, "OnDeviceConnectionChanged");
                // The test relies on showing the form and pumping the message queue once to make
                // the form register the loaded devices. Each registration comes back as Connected
                // at once, so both halves of the pair must show as Connected.
                form.Show();
                Application.DoEvents();
                var entries = ((ListBox)form.Controls.Find("m_lbDevices", true)[0]).Items.Cast<ArniDeviceState>();
                Assert.Equal(2, entries.Count(s => ArniDeviceState.ConnectionState.Connected == s.State));
            }
            File.Delete(file);
            Assert.Equal(1, loaded.DeviceCount);
            Assert.Equal(OmneoArniDeviceType.Standard, loaded.Devices[0].DeviceType);
            Assert.Equal("172.16.0.12", loaded.Devices[0].RedundancyPeerIP);
            Assert.Equal((ushort)1, loaded.Devices[0].VirtualHostId);
            // A Standard ARNI's subdomain is the fixed one, whatever was set.
            Assert.Equal("parent" + ArniConfiguration.DNS_PARENT_DOMAIN, loaded.Devices[0].DnsDomain);
        }

        /// <summary>
        /// Minimal IArniController: RegisterDevice raises Connected synchronously, reads come from
        /// the loaded network, and writes, CARP setup, reset and the two queries give false or
        /// null.
        /// </summary>
        private class AtOnceController : IArniController
        {
            private readonly ArniNetworkConfiguration m_net;
            public AtOnceController(ArniNetworkConfiguration net) { m_net = net; }
            public event EventHandler<ArniDeviceConnectionChangedEventArgs> DeviceConnectionChanged;
            public OcaONo NetworkONo => (OcaONo)9500u;
            /// <summary>
            /// Raises the event with no null check, so a handler must be subscribed before any
            /// device is registered. The test subscribes before Show.
            /// </summary>
            public void RegisterDevice(string host) => DeviceConnectionChanged(this, new ArniDeviceConnectionChangedEventArgs(host, ArniStatus.Connected));
            public void UnregisterDevice(string host) { }
            /// <summary>
            /// For a host other than the stored configuration's own address, such as the peer's,
            /// the secondary half is returned.
            /// </summary>
            public ArniConfiguration ReadArniConfig(string host) { var c = m_net.GetConfiguration(host); return host == c.IPAddress ? c : c.SecondaryDevice; }
            public bool WriteArniConfig(string host, ArniConfiguration config) => false;
            public bool ConfigureCarp(string host, bool enabled, ushort virtualHostId, string sharedIp) => false;
            public UnicastDevices GetUnicastDevices(string host) => null;
            public ReadOnlyCollection<OmneoDnsSubdomain> GetSubdomains(string host) => null;
            public bool ResetToDefault(string host) => false;
            public void Dispose() { }
        }
    }
}
