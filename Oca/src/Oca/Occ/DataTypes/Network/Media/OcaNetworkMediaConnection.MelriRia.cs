namespace Oca.Occ.DataTypes.Network.Media
{
    public sealed partial class OcaNetworkMediaConnection
    {
        /// <summary>
        /// The label of the connection ("txLabel@txDevice" for a label-based connection).
        /// </summary>
        public unsafe OcaString Label
        {
            get { return new OcaString(global::OcaNative.MelriRiaNative.MediaConnection_GetLabel(m_native)); }
        }

        /// <summary>
        /// The end point at the other side of the connection.
        /// </summary>
        public unsafe OcaNetworkMediaEndPoint ExternalEndPoint
        {
            get { return (OcaNetworkMediaEndPoint)(global::OcaNative.OcaNetworkMediaEndPoint*)global::OcaNative.MelriRiaNative.MediaConnection_GetExternalEndPoint(m_native); }
        }
    }

    /// <summary>
    /// A media port ID of a Dante network: the port name.
    /// </summary>
    public sealed class OcaNetworkDanteMediaPortID
    {
        private OcaNetworkDanteMediaPortID(OcaString portID)
        {
            PortID = portID;
        }

        public OcaString PortID { get; private set; }

        public static unsafe OcaNetworkDanteMediaPortID CreateFromBase(OcaNetworkMediaPortID portID)
        {
            return (null == portID) ? null : new OcaNetworkDanteMediaPortID(new OcaString(global::OcaNative.MelriRiaNative.MediaPortID_GetText(portID.op_Implicit())));
        }
    }

    /// <summary>
    /// A node ID of a Dante network: the device name.
    /// </summary>
    public sealed class OcaNetworkDanteNodeID
    {
        private OcaNetworkDanteNodeID(OcaString nodeID)
        {
            NodeID = nodeID;
        }

        public OcaString NodeID { get; private set; }

        public static unsafe OcaNetworkDanteNodeID CreateFromBase(OcaNetworkNodeID nodeID)
        {
            return (null == nodeID) ? null : new OcaNetworkDanteNodeID(new OcaString(global::OcaNative.MelriRiaNative.NodeID_GetText(nodeID.op_Implicit())));
        }
    }
}
