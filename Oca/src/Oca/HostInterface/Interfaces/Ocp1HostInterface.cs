/*
 * Managed wrappers over native OCP.1 objects: a host interface, services and service browsers. The
 * host interface is created either through its constructor or through the obsolete Instance
 * singleton, and the two ways are mutually exclusive. A successful Initialize starts a background
 * run thread, which Terminate and Dispose stop before calling native teardown. Each service and
 * browser wrapper allocates a native reply object bound to a managed callback; that callback
 * raises the wrapper's event. Service wrappers are cached by native pointer, so repeated lookups
 * of one native service return the same managed object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using System.Runtime;
using System.Runtime.ExceptionServices;

namespace Oca.HostInterface.Interfaces
{
	public sealed partial class Ocp1HostInterface : IDisposable
	{
		/// <summary>
		/// Set at the end of Destroy. A second Dispose then skips the counter, thread and native
		/// teardown.
		/// </summary>
		private bool m_bDisposed;

		private Thread m_runThread;

		/// <summary>
		/// True from StartThread until StopThread. StopThread uses it to decide whether there is a
		/// thread to join.
		/// </summary>
		private bool m_bRunning;

		[SecurityCritical]
		private unsafe global::OcaNative.Ocp1HostInterface* m_native;

		/// <summary>
		/// Together with s_constructedInstances, enforces that either the singleton or
		/// constructor-made instances exist, but never both.
		/// </summary>
		private static Ocp1HostInterface s_singleton = null;

		private static int s_constructedInstances = 0;

		[Obsolete("Use the regular constructor to create an instance")]
		public static Ocp1HostInterface Instance
		{
			get
			{
				// On first access the counter is 0, so the constructor runs and raises it to 1
				// while s_singleton is still null. s_singleton is then stored, so any later direct
				// construction throws.
				if (null == s_singleton)
				{
					if (s_constructedInstances > 0)
					{
						throw new InvalidOperationException("Instances created via the constructor are already present, a singleton instance is not allowed.");
					}
					s_singleton = new Ocp1HostInterface(OcfHostInterface.Instance);
				}
				return s_singleton;
			}
		}

		public unsafe Ocp1HostInterface(OcfHostInterface ocfHostInterface)
		{
			m_bDisposed = false;
			m_runThread = null;
			m_bRunning = false;
			m_native = null;
			// Casting to object makes this a reference comparison that bypasses any overloaded
			// equality operator.
			if (null == (object)ocfHostInterface)
			{
				throw new ArgumentNullException("ocfHostInterface");
			}
			if (null != s_singleton)
			{
				throw new InvalidOperationException("A singleton instance is already present, construction via constructor not allowed.");
			}
			// The native object is created only after both checks pass, so a throwing check leaves
			// the instance counter unchanged.
			m_native = global::OcaNative.Module1.Ocp1HostInterface_Create();
			s_constructedInstances++;
			GC.KeepAlive(this);
		}

		private unsafe void Destroy()
		{
			if (!m_bDisposed)
			{
				s_constructedInstances--;
				// The run thread is stopped first, so the native destroy happens only after it has
				// been joined or aborted. Clearing s_singleton lets Instance or the constructor be
				// used again.
				StopThread();
				s_singleton = null;
				global::OcaNative.Module1.Ocp1HostInterface_Destroy();
				m_native = null;
			}
			m_bDisposed = true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Initialize(Ocp1HostInterfaceFactory factory, ushort nrSockets, ushort nrServices, ushort nrBrowsers, SupportedIpControlNetwork supportedNetworks)
		{
			if (null == factory)
			{
				throw new ArgumentNullException("factory");
			}
			// The managed network enum is cast by value to the native one, so their underlying
			// values must match. The run thread starts only when native initialization returns
			// true; on false, no thread is started.
			bool initialized = global::OcaNative.Module1.Ocp1HostInterface_Initialize(m_native, factory.op_Implicit(), nrSockets, nrServices, nrBrowsers, (global::OcaNative.SupportedIpControlNetwork)supportedNetworks);
			if (initialized)
			{
				StartThread();
			}
			return initialized;
		}

		[Obsolete("Use the overload with an additional parameter instead.")]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Initialize(Ocp1HostInterfaceFactory factory, ushort nrSockets, ushort nrServices, ushort nrBrowsers)
		{
			// Callers of this overload get TCP as the only supported network.
			return Initialize(factory, nrSockets, nrServices, nrBrowsers, SupportedIpControlNetwork.Tcp);
		}

		/// <summary>
		/// Does not set m_bDisposed, so a later Dispose still runs the full Destroy path, including
		/// the counter decrement.
		/// </summary>
		public unsafe void Terminate()
		{
			StopThread();
			global::OcaNative.Module1.Ocp1HostInterface_Terminate(m_native);
			GC.KeepAlive(this);
		}

		[SpecialName]
		public unsafe global::OcaNative.Ocp1HostInterface* op_Implicit() => m_native;

		/// <summary>
		/// The finalizer-path counterpart of Destroy. It touches only the native object and leaves
		/// the static counter, singleton and thread state unchanged.
		/// </summary>
		private unsafe void FinalizeNative()
		{
			global::OcaNative.Module1.Ocp1HostInterface_Destroy();
			m_native = null;
		}

		private void StartThread()
		{
			m_bRunning = true;
			m_runThread = new Thread(new ParameterizedThreadStart(RunOcp1HostInterface));
			m_runThread.Name = "Ocp1HostInterfaceRunThread";
			// As a background thread it does not keep the process alive, and it receives this
			// instance as its start parameter.
			m_runThread.IsBackground = true;
			m_runThread.Start(this);
		}

		private void StopThread()
		{
			if (m_bRunning)
			{
				m_bRunning = false;
				// Waits up to 5000 ms for the run thread to end before aborting it.
				if (!m_runThread.Join(5000))
				{
					m_runThread.Abort();
				}
				m_runThread = null;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Destroy();
				return;
			}
			FinalizeNative();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
	/// <summary>
	/// Subclasses supply the native factory pointer through Native, and Initialize reads it through
	/// the internal op_Implicit.
	/// </summary>
	public abstract class Ocp1HostInterfaceFactory
	{
		[SpecialName]
		internal unsafe global::OcaNative.Ocp1HostInterfaceFactory* op_Implicit() => Native;

		protected abstract unsafe global::OcaNative.Ocp1HostInterfaceFactory* Native
		{
			get;
		}

		protected Ocp1HostInterfaceFactory()
		{
		}
	}
	public class ServiceRegisterReplyEventArgs : EventArgs
	{
		private ZeroConfStatusCode m_statusCode;

		public ZeroConfStatusCode StatusCode => m_statusCode;

		internal ServiceRegisterReplyEventArgs(ZeroConfStatusCode statusCode)
		{
			m_statusCode = statusCode;
		}
	}

	public partial class Ocp1Service : IDisposable
	{
		private bool m_bDisposed;

		[SecurityCritical]
		private unsafe global::OcaNative.IOcp1Service* m_native;

		private bool m_nativeOwner;

		private string m_name;

		private string m_registrationType;

		private string m_fullName;

		private string m_hostName;

		private string m_hostIpAddress;

		private ushort m_port;

		private ReadOnlyCollection<string> m_txtRecord;

		private string m_domainName;

		private uint m_interfaceIndex;

		[SecurityCritical]
		private unsafe global::OcaNative.Ocp1ServiceRegisterReply* m_registerReply;

		private object m_disposeMutex;

		/// <summary>
		/// Maps a native service address to its wrapper. It is guarded by locking the dictionary
		/// itself, both here in the constructor and in GetWrapperForNative.
		/// </summary>
		private static Dictionary<IntPtr, Ocp1Service> s_services = new Dictionary<IntPtr, Ocp1Service>();

		/// <summary>
		/// The Synchronized option serializes the event's add and remove accessors.
		/// </summary>
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler<ServiceRegisterReplyEventArgs> ServiceRegisterReply;

		[SpecialName]
		protected void raise_ServiceRegisterReply(object sender, ServiceRegisterReplyEventArgs e)
		{
			// Copying the handler into a local first means an unsubscribe that happens after the
			// null check cannot cause a call through null.
			EventHandler<ServiceRegisterReplyEventArgs> serviceRegisterReply = this.ServiceRegisterReply;
			if (serviceRegisterReply != null)
			{
				serviceRegisterReply(sender, e);
			}
		}

		internal unsafe Ocp1Service(global::OcaNative.IOcp1Service* native, [MarshalAs(UnmanagedType.U1)] bool nativeOwner)
		{
			m_bDisposed = false;
			m_native = native;
			m_nativeOwner = nativeOwner;
			m_name = null;
			m_registrationType = null;
			m_fullName = null;
			m_hostName = null;
			m_hostIpAddress = null;
			m_port = 0;
			m_txtRecord = null;
			m_domainName = null;
			m_interfaceIndex = 0u;
			m_registerReply = null;
			m_disposeMutex = new object();
			// Allocates 24 bytes of native memory and constructs the reply object in place, bound
			// to OnServiceRegisterReply. If Construct throws, the flag is still false and the
			// finally block frees the raw memory. If the allocation returns null, m_registerReply
			// stays null and nothing is freed.
			global::OcaNative.Ocp1ServiceRegisterReply* ptr = (global::OcaNative.Ocp1ServiceRegisterReply*)global::OcaNative.Module1.@new(24uL);
			bool nativeFunctionCalled = false;
			global::OcaNative.Ocp1ServiceRegisterReply* registerReply;
			try
			{
				if (ptr != null)
				{
					registerReply = global::OcaNative.Module1.Ocp1ServiceRegisterReply_Construct(ptr, new global::OcaNative.OnServiceRegisterReplyDelegate(this.OnServiceRegisterReply));
					nativeFunctionCalled = true;
				}
				else
				{
					registerReply = null;
					nativeFunctionCalled = true;
				}
			}
			finally
			{
				if (!nativeFunctionCalled)
				{
					global::OcaNative.Module1.delete(ptr, 24uL);
				}
			}
			m_registerReply = registerReply;
			Monitor.Enter(s_services);
			// If the native address is already mapped, the existing entry is kept and this wrapper
			// is not stored.
			if (!s_services.ContainsKey((IntPtr)(void*)m_native))
			{
				s_services.Add((IntPtr)(void*)m_native, this);
			}
			Monitor.Exit(s_services);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// On a cache hit, the existing wrapper is returned and nativeOwner is ignored. On a miss,
		/// the lock is released and the new wrapper registers itself in its constructor. Each call
		/// on a non-owning wrapper refreshes its cached fields from native.
		/// </summary>
		internal unsafe static Ocp1Service GetWrapperForNative(global::OcaNative.IOcp1Service* native, [MarshalAs(UnmanagedType.U1)] bool nativeOwner)
		{
			Monitor.Enter(s_services);
			Ocp1Service ocp1Service;
			if (s_services.ContainsKey((IntPtr)(void*)native))
			{
				ocp1Service = s_services[(IntPtr)(void*)native];
				Monitor.Exit(s_services);
			}
			else
			{
				Monitor.Exit(s_services);
				ocp1Service = new Ocp1Service(native, nativeOwner);
			}
			if (!ocp1Service.m_nativeOwner)
			{
				ocp1Service.CopyNativeData();
			}
			return ocp1Service;
		}

		/// <summary>
		/// Snapshots every Native* property into the managed fields, so later reads do not go back
		/// to native.
		/// </summary>
		private void CopyNativeData()
		{
			m_name = NativeName;
			m_registrationType = NativeRegistrationType;
			m_fullName = NativeFullName;
			m_hostName = NativeHostName;
			m_hostIpAddress = NativeHostIpAddress;
			m_port = NativePort;
			m_txtRecord = NativeTxtRecord;
			m_domainName = NativeDomainName;
			m_interfaceIndex = NativeInterfaceIndex;
			GC.KeepAlive(this);
		}

		private unsafe void OnServiceRegisterReply(global::OcaNative.ZeroConfStatusCode statusCode, global::OcaNative.IOcp1Service* service)
		{
			GC.KeepAlive(this);
			// The native status code is cast by value to the managed enum, and the event is raised
			// with this wrapper as the sender.
			ServiceRegisterReplyEventArgs e = new ServiceRegisterReplyEventArgs((ZeroConfStatusCode)statusCode);
			this.ServiceRegisterReply?.Invoke(this, e);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Destroy();
				return;
			}
			FinalizeNative();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
	public class ServiceBrowseReplyEventArgs : EventArgs
	{
		private ZeroConfStatusCode m_statusCode;

		private bool m_serviceAdded;

		private Ocp1Service m_service;

		/// <summary>
		/// Starts false and is the only member handlers can change on these arguments.
		/// </summary>
		private bool m_bKeepsServiceReference;

		public ZeroConfStatusCode StatusCode => m_statusCode;

		public bool ServiceAdded
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_serviceAdded;
			}
		}

		public Ocp1Service Service => m_service;

		public bool KeepsServiceReference
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bKeepsServiceReference;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bKeepsServiceReference = value;
			}
		}

		internal ServiceBrowseReplyEventArgs(ZeroConfStatusCode statusCode, [MarshalAs(UnmanagedType.U1)] bool serviceAdded, Ocp1Service service)
		{
			m_statusCode = statusCode;
			m_serviceAdded = serviceAdded;
			m_service = service;
			m_bKeepsServiceReference = false;
		}
	}
	public partial class Ocp1ServiceBrowser : IDisposable
	{
		private bool m_bDisposed;

		[SecurityCritical]
		private unsafe global::OcaNative.IOcp1ServiceBrowser* m_native;

		private bool m_nativeOwner;

		[SecurityCritical]
		private unsafe global::OcaNative.Ocp1ServiceBrowseReply* m_browseReply;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler<ServiceBrowseReplyEventArgs> ServiceBrowseReply;

		[SpecialName]
		public unsafe global::OcaNative.IOcp1ServiceBrowser* op_Implicit() => m_native;

		/// <summary>
		/// Creates a new non-owning wrapper on every conversion. Unlike Ocp1Service, there is no
		/// cache, so two conversions of one pointer give two objects.
		/// </summary>
		public unsafe static explicit operator Ocp1ServiceBrowser(global::OcaNative.IOcp1ServiceBrowser* value) => new Ocp1ServiceBrowser(value, nativeOwner: false);

		[SpecialName]
		protected void raise_ServiceBrowseReply(object sender, ServiceBrowseReplyEventArgs e)
		{
			EventHandler<ServiceBrowseReplyEventArgs> serviceBrowseReply = this.ServiceBrowseReply;
			if (serviceBrowseReply != null)
			{
				serviceBrowseReply(sender, e);
			}
		}

		internal unsafe Ocp1ServiceBrowser(global::OcaNative.IOcp1ServiceBrowser* native, [MarshalAs(UnmanagedType.U1)] bool nativeOwner)
		{
			m_bDisposed = false;
			m_native = native;
			m_nativeOwner = nativeOwner;
			m_browseReply = null;
			// Uses the same allocate-then-construct pattern as Ocp1Service. The raw 24 bytes are
			// freed only if Construct throws.
			global::OcaNative.Ocp1ServiceBrowseReply* ptr = (global::OcaNative.Ocp1ServiceBrowseReply*)global::OcaNative.Module1.@new(24uL);
			bool nativeFunctionCalled = false;
			global::OcaNative.Ocp1ServiceBrowseReply* browseReply;
			try
			{
				if (ptr != null)
				{
					browseReply = global::OcaNative.Module1.Ocp1ServiceBrowseReply_Construct(ptr, new global::OcaNative.OnServiceBrowseReplyDelegate(this.OnServiceBrowseReply));
					nativeFunctionCalled = true;
				}
				else
				{
					browseReply = null;
					nativeFunctionCalled = true;
				}
			}
			finally
			{
				if (!nativeFunctionCalled)
				{
					global::OcaNative.Module1.delete(ptr, 24uL);
				}
			}
			m_browseReply = browseReply;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Same steps as the internal constructor, except the wrapper never owns the native
		/// browser.
		/// </summary>
		protected unsafe Ocp1ServiceBrowser(global::OcaNative.IOcp1ServiceBrowser* native)
		{
			m_bDisposed = false;
			m_native = native;
			m_nativeOwner = false;
			m_browseReply = null;
			global::OcaNative.Ocp1ServiceBrowseReply* ptr = (global::OcaNative.Ocp1ServiceBrowseReply*)global::OcaNative.Module1.@new(24uL);
			bool nativeFunctionCalled = false;
			global::OcaNative.Ocp1ServiceBrowseReply* browseReply;
			try
			{
				if (ptr != null)
				{
					browseReply = global::OcaNative.Module1.Ocp1ServiceBrowseReply_Construct(ptr, new global::OcaNative.OnServiceBrowseReplyDelegate(this.OnServiceBrowseReply));
					nativeFunctionCalled = true;
				}
				else
				{
					browseReply = null;
					nativeFunctionCalled = true;
				}
			}
			finally
			{
				if (!nativeFunctionCalled)
				{
					global::OcaNative.Module1.delete(ptr, 24uL);
				}
			}
			m_browseReply = browseReply;
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// A true argument runs the full Destroy. A false argument, which is the finalizer
			// path, only releases native resources through FinalizeNative.
			if (disposing)
			{
				Destroy();
				return;
			}
			FinalizeNative();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
