/*
 * Runs as a splash-screen start-up that lays out the controls, picks a network adapter, starts the
 * OCA/OMNEO host interfaces and a local OCA network object, and creates a FirmwareUploadManager
 * that discovers devices. Device changes, upload status, progress and log messages reach the
 * window through event handlers that marshal their work to the UI thread with BeginInvoke, but
 * only once a window handle exists. Rows of the component list are found by a key of host name and
 * component number. The upload button groups the qualifying rows into per-device jobs for the
 * manager and keeps the buttons disabled until it reports that all uploads finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.FirmwareImageHandling;
using Ixdalin.Omneo.FirmwareUploadTool.Helpers;
using Ixdalin.Omneo.FirmwareUploadTool.Properties;
using Ixdalin.Omneo.FirmwareUploadTool.Upload;
using Ixdalin.Omneo.Gui;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.HostInterface.Windows;
using Oca.HostInterface.Interfaces;
using Oca.HostInterface.Windows;
using Oca.Occ.ControlClasses;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Ocf;
using Oca.Ocp1;

namespace Ixdalin.Omneo.FirmwareUploadTool.UI
{
    /// <summary>
    /// The main window: the devices found on the chosen adapter with their components, current
    /// and new versions; the firmware file; start of the upload; status, progress and log.
    /// </summary>
    public partial class Mainwindow : SplashScreenBaseMainForm
    {
        /// <summary>
        /// Step count shown on the splash screen as "(n/4)"; InitializeForm counts
        /// m_currentInitializationStep from 1 up to this value.
        /// </summary>
        private const int NUMBER_OF_INITIALIZATION_STEPS = 4;
        /// <summary>
        /// Buffer size handed to OcaCommandHandlerController.Initialize at the end of
        /// InitializeCommunication.
        /// </summary>
        private const int MESSAGE_BUFFER_SIZE = 5120;

        private readonly UserGuiSettingsAccess m_guiSettingsAccess;
        private readonly FirmwareUploadFactory m_factory;
        private readonly string m_toolName;
        private readonly Assembly m_assembly;
        private readonly bool m_advancedMode;
        private readonly string m_pskIdentity;
        /// <summary>
        /// Device names and model ids are only passed on unchanged to the FirmwareUploadManager;
        /// the window itself never reads them.
        /// </summary>
        private readonly string[] m_deviceNames;
        private readonly ulong[] m_modelIds;
        /// <summary>
        /// Zero means no adapter was given, and InitializeForm then asks the factory and overwrites
        /// it.
        /// </summary>
        private int m_interfaceIndex;
        private int m_currentInitializationStep;

        /// <summary>
        /// Null until InitializeForm reaches the discovery step, so UpdateComponentList returns
        /// early before then; Dispose disposes it and sets it back to null.
        /// </summary>
        private FirmwareUploadManager m_uploadManager;
        /// <summary>
        /// Null when no file is loaded or the last load failed; GetImage then returns null for
        /// every component, so the new-version column stays empty and nothing is uploaded.
        /// </summary>
        private FirmwareImageFile m_firmwareFile;
        private OcaDirector m_director;
        private OmneoOcp1Network m_network;
        /// <summary>
        /// Filled by OnLogMessage and read by ShowLog, which may run on different threads, so every
        /// access takes a lock on the list.
        /// </summary>
        private readonly List<string> m_logLines = new List<string>();

        /// <summary>
        /// Only stores the arguments; the controls are created in InitializeForm, so they are null
        /// until that runs.
        /// </summary>
        public Mainwindow(UserGuiSettingsAccess guiSettingsAccess, FirmwareUploadFactory factory, string toolName, Assembly assembly,
                          string defaultPskIdentityExternal, string defaultPskIdentityInternal, bool advancedMode, string pskIdentity,
                          string[] deviceNames, ulong[] modelIds, int interfaceIndex)
        {
            m_guiSettingsAccess = guiSettingsAccess;
            m_factory = factory;
            m_toolName = toolName;
            m_assembly = assembly;
            m_advancedMode = advancedMode;
            // Without an identity on the command line the default of the mode is used.
            m_pskIdentity = !string.IsNullOrEmpty(pskIdentity) ? pskIdentity : (advancedMode ? defaultPskIdentityInternal : defaultPskIdentityExternal);
            m_deviceNames = deviceNames;
            m_modelIds = modelIds;
            m_interfaceIndex = interfaceIndex;
        }

        /// <summary>
        /// Receives the splash-screen texts built by SendProgressMessage; with no subscriber those
        /// texts are dropped.
        /// </summary>
        public override event EventHandler<ProgressMessageEventArgs> ProgressMessageEvent;

        /// <summary>
        /// Start-up shown on the splash screen: window, adapter, communication, discovery.
        /// </summary>
        public override bool InitializeForm()
        {
            // The steps run in a fixed order: controls before their texts, the adapter index
            // before communication, and the upload manager only after communication is
            // initialized.
            m_currentInitializationStep = 1;
            SendProgressMessage(Resources.SplashStatusInitializingWindows);
            InitializeComponent();
            Text = m_toolName;
            m_lblFirmwareFile.Text = Resources.FirmwareFileLabel;
            m_btnBrowse.Text = Resources.BrowseButton;
            m_btnUpload.Text = Resources.UploadButton;
            m_cbAdvancedMode.Text = Resources.AdvancedMode;
            m_cbAdvancedMode.Checked = m_advancedMode;
            m_chDevice.Text = Resources.ColumnDevice;
            m_chAddress.Text = Resources.ColumnAddress;
            m_chComponent.Text = Resources.ColumnComponent;
            m_chCurrentVersion.Text = Resources.ColumnCurrentVersion;
            m_chNewVersion.Text = Resources.ColumnNewVersion;
            m_chStatus.Text = Resources.ColumnStatus;
            m_chProgress.Text = Resources.ColumnProgress;

            UserGuiSettings settings = m_guiSettingsAccess.Settings;
            // An empty stored size means no window bounds were saved yet, so the default start
            // position is kept.
            if (!settings.WindowSize.IsEmpty)
            {
                StartPosition = FormStartPosition.Manual;
                Location = settings.WindowLocation;
                Size = settings.WindowSize;
            }

            m_currentInitializationStep++;
            SendProgressMessage(Resources.SplashStatusInitializingNIC);
            // The out values of the adapter query are not used here; only the returned index is
            // kept.
            if (m_interfaceIndex == 0)
            {
                string interfaceName;
                string dnsSuffix;
                UnicastIPAddressInformationCollection unicastAddresses;
                m_interfaceIndex = m_factory.GetNetworkInterfaceIndex(out interfaceName, out dnsSuffix, out unicastAddresses);
            }
            // May be null when the adapter has no IPv4 address; it is logged and passed to the
            // manager as is.
            IPAddress localIPAddress = GetLocalIPAddress(m_interfaceIndex);

            m_currentInitializationStep++;
            SendProgressMessage(Resources.SplashStatusInitializingCommunication);
            // Subscribing before the host interfaces start means their start-up messages are
            // buffered too; they are shown once the window has a handle.
            OcfHostInterface.Instance.LogMessage += OnLogMessage;
            InitializeCommunication(m_interfaceIndex);
            OcfHostInterface.LogInfo("Adapter {0}, local address {1}, PSK identity {2}", m_interfaceIndex, localIPAddress, m_pskIdentity);

            m_currentInitializationStep++;
            SendProgressMessage(Resources.SplashStatusDiscovering);
            m_uploadManager = new FirmwareUploadManager(m_factory, (uint)m_interfaceIndex, localIPAddress, m_pskIdentity, m_deviceNames, m_modelIds);
            m_uploadManager.DevicesChanged += OnDevicesChanged;
            m_uploadManager.UploadStatus += OnUploadStatus;
            m_uploadManager.UploadProgress += OnUploadProgress;
            m_uploadManager.UploadsFinished += OnUploadsFinished;
            // Discovery starts only after all four handlers are attached, so no early
            // DevicesChanged or status event goes unhandled.
            m_uploadManager.StartDiscovery();

            // The last used file is reloaded only if it still exists; a file that exists but
            // cannot be read leads to the warning box in LoadFirmwareFile.
            if (!string.IsNullOrEmpty(settings.FirmwareFileName) && File.Exists(settings.FirmwareFileName))
            {
                LoadFirmwareFile(settings.FirmwareFileName);
            }

            // An empty message is sent without the step counter, which clears the splash status
            // text.
            SendProgressMessage(string.Empty);
            return true;
        }

        /// <summary>
        /// The first IPv4 address of the adapter with the given index (the TFTP server binds to it)
        /// </summary>
        private static IPAddress GetLocalIPAddress(int interfaceIndex)
        {
            // Returns the first IPv4 address of the adapter whose IPv4 index matches, so an IPv6
            // entry listed before it is skipped; null when no adapter matches or the match has no
            // IPv4 address.
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPInterfaceProperties properties = networkInterface.GetIPProperties();
                // Adapters without IPv4 support are skipped, so their properties are never asked
                // for an IPv4 index.
                IPv4InterfaceProperties ipv4Properties = networkInterface.Supports(NetworkInterfaceComponent.IPv4) ? properties.GetIPv4Properties() : null;
                if (ipv4Properties != null && ipv4Properties.Index == interfaceIndex)
                {
                    foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                    {
                        if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return address.Address;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Initialize the host interfaces, the local OCA device with its network object and the
        /// command handler, as the other OMNEO tools do.
        /// </summary>
        private void InitializeCommunication(int nicIndex)
        {
            // The host interface configuration is read from the ini file in the user data folder.
            OcfHostInterfaceWindowsFactory ocaHostInterfaceFactory = new OcfHostInterfaceWindowsFactory(null, Path.Combine(GuiConstants.UserDataFolder, UserSettings.CONFIG_FILE_NAME));
            OcfHostInterface.Instance.Initialize(ocaHostInterfaceFactory, 0, 0, 0, 0);
            // The flags combine, so both warnings and info messages reach OnLogMessage.
            OcfHostInterface.SetLogLevel(Oca.HostInterface.Interfaces.LogLevel.Warning | Oca.HostInterface.Interfaces.LogLevel.Info);

            Ocp1HostInterfaceWindowsFactory ocp1HostInterfaceFactory = new Ocp1HostInterfaceWindowsFactory();
            // The OCP.1 host interface is limited to the IPv4 control network.
            Ocp1HostInterface.Instance.Initialize(ocp1HostInterfaceFactory, 0, 0, 0, SupportedIpControlNetwork.IPv4);

            OmneoHostInterfaceWindowsFactory omneoHostInterfaceFactory = new OmneoHostInterfaceWindowsFactory();
            OmneoHostInterface.Instance.Initialize(omneoHostInterfaceFactory, (uint)nicIndex, 0);

            // The devices' factory default key under its identity, as the other OMNEO tools set it
            byte[] psk = OcfHostInterface.Instance.GetPsk(OmneoHostInterface.DefaultPskIdentity);
            // Any key already stored under the identity is removed first, so afterwards the
            // identity holds the factory default key.
            if (psk != null)
            {
                OcfHostInterface.Instance.RemovePsk(OmneoHostInterface.DefaultPskIdentity, psk);
            }
            OcfHostInterface.Instance.AddPsk(OmneoHostInterface.DefaultPskIdentity, OmneoHostInterface.GetFactoryDefaultPsk());

            OcaBuilder builder = new OcaDeviceBuilder();
            // The local device objects are built before the network object is added to the root
            // block.
            m_director = new OcaDirector(builder, (OcaUint16)0, (OcaBoolean)false, (OcaBoolean)false);
            m_director.ConstructObjects();

            List<Ocp1NetworkSystemInterfaceID> systemInterface = new List<Ocp1NetworkSystemInterfaceID>();
            systemInterface.Add(new Ocp1NetworkSystemInterfaceID((OcaUint32)(uint)nicIndex));
            List<OmneoDeviceType> omneoDeviceTypes = new List<OmneoDeviceType>();
            omneoDeviceTypes.Add(OmneoDeviceType.Node);
            // The network object is bound to the chosen adapter only and handles OMNEO devices of
            // type Node.
            m_network = new OmneoOcp1Network(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, (OcaBoolean)false, systemInterface, new List<string>(), (OcaBoolean)false, omneoDeviceTypes);
            OcaBlock.RootBlock.AddObject(m_network);
            if (!(bool)m_network.Initialize((OcaUint16)0, (OcaUint16)0, (OcaUint16)0, (OcaUint32)4096))
            {
                m_network.Startup();
            }
            OcaCommandHandlerController.Instance.Initialize((OcaUint32)MESSAGE_BUFFER_SIZE);
        }

        /// <summary>
        /// Example: step 2 with the text for the adapter step yields "Selecting the network adapter
        /// (2/4)"; a null or blank text becomes an empty string without a counter.
        /// </summary>
        private void SendProgressMessage(string message)
        {
            if (ProgressMessageEvent != null)
            {
                string formattedMessage = string.IsNullOrWhiteSpace(message) ? string.Empty :
                    string.Format(CultureInfo.CurrentCulture, "{0} ({1}/{2})", message, m_currentInitializationStep, NUMBER_OF_INITIALIZATION_STEPS);
                ProgressMessageEvent(this, new ProgressMessageEventArgs(formattedMessage));
            }
        }

        #region Firmware file

        /// <summary>
        /// Cancelling the dialog leaves the current firmware file and list unchanged; the dialog is
        /// disposed either way.
        /// </summary>
        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Resources.FirmwareFileFilter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    LoadFirmwareFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Read a firmware file and show its versions next to the devices' versions
        /// </summary>
        public bool LoadFirmwareFile(string fileName)
        {
            // Only I/O, invalid-data and access errors are caught; any other exception from
            // loading goes to the caller.
            try
            {
                m_firmwareFile = FirmwareImageFile.Load(fileName);
                m_tbFirmwareFile.Text = fileName;
                // Kept in the in-memory settings and written when the form closes, which lets the
                // next start reload the file.
                m_guiSettingsAccess.Settings.FirmwareFileName = fileName;
                OcfHostInterface.LogInfo("Firmware file {0}: version {1}, {2} component(s)", fileName, m_firmwareFile.Header.Version, m_firmwareFile.Images.Count);
                UpdateComponentList();
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is UnauthorizedAccessException)
            {
                // The previous file is dropped as well, so the list shows no new versions from an
                // earlier file after a failed load.
                m_firmwareFile = null;
                m_tbFirmwareFile.Text = string.Empty;
                UpdateComponentList();
                FirmwareUploadFactory.ShowMessageBox(this, string.Format(CultureInfo.CurrentCulture, Resources.FirmwareFileInvalid, fileName, ex.Message), MessageBoxIcon.Warning);
                return false;
            }
        }

        private FirmwareImage GetImage(ushort component)
        {
            // If the file holds several images for one component, only the first is used.
            return m_firmwareFile == null ? null : m_firmwareFile.Images.FirstOrDefault(image => image.Header.Component == component);
        }

        #endregion

        #region Device and component list

        private void OnDevicesChanged(object sender, EventArgs e)
        {
            // Before the handle exists BeginInvoke cannot be used, so the update is skipped;
            // OnShown catches up.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(UpdateComponentList));
            }
        }

        /// <summary>
        /// Example: host "dev1" and component 3 give "dev1|3"; OnUploadClick reads the component
        /// back from the text after the last '|'.
        /// </summary>
        private static string GetRowKey(string hostName, ushort component)
        {
            return hostName + "|" + component.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One row per component of each device: current version, new version from the file.
        /// Rows are kept (with their check, status and progress) and updated in place.
        /// </summary>
        private void UpdateComponentList()
        {
            if (m_uploadManager == null)
            {
                return;
            }
            // BeginUpdate and EndUpdate batch the row changes into one redraw.
            m_lvComponents.BeginUpdate();
            HashSet<string> keys = new HashSet<string>();
            foreach (FirmwareUploadDevice device in m_uploadManager.Devices)
            {
                foreach (KeyValuePair<ushort, string> componentVersion in device.ComponentVersions)
                {
                    string key = GetRowKey(device.HostName, componentVersion.Key);
                    keys.Add(key);
                    // Looks the row up by its Name; null when the key is new.
                    ListViewItem item = m_lvComponents.Items[key];
                    if (item == null)
                    {
                        // Seven empty sub-items, one per column, so SubItems[0] to SubItems[6] can
                        // be indexed right away.
                        item = new ListViewItem(new string[7]);
                        item.Name = key;
                        // The Tag is set only when the row is created; OnUploadClick and ShowLog
                        // read the device from it.
                        item.Tag = device;
                        m_lvComponents.Items.Add(item);
                    }
                    FirmwareImage image = GetImage(componentVersion.Key);
                    item.SubItems[0].Text = device.Name;
                    item.SubItems[1].Text = device.HostIpAddress;
                    // Component numbers not defined in OcpComponent are shown as OmneoComponent
                    // names; a number defined in neither enum prints as the number itself.
                    item.SubItems[2].Text = Enum.IsDefined(typeof(OcpComponent), componentVersion.Key) ? ((OcpComponent)componentVersion.Key).ToString() : ((OmneoComponent)componentVersion.Key).ToString();
                    item.SubItems[3].Text = componentVersion.Value;
                    item.SubItems[4].Text = image != null ? image.Header.Version : string.Empty;
                    // Offline devices keep their rows, greyed out.
                    item.ForeColor = device.Online ? SystemColors.WindowText : SystemColors.GrayText;
                }
            }
            // The rows are copied to a list first so rows can be removed while looping; a row
            // whose key was not seen in this pass belongs to a vanished device or component.
            foreach (ListViewItem item in m_lvComponents.Items.Cast<ListViewItem>().ToList())
            {
                if (!keys.Contains(item.Name))
                {
                    m_lvComponents.Items.Remove(item);
                }
            }
            m_lvComponents.EndUpdate();
        }

        /// <summary>
        /// Whether a component is to be uploaded: the row is checked and the file holds an image
        /// for it; outside advanced mode only when the image's version differs from the device's.
        /// </summary>
        public static bool IsUploadWanted(bool isChecked, bool advancedMode, string currentVersion, string newVersion)
        {
            // Examples: unchecked gives false; "1.2.3" against "1.2.3" outside advanced mode gives
            // false, against "1.3.0" true; "1.2" against "1.2.0" also counts as different, since
            // Version compares the missing build part as unequal; an unparsable current version
            // such as an empty one, or advanced mode, gives true.
            if (!isChecked || string.IsNullOrEmpty(newVersion))
            {
                return false;
            }
            Version current;
            Version available;
            if (!advancedMode && Version.TryParse(currentVersion, out current) && Version.TryParse(newVersion, out available))
            {
                return current != available;
            }
            return true;
        }

        private void OnUploadClick(object sender, EventArgs e)
        {
            // Rows of the same device share one image list, so each device gets a single job
            // holding all its wanted components.
            Dictionary<FirmwareUploadDevice, IList<FirmwareImage>> jobs = new Dictionary<FirmwareUploadDevice, IList<FirmwareImage>>();
            foreach (ListViewItem item in m_lvComponents.Items)
            {
                FirmwareUploadDevice device = (FirmwareUploadDevice)item.Tag;
                ushort component = ushort.Parse(item.Name.Substring(item.Name.LastIndexOf('|') + 1), CultureInfo.InvariantCulture);
                FirmwareImage image = GetImage(component);
                if (image != null && IsUploadWanted(item.Checked, m_advancedMode, item.SubItems[3].Text, image.Header.Version))
                {
                    IList<FirmwareImage> images;
                    if (!jobs.TryGetValue(device, out images))
                    {
                        images = new List<FirmwareImage>();
                        jobs.Add(device, images);
                    }
                    images.Add(image);
                    // Only rows that go into a job are marked Waiting with cleared progress; other
                    // rows keep their last status.
                    item.SubItems[5].Text = Resources.StatusWaiting;
                    item.SubItems[6].Text = string.Empty;
                }
            }

            // When no row qualifies, the buttons stay enabled and only a message is shown.
            if (jobs.Count == 0)
            {
                FirmwareUploadFactory.ShowMessageBox(this, Resources.NoDevicesSelected, MessageBoxIcon.Information);
                return;
            }

            // Both buttons stay disabled until OnUploadsFinished, so no second upload starts and
            // the file cannot change mid-upload.
            m_btnUpload.Enabled = false;
            m_btnBrowse.Enabled = false;
            m_uploadManager.StartUpload(m_firmwareFile, jobs);
        }

        private void OnUploadStatus(object sender, UploadEventArgs e)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            BeginInvoke(new MethodInvoker(() =>
            {
                // The key is built from the event's host or address; an event whose value matches
                // no row's host name finds no row and is ignored.
                ListViewItem item = m_lvComponents.Items[GetRowKey(e.HostOrIpAddress, (ushort)e.Component)];
                if (item != null)
                {
                    // Any status other than InProgress or Finished is shown as Failed.
                    switch (e.Status)
                    {
                        case FirmwareUploadStatus.InProgress:
                            item.SubItems[5].Text = Resources.StatusUploading;
                            break;
                        case FirmwareUploadStatus.Finished:
                            item.SubItems[5].Text = Resources.StatusFinished;
                            break;
                        default:
                            item.SubItems[5].Text = Resources.StatusFailed;
                            break;
                    }
                }
            }));
        }

        private void OnUploadProgress(object sender, ProgressEventArgs e)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            BeginInvoke(new MethodInvoker(() =>
            {
                ListViewItem item = m_lvComponents.Items[GetRowKey(e.HostOrIpAddress, (ushort)e.Component)];
                if (item != null)
                {
                    // Progress is capped at 100 and rounded to whole percent, so 42.6 shows as
                    // "43%".
                    item.SubItems[6].Text = string.Format(CultureInfo.CurrentCulture, "{0:0}%", Math.Min(100.0, e.Progress));
                }
            }));
        }

        private void OnUploadsFinished(object sender, EventArgs e)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            BeginInvoke(new MethodInvoker(() =>
            {
                m_btnUpload.Enabled = true;
                m_btnBrowse.Enabled = true;
            }));
        }

        #endregion

        #region Log

        private void OnLogMessage(object sender, LogMessageEventArgs e)
        {
            // The line gets the local time of arrival and is built outside the lock to keep the
            // lock short.
            string line = string.Format(CultureInfo.CurrentCulture, "{0:HH:mm:ss} {1}", DateTime.Now, e.Message);
            lock (m_logLines)
            {
                m_logLines.Add(line);
            }
            if (IsHandleCreated)
            {
                // Each message refilters the whole buffer in ShowLog on the UI thread.
                BeginInvoke(new MethodInvoker(ShowLog));
            }
        }

        /// <summary>
        /// Device and log events dropped while no handle existed are caught up here by rebuilding
        /// the list and the log.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Devices read before the window had a handle are shown now
            UpdateComponentList();
            ShowLog();
        }

        private void OnComponentSelectionChanged(object sender, EventArgs e)
        {
            ShowLog();
        }

        /// <summary>
        /// Show the log of the selected device (lines naming its host), or the whole log
        /// </summary>
        private void ShowLog()
        {
            // MultiSelect is off, so at most one row is selected; with none, device is null and
            // every line is shown.
            FirmwareUploadDevice device = m_lvComponents.SelectedItems.Count > 0 ? (FirmwareUploadDevice)m_lvComponents.SelectedItems[0].Tag : null;
            string[] lines;
            lock (m_logLines)
            {
                // Matching is a case-insensitive substring search for the host name, so lines
                // naming the device only by address are left out.
                lines = m_logLines.Where(line => device == null || line.IndexOf(device.HostName, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
            }
            m_tbLog.Lines = lines;
            // Moves the caret to the end so the newest line is in view.
            m_tbLog.SelectionStart = m_tbLog.TextLength;
            m_tbLog.ScrollToCaret();
        }

        #endregion

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds are saved only in the normal state, so a maximized or minimized window keeps
            // the bounds stored earlier.
            if (WindowState == FormWindowState.Normal)
            {
                m_guiSettingsAccess.Settings.WindowLocation = Location;
                m_guiSettingsAccess.Settings.WindowSize = Size;
            }
            // Writes all settings, including the firmware file name set in LoadFirmwareFile.
            m_guiSettingsAccess.Store();
            // Detaches from the host interface instance so no more log lines are buffered or
            // marshalled to the closing window.
            OcfHostInterface.Instance.LogMessage -= OnLogMessage;
        }
    }
}
