/*
 * Client-side proxy for a power-supply agent, addressed by the session ID and target object number
 * held by the OcaAgentProxy base. SetState sends a new state for the current TargetONo through the
 * native message layer. EndSetState passes only the session and a caller-supplied handle. Both
 * return the native status cast to OcaStatus.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Management;

namespace Oca.Occ.Proxies.Agents
{
    public class OcaPowerSupplyProxy : OcaAgentProxy 
    {
        // Constructors
        public unsafe OcaPowerSupplyProxy(OcaSessionID sessionID, OcaONo targetONo)
            :
            base(sessionID, targetONo)
        {
        }



        // Methods
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetState(Oca.Occ.DataTypes.Management.OcaPowerSupplyState state)
        {
            OcaONo targetONo;
            // TargetONo is read once into a local, and that value is cast to uint for the native
            // call.
            targetONo = TargetONo;
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaMessages.Native_OcaPowerSupplyProxy_SetState((ushort)SessionID, (uint)targetONo, (OcaPowerSupplyState)state);
        }

        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus EndSetState(OcaUint32 handle)
        {
            // No object number is sent here; the session ID and the handle are the only inputs
            // besides the native call itself.
            return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaMessages.Native_OcaPowerSupplyProxy_EndSetState((ushort)SessionID, (uint)handle);
        }
    }	
}
