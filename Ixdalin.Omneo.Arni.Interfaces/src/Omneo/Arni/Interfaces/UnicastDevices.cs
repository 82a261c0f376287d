using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixdalin.Omneo.DataTypes;
using Oca.Occ.DataTypes;

namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// Specifies a set of unicast domain device addresses.  This should be used as the return result of 
    /// GetUnicastDevices().
    /// </summary>
    public class UnicastDevices
    {
        private List<OcaString> m_singleDevices = new List<OcaString>();
        private List<OmneoRedundantUnicastDevice> m_redundantDevices = new List<OmneoRedundantUnicastDevice>();

        /// <summary>
        /// A collection of unicast devices which provide no redundancy configurations.  In this case
        /// the device has failed, no failover will be possible.
        /// </summary>
        public ReadOnlyCollection<OcaString> SingleDevices
        {
            // Each access wraps the internal list in a new read-only view; the lists themselves
            // are copied once at construction.
            get { return new ReadOnlyCollection<OcaString>(m_singleDevices); }
        }

        /// <summary>
        /// A collection of redundant devices, each detailing a set of redundant devices.
        /// </summary>
        public ReadOnlyCollection<OmneoRedundantUnicastDevice> RedundantDevices
        {
            get { return new ReadOnlyCollection<OmneoRedundantUnicastDevice>(m_redundantDevices); }
        }

        /// <summary>
        /// If a set of devices in this unicast device set is empty, this will return true, otherwise false;
        /// </summary>
        public bool Empty
        {
            get { return m_singleDevices.Count == 0 && m_redundantDevices.Count == 0; }
        }

        /// <summary>
        /// Creates an empy UnicastDevices object.
        /// </summary>
        public UnicastDevices()
        {
        }

        /// <summary>
        /// Creates a new UnicastDevices object.
        /// </summary>
        /// <param name="singleDevices">A collection of non-redundant devices.</param>
        /// <param name="redundantDevices">A collection of Redundant devices.</param>
        public UnicastDevices(ReadOnlyCollection<OcaString> singleDevices,
            ReadOnlyCollection<OmneoRedundantUnicastDevice> redundantDevices)
        {
            // Copies the inputs so later changes to the source lists do not affect this instance.
            // Null arguments throw.
            m_singleDevices = new List<OcaString>(singleDevices);
            m_redundantDevices = new List<OmneoRedundantUnicastDevice>(redundantDevices);
        }

        /// <summary>
        /// Determines if this instance of class <code>UnicastDevices</code> is equal to the referenced 
        /// object.
        /// </summary>
        /// <param name="obj">The object to test for equality.</param>
        /// <returns><code>true</code> if the objects are equal, <code>false</code> otherwise.</returns>
        public override bool Equals(object obj)
        {
            bool equals = false;
            UnicastDevices containers = obj as UnicastDevices;
            if (containers != null && containers.SingleDevices != null && containers.RedundantDevices != null)
            {
                // Equal counts plus containment make the comparison order-insensitive. With
                // duplicates, {a,a} and {a,b} compare equal from the first side only.
                if (m_singleDevices.Count == containers.SingleDevices.Count &&
                    m_redundantDevices.Count == containers.RedundantDevices.Count)
                {
                    equals = true;
                    foreach (OcaString s in m_singleDevices)
                    {
                        if (!containers.SingleDevices.Contains(s))
                        {
                            equals = false;
                            break;
                        }
                    }
                    if (equals)
                    {
                        foreach (OmneoRedundantUnicastDevice udd in m_redundantDevices)
                        {
                            if (!containers.RedundantDevices.Contains(udd))
                            {
                                equals = false;
                                break;
                            }
                        }
                    }
                }
            }
            return equals;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>Returns a hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // XOR combining is order-independent to match Equals, but two identical entries cancel
            // each other out.
            int hash = 0;
            foreach (OcaString s in m_singleDevices)
                hash ^= s.GetHashCode();
            foreach (var udd in m_redundantDevices)
                hash ^= udd.GetHashCode();
            return hash;
        }
    }
}
