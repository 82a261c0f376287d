namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// Describes the ARNI device connection status.
    /// </summary>
    public enum ArniStatus
    {
        /// <summary>
        /// There is no confirmed connection to an ARNI at this location.
        /// </summary>
        Disconnected,
        /// <summary>
        /// Connected to an ARNI
        /// </summary>
        Connected,
        /// <summary>
        /// Device found is not an ARNI based
        /// </summary>
        NotArni,
        /// <summary>
        /// Active connection with ARNI, however another network device has taken a write lock on the device.
        /// </summary>
        Locked,
        /// <summary>
        /// Connection attempt failed due to an invalid protocol number on the ARNI device.  This connection
        /// will never succeed as the device must be updated.
        /// </summary>
        IncompatibleProtocol,
        /// <summary>
        /// Connection attempt failed due to an invalid version number of the ARNI device.  This connection
        /// will never succeed as the device must be updated.
        /// </summary>
        IncompatibleVersion
    };
}
