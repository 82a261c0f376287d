/*
 * Gives two handler classes the same release step: the native event-handler object is deleted
 * through Module1.delete if present and the pointer set to null.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaDelayExtendedEventHandler
    {
        private unsafe void unmanagedReleaseResources()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaDynamicsCurveEventHandler
    {
        /// <summary>
        /// Same guard as the method above, so a second release finds null and deletes nothing.
        /// </summary>
        private unsafe void unmanagedReleaseResources()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
