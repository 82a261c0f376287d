/*
 * Turns native change callbacks for a parametric filter into managed .NET events for frequency,
 * shape, Q and passband gain. Each Internal method is the entry point for the rest of the assembly
 * and forwards to the matching protected On method. That method converts the raw native arguments
 * to managed OCA types, builds the event-args object and invokes the delegates subscribed at that
 * moment, with this instance as sender. Synchronized add and remove accessors serialize
 * subscription per instance. The native handler behind m_native is exposed to the base class
 * through Native and released through Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  using Oca.Occ.DataTypes.Framework;
  using Oca.Occ.Proxies.Events;

  /// <summary>
  /// The OcaFilterParametricEventHandler class contains the events defined by class OcaFilterParametricProxy.
  /// </summary>
  public unsafe partial class OcaFilterParametricEventHandler : OcaActuatorEventHandler
  {
      #region Variables
      /// <summary>
      /// These are the delegate chains behind the four public events; each is null while nothing is
      /// subscribed.
      /// </summary>
      private EventHandler<OcaFilterParametricFrequencyChangedEventArgs> m_FrequencyChanged;
      private EventHandler<OcaFilterParametricShapeChangedEventArgs> m_ShapeChanged;
      private EventHandler<OcaFilterParametricQChangedEventArgs> m_QChanged;
      private EventHandler<OcaFilterParametricPassbandGainChangedEventArgs> m_PassbandGainChanged;
      /// <summary>
      /// Set once ReleaseCode has run, so a second Dispose(true) does not call the native
      /// destructor again.
      /// </summary>
      private bool m_bDisposed;
      /// <summary>
      /// The native event handler this object wraps. It is kept as its specific type and widened to
      /// OcaRoot* only when the base class asks through Native.
      /// </summary>
      private global::OcaNative.OcaFilterParametricProxy.EventHandler* m_native;
      #endregion

      #region Destructors and Finalization
      /// <summary>
      /// Performs cleanup.
      /// </summary>
      private void ReleaseCode()
      {
          // The flag is set after the destructor returns. If the destructor throws, the flag stays
          // false and a later call would try again.
          if(!m_bDisposed)
              Native_OcaFilterParametricEventHandler_destructor();
          m_bDisposed = true;
      }
      #endregion

      #region Properties

      /// <summary>
      /// The C++ side representation of this instance.
      /// </summary>
      protected override global::OcaNative.OcaRoot* Native
      {
          // A pointer cast does no conversion, so the base class works with the same native
          // address.
          get { return (global::OcaNative.OcaRoot*)m_native; }
      }
      #endregion

      #region Events

	  /// <summary>
	  /// Occurs when the Frequency property changes.
	  /// </summary>
	  public event EventHandler<OcaFilterParametricFrequencyChangedEventArgs> FrequencyChanged
	  {
		  // Synchronized locks this instance for each accessor, so concurrent add and remove calls
		  // cannot lose a subscriber while the field is read and rewritten. Delegate.Combine on a
		  // null field simply returns value.
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  add
		  {
			  m_FrequencyChanged = (EventHandler<OcaFilterParametricFrequencyChangedEventArgs>)Delegate.Combine(m_FrequencyChanged, value);
		  }
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  remove
		  {
			  m_FrequencyChanged = (EventHandler<OcaFilterParametricFrequencyChangedEventArgs>)Delegate.Remove(m_FrequencyChanged, value);
		  }
	  }

	  /// <summary>
	  /// Raises FrequencyChanged with a caller-chosen sender and ready-made args. It reads the
	  /// field into a local once, so a removal on another thread between the null check and the
	  /// call cannot make it throw.
	  /// </summary>
	  protected void raise_FrequencyChanged(object sender, OcaFilterParametricFrequencyChangedEventArgs e)
	  {
		  EventHandler<OcaFilterParametricFrequencyChangedEventArgs> tmp = m_FrequencyChanged;
		  if (tmp != null)
			  tmp(sender, e);
	  }

	  /// <summary>
	  /// Called when the Frequency property changes.
	  /// </summary>
	  protected void OnFrequencyChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float frequency, global::OcaNative.OcaPropertyChangeType changeType)
	  {
            // Every native argument is converted to its managed OCA wrapper before the subscriber
            // check, so this work is done even when nobody listens.
            OcaSessionID sessionIDmg = (OcaSessionID) sessionID;
            Oca.Occ.DataTypes.OcaBlob contextmg = (Oca.Occ.DataTypes.OcaBlob) context;
            OcaONo emitterONomg = (OcaONo) emitterONo;
            Oca.Occ.DataTypes.Worker.OcaFrequency frequencymg = (Oca.Occ.DataTypes.Worker.OcaFrequency)frequency;
            // The change type crosses by its byte value, so the native and managed change-type
            // enums must keep the same number for each member.
            OcaFilterParametricFrequencyChangedEventArgs args = new OcaFilterParametricFrequencyChangedEventArgs(sessionIDmg, contextmg, emitterONomg, frequencymg, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) (Byte)changeType);
            EventHandler<OcaFilterParametricFrequencyChangedEventArgs> eventHandler = null;
            eventHandler = m_FrequencyChanged;
		// As in raise_FrequencyChanged, the null test runs on a local copy. Subscribers run
		// synchronously on the calling thread, and an exception from one skips the rest of the
		// chain.
		if (eventHandler != null)
            eventHandler(this, args);
	  }

	  /// <summary>
	  /// Occurs when the Shape property changes.
	  /// </summary>
	  public event EventHandler<OcaFilterParametricShapeChangedEventArgs> ShapeChanged
	  {
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  add
		  {
			  m_ShapeChanged = (EventHandler<OcaFilterParametricShapeChangedEventArgs>)Delegate.Combine(m_ShapeChanged, value);
		  }
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  remove
		  {
			  m_ShapeChanged = (EventHandler<OcaFilterParametricShapeChangedEventArgs>)Delegate.Remove(m_ShapeChanged, value);
		  }
	  }

	  protected void raise_ShapeChanged(object sender, OcaFilterParametricShapeChangedEventArgs e)
	  {
		  EventHandler<OcaFilterParametricShapeChangedEventArgs> tmp = m_ShapeChanged;
		  if (tmp != null)
			  tmp(sender, e);
	  }

	  /// <summary>
	  /// Called when the Shape property changes.
	  /// </summary>
	  protected void OnShapeChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, global::OcaNative.OcaParametricEQShape shape, global::OcaNative.OcaPropertyChangeType changeType)
	  {
            OcaSessionID sessionIDmg = (OcaSessionID) sessionID;
            Oca.Occ.DataTypes.OcaBlob contextmg = (Oca.Occ.DataTypes.OcaBlob) context;
            OcaONo emitterONomg = (OcaONo) emitterONo;
            // The native shape enum is carried across by its byte value, so each managed
            // OcaParametricEQShape member must keep the number of its native counterpart.
            Oca.Occ.DataTypes.Worker.OcaParametricEQShape shapemg = (Oca.Occ.DataTypes.Worker.OcaParametricEQShape)(Byte)shape;
            OcaFilterParametricShapeChangedEventArgs args = new OcaFilterParametricShapeChangedEventArgs(sessionIDmg, contextmg, emitterONomg, shapemg, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) (Byte)changeType);
            EventHandler<OcaFilterParametricShapeChangedEventArgs> eventHandler = null;
            eventHandler = m_ShapeChanged;
		if (eventHandler != null)
            eventHandler(this, args);
	  }

	  /// <summary>
	  /// Occurs when the Q property changes.
	  /// </summary>
	  public event EventHandler<OcaFilterParametricQChangedEventArgs> QChanged
	  {
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  add
		  {
			  m_QChanged = (EventHandler<OcaFilterParametricQChangedEventArgs>)Delegate.Combine(m_QChanged, value);
		  }
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  remove
		  {
			  m_QChanged = (EventHandler<OcaFilterParametricQChangedEventArgs>)Delegate.Remove(m_QChanged, value);
		  }
	  }

	  protected void raise_QChanged(object sender, OcaFilterParametricQChangedEventArgs e)
	  {
		  EventHandler<OcaFilterParametricQChangedEventArgs> tmp = m_QChanged;
		  if (tmp != null)
			  tmp(sender, e);
	  }

	  /// <summary>
	  /// Called when the Q property changes.
	  /// </summary>
	  protected void OnQChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float q, global::OcaNative.OcaPropertyChangeType changeType)
	  {
            OcaSessionID sessionIDmg = (OcaSessionID) sessionID;
            Oca.Occ.DataTypes.OcaBlob contextmg = (Oca.Occ.DataTypes.OcaBlob) context;
            OcaONo emitterONomg = (OcaONo) emitterONo;
            // Q is wrapped as a plain OcaFloat32, whereas frequency and gain use the OcaFrequency
            // and OcaDB types.
            Oca.Occ.DataTypes.OcaFloat32 qmg = (Oca.Occ.DataTypes.OcaFloat32)q;
            OcaFilterParametricQChangedEventArgs args = new OcaFilterParametricQChangedEventArgs(sessionIDmg, contextmg, emitterONomg, qmg, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) (Byte)changeType);
            EventHandler<OcaFilterParametricQChangedEventArgs> eventHandler = null;
            eventHandler = m_QChanged;
		if (eventHandler != null)
            eventHandler(this, args);
	  }

	  /// <summary>
	  /// Occurs when the PassbandGain property changes.
	  /// </summary>
	  public event EventHandler<OcaFilterParametricPassbandGainChangedEventArgs> PassbandGainChanged
	  {
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  add
		  {
			  m_PassbandGainChanged = (EventHandler<OcaFilterParametricPassbandGainChangedEventArgs>)Delegate.Combine(m_PassbandGainChanged, value);
		  }
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  remove
		  {
			  m_PassbandGainChanged = (EventHandler<OcaFilterParametricPassbandGainChangedEventArgs>)Delegate.Remove(m_PassbandGainChanged, value);
		  }
	  }

	  protected void raise_PassbandGainChanged(object sender, OcaFilterParametricPassbandGainChangedEventArgs e)
	  {
		  EventHandler<OcaFilterParametricPassbandGainChangedEventArgs> tmp = m_PassbandGainChanged;
		  if (tmp != null)
			  tmp(sender, e);
	  }

	  /// <summary>
	  /// Called when the PassbandGain property changes.
	  /// </summary>
	  protected void OnPassbandGainChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
	  {
            OcaSessionID sessionIDmg = (OcaSessionID) sessionID;
            Oca.Occ.DataTypes.OcaBlob contextmg = (Oca.Occ.DataTypes.OcaBlob) context;
            OcaONo emitterONomg = (OcaONo) emitterONo;
            Oca.Occ.DataTypes.Worker.OcaDB gainmg = (Oca.Occ.DataTypes.Worker.OcaDB)gain;
            OcaFilterParametricPassbandGainChangedEventArgs args = new OcaFilterParametricPassbandGainChangedEventArgs(sessionIDmg, contextmg, emitterONomg, gainmg, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) (Byte)changeType);
            EventHandler<OcaFilterParametricPassbandGainChangedEventArgs> eventHandler = null;
            eventHandler = m_PassbandGainChanged;
		if (eventHandler != null)
            eventHandler(this, args);
	  }

	  /// \cond Doxygen_Suppress
	  internal void InternalOnFrequencyChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float frequency, global::OcaNative.OcaPropertyChangeType changeType)
	  {
              // Internal wrappers let assembly code reach the protected On methods without making
              // them public; the four of them pass their arguments through unchanged.
              OnFrequencyChanged(sessionID, context, emitterONo, frequency, changeType);
	  }
	  internal void InternalOnShapeChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, global::OcaNative.OcaParametricEQShape shape, global::OcaNative.OcaPropertyChangeType changeType)
	  {
              OnShapeChanged(sessionID, context, emitterONo, shape, changeType);
	  }
	  internal void InternalOnQChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float q, global::OcaNative.OcaPropertyChangeType changeType)
	  {
              OnQChanged(sessionID, context, emitterONo, q, changeType);
	  }
	  internal void InternalOnPassbandGainChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float gain, global::OcaNative.OcaPropertyChangeType changeType)
	  {
              OnPassbandGainChanged(sessionID, context, emitterONo, gain, changeType);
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
          // Explicit disposal goes through ReleaseCode, which checks and sets m_bDisposed. The
          // finally block still disposes the base class if the native destructor throws.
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
                  // The finalizer path calls the native destructor directly, without reading or
                  // setting m_bDisposed, and then lets the base class finish its own finalization.
                  Native_OcaFilterParametricEventHandler_destructor();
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
