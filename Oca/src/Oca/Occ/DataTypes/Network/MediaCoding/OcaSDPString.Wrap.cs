namespace Oca.Occ.DataTypes.Network.MediaCoding
{
    public sealed unsafe partial class OcaSDPString
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaSDPString(global::OcaNative.OcaSDPString* value)
        {
            this.m_native = value;
        }
    }
}
