/*
 * Sends Dante stream network commands for one target object: deleting a flow on a stream connector
 * and setting receive latency. Each command has an End... counterpart keyed by a handle. Every
 * call passes the session ID as a ushort and returns the native status byte cast to OcaStatus.
 */
using System.Runtime.CompilerServices;

namespace Oca.Occ.Proxies.Agents
{
    // OcaStreamNetworkDanteProxy
    public class OcaStreamNetworkDanteProxy : OcaStreamNetworkProxy
    {
        public OcaStreamNetworkDanteProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.Framework.OcaONo targetONo) : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// TargetONo is read once into a local, then the session, target and connector are narrowed
        /// to native ushort and uint values.
        /// </summary>
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus DeleteFlow(Oca.Occ.DataTypes.Framework.OcaONo streamConnector)
        {
            Oca.Occ.DataTypes.Framework.OcaONo targetONo;
            targetONo = this.TargetONo;
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.Module1.OcaStreamNetworkDanteProxy_DeleteFlow((ushort)this.SessionID, (uint)targetONo, (uint)streamConnector);
        }

        /// <summary>
        /// Takes only the session and a handle, not the target object number.
        /// </summary>
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus EndDeleteFlow(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.Module1.OcaStreamNetworkDanteProxy_EndDeleteFlow((ushort)this.SessionID, (uint)handle);
        }

        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetRxLatency(Oca.Occ.DataTypes.Worker.OcaTimeInterval rxLatency)
        {
            Oca.Occ.DataTypes.Framework.OcaONo targetONo;
            targetONo = this.TargetONo;
            // The managed interval is converted to float for the native call.
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.Module1.OcaStreamNetworkDanteProxy_SetRxLatency((ushort)this.SessionID, (uint)targetONo, (float)rxLatency);
        }

        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus EndSetRxLatency(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.Module1.OcaStreamNetworkDanteProxy_EndSetRxLatency((ushort)this.SessionID, (uint)handle);
        }
    }
}
