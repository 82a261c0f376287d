using System.IO;
using System.Windows.Forms;
using Ixdalin.Omneo.Gui;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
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
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SettingsWindowSavesTheMulticastChangeover()
        {
            using (SettingsWindow window = new SettingsWindow(false))
            {
                window.Show();
                Find<NumericUpDown>(window, "nmbMinMulticastChangeOver").Value = 5;
                Find<CheckBox>(window, "ckbAutomaticAction").Checked = true;
                window.ValidateChildren();
                Find<Button>(window, "btnOK").PerformClick();
            }

            Assert.Equal(5, SettingsRepository.Instance.UnicastToMulticastChangeoverAmount);
            Assert.True(SettingsRepository.Instance.ToolAutomaticLinkLimitHandling);
        }

        [Fact]
        public void LockingAudioPresetsStoresTheCurrentConnections()
        {
            string storedAudio = Path.Combine(GuiConstants.UserDataFolder, "StoredAudio.xml");
            File.Delete(storedAudio);
            RestoreManager.Instance.Locked = true;
            try
            {
                Assert.True(RestoreManager.Instance.Locked);
                Assert.NotNull(ActiveConnections.Load(storedAudio));
            }
            finally
            {
                RestoreManager.Instance.Locked = false;
            }
        }
    }
}
