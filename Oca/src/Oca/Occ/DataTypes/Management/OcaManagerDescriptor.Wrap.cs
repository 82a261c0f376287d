namespace Oca.Occ.DataTypes.Management
{
    public sealed unsafe partial class OcaManagerDescriptor
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaManagerDescriptor(global::OcaNative.OcaManagerDescriptor* value)
        {
            this.m_native = value;
        }
    }
}
