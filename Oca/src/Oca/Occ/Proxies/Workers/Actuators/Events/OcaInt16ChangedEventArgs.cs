/*
 * Defines the event data for 16-bit and 32-bit integer setting changes. Each class adds a
 * read-only Setting to the fields kept by PropertyChangedEventArgs.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using Oca.Occ.Proxies;
    using Oca.Occ.Proxies.Events;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.EventSubscription;

    /// <summary>
    /// The constructor is internal, so only this assembly creates one, and its value cannot change
    /// afterwards.
    /// </summary>
    public class OcaInt16ChangedEventArgs : PropertyChangedEventArgs
    {
        private readonly OcaInt16 m_setting;

        public OcaInt16 Setting
        {
            get { return m_setting; }
        }

        internal OcaInt16ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaInt16 setting, OcaPropertyChangeType changeType)
            :
            base(sessionID, context, emitterONo, changeType)
        {
            m_setting = setting;
        }
    }

    /// <summary>
    /// Same shape as the 16-bit args but with an OcaInt32 setting; it is the argument type of the
    /// 32-bit handler's SettingChanged event.
    /// </summary>
    public class OcaInt32ChangedEventArgs : PropertyChangedEventArgs
    {
        private readonly OcaInt32 m_setting;

        public OcaInt32 Setting
        {
            get { return m_setting; }
        }

        internal OcaInt32ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaInt32 setting, OcaPropertyChangeType changeType)
            :
            base(sessionID, context, emitterONo, changeType)
        {
            m_setting = setting;
        }
    }
}
