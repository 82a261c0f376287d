namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Library;
    using Oca.Occ.Proxies.Workers.Events;

    public partial class OcaBlockEventHandler : OcaWorkerEventHandler
    {
        /// <summary>
        /// This method is invoked when the MembersChanged event fires
        /// </summary>
        /// <param name="sessionID">Session ID of the subscriber Control Network that is bound to the OCA device executing this action method</param>
        /// <param name="context">Context BLOB that represents additional semantics to this event</param>
        /// <param name="emitterONo">Object Number of the event emitter</param>
        /// <param name="members">Members of the block</param>
        /// <param name="changeType">Change made to property that generated this event</param>
        protected unsafe void OnMembersChanged( UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockProxyObjectIdentificationList* members, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Convert pointer and primitive type parameters to CLS-compliant formats
            OcaSessionID               convertSessionID  = (OcaSessionID)sessionID;
            OcaBlob                    convertContext    = (OcaBlob)context;
            OcaONo                     convertEmitterONo = (OcaONo)emitterONo;
            // The native list is converted before the args are built, so subscribers get a managed
            // read-only collection, never the pointer. Below, changeType is narrowed to byte
            // before the cast to the managed enum, so only its low 8 bits carry across.
            ReadOnlyCollection<OcaObjectIdentification> convertMembers    = ObjectIdentificationMarshaller.ConvertNativeToManaged((global::OcaNative.NativeObjectIdentificationList2*)members);

            // Create event argument
            OcaBlockMembersChangedEventArgs e = new OcaBlockMembersChangedEventArgs(
                                                        convertSessionID,
                                                        convertContext,
                                                        convertEmitterONo,
                                                        convertMembers,
                                                        (OcaPropertyChangeType)(byte)changeType);

            // Fire event
            EventHandler<OcaBlockMembersChangedEventArgs> handler = MembersChanged;
            // The delegate was copied to a local first. A handler removed on another thread
            // between this check and the call cannot turn this into a null invocation.
            if (null != handler)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// Raised only from OnMembersChanged, after the native arguments have been converted.
        /// </summary>
        public event EventHandler<OcaBlockMembersChangedEventArgs> MembersChanged;

        /// <summary>
        /// This method is invoked when the SignalPathsChanged event fires
        /// </summary>
        /// <param name="sessionID">Session ID of the subscriber Control Network that is bound to the OCA device executing this action method</param>
        /// <param name="context">Context BLOB that represents additional semantics to this event</param>
        /// <param name="emitterONo">Object Number of the event emitter</param>
        /// <param name="signalPaths">Signal paths of the active, connected state of the Block</param>
        /// <param name="changeType">Change made to property that generated this event</param>
        protected unsafe void OnSignalPathsChanged( UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockProxySignalPathMap* signalPaths, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Convert pointer and primitive type parameters to CLS-compliant formats
            OcaSessionID                       convertSessionID  = (OcaSessionID)sessionID;
            OcaBlob                            convertContext    = (OcaBlob)context;
            OcaONo                             convertEmitterONo = (OcaONo)emitterONo;
            // The native map is converted to an IDictionary keyed by 16-bit index before any
            // subscriber sees it.
            IDictionary<OcaUint16, OcaSignalPath> convertSignalPaths = SignalPathMapConverter.ConvertNativeToManaged((global::OcaNative.NativeSignalPathMap*)signalPaths);

            // Create event argument
            OcaBlockSignalPathsChangedEventArgs e = new OcaBlockSignalPathsChangedEventArgs(
                                                        convertSessionID,
                                                        convertContext,
                                                        convertEmitterONo,
                                                        convertSignalPaths,
                                                        (OcaPropertyChangeType)(byte)changeType);

            // Fire event
            EventHandler<OcaBlockSignalPathsChangedEventArgs> handler = SignalPathsChanged;
            // Same local-copy pattern as MembersChanged: the null check and the call both use the
            // one captured delegate.
            if (null != handler)
            {
                handler(this, e);
            }
        }
        public event EventHandler<OcaBlockSignalPathsChangedEventArgs> SignalPathsChanged;

        /// <summary>
        /// This method is invoked when the MostRecentParamSetIdentifierChanged event fires
        /// </summary>
        /// <param name="sessionID">Session ID of the subscriber Control Network that is bound to the OCA device executing this action method</param>
        /// <param name="context">Context BLOB that represents additional semantics to this event</param>
        /// <param name="emitterONo">Object Number of the event emitter</param>
        /// <param name="identifier">Identifier of the volume most recently manipulated through this Block</param>
        /// <param name="changeType">Change made to property that generated this event</param>
        protected unsafe void OnMostRecentParamSetIdentifierChanged( UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaLibVolIdentifier* identifier, global::OcaNative.OcaPropertyChangeType changeType)
        {
            // Convert pointer and primitive type parameters to CLS-compliant formats
            OcaSessionID               convertSessionID  = (OcaSessionID)sessionID;
            OcaBlob                    convertContext    = (OcaBlob)context;
            OcaONo                     convertEmitterONo = (OcaONo)emitterONo;
            // The native identifier pointer is wrapped through the explicit conversion of
            // OcaLibVolIdentifier.
            OcaLibVolIdentifier        convertIdentifier = (OcaLibVolIdentifier)identifier;

            // Create event argument
            OcaBlockMostRecentParamSetIdentifierChangedEventArgs e = new OcaBlockMostRecentParamSetIdentifierChangedEventArgs(
                                                        convertSessionID,
                                                        convertContext,
                                                        convertEmitterONo,
                                                        convertIdentifier,
                                                        (OcaPropertyChangeType)(byte)changeType);

            // Fire event
            EventHandler<OcaBlockMostRecentParamSetIdentifierChangedEventArgs> handler = MostRecentParamSetIdentifierChanged;
            if (null != handler)
            {
                handler(this, e);
            }
        }
        public event EventHandler<OcaBlockMostRecentParamSetIdentifierChangedEventArgs> MostRecentParamSetIdentifierChanged;

        /// <summary>
        /// Exposes the native event-handler object to the base class as the common OcaRoot type.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*) m_native;
            }
        }

        /// <summary>
        /// Internal forwarders, so code elsewhere in this assembly can raise the three events
        /// through the protected On methods using native arguments.
        /// </summary>
        internal unsafe void InternalOnMembersChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockProxyObjectIdentificationList* members, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnMembersChanged(sessionID, context, emitterONo, members, changeType);
        }

        internal unsafe void InternalOnSignalPathsChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockProxySignalPathMap* signalPaths, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnSignalPathsChanged(sessionID, context, emitterONo, signalPaths, changeType);
        }

        internal unsafe void InternalOnMostRecentParamSetIdentifierChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaLibVolIdentifier* identifier, global::OcaNative.OcaPropertyChangeType changeType)
        {
            OnMostRecentParamSetIdentifierChanged(sessionID, context, emitterONo, identifier, changeType);
        }

        /// <summary>
        /// Tracks release on the explicit-disposal path only. The finalizer path neither reads nor
        /// sets it.
        /// </summary>
        private bool m_bDisposed = false;
        /// <summary>
        /// Lets this method's exception handling apply to corrupted-state exceptions raised by
        /// native code, which .NET 4.0 otherwise does not deliver to managed handlers.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On explicit disposal, the native object is released once through the flag-guarded
            // Dispose(). Base cleanup sits in finally so it runs even if the release throws.
            if (disposing)
            {
                try
                {
                    Dispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                // Finalizer path: release directly without consulting m_bDisposed, then let the
                // base class clean up.
                try
                {
                    ReleaseComObject();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Guarded by m_bDisposed, so repeated explicit disposal releases the native object only
        /// once.
        /// </summary>
        private void Dispose()
        {
            if (!m_bDisposed)
            {
                // Dispose of unmanaged resources
                ReleaseComObject();
            }

            // Note disposing has been done.
            m_bDisposed = true;
        }

        /// <summary>
        /// Native event-handler object. The Native property returns it cast to OcaRoot*.
        /// </summary>
        private unsafe global::OcaNative.OcaBlockProxy.EventHandler* m_native;
    }
}
