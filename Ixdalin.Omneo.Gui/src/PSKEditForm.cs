using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Text;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// Interface for user to add a PSK Identity
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class PSKEditForm : Form
    {
        // Our PSK Identities doubly as TLS Identities, which need to be no longer than 128 chars.
        readonly int MAX_PSK_IDENTITY_LENGTH = 128;

        /// <summary>
        /// Empty by default, so the duplicate check in EnableDisableOK works when no list is given.
        /// </summary>
        ReadOnlyCollection<string> m_identityNames = new ReadOnlyCollection<string>(new List<string>());

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PSKEditForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="identityName">String specifying existing Identity to change</param>
        public PSKEditForm(string identityName)
        {
            InitializeComponent();
            m_tbName.Text = identityName;
            // Only the passphrase can change for an existing identity. No list is passed, so its
            // own name is not flagged as a duplicate.
            m_tbName.Enabled = false;
            // Run once so OK starts disabled. The null sender skips the ASCII rewrite.
            EnableDisableOK(null, EventArgs.Empty);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="identityNames">String list to track identities that may already exist</param>
        public PSKEditForm(ReadOnlyCollection<string> identityNames)
        {
            InitializeComponent();
            m_identityNames = identityNames;
            // identityNames must not be null, because EnableDisableOK calls Contains on it right
            // away.
            EnableDisableOK(null, EventArgs.Empty);
        }

        /// <summary>
        /// Handle enabling / disabling of OK button
        /// </summary>
        void EnableDisableOK( object sender, EventArgs e )
        {
            // Last bullet-proofing to ensure ASCII-only text into the component. TextChanged may cause
            // RestoreText, which will again fire this event. We need to be be mindful of this fact.
            TextBox tbSender = sender as TextBox;
            if (tbSender != null)
            {
                // Detached while Text is rewritten, so the assignment does not re-enter this
                // handler. Non-ASCII characters become '?', so "café" turns into "caf?".
                tbSender.TextChanged -= EnableDisableOK;
                tbSender.Text = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(tbSender.Text));
                tbSender.TextChanged += EnableDisableOK;
            }

            // Simple pass phrase confirmation
            if (!(String.IsNullOrEmpty(m_tbPassword.Text)))
            {
                if (!m_tbPassword.Text.Equals(m_tbConfirmPW.Text, StringComparison.InvariantCulture))
                {
                    m_tbConfirmPW.BackColor = Color.Red;
                }
                else
                {
                    m_tbConfirmPW.BackColor = Color.White;
                }
            }
            else
            {
                m_tbConfirmPW.BackColor = Color.White;
            }

            // OK needs a name of 1 to 127 characters that is not already listed (exact,
            // case-sensitive match), and a non-empty passphrase equal to its confirmation.
            m_btnOK.Enabled =   !(String.IsNullOrEmpty(m_tbName.Text))
                             && m_tbName.Text.ToCharArray().Length < MAX_PSK_IDENTITY_LENGTH
                             && !(String.IsNullOrEmpty(m_tbPassword.Text))
                             && !(String.IsNullOrEmpty(m_tbConfirmPW.Text))
                             && !m_identityNames.Contains(m_tbName.Text)
                             && m_tbPassword.Text.Equals(m_tbConfirmPW.Text, StringComparison.InvariantCulture);
        }
    }
}
