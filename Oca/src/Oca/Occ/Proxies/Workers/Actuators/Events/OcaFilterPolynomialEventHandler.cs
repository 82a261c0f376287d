/*
 * Turns native change callbacks for a polynomial filter into managed .NET events for its A and B
 * coefficient lists and its sample rate. Each Internal method forwards to a protected On method.
 * That method converts the native arguments, wraps them in event args and invokes the current
 * subscribers with this instance as sender. A and B share one event-args type, so a subscriber
 * knows which list changed only from the event it subscribed to. The native handler pointer is
 * exposed to the base class through Native and released through Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  using Oca.Occ.DataTypes.Framework;
  using Oca.Occ.Proxies.Events;

  /// <summary>
  /// The OcaFilterPolynomialEventHandler class contains the events defined by class OcaFilterPolynomialProxy.
  /// </summary>
  public unsafe partial class OcaFilterPolynomialEventHandler : OcaActuatorEventHandler
  {
      #region Variables
      /// <summary>
      /// AChanged and BChanged keep separate delegate chains even though they share an args type;
      /// each chain is null until something subscribes.
      /// </summary>
      private EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs> m_AChanged;
      private EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs> m_BChanged;
      private EventHandler<OcaFilterPolynomialSampleRateChangedEventArgs> m_SampleRateChanged;
      private bool m_bDisposed;
      private global::OcaNative.OcaFilterPolynomialProxy.EventHandler* m_native;
      #endregion

      #region Destructors and Finalization
      /// <summary>
      /// Performs cleanup.
      /// </summary>
      private void ReleaseCode()
      {
          // Guards the native destructor so repeated Dispose(true) calls run it at most once. The
          // flag is set only after the destructor returns.
          if(!m_bDisposed)
              Native_OcaFilterPolynomialEventHandler_destructor();
          m_bDisposed = true;
      }
      #endregion

      #region Properties

      /// <summary>
      /// The C++ side representation of this instance.
      /// </summary>
      protected override global::OcaNative.OcaRoot* Native
      {
          // Widens the specific native handler pointer to OcaRoot* for the base class without
          // changing the address.
          get { return (global::OcaNative.OcaRoot*)m_native; }
      }
      #endregion

      #region Events

	  /// <summary>
	  /// Occurs when the A property changes.
	  /// </summary>
	  public event EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs> AChanged
	  {
		  // Synchronized takes a per-instance lock, so concurrent subscribe and unsubscribe calls
		  // cannot overwrite each other's Combine or Remove result.
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  add
		  {
			  m_AChanged = (EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs>)Delegate.Combine(m_AChanged, value);
		  }
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  remove
		  {
			  m_AChanged = (EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs>)Delegate.Remove(m_AChanged, value);
		  }
	  }

	  /// <summary>
	  /// Takes a snapshot of the chain first, so an unsubscribe on another thread after the null
	  /// check cannot cause a NullReferenceException.
	  /// </summary>
	  protected void raise_AChanged(object sender, OcaFilterPolynomialCoefficientsChangedEventArgs e)
	  {
		  EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs> tmp = m_AChanged;
		  if (tmp != null)
			  tmp(sender, e);
	  }

	  /// <summary>
	  /// Called when the A property changes.
	  /// </summary>
	  protected void OnAChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo,global::OcaNative.OcaFilterPolynomialProxyFloat32List* a, global::OcaNative.OcaPropertyChangeType changeType)
	  {
            // The session, context and emitter wrappers are built before the list conversion and
            // before any subscriber check, so they are created even with no subscribers.
            OcaSessionID sessionIDmg = (OcaSessionID) sessionID;
            Oca.Occ.DataTypes.OcaBlob contextmg = (Oca.Occ.DataTypes.OcaBlob) context;
            OcaONo emitterONomg = (OcaONo) emitterONo;
            // The proxy-specific list pointer is reinterpreted as NativeFloat32List* with no
            // conversion, so both native list types must share one layout. Float32ListConverter
            // then builds the read-only managed list handed to subscribers.
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.OcaFloat32> amg = Oca.Occ.DataTypes.Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)a);
            // This is the same args type BChanged uses; the A list lands in Coefficients.
            OcaFilterPolynomialCoefficientsChangedEventArgs args = new OcaFilterPolynomialCoefficientsChangedEventArgs(sessionIDmg, contextmg, emitterONomg, amg, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) (Byte)changeType);
            EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs> eventHandler = null;
            eventHandler = m_AChanged;
		if (eventHandler != null)
            eventHandler(this, args);
	  }

	  /// <summary>
	  /// Occurs when the B property changes.
	  /// </summary>
	  public event EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs> BChanged
	  {
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  add
		  {
			  m_BChanged = (EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs>)Delegate.Combine(m_BChanged, value);
		  }
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  remove
		  {
			  m_BChanged = (EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs>)Delegate.Remove(m_BChanged, value);
		  }
	  }

	  protected void raise_BChanged(object sender, OcaFilterPolynomialCoefficientsChangedEventArgs e)
	  {
		  EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs> tmp = m_BChanged;
		  if (tmp != null)
			  tmp(sender, e);
	  }

	  /// <summary>
	  /// Called when the B property changes.
	  /// </summary>
	  protected void OnBChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo,global::OcaNative.OcaFilterPolynomialProxyFloat32List* b, global::OcaNative.OcaPropertyChangeType changeType)
	  {
            OcaSessionID sessionIDmg = (OcaSessionID) sessionID;
            Oca.Occ.DataTypes.OcaBlob contextmg = (Oca.Occ.DataTypes.OcaBlob) context;
            OcaONo emitterONomg = (OcaONo) emitterONo;
            // Same conversion as in OnAChanged, applied to the B list.
            System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.OcaFloat32> bmg = Oca.Occ.DataTypes.Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)b);
            OcaFilterPolynomialCoefficientsChangedEventArgs args = new OcaFilterPolynomialCoefficientsChangedEventArgs(sessionIDmg, contextmg, emitterONomg, bmg, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) (Byte)changeType);
            EventHandler<OcaFilterPolynomialCoefficientsChangedEventArgs> eventHandler = null;
            eventHandler = m_BChanged;
		if (eventHandler != null)
            eventHandler(this, args);
	  }

	  /// <summary>
	  /// Occurs when the SampleRate property changes.
	  /// </summary>
	  public event EventHandler<OcaFilterPolynomialSampleRateChangedEventArgs> SampleRateChanged
	  {
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  add
		  {
			  m_SampleRateChanged = (EventHandler<OcaFilterPolynomialSampleRateChangedEventArgs>)Delegate.Combine(m_SampleRateChanged, value);
		  }
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  remove
		  {
			  m_SampleRateChanged = (EventHandler<OcaFilterPolynomialSampleRateChangedEventArgs>)Delegate.Remove(m_SampleRateChanged, value);
		  }
	  }

	  protected void raise_SampleRateChanged(object sender, OcaFilterPolynomialSampleRateChangedEventArgs e)
	  {
		  EventHandler<OcaFilterPolynomialSampleRateChangedEventArgs> tmp = m_SampleRateChanged;
		  if (tmp != null)
			  tmp(sender, e);
	  }

	  /// <summary>
	  /// Called when the SampleRate property changes.
	  /// </summary>
	  protected void OnSampleRateChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float sampleRate, global::OcaNative.OcaPropertyChangeType changeType)
	  {
            OcaSessionID sessionIDmg = (OcaSessionID) sessionID;
            Oca.Occ.DataTypes.OcaBlob contextmg = (Oca.Occ.DataTypes.OcaBlob) context;
            OcaONo emitterONomg = (OcaONo) emitterONo;
            // The native float sample rate is wrapped as OcaFrequency, the same type the
            // parametric filter uses for its frequency.
            Oca.Occ.DataTypes.Worker.OcaFrequency sampleRatemg = (Oca.Occ.DataTypes.Worker.OcaFrequency)sampleRate;
            OcaFilterPolynomialSampleRateChangedEventArgs args = new OcaFilterPolynomialSampleRateChangedEventArgs(sessionIDmg, contextmg, emitterONomg, sampleRatemg, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) (Byte)changeType);
            EventHandler<OcaFilterPolynomialSampleRateChangedEventArgs> eventHandler = null;
            eventHandler = m_SampleRateChanged;
		// Handlers run synchronously on the calling thread, and an exception from one skips any
		// later ones in the chain.
		if (eventHandler != null)
            eventHandler(this, args);
	  }

	  /// \cond Doxygen_Suppress
	  internal void InternalOnAChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, global::OcaNative.OcaFilterPolynomialProxyFloat32List* a, global::OcaNative.OcaPropertyChangeType changeType)
	  {
              // Internal wrappers give assembly code access to the protected On methods; they pass
              // arguments through unchanged.
              OnAChanged(sessionID, context, emitterONo, a, changeType);
	  }
	  internal void InternalOnBChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, global::OcaNative.OcaFilterPolynomialProxyFloat32List* b, global::OcaNative.OcaPropertyChangeType changeType)
	  {
              OnBChanged(sessionID, context, emitterONo, b, changeType);
	  }
	  internal void InternalOnSampleRateChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float sampleRate, global::OcaNative.OcaPropertyChangeType changeType)
	  {
              OnSampleRateChanged(sessionID, context, emitterONo, sampleRate, changeType);
	  }
	  /// \endcond
      #endregion

      #region Methods
      /// <summary>
      /// Performs application defined tasks associated with freeing, releasing,
      /// or resetting unmanaged resources.
      /// </summary>
      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
          // Explicit disposal releases the native handler through the guarded ReleaseCode. The
          // finally block still disposes the base class if that throws.
          if (disposing)
          {
              try
              {
                  ReleaseCode();
              }
              finally
              {
                  base.Dispose(true);
              }
          }
          else
          {
              try
              {
                  // Finalization skips the m_bDisposed check and calls the native destructor
                  // directly before the base class finalizes.
                  Native_OcaFilterPolynomialEventHandler_destructor();
              }
              finally
              {
                  base.Dispose(false);
              }
          }
      }
      #endregion
  }

}
