namespace Interop.DataTypes.Framework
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
        PermissionDenied = 15
    }
}
