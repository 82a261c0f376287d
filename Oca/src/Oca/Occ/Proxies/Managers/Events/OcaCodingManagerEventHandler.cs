using Oca.Occ.DataTypes;
using System;
using System.Collections.Generic;

namespace Oca.Occ.Proxies.Managers.Events
{
    /// <summary>
    /// One argument type serves both the encoding and the decoding event. Which list changed is
    /// known only from the event that was raised.
    /// </summary>
    public class OcaCodingManagerAvailableSchemesChangedEventArgs : Proxies.Events.PropertyChangedEventArgs
    {
        /// <summary>
        /// This holds the converted map as given. It is neither copied nor wrapped read-only.
        /// </summary>
        private IDictionary<DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID, DataTypes.OcaString> m_schemes;

        /// <summary>
        /// OcaMap&lt;OcaMediaCodingSchemeID, OcaString&gt;: the value of the method parameter
        /// </summary>
        public IDictionary<DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID, DataTypes.OcaString> Schemes
        {
            get
            {
                // Every subscriber in one invocation gets the same args object, so a change one
                // handler makes to this dictionary is seen by the handlers after it.
                return m_schemes;
            }
        }

        internal OcaCodingManagerAvailableSchemesChangedEventArgs(DataTypes.Framework.OcaSessionID sessionID, DataTypes.OcaBlob context, DataTypes.Framework.OcaONo emitterONo, IDictionary<DataTypes.Network.MediaCoding.OcaMediaCodingSchemeID, DataTypes.OcaString> schemes, DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_schemes = schemes;
        }

    }

    public partial class OcaCodingManagerEventHandler : OcaManagerEventHandler
    {
        /// <summary>
        /// Set once DisposeManaged has run without throwing, so later explicit disposals skip
        /// DisposeUnmanaged.
        /// </summary>
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaCodingManagerProxy.EventHandler* m_native;

        /// <summary>
        /// Runs DisposeUnmanaged only on the first call. If DisposeUnmanaged throws, the flag stays
        /// false and the next call tries again.
        /// </summary>
        private void DisposeManaged()
        {
            if (!m_bDisposed)
            {
                DisposeUnmanaged();
            }
            m_bDisposed = true;
        }

        /// <summary>
        /// Event handler delegate for the PCO_AvailableEncodingSchemesChanged event.
        /// </summary>
        public event System.EventHandler<OcaCodingManagerAvailableSchemesChangedEventArgs> AvailableEncodingSchemesChanged;

        /// <summary>
        /// Event handler delegate for the PCO_AvailableDecodingSchemesChanged event.
        /// </summary>
        public event System.EventHandler<OcaCodingManagerAvailableSchemesChangedEventArgs> AvailableDecodingSchemesChanged;


        /// <summary>
        /// Gets the native object.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                // This is a plain pointer cast with no check, so a null m_native gives a null
                // OcaRoot*.
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }


        /// <summary>
        /// Called when this object's state has changed.
        /// </summary>
        /// <param name="sessionID">OCASessionID: the session ID on which the event handler was invoked</param>
        /// <param name="context">OcaBlob: the context of this EventResponse</param> 
        /// <param name="emitterONo">OcaONo: the ONo of the emitter of the event</param> 
        /// <param name="schemes">OcaMap&lt;OcaMediaCodingSchemeID, OcaString&gt;: the new value for the Schemes property</param>
        /// <param name="changeType">OcaPropertyChangeType: the type of change</param>
        protected unsafe void OnAvailableEncodingSchemesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaCodingManagerProxySchemesList* schemes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // The proxy's scheme list pointer is reinterpreted as a NativeMediaCodingSchemeMap*
            // and converted before the subscriber check, so the conversion runs on every notice.
            OcaCodingManagerAvailableSchemesChangedEventArgs e = new OcaCodingManagerAvailableSchemesChangedEventArgs((DataTypes.Framework.OcaSessionID)sessionID, (DataTypes.OcaBlob)context, (DataTypes.Framework.OcaONo)emitterONo, OcaMediaCodingSchemeMapConverter.ConvertNativeToManaged((global::OcaNative.NativeMediaCodingSchemeMap*)schemes), (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            // The delegate is copied to a local so that a concurrent unsubscribe cannot null it
            // between the check and the call.
            EventHandler<OcaCodingManagerAvailableSchemesChangedEventArgs> availableEncodingSchemesChanged = AvailableEncodingSchemesChanged;
            if(availableEncodingSchemesChanged != null)
            {
                availableEncodingSchemesChanged(this, e);
            }
        }

        /// <summary>
        /// Called when this object's state has changed.
        /// </summary>
        /// <param name="sessionID">OCASessionID: the session ID on which the event handler was invoked</param>
        /// <param name="context">OcaBlob: the context of this EventResponse</param> 
        /// <param name="emitterONo">OcaONo: the ONo of the emitter of the event</param> 
        /// <param name="schemes">OcaMap&lt;OcaMediaCodingSchemeID, OcaString&gt;: the new value for the Schemes property</param>
        /// <param name="changeType">OcaPropertyChangeType: the type of change</param>
        protected unsafe void OnAvailableDecodingSchemesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaCodingManagerProxySchemesList* schemes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // This has the same conversion as the encoding path. Only the event raised differs.
            OcaCodingManagerAvailableSchemesChangedEventArgs e = new OcaCodingManagerAvailableSchemesChangedEventArgs((DataTypes.Framework.OcaSessionID)sessionID, (DataTypes.OcaBlob)context, (DataTypes.Framework.OcaONo)emitterONo, OcaMediaCodingSchemeMapConverter.ConvertNativeToManaged((global::OcaNative.NativeMediaCodingSchemeMap*)schemes), (DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
            EventHandler<OcaCodingManagerAvailableSchemesChangedEventArgs> availableDecodingSchemesChanged = AvailableDecodingSchemesChanged;
            if(availableDecodingSchemesChanged != null)
            {
                availableDecodingSchemesChanged(this, e);
            }
        }
        /// <summary>
        /// These internal forwarders let code in this assembly reach the protected On methods, with
        /// the pointers passed through unchanged.
        /// </summary>
        internal unsafe void InternalOnAvailableEncodingSchemesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaCodingManagerProxySchemesList* schemes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnAvailableEncodingSchemesChanged(sessionID, context, emitterONo, schemes, changeType);
        }
        internal unsafe void InternalOnAvailableDecodingSchemesChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaCodingManagerProxySchemesList* schemes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnAvailableDecodingSchemesChanged(sessionID, context, emitterONo, schemes, changeType);
        }
        /// <summary>
        /// This attribute lets corrupted-state exceptions from native code reach this method.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Explicit disposal goes through DisposeManaged and its flag. The finalizer path calls
            // DisposeUnmanaged directly.
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                    // This return skips the finalizer branch. The finally block still calls
                    // base.Dispose(true) first.
                    return;
                }
                finally
                {
                    // This runs even if DisposeManaged throws, and the exception then continues to
                    // the caller.
                    base.Dispose(true);
                }
            }
            // Reached only when disposing is false.
            try
            {
                DisposeUnmanaged();
                return;
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
