using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.Proxies.Workers.Actuators.Events;
using System;
using System.Collections.ObjectModel;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    /// <summary>
    /// Used to set and get the filter coefficients and operating sample rate.
    /// </summary>
    public class OcaFilterFIRProxy : OcaActuatorProxy
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public OcaFilterFIRProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Endpoint for the asynchronous SetCoefficients() method.
        /// </summary>
        public OcaStatus EndSetCoefficients(OcaUint32 handle)
        {
            // End methods pass only the session and the call handle, never the target object, so
            // the handle alone selects which pending call is finished. The native status byte is
            // cast to OcaStatus by value.
            return (OcaStatus)(byte)global::OcaNative.OcaFilterFIRProxyLibrary.EndSetCoefficients((UInt16)SessionID, (UInt32)handle);
        }

        /// <summary>
        /// Sets the operating sample rate.
        /// </summary>
        public OcaStatus SetSampleRate(OcaFrequency rate)
        {
            // TargetONo is read once into a local. Session and object numbers are narrowed to the
            // UInt16 and UInt32 the native library takes.
            OcaONo cTargetONo = TargetONo;
            return (OcaStatus)(byte)global::OcaNative.OcaFilterFIRProxyLibrary.SetSampleRate((UInt16)SessionID, (UInt32)cTargetONo, (float)rate);
        }

        /// <summary>
        /// Endpoint for the asynchronous SetSampleRate() method.
        /// </summary>
        public OcaStatus EndSetSampleRate(OcaUint32 handle)
        {
            return (OcaStatus)(byte)global::OcaNative.OcaFilterFIRProxyLibrary.EndSetSampleRate((UInt16)SessionID, (UInt32)handle);
        }
    }
}
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    /// <summary>
    /// To be raised when the emitter's Length property has changed.
    /// </summary>
    public class OcaFilterFIRLengthChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaUint16 m_length;

        /// <summary>
        /// The new length.
        /// </summary>
        public OcaUint16 Length
        {
            get
            {
                return m_length;
            }
        }

        /// <summary>
        /// The constructor is internal, so only this assembly creates these args. Subscribers can
        /// only read them.
        /// </summary>
        internal OcaFilterFIRLengthChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaUint16 length, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_length = length;
        }
    }

    /// <summary>
    /// To be raised when the emitter's Coefficients property has changed.
    /// </summary>
    public class OcaFilterFIRCoefficientsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        /// <summary>
        /// ReadOnlyCollection only blocks changes through this reference. It holds whatever list
        /// the converter produced.
        /// </summary>
        private ReadOnlyCollection<OcaFloat32> m_coefficients;

        /// <summary>
        /// The new coefficients.
        /// </summary>
        public ReadOnlyCollection<OcaFloat32> Coefficients
        {
            get
            {
                return m_coefficients;
            }
        }

        internal OcaFilterFIRCoefficientsChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaFloat32> coefficients, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_coefficients = coefficients;
        }
    }

    /// <summary>
    /// To be raised when the emitter's SampleRate property has changed.
    /// </summary>
    public class OcaFilterFIRSampleRateChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private OcaFrequency m_sampleRate;

        /// <summary>
        /// The new sample rate.
        /// </summary>
        public OcaFrequency SampleRate
        {
            get
            {
                return m_sampleRate;
            }
        }

        internal OcaFilterFIRSampleRateChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaFrequency sampleRate, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
        {
            m_sampleRate = sampleRate;
        }
    }
}
