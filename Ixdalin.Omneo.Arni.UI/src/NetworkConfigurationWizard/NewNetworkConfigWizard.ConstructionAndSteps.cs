using System;

using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.Gui.Wizard;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    /// <summary>
    /// Class NewNetworkConfigWizard.
    /// Implements the <see cref="ArniWizardBase" />
    /// Implements the <see cref="Ixdalin.Omneo.Gui.Wizard.IWizard" />
    /// Implements the <see cref="System.IDisposable" />
    /// </summary>
    /// <seealso cref="ArniWizardBase" />
    /// <seealso cref="Ixdalin.Omneo.Gui.Wizard.IWizard" />
    /// <seealso cref="System.IDisposable" />
    public partial class NewNetworkConfigWizard : ArniWizardBase, IWizard
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="NewNetworkConfigWizard"/> is success.
        /// </summary>
        /// <value><c>true</c> if success; otherwise, <c>false</c>.</value>
        public bool Success
        { get { return m_bSuccess; } }

        #region Designer controls
        /// <summary>
        /// Field initializers run before the base constructor, so every page already exists when
        /// the ArniWizardBase constructor runs. The step label is a step-number resource joined to
        /// a topic text.
        /// </summary>
        readonly WizardStartEndControl m_Start_Screen = new WizardStartEndControl(Resources.WizardNewDialogText, Resources.WizardNewWelcome, false);
        /// <summary>
        /// This page's label uses the step-2 prefix, so its shown number does not follow the
        /// numeric suffix of the field name.
        /// </summary>
        readonly SubnetControl m_Start_Screen2 = new SubnetControl(Resources.WizardNewDialogText, Resources.WizardStep2 + Resources.WizardStepTextBasicArchitecture);
        /// <summary>
        /// This page carries the step-1 prefix, so the user sees it numbered before Start_Screen2
        /// even though it is declared later.
        /// </summary>
        readonly ChooseConfigTypeControl m_Start_Screen3 = new ChooseConfigTypeControl(Resources.WizardNewDialogText, Resources.WizardStep1 + Resources.WizardStepTextPCorA);
        /// <summary>
        /// This page has the step-2 prefix too. It uses the applying header instead of the general
        /// dialog text because it is only relevant when a configuration is being applied.
        /// </summary>
        readonly WizardTextControl m_Start_Screen4 = new WizardTextControl(Resources.WizardNewHeaderApplying, Resources.WizardStep2 + Resources.WizardStepTextSelectConfig, Resources.WizardNewSelectPreparedConfig);
        /// <summary>
        /// This is the first page of the single-subnet branch. Its header already names the
        /// single-subnet case, and it carries the step-3 prefix.
        /// </summary>
        readonly RedundantControl m_Single_Screen1 = new RedundantControl(Resources.WizardNewHeaderSingleSubnet, Resources.WizardStep3 + Resources.WizardStepTextRedundancy);
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NewNetworkConfigWizard" /> class.
        /// </summary>
        /// <param name="networkONo">The dedicate device.</param>
        /// <param name="arniDevice"></param>
        public NewNetworkConfigWizard(OcaONo networkONo, IArniDevice arniDevice)
            : base(networkONo, arniDevice)
        {
            // Filters for load and save-file dialogs
            m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // The save dialog uses the same filter as the open dialog, so a file saved here can be
            // chosen again when loading. An ill-formed filter string makes the setter throw
            // ArgumentException.
            m_saveFileDialog.Filter = Resources.NetworkConfigurationFiles;

            // These dialogs are owned by this wizard and are released in Dispose.
            m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            m_openFileDialog.Filter = Resources.NetworkConfigurationFiles;
        }

        /// <summary>
        /// Creates the header.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns>System.String.</returns>
        private static string CreateHeader(params object[] o)
        {
            // The arguments are positional: [single subnet, configuration type, redundant,
            // standard]. At least one argument is required, and o[0] must be a boxed bool,
            // otherwise indexing or unboxing throws. For example, (true, Applying, false) gives
            // the single-subnet text, a separator, the applying text, a separator, then the
            // non-redundant text.
            string s = (bool)o[0] ? Resources.WizardNewHeaderSingleSubnet : Resources.WizardNewHeaderMultipleSubnets;
            // A later argument is read only when every earlier one is present, so a caller can
            // build the header step by step as the answers come in.
            if (o.Length > 1)
            {
                // The separator is appended before the switch. A value that matches no case
                // therefore leaves the header ending in a separator.
                s += Resources.WizardNewHeaderSeparator;
                // o[1] must be a boxed ConfigurationType. A value of any other type throws on
                // unboxing.
                switch ((ChooseConfigTypeControl.ConfigurationType)o[1])
                {
                    case ChooseConfigTypeControl.ConfigurationType.Applying:
                        s += Resources.WizardNewHeaderApplying;
                        break;
                    case ChooseConfigTypeControl.ConfigurationType.Configuration:
                        s += Resources.WizardNewHeaderConfiguration;
                        break;
                    case ChooseConfigTypeControl.ConfigurationType.Preparation:
                        s += Resources.WizardNewHeaderPreparation;
                        break;
                }
                if (o.Length > 2)
                {
                    s += Resources.WizardNewHeaderSeparator;
                    // true selects the redundant text and false the non-redundant text.
                    s += (bool)o[2] ? Resources.WizardNewHeaderRedundant : Resources.WizardNewHeaderNonredundant;
                    if (o.Length > 3)
                    {
                        s += Resources.WizardNewHeaderSeparator;
                        // true maps to the standard type and false to the enterprise type.
                        s += (bool)o[3] ? Resources.TypeStandard : Resources.TypeEnterprise;
                    }
                }
            }

            return s;
        }

        /// <summary>
        /// Releases the wizard pages and the file dialogs.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The try/finally makes base.Dispose run even if disposing one of the pages throws, so
            // the base class always releases its own resources.
            try
            {
                // This guard makes a second Dispose call skip the pages, so no control is disposed
                // twice.
                if (!base.Disposed)
                {
                    // Managed controls and dialogs are only touched on an explicit Dispose, never
                    // from a finalizer call, where they may already have been collected.
                    if (disposing)
                    {
                        // Every page that is listed here must also be added to this list whenever
                        // a new page field is introduced. Otherwise that page is never released.
                        if (m_Start_Screen != null) m_Start_Screen.Dispose();
                        if (m_Start_Screen2 != null) m_Start_Screen2.Dispose();
                        if (m_Start_Screen3 != null) m_Start_Screen3.Dispose();
                        if (m_Start_Screen4 != null) m_Start_Screen4.Dispose();
                        if (m_Single_Screen1 != null) m_Single_Screen1.Dispose();
                        if (m_Single_Screen3 != null) m_Single_Screen3.Dispose();
                        if (m_Single_Screen4 != null) m_Single_Screen4.Dispose();
                        if (m_Single_Screen5 != null) m_Single_Screen5.Dispose();
                        if (m_Single_Screen6 != null) m_Single_Screen6.Dispose();
                        if (m_Single_Screen7 != null) m_Single_Screen7.Dispose();
                        if (m_Single_Screen8 != null) m_Single_Screen8.Dispose();
                        if (m_Single_Screen9 != null) m_Single_Screen9.Dispose();
                        if (m_Single_Screen10 != null) m_Single_Screen10.Dispose();
                        if (m_Single_Screen16 != null) m_Single_Screen16.Dispose();
                        if (m_Single_Screen17 != null) m_Single_Screen17.Dispose();
                        if (m_Single_Screen18 != null) m_Single_Screen18.Dispose();
                        if (m_Single_Screen19 != null) m_Single_Screen19.Dispose();
                        if (m_Single_Screen20 != null) m_Single_Screen20.Dispose();
                        if (m_Single_Screen21 != null) m_Single_Screen21.Dispose();
                        if (m_Single_Screen22 != null) m_Single_Screen22.Dispose();
                        if (m_Single_Screen23 != null) m_Single_Screen23.Dispose();
                        if (m_Single_Screen24 != null) m_Single_Screen24.Dispose();
                        if (m_Single_Screen25 != null) m_Single_Screen25.Dispose();
                        if (m_Single_Screen26 != null) m_Single_Screen26.Dispose();
                        if (m_Single_Screen27 != null) m_Single_Screen27.Dispose();
                        if (m_Single_Screen28 != null) m_Single_Screen28.Dispose();
                        if (m_Single_Screen29 != null) m_Single_Screen29.Dispose();
                        if (m_Single_Screen30 != null) m_Single_Screen30.Dispose();
                        if (m_Single_Screen30END != null) m_Single_Screen30END.Dispose();
                        if (m_Single_Screen31 != null) m_Single_Screen31.Dispose();
                        if (m_Single_Screen32 != null) m_Single_Screen32.Dispose();
                        if (m_Single_Screen33 != null) m_Single_Screen33.Dispose();
                        if (m_Single_Screen34 != null) m_Single_Screen34.Dispose();
                        if (m_Single_Screen35 != null) m_Single_Screen35.Dispose();
                        if (m_Single_Screen36 != null) m_Single_Screen36.Dispose();
                        if (m_Single_Screen37 != null) m_Single_Screen37.Dispose();
                        if (m_Single_Screen38 != null) m_Single_Screen38.Dispose();
                        if (m_Single_Screen39 != null) m_Single_Screen39.Dispose();
                        if (m_Single_Screen40 != null) m_Single_Screen40.Dispose();
                        if (m_Single_Screen41 != null) m_Single_Screen41.Dispose();
                        if (m_Single_Screen42 != null) m_Single_Screen42.Dispose();
                        if (m_Single_Screen43 != null) m_Single_Screen43.Dispose();
                        if (m_Single_Screen44 != null) m_Single_Screen44.Dispose();
                        if (m_Single_Screen45 != null) m_Single_Screen45.Dispose();
                        if (m_Multi_Screen2 != null) m_Multi_Screen2.Dispose();
                        if (m_Multi_Screen3 != null) m_Multi_Screen3.Dispose();
                        if (m_Multi_Screen4 != null) m_Multi_Screen4.Dispose();
                        if (m_Multi_Screen5 != null) m_Multi_Screen5.Dispose();
                        if (m_Multi_Screen6 != null) m_Multi_Screen6.Dispose();
                        if (m_Multi_Screen7 != null) m_Multi_Screen7.Dispose();
                        if (m_Multi_Screen8 != null) m_Multi_Screen8.Dispose();
                        if (m_Multi_Screen9 != null) m_Multi_Screen9.Dispose();
                        if (m_Multi_Screen10 != null) m_Multi_Screen10.Dispose();
                        if (m_Multi_Screen11 != null) m_Multi_Screen11.Dispose();
                        if (m_Multi_Screen12 != null) m_Multi_Screen12.Dispose();
                        if (m_Multi_Screen16 != null) m_Multi_Screen16.Dispose();
                        if (m_Multi_Screen17 != null) m_Multi_Screen17.Dispose();
                        if (m_Multi_Screen18 != null) m_Multi_Screen18.Dispose();
                        if (m_Multi_Screen19 != null) m_Multi_Screen19.Dispose();
                        if (m_Multi_Screen20 != null) m_Multi_Screen20.Dispose();
                        if (m_Multi_Screen21 != null) m_Multi_Screen21.Dispose();
                        if (m_Multi_Screen22 != null) m_Multi_Screen22.Dispose();
                        if (m_Multi_Screen23 != null) m_Multi_Screen23.Dispose();
                        if (m_Multi_Screen24 != null) m_Multi_Screen24.Dispose();
                        if (m_Multi_Screen25 != null) m_Multi_Screen25.Dispose();
                        if (m_Multi_Screen26 != null) m_Multi_Screen26.Dispose();
                        if (m_Multi_Screen27 != null) m_Multi_Screen27.Dispose();
                        if (m_Multi_Screen28 != null) m_Multi_Screen28.Dispose();
                        if (m_Multi_Screen29 != null) m_Multi_Screen29.Dispose();
                        if (m_Multi_Screen30 != null) m_Multi_Screen30.Dispose();
                        if (m_Multi_Screen31 != null) m_Multi_Screen31.Dispose();
                        if (m_Multi_Screen32 != null) m_Multi_Screen32.Dispose();
                        if (m_Multi_Screen33 != null) m_Multi_Screen33.Dispose();
                        if (m_Multi_Screen34 != null) m_Multi_Screen34.Dispose();
                        if (m_Multi_Screen35 != null) m_Multi_Screen35.Dispose();
                        if (m_Multi_Screen36 != null) m_Multi_Screen36.Dispose();
                        if (m_Multi_Screen37 != null) m_Multi_Screen37.Dispose();
                        if (m_Multi_Screen38 != null) m_Multi_Screen38.Dispose();
                        if (m_Multi_Screen39 != null) m_Multi_Screen39.Dispose();
                        if (m_Multi_Screen40 != null) m_Multi_Screen40.Dispose();
                        if (m_Multi_Screen41 != null) m_Multi_Screen41.Dispose();
                        if (m_Multi_Screen42 != null) m_Multi_Screen42.Dispose();
                        if (m_Multi_Screen43 != null) m_Multi_Screen43.Dispose();
                        if (m_Multi_Screen44 != null) m_Multi_Screen44.Dispose();
                        if (m_Multi_Screen45 != null) m_Multi_Screen45.Dispose();
                        if (m_Multi_Screen46 != null) m_Multi_Screen46.Dispose();
                        if (m_Multi_Screen47 != null) m_Multi_Screen47.Dispose();
                        if (m_Multi_Screen48 != null) m_Multi_Screen48.Dispose();
                        if (m_Multi_Screen49 != null) m_Multi_Screen49.Dispose();
                        if (m_Multi_Screen50 != null) m_Multi_Screen50.Dispose();
                        if (m_Multi_Screen51 != null) m_Multi_Screen51.Dispose();
                        if (m_Multi_Screen52 != null) m_Multi_Screen52.Dispose();
                        if (m_Multi_Screen53 != null) m_Multi_Screen53.Dispose();
                        if (m_Multi_Screen54 != null) m_Multi_Screen54.Dispose();
                        if (m_Multi_Screen55 != null) m_Multi_Screen55.Dispose();

                        // The file dialogs are created in the constructor, so they are disposed
                        // together with the pages.
                        if (m_configureArniForm != null) m_configureArniForm.Dispose();
                        if (m_openFileDialog != null) m_openFileDialog.Dispose();
                        if (m_saveFileDialog != null) m_saveFileDialog.Dispose();
                    }
                }
            }
            finally
            {
                // The base class is disposed last, after all of the pages it may still reference
                // have been released.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Config wizard steps.
        /// </summary>
        enum ConfigWizardSteps
        {
            /// <summary>
            /// The members are numbered implicitly from 0 in declaration order. Inserting or
            /// reordering a member changes the value of every member after it.
            /// </summary>
            Start_Screen1, //Welcome
            Start_Screen2, //Redundant or multiple subnets
            Start_Screen3, //Configuring or Applying a configuration
            Start_Screen4, //Explaining that the user needs to select a config in the device manager first

            /// <summary>
            /// The single-subnet members have gaps in their numeric suffixes. The suffix is
            /// therefore a name only and not a count of pages.
            /// </summary>
            Single_Screen1,//One subnet Redundant or not
            Single_Screen3,//Rr or Sr
            Single_Screen4,//INE/EPT
            Single_Screen5,//LSL or LSR
            Single_Screen6, //TL or STP
            Single_Screen7, //NOTIFICATION
            Single_Screen8, //Automatic device shutdown
            Single_Screen9,  //Accept device swapping
            Single_Screen10,//Light
            Single_Screen16, //OMNEO_ZERO_LINE
            Single_Screen17, // Preferred OmneoMIC Subscription
            Single_Screen18, // Preferred Loudspeaker Subscription
            Single_Screen19, // Prefer same OmneoMIC Subscription
            Single_Screen20, //LOW LATENCY RINGBUFFER
            Single_Screen21, // Arbitrated dynamic devices
            Single_Screen22, // Limit the number of bundles
            Single_Screen23, // Device utilizationmanagement
            Single_Screen24, // Phoenix A timeout
            Single_Screen25, // Prefferred master
            Single_Screen26, // Wire devices to prevent failover for these devices
            Single_Screen27, // Use timeout for prepending unilink
            Single_Screen28, // Prepend unilink incresae route distribution timeout with value
            Single_Screen29, // Adaptive timing (Adapt timeout of route distribution to server messages)
            Single_Screen30, // TIMEOUT ROUTE DISTRIBUTION
            Single_Screen30END,
            Single_Screen31, // ROUTE DISTRIOBUTION COLLECTION PERIOD
            Single_Screen32, // Do subscription management (If this device is a link master then manage subscriptions)
            Single_Screen33, // Do not create failover Every subnet must be activated and working properly during boot to make Omneo ready to operate. A local failover thus makes switching between different configurations are possible without the need for a reboot.
            Single_Screen34, // Do not switch media routing to specified subnet
            Single_Screen35, // Do not cross-connect FLS and LSR automatically on startup Via this explicit control the user is able to configure individual devices to cope with the situation that a PC is physically connected to the LSR port as there may not be Unilink on that port.
            Single_Screen36, // Do not cross-connect RLS Via this explicit control the user is able to configure individual devices to cope with the situation that a PC is physically connected to the RLS port as there may not be Unilink on that port.
            Single_Screen37, // ALLOW PRELINK SWITCH WHILE DEVICE IS STARTING UP
            Single_Screen38, // RC5 POWER MODE
            Single_Screen39, // RBH RAPID BOOT HANDSHAKE
            Single_Screen40, // TIMEOUT RAPID BOOT HANDSHAKE
            Single_Screen41, // Do not control LED during boot and prepending stage
            Single_Screen42, // RR PHASE
            Single_Screen43, // PREVENT PANEL LOCK FAILOVER
            Single_Screen44, // Log events to flash
            Single_Screen45, // Save events every x seconds

            //Multi-subnet wizard
            Multi_Screen2, //NrSubnetsControl
            Multi_Screen3, //Configure RR or SR devices?
            Multi_Screen4, //Advanced settings INE/EPT
            Multi_Screen5, //Advanced settings LSL or LSR
            Multi_Screen6, //Advanced settings TL or STP
            Multi_Screen7, //Advanced settings NOTIFY
            Multi_Screen8, //Advanced settings Automatic device shutdown for subnet.
            Multi_Screen9,  //Accept device swapping
            Multi_Screen10,
            Multi_Screen11,
            Multi_Screen12,
            Multi_Screen16, //OMNEO_ZERO_LINE
            Multi_Screen17, // LOW_LATENCY_RINGBUFFER
            Multi_Screen18, // ALLOW DYNAMIC DEVICES
            Multi_Screen19, // Ignore subscriptions for external devices
            Multi_Screen20, // Limit the number of bundles
            Multi_Screen21, // OVERRIDE DEVICE UTILIZATION MANAGEMENT
            Multi_Screen22, // PHOENIX A TIMEOUT
            Multi_Screen23, // PREFFERED MASTER
            Multi_Screen24, // DEVICE WITH TIMEOUT PRIO
            Multi_Screen25, // DEVICE WITH TIMEOUT PRIO
            Multi_Screen26, // Wire devices to prevent failover for these devices
            Multi_Screen27, // Wire devices to prevent failover for these devices
            Multi_Screen28, // ADAPTIVE TIMING
            Multi_Screen29, // Prepend unilink incresae route distribution timeout with value
            Multi_Screen30, // CONTROLLED ONLY BY APPS
            Multi_Screen31, // IGNORE SUBSCRIPTIONS FOR EXTERNAL DEVICES
            Multi_Screen32, // HOPPING ENABLED
            Multi_Screen33, // DO NOT CREATE FAILOVER
            Multi_Screen34, // DO NOT SWITCH MEDIA ROUTING TO SPECIFIED SUBNET
            Multi_Screen35, // DO NOT CROSS-CONNECT FLS AND LSR AUTOMATICALLY ON STARTUP
            Multi_Screen36, // DO NOT CROSS-CONNECT RLS
            Multi_Screen37, // ALLOW PRELINK SWITCH WHILE DEVICE IS STARTING UP
            Multi_Screen38, // RC5 POWER MODE
            Multi_Screen39, // RBH RAPID BOOT HANDSHAKE
            Multi_Screen40, // TIMEOUT RAPID BOOT HANDSHAKE
            Multi_Screen41, // DO NOT CONTROL LED DURING BOOT AND PREPENDING STAGE
            Multi_Screen42, // RR PHASE
            Multi_Screen43, // PREVENT PANEL LOCK FAILOVER
            Multi_Screen44, // LOG EVENTS TO FLASH
            Multi_Screen45, // SAVE EVENTS EVERY X SECONDS
            Multi_Screen46, // TRACE SERVER ACTIVITIES
            Multi_Screen47, // CROSS CONNECT STANDBY NP TO SPECIFIED SUBNETS
            Multi_Screen48, // CROSS CONNECT STANDBY NPS TO ALL SUBNETS
            Multi_Screen49, // CROSS CONNECT MAIN 1 AND MAIN 2 TO STANBY
            Multi_Screen50, // CROSS CONNECT MAIN 2 TO STANDBY
            Multi_Screen51, // CROSS COnNECT MAIN 1 TO STANBY
            Multi_Screen52, // ARBITRATED DYNAMIC DEVICE
            Multi_Screen53, // NETWORK_UTILIZATION
            Multi_Screen54, // UNILINK PREPEND VAR I
            Multi_Screen55, // DEVICE_IGNORE_NON_CONFIGURED_MIC_SUBSCRIPTIONS
        }
    }
}
