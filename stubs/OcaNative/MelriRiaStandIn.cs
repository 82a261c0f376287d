// Stand-in for the OMNEO network (Dante) object of the simulated audio devices: the native functions behind
// Ixdalin.Omneo.OmneoNetworkDanteProxy. A device's media
// ports are its <object class="OcaNetworkMediaPortDante"> objects; its flows are the <flow> elements of its <flows>
// in the data file (DeviceNetwork):
//   <flow id="1" kind="source|sink|local" address="127.0.0.3" port="4440" ports="0x2001,0,0,0" perSlot="1,1,1,1"
//         sourcePorts="0x2001" latency="0.001" />
// (ports: the media port per slot of a source flow, the receive ports of a sink or local flow, 0 = empty; perSlot: the
// number of receive ports per slot; sourcePorts: the transmit ports of a local flow). Create, modify and delete
// commands change the device's flows; their answer comes back asynchronously, in the order of the commands, through the proxy's callback, and then the
// event handlers subscribed to the object's property changes get DirectFlowsChanged or LocalFlowsChanged.
// A receive port's label-based subscription is its property Connection ("txLabel@txDevice", "txLabel@." for a
// transmit port of the same device); the device settings (name, clock rate, receive latency) are written as the
// properties of its objects, and a renamed device announces its services under the new name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace OcaNative
{
    public static unsafe partial class MelriRiaNative
    {
        /// <summary>Milliseconds before the answer to a flow command arrives.</summary>
        public static int AnswerDelayMilliseconds = 30;

        /// <summary>Milliseconds between withdrawing a renamed device's services and announcing them under the new name.</summary>
        public static int RenameDelayMilliseconds = 250;

        /// <summary>Size of a native flow and of a native local flow.</summary>
        private const int FlowSize = 208;
        private const int LocalFlowSize = 192;

        private sealed class DeviceFlows
        {
            public readonly List<HostInterfaceNative.DanteFlowState> Direct = new List<HostInterfaceNative.DanteFlowState>();
            public readonly List<HostInterfaceNative.DanteFlowState> Local = new List<HostInterfaceNative.DanteFlowState>();
        }

        private static readonly object s_lock = new object();
        private static readonly Dictionary<SimulatedDevice, DeviceFlows> s_flows = new Dictionary<SimulatedDevice, DeviceFlows>();
        private static readonly Dictionary<uint, KeyValuePair<OcaStatus, ushort>> s_answers = new Dictionary<uint, KeyValuePair<OcaStatus, ushort>>();
        private static uint s_lastHandle = 0x50000000;

        /// <summary>The change events in the order of the changes (Changed and the commands run under s_lock).</summary>
        private static Task s_changes = Task.FromResult(0);

        /// <summary>
        /// The answers to the commands, one after the other in the order of the commands, as a device's answers come
        /// over its connection (Begin runs under s_lock).
        /// </summary>
        private static Task s_commandAnswers = Task.FromResult(0);

        // ---------------------------------------------------------------------------------------------------
        // Reads

        public static OcaStatus OmneoNetworkDante_GetEncoding(ushort sessionID, uint targetONo, out byte encoding)
        {
            ushort value;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, "Encoding", out value);
            encoding = (byte)value;
            return status;
        }

        public static OcaStatus OmneoNetworkDante_GetMediaPorts(ushort sessionID, uint targetONo, out uint[] mediaPorts)
        {
            mediaPorts = new uint[0];
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device || null == device.Object(targetONo))
            {
                return OcaStatus.BadONo;
            }
            lock (s_lock)
            {
                mediaPorts = device.Objects.Values.Where(o => "OcaNetworkMediaPortDante" == o.ClassName).Select(o => o.ObjectNumber).OrderBy(o => o).ToArray();
            }
            return OcaStatus.OK;
        }

        public static OcaStatus OmneoNetworkDante_GetFlows(ushort sessionID, uint targetONo, bool local, out ushort[] keys, out IntPtr[] flows)
        {
            keys = new ushort[0];
            flows = new IntPtr[0];
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device || null == device.Object(targetONo))
            {
                return OcaStatus.BadONo;
            }
            lock (s_lock)
            {
                List<HostInterfaceNative.DanteFlowState> list = local ? Flows(device).Local : Flows(device).Direct;
                keys = list.Select(f => f.FlowId).ToArray();
                flows = list.Select(f => (IntPtr)HostInterfaceNative.DanteFlow_Create(f.Copy(), local ? LocalFlowSize : FlowSize)).ToArray();
            }
            return OcaStatus.OK;
        }

        // Media ports (OcaNetworkMediaPortDanteProxy): the properties of the port object.

        public static OcaStatus MediaPort_GetSourceOrSink(ushort sessionID, uint targetONo, out byte sourceOrSink)
        {
            string value;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, "SourceOrSink", out value);
            sourceOrSink = (byte)(OcaNetworkMediaSourceOrSink)Enum.Parse(typeof(OcaNetworkMediaSourceOrSink), value ?? "None");
            return status;
        }

        public static OcaStatus MediaPort_GetSampleRate(ushort sessionID, uint targetONo, out float sampleRate)
        {
            return DeviceNetwork.Read(sessionID, targetONo, "SampleRate", out sampleRate);
        }

        public static OcaStatus MediaPort_GetEncodings(ushort sessionID, uint targetONo, out byte[] encodings)
        {
            string value;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, "Encodings", out value);
            encodings = Numbers(value).Select(n => (byte)n).ToArray();
            return status;
        }

        // ---------------------------------------------------------------------------------------------------
        // Commands

        /// <summary>
        /// Creates a source flow (sink false), a sink flow (sink true) or a local flow (sink null) with a new flow id.
        /// </summary>
        public static OcaStatus OmneoNetworkDante_BeginCreateFlow(ushort sessionID, uint targetONo, bool? sink, byte encoding, ushort numberOfChannels,
            ushort[] channelsPerSlot, uint[] ports, uint[] sourcePorts, float sampleRate, float latency, string[] hosts, ushort[] addressPorts,
            IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, targetONo, asyncDelegate, context, out handle, (device, flows) =>
            {
                bool local = !sink.HasValue;
                List<HostInterfaceNative.DanteFlowState> list = local ? flows.Local : flows.Direct;
                HostInterfaceNative.DanteFlowState flow = new HostInterfaceNative.DanteFlowState();
                flow.FlowId = (ushort)(flows.Direct.Concat(flows.Local).Select(f => (int)f.FlowId).DefaultIfEmpty(0).Max() + 1);
                flow.Encoding = encoding;
                flow.SampleRate = sampleRate;
                flow.Latency = latency;
                flow.MediaPorts = ports ?? new uint[0];
                flow.SourceMediaPorts = sourcePorts ?? new uint[0];
                flow.MediaPortsPerSlot = (true == sink || local) ? (channelsPerSlot ?? new ushort[0]) : flow.MediaPorts.Select(p => (ushort)1).ToArray();
                flow.NrSlots = (ushort)flow.MediaPortsPerSlot.Length;
                flow.SourceOrSink = local ? (byte)0 : (byte)(sink.Value ? OcaNetworkMediaSourceOrSink.Sink : OcaNetworkMediaSourceOrSink.Source);
                for (int i = 0; null != hosts && i < hosts.Length; i++)
                {
                    flow.Addresses.Add(new KeyValuePair<string, ushort>(hosts[i], addressPorts[i]));
                }
                if (!local && 0 == flow.Addresses.Count)
                {
                    return new KeyValuePair<OcaStatus, ushort>(OcaStatus.ParameterError, 0);
                }
                list.Add(flow);
                Changed(device, targetONo, local, "ItemAdded", local ? new List<HostInterfaceNative.DanteFlowState> { flow } : flows.Direct);
                return new KeyValuePair<OcaStatus, ushort>(OcaStatus.OK, flow.FlowId);
            });
        }

        /// <summary>
        /// Deletes a direct or a local flow.
        /// </summary>
        public static OcaStatus OmneoNetworkDante_BeginDeleteFlow(ushort sessionID, uint targetONo, ushort flowId, IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, targetONo, asyncDelegate, context, out handle, (device, flows) =>
            {
                bool local = flows.Local.Any(f => f.FlowId == flowId);
                List<HostInterfaceNative.DanteFlowState> list = local ? flows.Local : flows.Direct;
                if (0 == list.RemoveAll(f => f.FlowId == flowId))
                {
                    return new KeyValuePair<OcaStatus, ushort>(OcaStatus.ParameterError, flowId);
                }
                // A local flow deletion reports the flows that are left.
                Changed(device, targetONo, local, "ItemDeleted", list);
                return new KeyValuePair<OcaStatus, ushort>(OcaStatus.OK, flowId);
            });
        }

        /// <summary>
        /// Gives a direct flow other media ports (and, for a sink flow, another number of ports per slot).
        /// </summary>
        public static OcaStatus OmneoNetworkDante_BeginModifyFlow(ushort sessionID, uint targetONo, ushort flowId, ushort[] channelsPerSlot, uint[] ports,
            IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, targetONo, asyncDelegate, context, out handle, (device, flows) =>
            {
                HostInterfaceNative.DanteFlowState flow = flows.Direct.FirstOrDefault(f => f.FlowId == flowId);
                if (null == flow)
                {
                    return new KeyValuePair<OcaStatus, ushort>(OcaStatus.ParameterError, flowId);
                }
                flow.MediaPorts = ports ?? new uint[0];
                if (null != channelsPerSlot)
                {
                    flow.MediaPortsPerSlot = channelsPerSlot;
                    flow.NrSlots = (ushort)channelsPerSlot.Length;
                }
                Changed(device, targetONo, false, "ItemChanged", flows.Direct);
                return new KeyValuePair<OcaStatus, ushort>(OcaStatus.OK, flowId);
            });
        }

        /// <summary>The status of an answered flow command (once), with the id of the flow it made or changed.</summary>
        public static OcaStatus OmneoNetworkDante_End(uint handle, out ushort flowId)
        {
            lock (s_answers)
            {
                KeyValuePair<OcaStatus, ushort> answer;
                if (!s_answers.TryGetValue(handle, out answer))
                {
                    flowId = 0;
                    return OcaStatus.InvalidRequest;
                }
                s_answers.Remove(handle);
                flowId = answer.Value;
                return answer.Key;
            }
        }

        // ---------------------------------------------------------------------------------------------------
        // Helpers

        private static OcaStatus Begin(ushort sessionID, uint targetONo, IAsyncDelegate* asyncDelegate, void* context, out uint handle,
            Func<SimulatedDevice, DeviceFlows, KeyValuePair<OcaStatus, ushort>> execute)
        {
            handle = 0;
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device || null == device.Object(targetONo))
            {
                return OcaStatus.BadONo;
            }
            KeyValuePair<OcaStatus, ushort> answer;
            uint answered;
            IntPtr answerContext = (IntPtr)context;
            CommandCallbackDelegate callback = ManagedAdditionsNative.OcaRootProxyAsyncDelegate_GetCallback(asyncDelegate);
            lock (s_lock)
            {
                answer = execute(device, Flows(device));
                handle = answered = ++s_lastHandle;
                s_commandAnswers = InOrder(s_commandAnswers, AnswerDelayMilliseconds, () =>
                {
                    lock (s_answers)
                    {
                        s_answers[answered] = answer;
                    }
                    if (null != callback)
                    {
                        callback(answered, (void*)answerContext);
                    }
                });
            }
            return OcaStatus.OK;
        }

        /// <summary>Adds an action to an ordered chain: it runs after those before it, once its delay from now has passed.</summary>
        private static Task InOrder(Task chain, int delayMilliseconds, Action action)
        {
            DateTime due = DateTime.UtcNow.AddMilliseconds(delayMilliseconds);
            return chain.ContinueWith(_ =>
            {
                Thread.Sleep(Math.Max(0, (int)(due - DateTime.UtcNow).TotalMilliseconds));
                action();
            });
        }

        /// <summary>The flows of a device, read from its data the first time.</summary>
        private static DeviceFlows Flows(SimulatedDevice device)
        {
            DeviceFlows flows;
            if (!s_flows.TryGetValue(device, out flows))
            {
                flows = new DeviceFlows();
                foreach (XElement element in (null == device.Flows) ? new XElement[0] : device.Flows.Elements("flow"))
                {
                    string kind = (string)element.Attribute("kind") ?? "source";
                    HostInterfaceNative.DanteFlowState flow = new HostInterfaceNative.DanteFlowState();
                    flow.FlowId = (ushort)DeviceNetwork.ParseUInt64((string)element.Attribute("id"));
                    flow.MediaPorts = Numbers((string)element.Attribute("ports")).Select(n => (uint)n).ToArray();
                    flow.SourceMediaPorts = Numbers((string)element.Attribute("sourcePorts")).Select(n => (uint)n).ToArray();
                    flow.MediaPortsPerSlot = ("source" == kind) ? flow.MediaPorts.Select(p => (ushort)1).ToArray() : Numbers((string)element.Attribute("perSlot")).Select(n => (ushort)n).ToArray();
                    flow.NrSlots = (ushort)flow.MediaPortsPerSlot.Length;
                    flow.Encoding = 0;
                    flow.SampleRate = 48000f;
                    flow.Latency = float.Parse((string)element.Attribute("latency") ?? "0.001", CultureInfo.InvariantCulture);
                    flow.SourceOrSink = ("local" == kind) ? (byte)0 : (byte)(("sink" == kind) ? OcaNetworkMediaSourceOrSink.Sink : OcaNetworkMediaSourceOrSink.Source);
                    if (null != element.Attribute("address"))
                    {
                        flow.Addresses.Add(new KeyValuePair<string, ushort>((string)element.Attribute("address"), (ushort)DeviceNetwork.ParseUInt64((string)element.Attribute("port") ?? "0")));
                    }
                    ("local" == kind ? flows.Local : flows.Direct).Add(flow);
                }
                s_flows[device] = flows;
            }
            return flows;
        }

        private static IEnumerable<ulong> Numbers(string text)
        {
            return (text ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(DeviceNetwork.ParseUInt64);
        }

        /// <summary>
        /// Sends DirectFlowsChanged (all direct flows) or LocalFlowsChanged (the given local flows) to the event handlers
        /// subscribed to the property changes of the device's OMNEO network object, after the command's answer; like a
        /// device's notifications on its connection, one after the other in the order of the changes.
        /// </summary>
        private static void Changed(SimulatedDevice device, uint targetONo, bool local, string changeType, List<HostInterfaceNative.DanteFlowState> flows)
        {
            ushort[] keys = flows.Select(f => f.FlowId).ToArray();
            HostInterfaceNative.DanteFlowState[] states = flows.Select(f => f.Copy()).ToArray();
            string method = local ? "OnLocalFlowsChanged" : "OnDirectFlowsChanged";
            s_changes = InOrder(s_changes, 2 * AnswerDelayMilliseconds, () =>
            {
                foreach (KeyValuePair<ushort, object> subscriber in Subscribers(device, targetONo))
                {
                    MethodInfo handlerMethod = Callback(subscriber.Value, method);
                    if (null == handlerMethod)
                    {
                        continue;
                    }
                    IntPtr[] natives = states.Select(s => (IntPtr)HostInterfaceNative.DanteFlow_Create(s.Copy(), local ? LocalFlowSize : FlowSize)).ToArray();
                    Deliver(subscriber, handlerMethod, targetONo, HostInterfaceNative.DanteFlowMap_Create(keys, natives), changeType);
                }
            });
        }

        /// <summary>The callback (session, context, emitter, value, change type) of an event handler.</summary>
        private static MethodInfo Callback(object handler, string method)
        {
            MethodInfo handlerMethod = null;
            for (Type type = handler.GetType(); null != type && null == handlerMethod; type = type.BaseType)
            {
                handlerMethod = type.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && 5 == m.GetParameters().Length);
            }
            return handlerMethod;
        }

        /// <summary>Calls an event handler's callback with a native value (a pointer) and a change type.</summary>
        private static void Deliver(KeyValuePair<ushort, object> subscriber, MethodInfo handlerMethod, uint targetONo, void* value, string changeType)
        {
            string method = handlerMethod.Name;
            ParameterInfo[] parameters = handlerMethod.GetParameters();
            OcaBlob* blob = ManagedAdditionsNative.OcaBlob_Create(null, 0);
            try
            {
                // Mono's reflection takes pointer arguments as IntPtr (the .NET Framework as System.Reflection.Pointer).
                bool mono = null != Type.GetType("Mono.Runtime");
                handlerMethod.Invoke(subscriber.Value, new object[] { subscriber.Key, mono ? (object)(IntPtr)blob : Pointer.Box(blob, parameters[1].ParameterType), targetONo,
                    mono ? (object)(IntPtr)value : Pointer.Box(value, parameters[3].ParameterType), Enum.Parse(parameters[4].ParameterType, changeType) });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("MelriRiaNative: {0} not delivered: {1}", method, e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// The local event handlers (with their session) subscribed to the property changes (event 1.1) of the object.
        /// </summary>
        private static List<KeyValuePair<ushort, object>> Subscribers(SimulatedDevice device, uint emitterONo)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            IList subscriptions = (IList)typeof(DeviceNetwork).GetField("s_subscriptions", flags).GetValue(null);
            IDictionary sessions = (IDictionary)typeof(DeviceNetwork).GetField("s_sessions", flags).GetValue(null);
            IDictionary localObjects = (IDictionary)typeof(DeviceNetwork).GetField("s_localObjects", flags).GetValue(null);
            object deviceLock = typeof(DeviceNetwork).GetField("s_lock", flags).GetValue(null);
            List<KeyValuePair<ushort, object>> result = new List<KeyValuePair<ushort, object>>();
            lock (deviceLock)
            {
                foreach (SimulatedSubscription subscription in subscriptions.Cast<SimulatedSubscription>().ToList())
                {
                    if (subscription.EmitterONo == emitterONo && 1 == subscription.EventDefLevel && 1 == subscription.EventIndex
                        && sessions.Contains(subscription.SessionID) && sessions[subscription.SessionID] == device)
                    {
                        WeakReference reference;
                        lock (localObjects)
                        {
                            reference = localObjects[subscription.SubscriberONo] as WeakReference;
                        }
                        object handler = (null == reference) ? null : reference.Target;
                        if (null != handler)
                        {
                            result.Add(new KeyValuePair<ushort, object>(subscription.SessionID, handler));
                        }
                    }
                }
            }
            return result;
        }
    }
}

