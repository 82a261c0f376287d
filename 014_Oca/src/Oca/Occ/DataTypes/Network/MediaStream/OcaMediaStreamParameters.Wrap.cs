namespace Oca.Occ.DataTypes.Network.MediaStream
{
    public unsafe partial class OcaMediaStreamParameters
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaMediaStreamParameters(global::OcaNative.OcaMediaStreamParameters* value)
        {
            this.m_native = value;
        }
    }
}
