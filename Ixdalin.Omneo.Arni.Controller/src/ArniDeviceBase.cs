/*
 * Runs one session between a controller and an ARNI agent over OCA. Connect opens a session
 * through the shared OcaCommandHandlerController, trying a secure port, then an insecure one, then
 * a plain TCP probe. ConnectoToArni then locks the agent and checks its class, and the outcome
 * goes into m_arniStatus, which gates every read and write method. Reads call the agent proxy
 * synchronously. SetConfiguration and ConfigureCarp start Begin calls, keep each handle in its own
 * field and block on m_syncRoot until OnResponseReceived matches that handle, ends the call and
 * pulses. Disconnect, OnConnectionLost and Dispose unwind the session, proxy and status.
 */
using Ixdalin.Omneo.Arni.Interfaces;
using Oca;
using Oca.Ocf;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.Proxies;
using Oca.Occ.Proxies.Managers;
using Oca.HostInterface.Interfaces;
using Oca.Ocp1;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.HostInterface.Interfaces;

namespace Ixdalin.Omneo.Arni.Controller
{
    /// <summary>
    /// Holds one agent connection at a time: m_host, m_sessionID, m_arniAgent, m_bConnected and
    /// m_arniStatus are changed together in Connect, Disconnect and OnConnectionLost, so a change
    /// to one of them in those places needs the others kept in step.
    /// </summary>
    public class ArniDeviceBase : BaseClass, IArniDevice
    {
        #region Public Interface
        //-----------------------------------------------------------------------------------------
        // Public Interface
        //-----------------------------------------------------------------------------------------
        /// <summary>
        /// Connected property.
        /// </summary>
        public bool Connected
        {
            get
            {
                // Only CONNECTED counts, so LOCKED and OTHER_CLASS_IN_AGENT report false even
                // though an OCA session was opened, and IXDALIN_OCP_CONNECTION reports false after
                // a successful probe.
                return ArniStatus.CONNECTED == m_arniStatus;
            }
        }

        /// <summary>
        /// Version property.
        /// </summary>
        public OcaVersion Version
        {
            get
            {
                // Until ConnectoToArni finds an ArniAgent entry in the firmware versions, this
                // yields 0.0.0, so the version gate in SetConfiguration treats the agent as older
                // than DIAGNOSTICS_VIEW_DIGEST.
                if(null == m_version)
                {
                    m_version = new OcaVersion(0, 0, 0, OcaComponent.ArniAgent);
                }
                return m_version;
            }
        }

        /// <summary>
        /// SecureConnection property.
        /// </summary>
        public bool SecureConnection
        {
            get
            {
                // Written by Connect: true when the session opened on the secure listen port,
                // false after the insecure fallback. Disconnect does not reset it, so it keeps the
                // last value until the next session is opened.
                return m_secureConnection;
            }
        }
        #endregion

        public ArniDeviceBase()
        {
            // HeartbeatTime lives on the process-wide controller singleton, so each new instance
            // writes the same HEARTBEATTIME value there rather than setting anything per session.
            OcaCommandHandlerController.Instance.HeartbeatTime = HEARTBEATTIME;
            // Each instance subscribes to the singleton and so receives ConnectionLost for every
            // session it owns; OnConnectionLost ignores events whose session ID is not this
            // instance's.
            OcaCommandHandlerController.Instance.ConnectionLost += OnConnectionLost;
        }

