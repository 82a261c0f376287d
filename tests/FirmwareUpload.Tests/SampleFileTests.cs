using System.IO;
using Ixdalin.Omneo.FirmwareImageHandling;
using Xunit;

namespace FirmwareUpload.Tests
{
    public class SampleFileTests
    {
        /// <summary>
        /// The shipped sample files (sample.fw, sample-badcrc.fw) are the ones this helper writes.
        /// </summary>
        internal static readonly SampleFirmwareFile.Component[] SampleComponents =
        {
            new SampleFirmwareFile.Component { Number = 2, Version = "2.1.0", Size = 5000 },
            new SampleFirmwareFile.Component { Number = 3, Version = "1.1.0", Size = 2000 },
            new SampleFirmwareFile.Component { Number = 4, Version = "1.1.0", Size = 2000 },
            new SampleFirmwareFile.Component { Number = 5, Version = "1.2.0", Size = 3000 },
        };

        [Fact]
        public void ShippedSampleFileIsTheHelpersOutput()
        {
            string fileName = Path.GetTempFileName();
            SampleFirmwareFile.Write(fileName, "2.1.0", SampleComponents);

            Assert.Equal(File.ReadAllBytes(fileName), File.ReadAllBytes(Path.Combine(TestFiles.Folder, "sample.fw")));
            Assert.Equal(4, FirmwareImageFile.Load(fileName).Images.Count);
            File.Delete(fileName);
        }
    }

    internal static class TestFiles
    {
        public static string Folder
        {
            get { return System.AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
