namespace Oca.Occ.DataTypes.Network.MediaStream
{
    public unsafe partial class OcaMediaStreamParameters
    {
        private bool m_borrowed;

        /// <summary>
        /// Wraps a native value the native side owns (often a field of a larger native object), so
        /// this wrapper must not free it.
        /// </summary>
        private OcaMediaStreamParameters(global::OcaNative.OcaMediaStreamParameters* value)
        {
            this.m_borrowed = true;
            this.m_native = value;
        }
    }
}
