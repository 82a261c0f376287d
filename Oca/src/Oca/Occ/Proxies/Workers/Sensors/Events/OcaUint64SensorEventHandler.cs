/*
 * Delivers reading changes from a native 64-bit unsigned sensor handler to managed subscribers.
 * OcaUint64ChangedEventArgs adds the reading to the common property-change data.
 * OcaUint64SensorEventHandler converts the raw session ID, context blob, emitter object number,
 * reading and change type into managed values, packs them into those args, and raises
 * ReadingChanged. Disposal guards the explicit path with a flag and always runs the base disposal.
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
    /// class: OcaUint64ChangedEventArgs
    /////////////////////////////////////////////////////////////////////////////
    public class OcaUint64ChangedEventArgs : PropertyChangedEventArgs
    {
        OcaUint64		m_reading;

        /// <summary>
        /// Internal, so only code in this assembly can create these arguments.
        /// </summary>
        internal OcaUint64ChangedEventArgs(OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, OcaUint64 reading, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : 
            base(sessionID, context, emitterONo, changeType)
        {
            m_reading = reading;
        }

		public OcaUint64 Reading
		{
			get
			{
				return m_reading;
			}
		}
    }

    /////////////////////////////////////////////////////////////////////////////
    /// class: OcaUint64SensorEventHandler
    /////////////////////////////////////////////////////////////////////////////
	unsafe public partial class OcaUint64SensorEventHandler : OcaBasicSensorEventHandler
	{
		public event EventHandler<OcaUint64ChangedEventArgs> ReadingChanged;

        unsafe protected override global::OcaNative.OcaRoot* Native
        {
			get { return (global::OcaNative.OcaRoot*)m_native; }
		}

		/// <summary>
		/// Receives raw native values and casts each one to its managed wrapper before any
		/// subscriber sees it.
		/// </summary>
		unsafe protected void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ulong reading, global::OcaNative.OcaPropertyChangeType changeType)
		{
            OcaSessionID csSessionID = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob csContext = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo csEmitterONo = (OcaONo)emitterONo;
            OcaUint64 csReading = (OcaUint64)reading;
            Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType csChangeType = (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
			OcaUint64ChangedEventArgs args = new OcaUint64ChangedEventArgs(csSessionID, csContext, csEmitterONo, csReading, csChangeType);

			// The local copy guards against a subscriber leaving between the null check and the
			// invocation.
			EventHandler<OcaUint64ChangedEventArgs> handler = ReadingChanged;
			if (handler != null)
			{
                handler(this, args);
			}
		}

		unsafe internal void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ulong reading, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
		}

        [HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool bDisposing)
		{
			// Explicit disposal releases through Destruct; finalization calls ReleaseNative
			// directly. The base class is disposed in finally on both paths.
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
		/// Set by Destruct, so a repeated explicit Dispose does not call ReleaseNative a second
		/// time.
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
		/// The native handler this object drives; Native returns it as the base root type.
		/// </summary>
		unsafe private global::OcaNative.OcaUint64SensorProxy.EventHandler* m_native;
	}

}
