/*
 * Byte codes for network link types; zero means none.
 */
namespace Oca.Occ.DataTypes.Network
{
    public enum OcaNetworkLinkType : byte
    {
        None = 0,
        EthernetWired = 1,
        EthernetWireless = 2,
        Usb = 3,
        SerialP2p = 4
    }
}
