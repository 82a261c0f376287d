namespace Ixdalin.Omneo.MelriRia.Domain.Helpers
{
    /// <summary>
    /// The flow manager constants.
    /// </summary>
    public static class FlowConstants
    {
        #region Constants and Fields

        /// <summary>
        /// The invalid flow id.
        /// </summary>
        public const ushort INVALID_FLOW_ID = 0;

        /// <summary>
        /// The invalid slot position.
        /// </summary>
        public const int INVALID_SLOT_POSITION = -1;

        /// <summary>
        /// Empty transmit channel flow number
        /// </summary>
        public const ushort EMPTY_CHANNEL_NUMBER = 65535;//2^16-1

        /// <summary>
        /// Empty Media Port ONo
        /// </summary>
        public const uint INVALID_MEDIA_PORT_ONO = 0;

        /// <summary>
        /// Empty slot size
        /// </summary>
        public const ushort EMPTY_SLOT_SIZE = 0;

        /// <summary>
        /// The default multicast port.
        /// </summary>
        public const ushort MULTICAST_PORT = 4321; // 0x10E1;

        /// <summary>
        /// All flows have the same number of slots
        /// </summary>
        public const ushort MAX_NR_SLOTS_PER_FLOW = 4;

        /// <summary>
        /// The default multicast address.
        /// </summary>
        public const string MULTICAST_IP = "239.255.0.1";

        /// <summary>
        /// The unicast receive IP.
        /// </summary>
        public const string UNICAST_RECEIVE_IP = "0.0.0.0";

        /// <summary>
        /// The invalid handle.
        /// </summary>
        public const uint INVALID_HANDLE = 0;

        /// <summary>
        /// The flow multicast IP address range start, because its ipv4 the first 1 byte has to be between 224-239; our settings start at the 224.
        /// </summary>
        public const byte MULTICAST_START_ADDRESS_FIRST_OCTANT = 224;

        /// <summary>
        /// NetworkFlow Lock set retry count
        /// </summary>
        public const int RETRY_COUNTER = 3;

        /// <summary>
        /// NetworkFlow Lock set sleep time for retry
        /// </summary>
        public const int RETRY_SLEEPTIME = 250;

        /// <summary>
        /// Invalid channel position
        /// </summary>
        public const ushort INVALID_CHANNEL_POSITION = 65535;//2^16-1
        /// <summary>
        /// Flow Update timeout time in milli seconds.
        /// </summary>
        public const double FLOW_UPDATE_TIMEOUT = 30000d;//30 secs
        #endregion
    }
}
