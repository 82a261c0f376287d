namespace Ixdalin.Omneo.Arni.UI
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Forms;
    using Oca.Occ.DataTypes.Framework;
    using Ixdalin.Omneo.DataTypes;
    using Ixdalin.Omneo.Arni.Interfaces;
    using Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard;
    using Ixdalin.Omneo.Gui.Wizard;

    /// <summary>
    /// This is the wizard that is used to replace an ARNI with a new device.
    /// A number of wizard screens are displayed following the state of the connection
    /// and the user responses. ie
    /// 1. Request the user to select the ARNI to be replaced
    /// 2. Connect to the new ARNI and check that it has the same type
    /// 3. Write the stored configuration of the replaced ARNI to the new device
    /// </summary>
    public class ReplaceArniWizard : ArniWizardBase, IWizard, IDisposable
    {
        #region Nested classes

        /// <summary>
        /// One step per screen field. m_currentScreen holds the step whose screen is shown, and
        /// both navigation properties switch on it, so a new screen needs a value here and a case
        /// in each switch.
        /// </summary>
        private enum ConfigWizardSteps
        {
            Start_Screen,
            Replace_Screen2,
            Replace_Screen3,
            Replace_Screen4,
            Replace_Screen5,
            Replace_Screen6,
            Replace_Screen7,
            Replace_Screen8,
            Replace_Screen9,
            Replace_Screen10
        }
        #endregion Nested classes

        #region Wizard Screens
        /// <summary>
        /// This is the only screen built once. Every other screen is recreated on the way forward
        /// so that its text matches the current selection and connection result.
        /// </summary>
        private WizardStartEndControl m_StartScreen = new WizardStartEndControl(Properties.Resources.ReplaceARNIWizardText,
            Properties.Resources.ReplaceARNIWelcomeText, false);
        /// <summary>
        /// This screen prompts the user to select the ARNI that they want to replace.
        /// </summary>
        private SelectArniControl m_Replace_Screen2;
        /// <summary>
        /// This screen tells the user which type of ARNI they have to connect.
        /// </summary>
        private WizardTextControl m_Replace_Screen3;
        /// <summary>
        /// This screen is displayed when the wizard failed to connect.
        /// </summary>
        private WizardTextControl m_Replace_Screen4;
        /// <summary>
        /// This end screen is displayed when the wizard failed to connect to the ARNI.
        /// </summary>
        private WizardStartEndControl m_Replace_Screen5;
        /// <summary>
        /// This screen is displayed when the connected device does not have the same type as the device to be replaced.
        /// </summary>
        private WizardTextControl m_Replace_Screen6;
        /// <summary>
        /// This end screen is displayed when the connected device does not have the same type as the device to be replaced.
        /// </summary>
        private WizardStartEndControl m_Replace_Screen7;
        /// <summary>
        /// This screen is displayed when the connected device has the same type as the device to be replaced.
        /// </summary>
        private WizardTextControl m_Replace_Screen8;
        /// <summary>
        /// This screen tells the user the connected device was succesfully configured.
        /// </summary>
        private WizardTextControl m_Replace_Screen9;
        /// <summary>
        /// This screen tells the user the finished configuring the ARNI.
        /// </summary>
        WizardStartEndControl m_Replace_Screen10;

        #endregion Wizard Screens


        #region Private attributes
        /// <summary>
        /// Starts at Start_Screen, the enum's zero value. Reading PreviousControl or NextControl
        /// changes it.
        /// </summary>
        private ConfigWizardSteps m_currentScreen;
        /// <summary>
        /// Stays false until Next is pressed on Screen10. Both failure end screens set it to false.
        /// </summary>
        private bool m_bSuccess;
        private ConfigureArniForm m_configureArniForm;
        /// <summary>
        /// Holds the stored configuration of the device being replaced. It is looked up by that
        /// device's IP address after a successful connection and is written to the new device from
        /// Screen8.
        /// </summary>
        private ArniConfiguration m_singleArniConfiguration;
        private ArniNetworkConfiguration m_configuration;
        private Collection<ArniDeviceState> m_arniStates;
        #endregion Private attributes

        #region Constructors

        /// <summary>
        /// Constructor for the Wizard form.
        /// </summary>
        public ReplaceArniWizard(OcaONo networkONo, ArniNetworkConfiguration configuration, IArniDevice arniDevice, Collection<ArniDeviceState> arniStates)
            : base(networkONo, arniDevice)
        {
            // Only references are kept here. A null arniStates is not noticed until
            // SelectArniControl throws ArgumentNullException when leaving the start screen.
            m_configuration = configuration;
            m_arniStates = arniStates;
        }
        #endregion Constructors

        #region Wizard page start & end
        #region IWizard Members

        public string DialogText
        {
            get
            {
                return Properties.Resources.ReplaceARNIWizardText;
            }
        }
        /// <summary>
        /// Return the start screen
        /// </summary>
        public IWizardControl Start
        {
            get
            {
                return m_StartScreen;                    
            }
        }

        /// <summary>
        /// This returns the next wizard screen that should be displayed when the user selects the back button.
        /// </summary>
        public IWizardControl PreviousControl
        {
            get
            {
                // Back reuses the screen instance already built, so that screen keeps the text it
                // was created with.
                IWizardControl previousScreen = null;

                // Each read of this property moves m_currentScreen one step back, so it must be
                // read exactly once per Back press.
                switch (m_currentScreen)
                {
                    case ConfigWizardSteps.Replace_Screen2:
                        previousScreen = m_StartScreen;
                        m_currentScreen = ConfigWizardSteps.Start_Screen;
                        break;

                    case ConfigWizardSteps.Replace_Screen3:
                        previousScreen = m_Replace_Screen2;
                        m_currentScreen = ConfigWizardSteps.Replace_Screen2;
                        break;

                    case ConfigWizardSteps.Replace_Screen4:
                        previousScreen = m_Replace_Screen3;
                        m_currentScreen = ConfigWizardSteps.Replace_Screen3;
                        break;

                    case ConfigWizardSteps.Replace_Screen5:
                        previousScreen = m_Replace_Screen4;
                        m_currentScreen = ConfigWizardSteps.Replace_Screen4;
                        break;

                    // Screen4, Screen6 and Screen8 are all reached from Screen3, depending on the
                    // connection result and the type check, so all three lead back to Screen3.
                    case ConfigWizardSteps.Replace_Screen6:
                        previousScreen = m_Replace_Screen3;
                        m_currentScreen = ConfigWizardSteps.Replace_Screen3;
                        break;
                    
                    case ConfigWizardSteps.Replace_Screen7:
                        previousScreen = m_Replace_Screen6;
                        m_currentScreen = ConfigWizardSteps.Replace_Screen6;
                        break;

                    case ConfigWizardSteps.Replace_Screen8:
                        previousScreen = m_Replace_Screen3;
                        m_currentScreen = ConfigWizardSteps.Replace_Screen3;
                        break;

                    case ConfigWizardSteps.Replace_Screen9:
                        previousScreen = m_Replace_Screen8;
                        m_currentScreen = ConfigWizardSteps.Replace_Screen8;
                        break;

                    case ConfigWizardSteps.Replace_Screen10:
                        previousScreen = m_Replace_Screen9;
                        m_currentScreen = ConfigWizardSteps.Replace_Screen9;
                        break;

                    // On the start screen Back yields null and the step is left unchanged.
                    case ConfigWizardSteps.Start_Screen:
                    default:
                        break;
                }

                return previousScreen;
            }
        }

        /// <summary>
        /// This returns the next wizard screen that should be displayed when the user selects the next button.
        /// </summary>
        public IWizardControl NextControl
        {
            get
            {
                // Stays null on the three end screens. It also stays null for a connection or
                // write status not handled below, in which case the step is left unchanged.
                IWizardControl nextScreen = null;

                switch (m_currentScreen)
                {
                    case ConfigWizardSteps.Start_Screen:
                        {
                            // The old list control is disposed before a new one is built. Each
                            // forward pass rebuilds the list from m_arniStates, so any earlier
                            // selection is dropped.
                            if (null != m_Replace_Screen2)
                            {
                                m_Replace_Screen2.Dispose();
                            }

                            m_Replace_Screen2 = new SelectArniControl(Properties.Resources.ReplaceARNIWizardText,
                                Properties.Resources.WizardStep1 +
                                Properties.Resources.ReplaceWizardReplaceARNI,
                                m_arniStates);

                            nextScreen = m_Replace_Screen2;
                            m_currentScreen = ConfigWizardSteps.Replace_Screen2;
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen2:
                        {
                            // Next is always enabled on the selection screen, so an empty
                            // selection is caught here and the wizard stays on Screen2.
                            if (null != m_Replace_Screen2.SelectedDevice)
                            {
                                if (null != m_Replace_Screen3)
                                {
                                    m_Replace_Screen3.Dispose();
                                }

                                // Enterprise, Profi and IntelArni units are all asked for as the
                                // Enterprise type. Any other type is asked for as Standard.
                                m_Replace_Screen3 = new WizardTextControl(Properties.Resources.ReplaceARNIWizardText,
                                    Properties.Resources.WizardStep2 +
                                    Properties.Resources.WizardStepTextConnectToRetrieve,
                                    String.Format(CultureInfo.CurrentCulture, Properties.Resources.WizardReplaceTypeConnect,
                                    ((ArniDeviceState.DeviceType.Enterprise == ((ArniDeviceState)m_Replace_Screen2.SelectedDevice).ArniType ||
                                    ArniDeviceState.DeviceType.Profi == ((ArniDeviceState)m_Replace_Screen2.SelectedDevice).ArniType ||
                                    ArniDeviceState.DeviceType.IntelArni == ((ArniDeviceState)m_Replace_Screen2.SelectedDevice).ArniType) ?
                                    Properties.Resources.TypeEnterprise : Properties.Resources.TypeStandard)));

                                nextScreen = m_Replace_Screen3;
                                m_currentScreen = ConfigWizardSteps.Replace_Screen3;
                            }
                            else
                            {
                                MessageBox.Show(Properties.Resources.NoARNISelected, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                                nextScreen = m_Replace_Screen2;
                                m_currentScreen = ConfigWizardSteps.Replace_Screen2;
                            }
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen3:
                        {
                            ArniConfiguration arniConfig = null;
                            // The connection attempt runs synchronously inside this getter, so the
                            // next screen depends on its result.
                            switch (ConnectToDefault(out arniConfig))
                            {
                                case ConnectionStatus.OK:
                                    {
                                        // If the plug-in connects to the last successfully connected, we assume it's 
                                        // the same ARNI we selected, so that we must call this
                                        m_singleArniConfiguration = m_configuration.GetConfiguration(((ArniDeviceState)m_Replace_Screen2.SelectedDevice).IPAddress);                                        

                                        // Only Standard versus non-Standard has to match. For
                                        // example, a stored Standard unit with a connected
                                        // Standard unit goes on to Screen8, while a stored
                                        // Standard unit with a connected non-Standard unit goes to
                                        // Screen6.
                                        if((OmneoArniDeviceType.Enterprise == arniConfig.DeviceType && OmneoArniDeviceType.Enterprise == m_singleArniConfiguration.DeviceType)
                                            || (OmneoArniDeviceType.Enterprise != arniConfig.DeviceType && OmneoArniDeviceType.Enterprise != m_singleArniConfiguration.DeviceType))
                                        {
                                            if (null != m_Replace_Screen8)
                                            {
                                                m_Replace_Screen8.Dispose();
                                            }

                                            m_Replace_Screen8 = new WizardTextControl(Properties.Resources.ReplaceARNIWizardText,
                                                Properties.Resources.WizardStep3 +
                                                Properties.Resources.WizardStepTextConfigureNewARNI,
                                                String.Format(CultureInfo.CurrentCulture, Properties.Resources.WizardReplaceConnectCorrectType,
                                                (OmneoArniDeviceType.Enterprise == arniConfig.DeviceType) ? Properties.Resources.TypeEnterprise : Properties.Resources.TypeStandard));

                                            nextScreen = m_Replace_Screen8;
                                            m_currentScreen = ConfigWizardSteps.Replace_Screen8;
                                        }                                        
                                        else
                                        {
                                            if (null != m_Replace_Screen6)
                                            {
                                                m_Replace_Screen6.Dispose();
                                            }

                                            m_Replace_Screen6 = new WizardTextControl(Properties.Resources.ReplaceARNIWizardText,
                                                Properties.Resources.WizardStep2 +
                                                Properties.Resources.WizardStepTextConnectToRetrieve,
                                                String.Format(CultureInfo.CurrentCulture, Properties.Resources.WizardReplaceConnectWrongType,
                                                (OmneoArniDeviceType.Enterprise == arniConfig.DeviceType) ? Properties.Resources.TypeEnterprise : Properties.Resources.TypeStandard));

                                            nextScreen = m_Replace_Screen6;
                                            m_currentScreen = ConfigWizardSteps.Replace_Screen6;
                                        }
                                    }
                                    break;

                                // After a failed connection only the failure end screen lies
                                // ahead. Back from Screen4 returns to Screen3 so the user can try
                                // again.
                                case ConnectionStatus.Failed:
                                    if (null != m_Replace_Screen4)
                                    {
                                        m_Replace_Screen4.Dispose();
                                    }


                                    m_Replace_Screen4 = new WizardTextControl(Properties.Resources.ReplaceARNIWizardText,
                                        Properties.Resources.WizardStep2 +
                                        Properties.Resources.WizardStepTextConnectToRetrieve,
                                        Properties.Resources.WizardConnectFailed);

                                    nextScreen = m_Replace_Screen4;
                                    m_currentScreen = ConfigWizardSteps.Replace_Screen4;
                                    break;

                                // Cancelling the connection keeps the user on Screen3 without
                                // rebuilding it.
                                case ConnectionStatus.CancelPressed:
                                    nextScreen = m_Replace_Screen3;
                                    m_currentScreen = ConfigWizardSteps.Replace_Screen3;
                                    break;
                            }
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen4:
                        {
                            // Screen5 and Screen7 are separate instances with the same failure
                            // text, one per failure path, so Back from each returns to the screen
                            // that led there.
                            if (null != m_Replace_Screen5)
                            {
                                m_Replace_Screen5.Dispose();
                            }

                            m_Replace_Screen5 = new WizardStartEndControl(Properties.Resources.ReplaceARNIWizardText,
                                Properties.Resources.WizardReplaceEndfail,
                                true);

                            nextScreen = m_Replace_Screen5;
                            m_currentScreen = ConfigWizardSteps.Replace_Screen5;
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen5:
                        {
                            //This last screen is end wizard page. After this the wizard will display the 
                            //default finish screen, so we want to set the result to Success/false and 
                            //return null (as no more wizard can be displayed after this)
                            m_bSuccess = false;
                            nextScreen = null;
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen6:
                        {
                            if (null != m_Replace_Screen7)
                            {
                                m_Replace_Screen7.Dispose();
                            }

                            m_Replace_Screen7 = new WizardStartEndControl(Properties.Resources.ReplaceARNIWizardText,
                                Properties.Resources.WizardReplaceEndfail,
                                true);

                            nextScreen = m_Replace_Screen7;
                            m_currentScreen = ConfigWizardSteps.Replace_Screen7;
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen7:
                        {
                            //This last screen is end wizard page. After this the wizard will display the 
                            //default finish screen, so we want to set the result to Success/false and 
                            //return null (as no more wizard can be displayed after this)
                            m_bSuccess = false;
                            nextScreen = null;
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen8:
                        {                            
                            // A repeated Next on Screen8 replaces the previous form. The last form
                            // built is disposed along with the wizard.
                            if (null != m_configureArniForm)
                            {
                                m_configureArniForm.Dispose();
                            }
                            // The form edits m_singleArniConfiguration. Whether the device is
                            // treated as primary comes from the selection made on Screen2.
                            m_configureArniForm = new ConfigureArniForm(Properties.Resources.WizardStepTextConfigureNewARNI,
                                    m_singleArniConfiguration, ((ArniDeviceState)m_Replace_Screen2.SelectedDevice).Primary, 
                                    true, false,false,false, !m_configuration.MultipleSubnet, false);
                            // Modal dialog. Nothing is written unless the user confirms with OK.
                            if (DialogResult.OK == m_configureArniForm.ShowDialog())
                            {
                                // The selection decides what is written: the stored configuration
                                // itself for a primary device, otherwise its SecondaryDevice.
                                switch (WriteConfiguration(((ArniDeviceState)m_Replace_Screen2.SelectedDevice).Primary ? m_singleArniConfiguration : m_singleArniConfiguration.SecondaryDevice))
                                {
                                    case ConnectionStatus.OK:
                                        if (null != m_Replace_Screen9)
                                        {
                                            m_Replace_Screen9.Dispose();
                                        }

                                        m_Replace_Screen9 = new WizardTextControl(Properties.Resources.ReplaceARNIWizardText,
                                            Properties.Resources.WizardStep3 +
                                            Properties.Resources.WizardStepTextConfigureNewARNI,
                                            Properties.Resources.WizardReplaceSuccess);

                                        nextScreen = m_Replace_Screen9;
                                        m_currentScreen = ConfigWizardSteps.Replace_Screen9;

                                        break;

                                    case ConnectionStatus.Failed:
                                        {
                                            //Display warning that the new configuration could not be written to the device
                                            MessageBox.Show(Properties.Resources.ConnectionToDeviceLost, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
                                            // Going back to Screen3 means the next Next reconnects
                                            // before the write is attempted again.
                                            nextScreen = m_Replace_Screen3;
                                            m_currentScreen = ConfigWizardSteps.Replace_Screen3;
                                        }
                                        break;

                                    // Any other write status returns null and leaves the step on
                                    // Screen8.
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // A cancelled form leaves the user on Screen8 so the settings can
                                // be opened again.
                                nextScreen = m_Replace_Screen8;
                                m_currentScreen = ConfigWizardSteps.Replace_Screen8;
                            }
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen9:
                        {
                            if (null != m_Replace_Screen10)
                            {
                                m_Replace_Screen10.Dispose();
                            }

                            m_Replace_Screen10 = new WizardStartEndControl(Properties.Resources.ReplaceARNIWizardText,
                                Properties.Resources.WizardReplaceEndsuccess,
                                true);

                            nextScreen = m_Replace_Screen10;
                            m_currentScreen = ConfigWizardSteps.Replace_Screen10;
                        }
                        break;

                    case ConfigWizardSteps.Replace_Screen10:
                        {
                            //This last screen is end wizard page. After this the wizard will display the 
                            //default finish screen, so we want to set the result to Success/true and 
                            //return null (as no more wizard can be displayed after this)
                            m_bSuccess = true;
                            nextScreen = null;
                        }
                        break;
                }
                return nextScreen;
            }
        }

        /// <summary>
        /// True only after Next was pressed on Screen10.
        /// </summary>
        public bool Success
        {
            get { return m_bSuccess; }
        }
        #endregion IWizard Members
        #endregion Wizard page start & end 

        #region Utility methods
        /// <summary>
        /// Cleanup any managed resources allocated by this instance of the object.
        /// </summary>
        /// <param name="disposing">true to dispose of managed resources; otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            // base.Dispose runs in the finally, so the base class is cleaned up even if one of the
            // screens throws while being disposed.
            try
            {
                if (!this.Disposed)
                {
                    // The screens and the form are managed objects, so they are released only when
                    // disposing is true, never from a finalizer.
                    if (disposing)
                    {
                        // dispose managed resources
                        if (null != m_StartScreen)
                        {
                            m_StartScreen.Dispose();
                        }
                        if (null != m_Replace_Screen2)
                        {
                            m_Replace_Screen2.Dispose();
                        }
                        if (null != m_Replace_Screen3)
                        {
                            m_Replace_Screen3.Dispose();
                        }
                        if (null != m_Replace_Screen4)
                        {
                            m_Replace_Screen4.Dispose();
                        }
                        if (null != m_Replace_Screen5)
                        {
                            m_Replace_Screen5.Dispose();
                        }
                        if (null != m_Replace_Screen6)
                        {
                            m_Replace_Screen6.Dispose();
                        }
                        if (null != m_Replace_Screen7)
                        {
                            m_Replace_Screen7.Dispose();
                        }
                        if (null != m_Replace_Screen8)
                        {
                            m_Replace_Screen8.Dispose();
                        }
                        if (null != m_Replace_Screen9)
                        {
                            m_Replace_Screen9.Dispose();
                        }
                        if (null != m_Replace_Screen10)
                        {
                            m_Replace_Screen10.Dispose();
                        }
                        if (null != m_configureArniForm)
                        {
                            m_configureArniForm.Dispose();
                        }
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion Utility methods
    }
}
