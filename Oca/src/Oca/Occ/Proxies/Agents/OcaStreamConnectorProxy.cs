/*
 * Client-side proxy for a remote stream connector object, addressed by a session ID and the
 * target's object number held by the base OcaAgentProxy. Each operation comes as a pair: one
 * method starts an asynchronous native request on the target, and an End method takes a handle and
 * finishes it. Both return a status. Every call narrows the managed identifiers to the raw integer
 * widths the native layer takes, and passes the native result through
 * OcaProxyTypeConverter.OcaStatus before returning it.
 */
using System;
using System.Runtime;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.Proxies.Agents
{
    public class OcaStreamConnectorProxy : OcaAgentProxy
    {
        /// <summary>
        /// This constructor adds nothing beyond what the base class constructor does with the
        /// session and target.
        /// </summary>
        public OcaStreamConnectorProxy(OcaSessionID sessionID, OcaONo targetONo) :
        base(sessionID, targetONo)
        {
        }
        public Oca.Occ.DataTypes.Framework.OcaStatus SetOwnerNetwork(OcaONo ownerNetwork)
        {
            // The target ONo is narrowed to UInt32 and the session ID to UInt16, the widths the
            // native call takes; the owner ONo is narrowed the same way.
            UInt32 targetONo = (UInt32)TargetONo;
            OcaStatus eResult = (OcaStatus)global::OcaNative.OcaStreamConnectorProxy.OcaStreamConnector_SetOwnerNetworkAsync((UInt16)SessionID, targetONo, (UInt32)ownerNetwork);
            return OcaProxyTypeConverter.OcaStatus(eResult);
        }
        /// <summary>
        /// End calls take only the session and the handle, not the target ONo, so the handle alone
        /// identifies the pending request.
        /// </summary>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetOwnerNetwork(OcaUint32 handle)
        {
            OcaStatus eResult = (OcaStatus)global::OcaNative.OcaStreamConnectorProxy.OcaStreamConnector_EndSetOwnerNetworkAsync((UInt16)SessionID, (UInt32)handle);
            return OcaProxyTypeConverter.OcaStatus(eResult);
        }
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetIDAdvertised(OcaStreamConnectorID name)
        {
            // A null name is rejected before any native work, because op_Implicit would otherwise
            // be called on it.
            if (null == name)
            {
                throw new ArgumentNullException("name");
            }
            UInt32 targetONo = (UInt32)TargetONo;
            OcaStatus eResult = (OcaStatus)global::OcaNative.OcaStreamConnectorProxy.OcaStreamConnector_SetIDAdvertisedAsync((UInt16)SessionID, targetONo, name.op_Implicit());
            // Keeps name reachable until the native call has returned, so it cannot be collected
            // while its converted form is in use.
            GC.KeepAlive(name);
            return OcaProxyTypeConverter.OcaStatus(eResult);
        }
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetIDAdvertised(OcaUint32 handle)
        {
            OcaStatus eResult = (OcaStatus)global::OcaNative.OcaStreamConnectorProxy.OcaStreamConnector_EndSetIDAdvertisedAsync((UInt16)SessionID, (UInt32)handle);
            return OcaProxyTypeConverter.OcaStatus(eResult);
        }
        public Oca.Occ.DataTypes.Framework.OcaStatus SetSourceOrSink(Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaSourceOrSink sourceOrSink)
        {
            UInt32 targetONo = (UInt32)TargetONo;
            OcaStatus eResult = (OcaStatus)global::OcaNative.OcaStreamConnectorProxy.OcaStreamConnector_SetSourceOrSinkAsync((UInt16)SessionID, targetONo, (OcaNetworkMediaSourceOrSink)sourceOrSink);
            return OcaProxyTypeConverter.OcaStatus(eResult);
        }
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetSourceOrSink(OcaUint32 handle)
        {
            OcaStatus eResult = (OcaStatus)global::OcaNative.OcaStreamConnectorProxy.OcaStreamConnector_EndSetSourceOrSinkAsync((UInt16)SessionID, (UInt32)handle);
            return OcaProxyTypeConverter.OcaStatus(eResult);
        }
        public Oca.Occ.DataTypes.Framework.OcaStatus DisconnectStream(OcaStreamIndex index)
        {
            UInt32 targetONo = (UInt32)TargetONo;
            // The stream index is narrowed to UInt16 for the native call.
            OcaStatus eResult = (OcaStatus)global::OcaNative.OcaStreamConnectorProxy.OcaStreamConnector_DisconnectStreamAsync((UInt16)SessionID, targetONo, (UInt16)index);
            return OcaProxyTypeConverter.OcaStatus(eResult);
        }
        public Oca.Occ.DataTypes.Framework.OcaStatus EndDisconnectStream(OcaUint32 handle)
        {
            OcaStatus eResult = (OcaStatus)global::OcaNative.OcaStreamConnectorProxy.OcaStreamConnector_EndDisconnectStreamAsync((UInt16)SessionID, (UInt32)handle);
            return OcaProxyTypeConverter.OcaStatus(eResult);
        }
    }
}
