/*
 * Checks that FirmwareImageFile.Load reads back what SampleFirmwareFile.Write produced: the
 * package header, each component's header and image bytes, and the CRC. It also checks that Load
 * throws InvalidDataException when the file ends before the last image does.
 */
using System.IO;
using Ixdalin.Omneo.FirmwareImageHandling;
using Xunit;

namespace FirmwareUpload.Tests
{
    public class FirmwareImageFileTests
    {
        [Fact]
        public void ReadsHeadersImagesAndCrcOfEachComponent()
        {
            string fileName = Path.GetTempFileName();
            SampleFirmwareFile.Write(fileName, "2.0.0", new[]
            {
                new SampleFirmwareFile.Component { Number = 23, Version = "2.1.0", Size = 100 },
                new SampleFirmwareFile.Component { Number = 17, Version = "5.0.1", Size = 20 },
            });

            FirmwareImageFile file = FirmwareImageFile.Load(fileName);

            Assert.Equal("2.0.0", file.Header.Version);
            Assert.Equal(2, file.Images.Count);
            Assert.Equal((ushort)17, file.Images[1].Header.Component);
            Assert.Equal("5.0.1", file.Images[1].Header.Version);
            // Component 17 was written with Size 20, and MakeImage appends a 10-byte version
            // trailer, so its image is 20 + 10 = 30 bytes.
            Assert.Equal(30, file.Images[1].Data.Length);
            Assert.Equal(SampleFirmwareFile.Crc32(file.Images[0].Data), file.Images[0].Header.Crc);
            File.Delete(fileName);
        }

        [Fact]
        public void RejectsAFileCutShort()
        {
            string fileName = Path.GetTempFileName();
            SampleFirmwareFile.Write(fileName, "1.0.0", new[] { new SampleFirmwareFile.Component { Number = 5, Version = "1.0.0", Size = 50 } });
            byte[] bytes = File.ReadAllBytes(fileName);
            // Cutting 10 bytes leaves only 50 of the declared 60 image bytes in the file.
            System.Array.Resize(ref bytes, bytes.Length - 10);
            File.WriteAllBytes(fileName, bytes);

            Assert.Throws<InvalidDataException>(() => FirmwareImageFile.Load(fileName));

            // The image length (bytes 24 to 27) set to FFFFFFFF
            bytes[24] = 0xFF; bytes[25] = 0xFF; bytes[26] = 0xFF; bytes[27] = 0xFF;
            // The file is already 10 bytes short, and the length field now claims 4294967295
            // bytes, far more than the file holds.
            File.WriteAllBytes(fileName, bytes);
            Assert.Throws<InvalidDataException>(() => FirmwareImageFile.Load(fileName));
            File.Delete(fileName);
        }
    }
}
