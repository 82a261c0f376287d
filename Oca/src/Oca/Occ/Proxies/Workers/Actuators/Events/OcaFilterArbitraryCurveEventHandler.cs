namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event arguments class for the 
    /// transferFunctionChanged 
    /// event 
    /// on an instance of the OcaFilterArbitraryCurve class.
    /// </summary>
    public class OcaFilterArbitraryCurveTransferFunctionChangedEventArgs : PropertyChangedEventArgs
    {
        
        /// <summary>
        /// Set only by the constructor and exposed without a setter, so every handler of one event
        /// sees the same value.
        /// </summary>
        private OcaTransferFunction m_transferFunction;
        
        /// <summary>
        /// The transferFunction value
        /// for the event.
        /// </summary>
        public OcaTransferFunction TransferFunction
        {
            get { return m_transferFunction; }
        }
        
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        /// <param name="sessionID">The ID of the session that the event was sent on.</param>
        /// <param name="context">The subscription context that the event was received under.</param>
        /// <param name="emitterONo">The ObjectNumber of the object that sent the event.</param>
        /// <param name="transferFunction">The new value of the property</param>
        /// <param name="changeType">Type of the change type.</param>
        internal OcaFilterArbitraryCurveTransferFunctionChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaTransferFunction transferFunction, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_transferFunction = transferFunction;
        }
    }
    
    /// <summary>
    /// Event arguments class for the 
    /// sampleRateChanged 
    /// event 
    /// on an instance of the OcaFilterArbitraryCurve class.
    /// </summary>
    public class OcaFilterArbitraryCurveSampleRateChangedEventArgs : PropertyChangedEventArgs
    {
        
        private OcaFrequency m_sampleRate;
        
        /// <summary>
        /// The sampleRate value
        /// for the event.
        /// </summary>
        public OcaFrequency SampleRate
        {
            get { return m_sampleRate; }
        }
        
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        /// <param name="sessionID">The ID of the session that the event was sent on.</param>
        /// <param name="context">The subscription context that the event was received under.</param>
        /// <param name="emitterONo">The ObjectNumber of the object that sent the event.</param>
        /// <param name="sampleRate">The new value of the property</param>
        /// <param name="changeType">Type of the change type.</param>
        internal OcaFilterArbitraryCurveSampleRateChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFrequency sampleRate, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_sampleRate = sampleRate;
        }
    }
    
    /// <summary>
    /// The Proxy Event Handler class for the OcaFilterArbitraryCurve class in the (OCP.1)
    /// </summary>
    public partial class OcaFilterArbitraryCurveEventHandler : OcaActuatorEventHandler
    {
        
        /// <summary>
        /// Occurs when the
        /// transferFunction 
        /// property changes on the remote object.
        /// </summary>
        public event EventHandler<OcaFilterArbitraryCurveTransferFunctionChangedEventArgs> TransferFunctionChanged;
        
        /// <summary>
        /// Signals an update to the transferFunction value.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The additional event arguments.</param>
        protected void raise_TransferFunctionChanged(object sender, OcaFilterArbitraryCurveTransferFunctionChangedEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the check and the call cannot cause a NullReferenceException.
            EventHandler<OcaFilterArbitraryCurveTransferFunctionChangedEventArgs> handler = TransferFunctionChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        
        /// <summary>
        /// Occurs when the
        /// sampleRate 
        /// property changes on the remote object.
        /// </summary>
        public event EventHandler<OcaFilterArbitraryCurveSampleRateChangedEventArgs> SampleRateChanged;
        
        /// <summary>
        /// Signals an update to the sampleRate value.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The additional event arguments.</param>
        protected void raise_SampleRateChanged(object sender, OcaFilterArbitraryCurveSampleRateChangedEventArgs e)
        {
            // Same local copy as above, for the same reason.
            EventHandler<OcaFilterArbitraryCurveSampleRateChangedEventArgs> handler = SampleRateChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        
        #region Helper methods
        /// <summary>
        /// Guards Destroy so that ReleaseNative runs at most once through that path.
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Pointer to the native event handler this object owns. It is released through
        /// ReleaseNative.
        /// </summary>
        private unsafe global::OcaNative.OcaFilterArbitraryCurveProxy.EventHandler* m_native;
        
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                
                // The base class sees the native handler only through this OcaRoot pointer.
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }

        /// <summary>
        /// Releases the native handler on the first call only. Later calls only set the flag again.
        /// </summary>
        private void Destroy()
        {
            if (!m_bDisposed)
            {
                ReleaseNative();
            }
            m_bDisposed = true;
        }
        #endregion
        
        #region Raisers
        /// <summary>
        /// Raiser for a native notification. The raw pointers are converted to managed types before
        /// any handler runs, and handlers receive only those managed types.
        /// </summary>
        protected unsafe void OnTransferFunctionChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTransferFunction* transferFunction, global::OcaNative.OcaPropertyChangeType changeType) {
            OcaSessionID _sessionID = (OcaSessionID)sessionID;
            // The subscriber list is read before conversion. A handler added while converting is
            // not called for this notification.
            EventHandler<OcaFilterArbitraryCurveTransferFunctionChangedEventArgs> _OnTransferFunctionChangedHandler = TransferFunctionChanged;
            OcaFilterArbitraryCurveTransferFunctionChangedEventArgs e = null;
            
            OcaTransferFunction oca_transferFunction = (OcaTransferFunction)transferFunction;
            OcaBlob oca_context = (OcaBlob)context;
                OcaONo oca_emitterONo = (OcaONo)emitterONo;
                // The args are built even when no handler is subscribed, so the conversion cost is
                // paid for every notification.
                e = new OcaFilterArbitraryCurveTransferFunctionChangedEventArgs(_sessionID, oca_context,oca_emitterONo, oca_transferFunction, (OcaPropertyChangeType)changeType);
            if (_OnTransferFunctionChangedHandler != null) {
                _OnTransferFunctionChangedHandler.Invoke(this, e);
            }
        }
        /// <summary>
        /// Unlike the transfer function, the sample rate arrives as a plain float and is wrapped in
        /// OcaFrequency.
        /// </summary>
        protected unsafe void OnSampleRateChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float sampleRate, global::OcaNative.OcaPropertyChangeType changeType) {
            OcaSessionID _sessionID = (OcaSessionID)sessionID;
            EventHandler<OcaFilterArbitraryCurveSampleRateChangedEventArgs> _OnSampleRateChangedHandler = SampleRateChanged;
            OcaFilterArbitraryCurveSampleRateChangedEventArgs e = null;
            
            OcaFrequency oca_sampleRate = (OcaFrequency)sampleRate;
            OcaBlob oca_context = (OcaBlob)context;
                OcaONo oca_emitterONo = (OcaONo)emitterONo;
                e = new OcaFilterArbitraryCurveSampleRateChangedEventArgs(_sessionID, oca_context,oca_emitterONo, oca_sampleRate, (OcaPropertyChangeType)changeType);
            if (_OnSampleRateChangedHandler != null) {
                _OnSampleRateChangedHandler.Invoke(this, e);
            }
        }
        #endregion
        
        #region Helper methods
        /// <summary>
        /// Internal entry points, so code in this assembly can reach the protected raisers without
        /// widening their access.
        /// </summary>
        internal unsafe void InternalOnTransferFunctionChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaTransferFunction* transferFunction, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnTransferFunctionChanged(sessionID, context, emitterONo, transferFunction, changeType);
        }
        internal unsafe void InternalOnSampleRateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float sampleRate, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSampleRateChanged(sessionID, context, emitterONo, sampleRate, changeType);
        }
        
        /// <summary>
        /// Under .NET 4 this attribute lets the method handle corrupted-state exceptions that may
        /// come from the native release. Without it, those exceptions bypass its handlers.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // On the dispose path, Destroy checks and sets the disposed flag. On the finalizer
            // path, ReleaseNative is called directly and the flag is neither read nor set.
            if (disposing)
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    // Runs even if Destroy throws, so the base class is always disposed.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseNative();
                }
                finally
                {
                    // Runs even if the native release throws during finalization.
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }
}
