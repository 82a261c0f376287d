using System;

using Oca.Occ.DataTypes.Framework;
using Interop.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.ControlClasses.Workers.Sensors.Events;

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
        /// Separate from the basic handler's pointer. This level's Native override is the one
        /// base-class code uses.
        /// </summary>
        private global::OcaBitstringSensorProxy.EventHandler* m_native = null;

        protected override OcaRoot* Native
        {
            get { return (OcaRoot*)m_native; }
        }

        #region Native Callback Invokers

        protected void OnBitstringChanged(ushort sessionID, OcaBlob* context, uint emitterONo, OcaBitstring* bitString, OcaPropertyChangeType changeType)
        {
            OcaSessionID sid = (OcaSessionID)sessionID;
            Interop.DataTypes.OcaBlob ctx = (Interop.DataTypes.OcaBlob)context;
            OcaONo oNo = null;
            // The native bitstring pointer is converted to the managed type before the event is
            // raised, so subscribers never receive the raw pointer.
            Interop.DataTypes.OcaBitstring str = (Interop.DataTypes.OcaBitstring)bitString;

            oNo = (OcaONo)emitterONo;

            OcaBitstringChangedEventArgs args = new OcaBitstringChangedEventArgs(sid, ctx, oNo, str, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);

            // Copied to a local so an unsubscribe between the check and the call cannot leave a
            // null delegate to invoke.
            var handler = BitstringChanged;
            if (null != handler)
                handler(this, args);
        }

        internal void InternalOnBitstringChanged(ushort sessionID, OcaBlob* context, uint emitterONo, OcaBitstring* bitString, OcaPropertyChangeType changeType)
        {
            OnBitstringChanged(sessionID, context, emitterONo, bitString, changeType);
        }

        #endregion

        #region IDisposable Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool bDisposing)
        {
            // Own cleanup first, then the base in a finally block, so every level is disposed even
            // if this one throws.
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
            // Only the first Dispose releases.
            if (!m_bDisposed)
                _Finalize();

            m_bDisposed = true;
        }
        #endregion

        #endregion

    }
}
