namespace Oca.Occ.DataTypes.Clocking
{
    public sealed unsafe partial class OcaTimePTP
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaTimePTP(global::OcaNative.OcaTimePTP* value)
        {
            this.m_native = value;
        }
    }
}
