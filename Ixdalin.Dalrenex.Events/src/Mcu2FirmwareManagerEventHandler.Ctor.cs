namespace Ixdalin.Dalrenex.Events
{
    /// <summary>
    /// The rest of the MCU2 firmware-manager event handler: its own disposed flag (the base's is
    /// private) and the release of its native part.
    /// </summary>
    public partial class Mcu2FirmwareManagerEventHandler
    {
        private bool m_bDisposed;

        public Mcu2FirmwareManagerEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean bAutoReconnect, Oca.Occ.DataTypes.OcaString deviceName)
            : base(objectNumber, bAutoReconnect, deviceName)
        {
        }

        /// <summary>
        /// Releases the native MCU2 handler; this handler creates none of its own, so there is
        /// nothing beyond what the base handler releases.
        /// </summary>
        private void ReleaseNative()
        {
        }
    }
}
