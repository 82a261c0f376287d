using System.IO;
using System.Windows.Forms;
using Ixdalin.Omneo.Gui.Wizard;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.Arni.Interfaces;


namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    public partial class NewNetworkConfigWizard : ArniWizardBase, IWizard
    {
        #region Inner Types

        #region Overriden Methods

        /// <summary>
        /// Text for the wizard's dialog. It is read from the localized resources, so changing the
        /// wording means editing the resource entry, not this property.
        /// </summary>
        public string DialogText
        {
            get
            {
                return Resources.WizardNewDialogText;
            }
        }

        /// <summary>
        /// The first control shown when the wizard runs. It always returns the same m_Start_Screen
        /// instance, so the wizard always begins at one fixed screen.
        /// </summary>
        public IWizardControl Start
        {
            get
            {
                return m_Start_Screen;
            }
        }

        #endregion Overriden methods

        #endregion Inner Types

        /// <summary>
        /// Index into a collection of devices. Being an int, it starts at 0 until something assigns
        /// it.
        /// </summary>
        private int m_devicesIndex;
        /// <summary>
        /// Result flag for the configuration run. It starts false, so the outcome reads as
        /// unsuccessful until something sets it to true.
        /// </summary>
        private bool m_bSuccess;
        /// <summary>
        /// The wizard step currently shown. It holds a ConfigWizardSteps value, and starts at that
        /// enum's default until it is assigned.
        /// </summary>
        private ConfigWizardSteps m_currentScreen;
        /// <summary>
        /// Form used to configure a device. It starts null until it is created.
        /// </summary>
        private ConfigureArniForm m_configureArniForm;
        /// <summary>
        /// Dialog used to save the configuration to a file. It starts null until it is created.
        /// </summary>
        private SaveFileDialog m_saveFileDialog;
        /// <summary>
        /// Dialog used to load a configuration from a file. It starts null until it is created.
        /// </summary>
        private OpenFileDialog m_openFileDialog;
        /// <summary>
        /// Readiness flag. It starts false until something sets it to true.
        /// </summary>
        private bool m_bReady;

        /// <summary>
        /// The network configuration being built by the wizard. It is kept apart from
        /// m_connectedConfiguration, so the two can differ while the wizard runs.
        /// </summary>
        private ArniNetworkConfiguration m_configuration;
        /// <summary>
        /// Configuration for the connected device, held apart from the network configuration above.
        /// </summary>
        private ArniConfiguration m_connectedConfiguration;

        //Wizard specific Screen Controls
        #region Wizard - ARNI

        /// <summary>
        /// Choose which type of ARNI device you will be connecting,
        /// either control or ARNI-E.
        /// </summary>
        private ChooseARNIEorSControl m_Single_Screen3;

        /// <summary>
        /// "You have not yet provided the ARNI-E/S with an IP address..."
        /// </summary>
        private WizardTextControl m_Single_Screen4;

        /// <summary>
        /// Simple Introduction.
        /// </summary>
        private WizardTextControl m_Single_Screen5;

        /// <summary>
        /// Confirmation screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen6;

        /// <summary>
        /// Message that a default Addressing Scan is about to take place
        /// </summary>
        private WizardTextControl m_Single_Screen7;

        /// <summary>
        /// Perform Auto IP Scan Screen
        /// </summary>
        private WizardTextControl m_Single_Screen8;

        /// <summary>
        /// Lists all Devices found on the bus
        /// </summary>
        private WizardTextControl m_Single_Screen9;

        /// <summary>
        /// Confirmation Screen - notifying the user that the bus is being configured
        /// </summary>
        private WizardStartEndControl m_Single_Screen10;

        /// <summary>
        /// Final Screen - Text
        /// </summary>
        private WizardTextControl m_Single_Screen16;
        /// <summary>
        /// Text screen in the single-device path. Its number comes straight after the final text
        /// screen m_Single_Screen16.
        /// </summary>
        private WizardTextControl m_Single_Screen17;

        /// <summary>
        /// Message that the Controller will be configured using the multicast IP address
        /// </summary>
        private WizardStartEndControl m_Single_Screen18;

        /// <summary>
        /// Provide help to the users as to which type of configuration they may want next.
        /// </summary>
        private WizardTextControl m_Single_Screen19;

        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen20;

        /// <summary>
        /// Done - Finish up message to the user.  Restart ARNI-Config 
        /// the Wizard and do another network configuration?
        /// </summary>
        private WizardTextControl m_Single_Screen21;

        /// <summary>
        /// Configuration saved to Configurations.xml File
        /// </summary>
        private WizardTextControl m_Single_Screen22;

        /// <summary>
        /// A start/end screen to allow configuration of the ARNI-
        /// devices with a user definable number of addresses.
        /// </summary>
        private WizardStartEndControl m_Single_Screen23;

        /// <summary>
        /// Introduces the devices to be configured
        /// </summary>
        private WizardTextControl m_Single_Screen24;

        /// <summary>
        /// The Preferred Address information
        /// </summary>
        private WizardTextControl m_Single_Screen25;

        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen26;

        /// <summary>
        /// Configuring all of the devices
        /// </summary>
        private WizardTextControl m_Single_Screen27;
     
        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen28;

        /// <summary>
        /// Scanning and configuring subnets for the ARNI-
        /// </summary>
        private WizardTextControl m_Single_Screen29;

        /// <summary>
        /// Item not Cascaded display the results of the scan and configuration
        /// </summary>
        private WizardTextControl m_Single_Screen30;

        /// <summary>
        /// End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen30END;

        /// <summary>
        /// Item IS Cascaded display the results of the scan and configuration
        /// </summary>
        private WizardTextControl m_Single_Screen31;

        /// <summary>
        /// Wait for the configuration to end and display the results to the user.
        /// </summary>
        private WizardTextControl m_Single_Screen32;

        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen33;

        /// <summary>
        /// Configure the K-Bridge.
        /// </summary>
        private WizardTextControl m_Single_Screen34;

        /// <summary>
        /// Introduction to configuring the K-Bridge
        /// and the informing the user what to do between screens
        /// and that they can elect for a default self addressing scan.
        /// </summary>
        private WizardTextControl m_Single_Screen35;

        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen36;

        /// <summary>
        /// Instruct the user to remove a device
        /// </summary>
        private WizardTextControl m_Single_Screen37;

        /// <summary>
        /// Instruct the user that no device found and to reconnect
        /// </summary>
        private WizardTextControl m_Single_Screen38;

        /// <summary>
        /// Instruct the user to insert a K-Bridge to be configured
        /// </summary>
        private WizardTextControl m_Single_Screen39;

        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen40;

        /// <summary>
        /// Do you want to proceed with the configuration?
        /// </summary>
        private WizardTextControl m_Single_Screen41;

        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen42;

        /// <summary>
        /// Configuring ...  Please Wait
        /// </summary>
        private WizardTextControl m_Single_Screen43;

        /// <summary>
        /// The configuration was successful
        /// </summary>
        private WizardTextControl m_Single_Screen44;

        /// <summary>
        /// End Screen
        /// </summary>
        private WizardStartEndControl m_Single_Screen45;

        #endregion Wizard - ARNI

        #region Wizard - ARNI

        /// <summary>
        /// Subnet-count screen in the multiple-device path. The path also has a second one,
        /// m_Multi_Screen35, so edits may need to be made to both.
        /// </summary>
        private NrSubnetsControl m_Multi_Screen2;

        /// <summary>
        /// Allows the user to add Addresses to be configured
        /// </summary>
        private AddAddressesControl m_Multi_Screen3;

        /// <summary>
        /// Opportunity to cancel configuration
        /// </summary>
        private WizardTextControl m_Multi_Screen4;

        /// <summary>
        /// Quick configuration please wait
        /// </summary>
        private WizardTextControl m_Multi_Screen5;

        /// <summary>
        /// Item not Cascaded - display the results of the scan and configuration
        /// </summary>
        private WizardTextControl m_Multi_Screen6;

        /// <summary>
        /// End Screen
        /// </summary>
        private WizardStartEndControl m_Multi_Screen7;

        /// <summary>
        /// Item IS Cascaded - display the results of the scan and configuration
        /// </summary>
        private WizardTextControl m_Multi_Screen8;

        /// <summary>
        /// Wait for the configuration to end and display the results to the user.
        /// </summary>
        private WizardTextControl m_Multi_Screen9;

        /// <summary>
        /// Scanning and configuring subnets for the ARNI-
        /// </summary>
        private WizardTextControl m_Multi_Screen10;

        /// <summary>
        /// Text screen in the multiple-device path. It comes between the subnet scanning screen
        /// m_Multi_Screen10 and the start or end screen m_Multi_Screen12.
        /// </summary>
        private WizardTextControl m_Multi_Screen11;

        /// <summary>
        /// Start or end screen in the multiple-device path.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen12;

        /// <summary>
        /// Configure the K-Bridge.
        /// </summary>
        private WizardTextControl m_Multi_Screen16;

        /// <summary>
        /// Introduction to configuring the K-Bridge
        /// and the informing the user what to do between screens
        /// and that they can elect for a default self addressing scan.
        /// </summary>
        private WizardTextControl m_Multi_Screen17;

        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Multi_Screen18;

        /// <summary>
        /// Instruct the user to remove a device
        /// </summary>
        private WizardTextControl m_Multi_Screen19;

        /// <summary>
        /// Start or end screen. Its number comes between the screen that asks the user to remove a
        /// device and the screen that asks the user to insert a K-Bridge.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen20;

        /// <summary>
        /// Instruct the user to insert a K-Bridge to be configured
        /// </summary>
        private WizardTextControl m_Multi_Screen21;

        /// <summary>
        /// Text screen in the multiple-device path, just before the screen that asks whether to go
        /// on with the configuration.
        /// </summary>
        private WizardTextControl m_Multi_Screen22;

        /// <summary>
        /// Do you want to proceed with the configuration?
        /// </summary>
        private WizardTextControl m_Multi_Screen23;

        /// <summary>
        /// Start or End Screen
        /// </summary>
        private WizardStartEndControl m_Multi_Screen24;

        /// <summary>
        /// Configuring ...  Please Wait
        /// </summary>
        private WizardTextControl m_Multi_Screen25;

        /// <summary>
        /// The configuration was successful
        /// </summary>
        private WizardTextControl m_Multi_Screen26;

        /// <summary>
        /// Text screen in the multiple-device path that comes after the success screen
        /// m_Multi_Screen26.
        /// </summary>
        private WizardTextControl m_Multi_Screen27;

        /// <summary>
        /// Start or end screen in the multiple-device path.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen28;

        /// <summary>
        /// Text screen in the multiple-device path.
        /// </summary>
        private WizardTextControl m_Multi_Screen29;

        /// <summary>
        /// Start or end screen in the multiple-device path.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen30;

        /// <summary>
        /// Text screen in the multiple-device path.
        /// </summary>
        private WizardTextControl m_Multi_Screen31;

        /// <summary>
        /// Text screen in the multiple-device path.
        /// </summary>
        private WizardTextControl m_Multi_Screen32;

        /// <summary>
        /// Text screen in the multiple-device path.
        /// </summary>
        private WizardTextControl m_Multi_Screen33;

        /// <summary>
        /// Start or end screen. It comes just before the second subnet-count screen.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen34;

        /// <summary>
        /// Second subnet-count screen, which is of the same type as m_Multi_Screen2.
        /// </summary>
        private NrSubnetsControl m_Multi_Screen35;

        /// <summary>
        /// Allows the user to add Addresses to be configured
        /// </summary>
        private AddAddressesControl m_Multi_Screen36;

        /// <summary>
        /// Text screen. It comes between the second address entry screen and the addressing scan
        /// message.
        /// </summary>
        private WizardTextControl m_Multi_Screen37;

        /// <summary>
        /// Message that a default Addressing Scan is about to take place
        /// </summary>
        private WizardTextControl m_Multi_Screen38;

        /// <summary>
        /// Start or end screen in the multiple-device path.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen39;

        /// <summary>
        /// Lists all Devices found on the bus
        /// </summary>
        private WizardTextControl m_Multi_Screen40;

        /// <summary>
        /// Confirmation Screen - notifying the user that the bus is being configured
        /// </summary>
        private WizardStartEndControl m_Multi_Screen41;

        /// <summary>
        /// Final Screen - Text
        /// </summary>
        private WizardTextControl m_Multi_Screen42;
        /// <summary>
        /// Text screen in the multiple-device path that comes after the final text screen
        /// m_Multi_Screen42.
        /// </summary>
        private WizardTextControl m_Multi_Screen43;

        /// <summary>
        /// Message that the Controller will be configured using the multicast IP address
        /// </summary>
        private WizardTextControl m_Multi_Screen44;

        /// <summary>
        /// Start or end screen in the multiple-device path.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen45;

        /// <summary>
        /// Text screen in the multiple-device path, just before the finish-up message.
        /// </summary>
        private WizardTextControl m_Multi_Screen46;

        /// <summary>
        /// Done - Finish up message to the user.  Restart ARNI-Config 
        /// the Wizard and do another network configuration?
        /// </summary>
        private WizardTextControl m_Multi_Screen47;

        /// <summary>
        /// Configuration saved to Configurations.xml File
        /// </summary>
        private WizardTextControl m_Multi_Screen48;

        /// <summary>
        /// A start/end screen to allow configuration of the ARNI-
        /// devices with a user definable number of addresses.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen49;

        /// <summary>
        /// Introduces the devices to be configured
        /// </summary>
        private WizardTextControl m_Multi_Screen50;

        /// <summary>
        /// Start or end screen in the multiple-device path.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen51;

        /// <summary>
        /// Text screen in the multiple-device path.
        /// </summary>
        private WizardTextControl m_Multi_Screen52;

        /// <summary>
        /// Configuring all of the devices
        /// </summary>
        private WizardTextControl m_Multi_Screen53;

        /// <summary>
        /// Text screen in the multiple-device path.
        /// </summary>
        private WizardTextControl m_Multi_Screen54;

        /// <summary>
        /// Start or end screen, and the last screen field declared in the multiple-device path.
        /// </summary>
        private WizardStartEndControl m_Multi_Screen55;

        #endregion Wizard - ARNI
    }
}
