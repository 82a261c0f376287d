/*
 * Event data for a 64-bit integer setting change: the read-only Setting, plus the fields held by
 * PropertyChangedEventArgs.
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

    public class OcaInt64ChangedEventArgs : PropertyChangedEventArgs
    {
        private readonly OcaInt64 m_setting;

        public OcaInt64 Setting
        {
            get { return m_setting; }
        }

        /// <summary>
        /// Internal, so only this assembly builds one; the base takes session, context, emitter and
        /// change type.
        /// </summary>
        internal OcaInt64ChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaInt64 setting, OcaPropertyChangeType changeType)
            :
            base(sessionID, context, emitterONo, changeType)
        {
            m_setting = setting;
        }
    }
}
