namespace Oca.Occ.DataTypes.Sampling
{
    public sealed unsafe partial class OcaMediaClockRate
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaMediaClockRate(global::OcaNative.OcaMediaClockRate* value)
        {
            this.m_native = value;
        }
    }
}
