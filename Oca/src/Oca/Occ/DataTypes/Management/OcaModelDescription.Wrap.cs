namespace Oca.Occ.DataTypes.Management
{
    public sealed unsafe partial class OcaModelDescription
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaModelDescription(global::OcaNative.OcaModelDescription* value)
        {
            this.m_native = value;
        }
    }
}
