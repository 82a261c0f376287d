/*
 * Holds fixed port numbers and service type names for OCP; nothing here changes at run time.
 */
using System;

namespace Ixdalin.CAP.OCP
{
    /// <summary>
    /// Constants for OCP.
    /// </summary>
    public sealed class OcpConstants
    {
        public const UInt16 INSECURE_CONNECTION_PORT = 9470;
        public const UInt16 SECURE_CONNECTION_PORT = 9471;

        public const String SERVICE_TYPE = "_ocp._tcp";
        public const String BOOT_LOADER_SERVICE_TYPE = "_ocp-updt._tcp";

        public const String FAILSAFE_SERVICE_TYPE = "_dante-safe._udp";

        /// <summary>
        /// Private constructor stops instances from being created, so the class serves only as a
        /// holder for constants.
        /// </summary>
        private OcpConstants()
        {
        }
    }
}
