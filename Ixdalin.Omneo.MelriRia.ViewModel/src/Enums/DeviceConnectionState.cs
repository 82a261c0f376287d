namespace Ixdalin.Omneo.MelriRia.ViewModel.Enums
{
    /// <summary>
    /// Device Connection State
    /// </summary>
    public enum DeviceConnectionState
    {
        /// <summary>
        /// Device has no subscriptions
        /// </summary>
        NoConnection,

        /// <summary>
        /// Device has an active subscription
        /// </summary>
        Connected,

        /// <summary>
        /// An active subscription has generated an error
        /// </summary>
        ConnectionError
        ,
        // Spelling used by the routing control.
        Faulty = ConnectionError
    }
}
