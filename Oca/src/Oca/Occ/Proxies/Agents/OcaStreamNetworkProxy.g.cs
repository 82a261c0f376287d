namespace Oca.Occ.Proxies.Agents
{
    using Oca.Occ.DataTypes.Framework;
    using System;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Network;
    using Oca.Occ.DataTypes.Network.Media;

    public class OcaStreamNetworkProxy : OcaAgentProxy
    {
        public OcaStreamNetworkProxy(OcaSessionID sessionID, OcaONo targetONo) : 
                base(sessionID, targetONo)
        {
        }

        public unsafe OcaStatus SetIDAdvertised(OcaNetworkNodeID name)
        {
            if (null == name)
            {
                throw new System.ArgumentNullException("name");
            }
            global::OcaNative.OcaStatus status = global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_SetIDAdvertised(((ushort) this.SessionID), ((uint) this.TargetONo), name);
            System.GC.KeepAlive(name);
            return (OcaStatus) status;
        }

        public OcaStatus EndSetIDAdvertised(OcaUint32 handle)
        {
            return (OcaStatus) global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_EndSetIDAdvertised(((ushort) this.SessionID), ((uint) handle));
        }

        public OcaStatus ResetStatistics()
        {
            return (OcaStatus) global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_ResetStatistics(((ushort) this.SessionID), ((uint) this.TargetONo));
        }

        public OcaStatus EndResetStatistics(OcaUint32 handle)
        {
            return (OcaStatus) global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_EndResetStatistics(((ushort) this.SessionID), ((uint) handle));
        }

        public OcaStatus EndSetSystemInterfaces(OcaUint32 handle)
        {
            return (OcaStatus) global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_EndSetSystemInterfaces(((ushort) this.SessionID), ((uint) handle));
        }

        public OcaStatus EndSetStreamConnectorsSource(OcaUint32 handle)
        {
            return (OcaStatus) global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_EndSetStreamConnectorsSource(((ushort) this.SessionID), ((uint) handle));
        }

        public OcaStatus EndSetStreamConnectorsSink(OcaUint32 handle)
        {
            return (OcaStatus) global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_EndSetStreamConnectorsSink(((ushort) this.SessionID), ((uint) handle));
        }

        public OcaStatus EndSetSignalChannelsSource(OcaUint32 handle)
        {
            return (OcaStatus) global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_EndSetSignalChannelsSource(((ushort) this.SessionID), ((uint) handle));
        }

        public OcaStatus EndSetSignalChannelsSink(OcaUint32 handle)
        {
            return (OcaStatus) global::OcaNative.OcaStreamNetworkProxy_Export.OcaStreamNetworkProxy_EXPORT_EndSetSignalChannelsSink(((ushort) this.SessionID), ((uint) handle));
        }
    }
}
