using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Oca.Ocf
{
	/// <summary>
	/// Base of the protocol-specific parameters that OcaCommandHandlerController.Connect takes.
	/// </summary>
	public abstract class OcaConnectParameters : IDisposable
	{
		[SpecialName]
		internal IntPtr op_Implicit() => NativeParameters;

		/// <summary>
		/// Subclasses supply the native parameter block that Connect passes on.
		/// </summary>
		protected abstract IntPtr NativeParameters
		{
			get;
		}

		protected OcaConnectParameters()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public class ConnectionLostEventArgs : EventArgs
	{
		private OcaSessionID m_sessionID;

		public OcaSessionID SessionID => m_sessionID;

		internal ConnectionLostEventArgs(OcaSessionID sessionID)
		{
			m_sessionID = sessionID;
		}
	}

	public class ConnectionEstablishedEventArgs : EventArgs
	{
		private OcaSessionID m_sessionID;

		public OcaSessionID SessionID => m_sessionID;

		internal ConnectionEstablishedEventArgs(OcaSessionID sessionID)
		{
			m_sessionID = sessionID;
		}
	}

	public class KeepAliveReceivedEventArgs : EventArgs
	{
		private OcaSessionID m_sessionID;

		public OcaSessionID SessionID => m_sessionID;

		internal KeepAliveReceivedEventArgs(OcaSessionID sessionID)
		{
			m_sessionID = sessionID;
		}
	}

	/// <summary>
	/// The connection manager of the controller side: it opens and closes sessions to devices,
	/// keeps them alive with heartbeats and reports sessions that are established or lost.
	/// </summary>
	public sealed class OcaCommandHandlerController : IDisposable
	{
		private static OcaCommandHandlerController s_singleton = null;

		private bool m_bDisposed;

		[SecurityCritical]
		private IntPtr m_native;

		/// <summary>
		/// Held here so the native side's callbacks stay reachable as long as this object.
		/// </summary>
		private HostInterfaceNative.SessionCallback m_connectionLostCallback;

		private HostInterfaceNative.SessionCallback m_connectionEstablishedCallback;

		private HostInterfaceNative.SessionCallback m_keepAliveReceivedCallback;

		private int m_pendingConnections;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler<ConnectionLostEventArgs> ConnectionLost;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler<ConnectionEstablishedEventArgs> ConnectionEstablished;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler<KeepAliveReceivedEventArgs> KeepAliveReceived;

		public static OcaCommandHandlerController Instance
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				if (null == s_singleton)
				{
					s_singleton = new OcaCommandHandlerController();
				}
				return s_singleton;
			}
		}

		private OcaCommandHandlerController()
		{
			m_bDisposed = false;
			m_connectionLostCallback = new HostInterfaceNative.SessionCallback(OnConnectionLost);
			m_connectionEstablishedCallback = new HostInterfaceNative.SessionCallback(OnConnectionEstablished);
			m_keepAliveReceivedCallback = new HostInterfaceNative.SessionCallback(OnKeepAliveReceived);
			m_native = HostInterfaceNative.OcaCommandHandlerController_Create(m_connectionLostCallback, m_connectionEstablishedCallback, m_keepAliveReceivedCallback);
		}

		/// <summary>
		/// Seconds between heartbeats on an idle session; a session that stays silent for three
		/// heartbeat times is reported lost.
		/// </summary>
		public OcaUint16 HeartbeatTime
		{
			get
			{
				OcaUint16 heartbeatTime = HostInterfaceNative.OcaCommandHandlerController_GetHeartbeatTime(m_native);
				GC.KeepAlive(this);
				return heartbeatTime;
			}
			set
			{
				HostInterfaceNative.OcaCommandHandlerController_SetHeartbeatTime(m_native, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Milliseconds that one pass of the command handler's run loop may wait for messages.
		/// </summary>
		public OcaUint32 RunTimeout
		{
			get
			{
				OcaUint32 runTimeout = HostInterfaceNative.OcaCommandHandlerController_GetRunTimeout(m_native);
				GC.KeepAlive(this);
				return runTimeout;
			}
			set
			{
				HostInterfaceNative.OcaCommandHandlerController_SetRunTimeout(m_native, value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The connects that have been entered and have not yet returned.
		/// </summary>
		public int NumberOfPendingConnections => Volatile.Read(ref m_pendingConnections);

		public bool Initialize(OcaUint32 maxMessageBufferSize)
		{
			bool initialized = HostInterfaceNative.OcaCommandHandlerController_Initialize(m_native, maxMessageBufferSize);
			GC.KeepAlive(this);
			return initialized;
		}

		/// <summary>
		/// Opens a session to the device that the parameters name, through the network object
		/// networkONo. Returns OcaSessionID.Invalid when the device cannot be reached.
		/// </summary>
		public OcaSessionID Connect(OcaONo networkONo, OcaConnectParameters connectParameters)
		{
			if (null == connectParameters)
			{
				throw new ArgumentNullException("connectParameters");
			}
			ushort sessionID;
			bool connected;
			Interlocked.Increment(ref m_pendingConnections);
			try
			{
				connected = HostInterfaceNative.OcaCommandHandlerController_Connect(m_native, (uint)networkONo, connectParameters.op_Implicit(), out sessionID);
			}
			finally
			{
				Interlocked.Decrement(ref m_pendingConnections);
			}
			GC.KeepAlive(connectParameters);
			GC.KeepAlive(this);
			return connected ? (OcaSessionID)sessionID : OcaSessionID.Invalid;
		}

		public bool Disconnect(OcaSessionID sessionID)
		{
			bool disconnected = HostInterfaceNative.OcaCommandHandlerController_Disconnect(m_native, (ushort)sessionID);
			GC.KeepAlive(this);
			return disconnected;
		}

		public OcaBoolean IsSessionIDValid(OcaSessionID sessionID)
		{
			bool valid = HostInterfaceNative.OcaCommandHandlerController_IsSessionIDValid(m_native, (ushort)sessionID);
			GC.KeepAlive(this);
			return valid;
		}

		/// <summary>
		/// The writer that marshals parameters for the session's protocol.
		/// </summary>
		public unsafe OcaWriter GetWriter(OcaSessionID sessionID)
		{
			IntPtr writer = HostInterfaceNative.OcaCommandHandlerController_GetWriter(m_native, (ushort)sessionID);
			GC.KeepAlive(this);
			return (IntPtr.Zero == writer) ? null : new OcaWriter((global::OcaNative.IOcaWriter*)(void*)writer);
		}

		/// <summary>
		/// The reader that unmarshals parameters for the session's protocol.
		/// </summary>
		public unsafe OcaReader GetReader(OcaSessionID sessionID)
		{
			IntPtr reader = HostInterfaceNative.OcaCommandHandlerController_GetReader(m_native, (ushort)sessionID);
			GC.KeepAlive(this);
			return (IntPtr.Zero == reader) ? null : new OcaReader((global::OcaNative.IOcaReader*)(void*)reader);
		}

		/// <summary>
		/// Closes every session and stops the run loop; Initialize starts it again.
		/// </summary>
		public void Shutdown()
		{
			HostInterfaceNative.OcaCommandHandlerController_Shutdown(m_native);
			GC.KeepAlive(this);
		}

		private void OnConnectionLost(ushort sessionID)
		{
			ConnectionLost?.Invoke(this, new ConnectionLostEventArgs((OcaSessionID)sessionID));
		}

		private void OnConnectionEstablished(ushort sessionID)
		{
			ConnectionEstablished?.Invoke(this, new ConnectionEstablishedEventArgs((OcaSessionID)sessionID));
		}

		private void OnKeepAliveReceived(ushort sessionID)
		{
			KeepAliveReceived?.Invoke(this, new KeepAliveReceivedEventArgs((OcaSessionID)sessionID));
		}

		public void Dispose()
		{
			if (!m_bDisposed)
			{
				HostInterfaceNative.OcaCommandHandlerController_Destroy(m_native);
				m_native = IntPtr.Zero;
				if (s_singleton == this)
				{
					s_singleton = null;
				}
			}
			m_bDisposed = true;
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Builds the objects of the local OCA device; the director drives it.
	/// </summary>
	public abstract class OcaBuilder
	{
		[SpecialName]
		internal IntPtr op_Implicit() => Native;

		protected abstract IntPtr Native
		{
			get;
		}

		protected OcaBuilder()
		{
		}
	}

	/// <summary>
	/// The builder of a plain device: the managers every OCA device has and the root block.
	/// </summary>
	public class OcaDeviceBuilder : OcaBuilder
	{
		[SecurityCritical]
		private IntPtr m_native;

		public OcaDeviceBuilder()
		{
			m_native = HostInterfaceNative.OcaDeviceBuilder_Create();
		}

		protected override IntPtr Native => m_native;
	}

	/// <summary>
	/// Constructs and destructs the local device's objects with a builder.
	/// </summary>
	public class OcaDirector
	{
		private OcaBuilder m_builder;

		[SecurityCritical]
		private IntPtr m_native;

		/// <param name="builder">The builder that makes the objects.</param>
		/// <param name="nrUserDefinedMethods">The number of user-defined methods requested; 0 requests all.</param>
		/// <param name="withProperties">Whether the objects keep property storage.</param>
		/// <param name="withEvents">Whether the objects raise events.</param>
		public OcaDirector(OcaBuilder builder, OcaUint16 nrUserDefinedMethods, OcaBoolean withProperties, OcaBoolean withEvents)
		{
			if (null == builder)
			{
				throw new ArgumentNullException("builder");
			}
			m_builder = builder;
			m_native = HostInterfaceNative.OcaDirector_Create(builder.op_Implicit(), nrUserDefinedMethods, (bool)withProperties, (bool)withEvents);
		}

		public bool ConstructObjects()
		{
			bool constructed = HostInterfaceNative.OcaDirector_ConstructObjects(m_native);
			GC.KeepAlive(m_builder);
			GC.KeepAlive(this);
			return constructed;
		}

		public void DestructObjects()
		{
			HostInterfaceNative.OcaDirector_DestructObjects(m_native);
			GC.KeepAlive(this);
		}
	}
}
