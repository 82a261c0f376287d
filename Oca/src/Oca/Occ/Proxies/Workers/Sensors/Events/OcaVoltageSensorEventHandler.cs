/*
 * Turns native reading-changed callbacks from a voltage sensor into a .NET event.
 * InternalOnReadingChanged receives the raw arguments, with the reading as a float, and passes
 * them to OnReadingChanged. That method converts each argument to its managed type, builds
 * OcaVoltageChangedEventArgs and raises ReadingChanged if anyone has subscribed. The native event
 * handler pointer is exposed as an OcaRoot to the base class, and disposal releases it before the
 * base class disposes.
 */
using System;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using global::System.Runtime.InteropServices;


namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
	/// <summary>
	/// Adds the converted voltage reading to the common property-change fields held by the base.
	/// </summary>
	public class OcaVoltageChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		Oca.Occ.DataTypes.Worker.OcaVoltage m_reading;
		public Oca.Occ.DataTypes.Worker.OcaVoltage Reading { get { return m_reading; } }

		internal OcaVoltageChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, 
			Oca.Occ.DataTypes.Worker.OcaVoltage reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_reading = reading;
		}
	}

	public partial class OcaVoltageSensorEventHandler : Oca.Occ.Proxies.Workers.Sensors.Events.OcaSensorEventHandler
	{
		public event EventHandler<OcaVoltageChangedEventArgs> ReadingChanged;

		/// <summary>
		/// Guards the explicit dispose path against releasing the native handler twice.
		/// </summary>
		bool m_bDisposed;
		private unsafe global::OcaNative.OcaVoltageSensorProxy.EventHandler* m_native;
		/// <summary>
		/// Cast up so the base class can work with the native handler as a root object.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native { get { return (global::OcaNative.OcaRoot*)m_native; } }

		unsafe void _Dispose()
		{
			// The flag is set after the release, so a second Dispose(true) skips native_Dispose.
			if (!m_bDisposed) {
				native_Dispose();
			}
			m_bDisposed = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The finally block makes the base class dispose even if the native release
				// throws.
				try
				{
					_Dispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					// The finalizer path calls native_Dispose directly, without checking
					// m_bDisposed.
					native_Dispose();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}


		protected unsafe void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, OcaPropertyChangeType changeType)
		{
			OcaSessionID s = (OcaSessionID)sessionID;
			Oca.Occ.DataTypes.OcaBlob t = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaONo n = (OcaONo)emitterONo;
			// The float reading is converted to OcaVoltage by an explicit cast before it is
			// packed.
			var u = new OcaVoltageChangedEventArgs(s, t, n, (Oca.Occ.DataTypes.Worker.OcaVoltage)reading, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			// Copied to a local so an unsubscribe between the null check and the call cannot leave
			// a null delegate.
			var c = (EventHandler<OcaVoltageChangedEventArgs>)ReadingChanged;
			if (null != c)
			{
				c(this, u);
			}
		}

		/// <summary>
		/// Internal entry point that only forwards to the protected OnReadingChanged.
		/// </summary>
		internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, OcaPropertyChangeType changeType)
			{
			OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
			}

	}
}
