/*
 * Works the editor controls and the user settings without any device: each test sets values
 * through public properties, reads them back and compares. The geometry test goes through Store
 * and a fresh Load, so it checks what was persisted, not the object still in memory.
 */
using System;
using System.Drawing;
using System.IO;
using Ixdalin.Omneo.Arni.UI;
using Ixdalin.Omneo.Arni.UI.Controls;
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
            // Pair gives a redundant Standard configuration whose third address becomes
            // RedundancySharedIP, and that value must survive the round trip through the control.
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
        public void TickingWebAccessKeepsTheStoredPasswordHash()
        {
            using (var web = new WebInterfaceControl())
            {
                web.WebInterfaceEnabled = false;
                web.UserName = "admin";
                web.PasswordHash = "5f933566e6a228758725650790720349";
                ((System.Windows.Forms.CheckBox)web.Controls.Find("m_cbEnabled", true)[0]).Checked = true;
                // The checkbox is private to the control and is found by name with a recursive
                // search. Setting Checked raises CheckedChanged as a click would, and this
                // assertion requires that the hash set before it survives.
                Assert.Equal("5f933566e6a228758725650790720349", web.PasswordHash);
            }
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
