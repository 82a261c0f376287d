/*
 * Carries the outcome of a finished command as one success flag that is set at construction and
 * cannot change afterward.
 */
using System;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    public class CommandCompletedEventArgs : System.EventArgs
    {
        private readonly bool m_bSuccess;
        
        public bool Success
        {
            get { return m_bSuccess; }
        }

        public CommandCompletedEventArgs( bool bSuccess )
        {
            m_bSuccess = bSuccess;
        }
    }
}
