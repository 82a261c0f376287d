using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;

namespace Ixdalin.Omneo.FirmwareImageHandling
{
    /// <summary>
    /// A firmware file as the upload tool reads it. All numbers are big-endian (network order),
    /// a string is a 16-bit length followed by ASCII:
    /// file header:      "FWIM", UInt16 format version, String package version, UInt16 component count;
    /// per component:    UInt16 component, String version, UInt32 image length, UInt32 CRC-32, image bytes.
    /// </summary>
    public sealed class FirmwareImageFile
    {
        /// <summary>
        /// The four bytes a firmware file starts with.
        /// </summary>
        public const String MAGIC = "FWIM";

        private readonly List<FirmwareImage> m_images = new List<FirmwareImage>();

        private FirmwareImageFile(IFirmwareImageFileHeader header)
        {
            Header = header;
        }

        /// <summary>
        /// The file header.
        /// </summary>
        public IFirmwareImageFileHeader Header { get; private set; }

        /// <summary>
        /// The component images in file order.
        /// </summary>
        public ReadOnlyCollection<FirmwareImage> Images
        {
            get { return m_images.AsReadOnly(); }
        }

        /// <summary>
        /// Read a firmware file from disk.
        /// </summary>
        /// <param name="fileName">Path of the file</param>
        /// <returns>The file's headers and images</returns>
        /// <exception cref="InvalidDataException">The file is not a firmware file or is cut short</exception>
        public static FirmwareImageFile Load(String fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                return Read(stream);
            }
        }

        /// <summary>
        /// Read a firmware file from a stream.
        /// </summary>
        public static FirmwareImageFile Read(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream, Encoding.ASCII);
            if (Encoding.ASCII.GetString(ReadBytes(reader, 4)) != MAGIC)
            {
                throw new InvalidDataException("Not a firmware file");
            }

            UInt16 formatVersion = ReadUInt16(reader);
            String packageVersion = ReadString(reader);
            UInt16 componentCount = ReadUInt16(reader);
            FirmwareImageFile file = new FirmwareImageFile(new FirmwareImageFileHeader(formatVersion, packageVersion, componentCount));

            for (int i = 0; i < componentCount; i++)
            {
                UInt16 component = ReadUInt16(reader);
                String version = ReadString(reader);
                UInt32 length = ReadUInt32(reader);
                UInt32 crc = ReadUInt32(reader);
                byte[] data = ReadBytes(reader, (int)length);
                file.m_images.Add(new FirmwareImage(new FirmwareImageHeader(component, version, length, crc), data));
            }

            return file;
        }

        private static byte[] ReadBytes(BinaryReader reader, int count)
        {
            byte[] data = reader.ReadBytes(Math.Max(count, 0));
            if (data.Length != count)
            {
                throw new InvalidDataException("Firmware file is cut short");
            }
            return data;
        }

        private static UInt16 ReadUInt16(BinaryReader reader)
        {
            byte[] data = ReadBytes(reader, 2);
            return (UInt16)((data[0] << 8) | data[1]);
        }

        private static UInt32 ReadUInt32(BinaryReader reader)
        {
            byte[] data = ReadBytes(reader, 4);
            return ((UInt32)data[0] << 24) | ((UInt32)data[1] << 16) | ((UInt32)data[2] << 8) | data[3];
        }

        private static String ReadString(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(ReadBytes(reader, ReadUInt16(reader)));
        }
    }

    /// <summary>
    /// One component image of a firmware file with its header.
    /// </summary>
    public sealed class FirmwareImage
    {
        internal FirmwareImage(IFirmwareImageHeader header, byte[] data)
        {
            Header = header;
            Data = data;
        }

        /// <summary>
        /// The component header.
        /// </summary>
        public IFirmwareImageHeader Header { get; private set; }

        /// <summary>
        /// The image bytes.
        /// </summary>
        public byte[] Data { get; private set; }
    }

    internal sealed class FirmwareImageFileHeader : IFirmwareImageFileHeader
    {
        internal FirmwareImageFileHeader(UInt16 formatVersion, String version, UInt16 componentCount)
        {
            FormatVersion = formatVersion;
            Version = version;
            ComponentCount = componentCount;
        }

        public UInt16 FormatVersion { get; private set; }

        public String Version { get; private set; }

        public UInt16 ComponentCount { get; private set; }
    }

    internal sealed class FirmwareImageHeader : IFirmwareImageHeader
    {
        internal FirmwareImageHeader(UInt16 component, String version, UInt32 imageLength, UInt32 crc)
        {
            Component = component;
            Version = version;
            ImageLength = imageLength;
            Crc = crc;
        }

        public UInt16 Component { get; private set; }

        public String Version { get; private set; }

        public UInt32 ImageLength { get; private set; }

        public UInt32 Crc { get; private set; }
    }
}
