/*
 * Client-side proxy that sends bitstring actuator commands to a remote object identified by a
 * session ID and a target object number. Each method converts its managed arguments to native
 * values and makes one native call, then returns that call's status. The End methods pass only the
 * session and a handle.
 */
using System;

using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Network.Media;

using Oca.Occ.Proxies.Events;
using Oca.Occ.Proxies.Workers.Actuators.Events;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    /// <summary>
    /// Holds no state of its own; the session and target come from the base proxy.
    /// </summary>
    public class OcaBitstringActuatorProxy : OcaBasicActuatorProxy
    {
        public OcaBitstringActuatorProxy(OcaSessionID sessionID, OcaONo targetONo) :
            base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Sends a single-bit change, given by index and value, to the target object in this
        /// session.
        /// </summary>
        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus SetBit(OcaUint16 bitNr, OcaBoolean value)
        {
            OcaONo targetONo = this.TargetONo;
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaBitstringActuatorProxy_SetBit(
                (ushort)SessionID,
                (uint)targetONo,
                (ushort)bitNr,
                (bool)value);
        }

        /// <summary>
        /// Passes the session and the given handle to the native EndSetBit call and returns its
        /// status.
        /// </summary>
        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus EndSetBit(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaBitstringActuatorProxy_EndSetBit(
                (ushort)SessionID,
                (uint)handle);
        }

        /// <summary>
        /// The bitstring must be non-null because its native pointer is sent; the proxy keeps it
        /// alive until the call returns.
        /// </summary>
        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus SetBitstring(Oca.Occ.DataTypes.OcaBitstring bitString)
        {
            if (null == bitString)
            {
                throw new ArgumentNullException("bitString");
            }

            OcaONo targetONo = this.TargetONo;
            global::OcaNative.OcaStatus value = global::OcaNative.NativeMethods.OcaBitstringActuatorProxy_SetBitstring(
                (ushort)SessionID,
                (uint)targetONo,
                bitString.op_Implicit());
            // Keeps the bitstring wrapper reachable so its native pointer stays valid for the
            // whole native call.
            GC.KeepAlive(bitString);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)value;
        }

        /// <summary>
        /// Passes the session and handle to the native EndSetBitstring call and returns its status.
        /// </summary>
        unsafe public Oca.Occ.DataTypes.Framework.OcaStatus EndSetBitstring(OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaBitstringActuatorProxy_EndSetBitstring(
                (ushort)SessionID,
                (uint)handle);
        }
    }
}
