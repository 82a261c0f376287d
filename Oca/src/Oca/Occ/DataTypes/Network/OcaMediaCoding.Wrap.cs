namespace Oca.Occ.DataTypes.Network.MediaCoding
{
    public sealed unsafe partial class OcaMediaCoding
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaMediaCoding(global::OcaNative.OcaMediaCoding* value)
        {
            this.m_native = value;
        }
    }
}
