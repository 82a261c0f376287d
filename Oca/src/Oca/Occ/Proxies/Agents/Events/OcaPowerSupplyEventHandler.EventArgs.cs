/*
 * Defines the argument objects for power-supply property-change notifications: state, charging
 * flag, load fraction and storage fraction. Each one passes the session, context, emitter number
 * and change type to PropertyChangedEventArgs and keeps one extra value in a private field. That
 * field is set only by an internal constructor and exposed through a getter, so only this assembly
 * can create these objects and subscribers can only read them. The load and storage classes have
 * the same shape, an OcaFloat32 exposed as Fraction, so the class type is what tells a handler
 * which quantity changed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Management;

namespace Oca.Occ.Proxies.Agents.Events
{
    /// <summary>
    /// Carries the new power-supply state from the Management data types.
    /// </summary>
    public class OcaPowerSupplyStateChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Management.OcaPowerSupplyState m_state;

        // Properties
        public Oca.Occ.DataTypes.Management.OcaPowerSupplyState State { get { return m_state; } }

        // Constructors
        internal OcaPowerSupplyStateChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                              Oca.Occ.DataTypes.Management.OcaPowerSupplyState state, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            m_state = state;
        }
    }

    /// <summary>
    /// Carries the charging flag as OcaBoolean, alongside the change type from the base class.
    /// </summary>
    public class OcaPowerSupplyChargingChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaBoolean m_charging;

        // Properties
        public OcaBoolean Charging { get { return m_charging; } }

        // Constructors
        internal OcaPowerSupplyChargingChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                                OcaBoolean charging, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            m_charging = charging;
        }
    }

    /// <summary>
    /// Load fraction as OcaFloat32; it has the same layout as the storage-fraction class below.
    /// </summary>
    public class OcaPowerSupplyLoadFractionChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaFloat32 m_fraction;

        // Properties
        public OcaFloat32 Fraction { get { return m_fraction; } }

        // Constructors
        internal OcaPowerSupplyLoadFractionChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                                    OcaFloat32 fraction, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            m_fraction = fraction;
        }
    }

    /// <summary>
    /// Storage fraction, kept separate from the load fraction so that subscribers can tell the two
    /// apart by type.
    /// </summary>
    public class OcaPowerSupplyStorageFractionChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaFloat32 m_fraction;

        // Properties
        public OcaFloat32 Fraction { get { return m_fraction; } }

        // Constructors
        internal OcaPowerSupplyStorageFractionChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
                                                                                       OcaFloat32 fraction, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            :
            base(sessionID,  context, emitterONo, changeType)
        {
            m_fraction = fraction;
        }
    }
}
