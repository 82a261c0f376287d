/*
 * Byte codes for signal channel status; zero, the default value, means not connected.
 */
namespace Oca.Occ.DataTypes.Network
{
    public enum OcaNetworkSignalChannelStatus : byte
    {
        NotConnected = 0,
        Connected = 1,
        Muted = 2
    }
}
