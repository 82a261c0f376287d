/*
 * Drives the settings window as a user would: it sets controls by name and clicks OK. It then
 * checks that the settings repository holds the new changeover amount and the flipped
 * automatic-handling flag. The finally block writes the earlier values back and stores them.
 */
using System.Windows.Forms;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.GUI.Dialogs;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>The jobs of the tool, through its own windows and services.</summary>
    public class JobTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches child controls recursively and takes the first match. If the name is not
            // found, the empty result makes the index throw.
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SettingsWindowSavesTheMulticastChangeover()
        {
            int amount = SettingsRepository.Instance.UnicastToMulticastChangeoverAmount;
            bool automatic = SettingsRepository.Instance.ToolAutomaticLinkLimitHandling;
            try
            {
                using (SettingsWindow window = new SettingsWindow(false))
                {
                    window.Show();
                    Find<NumericUpDown>(window, "nmbMinMulticastChangeOver").Value = 5;
                    // Inverting the stored value guarantees a change, whatever the starting state.
                    Find<CheckBox>(window, "ckbAutomaticAction").Checked = !automatic;
                    Find<Button>(window, "btnOK").PerformClick();
                }

                Assert.Equal(5, SettingsRepository.Instance.UnicastToMulticastChangeoverAmount);
                Assert.Equal(!automatic, SettingsRepository.Instance.ToolAutomaticLinkLimitHandling);
            }
            finally
            {
                SettingsRepository.Instance.UnicastToMulticastChangeoverAmount = amount;
                SettingsRepository.Instance.ToolAutomaticLinkLimitHandling = automatic;
                // Calls Store so the restored values are persisted and not only set in memory.
                SettingsRepository.Instance.Store();
            }
        }
    }
}
