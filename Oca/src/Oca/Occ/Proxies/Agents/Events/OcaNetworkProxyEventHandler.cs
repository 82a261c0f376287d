/*
 * Defines the event-argument types for network property changes and the handler that raises them
 * from native notification values. Each argument type passes session, context, emitter and change
 * type to PropertyChangedEventArgs and adds one read-only value fixed at construction. The
 * handler's internal InternalOn... methods forward to protected On... methods. When the matching
 * event has subscribers, these convert the native value (structs by explicit conversion, native
 * lists into read-only collections through converter classes) and raise the event with this
 * handler as sender. Disposal detaches the event handlers before base cleanup.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Collections.ObjectModel;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.Proxies.Agents.Events;
using Oca.Occ.Proxies.Events;


namespace Oca.Occ.Proxies.Agents.Events
{    
    /// <summary>
    /// The constructor is internal, as in the other argument types here, so only code in this
    /// assembly creates these objects. Subscribers can read the values but not change them.
    /// </summary>
    public class OcaNetworkIDAdvertisedChangedEventArgs : PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Network.OcaNetworkNodeID m_idAdvertised;
        public Oca.Occ.DataTypes.Network.OcaNetworkNodeID IDAdvertised
        {
            get { return m_idAdvertised; }
        }
        internal OcaNetworkIDAdvertisedChangedEventArgs(
            OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
            Oca.Occ.DataTypes.Network.OcaNetworkNodeID idAdvertised, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            m_idAdvertised = idAdvertised;
        }
    }
    
    public class OcaNetworkSystemInterfacesChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Holds the collection reference it receives without making a copy, so its contents are
        /// whatever the converter produced.
        /// </summary>
        private ReadOnlyCollection<OcaNetworkSystemInterfaceID> m_interfaces;
        public ReadOnlyCollection<OcaNetworkSystemInterfaceID> Interfaces
        {
            get { return m_interfaces; }
        }
        internal OcaNetworkSystemInterfacesChangedEventArgs(
            OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
            ReadOnlyCollection<OcaNetworkSystemInterfaceID> interfaces, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            m_interfaces = interfaces;
        }
    }
    
    public class OcaNetworkMediaPortsChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Object numbers of the media ports, stored as given, like Interfaces.
        /// </summary>
        private ReadOnlyCollection<OcaONo> m_mediaPorts;
        public ReadOnlyCollection<OcaONo> MediaPorts
        {
            get { return m_mediaPorts; }
        }
        internal OcaNetworkMediaPortsChangedEventArgs(
            OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
            ReadOnlyCollection<OcaONo> mediaPorts, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            m_mediaPorts = mediaPorts;
        }
    }
    
    public class OcaNetworkStatisticsChangedEventArgs : PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.Network.OcaNetworkStatistics m_statistics;
        public Oca.Occ.DataTypes.Network.OcaNetworkStatistics Statistics
        {
            get { return m_statistics; }
        }
        internal OcaNetworkStatisticsChangedEventArgs(
            OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo,
            Oca.Occ.DataTypes.Network.OcaNetworkStatistics statistics, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
                : base(sessionID, context, emitterONo, changeType)
        {
            m_statistics = statistics;
        }
    }
}
namespace Oca.Occ.Proxies.Agents.Events
{
	public partial class OcaNetworkEventHandler : OcaAgentEventHandler
	{
		public event EventHandler<OcaNetworkIDAdvertisedChangedEventArgs> IDAdvertisedChanged;
		/// <summary>
		/// Reads the event into a local before the null test, so an unsubscribe on another thread
		/// between the test and the call cannot leave a null delegate to invoke. The other raise_
		/// helpers work the same way.
		/// </summary>
		protected void raise_IDAdvertisedChanged(Object sender, OcaNetworkIDAdvertisedChangedEventArgs e)
		{
			EventHandler<OcaNetworkIDAdvertisedChangedEventArgs> handler = this.IDAdvertisedChanged;
			if (null != handler) 
			{
				handler(sender, e); // dispatch event 
			}
		}
		
		public event EventHandler<OcaNetworkSystemInterfacesChangedEventArgs> SystemInterfacesChanged;
		protected void raise_SystemInterfacesChanged(Object sender, OcaNetworkSystemInterfacesChangedEventArgs e)
		{
			EventHandler<OcaNetworkSystemInterfacesChangedEventArgs> handler = this.SystemInterfacesChanged;
			if (null != handler) 
			{
				handler(sender, e); // dispatch event 
			}
		}
		
		public event EventHandler<OcaNetworkMediaPortsChangedEventArgs> MediaPortsChanged;
		protected void raise_MediaPortsChanged(Object sender, OcaNetworkMediaPortsChangedEventArgs e)
		{
			EventHandler<OcaNetworkMediaPortsChangedEventArgs> handler = this.MediaPortsChanged;
			if (null != handler) 
			{
				handler(sender, e); // dispatch event 
			}
		}
		
		public event EventHandler<OcaNetworkStatisticsChangedEventArgs> StatisticsChanged;
		protected void raise_StatisticsChanged(Object sender, OcaNetworkStatisticsChangedEventArgs e)
		{
			EventHandler<OcaNetworkStatisticsChangedEventArgs> handler = this.StatisticsChanged;
			if (null != handler) 
			{
				handler(sender, e); // dispatch event 
			}
		}

		/// <summary>
		/// Native network event-handler object. Native upcasts it to OcaRoot* so the base class can
		/// use it without knowing the concrete native type.
		/// </summary>
		private unsafe global::OcaNative.OcaNetworkProxy.EventHandler* m_native;
		
		protected unsafe override global::OcaNative.OcaRoot* Native
		{
			get
			{
				return (global::OcaNative.OcaRoot*) m_native;
			}
		}

		/// <summary>
		/// Pointers are dereferenced only after the subscriber check; from then on, context and
		/// idAdvertised must both be valid. The node ID is converted to the managed
		/// OcaNetworkNodeID by explicit conversion. changeType is narrowed to Byte and mapped to
		/// the managed enum by numeric value.
		/// </summary>
		protected unsafe void OnIDAdvertisedChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkNodeID* idAdvertised, OcaPropertyChangeType changeType)
		{
			OcaSessionID managedSessionID = ((OcaSessionID)((UInt16) sessionID));
			EventHandler<OcaNetworkIDAdvertisedChangedEventArgs> eh = this.IDAdvertisedChanged;
			if (null != eh)
			{
				OcaNetworkIDAdvertisedChangedEventArgs args = new OcaNetworkIDAdvertisedChangedEventArgs(managedSessionID
					, (Oca.Occ.DataTypes.OcaBlob)(*context)
					, (OcaONo)((UInt32) emitterONo)
					, (Oca.Occ.DataTypes.Network.OcaNetworkNodeID)(*idAdvertised)
					, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) ((Byte) changeType));

				eh(this, args); // dispatch event
			}
		}

		/// <summary>
		/// The interfaces pointer is reinterpreted as a NativeNetworkSystemInterfaceList pointer
		/// with no data conversion, so the two native list types must share their layout. The
		/// converter then builds the read-only collection that the event args store.
		/// </summary>
		protected unsafe void OnSystemInterfacesChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkProxyNetworkSystemInterfaceIDList* interfaces, OcaPropertyChangeType changeType)
		{
			OcaSessionID managedSessionID = ((OcaSessionID)((UInt16) sessionID));
			EventHandler<OcaNetworkSystemInterfacesChangedEventArgs> eh = this.SystemInterfacesChanged;
			if (null != eh)
			{
				OcaNetworkSystemInterfacesChangedEventArgs args = new OcaNetworkSystemInterfacesChangedEventArgs(managedSessionID
					, (Oca.Occ.DataTypes.OcaBlob)(*context)
					, (OcaONo)((UInt32) emitterONo)
					, Oca.Occ.DataTypes.NetworkSystemInterfaceConverter.ConvertNativeToManaged((global::OcaNative.NativeNetworkSystemInterfaceList*) interfaces)
					, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) ((Byte) changeType));

				eh(this, args); // dispatch event
			}
		}

		/// <summary>
		/// The proxy-specific ONo list pointer is likewise reinterpreted as a NativeONoList. It is
		/// then turned into a read-only collection of OcaONo by the list converter.
		/// </summary>
		protected unsafe void OnMediaPortsChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkProxyONoList* mediaPorts, OcaPropertyChangeType changeType)
		{
			OcaSessionID managedSessionID = ((OcaSessionID)((UInt16) sessionID));
			EventHandler<OcaNetworkMediaPortsChangedEventArgs> eh = this.MediaPortsChanged;
			if (null != eh)
			{
				OcaNetworkMediaPortsChangedEventArgs args = new OcaNetworkMediaPortsChangedEventArgs(managedSessionID
					, (Oca.Occ.DataTypes.OcaBlob)(*context)
					, (OcaONo)((UInt32) emitterONo)
					, Oca.Occ.DataTypes.ONoListConverter.ConvertNativeToManaged((global::OcaNative.NativeONoList*) mediaPorts)
					, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) ((Byte) changeType));

				eh(this, args); // dispatch event
			}
		}

		/// <summary>
		/// The statistics pointer is dereferenced and explicitly converted to the managed
		/// OcaNetworkStatistics, so it must be non-null whenever a subscriber is attached.
		/// </summary>
		protected unsafe void OnStatisticsChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkStatistics* statistics, OcaPropertyChangeType changeType)
		{
			OcaSessionID managedSessionID = ((OcaSessionID)((UInt16) sessionID));
			EventHandler<OcaNetworkStatisticsChangedEventArgs> eh = this.StatisticsChanged;
			if (null != eh)
			{
				OcaNetworkStatisticsChangedEventArgs args = new OcaNetworkStatisticsChangedEventArgs(managedSessionID
					, (Oca.Occ.DataTypes.OcaBlob)(*context)
					, (OcaONo)((UInt32) emitterONo)
					, (Oca.Occ.DataTypes.Network.OcaNetworkStatistics)(*statistics)
					, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType) ((Byte) changeType));

				eh(this, args); // dispatch event
			}
		}

		/// <summary>
		/// These wrappers let other code in the same assembly reach the protected On... methods
		/// without widening their access.
		/// </summary>
		internal unsafe void InternalOnIDAdvertisedChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkNodeID* idAdvertised, OcaPropertyChangeType changeType)
		{
			this.OnIDAdvertisedChanged(sessionID, context, emitterONo, idAdvertised, changeType);
		}
		internal unsafe void InternalOnSystemInterfacesChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkProxyNetworkSystemInterfaceIDList* interfaces, OcaPropertyChangeType changeType)
		{
			this.OnSystemInterfacesChanged(sessionID, context, emitterONo, interfaces, changeType);
		}
		internal unsafe void InternalOnMediaPortsChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkProxyONoList* mediaPorts, OcaPropertyChangeType changeType)
		{
			this.OnMediaPortsChanged(sessionID, context, emitterONo, mediaPorts, changeType);
		}
		internal unsafe void InternalOnStatisticsChanged(
			ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaNetworkStatistics* statistics, OcaPropertyChangeType changeType)
		{
			this.OnStatisticsChanged(sessionID, context, emitterONo, statistics, changeType);
		}

		/// <summary>
		/// Set by DisposeWorker so repeated Dispose(true) calls remove the handlers only once.
		/// </summary>
		private bool m_bDisposed = false;

		/// <summary>
		/// Both branches run base.Dispose in finally, so base cleanup happens even if removing
		/// handlers throws. Only the disposing branch checks the flag; the other calls
		/// RemoveAllEventHandlers directly.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeWorker();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
			else
			{
				try
				{
					this.RemoveAllEventHandlers();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
		}

		/// <summary>
		/// The flag is set after removal. If RemoveAllEventHandlers throws, m_bDisposed stays false
		/// and a later Dispose(true) retries.
		/// </summary>
		private void DisposeWorker()
		{
			if (false == m_bDisposed)
			{
				this.RemoveAllEventHandlers();
			}
			m_bDisposed = true;
		}
	}
}
