/*
 * Turns native change notifications for an unsigned 32-bit actuator setting into a managed
 * SettingChanged event. InternalOnSettingChanged is the entry point within the assembly and
 * forwards the raw values to OnSettingChanged, which casts each one to its managed type, packs
 * them into OcaUint32ChangedEventArgs and calls the subscribers. Native hands the native handler
 * pointer to the base class, and both disposal paths run this class's cleanup before the base
 * class's.
 */
using System;
using System.Runtime.InteropServices;
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
   // The event handler for a OcaUint32 actuator
   public partial class OcaUint32ActuatorEventHandler : OcaBasicActuatorEventHandler
   {
      /// <summary>
      /// Set at the end of DisposeManaged, so a second managed dispose skips DisposeUnmanaged.
      /// </summary>
      private bool m_bDisposed;
      private unsafe global::OcaNative.OcaUint32ActuatorProxy.EventHandler* m_native;

      // SettingChanged event
      public event EventHandler<OcaUint32ChangedEventArgs> SettingChanged;

      protected unsafe void OnSettingChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt32 setting, global::OcaNative.OcaPropertyChangeType changeType)
      {
         DataTypes.Framework.OcaSessionID managedSessionID = (DataTypes.Framework.OcaSessionID)sessionID;
         Oca.Occ.DataTypes.OcaBlob managedContext = (Oca.Occ.DataTypes.OcaBlob)context;
         DataTypes.Framework.OcaONo managedEmitterONo = (DataTypes.Framework.OcaONo)emitterONo;
         Oca.Occ.DataTypes.OcaUint32 managedSetting = (Oca.Occ.DataTypes.OcaUint32)setting;
         DataTypes.EventSubscription.OcaPropertyChangeType managedChangeType = (DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
         var eventArgs = new OcaUint32ChangedEventArgs (managedSessionID, managedContext, managedEmitterONo, managedSetting, managedChangeType);
         // Copying the delegate to a local means the null check and the call see the same
         // subscriber list, so an unsubscribe on another thread between them cannot cause a
         // NullReferenceException.
         var handler = SettingChanged;
         if (handler != null)
            handler (this, eventArgs);
      }

      /// <summary>
      /// Internal rather than protected so that other types in the assembly can raise the event; it
      /// only forwards the raw values.
      /// </summary>
      internal unsafe void InternalOnSettingChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, UInt32 setting, global::OcaNative.OcaPropertyChangeType changeType)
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
         get
         {
            return (global::OcaNative.OcaRoot*)m_native;
         }
      }

      /// <summary>
      /// MarshalAs makes the flag a one-byte value when it crosses the native boundary; true means
      /// an explicit Dispose and false a finalizer call.
      /// </summary>
      protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            // The try/finally runs base.Dispose even if this class's own cleanup throws, and
            // always after that cleanup.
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
