/*
 * Shows a fixed-width, top-most notice about the audio routing lock. It has an OK button, a "Do
 * not show again" box that writes a setting as soon as it is toggled, and a More/Less link that
 * grows the window to reveal extra text and shrinks it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.MelriRia.Business.Services;


namespace Ixdalin.Omneo.MelriRia.GUI.Dialogs
{
    public partial class ConfimAudioLockDialog : Form
    {
        // local storage of icon resource
        Icon audioPresetsLockeIcon = Properties.Resources.ResourceManager.GetObject("padlock") as Icon;
        /// <summary>
        /// InitializeComponent reads audioPresetsLockeIcon to build the picture. Field initializers
        /// run before this body, so the icon is already loaded here.
        /// </summary>
        public ConfimAudioLockDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button's DialogResult is OK, so a modal ShowDialog returns OK after this close.
        /// </summary>
        private void btnOkeClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ckbRememberChoice_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking the box expands the explanation the same way as More does. Unticking it
            // leaves the window expanded.
            if (ckbRememberChoice.Checked)
            {
                lblDetailedExplanation.Enabled = true;
                lblDetailedExplanation.Visible = true;
                this.MaximumSize = new System.Drawing.Size(550, 160);
                this.MinimumSize = new System.Drawing.Size(550, 160);
                lblMoreInfo.Text = "Less...";

                // The setting is written on each toggle, not when OK is pressed, so it stands
                // however the window is closed. This handler does not call Store.
                SettingsRepository.Instance.LockAudioPresetsDialog = true;
            }
            else
            {
                SettingsRepository.Instance.LockAudioPresetsDialog = false;
            }
        }

        /// <summary>
        /// Visibility of the explanation is the only state used, so the link and the checkbox can
        /// both expand it without getting out of step.
        /// </summary>
        private void lblMoreInfo_Click(object sender, EventArgs e)
        {
            if (!lblDetailedExplanation.Visible)
            {
                lblDetailedExplanation.Enabled = true;
                lblDetailedExplanation.Visible = true;
                // Setting minimum and maximum to the same size pins the form at 550x160.
                this.MaximumSize = new System.Drawing.Size(550, 160);
                this.MinimumSize = new System.Drawing.Size(550, 160);
                lblMoreInfo.Text = "Less...";
            }
            else
            {
                // Collapsing pins the form back at its designer size of 550x110 and hides the text
                // again.
                this.MaximumSize = new System.Drawing.Size(550, 110);
                this.MinimumSize = new System.Drawing.Size(550, 110);
                lblDetailedExplanation.Enabled = false;
                lblDetailedExplanation.Visible = false;
                lblMoreInfo.Text = "More...";
            }
        }
    }
}
