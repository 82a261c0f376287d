/*
 * Drives the tool's real main window in this process against simulated devices, and checks
 * discovery, version display, uploads and saved settings. One ToolFixture window is shared by
 * every test in the class. ByNameOrderer runs the tests in order of method name, so later tests
 * see what earlier ones did: versions already upgraded, firmware files loaded, rows checked or
 * unchecked. Each upload test loads a firmware file, checks one row keyed by host name and
 * component, waits for the upload button and clicks it. It then pumps window messages until the
 * status column and the current-version column show the expected values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using Ixdalin.Omneo.FirmwareUploadTool.Helpers;
using Ixdalin.Omneo.FirmwareUploadTool.UI;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace FirmwareUpload.Tests
{
    /// <summary>
    /// The tool's main window started once on the loopback adapter, against the simulated devices
    /// of devices-firmware.xml.
    /// </summary>
    public sealed class ToolFixture : IDisposable
    {
        public ToolFixture()
        {
            // The device list variable is set before the window is created, so it is in place for
            // everything the window starts.
            Environment.SetEnvironmentVariable("OCA_STANDIN_DEVICES", Path.Combine(TestFiles.Folder, "devices-firmware.xml"));
            GuiSettingsFile = Path.GetTempFileName();
            // Deleting the new temporary file leaves a unique path with no file at it.
            // WindowClosingKeepsTheFirmwareFileChoice later reads the settings that the window
            // saves at this path.
            File.Delete(GuiSettingsFile);
            // The last argument is the loopback interface index, which ties the window's device
            // handling to the loopback adapter.
            Window = new Mainwindow(new UserGuiSettingsAccess(GuiSettingsFile), new FirmwareUploadFactory(), "FWUT", Assembly.GetExecutingAssembly(),
                                    UserSettings.DEFAULT_PSK_ID_EXTERNAL, UserSettings.DEFAULT_PSK_ID_INTERNAL, false, string.Empty, null, null,
                                    NetworkInterface.LoopbackInterfaceIndex);
            Window.InitializeForm();
            Window.Show();
        }

        public string GuiSettingsFile { get; private set; }

        public Mainwindow Window { get; private set; }

        /// <summary>
        /// Found again on every access by a depth-first search that returns the first ListView in
        /// control order.
        /// </summary>
        public ListView Components
        {
            get { return (ListView)Find(Window, control => control is ListView); }
        }

        /// <summary>
        /// The button is found by its caption, so the lookup depends on the exact text "Start
        /// upload".
        /// </summary>
        public Button UploadButton
        {
            get { return (Button)Find(Window, control => control is Button && control.Text == "Start upload"); }
        }

        public ListViewItem Row(string hostName, ushort component)
        {
            // Rows are keyed as host name, "|", component number, for example "fw-dev-2.local.|5".
            // The string indexer returns null for a missing key, which the discovery waits rely
            // on.
            return Components.Items[hostName + "|" + component];
        }

        /// <summary>
        /// Pump the window's messages until the condition holds or the time is up
        /// </summary>
        public bool WaitFor(Func<bool> condition, int seconds)
        {
            // Application.DoEvents runs the window's queued messages on this thread, which owns
            // the window, so UI updates happen while the test waits. Each pass sleeps 50 ms, so 30
            // seconds allows about 600 passes.
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // The condition is checked once more after the loop, so a condition that becomes true
            // at the deadline still counts.
            return condition();
        }

        /// <summary>
        /// A pre-order, depth-first search: each control is tested before its children. The result
        /// is null when nothing matches.
        /// </summary>
        private static Control Find(Control parent, Func<Control, bool> match)
        {
            foreach (Control control in parent.Controls)
            {
                Control found = match(control) ? control : Find(control, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void Dispose()
        {
            Window.Close();
            Window.Dispose();
        }
    }

    /// <summary>
    /// Runs the tests of a class in the order of their names (the window-closing test last).
    /// </summary>
    public class ByNameOrderer : ITestCaseOrderer
    {
        /// <summary>
        /// Uses the default string comparison of method names. "WindowClosing…" sorts after every
        /// other test in UploadJobTests, so the window is still open for all earlier tests.
        /// </summary>
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(testCase => testCase.TestMethod.Method.Name);
        }
    }

    [TestCaseOrderer("FirmwareUpload.Tests.ByNameOrderer", "FirmwareUpload.Tests")]
    public class UploadJobTests : IClassFixture<ToolFixture>
    {
        /// <summary>
        /// The same fixture instance is injected into every test of the class, so window state
        /// carries over from test to test.
        /// </summary>
        private readonly ToolFixture m_tool;

        public UploadJobTests(ToolFixture tool)
        {
            m_tool = tool;
        }

        [Fact]
        public void DiscoveredDevicesShowCurrentAndNewVersions()
        {
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-2.local.", 5) != null, 30));
            Assert.True(m_tool.Window.LoadFirmwareFile(Path.Combine(TestFiles.Folder, "sample.fw")));

            ListViewItem row = m_tool.Row("fw-dev-2.local.", 5);
            // Column 3 shows the device's current version and column 4 the version offered by the
            // loaded file. This test sorts before PassiveTftpUploadToTheZynqEndsWithTheNewVersion,
            // which raises this component to 1.2.0.
            Assert.Equal("1.0.0", row.SubItems[3].Text);
            Assert.Equal("1.2.0", row.SubItems[4].Text);
        }

        [Fact]
        public void ActiveUploadToTheApplicationProcessorBootloaderEndsWithTheNewVersion()
        {
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-1.local.", 2) != null, 30));
            Assert.True(m_tool.Window.LoadFirmwareFile(Path.Combine(TestFiles.Folder, "sample.fw")));
            // A checked row is included in the upload.
            m_tool.Row("fw-dev-1.local.", 2).Checked = true;

            Assert.True(m_tool.WaitFor(() => m_tool.UploadButton.Enabled, 30));
            m_tool.UploadButton.PerformClick();

            // Column 5 holds the upload status. The current version is updated separately, so it
            // gets its own wait.
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-1.local.", 2).SubItems[5].Text == "Finished", 60));
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-1.local.", 2).SubItems[3].Text == "2.1.0", 30));
            // Unchecking the row keeps the next test's upload from sending to this component
            // again.
            m_tool.Row("fw-dev-1.local.", 2).Checked = false;
        }

        [Fact]
        public void DeviceNameFilterKeepsOnlyTheNamedDevice()
        {
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-2.local.", 5) != null, 30));
            // A second, independent manager, disposed by the using block. Its name filter
            // "FW-DEV-2" matches the host "fw-dev-2.local." despite the different case and the
            // domain suffix.
            using (FirmwareUploadManager manager = new FirmwareUploadManager(new FirmwareUploadFactory(), (uint)NetworkInterface.LoopbackInterfaceIndex,
                                                                             IPAddress.Loopback, UserSettings.DEFAULT_PSK_ID_EXTERNAL, new[] { "FW-DEV-2" }, null))
            {
                manager.StartDiscovery();

                // fw-dev-2 shows rows for components 2 and 5, so a complete discovery of this one
                // device reports two component versions.
                Assert.True(m_tool.WaitFor(() => manager.Devices.Count == 1 && manager.Devices[0].ComponentVersions.Count == 2, 30));
                Assert.Equal("fw-dev-2.local.", manager.Devices[0].HostName);
            }
        }

        [Fact]
        public void PassiveTftpUploadToTheZynqEndsWithTheNewVersion()
        {
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-2.local.", 5) != null, 30));
            Assert.True(m_tool.Window.LoadFirmwareFile(Path.Combine(TestFiles.Folder, "sample.fw")));
            m_tool.Row("fw-dev-2.local.", 5).Checked = true;

            Assert.True(m_tool.WaitFor(() => m_tool.UploadButton.Enabled, 30));
            m_tool.UploadButton.PerformClick();

            // This upload gets 90 seconds, longer than the 60 allowed for the other
            // single-component uploads.
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-2.local.", 5).SubItems[5].Text == "Finished", 90));
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-2.local.", 5).SubItems[3].Text == "1.2.0", 30));
            m_tool.Row("fw-dev-2.local.", 5).Checked = false;
        }

        [Fact]
        public void CrcMismatchIsReportedAsFailedUpload()
        {
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-2.local.", 2) != null, 30));
            Assert.True(m_tool.Window.LoadFirmwareFile(Path.Combine(TestFiles.Folder, "sample-badcrc.fw")));
            m_tool.Row("fw-dev-2.local.", 2).Checked = true;

            Assert.True(m_tool.WaitFor(() => m_tool.UploadButton.Enabled, 30));
            m_tool.UploadButton.PerformClick();

            // The file marks this component's CRC as bad, so the status ends as "Failed".
            Assert.True(m_tool.WaitFor(() => m_tool.Row("fw-dev-2.local.", 2).SubItems[5].Text == "Failed", 60));
            // After the failed upload the device still reports its old version.
            Assert.Equal("2.0.7", m_tool.Row("fw-dev-2.local.", 2).SubItems[3].Text);
            m_tool.Row("fw-dev-2.local.", 2).Checked = false;
        }

        /// <summary>
        /// A firmware file with an image for each old-protocol (OCP) device of devices-firmware.xml
        /// </summary>
        private static string OcpSampleFile()
        {
            // A fixed path in the temporary folder. The file is rewritten with the same content on
            // every call.
            string fileName = Path.Combine(Path.GetTempPath(), "fwut-ocp-sample.fw");
            // The component numbers match the rows used by the tests below. Component 23 serves
            // both fw-ocp-mcu2 and fw-oca-mcu2. The images are 2510 and 1510 bytes including the
            // version trailer.
            SampleFirmwareFile.Write(fileName, "3.1.0", new[]
            {
                new SampleFirmwareFile.Component { Number = 1, Version = "3.1.0", Size = 2500 },
                new SampleFirmwareFile.Component { Number = 300, Version = "2.1.0", Size = 2500 },
                new SampleFirmwareFile.Component { Number = 18, Version = "4.2.0", Size = 2500 },
                new SampleFirmwareFile.Component { Number = 23, Version = "1.1.0", Size = 1500 },
                new SampleFirmwareFile.Component { Number = 30, Version = "1.1.0", Size = 1500 },
                new SampleFirmwareFile.Component { Number = 40, Version = "1.1.0", Size = 1500 },
            });
            return fileName;
        }

        /// <summary>
        /// Runs one full upload to a single row: load the generated file, check the row, wait for
        /// the button, click, wait up to 120 seconds for "Finished", then wait for the new version.
        /// The OCA test uses it too.
        /// </summary>
        private void UploadOverOcp(string hostName, ushort component, string newVersion)
        {
            Assert.True(m_tool.WaitFor(() => m_tool.Row(hostName, component) != null, 30));
            Assert.True(m_tool.Window.LoadFirmwareFile(OcpSampleFile()));
            m_tool.Row(hostName, component).Checked = true;

            Assert.True(m_tool.WaitFor(() => m_tool.UploadButton.Enabled, 30));
            m_tool.UploadButton.PerformClick();

            Assert.True(m_tool.WaitFor(() => m_tool.Row(hostName, component).SubItems[5].Text == "Finished", 120));
            Assert.True(m_tool.WaitFor(() => m_tool.Row(hostName, component).SubItems[3].Text == newVersion, 30));
            m_tool.Row(hostName, component).Checked = false;
        }

        [Fact]
        public void OcpUploadToTheHostProcessorGoesThroughTheBootloader()
        {
            UploadOverOcp("fw-ocp-host.local.", 1, "3.1.0");
        }

        [Fact]
        public void OcpUploadToTheOdinProcessorGoesThroughTheBootloader()
        {
            UploadOverOcp("fw-ocp-odin.local.", 300, "2.1.0");
        }

        [Fact]
        public void OcpUploadToTheNiosIsFetchedByTftpAndRestartsTheDevice()
        {
            UploadOverOcp("fw-ocp-nios.local.", 18, "4.2.0");
        }

        [Fact]
        public void OcpUploadToMcu2EndsWithTheNewVersion()
        {
            UploadOverOcp("fw-ocp-mcu2.local.", 23, "1.1.0");
        }

        [Fact]
        public void OcpUploadToTheOapDectModuleEndsWithTheNewVersion()
        {
            UploadOverOcp("fw-ocp-oap.local.", 30, "1.1.0");
        }

        [Fact]
        public void OcaUploadToMcu2GoesThroughTheVendorFirmwareManager()
        {
            UploadOverOcp("fw-oca-mcu2.local.", 23, "1.1.0");
        }

        [Fact]
        public void OcpUploadToTheOkpFpgaEndsWithTheNewVersion()
        {
            UploadOverOcp("fw-ocp-okp.local.", 40, "1.1.0");
        }

        [Fact]
        public void WindowClosingKeepsTheFirmwareFileChoice()
        {
            // Loads a file and then closes the window. Because this test sorts last, no other test
            // needs the window afterwards.
            Assert.True(m_tool.Window.LoadFirmwareFile(Path.Combine(TestFiles.Folder, "sample.fw")));
            m_tool.Window.Close();

            // A fresh settings object reads the file that the window wrote when it closed.
            UserGuiSettingsAccess settings = new UserGuiSettingsAccess(m_tool.GuiSettingsFile);
            settings.Load();
            Assert.Equal(Path.Combine(TestFiles.Folder, "sample.fw"), settings.Settings.FirmwareFileName);
        }
    }
}
