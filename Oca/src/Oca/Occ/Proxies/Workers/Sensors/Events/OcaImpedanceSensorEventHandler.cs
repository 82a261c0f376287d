/*
 * Turns native reading-changed callbacks from an impedance sensor into a .NET event. Unlike the
 * scalar sensors, the reading arrives as a pointer to a native OcaImpedance and is wrapped by an
 * explicit cast. InternalOnReadingChanged forwards the raw arguments to OnReadingChanged, which
 * converts session, context and object number, builds OcaImpedanceChangedEventArgs and raises
 * ReadingChanged. The native event handler pointer is exposed as an OcaRoot to the base class, and
 * disposal releases it before the base class disposes.
 */
using System;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using global::System.Runtime.InteropServices;


namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
	/// <summary>
	/// Adds the wrapped impedance reading to the common property-change fields held by the base.
	/// </summary>
	public class OcaImpedanceChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
	{
		Oca.Occ.DataTypes.Worker.OcaImpedance m_reading;
		public Oca.Occ.DataTypes.Worker.OcaImpedance Reading { get { return m_reading; } }

		internal OcaImpedanceChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, 
			Oca.Occ.DataTypes.Worker.OcaImpedance reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
		{
			m_reading = reading;
		}
	}

	public partial class OcaImpedanceSensorEventHandler : Oca.Occ.Proxies.Workers.Sensors.Events.OcaSensorEventHandler
	{
		public event EventHandler<OcaImpedanceChangedEventArgs> ReadingChanged;

		/// <summary>
		/// Guards the explicit dispose path against releasing the native handler twice.
		/// </summary>
		bool m_bDisposed;
		private unsafe global::OcaNative.OcaImpedanceSensorProxy.EventHandler* m_native;
		/// <summary>
		/// Cast up so the base class can work with the native handler as a root object.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native { get { return (global::OcaNative.OcaRoot*)m_native; } }

		unsafe void _Dispose()
		{
			// Set after the release, so repeated Dispose(true) calls release the native handler
			// only once.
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


		protected unsafe void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaImpedance* reading, OcaPropertyChangeType changeType)
		{
			OcaSessionID s = (OcaSessionID)sessionID;
			Oca.Occ.DataTypes.OcaBlob t = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaONo n = (OcaONo)emitterONo;
			// The impedance reading is wrapped from its native pointer by an explicit cast, where
			// the other sensors convert a float.
			var u = new OcaImpedanceChangedEventArgs(s, t, n, (Oca.Occ.DataTypes.Worker.OcaImpedance)reading, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			// Copied to a local so an unsubscribe between the null check and the call cannot leave
			// a null delegate.
			var c = (EventHandler<OcaImpedanceChangedEventArgs>)ReadingChanged;
			if (null != c)
			{
				c(this, u);
			}
		}

		/// <summary>
		/// Internal entry point that only forwards to the protected OnReadingChanged.
		/// </summary>
		internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaImpedance* reading, OcaPropertyChangeType changeType)
			{
			OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
			}

	}
}
