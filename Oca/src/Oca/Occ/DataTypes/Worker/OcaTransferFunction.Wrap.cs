namespace Oca.Occ.DataTypes.Worker
{
    public sealed unsafe partial class OcaTransferFunction
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaTransferFunction(global::OcaNative.OcaTransferFunction* value)
        {
            this.m_native = value;
        }
    }
}
