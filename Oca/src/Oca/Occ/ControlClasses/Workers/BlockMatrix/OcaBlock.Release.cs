namespace Oca.Occ.ControlClasses.Workers.BlockMatrix
{
    public partial class OcaBlock
    {
        /// <summary>
        /// Drops this wrapper's hold on the native block. The root block itself lives as long as the
        /// native library, so nothing is freed here.
        /// </summary>
        private unsafe void _Finalize()
        {
            if (m_bOwnsNative)
            {
                m_native = null;
                m_bOwnsNative = false;
            }
        }
    }
}
