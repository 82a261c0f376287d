/*
 * Releases the native handler object through Module1.delete.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaSummingPointEventHandler
    {
        private unsafe void Destructor2()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                // Cleared so the check above skips a second delete.
                this.m_native = null;
            }
        }
    }
}
