/*
 * Turns the native Setting-change callback of a 32-bit floating-point actuator into the managed
 * SettingChanged event. InternalOnSettingChanged forwards to OnSettingChanged, which wraps the raw
 * arguments in OCA types and an OcaFloat32ChangedEventArgs. It then invokes the current
 * subscribers with this instance as sender. The native handler is exposed to the base class
 * through Native and released through Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  using Oca.Occ.DataTypes.Framework;
  using Oca.Occ.Proxies.Events;

  /// <summary>
  /// The OcaFloat32ActuatorEventHandler class contains the events defined by class OcaFloat32ActuatorProxy.
  /// </summary>
  public unsafe partial class OcaFloat32ActuatorEventHandler : OcaBasicActuatorEventHandler
  {
      #region Variables
      private EventHandler<OcaFloat32ChangedEventArgs> m_SettingChanged;
      private bool m_bDisposed;
      private global::OcaNative.OcaFloat32ActuatorProxy.EventHandler* m_native;
      #endregion

      #region Destructors and Finalization
      /// <summary>
      /// Performs cleanup.
      /// </summary>
      private void ReleaseCode()
      {
          // Runs the native destructor at most once across Dispose(true) calls; the flag is set
          // only after the destructor returns.
          if(!m_bDisposed)
              Native_OcaFloat32ActuatorEventHandler_destructor();
          m_bDisposed = true;
      }
      #endregion

      #region Properties

      /// <summary>
      /// The C++ side representation of this instance.
      /// </summary>
      protected override global::OcaNative.OcaRoot* Native
      {
          get { return (global::OcaNative.OcaRoot*)m_native; }
      }
      #endregion

      #region Events

	  /// <summary>
	  /// Occurs when the Setting property changes.
	  /// </summary>
	  public event EventHandler<OcaFloat32ChangedEventArgs> SettingChanged
	  {
		  // Synchronized locks this instance, so a concurrent subscribe and unsubscribe cannot
		  // lose a handler.
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  add
		  {
			  m_SettingChanged = (EventHandler<OcaFloat32ChangedEventArgs>)Delegate.Combine(m_SettingChanged, value);
		  }
		  [MethodImpl(MethodImplOptions.Synchronized)]
		  remove
		  {
			  m_SettingChanged = (EventHandler<OcaFloat32ChangedEventArgs>)Delegate.Remove(m_SettingChanged, value);
		  }
	  }

	  protected void raise_SettingChanged(object sender, OcaFloat32ChangedEventArgs e)
	  {
		  // Copies the chain to a local before testing it, so an unsubscribe racing the call
		  // cannot cause a NullReferenceException.
		  EventHandler<OcaFloat32ChangedEventArgs> tmp = m_SettingChanged;
		  if (tmp != null)
			  tmp(sender, e);
	  }

	  /// <summary>
	  /// Called when the Setting property changes.
	  /// </summary>
	  protected void OnSettingChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float setting, global::OcaNative.OcaPropertyChangeType changeType)
	  {
            OcaSessionID sessionIDmg = (OcaSessionID) sessionID;
            Oca.Occ.DataTypes.OcaBlob contextmg = (Oca.Occ.DataTypes.OcaBlob) context;
            OcaONo emitterONomg = (OcaONo) emitterONo;
            // The cast uses OcaFloat32's conversion operator, which keeps the float value
            // unchanged.
            Oca.Occ.DataTypes.OcaFloat32 settingmg = (Oca.Occ.DataTypes.OcaFloat32)setting;
            // The change type is carried by its byte value into the managed enum, so both enums
            // must keep matching numbers.
            OcaFloat32ChangedEventArgs args = new OcaFloat32ChangedEventArgs(sessionIDmg, contextmg, emitterONomg, settingmg, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) (Byte)changeType);
            EventHandler<OcaFloat32ChangedEventArgs> eventHandler = null;
            eventHandler = m_SettingChanged;
		if (eventHandler != null)
            eventHandler(this, args);
	  }

	  /// \cond Doxygen_Suppress
	  internal void InternalOnSettingChanged(ushort sessionID, global::OcaNative.OcaBlob* context,uint emitterONo, float setting, global::OcaNative.OcaPropertyChangeType changeType)
	  {
              OnSettingChanged(sessionID, context, emitterONo, setting, changeType);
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
          // Dispose(true) uses the guarded ReleaseCode, and the finally block disposes the base
          // class even if the native destructor throws.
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
                  // On the finalizer path the native destructor is called directly, without the
                  // m_bDisposed check.
                  Native_OcaFloat32ActuatorEventHandler_destructor();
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
