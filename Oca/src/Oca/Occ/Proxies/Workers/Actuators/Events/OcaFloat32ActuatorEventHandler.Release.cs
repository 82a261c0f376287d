/*
 * Deletes the unmanaged handler object referenced by m_native and sets the field to null, so
 * repeated release attempts do nothing further.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaFloat32ActuatorEventHandler
    {
        private unsafe void Native_OcaFloat32ActuatorEventHandler_destructor()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
