// Stand-in for the vendor firmware managers of the simulated devices: the MCU2, OAP
// and OKP image updates (state codes 64-69) and the NIOS/FPGA update whose image the device fetches by TFTP (state
// bits 0x10 updating, 0x20 data received, 0x40 allocated, 0x04 error). The old protocol (OcpDeviceStandIn.cs) and
// the OCA vendor classes lead here. The image is checked against the CRC-32 the caller sends; the new version is
// the image's "VER:" trailer (FirmwareNative.NewVersion), taken at the device's next restart (at once for a
// component marked reboot="false").
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace OcaNative
{
    public static class VendorFirmwareStandIn
    {
        public const byte StateUpdating = 64;
        public const byte StateError = 65;
        public const byte StateReceived = 68;
        public const byte StateOperational = 69;

        /// <summary>Device mode answered by the OAP/OKP start command: 1 = application running.</summary>
        public const byte ApplicationMode = 1;

        public const byte NiosOperational = 0x00;
        public const byte NiosError = 0x04;
        public const byte NiosUpdating = 0x10;
        public const byte NiosDataReceived = 0x20;
        public const byte NiosAllocated = 0x40;

        /// <summary>The restart after a verified NIOS image that needs one.</summary>
        public const int NiosRestartMilliseconds = 12000;

        private sealed class VendorUpdate
        {
            public byte State = StateOperational;
            public byte NiosState = NiosOperational;
            public int Component = -1;
            public MemoryStream Image;
            public long NextId;
            public ulong ExpectedLength;
            public bool StandardImageMethods;
        }

        private static readonly Dictionary<SimulatedDevice, VendorUpdate> s_updates = new Dictionary<SimulatedDevice, VendorUpdate>();

        private static VendorUpdate Update(SimulatedDevice device)
        {
            lock (s_updates)
            {
                VendorUpdate update;
                if (!s_updates.TryGetValue(device, out update))
                {
                    update = new VendorUpdate();
                    s_updates[device] = update;
                }
                return update;
            }
        }

        /// <summary>A restart ends any update in progress: the device comes back operational.</summary>
        public static void Restart(SimulatedDevice device, int restartMilliseconds = 0)
        {
            lock (s_updates)
            {
                s_updates.Remove(device);
            }
            FirmwareNative.Reboot(device, restartMilliseconds);
        }

        // ---------------------------------------------------------------------------------------------------
        // MCU2, OAP, OKP

        public static bool Begin(SimulatedDevice device, ushort component)
        {
            if (!device.ComponentVersions.ContainsKey(component))
            {
                return false;
            }
            VendorUpdate update = Update(device);
            lock (update)
            {
                update.Component = component;
                update.Image = new MemoryStream();
                update.NextId = 1;
                update.State = StateUpdating;
            }
            return true;
        }

        /// <summary>Packets come in order, numbered from 1 (packet 1 starts the image again); a gap fails.</summary>
        public static bool Add(SimulatedDevice device, uint id, byte[] data)
        {
            VendorUpdate update = Update(device);
            lock (update)
            {
                if (null == update.Image || (id != update.NextId && 1 != id))
                {
                    update.State = StateError;
                    return false;
                }
                if (1 == id)
                {
                    update.Image.SetLength(0);
                }
                update.Image.Write(data, 0, data.Length);
                update.NextId = (long)id + 1;
                update.State = StateReceived;
                return true;
            }
        }

        public static bool Verify(SimulatedDevice device, uint crc)
        {
            VendorUpdate update = Update(device);
            lock (update)
            {
                if (null == update.Image || FirmwareNative.Crc32(update.Image.ToArray()) != crc)
                {
                    update.State = StateError;
                    return false;
                }
                TakeImage(device, (ushort)update.Component, update.Image.ToArray());
                update.State = StateOperational;
                return true;
            }
        }

        /// <summary>The end of an update restarts the device (it takes the verified image).</summary>
        public static bool End(SimulatedDevice device)
        {
            VendorUpdate update = Update(device);
            lock (update)
            {
                if (null == update.Image)
                {
                    return false;
                }
            }
            Restart(device);
            return true;
        }

        public static byte State(SimulatedDevice device)
        {
            return Update(device).State;
        }

        private static void TakeImage(SimulatedDevice device, ushort component, byte[] image)
        {
            string version = FirmwareNative.NewVersion(device, component, image);
            if (device.NoRebootComponents.Contains(component))
            {
                device.ComponentVersions[component] = version;
            }
            else
            {
                device.PendingVersions[component] = version;
            }
        }

        // ---------------------------------------------------------------------------------------------------
        // NIOS / FPGA: the device fetches the image by TFTP

        public static bool BeginNios(SimulatedDevice device, ushort component, ulong length)
        {
            if (!device.ComponentVersions.ContainsKey(component))
            {
                return false;
            }
            VendorUpdate update = Update(device);
            lock (update)
            {
                update.Component = component;
                update.ExpectedLength = length;
                update.Image = null;
                update.NiosState = NiosUpdating;
            }
            return true;
        }

        /// <summary>
        /// The device fetches fileName from the TFTP server it is given (an address of this machine, others are
        /// refused); data received while fetching, allocated once the whole image is there.
        /// </summary>
        public static bool AddNiosImageData(SimulatedDevice device, string host, ushort port, string fileName)
        {
            VendorUpdate update = Update(device);
            lock (update)
            {
                if (NiosUpdating != update.NiosState || 0 == port || string.IsNullOrEmpty(fileName) || !FirmwareNative.IsLocalAddress(host))
                {
                    return false;
                }
                update.NiosState = NiosDataReceived;
            }
            Thread fetch = new Thread(() =>
            {
                byte[] image = FirmwareNative.TftpGet(host, port, fileName);
                lock (update)
                {
                    update.Image = (null == image) ? null : new MemoryStream(image);
                    update.NiosState = (null != image && (ulong)image.Length == update.ExpectedLength) ? NiosAllocated : NiosError;
                }
            }) { IsBackground = true, Name = "TFTP NIOS " + device.Name };
            fetch.Start();
            return true;
        }

        public static bool VerifyNios(SimulatedDevice device, uint crc)
        {
            VendorUpdate update = Update(device);
            ushort component;
            lock (update)
            {
                if (NiosAllocated != update.NiosState || FirmwareNative.Crc32(update.Image.ToArray()) != crc)
                {
                    update.NiosState = NiosError;
                    return false;
                }
                component = (ushort)update.Component;
                TakeImage(device, component, update.Image.ToArray());
                update.NiosState = NiosOperational;
            }
            // A component that needs a restart takes the image there: the device drops the session once it has
            // answered and comes back when the image is written, which takes longer than the uploader's 10 s wait
            // for the drop (NiosUploader.Reset), so that its announcement is seen.
            if (!device.NoRebootComponents.Contains(component))
            {
                Restart(device, NiosRestartMilliseconds);
            }
            return true;
        }

        public static byte NiosState(SimulatedDevice device)
        {
            return Update(device).NiosState;
        }

        // ---------------------------------------------------------------------------------------------------
        // The vendor OCA classes (tree level 4 under OcaFirmwareManager 1.3.3). The class of the target object in
        // the data file says which one the device has: Mcu2OCAFirmwareManager (0xA004), FpgaOCANIOSFirmwareManager
        // (0xA025), OKPOCAFirmwareManager (0xA030, which takes its image through the standard AddImageData and
        // VerifyImage), OAPOCAFirmwareManager (0xA044). Parameters in OCP.1 encoding (big-endian; blob and string:
        // u16 length and bytes).

        public static OcaStatus OcaCommand(ushort sessionID, uint targetONo, ushort defLevel, ushort methodIndex, byte[] parameters, out byte responseCount, out byte[] response)
        {
            responseCount = 0;
            response = new byte[0];
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            SimulatedObject target = device.Object(targetONo);
            if (null == target)
            {
                return OcaStatus.BadONo;
            }
            if (4 != defLevel)
            {
                return OcaStatus.NotImplemented;
            }
            Reader reader = new Reader(parameters ?? new byte[0]);
            byte state;
            switch (target.ClassName + "." + methodIndex)
            {
                case "Mcu2OCAFirmwareManager.3":
                case "OKPOCAFirmwareManager.71":
                    if (!Begin(device, reader.UInt16()))
                    {
                        return OcaStatus.ParameterError;
                    }
                    Update(device).StandardImageMethods = 71 == methodIndex;
                    return OcaStatus.OK;
                case "OAPOCAFirmwareManager.1":
                    return Begin(device, reader.UInt16()) ? OcaStatus.OK : OcaStatus.ParameterError;
                case "Mcu2OCAFirmwareManager.4":
                case "OAPOCAFirmwareManager.2":
                    return Add(device, reader.UInt32(), reader.Blob()) ? OcaStatus.OK : OcaStatus.ProcessingFailed;
                case "Mcu2OCAFirmwareManager.5":
                case "OAPOCAFirmwareManager.3":
                    return Verify(device, reader.Crc()) ? OcaStatus.OK : OcaStatus.ProcessingFailed;
                case "Mcu2OCAFirmwareManager.6":
                case "OAPOCAFirmwareManager.4":
                case "OKPOCAFirmwareManager.74":
                    return End(device) ? OcaStatus.OK : OcaStatus.InvalidRequest;
                case "OAPOCAFirmwareManager.0":
                case "OKPOCAFirmwareManager.70":
                    state = ApplicationMode;
                    break;
                case "Mcu2OCAFirmwareManager.9":
                case "OAPOCAFirmwareManager.5":
                case "OKPOCAFirmwareManager.75":
                    state = State(device);
                    break;
                case "FpgaOCANIOSFirmwareManager.3":
                    return BeginNios(device, reader.UInt16(), ((ulong)reader.UInt32() << 32) | reader.UInt32()) ? OcaStatus.OK : OcaStatus.ParameterError;
                case "FpgaOCANIOSFirmwareManager.4":
                    // component, the network address as a blob (host string, port), the file name
                    reader.UInt16();
                    Reader address = new Reader(reader.Blob());
                    string host = Encoding.UTF8.GetString(address.Blob());
                    ushort port = address.UInt16();
                    return AddNiosImageData(device, host, port, Encoding.UTF8.GetString(reader.Blob())) ? OcaStatus.OK : OcaStatus.ProcessingFailed;
                case "FpgaOCANIOSFirmwareManager.5":
                    return VerifyNios(device, reader.Crc()) ? OcaStatus.OK : OcaStatus.ProcessingFailed;
                case "FpgaOCANIOSFirmwareManager.6":
                    Restart(device);
                    return OcaStatus.OK;
                case "FpgaOCANIOSFirmwareManager.9":
                    state = NiosState(device);
                    break;
                default:
                    return OcaStatus.NotImplemented;
            }
            responseCount = 1;
            response = new[] { state };
            return OcaStatus.OK;
        }

        /// <summary>
        /// The standard AddImageData of a device with an open OKP update (OKPOCAFirmwareManager); null for any other.
        /// </summary>
        public static OcaStatus? StandardAddImageData(ushort sessionID, uint id, byte[] data)
        {
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device || !Update(device).StandardImageMethods)
            {
                return null;
            }
            return Add(device, id, data) ? OcaStatus.OK : OcaStatus.ProcessingFailed;
        }

        /// <summary>The standard VerifyImage (4 bytes CRC, big-endian) of a device with an open OKP update; null for any other.</summary>
        public static OcaStatus? StandardVerifyImage(ushort sessionID, byte[] verifyData)
        {
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device || !Update(device).StandardImageMethods)
            {
                return null;
            }
            return Verify(device, new Reader(verifyData ?? new byte[0]).UInt32()) ? OcaStatus.OK : OcaStatus.ProcessingFailed;
        }

        private sealed class Reader
        {
            private readonly byte[] m_data;
            private int m_index;

            public Reader(byte[] data)
            {
                m_data = data;
            }

            public byte[] Bytes(int count)
            {
                byte[] bytes = new byte[Math.Max(0, Math.Min(count, m_data.Length - m_index))];
                Array.Copy(m_data, m_index, bytes, 0, bytes.Length);
                m_index += count;
                return bytes;
            }

            public ushort UInt16()
            {
                byte[] bytes = Bytes(2);
                return (ushort)((2 == bytes.Length) ? (bytes[0] << 8) | bytes[1] : 0);
            }

            public uint UInt32()
            {
                return ((uint)UInt16() << 16) | UInt16();
            }

            public byte[] Blob()
            {
                return Bytes(UInt16());
            }

            /// <summary>A CRC sent as a blob of 4 bytes, big-endian.</summary>
            public uint Crc()
            {
                return new Reader(Blob()).UInt32();
            }
        }
    }
}
