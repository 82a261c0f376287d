using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.Proxies.Workers.Actuators.Events;
using System;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    /// <summary>
    /// Used to set and get parameters for a parametric EQ filter.
    /// </summary>
    public class OcaFilterParametricProxy : OcaActuatorProxy
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public OcaFilterParametricProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Sets the frequency.
        /// </summary>
        public OcaStatus SetFrequency(OcaFrequency frequency)
        {
            // The target object number is read once and passed with the session ID, narrowed to
            // the native UInt16 and UInt32.
            OcaONo cTargetONo = TargetONo;
            // The native result byte is cast straight to OcaStatus, so the two must agree on every
            // status value.
            return (OcaStatus)(byte)global::OcaNative.OcaFilterParametricProxyLibrary.SetFrequency((UInt16)SessionID, (UInt32)cTargetONo, (float)frequency);
        }

        /// <summary>
        /// Partner method for SetFrequency() (asynchronous method).
        /// </summary>
        public OcaStatus EndSetFrequency(OcaUint32 handle)
        {
            // Only the session and handle reach the native library, so the handle must come from a
            // call on this same session.
            return (OcaStatus)(byte)global::OcaNative.OcaFilterParametricProxyLibrary.EndSetFrequency((UInt16)SessionID, (UInt32)handle);
        }

        /// <summary>
        /// Sets the filter shape.
        /// </summary>
        public OcaStatus SetShape(Oca.Occ.DataTypes.Worker.OcaParametricEQShape shape)
        {
            OcaONo cTargetONo = TargetONo;
            // The enum cast converts by numeric value, so the managed and native
            // OcaParametricEQShape must keep identical member values.
            return (OcaStatus)(byte)global::OcaNative.OcaFilterParametricProxyLibrary.SetShape((UInt16)SessionID, (UInt32)cTargetONo, (OcaParametricEQShape)shape);
        }

        /// <summary>
        /// Partner method for SetShape() (asynchronous method).
        /// </summary>
        public OcaStatus EndSetShape(OcaUint32 handle)
        {
            return (OcaStatus)(byte)global::OcaNative.OcaFilterParametricProxyLibrary.EndSetShape((UInt16)SessionID, (UInt32)handle);
        }

        /// <summary>
        /// Sets the Q.
        /// </summary>
        public OcaStatus SetQ(OcaFloat32 q)
        {
            OcaONo cTargetONo = TargetONo;
            // Q is passed as a plain float with no range check here, so any value, zero or
            // negative included, goes to the device as given.
            return (OcaStatus)(byte)global::OcaNative.OcaFilterParametricProxyLibrary.SetQ((UInt16)SessionID, (UInt32)cTargetONo, (float)q);
        }

        /// <summary>
        /// Partner method for SetQ() (asynchronous method).
        /// </summary>
        public OcaStatus EndSetQ(OcaUint32 handle)
        {
            return (OcaStatus)(byte)global::OcaNative.OcaFilterParametricProxyLibrary.EndSetQ((UInt16)SessionID, (UInt32)handle);
        }

        /// <summary>
        /// Sets the passband gain.
        /// </summary>
        public OcaStatus SetPassbandGain(OcaDB gain)
        {
            OcaONo cTargetONo = TargetONo;
            // The gain in OcaDB is sent as a raw float. This method does no limiting or unit
            // conversion.
            return (OcaStatus)(byte)global::OcaNative.OcaFilterParametricProxyLibrary.SetPassbandGain((UInt16)SessionID, (UInt32)cTargetONo, (float)gain);
        }

        /// <summary>
        /// Partner method for SetPassbandGain() (asynchronous method).
        /// </summary>
        public OcaStatus EndSetPassbandGain(OcaUint32 handle)
        {
            return (OcaStatus)(byte)global::OcaNative.OcaFilterParametricProxyLibrary.EndSetPassbandGain((UInt16)SessionID, (UInt32)handle);
        }
    }
}
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    /// <summary>
    /// To be raised when the emitter's Frequency property has changed.
    /// </summary>
    public class OcaFilterParametricFrequencyChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaFrequency m_frequency;

        /// <summary>
        /// The new frequency.
        /// </summary>
        public OcaFrequency Frequency
        {
            get
            {
                return m_frequency;
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates frequency-change args. Subscribers get a
        /// read-only value.
        /// </summary>
        internal OcaFilterParametricFrequencyChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaFrequency frequency, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_frequency = frequency;
        }
    }

    /// <summary>
    /// To be raised when the emitter's Shape property has changed.
    /// </summary>
    public class OcaFilterParametricShapeChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Worker.OcaParametricEQShape m_shape;

        /// <summary>
        /// The new shape.
        /// </summary>
        public Oca.Occ.DataTypes.Worker.OcaParametricEQShape Shape
        {
            get
            {
                return m_shape;
            }
        }

        /// <summary>
        /// The shape is stored as the managed enum. Consumers see exactly the value passed in by
        /// the creating code.
        /// </summary>
        internal OcaFilterParametricShapeChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaParametricEQShape shape, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_shape = shape;
        }
    }
}
