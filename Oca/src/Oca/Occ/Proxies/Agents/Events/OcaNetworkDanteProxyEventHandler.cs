/*
 * Turns native event callbacks from a Dante network agent into managed .NET events that user code
 * can subscribe to. Each internal entry method forwards unchanged to a protected On* method. That
 * method converts the raw native arguments into the managed wrapper types: the session number,
 * blob pointer, object number, value and change type. It then builds the matching event-args
 * object, takes a snapshot of the event delegate and invokes it if anyone has subscribed. The
 * class holds a pointer to the native handler, exposes it to the base class through Native, and
 * releases it through __Dispose in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.DataTypes.Network.Media;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Agents.Events
{
#region Event Argument classes

/// <summary>
/// Event arguments class, delivered with flowsChanged event.
/// </summary>
public class OcaFlowsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    /// <summary>
    /// Holds the dictionary built by OnFlowsChanged, keyed by flow number; the constructor stores
    /// the reference it is given.
    /// </summary>
    IDictionary<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow> m_flows;
    /// <summary>
    /// Property class
    /// </summary>
    public IDictionary<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow> Flows
    {
        // Returns that same dictionary instance, so every subscriber to one event sees the same
        // object.
        get { return m_flows; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaFlowsChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            IDictionary<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow> flows,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        // The base class keeps the session, context, emitter and change type; only the flow map is
        // stored here.
        m_flows = flows;
    }
}

/// <summary>
/// Event arguments class, delivered with encodingChanged event.
/// </summary>
public class OcaEncodingChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
{
    /// <summary>
    /// The encoding value after it has been converted from the native enum through a byte.
    /// </summary>
    Oca.Occ.DataTypes.Network.Media.OcaEncoding m_encoding;
    /// <summary>
    /// Property class
    /// </summary>
    public Oca.Occ.DataTypes.Network.Media.OcaEncoding Encoding
    {
        get { return m_encoding; }
    }

    /// <summary> 
    /// Constructor class
    /// </summary>
    internal OcaEncodingChangedEventArgs(
            OcaSessionID sessionID,
            Oca.Occ.DataTypes.OcaBlob context,
            OcaONo emitterONo,
            Oca.Occ.DataTypes.Network.Media.OcaEncoding encoding,
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(
                    sessionID, context, emitterONo, changeType)
    {
        m_encoding = encoding;
    }
}

#endregion

/// <summary>
/// Event Handler clas. User instantiates this class and then subscribe to events.
/// </summary> 
public partial class OcaNetworkDanteEventHandler : OcaNetworkEventHandler
{
    // declare managed events that user subscribes to
    public event EventHandler<OcaFlowsChangedEventArgs> FlowsChanged;

    /// <summary>
    /// MaxLatencyChanged and LatencyChanged deliver the same event-args type, so a handler can tell
    /// them apart only by which event it was attached to.
    /// </summary>
    public event EventHandler<OcaLatencyChangedEventArgs> MaxLatencyChanged;

    public event EventHandler<OcaLatencyChangedEventArgs> LatencyChanged;

    public event EventHandler<OcaEncodingChangedEventArgs> EncodingChanged;

    #region Event Handler protected functions

    /// <summary>
    /// Native handler pointer; the base class reaches it only through the Native property below.
    /// </summary>
    unsafe private global::OcaNative.OcaNetworkDanteProxy.EventHandler* m_native;
    unsafe override protected global::OcaNative.OcaRoot* Native
    {
        get
        {
            // Gives the base class the same address, typed as the root type it works with.
            return (global::OcaNative.OcaRoot*)m_native;
        }
    }


    /// <summary>
    /// Callback receiver for event flowsChanged
    /// </summary> 
    unsafe protected void OnFlowsChanged(
        ushort sessionID,
        global::OcaNative.OcaBlob* context,
        uint emitterONo,
        global::OcaNative.OcaNetworkDanteProxyNetworkDanteFlowMap *flows,
        global::OcaNative.OcaPropertyChangeType changeType)
    {
        EventHandler<OcaFlowsChangedEventArgs> flowsChangedEvent;

        OcaFlowsChangedEventArgs eventArgs;        
        IDictionary<OcaUint16, Oca.Occ.DataTypes.Network.OcaNetworkDanteFlow> a1;
 
        // Session, context and emitter are converted with explicit casts; the same three steps
        // open every On* method.
        OcaSessionID a0 = (OcaSessionID)sessionID;
        Oca.Occ.DataTypes.OcaBlob a2 = (Oca.Occ.DataTypes.OcaBlob)context;
        OcaONo a3 = (OcaONo)emitterONo;
        // The native map is reinterpreted as NativeFlowMap* and converted to a managed dictionary
        // before the subscriber check, so the conversion runs even when nobody is listening.
        a1 = FlowMapConverter.ConvertNativeToManaged((global::OcaNative.NativeFlowMap*)flows);
        // The change type goes native enum to byte to managed enum, which keeps the numeric value;
        // for example, native value 2 becomes managed value 2.
        eventArgs = new OcaFlowsChangedEventArgs(
            a0, a2, a3, a1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);

        // Copying the delegate to a local means the null check and the call use the same snapshot,
        // even if another thread unsubscribes in between.
        flowsChangedEvent = FlowsChanged;

        // send notification through managed interface
        if (null != flowsChangedEvent)
        {
            // Handlers run synchronously on the calling thread, and an exception from a handler
            // propagates out of OnFlowsChanged.
            flowsChangedEvent(this, eventArgs);
        }
    }

    /// <summary>
    /// Callback receiver for event maxLatencyChanged
    /// </summary> 
    unsafe protected void OnMaxLatencyChanged(
        ushort sessionID,
        global::OcaNative.OcaBlob* context,
        uint emitterONo,
        float maxLatency,
        global::OcaNative.OcaPropertyChangeType changeType)
    {
        EventHandler<OcaLatencyChangedEventArgs> maxLatencyChangedEvent;

        OcaLatencyChangedEventArgs eventArgs;        
 
        OcaSessionID a0 = (OcaSessionID)sessionID;
        Oca.Occ.DataTypes.OcaBlob a2 = (Oca.Occ.DataTypes.OcaBlob)context;
        OcaONo a3 = (OcaONo)emitterONo;
        // The float from native code is cast straight to OcaTimeInterval; no unit conversion
        // happens here.
        OcaTimeInterval a1 = (OcaTimeInterval)maxLatency;
        eventArgs = new OcaLatencyChangedEventArgs(
            a0, a2, a3, a1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);

        maxLatencyChangedEvent = MaxLatencyChanged;

        // send notification through managed interface
        if (null != maxLatencyChangedEvent)
        {
            // Fires only MaxLatencyChanged, even though the args type is shared with
            // LatencyChanged.
            maxLatencyChangedEvent(this, eventArgs);
        }
    }

    /// <summary>
    /// Callback receiver for event latencyChanged
    /// </summary> 
    unsafe protected void OnLatencyChanged(
        ushort sessionID,
        global::OcaNative.OcaBlob* context,
        uint emitterONo,
        float latency,
        global::OcaNative.OcaPropertyChangeType changeType)
    {
        EventHandler<OcaLatencyChangedEventArgs> latencyChangedEvent;

        OcaLatencyChangedEventArgs eventArgs;        
 
        OcaSessionID a0 = (OcaSessionID)sessionID;
        Oca.Occ.DataTypes.OcaBlob a2 = (Oca.Occ.DataTypes.OcaBlob)context;
        OcaONo a3 = (OcaONo)emitterONo;
        // Same conversion as for the maximum latency; only the event raised differs.
        OcaTimeInterval a1 = (OcaTimeInterval)latency;
        eventArgs = new OcaLatencyChangedEventArgs(
            a0, a2, a3, a1, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);

        latencyChangedEvent = LatencyChanged;

        // send notification through managed interface
        if (null != latencyChangedEvent)
        {
            latencyChangedEvent(this, eventArgs);
        }
    }

    /// <summary>
    /// Callback receiver for event encodingChanged
    /// </summary> 
    unsafe protected void OnEncodingChanged(
        ushort sessionID,
        global::OcaNative.OcaBlob* context,
        uint emitterONo,
        OcaEncoding encoding,
        global::OcaNative.OcaPropertyChangeType changeType)
    {
        EventHandler<OcaEncodingChangedEventArgs> encodingChangedEvent;

        OcaEncodingChangedEventArgs eventArgs;        
 
        OcaSessionID a0 = (OcaSessionID)sessionID;
        Oca.Occ.DataTypes.OcaBlob a2 = (Oca.Occ.DataTypes.OcaBlob)context;
        OcaONo a3 = (OcaONo)emitterONo;
        // The encoding is converted through a byte as well, so only its numeric value carries over
        // into the managed enum.
        eventArgs = new OcaEncodingChangedEventArgs(
            a0, a2, a3, (Oca.Occ.DataTypes.Network.Media.OcaEncoding)(byte)encoding, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType);

        encodingChangedEvent = EncodingChanged;

        // send notification through managed interface
        if (null != encodingChangedEvent)
        {
            encodingChangedEvent(this, eventArgs);
        }
    }


    #endregion

    #region Internal usage

    // internal entry callbacks to events functions above
    internal unsafe void InternalOnFlowsChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            global::OcaNative.OcaNetworkDanteProxyNetworkDanteFlowMap *flows,
            global::OcaNative.OcaPropertyChangeType changeType)
    {
        // Internal entry points let code in this assembly reach the protected handlers; each one
        // passes its arguments through untouched.
        OnFlowsChanged(sessionID,context,emitterONo,flows,changeType);
    }
    internal unsafe void InternalOnMaxLatencyChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            float maxLatency,
            global::OcaNative.OcaPropertyChangeType changeType)
    {
        OnMaxLatencyChanged(sessionID,context,emitterONo,maxLatency,changeType);
    }
    internal unsafe void InternalOnLatencyChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            float latency,
            global::OcaNative.OcaPropertyChangeType changeType)
    {
        OnLatencyChanged(sessionID,context,emitterONo,latency,changeType);
    }
    internal unsafe void InternalOnEncodingChanged(
            ushort sessionID,
            global::OcaNative.OcaBlob* context,
            uint emitterONo,
            OcaEncoding encoding,
            global::OcaNative.OcaPropertyChangeType changeType)
    {
        OnEncodingChanged(sessionID,context,emitterONo,encoding,changeType);
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Set only on the disposing path; it stops __Dispose from running twice when Dispose(true) is
    /// called repeatedly.
    /// </summary>
    bool m_bDisposed;
    /// <summary>
    /// The attribute marks the method for corrupted-state exception handling; there is no catch
    /// here, only finally blocks that make sure the base class is disposed.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
                if (!m_bDisposed)
                {
                    __Dispose();
                }
                // If __Dispose throws, this assignment is skipped, but the finally block still
                // runs base.Dispose(true).
                m_bDisposed = true;
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            // On the non-disposing path, __Dispose runs without checking m_bDisposed.
            try
            {
                __Dispose();
            }
            finally
            {
                // Passes false so the base class also follows its non-disposing path.
                base.Dispose(false);
            }
        }
    }
    #endregion
}
}
