/*
 * Byte codes for why a reset happened; zero, the default value, means power on.
 */
namespace Oca.Occ.DataTypes.Management
{
    public enum OcaResetCause : byte
    {
        PowerOn = 0,
        InternalError = 1,
        Upgrade = 2,
        ExternalRequest = 3
    }
}
