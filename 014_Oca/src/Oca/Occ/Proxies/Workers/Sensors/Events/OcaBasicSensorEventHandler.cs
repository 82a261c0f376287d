using System;

using Oca.Occ.DataTypes.Framework;
using Interop.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.ControlClasses.Workers.Sensors.Events;

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public unsafe partial class OcaBasicSensorEventHandler : OcaSensorEventHandler
    {
        private bool m_bDisposed = false;
        /// <summary>
        /// This level adds no events of its own. It carries its own native pointer and its place in
        /// the dispose chain between the bitstring and sensor handlers.
        /// </summary>
        private global::OcaBasicSensorProxy.EventHandler* m_native = null;

        protected override OcaRoot* Native
        {
            get { return (OcaRoot*)m_native; }
        }

        #region IDisposable Methods

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool bDisposing)
        {
            // Same order as the other levels: own cleanup first, then the base in a finally block.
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
