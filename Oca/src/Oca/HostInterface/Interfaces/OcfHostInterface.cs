using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Security;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Oca.HostInterface.Interfaces
{
	/// <summary>
	/// Severity of a log message. A lower value is more severe; the level set with
	/// OcfHostInterface.SetLogLevel lets through every message whose value is not above it.
	/// </summary>
	[Flags]
	public enum LogLevel : uint
	{
		Error = 1,
		Warning = 2,
		Info = 4,
		Debug = 8
	}

	/// <summary>
	/// The IP control networks an OCP.1 host interface opens.
	/// </summary>
	public enum SupportedIpControlNetwork
	{
		Tcp = 0,
		IPv4 = 1,
		IPv6 = 2
	}

	/// <summary>
	/// Transport of an OCP.1 connection. The other spellings are the names callers use for the same
	/// value.
	/// </summary>
	public enum SocketNetworkProtocolType
	{
		Tcp = 0,
		TcpProtocol = Tcp,
		PROTOCOL_TCP = Tcp,
		Udp = 1,
		TCPandUDP = 2
	}

	/// <summary>
	/// Result codes of the zero-configuration (DNS-SD) calls.
	/// </summary>
	public enum ZeroConfStatusCode
	{
		SUCCESS = 0,
		UNKNOWN = -65537,
		NO_SUCH_NAME = -65538,
		NO_MEMORY = -65539,
		BAD_PARAM = -65540,
		BAD_REFERENCE = -65541,
		BAD_STATE = -65542,
		NOT_INITIALIZED = -65551,
		ALREADY_REGISTERED = -65547,
		NAME_CONFLICT = -65548,
		SERVICE_NOT_RUNNING = -65563
	}

	public class LogMessageEventArgs : EventArgs
	{
		private LogLevel m_logLevel;

		private string m_message;

		private ushort m_sessionID;

		public LogLevel LogLevel => m_logLevel;

		public string Message => m_message;

		public ushort SessionID => m_sessionID;

		internal LogMessageEventArgs(LogLevel logLevel, string message, ushort sessionID)
		{
			m_logLevel = logLevel;
			m_message = message;
			m_sessionID = sessionID;
		}
	}

	public abstract class OcfHostInterfaceFactory : IDisposable
	{
		[SpecialName]
		internal IntPtr op_Implicit() => Native;

		/// <summary>
		/// Subclasses supply the native factory that Initialize passes to the host.
		/// </summary>
		protected abstract IntPtr Native
		{
			get;
		}

		protected OcfHostInterfaceFactory()
		{
		}

		public virtual void Dispose()
		{
		}
	}

	/// <summary>
	/// The OCA framework host interface: lifetime of the host layer, logging and the pre-shared key
	/// store used by secure connections.
	/// </summary>
	public sealed class OcfHostInterface : IDisposable
	{
		/// <summary>
		/// The longest pre-shared key, in bytes, that AddPsk accepts.
		/// </summary>
		public const int MaximumPskLength = 512;

		private static OcfHostInterface s_singleton = null;

		private static LogLevel s_logLevel = LogLevel.Debug;

		private bool m_bDisposed;

		[SecurityCritical]
		private IntPtr m_native;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler<LogMessageEventArgs> LogMessage;

		public static OcfHostInterface Instance
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				// Created lazily on first read; Dispose clears it so a later read makes a new one.
				if (null == s_singleton)
				{
					s_singleton = new OcfHostInterface();
				}
				return s_singleton;
			}
		}

		private OcfHostInterface()
		{
			m_bDisposed = false;
			m_native = HostInterfaceNative.OcfHostInterface_Create();
		}

		public bool Initialize(OcfHostInterfaceFactory factory, ushort nrTimers, ushort nrMutexes, ushort nrEvents, ushort nrThreads)
		{
			if (null == factory)
			{
				throw new ArgumentNullException("factory");
			}
			bool initialized = HostInterfaceNative.OcfHostInterface_Initialize(m_native, factory.op_Implicit(), nrTimers, nrMutexes, nrEvents, nrThreads);
			GC.KeepAlive(this);
			return initialized;
		}

		public void Terminate()
		{
			HostInterfaceNative.OcfHostInterface_Terminate(m_native);
			GC.KeepAlive(this);
		}

		public static void SetLogLevel(LogLevel logLevel)
		{
			s_logLevel = logLevel;
		}

		public static void LogError(string format, params object[] args)
		{
			Log(LogLevel.Error, format, args);
		}

		public static void LogWarning(string format, params object[] args)
		{
			Log(LogLevel.Warning, format, args);
		}

		public static void LogInfo(string format, params object[] args)
		{
			Log(LogLevel.Info, format, args);
		}

		private static void Log(LogLevel logLevel, string format, object[] args)
		{
			// Messages less severe than the level set are dropped before they are formatted.
			if ((uint)logLevel > (uint)s_logLevel)
			{
				return;
			}
			string message = ((args == null) || (args.Length == 0)) ? format : string.Format(CultureInfo.InvariantCulture, format, args);
			Instance.RaiseLogMessage(new LogMessageEventArgs(logLevel, message, 0));
		}

		private void RaiseLogMessage(LogMessageEventArgs e)
		{
			EventHandler<LogMessageEventArgs> logMessage = this.LogMessage;
			if (logMessage != null)
			{
				logMessage(this, e);
			}
		}

		public bool AddPsk(string identity, byte[] psk)
		{
			if (null == identity)
			{
				throw new ArgumentNullException("identity");
			}
			if (null == psk)
			{
				throw new ArgumentNullException("psk");
			}
			// A key longer than the maximum, or a second key under one identity, is refused.
			if (psk.Length > MaximumPskLength)
			{
				return false;
			}
			bool added = HostInterfaceNative.OcfHostInterface_AddPsk(m_native, identity, psk);
			GC.KeepAlive(this);
			return added;
		}

		/// <summary>
		/// Returns the key stored under the identity, or null when there is none.
		/// </summary>
		public byte[] GetPsk(string identity)
		{
			if (null == identity)
			{
				throw new ArgumentNullException("identity");
			}
			byte[] psk = HostInterfaceNative.OcfHostInterface_GetPsk(m_native, identity);
			GC.KeepAlive(this);
			return psk;
		}

		/// <summary>
		/// Removes the key stored under the identity, only when it equals the key given.
		/// </summary>
		public bool RemovePsk(string identity, byte[] psk)
		{
			if (null == identity)
			{
				throw new ArgumentNullException("identity");
			}
			if (null == psk)
			{
				throw new ArgumentNullException("psk");
			}
			bool removed = HostInterfaceNative.OcfHostInterface_RemovePsk(m_native, identity, psk);
			GC.KeepAlive(this);
			return removed;
		}

		public void Dispose()
		{
			if (!m_bDisposed)
			{
				HostInterfaceNative.OcfHostInterface_Destroy(m_native);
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
}
