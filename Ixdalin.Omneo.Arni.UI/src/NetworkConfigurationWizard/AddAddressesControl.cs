/*
 * Description: A static GUI controlling the creation of IP addresses.
 */

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using Ixdalin.Omneo.Gui.Wizard;
    using Ixdalin.Omneo.Helpers;

    /// <summary>
    ///  Create a single device IP Address
    /// </summary>
    /// <value>N/A</value>
    public class AddSingleAddressControl : System.Windows.Forms.Form
    {
        /// <value>All used IP addresses</value>
        private Collection<Ip4Address> m_usedAddresses;

        /// <value>All used subdomains</value>
        private Collection<string> m_usedSubdomains;

        /// <summary>
        ///  The Device to be configured
        /// </summary>
        /// <value>N/A</value>
        /// <remarks>N/A</remarks>
        public DeviceSettings Device
        {
            // Rebuilds a fresh DeviceSettings from the current control state on every read. Text
            // that does not parse becomes a default Ip4Address rather than null, so the
            // DeviceSettings constructor, which throws on a null primary address or on a null
            // secondary or shared address when redundant, always receives non-null addresses.
            // Secondary and shared stay null when redundancy is unchecked, which that constructor
            // accepts.
            get
            {
                Ip4Address primaryIP = null;

                if (!Ip4Address.TryParse(m_tbPrimaryIP.Text, out primaryIP))
                {
                    primaryIP = new Ip4Address();
                }

                Ip4Address secondaryIP = null;
                Ip4Address sharedIP = null;
                if (m_cbRedundant.Checked)
                {
                    if (!Ip4Address.TryParse(m_tbSecondaryIP.Text, out secondaryIP))
                    {
                        secondaryIP = new Ip4Address();
                    }

                    if (!Ip4Address.TryParse(m_tbSharedIP.Text, out sharedIP))
                    {
                        sharedIP = new Ip4Address();
                    }
                }
                // The subdomain is "parent" for an enterprise device and the typed text for a
                // standard one, for example "lab". It is an empty string only if neither radio
                // button is checked.
                string s = m_rbEnterpriseDevice.Checked ? "parent" : m_rbStandardDevice.Checked ? m_tbDnsSubdomain.Text : string.Empty;
                // Any state other than the enterprise radio button being checked yields
                // StandardARNI, including neither button being checked.
                DeviceSettings device = new DeviceSettings(m_rbEnterpriseDevice.Checked ? DeviceSettings.DeviceType.EnterpriseARNI :
                                                                                          DeviceSettings.DeviceType.StandardARNI,
                                                                                          primaryIP, m_cbRedundant.Checked, secondaryIP, sharedIP,
                                                                                          s);
                return device;
            }
        }
        /// <summary>
        /// This constructor leaves m_usedAddresses and m_usedSubdomains unassigned, while the OK
        /// handler reads both of them.
        /// </summary>
        public AddSingleAddressControl()
        {
            this.InitializeComponent();
            // Set after InitializeComponent because that method creates the labels and text boxes.
            // The read-only enterprise box always shows the fixed parent name.
            this.m_lbRootdomain.Text = ".ixdalin.omneo";
            this.m_tbEnterpriseDnsParent.Text = "parent";
            this.UpdateGUI();
        }
        /// <summary>
        /// Constructor for adding a device. When hasEnterprise is true, the enterprise radio button
        /// is disabled, and because the designer checks the standard button by default, the dialog
        /// can then only produce a standard device.
        /// </summary>
        public AddSingleAddressControl(bool hasEnterprise, Collection<Ip4Address> usedAddresses, Collection<string> usedSubdomains)
        {
            this.InitializeComponent();
            this.m_lbRootdomain.Text = ".ixdalin.omneo";
            this.m_tbEnterpriseDnsParent.Text = "parent";
            // Both collections are stored by reference and are only read, by IsAddressUsed and by
            // the subdomain check in the OK handler.
            this.m_usedAddresses = usedAddresses;
            this.m_usedSubdomains = usedSubdomains;
            this.m_rbEnterpriseDevice.Enabled = !hasEnterprise;
            this.UpdateGUI();
        }
        /// <summary>
        /// Constructor for editing an existing device. It checks the device argument before any
        /// control is created, then fills the controls from that device.
        /// </summary>
        public AddSingleAddressControl(DeviceSettings device, bool hasEnterprise, Collection<Ip4Address> usedAddresses, Collection<string> usedSubdomains)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            this.InitializeComponent();
            this.m_lbRootdomain.Text = ".ixdalin.omneo";
            this.m_tbEnterpriseDnsParent.Text = "parent";
            this.m_usedAddresses = usedAddresses;
            this.m_usedSubdomains = usedSubdomains;
            this.m_rbEnterpriseDevice.Enabled = !hasEnterprise;
            // PrimaryIPAddress is never null, because the DeviceSettings constructor rejects a
            // null primary address. Secondary and shared are read only when Redundant is true,
            // since they are null otherwise.
            this.m_tbPrimaryIP.Text = device.PrimaryIPAddress.ToString();
            // If the value changes, this raises CheckedChanged, which calls UpdateGUI. If it stays
            // false, no event fires, which is why UpdateGUI is also called at the end of the
            // constructor.
            this.m_cbRedundant.Checked = device.Redundant;
            if (device.Redundant)
            {
                this.m_tbSecondaryIP.Text = device.SecondaryIPAddress.ToString();
                this.m_tbSharedIP.Text = device.SharedIPAddress.ToString();
            }
            switch (device.Type)
            {
                case DeviceSettings.DeviceType.StandardARNI:
                    this.m_tbDnsSubdomain.Text = device.Subdomain;
                    // Checking one radio button in the same container unchecks the other
                    // automatically.
                    this.m_rbStandardDevice.Checked = true;
                    break;
                // The subdomain box gets "parent" but is hidden by UpdateGUI for enterprise
                // devices, and the Device getter returns "parent" for this type whatever the box
                // holds.
                case DeviceSettings.DeviceType.EnterpriseARNI:
                    this.m_tbDnsSubdomain.Text = "parent";
                    this.m_rbEnterpriseDevice.Checked = true;
                    break;
                // Any other type value leaves the designer default, which has the standard radio
                // button checked.
                default:
                    break;
            }
            this.UpdateGUI();
        }
        /// <summary>
        /// Shared handler for both radio buttons and the redundancy check box, so every change of
        /// device type or redundancy re-runs UpdateGUI.
        /// </summary>
        private void OnDeviceCheckedChanged(object sender, EventArgs e)
        {
            this.UpdateGUI();
        }
        /// <summary>
        /// Derives which inputs are enabled or visible purely from the current check states, so it
        /// can be called any number of times in any order. The secondary and shared boxes are
        /// editable only when redundant, and the subdomain box only for a standard device. For an
        /// enterprise device, the editable subdomain box is swapped for the read-only parent box.
        /// </summary>
        private void UpdateGUI()
        {
            // The redundancy option stays available for both device types.
            this.m_cbRedundant.Enabled = true;

            this.m_tbSecondaryIP.Enabled = this.m_cbRedundant.Checked;
            this.m_tbSharedIP.Enabled = this.m_cbRedundant.Checked;
            this.m_tbDnsSubdomain.Enabled = this.m_rbStandardDevice.Checked;
            if (this.m_rbEnterpriseDevice.Checked)
            {
                this.m_tbDnsSubdomain.Visible = false;
                this.m_tbEnterpriseDnsParent.Visible = true;
            }
            else
            {
                this.m_tbDnsSubdomain.Visible = true;
                this.m_tbEnterpriseDnsParent.Visible = false;
            }
        }
        /// <summary>
        /// Validates the inputs in a fixed order: the primary address must parse, must not be
        /// loopback, multicast or reserved, and must not be used. When redundant, the secondary and
        /// then the shared address go through the same checks. The first failure shows a warning,
        /// moves focus to the offending box and ends validation for that click, so only one message
        /// appears per click.
        /// </summary>
        private void OnOKButtonClicked(object sender, EventArgs e)
        {
            // The OK button carries no DialogResult, and the result is set once, at the end (Mono
            // closes a modal form as soon as it is set to OK), so the dialog stays open unless a
            // branch below gives OK.
            DialogResult result = System.Windows.Forms.DialogResult.None;
            Ip4Address primaryIP = null;
            if (Ip4Address.TryParse(this.m_tbPrimaryIP.Text, out primaryIP))
            {
                // Any one of the three Ip4Address classifications is enough to reject the address
                // with the reserved-address warning.
                if (!primaryIP.IsLoopBackAddress() && !primaryIP.IsMultiCastAddress() && !primaryIP.IsReservedAddress())
                {
                    // Compared only against the caller-supplied list. When editing, the caller
                    // leaves the edited device's own addresses out, so saving unchanged addresses
                    // passes this check.
                    if (!this.IsAddressUsed(primaryIP))
                    {
                        if (this.m_cbRedundant.Checked == true)
                        {
                            Ip4Address secondaryIP = null;
                            if (Ip4Address.TryParse(this.m_tbSecondaryIP.Text, out secondaryIP))
                            {
                                if (!secondaryIP.IsLoopBackAddress() && !secondaryIP.IsMultiCastAddress() && !secondaryIP.IsReservedAddress())
                                {
                                    // The secondary address is compared to the primary here
                                    // because the used list holds only other devices' addresses.
                                    // The same address typed in both boxes is therefore rejected
                                    // as already used.
                                    if (primaryIP.Equals(secondaryIP) || this.IsAddressUsed(secondaryIP))
                                    {
                                        MessageBox.Show(Properties.Resources.IPAddressAlreadyUsed, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                        this.m_tbSecondaryIP.Focus();
                                    }
                                    else
                                    {
                                        Ip4Address sharedIP = null;
                                        if (Ip4Address.TryParse(m_tbSharedIP.Text, out sharedIP))
                                        {
                                            if (!sharedIP.IsLoopBackAddress() && !sharedIP.IsMultiCastAddress() && !sharedIP.IsReservedAddress())
                                            {
                                                // The shared address must differ from both addresses
                                                // of this device and from all used addresses.
                                                if (sharedIP.Equals(secondaryIP) || sharedIP.Equals(primaryIP) || this.IsAddressUsed(sharedIP))
                                                {
                                                    MessageBox.Show(Properties.Resources.IPAddressAlreadyUsed, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                                    this.m_tbSharedIP.Focus();
                                                }
                                                else
                                                {
                                                    result = System.Windows.Forms.DialogResult.OK;
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                                this.m_tbSharedIP.Focus();
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                            this.m_tbSharedIP.Focus();
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    this.m_tbSecondaryIP.Focus();
                                }
                            }
                            else
                            {
                                MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                this.m_tbSecondaryIP.Focus();
                            }
                        }
                        else
                        {
                            // For a non-redundant device the primary address alone decides the
                            // outcome, and any text left in the secondary or shared boxes is
                            // ignored.
                            result = System.Windows.Forms.DialogResult.OK;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.IPAddressAlreadyUsed, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        this.m_tbPrimaryIP.Focus();
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    this.m_tbPrimaryIP.Focus();
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                this.m_tbPrimaryIP.Focus();
            }
            // Runs only when every address check passed and the device is standard. The callers
            // seed the used list with an empty string and "parent", so an empty subdomain and the
            // enterprise parent name are refused, along with names already used by other standard
            // devices. Contains uses the default string equality, which is case-sensitive, so
            // "Lab" and "lab" do not match.
            if (result == DialogResult.OK && this.m_rbStandardDevice.Checked && this.m_usedSubdomains.Contains(this.m_tbDnsSubdomain.Text))
            {
                result = System.Windows.Forms.DialogResult.None;
                MessageBox.Show(Properties.Resources.SubdomainNameMustbeFilledIn, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                this.m_tbDnsSubdomain.Focus();
            }
            // None keeps the modal dialog open for another attempt. OK closes it and makes
            // ShowDialog return OK to the caller.
            DialogResult = result;
        }
        /// <summary>
        /// Linear scan using Ip4Address.Equals; an empty collection returns false.
        /// </summary>
        private bool IsAddressUsed(Ip4Address add)
        {
            foreach (Ip4Address ipAddress in m_usedAddresses)
            {
                if (ipAddress.Equals(add))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Releases the designer component container, when one exists, before the base Form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSingleAddressControl));
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_rbStandardDevice = new System.Windows.Forms.RadioButton();
            this.m_rbEnterpriseDevice = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.m_tbPrimaryIP = new System.Windows.Forms.TextBox();
            this.m_cbRedundant = new System.Windows.Forms.CheckBox();
            this.m_tbSecondaryIP = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_tbSharedIP = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_tbDnsSubdomain = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_lbRootdomain = new System.Windows.Forms.Label();
            this.m_tbEnterpriseDnsParent = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.OnOKButtonClicked);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_rbStandardDevice
            // 
            resources.ApplyResources(this.m_rbStandardDevice, "m_rbStandardDevice");
            this.m_rbStandardDevice.Checked = true;
            this.m_rbStandardDevice.Name = "m_rbStandardDevice";
            this.m_rbStandardDevice.TabStop = true;
            this.m_rbStandardDevice.UseVisualStyleBackColor = true;
            this.m_rbStandardDevice.CheckedChanged += new System.EventHandler(this.OnDeviceCheckedChanged);
            // 
            // m_rbEnterpriseDevice
            // 
            resources.ApplyResources(this.m_rbEnterpriseDevice, "m_rbEnterpriseDevice");
            this.m_rbEnterpriseDevice.Name = "m_rbEnterpriseDevice";
            this.m_rbEnterpriseDevice.UseVisualStyleBackColor = true;
            this.m_rbEnterpriseDevice.CheckedChanged += new System.EventHandler(this.OnDeviceCheckedChanged);
            //
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_tbPrimaryIP
            // 
            resources.ApplyResources(this.m_tbPrimaryIP, "m_tbPrimaryIP");
            this.m_tbPrimaryIP.Name = "m_tbPrimaryIP";
            // 
            // m_cbRedundant
            // 
            resources.ApplyResources(this.m_cbRedundant, "m_cbRedundant");
            this.m_cbRedundant.Name = "m_cbRedundant";
            this.m_cbRedundant.UseVisualStyleBackColor = true;
            this.m_cbRedundant.CheckedChanged += new System.EventHandler(this.OnDeviceCheckedChanged);
            // 
            // m_tbSecondaryIP
            // 
            resources.ApplyResources(this.m_tbSecondaryIP, "m_tbSecondaryIP");
            this.m_tbSecondaryIP.Name = "m_tbSecondaryIP";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_tbSharedIP
            // 
            resources.ApplyResources(this.m_tbSharedIP, "m_tbSharedIP");
            this.m_tbSharedIP.Name = "m_tbSharedIP";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_tbDnsSubdomain
            // 
            resources.ApplyResources(this.m_tbDnsSubdomain, "m_tbDnsSubdomain");
            this.m_tbDnsSubdomain.Name = "m_tbDnsSubdomain";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // m_lbRootdomain
            // 
            resources.ApplyResources(this.m_lbRootdomain, "m_lbRootdomain");
            this.m_lbRootdomain.Name = "m_lbRootdomain";
            // 
            // m_tbEnterpriseDnsParent
            // 
            resources.ApplyResources(this.m_tbEnterpriseDnsParent, "m_tbEnterpriseDnsParent");
            this.m_tbEnterpriseDnsParent.Name = "m_tbEnterpriseDnsParent";
            this.m_tbEnterpriseDnsParent.ReadOnly = true;
            this.m_tbEnterpriseDnsParent.TabStop = false;
            // 
            // AddSingleAddressControl
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_tbEnterpriseDnsParent);
            this.Controls.Add(this.m_lbRootdomain);
            this.Controls.Add(this.m_tbDnsSubdomain);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_tbSharedIP);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_tbSecondaryIP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_cbRedundant);
            this.Controls.Add(this.m_tbPrimaryIP);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_rbEnterpriseDevice);
            this.Controls.Add(this.m_rbStandardDevice);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSingleAddressControl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button m_btnOK;
        /// <summary>
        /// The designer gives this button DialogResult.Cancel and makes it the form's CancelButton,
        /// so clicking it or pressing Esc closes the dialog without running any validation.
        /// </summary>
        private System.Windows.Forms.Button m_btnCancel;
        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.ComponentModel.IContainer components;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.Label label1;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.RadioButton m_rbStandardDevice;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.RadioButton m_rbEnterpriseDevice;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.Label label2;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.TextBox m_tbPrimaryIP;
        /// <summary>
        /// Toggles redundancy; its CheckedChanged is wired to OnDeviceCheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox m_cbRedundant;
        private System.Windows.Forms.TextBox m_tbSecondaryIP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox m_tbSharedIP;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Editable subdomain for standard devices, shown in front of the root domain label.
        /// </summary>
        private System.Windows.Forms.TextBox m_tbDnsSubdomain;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label m_lbRootdomain;
        /// <summary>
        /// Read-only, non-tab-stop box showing the parent name in place of the subdomain box for
        /// enterprise devices.
        /// </summary>
        private System.Windows.Forms.TextBox m_tbEnterpriseDnsParent;

        /// <summary>
        /// Settings of one device, fixed at construction and exposed only through getters. The
        /// Device getter creates instances, and AddAddressesControl stores them directly as list
        /// box items, where ToString supplies the displayed text.
        /// </summary>
        public class DeviceSettings
        {
            private DeviceType m_type;
            private Ip4Address m_primaryIP;
            /// <summary>
            /// Stays null unless the device is redundant; the same holds for the shared address.
            /// </summary>
            private Ip4Address m_secondaryIP;
            private Ip4Address m_sharedIP;
            private bool m_bRedundant;
            private string m_subDomain;

            public enum DeviceType
            {
                StandardARNI,
                EnterpriseARNI
            }

            public DeviceType Type
            {
                get
                {
                    return m_type;
                }
            }
            public Ip4Address PrimaryIPAddress
            {
                get
                {
                    return m_primaryIP;
                }
            }
            public Ip4Address SecondaryIPAddress
            {
                get
                {
                    return m_secondaryIP;
                }
            }
            public Ip4Address SharedIPAddress
            {
                get
                {
                    return m_sharedIP;
                }
            }
            public bool Redundant
            {
                get
                {
                    return m_bRedundant;
                }
            }
            public string Subdomain
            {
                get
                {
                    return m_subDomain;
                }
            }

            /// <summary>
            /// Throws FormatException on a null primary address, or on a redundant device lacking a
            /// secondary or shared address. For a non-redundant device, the secondary and shared
            /// arguments are discarded even when non-null. The subdomain is stored as given,
            /// without checks.
            /// </summary>
            public DeviceSettings(DeviceType type, Ip4Address primaryIP, bool bRedundant, Ip4Address secondaryIP,
                                  Ip4Address sharedIP, string subdomain)
            {
                if (primaryIP == null)
                {
                    throw new FormatException("Primary IP cannot be null");
                }
                m_type = type;
                m_primaryIP = primaryIP;
                m_bRedundant = bRedundant;
                if (m_bRedundant)
                {
                    if (secondaryIP == null || sharedIP == null)
                    {
                        throw new FormatException("For redundant devices all IP addresses must be provided");
                    }
                    m_secondaryIP = secondaryIP;
                    m_sharedIP = sharedIP;
                }
                m_subDomain = subdomain;
            }

            /// <summary>
            /// Builds the list text: the primary address followed by a bracketed E for enterprise
            /// or S for standard, with the secondary and shared addresses appended when redundant.
            /// For example, a redundant standard device with addresses A, B and C shows "A
            /// [S/B/C]", and a non-redundant enterprise device shows "A [E]". The subdomain is not
            /// shown.
            /// </summary>
            public override String ToString()
            {
                String devIP = String.Empty;
                if (this.m_bRedundant)
                {
                    devIP = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                        "{0} [{1}/{2}/{3}]", new object[] { m_primaryIP,
                            (m_type == DeviceType.EnterpriseARNI ? "E" : "S"), m_secondaryIP, m_sharedIP });
                }
                else
                {
                    devIP = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                        "{0} [{1}]", new object[] { m_primaryIP,
                            (m_type == DeviceType.EnterpriseARNI ? "E" : "S") });
                }
                return devIP;
            }
        }
    }
    /// <summary>
    /// Wizard page whose list box is the only store of the configured devices. Add and double-click
    /// open AddSingleAddressControl with the addresses and subdomains already taken by the other
    /// entries, and Devices hands the list to the rest of the wizard.
    /// </summary>
    public class AddAddressesControl : BasicWizardControl
    {
        /// <summary>
        /// Upper limit on the number of listed devices, checked in UpdateGUI to enable or disable
        /// the Add button.
        /// </summary>
        private int m_nrSubnets;

        /// <summary>
        /// Navigation never depends on this page's content, so an empty list does not block Next.
        /// </summary>
        public override bool NextEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool BackEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns a new collection on each read, so changes to it do not touch the list box. The
        /// DeviceSettings objects themselves are the same instances the list holds.
        /// </summary>
        public Collection<AddSingleAddressControl.DeviceSettings> Devices
        {
            get
            {
                Collection<AddSingleAddressControl.DeviceSettings> devices = new Collection<AddSingleAddressControl.DeviceSettings>();

                foreach (AddSingleAddressControl.DeviceSettings device in m_lbAddresses.Items)
                {
                    devices.Add(device);
                }
                return devices;
            }
        }

        /// <summary>
        /// The cast assumes every list item is a DeviceSettings, which holds because only the add
        /// and edit handlers put items into the list.
        /// </summary>
        private bool HasEnterprise
        {
            get
            {
                foreach (object o in m_lbAddresses.Items)
                {
                    if (((AddSingleAddressControl.DeviceSettings)o).Type == AddSingleAddressControl.DeviceSettings.DeviceType.EnterpriseARNI)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public AddAddressesControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Calls UpdateGUI last so the buttons match the empty list: Remove is disabled, and Add is
        /// enabled only when nrSubnets is above zero.
        /// </summary>
        public AddAddressesControl(string header, string stepText, string txt, string txt2, int nrSubnets)
            : base(header, stepText)
        {
            this.InitializeComponent();
            this.m_lbText.Text = txt;
            this.m_lbText2.Text = txt2;
            this.m_nrSubnets = nrSubnets;
            this.UpdateGUI();
        }

        private void OnAddressesIndexChanged(object sender, EventArgs e)
        {
            this.UpdateGUI();
        }

        private void UpdateGUI()
        {
            // With a limit of 3, the third added device disables Add, and removing any one device
            // enables it again.
            this.m_btnRemoveAddress.Enabled = (this.m_lbAddresses.SelectedIndex >= 0);
            this.m_btnAddAddress.Enabled = this.m_lbAddresses.Items.Count < this.m_nrSubnets;
        }

        /// <summary>
        /// Collects every address in use, taking secondary and shared only for redundant devices
        /// since they are null otherwise, and the subdomains of standard devices only. The empty
        /// string and "parent" are added first so the dialog's subdomain check refuses them.
        /// </summary>
        private void OnAddAddressButtonClicked(object sender, EventArgs e)
        {
            Collection<Ip4Address> usedAddresses = new Collection<Ip4Address>();
            Collection<string> usedDomains = new Collection<string>();
            usedDomains.Add(string.Empty);
            usedDomains.Add("parent");
            foreach (AddSingleAddressControl.DeviceSettings device in m_lbAddresses.Items)
            {
                usedAddresses.Add(device.PrimaryIPAddress);
                if (device.Redundant == true)
                {
                    usedAddresses.Add(device.SecondaryIPAddress);
                    usedAddresses.Add(device.SharedIPAddress);
                }
                if (device.Type == AddSingleAddressControl.DeviceSettings.DeviceType.StandardARNI)
                {
                    usedDomains.Add(device.Subdomain);
                }
            }
            // The using block disposes the dialog after it closes. Device is read inside the block
            // because it reads the dialog's controls.
            using (AddSingleAddressControl dlg = new AddSingleAddressControl(this.HasEnterprise, usedAddresses, usedDomains))
            {
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    m_lbAddresses.Items.Add(dlg.Device);
                }
            }
            // Called after both OK and Cancel; after an add, this disables Add once the limit is
            // reached.
            UpdateGUI();
        }

        private void OnRemoveAddressButtonClicked(object sender, EventArgs e)
        {
            // Remove is enabled only while an item is selected, so the selected item is present
            // here. UpdateGUI then reflects the new count and selection.
            m_lbAddresses.Items.Remove(m_lbAddresses.SelectedItem);
            UpdateGUI();
        }

        /// <summary>
        /// Edits the selected device. The used lists are built as in the add handler but skip the
        /// selected entry, so its own addresses and subdomain are not counted as conflicts.
        /// </summary>
        private void OnAddressDoubleClick(object sender, EventArgs e)
        {
            if (this.m_lbAddresses.SelectedIndex >= 0)
            {
                Collection<Ip4Address> usedAddresses = new Collection<Ip4Address>();
                Collection<string> usedDomains = new Collection<string>();
                usedDomains.Add("parent");
                usedDomains.Add(string.Empty);
                // foreach gives no index, so i tracks the position that is compared with
                // SelectedIndex, and only the entry at that exact index is skipped.
                int i = 0;
                foreach (AddSingleAddressControl.DeviceSettings device in m_lbAddresses.Items)
                {
                    if (m_lbAddresses.SelectedIndex != i)
                    {
                        usedAddresses.Add(device.PrimaryIPAddress);
                        if (device.Redundant == true)
                        {
                            usedAddresses.Add(device.SecondaryIPAddress);
                            usedAddresses.Add(device.SharedIPAddress);
                        }
                        if (device.Type == AddSingleAddressControl.DeviceSettings.DeviceType.StandardARNI)
                        {
                            usedDomains.Add(device.Subdomain);
                        }
                    }
                    i++;
                }
                AddSingleAddressControl.DeviceSettings selectedDevice = this.m_lbAddresses.SelectedItem as AddSingleAddressControl.DeviceSettings;
                // Passes true, disabling the enterprise option, only when some other device is
                // enterprise. For a list of one enterprise and one standard device, editing the
                // standard one passes true, while editing the enterprise one passes false so it
                // can stay enterprise.
                using (AddSingleAddressControl dlg = new AddSingleAddressControl(selectedDevice,
                                                    this.HasEnterprise &&
                                                    !(selectedDevice.Type == AddSingleAddressControl.DeviceSettings.DeviceType.EnterpriseARNI),
                                                    usedAddresses, usedDomains))
                {
                    if (DialogResult.OK == dlg.ShowDialog())
                    {
                        // Replaces the entry at the same index so the list order is kept, and the
                        // list shows the new item's ToString text.
                        m_lbAddresses.Items[this.m_lbAddresses.SelectedIndex] = dlg.Device;
                    }
                }
                UpdateGUI();
            }
        }

        #region Component Designer generated code
        /// <value>GUI component</value>
        /// <remarks>Required designer variable.</remarks>
        private System.ComponentModel.IContainer components = null;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.GroupBox groupBox1;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.Button m_btnAddAddress;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.Button m_btnRemoveAddress;

        /// <value>GUI component</value>
        /// <remarks>N/A</remarks>
        private System.Windows.Forms.ListBox m_lbAddresses;
        private System.Windows.Forms.Label m_lbText;
        private System.Windows.Forms.Label m_lbText2;

        /// <summary>
        /// Releases the designer container, when one exists, before the base control disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddAddressesControl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_lbAddresses = new System.Windows.Forms.ListBox();
            this.m_btnAddAddress = new System.Windows.Forms.Button();
            this.m_btnRemoveAddress = new System.Windows.Forms.Button();
            this.m_lbText = new System.Windows.Forms.Label();
            this.m_lbText2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_lbAddresses);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_lbAddresses
            // 
            resources.ApplyResources(this.m_lbAddresses, "m_lbAddresses");
            this.m_lbAddresses.FormattingEnabled = true;
            this.m_lbAddresses.Name = "m_lbAddresses";
            this.m_lbAddresses.SelectedIndexChanged += new System.EventHandler(this.OnAddressesIndexChanged);
            this.m_lbAddresses.DoubleClick += new System.EventHandler(this.OnAddressDoubleClick);
            // 
            // m_btnAddAddress
            // 
            resources.ApplyResources(this.m_btnAddAddress, "m_btnAddAddress");
            this.m_btnAddAddress.Name = "m_btnAddAddress";
            this.m_btnAddAddress.UseVisualStyleBackColor = true;
            this.m_btnAddAddress.Click += new System.EventHandler(this.OnAddAddressButtonClicked);
            // 
            // m_btnRemoveAddress
            // 
            resources.ApplyResources(this.m_btnRemoveAddress, "m_btnRemoveAddress");
            this.m_btnRemoveAddress.Name = "m_btnRemoveAddress";
            this.m_btnRemoveAddress.UseVisualStyleBackColor = true;
            this.m_btnRemoveAddress.Click += new System.EventHandler(this.OnRemoveAddressButtonClicked);
            // 
            // m_lbText
            // 
            resources.ApplyResources(this.m_lbText, "m_lbText");
            this.m_lbText.Name = "m_lbText";
            // 
            // m_lbText2
            // 
            resources.ApplyResources(this.m_lbText2, "m_lbText2");
            this.m_lbText2.Name = "m_lbText2";
            // 
            // AddAddressesControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_lbText2);
            this.Controls.Add(this.m_lbText);
            this.Controls.Add(this.m_btnRemoveAddress);
            this.Controls.Add(this.m_btnAddAddress);
            this.Controls.Add(this.groupBox1);
            this.Name = "AddAddressesControl";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.m_btnAddAddress, 0);
            this.Controls.SetChildIndex(this.m_btnRemoveAddress, 0);
            this.Controls.SetChildIndex(this.m_lbText, 0);
            this.Controls.SetChildIndex(this.m_lbText2, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
