using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.Agent;
using Interop.DataTypes.Worker;
using Interop.DataTypes.Management;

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
        public unsafe Interop.DataTypes.Framework.OcaStatus SetState(Interop.DataTypes.Management.OcaPowerSupplyState state)
        {
            // Reads TargetONo once, so the native call gets one consistent value.
            OcaONo targetONo;
            targetONo = TargetONo;
            return (Interop.DataTypes.Framework.OcaStatus)OcaMessages.Native_OcaPowerSupplyProxy_SetState((ushort)SessionID, (uint)targetONo, (OcaPowerSupplyState)state);
        }

        public unsafe Interop.DataTypes.Framework.OcaStatus EndSetState(OcaUint32 handle)
        {
            // Only the session and handle are passed. The target object number is not part of this
            // call.
            return (Interop.DataTypes.Framework.OcaStatus)OcaMessages.Native_OcaPowerSupplyProxy_EndSetState((ushort)SessionID, (uint)handle);
        }
    }	
}
