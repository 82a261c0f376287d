using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Agents
{
/// <summary> 
///     Class to access a DANTE network agent contained in an OCA device by means of remote method invocations. 
/// </summary>
public class OcaNetworkDanteProxy : OcaNetworkProxy
{
    /// <summary>
    /// Every Set call on this proxy addresses the object number given here within the given
    /// session.
    /// </summary>
    public OcaNetworkDanteProxy(OcaSessionID  sessionID, OcaONo targetONo) :
        base(sessionID, targetONo)
    {
    }

    #region Method Calls

    /// <summary>
    /// DeleteFlow method class. This will attempt to delete a flow on the Dante module
    /// </summary>
    /// <param name="flowId">flow index</param>
    public Oca.Occ.DataTypes.Framework.OcaStatus DeleteFlow(OcaUint16 flowId)
    {
        // The native status is narrowed to a byte before the cast, so the managed OcaStatus values
        // must match the native status codes byte for byte.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNetworkDanteProxy_DeleteFlow(
            (ushort)SessionID,
            (uint)TargetONo,
            (ushort)flowId);
    }


    /// <summary>
    /// EndDeleteFlow method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndDeleteFlow(OcaUint32 handle)
    {
        // Completes a pending request by its handle; only the session and handle reach the native
        // side, not the target object number.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNetworkDanteProxy_EndDeleteFlow(
            (ushort)SessionID,
            (uint)handle);
    }


    /// <summary>
    /// SetRxLatency method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetRxLatency(OcaTimeInterval rxLatency)
    {
        // The interval crosses to native code as a single-precision float, so it keeps only about
        // seven significant digits.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNetworkDanteProxy_SetRxLatency(
            (ushort)SessionID,
            (uint)TargetONo,
            (float)rxLatency);
    }


    /// <summary>
    /// EndSetRxLatency method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetRxLatency(OcaUint32 handle)
    {
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNetworkDanteProxy_EndSetRxLatency(
            (ushort)SessionID,
            (uint)handle);
    }


    /// <summary>
    /// SetEncoding method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetEncoding(Oca.Occ.DataTypes.Network.Media.OcaEncoding encoding)
    {
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNetworkDanteProxy_SetEncoding(
            (ushort)SessionID,
            (uint)TargetONo,
            (OcaEncoding)encoding);
    }


    /// <summary>
    /// EndSetEncoding method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetEncoding(OcaUint32 handle)
    {
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNetworkDanteProxy_EndSetEncoding(
            (ushort)SessionID,
            (uint)handle);
    }


    #endregion

}
}
