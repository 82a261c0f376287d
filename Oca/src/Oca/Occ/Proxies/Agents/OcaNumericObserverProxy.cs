/*
 * Client-side proxy for a single numeric observer, addressed by a session ID and a target object
 * number passed to the base constructor. Each Set method reads TargetONo into a local, converts
 * its argument to a primitive and hands both to the native host interface, returning the resulting
 * status. Each End method passes only the session ID and a handle, not the object number, and also
 * returns a status.
 */
using System;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Agents.Events;

namespace Oca.Occ.Proxies.Agents
{
  public class OcaNumericObserverProxy : OcaAgentProxy
  {
    public OcaNumericObserverProxy(OcaSessionID sessionID, OcaONo targetONo): base(sessionID, targetONo) { }

    #region public unsafe OcaStatus SetObservedProperty(OcaProperty property);
    public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetObservedProperty(Oca.Occ.DataTypes.Framework.OcaProperty property)
    {
      // A null property is rejected before any native call is made. Casting to object turns the
      // check into a reference comparison, bypassing any == operator that OcaProperty might
      // define.
      if(null == (object)property) throw new ArgumentNullException("property");
      OcaONo targetONo = TargetONo;
      OcaStatus returnValue = (OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_SetObservedProperty((ushort)SessionID, (uint)targetONo, property);
      // This keeps the property reachable until the native call has returned, so the garbage
      // collector cannot reclaim or finalize it while native code may still be using it.
      GC.KeepAlive(property);
      return (Oca.Occ.DataTypes.Framework.OcaStatus)returnValue;
    }
    #endregion

    #region public OcaStatus EndSetObservedProperty(OcaUint32 handle);
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetObservedProperty(OcaUint32 handle)
    {
      // No target object number is passed here; the native side receives only the session and the
      // handle. The same holds for every End method below.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_EndSetObservedProperty((ushort)SessionID, (uint)handle);
    }
    #endregion

    #region public OcaStatus SetThreshold(OcaFloat64 threshold);
    public Oca.Occ.DataTypes.Framework.OcaStatus SetThreshold(OcaFloat64 threshold)
    {
      OcaONo targetONo = TargetONo;
      // The threshold is converted to a plain double for the native call, and the status comes
      // back without being inspected.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_SetThreshold((ushort)SessionID, (uint)targetONo, (double)threshold);
    }
    #endregion

    #region public OcaStatus EndSetThreshold(OcaUint32 handle);
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetThreshold(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_EndSetThreshold((ushort)SessionID, (uint)handle);
    }
    #endregion

    #region public OcaStatus SetOperator(OcaRelationalOperator oper);
    public Oca.Occ.DataTypes.Framework.OcaStatus SetOperator(Oca.Occ.DataTypes.Agent.OcaRelationalOperator oper)
    {
      OcaONo targetONo = TargetONo;
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_SetOperator((ushort)SessionID, (uint)targetONo, (OcaRelationalOperator)oper);
    }
    #endregion

    #region public OcaStatus EndSetOperator(OcaUint32 handle);
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetOperator(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_EndSetOperator((ushort)SessionID, (uint)handle);
    }
    #endregion

    #region public OcaStatus SetTwoWay(OcaBoolean twoWay);
    public Oca.Occ.DataTypes.Framework.OcaStatus SetTwoWay(OcaBoolean twoWay)
    {
      OcaONo targetONo = TargetONo;
      // OcaBoolean is converted to bool through an explicit cast before crossing into native code.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_SetTwoWay((ushort)SessionID, (uint)targetONo, (bool)twoWay);
    }
    #endregion

    #region public OcaStatus EndSetTwoWay(OcaUint32 handle);
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetTwoWay(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_EndSetTwoWay((ushort)SessionID, (uint)handle);
    }
    #endregion

    #region public OcaStatus SetHysteresis(OcaFloat64 hysteresis);
    public Oca.Occ.DataTypes.Framework.OcaStatus SetHysteresis(OcaFloat64 hysteresis)
    {
      OcaONo targetONo = TargetONo;
      // The hysteresis is converted to a plain double, in the same way as the threshold in
      // SetThreshold.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_SetHysteresis((ushort)SessionID, (uint)targetONo, (double)hysteresis);
    }
    #endregion

    #region public OcaStatus EndSetHysteresis(OcaUint32 handle);
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetHysteresis(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_EndSetHysteresis((ushort)SessionID, (uint)handle);
    }
    #endregion

    #region public OcaStatus SetPeriod(OcaTimeInterval period);
    public Oca.Occ.DataTypes.Framework.OcaStatus SetPeriod(OcaTimeInterval period)
    {
      OcaONo targetONo = TargetONo;
      // The period crosses to native code as a single-precision float, which matches the float
      // that OnPeriodChanged receives on the event side.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_SetPeriod((ushort)SessionID, (uint)targetONo, (float)period);
    }
    #endregion

    #region public OcaStatus EndSetPeriod(OcaUint32 handle);
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPeriod(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaHostInterface.OcaNumericObserverProxy_EndSetPeriod((ushort)SessionID, (uint)handle);
    }
    #endregion

  }
}
