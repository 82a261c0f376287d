// Stand-in for the native side of the old OCP client library (Ixdalin.CAP.OCP):
// the OCP command handler's sessions and commands, and the OCP functions the proxies' missing halves call.
// Sessions and commands go to the simulated devices through the partial methods below; left unimplemented, no
// device answers (connect refused) and a command reports that the device does not implement it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace OcaNative
{
    public static unsafe partial class OcpNative
    {
        public delegate void SessionCallback(ushort sessionID);

        public delegate void ResponseCallback(uint handle);

        /// <summary>
        /// The status a simulated device answers for a command it does not implement (OcpStatus.DeviceSpecific).
        /// </summary>
        public const int StatusNotImplemented = 2;

        public const int StatusOk = 0;

        public const int StatusNoConnection = 7;

        // ---------------------------------------------------------------------------------------------------
        // Device side, implemented by the simulated network in its own file.
        static partial void ConnectOcpDevice(string host, ushort port, bool secure, ref ushort sessionID);
        static partial void DisconnectOcpDevice(ushort sessionID);
        static partial void IsOcpDeviceSessionValid(ushort sessionID, ref bool valid);
        /// <summary>A command to object oNo, method (class fields, method index) with its parameter bytes.</summary>
        static partial void ExecuteOcpCommand(ushort sessionID, uint oNo, byte[] classFields, byte methodIndex, byte[] parameters, ref int status, ref byte[] response);

        private sealed class ControllerState
        {
            public SessionCallback ConnectionLost;
            public ResponseCallback ResponseReceived;
            public readonly HashSet<ushort> Sessions = new HashSet<ushort>();
            public readonly Dictionary<uint, KeyValuePair<int, byte[]>> Responses = new Dictionary<uint, KeyValuePair<int, byte[]>>();
            public uint NextHandle = 1;
        }

        private static readonly ControllerState s_controller = new ControllerState();

        public static void OcpCommandHandlerController_SetCallbacks(SessionCallback connectionLost, ResponseCallback responseReceived)
        {
            s_controller.ConnectionLost = connectionLost;
            s_controller.ResponseReceived = responseReceived;
        }

        public static ushort OcpCommandHandlerController_Connect(string host, ushort port, bool secure)
        {
            ushort sessionID = 0;
            ConnectOcpDevice(host, port, secure, ref sessionID);
            if (0 != sessionID)
            {
                lock (s_controller.Sessions)
                {
                    s_controller.Sessions.Add(sessionID);
                }
            }
            return sessionID;
        }

        public static bool OcpCommandHandlerController_Disconnect(ushort sessionID)
        {
            lock (s_controller.Sessions)
            {
                if (!s_controller.Sessions.Remove(sessionID))
                {
                    return false;
                }
            }
            DisconnectOcpDevice(sessionID);
            return true;
        }

        public static bool OcpCommandHandlerController_IsSessionIDValid(ushort sessionID)
        {
            lock (s_controller.Sessions)
            {
                if (!s_controller.Sessions.Contains(sessionID))
                {
                    return false;
                }
            }
            bool valid = true;
            IsOcpDeviceSessionValid(sessionID, ref valid);
            return valid;
        }

        /// <summary>
        /// Runs a command synchronously; returns the status and the response parameter bytes.
        /// </summary>
        public static int OcpCommandHandlerController_Execute(ushort sessionID, uint oNo, byte[] classFields, byte methodIndex, byte[] parameters, out byte[] response)
        {
            int status = StatusNotImplemented;
            byte[] answer = new byte[0];
            if (!OcpCommandHandlerController_IsSessionIDValid(sessionID))
            {
                response = answer;
                return StatusNoConnection;
            }
            ExecuteOcpCommand(sessionID, oNo, classFields, methodIndex, parameters ?? new byte[0], ref status, ref answer);
            response = answer ?? new byte[0];
            return status;
        }

        /// <summary>
        /// Starts a command; its response is kept under the returned handle and announced through the
        /// response callback from another thread.
        /// </summary>
        public static bool OcpCommandHandlerController_Begin(ushort sessionID, uint oNo, byte[] classFields, byte methodIndex, byte[] parameters, out uint handle)
        {
            if (!OcpCommandHandlerController_IsSessionIDValid(sessionID))
            {
                handle = 0;
                return false;
            }
            lock (s_controller.Responses)
            {
                handle = s_controller.NextHandle++;
            }
            uint started = handle;
            // The command reaches the device when it is sent (the caller may disconnect right after); the response comes later.
            byte[] response;
            int status = OcpCommandHandlerController_Execute(sessionID, oNo, classFields, methodIndex, parameters, out response);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                lock (s_controller.Responses)
                {
                    s_controller.Responses[started] = new KeyValuePair<int, byte[]>(status, response);
                }
                s_controller.ResponseReceived?.Invoke(started);
            });
            return true;
        }

        /// <summary>
        /// The result of a command started with Begin; a handle without a response yet gives the wait status.
        /// </summary>
        public static int OcpCommandHandlerController_End(uint handle, out byte[] response)
        {
            lock (s_controller.Responses)
            {
                KeyValuePair<int, byte[]> result;
                if (!s_controller.Responses.TryGetValue(handle, out result))
                {
                    response = new byte[0];
                    return 8;
                }
                s_controller.Responses.Remove(handle);
                response = result.Value;
                return result.Key;
            }
        }

        /// <summary>
        /// Called by a simulated device whose OCP session dropped.
        /// </summary>
        public static void RaiseOcpConnectionLost(ushort sessionID)
        {
            lock (s_controller.Sessions)
            {
                if (!s_controller.Sessions.Remove(sessionID))
                {
                    return;
                }
            }
            s_controller.ConnectionLost?.Invoke(sessionID);
        }

        // ---------------------------------------------------------------------------------------------------
        // Value objects of the OCP data types: a native block holding the values.

        private sealed class PropertyIDState
        {
            public byte[] ClassFields;
            public byte PropertyIndex;
        }

        private sealed class VersionState
        {
            public ushort Component;
            public uint Major;
            public uint Minor;
            public uint Build;
        }

        public static OcpPropertyID* OcpPropertyID_Create(byte[] classFields, byte propertyIndex)
        {
            return (OcpPropertyID*)(void*)NativeHandles.New(new PropertyIDState { ClassFields = classFields, PropertyIndex = propertyIndex });
        }

        public static OcpVersion* OcpVersion_Create(ushort component, uint major, uint minor, uint build)
        {
            return (OcpVersion*)(void*)NativeHandles.New(new VersionState { Component = component, Major = major, Minor = minor, Build = build });
        }

        public static ushort OcpVersion_GetComponent(OcpVersion* version) => NativeHandles.Get<VersionState>((IntPtr)version)?.Component ?? 0;

        public static uint OcpVersion_GetMajor(OcpVersion* version) => NativeHandles.Get<VersionState>((IntPtr)version)?.Major ?? 0;

        public static uint OcpVersion_GetMinor(OcpVersion* version) => NativeHandles.Get<VersionState>((IntPtr)version)?.Minor ?? 0;

        public static uint OcpVersion_GetBuild(OcpVersion* version) => NativeHandles.Get<VersionState>((IntPtr)version)?.Build ?? 0;

        /// <summary>
        /// Releases a native value block made here (OcpPropertyID, OcpVersion, subscriptions, messages).
        /// </summary>
        public static void Release(void* native)
        {
            NativeHandles.Free((IntPtr)native);
        }

        // ---------------------------------------------------------------------------------------------------
        // Functions of device-side OCP objects (OcpRoot, the device and ARNI managers) that no program reaches:
        // they answer as a device that does not implement them.

        public static OcpStatus NotImplemented() => (OcpStatus)StatusNotImplemented;

        public static byte OcpRoot_ClassVersion() => 1;
    }
}
