namespace Oca.Occ.DataTypes.Framework
{
    public sealed unsafe partial class OcaObjectIdentification
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaObjectIdentification(global::OcaNative.OcaObjectIdentification* value)
        {
            this.m_native = value;
        }
    }
}
