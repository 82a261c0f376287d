/*
 * Tests the firmware upload tool's rules: command-line parsing, including an options file, the
 * choice of whether to upload, the uploader made for each component, and the Zynq bootloader's
 * boot command. The parser is a private static method of the Program type, so it is reached
 * through reflection, and a refused command line shows up as a null result.
 */
using System;
using System.IO;
using System.Reflection;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.FirmwareUploadTool;
using Ixdalin.Omneo.FirmwareUploadTool.UI;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using Xunit;

namespace FirmwareUpload.Tests
{
    public class RulesTests
    {
        private static CommandLineOptions Parse(params string[] args)
        {
            // The type is found by its full name in the assembly that holds CommandLineOptions. If
            // either name changes, GetType or GetMethod returns null and this helper throws.
            MethodInfo parse = typeof(CommandLineOptions).Assembly.GetType("Ixdalin.Omneo.FirmwareUploadTool.Program")
                .GetMethod("ParseCommandLineSettings", BindingFlags.NonPublic | BindingFlags.Static);
            return (CommandLineOptions)parse.Invoke(null, new object[] { args });
        }

        [Fact]
        public void SwitchesAreParsedCaseInsensitivelyInPairs()
        {
            // Switches and values alternate. The uppercase /A shows that switches match regardless
            // of case, and the space after the comma in the device list is trimmed away.
            CommandLineOptions options = Parse("/A", "true", "/devices", "dev1, dev2", "/m", "1,2", "/i", "3", "/p", "id");

            Assert.True(options.AdvancedMode);
            Assert.Equal(new[] { "dev1", "dev2" }, options.DeviceNames);
            Assert.Equal(new ulong[] { 1, 2 }, options.ModelIds);
            Assert.Equal(3, options.InterfaceIndex);
            Assert.Equal("id", options.PskIdentity);
        }

        [Fact]
        public void OddArgumentCountIsRejected()
        {
            // /i has no value after it, which leaves an odd number of arguments.
            Assert.Null(Parse("/a", "true", "/i"));
        }

        [Fact]
        public void BadModelIdIsRejected()
        {
            // The empty entry between the two commas is not a valid model id.
            Assert.Null(Parse("/m", "1,,2"));
        }

        [Fact]
        public void OptionsFileIsLoadedAndRefusedWithDeviceFilter()
        {
            string fileName = Path.GetTempFileName();
            // Store writes these options to the temporary file that /o then reads back.
            new CommandLineOptions { DeviceNames = new[] { "dev7" }, InterfaceIndex = 4 }.Store(fileName);

            Assert.Equal(new[] { "dev7" }, Parse("/o", fileName).DeviceNames);
            // Adding a device filter with /d next to /o makes the whole command line be refused.
            Assert.Null(Parse("/o", fileName, "/d", "dev1"));
            File.Delete(fileName);
        }

        [Fact]
        public void SameVersionIsUploadedOnlyInAdvancedMode()
        {
            // With the first flag true and the second false, an equal version is skipped and a
            // different one is uploaded. With the second flag true, the equal version is uploaded
            // too. With the first flag false, nothing is uploaded, even for a different version.
            Assert.False(Mainwindow.IsUploadWanted(true, false, "1.2.3", "1.2.3"));
            Assert.True(Mainwindow.IsUploadWanted(true, false, "1.2.3", "1.2.4"));
            Assert.True(Mainwindow.IsUploadWanted(true, true, "1.2.3", "1.2.3"));
            Assert.False(Mainwindow.IsUploadWanted(false, true, "1.2.3", "1.2.4"));
        }

        [Fact]
        public void FactoryCreatesTheUploaderOfEachComponent()
        {
            FirmwareUploadFactory factory = new FirmwareUploadFactory();
            foreach (OcpComponent component in new[] { OcpComponent.HOST_PROCESSOR, OcpComponent.OcpComponentDalrenexOsImage, (OcpComponent)23,
                                                       OcpComponent.DECT, OcpComponent.COMPONENT_OKPAPPLICATION, OcpComponent.ApplicationProcessorBootloader })
            {
                using (IFirmwareImageUploader uploader = factory.CreateUploader(component))
                {
                    Assert.Equal(component, uploader.ComponentType);
                }
            }
            // A component value the factory does not know gives null instead of an uploader.
            Assert.Null(factory.CreateUploader((OcpComponent)9999));
        }

        [Fact]
        public void ZynqBootloaderCommandIsNotSentToAnotherDevicesAddress()
        {
            var protocol = new Ixdalin.Omneo.FirmwareUploadTool.Upload.Cap7Zynq.Cap7ZynqBootloaderProtocol();
            // Port 0 lets the system choose the local port.
            protocol.Initialize(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0));
            try
            {
                Assert.True(protocol.Boot("127.0.0.1"));
                // The second device's name does not resolve: nothing is sent, not even to the first one.
                Assert.False(protocol.Boot("fw-dev-unknown.invalid"));
            }
            finally
            {
                protocol.Teardown();
            }
        }
    }
}
