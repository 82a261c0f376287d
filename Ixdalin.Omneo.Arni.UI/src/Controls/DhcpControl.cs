/*
 * Edits a DHCP address range with an enable checkbox and start and end text boxes, and checks the
 * entries before the caller accepts them. The checkbox drives UpdateGUI, which enables the two
 * text boxes only while it is checked, both at construction and on every CheckedChanged. Callers
 * read and write the range through three properties that pass text and state straight through to
 * the controls. ValidateInputs checks the start address and then the end address and stops at the
 * first failure. On failure it switches the given TabControl to the given page, shows a message
 * box and focuses the text box at fault.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.Helpers;


namespace Ixdalin.Omneo.Arni.UI.Controls
{
    public class DhcpControl : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Label label2;
        private TextBox m_tbEndAddress;
        private Label label1;
        private TextBox m_tbStartAddress;
        /// <summary>
        /// Its Checked state is the DhcpEnabled value and decides both whether the address boxes
        /// are editable and whether ValidateInputs inspects them.
        /// </summary>
        private CheckBox m_cbEnabled;

        #region ** public properties **
        /// <summary>
        /// Setting a different value raises CheckedChanged, so the handler wired in
        /// InitializeComponent re-runs UpdateGUI and the text boxes follow the new state.
        /// </summary>
        public bool DhcpEnabled
        {
            get
            {
                return m_cbEnabled.Checked;
            }
            set
            {
                m_cbEnabled.Checked = value;
            }
        }

        /// <summary>
        /// Returns the raw box text, which is unvalidated until ValidateInputs runs; a successful
        /// parse there rewrites the box in Ip4Address string form.
        /// </summary>
        public string StartAddress
        {
            get
            {
                return m_tbStartAddress.Text;
            }
            set
            {
                m_tbStartAddress.Text = value;
            }
        }

        public string EndAddress
        {
            get
            {
                return m_tbEndAddress.Text;
            }
            set
            {
                m_tbEndAddress.Text = value;
            }
        }
        #endregion

        #region ** constructor / system overrides **
        /// <summary>
        /// Default constructor
        /// </summary>
        public DhcpControl()
        {
            // Required for Windows.Forms Class Composition Designer support
            this.InitializeComponent();
            // Syncs the text boxes' Enabled state with the checkbox's initial value, since
            // CheckedChanged has not fired yet.
            this.UpdateGUI();
        }
        #endregion

        #region ** override **
        /// <summary>
        /// Returns false on the first failed check and true only after every check passes; message,
        /// tab switch and focus happen only on failure.
        /// </summary>
        public bool ValidateInputs(TabControl cntrl, TabPage page)
        {
            // Only cntrl is checked for null; page is assigned to SelectedTab as given.
            if (cntrl == null)
                throw new ArgumentNullException("cntrl");

            bool isOk = false;
            if (m_cbEnabled.Checked)
            {
                Ip4Address startAddress;
                if (Ip4Address.TryParse(m_tbStartAddress.Text, out startAddress))
                {
                    // The parsed value is written back at once, so the box shows the normalized
                    // form even if a later check fails.
                    m_tbStartAddress.Text = startAddress.ToString();
                    // Loopback, multicast and reserved addresses, as Ip4Address classifies them,
                    // are rejected with the IPAddressReserved message.
                    if ((!startAddress.IsLoopBackAddress()) && (!startAddress.IsMultiCastAddress()) && (!startAddress.IsReservedAddress()))
                    {
                        Ip4Address endAddress;
                        if (Ip4Address.TryParse(m_tbEndAddress.Text, out endAddress))
                        {
                            m_tbEndAddress.Text = endAddress.ToString();
                            if ((!endAddress.IsLoopBackAddress()) && (!endAddress.IsMultiCastAddress()) && (!endAddress.IsReservedAddress()))
                            {
                                if (startAddress <= endAddress)
                                {
                                    // Further range rules live in Ip4Address.IsValidDHCPRange;
                                    // failures that concern the whole range put focus on the start
                                    // box.
                                    if (Ip4Address.IsValidDHCPRange(startAddress, endAddress))
                                    {
                                        isOk = true;
                                    }
                                    else
                                    {
                                        // The tab is selected before the message box so the
                                        // control is visible when focus moves to it afterwards.
                                        cntrl.SelectedTab = page;
                                        MessageBox.Show(Properties.Resources.DHCPRangeInvalid, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        m_tbStartAddress.Focus();
                                    }                                  
                                }
                                else
                                {
                                    cntrl.SelectedTab = page;
                                    MessageBox.Show(Properties.Resources.DHCPStartEndError, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    m_tbStartAddress.Focus();
                                }
                            }
                            else
                            {
                                cntrl.SelectedTab = page;
                                MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                m_tbEndAddress.Focus();
                            }
                        }
                        else
                        {
                            cntrl.SelectedTab = page;
                            MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            m_tbEndAddress.Focus();
                        }
                    }
                    else
                    {
                        cntrl.SelectedTab = page;
                        MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        m_tbStartAddress.Focus();
                    }
                }
                else
                {
                    cntrl.SelectedTab = page;
                    MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    m_tbStartAddress.Focus();
                }
            }
            else
            {
                // With DHCP disabled the text boxes are not read, so any leftover text is
                // accepted.
                isOk = true;
            }
            return isOk;
        }
        #endregion

        #region ** event handler(s) **
        private void OnEnabledCheckedChanged(object sender, EventArgs e)
        {
            this.UpdateGUI();
        }
        #endregion

        #region ** private methods **
        /// <summary>
        /// Only the Enabled state changes; the text is kept, so the entered range survives
        /// switching DHCP off and on again.
        /// </summary>
        private void UpdateGUI()
        {
            m_tbStartAddress.Enabled = m_cbEnabled.Checked;
            m_tbEndAddress.Enabled = m_cbEnabled.Checked;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DhcpControl));
            this.label2 = new System.Windows.Forms.Label();
            this.m_tbEndAddress = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_tbStartAddress = new System.Windows.Forms.TextBox();
            this.m_cbEnabled = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_tbEndAddress
            // 
            resources.ApplyResources(this.m_tbEndAddress, "m_tbEndAddress");
            this.m_tbEndAddress.Name = "m_tbEndAddress";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_tbStartAddress
            // 
            resources.ApplyResources(this.m_tbStartAddress, "m_tbStartAddress");
            this.m_tbStartAddress.Name = "m_tbStartAddress";
            // 
            // m_cbEnabled
            // 
            resources.ApplyResources(this.m_cbEnabled, "m_cbEnabled");
            this.m_cbEnabled.Name = "m_cbEnabled";
            this.m_cbEnabled.UseVisualStyleBackColor = true;
            this.m_cbEnabled.CheckedChanged += new System.EventHandler(this.OnEnabledCheckedChanged);
            // 
            // DhcpControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_tbEndAddress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_tbStartAddress);
            this.Controls.Add(this.m_cbEnabled);
            this.Name = "DhcpControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
