/*
 * Adds no events of its own. It holds this level's native event-handler pointer and puts its
 * cleanup into the dispose chain between its subclasses and OcaSensorEventHandler.
 */
using System;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public unsafe partial class OcaBasicSensorEventHandler : OcaSensorEventHandler
    {
        private bool m_bDisposed = false;
        private global::OcaNative.OcaBasicSensorProxy.EventHandler* m_native = null;

        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        #region IDisposable Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool bDisposing)
        {
            // Both branches use try/finally, so the base class is disposed or finalized even if
            // this level's own cleanup throws. The disposing flag is passed through unchanged.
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
            // The finalizer branch calls _Finalize without checking this flag.
            if (!m_bDisposed)
                _Finalize();

            m_bDisposed = true;
        }
        #endregion

        #endregion
    }
}
