/*
 * Exposes four media transport network notifications as .NET events on top of a native event
 * handler: ports, source connector, sink connector and connector status. Native-side arguments
 * come in through the internal InternalOn methods, which forward to the protected On methods.
 * Those methods convert pointers and raw numbers into managed types, wrap them in event args and
 * invoke the subscribed delegate with this handler as sender. Subscribers attach through
 * synchronized add and remove accessors that rebuild each backing delegate field. Disposal follows
 * the same Destructor1 and Destructor2 scheme as the control-network handler.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Oca.Occ.Proxies.Networks.Events
{
    public partial class OcaMediaTransportNetworkEventHandler : Oca.Occ.Proxies.Networks.Events.OcaApplicationNetworkEventHandler
    {
        /// <summary>
        /// Backing delegate fields, one per event, where null means nobody is subscribed. The
        /// accessors replace them wholesale and never change them in place, because delegates are
        /// immutable.
        /// </summary>
        private System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs> PortsChangedEvent;
        private System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs> SourceConnectorChangedEvent;
        private System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs> SinkConnectorChangedEvent;
        private System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs> ConnectorStatusChangedEvent;
        /// <summary>
        /// Becomes true once Destructor1 has finished, so a second Dispose(true) skips Destructor2.
        /// </summary>
        private bool m_bDisposed;
        /// <summary>
        /// Typed native handler pointer that Native hands to the base class as OcaRoot*.
        /// </summary>
        private unsafe global::OcaNative.OcaMediaTransportNetworkProxy.EventHandler* m_native;
        
		public event System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs> PortsChanged
		{
			// Synchronized makes the accessor take the instance lock, so two concurrent add or
			// remove calls cannot lose each other's update in the read-combine-write below.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Delegate.Combine returns a new multicast delegate. Adding the same handler twice
				// makes it fire twice, and combining a null value leaves the field unchanged.
				PortsChangedEvent = ((System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs>)(System.Delegate.Combine(PortsChangedEvent, value)));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				// Delegate.Remove drops the last matching occurrence. Removing a handler that is
				// not present leaves the field as it was, and removing the only subscriber sets
				// the field to null.
				PortsChangedEvent = ((System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs>)(System.Delegate.Remove(PortsChangedEvent, value)));
			}
		}
		
		/// <summary>
		/// Lets a caller raise PortsChanged with any sender and prebuilt args. OnPortsChanged is
		/// different: it builds the args itself and always passes this as sender.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		protected void raise_PortsChanged(object sender, Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs e)
		{
			// The field is copied to a local before the null test, so a concurrent remove that
			// sets it to null between the test and the call cannot cause a null invocation. The
			// read is not done under the lock.
			System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs> handler = this.PortsChangedEvent;
			if ((handler != null))
			{
				// Handlers run synchronously on the calling thread. An exception from one handler
				// stops the later handlers in the list and reaches the caller.
				handler(sender, e);
			}
		}
		
		/// <summary>
		/// Same synchronized Combine and Remove scheme as PortsChanged, for source connector
		/// notifications.
		/// </summary>
		public event System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs> SourceConnectorChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				SourceConnectorChangedEvent = ((System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs>)(System.Delegate.Combine(SourceConnectorChangedEvent, value)));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				SourceConnectorChangedEvent = ((System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs>)(System.Delegate.Remove(SourceConnectorChangedEvent, value)));
			}
		}
		
		/// <summary>
		/// Same copy-then-test raising as raise_PortsChanged, with the sender chosen by the caller.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		protected void raise_SourceConnectorChanged(object sender, Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs e)
		{
			System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs> handler = this.SourceConnectorChangedEvent;
			if ((handler != null))
			{
				handler(sender, e);
			}
		}
		
		/// <summary>
		/// Same accessor scheme as PortsChanged, for sink connector notifications.
		/// </summary>
		public event System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs> SinkConnectorChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				SinkConnectorChangedEvent = ((System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs>)(System.Delegate.Combine(SinkConnectorChangedEvent, value)));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				SinkConnectorChangedEvent = ((System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs>)(System.Delegate.Remove(SinkConnectorChangedEvent, value)));
			}
		}
		
		/// <summary>
		/// Raises SinkConnectorChanged with the caller's sender, using the copy-then-test pattern.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		protected void raise_SinkConnectorChanged(object sender, Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs e)
		{
			System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs> handler = this.SinkConnectorChangedEvent;
			if ((handler != null))
			{
				handler(sender, e);
			}
		}
		
		/// <summary>
		/// Same accessor scheme as PortsChanged, for connector status notifications.
		/// </summary>
		public event System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs> ConnectorStatusChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				ConnectorStatusChangedEvent = ((System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs>)(System.Delegate.Combine(ConnectorStatusChangedEvent, value)));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				ConnectorStatusChangedEvent = ((System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs>)(System.Delegate.Remove(ConnectorStatusChangedEvent, value)));
			}
		}
		
		/// <summary>
		/// Raises ConnectorStatusChanged with the caller's sender, using the copy-then-test
		/// pattern.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		protected void raise_ConnectorStatusChanged(object sender, Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs e)
		{
			System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs> handler = this.ConnectorStatusChangedEvent;
			if ((handler != null))
			{
				handler(sender, e);
			}
		}
		
		/// <summary>
		/// Each read calls the native module again and converts the number to OcaEventID; nothing
		/// is cached.
		/// </summary>
		public static unsafe Oca.Occ.DataTypes.Framework.OcaEventID SourceConnectorChangedEventID
		{
			get
			{
				return ((Oca.Occ.DataTypes.Framework.OcaEventID)(global::OcaNative.Module1.OcaMediaTransportNetwork_GetSourceConnectorChangedEventID()));
			}
		}
		
		/// <summary>
		/// Read afresh from the native module on every access, like SourceConnectorChangedEventID.
		/// </summary>
		public static unsafe Oca.Occ.DataTypes.Framework.OcaEventID SinkConnectorChangedEventID
		{
			get
			{
				return ((Oca.Occ.DataTypes.Framework.OcaEventID)(global::OcaNative.Module1.OcaMediaTransportNetwork_GetSinkConnectorChangedEventID()));
			}
		}
		
		/// <summary>
		/// Same uncached native lookup as the other event ID properties.
		/// </summary>
		public static unsafe Oca.Occ.DataTypes.Framework.OcaEventID ConnectorStatusChangedEventID
		{
			get
			{
				return ((Oca.Occ.DataTypes.Framework.OcaEventID)(global::OcaNative.Module1.OcaMediaTransportNetwork_GetConnectorStatusChangedEventID()));
			}
		}
		
		/// <summary>
		/// Reinterprets m_native as OcaRoot* with a plain pointer cast and no null check, so it
		/// returns whatever m_native holds, including null.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native
		{
			get
			{
				return (global::OcaNative.OcaRoot*)m_native;
			}
		}
		
		/// <summary>
		/// Converts the native callback arguments to managed types and raises PortsChanged with
		/// this as sender. The args are built before the subscriber check, so the conversion work,
		/// and any exception it throws, happens even when nobody is subscribed.
		/// </summary>
		protected unsafe void OnPortsChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, System.UInt32 emitterONo, global::OcaNative.OcaMediaTransportNetworkProxyPortList* ports, global::OcaNative.OcaPropertyChangeType changeType)
		{
			Oca.Occ.DataTypes.Framework.OcaSessionID arg_0 = ((Oca.Occ.DataTypes.Framework.OcaSessionID)(sessionID));
			// The port list pointer is reinterpreted as the generic OcaPortList* before
			// ConvertNativeToManaged builds a managed OcaPortList from it. The other pointer and
			// number arguments go through explicit conversion operators defined on the managed
			// types.
			Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs args = new Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs(arg_0, ((Oca.Occ.DataTypes.OcaBlob)(context)), ((Oca.Occ.DataTypes.Framework.OcaONo)(emitterONo)), Oca.Occ.DataTypes.OcaPortList.ConvertNativeToManaged(((global::OcaNative.OcaPortList*)(ports))), ((Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(changeType)));
			System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkPortsChangedEventArgs> handler = this.PortsChangedEvent;
			if ((handler != null))
			{
				handler(this, args);
			}
		}
		
		/// <summary>
		/// Same flow as OnPortsChanged. Here the native source connector is converted to
		/// OcaMediaSourceConnector, and the changedElement value is passed on as the managed
		/// OcaMediaConnectorElement.
		/// </summary>
		protected unsafe void OnSourceConnectorChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, System.UInt32 emitterONo, global::OcaNative.OcaMediaSourceConnector* sourceConnector, global::OcaNative.OcaPropertyChangeType changeType, global::OcaNative.OcaMediaConnectorElement changedElement)
		{
			Oca.Occ.DataTypes.Framework.OcaSessionID arg_0 = ((Oca.Occ.DataTypes.Framework.OcaSessionID)(sessionID));
			Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs args = new Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs(arg_0, ((Oca.Occ.DataTypes.OcaBlob)(context)), ((Oca.Occ.DataTypes.Framework.OcaONo)(emitterONo)), ((Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaSourceConnector)(sourceConnector)), ((Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(changeType)), ((Oca.Occ.DataTypes.EventSubscription.OcaMediaConnectorElement)(changedElement)));
			System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSourceConnectorChangedEventArgs> handler = this.SourceConnectorChangedEvent;
			if ((handler != null))
			{
				handler(this, args);
			}
		}
		
		/// <summary>
		/// Mirror of OnSourceConnectorChanged for sink connectors, converting the native pointer to
		/// OcaMediaSinkConnector.
		/// </summary>
		protected unsafe void OnSinkConnectorChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, System.UInt32 emitterONo, global::OcaNative.OcaMediaSinkConnector* sinkConnector, global::OcaNative.OcaPropertyChangeType changeType, global::OcaNative.OcaMediaConnectorElement changedElement)
		{
			Oca.Occ.DataTypes.Framework.OcaSessionID arg_0 = ((Oca.Occ.DataTypes.Framework.OcaSessionID)(sessionID));
			Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs args = new Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs(arg_0, ((Oca.Occ.DataTypes.OcaBlob)(context)), ((Oca.Occ.DataTypes.Framework.OcaONo)(emitterONo)), ((Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaSinkConnector)(sinkConnector)), ((Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(changeType)), ((Oca.Occ.DataTypes.EventSubscription.OcaMediaConnectorElement)(changedElement)));
			System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkSinkConnectorChangedEventArgs> handler = this.SinkConnectorChangedEvent;
			if ((handler != null))
			{
				handler(this, args);
			}
		}
		
		/// <summary>
		/// Status notifications carry no change type, only the converted connector status next to
		/// the session, context and emitter.
		/// </summary>
		protected unsafe void OnConnectorStatusChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, System.UInt32 emitterONo, global::OcaNative.OcaMediaConnectorStatus* connectorStatus)
		{
			Oca.Occ.DataTypes.Framework.OcaSessionID arg_0 = ((Oca.Occ.DataTypes.Framework.OcaSessionID)(sessionID));
			// The connector status pointer becomes an OcaMediaConnectorStatus through its explicit
			// conversion. If that conversion throws, no handler is called.
			Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs args = new Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs(arg_0, ((Oca.Occ.DataTypes.OcaBlob)(context)), ((Oca.Occ.DataTypes.Framework.OcaONo)(emitterONo)), ((Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorStatus)(connectorStatus)));
			System.EventHandler<Oca.Occ.Proxies.Networks.Events.OcaMediaTransportNetworkConnectorStatusChangedEventArgs> handler = this.ConnectorStatusChangedEvent;
			if ((handler != null))
			{
				handler(this, args);
			}
		}
		
		/// <summary>
		/// Internal entry points that let other code in this assembly reach the protected On
		/// methods; each forwards the raw native arguments unchanged.
		/// </summary>
		internal unsafe void InternalOnPortsChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, System.UInt32 emitterONo, global::OcaNative.OcaMediaTransportNetworkProxyPortList* ports, global::OcaNative.OcaPropertyChangeType changeType)
		{
			this.OnPortsChanged(sessionID, context, emitterONo, ports, changeType);
		}
		
		internal unsafe void InternalOnSourceConnectorChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, System.UInt32 emitterONo, global::OcaNative.OcaMediaSourceConnector* sourceConnector, global::OcaNative.OcaPropertyChangeType changeType, global::OcaNative.OcaMediaConnectorElement changedElement)
		{
			this.OnSourceConnectorChanged(sessionID, context, emitterONo, sourceConnector, changeType, changedElement);
		}
		
		internal unsafe void InternalOnSinkConnectorChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, System.UInt32 emitterONo, global::OcaNative.OcaMediaSinkConnector* sinkConnector, global::OcaNative.OcaPropertyChangeType changeType, global::OcaNative.OcaMediaConnectorElement changedElement)
		{
			this.OnSinkConnectorChanged(sessionID, context, emitterONo, sinkConnector, changeType, changedElement);
		}
		
		internal unsafe void InternalOnConnectorStatusChanged(System.UInt16 sessionID, global::OcaNative.OcaBlob* context, System.UInt32 emitterONo, global::OcaNative.OcaMediaConnectorStatus* connectorStatus)
		{
			this.OnConnectorStatusChanged(sessionID, context, emitterONo, connectorStatus);
		}
		
		/// <summary>
		/// Runs Destructor2 only if it has not already run through this path. The flag is set only
		/// after Destructor2 returns normally.
		/// </summary>
		private void Destructor1()
		{
			if (!m_bDisposed)
			{
				Destructor2();
			}
			m_bDisposed = true;
		}
		
		/// <summary>
		/// When disposing is true, the once-guarded Destructor1 runs. When it is false, Destructor2
		/// is called directly, without checking m_bDisposed. Each finally ensures base.Dispose
		/// still runs if teardown throws. On .NET Framework, the attribute also lets these blocks
		/// run for corrupted-state exceptions.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
		    if (disposing)
		    {
		        try
		        {
		            Destructor1();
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
		            Destructor2();
		        }
		        finally
		        {
		            base.Dispose(false);
		        }
		    }
		}
    }
}
#pragma warning restore 108
#pragma warning restore 114
