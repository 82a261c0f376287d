namespace Ixdalin.PRAESENSA.OpenInterface
{
    /// <summary>
    /// One network change of a DET_NetworkChange event: the local and the remote port and system.
    /// </summary>
    public class TNetworkChangeData
    {
        private string m_sLocalPortId = string.Empty;
        private string m_sLocalSystemName = string.Empty;
        private string m_sRemotePortId = string.Empty;
        private string m_sRemoteSystemName = string.Empty;

        public string LocalPortId { get { return m_sLocalPortId; } set { m_sLocalPortId = value; } }
        public string LocalSystemName { get { return m_sLocalSystemName; } set { m_sLocalSystemName = value; } }
        public string RemotePortId { get { return m_sRemotePortId; } set { m_sRemotePortId = value; } }
        public string RemoteSystemName { get { return m_sRemoteSystemName; } set { m_sRemoteSystemName = value; } }

        /// <summary name="Size" returns="size in bytes: four strings, each with its 4-byte length"/>
        public int Size
        {
            get
            {
                return 4 + OpenInterfaceMessage.StringLength(m_sLocalPortId) + 4 + OpenInterfaceMessage.StringLength(m_sLocalSystemName)
                     + 4 + OpenInterfaceMessage.StringLength(m_sRemotePortId) + 4 + OpenInterfaceMessage.StringLength(m_sRemoteSystemName);
            }
        }
    }
}
