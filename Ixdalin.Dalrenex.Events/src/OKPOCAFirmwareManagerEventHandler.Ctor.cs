namespace Ixdalin.Dalrenex.Events
{
    /// <summary>
    /// The rest of the OKP firmware-manager event handler: its own disposed flag (the base's is
    /// private) and the release of its native part.
    /// </summary>
    public partial class OKPOCAFirmwareManagerEventHandler
    {
        private bool m_bDisposed;

        public OKPOCAFirmwareManagerEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean bAutoReconnect, Oca.Occ.DataTypes.OcaString deviceName)
            : base(objectNumber, bAutoReconnect, deviceName)
        {
        }

        /// <summary>
        /// Releases the native OKP handler; this handler creates none of its own, so there is
        /// nothing beyond what the base handler releases.
        /// </summary>
        private void Ixdalin_User_OKPOCAFirmwareManager_Dispose()
        {
        }
    }
}
