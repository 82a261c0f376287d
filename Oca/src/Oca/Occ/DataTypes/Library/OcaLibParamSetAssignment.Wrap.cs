namespace Oca.Occ.DataTypes.Library
{
    public sealed unsafe partial class OcaLibParamSetAssignment
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaLibParamSetAssignment(global::OcaNative.OcaLibParamSetAssignment* value)
        {
            this.m_native = value;
        }
    }
}
