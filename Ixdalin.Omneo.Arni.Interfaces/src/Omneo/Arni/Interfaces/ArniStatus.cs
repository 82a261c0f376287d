namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// Describes the ARNI device connection status.
    /// </summary>
    public enum ArniStatus
    {
        /// <summary>
        /// No connection attempt has given a result yet.
        /// </summary>
        NONE,
        /// <summary>
        /// There is no confirmed connection to an ARNI at this location.
        /// </summary>
        Disconnected,
        NOT_CONNECTED = Disconnected,
        /// <summary>
        /// Connected to an ARNI
        /// </summary>
        Connected,
        CONNECTED = Connected,
        OK = Connected,
        /// <summary>
        /// Device found is not an ARNI based
        /// </summary>
        NotArni,
        NOT_ARNI = NotArni,
        /// <summary>
        /// Active connection with ARNI, however another network device has taken a write lock on the device.
        /// </summary>
        Locked,
        LOCKED = Locked,
        /// <summary>
        /// Connection attempt failed due to an invalid protocol number on the ARNI device.  This connection
        /// will never succeed as the device must be updated.
        /// </summary>
        IncompatibleProtocol,
        IXDALIN_OCP_CONNECTION = IncompatibleProtocol,
        NOT_ARNI_PROTOCOL = IncompatibleProtocol,
        /// <summary>
        /// Connection attempt failed due to an invalid version number of the ARNI device.  This connection
        /// will never succeed as the device must be updated.
        /// </summary>
        IncompatibleVersion,
        OTHER_CLASS_IN_AGENT = IncompatibleVersion,
        WRONG_VERSION = IncompatibleVersion
    };
}
