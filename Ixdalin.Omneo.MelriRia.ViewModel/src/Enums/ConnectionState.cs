namespace Ixdalin.Omneo.MelriRia.ViewModel.Enums
{
    /// <summary>
    /// Receiver Channel Connection State
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// Rx is not connected to anything
        /// </summary>
        NoConnection,

        /// <summary>
        /// Rx is connected using peak algorithm/labels
        /// </summary>
        LabelBased,

        /// <summary>
        /// Rx is connected using local loopback
        /// </summary>
        LocalLoopBack,

        /// <summary>
        /// Rx is connected using unicast connection and is secured
        /// </summary>
        SecuredUnicast,

        /// <summary>
        /// Rx is connected using unicast connection but is not secured
        /// </summary>
        UnsecureUnicast,

        /// <summary>
        /// Rx is connected using multicast but is secured
        /// </summary>
        SecuredMulticast,

        /// <summary>
        /// Rx is connected using multicast but is not secured
        /// </summary>
        UnsecuredMulticast,

        /// <summary>
        /// There is an error in the connection
        /// </summary>
        ErrorState,

        /// <summary>
        /// Setting up connection
        /// </summary>
        SettingUpConnection
        ,
        // Spellings used by the channel view models and the routing control.
        Disconnected = NoConnection,
        LabelChannel = LabelBased,
        LocalLoopback = LocalLoopBack,
        UnicastSecure = SecuredUnicast,
        ManualSubscriptionSecured = SecuredUnicast,
        UnicastUnsecure = UnsecureUnicast,
        ManualSubscription = UnsecureUnicast,
        MulticastSecure = SecuredMulticast,
        MulticastSubscriptionSecured = SecuredMulticast,
        MulticastUnsecure = UnsecuredMulticast,
        MulticastSubscription = UnsecuredMulticast,
        Error = ErrorState,
        Connecting = SettingUpConnection
    }
}
