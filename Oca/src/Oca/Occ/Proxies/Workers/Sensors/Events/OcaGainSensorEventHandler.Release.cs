/*
 * Deletes the native event-handler object through Module1.delete when the pointer is set, then
 * sets it to null so a repeated call skips the delete.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public partial class OcaGainSensorEventHandler
    {
        private unsafe void deletePinAndGCUnmanagedResources()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
