/*
 * Writes firmware package files for the tests. The file has a "FWIM" tag, format number 1, the
 * package version and a component count, then one record per component: number, version, image
 * length, CRC-32 and the image bytes. All integers are big-endian, and strings are ASCII with a
 * UInt16 byte-count prefix. A component marked BadCrc gets the bitwise complement of its real CRC,
 * so the stored CRC never matches its image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FirmwareUpload.Tests
{
    /// <summary>
    /// Test helper: writes a firmware file in the layout FirmwareImageFile reads. Each image is
    /// some bytes followed by the trailer "VER:" + major, minor, build (UInt16, big-endian), from
    /// which the simulated devices take their new version.
    /// </summary>
    public static class SampleFirmwareFile
    {
        /// <summary>
        /// Size is the number of filler bytes before the 10-byte version trailer. The image is
        /// always Size + 10 bytes long.
        /// </summary>
        public sealed class Component
        {
            public ushort Number;
            public string Version;
            public int Size = 3000;
            public bool BadCrc;
        }

        public static void Write(string fileName, string packageVersion, IEnumerable<Component> components)
        {
            // The components are copied into a list so that the count can be written before the
            // records, and the input is enumerated only once.
            List<Component> list = new List<Component>(components);
            using (FileStream stream = File.Create(fileName))
            {
                stream.Write(Encoding.ASCII.GetBytes("FWIM"), 0, 4);
                WriteUInt16(stream, 1);
                WriteString(stream, packageVersion);
                WriteUInt16(stream, (ushort)list.Count);
                foreach (Component component in list)
                {
                    byte[] image = MakeImage(component);
                    WriteUInt16(stream, component.Number);
                    WriteString(stream, component.Version);
                    WriteUInt32(stream, (uint)image.Length);
                    // XOR with all ones flips every bit, so a BadCrc component's stored value
                    // always differs from Crc32(image).
                    WriteUInt32(stream, Crc32(image) ^ (component.BadCrc ? 0xFFFFFFFFu : 0u));
                    stream.Write(image, 0, image.Length);
                }
            }
        }

        private static byte[] MakeImage(Component component)
        {
            // The 10 extra bytes are 4 for "VER:" plus three UInt16 fields. For example, Size 20
            // gives a 30-byte image.
            byte[] image = new byte[component.Size + 10];
            for (int i = 0; i < component.Size; i++)
            {
                // The filler depends on the component number, so images of different components
                // differ. For example, Number 17 and i = 2 give byte 31.
                image[i] = (byte)(i * 7 + component.Number);
            }
            Encoding.ASCII.GetBytes("VER:").CopyTo(image, component.Size);
            string[] parts = component.Version.Split('.');
            for (int i = 0; i < 3; i++)
            {
                // Version needs at least three dot-separated parts. Fewer parts throw
                // IndexOutOfRangeException, and a part above 65535 throws OverflowException. For
                // example, "5.0.1" becomes the bytes 00 05 00 00 00 01.
                ushort value = ushort.Parse(parts[i]);
                image[component.Size + 4 + 2 * i] = (byte)(value >> 8);
                image[component.Size + 5 + 2 * i] = (byte)value;
            }
            return image;
        }

        /// <summary>
        /// CRC-32 (IEEE 802.3, as zip)
        /// </summary>
        public static uint Crc32(byte[] data)
        {
            // The register starts at all ones and is complemented at the end, and the bits are
            // processed least significant first.
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    // Each bit shifts the register right. The reflected polynomial is XORed in
                    // when the bit that drops out is 1.
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return ~crc;
        }

        private static void WriteUInt16(Stream stream, ushort value)
        {
            // High byte first.
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static void WriteUInt32(Stream stream, uint value)
        {
            // The high 16 bits are written first, so a UInt32 is also big-endian.
            WriteUInt16(stream, (ushort)(value >> 16));
            WriteUInt16(stream, (ushort)value);
        }

        private static void WriteString(Stream stream, string value)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(value);
            // The prefix counts bytes, not characters. Non-ASCII characters are encoded as '?' by
            // the ASCII encoding.
            WriteUInt16(stream, (ushort)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
