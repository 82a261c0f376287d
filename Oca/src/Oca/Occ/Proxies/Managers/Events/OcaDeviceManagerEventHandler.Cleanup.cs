/*
 * Clears all eight event subscriber lists, so the handler no longer holds any subscriber delegate,
 * then deletes its native object if one is held.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    public partial class OcaDeviceManagerEventHandler
    {
        /// <summary>
        /// Drops every subscriber and frees this handler's own native object.
        /// </summary>
        private unsafe void CleanupManaged()
        {
            DeviceNameChanged = null;
            DeviceRoleChanged = null;
            UserInventoryCodeChanged = null;
            EnabledChanged = null;
            StateChanged = null;
            ResetCauseChanged = null;
            MessageChanged = null;
            ManagersChanged = null;
            // The null test and the reset afterwards mean a second cleanup call does not delete
            // the native object again.
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
