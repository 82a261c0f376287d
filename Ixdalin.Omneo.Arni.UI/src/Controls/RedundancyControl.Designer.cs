using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Arni.UI.Controls
{
    public class RedundancyControl : UserControl
    {
        private IContainer components = null;
        private CheckBox m_cbEnabled = default(CheckBox);
        private Label label2 = default(Label);
        private TextBox m_tbPeerIPAddress = default(TextBox);
	    private Label label1 = default(Label);
        private TextBox m_tbSharedIPAddress = default(TextBox);

        public bool RedundancyEnabled
        {
            get { return m_cbEnabled.Checked; }
            set { m_cbEnabled.Checked = value; }
        }
        public string SharedIPAddress
        {
            get { return m_tbSharedIPAddress.Text; }
            set { m_tbSharedIPAddress.Text = value; }
        }
        public string PeerIPAddress
        {
            get { return m_tbPeerIPAddress.Text; }
            set { m_tbPeerIPAddress.Text = value; }
        }

        public RedundancyControl()
        {
            InitializeComponent();
            UpdateGUI();
        }

        public bool ValidateInputs(TabControl cntrl,TabPage page)
        {
            if (cntrl == null)
            {
                throw new ArgumentNullException("cntrl");
            }

            bool retVal = false;
            if (m_cbEnabled.Checked)
            {
                Helpers.Ip4Address ipaddr;
                if (Helpers.Ip4Address.TryParse(m_tbSharedIPAddress.Text, out ipaddr))
                {
                    m_tbSharedIPAddress.Text = ipaddr.ToString();

                    if (!ipaddr.IsLoopBackAddress() && !ipaddr.IsMultiCastAddress() && !ipaddr.IsReservedAddress())
                    {
                        Helpers.Ip4Address ipaddrPeer;
                        if (Helpers.Ip4Address.TryParse(m_tbPeerIPAddress.Text, out ipaddrPeer))
                        {
                            m_tbPeerIPAddress.Text = ipaddrPeer.ToString();

                            if (!ipaddrPeer.IsLoopBackAddress() && !ipaddrPeer.IsMultiCastAddress() && !ipaddrPeer.IsReservedAddress())
                            {
                                if (!ipaddr.Equals(ipaddrPeer))
                                {
                                    retVal = true;
                                }
                                else
                                {
                                    cntrl.SelectedTab = page;
                                    MessageBox.Show(Properties.Resources.SharedAndPeerEqual, Properties.Resources.ToolName,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
											        MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											        m_tbPeerIPAddress.Focus();
                                }
                            }
                            else
                            {
                                cntrl.SelectedTab = page;
                                MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName,
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning,
											    MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											    m_tbPeerIPAddress.Focus();
                            }
                        }
                        else
                        {
                            cntrl.SelectedTab = page;
                            MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning,
											MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbPeerIPAddress.Focus();
                        }
                    }
                    else
                    {
                        cntrl.SelectedTab = page;
                        MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning,
											MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbSharedIPAddress.Focus();
                    }
                }
                else
                {
                    cntrl.SelectedTab = page;
                    MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
											MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbSharedIPAddress.Focus();
                }
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        /********************
        * C O N T R O L 
        * E V E N T S
        *******************/

        private void OnEnabledCheckedChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /********************
        * P R I V A T E  
        * M E T H O D S
        *******************/

        private void UpdateGUI()
        {
             m_tbSharedIPAddress.Enabled = m_cbEnabled.Checked;
             m_tbPeerIPAddress.Enabled = m_cbEnabled.Checked;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedundancyControl));
            m_cbEnabled = new CheckBox () ;
            label2 = new Label ();
            m_tbPeerIPAddress = new TextBox () ;
            label1 = new Label ();
            m_tbSharedIPAddress = new TextBox();
            this.SuspendLayout();
            // 
            // m_cbEnabled
            // 
            resources.ApplyResources(this.m_cbEnabled, "m_cbEnabled");
            this.m_cbEnabled.Name = "m_cbEnabled";
            this.m_cbEnabled.UseVisualStyleBackColor = true;
            this.m_cbEnabled.CheckedChanged += new System.EventHandler(this.OnEnabledCheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_tbPeerIPAddress
            // 
            resources.ApplyResources(this.m_tbPeerIPAddress, "m_tbPeerIPAddress");
            this.m_tbPeerIPAddress.Name = "m_tbPeerIPAddress";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_tbSharedIPAddress
            // 
            resources.ApplyResources(this.m_tbSharedIPAddress, "m_tbSharedIPAddress");
            this.m_tbSharedIPAddress.Name = "m_tbSharedIPAddress";
            // 
            // RedundancyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cbEnabled);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_tbPeerIPAddress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_tbSharedIPAddress);
            this.Name = "RedundancyControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