        //-----------------------------------------------------------------------------------------
        // IArniDevice interface
        //-----------------------------------------------------------------------------------------
        #region IArniDevice interface
        /// <summary>
        /// Connect to device
        /// </summary>
        /// <param name="networkONo"></param>
        /// <param name="host"></param>
        /// <returns>Connection status</returns>
        public ArniStatus Connect(OcaONo networkONo, string host)
        {
            // Switching to a different host while a session is open closes the old session first,
            // so the status check below lets a new attempt through. The comparison is an exact,
            // case-sensitive string match, and with no open session the old status is kept as it
            // is.
            if (false == String.IsNullOrEmpty(m_host) && false == m_host.Equals(host))
            {
                if (m_bConnected)
                {
                    Disconnect();
                }
            }

            // A new session is only attempted from NONE, IXDALIN_OCP_CONNECTION or
            // OTHER_CLASS_IN_AGENT. From CONNECTED, LOCKED or NOT_CONNECTED the current status is
            // returned without reconnecting, so Disconnect must come first to retry.
            if (ArniStatus.NONE == m_arniStatus || ArniStatus.IXDALIN_OCP_CONNECTION == m_arniStatus || ArniStatus.OTHER_CLASS_IN_AGENT == m_arniStatus)
            {
                // m_host is set before any attempt, so it names the last requested host even when
                // every stage below fails, and the log messages of later calls use it.
                m_host = host;
                // Secure attempt. The name argument is the host's first dot-separated label, for
                // example "arni1.local" gives "arni1", and a host without a dot is passed whole.
                // This call passes true and the default PSK identity, where the fallback below
                // passes false and an empty string.
                var connectParameters = new Ocp1ConnectParameters(new OcaString(m_host), OmneoArniAgent.ArniDeviceSecureListenPort,
                    Oca.HostInterface.Interfaces.SocketNetworkProtocolType.TCPandUDP, null, new OcaString(m_host.Contains(".") ? m_host.Split('.')[0] : m_host), new OcaBoolean(true), new OcaString(OmneoHostInterface.DefaultPskIdentity));
                // OcaSessionID.Invalid marks a failed connect; any other value is an open session
                // that Disconnect later releases through the same controller.
                m_sessionID = OcaCommandHandlerController.Instance.Connect(networkONo, connectParameters);
                if (OcaSessionID.Invalid != m_sessionID)
                {
                    // OnConnectionChanged(true) runs before ConnectoToArni, so m_bConnected is
                    // true even when the agent then reports LOCKED or a class mismatch, and
                    // Disconnect still closes that session.
                    OnConnectionChanged(true);
                    m_arniAgent = new OmneoArniAgentProxy(m_sessionID);
                    // The handler must be attached before any Begin call, because SetConfiguration
                    // and ConfigureCarp learn of completion only through OnResponseReceived.
                    m_arniAgent.ResponseReceived += OnResponseReceived;
                    // Whatever the status was before, ConnectoToArni's result replaces it; that is
                    // the only place a CONNECTED status is produced.
                    m_arniStatus = ConnectoToArni();
                    m_secureConnection = true;
                }
                else
                {
                    // Insecure fallback on the other listen port, with the same name argument as
                    // above.
                    connectParameters = new Ocp1ConnectParameters(new OcaString(m_host), OmneoArniAgent.ArniDeviceInsecureListenPort,
                        Oca.HostInterface.Interfaces.SocketNetworkProtocolType.TCPandUDP, null, new OcaString(m_host.Contains(".") ? m_host.Split('.')[0] : m_host), new OcaBoolean(false), new OcaString(string.Empty));
                    m_sessionID = OcaCommandHandlerController.Instance.Connect(networkONo, connectParameters);
                    if (OcaSessionID.Invalid != m_sessionID)
                    {
                        OnConnectionChanged(true);
                        m_arniAgent = new OmneoArniAgentProxy(m_sessionID);
                        m_arniAgent.ResponseReceived += OnResponseReceived;
                        m_arniStatus = ConnectoToArni();
                        m_secureConnection = false;
                    }
                    else
                    {
                        // Last stage, reached only when both OCA connects failed: a plain TCP
                        // connect decides between IXDALIN_OCP_CONNECTION and leaving the status as
                        // it was, which lets the next Connect call try again.
                        Socket sender = null;
                        try
                        {
                            sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                            // The probe goes to the host named by the OcpProbeHost setting when one is set
                            // (runs and tests point it at this machine), else to the ARNI's own address.
                            sender.Connect(System.Configuration.ConfigurationManager.AppSettings["OcpProbeHost"] ?? m_host, IXDALIN_OCP_INSECURE_CONNECTION_PORT);
                            if (sender.Connected)
                            {
                                m_arniStatus = ArniStatus.IXDALIN_OCP_CONNECTION;
                                // Close is followed by setting sender to null so the finally block
                                // does not dispose it a second time; on every other path the
                                // finally block disposes it.
                                sender.Close();
                                sender = null;
                            }
                        }
                        catch (SocketException ex)
                        {
                            // Only SocketException is caught here; a refused or unreachable probe
                            // just logs and leaves m_arniStatus unchanged, while any other
                            // exception from the probe propagates to the caller.
                            OcfHostInterface.LogWarning("Unable to connect using the Ixdalin OCP protocol: {0}", ex.Message);
                        }
                        finally
                        {
                            if (null != sender) sender.Dispose();
                        }
                    }
                }
            }

            // The returned value and m_arniStatus are the same, including the unchanged prior
            // status when no attempt was made.
            return m_arniStatus;
        }

        /// <summary>
        /// Disconnect from device
        /// </summary>
        public void Disconnect()
        {
            // With status NONE there is nothing to release, so calling Disconnect again, or before
            // any Connect, does nothing.
            if (ArniStatus.NONE != m_arniStatus)
            {
                // The agent is unlocked only if this instance locked it. In LOCKED another
                // controller holds the lock, and IXDALIN_OCP_CONNECTION has no agent proxy.
                if ((ArniStatus.LOCKED != m_arniStatus) && (ArniStatus.IXDALIN_OCP_CONNECTION != m_arniStatus))
                {
                    // A failed unlock is only logged; teardown continues so the session and proxy
                    // are still released.
                    OcaStatus status = m_arniAgent.Unlock();
                    if (OcaStatus.OK != status)
                    {
                        OcfHostInterface.LogWarning("Unable to unlock ARNI agent, rc = {0}", status);
                    }
                }
                // The session is closed only after the unlock above, because the unlock travels
                // over this session.
                OcaCommandHandlerController.Instance.Disconnect(m_sessionID);
                m_sessionID = OcaSessionID.Invalid;
                OnConnectionChanged(false);
                if (null != m_arniAgent)
                {
                    m_arniAgent.Dispose();
                    m_arniAgent = null;
                }
                // Setting NONE last reopens the gate in Connect for a new attempt.
                m_arniStatus = ArniStatus.NONE;
            }
        }

