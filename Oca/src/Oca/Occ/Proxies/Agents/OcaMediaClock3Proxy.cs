/*
 * Client-side proxy for a media clock object, identified by the session and target object number
 * given to the base agent proxy. Each setter passes its arguments to a matching JniNative call,
 * converting the session, object number and value to native types, and casts the native status
 * back to OcaStatus. The End methods take a session and a handle but no target object number.
 */
using Oca.Occ.DataTypes.Sampling;
namespace Oca.Occ.Proxies.Agents
{
    using System;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Clocking;
    using Oca.Occ.DataTypes.Framework;

    public class OcaMediaClock3Proxy : OcaAgentProxy
    {
        public OcaMediaClock3Proxy(OcaSessionID sessionID, OcaONo targetONo)
          : base(sessionID, targetONo)
        {
            return;
        }

        // methods
        public OcaStatus SetAvailability(OcaMediaClockAvailability availability)
        {
            return (OcaStatus)global::OcaNative.JniNative.OcaMediaClock3SetAvailability((ushort)this.SessionID, (uint)this.TargetONo, (global::OcaNative.OcaMediaClockAvailability)availability);
        }

        public OcaStatus EndSetAvailability(OcaUint32 handle)
        {
            // Identifies the operation by session and handle alone.
            return (OcaStatus)global::OcaNative.JniNative.OcaMediaClock3EndSetAvailability((ushort)this.SessionID, (uint)handle);
        }

        public unsafe OcaStatus SetCurrentRate(OcaMediaClockRate rate, OcaONo timeSourceONo)
        {
            // A null rate is rejected before its native pointer is taken.
            if (null == (object)rate)
            {
                throw new System.ArgumentNullException("rate");
            }
            global::OcaNative.OcaStatus retVal = global::OcaNative.JniNative.OcaMediaClock3SetCurrentRate((ushort)this.SessionID, (uint)this.TargetONo, rate.op_Implicit(), (uint)timeSourceONo);
            // Keeps rate reachable until the native call has finished with the pointer taken from
            // it.
            System.GC.KeepAlive((object)rate);
            return (OcaStatus)retVal;
        }

        public OcaStatus EndSetCurrentRate(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.JniNative.OcaMediaClock3EndSetCurrentRate((ushort)this.SessionID, (uint)handle);
        }

        public OcaStatus SetOffset(OcaTimeOffset offset)
        {
            // The offset is passed to the native call as a 64-bit unsigned value.
            return (OcaStatus)global::OcaNative.JniNative.OcaMediaClock3SetOffset((ushort)this.SessionID, (uint)this.TargetONo, (ulong)offset);
        }

        public OcaStatus EndSetOffset(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.JniNative.OcaMediaClock3EndSetOffset((ushort)this.SessionID, (uint)handle);
        }

    }
}
