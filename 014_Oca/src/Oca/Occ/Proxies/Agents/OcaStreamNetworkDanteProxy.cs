using System.Runtime.CompilerServices;

namespace Oca.Occ.Proxies.Agents
{
    // OcaStreamNetworkDanteProxy
    public class OcaStreamNetworkDanteProxy : OcaStreamNetworkProxy
    {
        /// <summary>
        /// Adds no state. Every call below addresses the session and target object number kept by
        /// the base proxy.
        /// </summary>
        public OcaStreamNetworkDanteProxy(Interop.DataTypes.Framework.OcaSessionID sessionID, Interop.DataTypes.Framework.OcaONo targetONo) : base(sessionID, targetONo)
        {
        }

        public unsafe Interop.DataTypes.Framework.OcaStatus DeleteFlow(Interop.DataTypes.Framework.OcaONo streamConnector)
        {
            Interop.DataTypes.Framework.OcaONo targetONo;
            targetONo = this.TargetONo;
            // The native status is narrowed to a byte before becoming OcaStatus, so both sides
            // must agree on those values.
            return (Interop.DataTypes.Framework.OcaStatus)(byte)Module1.aksp((ushort)this.SessionID, (uint)targetONo, (uint)streamConnector);
        }

        public unsafe Interop.DataTypes.Framework.OcaStatus EndDeleteFlow(Interop.DataTypes.OcaUint32 handle)
        {
            // The End calls take only the session and a handle, not the target object number.
            return (Interop.DataTypes.Framework.OcaStatus)(byte)Module1.aksr((ushort)this.SessionID, (uint)handle);
        }

        public unsafe Interop.DataTypes.Framework.OcaStatus SetRxLatency(Interop.DataTypes.Worker.OcaTimeInterval rxLatency)
        {
            Interop.DataTypes.Framework.OcaONo targetONo;
            targetONo = this.TargetONo;
            // rxLatency is passed to native code as a float.
            return (Interop.DataTypes.Framework.OcaStatus)(byte)Module1.aksy((ushort)this.SessionID, (uint)targetONo, (float)rxLatency);
        }

        public unsafe Interop.DataTypes.Framework.OcaStatus EndSetRxLatency(Interop.DataTypes.OcaUint32 handle)
        {
            return (Interop.DataTypes.Framework.OcaStatus)(byte)Module1.akta((ushort)this.SessionID, (uint)handle);
        }
    }
}
