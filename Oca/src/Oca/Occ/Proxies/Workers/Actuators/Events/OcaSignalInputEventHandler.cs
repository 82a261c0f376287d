/*
 * Wraps a native signal-input event-handler object for the actuator event-handler base and
 * declares no events of its own here. It gives the native pointer to the base through Native and
 * frees it on dispose. The explicit path releases it at most once, guarded by m_bDisposed; the
 * finalizer path calls ReleaseNative without the guard.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;

using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	public partial class OcaSignalInputEventHandler : OcaActuatorEventHandler {
		private bool m_bDisposed = false;
		private unsafe global::OcaNative.OcaSignalInputProxy.EventHandler* m_native;
		protected override unsafe global::OcaNative.OcaRoot* Native {
			get {
				return (global::OcaNative.OcaRoot*)m_native;
			}
		}
		/// <summary>
		/// If ReleaseNative throws, m_bDisposed stays false, so a later explicit Dispose retries
		/// the release.
		/// </summary>
		private void ReleaseDevice () {
			if (!m_bDisposed)
			{
				ReleaseNative ();
			}
			m_bDisposed = true;
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool disposing) {
			if (disposing)
			{
				try
				{
					ReleaseDevice ();
				}
				finally
				{
					base.Dispose (true);
				}
			}
			else
			{
				try
				{
					ReleaseNative ();
				}
				finally
				{
					base.Dispose (false);
				}
			}
		}
	}
}
