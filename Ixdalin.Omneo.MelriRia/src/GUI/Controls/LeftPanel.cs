/*
 * Holds the buttons that open the settings, device overview and log windows, the audio preset lock
 * toggle, and the receive, transmit and connected-only filter inputs. The lock state is kept in
 * the shared ViewModelController. The check box copies that state in UpdateLockState and writes
 * user changes back to it, while m_updating stops those copies from running the lock logic again.
 * Any change to a filter input pushes all three filter values to DeviceFilters and asks the
 * controller to refresh.
 */
namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Ixdalin.Omneo.Gui;
    using Ixdalin.Omneo.MelriRia.ApplicationLayer;
    using Ixdalin.Omneo.MelriRia.Business.Services;
    using Ixdalin.Omneo.MelriRia.GUI.Dialogs;
    using Ixdalin.Omneo.MelriRia.Properties;
    using Ixdalin.Omneo.MelriRia.ViewModel;

    /// <summary>
    /// The panel left of the routing matrix: opens the settings window, the device overview and
    /// the log window, locks the audio presets, and sets the device filters of the matrix.
    /// </summary>
    public class LeftPanel : UserControl
    {
        private Button btnSettings;
        private Button btnDeviceOverview;
        private Button btnLog;
        private CheckBox ckbLockAudioPresets;
        private Label lblReceiveFilter;
        private TextBox txtbReceiveFilter;
        private Label lblTransmitFilter;
        private TextBox txtbTransmitFilter;
        private CheckBox ckbOnlyConnected;

        /// <summary> Set while the lock check box follows the stored setting, so that this is no user change. </summary>
        private bool m_updating;

        public LeftPanel()
        {
            this.InitializeComponent();
            // The check box takes the stored lock state before the handler is subscribed; Dispose
            // removes the subscription again.
            this.UpdateLockState();
            MainController.Instance.ViewModelController.LockAudioPresetsPropertyChanged += this.OnLockAudioPresetsPropertyChanged;
        }

        private void InitializeComponent()
        {
            this.btnSettings = new Button();
            this.btnDeviceOverview = new Button();
            this.btnLog = new Button();
            this.ckbLockAudioPresets = new CheckBox();
            this.lblReceiveFilter = new Label();
            this.txtbReceiveFilter = new TextBox();
            this.lblTransmitFilter = new Label();
            this.txtbTransmitFilter = new TextBox();
            this.ckbOnlyConnected = new CheckBox();
            this.SuspendLayout();

            InitializeButton(this.btnSettings, "btnSettings", "Settings", Resources.Settings, 10);
            this.btnSettings.Click += new EventHandler(this.btnSettings_Click);
            InitializeButton(this.btnDeviceOverview, "btnDeviceOverview", "Device overview", Resources.edit, 50);
            this.btnDeviceOverview.Click += new EventHandler(this.btnDeviceOverview_Click);
            InitializeButton(this.btnLog, "btnLog", "Log", null, 90);
            this.btnLog.Click += new EventHandler(this.btnLog_Click);

            this.ckbLockAudioPresets.Appearance = Appearance.Button;
            this.ckbLockAudioPresets.Location = new Point(8, 130);
            this.ckbLockAudioPresets.Name = "ckbLockAudioPresets";
            this.ckbLockAudioPresets.Size = new Size(150, 34);
            this.ckbLockAudioPresets.Text = "Lock audio presets";
            this.ckbLockAudioPresets.Image = Resources.Locked;
            this.ckbLockAudioPresets.ImageAlign = ContentAlignment.MiddleLeft;
            this.ckbLockAudioPresets.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.ckbLockAudioPresets.CheckedChanged += new EventHandler(this.ckbLockAudioPresets_CheckedChanged);

            this.lblReceiveFilter.AutoSize = true;
            this.lblReceiveFilter.Location = new Point(8, 185);
            this.lblReceiveFilter.Name = "lblReceiveFilter";
            this.lblReceiveFilter.Text = "Receivers filter";
            this.txtbReceiveFilter.Location = new Point(8, 202);
            this.txtbReceiveFilter.Name = "txtbReceiveFilter";
            this.txtbReceiveFilter.Size = new Size(150, 20);
            this.txtbReceiveFilter.TextChanged += new EventHandler(this.OnFilterChanged);

            this.lblTransmitFilter.AutoSize = true;
            this.lblTransmitFilter.Location = new Point(8, 232);
            this.lblTransmitFilter.Name = "lblTransmitFilter";
            this.lblTransmitFilter.Text = "Transmitters filter";
            this.txtbTransmitFilter.Location = new Point(8, 249);
            this.txtbTransmitFilter.Name = "txtbTransmitFilter";
            this.txtbTransmitFilter.Size = new Size(150, 20);
            this.txtbTransmitFilter.TextChanged += new EventHandler(this.OnFilterChanged);

            this.ckbOnlyConnected.AutoSize = true;
            this.ckbOnlyConnected.Location = new Point(8, 280);
            this.ckbOnlyConnected.Name = "ckbOnlyConnected";
            this.ckbOnlyConnected.Text = "Only connected devices";
            this.ckbOnlyConnected.CheckedChanged += new EventHandler(this.OnFilterChanged);

            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnDeviceOverview);
            this.Controls.Add(this.btnLog);
            this.Controls.Add(this.ckbLockAudioPresets);
            this.Controls.Add(this.lblReceiveFilter);
            this.Controls.Add(this.txtbReceiveFilter);
            this.Controls.Add(this.lblTransmitFilter);
            this.Controls.Add(this.txtbTransmitFilter);
            this.Controls.Add(this.ckbOnlyConnected);
            this.Name = "LeftPanel";
            this.Size = new Size(170, 500);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Every button gets the same left edge and size; only the top differs, 40 pixels apart at
        /// 10, 50 and 90.
        /// </summary>
        private static void InitializeButton(Button button, string name, string text, Image image, int top)
        {
            button.Location = new Point(8, top);
            button.Name = name;
            button.Size = new Size(150, 34);
            button.Text = text;
            button.Image = image;
            button.ImageAlign = ContentAlignment.MiddleLeft;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        /// <summary> The main window's log window, shown by the Log button. </summary>
        internal LoggingWindow LoggingWindow { get; set; }

        private bool IsLocked
        {
            get { return MainController.Instance.ViewModelController.LockAudioPresets; }
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // The window gets the lock state as read at the moment of the click, and it is
            // disposed when it closes.
            using (SettingsWindow settingsWindow = new SettingsWindow(this.IsLocked))
            {
                settingsWindow.ShowDialog(this);
            }
        }

        private void btnDeviceOverview_Click(object sender, EventArgs e)
        {
            using (DeviceOverviewWindow deviceOverviewWindow = new DeviceOverviewWindow(this.IsLocked))
            {
                deviceOverviewWindow.ShowDialog(this);
                // Cleanup runs after the modal window closes and before using disposes it.
                deviceOverviewWindow.Cleanup();
            }
        }

        private void btnLog_Click(object sender, EventArgs e)
        {
            // Without an assigned log window the button does nothing; BringToFront raises a window
            // that is already open.
            if (this.LoggingWindow != null)
            {
                this.LoggingWindow.Show();
                this.LoggingWindow.BringToFront();
            }
        }

        /// <summary>
        /// Locking stores the current connections and keeps restoring them; the lock dialog tells
        /// what that means unless the user asked not to see it again.
        /// </summary>
        private void ckbLockAudioPresets_CheckedChanged(object sender, EventArgs e)
        {
            // Changes made by UpdateLockState return here, so following the stored state never
            // shows the dialog or sets the lock again.
            if (m_updating)
            {
                return;
            }

            bool locked = this.ckbLockAudioPresets.Checked;
            // The dialog appears only when locking, never when unlocking, and only while
            // LockAudioPresetsDialog is false.
            if (locked && !SettingsRepository.Instance.LockAudioPresetsDialog)
            {
                using (ConfimAudioLockDialog confirmDialog = new ConfimAudioLockDialog())
                {
                    confirmDialog.ShowDialog(this);
                }
                // The dialog may have changed the "do not show again" choice.
                SettingsRepository.Instance.Store();
            }

            RestoreManager.Instance.Locked = locked;
            MainController.Instance.ViewModelController.LockAudioPresets = locked;
        }

        private void OnLockAudioPresetsPropertyChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // The event can arrive on another thread; BeginInvoke moves the update to the UI
                // thread without waiting for it.
                this.BeginInvoke(new MethodInvoker(this.UpdateLockState));
            }
            else
            {
                this.UpdateLockState();
            }
        }

        private void UpdateLockState()
        {
            m_updating = true;
            this.ckbLockAudioPresets.Checked = this.IsLocked;
            m_updating = false;
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            // Whichever input changed, both texts and the connected-only flag are passed again
            // before the matrix filters are updated.
            DeviceFilters.UpdateCurrentFilter(this.txtbReceiveFilter.Text, this.txtbTransmitFilter.Text);
            DeviceFilters.UpdateCurrentFilter(this.ckbOnlyConnected.Checked);
            MainController.Instance.ViewModelController.UpdateDeviceFilters();
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the handler added in the constructor so the shared controller stops calling
            // into this panel; this step is skipped when the controller is already null.
            if (disposing && MainController.Instance.ViewModelController != null)
            {
                MainController.Instance.ViewModelController.LockAudioPresetsPropertyChanged -= this.OnLockAudioPresetsPropertyChanged;
            }
            base.Dispose(disposing);
        }
    }
}