namespace OcaNative
{
    public static unsafe partial class MelriRiaNative
    {
        // ---------------------------------------------------------------------------------------------------
        // Media port IDs, node IDs and media connections carry their text as handle state (NativeHandles).

        public static string MediaPortID_GetText(void* portID)
        {
            return NativeHandles.Get<string>((IntPtr)portID) ?? string.Empty;
        }

        public static string NodeID_GetText(void* nodeID)
        {
            return NativeHandles.Get<string>((IntPtr)nodeID) ?? string.Empty;
        }

        public static string MediaConnection_GetLabel(void* connection)
        {
            return NativeHandles.Get<string>((IntPtr)connection) ?? string.Empty;
        }

        /// <summary>The end point of a label-based connection "txLabel@txDevice": port ID txLabel, node ID txDevice.</summary>
        public static void* MediaConnection_GetExternalEndPoint(void* connection)
        {
            string[] parts = MediaConnection_GetLabel(connection).Split('@');
            return (2 == parts.Length) ? (void*)NativeHandles.New(parts) : null;
        }
    }
}

namespace OcaNative
{
    public static unsafe partial class MelriRiaNative
    {
        // ---------------------------------------------------------------------------------------------------
        // The objects of a device (OcaBlockProxy.GetMembersRecursive) with their class identifications, and the
        // reads of its media ports and media clock. Lists live in NativeMemory (below 2 GB: the wrappers read 32-bit
        // list addresses).

