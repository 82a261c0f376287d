/*
 * Subclasses OcaControlNetworkProxy and adds no members; its one constructor passes sessionID and
 * targetONo unchanged to the base constructor.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Networks;

namespace Oca.Ocp1
{
    public class Ocp1TcpControlNetworkProxy : OcaControlNetworkProxy
    {
        public Ocp1TcpControlNetworkProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo) { }
    }
}
