/*
 * Byte codes for media port status; zero, the default value, means closed.
 */
namespace Oca.Occ.DataTypes.Network.Media
{
    public enum OcaNetworkMediaPortStatus : byte
    {
        Closed = 0,
        Open = 1,
        InProgress = 2,
        Connected = 3
    }
}
