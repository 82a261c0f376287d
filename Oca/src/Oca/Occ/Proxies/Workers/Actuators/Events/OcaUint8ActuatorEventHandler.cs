/*
 * Raises a managed SettingChanged event when a native unsigned 8-bit actuator reports a new
 * setting. The native value arrives as a byte. OnSettingChanged casts it and the session, context,
 * emitter and change-type values to managed types, then delivers them in OcaUint8ChangedEventArgs.
 * InternalOnSettingChanged is the assembly-visible way in, and Dispose splits into a managed
 * branch guarded by m_bDisposed and an unmanaged branch. Both branches hand off to the base class
 * in a finally block.
 */
using System;
using System.Runtime.InteropServices;
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
   /// <summary>
   /// Setting of a Uint8 actuator has changed
   /// </summary>
   public class OcaUint8ChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
   {
      /// <summary>
      /// Holds the new setting for subscribers; the base class keeps the session, context, emitter
      /// and change type.
      /// </summary>
      private Oca.Occ.DataTypes.OcaUint8 m_setting;
      /// <summary>
      /// Read the new setting
      /// </summary>
      public Oca.Occ.DataTypes.OcaUint8 Setting
      {
         get
         {
            return m_setting;
         }
      }

      /// <summary>
      /// Visible only inside the assembly, so subscribers receive these args but cannot construct
      /// them.
      /// </summary>
      internal OcaUint8ChangedEventArgs (DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.OcaUint8 setting, DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType)
      {
         m_setting = setting;
      }
   }

   /// <summary>
   /// Represents an event handler for a Uint8 actuator.
   /// </summary>
   public partial class OcaUint8ActuatorEventHandler : OcaBasicActuatorEventHandler
   {
      /// <summary>
      /// Once true, DisposeManaged stops calling DisposeUnmanaged, so the managed cleanup path runs
      /// it at most once.
      /// </summary>
      private bool m_bDisposed;
      private unsafe global::OcaNative.OcaUint8ActuatorProxy.EventHandler* m_native;

      /// <summary>
      /// Method setting has changed
      /// </summary>
      public event EventHandler<OcaUint8ChangedEventArgs> SettingChanged;

      /// <summary>
      /// A byte matches the 0 to 255 range of an 8-bit unsigned setting; for example a native 200
      /// becomes an OcaUint8 of 200.
      /// </summary>
      protected unsafe void OnSettingChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, byte setting, global::OcaNative.OcaPropertyChangeType changeType)
      {
         DataTypes.Framework.OcaSessionID managedSessionID = (DataTypes.Framework.OcaSessionID)sessionID;
         Oca.Occ.DataTypes.OcaBlob managedContext = (Oca.Occ.DataTypes.OcaBlob)context;
         DataTypes.Framework.OcaONo managedEmitterONo = (DataTypes.Framework.OcaONo)emitterONo;
         Oca.Occ.DataTypes.OcaUint8 managedSetting = (Oca.Occ.DataTypes.OcaUint8)setting;
         DataTypes.EventSubscription.OcaPropertyChangeType managedChangeType = (DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
         var eventArgs = new OcaUint8ChangedEventArgs (managedSessionID, managedContext, managedEmitterONo, managedSetting, managedChangeType);
         // Reading the event into a local means a handler removed on another thread cannot make
         // the delegate null between the check and the call.
         var handler = SettingChanged;
         if (handler != null)
            handler (this, eventArgs);
      }

      /// <summary>
      /// Internal bridge into the protected raise method for callers in this assembly that are not
      /// derived classes.
      /// </summary>
      internal unsafe void InternalOnSettingChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, byte setting, global::OcaNative.OcaPropertyChangeType changeType)
      {
         OnSettingChanged (sessionID, context, emitterONo, setting, changeType);
      }

      private void DisposeManaged ()
      {
         if (!m_bDisposed)
            DisposeUnmanaged ();
         m_bDisposed = true;
      }

      // Overrides
      protected override unsafe global::OcaNative.OcaRoot* Native
      {
         // Reinterprets the typed native handler pointer as the OcaRoot pointer the base class
         // expects; a C# pointer cast keeps the address unchanged.
         get
         {
            return (global::OcaNative.OcaRoot*)m_native;
         }
      }

      protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool disposing)
      {
         // The managed branch goes through DisposeManaged, and so through the disposed flag,
         // before base.Dispose(true).
         if (disposing)
         {
            try
            {
               // Dispose managed resources
               DisposeManaged ();
            }
            finally
            {
               // Have to call base
               base.Dispose (true);
            }
         }
         else
         {
            // finally ensures base.Dispose(false) runs even when the unmanaged cleanup throws.
            try
            {
               // Dispose unmanaged resources
               DisposeUnmanaged ();
            }
            finally
            {
               // Have to call base
               base.Dispose (false);
            }
         }
      }
   }
}
