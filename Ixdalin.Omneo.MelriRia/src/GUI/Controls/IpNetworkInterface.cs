/*
 * A WinForms user control that shows and edits the IPv4 settings of one network interface of the
 * selected device, chosen through Initialize. UpdateControlData pulls the matching interface view
 * model from the selected device into the radio buttons and text boxes, and skips the refresh
 * while the user has unsaved edits. The view model it picked stays as the baseline that
 * UpdateDirtyFlag compares every field against on each text change or radio click.
 * ValidateSettings checks the static fields and marks bad ones through one ErrorProvider per
 * field, and GetNetworkSettings turns the current input into a DeviceNetworkInterfaceModel.
 * Choosing Static opens the fields for typing, while choosing Dynamic restores the device values
 * and makes them read-only.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;


namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    /// <summary>
    /// Radio button Tags carry the NetworkSetting they stand for. Each of the five text boxes pairs
    /// with its own ErrorProvider, so each field's message is set or cleared without touching the
    /// others.
    /// </summary>
    public class IpNetworkInterface : BaseDeviceOverviewControl
    {
        #region Member variables
        /// <summary>
        /// Selects which of the device's interfaces this control shows; UpdateControlData matches
        /// it against each view model's InterfaceIndex. Until Initialize runs it holds the enum's
        /// default value.
        /// </summary>
        private NetworkInterfaces m_networkInterface;
        private bool m_networkInterfaceInitialized;
        /// <summary>
        /// View model found on the last successful refresh, or null after DisableControl. It is the
        /// baseline for the dirty check and the source of the values restored when Dynamic is
        /// clicked. It also supplies the InterfaceIndex for GetNetworkSettings.
        /// </summary>
        private NetworkInterfaceViewModel m_currentNetworkInterfaceVm;
        #endregion

        #region constructor
        public IpNetworkInterface() : base(true)
        {
            // Must come before the Tag assignments, because the radio buttons are created inside
            // InitializeComponent.
            this.InitializeComponent();

            // have to do this, since could not add a Tag field in the designer
            this.rbDynamicIp.Tag = NetworkSetting.Dhcp;
            this.rbStaticIp.Tag = NetworkSetting.Static;
        }
        #endregion

        #region external functions
        /// <summary>
        /// Call before the first refresh so UpdateControlData looks up the right interface; it only
        /// stores the value and does not refresh the display itself.
        /// </summary>
        public void Initialize(NetworkInterfaces networkInterface)
        {
            this.m_networkInterface = networkInterface;
            this.m_networkInterfaceInitialized = true;
        }

        /// <summary>
        /// Returns null when neither radio button is checked, which is the state DisableControl
        /// leaves. The text box contents go into the model as typed; validation is done separately
        /// by ValidateSettings. The search only sees direct children of this control, which is
        /// where InitializeComponent places both radio buttons, rather than inside the panel.
        /// </summary>
        internal DeviceNetworkInterfaceModel GetNetworkSettings()
        {
            DeviceNetworkInterfaceModel networkInterfaceSettings = null;

            // find the radio button that is checked, and return the appropriate model
            RadioButton checkedRadioButton = this.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
            if ((checkedRadioButton != null) && (checkedRadioButton.Tag != null))
            {
                // The cast relies on the Tag values set in the constructor. A device reporting
                // Bootp or NotDetermined is shown with Dynamic checked, so it comes back here as a
                // Dhcp model.
                NetworkSetting networkSetting = (NetworkSetting)checkedRadioButton.Tag;
                if (networkSetting == NetworkSetting.Dhcp)
                {
                    networkInterfaceSettings = new DeviceNetworkInterfaceModel(this.txtbIpAddress.Text, this.txtbSubnetMask.Text, this.txtbDefaultGateway.Text,
                        this.txtbDnsServer.Text, this.txtbDomainName.Text, NetworkSetting.Dhcp, this.m_currentNetworkInterfaceVm.InterfaceIndex);
                }
                else if (networkSetting == NetworkSetting.Static)
                {
                    networkInterfaceSettings = new DeviceNetworkInterfaceModel(this.txtbIpAddress.Text, this.txtbSubnetMask.Text, this.txtbDefaultGateway.Text,
                        this.txtbDnsServer.Text, this.txtbDomainName.Text, NetworkSetting.Static, this.m_currentNetworkInterfaceVm.InterfaceIndex);
                }
            }

            return networkInterfaceSettings;
        }
        #endregion

        #region internal functions
        /// <summary>
        /// Returns true at once when Static is not checked, since dynamic values come from the
        /// device. Every field is still checked after an earlier failure, so all problems are
        /// marked in one pass, and result collects them with false winning.
        /// </summary>
        internal bool ValidateSettings()
        {
            bool result = true;

            // only validate if static is set
            if (this.rbStaticIp.Checked)
            {

                // no point to validate subnet mask and gateway if IP address is not valid
                bool continueValidation = true;

                // validate each of the controls, highlight and display a message next to the
                // control indicating what the issue is
                if (ValidateIpAddressField(this.txtbIpAddress, this.errorProviderIpAddress))
                {
                    // An address can parse and still be unusable for a device: all zeros passes
                    // ValidateIpAddress but is rejected here, which also stops the gateway subnet
                    // check.
                    if (this.txtbIpAddress.Text.Equals("0.0.0.0"))
                    {
                        this.errorProviderIpAddress.SetIconAlignment(this.txtbIpAddress, ErrorIconAlignment.MiddleRight);
                        this.errorProviderIpAddress.SetError(this.txtbIpAddress, "Invalid IP address for device");

                        result = false;
                        continueValidation = false;
                    }
                }
                else
                {
                    result = false;
                    continueValidation = false;
                }

                // The mask is validated even when the IP address failed, so its own error icon
                // still appears. A bad mask also blocks the gateway comparison, which needs both
                // values parsed.
                if (!ValidateSubnetMaskField())
                {
                    result = false;
                    continueValidation = false;
                }

                if (!ValidateIpAddressField(this.txtbDefaultGateway, this.errorProviderGateway))
                {
                    result = false;
                }
                else if (continueValidation && !this.txtbDefaultGateway.Text.Equals("0.0.0.0"))
                {
                    // make sure the default gateway is within the right subnet
                    // and is reachable (on the same subnet as the device)
                    Ip4Address ipAddress = Ip4Address.Parse(this.txtbIpAddress.Text);
                    Ip4Address subnetMask = Ip4Address.Parse(this.txtbSubnetMask.Text);
                    Ip4Address gateway = Ip4Address.Parse(this.txtbDefaultGateway.Text);

                    Ip4Address ipAddressMasked = ipAddress & subnetMask;
                    Ip4Address gatewayMasked = gateway & subnetMask;

                    if (!ipAddressMasked.Equals(gatewayMasked))
                    {
                        this.errorProviderGateway.SetIconAlignment(this.txtbDefaultGateway, ErrorIconAlignment.MiddleRight);
                        this.errorProviderGateway.SetError(this.txtbDefaultGateway, "Default gateway not in same subnet as IP address");
                        result = false;
                    }
                    else
                    {
                        this.errorProviderGateway.SetError(this.txtbDefaultGateway, string.Empty);
                    }
                }
                else
                {
                    this.errorProviderGateway.SetError(this.txtbDefaultGateway, string.Empty);
                }

                // The DNS server only has to be a valid, non-loopback, non-multicast address; it
                // is not compared against the subnet.
                if (!ValidateIpAddressField(this.txtbDnsServer, this.errorProviderDnsServer))
                {
                    result = false;
                }

                if (!ValidateDomainField())
                {
                    result = false;
                }
            }

            return result;
        }
        #endregion

        #region overridden base functions from BaseDeviceOverviewControl
        /// <summary>
        /// Clears error icons first, even when it then returns early, so marks from a previous
        /// validation do not outlive a refresh. While Dirty is set the refresh is skipped entirely,
        /// so pending user edits are not overwritten by device data.
        /// </summary>
        internal override void UpdateControlData()
        {
            this.ClearErrorProviders();

            if ((this.m_selectedDevice == null) || this.Dirty)
            {
                return;
            }

            if ((this.m_selectedDevice.NetworkInterfaces != null) && (this.m_selectedDevice.NetworkInterfaces.Count != 0))
            {
                // get the information for the current network interface
                this.m_currentNetworkInterfaceVm = this.m_selectedDevice.NetworkInterfaces.FirstOrDefault(x => x.InterfaceIndex == this.m_networkInterface);

                // make sure we got valid data for the current interface
                if (this.m_currentNetworkInterfaceVm != null)
                {
                    // make the current settings visible to user
                    EnableControl();

                    // Bootp and NotDetermined are shown as Dynamic too; only an enum value outside
                    // the listed cases shows the unknown text.
                    switch (this.m_currentNetworkInterfaceVm.NetworkSetting)
                    {
                        case NetworkSetting.Dhcp:
                        case NetworkSetting.Bootp:
                        case NetworkSetting.NotDetermined:
                            this.lblCurrentNetworkSetting.Text = "Dynamic";
                            break;
                        case NetworkSetting.Static:
                            this.lblCurrentNetworkSetting.Text = "Static";
                            break;
                        default:
                            this.lblCurrentNetworkSetting.Text = "Unknown (invalid type)";
                            break;
                    }

                    // static and dynamic is mutually exclusive, so
                    // we are either Dhcp or Static (not bootp or unknown)
                    this.rbDynamicIp.Checked = this.m_currentNetworkInterfaceVm.NetworkSetting != NetworkSetting.Static;
                    this.rbStaticIp.Checked = this.m_currentNetworkInterfaceVm.NetworkSetting == NetworkSetting.Static;

                    // only push the text into the input fields if not in focus, otherwise
                    // we can clear out the user's input without them get a chance to type, since
                    // our refresh is a little aggressive at times...
                    if (!this.txtbIpAddress.Focused && !this.Dirty)
                    {
                        // The TextChanged handler is detached while the device value is written.
                        // Otherwise, when device data changes, writing the first field would run
                        // UpdateDirtyFlag while the later fields still hold old text. Dirty would
                        // then turn true, and the !Dirty checks on the following fields would stop
                        // them from refreshing.
                        txtbIpAddress.TextChanged -= OnIpAddressTextBoxTextChanged;
                        txtbIpAddress.Text = this.m_currentNetworkInterfaceVm.IpAddress;
                        // Fields are editable only with Static checked and the control not locked.
                        txtbIpAddress.ReadOnly = this.rbDynamicIp.Checked || this.Locked;
                        txtbIpAddress.TextChanged += OnIpAddressTextBoxTextChanged;
                    }

                    if (!this.txtbSubnetMask.Focused && !this.Dirty)
                    {
                        txtbSubnetMask.TextChanged -= OnSubnetMaskTextBoxTextChanged;
                        txtbSubnetMask.Text = this.m_currentNetworkInterfaceVm.SubnetMask;
                        txtbSubnetMask.ReadOnly = this.rbDynamicIp.Checked || this.Locked;
                        txtbSubnetMask.TextChanged += OnSubnetMaskTextBoxTextChanged;
                    }

                    if (!this.txtbDefaultGateway.Focused && !this.Dirty)
                    {
                        txtbDefaultGateway.TextChanged -= OnDefaultGatewayTextBoxTextChanged;
                        this.txtbDefaultGateway.Text = this.m_currentNetworkInterfaceVm.DefaultGateway;
                        txtbDefaultGateway.ReadOnly = this.rbDynamicIp.Checked || this.Locked;
                        txtbDefaultGateway.TextChanged += OnDefaultGatewayTextBoxTextChanged;
                    }

                    if (!this.txtbDnsServer.Focused && !this.Dirty)
                    {
                        txtbDnsServer.TextChanged -= OnDnsServerTextBoxTextChanged;
                        this.txtbDnsServer.Text = this.m_currentNetworkInterfaceVm.DnsServer;
                        txtbDnsServer.ReadOnly = this.rbDynamicIp.Checked || this.Locked;
                        txtbDnsServer.TextChanged += OnDnsServerTextBoxTextChanged;
                    }

                    if (!this.txtbDomainName.Focused && !this.Dirty)
                    {
                        txtbDomainName.TextChanged -= OnDomainNameTextBoxTextChanged;
                        this.txtbDomainName.Text = this.m_currentNetworkInterfaceVm.DnsDomainName;
                        txtbDomainName.ReadOnly = this.rbDynamicIp.Checked || this.Locked;
                        txtbDomainName.TextChanged += OnDomainNameTextBoxTextChanged;
                    }
                }
                else
                {
                    // invalid information returned from the device
                    DisableControl();
                }
            }
            else
            {
                // no network information gathered from the device, so disable the control
                DisableControl();
            }
        }

        internal override bool SaveToDevice()
        {
            return false;
        }

        /// <summary>
        /// Only the Enabled flags follow Locked here; the ReadOnly state of the text boxes is set
        /// on each refresh in UpdateControlData and by the radio click handler.
        /// </summary>
        internal override void EnableControl()
        {
            this.Enabled = !this.Locked;
            this.rbDynamicIp.Enabled = !this.Locked;
            this.rbStaticIp.Enabled = !this.Locked;
        }

        /// <summary>
        /// Both radio buttons end unchecked, so GetNetworkSettings returns null until the next
        /// successful refresh. The interface data is dropped first, so clearing the fields does
        /// not mark the control dirty.
        /// </summary>
        internal override void DisableControl()
        {
            this.m_currentNetworkInterfaceVm = null;
            this.txtbIpAddress.Text = string.Empty;
            this.txtbSubnetMask.Text = string.Empty;
            this.txtbDefaultGateway.Text = string.Empty;
            this.txtbDnsServer.Text = string.Empty;
            this.txtbDomainName.Text = string.Empty;
            this.rbDynamicIp.Checked = false;
            this.rbStaticIp.Checked = false;
            this.rbDynamicIp.Enabled = false;
            this.rbStaticIp.Enabled = false;
            this.lblCurrentNetworkSetting.Text = string.Empty;
            this.Enabled = false;
        }
        #endregion

        #region private functions
        /// <summary>
        /// Sets Dirty from scratch on every call rather than only raising it, so undoing an edit
        /// back to the device value clears the flag. With no view model, Dirty is forced to false.
        /// </summary>
        private void UpdateDirtyFlag()
        {
            bool dirty = false;

            if (this.m_currentNetworkInterfaceVm != null)
            {
                // check each field and update the dirty flag accordingly
                dirty |= (this.txtbIpAddress.Text != this.m_currentNetworkInterfaceVm.IpAddress);
                dirty |= (this.txtbSubnetMask.Text != this.m_currentNetworkInterfaceVm.SubnetMask);
                dirty |= (this.txtbDomainName.Text != this.m_currentNetworkInterfaceVm.DnsDomainName);
                dirty |= (this.txtbDefaultGateway.Text != this.m_currentNetworkInterfaceVm.DefaultGateway);
                dirty |= (this.txtbDnsServer.Text != this.m_currentNetworkInterfaceVm.DnsServer);

                // dirty if Dhcp is chosen, but not already being used or
                // if Static is chosen but not already in use
                dirty |= (this.rbDynamicIp.Checked != (this.m_currentNetworkInterfaceVm.NetworkSetting != NetworkSetting.Static));
                dirty |= (this.rbStaticIp.Checked != (this.m_currentNetworkInterfaceVm.NetworkSetting == NetworkSetting.Static));
            }

            this.Dirty = dirty;
        }

        /// <summary>
        /// Shared by the IP address, gateway and DNS fields. Each passes its own ErrorProvider, so
        /// an error on one field never clears another's.
        /// </summary>
        private static bool ValidateIpAddressField(TextBox inputTextBox, ErrorProvider errorProvider)
        {
            bool inputValid = false;

            if (!ValidateIpAddress(inputTextBox.Text))
            {
                errorProvider.SetIconAlignment(inputTextBox, ErrorIconAlignment.MiddleRight);
                errorProvider.SetError(inputTextBox, "Invalid IP address");
            }
            else
            {
                errorProvider.SetError(inputTextBox, string.Empty);
                inputValid = true;
            }

            return inputValid;
        }

        /// <summary>
        /// Rejects null, empty or whitespace text before parsing, then anything Ip4Address.TryParse
        /// refuses, then loopback and multicast addresses.
        /// </summary>
        private static bool ValidateIpAddress(string ipAddress)
        {
            bool inputValid = false;

            Ip4Address address;

            // must be phrased as Xxx.Xxx.Xxx.Xxx by the time validation happens
            if (!string.IsNullOrWhiteSpace(ipAddress) && Ip4Address.TryParse(ipAddress, out address) && !address.IsLoopBackAddress()
                && !address.IsMultiCastAddress())
            {
                inputValid = true;
            }

            return inputValid;
        }

        private bool ValidateSubnetMaskField()
        {
            bool inputValid = false;

            if (!ValidateSubnetMask(this.txtbSubnetMask.Text))
            {
                this.errorProviderSubnetMask.SetIconAlignment(this.txtbSubnetMask, ErrorIconAlignment.MiddleRight);
                this.errorProviderSubnetMask.SetError(this.txtbSubnetMask, "Invalid subnet mask");
            }
            else
            {
                this.errorProviderSubnetMask.SetError(this.txtbSubnetMask, string.Empty);
                inputValid = true;
            }

            return inputValid;
        }

        /// <summary>
        /// The netmask rule itself lies in Ip4Address.IsValidNetmask; this method only adds the
        /// empty-text and parse checks in front of it.
        /// </summary>
        private static bool ValidateSubnetMask(string subnetMask)
        {
            bool inputValid = false;

            Ip4Address address;

            // must be phrased as Xxx.Xxx.Xxx.Xxx by the time validation happens
            if (!string.IsNullOrWhiteSpace(subnetMask) && Ip4Address.TryParse(subnetMask, out address) && address.IsValidNetmask())
            {
                inputValid = true;
            }

            return inputValid;
        }

        private bool ValidateDomainField()
        {
            bool inputValid = false;

            if (!ValidateDomain(this.txtbDomainName.Text))
            {
                this.errorProviderDomainName.SetIconAlignment(this.txtbDomainName, ErrorIconAlignment.MiddleRight);
                this.errorProviderDomainName.SetError(this.txtbDomainName, "Invalid domain");
            }
            else
            {
                this.errorProviderDomainName.SetError(this.txtbDomainName, string.Empty);
                inputValid = true;
            }

            return inputValid;
        }

        /// <summary>
        /// Accepts dot-separated labels of 1 to 63 letters, digits or hyphens that neither start
        /// nor end with a hyphen, with no trailing dot and in any letter case. For example, local
        /// and site-1.example pass, while -x.local, a..b and names with underscores fail. Blank
        /// text is rejected before the pattern runs.
        /// </summary>
        private static bool ValidateDomain(string domain)
        {
            bool inputValid = false;

            const string regEx = "^(?:(?:[a-z0-9][a-z0-9-]{0,61}[a-z0-9]\\.|[a-z0-9]\\.)*" +
                                     "(?:[a-z0-9][a-z0-9-]{0,61}[a-z0-9]|[a-z0-9]))$";

            // pass only if not empty and it matches the regular expression for valid names
            if (!string.IsNullOrWhiteSpace(domain) && Regex.IsMatch(domain, regEx, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant))
            {
                inputValid = true;
            }

            return inputValid;
        }

        /// <summary>
        /// Clears every field's error. It is called on each refresh and when switching to Dynamic,
        /// where no validation applies.
        /// </summary>
        private void ClearErrorProviders()
        {
            this.errorProviderIpAddress.SetError(this.txtbIpAddress, string.Empty);
            this.errorProviderSubnetMask.SetError(this.txtbSubnetMask, string.Empty);
            this.errorProviderGateway.SetError(this.txtbDefaultGateway, string.Empty);
            this.errorProviderDnsServer.SetError(this.txtbDnsServer, string.Empty);
            this.errorProviderDomainName.SetError(this.txtbDomainName, string.Empty);
        }
        #endregion

        #region event handler functions
        /// <summary>
        /// Handles Click for both radio buttons, so it runs after the clicked button is already
        /// checked. Setting Text below fires the designer-wired TextChanged handlers. The final
        /// UpdateDirtyFlag call is still needed, because a radio change alone may not change any
        /// text.
        /// </summary>
        private void OnRbDynamicAndStaticIpClick(object sender, EventArgs e)
        {
            // some we want to make visible to the user, some we want to
            // give him a chance to select from. This depends
            // on the users chosen option
            if (this.rbStaticIp.Checked)
            {
                // no one wants to guess IP addresses, the DNS
                // or the default gateway, so we leave these
                // unset for the user to select
                this.txtbIpAddress.Text = string.Empty;
                // Clicking Static while it is already checked clears the address and mask again,
                // since this branch does not look at the previous state.
                this.txtbIpAddress.ReadOnly = false;

                this.txtbSubnetMask.Text = string.Empty;
                this.txtbSubnetMask.ReadOnly = false;

                // we started select a "reasonable" starting place
                // in case users want to agree with us...
                this.txtbDefaultGateway.Text = "0.0.0.0";
                this.txtbDefaultGateway.ReadOnly = false;

                this.txtbDnsServer.Text = "0.0.0.0";
                this.txtbDnsServer.ReadOnly = false;

                // choose a "local" domain name
                if (string.IsNullOrWhiteSpace(this.txtbDomainName.Text))
                {
                    // An existing domain name is kept; only a blank field gets this default.
                    this.txtbDomainName.Text = "local";
                }
                this.txtbDomainName.ReadOnly = false;

                // set the IP address field as the default input field
                this.txtbIpAddress.Focus();
            }
            else
            {
                // make sure no old input errors are left around
                this.ClearErrorProviders();

                // set the info back to what it was, if we got
                // the initial data from the device
                if (this.m_currentNetworkInterfaceVm != null)
                {
                    // Restores the device values so that switching back to Dynamic after editing
                    // leaves no difference for UpdateDirtyFlag. Without a view model, the typed
                    // text stays but becomes read-only.
                    this.txtbIpAddress.Text = this.m_currentNetworkInterfaceVm.IpAddress;
                    this.txtbSubnetMask.Text = this.m_currentNetworkInterfaceVm.SubnetMask;
                    this.txtbDefaultGateway.Text = this.m_currentNetworkInterfaceVm.DefaultGateway;
                    this.txtbDnsServer.Text = this.m_currentNetworkInterfaceVm.DnsServer;
                    this.txtbDomainName.Text = this.m_currentNetworkInterfaceVm.DnsDomainName;
                }

                // we don't want to let the user attempt to guess
                // when dynamic IP is selected
                this.txtbDefaultGateway.ReadOnly = true;
                this.txtbDnsServer.ReadOnly = true;
                this.txtbDomainName.ReadOnly = true;
                this.txtbSubnetMask.ReadOnly = true;
                this.txtbIpAddress.ReadOnly = true;
            }

            // update the dirty flag after making sure everything is in a valid state
            UpdateDirtyFlag();
        }

        /// <summary>
        /// Each text handler only recomputes Dirty. The handlers are attached in
        /// InitializeComponent and detached briefly during UpdateControlData while device values
        /// are written.
        /// </summary>
        private void OnIpAddressTextBoxTextChanged(object sender, EventArgs e)
        {
            // update the dirty flag after making sure everything is in a valid state
            UpdateDirtyFlag();
        }

        private void OnSubnetMaskTextBoxTextChanged(object sender, EventArgs e)
        {
            // update the dirty flag after making sure everything is in a valid state
            UpdateDirtyFlag();
        }

        private void OnDefaultGatewayTextBoxTextChanged(object sender, EventArgs e)
        {
            // update the dirty flag after making sure everything is in a valid state
            UpdateDirtyFlag();
        }

        private void OnDnsServerTextBoxTextChanged(object sender, EventArgs e)
        {
            // update the dirty flag after making sure everything is in a valid state
            UpdateDirtyFlag();
        }

        private void OnDomainNameTextBoxTextChanged(object sender, EventArgs e)
        {
            // update the dirty flag after making sure everything is in a valid state
            UpdateDirtyFlag();
        }
        #endregion

        #region generated designer code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the five ErrorProviders created in InitializeComponent, so disposing
            // it releases them.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblCurrentNetworkSetting = new System.Windows.Forms.Label();
            this.lblCurrentNetworkSettingDescription = new System.Windows.Forms.Label();
            this.pnlIpSettings = new System.Windows.Forms.Panel();
            this.txtbSubnetMask = new System.Windows.Forms.TextBox();
            this.lblSubnetMask = new System.Windows.Forms.Label();
            this.txtbDomainName = new System.Windows.Forms.TextBox();
            this.lblDomainNameDescription = new System.Windows.Forms.Label();
            this.txtbDnsServer = new System.Windows.Forms.TextBox();
            this.lblDnsServerDescription = new System.Windows.Forms.Label();
            this.txtbDefaultGateway = new System.Windows.Forms.TextBox();
            this.lblDefaultGatewayDescription = new System.Windows.Forms.Label();
            this.txtbIpAddress = new System.Windows.Forms.TextBox();
            this.lblIpAddressDescription = new System.Windows.Forms.Label();
            this.rbStaticIp = new System.Windows.Forms.RadioButton();
            this.rbDynamicIp = new System.Windows.Forms.RadioButton();
            this.errorProviderIpAddress = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderSubnetMask = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderGateway = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderDnsServer = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderDomainName = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlIpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderIpAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderSubnetMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderGateway)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDnsServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDomainName)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCurrentNetworkSetting
            // 
            this.lblCurrentNetworkSetting.AutoSize = true;
            this.lblCurrentNetworkSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentNetworkSetting.Location = new System.Drawing.Point(42, 5);
            this.lblCurrentNetworkSetting.Name = "lblCurrentNetworkSetting";
            this.lblCurrentNetworkSetting.Size = new System.Drawing.Size(55, 13);
            this.lblCurrentNetworkSetting.TabIndex = 20;
            this.lblCurrentNetworkSetting.Text = "Dynamic";
            // 
            // lblCurrentNetworkSettingDescription
            // 
            this.lblCurrentNetworkSettingDescription.AutoSize = true;
            this.lblCurrentNetworkSettingDescription.Location = new System.Drawing.Point(0, 5);
            this.lblCurrentNetworkSettingDescription.Name = "lblCurrentNetworkSettingDescription";
            this.lblCurrentNetworkSettingDescription.Size = new System.Drawing.Size(44, 13);
            this.lblCurrentNetworkSettingDescription.TabIndex = 19;
            this.lblCurrentNetworkSettingDescription.Text = "Current:";
            // 
            // pnlIpSettings
            // 
            this.pnlIpSettings.Controls.Add(this.txtbSubnetMask);
            this.pnlIpSettings.Controls.Add(this.lblSubnetMask);
            this.pnlIpSettings.Controls.Add(this.txtbDomainName);
            this.pnlIpSettings.Controls.Add(this.lblDomainNameDescription);
            this.pnlIpSettings.Controls.Add(this.txtbDnsServer);
            this.pnlIpSettings.Controls.Add(this.lblDnsServerDescription);
            this.pnlIpSettings.Controls.Add(this.txtbDefaultGateway);
            this.pnlIpSettings.Controls.Add(this.lblDefaultGatewayDescription);
            this.pnlIpSettings.Controls.Add(this.txtbIpAddress);
            this.pnlIpSettings.Controls.Add(this.lblIpAddressDescription);
            this.pnlIpSettings.Location = new System.Drawing.Point(3, 64);
            this.pnlIpSettings.Name = "pnlIpSettings";
            this.pnlIpSettings.Size = new System.Drawing.Size(180, 212);
            this.pnlIpSettings.TabIndex = 18;
            // 
            // txtbSubnetMask
            // 
            this.txtbSubnetMask.Location = new System.Drawing.Point(31, 60);
            this.txtbSubnetMask.Name = "txtbSubnetMask";
            this.txtbSubnetMask.ReadOnly = true;
            this.txtbSubnetMask.Size = new System.Drawing.Size(133, 20);
            this.txtbSubnetMask.TabIndex = 2;
            this.txtbSubnetMask.TextChanged += new System.EventHandler(this.OnSubnetMaskTextBoxTextChanged);
            // 
            // lblSubnetMask
            // 
            this.lblSubnetMask.AutoSize = true;
            this.lblSubnetMask.Location = new System.Drawing.Point(28, 44);
            this.lblSubnetMask.Name = "lblSubnetMask";
            this.lblSubnetMask.Size = new System.Drawing.Size(70, 13);
            this.lblSubnetMask.TabIndex = 8;
            this.lblSubnetMask.Text = "Subnet Mask";
            // 
            // txtbDomainName
            // 
            this.txtbDomainName.Location = new System.Drawing.Point(31, 185);
            this.txtbDomainName.Name = "txtbDomainName";
            this.txtbDomainName.ReadOnly = true;
            this.txtbDomainName.Size = new System.Drawing.Size(133, 20);
            this.txtbDomainName.TabIndex = 5;
            this.txtbDomainName.TextChanged += new System.EventHandler(this.OnDomainNameTextBoxTextChanged);
            // 
            // lblDomainNameDescription
            // 
            this.lblDomainNameDescription.AutoSize = true;
            this.lblDomainNameDescription.Location = new System.Drawing.Point(28, 169);
            this.lblDomainNameDescription.Name = "lblDomainNameDescription";
            this.lblDomainNameDescription.Size = new System.Drawing.Size(74, 13);
            this.lblDomainNameDescription.TabIndex = 6;
            this.lblDomainNameDescription.Text = "Domain Name";
            // 
            // txtbDnsServer
            // 
            this.txtbDnsServer.Location = new System.Drawing.Point(31, 143);
            this.txtbDnsServer.Name = "txtbDnsServer";
            this.txtbDnsServer.ReadOnly = true;
            this.txtbDnsServer.Size = new System.Drawing.Size(133, 20);
            this.txtbDnsServer.TabIndex = 4;
            this.txtbDnsServer.TextChanged += new System.EventHandler(this.OnDnsServerTextBoxTextChanged);
            // 
            // lblDnsServerDescription
            // 
            this.lblDnsServerDescription.AutoSize = true;
            this.lblDnsServerDescription.Location = new System.Drawing.Point(28, 127);
            this.lblDnsServerDescription.Name = "lblDnsServerDescription";
            this.lblDnsServerDescription.Size = new System.Drawing.Size(64, 13);
            this.lblDnsServerDescription.TabIndex = 4;
            this.lblDnsServerDescription.Text = "DNS Server";
            // 
            // txtbDefaultGateway
            // 
            this.txtbDefaultGateway.Location = new System.Drawing.Point(31, 102);
            this.txtbDefaultGateway.Name = "txtbDefaultGateway";
            this.txtbDefaultGateway.ReadOnly = true;
            this.txtbDefaultGateway.Size = new System.Drawing.Size(133, 20);
            this.txtbDefaultGateway.TabIndex = 3;
            this.txtbDefaultGateway.TextChanged += new System.EventHandler(this.OnDefaultGatewayTextBoxTextChanged);
            // 
            // lblDefaultGatewayDescription
            // 
            this.lblDefaultGatewayDescription.AutoSize = true;
            this.lblDefaultGatewayDescription.Location = new System.Drawing.Point(28, 86);
            this.lblDefaultGatewayDescription.Name = "lblDefaultGatewayDescription";
            this.lblDefaultGatewayDescription.Size = new System.Drawing.Size(86, 13);
            this.lblDefaultGatewayDescription.TabIndex = 2;
            this.lblDefaultGatewayDescription.Text = "Default Gateway";
            // 
            // txtbIpAddress
            // 
            this.txtbIpAddress.Location = new System.Drawing.Point(31, 21);
            this.txtbIpAddress.Name = "txtbIpAddress";
            this.txtbIpAddress.ReadOnly = true;
            this.txtbIpAddress.Size = new System.Drawing.Size(133, 20);
            this.txtbIpAddress.TabIndex = 1;
            this.txtbIpAddress.TextChanged += new System.EventHandler(this.OnIpAddressTextBoxTextChanged);
            // 
            // lblIpAddressDescription
            // 
            this.lblIpAddressDescription.AutoSize = true;
            this.lblIpAddressDescription.Location = new System.Drawing.Point(28, 5);
            this.lblIpAddressDescription.Name = "lblIpAddressDescription";
            this.lblIpAddressDescription.Size = new System.Drawing.Size(58, 13);
            this.lblIpAddressDescription.TabIndex = 0;
            this.lblIpAddressDescription.Text = "IP Address";
            // 
            // rbStaticIp
            // 
            this.rbStaticIp.AutoSize = true;
            this.rbStaticIp.Enabled = false;
            this.rbStaticIp.Location = new System.Drawing.Point(3, 44);
            this.rbStaticIp.Name = "rbStaticIp";
            this.rbStaticIp.Size = new System.Drawing.Size(52, 17);
            this.rbStaticIp.TabIndex = 17;
            this.rbStaticIp.TabStop = true;
            this.rbStaticIp.Text = "Static";
            this.rbStaticIp.UseVisualStyleBackColor = true;
            this.rbStaticIp.Click += new System.EventHandler(this.OnRbDynamicAndStaticIpClick);
            // 
            // rbDynamicIp
            // 
            this.rbDynamicIp.AutoSize = true;
            this.rbDynamicIp.Enabled = false;
            this.rbDynamicIp.Location = new System.Drawing.Point(3, 21);
            this.rbDynamicIp.Name = "rbDynamicIp";
            this.rbDynamicIp.Size = new System.Drawing.Size(107, 17);
            this.rbDynamicIp.TabIndex = 16;
            this.rbDynamicIp.TabStop = true;
            this.rbDynamicIp.Text = "Dynamic (default)";
            this.rbDynamicIp.UseVisualStyleBackColor = true;
            this.rbDynamicIp.Click += new System.EventHandler(this.OnRbDynamicAndStaticIpClick);
            // 
            // errorProviderIpAddress
            // 
            this.errorProviderIpAddress.ContainerControl = this;
            // 
            // errorProviderSubnetMask
            // 
            this.errorProviderSubnetMask.ContainerControl = this;
            // 
            // errorProviderGateway
            // 
            this.errorProviderGateway.ContainerControl = this;
            // 
            // errorProviderDnsServer
            // 
            this.errorProviderDnsServer.ContainerControl = this;
            // 
            // errorProviderDomainName
            // 
            this.errorProviderDomainName.ContainerControl = this;
            // 
            // IpNetworkInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblCurrentNetworkSetting);
            this.Controls.Add(this.lblCurrentNetworkSettingDescription);
            this.Controls.Add(this.pnlIpSettings);
            this.Controls.Add(this.rbStaticIp);
            this.Controls.Add(this.rbDynamicIp);
            this.Name = "IpNetworkInterface";
            this.Size = new System.Drawing.Size(188, 279);
            this.pnlIpSettings.ResumeLayout(false);
            this.pnlIpSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderIpAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderSubnetMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderGateway)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDnsServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDomainName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The designer starts both radio buttons disabled and every text box read-only, so nothing
        /// is editable until a refresh finds interface data and EnableControl runs.
        /// </summary>
        private IContainer components;
        private Label lblCurrentNetworkSetting;
        private Label lblCurrentNetworkSettingDescription;
        private Panel pnlIpSettings;
        private TextBox txtbDomainName;
        private Label lblDomainNameDescription;
        private TextBox txtbDnsServer;
        private Label lblDnsServerDescription;
        private TextBox txtbDefaultGateway;
        private Label lblDefaultGatewayDescription;
        private TextBox txtbIpAddress;
        private Label lblIpAddressDescription;
        private RadioButton rbStaticIp;
        private RadioButton rbDynamicIp;
        private TextBox txtbSubnetMask;
        private Label lblSubnetMask;
        private ErrorProvider errorProviderIpAddress;
        private ErrorProvider errorProviderSubnetMask;
        private ErrorProvider errorProviderGateway;
        private ErrorProvider errorProviderDnsServer;
        private ErrorProvider errorProviderDomainName;
        #endregion
    }
}
