using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.Agent;
using Interop.DataTypes.Worker;
using Interop.DataTypes.EventSubscription;
using Interop.DataTypes.Management;

namespace Oca.Occ.Proxies.Agents.Events
{
    /// <summary>
    /// Event data for a power supply state change. The state is set once in the constructor and
    /// read-only afterwards.
    /// </summary>
    public class OcaPowerSupplyStateChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Interop.DataTypes.Management.OcaPowerSupplyState m_state;

        // Properties
        public Interop.DataTypes.Management.OcaPowerSupplyState State { get { return m_state; } }

        // Constructors
        internal OcaPowerSupplyStateChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                              Interop.DataTypes.Management.OcaPowerSupplyState state, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            m_state = state;
        }
    }

    /// <summary>
    /// Event data for a change in the charging flag. The value is stored once and exposed without a
    /// setter.
    /// </summary>
    public class OcaPowerSupplyChargingChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaBoolean m_charging;

        // Properties
        public OcaBoolean Charging { get { return m_charging; } }

        // Constructors
        internal OcaPowerSupplyChargingChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                                OcaBoolean charging, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            m_charging = charging;
        }
    }

    /// <summary>
    /// Event data for a change in load fraction. Like StorageFraction, it exposes the value as
    /// OcaFloat32 named Fraction.
    /// </summary>
    public class OcaPowerSupplyLoadFractionChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaFloat32 m_fraction;

        // Properties
        public OcaFloat32 Fraction { get { return m_fraction; } }

        // Constructors
        internal OcaPowerSupplyLoadFractionChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                                    OcaFloat32 fraction, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            m_fraction = fraction;
        }
    }

    /// <summary>
    /// Event data for a change in storage fraction. It has the same shape as the load fraction
    /// args, and only the event type tells the two apart.
    /// </summary>
    public class OcaPowerSupplyStorageFractionChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaFloat32 m_fraction;

        // Properties
        public OcaFloat32 Fraction { get { return m_fraction; } }

        // Constructors
        internal OcaPowerSupplyStorageFractionChangedEventArgs(OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                                       OcaFloat32 fraction, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            // Assigned only here, so the value never changes after construction.
            m_fraction = fraction;
        }
    }
}
