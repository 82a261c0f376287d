/*
 * Defines the event arguments for property-change events on PTPv2 settings. Each carries one new
 * value (mode, slave-only flag, priority 1 or priority 2) along with the session, context, emitter
 * object number and change type, which go to the PropertyChangedEventArgs base. The constructors
 * are internal, so only this assembly creates these arguments. Each value is fixed at construction
 * and exposed only through a getter.
 */
using Ixdalin.Omneo.DataTypes;
using Oca.Occ.Proxies.Events;

namespace Ixdalin.Omneo.Events
{
    public class OmneoPtpV2ModeEventArgs : PropertyChangedEventArgs
    {
        public OmneoPtpv2Mode Mode { get { return m_mode; } }
        /// <summary>
        /// Passes the common event fields to the base and stores only the mode, which nothing can
        /// change afterwards.
        /// </summary>
        internal OmneoPtpV2ModeEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, OmneoPtpv2Mode mode, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_mode = mode;
        }
        private OmneoPtpv2Mode m_mode;
    }

    public class OmneoPtpV2SlaveOnlyEventArgs : PropertyChangedEventArgs
    {
        public Oca.Occ.DataTypes.OcaBoolean SlaveOnly { get { return m_slaveOnly; } }
        internal OmneoPtpV2SlaveOnlyEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.OcaBoolean slaveOnly, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_slaveOnly = slaveOnly;
        }
        private Oca.Occ.DataTypes.OcaBoolean m_slaveOnly;
    }

    /// <summary>
    /// Priority1 and Priority2 both carry OcaUint8 values; the two classes differ only in which
    /// setting they report.
    /// </summary>
    public class OmneoPtpV2Priority1EventArgs : PropertyChangedEventArgs
    {
        public Oca.Occ.DataTypes.OcaUint8 Priority1 { get { return m_priority1; } }
        internal OmneoPtpV2Priority1EventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.OcaUint8 priority1, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_priority1 = priority1;
        }
        private Oca.Occ.DataTypes.OcaUint8 m_priority1;
    }

    public class OmneoPtpV2Priority2EventArgs : PropertyChangedEventArgs
    {
        public Oca.Occ.DataTypes.OcaUint8 Priority2 { get { return m_priority2; } }
        internal OmneoPtpV2Priority2EventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.OcaUint8 priority2, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_priority2 = priority2;
        }
        private Oca.Occ.DataTypes.OcaUint8 m_priority2;
    }
}
