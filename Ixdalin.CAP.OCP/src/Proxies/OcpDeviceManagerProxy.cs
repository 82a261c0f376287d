/*
 * Presents a device manager's node name, role, user inventory code, enabled flag and device state
 * as .NET events and forwards the matching set, clear and configure calls to native
 * OcpDeviceManager_* functions. Native notifications arrive through the internal On* methods;
 * string values are converted from native strings into managed strings while the event args are
 * built, so handlers receive managed data. Each On* method then raises its event with this proxy
 * as sender, while the protected raise_* methods forward a sender and args chosen by the caller.
 * Calls that start an operation pass the proxy's SessionID and each End* method forwards only a
 * handle. Dispose runs this class's cleanup before the base class's.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.CAP.OCP.Proxies;

namespace Ixdalin.CAP.OCP.Proxies
{
    public partial class OcpDeviceManagerProxy : OcpManagerProxy
    {
        /// <summary>
        /// Raw pointer to a native event-handler object of this proxy's type; the garbage collector
        /// does not track what it points at.
        /// </summary>
        private unsafe global::OcaNative.OcpDeviceManagerProxy.EventHandler* m_eventHandler;

        public event EventHandler<NodeNameChangedEventArgs> NodeNameChanged;

        /// <summary>
        /// Converts the native string once, in the constructor, so the args hold a managed string
        /// rather than the native pointer.
        /// </summary>
        public class NodeNameChangedEventArgs : OcpRootProxy.EventArgs
        {
            private string m_nodeName;
            public string NodeName
            {
                get { return m_nodeName; }
            }

            unsafe internal NodeNameChangedEventArgs(ushort sessionID, uint emitterONo, global::OcaNative.NativeString* nodeName)
                : base(sessionID, emitterONo)
            {
                m_nodeName = global::OcaNative.OCPDeviceManagerProxy_Helper.ConvertString(nodeName);
            }
        }

        /// <summary>
        /// Index 4 under ClassID; role, user inventory code, enabled and state use 6, 7, 8 and 9,
        /// and each getter builds a fresh value on every read.
        /// </summary>
        public static OcpPropertyID NODE_NAME_PROPERTY_ID
        {
            get
            {
                return new OcpPropertyID(ClassID, 4);
            }
        }

        public event EventHandler<RoleChangedEventArgs> RoleChanged;

        /// <summary>
        /// Same conversion as the node-name args, applied to the role string.
        /// </summary>
        public class RoleChangedEventArgs : OcpRootProxy.EventArgs
        {
            private string m_role;
            public string Role
            {
                get { return m_role; }
            }

            unsafe internal RoleChangedEventArgs(ushort sessionID, uint emitterONo, global::OcaNative.NativeString* role)
                : base(sessionID, emitterONo)
            {
                m_role = global::OcaNative.OCPDeviceManagerProxy_Helper.ConvertString(role);
            }
        }

        public static OcpPropertyID ROLE_PROPERTY_ID
        {
            get
            {
                return new OcpPropertyID(ClassID, 6);
            }
        }

        public event EventHandler<UserInventoryCodeChangedEventArgs> UserInventoryCodeChanged;

        /// <summary>
        /// Same conversion again; the result is stored in m_uiCode and exposed as
        /// UserInventoryCode.
        /// </summary>
        public class UserInventoryCodeChangedEventArgs : OcpRootProxy.EventArgs
        {
            private string m_uiCode;
            public string UserInventoryCode
            {
                get { return m_uiCode; }
            }

            unsafe internal UserInventoryCodeChangedEventArgs(ushort sessionID, uint emitterONo, global::OcaNative.NativeString* uiCode)
                : base(sessionID, emitterONo)
            {
                m_uiCode = global::OcaNative.OCPDeviceManagerProxy_Helper.ConvertString(uiCode);
            }
        }

        public static OcpPropertyID USER_INVENTORY_CODE_PROPERTY_ID
        {
            get
            {
                return new OcpPropertyID(ClassID, 7);
            }
        }

        public event EventHandler<EnabledChangedEventArgs> EnabledChanged;

        /// <summary>
        /// Both the getter's return value and the constructor's flag are marshalled as one-byte
        /// booleans.
        /// </summary>
        public class EnabledChangedEventArgs : OcpRootProxy.EventArgs
        {
            private bool m_bEnabled;
            public bool Enabled
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get { return m_bEnabled; }
            }

            internal EnabledChangedEventArgs(ushort sessionID, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
                : base(sessionID, emitterONo)
            {
                m_bEnabled = bEnabled;
            }
        }

        public static OcpPropertyID ENABLED_PROPERTY_ID
        {
            get
            {
                return new OcpPropertyID(ClassID, 8);
            }
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public class StateChangedEventArgs : OcpRootProxy.EventArgs
        {
            private OcpDeviceState m_state;
            public OcpDeviceState State
            {
                get { return m_state; }
            }

            /// <summary>
            /// The byte is cast straight to OcpDeviceState; C# does not check such casts, so a byte
            /// with no matching enum member is kept as that raw number.
            /// </summary>
            internal StateChangedEventArgs(ushort sessionID, uint emitterONo, byte state)
                : base(sessionID, emitterONo)
            {
                m_state = (OcpDeviceState)state;
            }
        }

        public static OcpPropertyID STATE_PROPERTY_ID
        {
            get
            {
                return new OcpPropertyID(ClassID, 9);
            }
        }

        /// <summary>
        /// Read from the native helper on every access rather than cached in the proxy.
        /// </summary>
        public static OcpONo ObjectNumber
        {
            get
            {
                return global::OcaNative.OCPDeviceManagerProxy_Helper.OBJECT_NUMBER;
            }
        }

        public OcpStatus EndSetNodeName(uint handle)
        {
            return OcpDeviceManager_EndSetNodeName(handle);
        }

        public OcpStatus EndSetRole(uint handle)
        {
            return OcpDeviceManager_EndSetRole(handle);
        }

        public OcpStatus EndSetUserInventoryCode(uint handle)
        {
            return OcpDeviceManager_EndSetUserInventoryCode(handle);
        }

        /// <summary>
        /// Sends the new flag on this proxy's session as a one-byte boolean and returns the native
        /// status unchanged.
        /// </summary>
        public OcpStatus SetEnabled([MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            return OcpDeviceManager_SetEnabled(SessionID, enabled);
        }

        public OcpStatus EndSetEnabled(uint handle)
        {
            return OcpDeviceManager_EndSetEnabled(handle);
        }

        public OcpStatus EndSetResetKey(uint handle)
        {
            return OcpDeviceManager_EndSetResetKey(handle);
        }

        /// <summary>
        /// Needs only the session; EndClearResetCause takes only a handle.
        /// </summary>
        public OcpStatus ClearResetCause()
        {
            return OcpDeviceManager_ClearResetCause(SessionID);
        }

        public OcpStatus EndClearResetCause(uint handle)
        {
            return OcpDeviceManager_EndClearResetCause(handle);
        }

        public OcpStatus EndConfigureLogging(uint handle)
        {
            return OcpDeviceManager_EndConfigureLogging(handle);
        }

        /// <summary>
        /// Forwards a caller-supplied sender and args; nothing is built or converted here.
        /// </summary>
        protected void raise_NodeNameChanged(object sender, NodeNameChangedEventArgs e)
        {
            EventHandler<NodeNameChangedEventArgs> eh = NodeNameChanged;
            if ((eh != null))
            {
                eh.Invoke(sender, e);
            }
        }

        /// <summary>
        /// The native string is converted inside the args constructor before any handler runs, and
        /// the local delegate copy guards against an unsubscribe between the null check and the
        /// call.
        /// </summary>
        internal unsafe void OnNodeNameChanged(ushort sessionID, uint emitterONo, global::OcaNative.NativeString* nodeName)
        {
            NodeNameChangedEventArgs args = new NodeNameChangedEventArgs(sessionID, emitterONo, nodeName);

            EventHandler<NodeNameChangedEventArgs> newBidder = NodeNameChanged;
            if (newBidder != null)
            {
                newBidder(this, args);
            }
        }
        /// <summary>
        /// Forwards a caller-supplied sender and args unchanged.
        /// </summary>
        protected void raise_RoleChanged(object sender, RoleChangedEventArgs e)
        {
            EventHandler<RoleChangedEventArgs> eh = RoleChanged;
            if ((eh != null))
            {
                eh.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Builds the args from the native role string and raises RoleChanged with this proxy as
        /// sender.
        /// </summary>
        internal unsafe void OnRoleChanged(ushort sessionID, uint emitterONo, global::OcaNative.NativeString* role)
        {
            RoleChangedEventArgs args = new RoleChangedEventArgs(sessionID, emitterONo, role);

            EventHandler<RoleChangedEventArgs> eh = RoleChanged;
            if (eh != null)
            {
                eh(this, args);
            }
        }
        protected void raise_UserInventoryCodeChanged(object sender, UserInventoryCodeChangedEventArgs e)
        {
            EventHandler<UserInventoryCodeChangedEventArgs> eh = UserInventoryCodeChanged;
            if ((eh != null))
            {
                eh.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Builds the args from the native inventory-code string and raises
        /// UserInventoryCodeChanged with this proxy as sender.
        /// </summary>
        internal unsafe void OnUserInventoryCodeChanged(ushort sessionID, uint emitterONo, global::OcaNative.NativeString* uiCode)
        {
            UserInventoryCodeChangedEventArgs args = new UserInventoryCodeChangedEventArgs(sessionID, emitterONo, uiCode);

            EventHandler<UserInventoryCodeChangedEventArgs> eh = UserInventoryCodeChanged;
            if (eh != null)
            {
                eh(this, args);
            }
        }
        protected void raise_EnabledChanged(object sender, EnabledChangedEventArgs e)
        {
            EventHandler<EnabledChangedEventArgs> eh = EnabledChanged;
            if ((eh != null))
            {
                eh.Invoke(sender, e);
            }
        }

        /// <summary>
        /// The incoming flag is marshalled as a one-byte boolean before being stored in the args.
        /// </summary>
        internal void OnEnabledChanged(ushort sessionID, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
        {
            EnabledChangedEventArgs args = new EnabledChangedEventArgs(sessionID, emitterONo, bEnabled);

            EventHandler<EnabledChangedEventArgs> eh = EnabledChanged;
            if (eh != null)
            {
                eh( this, args);
            }
        }
        protected void raise_StateChanged(object sender, StateChangedEventArgs e)
        {
            EventHandler<StateChangedEventArgs> eh = StateChanged;
            if ((eh != null))
            {
                eh.Invoke(sender, e);
            }
        }

        /// <summary>
        /// The raw byte becomes an OcpDeviceState inside the args constructor, so handlers see the
        /// enum type.
        /// </summary>
        internal void OnStateChanged(ushort sessionID, uint emitterONo, byte state)
        {
            StateChangedEventArgs args = new StateChangedEventArgs(sessionID, emitterONo, state);

            EventHandler<StateChangedEventArgs> eh = StateChanged;
            if (eh != null)
            {
                eh(this, args);
            }
        }

        /// <summary>
        /// Disposing true runs Dispose_Unmanaged then base.Dispose(true); false runs
        /// Dispose_Finalizer then base.Dispose(false). The finally blocks make the base cleanup run
        /// even if this class's step throws, and the attribute lets corrupted-state exceptions be
        /// handled here so those blocks still run.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Dispose_Unmanaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.Dispose_Finalizer();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
