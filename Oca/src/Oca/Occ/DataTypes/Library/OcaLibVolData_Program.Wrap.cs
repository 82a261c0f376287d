namespace Oca.Occ.DataTypes.Library
{
    public sealed unsafe partial class OcaLibVolData_Program
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaLibVolData_Program(global::OcaNative.OcaLibVolData_Program* value)
        {
            this.m_native = value;
        }
    }
}
