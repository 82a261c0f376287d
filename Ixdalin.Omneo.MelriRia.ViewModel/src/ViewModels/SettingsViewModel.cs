#region Namespaces

using System;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
using Ixdalin.Omneo.MelriRia.Business.Services;

#endregion Namespaces

namespace Ixdalin.Omneo.MelriRia.ViewModel.ViewModels
{
    /// <summary>
    /// View model for global application settings.
    /// </summary>
    public class SettingsViewModel : BaseViewModel
    {

        /// <summary>
        /// These fields are a working copy; edits reach SettingsRepository.Instance only through
        /// SaveSettingsToRepository.
        /// </summary>
        private bool m_automaticLinkLimitHandling;
        private UnicastMulticastEnum m_multicastChangeoverSetting;
        private int m_unicastToMulticastChangeoverAmount;
        private bool m_confirmAudioRecoveryOnStartup;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsViewModel"/> class.
        /// </summary>
        /// <param name="usersettings">The user settings.</param>
        /// <exception cref="System.ArgumentNullException">usersettings</exception>
        public SettingsViewModel(SettingsRepository usersettings)
        {
            // Values are read from the repository passed in, but SaveSettingsToRepository always
            // writes to SettingsRepository.Instance.
            if (usersettings == null)
            {
                throw new ArgumentNullException("usersettings");
            }

            // The repository is kept as the data context for binding and is not read again after
            // construction.
            m_dataContext = usersettings;

            m_automaticLinkLimitHandling = usersettings.ToolAutomaticLinkLimitHandling;
            m_multicastChangeoverSetting = usersettings.UnicastChangeoverMulticastSetting;
            m_unicastToMulticastChangeoverAmount = usersettings.UnicastToMulticastChangeoverAmount;
            m_confirmAudioRecoveryOnStartup = usersettings.ConfirmAudioRecoveryOnStartup;
        }

        /// <summary>
        /// Gets or sets the automatic link limit handling setting.
        /// </summary>
        /// <value>
        /// The automatic link limit handling setting.
        /// </value>
        public bool AutomaticLinkLimitHandling
        {
            get { return m_automaticLinkLimitHandling; }
            set { m_automaticLinkLimitHandling = value; }
        }

        /// <summary>
        /// Gets or sets the multicast changeover setting.
        /// </summary>
        /// <value>
        /// The multicast changeover setting.
        /// </value>
        public UnicastMulticastEnum MulticastChangeoverSetting
        {
            get { return m_multicastChangeoverSetting; }
            set { m_multicastChangeoverSetting = value; }
        }

        /// <summary>
        /// Gets or sets the unicast to multicast changeover amount.
        /// </summary>
        /// <value>
        /// The unicast to multicast changeover amount.
        /// </value>
        public int UnicastToMulticastChangeoverAmount
        {
            get { return m_unicastToMulticastChangeoverAmount; }
            set { m_unicastToMulticastChangeoverAmount = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is prompted to confirm the audio recovery on startup.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the user must confirm the audio recovery on startup, otherwise <c>false</c>.
        /// </value>
        public bool ConfirmAudioRecoveryOnStartup
        {
            get { return m_confirmAudioRecoveryOnStartup; }
            set { m_confirmAudioRecoveryOnStartup = value; }
        }

        /// <summary>
        /// Saves the settings to repository.
        /// </summary>
        public void SaveSettingsToRepository()
        {
            // All four values are written before Store, so one Store call saves them all together;
            // assigning them without calling Store does not save them.
            SettingsRepository.Instance.ToolAutomaticLinkLimitHandling = this.AutomaticLinkLimitHandling;
            SettingsRepository.Instance.UnicastChangeoverMulticastSetting = this.MulticastChangeoverSetting;
            SettingsRepository.Instance.UnicastToMulticastChangeoverAmount = this.UnicastToMulticastChangeoverAmount;
            SettingsRepository.Instance.ConfirmAudioRecoveryOnStartup = this.ConfirmAudioRecoveryOnStartup;
            SettingsRepository.Instance.Store();
        }
    }
}
