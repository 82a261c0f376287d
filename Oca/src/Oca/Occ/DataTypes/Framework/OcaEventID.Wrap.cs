namespace Oca.Occ.DataTypes.Framework
{
    public sealed unsafe partial class OcaEventID
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaEventID(global::OcaNative.OcaEventID* value)
        {
            this.m_native = value;
        }
    }
}
