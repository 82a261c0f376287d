namespace Oca.Occ.DataTypes.Management
{
    public sealed unsafe partial class OcaModelGUID
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaModelGUID(global::OcaNative.OcaModelGUID* value)
        {
            this.m_native = value;
        }
    }
}
