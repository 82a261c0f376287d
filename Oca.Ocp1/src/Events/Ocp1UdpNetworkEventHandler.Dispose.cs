/*
 * Disposes this network event handler. A Dispose(true) call reaches DisposeOthersThis through
 * DisposeOthers, which runs it only once by means of m_bDisposed. Dispose(false) calls
 * DisposeOthersThis directly and ignores the flag. In both branches, base.Dispose runs in a
 * finally block after the cleanup.
 */
using Oca;
using Oca.Occ.ControlClasses;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Networks;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Agents;
using Oca.Occ.Proxies.Agents.Events;
using Oca.Occ.Proxies.Networks;
using Oca.Occ.Proxies.Networks.Events;
using Oca.Ocp1;
using Oca.Ocp1.Events;

using System.Runtime.ExceptionServices;

namespace Oca.Ocp1.Events
{
    public partial class Ocp1UdpNetworkEventHandler :
        Oca.Occ.Proxies.Agents.Events.OcaNetworkEventHandler
    {
        /// <summary>
        /// Once true, later calls to DisposeOthers, which come only from Dispose(true), skip the
        /// cleanup.
        /// </summary>
        bool m_bDisposed;

        private void DisposeOthers()
        {
            if (!m_bDisposed)
            {
                DisposeOthersThis();
            }

            m_bDisposed = true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeOthers();
                }
                finally
                {
                    // This runs even when DisposeOthers throws, so the base handler is still
                    // disposed.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    DisposeOthersThis();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
