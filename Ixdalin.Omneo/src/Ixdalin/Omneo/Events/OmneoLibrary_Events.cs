/*
 * Defines five event-argument types for property-change notifications, each extending
 * PropertyChangedEventArgs with one new property value. Every constructor passes the session ID,
 * context blob, emitter object number and change type to the base class, then stores its own
 * value. The value is exposed through a getter only, so it cannot change after construction. The
 * constructors are internal, so only code in this assembly can create these objects.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Ixdalin.Omneo.Events
{
    /// <summary>
    /// Carries the new OcaBoolean enabled state reported by the emitting object.
    /// </summary>
    public class OmneoSt2110EnabledEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so each instance reports the single value it was
        /// created with.
        /// </summary>
        private OcaBoolean m_enabled;
        public OcaBoolean St2110Enabled
        {
            get
            {
                return m_enabled;
            }
        }

        /// <summary>
        /// The base receives every argument except the new value, which this class keeps for
        /// itself.
        /// </summary>
        internal OmneoSt2110EnabledEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaBoolean enabled, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_enabled = enabled;
        }
    }

    /// <summary>
    /// Carries a 32-bit address prefix value from the change notification.
    /// </summary>
    public class OmneoSt2110AddressPrefixEventArgs : PropertyChangedEventArgs
    {
        private OcaUint32 m_addressPrefix;
        public OcaUint32 AddressPrefix
        {
            get
            {
                return m_addressPrefix;
            }
        }

        internal OmneoSt2110AddressPrefixEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint32 addressPrefix, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_addressPrefix = addressPrefix;
        }
    }

    /// <summary>
    /// Carries a 16-bit destination port value from the change notification.
    /// </summary>
    public class OmneoSt2110DestinationPortEventArgs : PropertyChangedEventArgs
    {
        private OcaUint16 m_destinationPort;
        public OcaUint16 DestinationPort
        {
            get
            {
                return m_destinationPort;
            }
        }

        internal OmneoSt2110DestinationPortEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint16 destinationPort, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_destinationPort = destinationPort;
        }
    }

    /// <summary>
    /// The payload is a 16-bit frames-per-packet count, exposed as FramesPerPacket.
    /// </summary>
    public class OmneoSt2110TransmitPacketTimeEventArgs : PropertyChangedEventArgs
    {
        private OcaUint16 m_framesPerPacket;
        public OcaUint16 FramesPerPacket
        {
            get
            {
                return m_framesPerPacket;
            }
        }

        internal OmneoSt2110TransmitPacketTimeEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint16 framesPerPacket, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_framesPerPacket = framesPerPacket;
        }
    }

    /// <summary>
    /// Carries a 32-bit receive latency value from the change notification, in whatever unit the
    /// emitter reports.
    /// </summary>
    public class OmneoSt2110ReceiveLatencyEventArgs : PropertyChangedEventArgs
    {
        private OcaUint32 m_receiveLatency;
        public OcaUint32 ReceiveLatency
        {
            get
            {
                return m_receiveLatency;
            }
        }

        internal OmneoSt2110ReceiveLatencyEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint32 receiveLatency, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_receiveLatency = receiveLatency;
        }
    }
}
