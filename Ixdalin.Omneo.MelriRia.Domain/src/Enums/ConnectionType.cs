namespace Ixdalin.Omneo.MelriRia.Domain.Enums
{
    /// <summary>
    /// The connection type
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Also used as a flow's transmit type and in TransmitFlowModel error text.
        /// </summary>
        None,
        Local,
        LabelBased,
        Unicast,
        Multicast,
        // Spellings used by the business and view-model layers.
        NoConnection = None,
        LocalLoopBack = Local,
        UnicastDirect = Unicast,
        IxdalinUnicast = Unicast,
        ManualSubscription = Unicast,
        MulticastDirect = Multicast,
        IxdalinMulticast = Multicast,
        MulticastSubscription = Multicast,
    }
}
