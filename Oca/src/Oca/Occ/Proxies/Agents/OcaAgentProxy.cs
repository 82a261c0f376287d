/*
 * Proxy for a remote agent, addressed by the session ID and target object number held in the root
 * proxy. SetLabel and EndSetLabel each forward to a native export keyed by the session ID and
 * return its status narrowed to a byte.
 */
using Oca.Occ.Proxies;

namespace Oca.Occ.Proxies.Agents
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    
    public class OcaAgentProxy : Oca.Occ.Proxies.OcaRootProxy
    {
        public OcaAgentProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.Framework.OcaONo targetONo) : base(sessionID, targetONo)
        {
            return;
        }
    
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetLabel(Oca.Occ.DataTypes.OcaString label)
        {
            if (null == (object)label)
            {
                throw (new System.ArgumentNullException("label"));
            }
            Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.TargetONo;
            // The label's native pointer is passed, and label is kept alive on the next line until
            // the call has returned.
            global::OcaNative.OcaStatus status = global::OcaNative.Module1.OcaAgentProxy_SetLabel((ushort)this.SessionID, (uint)targetONo, label.op_Implicit());
            System.GC.KeepAlive(label);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(int)status;
        }
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetLabel(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(int)global::OcaNative.Module1.OcaAgentProxy_EndSetLabel((ushort)this.SessionID, (uint)handle);
        }
    }
}
