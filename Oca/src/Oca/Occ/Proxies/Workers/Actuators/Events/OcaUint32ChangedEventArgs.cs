/*
 * Event payload for a changed 32-bit unsigned actuator setting. Its constructor is reachable only
 * inside this assembly, passes the common property-change details to the base class and keeps the
 * OcaUint32 value for the read-only Setting property.
 */
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  public class OcaUint32ChangedEventArgs: Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    private OcaUint32 m_setting;

    public OcaUint32 Setting => this.m_setting;

    internal OcaUint32ChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaUint32 setting, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType):base(sessionID, context, emitterONo, changeType)
    {
      this.m_setting = setting;
    }
  }
}
