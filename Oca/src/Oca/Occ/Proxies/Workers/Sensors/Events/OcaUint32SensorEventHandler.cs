/*
 * Turns reading-change notifications from a native 32-bit unsigned sensor handler into the managed
 * ReadingChanged event. Raw native values pass through InternalOnReadingChanged to
 * OnReadingChanged, which converts each one to its managed type before raising the event. Disposal
 * releases the native handler and then always runs the base disposal.
 */
using System;
using System.Runtime.ExceptionServices;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    /////////////////////////////////////////////////////////////////////////////
    /// class: OcaUint32SensorEventHandler
    /////////////////////////////////////////////////////////////////////////////
	unsafe public partial class OcaUint32SensorEventHandler : OcaBasicSensorEventHandler
	{
		public event EventHandler<OcaUint32ChangedEventArgs> ReadingChanged;

        /// <summary>
        /// Hands the handler pointer to the base class as the root type it works with.
        /// </summary>
        unsafe protected override global::OcaNative.OcaRoot* Native
        {
			get { return (global::OcaNative.OcaRoot*)m_native; }
		}

		unsafe protected void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint reading, global::OcaNative.OcaPropertyChangeType changeType)
		{
            OcaSessionID csSessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob csContext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo csEmitterONo = (OcaONo)emitterONo;
            OcaUint32 csReading = (OcaUint32)reading;
			OcaUint32ChangedEventArgs args = new OcaUint32ChangedEventArgs(csSessionID, csContext, csEmitterONo, csReading, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

			// Copies the delegate to a local, so an unsubscribe between the null check and the
			// call cannot lead to a null invocation.
			EventHandler<OcaUint32ChangedEventArgs> handler = ReadingChanged;
			if (handler != null)
			{
                handler(this, args);
			}
		}

		unsafe internal void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, uint reading, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
		}

        [HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool bDisposing)
		{
			// Explicit disposal goes through Destruct, whose flag skips a repeated release, while
			// finalization releases directly. The base class is disposed in finally either way.
			if (bDisposing)
			{
				try
				{
					Destruct();
				}
				finally
				{
					base.Dispose(bDisposing);
				}
			}
			else
			{
				try
				{
					ReleaseNative();
				}
				finally
				{
					base.Dispose(bDisposing);
				}
			}
		}

		bool m_bDisposed;
		private void Destruct()
		{
			if (!m_bDisposed)
			{
				ReleaseNative();
			}
			m_bDisposed = true;
		}

		unsafe private global::OcaNative.OcaUint32SensorProxy.EventHandler* m_native;
	}

}
