/*
 * Gives the native handler object back through Module1.delete.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaDynamicsDetectorEventHandler
    {
        private unsafe void CloseDownUnmanagedStuff()
        {
            // Null once released here, so nothing is deleted twice.
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
