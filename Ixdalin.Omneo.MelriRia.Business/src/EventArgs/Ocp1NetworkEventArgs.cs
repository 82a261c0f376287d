/*
 * Wraps the OCP.1 network object that a network event refers to; the constructor sets it and it is
 * only read afterwards.
 */
using System;

namespace Ixdalin.Omneo.MelriRia.Business.EventArgs
{
    public class Ocp1NetworkEventArgs : System.EventArgs
    {
        private Oca.Ocp1.Ocp1Network m_network;
        public Oca.Ocp1.Ocp1Network Ocp1Network { get { return m_network; } }

        public Ocp1NetworkEventArgs(Oca.Ocp1.Ocp1Network network)
        {
            m_network = network;
        }
    }
}
