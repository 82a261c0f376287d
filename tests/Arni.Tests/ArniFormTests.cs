using System;
using System.Drawing;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.Arni.UI;
using Ixdalin.Omneo.Arni.UI.Controls;
using Ixdalin.Omneo.DataTypes;
using Xunit;

namespace Arni.Tests
{
    /// <summary>
    /// Jobs that live in the forms: showing and validating an ARNI's settings, window geometry.
    /// </summary>
    public class ArniFormTests
    {
        [Fact]
        public void SettingsControlShowsAndValidatesAConfiguration()
        {
            var cfg = ArniRulesTests.Pair("192.168.0.11", "192.168.0.12", "192.168.0.13");
            cfg.IGMPQuerierVersion = 2;
            cfg.DhcpEnabled = false;
            using (var control = new ArniConfigurationControl())
            {
                control.SingleSubnet = true;
                control.IgmpEnabled = true;
                control.Configuration = cfg;
                Assert.True(control.ValidateInputs());
                var shown = control.Configuration;
                Assert.Equal("192.168.0.13", shown.RedundancySharedIP);
                Assert.Equal((ushort)2, shown.IGMPQuerierVersion);
            }
        }

        [Fact]
        public void ConfigureFormShowsTheSecondaryHalf()
        {
            var cfg = ArniRulesTests.Pair("172.16.0.11", "172.16.0.12", "172.16.0.13");
            using (var form = new ConfigureArniForm("step", cfg, false, false, false, false, false, true, false))
            {
                Assert.Equal("172.16.0.11", form.Configuration.IPAddress);
                Assert.Equal("arni-s", form.Configuration.HostNameRedundant);
            }
        }

        [Fact]
        public void StartChoosesTheNetworkAdapter()
        {
            var type = Type.GetType("Ixdalin.Dalrenex.Arni.Program+ArniControllerFactory, Ixdalin.Dalrenex.Arni");
            var factory = (IArniControllerFactory)Activator.CreateInstance(type, true);
            string name, suffix;
            System.Net.NetworkInformation.UnicastIPAddressInformationCollection addresses;
            Assert.True(factory.GetNetworkInterfaceIndex(out name, out suffix, out addresses) > 0);
        }

        [Fact]
        public void WindowGeometryIsKept()
        {
            var settings = UserSettings.Load();
            settings.WindowSize = new Size(801, 603);
            settings.WindowLocation = new Point(17, 19);
            settings.Store();
            var again = UserSettings.Load();
            Assert.Equal(new Size(801, 603), again.WindowSize);
            Assert.Equal(new Point(17, 19), again.WindowLocation);
        }
    }
}
