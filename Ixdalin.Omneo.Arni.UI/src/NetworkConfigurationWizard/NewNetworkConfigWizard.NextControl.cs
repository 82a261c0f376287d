/*
 * Computes the next page of a multi-step wizard as the getter of the NextControl property. Each
 * read takes the step stored in m_currentScreen, decides from it and from values entered on
 * earlier pages which control comes next, stores the new step and returns that control. Along the
 * way the getter builds or reloads m_configuration, opens modal settings forms and file dialogs,
 * connects to devices through ConnectToDefault and writes settings through WriteConfiguration.
 * Steps covering several devices walk m_devicesIndex through m_configuration.Devices, and the
 * final pages set m_bSuccess and return null. Because reading the property changes state, reading
 * it twice advances the wizard twice.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Gui.Wizard;
using Ixdalin.Omneo.Gui;
using Ixdalin.Omneo.Arni.UI.Properties;


namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    public partial class NewNetworkConfigWizard: ArniWizardBase, IWizard, IDisposable
    {
        #region IWizard Members

        /// <summary>
        /// The start pages lead into three families of steps, each split by subnet count:
        /// preparation (Single_Screen3 to Single_Screen10, Multi_Screen2 to Multi_Screen12),
        /// applying a loaded file (Single_Screen16 to Single_Screen30END, Multi_Screen16 to
        /// Multi_Screen34) and configuration of connected devices (Single_Screen31 to
        /// Single_Screen45, Multi_Screen35 to Multi_Screen55). Single_Screen1 is shared by the
        /// single-subnet preparation and configuration paths. When a form or dialog is cancelled,
        /// each step returns its own control again with m_currentScreen unchanged. When a write
        /// loses the connection, each step goes back to its matching connect step.
        /// </summary>
        public IWizardControl NextControl
        {
            get
            {
                // Stays null unless a case assigns it. The final pages that only set m_bSuccess,
                // an unmatched configuration type and an unmatched connection status all make the
                // getter return null.
                IWizardControl input = null;                

                // Every transition assigns input and m_currentScreen as a pair. The next read
                // switches on m_currentScreen, so a step stored without its control would make the
                // page shown and the next decision disagree.
                switch (m_currentScreen)
                {
                    // The first page jumps straight to the type choice on Start_Screen3.
                    // Start_Screen2 is reached only afterwards, from Start_Screen3, for
                    // preparation and configuration.
                    case ConfigWizardSteps.Start_Screen1:

                        // The type-choice control is reused as it stands; its ConfigType is read
                        // by nearly every later step, mainly to build page headers.
                        input = m_Start_Screen3;
                        m_currentScreen = ConfigWizardSteps.Start_Screen3;

                        break;
                    case ConfigWizardSteps.Start_Screen2:

                        // A new, empty network configuration is created on every pass through this
                        // step, so coming back here and moving forward again discards any devices
                        // added before. Single_Screen4 depends on this empty device list to add
                        // its one default device.
                        m_configuration = new ArniNetworkConfiguration();

                        // Single-subnet work continues on Single_Screen1 for both preparation and
                        // configuration; only the multi-subnet branch splits by type here.
                        if (m_Start_Screen2.SingleSubnet)
                        {
                            input = m_Single_Screen1;
                            m_currentScreen = ConfigWizardSteps.Single_Screen1;
                        }
                        else
                        {
                            // Start_Screen3 sends only Preparation and Configuration here. Any
                            // other ConfigType falls to default and leaves input null.
                            switch (m_Start_Screen3.ConfigType)
                            {
                                case ChooseConfigTypeControl.ConfigurationType.Preparation:
                                    // Every control built in this getter follows the same pattern:
                                    // the previous instance held in the field is disposed and then
                                    // replaced. Revisiting a step therefore rebuilds its page from
                                    // current values, and the old control is not left undisposed.
                                    if (m_Multi_Screen2 != null)
                                        m_Multi_Screen2.Dispose();
                                    // Subnet count for preparation. Its NrSubnets later sizes the
                                    // address list of Multi_Screen3 and sets the minimum number of
                                    // entries that page must return.
                                    m_Multi_Screen2 = new NrSubnetsControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep3 + Resources.WizardStepTextNumberOfSubnets);
                                    input = m_Multi_Screen2;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen2;
                                    break;
                                case ChooseConfigTypeControl.ConfigurationType.Configuration:
                                    if (m_Multi_Screen35 != null)
                                        m_Multi_Screen35.Dispose();
                                    // Configuration keeps its own subnet-count control, separate
                                    // from the preparation one. Its NrSubnets is read by the
                                    // Multi_Screen35 and Multi_Screen36 steps.
                                    m_Multi_Screen35 = new NrSubnetsControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep3 + Resources.WizardStepTextNumberOfSubnets);
                                    input = m_Multi_Screen35;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen35;
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    case ConfigWizardSteps.Start_Screen3:

                        // Preparation and Configuration both go on to the subnet question on
                        // Start_Screen2. Applying goes to the file page instead, where the subnet
                        // layout comes from the loaded file. Any other type leaves input null.
                        switch (m_Start_Screen3.ConfigType)
                        {
                            case ChooseConfigTypeControl.ConfigurationType.Preparation: // new prepared dsp
                            case ChooseConfigTypeControl.ConfigurationType.Configuration: // new append dsp
                                input = m_Start_Screen2;
                                m_currentScreen = ConfigWizardSteps.Start_Screen2;
                                break;
                            case ChooseConfigTypeControl.ConfigurationType.Applying:                                
                                input = m_Start_Screen4;
                                m_currentScreen = ConfigWizardSteps.Start_Screen4;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Start_Screen4:
                        {
                            // m_bReady is the loop flag shared by every file-dialog loop in this
                            // getter. It is reset before each loop because the loop that ran last
                            // always leaves it true.
                            m_bReady = false;
                            // Repeats until a file loads or the user cancels. A file for which
                            // Load returns null shows a warning and opens the dialog again. Cancel
                            // leaves the wizard on Start_Screen4, so the next Next press shows the
                            // dialog anew.
                            do
                            {
                                if (System.Windows.Forms.DialogResult.OK == m_openFileDialog.ShowDialog())
                                {
                                    // A null result from Load is the only outcome that keeps the
                                    // loop running; any loaded configuration replaces
                                    // m_configuration.
                                    ArniNetworkConfiguration configuration = ArniNetworkConfiguration.Load(m_openFileDialog.FileName);
                                    if (null != configuration)
                                    {
                                        m_configuration = configuration;

                                        // The loaded file, not the Start_Screen2 question, decides
                                        // between the multi-subnet and single-subnet apply steps.
                                        // For multi-subnet files m_devicesIndex is reset to 0, so
                                        // the apply steps start with the first device of the file.
                                        if (m_configuration.MultipleSubnet)
                                        {
                                            // multiple subnet configuration is provided. Need to connect to primaries
                                            m_devicesIndex = 0;

                                            if (m_Multi_Screen16 != null)
                                                m_Multi_Screen16.Dispose();
                                            // The prompt gets the one-based position, the total
                                            // and a type text. With m_devicesIndex 0 and three
                                            // devices in the file, the placeholders get 1 and 3.
                                            // The type text is TypeEnterprise only when the device
                                            // type is exactly Enterprise, and TypeStandard for any
                                            // other type.
                                            m_Multi_Screen16 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                                    Resources.WizardStep3 + Resources.WizardStepTextConnectAPrim,
                                                                                    string.Format(CultureInfo.CurrentCulture, Resources.WizardNewXofYConnect, m_devicesIndex + 1, m_configuration.Devices.Count, m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                            input = m_Multi_Screen16;
                                            m_currentScreen = ConfigWizardSteps.Multi_Screen16;
                                        }
                                        else
                                        {
                                            // single subnet configuration is provided. Need to connect to the primary
                                            if (m_Single_Screen16 != null)
                                                m_Single_Screen16.Dispose();
                                            // Devices[0] is read without a count check, so a
                                            // single-subnet file must hold at least one device.
                                            // Its redundancy flag goes into the header and its
                                            // type into the prompt.
                                            m_Single_Screen16 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled),
                                                                                    Resources.WizardStep4 + Resources.WizardStepTextConnectPrim,
                                                                                    string.Format(CultureInfo.CurrentCulture, Resources.WizardNewConnectARNIOfTypeX, m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                            input = m_Single_Screen16;
                                            m_currentScreen = ConfigWizardSteps.Single_Screen16;
                                        }

                                        // exit while loop
                                        m_bReady = true;
                                    }
                                    else
                                    {
                                        // configuration could not be loaded, so display warning and go back to beginning of this while loop
                                        MessageBox.Show(Resources.ReadConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                        m_bReady = false;
                                    }
                                }
                                else
                                {
                                    // no config file selected, so got back to Start_Screen4
                                    input = m_Start_Screen4;
                                    // Cancelling the dialog still ends the loop, but the step
                                    // stays Start_Screen4.
                                    m_currentScreen = ConfigWizardSteps.Start_Screen4;
                                    m_bReady = true;
                                }
                            } while (!m_bReady);
                            break;
                        }
                    case ConfigWizardSteps.Single_Screen1:
                        // Preparation asks next for the device kind without contacting any device.
                        // Configuration asks the user to connect the primary, whose current
                        // settings are then read on Single_Screen31.
                        switch (m_Start_Screen3.ConfigType)
                        {
                            case ChooseConfigTypeControl.ConfigurationType.Preparation:
                                if (m_Single_Screen3 != null)
                                    m_Single_Screen3.Dispose();
                                // The header carries the redundancy choice of Single_Screen1. That
                                // control is read again on Single_Screen3, Single_Screen4,
                                // Single_Screen7 and Single_Screen34, so it must stay alive while
                                // these paths run.
                                m_Single_Screen3 = new ChooseARNIEorSControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_Single_Screen1.Redundant),
                                                                            Resources.WizardStep4 + Resources.WizardStepTextTypeOfPrim);
                                input = m_Single_Screen3;
                                m_currentScreen = ConfigWizardSteps.Single_Screen3;
                                break;
                            case ChooseConfigTypeControl.ConfigurationType.Configuration:
                                if (m_Single_Screen31 != null)
                                    m_Single_Screen31.Dispose();
                                // On the configuration path the page built here is
                                // Single_Screen31; its Next press makes the actual connection
                                // attempt.
                                m_Single_Screen31 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_Single_Screen1.Redundant),
                                                                          Resources.WizardStep4 + Resources.WizardStepTextConnectPrim,
                                                                          Resources.WizardNewConnectPrim);
                                input = m_Single_Screen31;
                                m_currentScreen = ConfigWizardSteps.Single_Screen31;
                                break;
                            default:
                                break;
                        }

                        break;
                    case ConfigWizardSteps.Single_Screen3:
                        if (m_Single_Screen4 != null)
                            m_Single_Screen4.Dispose();
                        // SType from Single_Screen3 is passed as the fourth header argument.
                        // Single_Screen4 uses the same value to choose the device type.
                        m_Single_Screen4 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, 
                                                                          m_Single_Screen1.Redundant, m_Single_Screen3.SType),
                                                                 Resources.WizardStep5 + Resources.WizardStepTextPrepareThePrim,
                                                                 Resources.WizardNewPrepareARNI);
                        input = m_Single_Screen4;
                        m_currentScreen = ConfigWizardSteps.Single_Screen4;
                        break;
                    case ConfigWizardSteps.Single_Screen4:
                        
                        // create new configuration
                        if (m_configuration.Devices.Count == 0)
                        {
                            // Only the first visit adds a device, because Start_Screen2 left the
                            // configuration empty. After a cancelled form, the device from the
                            // earlier visit stays in place and is edited again.
                            ArniConfiguration arn = new ArniConfiguration();
                            // Defaults are loaded before the redundancy addresses are set, so
                            // those two values are not overwritten by the defaults.
                            arn.LoadDefaultSettings();

                            // For a redundant setup, fixed peer and shared addresses are stored in
                            // the new device, which gives the settings form starting values for
                            // the secondary. They are set only when the device is created, not on
                            // later visits.
                            if (m_Single_Screen1.Redundant)
                            {
                                arn.RedundancyPeerIP = "192.168.0.2";
                                arn.RedundancySharedIP = "192.168.0.3";
                            }
                            // The network configuration now holds one device, reached from here on
                            // as Devices[0].
                            m_configuration.AddArni(arn);
                        }
                        
                        // SType true gives Standard and false gives Enterprise. These two
                        // assignments run on every visit, so changing the choices on
                        // Single_Screen1 or Single_Screen3 and coming back here also updates the
                        // existing device.
                        m_configuration.Devices[0].DeviceType = m_Single_Screen3.SType ? OmneoArniDeviceType.Standard : OmneoArniDeviceType.Enterprise;
                        m_configuration.Devices[0].RedundancyEnabled = m_Single_Screen1.Redundant;

                        // configure arni
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // ConfigureArniForm takes seven flags after the title and device, and
                        // across this getter they follow a fixed pattern. The first is true for
                        // primary steps and false for secondary ones. The second is true only on
                        // the apply steps, and the third only on the preparation steps. The fourth
                        // and fifth are true only on multi-subnet steps, and the sixth only on
                        // single-subnet steps. The seventh is true on single-subnet steps, and
                        // either computed or false on multi-subnet ones.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextPrepareThePrim, m_configuration.Devices[0], true, false, true, false, false, true, true);

                        // Any result other than OK keeps the wizard on Single_Screen4 and drops
                        // the form's output; the device keeps the type and redundancy values just
                        // set.
                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // The edited configuration replaces Devices[0], so the branch that
                            // follows and the saved file both see what the form returned.
                            m_configuration.Devices[0] = m_configureArniForm.Configuration;
                            // The branch follows the redundancy flag of the edited device rather
                            // than the Single_Screen1 choice. A change made inside the form
                            // therefore decides whether a secondary is prepared.
                            if (m_configuration.Devices[0].RedundancyEnabled)
                            {
                                if (m_Single_Screen7 != null)
                                    m_Single_Screen7.Dispose();
                                // For a redundant device the next page leads on to the secondary;
                                // the header still takes SType from Single_Screen3.
                                m_Single_Screen7 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_Single_Screen3.SType),
                                                                         Resources.WizardStep5 + Resources.WizardStepTextPrepareThePrim,
                                                                         Resources.WizardNewPreparedPrimNext);
                                input = m_Single_Screen7;
                                m_currentScreen = ConfigWizardSteps.Single_Screen7;
                            }
                            else
                            {
                                if (m_Single_Screen5 != null)
                                    m_Single_Screen5.Dispose();
                                // For a non-redundant device the next page is Single_Screen5,
                                // whose Next press stores the file.
                                m_Single_Screen5 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_Single_Screen3.SType),
                                                                         Resources.WizardStep5 + Resources.WizardStepTextPrepareThePrim,
                                                                         Resources.WizardNewPreparedPrimStore);
                                input = m_Single_Screen5;
                                m_currentScreen = ConfigWizardSteps.Single_Screen5;
                            }
                        }
                        else
                        {
                            input = m_Single_Screen4;
                            m_currentScreen = ConfigWizardSteps.Single_Screen4;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen5:
                        // Save loop: Cancel keeps the wizard on Single_Screen5, and a failed Save
                        // shows a warning and reopens the dialog straight away. Only a successful
                        // save moves on to the closing page.
                        m_bReady = false;
                        do
                        {
                            if (System.Windows.Forms.DialogResult.OK == m_saveFileDialog.ShowDialog())
                            {
                                // Save reports success as a bool; false is the only outcome that
                                // repeats the loop.
                                if (m_configuration.Save(m_saveFileDialog.FileName))
                                {
                                    if (m_Single_Screen6 != null)
                                        m_Single_Screen6.Dispose();
                                    // Closing page of single-subnet preparation without a
                                    // secondary. The next Next press is handled by the
                                    // Single_Screen6 case, which ends the chain.
                                    m_Single_Screen6 = new WizardStartEndControl(Resources.WizardNewDialogText,
                                                                                Resources.WizardNewEndSSPrepOne, true);
                                    input = m_Single_Screen6;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen6;
                                    m_bReady = true;
                                }
                                else
                                {
                                    MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                    m_bReady = false;
                                }
                            }
                            else
                            {
                                input = m_Single_Screen5;
                                m_currentScreen = ConfigWizardSteps.Single_Screen5;
                                m_bReady = true;
                            }
                        } while (!m_bReady);

                        break;
                    case ConfigWizardSteps.Single_Screen6:
                        // Marks success and leaves input null, so no further page follows.
                        m_bSuccess = true;
                        break;
                    case ConfigWizardSteps.Single_Screen7:
                        if (m_Single_Screen8 != null)
                            m_Single_Screen8.Dispose();
                        // Page for preparing the secondary. Its header uses the Single_Screen1
                        // redundancy choice and the Single_Screen3 type choice.
                        m_Single_Screen8 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, 
                                                                          m_Single_Screen1.Redundant, m_Single_Screen3.SType),
                                                                 Resources.WizardStep6 + Resources.WizardStepTextPrepareTheSec,
                                                                 Resources.WizardNewPrepareSec);
                        input = m_Single_Screen8;
                        m_currentScreen = ConfigWizardSteps.Single_Screen8;
                        break;
                    case ConfigWizardSteps.Single_Screen8:
                        // configure secondary of arni
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // The secondary is prepared in the same Devices[0] entry as the primary,
                        // with only the first flag changed to false. On the apply and
                        // configuration paths, the secondary's part is later written through that
                        // entry's SecondaryDevice property.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextPrepareTheSec, m_configuration.Devices[0], false, false, 
                                                                     true, false, false, true, true);

                        // OK stores the form's result in Devices[0] and moves to the save page;
                        // any other result keeps the wizard here.
                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // configuration received from ConfigureArniForm
                            m_configuration.Devices[0] = m_configureArniForm.Configuration;

                            if (m_Single_Screen9 != null)
                                m_Single_Screen9.Dispose();
                            m_Single_Screen9 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType,
                                                                              m_configuration.Devices[0].RedundancyEnabled, m_Single_Screen3.SType),
                                                                     Resources.WizardStep6 + Resources.WizardStepTextPrepareTheSec,
                                                                     Resources.WizardNewPreparedSecStore);
                            input = m_Single_Screen9;
                            m_currentScreen = ConfigWizardSteps.Single_Screen9;
                        }
                        else
                        {
                            input = m_Single_Screen8;
                            m_currentScreen = ConfigWizardSteps.Single_Screen8;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen9:
                        // save to file
                        m_bReady = false;
                        // Same save loop as Single_Screen5. A failed save reopens the dialog,
                        // Cancel stays on Single_Screen9, and success moves to the closing page
                        // Single_Screen10.
                        do
                        {
                            if (System.Windows.Forms.DialogResult.OK == m_saveFileDialog.ShowDialog())
                            {
                                if (m_configuration.Save(m_saveFileDialog.FileName))
                                {
                                    if (m_Single_Screen10 != null)
                                        m_Single_Screen10.Dispose();
                                    m_Single_Screen10 = new WizardStartEndControl(Resources.WizardNewDialogText,
                                                                                  Resources.WizardNewEndPreparedSSConfTwo, true);
                                    input = m_Single_Screen10;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen10;
                                    m_bReady = true;
                                }
                                else
                                {
                                    MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                    m_bReady = false;
                                }
                            }
                            else
                            {
                                input = m_Single_Screen9;
                                m_currentScreen = ConfigWizardSteps.Single_Screen9;

                                m_bReady = true;
                            }
                        } while (!m_bReady);
                        break;
                    case ConfigWizardSteps.Single_Screen10:
                        // Closing step of single-subnet preparation with a secondary: success, and
                        // input stays null.
                        m_bSuccess = true;
                        break;
                    case ConfigWizardSteps.Single_Screen16:
                        // m_connectedConfiguration is cleared and then filled by ConnectToDefault
                        // through its out parameter; only the OK branch reads it.
                        m_connectedConfiguration = null;
                        // On OK, the connected device's type is checked against Devices[0] from
                        // the file. Equal types pass, and so do two types that are both other than
                        // Enterprise. Example: a Standard file entry with a connected
                        // EnterpriseMultipleSubnet device passes. An Enterprise entry with a
                        // connected Standard device fails, as does a Standard entry with a
                        // connected Enterprise device.
                        switch (ConnectToDefault(out m_connectedConfiguration))
                        {
                            case ConnectionStatus.OK:
                                // primary connected
                           

                                if( m_connectedConfiguration.DeviceType == m_configuration.Devices[0].DeviceType ||
                                    (m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise && m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise))
                                {
                                    // valid device type

                                    if (m_Single_Screen21 != null)
                                        m_Single_Screen21.Dispose();
                                    // Header and text describe the connected device, not the file
                                    // entry: its redundancy, whether its type is other than
                                    // Enterprise, and its type text. The secondary part of the
                                    // text is empty for a non-redundant device.
                                    m_Single_Screen21 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_connectedConfiguration.RedundancyEnabled, m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise),
                                                                                 Resources.WizardStep5 + Resources.WizardStepTextApplyPrim,
                                                                                 string.Format(CultureInfo.CurrentCulture, 
                                                                                 Resources.WizardNewApplyARNIConfig, m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard,
                                                                                                                                m_connectedConfiguration.RedundancyEnabled ? Resources.WizardNewApplyARNIConfigSecondary : string.Empty));
                                    input = m_Single_Screen21;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen21;
                                }
                                else
                                {
                                    // device type missmatch
                                    // have to connect to primary again

                                    if (m_Single_Screen19 != null)
                                        m_Single_Screen19.Dispose();
                                    // Mismatch page. WizardNewErrorTypeMismatchFile receives the
                                    // file's type first and the connected type second, the reverse
                                    // of the order WizardNewWrongSecType gets on the secondary
                                    // steps.
                                    m_Single_Screen19 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_connectedConfiguration.RedundancyEnabled),
                                                                             Resources.WizardStep4 + Resources.WizardStepTextConnectPrim,
                                                                            string.Format(CultureInfo.CurrentCulture, Resources.WizardNewErrorTypeMismatchFile, m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard, 
                                                                                                                                                                                 m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Single_Screen19;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen19;

                                    // The connection is dropped after the page is chosen. Within
                                    // this getter, DisconnectFromDefaultArni is called only on
                                    // type-mismatch branches.
                                    DisconnectFromDefaultArni();
                                }
                                break;
                            case ConnectionStatus.Failed:
                                // primary does not respond
                                if (m_Single_Screen17 != null)
                                    m_Single_Screen17.Dispose();
                                // No device answered, so no device configuration exists; the
                                // header takes its redundancy flag from the file entry instead.
                                m_Single_Screen17 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled),
                                                                         Resources.WizardStep4 + Resources.WizardStepTextConnectPrim,
                                                                         Resources.WizardNewErrorNoARNI);
                                input = m_Single_Screen17;
                                m_currentScreen = ConfigWizardSteps.Single_Screen17;
                                break;
                            case ConnectionStatus.CancelPressed:
                                // no response from user
                                input = m_Single_Screen16;
                                m_currentScreen = ConfigWizardSteps.Single_Screen16;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen17:
                        if (m_Single_Screen18 != null)
                            m_Single_Screen18.Dispose();
                        // Each failure path ends through a closing page of its own; the next Next
                        // press, handled by the Single_Screen18 case, records the outcome.
                        m_Single_Screen18 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Single_Screen18;
                        m_currentScreen = ConfigWizardSteps.Single_Screen18;
                        break;
                    case ConfigWizardSteps.Single_Screen18:
                        // Failure end: m_bSuccess is false and the getter returns null.
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Single_Screen19:
                        if (m_Single_Screen20 != null)
                            m_Single_Screen20.Dispose();
                        // The type-mismatch path ends the same way as the no-connection path,
                        // through its own closing page.
                        m_Single_Screen20 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Single_Screen20;
                        m_currentScreen = ConfigWizardSteps.Single_Screen20;
                        break;
                    case ConfigWizardSteps.Single_Screen20:
                        // Failure end of the mismatch path, with the same result as
                        // Single_Screen18.
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Single_Screen21:
                        // configure primary IP settings                        
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // The file's Devices[0] is shown in the form with the apply flag set.
                        // After OK, WriteConfiguration receives that Devices[0] entry itself; this
                        // step does not copy the form's Configuration property into
                        // m_configuration.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextApplyPrim, m_configuration.Devices[0], true, 
                                                                   true, false, false, false, true, true);

                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {

                            // WriteConfiguration reports a ConnectionStatus too. OK moves on, and
                            // CancelPressed keeps this page. Failed shows the lost-connection
                            // message and returns to the connect step Single_Screen16, so the
                            // primary can be connected again.
                            switch (WriteConfiguration(m_configuration.Devices[0]))
                            {
                                case ConnectionStatus.OK:
                                    if (m_Single_Screen22 != null)
                                        m_Single_Screen22.Dispose();
                                    // For a redundant device the text joins
                                    // WizardNewConfiguredPrim and WizardNewConfiguredPrimSecondary
                                    // with two line breaks; a non-redundant device gets
                                    // WizardNewConfiguredPrim alone.
                                    m_Single_Screen22 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                               Resources.WizardStep5 + Resources.WizardStepTextApplyPrim, m_configuration.Devices[0].RedundancyEnabled ? Resources.WizardNewConfiguredPrim + Environment.NewLine + Environment.NewLine + Resources.WizardNewConfiguredPrimSecondary : Resources.WizardNewConfiguredPrim);
                                    input = m_Single_Screen22;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen22;                                    
                                    break;
                                case ConnectionStatus.Failed:
                                    // primary doesn't respond anymore
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);                                    
                                    input = m_Single_Screen16;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen16;
                                    break;
                                case ConnectionStatus.CancelPressed:
                                    // user switched back to previous screen
                                    input = m_Single_Screen21;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen21;
                                    break;
                                default:
                                    break;
                            }


                          
                        }
                        else
                        {
                            input = m_Single_Screen21;
                            m_currentScreen = ConfigWizardSteps.Single_Screen21;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen22:
                        // The redundancy of the written device decides whether a secondary is
                        // connected next or the wizard closes. The closing page names the device
                        // type.
                        if (m_configuration.Devices[0].RedundancyEnabled)
                        {
                            // show text to connect secondary
                            if (m_Single_Screen24 != null)
                                m_Single_Screen24.Dispose();
                            m_Single_Screen24 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                              Resources.WizardStep6 + Resources.WizardStepTextConnectSec, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewApplyConnectSec, m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                            input = m_Single_Screen24;
                            m_currentScreen = ConfigWizardSteps.Single_Screen24;
                        }
                        else
                        {
                            if (m_Single_Screen23 != null)
                                m_Single_Screen23.Dispose();
                            m_Single_Screen23 = new WizardStartEndControl(Resources.WizardNewDialogText, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewEndSSConfOne, m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard), true);
                            input = m_Single_Screen23;
                            m_currentScreen = ConfigWizardSteps.Single_Screen23;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen23:
                        // Success end for a non-redundant device on the single-subnet apply path.
                        m_bSuccess = true;
                        break;
                    case ConfigWizardSteps.Single_Screen24:
                        
                        // connect to secondary
                        m_connectedConfiguration = null;
                        // Same rule as for the primary: the connected secondary passes when its
                        // type equals that of Devices[0], or when neither type is Enterprise.
                        switch (ConnectToDefault(out m_connectedConfiguration))
                        {
                            case ConnectionStatus.OK:
                                // secondary connected

                                if (m_connectedConfiguration.DeviceType == m_configuration.Devices[0].DeviceType ||
                                    (m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise && m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise))
                                {
                                    // valid device type

                                    if (m_Single_Screen29 != null)
                                        m_Single_Screen29.Dispose();
                                    // Header and text here come from the file's device, not from
                                    // the connected secondary.
                                    m_Single_Screen29 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                               Resources.WizardStep7 + Resources.WizardStepTextApplySec, 
                                                                               string.Format(CultureInfo.CurrentCulture, Resources.WizardNewApplySecConfig, m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Single_Screen29;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen29;
                                }
                                else
                                {
                                    // device type missmatch
                                    // have to connect to secondary again

                                    if (m_Single_Screen27 != null)
                                        m_Single_Screen27.Dispose();
                                    // WizardNewWrongSecType receives the connected type first and
                                    // the expected type second.
                                    m_Single_Screen27 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                               Resources.WizardStep6 + Resources.WizardStepTextConnectSec, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewWrongSecType, m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard,
                                                                                m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Single_Screen27;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen27;

                                    DisconnectFromDefaultArni();
                                }
                                break;
                            case ConnectionStatus.Failed:
                                // secondary does not respond
                                if (m_Single_Screen25 != null)
                                    m_Single_Screen25.Dispose();
                                // A failed secondary connection leads to its own failure page and,
                                // on the next Next press, to a failure end.
                                m_Single_Screen25 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                          Resources.WizardStep7 + Resources.WizardStepTextConnectSec, Resources.WizardNewErrorNoARNI);
                                input = m_Single_Screen25;
                                m_currentScreen = ConfigWizardSteps.Single_Screen25;
                                break;
                            case ConnectionStatus.CancelPressed:
                                // no response from user
                                input = m_Single_Screen24;
                                m_currentScreen = ConfigWizardSteps.Single_Screen24;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen25:
                        if (m_Single_Screen26 != null)
                            m_Single_Screen26.Dispose();
                        m_Single_Screen26 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Single_Screen26;
                        m_currentScreen = ConfigWizardSteps.Single_Screen26;
                        break;
                    case ConfigWizardSteps.Single_Screen26:
                        // Failure end after the secondary did not answer.
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Single_Screen27:
                        if (m_Single_Screen28 != null)
                            m_Single_Screen28.Dispose();
                        m_Single_Screen28 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Single_Screen28;
                        m_currentScreen = ConfigWizardSteps.Single_Screen28;
                        break;
                    case ConfigWizardSteps.Single_Screen28:
                        input = null;
                        // Failure end after a secondary type mismatch; input is already null here
                        // as well.
                        m_bSuccess = false;
                        break;

                    case ConfigWizardSteps.Single_Screen29:
                        // configure secondary IP settings                        
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // The apply flag is set and the primary flag is false, so this form works
                        // on the secondary side of Devices[0].
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextApplySec, m_configuration.Devices[0], false, true, false, false, false, true, true);

                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {                            
                            // Only the SecondaryDevice of Devices[0] is written. Failed returns to
                            // Single_Screen24 to connect the secondary again, not to the primary
                            // steps, because the primary was already written on Single_Screen21.
                            switch (WriteConfiguration(m_configuration.Devices[0].SecondaryDevice))
                            {
                                case ConnectionStatus.OK:
                                    if (m_Single_Screen30 != null)
                                        m_Single_Screen30.Dispose();
                                    m_Single_Screen30 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                               Resources.WizardStep7 + Resources.WizardStepTextApplySec,
                                                                               Resources.WizardNewConfiguredSec);
                                    input = m_Single_Screen30;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen30;
                                    break;
                                case ConnectionStatus.Failed:
                                    // secondary doesn't respond anymore
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                                    input = m_Single_Screen24;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen24;
                                    break;
                                case ConnectionStatus.CancelPressed:
                                    // user switched back to previous screen
                                    input = m_Single_Screen29;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen29;
                                    break;
                                default:
                                    break;
                            }   
                        }
                        else
                        {
                            input = m_Single_Screen29;
                            m_currentScreen = ConfigWizardSteps.Single_Screen29;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen30:
                        if (m_Single_Screen30END != null)
                            m_Single_Screen30END.Dispose();
                        // Closing page after the secondary write; the Single_Screen30END case then
                        // reports success.
                        m_Single_Screen30END = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndSSConfTwo, true);
                        input = m_Single_Screen30END;
                        m_currentScreen = ConfigWizardSteps.Single_Screen30END;
                        break;
                    case ConfigWizardSteps.Single_Screen30END:
                        // Success end of the single-subnet apply path with a secondary.
                        m_bSuccess = true;
                        break;

                    case ConfigWizardSteps.Single_Screen31:
                        m_connectedConfiguration = null;
                        // Unlike the apply steps, there is no type check here, because the
                        // configuration is built from whichever device answers.
                        switch (ConnectToDefault(out m_connectedConfiguration))
                        {
                            case ConnectionStatus.OK:
                                // primary connected
                                if (m_Single_Screen34 != null)
                                    m_Single_Screen34.Dispose();
                                // Header and text use the connected device's redundancy and type.
                                // The format string itself is chosen by that redundancy flag.
                                m_Single_Screen34 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_connectedConfiguration.RedundancyEnabled, m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                              Resources.WizardStep5 + Resources.WizardStepTextConfigurePrim, string.Format(CultureInfo.CurrentCulture, m_connectedConfiguration.RedundancyEnabled ? Resources.WizardNewConfConnRed : Resources.WizardNewConfConnNonRed, 
                                                                               m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                input = m_Single_Screen34;
                                m_currentScreen = ConfigWizardSteps.Single_Screen34;
                                break;
                            case ConnectionStatus.Failed:
                                // primary does not respond
                                if (m_Single_Screen32 != null)
                                    m_Single_Screen32.Dispose();
                                // With no device read, the header gets false as its redundancy
                                // argument.
                                m_Single_Screen32 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, false),
                                                                         Resources.WizardStep4 + Resources.WizardStepTextConnectPrim,
                                                                         Resources.WizardNewErrorNoARNI);
                                input = m_Single_Screen32;
                                m_currentScreen = ConfigWizardSteps.Single_Screen32;
                                break;
                            case ConnectionStatus.CancelPressed:
                                // no response from user
                                input = m_Single_Screen31;
                                m_currentScreen = ConfigWizardSteps.Single_Screen31;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen32:
                        if (m_Single_Screen33 != null)
                            m_Single_Screen33.Dispose();
                        m_Single_Screen33 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Single_Screen33;
                        m_currentScreen = ConfigWizardSteps.Single_Screen33;
                        break;
                    case ConfigWizardSteps.Single_Screen33:
                        // Failure end when no primary answered on the configuration path.
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Single_Screen34:
                        // change the standard type
                        if (m_connectedConfiguration.DeviceType == OmneoArniDeviceType.EnterpriseMultipleSubnet)
                            m_connectedConfiguration.DeviceType = OmneoArniDeviceType.Standard;

                        // create new configuration and add primary configuration
                        m_configuration = new ArniNetworkConfiguration();
                        // The connected device, after an EnterpriseMultipleSubnet type has been
                        // changed to Standard, is cloned into a fresh network configuration. The
                        // form and the write work on the clone. The network configuration is
                        // rebuilt on every visit to this step.
                        m_configuration.AddArni(m_connectedConfiguration.Clone() as ArniConfiguration);
                        // The Single_Screen1 redundancy choice replaces the flag read from the
                        // device.
                        m_configuration.Devices[0].RedundancyEnabled = m_Single_Screen1.Redundant;

                        if (m_configuration.Devices[0].RedundancyEnabled)
                            m_connectedConfiguration.HostNameRedundant = "Ixdalin-arni-secondary";
                        else
                            m_connectedConfiguration.HostNameRedundant = string.Empty;

                        // configure primary
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // Flags for configuring a single-subnet primary: the primary and
                        // single-subnet flags are set, and the apply and preparation flags are
                        // not.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextConfigurePrim, m_configuration.Devices[0], true,
                                                                  false, false, false, false, true, true);
                        
                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // The form's result replaces Devices[0] before the write, so the
                            // device receives exactly what was confirmed in the form.
                            m_configuration.Devices[0] = m_configureArniForm.Configuration;

                            switch (WriteConfiguration(m_configuration.Devices[0]))
                            {
                                case ConnectionStatus.OK:
                                    // A redundant device continues with its secondary on
                                    // Single_Screen37. A non-redundant one goes to the save page
                                    // Single_Screen35.
                                    if (m_configuration.Devices[0].RedundancyEnabled)
                                    {
                                        if (m_Single_Screen37 != null)
                                            m_Single_Screen37.Dispose();
                                        m_Single_Screen37 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                                   Resources.WizardStep5 + Resources.WizardStepTextConfigurePrim, Resources.WizardNewConfiguredPrim + Environment.NewLine + Environment.NewLine + Resources.WizardNewConfiguredPrimSecondary);
                                        input = m_Single_Screen37;
                                        m_currentScreen = ConfigWizardSteps.Single_Screen37;
                                    }
                                    else
                                    {
                                        if (m_Single_Screen35 != null)
                                            m_Single_Screen35.Dispose();
                                        m_Single_Screen35 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                                   Resources.WizardStep5 + Resources.WizardStepTextConfigurePrim,
                                                                                   Resources.WizardNewConfPrimStore);
                                        input = m_Single_Screen35;
                                        m_currentScreen = ConfigWizardSteps.Single_Screen35;
                                    }
                                    break;
                                case ConnectionStatus.Failed:
                                    // primary doesn't respond anymore
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                                    // A lost connection returns to Single_Screen31. Its next Next
                                    // press connects again and, through Single_Screen34, rebuilds
                                    // the configuration from the device.
                                    input = m_Single_Screen31;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen31;
                                    break;
                                case ConnectionStatus.CancelPressed:
                                    // user switched back to previous screen
                                    input = m_Single_Screen34;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen34;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            input = m_Single_Screen34;
                            m_currentScreen = ConfigWizardSteps.Single_Screen34;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen35:
                        m_bReady = false;
                        // The dialog is shown once, before the loop, and both Save outcomes set
                        // m_bReady to true, so the loop body runs exactly once. A failed save
                        // shows a warning and leaves the wizard on Single_Screen35, where the next
                        // Next press opens the dialog again.
                        if (System.Windows.Forms.DialogResult.OK == m_saveFileDialog.ShowDialog())
                        {
                            
                            do
                            {
                                if (m_configuration.Save(m_saveFileDialog.FileName))
                                {
                                    if (m_Single_Screen36 != null)
                                        m_Single_Screen36.Dispose();
                                    // The success page names the device type; the Single_Screen36
                                    // case that follows reports success.
                                    m_Single_Screen36 = new WizardStartEndControl(Resources.WizardNewDialogText, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewEndSSConfOne, m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard), true);
                                    input = m_Single_Screen36;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen36;
                                    m_bReady = true;
                                }
                                else
                                {
                                    MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                    input = m_Single_Screen35;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen35;
                                    m_bReady = true;
                                }
                            } while (!m_bReady);
                        }
                        else
                        {
                            input = m_Single_Screen35;
                            m_currentScreen = ConfigWizardSteps.Single_Screen35;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen36:
                        // Success end of single-subnet configuration without a secondary.
                        m_bSuccess = true;
                        break;
                    case ConfigWizardSteps.Single_Screen37:
                        if (m_Single_Screen38 != null)
                            m_Single_Screen38.Dispose();
                        // Page asking for the secondary; the Single_Screen38 case then makes the
                        // connection attempt.
                        m_Single_Screen38 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise),
                                                               Resources.WizardStep6 + Resources.WizardStepTextConnectSec, Resources.WizardNewConnectSec);
                        input = m_Single_Screen38;
                        m_currentScreen = ConfigWizardSteps.Single_Screen38;
                        break;
                    case ConfigWizardSteps.Single_Screen38:
                        // connect to secondary
                        m_connectedConfiguration = null;
                        // The secondary's type is checked against Devices[0] with the same rule as
                        // on the apply steps.
                        switch (ConnectToDefault(out m_connectedConfiguration))
                        {
                            case ConnectionStatus.OK:
                                // secondary connected

                                if (m_connectedConfiguration.DeviceType == m_configuration.Devices[0].DeviceType ||
                                    (m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise && m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise))
                                {
                                    // valid device type

                                    if (m_Single_Screen43 != null)
                                        m_Single_Screen43.Dispose();
                                    m_Single_Screen43 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                               Resources.WizardStep7 + Resources.WizardStepTextConfigureSecondaryARNI, string.Format(CultureInfo.CurrentCulture,Resources.WizardNewConnConfSec,m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Single_Screen43;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen43;
                                }
                                else
                                {
                                    // device type missmatch
                                    // have to connect to secondary again

                                    if (m_Single_Screen41 != null)
                                        m_Single_Screen41.Dispose();
                                    // The mismatch text receives the connected type first and the
                                    // expected type second.
                                    m_Single_Screen41 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                               Resources.WizardStep6 + Resources.WizardStepTextConnectSec, string.Format(CultureInfo.CurrentCulture,Resources.WizardNewWrongSecType, 
                                                                                m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard,
                                                                                m_configuration.Devices[0].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Single_Screen41;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen41;

                                    DisconnectFromDefaultArni();
                                }
                                break;
                            case ConnectionStatus.Failed:
                                // secondary does not respond
                                if (m_Single_Screen39 != null)
                                    m_Single_Screen39.Dispose();
                                // A failed secondary connection leads to its own failure page,
                                // then to the Single_Screen40 failure end.
                                m_Single_Screen39 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                           Resources.WizardStep6 + Resources.WizardStepTextConnectSec,
                                                                           Resources.WizardNewErrorNoARNI);
                                input = m_Single_Screen39;
                                m_currentScreen = ConfigWizardSteps.Single_Screen39;
                                break;
                            case ConnectionStatus.CancelPressed:
                                // no response from user
                                input = m_Single_Screen38;
                                m_currentScreen = ConfigWizardSteps.Single_Screen38;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen39:
                        if (m_Single_Screen40 != null)
                            m_Single_Screen40.Dispose();
                        m_Single_Screen40 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Single_Screen40;
                        m_currentScreen = ConfigWizardSteps.Single_Screen40;
                        break;
                    case ConfigWizardSteps.Single_Screen40:
                        input = null;
                        // Failure end when the secondary did not answer.
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Single_Screen41:
                        if (m_Single_Screen42 != null)
                            m_Single_Screen42.Dispose();
                        m_Single_Screen42 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Single_Screen42;
                        m_currentScreen = ConfigWizardSteps.Single_Screen42;
                        break;
                    case ConfigWizardSteps.Single_Screen42:
                        input = null;
                        // Failure end after a secondary type mismatch.
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Single_Screen43:
                        // configure secondary IP settings      
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // Flags for configuring the secondary: only the sixth and seventh, the
                        // single-subnet ones, are true.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextConfigureSecondaryARNI, m_configuration.Devices[0], false, false,
                                                                    false, false, false, true, true);

                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // The form's result is stored first, so the SecondaryDevice written
                            // next comes from the edited configuration.
                            m_configuration.Devices[0] = m_configureArniForm.Configuration;
                            switch (WriteConfiguration(m_configuration.Devices[0].SecondaryDevice))
                            {
                                case ConnectionStatus.OK:
                                    if (m_Single_Screen44 != null)
                                        m_Single_Screen44.Dispose();
                                    m_Single_Screen44 = new WizardTextControl(CreateHeader(true, m_Start_Screen3.ConfigType, m_configuration.Devices[0].RedundancyEnabled, m_configuration.Devices[0].DeviceType != OmneoArniDeviceType.Enterprise), 
                                                                               Resources.WizardStep7 + Resources.WizardStepTextConfigureSecondaryARNI, Resources.WizardNewConfSecStore);
                                    input = m_Single_Screen44;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen44;
                                    break;
                                case ConnectionStatus.Failed:
                                    // secondary doesn't respond anymore
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                                    // A lost connection returns to Single_Screen38 to connect the
                                    // secondary again.
                                    input = m_Single_Screen38;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen38;
                                    break;
                                case ConnectionStatus.CancelPressed:
                                    // user switched back to previous screen
                                    input = m_Single_Screen43;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen43;
                                    break;
                                default:
                                    break;
                            } 
                        }
                        else
                        {
                            input = m_Single_Screen43;
                            m_currentScreen = ConfigWizardSteps.Single_Screen43;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen44:
                        // Same one-pass save as Single_Screen35. Cancel or a failed save keeps
                        // Single_Screen44, and success goes to its closing page.
                        if (System.Windows.Forms.DialogResult.OK == m_saveFileDialog.ShowDialog())
                        {
                            m_bReady = false;
                            do
                            {
                                if (m_configuration.Save(m_saveFileDialog.FileName))
                                {
                                    if (m_Single_Screen45 != null)
                                        m_Single_Screen45.Dispose();
                                    m_Single_Screen45= new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndSSConfTwo, true);
                                    input = m_Single_Screen45;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen45;
                                    m_bReady = true;
                                }
                                else
                                {
                                    MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                    input = m_Single_Screen44;
                                    m_currentScreen = ConfigWizardSteps.Single_Screen44;
                                    m_bReady = true;
                                }
                            } while (!m_bReady);
                        }
                        else
                        {
                            input = m_Single_Screen44;
                            m_currentScreen = ConfigWizardSteps.Single_Screen44;
                        }
                        break;
                    case ConfigWizardSteps.Single_Screen45:
                        // Success end of single-subnet configuration with a secondary.
                        m_bSuccess = true;
                        break;
                    case ConfigWizardSteps.Multi_Screen2:
                        if (m_Multi_Screen3 != null)
                            m_Multi_Screen3.Dispose();
                        // The address page is sized by NrSubnets from Multi_Screen2. The count is
                        // passed both into the formatted text and as the last constructor
                        // argument.
                        m_Multi_Screen3 = new AddAddressesControl(CreateHeader(false, m_Start_Screen3.ConfigType), 
                                                                Resources.WizardStep4 + Resources.WizardStepTextInsertIPs, 
                                                                string.Format(CultureInfo.CurrentCulture, Resources.WizardNewAddAddresses, m_Multi_Screen2.NrSubnets), 
                                                                Resources.WizardNewAddAddresses2, m_Multi_Screen2.NrSubnets);
                        input = m_Multi_Screen3;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen3;
                        break;
                    case ConfigWizardSteps.Multi_Screen3:

                        // At least one entry per subnet is required. With NrSubnets 3 and two
                        // entries, the warning names 3 and the wizard stays here; more entries
                        // than subnets are accepted.
                        if (m_Multi_Screen3.Devices.Count < m_Multi_Screen2.NrSubnets)
                        {
                            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.WizardNewNotProvidedXAddresses, m_Multi_Screen2.NrSubnets), Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                            input = m_Multi_Screen3;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen3;
                            // Leaves the case early, so no configuration is built from a short
                            // list.
                            break;
                        }  

                        // Declared in this switch section but in scope across the whole switch
                        // block, so the Multi_Screen36 case reuses both names by assignment.
                        bool enterprisePresent = false;
                        string igmpQuerierIP = string.Empty;

                        // Finds the first Enterprise entry and stops. Its shared address becomes
                        // igmpQuerierIP when that address is set and prints as a non-empty string;
                        // otherwise its primary address is used. Any later Enterprise entries
                        // never change the value.
                        foreach (AddSingleAddressControl.DeviceSettings ds in m_Multi_Screen3.Devices)
                        {
                            if (ds.Type == AddSingleAddressControl.DeviceSettings.DeviceType.EnterpriseARNI)
                            {
                                enterprisePresent = true;
                                //use shared IP (for redundant and non-resundant systems)

                                if ( ds.SharedIPAddress != null && !string.IsNullOrEmpty(ds.SharedIPAddress.ToString()))
                                {
                                    igmpQuerierIP = ds.SharedIPAddress.ToString();
                                }
                                
                                //otherwise use IP (1st IP for redundant and for non-redundant)
                                else
                                {
                                    igmpQuerierIP = ds.PrimaryIPAddress.ToString();
                                }                                
                                break;
                            }
                        }

                        // Without an Enterprise entry, a warning keeps the wizard here. With one,
                        // m_configuration is replaced by a configuration built from all the
                        // entries.
                        if (enterprisePresent)
                        {
                            m_configuration = new ArniNetworkConfiguration();
                             // One device is added per entry, in list order, so Devices[i] is the
                             // i-th entry and the per-device steps visit them in that order.
                             foreach (AddSingleAddressControl.DeviceSettings ds in m_Multi_Screen3.Devices)
                             {
                                 ArniConfiguration arn = new ArniConfiguration();
                                 arn.LoadDefaultSettings();

                                 if (ds.Type == AddSingleAddressControl.DeviceSettings.DeviceType.EnterpriseARNI)
                                 {
                                     // Only Enterprise entries get igmpQuerierIP as their DNS
                                     // parent address; other entries keep what LoadDefaultSettings
                                     // set.
                                     arn.DnsParentIpAddress = igmpQuerierIP;                                    
                                 }

                                 // Example: entries of type Standard, Enterprise, Standard become
                                 // devices of type EnterpriseMultipleSubnet, Enterprise,
                                 // EnterpriseMultipleSubnet.
                                 arn.DeviceType = ds.Type == AddSingleAddressControl.DeviceSettings.DeviceType.EnterpriseARNI ? OmneoArniDeviceType.Enterprise : OmneoArniDeviceType.EnterpriseMultipleSubnet;
                                 arn.IPAddress = ds.PrimaryIPAddress.ToString();
                                 arn.DnsSubDomain = ds.Subdomain;
                                 // A redundant entry reads both its shared and secondary
                                 // addresses, so both must be present. A non-redundant entry only
                                 // clears the flag.
                                 if (ds.Redundant)
                                 {
                                     arn.RedundancyEnabled = true;
                                     arn.RedundancySharedIP = ds.SharedIPAddress.ToString();
                                     arn.RedundancyPeerIP = ds.SecondaryIPAddress.ToString();
                                 }
                                 else
                                 {
                                     arn.RedundancyEnabled = false;
                                 }
                                 m_configuration.AddArni(arn);
                             }
                            //switch to the page where we prepare arnis
                            m_devicesIndex = 0;
                            // m_devicesIndex was just set to 0, so the per-device steps start with
                            // the first entry.
                            if (m_Multi_Screen4 != null)
                                m_Multi_Screen4.Dispose();
                            // The text holds no device position. The same control is therefore
                            // shown unchanged for every device when Multi_Screen5 or
                            // Multi_Screen10 returns to it.
                            m_Multi_Screen4 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                    Resources.WizardStep5 + Resources.WizardStepTextPrepareAPrim,
                                                                    Resources.WizardNewPrepareARNI2 + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning);
                            input = m_Multi_Screen4;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen4;
                        }
                        else
                        {
                            //no enterprise arni present, show message
                            MessageBox.Show(Resources.NeedOneEnterpriseARNI, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                            input = m_Multi_Screen3;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen3;
                        }    
                        break;
                    case ConfigWizardSteps.Multi_Screen4:

                        // configure primary of arni  
                        
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // The last flag is true when the network configuration has no IGMP server,
                        // or when that server's IPAddress equals this device's IPAddress. It is
                        // false for any other device.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextPrepareAPrim, 
                                                                      m_configuration.Devices[m_devicesIndex], true, false, true,
                                                                      true, true, false, m_configuration.IgmpServer == null || m_configuration.IgmpServer.IPAddress.Equals(m_configuration.Devices[m_devicesIndex].IPAddress));

                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // The edited configuration replaces the current device's entry before
                            // the branch reads its redundancy flag.
                            m_configuration.Devices[m_devicesIndex] = m_configureArniForm.Configuration;

                            // if redundancy is enabled, show next step
                            if (m_configuration.Devices[m_devicesIndex].RedundancyEnabled)
                            {
                                // A redundant device has its secondary prepared before the next
                                // device: Multi_Screen8 leads to Multi_Screen9, and the
                                // last-device test is made after that secondary step instead.
                                if (m_Multi_Screen8 != null)
                                    m_Multi_Screen8.Dispose();
                                m_Multi_Screen8 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                      Resources.WizardStep5 + Resources.WizardStepTextPrepareAPrim,
                                                                      Resources.WizardNewPreparedPrimNext);

                                input = m_Multi_Screen8;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen8;
                            }
                            // if redundancy is not enabled, show Warningmessage to provide network
                            // for non redundant devices
                            else
                            {
                                // if this is the last device, inform user that next step is to provide network
                                if (m_devicesIndex == m_configuration.Devices.Count - 1)
                                {
                                    // Last-device test: with three devices the index takes 0, 1
                                    // and 2, and only 2 equals Count - 1. The first two devices go
                                    // to Multi_Screen5 and the third to Multi_Screen6, whose text
                                    // gets 2 + 1 = 3.
                                    if (m_Multi_Screen6 != null)
                                        m_Multi_Screen6.Dispose();
                                    m_Multi_Screen6 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                          Resources.WizardStep5 + Resources.WizardStepTextPrepareAPrim,
                                                                          string.Format(CultureInfo.CurrentCulture, Resources.WizardNewPreparedXPrims, m_devicesIndex + 1));

                                    input = m_Multi_Screen6;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen6;
                                }
                                else
                                {
                                    // there are still ARNIs left to setup, so display message to connect next ARNI
                                    if (m_Multi_Screen5 != null)
                                        m_Multi_Screen5.Dispose();
                                    // The text gets the one-based position and the total, for
                                    // example 1 and 3 after the first of three devices.
                                    m_Multi_Screen5 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                          Resources.WizardStep5 + Resources.WizardStepTextPrepareAPrim,
                                                                          string.Format(CultureInfo.CurrentCulture, Resources.WizardNewPreparedXofYPrims, m_devicesIndex + 1, m_configuration.Devices.Count));

                                    input = m_Multi_Screen5;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen5;
                                }
                            }
                        }
                        else
                        {
                            input = m_Multi_Screen4;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen4;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen5:
                        // next step (config page) is to connect to next prim ARNI

                        m_devicesIndex++;
                        // Moves to the next device and returns the existing Multi_Screen4 control
                        // without rebuilding it; the form on the next Next press edits Devices at
                        // the new index. Within this getter Multi_Screen5 comes only from the
                        // non-last branch, so on this forward path the new index stays inside
                        // Devices.
                        input = m_Multi_Screen4;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen4;
                        break;
                       
                    case ConfigWizardSteps.Multi_Screen6:
                        // inform user that next step is to provide network
                        // save config file and return last page if file wasn't saved
                        if (System.Windows.Forms.DialogResult.OK == m_saveFileDialog.ShowDialog())
                        {
                            // Same one-pass save as Single_Screen35. A failed save or Cancel keeps
                            // Multi_Screen6, and success leads to the closing page.
                            m_bReady = false;
                            do
                            {
                                if (m_configuration.Save(m_saveFileDialog.FileName))
                                {
                                    if (m_Multi_Screen7 != null)
                                        m_Multi_Screen7.Dispose();
                                    m_Multi_Screen7 = new WizardStartEndControl(Resources.WizardNewDialogText,
                                                                                Resources.WizardNewMultipleEnd,
                                                                                true);
                                    input = m_Multi_Screen7;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen7;
                                    m_bReady = true;
                                }
                                else
                                {
                                    MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                    input = m_Multi_Screen6;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen6;
                                    m_bReady = true;
                                }
                            } while (!m_bReady);
                        }
                        else
                        {
                            input = m_Multi_Screen6;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen6;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen7:
                        input = null;
                        // Success end of multi-subnet preparation without secondaries on the last
                        // device.
                        m_bSuccess = true;
                        break;

                    case ConfigWizardSteps.Multi_Screen8:

                        // configure secondary of arni
                        if (m_Multi_Screen9 != null)
                            m_Multi_Screen9.Dispose();
                        // Page for the secondary of the current device; the Multi_Screen9 case
                        // shows its form.
                        m_Multi_Screen9 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                Resources.WizardStep6 + Resources.WizardStepTextPrepareASec,
                                                                Resources.WizardNewPrepareSec);
                        input = m_Multi_Screen9;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen9;
                        break;
                    case ConfigWizardSteps.Multi_Screen9:
                        // configure secondary of arni
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // Flags for preparing a multi-subnet secondary: the preparation and
                        // multi-subnet flags are set, and the primary and last flags are false.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextPrepareASec,
                                                                      m_configuration.Devices[m_devicesIndex], false, false, true, true, true, false, false);

                        // OK stores the form's result in the current entry; any other result keeps
                        // Multi_Screen9.
                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // configuration received from ConfigureArniForm        
                            m_configuration.Devices[m_devicesIndex] = m_configureArniForm.Configuration;

                            // if this is the last device, inform user that next step is to provide network
                            if (m_devicesIndex == m_configuration.Devices.Count - 1)
                            {                                
                                // Last-device test after the secondary, with the same Count - 1
                                // rule as Multi_Screen4.
                                if (m_Multi_Screen11 != null)
                                    m_Multi_Screen11.Dispose();
                                m_Multi_Screen11 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                         Resources.WizardStep6 + Resources.WizardStepTextPrepareASec,
                                                                         string.Format(CultureInfo.CurrentCulture, Resources.WizardNewPreparedXSecs, m_devicesIndex + 1));

                                input = m_Multi_Screen11;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen11;
                            }
                            else
                            {
                                // there are still ARNIs left to setup, so display message to connect next ARNI
                                if (m_Multi_Screen10 != null)
                                    m_Multi_Screen10.Dispose();
                                m_Multi_Screen10 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                        Resources.WizardStep6 + Resources.WizardStepTextPrepareASec,
                                                                        string.Format(CultureInfo.CurrentCulture, Resources.WizardNewPreparedXofYSecs, m_devicesIndex + 1, m_configuration.Devices.Count));

                                input = m_Multi_Screen10;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen10;
                            }
                        }
                        else
                        {
                            input = m_Multi_Screen9;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen9;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen10:
                        // Runs after both the primary and the secondary of a device are prepared.
                        // Like Multi_Screen5, it only advances the index and reuses the existing
                        // Multi_Screen4 control.
                        m_devicesIndex++;
                        input = m_Multi_Screen4; //we need this because we now have to configure the next prim!
                        m_currentScreen = ConfigWizardSteps.Multi_Screen4;
                        break;

                    case ConfigWizardSteps.Multi_Screen11:
                        // One-pass save as on Multi_Screen6; success leads to Multi_Screen12.
                        if (System.Windows.Forms.DialogResult.OK == m_saveFileDialog.ShowDialog())
                        {
                            m_bReady = false;
                            do
                            {
                                if (m_configuration.Save(m_saveFileDialog.FileName))
                                {
                                    if (m_Multi_Screen12 != null)
                                        m_Multi_Screen12.Dispose();
                                    m_Multi_Screen12 = new WizardStartEndControl(Resources.WizardNewDialogText,
                                                                                Resources.WizardNewMultipleEnd,
                                                                                true);
                                    input = m_Multi_Screen12;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen12;
                                    m_bReady = true;
                                }
                                else
                                {
                                    MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                    input = m_Multi_Screen11;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen11;
                                    m_bReady = true;
                                }
                            } while (!m_bReady);
                        }
                        else
                        {
                            input = m_Multi_Screen11;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen11;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen12:
                        // Success end of multi-subnet preparation whose last device has a
                        // secondary.
                        m_bSuccess = true;
                        break;
                    case ConfigWizardSteps.Multi_Screen16:
                        m_connectedConfiguration = null;
                        // The connected primary is checked against the file's entry at
                        // m_devicesIndex with the usual rule: equal types, or neither type
                        // Enterprise.
                        switch (ConnectToDefault(out m_connectedConfiguration))
                        {
                            case ConnectionStatus.OK:
                                // primary connected

                                if (m_connectedConfiguration.DeviceType == m_configuration.Devices[m_devicesIndex].DeviceType ||
                                   (m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise && m_configuration.Devices[m_devicesIndex].DeviceType != OmneoArniDeviceType.Enterprise))
                                {
                                    // valid device type

                                    if (m_Multi_Screen21 != null)
                                        m_Multi_Screen21.Dispose();
                                    // The text names the connected device's type.
                                    m_Multi_Screen21 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                            Resources.WizardStep4 + Resources.WizardStepTextApplyPrim,
                                                                            string.Format(CultureInfo.CurrentCulture, Resources.WizardNewApplyARNIMultiPrim, m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Multi_Screen21;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen21;
                                }
                                else
                                {
                                    // device type mismatch
                                    // have to connect to next prim

                                    if (m_Multi_Screen19 != null)
                                        m_Multi_Screen19.Dispose();
                                    // WizardNewErrorTypeMismatchFile gets the file's type first
                                    // and the connected type second, as on the single-subnet apply
                                    // path.
                                    m_Multi_Screen19 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                            Resources.WizardStep3 + Resources.WizardStepTextConnectPrim,
                                                                            string.Format(CultureInfo.CurrentCulture,
                                                                            Resources.WizardNewErrorTypeMismatchFile, m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard,
                                                                            m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Multi_Screen19;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen19;

                                    DisconnectFromDefaultArni();

                                }
                                break;
                            case ConnectionStatus.Failed:
                                // primary does not respond
                                if (m_Multi_Screen17 != null)
                                    m_Multi_Screen17.Dispose();
                                // No primary answered; the page leads to the Multi_Screen18
                                // failure end.
                                m_Multi_Screen17 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                         Resources.WizardStep3 + Resources.WizardStepTextConnectPrim,
                                                                         Resources.WizardNewErrorNoARNI);
                                input = m_Multi_Screen17;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen17;
                                break;
                            case ConnectionStatus.CancelPressed:
                                // no response from user
                                input = m_Multi_Screen16;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen16;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen17:
                        if (m_Multi_Screen18 != null)
                            m_Multi_Screen18.Dispose();
                        m_Multi_Screen18 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Multi_Screen18;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen18;
                        break;
                    case ConfigWizardSteps.Multi_Screen18:
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Multi_Screen19:
                        if (m_Multi_Screen20 != null)
                            m_Multi_Screen20.Dispose();
                        m_Multi_Screen20 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Multi_Screen20;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen20;
                        break;
                    case ConfigWizardSteps.Multi_Screen20:
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Multi_Screen21:
                        // configure primary IP settings   
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // Apply flags for a multi-subnet primary. As on Single_Screen21,
                        // WriteConfiguration then receives the entry held in m_configuration, and
                        // the form's Configuration property is not read back.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextApplyPrim, m_configuration.Devices[m_devicesIndex], true, 
                                                                  true, false,
                                                                  true, true, false, false);

                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            switch (WriteConfiguration(m_configuration.Devices[m_devicesIndex]))
                            {
                                case ConnectionStatus.OK:
                                    // A redundant device continues with its secondary on
                                    // Multi_Screen25. A non-redundant one is followed by the next
                                    // device, or by the closing steps when it is the last.
                                    if (m_configuration.Devices[m_devicesIndex].RedundancyEnabled)
                                    {
                                        if (m_Multi_Screen25 != null)
                                            m_Multi_Screen25.Dispose();
                                        m_Multi_Screen25 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                              Resources.WizardStep4 + Resources.WizardStepTextApplyAPrim,
                                                                              Resources.WizardNewApplyPrimRed + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning);
                                        input = m_Multi_Screen25;
                                        m_currentScreen = ConfigWizardSteps.Multi_Screen25;
                                    }
                                    else
                                    {
                                        if (m_devicesIndex == m_configuration.Devices.Count - 1)
                                        {
                                            if (m_Multi_Screen23 != null)
                                                m_Multi_Screen23.Dispose();
                                            m_Multi_Screen23 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                                  Resources.WizardStep4 + Resources.WizardStepTextApplyAPrim,
                                                                                  Resources.WizardNewApplyPrimX + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning);
                                            input = m_Multi_Screen23;
                                            m_currentScreen = ConfigWizardSteps.Multi_Screen23;
                                        }
                                        else
                                        {
                                            if (m_Multi_Screen22 != null)
                                                m_Multi_Screen22.Dispose();
                                            // The per-device text and the warning are joined
                                            // before string.Format, so the position and total are
                                            // substituted into the joined string; for the second
                                            // of four devices they are 2 and 4.
                                            m_Multi_Screen22 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                                  Resources.WizardStep4 + Resources.WizardStepTextApplyAPrim,
                                                                                  string.Format(CultureInfo.CurrentCulture,
                                                                                                Resources.WizardNewApplyPrimNonRed + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning, m_devicesIndex + 1, m_configuration.Devices.Count));
                                            input = m_Multi_Screen22;
                                            m_currentScreen = ConfigWizardSteps.Multi_Screen22;
                                        }
                                    }

                                    break;
                                case ConnectionStatus.Failed:
                                    // primary doesn't respond anymore
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                                    // A lost connection returns to Multi_Screen16 for the same
                                    // device; m_devicesIndex does not change.
                                    input = m_Multi_Screen16;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen16;
                                    break;
                                case ConnectionStatus.CancelPressed:
                                    // user switched back to previous screen
                                    input = m_Multi_Screen21;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen21;
                                    break;
                                default:
                                    break;
                            }                           
                        }
                        else
                        {
                            input = m_Multi_Screen21;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen21;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen22:
                        // Advances to the next device and, unlike the preparation loop, rebuilds
                        // Multi_Screen16 so its text names the new position and that device's
                        // type. Moving from index 0 to 1 with three devices gives 2 and 3.
                        m_devicesIndex++;
                        if (m_Multi_Screen16 != null)
                            m_Multi_Screen16.Dispose();
                        m_Multi_Screen16 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                 Resources.WizardStep3 + Resources.WizardStepTextConnectAPrim, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewXofYConnect, m_devicesIndex + 1, m_configuration.Devices.Count, 
                                                                                 m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                        input = m_Multi_Screen16;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen16;
                        break;
                    case ConfigWizardSteps.Multi_Screen23:
                        // inform user that next step is to provide network
                        if (m_Multi_Screen24 != null)
                            m_Multi_Screen24.Dispose();
                        // Reached only from the last-device branch, so index + 1 equals the number
                        // of devices; with three devices the text gets 3.
                        m_Multi_Screen24 = new WizardStartEndControl(Resources.WizardNewDialogText, string.Format(CultureInfo.CurrentCulture,Resources.WizardNewApplySuccess, m_devicesIndex + 1), true);
                        input = m_Multi_Screen24;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen24;
                        break;
                    case ConfigWizardSteps.Multi_Screen24:
                        // Success end of the multi-subnet apply path whose last device has no
                        // secondary.
                        m_bSuccess = true;
                        break;

                    case ConfigWizardSteps.Multi_Screen25:
                        if (m_Multi_Screen26 != null)
                            m_Multi_Screen26.Dispose();
                        // connect to the secondary
                        m_Multi_Screen26 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                  Resources.WizardStep5 + Resources.WizardStepTextConnectASec, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewApplyConnectSecType,
                                                                  m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                        // The Multi_Screen26 case then connects to the secondary.
                        input = m_Multi_Screen26;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen26;
                        break;
                    case ConfigWizardSteps.Multi_Screen26:
                        m_connectedConfiguration = null;
                        // The connected secondary is checked against the current entry with the
                        // same rule as the primary.
                        switch (ConnectToDefault(out m_connectedConfiguration))
                        {
                            case ConnectionStatus.OK:

                                // secondary connected
                                if (m_connectedConfiguration.DeviceType == m_configuration.Devices[m_devicesIndex].DeviceType ||
                                   (m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise && m_configuration.Devices[m_devicesIndex].DeviceType != OmneoArniDeviceType.Enterprise))
                                {
                                    // valid device type

                                    if (m_Multi_Screen31 != null)
                                        m_Multi_Screen31.Dispose();
                                    m_Multi_Screen31 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                             Resources.WizardStep6 + Resources.WizardStepTextApplyASec,
                                                                             string.Format(CultureInfo.CurrentCulture, Resources.WizardNewApplyARNIMultiSec, m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Multi_Screen31;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen31;
                                }
                                else
                                {
                                    // device type mismatch
                                    // have to connect to secondary again

                                    if (m_Multi_Screen29 != null)
                                        m_Multi_Screen29.Dispose();
                                    // WizardNewErrorTypeSecondaryMismatch gets the connected type
                                    // first and the expected type second.
                                    m_Multi_Screen29 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                             Resources.WizardStep5 + Resources.WizardStepTextConnectASec,
                                                                            string.Format(CultureInfo.CurrentCulture,
                                                                            Resources.WizardNewErrorTypeSecondaryMismatch, m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard,
                                                                            m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Multi_Screen29;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen29;
                                    
                                    DisconnectFromDefaultArni();
                                }
                                break;
                            case ConnectionStatus.Failed:
                                // secondary does not respond
                                if (m_Multi_Screen27 != null)
                                    m_Multi_Screen27.Dispose();
                                m_Multi_Screen27 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                         Resources.WizardStep5 + Resources.WizardStepTextConnectASec, 
                                                                         Resources.WizardNewErrorNoARNI);
                                input = m_Multi_Screen27;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen27;
                                break;
                            case ConnectionStatus.CancelPressed:
                                // no response from user
                                input = m_Multi_Screen26;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen26;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen27:
                        if (m_Multi_Screen28 != null)
                            m_Multi_Screen28.Dispose();
                        m_Multi_Screen28 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Multi_Screen28;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen28;
                        break;
                    case ConfigWizardSteps.Multi_Screen28:
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Multi_Screen29:
                        if (m_Multi_Screen30 != null)
                            m_Multi_Screen30.Dispose();
                        m_Multi_Screen30 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Multi_Screen30;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen30;
                        break;
                    case ConfigWizardSteps.Multi_Screen30:
                        m_bSuccess = false;
                        break;

                    case ConfigWizardSteps.Multi_Screen31:
                        // configure secondary IP settings   
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // Secondary apply flags; only the SecondaryDevice of the current entry is
                        // written afterwards.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextApplyASec, m_configuration.Devices[m_devicesIndex], false, true,
                                                                   false, true, true, false, false);

                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            switch (WriteConfiguration(m_configuration.Devices[m_devicesIndex].SecondaryDevice))
                            {
                                case ConnectionStatus.OK:
                                    // After the secondary is written, the last-device test decides
                                    // between the closing steps and the next device.
                                    if (m_devicesIndex == m_configuration.Devices.Count - 1)
                                    {
                                        if (m_Multi_Screen33 != null)
                                            m_Multi_Screen33.Dispose();
                                        m_Multi_Screen33 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                                 Resources.WizardStep6 + Resources.WizardStepTextApplyASec,
                                                                                 Resources.WizardNewApplySecX + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning);
                                        input = m_Multi_Screen33;
                                        m_currentScreen = ConfigWizardSteps.Multi_Screen33;
                                    }
                                    else
                                    {
                                        if (m_Multi_Screen32 != null)
                                            m_Multi_Screen32.Dispose();

                                        m_Multi_Screen32 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                                Resources.WizardStep6 + Resources.WizardStepTextApplyASec,
                                                                                string.Format(CultureInfo.CurrentCulture,
                                                                                            Resources.WizardNewApplySecXofY + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning, m_devicesIndex + 1, m_configuration.Devices.Count));
                                        input = m_Multi_Screen32;
                                        m_currentScreen = ConfigWizardSteps.Multi_Screen32;
                                    }
                                   
                                    break;
                                case ConnectionStatus.Failed:
                                    // secondary doesn't respond anymore
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                                    // A lost connection returns to Multi_Screen26 to connect the
                                    // secondary of the same device again.
                                    input = m_Multi_Screen26;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen26;
                                    break;
                                case ConnectionStatus.CancelPressed:
                                    // user switched back to previous screen
                                    input = m_Multi_Screen31;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen31;
                                    break;
                                default:
                                    break;
                            }   
                        }
                        else
                        {
                            input = m_Multi_Screen31;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen31;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen32:
                        // Same advance as Multi_Screen22, reached after a device's secondary;
                        // Multi_Screen16 is rebuilt for the next device.
                        m_devicesIndex++;
                        if (m_Multi_Screen16 != null)
                            m_Multi_Screen16.Dispose();
                        m_Multi_Screen16 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                 Resources.WizardStep3 + Resources.WizardStepTextConnectAPrim, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewXofYConnect, m_devicesIndex + 1, m_configuration.Devices.Count, 
                                                                                 m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                        input = m_Multi_Screen16;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen16;
                        break;
                    case ConfigWizardSteps.Multi_Screen33:
                        if (m_Multi_Screen34 != null)
                            m_Multi_Screen34.Dispose();
                        // As on Multi_Screen23, index + 1 equals the device count at this point.
                        m_Multi_Screen34 = new WizardStartEndControl(Resources.WizardNewDialogText, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewApplySuccess, m_devicesIndex + 1), true);
                        input = m_Multi_Screen34;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen34;
                        break;
                    case ConfigWizardSteps.Multi_Screen34:
                        m_bSuccess = true;
                        break;

                    case ConfigWizardSteps.Multi_Screen35:
                        if (m_Multi_Screen36 != null)
                            m_Multi_Screen36.Dispose();
                        // The configuration address page is sized by the NrSubnets of
                        // Multi_Screen35.
                        m_Multi_Screen36 = new AddAddressesControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                  Resources.WizardStep4 + Resources.WizardStepTextInsertIPs,
                                                                  string.Format(CultureInfo.CurrentCulture, Resources.WizardNewConfAddAddresses, m_Multi_Screen35.NrSubnets),
                                                                  Resources.WizardNewConfAddAddresses2, m_Multi_Screen35.NrSubnets);
                        input = m_Multi_Screen36;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        break;
                    case ConfigWizardSteps.Multi_Screen36:
                        // look for an enterprise arni and the address of the IGMP querier
                        enterprisePresent = false;
                        // Both locals come from the Multi_Screen3 section. They are reset here
                        // because this case can run without that section's initializers having
                        // run, and C# requires them to be definitely assigned.
                        igmpQuerierIP = string.Empty;

                        // Same first-Enterprise scan as on Multi_Screen3; a later Enterprise entry
                        // does not change the querier address.
                        foreach (AddSingleAddressControl.DeviceSettings ds in m_Multi_Screen36.Devices)
                        {
                            if (ds.Type == AddSingleAddressControl.DeviceSettings.DeviceType.EnterpriseARNI)
                            {
                                enterprisePresent = true;
                                if (ds.SharedIPAddress != null && !string.IsNullOrEmpty(ds.SharedIPAddress.ToString()))
                                {
                                    igmpQuerierIP = ds.SharedIPAddress.ToString();
                                }
                                else
                                {
                                    igmpQuerierIP = ds.PrimaryIPAddress.ToString();
                                }
                                break;
                            }
                        }

                        // check if we have at least x different prim arnis or not (x = number of subnets)
                        if (m_Multi_Screen36.Devices.Count < m_Multi_Screen35.NrSubnets)
                        {
                            // Here the count check follows the scan, but a short list still stops
                            // before anything is built.
                            MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.WizardNewNotProvidedXAddresses, m_Multi_Screen35.NrSubnets), Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                            input = m_Multi_Screen36;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        }
                        else if (enterprisePresent)
                        {
                            //save addresses in network configuration
                            m_configuration = new ArniNetworkConfiguration();
                            // Same construction as on Multi_Screen3: one device per entry, in list
                            // order.
                            foreach (AddSingleAddressControl.DeviceSettings ds in m_Multi_Screen36.Devices)
                            {
                                ArniConfiguration arn = new ArniConfiguration();
                                arn.LoadDefaultSettings();

                                if (ds.Type == AddSingleAddressControl.DeviceSettings.DeviceType.EnterpriseARNI)
                                {
                                    arn.DnsParentIpAddress = igmpQuerierIP;
                                }

                                // Same mapping: an Enterprise entry stays Enterprise, and any
                                // other entry becomes EnterpriseMultipleSubnet.
                                arn.DeviceType = ds.Type == AddSingleAddressControl.DeviceSettings.DeviceType.EnterpriseARNI ? OmneoArniDeviceType.Enterprise : OmneoArniDeviceType.EnterpriseMultipleSubnet;
                                arn.IPAddress = ds.PrimaryIPAddress.ToString();
                                arn.DnsSubDomain = ds.Subdomain;
                                if (ds.Redundant)
                                {
                                    arn.RedundancyEnabled = true;
                                    arn.RedundancySharedIP = ds.SharedIPAddress.ToString();
                                    arn.RedundancyPeerIP = ds.SecondaryIPAddress.ToString();
                                }
                                else
                                {
                                    arn.RedundancyEnabled = false;
                                }
                                m_configuration.AddArni(arn);
                            }
                            //connect to the first primary
                            m_devicesIndex = 0;
                            // Starts with the first device. Its page names that device's type and
                            // IPAddress, so the user knows which device to connect.
                            if (m_Multi_Screen37 != null)
                                m_Multi_Screen37.Dispose();
                            m_Multi_Screen37 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                     Resources.WizardStep5 + Resources.WizardStepTextConnectAPrim, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewConnectMultiPrim, m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard, m_configuration.Devices[m_devicesIndex].IPAddress));
                            input = m_Multi_Screen37;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen37;
                        }
                        else
                        {
                            //no enterprise arni present, show message
                            MessageBox.Show(Resources.NeedOneEnterpriseARNI, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                            input = m_Multi_Screen36;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        }                        
                        break;
                    case ConfigWizardSteps.Multi_Screen37:
                        m_connectedConfiguration = null;
                        // Connects the primary at the current index and checks it against the
                        // planned entry with the usual type rule.
                        switch (ConnectToDefault(out m_connectedConfiguration))
                        {
                            case ConnectionStatus.OK:
                                // primary connected

                                if (m_connectedConfiguration.DeviceType == m_configuration.Devices[m_devicesIndex].DeviceType ||
                                   (m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise && m_configuration.Devices[m_devicesIndex].DeviceType != OmneoArniDeviceType.Enterprise))
                                {
                                    // valid device type

                                    if (m_Multi_Screen42 != null)
                                        m_Multi_Screen42.Dispose();
                                    // The format string is chosen by the planned entry's
                                    // redundancy flag, whereas Single_Screen31 chooses by the
                                    // connected device's flag. The type text comes from the
                                    // connected device.
                                    m_Multi_Screen42 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                                  Resources.WizardStep6 + Resources.WizardStepTextConfigureAPrim, string.Format(CultureInfo.CurrentCulture,
                                                                                                                                                              m_configuration.Devices[m_devicesIndex].RedundancyEnabled ? Resources.WizardNewConfConnRed : Resources.WizardNewConfConnNonRed, m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Multi_Screen42;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen42;
                                }
                                else
                                {
                                    // device type mismatch
                                    // have to connect to next prim

                                    if (m_Multi_Screen40 != null)
                                        m_Multi_Screen40.Dispose();
                                    // WizardNewConnectWrongType gets the connected type first and
                                    // the expected type second.
                                    m_Multi_Screen40 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                             Resources.WizardStep5 + Resources.WizardStepTextConnectAPrim,
                                                                            string.Format(CultureInfo.CurrentCulture,
                                                                            Resources.WizardNewConnectWrongType, m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard,
                                                                            m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Multi_Screen40;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen40;
                                    
                                    DisconnectFromDefaultArni();
                                }
                                break;
                            case ConnectionStatus.Failed:
                                // primary does not respond
                                if (m_Multi_Screen38 != null)
                                    m_Multi_Screen38.Dispose();
                                m_Multi_Screen38 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                         Resources.WizardStep5 + Resources.WizardStepTextConnectAPrim,
                                                                         Resources.WizardNewErrorNoARNI);
                                input = m_Multi_Screen38;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen38;
                                break;
                            case ConnectionStatus.CancelPressed:
                                // no response from user
                                input = m_Multi_Screen37;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen37;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen38:
                        if (m_Multi_Screen39 != null)
                            m_Multi_Screen39.Dispose();
                        m_Multi_Screen39 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Multi_Screen39;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen39;
                        break;
                    case ConfigWizardSteps.Multi_Screen39:
                        m_bSuccess = false;
                        break;
                    case ConfigWizardSteps.Multi_Screen40:
                        if (m_Multi_Screen41 != null)
                            m_Multi_Screen41.Dispose();
                        m_Multi_Screen41 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Multi_Screen41;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen41;
                        break;
                    case ConfigWizardSteps.Multi_Screen41:
                        m_bSuccess = false;
                        break;
                    
                    case ConfigWizardSteps.Multi_Screen42:
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // Same computed last flag as Multi_Screen4: true when no IGMP server is
                        // set or when its IPAddress equals this device's IPAddress.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextConfigureAPrim, m_configuration.Devices[m_devicesIndex], true, false,
                                                                     false, true, true, false, m_configuration.IgmpServer == null || m_configuration.IgmpServer.IPAddress.Equals(m_configuration.Devices[m_devicesIndex].IPAddress));

                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // The form's result is stored first, so the write sends the confirmed
                            // settings. Failed returns to Multi_Screen37 for the same device.
                            m_configuration.Devices[m_devicesIndex] = m_configureArniForm.Configuration;
                            // configure primary IP settings       
                            switch (WriteConfiguration(m_configuration.Devices[m_devicesIndex]))
                            {
                                case ConnectionStatus.OK:
                                    // For a non-redundant device, the last one goes to the save
                                    // page Multi_Screen44 and the others to Multi_Screen43. A
                                    // redundant device goes to Multi_Screen46 for its secondary.
                                    if (!m_configuration.Devices[m_devicesIndex].RedundancyEnabled)
                                    {
                                        if (m_devicesIndex == m_configuration.Devices.Count - 1)
                                        {
                                            if (m_Multi_Screen44 != null)
                                                m_Multi_Screen44.Dispose();
                                            m_Multi_Screen44 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep6 + Resources.WizardStepTextConfigureAPrim, Resources.WizardNewConfPrimX + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning);
                                            input = m_Multi_Screen44;
                                            m_currentScreen = ConfigWizardSteps.Multi_Screen44;
                                        }
                                        else
                                        {
                                            if (m_Multi_Screen43 != null)
                                                m_Multi_Screen43.Dispose();
                                            m_Multi_Screen43 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep6 + Resources.WizardStepTextConfigureAPrim, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewApplyPrimNonRed + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning,
                                                                                                                m_devicesIndex + 1, m_configuration.Devices.Count));
                                            input = m_Multi_Screen43;
                                            m_currentScreen = ConfigWizardSteps.Multi_Screen43;
                                        }
                                    }
                                    else
                                    {
                                        if (m_Multi_Screen46 != null)
                                            m_Multi_Screen46.Dispose();
                                        m_Multi_Screen46 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep6 + Resources.WizardStepTextConfigureAPrim, Resources.WizardNewPrimRed + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning);
                                        input = m_Multi_Screen46;
                                        m_currentScreen = ConfigWizardSteps.Multi_Screen46;
                                    }
                                    break;
                                case ConnectionStatus.Failed:
                                    // primary doesn't respond anymore
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                                    input = m_Multi_Screen37;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen37;
                                    break;
                                case ConnectionStatus.CancelPressed:
                                    // user switched back to previous screen
                                    input = m_Multi_Screen42;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen42;
                                    break;
                                default:
                                    break;
                            } 
                        }
                        else
                        {
                            input = m_Multi_Screen42;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen42;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen43:
                        // Advances the index and rebuilds Multi_Screen37 with the next device's
                        // type and IPAddress. Multi_Screen43 comes only from the non-last branch
                        // of Multi_Screen42.
                        m_devicesIndex++;

                        if (m_Multi_Screen37 != null)
                            m_Multi_Screen37.Dispose();
                        m_Multi_Screen37 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                     Resources.WizardStep5 + Resources.WizardStepTextConnectAPrim, string.Format(CultureInfo.CurrentCulture,
                                                                          Resources.WizardNewConnectMultiPrim, m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard, m_configuration.Devices[m_devicesIndex].IPAddress));
                        input = m_Multi_Screen37;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen37;
                        break;
                    case ConfigWizardSteps.Multi_Screen44:
                        {
                            // Save loop as on Single_Screen5: a failed save reopens the dialog at
                            // once, and Cancel keeps Multi_Screen44.
                            m_bReady = false;
                            do
                            {
                                if (System.Windows.Forms.DialogResult.OK == m_saveFileDialog.ShowDialog())
                                {
                                    if (m_configuration.Save(m_saveFileDialog.FileName))
                                    {
                                        if (m_Multi_Screen45 != null)
                                            m_Multi_Screen45.Dispose();
                                        // The closing text gets m_configuration.DeviceCount.
                                        m_Multi_Screen45 = new WizardStartEndControl(Resources.WizardNewDialogText, string.Format(CultureInfo.CurrentCulture,Resources.WizardNewEndSuccess, m_configuration.DeviceCount), true);
                                        input = m_Multi_Screen45;
                                        m_currentScreen = ConfigWizardSteps.Multi_Screen45;
                                        m_bReady = true;
                                    }
                                    else
                                    {
                                        MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                        m_bReady = false;
                                    }
                                }
                                else
                                {
                                    input = m_Multi_Screen44;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen44;

                                    m_bReady = true;
                                }
                            } while (!m_bReady);
                            break;
                        }
                    case ConfigWizardSteps.Multi_Screen45:
                        // Success end of multi-subnet configuration whose last device has no
                        // secondary.
                        m_bSuccess = true;
                        break;
                    case ConfigWizardSteps.Multi_Screen46:
                        if (m_Multi_Screen47 != null)
                            m_Multi_Screen47.Dispose();
                        // The prompt names the device type and the RedundancyPeerIP of the current
                        // entry.
                        m_Multi_Screen47 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep7 + Resources.WizardStepTextConnectASec,
                                                                  string.Format(CultureInfo.CurrentCulture, Resources.WizardNewConnectMultiSec, m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard, m_configuration.Devices[m_devicesIndex].RedundancyPeerIP));
                        input = m_Multi_Screen47;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen47;
                        break;
                    case ConfigWizardSteps.Multi_Screen47:

                        m_connectedConfiguration = null;
                        // Connects the secondary and checks it against the current entry with the
                        // same type rule as the primary.
                        switch (ConnectToDefault(out m_connectedConfiguration))
                        {
                            case ConnectionStatus.OK:
                                // secondary connected
                                if (m_connectedConfiguration.DeviceType == m_configuration.Devices[m_devicesIndex].DeviceType ||
                                       (m_connectedConfiguration.DeviceType != OmneoArniDeviceType.Enterprise && m_configuration.Devices[m_devicesIndex].DeviceType != OmneoArniDeviceType.Enterprise))
                                {
                                    // valid device type

                                    if (m_Multi_Screen52 != null)
                                        m_Multi_Screen52.Dispose();
                                    m_Multi_Screen52 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep8 + Resources.WizardStepTextConfigureASec, string.Format(CultureInfo.CurrentCulture,Resources.WizardNewConnConfSec, m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Multi_Screen52;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen52;
                                }
                                else
                                {
                                    // device type mismatch
                                    // have to connect to secondary again

                                    if (m_Multi_Screen50 != null)
                                        m_Multi_Screen50.Dispose();
                                    // The mismatch text gets the connected type first and the
                                    // expected type second.
                                    m_Multi_Screen50 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep7 + Resources.WizardStepTextConnectASec, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewWrongSecType,
                                                                                m_connectedConfiguration.DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard,
                                                                                m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard));
                                    input = m_Multi_Screen50;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen50;
                                    
                                    DisconnectFromDefaultArni();
                                }
                                break;
                            case ConnectionStatus.Failed:
                                // secondary does not respond
                                if (m_Multi_Screen48 != null)
                                    m_Multi_Screen48.Dispose();
                                // A secondary that did not answer leads to the Multi_Screen49
                                // failure end.
                                m_Multi_Screen48 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType), Resources.WizardStep7 + Resources.WizardStepTextConnectASec, Resources.WizardNewErrorNoARNI);
                                input = m_Multi_Screen48;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen48;
                                break;
                            case ConnectionStatus.CancelPressed:
                                // no response from user
                                input = m_Multi_Screen47;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen47;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen48:
                        if (m_Multi_Screen49 != null)
                            m_Multi_Screen49.Dispose();
                        m_Multi_Screen49 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Multi_Screen49;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen49;
                        break;
                    case ConfigWizardSteps.Multi_Screen49:
                        m_bSuccess = false;
                        input = null;
                        break;
                    case ConfigWizardSteps.Multi_Screen50:
                        if (m_Multi_Screen51 != null)
                            m_Multi_Screen51.Dispose();
                        m_Multi_Screen51 = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewEndFailWarning, true);
                        input = m_Multi_Screen51;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen51;
                        break;
                    case ConfigWizardSteps.Multi_Screen51:
                        m_bSuccess = false;
                        input = null;
                        break;
                    case ConfigWizardSteps.Multi_Screen52:
                        // configure secondary IP settings   
                        if (m_configureArniForm != null)
                            m_configureArniForm.Dispose();
                        // Flags for configuring a multi-subnet secondary: only the multi-subnet
                        // flags are true.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextConfigureASec, m_configuration.Devices[m_devicesIndex], false,
                                                                   false, false, true, true, false, false);

                        if (System.Windows.Forms.DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            m_configuration.Devices[m_devicesIndex] = m_configureArniForm.Configuration;
                            // The form's result is stored first, and the SecondaryDevice of that
                            // result is written.
                            switch (WriteConfiguration(m_configuration.Devices[m_devicesIndex].SecondaryDevice))
                            {
                                case ConnectionStatus.OK:
                                    // The last-device test again decides between the save page and
                                    // the next device.
                                    if (m_devicesIndex == m_configuration.Devices.Count - 1)
                                    {
                                        if (m_Multi_Screen54 != null)
                                            m_Multi_Screen54.Dispose();
                                        m_Multi_Screen54 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                                  Resources.WizardStep8 + Resources.WizardStepTextConfigureASec, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewConfSecX + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning, m_devicesIndex + 1));
                                        input = m_Multi_Screen54;
                                        m_currentScreen = ConfigWizardSteps.Multi_Screen54;
                                    }
                                    else
                                    {
                                        if (m_Multi_Screen53 != null)
                                            m_Multi_Screen53.Dispose();
                                        m_Multi_Screen53 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                                      Resources.WizardStep8 +  Resources.WizardStepTextConfigureASec, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewApplySecXofY + Environment.NewLine + Environment.NewLine + Resources.WizardNewBackWarning, m_devicesIndex + 1, m_configuration.Devices.Count));
                                        input = m_Multi_Screen53;
                                        m_currentScreen = ConfigWizardSteps.Multi_Screen53;
                                    }
                                    break;
                                case ConnectionStatus.Failed:
                                    // secondary doesn't respond anymore
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
                                    // A lost connection returns to Multi_Screen47 to connect the
                                    // secondary of the same device again.
                                    input = m_Multi_Screen47;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen47;
                                    break;
                                case ConnectionStatus.CancelPressed:
                                    // user switched back to previous screen
                                    input = m_Multi_Screen52;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen52;
                                    break;
                                default:
                                    break;
                            } 
                        }
                        else
                        {
                            input = m_Multi_Screen52;
                            m_currentScreen = ConfigWizardSteps.Multi_Screen52;
                        }
                        break;
                    case ConfigWizardSteps.Multi_Screen53:
                        // Same advance as Multi_Screen43, reached after a secondary;
                        // Multi_Screen37 is rebuilt for the next device.
                        m_devicesIndex++;
                        if (m_Multi_Screen37 != null)
                            m_Multi_Screen37.Dispose();
                        m_Multi_Screen37 = new WizardTextControl(CreateHeader(false, m_Start_Screen3.ConfigType),
                                                                     Resources.WizardStep5 + Resources.WizardStepTextConnectAPrim, string.Format(CultureInfo.CurrentCulture, Resources.WizardNewConnectMultiPrim, m_configuration.Devices[m_devicesIndex].DeviceType == OmneoArniDeviceType.Enterprise ? Resources.TypeEnterprise : Resources.TypeStandard, m_configuration.Devices[m_devicesIndex].IPAddress));
                        input = m_Multi_Screen37;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen37;
                        break;
                    case ConfigWizardSteps.Multi_Screen54:
                        // Save loop as on Multi_Screen44: a failed save reopens the dialog, Cancel
                        // keeps Multi_Screen54, and success leads to the closing page.
                        m_bReady = false;
                        do
                        {
                            if (System.Windows.Forms.DialogResult.OK == m_saveFileDialog.ShowDialog())
                            {
                                if (m_configuration.Save(m_saveFileDialog.FileName))
                                {
                                    if (m_Multi_Screen55 != null)
                                        m_Multi_Screen55.Dispose();
                                    m_Multi_Screen55 = new WizardStartEndControl(Resources.WizardNewDialogText,
                                                                                 string.Format(CultureInfo.CurrentCulture, Resources.WizardNewEndSuccess, m_configuration.DeviceCount),
                                                                                 true);
                                    input = m_Multi_Screen55;
                                    m_currentScreen = ConfigWizardSteps.Multi_Screen55;
                                    m_bReady = true;
                                }
                                else
                                {
                                    MessageBox.Show(Resources.WriteConfigFailed, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0);
                                    m_bReady = false;
                                }
                            }
                            else
                            {
                                input = m_Multi_Screen54;
                                m_currentScreen = ConfigWizardSteps.Multi_Screen54;
                                m_bReady = true;
                            }
                        } while (!m_bReady);
                        break;
                    case ConfigWizardSteps.Multi_Screen55:
                        input = null;
                        // Success end of multi-subnet configuration whose last device has a
                        // secondary.
                        m_bSuccess = true;
                        break;
                    // Any step without a case leaves input null and m_currentScreen unchanged.
                    default:
                        break;
                }
                // Returns the chosen control, or null from the final and unmatched cases.
                // m_currentScreen already names the step that the returned control belongs to.
                return input;
            

            }
        }
        #endregion
    }
}
