namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Return codes of the native OCA library calls. The values are those of OcaStatus, so a code
    /// casts to the status of the same meaning.
    /// </summary>
    public enum OCALib_Retvals : byte
    {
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
        PartiallySucceeded = 12,
        Timeout = 13,
        BufferOverflow = 14,
        PermissionDenied = 15
    }
}
