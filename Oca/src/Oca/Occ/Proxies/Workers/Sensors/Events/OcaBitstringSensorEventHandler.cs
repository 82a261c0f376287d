/*
 * Raises the managed BitstringChanged event from native bitstring-sensor callbacks.
 * InternalOnBitstringChanged hands the raw arguments to OnBitstringChanged, which converts the
 * native bitstring pointer, the context blob and the numeric IDs into an
 * OcaBitstringChangedEventArgs and calls subscribers synchronously. It extends
 * OcaBasicSensorEventHandler, so it also inherits ReadingStateChanged. Its Dispose cleans up this
 * level before handing on to the base.
 */
using System;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public unsafe partial class OcaBitstringSensorEventHandler : OcaBasicSensorEventHandler
    {

        /// <summary>
        /// Bitstring value changed event.
        /// </summary>
        public event System.EventHandler<OcaBitstringChangedEventArgs> BitstringChanged;

        private bool m_bDisposed = false;
        /// <summary>
        /// Native is overridden here too, so for an instance of this class the virtual Native
        /// returns this pointer at every level of the hierarchy.
        /// </summary>
        private global::OcaNative.OcaBitstringSensorProxy.EventHandler* m_native = null;

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        #region Native Callback Invokers

        protected void OnBitstringChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaBitstring* bitString, OcaPropertyChangeType changeType)
        {
            OcaSessionID sid = (OcaSessionID)sessionID;
            Oca.Occ.DataTypes.OcaBlob ctx = (Oca.Occ.DataTypes.OcaBlob)context;
            OcaONo oNo = default(OcaONo);
            // The native bitstring is converted before the event args are built, so subscribers
            // receive the managed OcaBitstring and not the raw pointer.
            Oca.Occ.DataTypes.OcaBitstring str = (Oca.Occ.DataTypes.OcaBitstring)bitString;

            oNo = (OcaONo)emitterONo;

            OcaBitstringChangedEventArgs args = new OcaBitstringChangedEventArgs(sid, ctx, oNo, str, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            var handler = BitstringChanged;
            if (null != handler)
                handler(this, args);
        }

        internal void InternalOnBitstringChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaBitstring* bitString, OcaPropertyChangeType changeType)
        {
            OnBitstringChanged(sessionID, context, emitterONo, bitString, changeType);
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
            // m_bDisposed is private to this level, and each of these sensor handler levels tracks
            // its own flag. Disposing twice therefore runs each level's _Finalize only once on the
            // Dispose() path.
            if (!m_bDisposed)
                _Finalize();

            m_bDisposed = true;
        }
        #endregion

        #endregion

    }
}
