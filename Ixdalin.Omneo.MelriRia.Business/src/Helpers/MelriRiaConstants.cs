using Oca.Occ.DataTypes;
namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    /// <summary>
    /// Contains the key constants values for the Reset Key used by device
    /// Reset is sent on a specific port
    /// </summary>
    internal static class MelriRiaConstants
    {
        /// <summary>
        /// PORT on device used to receive 
        /// hard reset message.
        /// </summary>
        public static readonly OcaUint16 RESETPORT = 8888;
        /// <summary>
        /// Key space sent to Device 
        /// </summary>
        public static readonly byte[] RESETKEY = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    }
}
