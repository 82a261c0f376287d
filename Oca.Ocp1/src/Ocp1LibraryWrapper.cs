/*
 * Wraps a native OCP.1 library for managed callers. A connect-parameters class builds a native
 * object from host, port, protocol, an optional service browser, device name, security flag and
 * PSK identity, and reads values back through native getters; an obsolete network agent class
 * forwards socket, multicast and session-ID calls to native functions. Every native call passes a
 * raw pointer (m_native or Native) and is followed by GC.KeepAlive, so the managed wrappers and
 * arguments stay reachable until native code has finished with their pointers. Disposal goes
 * through Dispose(bool), which decides when ReleaseNative runs.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;


using OcfConnectParameters = Oca.Ocf.OcaConnectParameters;


using OcaBoolean = Oca.Occ.DataTypes.OcaBoolean;
using OcaString = Oca.Occ.DataTypes.OcaString;
using OcaUint8 = Oca.Occ.DataTypes.OcaUint8;
using OcaUint16 = Oca.Occ.DataTypes.OcaUint16;
using SessionID = Oca.Occ.DataTypes.Framework.OcaSessionID;
using SocketNetworkProtocolType = Oca.HostInterface.Interfaces.SocketNetworkProtocolType;







#region Ocp1Library





namespace Oca.Ocp1
{
	public sealed partial class Ocp1ConnectParameters : OcfConnectParameters
	{


	

		public unsafe Ocp1ConnectParameters(
				OcaString destHostOrIPAddress, 
				OcaUint16 port, 
				SocketNetworkProtocolType socketNetworkProtocolType, 
				Oca.HostInterface.Interfaces.Ocp1ServiceBrowser serviceBrowser, 
				OcaString deviceName, 
				OcaBoolean bSecure, 
				OcaString pskIdentity)
        {
		
			// The field is cleared before the argument checks, so a constructor that throws below
			// leaves no pointer in the object.
			m_native = null;


			// The three strings are required, but serviceBrowser may be null and is then passed to
			// native code as a null pointer.
			if (null == destHostOrIPAddress) {
				throw new ArgumentNullException("destHostOrIPAddress");
			}
			if (null == deviceName) {
				throw new ArgumentNullException("deviceName");
			}
			if (null == pskIdentity) {
				throw new ArgumentNullException("pskIdentity");
			}

			// Native memory is allocated raw first and constructed in place afterwards; the same
			// byte size must be handed to delete on the failure path below.
			var p = (global::OcaNative.Ocp1ConnectParameters*)global::OcaNative.Ocp1LibraryCpp.LocalMethods.@new((UIntPtr)144);
			bool constructed = false;
			global::OcaNative.Ocp1ConnectParameters* native;
			try {
				// If allocation returned null, native becomes null without calling Construct. The
				// flag is set only after Construct returns, so if it throws, the finally block
				// frees the raw block instead of leaking it.
				native = (null != p) ? global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1ConnectParameters_Construct(p, (global::OcaNative.OcaString*)destHostOrIPAddress.op_Implicit(), (ushort)port, (global::OcaNative.SocketNetworkProtocolType)socketNetworkProtocolType, (null == (object)serviceBrowser) ? (global::OcaNative.IOcp1ServiceBrowser*)null : (global::OcaNative.IOcp1ServiceBrowser*)serviceBrowser.op_Implicit(), (global::OcaNative.OcaString*)deviceName.op_Implicit(), (bool)bSecure, (global::OcaNative.OcaString*)pskIdentity.op_Implicit()) : null;
				constructed = true;
			} finally {
				if (!constructed) {
					global::OcaNative.Ocp1LibraryCpp.LocalMethods.delete(p, (UIntPtr)144);
				}
			}
			m_native = native;

			// These calls keep the argument wrappers reachable until after Construct has used the
			// pointers taken from them.
			GC.KeepAlive(destHostOrIPAddress);
			GC.KeepAlive(serviceBrowser);
			GC.KeepAlive(deviceName);
			GC.KeepAlive(pskIdentity);
			GC.KeepAlive(this);
        }

		public unsafe OcaUint16 Port {
			get {
				// The port is read from the native object on each access rather than cached in
				// managed code.
				var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1ConnectParameters_GetPort(m_native);
				GC.KeepAlive(this);
				GC.KeepAlive(this);
				return (OcaUint16)result;
			}
		}


		public unsafe SocketNetworkProtocolType SocketNetworkProtocolType {
			get {
				var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1ConnectParameters_GetSocketNetworkProtocolType(m_native);
				GC.KeepAlive(this);
				GC.KeepAlive(this);
				return (Oca.HostInterface.Interfaces.SocketNetworkProtocolType)result;
			}
		}


		public unsafe OcaBoolean Secure {
			get {
				var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1ConnectParameters_GetSecure(m_native);
				GC.KeepAlive(this);
				GC.KeepAlive(this);
				return (OcaBoolean)result;
			}
		}


		/// <summary>
		/// Combines the base hash with each property's hash using XOR, so the order of the terms
		/// does not change the result.
		/// </summary>
		public sealed override int GetHashCode()
		{
			return base.GetHashCode() ^ ((Port).GetHashCode() ^ ((Secure).GetHashCode() ^ (((SocketNetworkProtocolType).GetHashCode() ^ DestinationHostOrIPAddress.GetHashCode()) ^ ((ServiceBrowser).GetHashCode() ^ (DeviceName.GetHashCode() ^ PskIdentity.GetHashCode())))));
		}


















		/// <summary>
		/// This hides the base Dispose(bool) rather than overriding it. It releases the native
		/// object only when disposing is false, which is the finalizer path; with true it does
		/// nothing here.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected new void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (!disposing)
			{
				ReleaseNative();
			}
		}
	



	}
	#endregion Ocp1Library

	#region Ocp1Library Obsolete




	[Obsolete("This control class is no longer used since AES70-2018. It is retained for backwards compatibility.")]
	public partial class Ocp1Network : Oca.Occ.ControlClasses.Agents.OcaNetwork, IDisposable
	{


		/// <summary>
		/// Each Ocp1Network member casts the inherited Native pointer to the native Ocp1Network
		/// type before calling the library.
		/// </summary>
		public unsafe OcaUint16 UdpNotificationSocketPort {
			get {
				var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_GetUdpNotificationSocketPort((global::OcaNative.Ocp1Network*)Native);
				GC.KeepAlive(this);
				GC.KeepAlive(this);
				return (OcaUint16)result;
			}
		}


		public unsafe OcaUint16 SecureListenSocketPort {
			get {
				var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_GetSecureListenSocketPort((global::OcaNative.Ocp1Network*)Native);
				GC.KeepAlive(this);
				GC.KeepAlive(this);
				return (OcaUint16)result;
			}
		}


		public unsafe OcaUint16 InsecureListenSocketPort {
			get {
				var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_GetInsecureListenSocketPort((global::OcaNative.Ocp1Network*)Native);
				GC.KeepAlive(this);
				GC.KeepAlive(this);
				return (OcaUint16)result;
			}
		}


		public unsafe OcaUint8 MaximumReceivedUdpEventMessagesProcessed {
			get {
				var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_GetMaximumReceivedUdpEventMessagesProcessed((global::OcaNative.Ocp1Network*)Native);
				GC.KeepAlive(this);
				GC.KeepAlive(this);
				return (OcaUint8)result;
			}
			// Zero is rejected, so stored values are in the range 1 to 255.
			set {
				if (((OcaUint8)(byte)0) == value) {
					throw new ArgumentOutOfRangeException("value", "The value should be at least 1");
				}
				global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_SetMaximumReceivedUdpEventMessagesProcessed((global::OcaNative.Ocp1Network*)Native, (byte)value);
				GC.KeepAlive(this);
				GC.KeepAlive(this);
			}
		}


		/// <summary>
		/// A new instance starts undisposed and without a native pointer.
		/// </summary>
		protected unsafe Ocp1Network()
		{
			m_bDisposed = false;
			m_native = null;
		}

		private void DisposeOnce()
		{
			// The flag makes repeated disposing calls run ReleaseNative only once. If ReleaseNative throws, the flag
			// stays false and a later call tries again.
			if (!m_bDisposed) {
				ReleaseNative();
			}
			m_bDisposed = true;
		}

		/// <summary>
		/// The port is narrowed to ushort for the native call, and the native result comes back as
		/// an OcaBoolean.
		/// </summary>
		public unsafe OcaBoolean OpenUdpNotificationSocket(OcaUint16 port)
		{
			var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_OpenUdpNotificationSocket((global::OcaNative.Ocp1Network*)Native, (ushort)port);
			GC.KeepAlive(this);
			GC.KeepAlive(this);
			return (OcaBoolean)result;
		}


		public unsafe OcaBoolean CloseUdpNotificationSocket()
		{
			var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_CloseUdpNotificationSocket((global::OcaNative.Ocp1Network*)Native);
			GC.KeepAlive(this);
			GC.KeepAlive(this);
			return (OcaBoolean)result;
		}


		public unsafe OcaBoolean JoinUdpNotificationMulticastGroup(Ocp1NetworkAddress address)
		{
			// Casting to object forces a reference comparison, so no overloaded == on the address
			// type takes part in the null check.
			if (null == (object)address) {
				throw new ArgumentNullException("address");
			}

			var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_JoinUdpNotificationMulticastGroup((global::OcaNative.Ocp1Network*)Native, (global::OcaNative.Ocp1NetworkAddress*)address.op_Implicit());
			// The address wrapper is kept alive until after the native call that received its
			// pointer.
			GC.KeepAlive(address);
			GC.KeepAlive(this);
			GC.KeepAlive(this);
			return (OcaBoolean)result;
		}


		public unsafe OcaBoolean LeaveUdpNotificationMulticastGroup(Ocp1NetworkAddress address)
		{
			if (null == (object)address) {
				throw new ArgumentNullException("address");
			}

			var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_LeaveUdpNotificationMulticastGroup((global::OcaNative.Ocp1Network*)Native, (global::OcaNative.Ocp1NetworkAddress*)address.op_Implicit());
			GC.KeepAlive(address);
			GC.KeepAlive(this);
			GC.KeepAlive(this);
			return (OcaBoolean)result;
		}


		/// <summary>
		/// The session ID is converted to ushort before it reaches native code.
		/// </summary>
		public unsafe OcaBoolean IsSessionIDValid(SessionID sessionID)
		{
			var result = global::OcaNative.Ocp1LibraryCpp.LocalMethods.Ocp1Network_IsSessionIDValid((global::OcaNative.Ocp1Network*)Native, (ushort)sessionID);
			GC.KeepAlive(this);
			return (OcaBoolean)result;
		}


		/// <summary>
		/// With disposing true, release goes through DisposeOnce, which is guarded by the flag.
		/// With false, ReleaseNative runs directly and the flag is not checked.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DisposeOnce();
				return;
			}

			ReleaseNative();
		}

	
		public override sealed void Dispose()
		{
			// Passing true selects the guarded path, so calling Dispose more than once runs
			// ReleaseNative only once.
			Dispose(true);
			// This comes after the release so the finalizer path does not run ReleaseNative a second time.
			GC.SuppressFinalize(this);
		}


	}
	#endregion Ocp1Library Obsolete
}
