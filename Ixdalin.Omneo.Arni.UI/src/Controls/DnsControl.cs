/*
 * Collects a subnet address, a subnet mask and an optional parent address in three text boxes and
 * checks them before the caller accepts them. The properties pass raw text in and out without
 * validation. ValidateInputs parses the fields in order (subnet, mask, parent) and rewrites each
 * parsed field into Ip4Address string form. It stops at the first failure, switching the
 * TabControl to the given page, showing a message and focusing that field. Unlike the other two
 * fields, the parent address may be left empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.Helpers;


namespace Ixdalin.Omneo.Arni.UI.Controls
{
    public class DnsControl : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Label label2;
        private TextBox m_tbSubnetmask;
        private Label label1;
        private TextBox m_tbIPSubnet;
        private Label label3;
        private TextBox m_tbParentAddress;

        #region ** public properties **
        public string IPSubnet
        {
            get
            {
                return m_tbIPSubnet.Text;
            }
            set
            {
                m_tbIPSubnet.Text = value;
            }
        }

        /// <summary>
        /// Backs m_tbSubnetmask; ValidateInputs accepts it only if it passes
        /// Ip4Address.IsValidEightBitAlignedNetmask.
        /// </summary>
        public string SuperSubnetMask
        {
            get
            {
                return m_tbSubnetmask.Text;
            }
            set
            {
                m_tbSubnetmask.Text = value;
            }
        }

        /// <summary>
        /// An empty value is accepted by ValidateInputs; any other text must parse as a usable
        /// address.
        /// </summary>
        public string ParentAddress
        {
            get
            {
                return m_tbParentAddress.Text;
            }
            set
            {
                m_tbParentAddress.Text = value;
            }
        }
        #endregion

        #region ** constructor / system overrides **
        /// <summary>
        /// Default constructor
        /// </summary>
        public DnsControl()
        {
            // Required for Windows.Forms Class Composition Designer support
            this.InitializeComponent();
        }
        #endregion

        #region ** override **
        /// <summary>
        /// There is no enable switch here, so all fields are checked on every call; returns true
        /// only if the subnet and mask pass and the parent is empty or passes too.
        /// </summary>
        public bool ValidateInputs(TabControl cntrl, TabPage page)
        {
            if (cntrl == null)
                throw new ArgumentNullException("cntrl");

            bool isOk = false;
            // One variable is reused for all three parses, so after each TryParse it holds only
            // the latest field's value.
            Ip4Address ipAddress;
            if (Ip4Address.TryParse(m_tbIPSubnet.Text, out ipAddress))
            {
                m_tbIPSubnet.Text = ipAddress.ToString();
                // The subnet is rejected when Ip4Address classifies it as loopback, multicast or
                // reserved.
                if ((!ipAddress.IsLoopBackAddress()) && (!ipAddress.IsMultiCastAddress()) && (!ipAddress.IsReservedAddress()))
                {
                    // Mask text that does not parse gets the generic InvalidIP4Address message,
                    // while a parseable mask that fails the alignment test gets
                    // InvalidSuperSubnetmask.
                    if (Ip4Address.TryParse(m_tbSubnetmask.Text, out ipAddress))
                    {
                        m_tbSubnetmask.Text = ipAddress.ToString();
                        // The subnet and mask are each checked alone; nothing here checks one
                        // against the other.
                        if (ipAddress.IsValidEightBitAlignedNetmask())
                        {
                            // IsNullOrEmpty treats only empty text as absent, so a whitespace-only
                            // entry goes on to TryParse.
                            if (!string.IsNullOrEmpty(m_tbParentAddress.Text))
                            {
                                if (Ip4Address.TryParse(m_tbParentAddress.Text, out ipAddress))
                                {
                                    m_tbParentAddress.Text = ipAddress.ToString();
                                    if ((!ipAddress.IsLoopBackAddress()) && (!ipAddress.IsMultiCastAddress()) && (!ipAddress.IsReservedAddress()))
                                    {
                                        isOk = true;
                                    }
                                    else
                                    {
                                        cntrl.SelectedTab = page;
                                        MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        m_tbParentAddress.Focus();
                                    }
                                }
                                else
                                {
                                    cntrl.SelectedTab = page;
                                    MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    m_tbParentAddress.Focus();
                                }
                            }
                            else
                            {
                                // No parent address given, so the subnet and mask checks alone
                                // decide the result.
                                isOk = true;
                            }
                        }
                        else
                        {
                            cntrl.SelectedTab = page;
                            MessageBox.Show(Properties.Resources.InvalidSuperSubnetmask, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            m_tbSubnetmask.Focus();
                        }
                    }
                    else
                    {
                        cntrl.SelectedTab = page;
                        MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        m_tbSubnetmask.Focus();
                    }
                }
                else
                {
                    cntrl.SelectedTab = page;
                    MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    m_tbIPSubnet.Focus();
                }
            }
            else
            {
                cntrl.SelectedTab = page;
                MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                m_tbIPSubnet.Focus();
            }
            return isOk;
        }
        #endregion

        #region ** dispose / initialize **
        /// <summary>
        /// Clean up any resources being used.
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            // The base disposal also disposes the child controls added to Controls in
            // InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DnsControl));
            this.label2 = new System.Windows.Forms.Label();
            this.m_tbSubnetmask = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_tbIPSubnet = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_tbParentAddress = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_tbSubnetmask
            // 
            resources.ApplyResources(this.m_tbSubnetmask, "m_tbSubnetmask");
            this.m_tbSubnetmask.Name = "m_tbSubnetmask";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_tbIPSubnet
            // 
            resources.ApplyResources(this.m_tbIPSubnet, "m_tbIPSubnet");
            this.m_tbIPSubnet.Name = "m_tbIPSubnet";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_tbParentAddress
            // 
            resources.ApplyResources(this.m_tbParentAddress, "m_tbParentAddress");
            this.m_tbParentAddress.Name = "m_tbParentAddress";
            // 
            // DnsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_tbParentAddress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_tbSubnetmask);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_tbIPSubnet);
            this.Name = "DnsControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
