// Stand-in for the old-protocol (OCP, Ixdalin.CAP.OCP) device side of the simulated devices:
// the device manager's state, the firmware manager's component versions, the host-processor image update with its
// bootloader service (the device restarts into its bootloader, browsable as _ocp-updt._tcp, takes the image packets,
// checks the CRC-32 and restarts with the new version under its own registration type again), and the vendor
// firmware-manager methods (NIOS 50-54, MCU2 60-64, OKP 70-75 on 1.3.3; OAP 1-5 on 1.3.3.2), which
// VendorFirmwareStandIn.cs carries out. The host-processor update serves the component the device has of
// HOST_PROCESSOR (1) and ODIN processor (300).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace OcaNative
{
    public static class OcpDeviceStandIn
    {
        public const string BootloaderRegistrationType = "_ocp-updt._tcp";

        private const ushort HostProcessorComponent = 1;
        private const ushort OdinProcessorComponent = 300;

        /// <summary>OcpDeviceState bits.</summary>
        private const byte StateFullyOperational = 0x01;
        private const byte StatePassedConnectivityController = 0x02;
        private const byte StateReadyForImageUpdate = 0x04;
        private const byte StateActiveImageUpdateInProgress = 0x08;

        private const int StatusOk = 0;
        private const int StatusBadParameter = 1;
        private const int StatusNotImplemented = 2;
        private const int StatusBadState = 6;
        private const int StatusNoConnection = 7;

        private sealed class HostUpdate
        {
            public string RegistrationType;
            public MemoryStream Image;
            public long NextPacket = 1;
            public bool Verified;
        }

        /// <summary>The devices running their bootloader, with their host-processor update.</summary>
        private static readonly Dictionary<SimulatedDevice, HostUpdate> s_bootloaders = new Dictionary<SimulatedDevice, HostUpdate>();

        private static HostUpdate Bootloader(SimulatedDevice device)
        {
            lock (s_bootloaders)
            {
                HostUpdate update;
                return s_bootloaders.TryGetValue(device, out update) ? update : null;
            }
        }

        /// <summary>Milliseconds an attempt to connect to a device that is restarting waits before it fails (nothing answers).</summary>
        public static int RestartingConnectMilliseconds = 500;

        public static ushort Connect(string host, ushort port, bool secure)
        {
            ushort sessionID = DeviceNetwork.Connect(host, port, secure, null, secure ? new byte[0] : null);
            if (0 == sessionID && DeviceNetwork.Devices.Any(d => !d.Online && port == d.Port))
            {
                Thread.Sleep(RestartingConnectMilliseconds);
            }
            return sessionID;
        }

        /// <summary>Runs an OCP command on the device of the session; returns the OCP status.</summary>
        public static int Execute(ushort sessionID, uint oNo, byte[] classFields, byte methodIndex, byte[] parameters, out byte[] response)
        {
            response = new byte[0];
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return StatusNoConnection;
            }
            string classID = string.Join(".", classFields.Select(f => f.ToString()));
            switch (classID)
            {
                case "1":
                    // OcpRoot Lock / Unlock
                    return StatusOk;
                case "1.3.4":
                    // subscription manager: add / remove subscription
                    return StatusOk;
                case "1.3.1":
                    if (9 == methodIndex)
                    {
                        response = new[] { DeviceState(device) };
                        return StatusOk;
                    }
                    break;
                case "1.3.3":
                    return FirmwareManager(device, methodIndex, parameters, ref response);
                case "1.3.3.2":
                    return OapFirmwareManager(device, methodIndex, parameters, ref response);
            }
            return StatusNotImplemented;
        }

        private static byte DeviceState(SimulatedDevice device)
        {
            HostUpdate update = Bootloader(device);
            if (null == update)
            {
                return StateFullyOperational | StatePassedConnectivityController;
            }
            return (byte)(StateReadyForImageUpdate | (null != update.Image ? StateActiveImageUpdateInProgress : 0));
        }

        private static int FirmwareManager(SimulatedDevice device, byte methodIndex, byte[] parameters, ref byte[] response)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(parameters));
            try
            {
                switch (methodIndex)
                {
                    case 1:
                        response = ComponentVersions(device);
                        return StatusOk;
                    case 3:
                        return AddHostProcessorImageData(device, ReadUInt32(reader), reader.ReadBytes(ReadUInt16(reader)));
                    case 4:
                        return VerifyHostProcessorImage(device, ReadUInt32(reader));
                    // NIOS / FPGA: parameter count first
                    case 50:
                        reader.ReadByte();
                        return Status(VendorFirmwareStandIn.BeginNios(device, ReadUInt16(reader), ((ulong)ReadUInt32(reader) << 32) | ReadUInt32(reader)));
                    case 51:
                        reader.ReadByte();
                        string host = new System.Net.IPAddress(reader.ReadBytes(reader.ReadByte())).ToString();
                        ushort port = ReadUInt16(reader);
                        return Status(VendorFirmwareStandIn.AddNiosImageData(device, host, port, Encoding.UTF8.GetString(reader.ReadBytes(ReadUInt16(reader)))));
                    case 52:
                        reader.ReadByte();
                        return Status(VendorFirmwareStandIn.VerifyNios(device, ReadUInt32(reader)));
                    case 53:
                        VendorFirmwareStandIn.Restart(device);
                        return StatusOk;
                    case 54:
                        response = new byte[] { 1, VendorFirmwareStandIn.NiosState(device) };
                        return StatusOk;
                    // MCU2
                    case 60:
                        return Status(VendorFirmwareStandIn.Begin(device, (ushort)OcpComponentMcu2));
                    case 61:
                        return AddImageData(device, reader);
                    case 62:
                        reader.ReadByte();
                        return Status(VendorFirmwareStandIn.Verify(device, ReadUInt32(reader)));
                    case 63:
                        return Status(VendorFirmwareStandIn.End(device));
                    case 64:
                        response = new byte[] { 1, VendorFirmwareStandIn.State(device) };
                        return StatusOk;
                    // OKP
                    case 70:
                        response = new byte[] { 1, VendorFirmwareStandIn.ApplicationMode };
                        return StatusOk;
                    case 71:
                        reader.ReadByte();
                        return Status(VendorFirmwareStandIn.Begin(device, ReadUInt16(reader)));
                    case 72:
                        return AddImageData(device, reader);
                    case 73:
                        reader.ReadByte();
                        return Status(VendorFirmwareStandIn.Verify(device, ReadUInt32(reader)));
                    case 74:
                        return Status(VendorFirmwareStandIn.End(device));
                    case 75:
                        response = new byte[] { 1, VendorFirmwareStandIn.State(device) };
                        return StatusOk;
                }
            }
            catch (EndOfStreamException)
            {
                return StatusBadParameter;
            }
            return StatusNotImplemented;
        }

        private const int OcpComponentMcu2 = 23;

        private static int OapFirmwareManager(SimulatedDevice device, byte methodIndex, byte[] parameters, ref byte[] response)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(parameters));
            try
            {
                switch (methodIndex)
                {
                    case 1:
                        reader.ReadByte();
                        return Status(VendorFirmwareStandIn.Begin(device, ReadUInt16(reader)));
                    case 2:
                        return AddImageData(device, reader);
                    case 3:
                        reader.ReadByte();
                        return Status(VendorFirmwareStandIn.Verify(device, ReadUInt32(reader)));
                    case 4:
                        return Status(VendorFirmwareStandIn.End(device));
                    case 5:
                        response = new byte[] { 1, VendorFirmwareStandIn.State(device) };
                        return StatusOk;
                }
            }
            catch (EndOfStreamException)
            {
                return StatusBadParameter;
            }
            return StatusNotImplemented;
        }

        /// <summary>Parameter count, packet number (4 bytes), length (2 bytes), data.</summary>
        private static int AddImageData(SimulatedDevice device, BinaryReader reader)
        {
            reader.ReadByte();
            uint id = ReadUInt32(reader);
            return Status(VendorFirmwareStandIn.Add(device, id, reader.ReadBytes(ReadUInt16(reader))));
        }

        private static int Status(bool done)
        {
            return done ? StatusOk : StatusBadParameter;
        }

        /// <summary>Count (2 bytes), then per component its number (2 bytes), major, minor and build (4 bytes each).</summary>
        private static byte[] ComponentVersions(SimulatedDevice device)
        {
            List<byte> response = new List<byte>();
            List<KeyValuePair<ushort, string>> versions = device.ComponentVersions.ToList();
            response.Add((byte)(versions.Count >> 8));
            response.Add((byte)versions.Count);
            foreach (KeyValuePair<ushort, string> version in versions)
            {
                response.Add((byte)(version.Key >> 8));
                response.Add((byte)version.Key);
                foreach (string part in version.Value.Split('.').Concat(new[] { "0", "0", "0" }).Take(3))
                {
                    uint value = uint.Parse(part);
                    response.AddRange(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
                }
            }
            return response.ToArray();
        }

        // ---------------------------------------------------------------------------------------------------
        // Host processor (and ODIN processor) image update through the bootloader

        private static ushort HostComponent(SimulatedDevice device)
        {
            return device.ComponentVersions.ContainsKey(HostProcessorComponent) ? HostProcessorComponent : OdinProcessorComponent;
        }

        /// <summary>The device restarts into its bootloader, which announces itself as _ocp-updt._tcp.</summary>
        public static int BeginHostProcessorImageUpdate(ushort sessionID)
        {
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return StatusNoConnection;
            }
            if (!device.ComponentVersions.ContainsKey(HostComponent(device)))
            {
                return StatusBadParameter;
            }
            lock (s_bootloaders)
            {
                if (!s_bootloaders.ContainsKey(device))
                {
                    s_bootloaders[device] = new HostUpdate { RegistrationType = device.RegistrationType };
                    HostInterfaceNative.WithdrawService(device.Name, device.RegistrationType, device.Domain);
                    device.RegistrationType = BootloaderRegistrationType;
                }
            }
            FirmwareNative.Reboot(device);
            return StatusOk;
        }

        private static int AddHostProcessorImageData(SimulatedDevice device, uint packetNumber, byte[] data)
        {
            HostUpdate update = Bootloader(device);
            if (null == update)
            {
                return StatusBadState;
            }
            lock (update)
            {
                // Packet 1 starts the image (again, after a reconnect); the others follow in order.
                if (1 == packetNumber)
                {
                    update.Image = new MemoryStream();
                }
                else if (null == update.Image || packetNumber != update.NextPacket)
                {
                    return StatusBadParameter;
                }
                update.Image.Write(data, 0, data.Length);
                update.NextPacket = (long)packetNumber + 1;
                update.Verified = false;
            }
            return StatusOk;
        }

        private static int VerifyHostProcessorImage(SimulatedDevice device, uint crc)
        {
            HostUpdate update = Bootloader(device);
            if (null == update || null == update.Image)
            {
                return StatusBadState;
            }
            lock (update)
            {
                update.Verified = FirmwareNative.Crc32(update.Image.ToArray()) == crc;
                return update.Verified ? StatusOk : StatusBadParameter;
            }
        }

        public static int VerifyHostProcessorImage(ushort sessionID, uint crc)
        {
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            return (null == device) ? StatusNoConnection : VerifyHostProcessorImage(device, crc);
        }

        /// <summary>
        /// The bootloader installs a verified image and restarts the device, which comes back under its own
        /// registration type (with the new version when the image was verified).
        /// </summary>
        public static bool EndHostProcessorImageUpdate(ushort sessionID)
        {
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            HostUpdate update = (null == device) ? null : Bootloader(device);
            if (null == update)
            {
                return false;
            }
            lock (s_bootloaders)
            {
                s_bootloaders.Remove(device);
                if (update.Verified)
                {
                    ushort component = HostComponent(device);
                    device.PendingVersions[component] = FirmwareNative.NewVersion(device, component, update.Image.ToArray());
                }
                HostInterfaceNative.WithdrawService(device.Name, device.RegistrationType, device.Domain);
                device.RegistrationType = update.RegistrationType;
            }
            // The restart drops the session at once.
            DeviceNetwork.Reset(device);
            return true;
        }

        private static ushort ReadUInt16(BinaryReader reader)
        {
            byte[] bytes = reader.ReadBytes(2);
            if (2 != bytes.Length)
            {
                throw new EndOfStreamException();
            }
            return (ushort)((bytes[0] << 8) | bytes[1]);
        }

        private static uint ReadUInt32(BinaryReader reader)
        {
            return ((uint)ReadUInt16(reader) << 16) | ReadUInt16(reader);
        }
    }

    public static unsafe partial class OcpNative
    {
        static partial void ExecuteOcpCommand(ushort sessionID, uint oNo, byte[] classFields, byte methodIndex, byte[] parameters, ref int status, ref byte[] response)
        {
            status = OcpDeviceStandIn.Execute(sessionID, oNo, classFields, methodIndex, parameters, out response);
        }
    }
}
