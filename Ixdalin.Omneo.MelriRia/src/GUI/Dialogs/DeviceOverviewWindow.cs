/*
 * Lists the devices known to the view-model controller and shows the selected one in five settings
 * controls that can edit it, save it to the device and reboot it. Selection goes through
 * OnDeviceListviewItemSelectionChanged, which asks before dropping unsaved edits and then calls
 * DeviceListview_SelectedIndexChanged to load the device into every control. Each control's
 * SettingChanged event recomputes m_dirty, which drives the save button, the switch prompt and the
 * close prompt. A 500 ms timer refreshes control data and list names, while device add and remove
 * events are moved onto the UI thread before they touch the list. Cleanup detaches what the
 * constructor attached, including the handlers on the shared controller.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Ixdalin.Omneo.MelriRia.ApplicationLayer;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.GUI.Controls;
using Ixdalin.Omneo.MelriRia.Properties;
using Ixdalin.Omneo.MelriRia.ViewModel.EventArgs;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;

#endregion

namespace Ixdalin.Omneo.MelriRia.GUI.Dialogs
{
	public partial class DeviceOverviewWindow : Form
	{

		#region Fields
		/// <summary>
		/// Windows Forms timer, so Tick runs on the UI thread every 500 ms; it is disposed both in
		/// Cleanup and in Dispose.
		/// </summary>
		private Timer m_UIUpdateTimer = new Timer() { Interval = 500 };

		/// <summary>
		/// Device currently loaded into the controls; null when nothing is loaded.
		/// </summary>
		private DeviceViewModel m_selectedDevice;
		/// <summary>
		/// True while any of the five controls reports Dirty; set in OnEventHandlerSettingChanged
		/// and cleared when edits are discarded or the device is removed.
		/// </summary>
		private bool m_dirty;
		/// <summary>
		/// Item last accepted as the selection; NoDeviceSelected does not clear it.
		/// </summary>
		private ListViewItem m_currentlySelectedItem;
		/// <summary>
		/// Order for the next manual sort; the list's own Sorting is set back to None after each
		/// sort.
		/// </summary>
		private SortOrder m_currentSortOrder = SortOrder.Ascending;
		/// <summary>
		/// Records that the user cancelled the discard prompt, so the following dirty switch
		/// attempt is reverted without showing the prompt again.
		/// </summary>
		private bool m_switchoverCanceled;

		/// <summary>
		/// Fixed for the window's life; passed to every control on selection, and it hides nothing
		/// but disables the reboot button and shows pbLocked.
		/// </summary>
		private bool m_isLocked;

		#endregion

		#region Constructor

		public DeviceOverviewWindow( bool isLocked )
		{
			// Must be set before NoDeviceSelected, which passes it to the controls;
			// InitializeComponent must run first so those controls exist.
			m_isLocked = isLocked;
			InitializeComponent();

			NoDeviceSelected();
			pbLocked.Visible = m_isLocked;
			pbDanteOnly.Visible = false;

			MaximizeBox = false;
			deviceListview.FullRowSelect = true;
			deviceListview.ColumnClick += OnDeviceListviewColumnClick;

			// Gives the device rows a height of 35 pixels.
			SetHeight(35);

			// Fill Device list
			var deviceItems = deviceListview.Items;
			// The lock only keeps out other code that locks this same collection object while it
			// is enumerated.
			lock (MainController.Instance.ViewModelController.DeviceViewModels)
			{
				foreach (DeviceViewModel deviceViewModel in MainController.Instance.ViewModelController.DeviceViewModels)
				{
					ListViewItem deviceItem = new ListViewItem(deviceViewModel.Name);
					deviceItem.Tag = deviceViewModel;
					deviceItems.Add(deviceItem);
				}
			}

			// With no devices, lblNoDevicesFound stays visible and nothing is selected.
			if (deviceListview.Items.Count != 0)
			{

				// Sort once, then switch sorting off so items inserted later stay where they are
				// put instead of being re-sorted.
				deviceListview.Sorting = m_currentSortOrder;
				deviceListview.Sort();
				deviceListview.Sorting = SortOrder.None;
				// Raises ItemSelectionChanged; m_dirty is still false, so the handler loads this
				// device at once.
				deviceListview.Items[0].Selected = true;
				lblNoDevicesFound.Visible = false;
			}

			// Set UI update timer
			m_UIUpdateTimer.Tick += OnUIUpdateTimerTick;
			m_UIUpdateTimer.Start();

			// Add event handlers parts of this window
			MainController.Instance.ViewModelController.DeviceAdded += OnViewModelControllerDeviceAdded;
			// These events may arrive off the UI thread; both handlers re-post themselves with
			// BeginInvoke.
			MainController.Instance.ViewModelController.DeviceRemoved += OnViewModelControllerDeviceRemoved;

			// All five controls share one handler, which recomputes m_dirty from every control
			// rather than from the sender.
			deviceLatencySettings.SettingChanged += OnEventHandlerSettingChanged;
			deviceNetworkModeSelection.SettingChanged += OnEventHandlerSettingChanged;
			deviceSampleRateSettings.SettingChanged += OnEventHandlerSettingChanged;
			ipSettingsControl.SettingChanged += OnEventHandlerSettingChanged;
			deviceNameSettings.SettingChanged += OnEventHandlerSettingChanged;
		}

		#endregion

		#region Public Methods 

		/// <summary>
		/// Mirrors the constructor's subscriptions; handlers attached in InitializeComponent stay
		/// attached.
		/// </summary>
		public void Cleanup()
		{
			deviceListview.ColumnClick -= OnDeviceListviewColumnClick;

			// Set UI update timer
			m_UIUpdateTimer.Tick -= OnUIUpdateTimerTick;
			m_UIUpdateTimer.Dispose();


			// Remove event handlers
			MainController.Instance.ViewModelController.DeviceAdded -= OnViewModelControllerDeviceAdded;
			MainController.Instance.ViewModelController.DeviceRemoved -= OnViewModelControllerDeviceRemoved;

			deviceLatencySettings.SettingChanged -= OnEventHandlerSettingChanged;
			deviceNetworkModeSelection.SettingChanged -= OnEventHandlerSettingChanged;
			deviceSampleRateSettings.SettingChanged -= OnEventHandlerSettingChanged;
			ipSettingsControl.SettingChanged -= OnEventHandlerSettingChanged;
			deviceNameSettings.SettingChanged -= OnEventHandlerSettingChanged;
		}

		#endregion

		#region Private Methods 
		/// <summary>
		/// Escape first moves focus from the name editor back to the list; a second Escape closes
		/// the form, which still passes through the FormClosing prompt. Returning true consumes the
		/// key.
		/// </summary>
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			if( keyData == Keys.Escape )
			{
				if (deviceNameSettings.HasFocus())
				{
					deviceListview.Focus();
				}
				else
				{
					Close();
				}

				return true;
			}

			return base.ProcessCmdKey( ref msg, keyData );
		}

		/// <summary>
		/// A ListView row is as tall as its small images, so an empty image list of 1×height images
		/// sets the row height while taking almost no width.
		/// </summary>
		void SetHeight(int height)
		{
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(1, height);
			deviceListview.SmallImageList = imageList;
		}

		/// <summary>
		/// Loads the device of m_currentlySelectedItem, the item the selection handler was given.
		/// Without such an item, m_selectedDevice keeps its previous value and is handed to the
		/// controls again.
		/// </summary>
		private void DeviceListview_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_currentlySelectedItem != null)
			{
				m_selectedDevice = m_currentlySelectedItem.Tag as DeviceViewModel;
			}
			deviceSampleRateSettings.DeviceSelectionChanged(m_selectedDevice, m_isLocked);
			deviceLatencySettings.DeviceSelectionChanged(m_selectedDevice, m_isLocked);
			deviceNetworkModeSelection.DeviceSelectionChanged(m_selectedDevice, m_isLocked);
			ipSettingsControl.DeviceSelectionChanged(m_selectedDevice, m_isLocked);
			deviceNameSettings.DeviceSelectionChanged(m_selectedDevice, m_isLocked);

			// Enabled when at least one of the sample-rate, network-mode or IP controls can change
			// settings and the window is not locked; latency and name controls are not consulted.
			// Example: all three false gives !(true), so the button is disabled.
			btnRebootDevice.Enabled = !(!deviceSampleRateSettings.CanChangeSettings() && !deviceNetworkModeSelection.CanChangeSettings() && !ipSettingsControl.CanChangeSettings()) && !m_isLocked;

			// Shown exactly when none of those three controls can change settings.
			pbDanteOnly.Visible = !deviceSampleRateSettings.CanChangeSettings() && !deviceNetworkModeSelection.CanChangeSettings() && !ipSettingsControl.CanChangeSettings();
		}

		/// <summary>
		/// The name control is not refreshed here; the timer updates list item text from the view
		/// model instead.
		/// </summary>
		private void UpdateDeviceData()
		{
			deviceSampleRateSettings.UpdateControlData();
			deviceLatencySettings.UpdateControlData();
			deviceNetworkModeSelection.UpdateControlData();
			ipSettingsControl.UpdateControlData();
		}

		/// <summary>
		/// Leaves m_dirty and m_currentlySelectedItem untouched, so callers reset m_dirty
		/// themselves.
		/// </summary>
		private void NoDeviceSelected()
		{
			m_selectedDevice = null;
			deviceSampleRateSettings.DeviceSelectionChanged(null, m_isLocked);
			deviceLatencySettings.DeviceSelectionChanged(null, m_isLocked);
			deviceNetworkModeSelection.DeviceSelectionChanged(null, m_isLocked);
			ipSettingsControl.DeviceSelectionChanged(null, m_isLocked);
			deviceNameSettings.DeviceSelectionChanged(null, m_isLocked);
			btnRebootDevice.Enabled = false;
			btnSaveToDevice.Enabled = false;
			pbDanteOnly.Visible = false;
		}

		/// <summary>
		/// Without unsaved edits the window may close; otherwise OK closes and Cancel keeps it
		/// open. The device name is empty when none is loaded.
		/// </summary>
		private bool CanCloseWindow()
		{
			bool windowCanClose = false;
			if (m_dirty)
			{
				string deviceName = m_selectedDevice == null ? string.Empty : m_selectedDevice.Name;
				DialogResult dialogResult = MessageBox.Show(string.Format("Do you want to discard the changes of {0}?", deviceName), "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				switch (dialogResult)
				{
					case DialogResult.Cancel:
						windowCanClose = false;
						break;
					case DialogResult.OK:
						windowCanClose = true;
						break;
				}
			}
			else
			{
				windowCanClose = true;
			}

			return windowCanClose;
		}

		#endregion

		#region EventHandlers 

		private void OnEventHandlerSettingChanged( object sender, EventArgs e )
		{
			// Example: only the IP control dirty gives true and enables saving; once all five
			// report clean, saving is disabled again.
			m_dirty = deviceLatencySettings.Dirty || deviceNetworkModeSelection.Dirty || deviceSampleRateSettings.Dirty || ipSettingsControl.Dirty || deviceNameSettings.Dirty;
			btnSaveToDevice.Enabled = m_dirty;
		}


		/// <summary>
		/// Updates the values to the ones provided by the device controller.
		/// </summary>
		void OnUIUpdateTimerTick(object sender, EventArgs e)
		{
			// Only excludes blocks that lock this same collection, as the add and remove handlers
			// do.
			lock (deviceListview.Items)
			{
				// Don't update the UI while the device list has the focus
				if (false == deviceListview.Focused)
				{
					UpdateDeviceData();

					foreach (object item in deviceListview.Items)
					{
						ListViewItem deviceItem = item as ListViewItem;
						// Every item added in this class carries a DeviceViewModel in Tag; renamed
						// devices keep their position because Sorting is None.
						string deviceName = (deviceItem.Tag as DeviceViewModel).Name;
						if (deviceItem.Text != deviceName)
						{
							deviceItem.Text = deviceName;
						}
					}
				}
			}
		}

		void OnViewModelControllerDeviceAdded( object sender, DeviceViewModelEventArgs e )
		{
			if( this.InvokeRequired == true )
			{
				// Re-posts the same call to the UI thread and returns without waiting for it.
				this.BeginInvoke( (MethodInvoker) ( () => OnViewModelControllerDeviceAdded( sender, e ) ) );
				return;
			}

			bool deviceExistsInList = false;
			DeviceViewModel enteredDeviceData = null;

			lock( deviceListview.Items )
			{
				deviceListview.BeginUpdate();

				foreach( ListViewItem item in deviceListview.Items )
				{
					// Get the audio device that belongs to the list view item
					enteredDeviceData = item.Tag as DeviceViewModel;

					// Duplicates are matched by name, not by device reference, so a second device
					// with an existing name is not added.
					if( enteredDeviceData.Name == e.DeviceViewModel.Name )
					{
						deviceExistsInList = true;
						break;
					}
				}

				if( deviceExistsInList == false )
				{
					ListViewItem newItem = new ListViewItem( e.DeviceViewModel.Name );
					newItem.Tag = e.DeviceViewModel;

					// Appends at the end; the item stays there until the next column click sorts
					// the list.
					deviceListview.Items.Insert( deviceListview.Items.Count, newItem );
				}

				deviceListview.EndUpdate();
				deviceListview.Update();

				// First device after an empty list: hide the notice and select it, which loads it
				// through the selection handler.
				if (lblNoDevicesFound.Visible && deviceListview.Items.Count != 0)
				{
					lblNoDevicesFound.Visible = false;
					deviceListview.Items[0].Selected = true;
				}
			}
		}

		void OnViewModelControllerDeviceRemoved( object sender, AudioDeviceReferenceEventArgs e )
		{
			if( this.InvokeRequired == true )
			{
				this.BeginInvoke( (MethodInvoker) ( () => OnViewModelControllerDeviceRemoved( sender, e ) ) );
				return;
			}

			bool deviceExistsInList = false;
			int itemIndex = 0;
			DeviceViewModel viewModel;

			deviceListview.BeginUpdate();

			lock( deviceListview.Items )
			{
				// Get the audio device that belongs to the list view item
				foreach( ListViewItem item in deviceListview.Items )
				{
					viewModel = item.Tag as DeviceViewModel;
					// Removal is matched by device reference, unlike the name match used when
					// adding.
					if( viewModel.DeviceReference == e.DeviceReferenceID )
					{
						itemIndex = item.Index;
						deviceExistsInList = true;

						break;
					}
				}

				if( deviceExistsInList == true )
				{
					// Clearing m_dirty first drops the removed device's unsaved edits, so no
					// discard prompt follows.
					if( deviceListview.Items[itemIndex].Selected == true )
					{
						m_dirty = false;
						deviceListview.Items[itemIndex].Selected = false;
					}

					deviceListview.Items.RemoveAt( itemIndex );
				}

				deviceListview.EndUpdate();
				deviceListview.Invalidate();
				deviceListview.Update();

				// If there are no devices left, DeviceSelectionChanged() needs to be called manually
				if (deviceListview.Items.Count == 0)
				{
					lblNoDevicesFound.Visible = true;
					m_dirty = false;
					NoDeviceSelected();
				}
				else if (m_selectedDevice != null && m_selectedDevice.DeviceReference == e.DeviceReferenceID)
				{
					// The removed device was loaded, so a neighbour is selected: with four items
					// and index 2 removed, index 1 is chosen; removing index 0 keeps 0, now the
					// former second item.
					if (deviceListview.Items.Count == 1)
						itemIndex = 0;
					else if (itemIndex >= 1)
						itemIndex--;

					deviceListview.Items[itemIndex].Selected = true;
				}
			}
		}

		#endregion

		private void OnBtnSaveToDeviceClick(object sender, EventArgs e)
		{
			// No device available
			if (m_selectedDevice == null)
			{
				MessageBox.Show("There is no device selected");
				return;
			}

			// Validate current IP settings
			if (ipSettingsControl.ValidateSettings())
			{
				// Check if device needs to be rebooted
				bool needsToReboot = false;
				// && binds tighter than ||, so a reboot is needed if any control both requires one
				// and has changes.
				needsToReboot = needsToReboot || deviceNetworkModeSelection.RequiresDeviceReboot && deviceNetworkModeSelection.Dirty;
				needsToReboot = needsToReboot || deviceSampleRateSettings.RequiresDeviceReboot && deviceSampleRateSettings.Dirty;
				needsToReboot = needsToReboot || ipSettingsControl.RequiresDeviceReboot && ipSettingsControl.Dirty;
				needsToReboot = needsToReboot || deviceLatencySettings.RequiresDeviceReboot && deviceLatencySettings.Dirty;
				needsToReboot = needsToReboot || deviceNameSettings.RequiresDeviceReboot && deviceNameSettings.Dirty;

				bool canContinue = false;

				// Give user option of backing out if a reboot is required
				if (needsToReboot)
				{
					DialogResult userhitYesOrNo = MessageBox.Show("The changed settings require the device to reboot, would you like to continue?", "Save & Reboot Device", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (userhitYesOrNo == DialogResult.Yes)
					{
						canContinue = true;
					}
				}
				else
				{
					canContinue = true;
				}

				if (canContinue)
				{
					// Saves run in this order and stop at the first failure because &&
					// short-circuits; later controls are then not saved and no reboot happens.
					bool allChangedSettingsSuccessfullySaved = deviceNameSettings.SaveToDevice();
					allChangedSettingsSuccessfullySaved = allChangedSettingsSuccessfullySaved && deviceSampleRateSettings.SaveToDevice();
					allChangedSettingsSuccessfullySaved = allChangedSettingsSuccessfullySaved && deviceLatencySettings.SaveToDevice();
					allChangedSettingsSuccessfullySaved = allChangedSettingsSuccessfullySaved && deviceNetworkModeSelection.SaveToDevice();
					allChangedSettingsSuccessfullySaved = allChangedSettingsSuccessfullySaved && ipSettingsControl.SaveToDevice();

					// If all of the settings were successfully saved, reboot the device when required
					if (allChangedSettingsSuccessfullySaved)
					{
						if (needsToReboot)
						{
							// Take Network settings to take effect
							bool result = DeviceManager.Instance.RebootDevice(m_selectedDevice.DeviceReference);
							if (result)
							{
								// Greys the list entry once the reboot request succeeds.
								m_currentlySelectedItem.ForeColor = Color.Gray;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reboots without saving; the result of the request is not used.
		/// </summary>
		private void OnBtnResetDeviceClick(object sender, EventArgs e)
		{
			if (m_selectedDevice == null)
			{
				MessageBox.Show("No device has been selected.", "Something went wrong");
				return;
			}

			DialogResult result = MessageBox.Show(
				string.Format("Are you sure you want to reboot {0}?", m_selectedDevice.Name),
				"Reboot Device", MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				DeviceManager.Instance.RebootDevice(m_selectedDevice.DeviceReference);
			}
		}

		private void OnDeviceListviewItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Ignores events without an item.
			if (e == null || e.Item == null) return;

			// Events for the item already loaded are ignored, including those raised when this
			// handler re-selects it; deselect events match neither branch below.
			if (e.Item != m_currentlySelectedItem)
			{
				if (e.IsSelected && m_dirty)
				{
					if (m_switchoverCanceled)
					{
						m_switchoverCanceled = false;
						m_currentlySelectedItem.Selected = true;
						e.Item.Selected = false;
						return;
					}
					// With edits but no loaded device, the new selection stays highlighted but
					// nothing is loaded.
					if (m_selectedDevice != null)
					{
						string deviceName = m_selectedDevice.Name;
						DialogResult dialogResult = MessageBox.Show(string.Format("Do you want to discard the changes of {0}?", deviceName), "Discard Changes", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
						switch (dialogResult)
						{
							case DialogResult.Cancel:
								m_switchoverCanceled = true;
								m_currentlySelectedItem.Selected = true;
								e.Item.Selected = false;
								break;
							case DialogResult.OK:
								m_dirty = false;
								m_currentlySelectedItem = e.Item;
								// The sender and null arguments are placeholders; the method reads
								// only m_currentlySelectedItem.
								DeviceListview_SelectedIndexChanged(this, null);
								break;
						}
					}
				}
				else if (e.IsSelected && !m_dirty)
				{
					m_currentlySelectedItem = e.Item;
					DeviceListview_SelectedIndexChanged(this, null);
				}
			}
		}

		/// <summary>
		/// Cancels every resize and restores the current width, so the column width stays fixed.
		/// </summary>
		private void OnDeviceListviewColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			e.Cancel = true;
			e.NewWidth = deviceListview.Columns[e.ColumnIndex].Width;
		}

		/// <summary>
		/// Clicking empty form space moves focus off the name editor to the next control.
		/// </summary>
		private void OnDeviceOverviewWindowClick(object sender, EventArgs e)
		{
			if (deviceNameSettings.HasFocus())
			{
				SelectNextControl(deviceNameSettings, true, true, true, true);
			}
		}

		private void OnDeviceOverviewWindowFormClosing(object sender, FormClosingEventArgs e)
		{
			if (!CanCloseWindow())
			{
				// Keeps the form open when the user cancels the discard prompt.
				e.Cancel = true;
			}
		}

		private void OnDeviceListviewColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (m_currentSortOrder == SortOrder.Ascending)
			{
				m_currentSortOrder = SortOrder.Descending;
			}
			else
			{
				m_currentSortOrder = SortOrder.Ascending;
			}

			// Same sort-then-None sequence as the constructor, so later insertions are not
			// re-sorted.
			deviceListview.Sorting = m_currentSortOrder;
			deviceListview.Sort();
			deviceListview.Sorting = SortOrder.None;
		}

		#region Dispose 
		/// <summary>
		/// Also disposes the update timer, which is not part of the components container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && m_UIUpdateTimer != null)
			{
				m_UIUpdateTimer.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
