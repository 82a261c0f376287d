using System.Runtime.CompilerServices;

namespace Oca.Occ.Proxies.Workers
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;

    /// <summary>
    /// Worker-level proxy: passes the session and target object number to the root proxy.
    /// </summary>
    public class OcaWorkerProxy : Oca.Occ.Proxies.OcaRootProxy
    {
        public OcaWorkerProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.Framework.OcaONo targetONo) : base(sessionID, targetONo)
        {
            return;
        }
    }
}
