/*
 * Proxy for an agent, constructed from a session ID and target object number, adding nothing.
 */
namespace Ixdalin.Omneo
{
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Agents;

    public class OmneoServiceAgentProxy : OcaAgentProxy
    {
        /// <summary>
        /// Forwards both arguments unchanged to OcaAgentProxy.
        /// </summary>
        public OmneoServiceAgentProxy(OcaSessionID sessionID, OcaONo targetONo): base (sessionID, targetONo)
        {
        }
    }
}