        /// <summary>The AES70 class of the objects the data file names by class.</summary>
        private static readonly Dictionary<string, ushort[]> s_classIDs = new Dictionary<string, ushort[]>
        {
            { "OcaDeviceManager", new ushort[] { 1, 3, 1 } }, { "OcaSubscriptionManager", new ushort[] { 1, 3, 4 } },
            { "OcaFirmwareManager", new ushort[] { 1, 3, 3 } }, { "OcaNetwork", new ushort[] { 1, 2, 2 } },
            { "OcaNetworkDante", new ushort[] { 1, 2, 2, 2 } }, { "OmneoNetworkDante", new ushort[] { 1, 2, 2, 0xA002 } },
            { "OmneoOcp1Network", new ushort[] { 1, 2, 2, 1, 0xA001 } }, { "OcaMediaClock", new ushort[] { 1, 2, 7 } },
            { "OcaNetworkMediaPortDante", new ushort[] { 1, 1, 1, 0xA003 } }
        };

        private const int BlockMemberSize = 56;
        private const uint RootBlockONo = 100;

        public static OcaStatus BlockProxy_GetMembersRecursive(ushort sessionID, uint targetONo, out NativeBlockMemberList* members)
        {
            members = null;
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (null == device)
            {
                return OcaStatus.DeviceError;
            }
            List<SimulatedObject> objects;
            lock (s_lock)
            {
                objects = device.Objects.Values.ToList();
            }
            byte* elements = (byte*)NativeMemory.Alloc(BlockMemberSize * Math.Max(1, objects.Count));
            for (int i = 0; i < objects.Count; i++)
            {
                byte* member = elements + (BlockMemberSize * i);
                ushort[] fields;
                if (!s_classIDs.TryGetValue(objects[i].ClassName ?? string.Empty, out fields))
                {
                    fields = new ushort[] { 1 };
                }
                OcaClassID* classID = (OcaClassID*)NativeMemory.Alloc(sizeof(OcaClassID));
                classID->FieldCount = (ushort)fields.Length;
                for (int f = 0; f < fields.Length; f++)
                {
                    classID->Fields[f] = fields[f];
                }
                // Member: object identification at +4 (ONo at +4, class identification at +8 of it), container at +52.
                *(uint*)(member + 8) = objects[i].ObjectNumber;
                *(OcaClassID**)(member + 12) = classID;
                *(uint*)(member + 52) = RootBlockONo;
            }
            byte* list = (byte*)NativeMemory.Alloc(12);
            *(int*)(list + 4) = (int)(long)elements;
            *(int*)(list + 8) = (int)(long)(elements + (BlockMemberSize * objects.Count));
            members = (NativeBlockMemberList*)list;
            return OcaStatus.OK;
        }

