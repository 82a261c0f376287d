using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

namespace Ixdalin.Omneo.Events
{
	/// <summary>
	/// The native half of the serial number agent event handler: its native object and the
	/// conversion of the native notification into the managed event.
	/// </summary>
	public unsafe partial class OmneoSerialNumberAgentEventHandler
	{
		private bool m_bDisposed;

		private void* m_native;

		public OmneoSerialNumberAgentEventHandler(OcaONo objectNumber, OcaBoolean lockable, OcaString role)
			: base(objectNumber, lockable, role)
		{
			m_native = global::OcaNative.ManagedAdditionsNative.EventHandler_Construct((uint)objectNumber, (bool)lockable, role.op_Implicit());
			GC.KeepAlive(role);
		}

		protected override global::OcaNative.OcaRoot* Native => (global::OcaNative.OcaRoot*)m_native;

		private void CleanUp()
		{
			if (null != m_native)
			{
				global::OcaNative.Module1.delete(m_native);
				m_native = null;
			}
		}

		protected virtual void OnSerialNumberChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* serialNumber, OcaPropertyChangeType changeType)
		{
			raise_SerialNumberChanged(this, new OmneoSerialNumberEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, (OcaString)serialNumber, changeType));
		}
	}

	/// <summary>
	/// Carries the new serial number of the device.
	/// </summary>
	public class OmneoSerialNumberEventArgs : PropertyChangedEventArgs
	{
		private OcaString m_serialNumber;

		public OcaString SerialNumber => m_serialNumber;

		internal OmneoSerialNumberEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaString serialNumber, OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_serialNumber = serialNumber;
		}
	}
}
