using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Gui;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.HostInterface.Windows;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.ViewModel;
using Oca.HostInterface.Interfaces;
using Oca.HostInterface.Windows;
using Oca.Ocf;
using Oca.Ocp1;
using Oca.Occ.ControlClasses.Agents;
using Oca.Occ.ControlClasses.Managers;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.MelriRia.ApplicationLayer
{
    public class MainController : IDisposable
    {
        // ===========================================
        //              Attributes
        // ===========================================

        #region Static attributes

// OcaDirector
private OcfHostInterfaceWindowsFactory m_ocfFactory = null;
private Ocp1HostInterfaceWindowsFactory m_ocp1Factory = null;
private OmneoHostInterfaceWindowsFactory m_omneoFactory = null;
private OcaDirector m_director = null;
private static OmneoOcp1Network s_network = null;
private DeviceAdministration m_deviceAdministration = null;

// Misc
private bool m_bTerminating = false;
private Thread m_logThread = null;
private FileLogger m_fileLogger = null;
private const string MELRIRIA_LOGFILE_PREFIX = "MelriRiaLog";

// Logging queue
private BlockingQueue<LogMessageEventArgs> m_messageQueue = new BlockingQueue<LogMessageEventArgs>();
/// <summary>
/// Messages whose numeric level is above this value go only to the log file, never to listeners.
/// </summary>
uint m_logLevel = (uint)LogLevel.Info;

    /// <summary>
    /// Intentionally empty: all set-up happens in Initialize, so creating the singleton has no side
    /// effects.
    /// </summary>
    public MainController()
    {

    }

/// <summary>
/// The MainController instance.
/// </summary>
private static MainController s_instance = new MainController();
/// <summary>
/// Static initializers run in textual order, so this path is still null while s_instance is being
/// constructed. The constructor must not use it. DoNotVerify returns the path even when the folder
/// does not exist yet.
/// </summary>
private static string s_melriRiaLogLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Ixdalin", "OMNEO", "MelriRiaLog");

#endregion

        // ===========================================
        //              Delegates
        // ===========================================

        #region Static attributes

/// <summary>
/// Update the splash progress screen
/// </summary>
private event EventHandler<ProgressMessageEventArgs> m_initializationMessageEvent;

/// <summary>
/// Local log event to be shared between the main form and dante lib
/// </summary>
public event EventHandler<LogMessageEventArgs> LogMessage;
#endregion

        // ===========================================
        //              Properties
        // ===========================================

        #region Properties

/// <summary>
/// MainController Singleton
/// </summary>
public static MainController Instance
{
    get { return s_instance; }
}

/// <summary>
/// OMNEO network object
/// </summary>
public static Ocp1Network LocalNetwork
{
    // Null until the network is constructed during Initialize. It stays null if start-up stops
    // before that point.
    get
    {
        return s_network;
    }
}

/// <summary>
/// Null until InitializeViewModel has run.
/// </summary>
public ViewModelController ViewModelController
{
    get
    {
        return m_viewModelController;
    }
}
#endregion

        // ===========================================
        //              Methods
        // ===========================================

        #region Initialization methods

/// <summary>
/// Create all OMNEO layers.
/// </summary>
public void Initialize(EventHandler<ProgressMessageEventArgs> initializationMessageEvent)
{
    // Initialize splash screen message event
    m_initializationMessageEvent = initializationMessageEvent;

    // Initialize the logging level.
    InitializeLogging();

    // Initialize the user interface
    InitializeViewModel();

    // Initialize facade and flowmanager
    InitializeBusinessLogic();

    // Initialize OMNEO and dante
    InitializeOmneoandDanteLayers();

    // Set the reference to the network.
    DeviceManager.Instance.SetOcp1Network(s_network);
}

private void InitializeLogging()
{
    // Must exist before InitializeOmneoandDanteLayers, which writes to it directly without a null
    // check.
    m_fileLogger = new FileLogger(s_melriRiaLogLocation, MELRIRIA_LOGFILE_PREFIX);

    Assembly asm = Assembly.GetExecutingAssembly();
    FileVersionInfo info = FileVersionInfo.GetVersionInfo(asm.Location);

    // InvariantCulture keeps the version text independent of the user's regional settings.
    m_fileLogger.AddLogMessage(string.Format(CultureInfo.InvariantCulture, "MelriRia v{0}", info.FileVersion));
    m_fileLogger.AddLogMessage(string.Format("System info "
        + "cmd={0} "
        + "currdir={1} "
        + "is64os={2} "
        + "is64proc={3} "
        + "mach={4} "
        + "os={5} "
        + "sysdir={6} "
        + "page={7} "
        + "userdom={8} "
        + "useract={9} "
        + "user={10} "
        + "clrversion={11} "
        + "set={12}",
        Environment.CommandLine,
        Environment.CurrentDirectory,
        Environment.Is64BitOperatingSystem,
        Environment.Is64BitProcess,
        Environment.MachineName,
        Environment.OSVersion,
        Environment.SystemDirectory,
        Environment.SystemPageSize,
        Environment.UserDomainName,
        Environment.UserInteractive,
        Environment.UserName,
        Environment.Version,
        Environment.WorkingSet));
}

/// <summary>
/// Create all OMNEO layers.
/// </summary>
private void InitializeOmneoandDanteLayers()
{
    // Update the init. screen
    m_initializationMessageEvent(this, new ProgressMessageEventArgs("Initialize OCA layers"));

    string strConfigName = string.Empty;

    try
    {
        // Failures creating the folder are swallowed. The config path below is still built from
        // this folder either way.
        if (Directory.Exists(GuiConstants.UserDataFolder) == false)
        {
            Directory.CreateDirectory(GuiConstants.UserDataFolder);
        }
    }
    catch (System.IO.IOException)
    {
    }
    catch (System.UnauthorizedAccessException)
    {
    }



    m_fileLogger.AddLogMessage("Initialize OCA logging");

    // Start the log thread first so we see everything going on.
    m_logThread = new Thread(HandleLogging);
    // Started before the HI layer registers OnLogMessage so that its messages are queued and
    // forwarded to listeners from the beginning.
    m_logThread.Start();

    // 0 means no interface. The selector overwrites nIndex, and start-up continues only if it
    // comes back non-zero.
    int nIndex = SettingsRepository.Instance.NetworkInterfaceIndex;		// 0 is invalid
    bool bCancelled = false;

    // The bound IP address of the selected interface
    String localInterfaceIp = string.Empty;

    // The client UUID, which could be displayed/modified by UI
    String uuid = string.Empty;

    UnicastIPAddressInformationCollection ipCollection = null;


    // Select NIC from known interfaces
    m_fileLogger.AddLogMessage("Selecting NIC");

    NICSelector.SelectNIC(Ixdalin.Omneo.Gui.SplashScreen.SplashForm, "MelriRia", "Please select a network interface to use", true, false, ref nIndex, ref uuid, ref localInterfaceIp, ref bCancelled, ref ipCollection);


    // all set
    bool bStartUp = nIndex != 0;

    if (bStartUp == false)
    {
        m_fileLogger.AddLogMessage("No valid network interface detected on this PC, not able to run.");
    }

    // Select and set the network interface index.
    if (bStartUp == true)
    {
        // Stored only for a non-zero index, so a failed selection never overwrites the saved
        // interface.
        SettingsRepository.Instance.NetworkInterfaceIndex = nIndex;
        SettingsRepository.Instance.Store();



        m_fileLogger.AddLogMessage("Verifying if Ixdalin DNS-SD Service is running");

        try
        {
            using (ServiceController service = new ServiceController("Ixdalin DNS-SD Service"))
            {
                switch (service.Status)
                {
                    case ServiceControllerStatus.Running:
                        m_fileLogger.AddLogMessage("Ixdalin DNS-SD Service Running");
                        break;
                    case ServiceControllerStatus.Stopped:
                        m_fileLogger.AddLogMessage("Ixdalin DNS-SD Service Stopped");
                        bStartUp = false;
                        break;
                    case ServiceControllerStatus.Paused:
                        m_fileLogger.AddLogMessage("Ixdalin DNS-SD Service Paused");
                        bStartUp = false;
                        break;
                    case ServiceControllerStatus.StopPending:
                        m_fileLogger.AddLogMessage("Ixdalin DNS-SD Service Stopping");
                        bStartUp = false;
                        break;
                    case ServiceControllerStatus.StartPending:
                        m_fileLogger.AddLogMessage("Ixdalin DNS-SD Service Starting");
                        bStartUp = false;
                        break;
                    default:
                        m_fileLogger.AddLogMessage("Ixdalin DNS-SD Service Status Changing");
                        bStartUp = false;
                        break;
                }

                // Continue even if the service is not running
                if (bStartUp == false)
                {
                    // Every service status is only logged. The switch may clear bStartUp, but this
                    // resets it, so only the ArgumentException path below stops start-up here.
                    bStartUp = true;
                }
            }
        }
        catch (System.ArgumentException)
        {
            // Service is not installed
            bStartUp = false;
        }
        catch (System.NotImplementedException)
        {
            // Mono has no service control; the status is unknown and, like every status, only logged.
            m_fileLogger.AddLogMessage("Ixdalin DNS-SD Service status unknown");
        }
    }

    if (bStartUp == true)
    {
        m_fileLogger.AddLogMessage(string.Format(CultureInfo.InvariantCulture, "Initializing HI layer. Using NIC {0} {1} {2}",
            nIndex, uuid, localInterfaceIp));
        m_fileLogger.AddLogMessage("Creating HI layer");

        // Create all factories.
        strConfigName = Path.Combine(GuiConstants.UserDataFolder, "MelriRia.ini");
        m_ocfFactory = new OcfHostInterfaceWindowsFactory(ENTROPY, strConfigName);
        m_ocp1Factory = new Ocp1HostInterfaceWindowsFactory();
        m_omneoFactory = new OmneoHostInterfaceWindowsFactory();


        // Register log callback
        OcfHostInterface.Instance.LogMessage += new EventHandler<LogMessageEventArgs>(OnLogMessage);

        // Initialize the HI layer.
        OcfHostInterface.Instance.Initialize(m_ocfFactory, 0, 0, 0, 0);
        // Applies after Initialize, so messages raised during Initialize itself are not filtered
        // by this level.
        OcfHostInterface.SetLogLevel(LogLevel.Warning);
        OcfHostInterface.LogInfo("Initializing local node...");

        // Initialize the HI layer.
        Ocp1HostInterface.Instance.Initialize(m_ocp1Factory, 0, 0, 0);
        OmneoHostInterface.Instance.Initialize(m_omneoFactory, 0, 0);

        // Create the device builder
        OcaDeviceBuilder obl = new OcaDeviceBuilder();

        m_director = new OcaDirector(obl, 0, false, true);

        // Construct the objects
        if (m_director.ConstructObjects() == true)
        {
            OcaDeviceManager.Instance.SetDeviceName(new OcaString(DeviceAdministration.OWN_NAME));

            // Create the OMNEO network object.
            List<Ocp1NetworkSystemInterfaceID> systemInterfaceList = new List<Ocp1NetworkSystemInterfaceID>();
            systemInterfaceList.Add(new Ocp1NetworkSystemInterfaceID((uint)nIndex));

            List<OmneoDeviceType> omneoDeviceTypeList = new List<OmneoDeviceType>();
            omneoDeviceTypeList.Add(OmneoDeviceType.Amplifier);

            // s_network stays null unless ConstructObjects succeeded. Dispose keys its network,
            // command handler and operational-state steps on it being non-null.
            s_network = new OmneoOcp1Network(9500, false, systemInterfaceList, new List<String>(), false, omneoDeviceTypeList);

            // Add this network to the root block.
            if (OcaBlock.RootBlock.AddObject(s_network) == true)
            {
                if (s_network.Initialize(0, 0, 0, 32768) == true)
                {
                    if (s_network.Startup() == OcaStatus.OK)
                    {
                            OcfHostInterface.LogInfo("Startup OCP.1 network with port {0} and secure port {1}",
                                s_network.InsecureListenSocketPort, s_network.SecureListenSocketPort);
                        bStartUp = true;
                    }
                    else
                    {
                        OcfHostInterface.LogError("Failed to startup network");
                        bStartUp = false;
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Failed to initialize network");
                    bStartUp = false;
                }
            }
            else
            {
                OcfHostInterface.LogError("Failed to add network object");
                bStartUp = false;
            }

        }
        else
        {
            OcfHostInterface.LogError("Failed to construct objects");
            bStartUp = false;
        }
    }

    // Init the command handler
    if (bStartUp == true)
    {
        // Command handler settings
        // Note: heartbeats need to be sent even while being busy
        OcaCommandHandlerController.Instance.HeartbeatTime = 3;
        OcaCommandHandlerController.Instance.RunTimeout = 1000;

        // On failure, bStartUp is cleared so that device administration, the thread limit and the
        // Normal state are all skipped.
        if (OcaCommandHandlerController.Instance.Initialize(0x1404) == false)
        {
            OcfHostInterface.LogError("Failed to initialize command handler controller");
            bStartUp = false;
        }
    }

    // Initialize Device Administration
    if (bStartUp == true)
    {
        OcfHostInterface.LogInfo("Starting application");

        m_deviceAdministration = new DeviceAdministration(s_network.ObjectNumber, (uint)nIndex, localInterfaceIp, (ushort)s_network.SecureListenSocketPort, (ushort)s_network.InsecureListenSocketPort, strConfigName);
        m_deviceAdministration.OnDeviceChanged += OnDeviceChanged;
        // Overwrites bStartUp with the result, so a failed administration start prevents the
        // operational state from being set to Normal.
        bStartUp = m_deviceAdministration.Initialize(false);

        if (bStartUp == false)
        {
            OcfHostInterface.LogInfo("Failed to initialize device administration");
        }
    }

    // Set the max of threads we should be using.
    if (bStartUp == true)
    {
        // Limits the thread pool for the whole process, not only for this controller's work.
        ThreadPool.SetMaxThreads(1, 1);
    }

    if (bStartUp == true)
    {
        OcfHostInterface.LogInfo("Local node initialized");

        // Reached only when every earlier step left bStartUp true.
        OcaDeviceManager.Instance.OperationalDeviceState = OcaDeviceManager.OperationalState.Normal;
    }

    if (bStartUp == false)
    {
        // Failure is only logged. Initialize returns normally in both cases.
        m_fileLogger.AddLogMessage("Invalid configuration, tearing down. If necessary send this log file to ixdalin for support.");
    }
}

/// <summary>
/// Must run after InitializeViewModel because it reads Instance.ViewModelController. Reading
/// through Instance also means this works only when called on the singleton.
/// </summary>
private void InitializeBusinessLogic()
{
    m_initializationMessageEvent(this, new ProgressMessageEventArgs("Initialize flowmanager"));

    // Initialize flowmanager last as it is responsible for flow connections
    FlowManager.Instance.Initialize();

    // When selection only is activated we can start restoring presets
    if (RestoreManager.Instance.Initialize(Instance.ViewModelController.LockAudioPresets) == false)
    {
        // Restore failed for some (ut known) reason so set default settings
        Instance.ViewModelController.LockAudioPresets = false;
    }
}

/// <summary>
/// Must run before InitializeBusinessLogic, which reads the controller created here.
/// </summary>
private void InitializeViewModel()
{
    m_initializationMessageEvent(this, new ProgressMessageEventArgs("Initialize user interface"));

    // Setting view model to the presenters
    m_viewModelController = new ViewModelController();
}

/// <summary>
/// A null argument is ignored. Added == false is treated as a removal.
/// </summary>
private void OnDeviceChanged(object sender, DeviceInfoEventArgs e)
{
    if (e != null)
    {
        if (e.Added)
        {
            // Add device to DeviceService
            DeviceService.Instance.AddDevice(e);
        }
        else
        {
            // Remove device from DeviceService
            DeviceService.Instance.RemoveDevice(e);
        }
    }
}
#endregion

#region IDisposable Members

/// <summary>
/// Dispose of this object
/// </summary>
public void Dispose()
{
    Dispose(true);
    GC.SuppressFinalize(this);
}

/// <summary>
/// Runs on whichever thread raises the host-interface event. The null check covers calls after
/// Dispose has cleared m_fileLogger.
/// </summary>
void OnLogMessage(object sender, LogMessageEventArgs e)
{
    // We got a message- store it in the file even if it's not interesting
    if (e != null)
    {
        if (m_fileLogger != null)
        {
            m_fileLogger.AddLogMessage(e.Message);
        }

        // Only log messages we are supposed to be showing
        if ((uint)e.LogLevel <= m_logLevel)
        {
            m_messageQueue.Enqueue(e);
        }
    }
}

/// <summary>
/// Log all messages in a thread, distributing messages to all listeners.
/// </summary>
void HandleLogging()
{
    // Try to get a message
    while (!m_bTerminating && !m_messageQueue.Closed)
    {
        // Dequeue blocks until a message arrives. Closing the queue in Dispose makes it throw
        // InvalidOperationException, and the loop condition then ends the thread.
        try
        {
            LogMessageEventArgs e = m_messageQueue.Dequeue();

            // Guard for the message being there and listeners to ensure the locking stuff works
            if (LogMessage != null && e != null)
            {
                LogMessage(this, e);
            }
        }
        // Exception occurs when a pull is called on a closed queue, nothing to do with that.
        catch (InvalidOperationException)
        {

        }
    }
}

/// <summary>
/// m_bTerminating makes this run only once. The queue is closed first so that the log thread wakes
/// from Dequeue and can exit before the Join below.
/// </summary>
protected virtual void Dispose(bool disposing)
{
    if (!m_bTerminating)
    {
        m_bTerminating = true;

        if (m_messageQueue != null)
        {
            m_messageQueue.Close();
        }

        // Unsubscribing before teardown stops device callbacks from reaching DeviceService after
        // it is disposed.
        if (m_deviceAdministration != null)
        {
            m_deviceAdministration.OnDeviceChanged -= OnDeviceChanged;
        }



        if (disposing)
        {
            // Dispose event dispatcher
            EventDispatcher.Instance.Dispose();

            // Shut down flowmanager after OCA is shutdown because it handles the flows
            RestoreManager.Instance.Shutdown();
            FlowManager.Instance.Shutdown();
            FlowManager.Instance.Dispose();
            DeviceService.Instance.Dispose();
            DeviceManager.Instance.Dispose();
        }

        if (s_network != null)
        {
            // The shutting-down state is announced before device administration and the network
            // are taken down.
            OcaDeviceManager.Instance.OperationalDeviceState = OcaDeviceManager.OperationalState.UnitShuttingDown;
        }

        // Terminate device administration
        if (m_deviceAdministration != null)
        {
            m_deviceAdministration.Terminate(false);
            if (disposing)
            {
                m_deviceAdministration.Dispose();
            }
            m_deviceAdministration = null;
        }

        if (s_network != null)
        {
            // The command handler is shut down before the network it runs on.
            OcaCommandHandlerController.Instance.Shutdown();
        }



        // Shutdown and disable the OCA network.
        if (s_network != null)
        {
            s_network.Shutdown();
            s_network.Teardown();
            // The network leaves the root block before DestructObjects so that it is not
            // destructed along with the other objects.
            OcaBlock.RootBlock.RemoveObject(s_network.ObjectNumber);
        }

        if (m_director != null)
        {
            m_director.DestructObjects();
        }

        if (s_network != null)
        {
            if (disposing)
            {
                s_network.Dispose();
            }
        }

        if (s_network != null)
            {
                if (disposing)
                {
                    OcaCommandHandlerController.Instance.Dispose();
                }
            }





        // Destroy all factories
        if (m_omneoFactory != null)
        {
            // Shutdown dante communication
            Ixdalin.Omneo.HostInterface.Interfaces.OmneoHostInterface.Instance.Terminate();
            if (disposing)
            {
                Ixdalin.Omneo.HostInterface.Interfaces.OmneoHostInterface.Instance.Dispose();
                m_omneoFactory.Dispose();
            }
            m_omneoFactory = null;
        }

        if (m_ocp1Factory != null)
        {
            // Shutdown OMNEO communication
            Ocp1HostInterface.Instance.Terminate();
            if (disposing)
            {
                Ocp1HostInterface.Instance.Dispose();
                m_ocp1Factory.Dispose();
            }
            m_ocp1Factory = null;
        }

        if (m_ocfFactory != null)
        {
            // Shutdown OCA communication
            OcfHostInterface.Instance.Terminate();
            if (disposing)
            {
                OcfHostInterface.Instance.Dispose();
                m_ocfFactory.Dispose();
            }
            m_ocfFactory = null;
        }

        if (m_logThread != null)
        {
            // Waits at most 10 ms. If the thread is still running, Abort raises
            // ThreadAbortException in it.
            if (!m_logThread.Join(10))
            {
                m_logThread.Abort();
            }
            m_logThread = null;
        }

        if (m_fileLogger != null)
        {
            // Shut down last, so that messages logged during the steps above are still written to
            // the file.
            m_fileLogger.Shutdown();
            m_fileLogger = null;
        }

        if (m_viewModelController != null)
        {
            if (disposing)
            {
                m_viewModelController.Dispose();
            }
        }
    }
}

#endregion

        // ===========================================
        //              Data
        // ===========================================


        #region Data members

private ViewModelController m_viewModelController;

private static readonly byte[] ENTROPY = new byte[]
{
// Placeholder: supply the real entropy bytes here.
0x00, 0x00, 0x00, 0x00
};

#endregion

    }
}
