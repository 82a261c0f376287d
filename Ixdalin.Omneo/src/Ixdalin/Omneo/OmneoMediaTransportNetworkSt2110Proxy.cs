/*
 * Exposes setters for a network object on a remote device. Every method forwards the proxy's
 * session ID to a matching native function in OcaNative.Module1, together with either the base
 * class's target object number or a caller-supplied handle. The native result is cast to OcaStatus
 * and returned unchanged. The class keeps no state of its own beyond what the base constructor
 * stores.
 */
namespace Ixdalin.Omneo
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Networks;
    using System;

    public class OmneoMediaTransportNetworkSt2110Proxy : OcaMediaTransportNetworkProxy
    {
        /// <summary>
        /// The session and object number are stored by the base class and read back through
        /// SessionID and TargetONo on every call.
        /// </summary>
        public OmneoMediaTransportNetworkSt2110Proxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// The End methods send only the session ID and the handle. The target object number is not
        /// passed, so the handle alone tells the native side which operation is meant.
        /// </summary>
        public OcaStatus EndSetAddressPrefix(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_EndSetAddressPrefix(base.SessionID, handle);
            // GC.KeepAlive keeps this proxy reachable until the native call has returned. Without
            // it, the proxy could become eligible for collection mid-call, because nothing else in
            // the method uses it after reading SessionID.
            GC.KeepAlive(this);
            return status;
        }

        public OcaStatus EndSetDestinationPort(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_EndSetDestinationPort(base.SessionID, handle);
            GC.KeepAlive(this);
            return status;
        }

        public OcaStatus EndSetMultiple(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_EndSetMultiple(base.SessionID, handle);
            GC.KeepAlive(this);
            return status;
        }

        public OcaStatus EndSetReceiveLatency(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_EndSetReceiveLatency(base.SessionID, handle);
            GC.KeepAlive(this);
            return status;
        }

        public OcaStatus EndSetSt2110Enabled(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_EndSetSt2110Enabled(base.SessionID, handle);
            GC.KeepAlive(this);
            return status;
        }

        public OcaStatus EndSetTransmitFlowPacketTime(OcaUint32 handle)
        {
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_EndSetTransmitFlowPacketTime(base.SessionID, handle);
            GC.KeepAlive(this);
            return status;
        }

        public OcaStatus SetAddressPrefix(OcaUint32 prefix)
        {
            // The target object number is read once into a local and passed with the session ID,
            // so each setter addresses the object given to the constructor.
            OcaONo targetONo = base.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_SetAddressPrefix(base.SessionID, targetONo, prefix);
            GC.KeepAlive(this);
            return status;
        }

        public OcaStatus SetDestinationPort(OcaUint16 port)
        {
            OcaONo targetONo = base.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_SetDestinationPort(base.SessionID, targetONo, port);
            GC.KeepAlive(this);
            return status;
        }

        /// <summary>
        /// One native call carries the mask and all four values. Nothing is checked or filtered
        /// here, so any selection by mask happens on the native side.
        /// </summary>
        public OcaStatus SetMultiple(OcaParameterMask mask, OcaUint32 prefix, OcaUint16 port, OcaUint16 framesPerPacket, OcaUint32 latency)
        {
            OcaONo targetONo = base.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_SetMultiple(base.SessionID, targetONo, mask, prefix, port, framesPerPacket, latency);
            GC.KeepAlive(this);
            return status;
        }

        public OcaStatus SetReceiveLatency(OcaUint32 latency)
        {
            OcaONo targetONo = base.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_SetReceiveLatency(base.SessionID, targetONo, latency);
            GC.KeepAlive(this);
            return status;
        }

        /// <summary>
        /// The OcaBoolean is passed as given, with no conversion to a .NET bool.
        /// </summary>
        public OcaStatus SetSt2110Enabled(OcaBoolean enabled)
        {
            OcaONo targetONo = base.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_SetSt2110Enabled(base.SessionID, targetONo, enabled);
            GC.KeepAlive(this);
            return status;
        }

        /// <summary>
        /// The frames-per-packet count travels as an OcaUint16, so values above 65535 cannot be
        /// expressed here.
        /// </summary>
        public OcaStatus SetTransmitFlowPacketTime(OcaUint16 framesPerPacket)
        {
            OcaONo targetONo = base.TargetONo;
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OmneoMediaTransportNetworkSt2110Proxy_SetTransmitFlowPacketTime(base.SessionID, targetONo, framesPerPacket);
            GC.KeepAlive(this);
            return status;
        }
    }
}
