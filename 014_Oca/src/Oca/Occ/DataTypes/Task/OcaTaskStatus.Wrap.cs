namespace Oca.Occ.DataTypes.Task
{
    public unsafe sealed partial class OcaTaskStatus
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaTaskStatus(global::OcaNative.OcaTaskStatus* value)
        {
            this.m_native = value;
        }
    }
}
