/*
 * Shows one ARNI configuration across six tab pages of child editors and moves values between the
 * configuration object and those editors in both directions. Setting Configuration stores a clone
 * and calls UpdateGUI, which fills every editor and enables or disables each one from the
 * read-only, primary, single-subnet and IGMP flags. Reading Configuration copies editor values
 * back, derives the DNS subnet from the IP address and mask outside single-subnet mode, and
 * returns a clone. The Primary flag decides whether the view edits the primary unit's fields or
 * only the redundant unit's host name and web interface settings. ValidateInputs checks each
 * editor and then cross-checks addresses between tabs, and OnIPAddressChanged refills the DHCP,
 * DNS and redundancy addresses whenever the IP address changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

// Arni references
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Helpers;

namespace Ixdalin.Omneo.Arni.UI.Controls
{
    /// <summary>
    ///     Provides a control (or view) onto an ARNI configuration object.
    /// </summary>
    public class ArniConfigurationControl : UserControl
    {
        /// <summary>
        /// The configuration.
        /// </summary>
        private ArniConfiguration m_configuration = new ArniConfiguration();

        /// <summary>
        /// The readonly flag
        /// </summary>
        private bool m_bReadOnly;

        /// <summary>
        /// The Ip Address widget readonly flag.
        /// </summary>
        private bool m_bIPAddressesReadOnly;

        /// <summary>
        /// The Hostname widget readonly flag.
        /// </summary>
        private bool m_bHostNameReadOnly;


        /// <summary>
        ///Whether this control supports being in a single subnet network or not
        /// </summary>
        private bool m_bSingleSubnet;

        /// <summary>
        /// Whether IGMP version 3 is enabled.
        /// </summary>
        private bool m_bIgmpEnabled;

        /// <summary>
        /// if this is a primary arni configuration control or not
        /// </summary>
        private bool m_bPrimaryShown = true;

        /// <summary>
        /// True while updating GUI to ignore events firing.
        /// </summary>
        private bool m_bUpdatingGUI;
        /// <summary>
        /// Initializes a new instance of the <see cref="ArniConfigurationControl"/> class.
        /// </summary>
        public ArniConfigurationControl()
        {
            // Must run before any property setter, because the Configuration, ReadOnly and
            // SingleSubnet setters write straight into the child editors that this call creates.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public ArniConfiguration Configuration
        {
            // Pulls current editor values into the stored configuration before returning it. So
            // every read reflects unsaved edits, and the stored object itself is changed as a side
            // effect.
            get
            {
                // In the primary view every editor maps onto a primary field. The redundant view
                // maps only the host name and web interface fields, so the rest of the stored
                // configuration passes through unchanged.
                if (m_bPrimaryShown)
                {
                    // Only update the members if this configuration is the primary, because the redundant members are not unique 
                    // to this control
                    // Update configuration before returning a copy of it!
                    m_configuration.HostName = m_generalSettingsControl.HostName;
                    m_configuration.IPAddress = m_generalSettingsControl.IPAddress;
                    m_configuration.SubnetMask = m_generalSettingsControl.SubnetMask;
                    m_configuration.DefaultGateway = m_generalSettingsControl.DefaultGateway;
                    m_configuration.DnsSubDomain = m_generalSettingsControl.DnsSubDomain;

                    m_configuration.DhcpEnabled = m_dhcpControl.DhcpEnabled;
                    m_configuration.DhcpStartAddress = m_dhcpControl.StartAddress;
                    m_configuration.DhcpEndAddress = m_dhcpControl.EndAddress;
                    m_configuration.DnsIpSubnet = m_dnsControl.IPSubnet;
                    m_configuration.DnsSubnetMask = m_dnsControl.SuperSubnetMask;
                    m_configuration.DnsParentIpAddress = m_dnsControl.ParentAddress;
                    m_configuration.RedundancyEnabled = m_redundancyControl.RedundancyEnabled;
                    m_configuration.RedundancySharedIP = m_redundancyControl.SharedIPAddress;
                    m_configuration.RedundancyPeerIP = m_redundancyControl.PeerIPAddress;
                    m_configuration.IGMPQuerierEnabled = m_igmpquerierControl.IgmpEnabled;
                    m_configuration.IGMPQuerierVersion = m_igmpquerierControl.Version;
                    m_configuration.IGMPQuerierRepetitionRate = m_igmpquerierControl.RepetitionRate;

                    m_configuration.WebInterfaceEnabled = m_webInterfaceControl.WebInterfaceEnabled;
                    m_configuration.WebInterfaceUserName = m_webInterfaceControl.UserName;
                    m_configuration.WebInterfacePasswordHash = m_webInterfaceControl.PasswordHash;
                }
                else
                {
                    // In the redundant view the general tab shows HostNameRedundant (see
                    // UpdateGUI), so the edited host name is written back to that field rather
                    // than to HostName.
                    m_configuration.HostNameRedundant = m_generalSettingsControl.HostName;

                    m_configuration.WebInterfaceEnabled = m_webInterfaceControl.WebInterfaceEnabled;
                    m_configuration.WebInterfaceUserName = m_webInterfaceControl.UserName;
                    m_configuration.WebInterfacePasswordHash = m_webInterfaceControl.PasswordHash;
                }

                // Outside single-subnet mode with a valid device type, the DNS tab is disabled
                // (UpdateGUI) and skipped by ValidateInputs. Its values are derived here instead.
                // If the IP address or mask fails to parse, the earlier DNS values stay as they
                // are.
                if (!m_bSingleSubnet && (m_configuration.DeviceType != OmneoArniDeviceType.Invalid))
                {
                    Ip4Address ipAddr = null;
                    Ip4Address subnetMask = null;
                    if (Ip4Address.TryParse(m_generalSettingsControl.IPAddress, out ipAddr) &&
                        Ip4Address.TryParse(m_generalSettingsControl.SubnetMask, out subnetMask))
                    {
                        // Overwrite DNS and DHCP parameters so that they are the same as the chosen high level configuration.
                        Ip4Address ipSubnet = ipAddr & subnetMask;
                        m_configuration.DnsIpSubnet = ipSubnet.ToString();

                        // If the subnet mask is not eight bit aligned, set the subnet mask for the dns to the next smallest eight bit value.
                        if (!subnetMask.IsValidEightBitAlignedNetmask())
                        {
                            if (subnetMask > Ip4Address.Parse("255.255.255.0"))
                            {
                                subnetMask = Ip4Address.Parse("255.255.255.0");
                            }
                            else if (subnetMask > Ip4Address.Parse("255.255.0.0"))
                            {
                                subnetMask = Ip4Address.Parse("255.255.0.0");
                            }
                            else if (subnetMask > Ip4Address.Parse("255.0.0.0"))
                            {
                                subnetMask = Ip4Address.Parse("255.0.0.0");
                            }
                            else
                            {
                                subnetMask = Ip4Address.Parse("255.0.0.0");
                            }
                        }

                        m_configuration.DnsSubnetMask = subnetMask.ToString();
                    }
                }
                // Returns the result of Clone rather than the field, so callers changing the
                // returned object do not alter what this control holds.
                return m_configuration.Clone();
            }

            // A null value is replaced with a new default configuration, so the getter and
            // UpdateGUI never see a null field. The widgets are refreshed at once.
            set
            {
                if (null != value)
                {
                    m_configuration = value.Clone();
                }
                else
                {
                    m_configuration = new ArniConfiguration();
                }

                UpdateGUI();
            }
        }

        /// <summary>
        ///     Whether the configuration is the Primary or not
        /// </summary>
        /// <value>
        ///     <c>true</c> if primary; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        ///     Controls which items from the backing configuration structure are related to this control.
        /// </remarks>
        public bool Primary
        {
            get
            {
                return m_bPrimaryShown;
            }

            // Does not refresh the widgets; UpdateGUI reads this flag. Set it before assigning
            // Configuration so the editors show the right host name, IP address and enabled state.
            set
            {
                m_bPrimaryShown = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ArniConfigurationControl"/> is readonly.
        /// </summary>
        /// <value>
        ///   <c>true</c> if readonly; otherwise, <c>false</c>.
        /// </value>
        public bool ReadOnly
        {
            get
            {
                return m_bReadOnly;
            }

            set
            {
                m_bReadOnly = value;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating where the Ip Addresses widget should be enabled or not.
        /// </summary>
        public bool IPAddressesReadOnly
        {
            get
            {
                return m_bIPAddressesReadOnly;
            }
            // Stored only; it takes effect on the next UpdateGUI, which runs when Configuration or
            // ReadOnly is set.
            set
            {
                m_bIPAddressesReadOnly = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating where the HostName widget should be enabled or not.
        /// </summary>
        public bool HostNameReadOnly
        {
            get
            {
                return m_bHostNameReadOnly;
            }
            // Stored only; it takes effect on the next UpdateGUI, which runs when Configuration or
            // ReadOnly is set.
            set
            {
                m_bHostNameReadOnly = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the configurator is in a single subnet configuration.
        /// </summary>
        /// <value>
        /// <c>true</c> if [single subnet]; otherwise, <c>false</c>.
        /// </value>
        public bool SingleSubnet
        {
            get { return m_bSingleSubnet; }
            // Also forwards the flag to the general settings editor. Like the other flags, its
            // effect on DNS tab enabling waits for the next UpdateGUI.
            set
            {
                m_bSingleSubnet = value;
                m_generalSettingsControl.SingleSubnet = m_bSingleSubnet;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IGMP is enabled in Mcl.
        /// </summary>
        /// <value>
        /// <c>true</c> if IGMP is enabled, <c>false</c> otherwise.
        /// </value>
        public bool IgmpEnabled
        {
            get { return m_bIgmpEnabled; }
            // Read only by UpdateGUI to decide whether the IGMP querier editor is enabled; setting
            // it does not refresh the widgets.
            set { m_bIgmpEnabled = value; }
        }

        /// <summary>
        /// Validates the inputs. True if valid.
        /// </summary>
        /// <returns></returns>
        public bool ValidateInputs()
        {
            // A disabled control is treated as valid, so none of its editors are checked.
            if (!this.Enabled)
            {
                return true;
            }

            if (!m_generalSettingsControl.ValidateInputs(m_tcConfiguration, m_tpGeneral))
            {
                return false;
            }

            // In the redundant view the host name must differ from the primary HostName held in
            // the stored configuration. string.Equals here is ordinal and case-sensitive, so names
            // differing only in case pass.
            if (!m_bPrimaryShown && m_generalSettingsControl.HostName.Equals(m_configuration.HostName))
            {
                MessageBox.Show(
                    Resources.HostnameUnique,
                    Resources.ToolName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return false;
            }

            Ip4Address ipAddr;
            Ip4Address subnetMask;
            Ip4Address subnet;
            if (Ip4Address.TryParse(m_generalSettingsControl.IPAddress, out ipAddr) &&
                Ip4Address.TryParse(m_generalSettingsControl.SubnetMask, out subnetMask))
            {
                subnet = ipAddr & subnetMask;
            }
            else
            {
                return false;
            }

            if (!m_dhcpControl.ValidateInputs(m_tcConfiguration, m_tpDhcp))
            {
                return false;
            }

            // Same condition under which UpdateGUI enables the DNS tab, so DNS input is validated
            // only when the user can edit it.
            if (m_bSingleSubnet || m_configuration.DeviceType == OmneoArniDeviceType.Invalid)
            {
                if (!m_dnsControl.ValidateInputs(m_tcConfiguration, m_tpDns))
                {
                    return false;
                }
            }

            if (!m_redundancyControl.ValidateInputs(m_tcConfiguration, m_tpRedundancy))
            {
                return false;
            }

            if (!m_igmpquerierControl.ValidateInputs(m_tcConfiguration, m_tpIgmpQuerier))
            {
                return false;
            }

            if (!m_webInterfaceControl.ValidateInputs(m_tcConfiguration, m_tpWebInterface))
            {
                return false;
            }

            // Check that the redundancy addresses differ from the IP address and lie in its subnet.
            Ip4Address peerIp = null;
            Ip4Address sharedIp = null;
            // When redundancy is off, peerIp and sharedIp stay null, and the DHCP checks further
            // down skip the redundancy addresses.
            if (m_redundancyControl.RedundancyEnabled)
            {
                if (!Ip4Address.TryParse(m_redundancyControl.SharedIPAddress, out sharedIp) ||
                    !Ip4Address.TryParse(m_redundancyControl.PeerIPAddress, out peerIp))
                {
                    return false;
                }

                if (ipAddr.Equals(sharedIp))
                {
                    m_tcConfiguration.SelectedTab = m_tpRedundancy;
                    MessageBox.Show(
                        Resources.SharedAddressNotEqual,
                        Resources.ToolName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }

                if (ipAddr.Equals(peerIp))
                {
                    m_tcConfiguration.SelectedTab = m_tpRedundancy;
                    MessageBox.Show(
                        Resources.PeerAddressNotEqual,
                        Resources.ToolName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }

                if (!(sharedIp & subnetMask).Equals(subnet))
                {
                    m_tcConfiguration.SelectedTab = m_tpRedundancy;
                    MessageBox.Show(
                        Resources.SharedIPSubnetError,
                        Resources.ToolName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }

                if (!(peerIp & subnetMask).Equals(subnet))
                {
                    m_tcConfiguration.SelectedTab = m_tpRedundancy;
                    MessageBox.Show(
                        Resources.PeerIPSubnetError,
                        Resources.ToolName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            // Check the DHCP range against the subnet and the other addresses of the configuration.
            Ip4Address startAddress = null;
            Ip4Address endAddress = null;
            // The range checks run only when DHCP is on and both ends parse; otherwise the whole
            // block is skipped.
            if (m_dhcpControl.DhcpEnabled &&
                Ip4Address.TryParse(m_dhcpControl.StartAddress, out startAddress) &&
                Ip4Address.TryParse(m_dhcpControl.EndAddress, out endAddress))
            {
                if (!(startAddress & subnetMask).Equals(subnet) || !(endAddress & subnetMask).Equals(subnet))
                {
                    MessageBox.Show(
                        Resources.DHCPStartEndNotInSubnet,
                        Resources.ToolName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    m_tcConfiguration.SelectedTab = m_tpDhcp;
                    return false;
                }

                // The range is inclusive at both ends, so an IP address equal to the start or end
                // address is rejected too.
                if (ipAddr >= startAddress && ipAddr <= endAddress)
                {
                    MessageBox.Show(
                        Resources.IPAddressCannotBeInDHCPRange,
                        Resources.ToolName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    m_tcConfiguration.SelectedTab = m_tpDhcp;
                    return false;
                }

                // Check redundancy addresses if valid.
                if (null != peerIp && null != sharedIp)
                {
                    // Same inclusive range test applied to the shared address, with the redundancy
                    // tab selected for correction.
                    if (sharedIp >= startAddress && sharedIp <= endAddress)
                    {
                        MessageBox.Show(
                            Resources.SharedAddressCannotBeInDHCPRange,
                            Resources.ToolName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        m_tcConfiguration.SelectedTab = m_tpRedundancy;
                        return false;
                    }

                    if (peerIp >= startAddress && peerIp <= endAddress)
                    {
                        MessageBox.Show(
                            Resources.PeerAddressCannotBeInDHCPRange,
                            Resources.ToolName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        m_tcConfiguration.SelectedTab = m_tpRedundancy;
                        return false;
                    }
                }
                

                // Check gateway
                Ip4Address gatewayAddress;
                // An empty or unparseable gateway skips this check, so a configuration without a
                // gateway can still pass.
                if (Ip4Address.TryParse(m_generalSettingsControl.DefaultGateway, out gatewayAddress))
                {
                    if (gatewayAddress >= startAddress && gatewayAddress <= endAddress)
                    {
                        MessageBox.Show(
                            Resources.DefaultGatewayCannotBeInDHCPRange,
                            Resources.ToolName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        m_tcConfiguration.SelectedTab = m_tpGeneral;
                        return false;
                    }
                }
            }

            // Runs only when the DNS tab is editable. When it is not, the Configuration getter
            // derives the DNS values from the IP address instead.
            if (m_bSingleSubnet || m_configuration.DeviceType == OmneoArniDeviceType.Invalid)
            {
                // Check DNS Subnet acceptable
                Ip4Address dnsSubnetAddress;
                Ip4Address dnsSubnetMask;
                if (Ip4Address.TryParse(m_dnsControl.IPSubnet, out dnsSubnetAddress) &&
                    Ip4Address.TryParse(m_dnsControl.SuperSubnetMask, out dnsSubnetMask))
                {
                    if (!(ipAddr & dnsSubnetMask).Equals(dnsSubnetAddress))
                    {
                        MessageBox.Show(
                            Resources.DNSIpSubnetNotValid,
                            Resources.ToolName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        m_tcConfiguration.SelectedTab = m_tpDns;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        ///     Takes the configuration and populates the widgets.
        /// </summary>
        private void UpdateGUI()
        {
            // Raised while the editors are filled, so OnIPAddressChanged returns at once.
            // Otherwise setting the IP address below could overwrite the DHCP, DNS and redundancy
            // values just loaded.
            m_bUpdatingGUI = true;
            // The redundant view shows the secondary host name and uses the peer address as its
            // own IP address. The mask, gateway and subdomain below are shared by both views.
            m_generalSettingsControl.HostName = m_bPrimaryShown ? m_configuration.HostName : m_configuration.HostNameRedundant;
            m_generalSettingsControl.IPAddress = m_bPrimaryShown ? m_configuration.IPAddress : m_configuration.RedundancyPeerIP;
            m_generalSettingsControl.SubnetMask = m_configuration.SubnetMask;
            m_generalSettingsControl.DefaultGateway = m_configuration.DefaultGateway;
            m_generalSettingsControl.DnsSubDomain = m_configuration.DnsSubDomain;

            // ignore this parameter and assume it's always a ".ixdalin.omneo" value.
            m_generalSettingsControl.DnsParentDomain = ".ixdalin.omneo";

            m_dhcpControl.DhcpEnabled = m_configuration.DhcpEnabled;
            m_dhcpControl.StartAddress = m_configuration.DhcpStartAddress;
            m_dhcpControl.EndAddress = m_configuration.DhcpEndAddress;
            m_dnsControl.IPSubnet = m_configuration.DnsIpSubnet;
            m_dnsControl.SuperSubnetMask = m_configuration.DnsSubnetMask;
            m_dnsControl.ParentAddress = m_configuration.DnsParentIpAddress;
            m_redundancyControl.RedundancyEnabled = m_configuration.RedundancyEnabled;
            m_redundancyControl.SharedIPAddress = m_configuration.RedundancySharedIP;

            // The primary shows the peer address, the redundant shows the primary ip address.i.e. "we ping each other"
            m_redundancyControl.PeerIPAddress = m_bPrimaryShown ? m_configuration.RedundancyPeerIP : m_configuration.IPAddress;
            m_igmpquerierControl.IgmpEnabled = m_configuration.IGMPQuerierEnabled;
            m_igmpquerierControl.Version = m_configuration.IGMPQuerierVersion;
            m_igmpquerierControl.RepetitionRate = m_configuration.IGMPQuerierRepetitionRate;

            // In the redundant view only the host name and web interface stay editable. The IP
            // address, mask, gateway, DHCP, DNS, redundancy and IGMP editors are disabled
            // regardless of the other flags.
            m_generalSettingsControl.HostNameEnabled = !m_bReadOnly && !m_bHostNameReadOnly;
            m_generalSettingsControl.IPAddressEnabled = !m_bReadOnly && m_bPrimaryShown && !m_bIPAddressesReadOnly;
            m_generalSettingsControl.SubnetMaskEnabled = !m_bReadOnly && m_bPrimaryShown;
            m_generalSettingsControl.DefaultGatewayEnabled = !m_bReadOnly && m_bPrimaryShown;
            m_dhcpControl.Enabled = !m_bReadOnly && m_bPrimaryShown;
            // DNS is editable only in single-subnet mode or with an Invalid device type, matching
            // the conditions in ValidateInputs and the Configuration getter.
            m_dnsControl.Enabled = !m_bReadOnly && m_bPrimaryShown && (m_bSingleSubnet || m_configuration.DeviceType == OmneoArniDeviceType.Invalid);
            m_redundancyControl.Enabled = !m_bReadOnly && m_bPrimaryShown && !m_bIPAddressesReadOnly;
            m_igmpquerierControl.Enabled = m_bIgmpEnabled && !m_bReadOnly && m_bPrimaryShown;

            // The web interface editor depends only on ReadOnly, so it stays editable in both the
            // primary and redundant views.
            m_webInterfaceControl.Enabled = !m_bReadOnly;
            m_webInterfaceControl.WebInterfaceEnabled = m_configuration.WebInterfaceEnabled;
            m_webInterfaceControl.UserName = m_configuration.WebInterfaceUserName;
            m_webInterfaceControl.PasswordHash = m_configuration.WebInterfacePasswordHash;
            // Cleared last, so handlers fired by any of the assignments above still see the flag
            // set.
            this.m_bUpdatingGUI = false;
        }


        /// <summary>
        /// Called when [ip address changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnIPAddressChanged(object sender, EventArgs e)
        {
            // Only run the auto-fill for the primary control.
            Ip4Address ipAddress;
            Ip4Address subnetMask;

            // The auto-fill runs only for an editable primary view outside UpdateGUI, and only
            // when the IP address and mask parse and the mask passes IsValidNetmask.
            if (this.ReadOnly
             || this.m_bUpdatingGUI
             || !this.Primary
             || !Ip4Address.TryParse(m_generalSettingsControl.IPAddress, out ipAddress)
             || !Ip4Address.TryParse(m_generalSettingsControl.SubnetMask, out subnetMask)
             || !subnetMask.IsValidNetmask())
            {
                return;
            }

            Ip4Address dhcpStartAddress = (ipAddress & subnetMask) | (Ip4Address.Parse("192.168.0.10") & ~subnetMask);
            if (dhcpStartAddress < ipAddress)
            {
                dhcpStartAddress = ipAddress;
                dhcpStartAddress++;
            }

            Ip4Address dhcpEndAddress = (ipAddress & subnetMask) | (Ip4Address.Parse("192.168.3.253") & ~subnetMask);
            Ip4Address dnsSubnetMask = new Ip4Address();
            
            // make the dns subnet an eight bit aligned subnet based on the mask
            for (int i = 0; i < 4 && subnetMask[i] == 255; i++)
            {
                dnsSubnetMask[i] = 255;
            }

            Ip4Address dnsipaddress = (ipAddress & dnsSubnetMask);

            Ip4Address sharedAddress = (ipAddress & subnetMask) | (Ip4Address.Parse("192.168.0.3") & ~subnetMask);
            Ip4Address peerAddress = (ipAddress & subnetMask) | (Ip4Address.Parse("192.168.0.2") & ~subnetMask);
            
            // Writes to both the stored configuration and the editors. The editors matter because
            // the getter later copies editor values back over the stored ones in the primary view.
            m_configuration.DhcpStartAddress = dhcpStartAddress.ToString();
            m_configuration.DhcpEndAddress = dhcpEndAddress.ToString();
            m_configuration.DnsIpSubnet = dnsipaddress.ToString();
            m_configuration.DnsSubnetMask = dnsSubnetMask.ToString();
            m_dhcpControl.StartAddress = m_configuration.DhcpStartAddress;
            m_dhcpControl.EndAddress = m_configuration.DhcpEndAddress;
            m_dnsControl.IPSubnet = m_configuration.DnsIpSubnet;
            m_dnsControl.SuperSubnetMask = m_configuration.DnsSubnetMask;

            // Uses the redundancy flag from the stored configuration, not the redundancy editor's
            // checkbox, and replaces the addresses only in single-subnet mode.
            if (m_configuration.RedundancyEnabled && SingleSubnet)
            {
                m_configuration.RedundancySharedIP = sharedAddress.ToString();
                m_configuration.RedundancyPeerIP = peerAddress.ToString();
                m_redundancyControl.SharedIPAddress = m_configuration.RedundancySharedIP;
                m_redundancyControl.PeerIPAddress = m_configuration.RedundancyPeerIP;
            }
            

        }


        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only during an explicit dispose, and only if it
            // was created; child controls are released by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArniConfigurationControl));
            this.m_tcConfiguration = new System.Windows.Forms.TabControl();
            this.m_tpGeneral = new System.Windows.Forms.TabPage();
            this.m_generalSettingsControl = new GeneralSettingsControl();
            this.m_tpDhcp = new System.Windows.Forms.TabPage();
            this.m_dhcpControl = new DhcpControl();
            this.m_tpDns = new System.Windows.Forms.TabPage();
            this.m_dnsControl = new DnsControl();
            this.m_tpRedundancy = new System.Windows.Forms.TabPage();
            this.m_redundancyControl = new RedundancyControl();
            this.m_tpIgmpQuerier = new System.Windows.Forms.TabPage();
            this.m_igmpquerierControl = new IgmpquerierControl();
            this.m_tpWebInterface = new System.Windows.Forms.TabPage();
            this.m_webInterfaceControl = new WebInterfaceControl();
            this.m_tcConfiguration.SuspendLayout();
            this.m_tpGeneral.SuspendLayout();
            this.m_tpDhcp.SuspendLayout();
            this.m_tpDns.SuspendLayout();
            this.m_tpRedundancy.SuspendLayout();
            this.m_tpIgmpQuerier.SuspendLayout();
            this.m_tpWebInterface.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tcConfiguration
            // 
            this.m_tcConfiguration.Controls.Add(this.m_tpGeneral);
            this.m_tcConfiguration.Controls.Add(this.m_tpDhcp);
            this.m_tcConfiguration.Controls.Add(this.m_tpDns);
            this.m_tcConfiguration.Controls.Add(this.m_tpRedundancy);
            this.m_tcConfiguration.Controls.Add(this.m_tpIgmpQuerier);
            this.m_tcConfiguration.Controls.Add(this.m_tpWebInterface);
            resources.ApplyResources(this.m_tcConfiguration, "m_tcConfiguration");
            this.m_tcConfiguration.Name = "m_tcConfiguration";
            this.m_tcConfiguration.SelectedIndex = 0;
            // 
            // m_tpGeneral
            // 
            this.m_tpGeneral.Controls.Add(this.m_generalSettingsControl);
            resources.ApplyResources(this.m_tpGeneral, "m_tpGeneral");
            this.m_tpGeneral.Name = "m_tpGeneral";
            this.m_tpGeneral.UseVisualStyleBackColor = true;
            // 
            // m_generalSettingsControl
            // 
            this.m_generalSettingsControl.DefaultGateway = "";
            this.m_generalSettingsControl.DefaultGatewayEnabled = true;
            this.m_generalSettingsControl.DnsParentDomain = ".This Text Should Not Be Visible";
            this.m_generalSettingsControl.DnsSubDomain = "";
            resources.ApplyResources(this.m_generalSettingsControl, "m_generalSettingsControl");
            this.m_generalSettingsControl.HostName = "";
            this.m_generalSettingsControl.HostNameEnabled = true;
            this.m_generalSettingsControl.IPAddress = "";
            this.m_generalSettingsControl.IPAddressEnabled = true;
            this.m_generalSettingsControl.Name = "m_generalSettingsControl";
            this.m_generalSettingsControl.SingleSubnet = false;
            this.m_generalSettingsControl.SubnetMask = "";
            this.m_generalSettingsControl.SubnetMaskEnabled = true;
            this.m_generalSettingsControl.IPAddressChanged += new System.EventHandler(this.OnIPAddressChanged);
            // 
            // m_tpDhcp
            // 
            this.m_tpDhcp.Controls.Add(this.m_dhcpControl);
            resources.ApplyResources(this.m_tpDhcp, "m_tpDhcp");
            this.m_tpDhcp.Name = "m_tpDhcp";
            this.m_tpDhcp.UseVisualStyleBackColor = true;
            // 
            // m_dhcpControl
            // 
            this.m_dhcpControl.DhcpEnabled = false;
            resources.ApplyResources(this.m_dhcpControl, "m_dhcpControl");
            this.m_dhcpControl.EndAddress = "";
            this.m_dhcpControl.Name = "m_dhcpControl";
            this.m_dhcpControl.StartAddress = "";
            // 
            // m_tpDns
            // 
            this.m_tpDns.Controls.Add(this.m_dnsControl);
            resources.ApplyResources(this.m_tpDns, "m_tpDns");
            this.m_tpDns.Name = "m_tpDns";
            this.m_tpDns.UseVisualStyleBackColor = true;
            // 
            // m_dnsControl
            // 
            resources.ApplyResources(this.m_dnsControl, "m_dnsControl");
            this.m_dnsControl.IPSubnet = "";
            this.m_dnsControl.Name = "m_dnsControl";
            this.m_dnsControl.ParentAddress = "";
            this.m_dnsControl.SuperSubnetMask = "";
            // 
            // m_tpRedundancy
            // 
            this.m_tpRedundancy.Controls.Add(this.m_redundancyControl);
            resources.ApplyResources(this.m_tpRedundancy, "m_tpRedundancy");
            this.m_tpRedundancy.Name = "m_tpRedundancy";
            this.m_tpRedundancy.UseVisualStyleBackColor = true;
            // 
            // m_redundancyControl
            // 
            resources.ApplyResources(this.m_redundancyControl, "m_redundancyControl");
            this.m_redundancyControl.Name = "m_redundancyControl";
            this.m_redundancyControl.PeerIPAddress = "";
            this.m_redundancyControl.RedundancyEnabled = false;
            this.m_redundancyControl.SharedIPAddress = "";
            // 
            // m_tpIgmpQuerier
            // 
            this.m_tpIgmpQuerier.Controls.Add(this.m_igmpquerierControl);
            resources.ApplyResources(this.m_tpIgmpQuerier, "m_tpIgmpQuerier");
            this.m_tpIgmpQuerier.Name = "m_tpIgmpQuerier";
            this.m_tpIgmpQuerier.UseVisualStyleBackColor = true;
            // 
            // m_igmpquerierControl
            // 
            resources.ApplyResources(this.m_igmpquerierControl, "m_igmpquerierControl");
            this.m_igmpquerierControl.IgmpEnabled = false;
            this.m_igmpquerierControl.Name = "m_igmpquerierControl";
            this.m_igmpquerierControl.RepetitionRate = 0;
            this.m_igmpquerierControl.Version = 3;
            // 
            // m_tpWebInterface
            // 
            this.m_tpWebInterface.Controls.Add(this.m_webInterfaceControl);
            resources.ApplyResources(this.m_tpWebInterface, "m_tpWebInterface");
            this.m_tpWebInterface.Name = "m_tpWebInterface";
            this.m_tpWebInterface.UseVisualStyleBackColor = true;
            // 
            // m_webInterfaceControl
            // 
            resources.ApplyResources(this.m_webInterfaceControl, "m_webInterfaceControl");
            this.m_webInterfaceControl.Name = "m_webInterfaceControl";
            this.m_webInterfaceControl.PasswordHash = "";
            this.m_webInterfaceControl.UserName = "";
            this.m_webInterfaceControl.WebInterfaceEnabled = false;
            // 
            // ArniConfigurationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tcConfiguration);
            this.Name = "ArniConfigurationControl";
            this.m_tcConfiguration.ResumeLayout(false);
            this.m_tpGeneral.ResumeLayout(false);
            this.m_tpDhcp.ResumeLayout(false);
            this.m_tpDns.ResumeLayout(false);
            this.m_tpRedundancy.ResumeLayout(false);
            this.m_tpIgmpQuerier.ResumeLayout(false);
            this.m_tpWebInterface.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Released in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// ValidateInputs switches this control's selected page to the tab holding a rejected value
        /// before or after showing its message.
        /// </summary>
        private TabControl m_tcConfiguration;
        private TabPage m_tpGeneral;
        private TabPage m_tpDhcp;
        private TabPage m_tpDns;
        private TabPage m_tpRedundancy;
        private TabPage m_tpIgmpQuerier;
        /// <summary>
        /// Source of the IP address and mask used by the getter, ValidateInputs and the auto-fill.
        /// Its IPAddressChanged event is wired to OnIPAddressChanged.
        /// </summary>
        private GeneralSettingsControl m_generalSettingsControl;
        private DhcpControl m_dhcpControl;
        private DnsControl m_dnsControl;
        /// <summary>
        /// Its RedundancyEnabled value, not the stored configuration's, decides whether
        /// ValidateInputs checks the shared and peer addresses.
        /// </summary>
        private RedundancyControl m_redundancyControl;
        private IgmpquerierControl m_igmpquerierControl;
        private TabPage m_tpWebInterface;
        private WebInterfaceControl m_webInterfaceControl;
        #endregion
    }

}
