using System;
using System.Reflection;
using System.Security;
using Oca.HostInterface.Interfaces;
using HostInterfaceNative = OcaNative.HostInterfaceNative;

namespace Oca.HostInterface.Windows
{
	/// <summary>
	/// The Windows implementation of the OCA framework host interface: it names the application, its
	/// model GUID, the network interface to prefer, the entropy that protects stored user data and the
	/// configuration file.
	/// </summary>
	public sealed class OcfHostInterfaceWindowsFactory : OcfHostInterfaceFactory
	{
		private bool m_bDisposed;

		[SecurityCritical]
		private IntPtr m_native;

		public OcfHostInterfaceWindowsFactory(Assembly applicationAssembly, ulong modelGuid, string preselectedHostInterface, byte[] entropy, string configFile)
		{
			m_bDisposed = false;
			string applicationName = (null == applicationAssembly) ? string.Empty : applicationAssembly.GetName().Name;
			m_native = HostInterfaceNative.OcfHostInterfaceWindowsFactory_Create(applicationName, modelGuid, preselectedHostInterface, entropy, configFile);
		}

		public OcfHostInterfaceWindowsFactory(byte[] entropy, string configFile)
			: this(Assembly.GetEntryAssembly(), 0uL, null, entropy, configFile)
		{
		}

		protected override IntPtr Native => m_native;

		public override void Dispose()
		{
			if (!m_bDisposed)
			{
				HostInterfaceNative.OcfHostInterfaceWindowsFactory_Destroy(m_native);
				m_native = IntPtr.Zero;
			}
			m_bDisposed = true;
		}
	}

	/// <summary>
	/// The Windows implementation of the OCP.1 host interface (sockets and DNS-SD).
	/// </summary>
	public sealed class Ocp1HostInterfaceWindowsFactory : Ocp1HostInterfaceFactory, IDisposable
	{
		private bool m_bDisposed;

		[SecurityCritical]
		private IntPtr m_native;

		public Ocp1HostInterfaceWindowsFactory()
		{
			m_bDisposed = false;
			m_native = HostInterfaceNative.Ocp1HostInterfaceWindowsFactory_Create();
		}

		protected override unsafe global::OcaNative.Ocp1HostInterfaceFactory* Native => (global::OcaNative.Ocp1HostInterfaceFactory*)(void*)m_native;

		public void Dispose()
		{
			if (!m_bDisposed)
			{
				HostInterfaceNative.Ocp1HostInterfaceWindowsFactory_Destroy(m_native);
				m_native = IntPtr.Zero;
			}
			m_bDisposed = true;
		}
	}
}
