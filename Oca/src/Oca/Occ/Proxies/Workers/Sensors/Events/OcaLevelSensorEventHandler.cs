/*
 * Converts native level-sensor reading callbacks into the managed ReadingChanged event.
 * InternalOnReadingChanged forwards to OnReadingChanged, which wraps the raw float reading as
 * OcaDB together with the session, context and emitter, then calls any subscribers on the calling
 * thread. It is the base of OcaAudioLevelSensorEventHandler and itself extends
 * OcaSensorEventHandler. Its Dispose cleans up this level before the base runs.
 */
using System;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public unsafe partial class OcaLevelSensorEventHandler : OcaSensorEventHandler
    {

        /// <summary>
        /// Reading changed event.
        /// </summary>
        public event System.EventHandler<OcaLevelChangedEventArgs> ReadingChanged;

        private bool m_bDisposed = false;
        private global::OcaNative.OcaLevelSensorProxy.EventHandler* m_native = null;

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        #region Native Callback Invokers

        protected void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, OcaPropertyChangeType changeType)
        {
            OcaSessionID sid = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ctx = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo oNo = default(OcaONo);
            // The float reading goes through an explicit conversion to OcaDB, so subscribers see
            // the OcaDB value and not the raw float.
            OcaDB db = (OcaDB)reading;

            oNo = (OcaONo)emitterONo;

            OcaLevelChangedEventArgs args = new OcaLevelChangedEventArgs(sid, ctx, oNo, db, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Reading the field into a local first keeps the null check and the call on the same
            // delegate, even if subscribers change at the same time.
            var handler = ReadingChanged;
            if (null != handler)
                handler(this, args);
        }

        internal void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, float reading, OcaPropertyChangeType changeType)
        {
            OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
        }

        #endregion

        #region IDisposable Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool bDisposing)
        {
            // The finally block makes sure OcaSensorEventHandler's Dispose runs even if this
            // level's cleanup throws.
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
            if (!m_bDisposed)
                _Finalize();

            m_bDisposed = true;
        }
        #endregion

        #endregion

    }
}
