namespace Oca.Occ.DataTypes.Worker
{
    public sealed unsafe partial class OcaImpedance
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaImpedance(global::OcaNative.OcaImpedance* value)
        {
            this.m_native = value;
        }
    }
}
