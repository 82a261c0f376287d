/*
 * A modal dialog collects the device address, the other IPv4 addresses and the DNS subdomain for
 * one device kind. The constructor prefills the boxes and, depending on the kind, hides boxes and
 * moves the remaining ones up. The OK handler checks only the boxes that are still visible, so the
 * layout chosen in the constructor also decides which checks run. The properties return the raw
 * box text, which is only checked once the dialog has closed with OK.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Arni.UI
{
    public partial class ProvideAddressForm : Form
    {
        /// <summary>
        /// Subdomain names that are already taken. They are looked up only when the subdomain box
        /// is visible and every address check has passed.
        /// </summary>
        Collection<string> m_usedDomains;
        /// <summary>
        /// Addresses already in use, searched by IsAddressUsed for the primary and then for each
        /// other visible address.
        /// </summary>
        Collection<Helpers.Ip4Address> m_usedAdresses;

        /// <summary>
        /// Returns the text as typed, not a parsed address.
        /// </summary>
        public string PrimaryIP
        {
            get
            {
                return (m_tbPrimaryDevice.Text);
            }
        }

        public string SecondaryIP
        {
            get
            {
                return (m_tbSecDevice.Text);
            }
        }

        public string SharedIP
        {
            get
            {
                return (m_tbSharedIP.Text);
            }
        }

        public string DnsSubdomain
        {
            get
            {
                return (m_tbDnsSubdomain.Text);
            }
        }

        /// <summary>
        /// Leaves every box visible and both used-lists unset.
        /// </summary>
        public ProvideAddressForm()
        {
            InitializeComponent();
        }

        public ProvideAddressForm(ChooseARNITypeControl.ArniType arniType, string prim, string sec, string shared, string subdomain, Collection<string> usedDomains, Collection<Helpers.Ip4Address> usedAddresses)
        {
            InitializeComponent();

            // These prefill the boxes, so reopening the dialog shows the values accepted last
            // time.
            m_tbPrimaryDevice.Text = prim;
            m_tbSecDevice.Text = sec;
            m_tbSharedIP.Text = shared;
            m_tbDnsSubdomain.Text = subdomain;

            // A fixed suffix shown after the subdomain box. It is not part of DnsSubdomain.
            m_lbRootdomain.Text = ".ixdalin.omneo";

            m_usedDomains = usedDomains;
            m_usedAdresses = usedAddresses;

            // Only layout changes here. Redundant shares the value of PrimaryWithRedundancy and
            // takes that case, which leaves all boxes visible, so all three addresses and the
            // subdomain are checked.
            switch (arniType)
            {
                case ChooseARNITypeControl.ArniType.PrimaryWithRedundancy:
                    m_tbSecDevice.Text = sec;
                    m_tbSharedIP.Text = shared;
                    break;
                // The secondary kinds ask for one device address plus the shared address. The
                // subdomain row is hidden, so the OK handler checks only the primary and shared
                // addresses.
                case ChooseARNITypeControl.ArniType.SecondaryEnterprise:
                case ChooseARNITypeControl.ArniType.SecondaryStandard:

                    label1.Text = Properties.Resources.DeviceIPAddress;
                    m_lbSecDevice.Visible = false;
                    m_tbSecDevice.Visible = false;

                    label5.Visible = false;
                    m_tbDnsSubdomain.Visible = false;
                    m_lbRootdomain.Visible = false;

                    // The shared row moves into the hidden secondary row so no gap is left, and
                    // the height of 200 shrinks the dialog to the rows that remain.
                    m_lbSharedIP.Location = m_lbSecDevice.Location;
                    m_tbSharedIP.Location = m_tbSecDevice.Location;

                    Height = 200;
                    break;
                // Only the device address and the subdomain remain. The subdomain row takes the
                // place of the secondary row, so only the primary address and the subdomain are
                // checked.
                case ChooseARNITypeControl.ArniType.PrimaryWithoutRedundancy:
                    m_tbDnsSubdomain.Visible = true;

                    label5.Location = m_lbSecDevice.Location;
                    m_tbDnsSubdomain.Location = m_tbSecDevice.Location;
                    // The root-domain label keeps its X position and is placed 2 pixels below the
                    // top of the subdomain box.
                    m_lbRootdomain.Location = new System.Drawing.Point(m_lbRootdomain.Location.X, m_tbDnsSubdomain.Location.Y + 2);

                    label1.Text = Properties.Resources.DeviceIPAddress;
                    m_lbSecDevice.Visible = false;
                    m_lbSharedIP.Visible = false;
                    m_tbSecDevice.Visible = false;
                    m_tbSharedIP.Visible = false;

                    Height = 200;
                    break;
            }
        }

        /// <summary>
        /// The OK button carries no DialogResult, and the result is set once, at the end (Mono closes
        /// a modal form as soon as it is set to OK), so the dialog stays open unless every check
        /// below gives OK. Checks run in order:
        /// primary, then shared, then secondary. The first failure shows a message, focuses that
        /// box and stops.
        /// </summary>
        private void OnOKButtonClicked(object sender, EventArgs e)
        {
            // None keeps the dialog open, and only a path that passes every visible check turns it
            // into OK.
            DialogResult result = DialogResult.None;
            
            Helpers.Ip4Address prim;
            if (Helpers.Ip4Address.TryParse(m_tbPrimaryDevice.Text, out prim))
            {
                // The address must parse and must be none of loopback, multicast or reserved, as
                // Ip4Address defines them.
                if (!prim.IsLoopBackAddress() && !prim.IsMultiCastAddress() && !prim.IsReservedAddress())
                {
                    if(!IsAddressUsed(prim))
                    {
                        // Visible reflects whether the box is actually shown, including its
                        // parents. It matches the constructor's layout here because the handler
                        // runs while the dialog is on screen.
                        if (m_tbSharedIP.Visible)
                        {
                            Helpers.Ip4Address shared;
                            if (Helpers.Ip4Address.TryParse(m_tbSharedIP.Text, out shared))
                            {
                                if (!shared.IsLoopBackAddress() && !shared.IsMultiCastAddress() && !shared.IsReservedAddress())
                                {
                                    if ((prim.Equals(shared)) || IsAddressUsed(shared))
                                    {
                                        MessageBox.Show(Properties.Resources.IPAddressAlreadyUsed, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                                        m_tbSharedIP.Focus();
                                    }
                                    else if (m_tbSecDevice.Visible)
                                    {
                                        // The secondary address is visible only for primary with
                                        // redundancy, and it is checked last.
                                        Helpers.Ip4Address sec;
                                        if (Helpers.Ip4Address.TryParse(m_tbSecDevice.Text, out sec))
                                        {
                                            if (!sec.IsLoopBackAddress() && !sec.IsMultiCastAddress() && !sec.IsReservedAddress())
                                            {
                                                if (prim.Equals(sec) || shared.Equals(sec) || IsAddressUsed(sec))
                                                {
                                                    MessageBox.Show(Properties.Resources.IPAddressAlreadyUsed, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                                                    m_tbSecDevice.Focus();
                                                }
                                                else
                                                    result = DialogResult.OK;
                                            }
                                            else
                                            {
                                                MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                                                m_tbSecDevice.Focus();
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                                            m_tbSecDevice.Focus();
                                        }
                                    }
                                    else
                                        result = DialogResult.OK;
                                }
                                else
                                {
                                    MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                                    m_tbSharedIP.Focus();
                                }
                            }
                            else
                            {
                                MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                                m_tbSharedIP.Focus();
                            }
                        }
                        else
                            result = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.IPAddressAlreadyUsed, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                        m_tbPrimaryDevice.Focus();
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.IPAddressReserved, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                    m_tbPrimaryDevice.Focus();
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.InvalidIP4Address, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                m_tbPrimaryDevice.Focus();
            }

            // The subdomain is checked only after all addresses pass, and only for the two primary
            // kinds, whose layout keeps this box visible.
            if ((DialogResult.OK == result) && m_tbDnsSubdomain.Visible)
            {
                // This is an exact string match against the used names, so it is case-sensitive.
                // An empty entry is rejected as well.
                if (string.IsNullOrEmpty(m_tbDnsSubdomain.Text) || m_usedDomains.Contains(m_tbDnsSubdomain.Text))
                {
                    // An empty name and a taken name share one message. Resetting the result to
                    // None keeps the dialog open.
                    MessageBox.Show(Properties.Resources.SubdomainNameMustbeFilledIn, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                    result = DialogResult.None;
                    m_tbDnsSubdomain.Focus();
                }
            }
            // Cancel does not pass through here, since its button closes the dialog with its own
            // result.
            DialogResult = result;
        }

        /// <summary>
        /// A linear search using Ip4Address.Equals that returns at the first match. It needs the
        /// collection from the full constructor.
        /// </summary>
        bool IsAddressUsed(Helpers.Ip4Address @add)
        {
            foreach (Helpers.Ip4Address addr in m_usedAdresses)
            {
                if(addr.Equals(add))
                    return (true);
            }
            return (false);
        }
    }
}
