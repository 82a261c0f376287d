/*
 * A wizard step holds the addresses and subdomain for one device kind and shows a one-line summary
 * of them. Its button opens ProvideAddressForm, seeded with the values accepted last time and with
 * the used lists. On OK it copies the dialog's four values into fields and formats the summary by
 * kind. The properties return null until a dialog has been accepted.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Forms;
using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI
{
    public partial class ProvideArniAddressControl : BasicWizardControl
    {
        /// <summary>
        /// Fixed at construction. It drives both the dialog layout and the summary format.
        /// </summary>
        ChooseARNITypeControl.ArniType m_type;

        /// <summary>
        /// These are null until the first OK and are passed back as prefill. A cancelled dialog
        /// leaves them unchanged.
        /// </summary>
        string m_primaryIP;
        string m_secondaryIP;
        string m_sharedIP;
        string m_dnsSubDomain;

        /// <summary>
        /// Passed unchanged to each dialog that is opened.
        /// </summary>
        Collection<string> m_usedSubdomains;
        Collection<Helpers.Ip4Address> m_usedAdresses;

        public override bool NextEnabled
        {
            get { return (true); }
        }

        public override bool BackEnabled
        {
            get { return (true); }
        }

        public string PrimaryIP
        {
            get
            {
                return (m_primaryIP);
            }
        }

        public string SecondaryIP
        {
            get
            {
                return (m_secondaryIP);
            }
        }

        public string SharedIP
        {
            get
            {
                return (m_sharedIP);
            }
        }

        public string DnsSubdomain
        {
            get
            {
                return (m_dnsSubDomain);
            }
        }

        public ProvideArniAddressControl()
        {
            InitializeComponent();
        }

        public ProvideArniAddressControl(string header, string stepText, string text, ChooseARNITypeControl.ArniType arniType, Collection<string> usedSubdomains, Collection<Helpers.Ip4Address> usedAddresses)
            : base(header, stepText)
        {
            InitializeComponent();
            m_type = arniType;
            // Put in once the box has its window: under Mono a text put in before keeps the wrap width of the
            // box's default size, as sizing the box before it has a window does not wrap the text again.
            m_tbTextbox.HandleCreated += (sender, e) => m_tbTextbox.Text = text;
            m_usedSubdomains = usedSubdomains;
            m_usedAdresses = usedAddresses;
        }

        /// <summary>
        /// The using block matters because a form shown with ShowDialog is not disposed when it
        /// closes.
        /// </summary>
        private void OnProvideAddressButtonClicked(object sender, EventArgs e)
        {
            using (ProvideAddressForm f = new ProvideAddressForm(m_type, m_primaryIP, m_secondaryIP, m_sharedIP, m_dnsSubDomain, m_usedSubdomains, m_usedAdresses))
            {
                if (DialogResult.OK == f.ShowDialog())
                {
                    // All four are copied even for kinds whose boxes were hidden. Those values are
                    // simply the prefill text, unchecked.
                    m_primaryIP = f.PrimaryIP;
                    m_secondaryIP = f.SecondaryIP;
                    m_sharedIP = f.SharedIP;
                    m_dnsSubDomain = f.DnsSubdomain;

                    switch (m_type)
                    {
                        case ChooseARNITypeControl.ArniType.PrimaryWithRedundancy:
                            m_tbIPaddress.Text = string.Format(CultureInfo.CurrentCulture, "{0} [{1}/{2}/{3}]",
                                m_primaryIP, Properties.Resources.TypeStandardShort, m_secondaryIP, m_sharedIP);
                            break;
                        case ChooseARNITypeControl.ArniType.SecondaryEnterprise:
                        case ChooseARNITypeControl.ArniType.SecondaryStandard:
                            // Shows the device and shared addresses, labelled enterprise or
                            // standard according to the kind.
                            m_tbIPaddress.Text = string.Format(CultureInfo.CurrentCulture, "{0} [{1}/{2}]",
                                m_primaryIP, (m_type == ChooseARNITypeControl.ArniType.SecondaryEnterprise ? Properties.Resources.TypeEnterpriseShort : Properties.Resources.TypeStandardShort), m_sharedIP);
                            break;
                        case ChooseARNITypeControl.ArniType.PrimaryWithoutRedundancy:
                            // Shows only the address. The subdomain does not appear in the
                            // summary.
                            m_tbIPaddress.Text = m_primaryIP;
                            break;
                    }
                }
            }
        }
    }
}
