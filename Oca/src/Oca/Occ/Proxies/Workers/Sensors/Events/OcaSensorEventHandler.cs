/*
 * Base of the sensor event handlers here: it turns native reading-state callbacks into the managed
 * ReadingStateChanged event, which the level, basic, bitstring and audio level handlers all
 * inherit. InternalOnReadingStateChanged forwards to OnReadingStateChanged, which builds
 * OcaReadingStateChangedEventArgs and calls subscribers synchronously. Its Dispose cleans up this
 * level and then always calls OcaWorkerEventHandler's Dispose.
 */
using System;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public unsafe partial class OcaSensorEventHandler : Proxies.Workers.Events.OcaWorkerEventHandler
    {
        /// <summary>
        /// Reading state change event.
        /// </summary>
        public event System.EventHandler<OcaReadingStateChangedEventArgs> ReadingStateChanged;

        private bool m_bDisposed = false;

        /// <summary>
        /// A derived handler's Native override takes precedence, so on a derived instance Native
        /// does not return this field.
        /// </summary>
        private global::OcaNative.OcaSensorProxy.EventHandler* m_native = null;

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        #region Native Callback Invokers

        protected void OnReadingStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaSensorReadingState state, OcaPropertyChangeType changeType)
        {
            OcaSessionID sid = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ctx = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo oNo = default(OcaONo);

            oNo = (OcaONo)emitterONo;

            OcaReadingStateChangedEventArgs args = new OcaReadingStateChangedEventArgs(sid, ctx, oNo, (Oca.Occ.DataTypes.Worker.OcaSensorReadingState)state, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // The local copy avoids calling null if the last subscriber leaves on another thread
            // after the check. With no subscribers, nothing is raised.
            var handler = ReadingStateChanged;
            if (null != handler)
                handler(this, args);
        }

        internal void InternalOnReadingStateChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, OcaSensorReadingState state, OcaPropertyChangeType changeType)
        {
            OnReadingStateChanged(sessionID, context, emitterONo, state, changeType);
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
            // Only the Dispose() path checks this flag. Finalization calls _Finalize directly.
            if (!m_bDisposed)
                _Finalize();

            m_bDisposed = true;
        }
        #endregion

        #endregion

    }
}