        /// <summary>The class ID of a class identification made by BlockProxy_GetMembersRecursive.</summary>
        public static OcaClassID* ClassIdentification_GetClassID(OcaClassIdentification* native)
        {
            return (null == native) ? null : *(OcaClassID**)native;
        }

        public static OcaStatus MediaPort_GetIDAdvertised(ushort sessionID, uint targetONo, out OcaNetworkMediaPortID* idAdvertised)
        {
            string value;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, "IDAdvertised", out value);
            idAdvertised = (OcaStatus.OK == status) ? (OcaNetworkMediaPortID*)NativeHandles.New(value ?? string.Empty) : null;
            return status;
        }

        public static OcaStatus MediaPort_GetLabels(ushort sessionID, uint targetONo, out NativeStringList* labels)
        {
            string value;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, "Label", out value);
            labels = null;
            if (OcaStatus.OK == status)
            {
                string[] texts = string.IsNullOrEmpty(value) ? new string[0] : new string[] { value };
                byte* elements = (byte*)NativeMemory.Alloc(32 * Math.Max(1, texts.Length));
                for (int i = 0; i < texts.Length; i++)
                {
                    Buffer.MemoryCopy(ManagedAdditionsNative.OcaString_Create(texts[i]), elements + (32 * i), 16, 16);
                }
                byte* list = (byte*)NativeMemory.Alloc(12);
                *(int*)(list + 4) = (int)(long)elements;
                *(int*)(list + 8) = (int)(long)(elements + (32 * texts.Length));
                labels = (NativeStringList*)list;
            }
            return status;
        }

        private const int ConnectionSize = 144;

        /// <summary>
        /// The connections of a receive port: its label-based subscription (property Connection, "txLabel@txDevice"),
        /// if it has one. Each record carries its label as handle state.
        /// </summary>
        public static OcaStatus MediaPort_GetConnections(ushort sessionID, uint targetONo, out NativeConnectionArray* connections)
        {
            string value;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, "Connection", out value);
            connections = null;
            if (OcaStatus.OK == status || OcaStatus.NotImplemented == status)
            {
                connections = Connections(value);
                status = OcaStatus.OK;
            }
            return status;
        }

        private static NativeConnectionArray* Connections(string label)
        {
            int count = string.IsNullOrEmpty(label) ? 0 : 1;
            NativeConnectionArray* connections = (NativeConnectionArray*)NativeMemory.Alloc(sizeof(NativeConnectionArray));
            connections->m_Connections = (byte*)NativeMemory.Alloc(ConnectionSize);
            connections->m_ConnectionsEnd = connections->m_Connections + (ConnectionSize * count);
            NativeHandles.Bind((IntPtr)connections->m_Connections, label);
            return connections;
        }

        /// <summary>The media port ID (part 0) or the node ID (part 1) of an end point made by MediaConnection_GetExternalEndPoint.</summary>
        public static void* EndPoint_GetPart(void* endPoint, int part)
        {
            string[] parts = NativeHandles.Get<string[]>((IntPtr)endPoint);
            return (null == parts) ? null : (void*)NativeHandles.New(parts[part]);
        }

        /// <summary>
        /// Ends the label-based subscription of a receive port; the answer comes back asynchronously and the port's
        /// subscribers then get ConnectionsChanged (ItemDeleted, no connections).
        /// </summary>
        public static OcaStatus MediaPort_BeginDeleteConnection(ushort sessionID, uint targetONo, ushort index, IAsyncDelegate* asyncDelegate, void* context, out uint handle)
        {
            return Begin(sessionID, targetONo, asyncDelegate, context, out handle, (device, flows) =>
            {
                string value;
                if (OcaStatus.OK != DeviceNetwork.Read(sessionID, targetONo, "Connection", out value) || string.IsNullOrEmpty(value))
                {
                    return new KeyValuePair<OcaStatus, ushort>(OcaStatus.ParameterError, 0);
                }
                DeviceNetwork.Write(sessionID, targetONo, "Connection", string.Empty);
                s_changes = InOrder(s_changes, 2 * AnswerDelayMilliseconds, () =>
                {
                    foreach (KeyValuePair<ushort, object> subscriber in Subscribers(device, targetONo))
                    {
                        MethodInfo handlerMethod = Callback(subscriber.Value, "OnConnectionsChanged");
                        if (null != handlerMethod)
                        {
                            Deliver(subscriber, handlerMethod, targetONo, Connections(null), "ItemDeleted");
                        }
                    }
                });
                return new KeyValuePair<OcaStatus, ushort>(OcaStatus.OK, 0);
            });
        }

        public static OcaStatus MediaPort_EndDeleteConnection(uint handle)
        {
            ushort flowId;
            return OmneoNetworkDante_End(handle, out flowId);
        }

        /// <summary>
        /// The receive latency of the device: its Dante network objects (OcaNetworkDante and OmneoNetworkDante) share
        /// it, and their subscribers get LatencyChanged.
        /// </summary>
        public static OcaStatus NetworkDante_SetRxLatency(ushort sessionID, uint targetONo, float rxLatency)
        {
            OcaStatus status = DeviceNetwork.Write(sessionID, targetONo, "RxLatency", rxLatency);
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            if (OcaStatus.OK == status)
            {
                foreach (SimulatedObject network in device.Objects.Values.Where(o => o.Properties.ContainsKey("RxLatency")).ToList())
                {
                    DeviceNetwork.Write(sessionID, network.ObjectNumber, "RxLatency", rxLatency);
                    DeviceNetwork.PropertyChanged(device, network.ObjectNumber, "Latency", DeviceNetwork.Format(rxLatency));
                }
            }
            return status;
        }

        /// <summary>
        /// The device takes the new name and announces its services under it (the old ones are withdrawn).
        /// </summary>
        public static OcaStatus DeviceManager_SetDeviceName(ushort sessionID, string name)
        {
            return DeviceNetwork.Answer(sessionID, DeviceNetwork.DeviceManagerONo, () =>
            {
                SimulatedDevice device = DeviceNetwork.Session(sessionID);
                OcaStatus status = DeviceNetwork.Write(sessionID, DeviceNetwork.DeviceManagerONo, "DeviceName", name);
                if (OcaStatus.OK == status && null != device && !string.IsNullOrEmpty(name) && name != device.Name)
                {
                    HostInterfaceNative.WithdrawService(device.Name, device.RegistrationType, device.Domain);
                    if (null != device.SecureRegistrationType)
                    {
                        HostInterfaceNative.WithdrawService(device.Name, device.SecureRegistrationType, device.Domain);
                    }
                    device.Name = name;
                    // The new name is announced once the withdrawal has gone out (DNS-SD probes the name first).
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        Thread.Sleep(RenameDelayMilliseconds);
                        HostInterfaceNative.AnnounceService(name, device.RegistrationType, device.Domain, device.HostName, device.Address, device.Port, device.TxtRecord);
                        if (null != device.SecureRegistrationType)
                        {
                            HostInterfaceNative.AnnounceService(name, device.SecureRegistrationType, device.Domain, device.HostName, device.Address, device.SecurePort, device.TxtRecord);
                        }
                    });
                }
                return status;
            });
        }

        public static OcaStatus MediaClock_GetRate(ushort sessionID, uint targetONo, out OcaMediaClockRate* rate)
        {
            float value;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, "Rate", out value);
            rate = (OcaStatus.OK == status) ? ClockRate(value) : null;
            return status;
        }

        public static OcaStatus MediaClock_GetSupportedRates(ushort sessionID, uint targetONo, out NativeClockRateList* supportedRates)
        {
            string value;
            OcaStatus status = DeviceNetwork.Read(sessionID, targetONo, "SupportedRates", out value);
            supportedRates = null;
            if (OcaStatus.OK == status)
            {
                float[] rates = Numbers(value).Select(n => (float)n).ToArray();
                byte* elements = (byte*)NativeMemory.Alloc(20 * Math.Max(1, rates.Length));
                for (int i = 0; i < rates.Length; i++)
                {
                    Buffer.MemoryCopy(ClockRate(rates[i]), elements + (20 * i), 20, 20);
                }
                supportedRates = (NativeClockRateList*)NativeMemory.Alloc(sizeof(NativeClockRateList));
                supportedRates->data = (int)(long)elements;
                supportedRates->nextElem = (int)(long)(elements + (20 * rates.Length));
            }
            return status;
        }

        public static OcaStatus MediaClock_SetRate(ushort sessionID, uint targetONo, OcaMediaClockRate* rate)
        {
            return (null == rate) ? OcaStatus.ParameterError : MediaClock_SetRate(sessionID, targetONo, *(float*)((byte*)rate + 4));
        }

        public static OcaStatus MediaClock_SetRate(ushort sessionID, uint targetONo, float nominalRate)
        {
            OcaStatus status = DeviceNetwork.Write(sessionID, targetONo, "Rate", nominalRate.ToString(CultureInfo.InvariantCulture));
            // The media ports run at the device's clock rate.
            SimulatedDevice device = DeviceNetwork.Session(sessionID);
            uint[] mediaPorts;
            if (OcaStatus.OK == status && OcaStatus.OK == OmneoNetworkDante_GetMediaPorts(sessionID, targetONo, out mediaPorts))
            {
                foreach (uint mediaPort in mediaPorts)
                {
                    DeviceNetwork.WriteDevice(device, mediaPort, "SampleRate", nominalRate);
                }
            }
            return status;
        }

        /// <summary>A native media clock rate: nominal rate, pull range, accuracy, jitter from offset 4.</summary>
        private static OcaMediaClockRate* ClockRate(float nominalRate)
        {
            byte* native = (byte*)NativeMemory.Alloc(20);
            *(float*)(native + 4) = nominalRate;
            return (OcaMediaClockRate*)native;
        }
    }
}
