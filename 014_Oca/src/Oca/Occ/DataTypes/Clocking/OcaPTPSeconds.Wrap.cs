namespace Oca.Occ.DataTypes.Clocking
{
    public sealed unsafe partial class OcaPTPSeconds
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaPTPSeconds(global::OcaNative.OcaPTPSeconds* value)
        {
            this.m_native = value;
        }
    }
}
