/*
 * Delivers reading changes from a native 8-bit unsigned sensor handler to managed subscribers.
 * OcaUint8ChangedEventArgs carries the reading alongside the common property-change data.
 * OcaUint8SensorEventHandler converts the raw session ID, context blob, emitter object number,
 * byte reading and change type into managed values and raises ReadingChanged with them. Disposal
 * releases the native handler and always finishes with the base disposal.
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
    /// class: OcaUint8ChangedEventArgs
    /////////////////////////////////////////////////////////////////////////////
    public class OcaUint8ChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards through Reading.
        /// </summary>
        OcaUint8		m_reading;

        internal OcaUint8ChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaUint8 reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : 
            base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }

		public OcaUint8 Reading
		{
			get
			{
				return m_reading;
			}
		}
    }

    /////////////////////////////////////////////////////////////////////////////
    /// class: OcaUint8SensorEventHandler
    /////////////////////////////////////////////////////////////////////////////
	unsafe public partial class OcaUint8SensorEventHandler : OcaBasicSensorEventHandler
	{
		public event EventHandler<OcaUint8ChangedEventArgs> ReadingChanged;

        unsafe protected override global::OcaNative.OcaRoot* Native
        {
			get { return (global::OcaNative.OcaRoot*)m_native; }
		}

		/// <summary>
		/// Each raw native argument is cast to its managed wrapper here, before the event args are
		/// built.
		/// </summary>
		unsafe protected void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, byte reading, global::OcaNative.OcaPropertyChangeType changeType)
		{
            OcaSessionID csSessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob csContext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo csEmitterONo = (OcaONo)emitterONo;
            OcaUint8 csReading = (OcaUint8)reading;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType csChangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
			OcaUint8ChangedEventArgs args = new OcaUint8ChangedEventArgs(csSessionID, csContext, csEmitterONo, csReading, csChangeType);

			// Reads the event field once, so a subscriber removed after the null check cannot
			// cause a null call.
			EventHandler<OcaUint8ChangedEventArgs> handler = ReadingChanged;
			if (handler != null)
			{
                handler(this, args);
			}
		}

		unsafe internal void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, byte reading, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
		}

        [HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool bDisposing)
		{
			// The explicit path releases through the flag-guarded Destruct; the finalizer path
			// releases directly. Both paths end with the base class disposal in finally.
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

		/// <summary>
		/// Prevents a second explicit Dispose from calling ReleaseNative again.
		/// </summary>
		bool m_bDisposed;
		private void Destruct()
		{
			if (!m_bDisposed)
			{
				ReleaseNative();
			}
			m_bDisposed = true;
		}

		/// <summary>
		/// The native handler behind this object, exposed to the base class through Native.
		/// </summary>
		unsafe private global::OcaNative.OcaUint8SensorProxy.EventHandler* m_native;
	}

}
