/*
 * Turns native law-change callbacks for an audio level sensor into the managed LawChanged event.
 * InternalOnLawChanged is the assembly's entry point and forwards to OnLawChanged, which builds an
 * OcaAudioLevelChangedEventArgs from the raw session, context, emitter and law values and calls
 * subscribers synchronously. Dispose cleans up this level first and then always passes control to
 * OcaLevelSensorEventHandler.
 */
using System;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public unsafe partial class OcaAudioLevelSensorEventHandler : OcaLevelSensorEventHandler
    {

        /// <summary>
        /// Law changed event.
        /// </summary>
        public event System.EventHandler<OcaAudioLevelChangedEventArgs> LawChanged;

        private bool m_bDisposed = false;
        /// <summary>
        /// Native is virtual and overridden at each level, so every call through Native on this
        /// object, including calls made in base classes, returns this field rather than a base
        /// class's own pointer.
        /// </summary>
        private global::OcaNative.OcaAudioLevelSensorProxy.EventHandler* m_native = null;

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        #region Native Callback Invokers

        protected void OnLawChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaLevelMeterLaw law, OcaPropertyChangeType changeType)
        {
            OcaSessionID sid = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ctx = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo oNo = default(OcaONo);

            oNo = (OcaONo)emitterONo;

            OcaAudioLevelChangedEventArgs args = new OcaAudioLevelChangedEventArgs(sid, ctx, oNo, (Oca.Occ.DataTypes.Worker.OcaLevelMeterLaw)law, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Copying the delegate first keeps the null check and the call on the same delegate,
            // even if the last subscriber leaves on another thread. With no subscribers, the args
            // are built and then discarded.
            var handler = LawChanged;
            if (null != handler)
                handler(this, args);
        }

        internal void InternalOnLawChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaLevelMeterLaw law, OcaPropertyChangeType changeType)
        {
            OnLawChanged(sessionID, context, emitterONo, law, changeType);
        }

        #endregion

        #region IDisposable Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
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
                    _Finalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #region Internal Dispose Methods

        private void _Dispose()
        {
            // The flag stops a repeated Dispose() from running _Finalize again, while
            // base.Dispose(true) still runs each time.
            if (!m_bDisposed)
                _Finalize();

            m_bDisposed = true;
        }
        #endregion

        #endregion

    }
}
