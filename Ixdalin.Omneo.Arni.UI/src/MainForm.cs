/*
 * Runs the main window of a tool that builds, opens, saves and edits a network configuration of
 * devices and shows each device's live connection state in a list. InitializeForm must run before
 * the form is used: it builds the controls, starts the OCF, OCP.1 and host-interface stacks,
 * creates the OCA network object and the device controller, and can load a .nc file. OnFormClosed
 * tears these down in the reverse order. Connection events from the controller can arrive off the
 * UI thread; they update ArniDeviceState entries in m_lbDevices through ReplaceDevicestate.
 * Selecting an entry loads its stored ArniConfiguration into the configuration control, and
 * applied edits are uploaded to the devices, stored in m_configuration and mark it as needing a
 * save.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Ixdalin.Omneo.Arni.UI.Dialogs;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.DataTypes;
using System.Net.NetworkInformation;
using Ixdalin.Omneo.Gui;
using Ixdalin.Omneo.Gui.Wizard;
using System.IO;
using Ixdalin.Omneo.Arni.UI.Controls;
using Ixdalin.Omneo.Arni.UI.Properties;
using System.Reflection;
using System.Threading;
using Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard;
using Ixdalin.Omneo.Helpers;
using Oca.HostInterface.Interfaces;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.HostInterface.Windows;
using Oca.HostInterface.Windows;
using Oca.Occ.ControlClasses;
using Oca.Ocf;
using Oca.Ocp1;
using Oca.Occ;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.DataTypes.Framework;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Oca.Occ.DataTypes;
using System.Globalization;

namespace Ixdalin.Omneo.Arni.UI
{
    /// <summary>
    /// Main Form.
    /// </summary>
    public class MainForm : SplashScreenBaseMainForm
    {
        /// <summary>
        /// Matches the five increments of m_currentInitializationStep in InitializeForm, which
        /// starts at 1, so the splash text ends at step 6 of 6.
        /// </summary>
        private const uint NUMBER_OF_INITIALZATION_STEPS = 6; // Number of main steps in the initialization.
        /// <summary>
        /// Given to OcaCommandHandlerController.Initialize as its message buffer size; 5120 bytes
        /// is 5 KiB.
        /// </summary>
        private const uint MESSAGE_BUFFER_SIZE = 5120; // Size of the buffer in bytes for storing request and response messages.
        /// <summary>
        /// Combined with GuiConstants.UserDataFolder and passed to the OCF host interface factory
        /// as the location of its config file.
        /// </summary>
        private const string CONFIG_FILE_NAME = "ArniConfigurationToolHIConfig.ini";
        /// <summary>
        /// Created in InitializeForm once the log folder exists and null before that, which is why
        /// OnLogMessage and OnFormClosed test it before use.
        /// </summary>
        private FileLogger m_fileLogger;
        /// <summary>
        /// Used twice: as the last folder name of m_logLocation and as the file-name prefix passed
        /// to FileLogger.
        /// </summary>
        private const string OCA_LOG_PREFIX = "ArniConfigurationLog";
        /// <summary>
        /// Read by SendProgressMessage. InitializeForm sets it to 1 and raises it by one per phase,
        /// up to 6.
        /// </summary>
        private uint m_currentInitializationStep; // Current Initialization Step.

        /// <summary>
        /// Passed unchanged to OcfHostInterfaceWindowsFactory in InitializeForm as the entropy for
        /// encrypting user data.
        /// </summary>
        private static readonly byte[] ENTROPY = 
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 // placeholder
        };

        /// <summary>
        /// Built in OnFormLoad and disposed on closing. Until it exists, the paint handler draws
        /// nothing and the panel keeps its designer back colour.
        /// </summary>
        private LinearGradientBrush m_ixdalinBlueBrush = null;

        /// <summary>
        /// With DoNotVerify, GetFolderPath returns the path even when the folder is missing.
        /// InitializeForm creates the folder before the logger writes to it.
        /// </summary>
        private string m_logLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "Ixdalin",
            "OMNEO",
            OCA_LOG_PREFIX);

        /// <summary>
        /// Set by the constructor. Used to find the network interface, create the controller and
        /// the shared device object, and show messages during start-up.
        /// </summary>
        private IArniControllerFactory m_arniControllerFactory = null;
        /// <summary>
        /// Builds the OCA device objects in InitializeForm. OnFormClosed destroys them after the
        /// network object has left the root block.
        /// </summary>
        private OcaDirector m_director = null;
        /// <summary>
        /// The OCP.1 network object placed in OcaBlock.RootBlock. Its ObjectNumber ties the
        /// controller to it, and ExCloseConfig polls its pending connection count. OnFormClosed
        /// sets it to null after disposing it, so Dispose skips it.
        /// </summary>
        private OmneoOcp1Network m_network = null;
        /// <summary>
        /// Tracks registered device addresses and raises DeviceConnectionChanged for them. Every
        /// list entry this form adds is paired with a RegisterDevice call for the same address.
        /// </summary>
        private IArniController m_controller = null;
        /// <summary>
        /// One device object shared by the wizards, restore, reset and close. It is connected to
        /// one address at a time, so ExecuteRestoreConfig disconnects before moving on to the next
        /// device.
        /// </summary>
        private IArniDevice m_arniDevice = null;
        /// <summary>
        /// Null means no configuration is open, and UpdateGUI then disables Save, Save As, Replace
        /// and Add. Handlers that act on a list entry use it without a null test; every path that
        /// adds entries sets it first.
        /// </summary>
        private ArniNetworkConfiguration m_configuration = null;
        /// <summary>
        /// Set by any change stored into m_configuration. Cleared by a successful save or by
        /// answering No to the save prompt. UpdateGUI shows it as a trailing asterisk in the title.
        /// </summary>
        private bool m_bConfigurationNeedsSaving = false;
        /// <summary>
        /// When null or empty, SaveConfiguration goes to Save As. A restored configuration starts
        /// with null, so its first save asks for a name.
        /// </summary>
        private string m_configurationFileName = null;
        /// <summary>
        /// The entry whose settings were last loaded into the configuration control.
        /// OnDevicesSelectedIndexChanged compares the new selection with it to decide whether to
        /// offer unapplied edits, and restores it when the user cancels.
        /// </summary>
        private ArniDeviceState m_selectedDeviceState = null;
        /// <summary>
        /// Created only by the parameterized constructor, from the assembly passed in.
        /// </summary>
        private AboutBox m_aboutBox = null;
        /// <summary>
        /// Created with the form and kept hidden until the View menu shows it. It receives the Info
        /// and Warning messages from OnLogMessage.
        /// </summary>
        private LoggingWindow m_logging = new LoggingWindow();
        /// <summary>
        /// Loaded in InitializeForm. The size and location handler writes the window geometry into
        /// it, and it is stored on closing together with the splitter position.
        /// </summary>
        private UserSettings m_userSettings = null;
        /// <summary>
        /// Non-null only while the add-device wait loop runs, so connection events can refresh its
        /// list of connected devices.
        /// </summary>
        private WaitForArnisForm m_waitingForm = null;
        /// <summary>
        /// Guards every read and write of m_lbDevices.Items. The lookup helpers take it too; a C#
        /// lock is re-entrant on the same thread, so they can be called while it is already held.
        /// </summary>
        private object m_locker = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class.
        /// </summary>
        public MainForm()
        {
            // Builds the designer controls only; it sets no factory, about box or file name.
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see href="MainForm"/> class.
        /// </summary>
        public MainForm(IArniControllerFactory factory, Assembly assemblyInfo, string fileName)
            : base()
        {
            // Does not build the controls. InitializeForm calls InitializeComponent, so it must
            // run before the form is shown or any control handler fires.
            m_aboutBox = new AboutBox(Resources.ToolName, assemblyInfo);
            m_arniControllerFactory = factory;
            this.Text = Resources.ToolName;
            // A file name is kept only if it ends in .nc, in any letter case. For example,
            // "site.NC" is kept, while "site.txt" or an empty string leaves
            // m_configurationFileName null and no file is loaded at start.
            if (!string.IsNullOrEmpty(fileName) &&
                fileName.EndsWith(".nc", StringComparison.OrdinalIgnoreCase))
            {
                m_configurationFileName = fileName;
            }

        }

        /// <summary>
        /// Handles progress message events.
        /// </summary>
        public override event EventHandler<ProgressMessageEventArgs> ProgressMessageEvent;

        /// <summary>
        /// Runs start-up in six numbered phases, each announced through SendProgressMessage:
        /// controls and settings, network interface, protocol stacks and network object,
        /// controller, optional configuration file, and a final GUI refresh. The order matters:
        /// OCF, OCP.1 and the host interface are initialised before the PSK is set and the network
        /// object is built, and the controller is created from the network's object number. It
        /// returns true once it reaches the end; a failing call shows up as an exception, not as
        /// false.
        /// </summary>
        public override bool InitializeForm()
        {
            bool success = false;
            // Start at the first initialization step.
            m_currentInitializationStep = 1;

            this.SendProgressMessage(Resources.SplashStatusInitializingWindows);
            // Creates every control and wires the designer event handlers. Nothing below that
            // touches a control may move above this call.
            this.InitializeComponent();

            // FileLogger is given this folder, so it is created first if it is missing.
            if (!Directory.Exists(m_logLocation))
            {
                Directory.CreateDirectory(m_logLocation);
            }
            m_fileLogger = new FileLogger(m_logLocation, OCA_LOG_PREFIX);
            try
            {
                Assembly assemblyInfo = Assembly.GetExecutingAssembly();
                // get entry in version resource
                FileVersionInfo fileVersionInfo =
                    FileVersionInfo.GetVersionInfo(assemblyInfo.Location);
                // Writes the file version as the first line of the new log. If the assembly file
                // cannot be found, only this line is skipped.
                m_fileLogger.AddLogMessage(string.Format(CultureInfo.InvariantCulture, "ARNI Configuration Tool v{0}",
                    fileVersionInfo.FileVersion));
            }
            catch (FileNotFoundException) { }

            // The IP address and host name fields are read-only in this form, although the
            // designer leaves them writable.
            this.m_arniConfigurationControl.IPAddressesReadOnly = true;
            this.m_arniConfigurationControl.HostNameReadOnly = true;
            this.m_pbIxdalinLogo.Image = Resources.LogoSmall;
            this.Text = Resources.ToolName;
            m_userSettings = UserSettings.Load();
            // The saved size and location are applied only if the whole window lies strictly
            // inside the virtual screen; otherwise the designer's default position stays. The
            // window state and splitter distance are applied either way.
            if (SizeAndLocationValid(m_userSettings.WindowLocation, m_userSettings.WindowSize))
            {
                this.Size = m_userSettings.WindowSize;
                this.StartPosition = FormStartPosition.Manual;
                this.Location = m_userSettings.WindowLocation;
            }
            this.WindowState = m_userSettings.WindowState;
            this.m_splContainer.SplitterDistance = m_userSettings.SplitterDistance;

            // Attached after the saved values are applied, so applying them is not itself written
            // back into the settings.
            this.SizeChanged += this.OnWindowSizeLocationChanged;
            this.LocationChanged += this.OnWindowSizeLocationChanged;

            // From here on, every OCF log message reaches OnLogMessage. OnFormClosing removes the
            // subscription.
            OcfHostInterface.Instance.LogMessage += this.OnLogMessage;

            // Show followed by Hide creates the logging window once while leaving it hidden; it
            // reappears through the View menu.
            this.m_logging.Show();
            this.m_logging.Hide();

            // Go to the next initialization step.
            m_currentInitializationStep++;
            this.SendProgressMessage(Resources.SplashStatusInitializingNIC);

            string interfaceName = string.Empty;
            string subnetMask = string.Empty;
            UnicastIPAddressInformationCollection unicastIPAddresses = null;
            // The returned index selects the network card for both the OCP.1 system interface and
            // the host interface below.
            int nicIndex = m_arniControllerFactory.GetNetworkInterfaceIndex(out interfaceName, out subnetMask, out unicastIPAddresses);

            // Nothing later resets it, so the method returns true whenever it runs to the end.
            success = true;

            // Go to the next initialization step.
            m_currentInitializationStep++;
            this.SendProgressMessage(Resources.SplashStatusInitializingCommunication);

            // Initialize OCF.
            OcfHostInterfaceWindowsFactory ocaHostInterfaceFactory =
                new OcfHostInterfaceWindowsFactory(
                Assembly.GetEntryAssembly(), // The assembly of the application
                OmneoModel.CreateIxdalinModelGUID(OmneoModel.ArniConifgurationToolModelId).ToUint64(), // The GUID of the manufacturer would normally be put here.
                null, // The preselected host interface.
                ENTROPY, // The entropy to use for the user data encryption.
                Path.Combine(GuiConstants.UserDataFolder, CONFIG_FILE_NAME)); // The location of the configfile

            // OCF is initialised first; the PSK calls further down go through it.
            OcfHostInterface.Instance.Initialize(ocaHostInterfaceFactory, 0, 0, 0, 0);
            // LogLevel values are combined as flags, so both Warning and Info are enabled.
            // OnLogMessage writes every message it receives to the file and shows only these two
            // levels in the window.
            OcfHostInterface.SetLogLevel(Oca.HostInterface.Interfaces.LogLevel.Warning | Oca.HostInterface.Interfaces.LogLevel.Info);

            // Initialize OCP.1.
            Ocp1HostInterfaceWindowsFactory ocp1HostInterfaceFactory = new Ocp1HostInterfaceWindowsFactory();
            // OCP.1 is limited to IPv4 control networks.
            Ocp1HostInterface.Instance.Initialize(ocp1HostInterfaceFactory, 0, 0, 0, SupportedIpControlNetwork.IPv4);

            // Initialize OH.
            OmneoHostInterfaceWindowsFactory omneoHostInterfaceFactory = new OmneoHostInterfaceWindowsFactory();
            // Binds the host interface to the card index found in phase two.
            OmneoHostInterface.Instance.Initialize(omneoHostInterfaceFactory, (uint)nicIndex, 0);

            // Set the default pre-shared key
            byte[] psk = OcfHostInterface.Instance.GetPsk(OmneoHostInterface.DefaultPskIdentity);
            // Any key already stored for the default identity is removed first, so afterwards that
            // identity holds only the factory default key.
            if (psk != null)
            {
                OcfHostInterface.Instance.RemovePsk(OmneoHostInterface.DefaultPskIdentity, psk);
            }
            OcfHostInterface.Instance.AddPsk(OmneoHostInterface.DefaultPskIdentity, OmneoHostInterface.GetFactoryDefaultPsk());

            // Construct OCA device.
            OcaBuilder builder = new OcaDeviceBuilder();
            // The arguments request all user-defined methods and no properties or events.
            // ConstructObjects then builds the objects the builder describes.
            m_director = new OcaDirector(builder,
                (OcaUint16)0, // all user defined methods are requested
                (OcaBoolean)false, // no properties
                (OcaBoolean)false); // no events

            m_director.ConstructObjects();
  
            // create connection interfaces
            List<string> arniList = new List<string>();
            List<Ocp1NetworkSystemInterfaceID> systemInterface = new List<Ocp1NetworkSystemInterfaceID>();
            List<OmneoDeviceType> omneoDeviceTypes = new List<OmneoDeviceType>();
            omneoDeviceTypes.Add(OmneoDeviceType.Node);
            systemInterface.Add(new Ocp1NetworkSystemInterfaceID((OcaUint32)(uint)nicIndex));
            // The system interface list holds a single entry for the chosen card, and the network
            // is given only the Node device type. arniList starts empty.
            m_network = new OmneoOcp1Network((OcaONo)9500, (OcaBoolean)true, systemInterface, arniList, (OcaBoolean)false, omneoDeviceTypes);

            // Added to the root block before Initialize. OnFormClosed removes it by object number
            // after Shutdown and Teardown.
            OcaBlock.RootBlock.AddObject(m_network);
            if (!(bool)m_network.Initialize((OcaUint16)0,
                (OcaUint16)0, (OcaUint16)0, (OcaUint32)4096))
            {
                m_network.Startup();
            }
            // Sized with MESSAGE_BUFFER_SIZE. OnFormClosed shuts this handler down before it shuts
            // down the network.
            OcaCommandHandlerController.Instance.Initialize((OcaUint32)MESSAGE_BUFFER_SIZE);

            // Go to the next initialization step.
            m_currentInitializationStep++;
            this.SendProgressMessage(Resources.SplashStatusInitializingArniConfiguration);

            // The controller is tied to this network object's number, and the devices registered
            // later are reached through it.
            m_controller = m_arniControllerFactory.CreateArniController(m_network.ObjectNumber);
            // Subscribed before the devices of a command-line file are registered below.
            m_controller.DeviceConnectionChanged += this.OnDeviceConnectionChanged;

            m_arniDevice = m_arniControllerFactory.CreateArniDevice();

            m_currentInitializationStep++;
            // Only a name accepted by the constructor is loaded here. When the load succeeds,
            // OnFormLoad finds m_configuration set and skips its own load.
            if (!string.IsNullOrEmpty(m_configurationFileName))
            {
                this.SendProgressMessage(string.Format(CultureInfo.CurrentCulture,Resources.SplashStatusLoadConfiguration, 
                    m_configurationFileName));
                m_configuration = ArniNetworkConfiguration.Load(m_configurationFileName);
                if (null != m_configuration)
                {
                    // The control's single-subnet mode is the inverse of the file's MultipleSubnet
                    // flag.
                    m_arniConfigurationControl.SingleSubnet = !m_configuration.MultipleSubnet;
                    foreach (ArniDeviceState ids in m_configuration.DeviceStates())
                    {
                        // The entry is added before its address is registered, both under the
                        // lock. A connection handler looking up the address waits for the lock, so
                        // it cannot find a registered address without its entry.
                        lock (m_locker)
                        {
                            m_lbDevices.Items.Add(ids);
                            m_controller.RegisterDevice(ids.IPAddress);
                        }
                    }
                    // A freshly loaded file matches what is on disk, so nothing needs saving.
                    m_bConfigurationNeedsSaving = false;
                }
                else
                {
                    // The failure is reported through the factory, and start-up continues with no
                    // configuration open.
                    m_arniControllerFactory.ShowMessage(Resources.ReadConfigFailed, MessageBoxIcon.Exclamation);
                }
            }
            
            m_currentInitializationStep++;
            this.SendProgressMessage(Resources.SplashStatusRefreshGUI);
            // Brings the menus, buttons and title in line with whether a file was loaded.
            this.UpdateGUI();

            // An empty message makes SendProgressMessage raise an empty text, which clears the
            // splash status.
            this.SendProgressMessage(string.Empty);
            return success;
        }

        /// <summary>
        /// Sends a progress message.
        /// </summary>
        /// <param name="message">The message to send.</param>
        private void SendProgressMessage(string message)
        {
            // Formats the text with Resources.SplashStatusText, using the current step, the total
            // and the message; in phase three the arguments are 3, 6 and the text. A null, empty
            // or whitespace message is sent as an empty string. With no subscribers, nothing is
            // formatted.
            if (ProgressMessageEvent != null)
            {
                string formattedMessage = string.Empty;
                if (!String.IsNullOrWhiteSpace(message))
                {
                    formattedMessage = string.Format(CultureInfo.CurrentCulture, Resources.SplashStatusText, m_currentInitializationStep,
                        NUMBER_OF_INITIALZATION_STEPS,
                        message);
                }
                ProgressMessageEvent(this, new ProgressMessageEventArgs(formattedMessage));
            }
        }
        /// <summary>
        /// Handles the form's Load event.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Not used.</param>
        private void OnFormLoad(object sender, EventArgs e)
        {
            // A vertical gradient (90 degrees) from RGB 98,140,178 to 0,59,106, sized to the
            // panel's client area as it is at load time. The darker end equals the panel's
            // designer back colour.
            this.m_ixdalinBlueBrush = new LinearGradientBrush(
                this.panelIxdalinBlue.ClientRectangle,
                Color.FromArgb(98, 140, 178),
                Color.FromArgb(0, 59, 106),
                90f);

            // The command-line file is loaded and its devices registered by InitializeForm; it is
            // loaded here only if that did not happen.
            if (null == m_configuration && !string.IsNullOrEmpty(m_configurationFileName))
            {
                m_configuration = ArniNetworkConfiguration.Load(m_configurationFileName);
                if (null != m_configuration)
                {
                    this.m_arniConfigurationControl.SingleSubnet = !m_configuration.MultipleSubnet;
                    foreach (ArniDeviceState ids in m_configuration.DeviceStates())
                    {
                        lock (m_locker)
                        {
                            m_lbDevices.Items.Add(ids);
                            m_controller.RegisterDevice(ids.IPAddress);
                        }
                    }
                    m_bConfigurationNeedsSaving = false;
                }
                else
                {
                    // The form exists at this point, so the failure is shown with a MessageBox
                    // directly instead of through the factory.
                    MessageBox.Show(Resources.ReadConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            // Runs whether or not anything was loaded, so the menus match the state InitializeForm
            // left.
            this.UpdateGUI();
        }

        /// <summary>
        /// Handles the form's closing event.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">The form closing event data.</param>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Unapplied edits in the configuration control are settled before the save prompt, so
            // an edit that marks the configuration as changed is covered by the save question.
            // Cancel in either prompt keeps the form open.
            if (this.CheckApplyChanged())
            {
                if (this.CheckSaveFile())
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Detached before the devices are unregistered, so connection events raised
                    // during shutdown no longer reach this form.
                    m_controller.DeviceConnectionChanged -= this.OnDeviceConnectionChanged;
                    // Unregisters every listed device and disconnects the shared device behind a
                    // progress dialog, then empties the list and the configuration.
                    CloseConfiguration();

                    // OnWindowSizeLocationChanged already tracks the window geometry; only the
                    // splitter position is captured here before storing.
                    m_userSettings.SplitterDistance = this.m_splContainer.SplitterDistance;
                    m_userSettings.Store();
                    this.Cursor = Cursors.Default;
                    OcfHostInterface.Instance.LogMessage -= this.OnLogMessage;
                    this.m_logging.Hide();
                    this.m_logging.Teardown();
                    this.m_ixdalinBlueBrush.Dispose();
                }
                else
                {
                    e.Cancel = true; // stop application closure
                }
            }
            else
            {
                e.Cancel = true; // stop application closure
            }
        }

        /// <summary>
        /// Tears down in the reverse order of InitializeForm: controller and shared device first,
        /// then the command handler, the network object and the director, and last the host
        /// interface, OCP.1 and OCF stacks. OnFormClosing has already unregistered the devices
        /// before this runs.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            m_controller.Dispose();
            m_arniDevice.Disconnect();
            m_arniDevice.Dispose();

            if (m_fileLogger != null)
            {
                m_fileLogger.Shutdown();
            }

            OcaCommandHandlerController.Instance.Shutdown();

            m_network.Shutdown();
            m_network.Teardown();
            // Removed from the root block after Shutdown and Teardown and before DestructObjects,
            // reversing the order of construction.
            OcaBlock.RootBlock.RemoveObject(m_network.ObjectNumber);
            m_director.DestructObjects();

            // Setting the field to null after disposal makes Dispose skip the network object.
            m_network.Dispose();
            m_network = null;

            OcaCommandHandlerController.Instance.Dispose();
            // The host interfaces end in the reverse of their start order: host interface, then
            // OCP.1, then OCF.
            OmneoHostInterface.Instance.Terminate();
            OmneoHostInterface.Instance.Dispose();
            Ocp1HostInterface.Instance.Terminate();
            Ocp1HostInterface.Instance.Dispose();
            OcfHostInterface.Instance.Terminate();
            OcfHostInterface.Instance.Dispose();
        }

        /// <summary>
        /// Fills the header panel with the gradient on every paint. Before OnFormLoad creates the
        /// brush, the panel shows its plain back colour.
        /// </summary>
        private void OnPanelIxdalinBluePaint(object sender, PaintEventArgs e)
        {
            if (this.m_ixdalinBlueBrush != null)
            {
                e.Graphics.FillRectangle(this.m_ixdalinBlueBrush, this.panelIxdalinBlue.ClientRectangle);
            }
        }

        /// <summary>
        /// Handles the log message event from OCF.
        /// </summary>
        /// <param name="sender">The event's sender.</param>
        /// <param name="e">Event data.</param>
        private void OnLogMessage(object sender, LogMessageEventArgs e)
        {
            // Every message goes to the file, whatever its level. The window shows only messages
            // whose level is exactly Info or Warning.
            if (m_fileLogger != null)
            {
                m_fileLogger.AddLogMessage(e.Message);
            }
            if (Oca.HostInterface.Interfaces.LogLevel.Info == e.LogLevel ||
                Oca.HostInterface.Interfaces.LogLevel.Warning == e.LogLevel)
            {
                if (m_logging != null)
                {
                    m_logging.LogMessage(e.Message);
                }
            }
        }

        /// <summary>
        /// Runs the new-configuration wizard with the network object number and the shared device
        /// object. This handler does not change m_configuration itself; UpdateGUI afterwards
        /// refreshes the menus and title.
        /// </summary>
        private void OnNewNetworkConfigurationTSMIClicked(object sender, EventArgs e)
        {

            using (NewNetworkConfigWizard wizardHandler = new NewNetworkConfigWizard(m_controller.NetworkONo, m_arniDevice))
            {
                using (WizardForm wizardForm = new WizardForm(this, wizardHandler))
                {
                    wizardForm.ShowDialog();
                }
            }
            this.UpdateGUI();

        }
        /// <summary>
        /// Shared by Save and Save As, with the sender choosing the path. Unapplied edits are
        /// settled first, and Cancel in that prompt skips the save.
        /// </summary>
        private void OnSaveConfigurationTSMIClicked(object sender, EventArgs e)
        {
            if (this.CheckApplyChanged())
            {
                if (sender == this.m_tsmiSave)
                {
                    this.SaveConfiguration();
                }
                else if (sender == this.m_tsmiSaveAs)
                {
                    this.SaveConfigurationAs();
                }
            }
            this.UpdateGUI();

        }

        /// <summary>
        /// Offers to save a changed configuration first. Cancelling the file dialog ends the loop
        /// without closing anything.
        /// </summary>
        private void OnOpenConfigurationTSMIClicked(object sender, EventArgs e)
        {
            if (this.CheckSaveFile())
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = Resources.NetworkConfigurationFiles;
                    bool bDone = false;
                    do
                    {
                        DialogResult response = ofd.ShowDialog();
                        if (DialogResult.OK == response)
                        {
                            // The current configuration is closed as soon as a file is picked. A
                            // file that fails to load therefore leaves nothing open, and the
                            // dialog is shown again.
                            this.CloseConfiguration();
                            m_configuration = ArniNetworkConfiguration.Load(ofd.FileName);
                            if (null != m_configuration)
                            {
                                this.m_arniConfigurationControl.SingleSubnet = !m_configuration.MultipleSubnet;
                                foreach (ArniDeviceState ids in m_configuration.DeviceStates())
                                {
                                    lock (m_locker)
                                    {
                                        m_lbDevices.Items.Add(ids);
                                        m_controller.RegisterDevice(ids.IPAddress);
                                    }
                                }
                                // The name is stored only after a successful load, so a later Save
                                // writes back to the opened file.
                                m_configurationFileName = ofd.FileName;
                                m_bConfigurationNeedsSaving = false;
                                bDone = true;
                            }
                            else
                            {
                                MessageBox.Show(Resources.ReadConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                bDone = false;
                            }
                        }
                        else
                        {
                            bDone = true;
                        }
                    } while (!bDone);
                }
            }
            this.UpdateGUI();
        }

        /// <summary>
        /// Cancel in the save prompt keeps the configuration open; Yes and No close it.
        /// </summary>
        private void OnCloseConfigurationTSMIClicked(object sender, EventArgs e)
        {
            if (this.CheckSaveFile())
            {
                this.CloseConfiguration();
            }
            this.UpdateGUI();
        }

        /// <summary>
        /// Asks for the address of one device and rebuilds the configuration from the devices it
        /// reports. A null result shows the error text and asks for an address again. A progress
        /// dialog closed with anything other than OK leaves no configuration open. Cancelling the
        /// address dialog ends the loop.
        /// </summary>
        private void OnRestoreFromARNIsTSMIClicked(object sender, EventArgs e)
        {
            if (this.CheckSaveFile())
            {
                bool done = false;
                using (RestoreNetworkForm rnf = new RestoreNetworkForm())
                {
                    do
                    {
                        if (DialogResult.OK == rnf.ShowDialog())
                        {
                            // The previous configuration is closed before the restore starts,
                            // whatever its outcome.
                            this.CloseConfiguration();

                            string ipaddress = rnf.IPAddress;

                            using (ProgressForm pf = new ProgressForm(Resources.ProgressRestoringConfiguration, Resources.ProgressRestoreRetrievingIPs, true,
                                this.ExecuteRestoreConfig,
                                new object[] { ipaddress }))
                            {
                                if (DialogResult.OK == pf.ShowDialog())
                                {
                                    if (null != pf.ReturnValue)
                                    {
                                        ArniNetworkConfiguration anc = pf.ReturnValue as ArniNetworkConfiguration;
                                        // Set before the devices are registered: their connection events compare
                                        // each device with it.
                                        m_configuration = anc;
                                        foreach (ArniDeviceState ids in anc.DeviceStates())
                                        {
                                            lock (m_locker)
                                            {
                                                m_lbDevices.Items.Add(ids);
                                                m_controller.RegisterDevice(ids.IPAddress);
                                            }
                                        }
                                        // The restored configuration has no file and is marked as
                                        // changed, so closing prompts to save and the first Save
                                        // goes through Save As.
                                        m_configurationFileName = null;
                                        m_bConfigurationNeedsSaving = true;
                                        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.ProgressRestored, m_configuration.DeviceCount), Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        done = true;
                                    }
                                    else
                                    {
                                        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, pf.ErrorText), Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        done = false;
                                    }
                                }
                                else
                                {
                                    // The old configuration was already closed above, so a
                                    // cancelled progress run leaves none open.
                                    m_configuration = null;
                                    m_configurationFileName = null;
                                    m_bConfigurationNeedsSaving = false;
                                    done = true;
                                }
                            }
                        }
                        else
                        {
                            done = true;
                        }
                    } while (!done);
                }
            }
            this.UpdateGUI();
        }

        /// <summary>
        /// Does nothing without an open configuration. The wizard receives a snapshot of the list
        /// taken under the lock, a clone of the configuration and the shared device object. This
        /// handler changes neither the list nor m_configuration afterwards.
        /// </summary>
        private void OnReplaceARNITSMIClicked(object sender, EventArgs e)
        {
            if (null != m_configuration)
            {
                Collection<ArniDeviceState> foundDevices = new Collection<ArniDeviceState>();
                lock (m_locker)
                {
                    foreach (ArniDeviceState thisDevice in m_lbDevices.Items)
                    {
                        foundDevices.Add(thisDevice);
                    }
                }

                using (ReplaceArniWizard wizardHandler = new ReplaceArniWizard(m_controller.NetworkONo, m_configuration.Clone(), m_arniDevice, foundDevices))
                {
                    using (WizardForm wizardForm = new WizardForm(this, wizardHandler))
                    {
                        wizardForm.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Runs ExecuteResetToDefault for the chosen address behind a progress dialog and shows the
        /// text it leaves in ReturnValue. The list and the open configuration are not touched.
        /// </summary>
        private void OnResetARNIToDefaultTSMIClicked(object sender, EventArgs e)
        {
            using (ResetArniForm raf = new ResetArniForm())
            {
                if (DialogResult.OK == raf.ShowDialog())
                {
                    using (ProgressForm pf = new ProgressForm(Resources.ArniResettingDot, string.Format(CultureInfo.CurrentCulture, Resources.ArniResetting, raf.IPAddress), false,
                        this.ExecuteResetToDefault,
                        new object[] { m_arniDevice, raf.IPAddress }))
                    {
                        pf.ShowDialog();
                        MessageBox.Show(pf.ReturnValue as string, Resources.ArniResettingDot, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Close goes through OnFormClosing, so the same apply and save prompts can cancel the
        /// exit.
        /// </summary>
        private void OnExitTSMIClicked(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reveals the logging window that was created hidden at start-up.
        /// </summary>
        private void OnViewLoggingTSMIClicked(object sender, EventArgs e)
        {
            this.m_logging.Show();
        }

        /// <summary>
        /// The about box is created once in the constructor and shown modally each time.
        /// </summary>
        private void OnAboutTSMIClicked(object sender, EventArgs e)
        {
            this.m_aboutBox.ShowDialog();
        }

        /// <summary>
        /// Returns a snapshot of the addresses whose entry is Connected or OutOfSync. For example,
        /// entries that are Connected, OutOfSync and Locked yield the first two addresses. The
        /// snapshot is taken under the lock because connection events replace entries.
        /// </summary>
        private Collection<string> ConnectedDevices()
        {
            Collection<string> connectedDevices = new Collection<string>();
            lock (m_locker)
            {
                foreach (ArniDeviceState ids in this.m_lbDevices.Items)
                {
                    if (ArniDeviceState.ConnectionState.Connected == ids.State ||
                        ArniDeviceState.ConnectionState.OutOfSync == ids.State)
                    {
                        connectedDevices.Add(ids.IPAddress);
                    }
                }
            }
            return connectedDevices;
        }

        private void OnAddDeviceButtonClicked(object sender, EventArgs e)
        {

            // Adding is allowed in a multiple-subnet configuration, or in a single-subnet one
            // whose first device has no redundancy. A single-subnet configuration whose first
            // device is redundant only gets the warning.
            if ((m_configuration.MultipleSubnet) ||
                (!m_configuration.Devices[0].RedundancyEnabled))
            {
                using (AddArniWizard wizardHandler = new AddArniWizard(m_controller.NetworkONo, m_configuration, m_arniDevice))
                {
                    using (WizardForm wizardForm = new WizardForm(this, wizardHandler))
                    {
                        if (DialogResult.OK == wizardForm.ShowDialog())
                        {
                            Collection<string> additionalConnections = new Collection<string>();

                            if (m_configuration.MultipleSubnet)
                            {
                                string ip = m_configuration.MasterARNI;
                                additionalConnections.Add(ip);

                                ip = m_configuration.RedundantMasterARNI;
                                if (!string.IsNullOrEmpty(ip))
                                {
                                    additionalConnections.Add(ip);
                                }
                            }

                            // Check to see if it is an enterprise secondary
                            if (null != wizardHandler.NewSecondary)
                            {
                                // An enterprise secondary replaces the list with every device and
                                // every redundancy peer; two devices, one of them redundant, give
                                // three addresses. A standard secondary adds only the IPAddress of
                                // its primary.
                                if (wizardHandler.NewSecondary.DeviceType == OmneoArniDeviceType.Enterprise)
                                {
                                    // Secondary change the master so disconnect all devices.
                                    additionalConnections.Clear();
                                    foreach (ArniConfiguration ac in m_configuration.Devices)
                                    {
                                        additionalConnections.Add(ac.IPAddress);
                                        if (ac.RedundancyEnabled)
                                        {
                                            additionalConnections.Add(ac.RedundancyPeerIP);
                                        }
                                    }
                                }
                                else
                                {
                                    // Add the secondary new primary to test for connectivity
                                    additionalConnections.Add(wizardHandler.NewSecondary.IPAddress);
                                }
                            }

                            using (WaitForArnisForm waitingForm = new WaitForArnisForm(additionalConnections))
                            {
                                // Seeded with the devices already connected.
                                // OnDeviceConnectionChanged refreshes it through m_waitingForm
                                // while the dialog is open.
                                waitingForm.ConnectedARNIs(this.ConnectedDevices());
                                m_waitingForm = waitingForm;
                                bool finished = true;
                                // The loop repeats only while finished is true. A successful wait
                                // sets it to false and ends the loop. After a failed wait, Yes
                                // shows the waiting form again and No ends the loop.
                                do
                                {
                                    if (DialogResult.OK == waitingForm.ShowDialog())
                                    {
                                        // add device to list and controller
                                        if (null != wizardHandler.NewDevice)
                                        {
                                            // The new device goes into the configuration, and each
                                            // of its states is listed and registered, so a
                                            // redundant pair gives two entries.
                                            m_configuration.AddArni(wizardHandler.NewDevice);
                                            lock (m_locker)
                                            {
                                                foreach (ArniDeviceState ids in ArniNetworkConfiguration.DeviceStates(wizardHandler.NewDevice))
                                                {
                                                    m_lbDevices.Items.Add(ids);
                                                    m_controller.RegisterDevice(ids.IPAddress);
                                                }
                                            }
                                        }
                                        else if (null != wizardHandler.NewSecondary)
                                        {
                                            // add a redundant device to an existing primary
                                            if (!m_configuration.SetConfiguration(wizardHandler.NewSecondary))
                                            {
                                                // A failure to store the secondary is only logged;
                                                // the steps below still use the wizard's
                                                // configuration.
                                                OcfHostInterface.LogError("Failed to add new redundant device {0} to configuration", wizardHandler.NewSecondary.RedundancyPeerIP);
                                            }

                                            // Master is now Secondary.
                                            if (wizardHandler.NewSecondary.DeviceType == OmneoArniDeviceType.Enterprise)
                                            {
                                                // Point all other devices to the new DNS parent.
                                                foreach (ArniConfiguration ac in m_configuration.Devices)
                                                {
                                                    // Every other configuration gets the new pair's
                                                    // shared address as its DNS parent and is written to
                                                    // its device, and also to its peer when redundant.
                                                    // Write failures are only logged.
                                                    if (!ac.IPAddress.Equals(wizardHandler.NewSecondary.IPAddress))
                                                    {
                                                        ac.DnsParentIpAddress = wizardHandler.NewSecondary.RedundancySharedIP;
                                                        if (!m_controller.WriteArniConfig(ac.IPAddress, ac))
                                                        {
                                                            OcfHostInterface.LogError("Failed to set new DnsParentAddress {0} on ARNI {1}", ac.DnsParentIpAddress, ac.IPAddress);
                                                        }
                                                        if (ac.RedundancyEnabled)
                                                        {
                                                            if (!m_controller.WriteArniConfig(ac.RedundancyPeerIP, ac.SecondaryDevice))
                                                            {
                                                                OcfHostInterface.LogError("Failed to set new DnsParentAddress {0} on ARNI {1}", ac.DnsParentIpAddress, ac.RedundancyPeerIP);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // For the pair, index 0 is the primary's new entry and
                                            // index 1 the new secondary's entry.
                                            Collection<ArniDeviceState> ads = ArniNetworkConfiguration.DeviceStates(wizardHandler.NewSecondary);

                                            // Find out if the primary is selected. If it is, start paging for the updated settings.
                                            if (null != m_lbDevices.SelectedItem)
                                            {
                                                // If the primary is selected and Connected, the
                                                // control is reloaded with the new pair settings
                                                // straight away.
                                                ArniDeviceState selectedIds = m_lbDevices.SelectedItem as ArniDeviceState;

                                                if (selectedIds.IPAddress == wizardHandler.NewSecondary.IPAddress &&
                                                    selectedIds.State == ArniDeviceState.ConnectionState.Connected)
                                                {
                                                    ArniConfiguration igmpServer = m_configuration.IgmpServer;
                                                    m_arniConfigurationControl.IgmpEnabled =
                                                        ((null == igmpServer) ||
                                                        igmpServer.IPAddress.Equals(selectedIds.IPAddress) ||
                                                        (igmpServer.RedundancyEnabled && igmpServer.RedundancyPeerIP.Equals(selectedIds.IPAddress)));
                                                    m_arniConfigurationControl.Primary = true;
                                                    m_arniConfigurationControl.Configuration = wizardHandler.NewSecondary;
                                                    m_arniConfigurationControl.Enabled = true;
                                                    m_btnApply.Enabled = true;
                                                }
                                                // Ensure that the primary is still connected.
                                                ads[0].State = selectedIds.State;
                                            }
                                            else
                                            {
                                                // With nothing selected, the primary's current list
                                                // entry supplies the state for the new entry.
                                                ArniDeviceState idsTemp = GetDeviceSettingsFromList(wizardHandler.NewSecondary.IPAddress);
                                                ads[0].State = idsTemp.State;
                                            }
                                            // The primary keeps its position in the list with the
                                            // updated entry; the secondary's entry is appended at
                                            // the end.
                                            this.ReplaceDevicestate(wizardHandler.NewSecondary.IPAddress, ads[0]);
                                            lock (m_locker)
                                            {
                                                m_lbDevices.Items.Add(ads[1]);
                                            }

                                            // Update connections.
                                            if (!this.UploadSettingsToArni(wizardHandler.NewSecondary))
                                            {
                                                OcfHostInterface.LogError("Failed to upload settings to primary ARNI {0}", wizardHandler.NewSecondary.IPAddress);
                                            }
                                            // The new settings are uploaded to the primary before
                                            // the peer's address is registered with the
                                            // controller.
                                            m_controller.RegisterDevice(wizardHandler.NewSecondary.RedundancyPeerIP);
                                        }
                                        // Both branches mark the configuration as changed; setting
                                        // finished to false ends the loop.
                                        m_bConfigurationNeedsSaving = true;
                                        this.UpdateGUI();
                                        finished = false;
                                    }
                                    else
                                    {
                                        if (DialogResult.Yes == MessageBox.Show(Resources.WaitingForARNIsFailed, Resources.ToolName,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                                        {
                                            finished = true;
                                        }
                                        else
                                        {
                                            finished = false;
                                        }
                                    }
                                } while (finished);
                                m_waitingForm = null;
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(Resources.AddDeviceWarning, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The confirmation defaults to No. m_selectedDeviceState is cleared before the entry
        /// leaves the list, so no handler treats the removed entry as the previous selection. The
        /// controller and configuration work then runs in ExecuteRemoveDevice.
        /// </summary>
        private void OnRemoveDeviceButtonClicked(object sender, EventArgs e)
        {
            ArniDeviceState ads = (m_lbDevices.SelectedItem as ArniDeviceState);
            if (null != ads)
            {
                if (DialogResult.Yes == MessageBox.Show(Resources.RemoveARNIWarning, Resources.ToolName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    m_selectedDeviceState = null;
                    lock (m_locker)
                    {
                        m_lbDevices.Items.Remove(ads);
                    }
                    using (ProgressForm pf = new ProgressForm(Resources.ToolName, Resources.ProgressRemovingArniFromConfiguration, false,
                        this.ExecuteRemoveDevice, new object[] { m_controller, m_configuration, ads }))
                    {
                        pf.ShowDialog();
                    }
                    m_bConfigurationNeedsSaving = true;
                    this.UpdateGUI();
                }
            }
        }

        /// <summary>
        /// Acts only on a selected, Connected entry whose inputs validate. It uploads in the order
        /// UpdateArniDeviceConfiguration chooses, refreshes the entry's host name, redraws it and
        /// stores the configuration. An upload failure is only logged, and the configuration is
        /// still stored.
        /// </summary>
        private void OnApplyButtonClicked(object sender, EventArgs e)
        {
            if (m_lbDevices.SelectedIndex >= 0)
            {
                ArniDeviceState ids = m_lbDevices.SelectedItem as ArniDeviceState;
                if (null != ids)
                {
                    if (ArniDeviceState.ConnectionState.Connected == ids.State)
                    {
                        if (m_arniConfigurationControl.ValidateInputs())
                        {
                            ArniConfiguration anc = m_arniConfigurationControl.Configuration;
                            this.UpdateArniDeviceConfiguration(ids.Primary, anc);
                            // A primary entry shows HostName; a secondary entry shows
                            // HostNameRedundant.
                            ids.HostName = ids.Primary ? m_arniConfigurationControl.Configuration.HostName : m_arniConfigurationControl.Configuration.HostNameRedundant;
                            ReplaceDevicestate(ids.IPAddress, ids);

                            if (m_configuration.SetConfiguration(anc))
                            {
                                m_bConfigurationNeedsSaving = true;
                            }
                            else
                            {
                                OcfHostInterface.LogError("Failed to upload configuration in configuration file for host {0}", anc.IPAddress);
                            }
                        }
                    }
                }
            }
            this.UpdateGUI();
        }

        /// <summary>
        /// Minimized states are ignored, so Minimized is never saved. While maximized, only the
        /// state is recorded, keeping the last normal size and location for the next start.
        /// </summary>
        private void OnWindowSizeLocationChanged(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                m_userSettings.WindowState = this.WindowState;
                if (this.WindowState != FormWindowState.Maximized)
                {
                    m_userSettings.WindowLocation = this.Location;
                    m_userSettings.WindowSize = this.Size;
                }
            }
        }

        /// <summary>
        /// Sets the list entry's state for a host whose connection changed; a live configuration
        /// that differs from the stored one makes it OutOfSync. It can run off the UI thread, so
        /// the list goes through ReplaceDevicestate and the panel through Invoke and BeginInvoke.
        /// An unknown host is only logged.
        /// </summary>
        private void OnDeviceConnectionChanged(object sender, ArniDeviceConnectionChangedEventArgs e)
        {
            // A null argument or empty host skips straight to the waiting form refresh at the end.
            if (null != e)
            {
                if (!string.IsNullOrEmpty(e.Host))
                {
                    ArniDeviceState ids = GetDeviceSettingsFromList(e.Host);
                    if (null != ids)
                    {
                        switch (e.Status)
                        {
                            case ArniStatus.OK:
                                {
                                    // Reads the device's live configuration to compare it with the
                                    // stored one.
                                    ArniConfiguration arniConfig = m_controller.ReadArniConfig(e.Host);

                                    // If no configuration is open or the read fails, an error is
                                    // logged and the entry keeps its previous state.
                                    if (null != m_configuration && null != arniConfig)
                                    {
                                        // configuration might need virtualHostId updated
                                        ArniConfiguration configConfig = m_configuration.GetConfiguration(e.Host);
                                        // A different virtual host id is pushed from the stored
                                        // configuration to the device through ConfigureCarp. The
                                        // device is then read again so the checks below see the
                                        // new value; that second read can return null, which the
                                        // next test handles.
                                        if (configConfig.VirtualHostId != arniConfig.VirtualHostId)
                                        {
                                            bool success = m_controller.ConfigureCarp(e.Host,
                                                arniConfig.RedundancyEnabled,
                                                configConfig.VirtualHostId,
                                                arniConfig.RedundancySharedIP);

                                            OcfHostInterface.LogInfo("Connected ARNI {0} virtualhostId set from {1} to {2}: {3}",
                                                e.Host, arniConfig.VirtualHostId, configConfig.VirtualHostId, success ? "success" : "failed");

                                            // we'll need the updated virtual host id
                                            arniConfig = m_controller.ReadArniConfig(e.Host);
                                        }
                                        if (null != arniConfig)
                                        {
                                            // The entry is failed when exactly one side is
                                            // Enterprise. For example, an Enterprise device with a
                                            // standard stored entry becomes Failed, while two
                                            // Enterprise sides go on to the full comparison.
                                            if ((((arniConfig.DeviceType == OmneoArniDeviceType.Enterprise) &&
                                                (configConfig.DeviceType != OmneoArniDeviceType.Enterprise)) ||
                                                ((arniConfig.DeviceType != OmneoArniDeviceType.Enterprise) &&
                                                (configConfig.DeviceType == OmneoArniDeviceType.Enterprise))))
                                            {
                                                // Fail the connection on a change from standard to enterprise and enterprise to standard
                                                ids.State = ArniDeviceState.ConnectionState.Failed;
                                                OcfHostInterface.LogError("connected ARNI {0} is of type {1}. This was not configured.", e.Host,
                                                    (arniConfig.DeviceType == OmneoArniDeviceType.Enterprise) ?
                                                    Resources.TypeEnterprise : Resources.TypeStandard);
                                            }
                                            else
                                            {
                                                // Primary entries are compared with EqualsPrimary
                                                // and secondary entries with EqualsSecondary,
                                                // because one stored configuration holds both sides
                                                // of a pair.
                                                if ((ids.Primary && configConfig.EqualsPrimary(arniConfig)) ||
                                                    (!ids.Primary && configConfig.EqualsSecondary(arniConfig)))
                                                {
                                                    ids.State = ArniDeviceState.ConnectionState.Connected;
                                                }
                                                else
                                                {
                                                    OcfHostInterface.LogWarning("ARNI {0} out of sync", e.Host);
                                                    ids.State = ArniDeviceState.ConnectionState.OutOfSync;
                                                    // Invoke waits for the UI thread.
                                                    // m_selectedDeviceState is cleared first, so
                                                    // deselecting runs the selection handler with
                                                    // nothing selected, which empties and disables the
                                                    // control. The user must reselect the entry to get
                                                    // the out-of-sync dialog.
                                                    this.Invoke(new MethodInvoker(
                                                        delegate ()
                                                        {
                                                            if (this.m_lbDevices.SelectedIndex == this.GetDeviceSettingsIndex(e.Host))
                                                            {
                                                                m_selectedDeviceState = null;
                                                                this.m_lbDevices.SelectedIndex = -1;
                                                            }
                                                        }));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            OcfHostInterface.LogError("Failed to get configuration from ARNI {0}", e.Host);
                                        }
                                    }
                                    else
                                    {
                                        OcfHostInterface.LogError("Failed to get configuration from ARNI {0}", e.Host);
                                    }
                                    break;
                                }
                            // Each remaining status maps to one connection state. NOT_ARNI counts
                            // as Failed, the same as a device type mismatch.
                            case ArniStatus.LOCKED:
                                {
                                    ids.State = ArniDeviceState.ConnectionState.Locked;
                                    break;
                                }
                            case ArniStatus.NOT_ARNI:
                                {
                                    ids.State = ArniDeviceState.ConnectionState.Failed;
                                    break;
                                }
                            case ArniStatus.NOT_ARNI_PROTOCOL:
                                {
                                    ids.State = ArniDeviceState.ConnectionState.IncorrectProtocol;
                                    break;
                                }
                            case ArniStatus.WRONG_VERSION:
                                {
                                    ids.State = ArniDeviceState.ConnectionState.IncorrectSoftwareVersion;
                                    break;
                                }
                            case ArniStatus.NOT_CONNECTED:
                                {
                                    ids.State = ArniDeviceState.ConnectionState.NotConnected;
                                    break;
                                }
                        }
                        // The entry is reinserted even when its state is unchanged, so the list
                        // redraws its text and keeps the selection.
                        ReplaceDevicestate(e.Host, ids);
                        // BeginInvoke queues the panel refresh without waiting. It acts only if
                        // this entry is still selected: OK reloads the stored configuration, and
                        // any other status clears and disables the control. An out-of-sync entry
                        // was deselected above, so it is not reloaded here.
                        this.BeginInvoke(new MethodInvoker(
                            delegate ()
                            {
                                if (m_lbDevices.SelectedItem == ids)
                                {
                                    if (ArniStatus.OK == e.Status)
                                    {
                                        ArniConfiguration ac = m_configuration.GetConfiguration(ids.IPAddress);
                                        if (null != ac)
                                        {
                                            ArniConfiguration igmpServer = m_configuration.IgmpServer;
                                            m_arniConfigurationControl.IgmpEnabled =
                                                ((null == igmpServer) ||
                                                igmpServer.IPAddress.Equals(ids.IPAddress) ||
                                                (igmpServer.RedundancyEnabled && igmpServer.RedundancyPeerIP.Equals(ids.IPAddress)));
                                            m_arniConfigurationControl.Primary = ids.Primary;
                                            m_arniConfigurationControl.Configuration = ac;
                                            m_arniConfigurationControl.Enabled = true;
                                            m_btnApply.Enabled = true;
                                        }
                                    }
                                    else
                                    {
                                        m_arniConfigurationControl.Enabled = false;
                                        m_arniConfigurationControl.Configuration = new ArniConfiguration();
                                        m_btnApply.Enabled = false;
                                    }
                                }
                            }));
                    }
                    else
                    {
                        OcfHostInterface.LogWarning("Got a device state changed for an unknown ARNI {0}, status = {1}",
                            e.Host, e.Status);
                    }
                }
            }
            // Runs for every event, including ignored ones, so the waiting form's connected list
            // stays current.
            if (null != m_waitingForm)
            {
                this.m_waitingForm.ConnectedARNIs(this.ConnectedDevices());
            }
        }

        /// <summary>
        /// Fills the configuration control for the new selection according to its state. It first
        /// offers to apply unapplied edits of the previously shown Connected entry. Selecting the
        /// entry already recorded in m_selectedDeviceState does nothing.
        /// </summary>
        private void OnDevicesSelectedIndexChanged(object sender, EventArgs e)
        {
            if (null != m_lbDevices.SelectedItem)
            {
                if (m_lbDevices.SelectedItem != m_selectedDeviceState)
                {
                    // Invalid inputs send the selection back to the previous entry. That raises
                    // this handler again, which finds the recorded entry selected and does
                    // nothing.
                    if (this.m_arniConfigurationControl.ValidateInputs())
                    {
                        ArniDeviceState ids = m_lbDevices.SelectedItem as ArniDeviceState;
                        if (null != m_selectedDeviceState && ArniDeviceState.ConnectionState.Connected == m_selectedDeviceState.State)
                        {
                            ArniConfiguration anc = m_configuration.GetConfiguration(m_selectedDeviceState.IPAddress);
                            if (null != anc)
                            {
                                ArniConfiguration configurationGUI = m_arniConfigurationControl.Configuration;
                                if (!anc.Equals(configurationGUI))
                                {
                                    // Yes uploads and stores the edits, No drops them, and Cancel
                                    // restores the old selection and returns before the new entry
                                    // is shown.
                                    switch (MessageBox.Show(Resources.ApplySettings, Resources.ToolName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                                    {
                                        case DialogResult.Yes:
                                            this.UpdateArniDeviceConfiguration(m_selectedDeviceState.Primary, configurationGUI);
                                            m_selectedDeviceState.HostName = m_selectedDeviceState.Primary ? m_arniConfigurationControl.Configuration.HostName : m_arniConfigurationControl.Configuration.HostNameRedundant;
                                            ReplaceDevicestate(m_selectedDeviceState.IPAddress, m_selectedDeviceState);

                                            if (m_configuration.SetConfiguration(configurationGUI))
                                            {
                                                m_bConfigurationNeedsSaving = true;
                                            }
                                            else
                                            {
                                                OcfHostInterface.LogError("Failed to upload configuration in configuration file for host {0}",
                                                    configurationGUI.IPAddress);
                                            }
                                            break;
                                        case DialogResult.No:
                                            break;
                                        case DialogResult.Cancel:
                                            {
                                                m_lbDevices.SelectedItem = m_selectedDeviceState;
                                                return;
                                            }
                                    }
                                }
                            }
                        }

                        // Refreshes the menus and the remove button for the new selection before
                        // the control is filled.
                        this.UpdateGUI();
                        if (null != m_lbDevices.SelectedItem)
                        {
                            switch (ids.State)
                            {
                                // Unusable states show an empty, disabled control.
                                case ArniDeviceState.ConnectionState.Failed:
                                case ArniDeviceState.ConnectionState.NotConnected:
                                case ArniDeviceState.ConnectionState.Locked:
                                case ArniDeviceState.ConnectionState.IncorrectProtocol:
                                case ArniDeviceState.ConnectionState.IncorrectSoftwareVersion:
                                    m_arniConfigurationControl.Enabled = false;
                                    m_arniConfigurationControl.Configuration = new ArniConfiguration();
                                    m_selectedDeviceState = ids;
                                    break;
                                // The dialog picks a direction. ApplySettings pushes the stored
                                // configuration to the device; otherwise the device's settings are
                                // read and merged into the stored one.
                                case ArniDeviceState.ConnectionState.OutOfSync:
                                    using (OutOfSyncDialog osd = new OutOfSyncDialog())
                                    {
                                        if (DialogResult.OK == osd.ShowDialog())
                                        {
                                            if (osd.ApplySettings)
                                            {
                                                ArniConfiguration anc = m_configuration.GetConfiguration(ids.IPAddress);
                                                if (null != anc)
                                                {
                                                    string secondaryIP = null;
                                                    if (!this.UploadSettingsToArni(anc))
                                                    {
                                                        OcfHostInterface.LogError("Failed upload configuration to ARNI {0}", anc.IPAddress);
                                                    }
                                                    if (anc.RedundancyEnabled)
                                                    {
                                                        secondaryIP = anc.IPAddress.Equals(ids.IPAddress) ? anc.RedundancyPeerIP : anc.IPAddress;
                                                        if (!this.UploadSettingsToArni(anc.SecondaryDevice))
                                                        {
                                                            OcfHostInterface.LogError("Failed upload configuration to secondary ARNI {0}", anc.RedundancyPeerIP);
                                                        }
                                                    }
                                                    // After the uploads, the entry and its peer, if
                                                    // there is one, are marked Connected; upload
                                                    // failures are only logged.
                                                    ids.State = ArniDeviceState.ConnectionState.Connected;
                                                    ReplaceDevicestate(ids.IPAddress, ids);
                                                    if (!string.IsNullOrEmpty(secondaryIP))
                                                    {
                                                        ArniDeviceState idsSecondary = GetDeviceSettingsFromList(secondaryIP);
                                                        idsSecondary.State = ArniDeviceState.ConnectionState.Connected;
                                                        ReplaceDevicestate(secondaryIP, idsSecondary);
                                                    }

                                                    ArniConfiguration igmpServer = m_configuration.IgmpServer;
                                                    m_arniConfigurationControl.IgmpEnabled =
                                                        ((null == igmpServer) ||
                                                        igmpServer.IPAddress.Equals(ids.IPAddress) ||
                                                        (igmpServer.RedundancyEnabled && igmpServer.RedundancyPeerIP.Equals(ids.IPAddress)));
                                                    m_arniConfigurationControl.Primary = ids.Primary;
                                                    m_arniConfigurationControl.Configuration = anc;
                                                    m_arniConfigurationControl.Enabled = true;
                                                }
                                            }
                                            else
                                            {
                                                // Pull direction: the device's current settings
                                                // become the basis of the stored configuration.
                                                ArniConfiguration anc = m_controller.ReadArniConfig(ids.IPAddress);
                                                if (null != anc)
                                                {
                                                    ArniConfiguration ancStored = m_configuration.GetConfiguration(ids.IPAddress);
                                                    string updateIP = null;
                                                    // For a primary, the stored redundancy fields are
                                                    // copied over the device's, so the merged
                                                    // configuration keeps the stored pair layout.
                                                    if (ids.Primary)
                                                    {
                                                        anc.RedundancyEnabled = ancStored.RedundancyEnabled;
                                                        if (ancStored.RedundancyEnabled)
                                                        {
                                                            anc.RedundancySharedIP = ancStored.RedundancySharedIP;
                                                            anc.RedundancyPeerIP = ancStored.RedundancyPeerIP;
                                                            anc.HostNameRedundant = ancStored.HostNameRedundant;
                                                            updateIP = ancStored.RedundancyPeerIP;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        anc.RedundancyEnabled = true;
                                                        anc.IPAddress = ancStored.IPAddress;
                                                        anc.RedundancySharedIP = ancStored.RedundancySharedIP;
                                                        anc.RedundancyPeerIP = ancStored.RedundancyPeerIP;
                                                        anc.HostNameRedundant = anc.HostName;
                                                        anc.HostName = ancStored.HostName;
                                                        updateIP = ancStored.IPAddress;
                                                    }
                                                    m_configuration.SetConfiguration(anc);

                                                    // The peer gets its side of the merged
                                                    // configuration: SecondaryDevice when the selected
                                                    // entry is the primary, the whole configuration when
                                                    // it is the secondary. The peer's entry becomes
                                                    // Connected only if the upload succeeds and it was
                                                    // OutOfSync.
                                                    if (!string.IsNullOrEmpty(updateIP))
                                                    {
                                                        ArniConfiguration ancPeer = m_configuration.GetConfiguration(updateIP);
                                                        if (UploadSettingsToArni(ids.Primary
                                                            ? ancPeer.SecondaryDevice
                                                            : ancPeer))
                                                        {
                                                            ArniDeviceState idsPeer = GetDeviceSettingsFromList(updateIP);
                                                            if (ArniDeviceState.ConnectionState.OutOfSync == idsPeer.State)
                                                            {
                                                                idsPeer.State = ArniDeviceState.ConnectionState.Connected;
                                                                if (null != idsPeer)
                                                                {
                                                                    this.ReplaceDevicestate(idsPeer.IPAddress, idsPeer);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            OcfHostInterface.LogError("Failed to upload configuration to {0}", updateIP);
                                                        }
                                                    }
                                                    // The selected entry's state and host name, and the
                                                    // control, follow the merged settings, and the
                                                    // configuration is marked as changed.
                                                    ids.State = ArniDeviceState.ConnectionState.Connected;
                                                    ids.HostName = ids.Primary ? anc.HostName : anc.HostNameRedundant;
                                                    ArniConfiguration igmpServer = m_configuration.IgmpServer;
                                                    m_arniConfigurationControl.IgmpEnabled =
                                                        ((null == igmpServer) ||
                                                        igmpServer.IPAddress.Equals(ids.IPAddress) ||
                                                        (igmpServer.RedundancyEnabled && igmpServer.RedundancyPeerIP.Equals(ids.IPAddress)));
                                                    m_arniConfigurationControl.Primary = ids.Primary;
                                                    m_arniConfigurationControl.Configuration = anc;
                                                    m_arniConfigurationControl.Enabled = true;
                                                    this.ReplaceDevicestate(ids.IPAddress, ids);
                                                    m_bConfigurationNeedsSaving = true;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // A Connected entry is shown from the stored configuration; with
                                // no stored entry, the control is emptied and disabled.
                                case ArniDeviceState.ConnectionState.Connected:
                                    {
                                        ArniConfiguration anc = m_configuration.GetConfiguration(ids.IPAddress);
                                        if (null != anc)
                                        {
                                            ArniConfiguration igmpServer = m_configuration.IgmpServer;
                                            m_arniConfigurationControl.IgmpEnabled =
                                                ((null == igmpServer) ||
                                                igmpServer.IPAddress.Equals(ids.IPAddress) ||
                                                (igmpServer.RedundancyEnabled && igmpServer.RedundancyPeerIP.Equals(ids.IPAddress)));
                                            m_arniConfigurationControl.Primary = ids.Primary;
                                            m_arniConfigurationControl.Configuration = anc;
                                            m_arniConfigurationControl.Enabled = true;
                                        }
                                        else
                                        {
                                            m_arniConfigurationControl.Enabled = false;
                                            m_arniConfigurationControl.Configuration = new ArniConfiguration();
                                        }
                                        m_selectedDeviceState = ids;
                                        break;
                                    }
                            }
                            // Whatever the branch, the entry now selected becomes the one recorded
                            // as shown.
                            m_selectedDeviceState = m_lbDevices.SelectedItem as ArniDeviceState;
                        }
                        else
                        {
                            m_arniConfigurationControl.Enabled = (m_lbDevices.SelectedIndex >= 0);
                        }
                    }
                    else
                    {
                        m_lbDevices.SelectedItem = m_selectedDeviceState;
                    }
                }
            }
            else
            {
                // With nothing selected, the control is emptied and disabled.
                m_arniConfigurationControl.Enabled = false;
                m_arniConfigurationControl.Configuration = new ArniConfiguration();
            }
            // UpdateGUI below sets the control and the Apply button again from
            // CanEnableConfigurationControl, so both end enabled only for a selected Connected
            // entry.
            m_btnApply.Enabled = m_arniConfigurationControl.Enabled;
            this.UpdateGUI();
        }

        /// <summary>
        /// Treats two null lists as equal and one null list as different. Otherwise the counts must
        /// match and every item of a must be in b; order is ignored. Duplicates are not counted:
        /// [x, x] and [x, y] compare equal.
        /// </summary>
        private static bool SubdomainListEquals(ReadOnlyCollection<OmneoDnsSubdomain> a, ReadOnlyCollection<OmneoDnsSubdomain> b)
        {
            bool equals = false;
            if ((null == a) && (null == b))
            {
                equals = true;
            }
            else if (null != a && null != b)
            {
                if (a.Count == b.Count)
                {
                    equals = true;
                    foreach (OmneoDnsSubdomain s in a)
                    {
                        if (!b.Contains(s))
                        {
                            equals = false;
                            break;
                        }
                    }
                }
            }
            return equals;
        }

        /// <summary>
        /// The window must lie strictly inside the virtual screen. On a 0,0 to 1920x1080 screen,
        /// location 10,10 with size 800x600 passes (810 &lt; 1920, 610 &lt; 1080), while location
        /// 0,0 fails because 0 &gt; 0 is false.
        /// </summary>
        private static bool SizeAndLocationValid(Point location, Size size)
        {
            if (location.X > SystemInformation.VirtualScreen.Left &&
                location.Y > SystemInformation.VirtualScreen.Top &&
                (location.X + size.Width) < SystemInformation.VirtualScreen.Right &&
                (location.Y + size.Height) < SystemInformation.VirtualScreen.Bottom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns whether the caller may go on. It prompts only when the selected Connected
        /// entry's stored configuration differs from the control. Yes uploads, refreshes the host
        /// name and stores the edits; No continues without them; Cancel, or invalid inputs after
        /// Yes, stops the caller. Upload failures are only logged and still allow the caller to
        /// continue.
        /// </summary>
        private bool CheckApplyChanged()
        {
            bool proceed = true;
            if (null != this.m_lbDevices.SelectedItem)
            {
                ArniDeviceState ids = m_lbDevices.SelectedItem as ArniDeviceState;
                if (null != ids)
                {
                    if (ArniDeviceState.ConnectionState.Connected == ids.State)
                    {
                        ArniConfiguration anc = m_configuration.GetConfiguration(ids.IPAddress);
                        if (null != anc)
                        {
                            ArniConfiguration configurationGUI = m_arniConfigurationControl.Configuration;
                            if (!anc.Equals(configurationGUI))
                            {
                                switch (MessageBox.Show(Resources.ApplySettings, Resources.ToolName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                                {
                                    case DialogResult.Yes:
                                        {
                                            if (this.m_arniConfigurationControl.ValidateInputs())
                                            {
                                                if (!this.UploadSettingsToArni(configurationGUI))
                                                {
                                                    OcfHostInterface.LogError("Failed upload configuration to ARNI {0}", configurationGUI.IPAddress);
                                                }

                                                // The secondary is written only when the selected
                                                // entry is a primary with redundancy; a selected
                                                // secondary uploads only the configuration at its
                                                // IPAddress.
                                                if ((ids.Primary) && (configurationGUI.RedundancyEnabled))
                                                {
                                                    if (!this.UploadSettingsToArni(configurationGUI.SecondaryDevice))
                                                    {
                                                        OcfHostInterface.LogError("Failed upload configuration to ARNI {0}", configurationGUI.RedundancyPeerIP);
                                                    }
                                                }
                                                ids.HostName = ids.Primary ? configurationGUI.HostName : configurationGUI.HostNameRedundant;
                                                ReplaceDevicestate(ids.IPAddress, ids);

                                                if (m_configuration.SetConfiguration(configurationGUI))
                                                {
                                                    m_bConfigurationNeedsSaving = true;
                                                }
                                                else
                                                {
                                                    OcfHostInterface.LogError("Failed to upload configuration in configuration file for host {0}", configurationGUI.IPAddress);
                                                }
                                            }
                                            else
                                            {
                                                proceed = false;
                                            }
                                        }
                                        break;
                                    case DialogResult.No:
                                        proceed = true;
                                        break;
                                    case DialogResult.Cancel:
                                        proceed = false;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            return proceed;
        }

        /// <summary>
        /// Returns false only when the user cancels the save prompt. Yes returns true even if the
        /// Save As dialog is then cancelled, in which case the flag stays set. No clears the flag,
        /// so a later close does not ask again.
        /// </summary>
        private bool CheckSaveFile()
        {
            bool proceedWithClose = true;
            if (m_bConfigurationNeedsSaving)
            {
                switch (MessageBox.Show(Resources.SaveConfigYesNoCancel, Resources.ToolName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
                {
                    case DialogResult.Yes:
                        this.SaveConfiguration();
                        break;
                    case DialogResult.No:
                        m_bConfigurationNeedsSaving = false;
                        break;
                    case DialogResult.Cancel:
                        proceedWithClose = false;
                        break;
                    default:
                        break;
                }
            }
            return proceedWithClose;
        }

        /// <summary>
        /// Runs ExecuteUploadSettings behind a modal progress dialog and returns the bool it leaves
        /// in ReturnValue. The upload always goes to config.IPAddress.
        /// </summary>
        private bool UploadSettingsToArni(ArniConfiguration config)
        {
            bool success = false;
            using (ProgressForm pf = new ProgressForm(Resources.ProgressUploading, string.Format(CultureInfo.CurrentCulture, Resources.ProgressUploadingTo, config.IPAddress),
                false, this.ExecuteUploadSettings, new object[] { config }))
            {
                pf.ShowDialog();
                success = (bool)pf.ReturnValue;
            }
            return success;
        }

        /// <summary>
        /// Uploads both sides of a pair, starting with the side being edited. For a primary, the
        /// primary goes first and the secondary follows if redundancy is on. For a redundant
        /// secondary, SecondaryDevice goes first and then the primary. A secondary without
        /// redundancy uploads nothing. Failures are only logged.
        /// </summary>
        private void UpdateArniDeviceConfiguration(bool isPrimary, ArniConfiguration config)
        {
            if (isPrimary)
            {
                if (!this.UploadSettingsToArni(config))
                {
                    OcfHostInterface.LogError("Failed upload configuration to primary ARNI {0}", config.IPAddress);
                }

                if (config.RedundancyEnabled)
                {
                    if (!this.UploadSettingsToArni(config.SecondaryDevice))
                    {
                        OcfHostInterface.LogError("Failed upload configuration to secondary ARNI {0}", config.RedundancyPeerIP);
                    }
                }

            }
            else if (config.RedundancyEnabled)
            {
                if (!this.UploadSettingsToArni(config.SecondaryDevice))
                {
                    OcfHostInterface.LogError("Failed upload configuration to secondary ARNI {0}", config.RedundancyPeerIP);
                }

                if (!this.UploadSettingsToArni(config))
                {
                    OcfHostInterface.LogError("Failed upload configuration to primary ARNI {0}", config.IPAddress);
                }
            }
        }

        /// <summary>
        /// The bool from WriteArniConfig becomes the dialog's ReturnValue, which
        /// UploadSettingsToArni reads back.
        /// </summary>
        private void ExecuteUploadSettings(IProgress iprogress, object[] parms)
        {
            ArniConfiguration ac = parms[0] as ArniConfiguration;
            iprogress.ReturnValue = m_controller.WriteArniConfig(ac.IPAddress, ac);
            iprogress.Ready(Resources.ProgressUploadingReady);
        }

        /// <summary>
        /// Connects to one device, asks it for the known single and redundant devices, then
        /// connects to each in turn to read its configuration. The resulting
        /// ArniNetworkConfiguration goes to ReturnValue; setup failures only set the Ready text and
        /// leave ReturnValue unset.
        /// </summary>
        private void ExecuteRestoreConfig(IProgress p, object[] o)
        {
            string ipaddress = o[0] as string;

            ArniStatus connectionStatus = m_arniDevice.Connect(m_controller.NetworkONo, ipaddress);
            // If the user aborts during the first connection, the device is only disconnected and
            // no result is produced.
            if (!p.Aborted)
            {
                if (ArniStatus.OK == connectionStatus)
                {
                    UnicastDevices ud = m_arniDevice.GetUnicastDevices();
                    // The counter runs over both lists. With 3 single devices and 2 pairs, the
                    // total is 5, and the second pair is reported as 5 of 5.
                    int totalDevices = ud.SingleDevices.Count + ud.RedundantDevices.Count;
                    if (totalDevices > 0)
                    {
                        // The first device's connection is dropped because the shared device
                        // object is reused for every device below, one connection at a time.
                        m_arniDevice.Disconnect();
                        int counter = 0;
                        ArniNetworkConfiguration anc = new ArniNetworkConfiguration();
                        foreach (OcaString id in ud.SingleDevices)
                        {
                            if (p.Aborted)
                            {
                                break;
                            }
                            counter++;
                            p.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ProgressConnectingTo, id));
                            ArniStatus arniConnectionStatus = m_arniDevice.Connect(m_controller.NetworkONo, id.Value);
                            if (!p.Aborted)
                            {
                                switch (arniConnectionStatus)
                                {
                                    case ArniStatus.OK:
                                        p.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ProgressRestoreRetrievingFrom, id, counter, totalDevices));

                                        ArniConfiguration ac = m_arniDevice.GetConfiguration();
                                        if (null != ac)
                                        {
                                            // Single devices are stored with redundancy switched
                                            // off.
                                            ac.RedundancyEnabled = false;
                                            anc.AddArni(ac);
                                        }
                                        else
                                        {
                                            OcfHostInterface.LogError(
                                            "ExecuteRetrieveConfig: Failed to get configuration from ARNI {0}", id);
                                        }
                                        break;
                                    case ArniStatus.LOCKED:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: ARNI {0} is locked", id);
                                        break;
                                    case ArniStatus.NOT_ARNI:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: Device {0} is not an Arni", id);
                                        break;
                                    case ArniStatus.NOT_ARNI_PROTOCOL:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: Device {0} uses Ixdalin OCP", id);
                                        break;
                                    case ArniStatus.WRONG_VERSION:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: Device {0} has incompatible version {1}:{2:D2}:{3:D4}",
                                        id, m_arniDevice.Version.Major, m_arniDevice.Version.Minor, m_arniDevice.Version.Build);
                                        break;
                                    case ArniStatus.NOT_CONNECTED:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: Could not connect to ARNI {0}", id);
                                        break;
                                }
                                m_arniDevice.Disconnect();
                            }
                            else
                            {
                                m_arniDevice.Disconnect();
                            }
                        }
                        foreach (OmneoRedundantUnicastDevice rud in ud.RedundantDevices)
                        {
                            // An abort stops the loop; the devices gathered so far are still
                            // returned.
                            if (p.Aborted)
                            {
                                break;
                            }
                            counter++;
                            p.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ProgressRestoreConnectingToPrimary, rud.DeviceIpAddress1));
                            ArniStatus arniConnectionStatus = m_arniDevice.Connect(m_controller.NetworkONo, rud.DeviceIpAddress1.Value);
                            if (!p.Aborted)
                            {
                                switch (arniConnectionStatus)
                                {
                                    case ArniStatus.OK:
                                        p.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ProgressRestoreRetrievingFrom, rud.DeviceIpAddress1, counter, totalDevices));

                                        ArniConfiguration ac = m_arniDevice.GetConfiguration();
                                        if (null != ac)
                                        {
                                            // The pair fields come from the unicast list, not from
                                            // the primary's configuration.
                                            ac.RedundancyEnabled = true;
                                            ac.RedundancyPeerIP = rud.DeviceIpAddress2.Value;
                                            ac.RedundancySharedIP = rud.VirtualIpAddress.Value;

                                            // The secondary is contacted only for its host name.
                                            // If that fails, it is logged and the primary's
                                            // configuration is still added.
                                            m_arniDevice.Disconnect();
                                            p.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ProgressRestoreConnectingToSecondary, rud.DeviceIpAddress2));
                                            if (ArniStatus.OK == m_arniDevice.Connect(m_controller.NetworkONo, rud.DeviceIpAddress2.Value))
                                            {
                                                ArniConfiguration ac2 = m_arniDevice.GetConfiguration();
                                                if (null != ac2)
                                                {
                                                    ac.HostNameRedundant = ac2.HostName;
                                                }
                                                else
                                                {
                                                    OcfHostInterface.LogError("Could not get configuration from {0}", rud.DeviceIpAddress2);
                                                }
                                            }
                                            else
                                            {
                                                OcfHostInterface.LogError("Could not connect to {0}", rud.DeviceIpAddress2);
                                            }
                                            anc.AddArni(ac);
                                        }
                                        else
                                        {
                                            OcfHostInterface.LogError(
                                            "ExecuteRetrieveConfig: Failed to get configuration from ARNI {0}", rud.DeviceIpAddress1);
                                        }
                                        break;
                                    case ArniStatus.LOCKED:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: ARNI {0} is locked", rud.DeviceIpAddress1);
                                        break;
                                    case ArniStatus.NOT_ARNI:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: Device {0} is not an ARNI", rud.DeviceIpAddress1);
                                        break;
                                    case ArniStatus.NOT_ARNI_PROTOCOL:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: Device {0} uses Ixdalin OCP", rud.DeviceIpAddress1);
                                        break;
                                    case ArniStatus.WRONG_VERSION:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: Device {0} has incompatible version {1}:{2:D2}:{3:D4}",
                                        rud.DeviceIpAddress1, m_arniDevice.Version.Major, m_arniDevice.Version.Minor, m_arniDevice.Version.Build);
                                        break;
                                    case ArniStatus.NOT_CONNECTED:
                                        OcfHostInterface.LogError(
                                        "ExecuteRetrieveConfig: Could not connect to ARNI {0}", rud.DeviceIpAddress1);
                                        break;
                                }
                                // Each device is disconnected after its status is handled,
                                // whatever the outcome.
                                m_arniDevice.Disconnect();
                            }
                            else
                            {
                                m_arniDevice.Disconnect();
                            }
                        }
                        // Devices that could not be read are only logged, so the configuration can
                        // hold fewer devices than the counts given to Ready.
                        p.ReturnValue = anc;
                        p.Ready(string.Format(CultureInfo.CurrentCulture,Resources.ProgressRestoredEx, ud.SingleDevices.Count, ud.RedundantDevices.Count));
                    }
                    else
                    {
                        m_arniDevice.Disconnect();
                        // With no devices reported, ReturnValue stays unset and the caller shows
                        // the error text.
                        p.Ready(Resources.ProgressRestoreCouldNotRetrieve);
                    }
                }
                else
                {
                    // NOT_ARNI_PROTOCOL shares the incompatible-version message with
                    // WRONG_VERSION.
                    switch (connectionStatus)
                    {
                        case ArniStatus.LOCKED:
                            p.Ready(Resources.ProgressRestoreDeviceLocked);
                            break;
                        case ArniStatus.NOT_ARNI:
                            p.Ready(Resources.ProgressRestoreDeviceNotARNI);
                            break;
                        case ArniStatus.NOT_CONNECTED:
                            p.Ready(Resources.ProgressRestoreCouldNotConnect);
                            break;
                        case ArniStatus.WRONG_VERSION:
                            p.Ready(Resources.ProgressRestoreIncompatibleVersion);
                            break;
                        case ArniStatus.NOT_ARNI_PROTOCOL:
                            p.Ready(Resources.ProgressRestoreIncompatibleVersion);
                            break;
                        default:
                            p.Ready(Resources.ProgressRestoreCouldNotConnect);
                            break;
                    }
                }
            }
            else
            {
                m_arniDevice.Disconnect();
            }
        }

        /// <summary>
        /// Connects to the given address and, on OK, asks the device to reset. The same text goes
        /// to ReturnValue, which the menu handler shows, and to Ready. WRONG_VERSION adds the
        /// device's major and minor version as extra format arguments.
        /// </summary>
        private void ExecuteResetToDefault(IProgress iprogress, object[] parms)
        {
            IArniDevice arniDevice = parms[0] as IArniDevice;
            string ip = parms[1] as string;

            iprogress.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ArniConnecting, ip));
            ArniStatus connectionStatus = arniDevice.Connect(m_controller.NetworkONo, ip);
            if (!iprogress.Aborted)
            {
                switch (connectionStatus)
                {
                    case ArniStatus.OK:
                        iprogress.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ArniResetting, ip));
                        if (arniDevice.ResetToDefault())
                        {
                            iprogress.ReturnValue = string.Format(CultureInfo.CurrentCulture, Resources.ArniResetSuccess, ip);
                            iprogress.Ready(string.Format(CultureInfo.CurrentCulture, Resources.ArniResetSuccess, ip));
                        }
                        else
                        {
                            iprogress.ReturnValue = string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailed, ip);
                            iprogress.Ready(string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailed, ip));
                        }
                        break;
                    case ArniStatus.NONE:
                    case ArniStatus.NOT_CONNECTED:
                        iprogress.ReturnValue = string.Format(CultureInfo.CurrentCulture, Resources.ArniConnectFailed, ip);
                        iprogress.Ready(string.Format(CultureInfo.CurrentCulture, Resources.ArniConnectFailed, ip));
                        break;
                    case ArniStatus.LOCKED:
                        iprogress.ReturnValue = string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailedLocked, ip);
                        iprogress.Ready(string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailedLocked, ip));
                        break;
                    case ArniStatus.NOT_ARNI:
                        iprogress.ReturnValue = string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailedNotArni, ip);
                        iprogress.Ready(string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailedNotArni, ip));
                        break;
                    case ArniStatus.NOT_ARNI_PROTOCOL:
                        iprogress.ReturnValue = string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailedIncorrectProtocol, ip);
                        iprogress.Ready(string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailedIncorrectProtocol, ip));
                        break;
                    case ArniStatus.WRONG_VERSION:
                        iprogress.ReturnValue = string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailedIncorrectVersion, ip,
                            arniDevice.Version.Major, arniDevice.Version.Minor);
                        iprogress.Ready(string.Format(CultureInfo.CurrentCulture, Resources.ArniResetFailedIncorrectVersion, ip,
                            arniDevice.Version.Major, arniDevice.Version.Minor));
                        break;
                }
            }
            else if (connectionStatus != ArniStatus.NOT_CONNECTED)
            {
                // After an abort, the device is disconnected unless the connection attempt
                // reported NOT_CONNECTED.
                arniDevice.Disconnect();
            }
        }

        /// <summary>
        /// Unregisters the address and removes it from the configuration. When RemoveDevice returns
        /// a configuration, that configuration is written to the device at its IPAddress and that
        /// device's list entry is re-typed and redrawn.
        /// </summary>
        private void ExecuteRemoveDevice(IProgress iprogress, object[] parms)
        {
            IArniController arniController = parms[0] as IArniController;
            ArniDeviceState ids = parms[2] as ArniDeviceState;
            iprogress.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ProgressRemovingArniFromConfiguration, ids.IPAddress));
            // Unregistered first, so no further connection events arrive for the removed address.
            arniController.UnregisterDevice(ids.IPAddress);

            ArniConfiguration removedArni = m_configuration.RemoveDevice(ids.IPAddress);
            if (null != removedArni)
            {
                iprogress.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ProgressUploadingTo, removedArni.IPAddress));
                m_controller.WriteArniConfig(removedArni.IPAddress, removedArni);
                ArniDeviceState idsRemoved = GetDeviceSettingsFromList(removedArni.IPAddress);
                // Master types become ConfigurationReservedSecondary, and secondary types become
                // ConfigurationNode. For example, a ConfigurationSecondaryMaster entry becomes
                // ConfigurationNode.
                if (idsRemoved.ArniType == ArniDeviceState.DeviceType.ConfigurationMasterSecondary ||
                    idsRemoved.ArniType == ArniDeviceState.DeviceType.ConfigurationMaster)
                {
                    idsRemoved.ArniType = ArniDeviceState.DeviceType.ConfigurationReservedSecondary;
                }
                else if (idsRemoved.ArniType == ArniDeviceState.DeviceType.ConfigurationSecondaryMaster ||
                    idsRemoved.ArniType == ArniDeviceState.DeviceType.ConfigurationSecondary)
                {
                    idsRemoved.ArniType = ArniDeviceState.DeviceType.ConfigurationNode;
                }
                // The entry no longer refers to a peer or a shared address.
                idsRemoved.SecondaryIP = string.Empty;
                idsRemoved.SharedIP = string.Empty;

                // Out of sync devices will be picked up via device connection events.
                if (removedArni.DeviceType == OmneoArniDeviceType.Enterprise)
                {
                    foreach (ArniConfiguration ac in m_configuration.Devices)
                    {
                        // Invalidate the old network settings
                        if (!ac.IPAddress.Equals(removedArni.IPAddress))
                        {
                            // For an enterprise device, every other configuration gets the
                            // returned device's address as its DNS parent and is written to its
                            // device, and to its peer when redundant. Write failures are only
                            // logged.
                            ac.DnsParentIpAddress = removedArni.IPAddress;
                            if (!m_controller.WriteArniConfig(ac.IPAddress, ac))
                            {
                                OcfHostInterface.LogError("Failed to set new DnsParentAddress {0} on ARNI {1}", ac.DnsParentIpAddress, ac.IPAddress);
                            }
                            if (ac.RedundancyEnabled)
                            {
                                if (!m_controller.WriteArniConfig(ac.RedundancyPeerIP, ac.SecondaryDevice))
                                {
                                    OcfHostInterface.LogError("Failed to set new DnsParentAddress {0} on ARNI {1}", ac.DnsParentIpAddress, ac.RedundancyPeerIP);
                                }
                            }
                        }
                    }
                }

                // Redraws the re-typed entry; UpdateGUI in the caller then recomputes the remove
                // button from the new type.
                this.ReplaceDevicestate(removedArni.IPAddress, idsRemoved);
            }
            iprogress.Ready();
        }

        /// <summary>
        /// Swaps the entry at firstIP's position for newState, keeping its index and selection.
        /// Invoke makes a caller on another thread wait until the UI thread has done the swap. An
        /// address that is not in the list changes nothing.
        /// </summary>
        private void ReplaceDevicestate(string firstIP, ArniDeviceState newState)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(
                    delegate ()
                    {
                        ReplaceDevicestate(firstIP, newState);
                    }));
            }
            else
            {
                // The handler is detached while the item is swapped, so that removing and
                // re-inserting the selected item does not run the selection logic with its dialogs
                // and uploads. Detaching and attaching happen under the lock, because connection
                // events can call this from several threads at once before the window exists.
                lock (m_locker)
                {
                    m_lbDevices.SelectedIndexChanged -= this.OnDevicesSelectedIndexChanged;
                    int index = GetDeviceSettingsIndex(firstIP);

                    if (-1 != index)
                    {
                        // Removing and reinserting, instead of editing in place, makes the list
                        // box redraw the entry's text.
                        bool isSelected = (m_lbDevices.SelectedIndex == index);
                        m_lbDevices.Items.RemoveAt(index);
                        m_lbDevices.Items.Insert(index, newState);
                        if (isSelected)
                        {
                            m_lbDevices.SelectedIndex = index;
                        }
                    }
                    m_lbDevices.SelectedIndexChanged += this.OnDevicesSelectedIndexChanged;
                }
            }
        }

        private int GetDeviceSettingsIndex(string ip)
        {
            int index = -1;
            lock (m_locker)
            {
                for (int i = 0; i < m_lbDevices.Items.Count; i++)
                {
                    if ((m_lbDevices.Items[i] as ArniDeviceState).IPAddress.Equals(ip))
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Same search as GetDeviceSettingsIndex, but it returns the entry object itself, or null.
        /// Callers that change the returned object then pass it to ReplaceDevicestate to redraw it.
        /// </summary>
        private ArniDeviceState GetDeviceSettingsFromList(string ip)
        {
            ArniDeviceState ads = null;
            lock (m_locker)
            {
                foreach (ArniDeviceState i in this.m_lbDevices.Items)
                {
                    if (i.IPAddress.Equals(ip))
                    {
                        ads = i;
                        break;
                    }
                }
            }
            return ads;
        }

        /// <summary>
        /// Recomputes the menus, buttons and title from m_configuration, the selection and the save
        /// flag. Callers run it after each change.
        /// </summary>
        private void UpdateGUI()
        {
            this.m_tsmiSave.Enabled = (null != m_configuration);
            this.m_tsmiSaveAs.Enabled = (null != m_configuration);
            this.m_tsmiReplace.Enabled = (null != m_configuration);
            this.m_btnAddDevice.Enabled = (null != m_configuration);
            // Remove starts enabled for any selection and is then blocked for a reserved secondary
            // and by the two count rules below.
            bool enableRemoveDevice = (this.m_lbDevices.SelectedIndex >= 0);
            if (enableRemoveDevice)
            {
                ArniDeviceState ads = this.m_lbDevices.SelectedItem as ArniDeviceState;
                if (null != ads)
                {
                    // don't allow removal of a reserved ARNI
                    if (ArniDeviceState.DeviceType.ConfigurationReservedSecondary == ads.ArniType)
                    {
                        enableRemoveDevice = false;
                    }

                    // can't remove primary if only 2 ARNIs
                    if (enableRemoveDevice)
                    {
                        // With a DeviceCount of 2, a ConfigurationNode or reserved-secondary
                        // selection cannot be removed.
                        if (2 == m_configuration.DeviceCount)
                        {
                            if ((ArniDeviceState.DeviceType.ConfigurationNode == ads.ArniType) ||
                                (ArniDeviceState.DeviceType.ConfigurationReservedSecondary == ads.ArniType))
                            {
                                enableRemoveDevice = false;
                            }
                        }
                    }

                    // Can't remove the master in the unapplied multisubnet.
                    if (enableRemoveDevice)
                    {
                        // The same rule applies when Devices holds one entry.
                        if (m_configuration.Devices.Count == 1)
                        {
                            if ((ArniDeviceState.DeviceType.ConfigurationNode == ads.ArniType) ||
                                (ArniDeviceState.DeviceType.ConfigurationReservedSecondary == ads.ArniType))
                            {
                                enableRemoveDevice = false;
                            }
                        }
                    }
                }
                else
                {
                    enableRemoveDevice = false;
                }
            }
            this.m_btnRemoveDevice.Enabled = enableRemoveDevice;

            if (null != m_configuration)
            {
                this.m_arniConfigurationControl.SingleSubnet = !m_configuration.MultipleSubnet;
            }

            // The control, and the Apply button with it, are enabled only for a selected Connected
            // entry.
            this.m_arniConfigurationControl.Enabled = this.CanEnableConfigurationControl();
            this.m_btnApply.Enabled = this.m_arniConfigurationControl.Enabled;

            // For example, a changed file gives "<tool> [C:\net.nc]  *" with two spaces before the
            // asterisk. Without a file, Resources.NoFileNameSet fills the brackets; a clean state
            // leaves a trailing space.
            this.Text = string.Format(CultureInfo.CurrentCulture, "{0} [{1}] {2}",
                Resources.ToolName,
                (!string.IsNullOrEmpty(m_configurationFileName) ? m_configurationFileName : Resources.NoFileNameSet),
                //Display an indicator on the title bar
                m_bConfigurationNeedsSaving ? " *" : string.Empty);
        }

        /// <summary>
        /// Requires a selection. If the selected item is an ArniDeviceState, its state must also be
        /// Connected.
        /// </summary>
        private bool CanEnableConfigurationControl()
        {
            bool enableConfigControl = (this.m_lbDevices.SelectedIndex >= 0);
            ArniDeviceState ids = this.m_lbDevices.SelectedItem as ArniDeviceState;
            if (null != ids)
            {
                enableConfigControl = enableConfigControl && (ArniDeviceState.ConnectionState.Connected == ids.State);
            }
            return enableConfigControl;
        }

        /// <summary>
        /// Without a file name, it defers to SaveConfigurationAs. A failed write shows a message
        /// and also defers to it, which calls back here with the new name. The two methods repeat
        /// until a write succeeds or the user cancels the dialog.
        /// </summary>
        private void SaveConfiguration()
        {
            if (null != m_configuration)
            {
                if (!string.IsNullOrEmpty(m_configurationFileName))
                {
                    if (m_configuration.Save(m_configurationFileName))
                    {
                        m_bConfigurationNeedsSaving = false;
                    }
                    else
                    {
                        MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.SaveConfigurationAs();
                    }
                }
                else
                {
                    this.SaveConfigurationAs();
                }
            }
        }

        /// <summary>
        /// Does nothing without an open configuration. Cancelling the dialog keeps the old name and
        /// leaves the save flag set.
        /// </summary>
        private void SaveConfigurationAs()
        {
            if (null != m_configuration)
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = Resources.NetworkConfigurationFiles;
                    if (DialogResult.OK == sfd.ShowDialog())
                    {
                        m_configurationFileName = sfd.FileName;
                        this.SaveConfiguration();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the control and m_selectedDeviceState, collects every listed address under the
        /// lock, then unregisters them and disconnects behind a progress dialog. The list is
        /// emptied only afterwards. The save flag is not reset here; callers settle it through
        /// CheckSaveFile first.
        /// </summary>
        private void CloseConfiguration()
        {
            this.m_arniConfigurationControl.Configuration = new ArniConfiguration();
            this.m_arniConfigurationControl.Enabled = false;
            this.m_btnApply.Enabled = false;
            m_selectedDeviceState = null;

            // The addresses are copied under the lock so the progress run works on a fixed list
            // while events replace entries.
            List<string> deviceList = new List<string>();
            lock (m_locker)
            {
                foreach (ArniDeviceState ids in this.m_lbDevices.Items)
                {
                    deviceList.Add(ids.IPAddress);
                }
            }

            using (ProgressForm pf = new ProgressForm(Resources.ToolName, Resources.ClosingConnections, false,
                this.ExCloseConfig, new object[] { deviceList, m_arniDevice }))
            {
                pf.ShowDialog();
            }
            // The list is cleared only after every address has been unregistered.
            lock (m_locker)
            {
                this.m_lbDevices.Items.Clear();
            }
            m_configuration = null;
            m_configurationFileName = null;
        }

        /// <summary>
        /// Waits until the network has no pending connections, checking every 100 ms and showing
        /// the count; three pending connections keep it looping until they finish. It then
        /// unregisters each address and disconnects the shared device object.
        /// </summary>
        private void ExCloseConfig(IProgress ip, object[] o)
        {
            while (m_network.NumberOfPendingConnections > 0)
            {
                ip.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.WaitingForPendingConnections, m_network.NumberOfPendingConnections));
                System.Threading.Thread.Sleep(100);
            }
            List<string> dl = o[0] as List<string>;
            IArniDevice iad = o[1] as IArniDevice;
            foreach (string s in dl)
            {
                ip.SetAction(string.Format(CultureInfo.CurrentCulture, Resources.ClosingConnection, s));
                m_controller.UnregisterDevice(s);
            }
            // Done once, after all addresses are unregistered.
            iad.Disconnect();
            ip.Ready();
        }

        /// <summary>
        /// Releases the unmanaged resources
        /// </summary>
        /// <param name="disposing">Indicates that the managed resources are about to be released too.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // OnFormClosed normally disposes the network object and sets it to null, so it is
                // disposed here only if that did not run.
                if (m_network != null)
                {
                    m_network.Dispose();
                    m_network = null;
                }
                if (m_ixdalinBlueBrush != null)
                {
                    m_ixdalinBlueBrush.Dispose();
                    m_ixdalinBlueBrush = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiNew;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiSave;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiOpen;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiClose;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiRestore;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiReplace;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiExit;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer m_splContainer;
        private System.Windows.Forms.ListBox m_lbDevices;
        private System.Windows.Forms.Button m_btnRemoveDevice;
        private System.Windows.Forms.Button m_btnAddDevice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_btnApply;
        private Ixdalin.Omneo.Arni.UI.Controls.ArniConfigurationControl m_arniConfigurationControl;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiSaveAs;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_tsmiLogging;
        private System.Windows.Forms.ToolStripMenuItem resetARNIToDefaultToolStripMenuItem;
        private System.Windows.Forms.Panel panelIxdalinBlue;
        private System.Windows.Forms.Panel panelIxdalinNameAndLogo;
        private System.Windows.Forms.Label labelIxdalinProductName;
        private System.Windows.Forms.PictureBox m_pbIxdalinLogo;

        /// <summary>
        /// Designer layout: resource lookups set the texts, sizes and positions, and the menu,
        /// button, list, load and closing handlers are attached here. Save and Save As share one
        /// Click handler. ReplaceDevicestate later detaches and reattaches the list's
        /// SelectedIndexChanged handler wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tsmiClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tsmiRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tsmiReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.resetARNIToDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tsmiLogging = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.m_splContainer = new System.Windows.Forms.SplitContainer();
            this.m_btnRemoveDevice = new System.Windows.Forms.Button();
            this.m_btnAddDevice = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_lbDevices = new System.Windows.Forms.ListBox();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.m_arniConfigurationControl = new Ixdalin.Omneo.Arni.UI.Controls.ArniConfigurationControl();
            this.panelIxdalinBlue = new System.Windows.Forms.Panel();
            this.panelIxdalinNameAndLogo = new System.Windows.Forms.Panel();
            this.m_pbIxdalinLogo = new System.Windows.Forms.PictureBox();
            this.labelIxdalinProductName = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splContainer)).BeginInit();
            this.m_splContainer.Panel1.SuspendLayout();
            this.m_splContainer.Panel2.SuspendLayout();
            this.m_splContainer.SuspendLayout();
            this.panelIxdalinNameAndLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbIxdalinLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_tsmiNew,
            this.m_tsmiOpen,
            this.m_tsmiClose,
            this.toolStripSeparator2,
            this.m_tsmiSave,
            this.m_tsmiSaveAs,
            this.m_tsmiRestore,
            this.m_tsmiReplace,
            this.resetARNIToDefaultToolStripMenuItem,
            this.toolStripSeparator1,
            this.m_tsmiExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // m_tsmiNew
            // 
            this.m_tsmiNew.Name = "m_tsmiNew";
            resources.ApplyResources(this.m_tsmiNew, "m_tsmiNew");
            this.m_tsmiNew.Click += new System.EventHandler(this.OnNewNetworkConfigurationTSMIClicked);
            // 
            // m_tsmiOpen
            // 
            this.m_tsmiOpen.Name = "m_tsmiOpen";
            resources.ApplyResources(this.m_tsmiOpen, "m_tsmiOpen");
            this.m_tsmiOpen.Click += new System.EventHandler(this.OnOpenConfigurationTSMIClicked);
            // 
            // m_tsmiClose
            // 
            this.m_tsmiClose.Name = "m_tsmiClose";
            resources.ApplyResources(this.m_tsmiClose, "m_tsmiClose");
            this.m_tsmiClose.Click += new System.EventHandler(this.OnCloseConfigurationTSMIClicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // m_tsmiSave
            // 
            this.m_tsmiSave.Name = "m_tsmiSave";
            resources.ApplyResources(this.m_tsmiSave, "m_tsmiSave");
            this.m_tsmiSave.Click += new System.EventHandler(this.OnSaveConfigurationTSMIClicked);
            // 
            // m_tsmiSaveAs
            // 
            this.m_tsmiSaveAs.Name = "m_tsmiSaveAs";
            resources.ApplyResources(this.m_tsmiSaveAs, "m_tsmiSaveAs");
            this.m_tsmiSaveAs.Click += new System.EventHandler(this.OnSaveConfigurationTSMIClicked);
            // 
            // m_tsmiRestore
            // 
            this.m_tsmiRestore.Name = "m_tsmiRestore";
            resources.ApplyResources(this.m_tsmiRestore, "m_tsmiRestore");
            this.m_tsmiRestore.Click += new System.EventHandler(this.OnRestoreFromARNIsTSMIClicked);
            // 
            // m_tsmiReplace
            // 
            this.m_tsmiReplace.Name = "m_tsmiReplace";
            resources.ApplyResources(this.m_tsmiReplace, "m_tsmiReplace");
            this.m_tsmiReplace.Click += new System.EventHandler(this.OnReplaceARNITSMIClicked);
            // 
            // resetARNIToDefaultToolStripMenuItem
            // 
            this.resetARNIToDefaultToolStripMenuItem.Name = "resetARNIToDefaultToolStripMenuItem";
            resources.ApplyResources(this.resetARNIToDefaultToolStripMenuItem, "resetARNIToDefaultToolStripMenuItem");
            this.resetARNIToDefaultToolStripMenuItem.Click += new System.EventHandler(this.OnResetARNIToDefaultTSMIClicked);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_tsmiExit
            // 
            this.m_tsmiExit.Name = "m_tsmiExit";
            resources.ApplyResources(this.m_tsmiExit, "m_tsmiExit");
            this.m_tsmiExit.Click += new System.EventHandler(this.OnExitTSMIClicked);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_tsmiLogging});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // m_tsmiLogging
            // 
            this.m_tsmiLogging.Name = "m_tsmiLogging";
            resources.ApplyResources(this.m_tsmiLogging, "m_tsmiLogging");
            this.m_tsmiLogging.Click += new System.EventHandler(this.OnViewLoggingTSMIClicked);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_tsmiAbout});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // m_tsmiAbout
            // 
            this.m_tsmiAbout.Name = "m_tsmiAbout";
            resources.ApplyResources(this.m_tsmiAbout, "m_tsmiAbout");
            this.m_tsmiAbout.Click += new System.EventHandler(this.OnAboutTSMIClicked);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // m_splContainer
            // 
            resources.ApplyResources(this.m_splContainer, "m_splContainer");
            this.m_splContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splContainer.Name = "m_splContainer";
            // 
            // m_splContainer.Panel1
            // 
            this.m_splContainer.Panel1.Controls.Add(this.m_btnRemoveDevice);
            this.m_splContainer.Panel1.Controls.Add(this.m_btnAddDevice);
            this.m_splContainer.Panel1.Controls.Add(this.label1);
            this.m_splContainer.Panel1.Controls.Add(this.m_lbDevices);
            // 
            // m_splContainer.Panel2
            // 
            this.m_splContainer.Panel2.Controls.Add(this.m_btnApply);
            this.m_splContainer.Panel2.Controls.Add(this.m_arniConfigurationControl);
            // 
            // m_btnRemoveDevice
            // 
            resources.ApplyResources(this.m_btnRemoveDevice, "m_btnRemoveDevice");
            this.m_btnRemoveDevice.Name = "m_btnRemoveDevice";
            this.m_btnRemoveDevice.UseVisualStyleBackColor = true;
            this.m_btnRemoveDevice.Click += new System.EventHandler(this.OnRemoveDeviceButtonClicked);
            // 
            // m_btnAddDevice
            // 
            resources.ApplyResources(this.m_btnAddDevice, "m_btnAddDevice");
            this.m_btnAddDevice.Name = "m_btnAddDevice";
            this.m_btnAddDevice.UseVisualStyleBackColor = true;
            this.m_btnAddDevice.Click += new System.EventHandler(this.OnAddDeviceButtonClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_lbDevices
            // 
            resources.ApplyResources(this.m_lbDevices, "m_lbDevices");
            this.m_lbDevices.FormattingEnabled = true;
            this.m_lbDevices.Name = "m_lbDevices";
            this.m_lbDevices.SelectedIndexChanged += new System.EventHandler(this.OnDevicesSelectedIndexChanged);
            // 
            // m_btnApply
            // 
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.UseVisualStyleBackColor = true;
            this.m_btnApply.Click += new System.EventHandler(this.OnApplyButtonClicked);
            // 
            // m_arniConfigurationControl
            // 
            resources.ApplyResources(this.m_arniConfigurationControl, "m_arniConfigurationControl");
            this.m_arniConfigurationControl.IgmpEnabled = false;
            this.m_arniConfigurationControl.IPAddressesReadOnly = false;
            this.m_arniConfigurationControl.HostNameReadOnly = false;
            this.m_arniConfigurationControl.Name = "m_arniConfigurationControl";
            this.m_arniConfigurationControl.Primary = true;
            this.m_arniConfigurationControl.ReadOnly = false;
            this.m_arniConfigurationControl.SingleSubnet = false;
            // 
            // panelIxdalinBlue
            // 
            resources.ApplyResources(this.panelIxdalinBlue, "panelIxdalinBlue");
            this.panelIxdalinBlue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(106)))));
            this.panelIxdalinBlue.Name = "panelIxdalinBlue";
            this.panelIxdalinBlue.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelIxdalinBluePaint);
            // 
            // panelIxdalinNameAndLogo
            // 
            resources.ApplyResources(this.panelIxdalinNameAndLogo, "panelIxdalinNameAndLogo");
            this.panelIxdalinNameAndLogo.BackColor = System.Drawing.Color.White;
            this.panelIxdalinNameAndLogo.Controls.Add(this.m_pbIxdalinLogo);
            this.panelIxdalinNameAndLogo.Controls.Add(this.labelIxdalinProductName);
            this.panelIxdalinNameAndLogo.Name = "panelIxdalinNameAndLogo";
            // 
            // m_pbIxdalinLogo
            // 
            resources.ApplyResources(this.m_pbIxdalinLogo, "m_pbIxdalinLogo");
            this.m_pbIxdalinLogo.Name = "m_pbIxdalinLogo";
            this.m_pbIxdalinLogo.TabStop = false;
            // 
            // labelIxdalinProductName
            // 
            resources.ApplyResources(this.labelIxdalinProductName, "labelIxdalinProductName");
            this.labelIxdalinProductName.Name = "labelIxdalinProductName";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelIxdalinNameAndLogo);
            this.Controls.Add(this.panelIxdalinBlue);
            this.Controls.Add(this.m_splContainer);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.m_splContainer.Panel1.ResumeLayout(false);
            this.m_splContainer.Panel1.PerformLayout();
            this.m_splContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splContainer)).EndInit();
            this.m_splContainer.ResumeLayout(false);
            this.panelIxdalinNameAndLogo.ResumeLayout(false);
            this.panelIxdalinNameAndLogo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbIxdalinLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
