namespace Oca.Occ.DataTypes.Network.MediaConnection
{
    public sealed unsafe partial class OcaMediaConnection
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaMediaConnection(global::OcaNative.OcaMediaConnection* value)
        {
            this.m_native = value;
        }
    }
}
