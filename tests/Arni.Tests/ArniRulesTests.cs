using System.IO;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.DataTypes;
using Xunit;

namespace Arni.Tests
{
    /// <summary>
    /// The rules the ARNI jobs rest on: pairing, virtual host ids, out-of-sync comparison, the file.
    /// </summary>
    public class ArniRulesTests
    {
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
            var states = ArniNetworkConfiguration.DeviceStates(cfg);
            Assert.Equal(2, states.Count);
            Assert.Equal(ArniDeviceState.DeviceType.StandardPrimary, states[0].ArniType);
            Assert.Equal("172.16.0.12", states[1].IPAddress);
            Assert.False(states[1].Primary);
            var sec = cfg.SecondaryDevice;
            Assert.Equal("172.16.0.12", sec.IPAddress);
            Assert.Equal("172.16.0.11", sec.RedundancyPeerIP);
            Assert.Equal("arni-s", sec.HostName);
        }

        [Fact]
        public void FreeVirtualHostIdFillsTheFirstGap()
        {
            var net = new ArniNetworkConfiguration();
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
            var device = stored.Clone();
            Assert.True(stored.EqualsPrimary(device));
            Assert.True(stored.EqualsSecondary(stored.SecondaryDevice));
            device.DhcpEnabled = !device.DhcpEnabled;
            Assert.False(stored.EqualsPrimary(device));
            var sec = stored.SecondaryDevice;
            sec.VirtualHostId = 7;
            Assert.False(stored.EqualsSecondary(sec));
        }

        [Fact]
        public void RemovingThePrimaryPromotesItsPeer()
        {
            var net = new ArniNetworkConfiguration();
            net.AddArni(Pair("172.16.0.11", "172.16.0.12", "172.16.0.13"));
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
            string file = Path.Combine(Path.GetTempPath(), "arni-rules-test.nc");
            Assert.True(net.Save(file));
            var loaded = ArniNetworkConfiguration.Load(file);
            File.Delete(file);
            Assert.Equal(1, loaded.DeviceCount);
            Assert.Equal(OmneoArniDeviceType.Standard, loaded.Devices[0].DeviceType);
            Assert.Equal("172.16.0.12", loaded.Devices[0].RedundancyPeerIP);
            Assert.Equal((ushort)1, loaded.Devices[0].VirtualHostId);
            // A Standard ARNI's subdomain is the fixed one, whatever was set.
            Assert.Equal("parent" + ArniConfiguration.DNS_PARENT_DOMAIN, loaded.Devices[0].DnsDomain);
        }
    }
}