        /// <summary>
        /// GetConfiguration.
        /// </summary>
        /// <returns>configuration</returns>
        public ArniConfiguration GetConfiguration()
        {
            // Stays null when not CONNECTED; any failing step below also ends with null, so
            // callers cannot tell those cases apart.
            ArniConfiguration configuration = null;

            if (ArniStatus.CONNECTED == m_arniStatus)
            {
                configuration = new ArniConfiguration();

                OmneoArniDeviceType deviceType;
                OcaString hostName, ipAddress, subnetMask, defaultGateway, redundantIpAddress, redundantSubnetMask, dnsDomain;
                // Steps run in the order general, DNS, DHCP, IGMP, CARP, diagnostics view, each
                // only while status is still OK. The values a step reads are copied into the
                // configuration in the next block, after its own status has been checked. The two
                // redundant address outputs are not copied.
                OcaStatus status = m_arniAgent.GetGeneralConfiguration(out deviceType, out hostName, out ipAddress, out subnetMask, out defaultGateway, out redundantIpAddress, out redundantSubnetMask, out dnsDomain);
                // These and the later defaults are needed because C# requires definite assignment:
                // each value is read in a later block under a separate status check from the out
                // call that fills it.
                OcaString dnsIpSubnet = new OcaString(string.Empty), dnsSubnetMask = new OcaString(string.Empty), dnsParentIpAddress = new OcaString(string.Empty);
                if (OcaStatus.OK == status)
                {
                    configuration.DeviceType = deviceType;
                    configuration.HostName = hostName.Value;
                    configuration.IPAddress = ipAddress.Value;
                    configuration.SubnetMask = subnetMask.Value;
                    configuration.DefaultGateway = defaultGateway.Value;
                    configuration.DnsDomain = dnsDomain.Value;
                    status = m_arniAgent.GetDnsConfiguration(out dnsIpSubnet, out dnsSubnetMask, out dnsParentIpAddress);
                    if (OcaStatus.OK != status)
                    {
                        OcfHostInterface.LogError("Failed to GetDnsConfiguration for {0} ret = {1}", m_host, status);
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Failed to GetGeneralConfiguration for ARNI {0} ret = {1}", m_host, status);
                }

                OcaBoolean dhcpEnabled = false;
                OcaString dhcpStartAddress = new OcaString(string.Empty), dhcpEndAddress = new OcaString(string.Empty);
                if (OcaStatus.OK == status)
                {
                    configuration.DnsIpSubnet = dnsIpSubnet.Value;
                    configuration.DnsSubnetMask = dnsSubnetMask.Value;
                    configuration.DnsParentIpAddress = dnsParentIpAddress.Value;
                    status = m_arniAgent.GetDhcpConfiguration(out dhcpEnabled, out dhcpStartAddress, out dhcpEndAddress);
                    if (OcaStatus.OK != status)
                    {
                        OcfHostInterface.LogError("Failed to GetDhcpConfiguration for {0} ret = {1}", m_host, status);
                    }
                }

                OcaBoolean igmpEnabled = false;
                OcaUint16 igmpQuerierVersion = 0;
                OcaUint16 igmpQuerierInterval = 0;
                if (OcaStatus.OK == status)
                {
                    configuration.DhcpEnabled = dhcpEnabled;
                    configuration.DhcpStartAddress = dhcpStartAddress.Value;
                    configuration.DhcpEndAddress = dhcpEndAddress.Value;
                    status = m_arniAgent.GetIgmpConfiguration(out igmpEnabled, out igmpQuerierVersion, out igmpQuerierInterval);
                    if (OcaStatus.OK != status)
                    {
                        OcfHostInterface.LogError("Failed to GetIgmpConfiguration for {0} ret = {1}", m_host, status);
                    }
                }

                OcaBoolean carpEnabled = false;
                OcaUint16 carpVirtualHostId = 0;
                OcaString carpSharedIpAddress = new OcaString(string.Empty);
                if (OcaStatus.OK == status)
                {
                    configuration.IGMPQuerierEnabled = igmpEnabled;
                    configuration.IGMPQuerierVersion = igmpQuerierVersion;
                    configuration.IGMPQuerierRepetitionRate = igmpQuerierInterval;
                    status = m_arniAgent.GetCarpConfiguration(out carpEnabled, out carpVirtualHostId, out carpSharedIpAddress);
                    if (OcaStatus.OK != status)
                    {
                        OcfHostInterface.LogError("Failed to GetCarpConfiguration for {0} ret = {1}", m_host, status);
                    }
                }

                OcaBoolean diagnosticsViewEnabled = false;
                if (OcaStatus.OK == status)
                {
                    // The shared IP is kept only when CARP is enabled; otherwise it becomes an
                    // empty string, which SetConfiguration then compares against a caller's value.
                    configuration.RedundancyEnabled = carpEnabled;
                    configuration.VirtualHostId = carpVirtualHostId;
                    if (carpEnabled)
                    {
                        configuration.RedundancySharedIP = carpSharedIpAddress.Value;
                    }
                    else
                    {
                        configuration.RedundancySharedIP = string.Empty;
                    }
                    status = m_arniAgent.GetDiagnosticsViewEnabled(out diagnosticsViewEnabled);
                    if (OcaStatus.OK != status)
                    {
                        OcfHostInterface.LogError("Failed to GetDiagnosticsViewEnabled for {0} ret = {1}", m_host, status);
                    }
                }

                if (OcaStatus.OK == status)
                {
                    configuration.WebInterfaceEnabled = diagnosticsViewEnabled;
                    // An enabled view clears user name and password hash to empty strings.
                    // SetConfiguration sends the view settings when either is non-empty, so a
                    // configuration read here and written back unchanged does not resend them
                    // because of these two fields.
                    if (diagnosticsViewEnabled)
                    {
                        configuration.WebInterfaceUserName = string.Empty;
                        configuration.WebInterfacePasswordHash = string.Empty;
                    }
                }
                if (OcaStatus.OK != status)
                {
                    // A failure at any step throws away the partly filled object.
                    configuration = null;
                }
            }

            return configuration;
        }

        /// <summary>
        /// Minimum agent version needed for ConfigureDiagnosticsView; SetConfiguration compares
        /// Version against it before sending those settings.
        /// </summary>
        private OcaVersion DIAGNOSTICS_VIEW_DIGEST = new OcaVersion(4, 10, 3463, OcaComponent.ArniAgent);

        /// <summary>
        /// SetConfiguration.
        /// </summary>
        /// <param name="configuration">new configuration</param>
        /// <param name="oldConfiguration">old configuration</param>
        /// <returns> true if successfull</returns>
        public bool SetConfiguration(ArniConfiguration configuration, ArniConfiguration oldConfiguration)
        {
            // A null new configuration throws even when not connected. A null oldConfiguration is
            // allowed and makes every group below be sent.
            if (null == configuration)
            {
                throw new ArgumentNullException(@"configuration");
            }
            bool result = false;
            // Not CONNECTED returns false without sending anything. Otherwise result starts true,
            // so when no compared field differs nothing is sent and true is returned.
            if (ArniStatus.CONNECTED == m_arniStatus)
            {
                result = true;
                // IGMP group: sent when any of its three fields differ. The later groups compare
                // string fields with Equals on the new value, so with an oldConfiguration given
                // those strings must not be null.
                if (null == oldConfiguration || false == configuration.IGMPQuerierEnabled.Equals(oldConfiguration.IGMPQuerierEnabled) || 
                    false == configuration.IGMPQuerierVersion.Equals(oldConfiguration.IGMPQuerierVersion) ||
                    false == configuration.IGMPQuerierRepetitionRate.Equals(oldConfiguration.IGMPQuerierRepetitionRate))
                {
                    // Begin is called while holding the lock. OnResponseReceived must take the
                    // same lock to pulse, so a fast response blocks there until Wait releases the
                    // lock and cannot pulse too early and be missed.
                    lock (m_syncRoot)
                    {
                        result = m_arniAgent.BeginConfigureIgmp(configuration.IGMPQuerierEnabled, (OcaUint16)configuration.IGMPQuerierVersion, (OcaUint16)configuration.IGMPQuerierRepetitionRate, out m_handleConfigureIgmp, IntPtr.Zero);
                        if (result)
                        {
                            // Monitor.Wait releases the lock while waiting and returns false if no
                            // pulse arrives within MESSAGE_RESPONSE_TIMEOUT, which makes result
                            // false.
                            result = Monitor.Wait(m_syncRoot, MESSAGE_RESPONSE_TIMEOUT);
                            if (result)
                            {
                                // m_configurationReturnStatus was written by OnResponseReceived
                                // from the End call for the handle that matched, just before it
                                // pulsed.
                                result = (m_configurationReturnStatus == OcaStatus.OK);
                            }
                            else
                            {
                                OcfHostInterface.LogError("ConfigureIgmp timeout; took more than {0} ms", MESSAGE_RESPONSE_TIMEOUT);
                            }
                        }
                    }
                    // Clearing the handle after a timeout also stops a late response from matching
                    // this operation in OnResponseReceived.
                    m_handleConfigureIgmp = (OcaUint32)0;
                }
                // Every later group is guarded by result, so the first failure or timeout stops
                // the remaining groups and SetConfiguration returns false.
                if (result && (null == oldConfiguration ||
                    false == configuration.RedundancyEnabled.Equals(oldConfiguration.RedundancyEnabled) ||
                    false == configuration.VirtualHostId.Equals(oldConfiguration.VirtualHostId) ||
                    false == configuration.RedundancySharedIP.Equals(oldConfiguration.RedundancySharedIP)))
                {
                    lock (m_syncRoot)
                    {
                        result = m_arniAgent.BeginConfigureCarp(configuration.RedundancyEnabled, (OcaUint16)configuration.VirtualHostId, new OcaString(configuration.RedundancySharedIP), out m_handleConfigureCarp, IntPtr.Zero);
                        if (result)
                        {
                            result = Monitor.Wait(m_syncRoot, MESSAGE_RESPONSE_TIMEOUT);
                            if (result)
                            {
                                result = (m_configurationReturnStatus == OcaStatus.OK);
                            }
                            else
                            {
                                OcfHostInterface.LogError("ConfigureCarp timeout; took more than {0} ms", MESSAGE_RESPONSE_TIMEOUT);
                            }
                        }
                    }
                    m_handleConfigureCarp = (OcaUint32)0;
                }
                if (result && (null == oldConfiguration ||
                    false == configuration.DhcpEnabled.Equals(oldConfiguration.DhcpEnabled) ||
                    false == configuration.RedundancyPeerIP.Equals(oldConfiguration.RedundancyPeerIP) ||
                    false == configuration.IPAddress.Equals(oldConfiguration.IPAddress) ||
                    false == configuration.RedundancySharedIP.Equals(oldConfiguration.RedundancySharedIP) ||
                    false == configuration.RedundancyEnabled.Equals(oldConfiguration.RedundancyEnabled) ||
                    false == configuration.SubnetMask.Equals(oldConfiguration.SubnetMask) ||
                    false == configuration.DefaultGateway.Equals(oldConfiguration.DefaultGateway) ||
                    false == configuration.DhcpStartAddress.Equals(oldConfiguration.DhcpStartAddress) ||
                    false == configuration.DhcpEndAddress.Equals(oldConfiguration.DhcpEndAddress)))
                {
                    // Both strings are parsed before the lock is taken; the network address sent
                    // below is derived from them.
                    var locIp = Ip4Address.Parse(configuration.IPAddress);
                    var locMask = Ip4Address.Parse(configuration.SubnetMask);
                    lock (m_syncRoot)
                    {
                        result = m_arniAgent.BeginConfigureDhcp(configuration.DhcpEnabled,
                            new OcaString(configuration.RedundancyPeerIP), new OcaString((locIp & locMask).ToString()), new OcaString(configuration.SubnetMask),
                            new OcaString(configuration.RedundancyEnabled ? configuration.RedundancySharedIP : configuration.IPAddress), new OcaString(configuration.DefaultGateway),
                            new OcaString(configuration.DhcpStartAddress), new OcaString(configuration.DhcpEndAddress), out m_handleConfigureDhcp, IntPtr.Zero);
                        if (result)
                        {
                            result = Monitor.Wait(m_syncRoot, MESSAGE_RESPONSE_TIMEOUT);
                            if (result)
                            {
                                result = (m_configurationReturnStatus == OcaStatus.OK);
                            }
                            else
                            {
                                OcfHostInterface.LogError("ConfigureDhcp timeout; took more than {0} ms", MESSAGE_RESPONSE_TIMEOUT);
                            }
                        }
                    }
                    m_handleConfigureDhcp = (OcaUint32)0;
                }
                if (result && (null == oldConfiguration ||
                    false == configuration.RedundancyEnabled.Equals(oldConfiguration.RedundancyEnabled) ||
                    false == configuration.DnsDomain.Equals(oldConfiguration.DnsDomain) ||
                    false == configuration.DnsIpSubnet.Equals(oldConfiguration.DnsIpSubnet) ||
                    false == configuration.DnsSubnetMask.Equals(oldConfiguration.DnsSubnetMask) ||
                    false == configuration.RedundancyPeerIP.Equals(oldConfiguration.RedundancyPeerIP) ||
                    false == configuration.DnsParentIpAddress.Equals(oldConfiguration.DnsParentIpAddress)))
                {
                    // A null or empty peer IP or DNS parent IP is replaced by the text of a
                    // default-constructed Ip4Address instead of being passed as given.
                    string dummyRedundancyLocalIP = string.IsNullOrEmpty(configuration.RedundancyPeerIP) ? new Ixdalin.Omneo.Helpers.Ip4Address().ToString() : configuration.RedundancyPeerIP;
                    string dummyParentIP = string.IsNullOrEmpty(configuration.DnsParentIpAddress) ? new Ixdalin.Omneo.Helpers.Ip4Address().ToString() : configuration.DnsParentIpAddress;
                    lock (m_syncRoot)
                    {
                        result = m_arniAgent.BeginConfigureDns(configuration.RedundancyEnabled, new OcaString(configuration.DnsDomain), new OcaString(configuration.DnsIpSubnet),
                            new OcaString(configuration.DnsSubnetMask), new OcaString(dummyRedundancyLocalIP), new OcaString(dummyParentIP), out m_handleConfigureDns, IntPtr.Zero);
                        if (result)
                        {
                            result = Monitor.Wait(m_syncRoot, MESSAGE_RESPONSE_TIMEOUT);
                            if (result)
                            {
                                result = (m_configurationReturnStatus == OcaStatus.OK);
                            }
                            else
                            {
                                OcfHostInterface.LogError("ConfigureDns timeout; took more than {0} ms", MESSAGE_RESPONSE_TIMEOUT);
                            }
                        }
                    }
                    m_handleConfigureDns = (OcaUint32)0;
                }
                // The diagnostics view is configured only over the secure session; on an insecure
                // one this step is skipped and result stays as it is.
                if (result && true == SecureConnection)
                {
                    // Besides a changed enabled flag, any non-empty user name or password hash
                    // forces this step, even when those equal the old values.
                    if (null == oldConfiguration ||
                        (false == configuration.WebInterfaceEnabled.Equals(oldConfiguration.WebInterfaceEnabled) ||
                        false == string.IsNullOrEmpty(configuration.WebInterfaceUserName) ||
                        false == string.IsNullOrEmpty(configuration.WebInterfacePasswordHash)))
                    {
                        // Below the minimum version the step is only logged as an error; result is
                        // not changed, so the general step still runs.
                        if (Version >= DIAGNOSTICS_VIEW_DIGEST)
                        {
                            lock (m_syncRoot)
                            {
                                result = m_arniAgent.BeginConfigureDiagnosticsView(configuration.WebInterfaceEnabled,
                                new OcaString(configuration.WebInterfaceUserName), new OcaString(configuration.WebInterfacePasswordHash),
                                out m_handleConfigureDiagnosticsView, IntPtr.Zero);
                                if (result)
                                {
                                    result = Monitor.Wait(m_syncRoot, MESSAGE_RESPONSE_TIMEOUT);
                                    if (result)
                                    {
                                        result = (m_configurationReturnStatus == OcaStatus.OK);
                                    }
                                    else
                                    {
                                        OcfHostInterface.LogError("ConfigureDiagnosticsView timeout; took more than {0} ms", MESSAGE_RESPONSE_TIMEOUT);
                                    }
                                }
                            }
                        }
                        else
                        {
                            OcfHostInterface.LogError("ConfigureDiagnosticsView, incompatible version. "
                                + "Upgrade to version {0}.{1}.{2} or newer.",
                                DIAGNOSTICS_VIEW_DIGEST.Major, DIAGNOSTICS_VIEW_DIGEST.Minor, DIAGNOSTICS_VIEW_DIGEST.Build);
                        }
                        // Cleared in both branches, including when the version gate skipped the
                        // Begin call.
                        m_handleConfigureDiagnosticsView = (OcaUint32)0;
                    }
                }
                // General group, sent last, after any earlier group has finished. It is also
                // resent when the IP address, mask, gateway or redundancy fields differ, which the
                // DHCP group compares too.
                if (result && (null == oldConfiguration ||
                    false == configuration.DeviceType.Equals(oldConfiguration.DeviceType) ||
                    false == configuration.HostName.Equals(oldConfiguration.HostName) ||
                    false == configuration.IPAddress.Equals(oldConfiguration.IPAddress) ||
                    false == configuration.SubnetMask.Equals(oldConfiguration.SubnetMask) ||
                    false == configuration.DefaultGateway.Equals(oldConfiguration.DefaultGateway) ||
                    false == configuration.RedundancySharedIP.Equals(oldConfiguration.RedundancySharedIP) ||
                    false == configuration.RedundancyEnabled.Equals(oldConfiguration.RedundancyEnabled) ||
                    false == configuration.DnsDomain.Equals(oldConfiguration.DnsDomain)))
                {
                    lock (m_syncRoot)
                    {
                        // Both redundant address arguments get the same value: the shared IP when
                        // redundancy is enabled, else the device's own IP.
                        result = m_arniAgent.BeginConfigureGeneral(configuration.DeviceType,
                            new OcaString(configuration.HostName), new OcaString(configuration.IPAddress),
                            new OcaString(configuration.SubnetMask), new OcaString(configuration.DefaultGateway),
                            new OcaString(configuration.RedundancyEnabled ? configuration.RedundancySharedIP : configuration.IPAddress),
                            new OcaString(configuration.RedundancyEnabled ? configuration.RedundancySharedIP : configuration.IPAddress),
                            new OcaString(configuration.DnsDomain), out m_handleConfigureGeneral, IntPtr.Zero);
                        if (result)
                        {
                            result = Monitor.Wait(m_syncRoot, MESSAGE_RESPONSE_TIMEOUT);
                            if (result)
                            {
                                result = (m_configurationReturnStatus == OcaStatus.OK);
                            }
                            else
                            {
                                result = true; //may not be enougth time on the weak J4 plat to recive the response as changing the IP address changes the connection.
                            }
                        }
                    }
                    m_handleConfigureGeneral = (OcaUint32)0;
                 }                      
            }
            // True when all the groups sent succeeded or nothing needed sending, and also when
            // only the general step timed out.
            return result;
        }

        /// <summary>
        /// ConfigureCarp.
        /// </summary>
        /// <param name="enabled"></param>
        /// <param name="virtualHostId"></param>
        /// <param name="sharedIp"></param>
        /// <returns>true if successfull</returns>
        public bool ConfigureCarp(bool enabled, ushort virtualHostId, string sharedIp)
        {
            // Sends CARP settings unconditionally, without a change check, using the same Begin,
            // Wait and pulse handshake as SetConfiguration; false when not connected, Begin fails,
            // the wait times out or the agent returns a non-OK status.
            bool result = false;
            if (ArniStatus.CONNECTED == m_arniStatus)
            {
                lock (m_syncRoot)
                {
                    result = m_arniAgent.BeginConfigureCarp(enabled, (OcaUint16)virtualHostId, new OcaString(sharedIp), out m_handleConfigureCarp, IntPtr.Zero);
                    if (result)
                    {
                        result = Monitor.Wait(m_syncRoot, MESSAGE_RESPONSE_TIMEOUT);
                        if (result)
                        {
                            result = (m_configurationReturnStatus == OcaStatus.OK);
                        }
                        else
                        {
                            OcfHostInterface.LogError("ConfigureCarp timeout; took more than {0} ms", MESSAGE_RESPONSE_TIMEOUT);
                        }
                    }
                }
                // Cleared outside the lock, as in SetConfiguration, so a response arriving after a
                // timeout no longer matches.
                m_handleConfigureCarp = (OcaUint32)0;
            }
            return result;
        }

        /// <summary>
        /// GetUnicastDevices.
        /// </summary>
        /// <returns>lists of all single devices and redundant devices</returns>
        public UnicastDevices GetUnicastDevices()
        {
            // An empty UnicastDevices is returned when not CONNECTED or when the agent call fails.
            UnicastDevices devices = new UnicastDevices();
            if (ArniStatus.CONNECTED == m_arniStatus)
            {
                ReadOnlyCollection<OcaString> singleDevices = null;
                ReadOnlyCollection<OmneoRedundantUnicastDevice> RedundantDevices = null;
                OcaStatus status = m_arniAgent.GetUnicastDevices(out singleDevices, out RedundantDevices);
                if (OcaStatus.OK == status)
                {
                    devices = new UnicastDevices(singleDevices, RedundantDevices);
                }
                else
                {
                    OcfHostInterface.LogError("Failed to get unicast ARNIs for {0} ret = {1}", m_host, status);
                }
                // The fallback runs only after a successful call that returned zero devices in
                // total, for example 0 single and 0 redundant.
                if (OcaStatus.OK == status && 0 == (devices.SingleDevices.Count + devices.RedundantDevices.Count))
                {
                    // If no unicast devices were found, perhaps the ARNI doesn't implement the feature,
                    // so use the current ARNI IP address as the single device in the return.
                    OmneoArniDeviceType deviceType;
                    OcaString hostName, ipAddress, subnetMask, defaultGateway, redundantIpAddress, redundantSubnetMask, dnsDomain;
                    status = m_arniAgent.GetGeneralConfiguration(out deviceType, out hostName, out ipAddress, out subnetMask,
                        out defaultGateway, out redundantIpAddress, out redundantSubnetMask, out dnsDomain);
                    if (OcaStatus.OK == status)
                    {
                        // The agent's own IP address becomes the only single device; the redundant
                        // list from the first call, empty here, is passed through.
                        singleDevices = new ReadOnlyCollection<OcaString>(new List<OcaString>() { new OcaString(ipAddress) });
                        devices = new UnicastDevices(singleDevices, RedundantDevices);
                    }
                }
            }
            return devices;
        }

        /// <summary>
        /// GetSubdomains.
        /// </summary>
        /// <returns>Returns all visible and hidden subdomains</returns>
        public ReadOnlyCollection<OmneoDnsSubdomain> GetSubdomains()
        {
            // Null when not CONNECTED; on a failed call the value is whatever the proxy's out
            // parameter held, and the failure is logged.
            ReadOnlyCollection<OmneoDnsSubdomain> subdomains = null;
            if (ArniStatus.CONNECTED == m_arniStatus)
            {
                OcaStatus status = m_arniAgent.GetSubdomainList(out subdomains);
                if (OcaStatus.OK != status)
                {
                    OcfHostInterface.LogError("Failed to get subdomain list for {0} ret = {1}", m_host, status);
                }
            }
            return subdomains;
        }

        /// <summary>
        /// ResetToFactoryDefault
        /// </summary>
        public bool ResetToDefault()
        {
            bool success = false;
            if (ArniStatus.CONNECTED == m_arniStatus)
            {
                OcaStatus status = m_arniAgent.ResetToDefault();
                // A TIMEOUT status counts as success just like OK; every other status is logged
                // and returns false.
                if (OcaStatus.OK != status && OcaStatus.TIMEOUT != status)
                {
                    OcfHostInterface.LogError("Reset on host {0} failed ret = {1}", m_host, status);
                }
                else
                    success = true;
            }
            return success;
        }
        #endregion

        #region Other Methods

        #region General Methods
        //-----------------------------------------------------------------------------------------
        // General Methods
        //-----------------------------------------------------------------------------------------
        /// <summary>
        /// Invoked when the state of the connection state has changed.
        /// </summary>
        /// <param name="connected">True if a connection now exists, otherwise False.</param>
        protected virtual void OnConnectionChanged(bool connected)
        {
            // Overrides must call this base method, or m_bConnected stops tracking the session and
            // Connect no longer closes the old session on a host switch.
            m_bConnected = connected;
        }

        /// <summary>
        /// Invoked after a disconnect
        /// </summary>
        private void OnConnectionLost(object sender, ConnectionLostEventArgs e)
        {
            // Losses of other sessions on the shared controller are ignored. The proxy is not
            // disposed here; because the status becomes NONE, a later Disconnect does nothing and
            // the next Connect replaces the proxy.
            if (e.SessionID == m_sessionID)
            {
                m_sessionID = OcaSessionID.Invalid;
                m_bConnected = false;
                m_arniStatus = ArniStatus.NONE;
                OnConnectionChanged(false);
            }
        }

        /// <summary>
        /// Invoked at the end of Connect(),
        /// try to lock ARNI agent and read all the functional classes.  
        /// </summary>
        private ArniStatus ConnectoToArni()
        {
            // Stays NONE when the lock succeeds but GetClassIdentification fails, which lets
            // Connect try again without a Disconnect.
            ArniStatus status = ArniStatus.NONE;
            // The lock is taken first. LOCKED from the agent means another controller holds it,
            // and Disconnect then skips the unlock.
            OcaStatus lkStatus = m_arniAgent.Lock();
            if (OcaStatus.OK == lkStatus)
            {
                // Compare Class ID
                OcaClassIdentification classIdentification;
                OcaStatus result = m_arniAgent.GetClassIdentification(out classIdentification);
                if (OcaStatus.OK == result)
                {
                    // An agent of another class ID gives NOT_CONNECTED, a status from which
                    // Connect will not retry until Disconnect is called.
                    if (OmneoArniAgent.ClassID.Equals(classIdentification.ClassID))
                    {
                        // Fetch firmware version.
                        using (OcaFirmwareManagerProxy proxy = new OcaFirmwareManagerProxy(m_sessionID))
                        {
                            ReadOnlyCollection<OcaVersion> versions;
                            OcaStatus retStatus = proxy.GetComponentVersions(out versions);
                            if (OcaStatus.OK == retStatus)
                            {
                                // If several entries have the ArniAgent component, the last one
                                // wins.
                                foreach (OcaVersion version in versions)
                                {
                                    if (OcaComponent.ArniAgent == version.Component)
                                    {
                                        m_version = version;
                                    }
                                }
                            }
                        }

                        // Only class version 1 gives CONNECTED; any other version of the right
                        // class gives OTHER_CLASS_IN_AGENT, from which Connect does retry.
                        if (classIdentification.ClassVersion != (OcaClassVersionNumber)(ushort)1)
                        {
                            status = ArniStatus.OTHER_CLASS_IN_AGENT;
                        }
                        else
                        {
                            status = ArniStatus.CONNECTED;
                        }
                    }
                    else
                    {
                        status = ArniStatus.NOT_CONNECTED;
                    }
                }
            }
            else if (OcaStatus.LOCKED == lkStatus)
            {
                status = ArniStatus.LOCKED;
            }
            else
            {
                status = ArniStatus.NOT_CONNECTED;
            }

            return status;
        }
        #endregion

        #region Overrides
        //-----------------------------------------------------------------------------------------
        // Overrides
        //-----------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The Disposed flag from BaseClass makes repeated Dispose calls skip this block;
                // base.Dispose still runs each time through finally.
                if (false == Disposed)
                {
                    if (disposing)
                    {
                        // The proxy is disposed only on the explicit path; on the finalizer path
                        // the reference is just dropped.
                        if (null != m_arniAgent)
                        {
                            m_arniAgent.Dispose();
                        }
                    }
                    this.m_arniAgent = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Nested OcaRootProxy callbacks
        //-----------------------------------------------------------------------------------------
        // Nested OcaRootProxy callbacks
        //-----------------------------------------------------------------------------------------
        /// <summary>
        /// Called when a response is received from a device.
        /// </summary>
        private void OnResponseReceived(object sender, ResponseReceivedEventArgs e)
        {
            // Handles are compared in this order. A handle field is nonzero only while its Begin
            // call waits for a response, and a response matching none of them is ignored.
            if (e.Handle == m_handleConfigureIgmp)
            {
                // The status is stored before the pulse so the waiting thread reads the End result
                // for its own operation after it wakes.
                m_configurationReturnStatus = m_arniAgent.EndConfigureIgmp(m_handleConfigureIgmp);
                if (OcaStatus.OK != m_configurationReturnStatus)
                {
                    OcfHostInterface.LogError("Arni ConfigureIgmp returned error {0}", m_configurationReturnStatus);
                }
                // Clearing the handle first means a repeated response with the same handle matches
                // nothing.
                m_handleConfigureIgmp = (OcaUint32)0;
                // The lock is needed because Monitor.Pulse throws unless the caller holds the
                // monitor; it also keeps the pulse from landing before the waiter has entered
                // Wait.
                lock (this.m_syncRoot)
                {
                    Monitor.Pulse(m_syncRoot);
                }
            }
            else if (e.Handle == m_handleConfigureDhcp)
            {
                m_configurationReturnStatus = m_arniAgent.EndConfigureDhcp(m_handleConfigureDhcp);
                if (OcaStatus.OK != m_configurationReturnStatus)
                {
                    OcfHostInterface.LogError("Arni ConfigureDhcp returned error {0}", m_configurationReturnStatus);
                }
                m_handleConfigureDhcp = (OcaUint32)0;
                lock (this.m_syncRoot)
                {
                    Monitor.Pulse(m_syncRoot);
                }
            }
            else if (e.Handle == m_handleConfigureDns)
            {
                m_configurationReturnStatus = m_arniAgent.EndConfigureDns(m_handleConfigureDns);
                if (OcaStatus.OK != m_configurationReturnStatus)
                {
                    OcfHostInterface.LogError("Arni ConfigureDns returned error {0}", m_configurationReturnStatus);
                }
                m_handleConfigureDns = (OcaUint32)0;
                lock (this.m_syncRoot)
                {
                    Monitor.Pulse(m_syncRoot);
                }
            }
            else if (e.Handle == m_handleConfigureDiagnosticsView)
            {
                m_configurationReturnStatus = m_arniAgent.EndConfigureDiagnosticsView(m_handleConfigureDiagnosticsView);
                if (OcaStatus.OK != m_configurationReturnStatus)
                {
                    OcfHostInterface.LogError("Arni ConfigureDiagnosticsView returned error {0}", m_configurationReturnStatus);
                }
                m_handleConfigureDiagnosticsView = (OcaUint32)0;
                lock (this.m_syncRoot)
                {
                    Monitor.Pulse(m_syncRoot);
                }
            }
            else if (e.Handle == m_handleConfigureCarp)
            {
                m_configurationReturnStatus = m_arniAgent.EndConfigureCarp(m_handleConfigureCarp);
                if (OcaStatus.OK != m_configurationReturnStatus)
                {
                    OcfHostInterface.LogError("Arni ConfigureCarp returned error {0}", m_configurationReturnStatus);
                }
                m_handleConfigureCarp = (OcaUint32)0;
                lock (this.m_syncRoot)
                {
                    Monitor.Pulse(m_syncRoot);
                }
            }
            else if (e.Handle == m_handleConfigureGeneral)
            {
                m_configurationReturnStatus = m_arniAgent.EndConfigureGeneral(m_handleConfigureGeneral);
                if (OcaStatus.OK != m_configurationReturnStatus)
                {
                    OcfHostInterface.LogError("Arni ConfigureGeneral returned error {0}", m_configurationReturnStatus);
                }
                m_handleConfigureGeneral = (OcaUint32)0;
                lock (this.m_syncRoot)
                {
                    Monitor.Pulse(m_syncRoot);
                }
            }
        }
        #endregion
        #endregion

        #region Private Property Variables
        // Private property variables
        //-----------------------------------------------------------------------------------------
        // Private property variables
        private const int MESSAGE_RESPONSE_TIMEOUT = 15000;
        /// <summary>
        /// True while an OCA session is open, kept through OnConnectionChanged; Connect reads it
        /// only to decide whether a host switch must close the old session.
        /// </summary>
        private bool m_bConnected;
        /// <summary>
        /// Gate for every public operation: only CONNECTED allows reads and writes, and Connect
        /// attempts a new session only from NONE, IXDALIN_OCP_CONNECTION or OTHER_CLASS_IN_AGENT.
        /// </summary>
        private ArniStatus m_arniStatus;
        /// <summary>
        /// Filled lazily by Version or from the firmware versions in ConnectoToArni; it is not
        /// cleared by Disconnect.
        /// </summary>
        private OcaVersion m_version;
        private bool m_secureConnection;
        #endregion

        #region Private Properties, Variables, and Controls
        // Private variables:
        //-----------------------------------------------------------------------------------------
        private OmneoArniAgentProxy m_arniAgent;
        /// <summary>
        /// Port used only by the TCP probe at the end of Connect.
        /// </summary>
        private ushort IXDALIN_OCP_INSECURE_CONNECTION_PORT = 9470;
        /// <summary>
        /// Copied into the controller singleton by the constructor.
        /// </summary>
        private readonly OcaUint16 HEARTBEATTIME = 10;
        /// <summary>
        /// Invalid means no session; OnConnectionLost compares incoming events against this value.
        /// </summary>
        private OcaSessionID m_sessionID = OcaSessionID.Invalid;
        private string m_host;
        /// <summary>
        /// Result of the last End call, shared by all configure operations and read by the waiting
        /// thread after its pulse.
        /// </summary>
        private OcaStatus m_configurationReturnStatus;
        /// <summary>
        /// Nonzero from a Begin call until its response is handled or the wait ends.
        /// </summary>
        private OcaUint32 m_handleConfigureIgmp;
        private OcaUint32 m_handleConfigureDhcp;
        private OcaUint32 m_handleConfigureDns;
        private OcaUint32 m_handleConfigureDiagnosticsView;
        private OcaUint32 m_handleConfigureCarp;
        private OcaUint32 m_handleConfigureGeneral;
        /// <summary>
        /// Monitor used both as the lock around each Begin and Wait and as the signal that
        /// OnResponseReceived pulses.
        /// </summary>
        private object m_syncRoot = new Object();
        #endregion
    }
}
