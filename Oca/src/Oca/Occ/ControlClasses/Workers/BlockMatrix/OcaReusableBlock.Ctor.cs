namespace Oca.Occ.ControlClasses.Workers.BlockMatrix
{
    public partial class OcaReusableBlock
    {
        /// <summary>
        /// Wraps a native reusable block; like any block other than the root, the wrapper does not
        /// own the block, only its own reference.
        /// </summary>
        internal unsafe OcaReusableBlock(global::OcaNative.OcaReusableBlock* native)
            : base((global::OcaNative.OcaBlock*)native, false)
        {
            m_native = native;
        }
    }
}
