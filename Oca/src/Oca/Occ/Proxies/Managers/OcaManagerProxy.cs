/*
 * Defines a command proxy for a manager object that adds nothing beyond passing the session and
 * target to the root proxy.
 */
using System.Runtime.CompilerServices;

namespace Oca.Occ.Proxies.Managers
{
    // OcaManagerProxy
    public class OcaManagerProxy : OcaRootProxy
    {
        public OcaManagerProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.Framework.OcaONo targetONo) : base(sessionID, targetONo)
        {
        }
    }
}
