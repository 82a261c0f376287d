using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace Oca.Occ.Proxies.Managers.Events
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.EventSubscription;

	/// <summary>
	/// Class extending the OcaPropertyChangedEventArgs to include a list of the Firmware Manager Versioning for all of the remote device's components.
	/// </summary>
	public class OcaFirmwareManagerComponentVersionsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		/// <summary>
		/// The versions are exposed read-only, so event handlers cannot change the list.
		/// </summary>
		private ReadOnlyCollection< OcaVersion > m_componentVersions;

		/// <summary>
		/// A list of the Firmware Manager Versioning for all of the remote device's components.
		/// </summary>
		public ReadOnlyCollection< OcaVersion > ComponentVersions
		{
			get
			{
                // This returns the same collection instance that the constructor stored.
                return m_componentVersions;
			}
		}

		/// <summary>
		/// Initializes a new instance of the OcaFirmwareManagerComponentVersionsChangedEventArgs class with the change type and property value.
		/// </summary>
		/// <param name="sessionID">Session for which the properties are expected to be read</param>
		/// <param name="componentVersions">A list of the Firmware Manager Versioning for all of the remote device's components.</param>
		/// <param name="context">User-defined context for extended subscriptions</param>
		/// <param name="emitterONo">ONo of the emitting object</param>
		/// <param name="changeType">The type of the change - value or versionTag</param>
		internal OcaFirmwareManagerComponentVersionsChangedEventArgs( OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, ReadOnlyCollection< OcaVersion > componentVersions, OcaPropertyChangeType changeType ) : base( sessionID, context, emitterONo, changeType )
		{
			// The collection is stored as passed. It is not copied or null-checked.
			m_componentVersions = componentVersions;
		}
	}

	/// <summary>
	/// Class that intercepts events raised by the native OcaFirmwareManagerProxy and translates them into C# events
	/// </summary>
	public partial class OcaFirmwareManagerEventHandler : OcaManagerEventHandler
	{
        /// <summary>
        /// Indicates if dependencies have been already released
        /// </summary>
        private bool m_bDisposed;

        /// <summary>
        /// Native implementation 
        /// </summary>
        private unsafe global::OcaNative.OcaFirmwareManagerProxy.EventHandler* m_native;

		/// <summary>
		/// A list of the Firmware Manager Versioning for all of the remote device's components.
		/// </summary>
		public event EventHandler< OcaFirmwareManagerComponentVersionsChangedEventArgs > ComponentVersionsChanged;

		/// <summary>
		/// A list of the Firmware Manager Versioning for all of the remote device's components.
		/// </summary>
	    protected void raise_ComponentVersionsChanged( object sender, OcaFirmwareManagerComponentVersionsChangedEventArgs e )
		{
            // Copying the delegate to a local first means that an unsubscribe between the null
            // check and the call cannot leave it null.
            EventHandler< OcaFirmwareManagerComponentVersionsChangedEventArgs > temp = ComponentVersionsChanged;
            if( null != temp )
            {
                // The sender is the one the caller supplied, whereas
                // OnComponentVersionsChanged always passes this.
                temp( sender, e );
            }
		}

		/// <summary>
		/// The native event handler
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native
		{
			get
			{
				// The handler pointer is exposed as OcaRoot* for the base class.
				return (global::OcaNative.OcaRoot*) m_native;
			}
		}

		/// <summary>
		/// Converts the native notification and raises ComponentVersionsChanged
		/// </summary>
		/// <param name="sessionID">Session of the notification</param>
		/// <param name="context">User-defined context for extended subscriptions</param>
		/// <param name="emitterONo">ONo of the emitting object</param>
		/// <param name="componentVersions">Native list of the component versions</param>
		/// <param name="changeType">The type of the change</param>
		protected unsafe void OnComponentVersionsChanged( UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaFirmwareManagerProxyVersionList* componentVersions, global::OcaNative.OcaPropertyChangeType changeType )
		{
            // convert params
            OcaSessionID params0 = (OcaSessionID) sessionID;
            // The native context pointer is wrapped through OcaBlob's explicit pointer conversion.
            OcaBlob params1 = (OcaBlob) context;
            OcaONo params2 = (OcaONo) emitterONo;
            // The native list is converted to a managed ReadOnlyCollection before the event is
            // raised, so handlers never receive the native pointer.
            ReadOnlyCollection< OcaVersion > params3 = VersionListConverter.ConvertNativeToManaged( (global::OcaNative.NativeVersionList*) componentVersions );
            // The event-args constructor takes the context and emitter ONo before the versions,
            // which is a different order from this method's parameters.
            OcaFirmwareManagerComponentVersionsChangedEventArgs params4 = new OcaFirmwareManagerComponentVersionsChangedEventArgs( params0, params1, params2, params3, (OcaPropertyChangeType) changeType );


            // raise event
            EventHandler< OcaFirmwareManagerComponentVersionsChangedEventArgs > temp = ComponentVersionsChanged;
            // The same local copy guards against a concurrent unsubscribe between the check and
            // the call.
            if( null != temp )
            {
                temp( this, params4 );
            }
		}

		/// <summary>
		/// Forwards the native notification to OnComponentVersionsChanged
		/// </summary>
		/// <param name="sessionID">Session of the notification</param>
		/// <param name="context">User-defined context for extended subscriptions</param>
		/// <param name="emitterONo">ONo of the emitting object</param>
		/// <param name="componentVersions">Native list of the component versions</param>
		/// <param name="changeType">The type of the change</param>
		internal unsafe void InternalOnComponentVersionsChanged( UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaFirmwareManagerProxyVersionList* componentVersions, global::OcaNative.OcaPropertyChangeType changeType )
		{
            // This internal entry point only forwards its arguments unchanged to
            // OnComponentVersionsChanged.
            OnComponentVersionsChanged( sessionID, context, emitterONo, componentVersions, changeType );
		}

		/// <summary>
		/// Dependencies destruction
		/// </summary>
        private void _Destruct_()
        {
            // if first Dispose
            if( ! m_bDisposed )
            {
                // release native object
                _Finalize_();
            }

            // prevent dependencies to be released twice
            m_bDisposed = true;
        }

		/// <summary>
		/// Standart Dispose.
		/// </summary>
		/// <param name="disposed">true when called from Dispose, false when called from the finalizer</param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposed )
        {
            // On Dispose, _Destruct_ guards with m_bDisposed so the native object is released
            // once. base.Dispose(true) runs even if that release throws.
            if( disposed )
            {
                try
                {
                    // release dependent objects
                    _Destruct_();
                }
                finally
                {
                    // destructor chaining
                    base.Dispose( true );
                }
            }
            else
            {
                // The finalizer releases the native object directly and still chains to
                // base.Dispose(false).
                try
                {
                    // release native object
                    _Finalize_();
                }
                finally
                {
                    // destructor chaining
                    base.Dispose( false );
                }
            }
        }
	}
}
