/*
 * Byte codes for stream connector status; zero, the default value, means not available.
 */
namespace Oca.Occ.DataTypes.Network.Media
{
    public enum OcaStreamConnectorStatus : byte
    {
        NotAvailable = 0,
        Idle = 1,
        Connected = 2,
        Paused = 3
    }
}
