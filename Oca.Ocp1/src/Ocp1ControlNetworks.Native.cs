/*
 * Gives the TCP control network, the UDP control network and the UDP network wrappers each a
 * native pointer field, exposed as the root pointer the shared native calls take, and a dispose
 * step that zeroes it. The three matching event handler classes get constructors that pass the
 * object number, lockable flag and role to their base, and dispose steps that do nothing.
 */
using System;
using System.Security;

namespace Oca.Ocp1
{
	// The native halves of the OCP.1 control network objects: the native object the wrappers hand to the
	// native calls, and its release.

	public partial class Ocp1TcpControlNetwork
	{
		[SecurityCritical]
		private IntPtr m_native;

		/// <summary>
		/// Reinterprets the stored address as an OcaRoot pointer. Once DisposeOthersThis has run,
		/// this yields a null pointer.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		private void DisposeOthersThis()
		{
			m_native = IntPtr.Zero;
		}
	}

	public partial class Ocp1UdpControlNetwork
	{
		[SecurityCritical]
		private IntPtr m_native;

		protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		private void DisposeOthersThis()
		{
			m_native = IntPtr.Zero;
		}
	}

	public partial class Ocp1UdpNetwork
	{
		[SecurityCritical]
		private IntPtr m_native;

		protected override unsafe global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		private void DisposeOthersThis()
		{
			m_native = IntPtr.Zero;
		}
	}
}

namespace Oca.Ocp1.Events
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Framework;

	public partial class Ocp1TcpControlNetworkEventHandler
	{
		public Ocp1TcpControlNetworkEventHandler(OcaONo objectNumber, OcaBoolean lockable, OcaString role)
			: base(objectNumber, lockable, role)
		{
		}

		private void DisposeOthersThis()
		{
		}
	}

	public partial class Ocp1UdpControlNetworkEventHandler
	{
		public Ocp1UdpControlNetworkEventHandler(OcaONo objectNumber, OcaBoolean lockable, OcaString role)
			: base(objectNumber, lockable, role)
		{
		}

		private void DisposeOthersThis()
		{
		}
	}

	public partial class Ocp1UdpNetworkEventHandler
	{
		public Ocp1UdpNetworkEventHandler(OcaONo objectNumber, OcaBoolean lockable, OcaString role)
			: base(objectNumber, lockable, role)
		{
		}

		private void DisposeOthersThis()
		{
		}
	}
}
