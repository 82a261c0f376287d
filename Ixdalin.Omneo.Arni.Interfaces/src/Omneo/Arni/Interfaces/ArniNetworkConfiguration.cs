using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;
using Ixdalin.Omneo.DataTypes;
using Oca.Occ.DataTypes;

namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// A holder for all network ARNI configuration settings.
    /// </summary>
    [Serializable]
    public class ArniNetworkConfiguration
    {
        /// <summary>
        /// The current ARNI configuration interface version.
        /// </summary>
        public const int CURRENTVERSION = 1;

        /// <summary>
        /// Defaults to CURRENTVERSION in the constructor; Load replaces it with whatever version
        /// the XML file holds.
        /// </summary>
        private int m_configurationVersion;
        /// <summary>
        /// Every read and write of this list takes m_locker, except the Devices getter and
        /// VirtualIdInuse. VirtualIdInuse is reached from AddArni while the lock is held.
        /// </summary>
        private Collection<ArniConfiguration> m_arnis = new Collection<ArniConfiguration>();
        private object m_locker = new object();

        /// <summary>
        /// Gets or sets the version of the configuration interface supplied in this configuration set.
        /// </summary>
        public int Version
        {
            get { return m_configurationVersion; }
            set { m_configurationVersion = value; }
        }

        /// <summary>
        /// The ARNI devices configured.
        /// </summary>
        public Collection<ArniConfiguration> Devices
        {
            // Returns the live collection rather than a copy, so callers who add or remove through
            // it bypass m_locker and the virtual host ID assignment in AddArni.
            get { return m_arnis; }
        }

        /// <summary>
        /// If there is more than one ARNI device, or one or more virtual ARNI device, for Networking this is true.
        /// </summary>
        public bool MultipleSubnet
        {
            // A single VirtualMaster still counts as multi-subnet. The master, unicast and
            // subdomain lists below are all empty or null whenever this is false.
            get { return m_arnis.Count > 1 || ((m_arnis.Count == 1) && (m_arnis[0].DeviceType == OmneoArniDeviceType.Enterprise)); }
        }

        /// <summary>
        /// Returns the number of ARNI and ARNI FX devices configured in these settings.
        /// </summary>
        public int DeviceCount
        {
            get { return m_arnis.Count; }
        }

        /// <summary>
        /// If one of the ARNI devices is configured as the Master ARNI, this will return the IP address of this
        /// device; otherwise null.
        /// </summary>
        public string MasterARNI
        {
            get
            {
                string master = null;
                if (MultipleSubnet)
                {
                    // Only the first VirtualMaster in list order is reported; any later ones are
                    // ignored.
                    lock (m_locker)
                    {
                        foreach (ArniConfiguration dev in m_arnis)
                        {
                            if (dev.DeviceType == OmneoArniDeviceType.Enterprise)
                            {
                                master = dev.IPAddress;
                                break;
                            }
                        }
                    }
                }
                return master;
            }
        }

        /// <summary>
        /// If one of the ARNI devices is configured as the Master ARNI, and redundancy is configured, this will
        /// return the IP address of the peer device; otherwise null.
        /// </summary>
        public string RedundantMasterARNI
        {
            get
            {
                string master = null;
                if (MultipleSubnet)
                {
                    lock (m_locker)
                    {
                        foreach (ArniConfiguration dev in m_arnis)
                        {
                            // A VirtualMaster without redundancy is skipped rather than stopping
                            // the search, so a later redundant VirtualMaster would supply the peer
                            // IP.
                            if (dev.DeviceType == OmneoArniDeviceType.Enterprise && dev.RedundancyEnabled)
                            {
                                master = dev.RedundancyPeerIP;
                                break;
                            }
                        }
                    }
                }
                return master;
            }
        }

        /// <summary>
        /// Gets the configured unicast devices, detailing redundant device configurations.
        /// </summary>
        public UnicastDevices UnicastDevices
        {
            get
            {
                IList<OcaString> singles = new Collection<OcaString>();
                IList<OmneoRedundantUnicastDevice> redundants = new Collection<OmneoRedundantUnicastDevice>();
                if (MultipleSubnet)
                {
                    lock (m_locker)
                    {
                        foreach (ArniConfiguration dev in m_arnis)
                        {
                            // A redundant pair appears once, keyed by its shared IP with both
                            // member IPs, and never also as single entries. Example: shared .10,
                            // primary .11, peer .12 gives one redundant entry and no singles.
                            if (dev.RedundancyEnabled)
                            {
                                redundants.Add(new OmneoRedundantUnicastDevice(new OcaString(dev.RedundancySharedIP),
                                                                               new OcaString(dev.IPAddress),
                                                                               new OcaString(dev.RedundancyPeerIP)));
                            }
                            else
                            {
                                singles.Add(new OcaString(dev.IPAddress));
                            }
                        }
                    }
                }
                return new UnicastDevices(new ReadOnlyCollection<OcaString>(singles),
                                  new ReadOnlyCollection<OmneoRedundantUnicastDevice>(redundants));
            }
        }

        /// <summary>
        /// Gets a list of the Omneo DNS Subdomain records for each ARNI address.
        /// </summary>
        [XmlIgnore]
        public ReadOnlyCollection<OmneoDnsSubdomain> Subdomains
        {
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                    Justification = "No dice"),]
            get
            {
                List<OmneoDnsSubdomain> subs = new List<OmneoDnsSubdomain>();
                if (MultipleSubnet)
                {
                    lock (m_locker)
                    {
                        foreach (ArniConfiguration dev in m_arnis)
                        {
                            // The master itself gets no subdomain record. Redundant units publish
                            // their shared IP so that DNS still resolves after a failover.
                            if (dev.DeviceType != OmneoArniDeviceType.Enterprise)
                            {
                                if (dev.RedundancyEnabled)
                                {
                                    subs.Add(new OmneoDnsSubdomain(new OcaString(dev.RedundancySharedIP), new OcaString(dev.DnsSubDomain)));
                                }
                                else
                                {
                                    subs.Add(new OmneoDnsSubdomain(new OcaString(dev.IPAddress), new OcaString(dev.DnsSubDomain)));
                                }
                            }
                        }
                    }
                }
                return new ReadOnlyCollection<OmneoDnsSubdomain>(subs);
            }
        }

        /// <summary>
        /// Gets the ARNI defined as the useable IGMP Querier.
        /// </summary>
        [XmlIgnore]
        public ArniConfiguration IgmpServer
        {
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                Justification = "No dice"),]
            get
            {
                ArniConfiguration dev = null;
                // Not gated on MultipleSubnet, so a lone standard unit can still be the querier.
                // If several units have the flag, the first in list order wins.
                lock (m_locker)
                {
                    foreach (var d in m_arnis)
                    {
                        if (d.IGMPQuerierEnabled)
                        {
                            dev = d;
                            break;
                        }
                    }
                }
                return dev;
            }
        }

        /// <summary>
        /// Create an empty omneo arni network configuration.
        /// </summary>
        public ArniNetworkConfiguration()
        {
            m_configurationVersion = CURRENTVERSION;
        }

        /// <summary>
        /// Gets a <see cref="Collection{T}"/> of device states for all the devices in the network configuration.
        /// </summary>
        /// <returns>A Collection of ArniDeviceState</returns>
        public Collection<ArniDeviceState> DeviceStates()
        {
            List<ArniDeviceState> states = new List<ArniDeviceState>();
            lock (m_locker)
            {
                foreach (ArniConfiguration dev in m_arnis)
                {
                    // Each configured unit adds one state, or two when redundancy is on, so the
                    // result can be longer than DeviceCount.
                    states.AddRange(DeviceStates(dev));
                }
            }
            return new Collection<ArniDeviceState>(states);
        }

        /// <summary>
        /// Helper method to create a collection of <see cref="ArniDeviceState"/>s from a <see cref="ArniConfiguration"/>
        /// </summary>
        /// <param name="config">The configuration from which to create a set of states.</param>
        /// <returns>The newly created device states.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
                    Justification="Error measure")]
        public static Collection<ArniDeviceState> DeviceStates(ArniConfiguration config)
        {
            if (config == null)
                throw new ArgumentNullException("config");

            Collection<ArniDeviceState> states = new Collection<ArniDeviceState>();
            // This initial value is only a default; both branches below overwrite it.
            ArniDeviceState.DeviceType primaryType = ArniDeviceState.DeviceType.Enterprise;
            if (config.DeviceType == OmneoArniDeviceType.Enterprise)
            {
                if (config.RedundancyEnabled)
                    primaryType = ArniDeviceState.DeviceType.EnterprisePrimary;
                else
                    primaryType = ArniDeviceState.DeviceType.Enterprise;
            }
            else
            {
                if (config.RedundancyEnabled)
                    primaryType = ArniDeviceState.DeviceType.StandardPrimary;
                else
                    primaryType = ArniDeviceState.DeviceType.Standard;
            }
            // The primary state lists the peer as its partner and the secondary lists the primary,
            // so each side sees the other with the same shared IP.
            states.Add(new ArniDeviceState(primaryType, config.IPAddress, config.HostName, config.RedundancyPeerIP, config.RedundancySharedIP));

            if (config.RedundancyEnabled)
            {
                ArniDeviceState.DeviceType peerType = (config.DeviceType == OmneoArniDeviceType.Enterprise) ? ArniDeviceState.DeviceType.EnterpriseSecondary : ArniDeviceState.DeviceType.StandardSecondary;
                states.Add(new ArniDeviceState(peerType, config.RedundancyPeerIP, config.HostNameRedundant, config.IPAddress, config.RedundancySharedIP));
            }
            return states;
        }

        /// <summary>
        /// Gets the ARNI configuration information for a given controller instance IP address.
        /// </summary>
        /// <param name="primaryIP">The IP address of the ARNI instance</param>
        /// <returns>The ARNI configuration if found, otherwise null</returns>
        public ArniConfiguration GetConfiguration(string primaryIP)
        {
            lock (m_locker)
            {
                foreach (var dev in m_arnis)
                {
                    // Matches on either pair member, so a peer IP finds its primary's record. A
                    // clone is returned, so edits must go back through SetConfiguration.
                    if (dev.IPAddress.Equals(primaryIP))
                    {
                        return dev.Clone();
                    }
                    else if (dev.RedundancyEnabled && dev.RedundancyPeerIP.Equals(primaryIP))
                    {
                        return dev.Clone();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Updates the ARNI configuration in this set of configuration settings.
        /// </summary>
        /// <param name="cfg">The new configuration set for the device</param>
        /// <returns>Returns true if the configuration was updated, or false if the device does not exist.</returns>
        public bool SetConfiguration(ArniConfiguration cfg)
        {
            if (cfg == null)
                throw new ArgumentNullException("cfg");

            bool container = false;
            lock (m_locker)
            {
                // Matches on primary IP only, unlike GetConfiguration. A cfg obtained via a peer
                // IP whose IPAddress is still the primary's will replace the existing entry in
                // place.
                for (int i = 0; !container && (i < m_arnis.Count); i++)
                {
                    if (m_arnis[i].IPAddress == cfg.IPAddress)
                    {
                        m_arnis[i] = cfg;
                        container = true;
                    }
                }
            }
            return container;
        }

        /// <summary>
        /// Adds an ARNI device to this configuration.
        /// </summary>
        /// <param name="arniConfig">The ARNI configuration</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Checked")]
        public void AddArni(ArniConfiguration arniConfig)
        {
            if (arniConfig == null)
                throw new ArgumentNullException("arniConfig");

            lock (m_locker)
            {
                // Zero means unassigned. The free ID is picked inside the lock so two concurrent
                // adds cannot take the same one.
                if (arniConfig.VirtualHostId == 0)
                    arniConfig.VirtualHostId = GetFreeVirtualHostID();

                m_arnis.Add(arniConfig);
            }
        }

        /// <summary>
        /// Returns a free virtual host ID not yet in use by any configured CARP ARNI devices.
        /// </summary>
        /// <returns>The unique ID for a new device.</returns>
        public ushort GetFreeVirtualHostID()
        {
            // Returns the lowest unused ID starting at 1, reusing gaps. Example: IDs {1,2,4} in
            // use gives 3.
            ushort vid = 1;
            bool test = false;
            do
            {
                // Reads the list without locking; AddArni calls this while already holding
                // m_locker.
                if (VirtualIdInuse(vid))
                {
                    vid++;
                }
                else
                {
                    test = true;
                }
            } while (!test);
            return vid;
        }

        /// <summary>
        /// Gets the DNS record description of all the ARNI configured for a given ARNI IP address
        /// </summary>
        /// <param name="arniDevice">The primary IP address of the ARNI device being queried</param>
        /// <returns>A collection of DNS records that are unique to the ARNI device.</returns>
        public ReadOnlyCollection<OmneoDnsSubdomain> GetSubdomainsForArni(string arniDevice)
        {
            ReadOnlyCollection<OmneoDnsSubdomain> configs = new ReadOnlyCollection<OmneoDnsSubdomain>(new List<OmneoDnsSubdomain>());
            if (MultipleSubnet)
            {
                // GetConfiguration also matches a peer IP, so asking with a redundant master's
                // peer IP returns the full list too.
                ArniConfiguration ac = GetConfiguration(arniDevice);
                if (ac != null && ac.DeviceType == OmneoArniDeviceType.Enterprise)
                {
                    // Only a VirtualMaster receives the subdomain list; standard units and unknown
                    // IPs get an empty collection.
                    configs = this.Subdomains;
                }
            }
            return configs;
        }

        /// <summary>
        /// Removes a device from the network.
        /// </summary>
        /// <param name="ip"></param>
        /// <returns>The removed device, or <code>null</code> if the device does not exist.</returns>
        public ArniConfiguration RemoveDevice(string ip)
        {
            ArniConfiguration removed = null;
            lock (m_locker)
            {
                ArniConfiguration cfg = null;
                foreach (var d in m_arnis)
                {
                    if (d.IPAddress.Equals(ip))
                    {
                        if (d.RedundancyEnabled)
                        {
                            // If deleting the primary device, promote the redundant device to primary then remove
                            //  the oldd redundnat device completely
                            d.IPAddress = d.RedundancyPeerIP;
                            // The entry is kept and its primary fields are overwritten in place,
                            // so the former peer becomes the non-redundant unit. That entry is
                            // returned as removed, not the deleted device.
                            d.HostName = d.HostNameRedundant;
                            d.RedundancyEnabled = false;
                            d.RedundancyPeerIP = string.Empty;
                            d.RedundancySharedIP = string.Empty;
                            removed = d;
                        }
                        else
                        {
                            // Removal is deferred until after the loop because removing while
                            // enumerating with foreach would throw.
                            cfg = d;
                        }
                        break;
                    }
                    // Removing a peer only strips redundancy from its primary; the primary entry
                    // stays in the list.
                    if (d.RedundancyEnabled && d.RedundancyPeerIP.Equals(ip))
                    {
                        d.RedundancyEnabled = false;
                        d.HostNameRedundant = string.Empty;
                        d.RedundancyPeerIP = string.Empty;
                        d.RedundancySharedIP = string.Empty;
                        removed = d;
                        break;
                    }
                }

                if (cfg != null)
                {
                    m_arnis.Remove(cfg);
                }
            }
            // Null covers both an unknown IP and a plain unit that was deleted outright, so
            // callers cannot tell those two cases apart from the return value.
            return removed;
        }

        /// <summary>
        /// Loads configuration data from a file into an ARNI Network configuration data structure.
        /// </summary>
        /// <param name="fileName">The full path file name to load configuration data from.</param>
        /// <returns>An ARNI Network configuration, or null if things go pear shaped.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "All errors end up with a null return")]
        public static ArniNetworkConfiguration Load(string fileName)
        {
            FileStream stream = null;
            ArniNetworkConfiguration config = null;
            try
            {
                // Read the file into a FileStream
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // Deserialization goes through public settable members; Devices is get-only, so
                // its contents are filled by adding to the collection the constructor created.
                XmlSerializer serializer = new XmlSerializer(typeof(ArniNetworkConfiguration));
                config = serializer.Deserialize(stream) as ArniNetworkConfiguration;
                if (config != null)
                {
                    // Files with a newer version are rejected with null; older or equal versions
                    // load unchanged.
                    if (config.Version > CURRENTVERSION)
                    {
                        // Reject a newer format
                        config = null;
                    }
                    else
                    {
                        // Set the version to allow for updating this file version in the future
                        int temp = config.Version;
                    }
                }
            }
            catch (FileNotFoundException) { config = null; }
            catch (System.Security.SecurityException) { config = null; }
            catch (InvalidOperationException) { config = null; }
            catch (UnauthorizedAccessException) { config = null; }
            finally
            {
                // Closing in finally releases the file even on errors such as IOException, which
                // are not caught and still propagate.
                if (stream != null)
                {
                    // Make sure the file is released so we can overwrite it
                    stream.Close();
                    stream = null;
                }
            }
            return config;
        }

        /// <summary>
        /// Saves the data, in this ARNI configuration data structure out to a file.
        /// </summary>
        /// <param name="fileName">The full path file name to save configuration data to.</param>
        /// <returns><code>true</code> if the data got saved, otherwise returns <code>false</code></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "All errors end up with a false return")]
        public bool Save(string fileName)
        {
            bool saved = false;
            FileStream stream = null;
            try
            {
                // Write the file to a new FileStream
                stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                XmlSerializer serializer = new XmlSerializer(typeof(ArniNetworkConfiguration));
                serializer.Serialize(stream, this);
                saved = true;
            }
            catch (System.Security.SecurityException) { saved = false; }
            catch (InvalidOperationException) { saved = false; }
            catch (UnauthorizedAccessException) { saved = false; }
            finally
            {
                if (stream != null)
                {
                    // Make sure the file is released so we can rewrite it later
                    stream.Close();
                    stream = null;
                }
            }
            return saved;
        }

        /// <summary>
        /// Create a copy of this network configuration
        /// </summary>
        /// <returns></returns>
        public ArniNetworkConfiguration Clone()
        {
            // The new instance takes CURRENTVERSION rather than this instance's Version.
            ArniNetworkConfiguration cfg = new ArniNetworkConfiguration();
            lock (m_locker)
            {
                foreach (var dev in m_arnis)
                {
                    // Clones keep their nonzero virtual host IDs, so AddArni only assigns new ones
                    // to entries still at 0.
                    cfg.AddArni(dev.Clone());
                }
            }
            return cfg;
        }

        /// <summary>
        /// Determines if the requested virtual ID is in use.
        /// </summary>
        /// <param name="vid">The virtual host ID to test for uniqueness</param>
        /// <returns><code>true</code> if this virtual host ID is already taken</returns>
        private bool VirtualIdInuse(ushort vid)
        {
            bool cont = false;
            foreach (var dev in m_arnis)
            {
                if (dev.VirtualHostId == vid)
                {
                    cont = true;
                    break;
                }
            }
            return cont;
        }
    }
}
