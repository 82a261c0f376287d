/*
 * Forwards setter calls for a numeric observer list agent to native functions and turns each
 * native status into a managed OcaStatus. Each Set method sends the session, the target object
 * number from the base class and the value, unwrapped into a native primitive or enum. Each
 * matching End method sends only the session and a handle. The byte cast on every result keeps the
 * status's numeric value across the native-to-managed enum boundary.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Agents
{
/// <summary> 
///     Class to access a numeric observer list agent contained in an OCA device by means of remote method invocations. 
/// </summary>
public class OcaNumericObserverListProxy : OcaAgentProxy
{
    /// <summary>
    /// The base class stores the session and target; every call below reads them back as SessionID
    /// and TargetONo.
    /// </summary>
    public OcaNumericObserverListProxy(OcaSessionID  sessionID, OcaONo targetONo) :
        base(sessionID, targetONo)
    {
    }

    #region Method Calls

    /// <summary>
    /// EndSetObservedProperties method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetObservedProperties(OcaUint32 handle)
    {
        // Only the session and handle are passed; this call sends no target object number.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_EndSetObservedProperties(
            (ushort)SessionID,
            (uint)handle);
    }


    /// <summary>
    /// SetThreshold method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetThreshold(OcaFloat64 threshold)
    {
        // The threshold is unwrapped to a double for the native call.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_SetThreshold(
            (ushort)SessionID,
            (uint)TargetONo,
            (double)threshold);
    }


    /// <summary>
    /// EndSetThreshold method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetThreshold(OcaUint32 handle)
    {
        // Same pattern as the other End methods: the handle and session go through unchanged.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_EndSetThreshold(
            (ushort)SessionID,
            (uint)handle);
    }


    /// <summary>
    /// SetOperator method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetOperator(Oca.Occ.DataTypes.Agent.OcaRelationalOperator oper)
    {
        // The managed operator enum is cast to the native OcaRelationalOperator for the call.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_SetOperator(
            (ushort)SessionID,
            (uint)TargetONo,
            (OcaRelationalOperator)oper);
    }


    /// <summary>
    /// EndSetOperator method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetOperator(OcaUint32 handle)
    {
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_EndSetOperator(
            (ushort)SessionID,
            (uint)handle);
    }


    /// <summary>
    /// SetTwoWay method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetTwoWay(OcaBoolean twoWay)
    {
        // twoWay is passed with no explicit cast, so it relies on an implicit conversion from
        // OcaBoolean to the native parameter type.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_SetTwoWay(
            (ushort)SessionID,
            (uint)TargetONo,
            twoWay);
    }


    /// <summary>
    /// EndSetTwoWay method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetTwoWay(OcaUint32 handle)
    {
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_EndSetTwoWay(
            (ushort)SessionID,
            (uint)handle);
    }


    /// <summary>
    /// SetHysteresis method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetHysteresis(OcaFloat64 hysteresis)
    {
        // Hysteresis is unwrapped to a double, the same way as the threshold.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_SetHysteresis(
            (ushort)SessionID,
            (uint)TargetONo,
            (double)hysteresis);
    }


    /// <summary>
    /// EndSetHysteresis method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetHysteresis(OcaUint32 handle)
    {
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_EndSetHysteresis(
            (ushort)SessionID,
            (uint)handle);
    }


    /// <summary>
    /// SetPeriod method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus SetPeriod(OcaTimeInterval period)
    {
        // The period is narrowed to a float before it is passed to native code.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_SetPeriod(
            (ushort)SessionID,
            (uint)TargetONo,
            (float)period);
    }


    /// <summary>
    /// EndSetPeriod method class
    /// </summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPeriod(OcaUint32 handle)
    {
        // The native status byte is cast to the managed OcaStatus, the same as for every other
        // call here.
        return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.OcaNumericObserverListProxy_EndSetPeriod(
            (ushort)SessionID,
            (uint)handle);
    }


    #endregion

}
}
