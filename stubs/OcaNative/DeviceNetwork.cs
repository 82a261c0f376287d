// Stand-in for the devices on the network behind the native OCA/OCP stack: an
// in-process simulated network of devices read from one data file (devices.xml beside this assembly, or the file
// named by the environment variable OCA_STANDIN_DEVICES). Each device has its name, service registration types,
// host, ports, model GUID, firmware component versions, objects with property values, channels, flows and ARNI
// settings. Browsing reports the devices, connecting opens a session to one (an unknown host or port is refused),
// commands read and write the device's state, answers to asynchronous commands come back through the proxies'
// callbacks, property changes are sent to the subscribed local event handlers, and a reset drops the device's
// sessions and brings it back after a delay. No packet leaves this process except the TFTP transfer of a
// firmware update, which goes to an address of this machine only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Linq;

namespace OcaNative
{
    /// <summary>
    /// One object of a simulated device: its object number, class and property values (kept as text, read in the
    /// type the caller asks for).
    /// </summary>
    public sealed class SimulatedObject
    {
        public uint ObjectNumber;
        public string ClassName;
        public readonly Dictionary<string, string> Properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    public sealed class SimulatedDevice
    {
        public string Name;
        public string HostName;
        public string Address;
        public string AddressAfterReset;
        public ushort Port;
        public ushort SecurePort;
        /// <summary>The identity and the SHA-256 (hex) of the pre-shared key a secure connection must present (pskIdentity, pskSha256 in the data file).</summary>
        public string PskIdentity;
        public string PskSha256;
        public string RegistrationType;
        public string SecureRegistrationType;
        public string Domain;
        public ulong ModelGuid;
        public string DeviceType;
        public string[] TxtRecord;
        public readonly SortedDictionary<ushort, string> ComponentVersions = new SortedDictionary<ushort, string>();
        /// <summary>The version an update brings, per component (updateVersion in the data file).</summary>
        public readonly Dictionary<ushort, string> UpdateVersions = new Dictionary<ushort, string>();
        /// <summary>Components that take a passive update without a restart (reboot="false").</summary>
        public readonly HashSet<ushort> NoRebootComponents = new HashSet<ushort>();
        /// <summary>Versions installed by an update, taken at the next restart.</summary>
        public readonly Dictionary<ushort, string> PendingVersions = new Dictionary<ushort, string>();
        /// <summary>The device manager state the device has after a start.</summary>
        public string StartState;
        public readonly Dictionary<uint, SimulatedObject> Objects = new Dictionary<uint, SimulatedObject>();
        /// <summary>The parts the programs read as they are (channels, flows, ARNI settings).</summary>
        public XElement Channels;
        public XElement Flows;
        public XElement Arni;
        public bool Online = true;
        public byte[] ResetKey;
        public ushort ResetPort;

        public SimulatedObject Object(uint objectNumber)
        {
            SimulatedObject value;
            return Objects.TryGetValue(objectNumber, out value) ? value : null;
        }
    }

    /// <summary>
    /// A subscription of a local event handler (subscriber object, method) to an event of a device object.
    /// </summary>
    public sealed class SimulatedSubscription
    {
        public ushort SessionID;
        public uint EmitterONo;
        public ushort EventDefLevel;
        public ushort EventIndex;
        public uint SubscriberONo;
        public ushort MethodDefLevel;
        public ushort MethodIndex;
        public byte[] Context;
    }

    public static class DeviceNetwork
    {
        /// <summary>The environment variable that names another data file.</summary>
        public const string DataFileVariable = "OCA_STANDIN_DEVICES";

        public const uint DeviceManagerONo = 1;
        public const uint FirmwareManagerONo = 3;
        public const uint SubscriptionManagerONo = 4;

        private static readonly object s_lock = new object();
        private static List<SimulatedDevice> s_devices;
        private static readonly Dictionary<ushort, SimulatedDevice> s_sessions = new Dictionary<ushort, SimulatedDevice>();
        private static readonly List<SimulatedSubscription> s_subscriptions = new List<SimulatedSubscription>();
        private static readonly Dictionary<uint, WeakReference> s_localObjects = new Dictionary<uint, WeakReference>();
        private static ushort s_lastSessionID;
        private static bool s_announced;

