/*
 * Holds one system controller connection as given at construction: enabled flag, system name,
 * address and port, none of which can change afterwards.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// One configured system controller connection.
    /// </summary>
    internal class ConnectionInformation
    {
        /// <summary>
        /// Only carried; nothing in this class skips disabled entries.
        /// </summary>
        private bool enabled;
        private string name;
        private string address;
        private int port;

        public ConnectionInformation(bool enabled, string name, string address, int port)
        {
            this.enabled = enabled;
            this.name = name;
            this.address = address;
            this.port = port;
        }

        public bool Enabled
        {
            get { return enabled; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Address
        {
            get { return address; }
        }

        public int Port
        {
            get { return port; }
        }
    }
}
