// Stand-in for the firmware manager of the simulated devices behind the native OCA stack.
// Active update: the device takes the image packets in order, checks the CRC-32 the caller sends
// (4 bytes, big-endian) and takes the new version at its next restart. Passive update: the device fetches the
// named file over TFTP (RFC 1350, octet mode) for real, from the address and port it was given when that is an
// address of this machine (others are refused), and moves through its states: updating, rebooting (the
// session drops), operational again with the new version (components marked reboot="false" take it without a
// restart). The new version is the image's "VER:" trailer, else the component's updateVersion in the data file,
// else its build number plus one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace OcaNative
{
    public static unsafe class FirmwareNative
    {
        /// <summary>OcaDeviceState bits the simulated devices report (AES70, plus the Omneo rebooting bit).</summary>
        public const ushort StateOperational = 1;
        public const ushort StateError = 4;
        public const ushort StateUpdating = 16;
        public const ushort StateRebooting = 32;

        private sealed class UpdateState
        {
            public bool Updating;
            public int ActiveComponent = -1;
            public MemoryStream Image;
            public long NextId = -1;
            public bool Verified;
        }

        private static readonly Dictionary<SimulatedDevice, UpdateState> s_updates = new Dictionary<SimulatedDevice, UpdateState>();

        private static UpdateState Update(SimulatedDevice device)
        {
            lock (s_updates)
            {
                UpdateState state;
                if (!s_updates.TryGetValue(device, out state))
                {
                    state = new UpdateState();
                    s_updates[device] = state;
                }
                return state;
            }
        }

        private static ushort State(ushort sessionID)
        {
            ushort state;
            DeviceNetwork.Read(sessionID, DeviceNetwork.DeviceManagerONo, "State", out state);
            return state;
        }

        private static void SetState(SimulatedDevice device, ushort state)
        {
            DeviceNetwork.WriteDevice(device, DeviceNetwork.DeviceManagerONo, "State", state);
        }

        /// <summary>Runs a firmware manager command on the device of the session; the answer is returned and also comes back asynchronously.</summary>
        private static OcaStatus Command(ushort sessionID, Func<SimulatedDevice, UpdateState, OcaStatus> execute)
        {
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            // The calls are synchronous: the caller gets the device's answer (the End*(handle) forms get it again).
            Func<OcaStatus> run = () =>
            {
                if (null == device.Object(DeviceNetwork.FirmwareManagerONo))
                {
                    return OcaStatus.BadONo;
                }
                if (DeviceNetwork.LockedByOther(sessionID, DeviceNetwork.FirmwareManagerONo))
                {
                    return OcaStatus.Locked;
                }
                UpdateState update = Update(device);
                lock (update)
                {
                    return execute(device, update);
                }
            };
            OcaStatus answer = OcaStatus.OK;
            OcaStatus sent = DeviceNetwork.Answer(sessionID, DeviceNetwork.FirmwareManagerONo, () => answer = run());
            return OcaStatus.OK == sent ? answer : sent;
        }

        public static OcaStatus StartUpdateProcess(ushort sessionID)
        {
            return Command(sessionID, (device, update) =>
            {
                if (update.Updating)
                {
                    return OcaStatus.InvalidRequest;
                }
                update.Updating = true;
                SetState(device, StateUpdating);
                return OcaStatus.OK;
            });
        }

        /// <summary>Starts taking an image for the component; the device is updating from here on.</summary>
        public static OcaStatus BeginActiveImageUpdate(ushort sessionID, ushort component)
        {
            return Command(sessionID, (device, update) =>
            {
                if (!device.ComponentVersions.ContainsKey(component))
                {
                    return OcaStatus.ParameterError;
                }
                update.Updating = true;
                update.ActiveComponent = component;
                update.Image = new MemoryStream();
                update.NextId = 1;
                update.Verified = false;
                SetState(device, StateUpdating);
                return OcaStatus.OK;
            });
        }

        public static OcaStatus AddImageData(ushort sessionID, uint id, byte[] data)
        {
            return Command(sessionID, (device, update) =>
            {
                if (null == update.Image)
                {
                    return OcaStatus.InvalidRequest;
                }
                // Packets come in order, numbered from 1: a gap fails.
                if (id != update.NextId)
                {
                    return OcaStatus.ProcessingFailed;
                }
                update.Image.Write(data, 0, data.Length);
                update.NextId = (long)id + 1;
                update.Verified = false;
                return OcaStatus.OK;
            });
        }

        public static OcaStatus VerifyImage(ushort sessionID, byte[] verifyData)
        {
            return Command(sessionID, (device, update) =>
            {
                if (null == update.Image || null == verifyData || 4 != verifyData.Length)
                {
                    return (null == update.Image) ? OcaStatus.InvalidRequest : OcaStatus.ParameterError;
                }
                uint expected = ((uint)verifyData[0] << 24) | ((uint)verifyData[1] << 16) | ((uint)verifyData[2] << 8) | verifyData[3];
                update.Verified = Crc32(update.Image.ToArray()) == expected;
                return update.Verified ? OcaStatus.OK : OcaStatus.ProcessingFailed;
            });
        }

        public static OcaStatus EndActiveImageUpdate(ushort sessionID)
        {
            return Command(sessionID, (device, update) =>
            {
                if (null == update.Image || !update.Verified)
                {
                    return (null == update.Image) ? OcaStatus.InvalidRequest : OcaStatus.ProcessingFailed;
                }
                ushort component = (ushort)update.ActiveComponent;
                device.PendingVersions[component] = NewVersion(device, component, update.Image.ToArray());
                update.Image = null;
                update.ActiveComponent = -1;
                update.Updating = false;
                // The device restarts with the new image.
                Reboot(device);
                return OcaStatus.OK;
            });
        }

        /// <summary>The update process ends with a restart; the device comes back with the new versions.</summary>
        public static OcaStatus EndUpdateProcess(ushort sessionID)
        {
            return Command(sessionID, (device, update) =>
            {
                if (!update.Updating)
                {
                    return OcaStatus.InvalidRequest;
                }
                update.Updating = false;
                update.Image = null;
                Reboot(device);
                return OcaStatus.OK;
            });
        }

        /// <summary>
        /// The device fetches fileName by TFTP from the address's port and updates the component; the answer says
        /// only that the device took the command.
        /// </summary>
        public static OcaStatus BeginPassiveComponentUpdate(ushort sessionID, ushort component, byte[] serverAddress, string fileName)
        {
            return Command(sessionID, (device, update) =>
            {
                string host;
                ushort port;
                if (!device.ComponentVersions.ContainsKey(component) || string.IsNullOrEmpty(fileName) || !ServerAddress(serverAddress, out host, out port))
                {
                    return OcaStatus.ParameterError;
                }
                update.Updating = true;
                SetState(device, StateUpdating);
                Thread fetch = new Thread(() => PassiveUpdate(device, component, host, port, fileName)) { IsBackground = true, Name = "TFTP " + device.Name };
                fetch.Start();
                return OcaStatus.OK;
            });
        }

        private static void PassiveUpdate(SimulatedDevice device, ushort component, string host, ushort port, string fileName)
        {
            byte[] image = TftpGet(host, port, fileName);
            // The device stays updating while it writes the image (a second), so that the uploader, which asks
            // for the state twice a second, sees it updating before the restart.
            Thread.Sleep(1000);
            UpdateState update = Update(device);
            lock (update)
            {
                update.Updating = false;
            }
            if (null == image)
            {
                SetState(device, StateOperational | StateError);
                return;
            }
            device.PendingVersions[component] = NewVersion(device, component, image);
            if (!device.NoRebootComponents.Contains(component))
            {
                Reboot(device);
                return;
            }
            // A component that needs no restart takes the new version at once.
            device.ComponentVersions[component] = device.PendingVersions[component];
            device.PendingVersions.Remove(component);
            SetState(device, StateOperational);
        }

        internal static void Reboot(SimulatedDevice device, int restartMilliseconds = 0)
        {
            SetState(device, StateRebooting);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.Sleep(100);
                DeviceNetwork.Reset(device, restartMilliseconds);
            });
        }

        /// <summary>
        /// The version an image brings: its trailer "VER:" + major, minor, build (u16 each, big-endian) when it ends
        /// with one, else the component's updateVersion from the data file, else the build number plus one.
        /// </summary>
        internal static string NewVersion(SimulatedDevice device, ushort component, byte[] image)
        {
            string version;
            int t = image.Length - 10;
            if (t >= 0 && 'V' == image[t] && 'E' == image[t + 1] && 'R' == image[t + 2] && ':' == image[t + 3])
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", (image[t + 4] << 8) | image[t + 5], (image[t + 6] << 8) | image[t + 7], (image[t + 8] << 8) | image[t + 9]);
            }
            if (device.UpdateVersions.TryGetValue(component, out version))
            {
                return version;
            }
            string[] parts = device.ComponentVersions[component].Split('.');
            parts[parts.Length - 1] = (uint.Parse(parts[parts.Length - 1], CultureInfo.InvariantCulture) + 1).ToString(CultureInfo.InvariantCulture);
            return string.Join(".", parts);
        }

        /// <summary>
        /// The host and port of an OCP.1 network address blob (host string: u16 length and UTF-8; port: u16),
        /// big-endian; a host that is no address of this machine is refused.
        /// </summary>
        private static bool ServerAddress(byte[] address, out string host, out ushort port)
        {
            host = null;
            port = 0;
            if (null == address || address.Length < 4)
            {
                return false;
            }
            int hostLength = (address[0] << 8) | address[1];
            if (address.Length < 2 + hostLength + 2)
            {
                return false;
            }
            host = Encoding.UTF8.GetString(address, 2, hostLength);
            port = (ushort)((address[2 + hostLength] << 8) | address[3 + hostLength]);
            return 0 != port && IsLocalAddress(host);
        }

        /// <summary>Whether host is an address of this machine: a device fetches its image from such a server only.</summary>
        internal static bool IsLocalAddress(string host)
        {
            IPAddress address;
            return IPAddress.TryParse(host, out address) && (IPAddress.IsLoopback(address) ||
                NetworkInterface.GetAllNetworkInterfaces().Any(n => n.GetIPProperties().UnicastAddresses.Any(u => address.Equals(u.Address))));
        }

        /// <summary>A TFTP read (RFC 1350, octet mode); null when the server answers with an error or stops answering.</summary>
        public static byte[] TftpGet(string host, ushort port, string fileName)
        {
            IPAddress server = IPAddress.Parse(host);
            using (UdpClient client = new UdpClient(new IPEndPoint(server, 0)))
            {
                client.Client.ReceiveTimeout = 2000;
                MemoryStream request = new MemoryStream();
                request.WriteByte(0);
                request.WriteByte(1);
                byte[] name = Encoding.ASCII.GetBytes(fileName);
                request.Write(name, 0, name.Length);
                request.WriteByte(0);
                byte[] mode = Encoding.ASCII.GetBytes("octet");
                request.Write(mode, 0, mode.Length);
                request.WriteByte(0);
                byte[] packet = request.ToArray();
                IPEndPoint target = new IPEndPoint(server, port);
                MemoryStream image = new MemoryStream();
                ushort expected = 1;
                int retries = 0;
                client.Send(packet, packet.Length, target);
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] reply;
                    try
                    {
                        reply = client.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        if (++retries > 3)
                        {
                            return null;
                        }
                        client.Send(packet, packet.Length, target);
                        continue;
                    }
                    if (reply.Length < 4 || !from.Address.Equals(server))
                    {
                        continue;
                    }
                    int opcode = (reply[0] << 8) | reply[1];
                    ushort block = (ushort)((reply[2] << 8) | reply[3]);
                    if (5 == opcode)
                    {
                        return null;
                    }
                    if (3 != opcode)
                    {
                        continue;
                    }
                    // The server answers from its own port (transfer ID); acknowledgements go there.
                    target = from;
                    byte[] ack = { 0, 4, reply[2], reply[3] };
                    if (block == expected)
                    {
                        image.Write(reply, 4, reply.Length - 4);
                        expected++;
                    }
                    packet = ack;
                    retries = 0;
                    client.Send(ack, ack.Length, target);
                    if (block == (ushort)(expected - 1) && reply.Length - 4 < 512)
                    {
                        return image.ToArray();
                    }
                }
            }
        }

        /// <summary>CRC-32 (IEEE 802.3, reflected, as zlib).</summary>
        public static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (0 != (crc & 1)) ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }

    public static unsafe partial class Methods
    {
        public static OcaStatus FirmwareManagerStartUpdateProcess(ushort sessionID) => FirmwareNative.StartUpdateProcess(sessionID);

        public static OcaStatus FirmwareManagerBeginActiveImageUpdate(ushort sessionID, OcaComponent component) => FirmwareNative.BeginActiveImageUpdate(sessionID, (ushort)component);

        public static OcaStatus FirmwareManagerAddImageData(ushort sessionID, uint id, OcaBlob* imageData) => VendorFirmwareStandIn.StandardAddImageData(sessionID, id, Module1.BlobBytes(imageData)) ?? FirmwareNative.AddImageData(sessionID, id, Module1.BlobBytes(imageData));

        public static OcaStatus FirmwareManagerVerifyImage(ushort sessionID, OcaBlob* verifyData) => VendorFirmwareStandIn.StandardVerifyImage(sessionID, Module1.BlobBytes(verifyData)) ?? FirmwareNative.VerifyImage(sessionID, Module1.BlobBytes(verifyData));

        public static OcaStatus FirmwareManagerEndActiveImageUpdate(ushort sessionID) => FirmwareNative.EndActiveImageUpdate(sessionID);

        public static OcaStatus FirmwareManagerBeginPassiveComponentUpdate(ushort sessionID, OcaComponent component, OcaNetworkAddress* serverAddress, OcaString* updateFileName)
        {
            return FirmwareNative.BeginPassiveComponentUpdate(sessionID, (ushort)component, Module1.BlobBytes((null == serverAddress) ? null : &serverAddress->Value), ManagedAdditionsNative.OcaString_GetValue(updateFileName));
        }

        public static OcaStatus FirmwareManagerEndUpdateProcess(ushort sessionID) => FirmwareNative.EndUpdateProcess(sessionID);

        public static OcaStatus FirmwareManagerEndStartUpdateProcess(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus FirmwareManagerEndBeginActiveImageUpdate(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus FirmwareManagerEndAddImageData(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus FirmwareManagerEndVerifyImage(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus FirmwareManagerEndEndActiveImageUpdate(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus FirmwareManagerEndBeginPassiveComponentUpdate(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);

        public static OcaStatus FirmwareManagerEndEndUpdateProcess(ushort sessionID, uint handle) => DeviceNetwork.EndCommand(handle);
    }
}
