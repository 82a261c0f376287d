namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Status codes for sending responses to the caller.
    /// </summary>
    public enum OcaStatus : byte
    {
        /// <summary>
        /// Only OK is 0, so the default value of this type reads as success; every other code is a
        /// failure or a partial result.
        /// </summary>
        OK = 0,
        ProtocolVersionError = 1,
        DeviceError = 2,
        Locked = 3,
        BadFormat = 4,
        BadONo = 5,
        ParameterError = 6,
        ParameterOutOfRange = 7,
        NotImplemented = 8,
        InvalidRequest = 9,
        ProcessingFailed = 10,
        BadMethod = 11,
        /// <summary>
        /// Some but not all of a request took effect, so callers cannot treat it as plain OK.
        /// </summary>
        PartiallySucceeded = 12,
        Timeout = 13,
        BufferOverflow = 14,
        PermissionDenied = 15,

        // The same codes under the spellings other parts of the suite use.
        Ok = OK,
        STATUS_OK = OK,
        OCA_STATUS_OK = OK,
        OCA_STATUS_LOCKED = Locked,
        OCA_STATUS_BAD_STATE = InvalidRequest,
        OCA_STATUS_NOT_OK = ProcessingFailed,
        OCA_STATUS_UNHANDLED = NotImplemented,
        STATUS_UNDEFINED_ERROR = DeviceError,
        TIMEOUT = Timeout,
        LOCKED = Locked,
        StatusInvalidParameter = ParameterError,

        /// <summary>
        /// Not a device answer: the command was accepted and its outcome will come with its handle.
        /// </summary>
        OCA_STATUS_WAIT_HANDLE = 255
    }
}
