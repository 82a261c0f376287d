namespace Oca.Occ.Proxies.Agents
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Sampling;

    /// <summary>
    /// Proxy class for media clocks.
    /// </summary>
    public partial class OcaMediaClockProxy : OcaAgentProxy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:OcaMediaClockProxy"/> class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="targetONo">The oNo.</param>
        public OcaMediaClockProxy(OcaSessionID sessionID, OcaONo targetONo)
                : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Sets the type.
        /// </summary>
        /// <param name="type">The type.</param>
        public OcaStatus SetType(OcaMediaClockType type)
        {
            OcaONo targetONo = TargetONo;
            // The managed clock type is cast directly to the native enum, so both must keep the
            // same underlying values.
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaMediaClock_SetType((ushort)SessionID, (uint)targetONo, (global::OcaNative.OcaMediaClockType)type);
        }

        /// <summary>
        /// Ends the set type.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public OcaStatus EndSetType(OcaUint32 handle)
        {
            // Only the session and the handle are passed; the target object number is not needed
            // to end the call.
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaMediaClock_EndSetType((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Sets the domain ID.
        /// </summary>
        /// <param name="id">The id.</param>
        public OcaStatus SetDomainID(OcaUint16 id)
        {
            OcaONo targetONo = TargetONo;
            // The domain id is passed as 16 bits and the object number as 32 bits, as the native
            // signature takes them.
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaMediaClock_SetDomainID((ushort)SessionID, (uint)targetONo, (ushort)id);
        }

        /// <summary>
        /// Ends the set domain ID.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public OcaStatus EndSetDomainID(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaMediaClock_EndSetDomainID((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Sets the rate.
        /// </summary>
        /// <param name="rate">The rate.</param>
        public unsafe OcaStatus SetRate(OcaMediaClockRate rate)
        {
            // Checked before rate is used, because the next call reads its native pointer.
            if (null == (object)rate)
            {
                throw new ArgumentNullException("rate");
            }
            OcaONo targetONo = TargetONo;
            // The native call borrows rate's pointer; ownership stays with rate.
            OcaStatus retval = (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaMediaClock_SetRate((ushort)SessionID, (uint)targetONo, rate.op_Implicit());

            // Keeps rate from being finalized, and its native memory released, until the native
            // call has returned.
            GC.KeepAlive(rate);
            return retval;
        }

        /// <summary>
        /// Ends the set rate.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public OcaStatus EndSetRate(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaMediaClock_EndSetRate((ushort)SessionID, (uint)handle);
        }
    }
}
