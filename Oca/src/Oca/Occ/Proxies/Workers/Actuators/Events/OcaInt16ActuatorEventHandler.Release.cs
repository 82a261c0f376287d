/*
 * Holds release routines for two classes, OcaInt32ActuatorEventHandler and
 * OcaInt16ActuatorEventHandler. Each passes its own native handler pointer to Module1.delete and
 * then nulls it, so a repeat call on that instance deletes nothing.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaInt32ActuatorEventHandler
    {
        private unsafe void ReleaseNative()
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
    public partial class OcaInt16ActuatorEventHandler
    {
        private unsafe void ReleaseNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
