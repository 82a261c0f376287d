namespace Oca.Occ.DataTypes.Network.MediaConnector
{
    public sealed unsafe partial class OcaMediaConnectorStatus
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaMediaConnectorStatus(global::OcaNative.OcaMediaConnectorStatus* value)
        {
            this.m_native = value;
        }
    }
}
