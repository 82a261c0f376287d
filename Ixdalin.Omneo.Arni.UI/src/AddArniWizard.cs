/*
 * Runs a multi-screen wizard that adds an ARNI device to an ArniNetworkConfiguration in one of
 * three ways: as a standalone device, as a redundant pair (primary first, then secondary), or as a
 * secondary paired with an existing device that has no redundancy. The host reads Start first,
 * then NextControl or PreviousControl for each button press. Both getters change the private
 * m_currentScreen state and return the control to show, building each screen anew and disposing
 * its previous instance. NextControl also does the device work inline: it connects through the
 * base-class ConnectToDefault, edits the result in a modal ConfigureArniForm, writes it through
 * WriteConfiguration, and picks the next screen from each ConnectionStatus. At the end screens it
 * sets Success and returns null, and the edited configurations are then read through NewDevice and
 * NewSecondary; Dispose releases every screen and the form before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard;
using Ixdalin.Omneo.Arni.UI.Properties;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Gui.Wizard;
using Ixdalin.Omneo.Helpers;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.Arni.UI
{
    /// <summary>
    /// Wizard for adding a new ARNI or adding a redundant ARNI.
    /// </summary>
    public class AddArniWizard : ArniWizardBase, IWizard
    {
        #region "Screens"
        /// <summary>
        /// List of the screen names.
        /// </summary>
        private enum ConfigWizardSteps
        {
            /// <summary>
            /// The start screen.
            /// </summary>
            Start_Screen = 0,
            /// <summary>
            /// The configure wizard step2.
            /// </summary>
            Add_Screen2 = 1,
            /// <summary>
            /// The configure wizard step3.
            /// </summary>
            Add_Screen3 = 2,
            /// <summary>
            /// The configure wizard step4.
            /// </summary>
            Add_Screen4 = 3,
            /// <summary>
            /// The configure wizard step5.
            /// </summary>
            Add_Screen5 = 4,
            /// <summary>
            /// The configure wizard step6.
            /// </summary>
            Add_Screen6 = 5,
            /// <summary>
            /// The configure wizard step7.
            /// </summary>
            Add_Screen7 = 6,
            /// <summary>
            /// The configure wizard step8.
            /// </summary>
            Add_Screen8 = 7,
            /// <summary>
            /// The configure wizard step9.
            /// </summary>
            Add_Screen9 = 8,
            /// <summary>
            /// The configure wizard step10.
            /// </summary>
            Add_Screen10 = 9,
            /// <summary>
            /// The configure wizard step11.
            /// </summary>
            Add_Screen11 = 10,
            /// <summary>
            /// The configure wizard step12.
            /// </summary>
            Add_Screen12 = 11,
            /// <summary>
            /// The configure wizard step13.
            /// </summary>
            Add_Screen13 = 12,
            /// <summary>
            /// The configure wizard step14.
            /// </summary>
            Add_Screen14 = 13,
            /// <summary>
            /// The configure wizard step15.
            /// </summary>
            Add_Screen15 = 14,
            /// <summary>
            /// The configure wizard step16.
            /// </summary>
            Add_Screen16 = 15,
            /// <summary>
            /// The configure wizard step17.
            /// </summary>
            Add_Screen17 = 16,
            /// <summary>
            /// The configure wizard step18.
            /// </summary>
            Add_Screen18 = 17,
            /// <summary>
            /// The configure wizard step19.
            /// </summary>
            Add_Screen19 = 18,
            /// <summary>
            /// The configure wizard step20.
            /// </summary>
            Add_Screen20 = 19,
            /// <summary>
            /// The configure wizard step21.
            /// </summary>
            Add_Screen21 = 20
        }

        /// <summary>
        /// ARNI wizard Step 1: Start screen
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardStartEndControl m_StartScreen = new WizardStartEndControl(
                                                                    Resources.WizardAddARNIHeader,
                                                                    Resources.WizardAddARNIWelcomeText,
                                                                    false);

        /// <summary>
        /// ARNI wizard Step 2: Choose type and redundancy screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private ChooseARNITypeControl m_Add_Screen2;

        /// <summary>
        /// ARNI wizard Step 3: Provide IP address screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private ProvideArniAddressControl m_Add_Screen3;

        /// <summary>
        /// ARNI wizard Step 4: Try to retrieve screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen4;

        /// <summary>
        /// ARNI wizard Step 5: Retrieval failed screen.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen5;

        /// <summary>
        /// ARNI wizard Step 6: End screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardStartEndControl m_Add_Screen6;

        /// <summary>
        /// ARNI wizard Step 7: Retrieval type wrong screen.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen7;

        /// <summary>
        /// ARNI wizard Step 8: End screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardStartEndControl m_Add_Screen8;

        /// <summary>
        /// ARNI wizard Step 9: Retrieve successful screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen9;

        /// <summary>
        /// ARNI wizard Step 10: Choose primary ARNI screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private ChoosePrimaryARNIControl m_Add_Screen10;

        /// <summary>
        /// ARNI wizard Step 11: Configuration update
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen11;

        /// <summary>
        /// ARNI wizard Step 12: End screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardStartEndControl m_Add_Screen12;

        /// <summary>
        /// ARNI wizard Step 13: Configuration update screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen13;

        /// <summary>
        /// ARNI wizard Step 14: Configuration screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen14;

        /// <summary>
        /// ARNI wizard Step 15: Retrieval failed screen.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen15;

        /// <summary>
        /// ARNI wizard Step 16: End screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardStartEndControl m_Add_Screen16;

        /// <summary>
        /// ARNI wizard Step 17: Retrieval type wrong screen.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen17;

        /// <summary>
        /// ARNI wizard Step 18: End screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardStartEndControl m_Add_Screen18;

        /// <summary>
        /// ARNI wizard Step 19: Retrieve successful screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen19;

        /// <summary>
        /// ARNI wizard Step 20: Configuration update
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardTextControl m_Add_Screen20;

        /// <summary>
        /// ARNI wizard Step 21: End screen
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private WizardStartEndControl m_Add_Screen21;
        #endregion

        #region "Members"

        /// <summary>
        /// The new standalone, primary or redundant primary device.
        /// </summary>
        private ArniConfiguration m_newDevice;

        /// <summary>
        /// The new redundant secondary device.
        /// </summary>
        private ArniConfiguration m_newSecondary;

        /// <summary>
        /// The current ARNI network configuration.
        /// </summary>
        private ArniNetworkConfiguration m_configuration;

        /// <summary>
        /// The screen currently shown.
        /// </summary>
        private ConfigWizardSteps m_currentScreen;

        /// <summary>
        /// Indicates whether the wizard completed successfully.
        /// </summary>
        private bool m_bSuccess;

        /// <summary>
        /// The dialog used to edit the device configuration.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "IDisposable is implemented in the base class and in Dispose.")]
        private ConfigureArniForm m_configureArniForm;
        #endregion

        #region "Attributes"

        /// <summary>
        /// The text that should be displayed on the wizard dialog
        /// </summary>
        public string DialogText
        {
            get
            {
                // Every screen this class builds uses this same header resource, so the dialog
                // title and the screen headers always agree.
                return Resources.WizardAddARNIHeader;
            }
        }

        /// <summary>
        /// Starting screen for wizard
        /// </summary>
        public IWizardControl Start
        {
            // Returns the start screen created by the field initializer. It does not reset
            // m_currentScreen, which is Start_Screen on a new instance only because that enum
            // member is 0, the default value of the field; reading Start again after moving
            // forward does not rewind the state.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in the base class.")]
            get
            {
                return m_StartScreen;
            }
        }

        /// <summary>
        /// The screen to be shown when the Back button on the wizard is pressed
        /// </summary>
        public IWizardControl PreviousControl
        {
            // Reading this property changes state rather than just querying it. Each read moves
            // m_currentScreen one step back along the path the wizard took and returns the control
            // already built for that screen, so the host must read it exactly once per Back press.
            // It performs no device call, dialog or message box, so stepping back over a screen
            // that wrote a configuration does not repeat or reverse that write.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in the base class.")]
            get
            {
                // Stays null only for Start_Screen, which has no predecessor; every other enum
                // member has a case below that assigns a control.
                IWizardControl previousControl = null;

                switch (m_currentScreen)
                {
                    // Back from the type chooser returns the start screen; the chooser instance is
                    // kept and rebuilt on the next forward step.
                    case ConfigWizardSteps.Add_Screen2:
                        m_currentScreen = ConfigWizardSteps.Start_Screen;
                        previousControl = m_StartScreen;
                        break;

                    // Back from the address screen returns the chooser instance as it was, so the
                    // type chosen earlier is still selected there until Next rebuilds it.
                    case ConfigWizardSteps.Add_Screen3:
                        m_currentScreen = ConfigWizardSteps.Add_Screen2;
                        previousControl = m_Add_Screen2;
                        break;

                    // Back from the connect prompt returns the address screen with the addresses
                    // the user entered still in it, because that control is only rebuilt when Next
                    // is read on screen 2.
                    case ConfigWizardSteps.Add_Screen4:
                        m_currentScreen = ConfigWizardSteps.Add_Screen3;
                        previousControl = m_Add_Screen3;
                        break;

                    case ConfigWizardSteps.Add_Screen5:
                        m_currentScreen = ConfigWizardSteps.Add_Screen4;
                        previousControl = m_Add_Screen4;
                        break;

                    // The failure end screen 6 steps back to the failure text 5, which in turn
                    // steps back to the connect screen 4, so the user can walk back and retry the
                    // connection.
                    case ConfigWizardSteps.Add_Screen6:
                        m_currentScreen = ConfigWizardSteps.Add_Screen5;
                        previousControl = m_Add_Screen5;
                        break;

                    // Screens 7, 9, 10, 11 and 13 are all reached from the connect screen or from
                    // a step after it, and Back from each of them goes straight to screen 4. For
                    // example, Back on success text 11 after a write on screen 9 returns to 4 and
                    // skips 9, and Back on 10 skips nothing because 10 follows 4 directly.
                    case ConfigWizardSteps.Add_Screen7:
                        m_currentScreen = ConfigWizardSteps.Add_Screen4;
                        previousControl = m_Add_Screen4;
                        break;

                    // The wrong-type end screen 8 returns to the wrong-type text 7 rather than to
                    // 4, mirroring how 6 returns to 5.
                    case ConfigWizardSteps.Add_Screen8:
                        m_currentScreen = ConfigWizardSteps.Add_Screen7;
                        previousControl = m_Add_Screen7;
                        break;

                    case ConfigWizardSteps.Add_Screen9:
                        m_currentScreen = ConfigWizardSteps.Add_Screen4;
                        previousControl = m_Add_Screen4;
                        break;

                    case ConfigWizardSteps.Add_Screen10:
                        m_currentScreen = ConfigWizardSteps.Add_Screen4;
                        previousControl = m_Add_Screen4;
                        break;

                    case ConfigWizardSteps.Add_Screen11:
                        m_currentScreen = ConfigWizardSteps.Add_Screen4;
                        previousControl = m_Add_Screen4;
                        break;

                    // The success end screen 12 returns to its text 11; one more Back then lands
                    // on the connect screen 4 by the case above.
                    case ConfigWizardSteps.Add_Screen12:
                        m_currentScreen = ConfigWizardSteps.Add_Screen11;
                        previousControl = m_Add_Screen11;
                        break;

                    // The second half of a Redundant add, screens 13 to 21, mirrors the first
                    // half. Screen 13 returns to 4, and screen 14 is the connect prompt for the
                    // second device that 15, 17, 19 and 20 all return to.
                    case ConfigWizardSteps.Add_Screen13:
                        m_currentScreen = ConfigWizardSteps.Add_Screen4;
                        previousControl = m_Add_Screen4;
                        break;

                    case ConfigWizardSteps.Add_Screen14:
                        m_currentScreen = ConfigWizardSteps.Add_Screen13;
                        previousControl = m_Add_Screen13;
                        break;

                    // The failure text for the second device returns to its connect prompt 14, and
                    // its end screen 16 returns to it in turn.
                    case ConfigWizardSteps.Add_Screen15:
                        m_currentScreen = ConfigWizardSteps.Add_Screen14;
                        previousControl = m_Add_Screen14;
                        break;

                    case ConfigWizardSteps.Add_Screen16:
                        m_currentScreen = ConfigWizardSteps.Add_Screen15;
                        previousControl = m_Add_Screen15;
                        break;

                    case ConfigWizardSteps.Add_Screen17:
                        m_currentScreen = ConfigWizardSteps.Add_Screen14;
                        previousControl = m_Add_Screen14;
                        break;

                    // The wrong-type end screen 18 returns to its text 17, which returns to 14.
                    case ConfigWizardSteps.Add_Screen18:
                        m_currentScreen = ConfigWizardSteps.Add_Screen17;
                        previousControl = m_Add_Screen17;
                        break;

                    case ConfigWizardSteps.Add_Screen19:
                        m_currentScreen = ConfigWizardSteps.Add_Screen14;
                        previousControl = m_Add_Screen14;
                        break;

                    case ConfigWizardSteps.Add_Screen20:
                        m_currentScreen = ConfigWizardSteps.Add_Screen14;
                        previousControl = m_Add_Screen14;
                        break;

                    // The final success screen 21 returns to 20 and then to 14, so Back from the
                    // end of a Redundant add reaches the secondary connect screen before the
                    // primary one.
                    case ConfigWizardSteps.Add_Screen21:
                        m_currentScreen = ConfigWizardSteps.Add_Screen20;
                        previousControl = m_Add_Screen20;
                        break;

                    // Back on the start screen returns null and leaves m_currentScreen unchanged.
                    case ConfigWizardSteps.Start_Screen:
                        break;
                }

                return previousControl;
            }
        }

        /// <summary>
        /// The screen to be shown when the Next button on the wizard is pressed
        /// </summary>
        public IWizardControl NextControl
        {
            // Each read advances the wizard. It runs the action tied to the current screen
            // (validation, connecting, a modal dialog or a configuration write), builds the
            // control for the chosen next screen, records that screen in m_currentScreen and
            // returns it. Reading it twice therefore advances twice, and a single read can block
            // on ShowDialog or MessageBox.Show. When input is missing or a dialog is cancelled,
            // the branch returns the current screen again and keeps m_currentScreen where it was.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in the base class.")]
            get
            {
                // The end screens 6, 8, 12, 16, 18 and 21 return null after setting m_bSuccess;
                // the other branches below assign a control when the status or dialog result they
                // check is one they handle.
                IWizardControl nextControl = null;

                switch (m_currentScreen)
                {
                    // Each branch that builds a screen first disposes any earlier instance of that
                    // screen. Going back and forward again therefore rebuilds the screen from the
                    // current state rather than showing stale text or choices.
                    case ConfigWizardSteps.Start_Screen:
                        if (null != m_Add_Screen2)
                        {
                            m_Add_Screen2.Dispose();
                        }

                        // The chooser receives three flags: whether the network is single-subnet,
                        // and whether any Enterprise or other device without redundancy exists,
                        // both taken from the lists filled in the constructor. With an empty
                        // device collection both device flags are false.
                        m_Add_Screen2 = new ChooseARNITypeControl(
                            Resources.WizardAddARNIHeader,
                            Resources.WizardStep1 + Resources.WizardStepTextTypeAndRedundancy,
                            !m_configuration.MultipleSubnet,
                            m_singleEnterprises.Count > 0,
                            m_singleStandards.Count > 0);
                        
                        nextControl = m_Add_Screen2;
                        m_currentScreen = ConfigWizardSteps.Add_Screen2;
                        break;

                    // Step 2 gathers the subdomains and addresses already in use, so the address
                    // screen can be given the current network state.
                    case ConfigWizardSteps.Add_Screen2:

                        // step 2, we create a collection with all the known DNS sub domain and ip address.
                        Collection<string> subDomains = new Collection<string>();
                        // The collection starts with an empty entry, followed by every device's
                        // DNS subdomain in the order of m_configuration.Devices. Duplicates are
                        // not removed, so two devices sharing a subdomain give two entries.
                        subDomains.Add(string.Empty);

                        foreach (Interfaces.ArniConfiguration cfg in m_configuration.Devices)
                        {
                            subDomains.Add(cfg.DnsSubDomain);
                        }

                        // Every address already used in the network is collected: each device's
                        // own IP, plus its peer IP and shared IP when redundancy is on. For
                        // example, three devices of which one is redundant give 3 + 2 = 5 entries.
                        Collection<Ip4Address> knownIPs = new Collection<Ip4Address>();

                        foreach (Interfaces.ArniConfiguration cfg in m_configuration.Devices)
                        {
                            // The stored strings are parsed into Ip4Address values here, and the
                            // address screen receives that typed collection.
                            Ip4Address ip = Ip4Address.Parse(cfg.IPAddress);
                            knownIPs.Add(ip);

                            if (cfg.RedundancyEnabled)
                            {
                                ip = Ip4Address.Parse(cfg.RedundancyPeerIP);
                                knownIPs.Add(ip);
                                ip = Ip4Address.Parse(cfg.RedundancySharedIP);
                                knownIPs.Add(ip);
                            }
                        }

                        if (null != m_Add_Screen3)
                        {
                            m_Add_Screen3.Dispose();
                        }

                        // The address screen receives the type chosen on screen 2, a prompt built
                        // from that choice's display string, and the two collections built above.
                        m_Add_Screen3 = new ProvideArniAddressControl(
                            Resources.WizardAddARNIHeader,
                            Resources.WizardStep2 + Resources.WizardStepTextProvideIPaddress,
                            string.Format(CultureInfo.CurrentCulture, Resources.WizardAddARNIProvideIPaddressText, m_Add_Screen2.ChosenArniString),
                            m_Add_Screen2.ChosenType,
                            subDomains,
                            knownIPs);

                        nextControl = m_Add_Screen3;
                        m_currentScreen = ConfigWizardSteps.Add_Screen3;
                        break;

                    case ConfigWizardSteps.Add_Screen3:
                        // The wizard moves on only with a non-empty primary IP. A null or empty
                        // value shows a warning and returns screen 3 again, so the user stays
                        // there.
                        if (!string.IsNullOrEmpty(m_Add_Screen3.PrimaryIP))
                        {
                            if (null != m_Add_Screen4)
                            {
                                m_Add_Screen4.Dispose();
                            }

                            // Screen 4 only shows the connect prompt. The connection itself
                            // happens when Next is read again, in the Add_Screen4 branch below.
                            m_Add_Screen4 = new WizardTextControl(
                                Resources.WizardAddARNIHeader,
                                Resources.WizardStep3 + Resources.WizardStepTextConnectToRetrieve,
                                Resources.WizardConnect);

                            nextControl = m_Add_Screen4;
                            m_currentScreen = ConfigWizardSteps.Add_Screen4;
                        }
                        else
                        {
                            MessageBox.Show(Resources.NoIPAddressProvided, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            nextControl = m_Add_Screen3;
                            m_currentScreen = ConfigWizardSteps.Add_Screen3;
                        }

                        break;

                    case ConfigWizardSteps.Add_Screen4:
                        // ConnectToDefault from the base class fills m_newDevice through its out
                        // parameter, and its ConnectionStatus selects one of three outcomes. OK
                        // goes on to check the device type, Failed leads to the failure screens 5
                        // and 6, and CancelPressed returns screen 4 so the user can try again.
                        switch (ConnectToDefault(out m_newDevice))
                        {
                            case ConnectionStatus.OK:
                                // The retrieved device matches when it is Enterprise exactly when
                                // SecondaryEnterprise was chosen. For example, choosing
                                // SecondaryStandard and retrieving a Standard device makes the
                                // second clause true, while choosing SecondaryEnterprise and
                                // retrieving a Standard device makes both clauses false and leads
                                // to screen 7. Every chosen type other than SecondaryEnterprise,
                                // Redundant included, therefore needs a device whose type is not
                                // Enterprise.
                                if ((OmneoArniDeviceType.Enterprise == m_newDevice.DeviceType && m_Add_Screen2.ChosenType == ChooseARNITypeControl.ArniType.SecondaryEnterprise)
                                    || (OmneoArniDeviceType.Enterprise != m_newDevice.DeviceType && m_Add_Screen2.ChosenType != ChooseARNITypeControl.ArniType.SecondaryEnterprise))
                                {
                                    // Retrieved device type matches requested type.
                                    if (m_Add_Screen2.ChosenType == ChooseARNITypeControl.ArniType.SecondaryEnterprise
                                    || m_Add_Screen2.ChosenType == ChooseARNITypeControl.ArniType.SecondaryStandard)
                                    {
                                        // Creating a secondary device.
                                        Collection<string> primaryIPdevices = new Collection<string>();

                                        /* Search in the array for suitable primary devices */
                                        foreach (Interfaces.ArniConfiguration cfg in m_configuration.Devices)
                                        {
                                            // Candidate partners are existing devices of the same
                                            // kind under the same rule that do not yet have
                                            // redundancy enabled, listed by their IP address. Any
                                            // type other than exactly Enterprise,
                                            // EnterpriseMultipleSubnet included, counts as the
                                            // non-Enterprise kind here. If none qualify, the
                                            // chooser receives an empty collection.
                                            if ((OmneoArniDeviceType.Enterprise == cfg.DeviceType && m_Add_Screen2.ChosenType == ChooseARNITypeControl.ArniType.SecondaryEnterprise)
                                                || (OmneoArniDeviceType.Enterprise != cfg.DeviceType && m_Add_Screen2.ChosenType != ChooseARNITypeControl.ArniType.SecondaryEnterprise))
                                            {
                                                if (!cfg.RedundancyEnabled)
                                                {
                                                    primaryIPdevices.Add(cfg.IPAddress);
                                                }
                                            }
                                        }

                                        if (null != m_Add_Screen10)
                                        {
                                            m_Add_Screen10.Dispose();
                                        }

                                        // The chooser's message names the retrieved type, and
                                        // shows TypeEnterprise only when the type is exactly
                                        // Enterprise.
                                        m_Add_Screen10 = new ChoosePrimaryARNIControl(
                                            Resources.WizardAddARNIHeader,
                                            Resources.WizardStep4 + Resources.WizardStepTextConfigureSecondaryARNI,
                                            string.Format(
                                                CultureInfo.CurrentCulture,
                                                Resources.WizardAddConfigureSecondary,
                                                (OmneoArniDeviceType.Enterprise == m_newDevice.DeviceType ? Resources.TypeEnterprise : Resources.TypeStandard)),
                                            primaryIPdevices);

                                        nextControl = m_Add_Screen10;
                                        // m_newDevice is cleared once its type has been used for
                                        // the text, so the configuration read from the connected
                                        // device is dropped on this path. Screen 10 works on the
                                        // existing device the user picks instead.
                                        m_newDevice = null;
                                        m_currentScreen = ConfigWizardSteps.Add_Screen10;
                                    }
                                    else
                                    {
                                        // Creating a new primary
                                        if (OmneoArniDeviceType.Enterprise != m_newDevice.DeviceType)
                                        {
                                            // For a new primary or standalone device, the
                                            // retrieved type is replaced by
                                            // EnterpriseMultipleSubnet on a multiple-subnet
                                            // network and by Standard otherwise, before the dialog
                                            // on screen 9 sees it.
                                            m_newDevice.DeviceType = (m_configuration.MultipleSubnet == true) ? OmneoArniDeviceType.EnterpriseMultipleSubnet : OmneoArniDeviceType.Standard;
                                            if (true == m_configuration.MultipleSubnet)
                                            {
                                                // On a multiple-subnet network, the new device's DNS
                                                // parent is the master ARNI looked up in the
                                                // configuration: the master's shared IP when the
                                                // master is redundant, otherwise its own IP.
                                                ArniConfiguration masterArni = m_configuration.GetConfiguration(m_configuration.MasterARNI);
                                                m_newDevice.DnsParentIpAddress = masterArni.RedundancyEnabled ? masterArni.RedundancySharedIP : masterArni.IPAddress;
                                            }
                                        }

                                        if (null != m_Add_Screen9)
                                        {
                                            m_Add_Screen9.Dispose();
                                        }

                                        // The success text on screen 9 picks TypeEnterprise only
                                        // for an exact Enterprise type and TypeStandard for every
                                        // other value.
                                        m_Add_Screen9 = new WizardTextControl(
                                            Resources.WizardAddARNIHeader,
                                            Resources.WizardStep4 + Resources.WizardStepTextConfigureARNI,
                                            string.Format(CultureInfo.CurrentCulture, Resources.WizardAddConnectSuccess,
                                            (OmneoArniDeviceType.Enterprise == m_newDevice.DeviceType ? Resources.TypeEnterprise : Resources.TypeStandard)));

                                        nextControl = m_Add_Screen9;
                                        m_currentScreen = ConfigWizardSteps.Add_Screen9;
                                    }
                                }
                                else
                                {
                                    // Retrieved device type does not match requested type.
                                    if (null != m_Add_Screen7)
                                    {
                                        m_Add_Screen7.Dispose();
                                    }

                                    // The wrong-type text names the type that was actually
                                    // retrieved, so the user can see which device answered.
                                    m_Add_Screen7 = new WizardTextControl(
                                        Resources.WizardAddARNIHeader,
                                        Resources.WizardStep3 + Resources.WizardStepTextConnectToRetrieve,
                                        string.Format(CultureInfo.CurrentCulture, Resources.WizardAddConnectWrongType, (OmneoArniDeviceType.Enterprise != m_newDevice.DeviceType ? Resources.TypeStandard : Resources.TypeEnterprise)));

                                    nextControl = m_Add_Screen7;
                                    m_currentScreen = ConfigWizardSteps.Add_Screen7;
                                }

                                break;

                            case ConnectionStatus.Failed:
                                // A failed connection leaves no device, so NewDevice reads null if
                                // the wizard then ends through screens 5 and 6.
                                m_newDevice = null;

                                if (null != m_Add_Screen5)
                                {
                                    m_Add_Screen5.Dispose();
                                }

                                m_Add_Screen5 = new WizardTextControl(
                                    Resources.WizardAddARNIHeader,
                                    Resources.WizardStep3 + Resources.WizardStepTextConnectToRetrieve,
                                    Resources.WizardConnectFailed);

                                nextControl = m_Add_Screen5;
                                m_currentScreen = ConfigWizardSteps.Add_Screen5;
                                break;

                            case ConnectionStatus.CancelPressed:
                                // Cancel keeps the wizard on the connect prompt without building
                                // any other screen.
                                nextControl = m_Add_Screen4;
                                m_currentScreen = ConfigWizardSteps.Add_Screen4;
                                break;
                        }

                        break;

                    case ConfigWizardSteps.Add_Screen5:
                        if (null != m_Add_Screen6)
                        {
                            m_Add_Screen6.Dispose();
                        }

                        // Screens 6, 8, 16 and 18 are built from the same resources with the same
                        // flag. They differ only in which branch reaches them and in where Back
                        // from them leads.
                        m_Add_Screen6 = new WizardStartEndControl(
                            Resources.WizardAddARNIHeader,
                            Resources.WizardAddEndFail,
                            true);

                        nextControl = m_Add_Screen6;
                        m_currentScreen = ConfigWizardSteps.Add_Screen6;
                        break;

                    // Next on a failure end screen reports failure and returns null;
                    // m_currentScreen stays on this screen.
                    case ConfigWizardSteps.Add_Screen6:
                        //done (go to fail)
                        m_bSuccess = false;
                        nextControl = null;
                        break;

                    case ConfigWizardSteps.Add_Screen7:
                        if (null != m_Add_Screen8)
                        {
                            m_Add_Screen8.Dispose();
                        }

                        m_Add_Screen8 = new WizardStartEndControl(
                            Resources.WizardAddARNIHeader,
                            Resources.WizardAddEndFail,
                            true);


                        nextControl = m_Add_Screen8;
                        m_currentScreen = ConfigWizardSteps.Add_Screen8;
                        break;

                    case ConfigWizardSteps.Add_Screen8:
                        //done (go to fail)
                        m_bSuccess = false;
                        nextControl = null;
                        break;

                    case ConfigWizardSteps.Add_Screen9:
                        // Step 9 - Adding a new primary
                        m_newDevice.IPAddress = m_Add_Screen3.PrimaryIP;
                        m_newDevice.DnsSubDomain = m_Add_Screen3.DnsSubdomain;
                        // Only the Redundant choice copies the secondary and shared IP from screen
                        // 3 and sets a fixed redundant host name literal. Every other choice that
                        // reaches this screen turns redundancy off.
                        if (ChooseARNITypeControl.ArniType.Redundant == m_Add_Screen2.ChosenType)
                        {
                            // Add with redundancy
                            m_newDevice.RedundancyEnabled = true;
                            m_newDevice.RedundancyPeerIP = m_Add_Screen3.SecondaryIP;
                            m_newDevice.RedundancySharedIP = m_Add_Screen3.SharedIP;
                            m_newDevice.HostNameRedundant = "Ixdalin-arni-secondary";
                        }
                        else
                        {
                            // Clear redundancy
                            m_newDevice.RedundancyEnabled = false;
                        }

                        // Only one ConfigureArniForm is held at a time. Screens 9, 10 and 19 each
                        // dispose the previous form before opening a new one.
                        if (null != m_configureArniForm)
                        {
                            m_configureArniForm.Dispose();
                        }

                        // The dialog edits m_newDevice. Two of its flags come from the network
                        // (single-subnet, and whether no IGMP server is configured); the others
                        // are fixed for this step.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextConfigureARNI, m_newDevice, true, false, false, false, true, !m_configuration.MultipleSubnet, null == m_configuration.IgmpServer);
                        // Only OK proceeds. Any other dialog result returns screen 9 again, so the
                        // user can reopen the dialog with another Next.
                        if (DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // The dialog's Configuration replaces m_newDevice, so the write below
                            // and the NewDevice property both use the edited values.
                            m_newDevice = m_configureArniForm.Configuration;

                            List<OcaString> standalonePeerIpList = new List<OcaString>();
                            List<OmneoRedundantUnicastDevice> redundantPeerIpList = new List<OmneoRedundantUnicastDevice>();

                            // List of ARNIs this device is already connected to.
                            if (m_newDevice.RedundancyEnabled)
                            {
                                redundantPeerIpList.Add(new OmneoRedundantUnicastDevice(new OcaString(m_newDevice.RedundancySharedIP),
                                                                                        new OcaString(m_newDevice.IPAddress),
                                                                                        new OcaString(m_newDevice.RedundancyPeerIP)));
                            }
                            else
                            {
                                standalonePeerIpList.Add(new OcaString(m_newDevice.IPAddress));
                            }

                            if (true == m_configuration.MultipleSubnet)
                            {
                                ArniConfiguration masterARNI = m_configuration.GetConfiguration(m_configuration.MasterARNI);

                                if (masterARNI.RedundancyEnabled)
                                {
                                    redundantPeerIpList.Add(new OmneoRedundantUnicastDevice(new OcaString(masterARNI.RedundancySharedIP),
                                                                                            new OcaString(masterARNI.IPAddress),
                                                                                            new OcaString(masterARNI.RedundancyPeerIP)));
                                }
                                else
                                {
                                    standalonePeerIpList.Add(new OcaString(masterARNI.IPAddress));
                                }
                            }

                            // A free virtual host ID from the network configuration is assigned
                            // just before the write. After a failed write, retrying through
                            // screens 4 and 9 assigns one again.
                            m_newDevice.VirtualHostId = m_configuration.GetFreeVirtualHostID();

                            // WriteConfiguration sends the edited configuration to the device. On
                            // OK, a Redundant add continues with the secondary at screen 13, and
                            // any other add goes to the success text 11. Failed shows a warning
                            // and returns to the connect screen 4, so the device is retrieved
                            // again before the next attempt.
                            switch (WriteConfiguration(m_newDevice))
                            {
                                case ConnectionStatus.OK:
                                    // configuration update Awesome!
                                    if (ChooseARNITypeControl.ArniType.Redundant == m_Add_Screen2.ChosenType)
                                    {
                                        if (null != m_Add_Screen13)
                                        {
                                            m_Add_Screen13.Dispose();
                                        }

                                        // Screen 13 only reports that the primary was written and
                                        // leads on to the secondary connect prompt 14.
                                        m_Add_Screen13 = new WizardTextControl(
                                            Resources.WizardAddARNIHeader,
                                            Resources.WizardStep4 + Resources.WizardStepTextConfigureARNI,
                                            Resources.WizardAddPrimarySuccess);

                                        nextControl = m_Add_Screen13;
                                        m_currentScreen = ConfigWizardSteps.Add_Screen13;
                                    }
                                    else
                                    {
                                        if (null != m_Add_Screen11)
                                        {
                                            m_Add_Screen11.Dispose();
                                        }

                                        // The success text names the host name taken from the
                                        // edited configuration, not the value the device first
                                        // reported.
                                        m_Add_Screen11 = new WizardTextControl(
                                            Resources.WizardAddARNIHeader,
                                            Resources.WizardStep4 + Resources.WizardStepTextConfigureARNI,
                                            string.Format(CultureInfo.CurrentCulture, Resources.WizardAddSuccess, m_newDevice.HostName));

                                        nextControl = m_Add_Screen11;
                                        m_currentScreen = ConfigWizardSteps.Add_Screen11;
                                    }

                                    break;

                                case ConnectionStatus.Failed:
                                    // A failed write warns and sends the user back through the
                                    // connect step, not back to the dialog, so the edited values
                                    // are rebuilt from a fresh connection.
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    nextControl = m_Add_Screen4;
                                    m_currentScreen = ConfigWizardSteps.Add_Screen4;
                                    break;
                            }
                        }
                        else
                        {
                            nextControl = m_Add_Screen9;
                            m_currentScreen = ConfigWizardSteps.Add_Screen9;
                        }

                        break;

                    // Screen 10 pairs the device entered on screen 3 with the existing device
                    // picked from the chooser. Without a selection it warns and stays on screen
                    // 10.
                    case ConfigWizardSteps.Add_Screen10:
                        // Step 10: Choose primary device
                        if (null != m_Add_Screen10.SelectedPrimary)
                        {
                            // m_newDevice is cleared, so on this path NewDevice reads null and
                            // NewSecondary carries the result.
                            m_newDevice = null;
                            // The configuration of the existing device selected on screen 10 is
                            // looked up and switched to redundancy. Its peer IP becomes the
                            // address entered as PrimaryIP on screen 3, and its shared IP becomes
                            // the SharedIP from screen 3.
                            m_newSecondary = m_configuration.GetConfiguration(m_Add_Screen10.SelectedPrimary);
                            m_newSecondary.RedundancyEnabled = true;
                            m_newSecondary.RedundancyPeerIP = m_Add_Screen3.PrimaryIP;
                            m_newSecondary.RedundancySharedIP = m_Add_Screen3.SharedIP;
                            m_newSecondary.HostNameRedundant = "Ixdalin-arni-secondary";

                            if (null != m_configureArniForm)
                            {
                                m_configureArniForm.Dispose();
                            }

                            // This dialog edits m_newSecondary. Unlike screen 9, only the
                            // single-subnet flag depends on the network, and the IGMP flag is
                            // passed as false.
                            m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextConfigureSecondaryARNI, m_newSecondary, false, false, false, false, false, !m_configuration.MultipleSubnet, false);
                            // Cancel returns screen 10, so the user can pick another device or
                            // reopen the dialog.
                            if (DialogResult.OK == m_configureArniForm.ShowDialog())
                            {
                                // The edited configuration replaces m_newSecondary, so
                                // NewSecondary reflects the dialog's changes.
                                m_newSecondary = m_configureArniForm.Configuration;

                                List<OcaString> standalonePeerIpList = new List<OcaString>();
                                List<OmneoRedundantUnicastDevice> redundantPeerIpList = new List<OmneoRedundantUnicastDevice>();

                                // List of ARNIs the primary device is already connected to.
                                redundantPeerIpList.Add(new OmneoRedundantUnicastDevice(new OcaString(m_newSecondary.RedundancySharedIP),
                                                            new OcaString(m_newSecondary.IPAddress),
                                                            new OcaString(m_newSecondary.RedundancyPeerIP)));

                                if (true == m_configuration.MultipleSubnet)
                                {
                                    if (OmneoArniDeviceType.Enterprise == m_newSecondary.DeviceType)
                                    {
                                        // Get all known redundant/unredundant primaries.
                                        foreach (Interfaces.ArniConfiguration cfg in m_configuration.Devices)
                                        {
                                            if (OmneoArniDeviceType.Enterprise != cfg.DeviceType)
                                            {
                                                // Primary device is Enterprise, configuration from another Standard.
                                                if (cfg.RedundancyEnabled)
                                                {
                                                    redundantPeerIpList.Add(new OmneoRedundantUnicastDevice(new OcaString(cfg.RedundancySharedIP),
                                                                                                            new OcaString(cfg.IPAddress),
                                                                                                            new OcaString(cfg.RedundancyPeerIP)));
                                                }
                                                else
                                                {
                                                    standalonePeerIpList.Add(new OcaString(cfg.IPAddress));
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Interfaces.ArniConfiguration masterArni = m_configuration.GetConfiguration(m_configuration.MasterARNI);
                                        if (masterArni.RedundancyEnabled)
                                        {
                                            redundantPeerIpList.Add(new OmneoRedundantUnicastDevice(new OcaString(masterArni.RedundancySharedIP),
                                                new OcaString(masterArni.IPAddress),
                                                new OcaString(masterArni.RedundancyPeerIP)));
                                        }
                                        else
                                        {
                                            standalonePeerIpList.Add(new OcaString(masterArni.IPAddress));
                                        }
                                    }
                                }

                                // What is written is the value of the edited configuration's
                                // SecondaryDevice property, not the configuration itself. OK leads
                                // to the success text 11, and Failed warns and returns to screen
                                // 4.
                                switch (WriteConfiguration(m_newSecondary.SecondaryDevice))
                                {
                                    case ConnectionStatus.OK:
                                        // configuration update Awesome!
                                        if (null != m_Add_Screen11)
                                        {
                                            m_Add_Screen11.Dispose();
                                        }

                                        // This success text reuses screen 11 with the host name
                                        // from m_newSecondary, so screens 11 and 12 serve both the
                                        // standalone path and the existing-partner path.
                                        m_Add_Screen11 = new WizardTextControl(
                                            Resources.WizardAddARNIHeader,
                                            Resources.WizardStep4 + Resources.WizardStepTextConfigureARNI,
                                            string.Format(CultureInfo.CurrentCulture, Resources.WizardAddSuccess, m_newSecondary.HostName));

                                        nextControl = m_Add_Screen11;
                                        m_currentScreen = ConfigWizardSteps.Add_Screen11;
                                        break;

                                    case ConnectionStatus.Failed:
                                        MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        nextControl = m_Add_Screen4;
                                        m_currentScreen = ConfigWizardSteps.Add_Screen4;
                                        break;
                                }
                            }
                            else
                            {
                                nextControl = m_Add_Screen10;
                                m_currentScreen = ConfigWizardSteps.Add_Screen10;
                            }
                        }
                        else
                        {
                            // Next without a selection warns and returns the same chooser.
                            MessageBox.Show(Resources.NotSelectedPrimaryARNI, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            nextControl = m_Add_Screen10;
                            m_currentScreen = ConfigWizardSteps.Add_Screen10;
                        }

                        break;

                    case ConfigWizardSteps.Add_Screen11:
                        // Step 11: Configuration update screen
                        if (null != m_Add_Screen12)
                        {
                            m_Add_Screen12.Dispose();
                        }

                        // The end text is built from the display string of the type chosen on
                        // screen 2, so one message serves every kind of add that finishes here.
                        m_Add_Screen12 = new WizardStartEndControl(
                                                            Resources.WizardAddARNIHeader,
                                                            string.Format(CultureInfo.CurrentCulture, Resources.WizardAddEndSuccess, m_Add_Screen2.ChosenArniString),
                                                            true);

                        nextControl = m_Add_Screen12;
                        m_currentScreen = ConfigWizardSteps.Add_Screen12;
                        break;

                    // Next on the success end screen marks success and returns null.
                    case ConfigWizardSteps.Add_Screen12:
                        //done!
                        m_bSuccess = true;
                        nextControl = null;
                        break;

                    case ConfigWizardSteps.Add_Screen13:
                        if (null != m_Add_Screen14)
                        {
                            m_Add_Screen14.Dispose();
                        }

                        // Screen 14 is the connect prompt for the second device of a Redundant
                        // add. As with screen 4, the connection happens on the following Next.
                        m_Add_Screen14 = new WizardTextControl(
                            Resources.WizardAddARNIHeader,
                            Resources.WizardStep5 + Resources.WizardStepTextConnectToRetrieveSec,
                            Resources.WizardConnect);

                        nextControl = m_Add_Screen14;
                        m_currentScreen = ConfigWizardSteps.Add_Screen14;
                        break;

                    case ConfigWizardSteps.Add_Screen14:
                        // Step 14: Configuration for secondary
                        ArniConfiguration newARNI = null;
                        switch (ConnectToDefault(out newARNI))
                        {
                            case ConnectionStatus.OK:
                                // Here the second device is compared with the primary already
                                // written: both Enterprise, or both not Enterprise. For example, a
                                // primary set to Standard on screen 4 and a second device
                                // reporting Standard pass, while a second device reporting
                                // Enterprise fails and leads to screen 17.
                                if ((OmneoArniDeviceType.Enterprise == m_newDevice.DeviceType && OmneoArniDeviceType.Enterprise == newARNI.DeviceType)
                                    || (OmneoArniDeviceType.Enterprise != m_newDevice.DeviceType && OmneoArniDeviceType.Enterprise != newARNI.DeviceType))
                                {
                                    // Retrieved device type matches requested type.
                                    if (null != m_Add_Screen19)
                                    {
                                        m_Add_Screen19.Dispose();
                                    }

                                    m_Add_Screen19 = new WizardTextControl(
                                        Resources.WizardAddARNIHeader,
                                        Resources.WizardStep6 + Resources.WizardStepTextConfigureSecondaryARNI,
                                        string.Format(CultureInfo.CurrentCulture, Resources.WizardAddConfigureSecondaryARNI,
                                        (OmneoArniDeviceType.Enterprise == newARNI.DeviceType ? Resources.TypeEnterprise : Resources.TypeStandard)));

                                    nextControl = m_Add_Screen19;
                                    m_currentScreen = ConfigWizardSteps.Add_Screen19;
                                }
                                else
                                {
                                    // Retrieved device type does not match requested type.
                                    if (null != m_Add_Screen17)
                                    {
                                        m_Add_Screen17.Dispose();
                                    }

                                    // The wrong-type text names the second device's type first and
                                    // the primary's type second.
                                    m_Add_Screen17 = new WizardTextControl(
                                        Resources.WizardAddARNIHeader,
                                        Resources.WizardStep5 + Resources.WizardStepTextConnectToRetrieveSec,
                                        string.Format(CultureInfo.CurrentCulture, Resources.WizardAddConnectWrongTypeFromPrim,
                                        (OmneoArniDeviceType.Enterprise != newARNI.DeviceType ? Resources.TypeStandard : Resources.TypeEnterprise),
                                        (OmneoArniDeviceType.Enterprise != m_newDevice.DeviceType ? Resources.TypeStandard : Resources.TypeEnterprise)));

                                    nextControl = m_Add_Screen17;
                                    m_currentScreen = ConfigWizardSteps.Add_Screen17;
                                }

                                break;

                            // Unlike screen 4, a failed second connection does not clear
                            // m_newDevice, which still holds the primary's configuration.
                            case ConnectionStatus.Failed:
                                if (null != m_Add_Screen15)
                                {
                                    m_Add_Screen15.Dispose();
                                }

                                m_Add_Screen15 = new WizardTextControl(
                                    Resources.WizardAddARNIHeader,
                                    Resources.WizardStep5 + Resources.WizardStepTextConnectToRetrieveSec,
                                    Resources.WizardConnectFailed);

                                nextControl = m_Add_Screen15;
                                m_currentScreen = ConfigWizardSteps.Add_Screen15;
                                break;

                            // Cancel keeps the secondary connect prompt so the user can retry.
                            case ConnectionStatus.CancelPressed:
                                nextControl = m_Add_Screen14;
                                m_currentScreen = ConfigWizardSteps.Add_Screen14;
                                break;
                        }

                        break;

                    case ConfigWizardSteps.Add_Screen15:
                        if (null != m_Add_Screen16)
                        {
                            m_Add_Screen16.Dispose();
                        }

                        m_Add_Screen16 = new WizardStartEndControl(
                            Resources.WizardAddARNIHeader,
                            Resources.WizardAddEndFail,
                            true);

                        nextControl = m_Add_Screen16;
                        m_currentScreen = ConfigWizardSteps.Add_Screen16;
                        break;

                    // Failure on the secondary path reports Success as false, although the
                    // primary's configuration was already written on screen 9.
                    case ConfigWizardSteps.Add_Screen16:
                        m_bSuccess = false;
                        nextControl = null;
                        break;

                    case ConfigWizardSteps.Add_Screen17:
                        if (null != m_Add_Screen18)
                        {
                            m_Add_Screen18.Dispose();
                        }

                        m_Add_Screen18 = new WizardStartEndControl(
                            Resources.WizardAddARNIHeader,
                            Resources.WizardAddEndFail,
                            true);

                        nextControl = m_Add_Screen18;
                        m_currentScreen = ConfigWizardSteps.Add_Screen18;
                        break;

                    // The second wrong-type end screen ends the wizard the same way as screen 16.
                    case ConfigWizardSteps.Add_Screen18:
                        m_bSuccess = false;
                        nextControl = null;
                        break;

                    case ConfigWizardSteps.Add_Screen19:
                        // Step 19 - Adding a new secondary
                        if (null != m_configureArniForm)
                        {
                            m_configureArniForm.Dispose();
                        }

                        // Screen 19 opens the dialog on m_newDevice, the primary's configuration
                        // from screen 9, with the same flags used on screen 10.
                        m_configureArniForm = new ConfigureArniForm(Resources.WizardStepTextConfigureSecondaryARNI, m_newDevice, false, false, false, false, false, !m_configuration.MultipleSubnet, false);
                        // Cancel returns screen 19, so the dialog can be reopened without
                        // reconnecting.
                        if (DialogResult.OK == m_configureArniForm.ShowDialog())
                        {
                            // The edited configuration replaces m_newDevice, so NewDevice also
                            // reflects changes made on this screen.
                            m_newDevice = m_configureArniForm.Configuration;

                            List<OcaString> standalonePeerIpList = new List<OcaString>();
                            List<OmneoRedundantUnicastDevice> redundantPeerIpList = new List<OmneoRedundantUnicastDevice>();

                            // List of ARNIs the primary device is already connected to.

                            redundantPeerIpList.Add(new OmneoRedundantUnicastDevice(new OcaString(m_newDevice.RedundancySharedIP),
                                                        new OcaString(m_newDevice.RedundancyPeerIP),
                                                        new OcaString(m_newDevice.IPAddress)));

                            if (true == m_configuration.MultipleSubnet)
                            {
                                ArniConfiguration masterARNI = m_configuration.GetConfiguration(m_configuration.MasterARNI);
                                if (masterARNI.RedundancyEnabled)
                                {
                                    redundantPeerIpList.Add(new OmneoRedundantUnicastDevice(new OcaString(masterARNI.RedundancySharedIP),
                                        new OcaString(masterARNI.IPAddress),
                                        new OcaString(masterARNI.RedundancyPeerIP)));
                                }
                                else
                                {
                                    standalonePeerIpList.Add(new OcaString(masterARNI.IPAddress));
                                }
                            }

                            // As on screen 10, the edited configuration's SecondaryDevice property
                            // is written. OK leads to screen 20, and Failed warns and returns to
                            // the secondary connect prompt 14.
                            switch (WriteConfiguration(m_newDevice.SecondaryDevice))
                            {
                                case ConnectionStatus.OK:
                                    // configuration update Awesome!
                                    if (null != m_Add_Screen20)
                                    {
                                        m_Add_Screen20.Dispose();
                                    }

                                    // Screen 20 reports that the secondary was written and leads
                                    // to the final success screen 21.
                                    m_Add_Screen20 = new WizardTextControl(
                                        Resources.WizardAddARNIHeader,
                                        Resources.WizardStep6 + Resources.WizardStepTextConfigureSecondaryARNI,
                                        Resources.WizardAddSecondarySuccess);

                                    nextControl = m_Add_Screen20;
                                    m_currentScreen = ConfigWizardSteps.Add_Screen20;
                                    break;

                                case ConnectionStatus.Failed:
                                    MessageBox.Show(Resources.ConnectionToDeviceLost, Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    nextControl = m_Add_Screen14;
                                    m_currentScreen = ConfigWizardSteps.Add_Screen14;
                                    break;
                            }
                        }
                        else
                        {
                            nextControl = m_Add_Screen19;
                            m_currentScreen = ConfigWizardSteps.Add_Screen19;
                        }

                        break;

                    case ConfigWizardSteps.Add_Screen20:
                        if (null != m_Add_Screen21)
                        {
                            m_Add_Screen21.Dispose();
                        }

                        // The final success text is built the same way as on screen 12, from the
                        // type chosen on screen 2.
                        m_Add_Screen21 = new WizardStartEndControl(
                            Resources.WizardAddARNIHeader,
                            string.Format(CultureInfo.CurrentCulture, Resources.WizardAddEndSuccess, m_Add_Screen2.ChosenArniString),
                            true);

                        nextControl = m_Add_Screen21;
                        m_currentScreen = ConfigWizardSteps.Add_Screen21;
                        break;

                    // Next on the last screen of a Redundant add marks success and returns null.
                    case (ConfigWizardSteps.Add_Screen21):
                        //done!
                        m_bSuccess = true;
                        nextControl = null;
                        break;
                }

                // The value is null for the end screens, and also for any status from
                // ConnectToDefault or WriteConfiguration that the inner switches do not list.
                return nextControl;
            }
        }

        /// <summary>
        /// Value indicating whether the wizard has successfully completed its operation
        /// </summary>
        public Boolean Success
        {
            // Stays false until Next is read on screen 12 or 21. The failure end screens set it to
            // false again.
            get
            {
                return m_bSuccess;
            }
        }

        /// <summary>
        /// New standalone, primary or redundant primary device
        /// </summary>
        public Interfaces.ArniConfiguration NewDevice
        {
            // Holds the standalone or primary configuration after a standalone or Redundant add.
            // It is null before any connection, after a failed first connection, and after screens
            // 4 or 10 on the path that pairs with an existing device.
            get
            {
                return m_newDevice;
            }
        }

        /// <summary>
        /// New redundant secondary device
        /// </summary>
        public Interfaces.ArniConfiguration NewSecondary
        {
            // Assigned only on the screen 10 path, where it holds the selected existing device's
            // configuration switched to redundancy. A Redundant add through screens 13 to 21
            // leaves it null.
            get
            {
                return m_newSecondary;
            }
        }
        #endregion

        #region "Construction"

        /// <summary>
        /// List of enterprise devices without redundancy   
        /// </summary>
        private List<string> m_singleEnterprises = new List<string>();

        /// <summary>
        /// List of standard devices without redundancy  
        /// </summary>
        private List<string> m_singleStandards = new List<string>();

        ///<summary>
        /// Initializes a new instance of the AddArniWizard class.
        ///</summary>
        ///<param name="networkONo">ONo of the NetworkManager in the host device under which to look for and configure redundant ARNIs.</param>
        /// <param name="config">The current ARNI network configuration.</param>
        /// <param name="arniDevice">Reference to the current ARNI device.</param>
        public AddArniWizard(Oca.Occ.DataTypes.Framework.OcaONo networkONo, ArniNetworkConfiguration config, Interfaces.IArniDevice arniDevice)
            : base(networkONo, arniDevice)
        {
            // The base constructor has already run with networkONo and arniDevice when this check
            // executes, so a null config is rejected only after the base part is built.
            if (null == config)
            {
                throw new ArgumentNullException("config");
            }

            // The configuration is kept for the whole wizard and read on every step: for
            // subdomains and addresses, candidate partners, the master ARNI, the subnet mode and
            // free virtual host IDs.
            m_configuration = config;

            // Devices without redundancy are split by type, and later only the counts of these
            // lists are used, for the chooser flags on screen 2. For example, an Enterprise A
            // without redundancy, a redundant Standard B and an EnterpriseMultipleSubnet C without
            // redundancy give m_singleEnterprises = [A's IP] and m_singleStandards = [C's IP],
            // because every type other than exactly Enterprise goes to the second list.
            foreach (Interfaces.ArniConfiguration cfg in m_configuration.Devices)
            {
                if (false == cfg.RedundancyEnabled)
                {
                    if (OmneoArniDeviceType.Enterprise == cfg.DeviceType)
                    {
                        m_singleEnterprises.Add(cfg.IPAddress);
                    }
                    else
                    {
                        m_singleStandards.Add(cfg.IPAddress);
                    }
                }
            }
        }
        #endregion

        #region "Management"

        /// <summary>
        /// Release all the resources used by this instance.
        /// </summary> 
        /// <param name="disposing">indicates whether calling from Dispose() or from finalizer </param>
        [SuppressMessage("Microsoft.Dispose", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The created object is disposed and stored as a member variable.")]
        protected override void Dispose(Boolean disposing)
        {
            // The try/finally makes base.Dispose run even if disposing one of the screens throws.
            try
            {
                // The Disposed flag from the base class makes repeated calls skip this block, so
                // the screens are released at most once through this path.
                if (!Disposed)
                {
                    // Screens and the form are released only when called with disposing true, and
                    // not on a finalizer pass, where other managed objects may already be
                    // finalized.
                    if (disposing)
                    {
                        #region free managed resources

                        // The start screen is created by its field initializer, while the other
                        // screens exist only if the wizard reached them. Each null check therefore
                        // skips screens that were never built.
                        if (null != m_StartScreen)
                        {
                            m_StartScreen.Dispose();
                        }

                        if (null != m_Add_Screen2)
                        {
                            m_Add_Screen2.Dispose();
                        }

                        if (null != m_Add_Screen3)
                        {
                            m_Add_Screen3.Dispose();
                        }

                        if (null != m_Add_Screen4)
                        {
                            m_Add_Screen4.Dispose();
                        }

                        if (null != m_Add_Screen5)
                        {
                            m_Add_Screen5.Dispose();
                        }

                        if (null != m_Add_Screen6)
                        {
                            m_Add_Screen6.Dispose();
                        }

                        if (null != m_Add_Screen7)
                        {
                            m_Add_Screen7.Dispose();
                        }

                        if (null != m_Add_Screen8)
                        {
                            m_Add_Screen8.Dispose();
                        }

                        if (null != m_Add_Screen9)
                        {
                            m_Add_Screen9.Dispose();
                        }

                        if (null != m_Add_Screen10)
                        {
                            m_Add_Screen10.Dispose();
                        }

                        if (null != m_Add_Screen11)
                        {
                            m_Add_Screen11.Dispose();
                        }

                        if (null != m_Add_Screen12)
                        {
                            m_Add_Screen12.Dispose();
                        }

                        if (null != m_Add_Screen13)
                        {
                            m_Add_Screen13.Dispose();
                        }

                        if (null != m_Add_Screen14)
                        {
                            m_Add_Screen14.Dispose();
                        }

                        if (null != m_Add_Screen15)
                        {
                            m_Add_Screen15.Dispose();
                        }

                        if (null != m_Add_Screen16)
                        {
                            m_Add_Screen16.Dispose();
                        }

                        if (null != m_Add_Screen17)
                        {
                            m_Add_Screen17.Dispose();
                        }

                        if (null != m_Add_Screen18)
                        {
                            m_Add_Screen18.Dispose();
                        }

                        if (null != m_Add_Screen19)
                        {
                            m_Add_Screen19.Dispose();
                        }

                        if (null != m_Add_Screen20)
                        {
                            m_Add_Screen20.Dispose();
                        }

                        if (null != m_Add_Screen21)
                        {
                            m_Add_Screen21.Dispose();
                        }

                        // The configuration form is held across screens 9, 10 and 19 and is
                        // released last, together with the screens.
                        if (null != m_configureArniForm)
                        {
                            m_configureArniForm.Dispose();
                        }

                        #endregion
                    }
                }
            }
            finally
            {
                // Runs after the local cleanup on every path, so the base class always gets its
                // own chance to release resources and to set Disposed.
                base.Dispose(disposing);
            }
        }
        #endregion
    }
}
