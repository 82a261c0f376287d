/*
 * Wraps native calls and native change notifications for two remote objects, an extended delay
 * actuator and a dynamics curve actuator, in managed proxy and event-handler classes. The proxies
 * pass each Set and EndSet request to NativeMethods with the session ID and target object number
 * narrowed to raw integers, and return the native result as OcaStatus. The event handlers receive
 * native callbacks through internal forwarding methods. They convert the raw numbers and pointers
 * into managed types, wrap them in event-args objects and raise public events. Each handler
 * exposes its native handler pointer to its base class through the Native override, and releases
 * native resources in Dispose, with a flag that stops the explicit-dispose path from releasing
 * twice.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    public partial class OcaDelayExtendedProxy : OcaDelayProxy
    {
        /// <summary>
        /// Passes the session and object number to the base proxy, which exposes them as SessionID
        /// and TargetONo for the native calls below.
        /// </summary>
        public OcaDelayExtendedProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo) { }

        /// <summary>
        /// Sends a new delay value to the object named by TargetONo within this session and returns
        /// the native status converted to OcaStatus; the unsafe modifier allows the pointer-based
        /// interop surface even though no pointer is declared here.
        /// </summary>
        public unsafe OcaStatus SetDelayValue(OcaDelayValue value)
        {
            // Rejects a null value before any native call, so the native layer is never handed a
            // missing delay value; callers get ArgumentNullException naming the parameter.
            if(null == value)
            {
                throw new ArgumentNullException("value");
            }
            OcaStatus retVal;
            // The session ID is narrowed to UInt16 and the object number to UInt32 to match the
            // native signature, while the value is handed over as the managed object.
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaSetDelayValue(((UInt16)this.SessionID), ((UInt32)this.TargetONo), value);
            // Keeps value reachable until the native call has returned, so the garbage collector
            // cannot collect or finalize it while native code might still be reading it; moving
            // this line above the call would reopen that window.
            GC.KeepAlive(value);
            return retVal;
        }

        /// <summary>
        /// Completes a set operation identified by handle and returns the native status; unlike
        /// SetDelayValue it sends no TargetONo, so the session and handle alone name the operation.
        /// </summary>
        public OcaStatus EndSetDelayValue(OcaUint32 handle)
        {
            OcaStatus retVal;
            // The handle is cast to UInt32 for the native parameter, and the session ID goes
            // through the same UInt16 narrowing as in the setter.
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaEndSetDelayValue(((UInt16)this.SessionID), ((UInt32)handle));
            return retVal;
        }
    }
}

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    /// <summary>
    /// Event data for a delay-value change: carries the new OcaDelayValue alongside the session,
    /// context, emitter object number and change type kept by the base event-args class.
    /// </summary>
    public class OcaDelayValueChangedEventArgs : Proxies.Events.PropertyChangedEventArgs
    {
        /// <summary>
        /// Assigned once in the constructor and exposed through a getter only, so no subscriber can
        /// replace the value that later subscribers of the same event see.
        /// </summary>
        private OcaDelayValue m_delayValue;
        public OcaDelayValue DelayValue
        {
            get
            {
                return m_delayValue;
            }
        }
        /// <summary>
        /// Internal so that these arguments are built inside this assembly; the base constructor
        /// stores the shared fields and this one keeps only the delay value.
        /// </summary>
        internal OcaDelayValueChangedEventArgs ( OcaSessionID sessionID ,
                                                 OcaBlob context ,
                                                 OcaONo emitterONo ,
                                                 OcaDelayValue value ,
                                                 OcaPropertyChangeType changeType ) : base ( sessionID , context , emitterONo , changeType )
        {
            m_delayValue = value;
        }
    }

    public partial class OcaDelayExtendedEventHandler : OcaDelayEventHandler
    {
        /// <summary>
        /// Pointer to the native event-handler object for the extended delay proxy; it is the
        /// native state of this class and reaches the base class through Native.
        /// </summary>
        private unsafe global::OcaNative.OcaDelayExtendedProxy.EventHandler* m_native;

        /// <summary>
        /// Gives the base handler the native object as its common root type; the cast only
        /// reinterprets the pointer, so whatever m_native holds, including null, is passed through
        /// unchanged.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }
        /// <summary>
        /// Turns raw native callback arguments into managed types, packs them into
        /// OcaDelayValueChangedEventArgs and raises DelayValueChanged; the conversions and the args
        /// object are built before the subscriber check, so they run even when nobody listens.
        /// </summary>
        protected unsafe void  OnDelayValueChanged ( UInt16 sessionID               , 
                                                    global::OcaNative.OcaBlob* context                , 
                                                    UInt32 emitterONo               , 
                                                    global::OcaNative.OcaDelayValue* value            ,
                                                    OcaPropertyChangeType changeType )
        {
            OcaSessionID sessionID_conversion;
            EventHandler<OcaDelayValueChangedEventArgs> __DelayValueChanged;
            OcaDelayValueChangedEventArgs ___DelayValueChangedEventArgs;
            OcaDelayValue value_conversion;
            OcaONo emitterONo_conversion;
            OcaBlob context_conversion;
            emitterONo_conversion = (OcaONo)emitterONo;
            // The native delay-value pointer becomes a managed OcaDelayValue through that type's
            // explicit cast; the context pointer is likewise cast to OcaBlob just below.
            value_conversion = (OcaDelayValue)value;
            context_conversion = (OcaBlob)context;
            sessionID_conversion = (OcaSessionID)sessionID;
            ___DelayValueChangedEventArgs = new OcaDelayValueChangedEventArgs(sessionID_conversion, context_conversion, emitterONo_conversion, value_conversion, (OcaPropertyChangeType)changeType);
            // Copies the event delegate to a local before testing it, so a subscriber removed on
            // another thread between the check and the call cannot cause a NullReferenceException;
            // with no subscribers the local is null and nothing is raised.
            __DelayValueChanged = DelayValueChanged;
            if(null != __DelayValueChanged)
            {
                // Subscribers run synchronously on the thread that delivered the callback, with
                // this handler as sender.
                __DelayValueChanged(this, ___DelayValueChangedEventArgs);
            }
        }
        /// <summary>
        /// Internal entry point that forwards its arguments unchanged to the protected
        /// OnDelayValueChanged, so code in this assembly can deliver native notifications while
        /// subclasses can call the protected method directly.
        /// </summary>
        internal unsafe void  InternalOnDelayValueChanged ( UInt16 sessionID              , 
                                                            global::OcaNative.OcaBlob* context              , 
                                                            UInt32 emitterONo             , 
                                                            global::OcaNative.OcaDelayValue* value          ,
                                                            OcaPropertyChangeType changeType )
        {
            OnDelayValueChanged( sessionID , context , emitterONo , value , changeType );
        }

        /// <summary>
        /// Raised from OnDelayValueChanged once for each notification that reaches this handler and
        /// finds subscribers.
        /// </summary>
        public event EventHandler<OcaDelayValueChangedEventArgs> DelayValueChanged;
        /// <summary>
        /// Marks that the explicit-dispose path has already released native resources, so a later
        /// Dispose(true) skips the release.
        /// </summary>
        private bool m_bDisposed = false;

        /// <summary>
        /// Releases native resources the first time it runs, then sets the flag; later calls only
        /// set it again. Example: calling Dispose(true) twice runs unmanagedReleaseResources once.
        /// </summary>
        private void managedReleaseResources ( )
        {
            if(false == m_bDisposed)
            {
                unmanagedReleaseResources();
            }

            m_bDisposed = true;
        }
        /// <summary>
        /// Overrides the Dispose method to release our managed and unmanaged resources
        /// </summary>
        /// <param name="bManagedResourceToBeReleased">boolean specifying whether to release managed resources as well as 
        /// unmanaged resources</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose ( [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bManagedResourceToBeReleased )
        {
            // True takes the flag-guarded managed path; false calls unmanagedReleaseResources
            // directly without consulting m_bDisposed.
            if(bManagedResourceToBeReleased)
            {
                // The finally block makes base.Dispose run even when this class's release throws,
                // so the base class still gets to release its part.
                try
                {
                    managedReleaseResources();
                }
                finally
                {
                    // release any unmanaged resources as part of managed dispose here by calling the base class dispose
                    base.Dispose(bManagedResourceToBeReleased);
                }
            }
            else
            {
                try
                {
                    // explicit dispose called on managed resources only if bManagedResourceToBeReleased is true
                    // release any unmanaged resources directly here
                    unmanagedReleaseResources();
                }
                finally
                {
                    // release any unmanaged resources as part of managed dispose here by calling the base class dispose
                    base.Dispose(bManagedResourceToBeReleased);
                }
            }
        }
    }
}

namespace Oca.Occ.Proxies.Workers.Actuators
{
    public partial class OcaDynamicsCurveProxy : OcaActuatorProxy
    {
        /// <summary>
        /// Hands session and target object number to OcaActuatorProxy; each call in this class
        /// reads them back as SessionID and TargetONo.
        /// </summary>
        public OcaDynamicsCurveProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo) { }

        /// <summary>
        /// Asks the target object to use n curve segments and returns the native status; n is cast
        /// to Byte, so values are 0 to 255, e.g. n = 3 reaches native code as the byte 3.
        /// </summary>
        public OcaStatus SetNSegments(OcaUint8 n)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveSetNSegments(((UInt16)this.SessionID), ((UInt32)this.TargetONo), ((Byte)n));
            return retVal;
        }

        /// <summary>
        /// Finishes a segment-count set identified by handle; like the other End methods here it
        /// sends the session and handle but no TargetONo.
        /// </summary>
        public OcaStatus EndSetNSegments(OcaUint32 handle)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveEndSetNSegments(((UInt16)this.SessionID), ((UInt32)handle));
            return retVal;
        }

        /// <summary>
        /// Completes the threshold set identified by handle and returns the native status; no
        /// threshold values pass through this call.
        /// </summary>
        public OcaStatus EndSetThreshold(OcaUint32 handle)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveEndSetThreshold(((UInt16)this.SessionID), ((UInt32)handle));
            return retVal;
        }

        /// <summary>
        /// Completes the slope set identified by handle; as with the threshold, only the session
        /// and handle go to native code.
        /// </summary>
        public OcaStatus EndSetSlope(OcaUint32 handle)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveEndSetSlope(((UInt16)this.SessionID), ((UInt32)handle));
            return retVal;
        }

        /// <summary>
        /// Completes the knee-parameter set identified by handle, following the same
        /// session-plus-handle pattern as the other End methods.
        /// </summary>
        public OcaStatus EndSetKneeParameter(OcaUint32 handle)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveEndSetKneeParameter(((UInt16)this.SessionID), ((UInt32)handle));
            return retVal;
        }

        /// <summary>
        /// Sends a new dynamic gain ceiling, cast from OcaDB to Single for the native call, to the
        /// object named by TargetONo and returns the native status.
        /// </summary>
        public OcaStatus SetDynamicGainCeiling(OcaDB limit)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveSetDynamicGainCeiling(((UInt16)this.SessionID), ((UInt32)this.TargetONo), ((Single)limit));
            return retVal;
        }

        /// <summary>
        /// Completes the ceiling set identified by handle; the limit value is not sent again.
        /// </summary>
        public OcaStatus EndSetDynamicGainCeiling(OcaUint32 handle)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveEndSetDynamicGainCeiling(((UInt16)this.SessionID), ((UInt32)handle));
            return retVal;
        }

        /// <summary>
        /// Sends a new dynamic gain floor using the same Single conversion as the ceiling setter
        /// and returns the native status.
        /// </summary>
        public OcaStatus SetDynamicGainFloor(OcaDB limit)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveSetDynamicGainFloor(((UInt16)this.SessionID), ((UInt32)this.TargetONo), ((Single)limit));
            return retVal;
        }

        /// <summary>
        /// Completes the floor set identified by handle, mirroring EndSetDynamicGainCeiling.
        /// </summary>
        public OcaStatus EndSetDynamicGainFloor(OcaUint32 handle)
        {
            OcaStatus retVal;
            retVal = (OcaStatus)global::OcaNative.NativeMethods.ocaDynamicsCurveEndSetDynamicGainFloor(((UInt16)this.SessionID), ((UInt32)handle));
            return retVal;
        }
    }
}

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    /// <summary>
    /// Event data for a change in segment count, holding the new count as OcaUint8 next to the
    /// common fields from the base class.
    /// </summary>
    public class OcaDynamicsCurveNSegmentsChangedEventArgs : Proxies.Events.PropertyChangedEventArgs
    {
        private OcaUint8 m_n;
        public OcaUint8 NSegments
        {
            get
            {
                return m_n;
            }
        }
        /// <summary>
        /// Internal constructor: the base stores session, context, emitter and change type, and
        /// this one keeps the count.
        /// </summary>
        internal OcaDynamicsCurveNSegmentsChangedEventArgs ( OcaSessionID sessionID         ,
                                                             OcaBlob context               ,
                                                             OcaONo emitterONo             ,
                                                             OcaUint8 n                    ,
                                                             OcaPropertyChangeType changeType ) : base ( sessionID , context , emitterONo , changeType )
        {
            m_n = n;
        }
    }

    /// <summary>
    /// Event data for a threshold change; the thresholds arrive as a read-only list of OcaDBr built
    /// from the native list.
    /// </summary>
    public class OcaDynamicsCurveThresholdChangedEventArgs : Proxies.Events.PropertyChangedEventArgs
    {
        /// <summary>
        /// A ReadOnlyCollection prevents subscribers from adding, removing or replacing entries
        /// seen by later subscribers of the same event.
        /// </summary>
        private ReadOnlyCollection<OcaDBr> m_threshold;
        public ReadOnlyCollection<OcaDBr> Threshold
        {
            get
            {
                return m_threshold;
            }
        }
        internal OcaDynamicsCurveThresholdChangedEventArgs ( OcaSessionID sessionID                ,
                                                             OcaBlob context                      ,
                                                             OcaONo emitterONo                    ,
                                                             ReadOnlyCollection<OcaDBr> threshold ,
                                                             OcaPropertyChangeType changeType ) : base ( sessionID , context , emitterONo , changeType )
        {
            m_threshold = threshold;
        }
    }

    /// <summary>
    /// Event data for a slope change, holding the slopes as a read-only list of OcaFloat32.
    /// </summary>
    public class OcaDynamicsCurveSlopeChangedEventArgs : Proxies.Events.PropertyChangedEventArgs
    {
        private ReadOnlyCollection<OcaFloat32> m_slope;
        public ReadOnlyCollection<OcaFloat32> Slope
        {
            get
            {
                return m_slope;
            }
        }
        internal OcaDynamicsCurveSlopeChangedEventArgs ( OcaSessionID sessionID          ,
                                                         OcaBlob context                 ,
                                                         OcaONo emitterONo               ,
                                                         ReadOnlyCollection<OcaFloat32> slope ,
                                                         OcaPropertyChangeType changeType ) : base ( sessionID , context , emitterONo , changeType )
        {
            m_slope = slope;
        }
    }

    /// <summary>
    /// Event data for a knee-parameter change, holding the parameters as a read-only list of
    /// OcaFloat32.
    /// </summary>
    public class OcaDynamicsCurveKneeParameterChangedEventArgs : Proxies.Events.PropertyChangedEventArgs
    {
        private ReadOnlyCollection<OcaFloat32> m_kneeParameter;
        public ReadOnlyCollection<OcaFloat32> KneeParameter
        {
            get
            {
                return m_kneeParameter;
            }
        }
        internal OcaDynamicsCurveKneeParameterChangedEventArgs ( OcaSessionID sessionID              ,
                                                                OcaBlob context                     ,
                                                                OcaONo emitterONo                   ,
                                                                ReadOnlyCollection<OcaFloat32> parameter ,
                                                                OcaPropertyChangeType changeType ) : base ( sessionID , context , emitterONo , changeType )
        {
            m_kneeParameter = parameter;
        }
    }

    /// <summary>
    /// Shared by the floor and the ceiling events; the args do not record which limit changed, so
    /// subscribers tell them apart by the event they subscribed to.
    /// </summary>
    public class OcaDynamicsCurveDynamicGainLimitChangedEventArgs : Proxies.Events.PropertyChangedEventArgs
    {
        private OcaDB m_limit;
        public OcaDB Limit
        {
            get
            {
                return m_limit;
            }
        }
        internal OcaDynamicsCurveDynamicGainLimitChangedEventArgs ( OcaSessionID sessionID  ,
                                                                   OcaBlob context         ,
                                                                   OcaONo emitterONo       ,
                                                                   OcaDB limit             ,
                                                                   OcaPropertyChangeType changeType ) : base ( sessionID , context , emitterONo , changeType )
        {
            m_limit = limit;
        }
    }

    public partial class OcaDynamicsCurveEventHandler : OcaActuatorEventHandler
    {
        /// <summary>
        /// Pointer to the native event-handler object for the dynamics curve proxy, surfaced to the
        /// base class through Native.
        /// </summary>
        private unsafe global::OcaNative.OcaDynamicsCurveProxy.EventHandler* m_native;

        /// <summary>
        /// Up-casts the handler pointer to the common native root type for the base class, passing
        /// its value through unchanged.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)m_native;
            }
        }
        /// <summary>
        /// Converts a native segment-count notification into
        /// OcaDynamicsCurveNSegmentsChangedEventArgs and raises NSegmentsChanged when it has
        /// subscribers.
        /// </summary>
        protected unsafe void  OnNSegmentsChanged ( UInt16 sessionID      , 
                                                    global::OcaNative.OcaBlob* context      , 
                                                    UInt32 emitterONo     , 
                                                    Byte n                ,
                                                    OcaPropertyChangeType changeType )
        {
            OcaSessionID sessionID_conversion;
            EventHandler<OcaDynamicsCurveNSegmentsChangedEventArgs> __NSegmentsChanged;
            OcaDynamicsCurveNSegmentsChangedEventArgs ___NSegmentsChangedEventArgs;
            OcaUint8 n_conversion;
            OcaONo emitterONo_conversion;
            OcaBlob context_conversion;
            emitterONo_conversion = (OcaONo)emitterONo;
            // The raw byte becomes an OcaUint8, e.g. 4 stays 4, since both hold 0 to 255.
            n_conversion = (OcaUint8)n;
            context_conversion = (OcaBlob)context;
            sessionID_conversion = (OcaSessionID)sessionID;
            ___NSegmentsChangedEventArgs = new OcaDynamicsCurveNSegmentsChangedEventArgs(sessionID_conversion, context_conversion, emitterONo_conversion, n_conversion, (OcaPropertyChangeType)changeType);
            // Same copy-then-check pattern as the delay handler, so a subscriber removed on
            // another thread cannot cause a null call.
            __NSegmentsChanged = NSegmentsChanged;
            if(null != __NSegmentsChanged)
            {
                __NSegmentsChanged(this, ___NSegmentsChangedEventArgs);
            }
        }
        /// <summary>
        /// Converts a native threshold list into a managed read-only collection and raises
        /// ThresholdChanged.
        /// </summary>
        protected unsafe void  OnThresholdChanged ( UInt16 sessionID              , 
                                                   global::OcaNative.OcaBlob* context              , 
                                                   UInt32 emitterONo             , 
                                                   global::OcaNative.OcaDynamicsCurveProxyDBrList* threshold ,
                                                   OcaPropertyChangeType changeType )
        {
            OcaSessionID sessionID_conversion;
            EventHandler<OcaDynamicsCurveThresholdChangedEventArgs> __ThresholdChanged;
            OcaDynamicsCurveThresholdChangedEventArgs ___ThresholdChangedEventArgs;
            ReadOnlyCollection<OcaDBr> threshold_conversion;
            OcaONo emitterONo_conversion;
            OcaBlob context_conversion;
            emitterONo_conversion = (OcaONo)emitterONo;
            // The proxy-specific list pointer is reinterpreted as the generic NativeDBrList
            // pointer so the shared DBrListConverter can read it; this requires both native types
            // to share a layout.
            threshold_conversion = DBrListConverter.ConvertNativeToManaged((global::OcaNative.NativeDBrList*)threshold);
            context_conversion = (OcaBlob)context;
            sessionID_conversion = (OcaSessionID)sessionID;
            ___ThresholdChangedEventArgs = new OcaDynamicsCurveThresholdChangedEventArgs(sessionID_conversion, context_conversion, emitterONo_conversion, threshold_conversion, (OcaPropertyChangeType)changeType);
            __ThresholdChanged = ThresholdChanged;
            if(null != __ThresholdChanged)
            {
                __ThresholdChanged(this, ___ThresholdChangedEventArgs);
            }
        }
        /// <summary>
        /// Converts a native slope list into a managed read-only collection and raises
        /// SlopeChanged.
        /// </summary>
        protected unsafe void  OnSlopeChanged ( UInt16 sessionID           , 
                                               global::OcaNative.OcaBlob* context           , 
                                               UInt32 emitterONo          , 
                                               global::OcaNative.OcaDynamicsCurveProxyFloat32List* slope ,
                                               OcaPropertyChangeType changeType )
        {
            OcaSessionID sessionID_conversion;
            EventHandler<OcaDynamicsCurveSlopeChangedEventArgs> __SlopeChanged;
            OcaDynamicsCurveSlopeChangedEventArgs ___SlopeChangedEventArgs;
            ReadOnlyCollection<OcaFloat32> slope_conversion;
            OcaONo emitterONo_conversion;
            OcaBlob context_conversion;
            emitterONo_conversion = (OcaONo)emitterONo;
            // Slope uses the generic Float32ListConverter after the same pointer reinterpretation
            // as the threshold list.
            slope_conversion = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)slope);
            context_conversion = (OcaBlob)context;
            sessionID_conversion = (OcaSessionID)sessionID;
            ___SlopeChangedEventArgs = new OcaDynamicsCurveSlopeChangedEventArgs(sessionID_conversion, context_conversion, emitterONo_conversion, slope_conversion, (OcaPropertyChangeType)changeType);
            __SlopeChanged = SlopeChanged;
            if(null != __SlopeChanged)
            {
                __SlopeChanged(this, ___SlopeChangedEventArgs);
            }
        }
        /// <summary>
        /// Converts a native knee-parameter list into a managed read-only collection and raises
        /// KneeParameterChanged.
        /// </summary>
        protected unsafe void  OnKneeParameterChanged ( UInt16 sessionID            , 
                                                       global::OcaNative.OcaBlob* context            , 
                                                       UInt32 emitterONo           , 
                                                       global::OcaNative.OcaDynamicsCurveProxyFloat32List* parameter ,
                                                       OcaPropertyChangeType changeType )
        {
            OcaSessionID sessionID_conversion;
            EventHandler<OcaDynamicsCurveKneeParameterChangedEventArgs> __KneeParameterChanged;
            OcaDynamicsCurveKneeParameterChangedEventArgs ___KneeParameterChangedEventArgs;
            ReadOnlyCollection<OcaFloat32> parameter_conversion;
            OcaONo emitterONo_conversion;
            OcaBlob context_conversion;
            emitterONo_conversion = (OcaONo)emitterONo;
            // Uses the same converter as the slope handler, since both native lists carry 32-bit
            // floats.
            parameter_conversion = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)parameter);
            context_conversion = (OcaBlob)context;
            sessionID_conversion = (OcaSessionID)sessionID;
            ___KneeParameterChangedEventArgs = new OcaDynamicsCurveKneeParameterChangedEventArgs(sessionID_conversion, context_conversion, emitterONo_conversion, parameter_conversion, (OcaPropertyChangeType)changeType);
            __KneeParameterChanged = KneeParameterChanged;
            if(null != __KneeParameterChanged)
            {
                __KneeParameterChanged(this, ___KneeParameterChangedEventArgs);
            }
        }
        /// <summary>
        /// Wraps a raw float floor limit as OcaDB in the shared limit args and raises
        /// DynamicGainFloorChanged.
        /// </summary>
        protected unsafe void  OnDynamicGainFloorChanged ( UInt16 sessionID    , 
                                                          global::OcaNative.OcaBlob* context    , 
                                                          UInt32 emitterONo   , 
                                                          float limit         ,
                                                          OcaPropertyChangeType changeType )
        {
            OcaSessionID sessionID_conversion;
            EventHandler<OcaDynamicsCurveDynamicGainLimitChangedEventArgs> __DynamicGainFloorChanged;
            OcaDynamicsCurveDynamicGainLimitChangedEventArgs ___DynamicGainFloorChangedEventArgs;
            OcaDB limit_conversion;
            OcaONo emitterONo_conversion;
            OcaBlob context_conversion;
            emitterONo_conversion = (OcaONo)emitterONo;
            limit_conversion = (OcaDB)limit;
            context_conversion = (OcaBlob)context;
            sessionID_conversion = (OcaSessionID)sessionID;
            ___DynamicGainFloorChangedEventArgs = new OcaDynamicsCurveDynamicGainLimitChangedEventArgs(sessionID_conversion, context_conversion, emitterONo_conversion, limit_conversion, (OcaPropertyChangeType)changeType);
            // Although the args type is shared with the ceiling, this reads and raises only the
            // floor event.
            __DynamicGainFloorChanged = DynamicGainFloorChanged;
            if(null != __DynamicGainFloorChanged)
            {
                __DynamicGainFloorChanged(this, ___DynamicGainFloorChangedEventArgs);
            }
        }
        /// <summary>
        /// Wraps a raw float ceiling limit as OcaDB in the shared limit args and raises
        /// DynamicGainCeilingChanged.
        /// </summary>
        protected unsafe void  OnDynamicGainCeilingChanged ( UInt16 sessionID   , 
                                                            global::OcaNative.OcaBlob* context   , 
                                                            UInt32 emitterONo  , 
                                                            float limit        ,
                                                            OcaPropertyChangeType changeType )
        {
            OcaSessionID sessionID_conversion;
            EventHandler<OcaDynamicsCurveDynamicGainLimitChangedEventArgs> __DynamicGainCeilingChanged;
            OcaDynamicsCurveDynamicGainLimitChangedEventArgs ___DynamicGainCeilingChangedEventArgs;
            OcaDB limit_conversion;
            OcaONo emitterONo_conversion;
            OcaBlob context_conversion;
            emitterONo_conversion = (OcaONo)emitterONo;
            limit_conversion = (OcaDB)limit;
            context_conversion = (OcaBlob)context;
            sessionID_conversion = (OcaSessionID)sessionID;
            ___DynamicGainCeilingChangedEventArgs = new OcaDynamicsCurveDynamicGainLimitChangedEventArgs(sessionID_conversion, context_conversion, emitterONo_conversion, limit_conversion, (OcaPropertyChangeType)changeType);
            // Only the ceiling event is copied and raised here, so floor subscribers are not
            // called for a ceiling change.
            __DynamicGainCeilingChanged = DynamicGainCeilingChanged;
            if(null != __DynamicGainCeilingChanged)
            {
                __DynamicGainCeilingChanged(this, ___DynamicGainCeilingChangedEventArgs);
            }
        }
        /// <summary>
        /// Internal entry point for segment-count callbacks; each Internal method below forwards
        /// its arguments unchanged to the matching protected On method.
        /// </summary>
        internal unsafe void  InternalOnNSegmentsChanged ( UInt16 sessionID      , 
                                                         global::OcaNative.OcaBlob* context      , 
                                                         UInt32 emitterONo     , 
                                                         Byte n                ,
                                                         OcaPropertyChangeType changeType )
        {
            OnNSegmentsChanged( sessionID , context , emitterONo , n , changeType );
        }
        /// <summary>
        /// Forwards threshold callbacks, passing the native list pointer on for conversion in
        /// OnThresholdChanged.
        /// </summary>
        internal unsafe void  InternalOnThresholdChanged ( UInt16 sessionID              , 
                                                          global::OcaNative.OcaBlob* context              , 
                                                          UInt32 emitterONo             , 
                                                          global::OcaNative.OcaDynamicsCurveProxyDBrList* threshold ,
                                                          OcaPropertyChangeType changeType )
        {
            OnThresholdChanged( sessionID , context , emitterONo , threshold , changeType );
        }
        /// <summary>
        /// Forwards slope callbacks, leaving list conversion to OnSlopeChanged.
        /// </summary>
        internal unsafe void  InternalOnSlopeChanged ( UInt16 sessionID           , 
                                                      global::OcaNative.OcaBlob* context           , 
                                                      UInt32 emitterONo          , 
                                                      global::OcaNative.OcaDynamicsCurveProxyFloat32List* slope ,
                                                      OcaPropertyChangeType changeType )
        {
            OnSlopeChanged( sessionID , context , emitterONo , slope , changeType );
        }
        /// <summary>
        /// Forwards knee-parameter callbacks to OnKneeParameterChanged.
        /// </summary>
        internal unsafe void  InternalOnKneeParameterChanged ( UInt16 sessionID            , 
                                                              global::OcaNative.OcaBlob* context            , 
                                                              UInt32 emitterONo           , 
                                                              global::OcaNative.OcaDynamicsCurveProxyFloat32List* parameter ,
                                                              OcaPropertyChangeType changeType )
        {
            OnKneeParameterChanged( sessionID , context , emitterONo , parameter , changeType );
        }
        /// <summary>
        /// Forwards floor callbacks; the limit stays a raw float until OnDynamicGainFloorChanged
        /// casts it.
        /// </summary>
        internal unsafe void  InternalOnDynamicGainFloorChanged ( UInt16 sessionID    , 
                                                                 global::OcaNative.OcaBlob* context    , 
                                                                 UInt32 emitterONo   , 
                                                                 float limit         ,
                                                                 OcaPropertyChangeType changeType )
        {
            OnDynamicGainFloorChanged( sessionID , context , emitterONo , limit , changeType );
        }
        /// <summary>
        /// Forwards ceiling callbacks to OnDynamicGainCeilingChanged.
        /// </summary>
        internal unsafe void  InternalOnDynamicGainCeilingChanged ( UInt16 sessionID   , 
                                                                  global::OcaNative.OcaBlob* context   , 
                                                                  UInt32 emitterONo  , 
                                                                  float limit        ,
                                                                  OcaPropertyChangeType changeType )
        {
            OnDynamicGainCeilingChanged( sessionID , context , emitterONo , limit , changeType );
        }

        /// <summary>
        /// Each event is raised from its matching On method once per notification that finds
        /// subscribers.
        /// </summary>
        public event EventHandler<OcaDynamicsCurveNSegmentsChangedEventArgs> NSegmentsChanged;
        public event EventHandler<OcaDynamicsCurveThresholdChangedEventArgs> ThresholdChanged;
        public event EventHandler<OcaDynamicsCurveSlopeChangedEventArgs> SlopeChanged;
        public event EventHandler<OcaDynamicsCurveKneeParameterChangedEventArgs> KneeParameterChanged;
        /// <summary>
        /// Monitors the Dynamic Gain Floor property
        /// </summary>
        public event EventHandler<OcaDynamicsCurveDynamicGainLimitChangedEventArgs> DynamicGainFloorChanged;
        /// <summary>
        /// Raised for ceiling changes with the same args type the floor event uses.
        /// </summary>
        public event EventHandler<OcaDynamicsCurveDynamicGainLimitChangedEventArgs> DynamicGainCeilingChanged;
        /// <summary>
        /// Marks that the explicit-dispose path has released native resources, so a repeated
        /// Dispose(true) does not release them again.
        /// </summary>
        private bool m_bDisposed = false;

        /// <summary>
        /// Releases native resources on the first call and then sets the flag; a second call skips
        /// the release.
        /// </summary>
        private void managedReleaseResources ( )
        {
            if(false == m_bDisposed)
            {
                unmanagedReleaseResources();
            }

            m_bDisposed = true;
        }
        /// <summary>
        /// Overrides the Dispose method to release our managed and unmanaged resources
        /// </summary>
        /// <param name="bManagedResourceToBeReleased">boolean specifying whether to release managed resources as well as 
        /// unmanaged resources</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose ( [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bManagedResourceToBeReleased )
        {
            // True uses the flag-guarded managed path; false calls unmanagedReleaseResources
            // directly, and both branches reach base.Dispose through finally.
            if(bManagedResourceToBeReleased)
            {
                try
                {
                    managedReleaseResources();
                }
                finally
                {
                    // release any unmanaged resources as part of managed dispose here by calling the base class dispose
                    base.Dispose(bManagedResourceToBeReleased);
                }
            }
            else
            {
                try
                {
                    // explicit dispose called on managed resources only if bManagedResourceToBeReleased is true
                    // release any unmanaged resources directly here
                    unmanagedReleaseResources();
                }
                finally
                {
                    // release any unmanaged resources as part of managed dispose here by calling the base class dispose
                    base.Dispose(bManagedResourceToBeReleased);
                }
            }
        }
    }

}
