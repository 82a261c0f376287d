/*
 * Hooks a user cleanup routine into the firmware manager event handler's disposal, running it
 * before the base class disposes.
 */
using Oca.Occ.Proxies.Managers.Events;


namespace Ixdalin.Dalrenex.Events
{
    // 
    // Event handler for the firmware manager
    // 
    public partial class OKPOCAFirmwareManagerEventHandler : OcaFirmwareManagerEventHandler
    {
        private void Ixdalin_OKPOCAFirmwareManager_Dispose()
        {
            // The flag keeps the user hook from running again on later calls through this method.
            if (!m_bDisposed)
            {
                 Ixdalin_User_OKPOCAFirmwareManager_Dispose();
            }
            m_bDisposed = true;
        }

        protected override void Dispose(bool bCom)
        {
            if (bCom)
            {
                // The finally blocks ensure base disposal still runs if the user hook throws.
                try
                {
                    Ixdalin_OKPOCAFirmwareManager_Dispose();
                }
                finally
                {
                    base.Dispose(bCom);
                }
            }
            else
            {
                try
                {
                    // This path calls the hook without checking or setting the flag.
                    Ixdalin_User_OKPOCAFirmwareManager_Dispose();
                }
                finally
                {
                    base.Dispose(bCom);
                }
            }
        }
    }
}
