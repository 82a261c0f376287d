/*
 * Asks the user, once the channel link limit is reached, whether to switch to one multicast link
 * or to keep using unicast links, with the saved setting as the first choice. ShowDialogExt turns
 * the result into a ConnectionSetupEnum. It returns Cancel for any result other than OK, Unicast
 * or Multicast for the selection, or UnDefined once "Remember my choice" has stored the selection.
 */
using System;
using System.Windows.Forms;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.GUI.Controls;

namespace Ixdalin.Omneo.MelriRia.GUI.Dialogs
{
    public partial class ConfirmMulticastDialog : Form
    {

        public ConfirmMulticastDialog()
        {
            InitializeComponent();
            unicastMulticastSelection1.Initialize(SettingsRepository.Instance.UnicastChangeoverMulticastSetting);
            // Initialize runs before the handler below is attached, so the warning's first
            // visibility has to be set here by hand.
            lblMulticastWarning.Visible = SettingsRepository.Instance.UnicastChangeoverMulticastSetting == UnicastMulticastEnum.MULTICAST;
            unicastMulticastSelection1.SelectionChanged += OnUnicastMulticastSelectionChanged;

        }

        public ConnectionSetupEnum ShowDialogExt()
        {
            // Example: the user picks unicast, leaves the box clear and presses OK, so Unicast is
            // returned. If the box is ticked instead, UnDefined is returned.
            ConnectionSetupEnum connectionSetup = ConnectionSetupEnum.Cancel;
                
            if (DialogResult.OK == this.ShowDialog())
            {
                UnicastMulticastEnum unicastMulticast = unicastMulticastSelection1.SelectedItem;

                connectionSetup = unicastMulticast.Equals(UnicastMulticastEnum.UNICAST)  ? ConnectionSetupEnum.Unicast : ConnectionSetupEnum.Multicast;
                if (ckbRememberChoice.Checked)
                {
                    SettingsRepository.Instance.ToolAutomaticLinkLimitHandling = true;
                    SettingsRepository.Instance.UnicastChangeoverMulticastSetting = unicastMulticast;
                    SettingsRepository.Instance.Store();
                    // Once remembered, the chosen mode lives only in the stored settings, not in
                    // the return value.
                    connectionSetup = ConnectionSetupEnum.UnDefined;
                }
            }
            return connectionSetup;
        }
        private void OnUnicastMulticastSelectionChanged(object sender, EventArgs e)
        {
            // Keeps the red interruption warning shown only while multicast is selected.
            lblMulticastWarning.Visible = unicastMulticastSelection1.SelectedItem == UnicastMulticastEnum.MULTICAST;
        }

        private void btnOkeClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
