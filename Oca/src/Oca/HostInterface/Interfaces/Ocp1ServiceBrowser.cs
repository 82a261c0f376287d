using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Threading;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Oca.HostInterface.Interfaces
{
	public sealed partial class Ocp1HostInterface
	{
		/// <summary>
		/// The DNS-SD domain of the local link.
		/// </summary>
		public static readonly string LocalRegistrationDomain = "local.";

		/// <summary>
		/// Body of the run thread: it lets the native host interface handle its sockets and timers
		/// in slices, so that StopThread's flag is seen within one slice.
		/// </summary>
		private unsafe void RunOcp1HostInterface(object hostInterface)
		{
			while (m_bRunning)
			{
				HostInterfaceNative.Ocp1HostInterface_Run((IntPtr)(void*)m_native, 100);
			}
		}
	}

	public partial class Ocp1Service
	{
		public string Name => m_nativeOwner ? NativeName : m_name;

		public string RegistrationType => m_nativeOwner ? NativeRegistrationType : m_registrationType;

		public string FullName => m_nativeOwner ? NativeFullName : m_fullName;

		public string HostName => m_nativeOwner ? NativeHostName : m_hostName;

		public string HostIpAddress => m_nativeOwner ? NativeHostIpAddress : m_hostIpAddress;

		public ushort Port => m_nativeOwner ? NativePort : m_port;

		public ReadOnlyCollection<string> TxtRecord => m_nativeOwner ? NativeTxtRecord : m_txtRecord;

		public string DomainName => m_nativeOwner ? NativeDomainName : m_domainName;

		public uint InterfaceIndex => m_nativeOwner ? NativeInterfaceIndex : m_interfaceIndex;

		private unsafe string NativeName => HostInterfaceNative.Ocp1Service_GetName((IntPtr)(void*)m_native);

		private unsafe string NativeRegistrationType => HostInterfaceNative.Ocp1Service_GetRegistrationType((IntPtr)(void*)m_native);

		private unsafe string NativeFullName => HostInterfaceNative.Ocp1Service_GetFullName((IntPtr)(void*)m_native);

		private unsafe string NativeHostName => HostInterfaceNative.Ocp1Service_GetHostName((IntPtr)(void*)m_native);

		private unsafe string NativeHostIpAddress => HostInterfaceNative.Ocp1Service_GetHostIpAddress((IntPtr)(void*)m_native);

		private unsafe ushort NativePort => HostInterfaceNative.Ocp1Service_GetPort((IntPtr)(void*)m_native);

		private unsafe ReadOnlyCollection<string> NativeTxtRecord => new ReadOnlyCollection<string>(HostInterfaceNative.Ocp1Service_GetTxtRecord((IntPtr)(void*)m_native));

		private unsafe string NativeDomainName => HostInterfaceNative.Ocp1Service_GetDomainName((IntPtr)(void*)m_native);

		private unsafe uint NativeInterfaceIndex => HostInterfaceNative.Ocp1Service_GetInterfaceIndex((IntPtr)(void*)m_native);

		/// <summary>
		/// Removes the wrapper from the pointer map and releases the register reply; the native
		/// service itself is released only by its owner.
		/// </summary>
		private unsafe void Destroy()
		{
			lock (m_disposeMutex)
			{
				if (!m_bDisposed)
				{
					Monitor.Enter(s_services);
					Ocp1Service registered;
					if (s_services.TryGetValue((IntPtr)(void*)m_native, out registered) && registered == this)
					{
						s_services.Remove((IntPtr)(void*)m_native);
					}
					Monitor.Exit(s_services);
					FinalizeNative();
				}
				m_bDisposed = true;
			}
		}

		private unsafe void FinalizeNative()
		{
			if (null != m_registerReply)
			{
				HostInterfaceNative.Ocp1ServiceReply_Destroy((IntPtr)(void*)m_registerReply);
				m_registerReply = null;
			}
			if (m_nativeOwner && null != m_native)
			{
				HostInterfaceNative.Ocp1Service_Destroy((IntPtr)(void*)m_native);
			}
			m_native = null;
		}
	}

	public partial class Ocp1ServiceBrowser
	{
		/// <summary>
		/// Starts browsing for services of the registration type in the domain on the interface
		/// (0: all interfaces). Each service found or withdrawn raises ServiceBrowseReply; with
		/// resolve, the reply carries host, address, port and TXT record.
		/// </summary>
		public unsafe ZeroConfStatusCode Browse(uint interfaceIndex, string registrationType, string domain, [MarshalAs(UnmanagedType.U1)] bool resolve)
		{
			if (null == registrationType)
			{
				throw new ArgumentNullException("registrationType");
			}
			if (null == domain)
			{
				throw new ArgumentNullException("domain");
			}
			ZeroConfStatusCode statusCode = (ZeroConfStatusCode)HostInterfaceNative.Ocp1ServiceBrowser_Browse((IntPtr)(void*)m_native, (IntPtr)(void*)m_browseReply, interfaceIndex, registrationType, domain, resolve);
			GC.KeepAlive(this);
			return statusCode;
		}

		/// <summary>
		/// Stops the delivery of replies; the browse itself keeps running until Terminate.
		/// </summary>
		public unsafe void PreTerminate()
		{
			HostInterfaceNative.Ocp1ServiceBrowser_PreTerminate((IntPtr)(void*)m_native);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Stops browsing. With waitForCompletion, it returns only after a reply in progress has been
		/// delivered.
		/// </summary>
		public unsafe void Terminate([MarshalAs(UnmanagedType.U1)] bool waitForCompletion)
		{
			HostInterfaceNative.Ocp1ServiceBrowser_Terminate((IntPtr)(void*)m_native, waitForCompletion);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Asks the network to confirm the named service again; a service that no longer answers is
		/// reported as removed.
		/// </summary>
		public unsafe void ReconfirmService(string serviceName)
		{
			if (null == serviceName)
			{
				throw new ArgumentNullException("serviceName");
			}
			HostInterfaceNative.Ocp1ServiceBrowser_ReconfirmService((IntPtr)(void*)m_native, serviceName);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Called from native code for each service found or withdrawn. Unless a handler keeps the
		/// service, its wrapper is disposed once the handlers have run; its values stay readable.
		/// </summary>
		private unsafe void OnServiceBrowseReply(global::OcaNative.ZeroConfStatusCode statusCode, global::OcaNative.IOcp1Service* service, [MarshalAs(UnmanagedType.U1)] bool serviceAdded, [MarshalAs(UnmanagedType.U1)] bool moreComing)
		{
			Ocp1Service managedService = Ocp1Service.GetWrapperForNative(service, false);
			ServiceBrowseReplyEventArgs e = new ServiceBrowseReplyEventArgs((ZeroConfStatusCode)statusCode, serviceAdded, managedService);
			raise_ServiceBrowseReply(this, e);
			if (!e.KeepsServiceReference)
			{
				managedService.Dispose();
			}
			GC.KeepAlive(this);
		}

		private unsafe void Destroy()
		{
			if (!m_bDisposed)
			{
				FinalizeNative();
			}
			m_bDisposed = true;
		}

		private unsafe void FinalizeNative()
		{
			if (null != m_browseReply)
			{
				HostInterfaceNative.Ocp1ServiceReply_Destroy((IntPtr)(void*)m_browseReply);
				m_browseReply = null;
			}
			if (m_nativeOwner && null != m_native)
			{
				HostInterfaceNative.Ocp1ServiceBrowser_Destroy((IntPtr)(void*)m_native);
			}
			m_native = null;
		}
	}
}