        /// <summary>Milliseconds a reset device stays away before it is browsable and connectable again.</summary>
        public static int ResetDelayMilliseconds = 1500;

        public static string DataFile
        {
            get
            {
                string file = Environment.GetEnvironmentVariable(DataFileVariable);
                if (string.IsNullOrEmpty(file))
                {
                    file = Path.Combine(Path.GetDirectoryName(typeof(DeviceNetwork).Assembly.Location), "devices.xml");
                }
                return file;
            }
        }

        public static List<SimulatedDevice> Devices
        {
            get
            {
                lock (s_lock)
                {
                    if (null == s_devices)
                    {
                        s_devices = Load(DataFile);
                    }
                    return s_devices;
                }
            }
        }

        private static string Attribute(XElement element, string name, string defaultValue = null)
        {
            XAttribute attribute = element.Attribute(name);
            return (null == attribute) ? defaultValue : attribute.Value;
        }

        public static ulong ParseUInt64(string text)
        {
            text = text.Trim();
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : ulong.Parse(text, CultureInfo.InvariantCulture);
        }

        public static List<SimulatedDevice> Load(string file)
        {
            XElement root = XDocument.Load(file).Root;
            ResetDelayMilliseconds = int.Parse(Attribute(root, "resetDelayMilliseconds", ResetDelayMilliseconds.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            List<SimulatedDevice> devices = new List<SimulatedDevice>();
            foreach (XElement d in root.Elements("device"))
            {
                SimulatedDevice device = new SimulatedDevice
                {
                    Name = Attribute(d, "name"),
                    HostName = Attribute(d, "hostName", Attribute(d, "name") + ".local."),
                    Address = Attribute(d, "address", "127.0.0.1"),
                    Port = ushort.Parse(Attribute(d, "port", "0"), CultureInfo.InvariantCulture),
                    SecurePort = ushort.Parse(Attribute(d, "securePort", "0"), CultureInfo.InvariantCulture),
                    PskIdentity = Attribute(d, "pskIdentity"),
                    PskSha256 = Attribute(d, "pskSha256"),
                    RegistrationType = Attribute(d, "registrationType", "_oca._tcp"),
                    SecureRegistrationType = Attribute(d, "secureRegistrationType"),
                    Domain = Attribute(d, "domain", "local."),
                    ModelGuid = ParseUInt64(Attribute(d, "modelGuid", "0")),
                    DeviceType = Attribute(d, "deviceType"),
                    Channels = d.Element("channels"),
                    Flows = d.Element("flows"),
                    Arni = d.Element("arni")
                };
                device.AddressAfterReset = Attribute(d, "addressAfterReset", device.Address);
                device.TxtRecord = d.Elements("txt").Select(t => t.Value).ToArray();
                foreach (XElement c in d.Elements("firmware").Elements("component"))
                {
                    ushort component = ushort.Parse(Attribute(c, "id"), CultureInfo.InvariantCulture);
                    device.ComponentVersions[component] = Attribute(c, "version");
                    if ("false" == Attribute(c, "reboot"))
                    {
                        device.NoRebootComponents.Add(component);
                    }
                    if (null != Attribute(c, "updateVersion"))
                    {
                        device.UpdateVersions[component] = Attribute(c, "updateVersion");
                    }
                }
                foreach (XElement o in d.Elements("object"))
                {
                    SimulatedObject simulatedObject = new SimulatedObject
                    {
                        ObjectNumber = (uint)ParseUInt64(Attribute(o, "ono")),
                        ClassName = Attribute(o, "class")
                    };
                    foreach (XElement p in o.Elements("property"))
                    {
                        simulatedObject.Properties[Attribute(p, "name")] = Attribute(p, "value", p.Value);
                    }
                    device.Objects[simulatedObject.ObjectNumber] = simulatedObject;
                }
                SimulatedObject deviceManager = device.Object(DeviceManagerONo);
                if (null != deviceManager && deviceManager.Properties.ContainsKey("State"))
                {
                    device.StartState = deviceManager.Properties["State"];
                }
                devices.Add(device);
            }
            return devices;
        }

        // -------------------------------------------------------------------------------------------------------
        // Discovery

        /// <summary>Announces every online device under its registration types (once per process).</summary>
        public static void Start()
        {
            lock (s_lock)
            {
                if (s_announced)
                {
                    return;
                }
                s_announced = true;
            }
            foreach (SimulatedDevice device in Devices)
            {
                Announce(device);
            }
        }

        private static void Announce(SimulatedDevice device)
        {
            if (0 != device.Port)
            {
                HostInterfaceNative.AnnounceService(device.Name, device.RegistrationType, device.Domain, device.HostName, device.Address, device.Port, device.TxtRecord);
            }
            if (0 != device.SecurePort && null != device.SecureRegistrationType)
            {
                HostInterfaceNative.AnnounceService(device.Name, device.SecureRegistrationType, device.Domain, device.HostName, device.Address, device.SecurePort, device.TxtRecord);
            }
        }

        private static void Withdraw(SimulatedDevice device)
        {
            HostInterfaceNative.WithdrawService(device.Name, device.RegistrationType, device.Domain);
            if (null != device.SecureRegistrationType)
            {
                HostInterfaceNative.WithdrawService(device.Name, device.SecureRegistrationType, device.Domain);
            }
        }

        // -------------------------------------------------------------------------------------------------------
        // Sessions

        private static bool SameHost(SimulatedDevice device, string host)
        {
            host = (host ?? string.Empty).TrimEnd('.');
            return string.Equals(host, device.Address, StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, (device.HostName ?? string.Empty).TrimEnd('.'), StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, device.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Opens a session to the device at host and port; 0 when nothing listens there (refused), the device is
        /// restarting, or a secure port is reached without the device's identity and key.
        /// </summary>
        public static ushort Connect(string host, ushort port, bool secure, string pskIdentity, byte[] psk)
        {
            SimulatedDevice device = Devices.FirstOrDefault(d => d.Online && SameHost(d, host) && ((port == d.Port && 0 != port) || (port == d.SecurePort && 0 != port)));
            if (null == device)
            {
                return 0;
            }
            if (port == device.SecurePort && secure && (null == psk || pskIdentity != device.PskIdentity || !string.Equals(Sha256(psk), device.PskSha256, StringComparison.OrdinalIgnoreCase)))
            {
                return 0;
            }
            lock (s_lock)
            {
                do
                {
                    s_lastSessionID = (ushort)((s_lastSessionID % 0xFFFE) + 1);
                }
                while (s_sessions.ContainsKey(s_lastSessionID));
                s_sessions[s_lastSessionID] = device;
                return s_lastSessionID;
            }
        }

        private static string Sha256(byte[] data)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(data)).Replace("-", string.Empty);
            }
        }

        public static bool Disconnect(ushort sessionID)
        {
            lock (s_lock)
            {
                s_subscriptions.RemoveAll(s => s.SessionID == sessionID);
                return s_sessions.Remove(sessionID);
            }
        }

        public static SimulatedDevice Session(ushort sessionID)
        {
            lock (s_lock)
            {
                SimulatedDevice device;
                return s_sessions.TryGetValue(sessionID, out device) ? device : null;
            }
        }

        /// <summary>
        /// Resets the device: its sessions end (connection lost), it leaves the network and comes back after the
        /// reset delay, at its address after reset, with the state it had.
        /// </summary>
        public static void Reset(SimulatedDevice device, int restartMilliseconds = 0)
        {
            List<ushort> sessions;
            lock (s_lock)
            {
                if (!device.Online)
                {
                    return;
                }
                device.Online = false;
                sessions = s_sessions.Where(s => s.Value == device).Select(s => s.Key).ToList();
                foreach (ushort sessionID in sessions)
                {
                    s_sessions.Remove(sessionID);
                    s_subscriptions.RemoveAll(s => s.SessionID == sessionID);
                }
            }
            Withdraw(device);
            foreach (ushort sessionID in sessions)
            {
                HostInterfaceNative.RaiseConnectionLost(sessionID);
                OcpNative.RaiseOcpConnectionLost(sessionID);
            }
            Timer timer = null;
            timer = new Timer(_ =>
            {
                // The restart takes the installed firmware and starts in the start state.
                foreach (KeyValuePair<ushort, string> pending in device.PendingVersions.ToList())
                {
                    device.ComponentVersions[pending.Key] = pending.Value;
                }
                device.PendingVersions.Clear();
                NetworkConfiguratorStandIn.Restart(device);
                SimulatedObject deviceManager = device.Object(DeviceManagerONo);
                if (null != deviceManager && null != device.StartState)
                {
                    lock (s_lock)
                    {
                        deviceManager.Properties["State"] = device.StartState;
                    }
                }
                device.Address = device.AddressAfterReset;
                device.Online = true;
                Announce(device);
                timer.Dispose();
            }, null, (0 < restartMilliseconds) ? restartMilliseconds : ResetDelayMilliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// A reset message as the stack sends it to a device (UDP to the port set with SetResetKey): the device
        /// resets when the key matches the one it was given.
        /// </summary>
        public static bool ResetMessage(ushort sessionID, ushort port, byte[] key)
        {
            SimulatedDevice device = Session(sessionID);
            if (null == device || null == device.ResetKey || port != device.ResetPort || !device.ResetKey.SequenceEqual(key ?? new byte[0]))
            {
                return false;
            }
            Reset(device);
            return true;
        }

        // -------------------------------------------------------------------------------------------------------
        // Locks: an object locked by one session refuses another session's lock until it is unlocked or the
        // session ends.

        private static readonly Dictionary<KeyValuePair<SimulatedDevice, uint>, ushort> s_locks = new Dictionary<KeyValuePair<SimulatedDevice, uint>, ushort>();

        /// <summary>A device whose ARNI settings say locked="true" is locked by another controller.</summary>
        private static bool LockedElsewhere(SimulatedDevice device)
        {
            return null != device.Arni && "true" == (string)device.Arni.Attribute("locked");
        }

        public static bool LockedByOther(ushort sessionID, uint objectNumber)
        {
            SimulatedDevice device = Session(sessionID);
            if (null == device)
            {
                return false;
            }
            lock (s_lock)
            {
                ushort owner;
                return LockedElsewhere(device) || (s_locks.TryGetValue(new KeyValuePair<SimulatedDevice, uint>(device, objectNumber), out owner) && owner != sessionID && s_sessions.ContainsKey(owner));
            }
        }

        /// <summary>Lock (or unlock) an object of the device for the session.</summary>
        public static OcaStatus Lock(ushort sessionID, uint objectNumber, bool locking)
        {
            SimulatedDevice device = Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            if (LockedByOther(sessionID, objectNumber))
            {
                return OcaStatus.Locked;
            }
            KeyValuePair<SimulatedDevice, uint> key = new KeyValuePair<SimulatedDevice, uint>(device, objectNumber);
            lock (s_lock)
            {
                if (locking)
                {
                    s_locks[key] = sessionID;
                    return OcaStatus.OK;
                }
                return s_locks.Remove(key) ? OcaStatus.OK : OcaStatus.InvalidRequest;
            }
        }

        // -------------------------------------------------------------------------------------------------------
        // Properties

        public static string GetProperty(ushort sessionID, uint objectNumber, string name)
        {
            SimulatedDevice device = Session(sessionID);
            SimulatedObject simulatedObject = (null == device) ? null : device.Object(objectNumber);
            string value;
            lock (s_lock)
            {
                return (null != simulatedObject && simulatedObject.Properties.TryGetValue(name, out value)) ? value : null;
            }
        }

        /// <summary>
        /// Reads a property in the asked type; NoConnection without a session, BadONo for an unknown object,
        /// NotImplemented when the object does not have the property.
        /// </summary>
        public static OcaStatus Read<T>(ushort sessionID, uint objectNumber, string name, out T value)
        {
            value = default(T);
            SimulatedDevice device = Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            SimulatedObject simulatedObject = device.Object(objectNumber);
            if (null == simulatedObject)
            {
                return OcaStatus.BadONo;
            }
            string text;
            lock (s_lock)
            {
                if (!simulatedObject.Properties.TryGetValue(name, out text))
                {
                    return OcaStatus.NotImplemented;
                }
            }
            value = (T)Parse(text, typeof(T));
            return OcaStatus.OK;
        }

        public static object Parse(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(bool))
            {
                return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, Parse(text, Enum.GetUnderlyingType(type)));
            }
            if (type == typeof(float) || type == typeof(double))
            {
                return Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(ParseUInt64OrSigned(text), type, CultureInfo.InvariantCulture);
        }

        private static object ParseUInt64OrSigned(string text)
        {
            text = text.Trim();
            if (text.StartsWith("-", StringComparison.Ordinal))
            {
                return long.Parse(text, CultureInfo.InvariantCulture);
            }
            return ParseUInt64(text);
        }

        public static string Format(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is Enum)
            {
                return Convert.ToUInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes a property of a device object and sends the change to the subscribed event handlers.
        /// </summary>
        public static OcaStatus Write(ushort sessionID, uint objectNumber, string name, object value)
        {
            SimulatedDevice device = Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            if (LockedByOther(sessionID, objectNumber))
            {
                return OcaStatus.Locked;
            }
            return WriteDevice(device, objectNumber, name, value);
        }

        /// <summary>A change the device makes itself (its state), sent to the subscribers like any other.</summary>
        public static OcaStatus WriteDevice(SimulatedDevice device, uint objectNumber, string name, object value)
        {
            SimulatedObject simulatedObject = device.Object(objectNumber);
            if (null == simulatedObject)
            {
                return OcaStatus.BadONo;
            }
            string text = Format(value);
            lock (s_lock)
            {
                string old;
                if (simulatedObject.Properties.TryGetValue(name, out old) && old == text)
                {
                    return OcaStatus.OK;
                }
                simulatedObject.Properties[name] = text;
            }
            PropertyChanged(device, objectNumber, name, text);
            return OcaStatus.OK;
        }

        // -------------------------------------------------------------------------------------------------------
        // Asynchronous answers: a command returns at once with a handle; the answer comes back on another thread
        // through the callbacks the proxies registered for the session and object, and End* reads its status.

        private sealed class ProxyCallback
        {
            public ushort SessionID;
            public uint TargetONo;
            public CommandCallbackDelegate Callback;
        }

        private static readonly Dictionary<IntPtr, ProxyCallback> s_proxyCallbacks = new Dictionary<IntPtr, ProxyCallback>();
        private static readonly Dictionary<uint, OcaStatus> s_answers = new Dictionary<uint, OcaStatus>();
        private static uint s_lastHandle;

        public static unsafe IntPtr RegisterProxy(ushort sessionID, uint targetONo, CommandCallbackDelegate callback)
        {
            IntPtr key = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
            lock (s_proxyCallbacks)
            {
                s_proxyCallbacks[key] = new ProxyCallback { SessionID = sessionID, TargetONo = targetONo, Callback = callback };
            }
            return key;
        }

        public static void UnregisterProxy(IntPtr key)
        {
            lock (s_proxyCallbacks)
            {
                if (!s_proxyCallbacks.Remove(key))
                {
                    return;
                }
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(key);
        }

        /// <summary>
        /// A command sent to (session, object): the device carries it out in the order commands arrive and its
        /// answer (status kept for End*(handle)) comes back on another thread through the proxies' callbacks. The
        /// call itself returns OK when the command was sent (the session is open).
        /// </summary>
        public static unsafe OcaStatus Answer(ushort sessionID, uint targetONo, Func<OcaStatus> execute)
        {
            uint handle;
            return Answer(sessionID, targetONo, execute, out handle);
        }

        /// <summary>As Answer, handing out the handle the answer comes back with (for Begin* calls).</summary>
        public static unsafe OcaStatus Answer(ushort sessionID, uint targetONo, Func<OcaStatus> execute, out uint handle)
        {
            handle = 0;
            if (null == Session(sessionID))
            {
                return OcaStatus.DeviceError;
            }
            OcaStatus status = execute();
            uint answerHandle;
            lock (s_answers)
            {
                answerHandle = ++s_lastHandle;
                s_answers[answerHandle] = status;
            }
            handle = answerHandle;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                List<ProxyCallback> callbacks;
                lock (s_proxyCallbacks)
                {
                    callbacks = s_proxyCallbacks.Values.Where(p => p.SessionID == sessionID && p.TargetONo == targetONo).ToList();
                }
                foreach (ProxyCallback callback in callbacks)
                {
                    callback.Callback(answerHandle, null);
                }
            });
            return OcaStatus.OK;
        }

        /// <summary>The status of an answered command (once); InvalidRequest for a handle that has no answer.</summary>
        public static OcaStatus EndCommand(uint handle)
        {
            lock (s_answers)
            {
                OcaStatus status;
                if (!s_answers.TryGetValue(handle, out status))
                {
                    return OcaStatus.InvalidRequest;
                }
                s_answers.Remove(handle);
                return status;
            }
        }

        // -------------------------------------------------------------------------------------------------------
        // Local objects (this process is an OCA device too: its event handlers receive the notifications)

        public static void AddLocalObject(uint objectNumber, object managed)
        {
            lock (s_localObjects)
            {
                s_localObjects[objectNumber] = new WeakReference(managed);
            }
        }

        public static void RemoveLocalObject(uint objectNumber)
        {
            lock (s_localObjects)
            {
                s_localObjects.Remove(objectNumber);
            }
        }

        public static OcaStatus AddSubscription(SimulatedSubscription subscription)
        {
            SimulatedDevice device = Session(subscription.SessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            if (null == device.Object(subscription.EmitterONo))
            {
                return OcaStatus.BadONo;
            }
            lock (s_lock)
            {
                s_subscriptions.Add(subscription);
            }
            return OcaStatus.OK;
        }

        public static OcaStatus RemoveSubscription(ushort sessionID, uint emitterONo, ushort eventDefLevel, ushort eventIndex, uint subscriberONo, ushort methodDefLevel, ushort methodIndex)
        {
            lock (s_lock)
            {
                int removed = s_subscriptions.RemoveAll(s => s.SessionID == sessionID && s.EmitterONo == emitterONo && s.EventDefLevel == eventDefLevel && s.EventIndex == eventIndex
                    && s.SubscriberONo == subscriberONo && s.MethodDefLevel == methodDefLevel && s.MethodIndex == methodIndex);
                return (0 == removed) ? OcaStatus.ParameterError : OcaStatus.OK;
            }
        }

        /// <summary>
        /// Sends a property change (OcaRoot PropertyChanged, event 1.1) to the event handlers subscribed on the
        /// device's sessions: the handler's On&lt;Property&gt;Changed method gets the value in its own parameter type.
        /// </summary>
        public static void PropertyChanged(SimulatedDevice device, uint objectNumber, string name, string text)
        {
            List<SimulatedSubscription> subscriptions;
            lock (s_lock)
            {
                subscriptions = s_subscriptions.Where(s => s.EmitterONo == objectNumber && 1 == s.EventDefLevel && 1 == s.EventIndex
                    && s_sessions.ContainsKey(s.SessionID) && s_sessions[s.SessionID] == device).ToList();
            }
            foreach (SimulatedSubscription subscription in subscriptions)
            {
                object handler = null;
                lock (s_localObjects)
                {
                    WeakReference reference;
                    if (s_localObjects.TryGetValue(subscription.SubscriberONo, out reference))
                    {
                        handler = reference.Target;
                    }
                }
                if (null != handler)
                {
                    SimulatedSubscription delivered = subscription;
                    ThreadPool.QueueUserWorkItem(_ => Notify(handler, delivered, name, text));
                }
            }
        }

        private static unsafe void Notify(object handler, SimulatedSubscription subscription, string name, string text)
        {
            MethodInfo method = null;
            for (Type type = handler.GetType(); null != type && null == method; type = type.BaseType)
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == "On" + name + "Changed" && 5 == m.GetParameters().Length);
            }
            if (null == method)
            {
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            byte[] context = subscription.Context ?? new byte[0];
            OcaBlob* blob;
            fixed (byte* data = context)
            {
                blob = ManagedAdditionsNative.OcaBlob_Create(data, (ushort)context.Length);
            }
            object value = NativeValue(text, parameters[3].ParameterType);
            object changeType = Enum.ToObject(parameters[4].ParameterType, (byte)OcaPropertyChangeType.CurrentChanged);
            // Pointer arguments go through reflection as IntPtr (Mono does not take boxed pointers).
            method.Invoke(handler, new object[] { subscription.SessionID, (IntPtr)blob, subscription.EmitterONo, value, changeType });
        }

        /// <summary>A property value in the native type of a callback parameter.</summary>
        public static unsafe object NativeValue(string text, Type type)
        {
            if (type == typeof(OcaString*))
            {
                return (IntPtr)ManagedAdditionsNative.OcaString_Create(text);
            }
            return Parse(text, type);
        }
    }

    public static unsafe partial class HostInterfaceNative
    {
        static partial void StartDeviceNetwork()
        {
            DeviceNetwork.Start();
        }

        static partial void ConnectDevice(string host, ushort port, int protocol, bool secure, string pskIdentity, byte[] psk, ref ushort sessionID)
        {
            sessionID = DeviceNetwork.Connect(host, port, secure, pskIdentity, psk);
        }

        static partial void DisconnectDevice(ushort sessionID, ref bool disconnected)
        {
            disconnected = DeviceNetwork.Disconnect(sessionID);
        }

        static partial void IsDeviceSessionValid(ushort sessionID, ref bool valid)
        {
            valid = null != DeviceNetwork.Session(sessionID);
        }

        /// <summary>
        /// The OCP.1 writer and reader of a session: one per process (OcfNative encodes in network order for every
        /// session); none without a session.
        /// </summary>
        private static IntPtr s_codec = IntPtr.Zero;

        private static IntPtr Codec(ushort sessionID)
        {
            if (null == DeviceNetwork.Session(sessionID))
            {
                return IntPtr.Zero;
            }
            if (IntPtr.Zero == s_codec)
            {
                s_codec = (IntPtr)NativeMemory.Alloc(16);
            }
            return s_codec;
        }

        static partial void GetDeviceWriter(ushort sessionID, ref IntPtr writer)
        {
            writer = Codec(sessionID);
        }

        static partial void GetDeviceReader(ushort sessionID, ref IntPtr reader)
        {
            reader = Codec(sessionID);
        }

        /// <summary>The reset message reaches the device; it resets when the key and port are the ones it was given.</summary>
        static partial void SendDeviceResetMessage(ushort sessionID, ushort port, byte[] resetKey, ref bool sent)
        {
            sent = null != DeviceNetwork.Session(sessionID);
            DeviceNetwork.ResetMessage(sessionID, port, resetKey);
        }
    }

    public static unsafe partial class OcpNative
    {
        static partial void ConnectOcpDevice(string host, ushort port, bool secure, ref ushort sessionID)
        {
            sessionID = OcpDeviceStandIn.Connect(host, port, secure);
        }

        static partial void DisconnectOcpDevice(ushort sessionID)
        {
            DeviceNetwork.Disconnect(sessionID);
        }

        static partial void IsOcpDeviceSessionValid(ushort sessionID, ref bool valid)
        {
            valid = null != DeviceNetwork.Session(sessionID);
        }
    }
}
