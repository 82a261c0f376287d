namespace Ixdalin.Omneo.MelriRia.Domain.Enums
{
    /// <summary>
    /// The connection routing state
    /// </summary>
    public enum RoutingStates
    {
        /// <summary>
        /// A channel moves from Connecting to Connected when both ends of a unicast flow are
        /// present.
        /// </summary>
        NoConnection,
        Connecting,
        ConnectionFailed,
        Connected        
        ,
        // Spellings used by the view-model layer.
        SettingUpConnection = Connecting,
        ErrorState = ConnectionFailed,
        Connection = Connected
    }
}
