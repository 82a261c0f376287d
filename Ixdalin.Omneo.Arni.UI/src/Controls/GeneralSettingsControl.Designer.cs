using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Arni.UI.Controls
{
    public class GeneralSettingsControl : UserControl
    {
        private bool m_bSingleSubnet = default(bool);
        private IContainer components = null;

        public event EventHandler IPAddressChanged;
        private Label m_lbDNSDomain = default(Label);
        private TextBox m_tbDNSDomain = default(TextBox);
        private Label label3 = default(Label);
        private TextBox m_tbDefaultGateway = default(TextBox);
        private Label label4 = default(Label);
        private TextBox m_tbSubnetmask = default(TextBox);
	    private Label label2 = default(Label);
        private TextBox m_tbIPAddress = default(TextBox);
        private Label label1 = default(Label);
        private TextBox m_tbHostName = default(TextBox);
        public string HostName
        {
            get { return m_tbHostName.Text; }
            set { m_tbHostName.Text = value; }
        }
        public string IPAddress
        {
            get { return m_tbIPAddress.Text; }
            set { m_tbIPAddress.Text = value; }
        }
        public string SubnetMask
        {
            get { return m_tbSubnetmask.Text; }
            set { m_tbSubnetmask.Text = value; }
        }
        public string DefaultGateway
        {
            get { return m_tbDefaultGateway.Text; }
            set { m_tbDefaultGateway.Text = value; }
        }
        public string DnsSubDomain
        {
            get { return m_tbDNSDomain.Text; }
            set { m_tbDNSDomain.Text = value; }
        }
        private Label m_lbDnsParentDomain;
        public string DnsParentDomain
        {
            get { return m_lbDnsParentDomain.Text; }
            set { m_lbDnsParentDomain.Text = value; }
        }
        public bool HostNameEnabled
        {
            get { return m_tbHostName.Enabled; }
            set { m_tbHostName.Enabled = value; }
        }

        public bool IPAddressEnabled
        {
            get { return m_tbIPAddress.Enabled; }
            set { m_tbIPAddress.Enabled = value; }
        }
        public bool SubnetMaskEnabled
        {
            get { return m_tbSubnetmask.Enabled; }
            set { m_tbSubnetmask.Enabled = value; }
        }
        public bool DefaultGatewayEnabled
        {
            get { return m_tbDefaultGateway.Enabled; }
            set { m_tbDefaultGateway.Enabled = value; }
        }

        public bool SingleSubnet
        {
            get { return m_bSingleSubnet; }
            set { m_bSingleSubnet = value; }
        }

        public GeneralSettingsControl():base()
        {
            InitializeComponent();
        }

        public bool ValidateInputs(TabControl cntrl,TabPage page)
        {
            if (cntrl == null)
            {
                throw new ArgumentNullException("cntrl");
            }

            bool retVal = false;
            Helpers.Ip4Address ipaddr;

            if (!String.IsNullOrEmpty(m_tbHostName.Text) && System.Text.RegularExpressions.Regex.IsMatch(m_tbHostName.Text, @"^[a-z][a-z0-9-]+$",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.CultureInvariant))
            {
                if (Helpers.Ip4Address.TryParse(m_tbIPAddress.Text, out ipaddr))
                {
                    m_tbIPAddress.Text = ipaddr.ToString();

                    if (!ipaddr.IsLoopBackAddress() && !ipaddr.IsMultiCastAddress() && !ipaddr.IsReservedAddress())
                    {
                        if (Helpers.Ip4Address.TryParse(m_tbSubnetmask.Text, out ipaddr))
                        {
                            m_tbSubnetmask.Text = ipaddr.ToString();
                            if (ipaddr.IsValidNetmask())
                            {
                                ipaddr = null;

                                if (!m_bSingleSubnet && String.IsNullOrEmpty(m_tbDefaultGateway.Text))
                                {
                                    cntrl.SelectedTab = page;
                                    MessageBox.Show(Properties.Resources.DefaultGatewayNeeded, Properties.Resources.ToolName,
											    MessageBoxButtons.OK, MessageBoxIcon.Warning,
											    MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
									m_tbDefaultGateway.Focus();
                                }
                                else if(String.IsNullOrEmpty(m_tbDefaultGateway.Text) ||
                                    Helpers.Ip4Address.TryParse(m_tbDefaultGateway.Text, out ipaddr))
                                {
                                    bool gatewayOk = true;
                                    if (ipaddr != null)
                                    {
                                        m_tbDefaultGateway.Text = ipaddr.ToString();
                                        if (ipaddr.IsLoopBackAddress() || ipaddr.IsMultiCastAddress() || ipaddr.IsReservedAddress())
                                        {
                                            gatewayOk = false;
                                            cntrl.SelectedTab = page;
                                            MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName,
                                                            MessageBoxButtons.OK, MessageBoxIcon.Warning,
											                MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbDefaultGateway.Focus();
                                        }
                                    }

                                    if (gatewayOk)
                                    {
                                        if (!String.IsNullOrEmpty(m_tbDNSDomain.Text))
                                        {
                                            retVal = true;
                                        }
                                        else
                                        {
                                            cntrl.SelectedTab = page;
                                            MessageBox.Show(Properties.Resources.NotEverythingFilledIn, Properties.Resources.ToolName,
											    MessageBoxButtons.OK, MessageBoxIcon.Warning,
											    MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbDNSDomain.Focus();
                                        }
                                    }
                                }
                                else
                                {
                                    cntrl.SelectedTab = page;
                                    MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
											        MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbDefaultGateway.Focus();
                                }
                            }
                            else
                            {
                                cntrl.SelectedTab = page;
                                MessageBox.Show(Properties.Resources.InvalidSubnetmask, Properties.Resources.ToolName,
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning,
											    MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbSubnetmask.Focus();
                            }
                        }
                        else
                        {
                            cntrl.SelectedTab = page;
                            MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning,
											MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbSubnetmask.Focus();
                        }
                    }
                    else
                    {
                        cntrl.SelectedTab = page;
                        MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning,
											MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbIPAddress.Focus();
                    }
                }
                else
                {
                    cntrl.SelectedTab = page;
                    MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
											MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbIPAddress.Focus();
                }
            }
            else
            {
                cntrl.SelectedTab = page;
                MessageBox.Show(Properties.Resources.InvalidHostName, Properties.Resources.ToolName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning,
											MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbHostName.Focus();
            }

            return retVal;
        }

        /********************
        * C O N T R O L 
        * E V E N T S
        *******************/

        private void OnIPAddressChanged(object sender, EventArgs e)
        {
            if (IPAddressChanged != null)
            {
                IPAddressChanged(this, EventArgs.Empty);
            }
        }

        /********************
        * O V E R R I D E S 
        *******************/

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettingsControl));
            m_lbDNSDomain = new Label();
            m_tbDNSDomain =new TextBox ();
            label3 = new Label();
            m_tbDefaultGateway = new TextBox();
            label4 = new Label();
            m_tbSubnetmask = new TextBox();
            label2 = new Label();
            m_tbIPAddress = new TextBox ();
            label1 =new Label ();
            m_tbHostName= new TextBox();
            m_lbDnsParentDomain = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbDNSDomain
            // 
            resources.ApplyResources(this.m_lbDNSDomain, "m_lbDNSDomain");
            this.m_lbDNSDomain.Name = "m_lbDNSDomain";
            // 
            // m_tbDNSDomain
            // 
            resources.ApplyResources(this.m_tbDNSDomain, "m_tbDNSDomain");
            this.m_tbDNSDomain.Name = "m_tbDNSDomain";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_tbDefaultGateway
            // 
            resources.ApplyResources(this.m_tbDefaultGateway, "m_tbDefaultGateway");
            this.m_tbDefaultGateway.Name = "m_tbDefaultGateway";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_tbSubnetmask
            // 
            resources.ApplyResources(this.m_tbSubnetmask, "m_tbSubnetmask");
            this.m_tbSubnetmask.Name = "m_tbSubnetmask";
            this.m_tbSubnetmask.TextChanged += new System.EventHandler(this.OnIPAddressChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_tbIPAddress
            // 
            resources.ApplyResources(this.m_tbIPAddress, "m_tbIPAddress");
            this.m_tbIPAddress.Name = "m_tbIPAddress";
            this.m_tbIPAddress.TextChanged += new System.EventHandler(this.OnIPAddressChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_tbHostName
            // 
            resources.ApplyResources(this.m_tbHostName, "m_tbHostName");
            this.m_tbHostName.Name = "m_tbHostName";
            // 
            // m_lbDnsParentDomain
            // 
            resources.ApplyResources(this.m_lbDnsParentDomain, "m_lbDnsParentDomain");
            this.m_lbDnsParentDomain.Name = "m_lbDnsParentDomain";
            // 
            // GeneralSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lbDnsParentDomain);
            this.Controls.Add(this.m_lbDNSDomain);
            this.Controls.Add(this.m_tbDNSDomain);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_tbDefaultGateway);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_tbSubnetmask);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_tbIPAddress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_tbHostName);
            this.Name = "GeneralSettingsControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
