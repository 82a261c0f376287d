using System.Runtime;
using System.Runtime.ExceptionServices;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    #region OcaDynamicsTriggeredChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnTriggeredChanged class derived by Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsEventHandler.
    /// </summary>
    public class OcaDynamicsTriggeredChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Only the internal constructor sets this field, so the value reported to handlers is
        /// fixed once the args exist.
        /// </summary>
        private OcaBoolean m_triggered;

        /// <summary>
        /// DynamicsTriggeredChanged event member: Triggered
        /// </summary>
        public OcaBoolean Triggered { get { return m_triggered; } }

        /// <summary>
        /// Internal, so only this assembly creates these args. The shared event fields are stored
        /// by the base class.
        /// </summary>
        internal OcaDynamicsTriggeredChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaBoolean triggered, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_triggered = triggered;
        }
    }

    #endregion
    #region OcaDynamicsDynamicGainChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnDynamicGainChanged class derived by Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsEventHandler.
    /// </summary>
    public class OcaDynamicsDynamicGainChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Holds the gain value the device reported. Only the constructor sets it.
        /// </summary>
        private OcaDB m_dynamicGain;

        /// <summary>
        /// DynamicsDynamicGainChanged event member: DynamicGain
        /// </summary>
        public OcaDB DynamicGain { get { return m_dynamicGain; } }

        /// <summary>
        /// Internal constructor; the dynamic gain arrives already in its managed OcaDB form.
        /// </summary>
        internal OcaDynamicsDynamicGainChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaDB dynamicGain, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_dynamicGain = dynamicGain;
        }
    }

    #endregion
    #region OcaDynamicsFunctionChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnFunctionChanged class derived by Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsEventHandler.
    /// </summary>
    public class OcaDynamicsFunctionChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// The field is named for the dynamics function, but the public property is simply
        /// Function.
        /// </summary>
        private Oca.Occ.DataTypes.Worker.OcaDynamicsFunction m_dynamicsFunction;

        /// <summary>
        /// DynamicsFunctionChanged event member: Function
        /// </summary>
        public Oca.Occ.DataTypes.Worker.OcaDynamicsFunction Function { get { return m_dynamicsFunction; } }

        internal OcaDynamicsFunctionChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaDynamicsFunction dynamicsFunction, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_dynamicsFunction = dynamicsFunction;
        }
    }

    #endregion
    #region OcaDynamicsRatioChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnRatioChanged class derived by Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsEventHandler.
    /// </summary>
    public class OcaDynamicsRatioChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Holds the reported ratio as given, with no range check.
        /// </summary>
        private OcaFloat32 m_ratio;

        /// <summary>
        /// DynamicsRatioChanged event member: Ratio
        /// </summary>
        public OcaFloat32 Ratio { get { return m_ratio; } }

        internal OcaDynamicsRatioChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaFloat32 ratio, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_ratio = ratio;
        }
    }

    #endregion
    #region OcaDynamicsThresholdChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnThresholdChanged class derived by Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsEventHandler.
    /// </summary>
    public class OcaDynamicsThresholdChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Holds the reported threshold. Only the constructor sets it.
        /// </summary>
        private Oca.Occ.DataTypes.Worker.OcaDBr m_threshold;

        /// <summary>
        /// DynamicsThresholdChanged event member: Threshold
        /// </summary>
        public Oca.Occ.DataTypes.Worker.OcaDBr Threshold { get { return m_threshold; } }

        internal OcaDynamicsThresholdChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaDBr threshold, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_threshold = threshold;
        }
    }

    #endregion
    #region OcaDynamicsThresholdPresentationUnitsChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnThresholdPresentationUnitsChanged class derived by Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsEventHandler.
    /// </summary>
    public class OcaDynamicsThresholdPresentationUnitsChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// The units are reported separately from the threshold value, so the two can arrive in
        /// different events.
        /// </summary>
        private Oca.Occ.DataTypes.Worker.OcaPresentationUnit m_thresholdPresentationUnits;

        /// <summary>
        /// DynamicsThresholdPresentationUnitsChanged event member: ThresholdPresentationUnits
        /// </summary>
        public Oca.Occ.DataTypes.Worker.OcaPresentationUnit ThresholdPresentationUnits { get { return m_thresholdPresentationUnits; } }

        internal OcaDynamicsThresholdPresentationUnitsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaPresentationUnit thresholdPresentationUnits, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_thresholdPresentationUnits = thresholdPresentationUnits;
        }
    }

    #endregion
    #region OcaDynamicsDetectionLawChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnDetectionLawChanged class derived by Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsEventHandler.
    /// </summary>
    public class OcaDynamicsDetectionLawChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Holds the detection law as reported by the Dynamics object, not by a detector.
        /// </summary>
        private Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw m_detectionLaw;

        /// <summary>
        /// DynamicsDetectionLawChanged event member: DetectionLaw
        /// </summary>
        public Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw DetectionLaw { get { return m_detectionLaw; } }

        internal OcaDynamicsDetectionLawChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw detectionLaw, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_detectionLaw = detectionLaw;
        }
    }

    #endregion
    #region OcaDynamicsTimeChangedEventArgs
    /// <summary>
    /// A class that represents event arguments for the OnAttackTimeChanged, OnReleaseTimeChanged and OnHoldTimeChanged events of Oca.Occ.Proxies.Workers.Actuators.Events.OcaDynamicsEventHandler.
    /// </summary>
    public class OcaDynamicsTimeChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// One args type serves the attack, release and hold events. The event raised, not this
        /// object, says which time changed.
        /// </summary>
        private OcaTimeInterval m_time;

        /// <summary>
        /// DynamicsTimeChanged event member: Time
        /// </summary>
        public OcaTimeInterval Time { get { return m_time; } }

        /// <summary>
        /// Internal, so only this assembly creates these args. The time arrives already as an
        /// OcaTimeInterval.
        /// </summary>
        internal OcaDynamicsTimeChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaTimeInterval time, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_time = time;
        }
    }

    #endregion
}
