namespace Oca.Occ.DataTypes.Agent
{
    public sealed unsafe partial class OcaPositionAndRotation
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaPositionAndRotation(global::OcaNative.OcaPositionAndRotation* value)
        {
            this.m_native = value;
        }
    }
}
