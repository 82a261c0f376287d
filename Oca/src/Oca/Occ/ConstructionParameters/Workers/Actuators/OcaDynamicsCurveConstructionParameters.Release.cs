/*
 * Releases the native dynamics-curve parameters once through Module1.delete, then nulls m_native
 * so repeat calls do nothing.
 */
namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    public partial class OcaDynamicsCurveConstructionParameters
    {
        private unsafe void FreeNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}
