/*
 * Steps the network configuration wizard back by one screen. The PreviousControl getter switches
 * on the current step held in m_currentScreen and picks the parent screen coded for that step. It
 * stores that parent as the new current step, then returns the parent's control. Reading the
 * property therefore changes wizard state, so a caller should read it once per Back action and
 * show the control it receives. Each step's parent is fixed in code and does not depend on how the
 * user reached the step. At Start_Screen1, or on any step without its own case, it returns null
 * and leaves the current step unchanged.
 */
using System.Windows.Forms;

using Ixdalin.Omneo;
using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    /// <summary>
    /// Wizard for creating a new network configuration. 
    /// </summary>
    public partial class NewNetworkConfigWizard : ArniWizardBase, IWizard
    {
        /// <summary>
        /// Returns the control for the screen before the current one, or null when there is none.
        /// Although it is a property, every read that matches a case also moves m_currentScreen, so
        /// two reads in a row step back twice. For example, starting at Single_Screen25, successive
        /// reads return m_Single_Screen24, m_Single_Screen22, m_Single_Screen16, m_Start_Screen4,
        /// m_Start_Screen3 and m_Start_Screen, and then null with the step left at Start_Screen1.
        /// </summary>
        public  IWizardControl PreviousControl
        {
            get
            {
                // Only the Start_Screen1 case and the default branch leave this null, and only
                // those two leave m_currentScreen untouched; every other case sets both.
                IWizardControl prevControl = null;
                // Each case assigns the returned control and its matching step as a pair. If a
                // case set one without the other, the next lookup in either direction would switch
                // on a step that is not the screen being shown.
                switch (m_currentScreen)
                {
                    case ConfigWizardSteps.Start_Screen2:
                        prevControl = m_Start_Screen3;
                        m_currentScreen = ConfigWizardSteps.Start_Screen3;
                        break;

                    // The control field for the first screen is m_Start_Screen, without a number,
                    // while its step value is Start_Screen1. Start_Screen3 is also the parent of
                    // Start_Screen4, Single_Screen31 and Multi_Screen35, so several branches meet
                    // here.
                    case ConfigWizardSteps.Start_Screen3:
                        prevControl = m_Start_Screen;
                        m_currentScreen = ConfigWizardSteps.Start_Screen1;
                        break;

                    // Start_Screen4 is in turn the parent that Single_Screen16, Multi_Screen16,
                    // Multi_Screen22, Multi_Screen23, Multi_Screen25 and Multi_Screen32 all return
                    // to.
                    case ConfigWizardSteps.Start_Screen4:
                        prevControl = m_Start_Screen3;
                        m_currentScreen = ConfigWizardSteps.Start_Screen3;
                        break;

                    //single config screens
                    case ConfigWizardSteps.Single_Screen1:
                        // Both this case and the Multi_Screen2 case return to Start_Screen2, which
                        // is where the single and multi paths split. Going back from
                        // Single_Screen10 takes the path 9, 8, 7, 4, 3, 1 and then Start_Screen2,
                        // with one read per hop.
                        prevControl = m_Start_Screen2;
                        m_currentScreen = ConfigWizardSteps.Start_Screen2;
                        break;

                    case ConfigWizardSteps.Single_Screen3:
                        prevControl = m_Single_Screen1;
                        m_currentScreen = ConfigWizardSteps.Single_Screen1;
                        break;

                    case ConfigWizardSteps.Single_Screen4:
                        prevControl = m_Single_Screen3;
                        m_currentScreen = ConfigWizardSteps.Single_Screen3;
                        break;

                    case ConfigWizardSteps.Single_Screen5:
                        prevControl = m_Single_Screen4;
                        m_currentScreen = ConfigWizardSteps.Single_Screen4;
                        break;

                    // Single_Screen4 is the parent of both Single_Screen5 and Single_Screen7.
                    // Leaving Single_Screen6 takes two reads (to 5, then to 4).
                    case ConfigWizardSteps.Single_Screen6:
                        prevControl = m_Single_Screen5;
                        m_currentScreen = ConfigWizardSteps.Single_Screen5;
                        break;

                    // Single_Screen7 goes straight to Single_Screen4, skipping Single_Screen5 and
                    // Single_Screen6, because those belong to the other branch out of
                    // Single_Screen4.
                    case ConfigWizardSteps.Single_Screen7:
                        prevControl = m_Single_Screen4;
                        m_currentScreen = ConfigWizardSteps.Single_Screen4;
                        break;

                    case ConfigWizardSteps.Single_Screen8:
                        prevControl = m_Single_Screen7;
                        m_currentScreen = ConfigWizardSteps.Single_Screen7;
                        break;

                    case ConfigWizardSteps.Single_Screen9:
                        prevControl = m_Single_Screen8;
                        m_currentScreen = ConfigWizardSteps.Single_Screen8;
                        break;

                    case ConfigWizardSteps.Single_Screen10:
                        prevControl = m_Single_Screen9;
                        m_currentScreen = ConfigWizardSteps.Single_Screen9;
                        break;

   //MULTI-MANAGEMENT
                    case ConfigWizardSteps.Single_Screen16:
                        // Single_Screen16 heads a group: Single_Screen17, 19, 21 and 22 all return
                        // to it, and it returns to Start_Screen4.
                        prevControl = m_Start_Screen4;
                        m_currentScreen = ConfigWizardSteps.Start_Screen4;
                        break;

                    case ConfigWizardSteps.Single_Screen17:
                        prevControl = m_Single_Screen16;
                        m_currentScreen = ConfigWizardSteps.Single_Screen16;
                        break;

                    //Disable AAR Screen
                    case ConfigWizardSteps.Single_Screen18:
                        // Single_Screen18 needs two reads to reach Single_Screen16, through
                        // Single_Screen17. Single_Screen20 does the same through Single_Screen19.
                        prevControl = m_Single_Screen17;
                        m_currentScreen = ConfigWizardSteps.Single_Screen17;
                        break;

                    //EnableAAR Screen
                    case ConfigWizardSteps.Single_Screen19:
                        prevControl = m_Single_Screen16;
                        m_currentScreen = ConfigWizardSteps.Single_Screen16;
                        break;

                    //DISABLE BD Screen
                    case ConfigWizardSteps.Single_Screen20:
                        prevControl = m_Single_Screen19;
                        m_currentScreen = ConfigWizardSteps.Single_Screen19;
                        break;

                    //DISABLE BD Screen
                    case ConfigWizardSteps.Single_Screen21:
                        prevControl = m_Single_Screen16;
                        m_currentScreen = ConfigWizardSteps.Single_Screen16;
                        break;

                    //ENABLE BD screen
                    case ConfigWizardSteps.Single_Screen22:
                        prevControl = m_Single_Screen16;
                        m_currentScreen = ConfigWizardSteps.Single_Screen16;
                        break;

                    //configure multi subnets
                    case ConfigWizardSteps.Single_Screen23:
                        // Single_Screen22 is the parent of both Single_Screen23 and
                        // Single_Screen24, so Single_Screen25 goes back through 24 and 22 to 16.
                        prevControl = m_Single_Screen22;
                        m_currentScreen = ConfigWizardSteps.Single_Screen22;
                        break;

                    case ConfigWizardSteps.Single_Screen24:
                        prevControl = m_Single_Screen22;
                        m_currentScreen = ConfigWizardSteps.Single_Screen22;
                        break;

                    case ConfigWizardSteps.Single_Screen25:
                        prevControl = m_Single_Screen24;
                        m_currentScreen = ConfigWizardSteps.Single_Screen24;
                        break;

                    //setup 
                    case ConfigWizardSteps.Single_Screen26:
                        prevControl = m_Single_Screen25;
                        m_currentScreen = ConfigWizardSteps.Single_Screen25;
                        break;

                    case ConfigWizardSteps.Single_Screen27:
                        // Single_Screen24 is the parent of Single_Screen25, 27 and 29, so three
                        // sub-paths rejoin here: 26 to 25 to 24, 28 to 27 to 24, and 30END to 30
                        // to 29 to 24.
                        prevControl = m_Single_Screen24;
                        m_currentScreen = ConfigWizardSteps.Single_Screen24;
                        break;

                    //config complete
                    case ConfigWizardSteps.Single_Screen28:
                        prevControl = m_Single_Screen27;
                        m_currentScreen = ConfigWizardSteps.Single_Screen27;
                        break;

                    case ConfigWizardSteps.Single_Screen29:
                        prevControl = m_Single_Screen24;
                        m_currentScreen = ConfigWizardSteps.Single_Screen24;
                        break;

                    //config complete
                    case ConfigWizardSteps.Single_Screen30:
                        prevControl = m_Single_Screen29;
                        m_currentScreen = ConfigWizardSteps.Single_Screen29;
                        break;

                    //config complete
                    case ConfigWizardSteps.Single_Screen30END:
                        // The END step is handled like any other step here. Its parent is
                        // Single_Screen30, so reading the property from it still moves back rather
                        // than returning null.
                        prevControl = m_Single_Screen30;
                        m_currentScreen = ConfigWizardSteps.Single_Screen30;
                        break;

                    case ConfigWizardSteps.Single_Screen31:
                        // Single_Screen31 starts a second single-side group. That group returns to
                        // Start_Screen3, whereas the Single_Screen16 group returns to
                        // Start_Screen4.
                        prevControl = m_Start_Screen3;
                        m_currentScreen = ConfigWizardSteps.Start_Screen3;
                        break;
                    
                    //Enable management port
                    case ConfigWizardSteps.Single_Screen32:
                        prevControl = m_Single_Screen31;
                        m_currentScreen = ConfigWizardSteps.Single_Screen31;
                        break;

                    //Set IP addresses
                    case ConfigWizardSteps.Single_Screen33:
                        prevControl = m_Single_Screen32;
                        m_currentScreen = ConfigWizardSteps.Single_Screen32;
                        break;

                    case ConfigWizardSteps.Single_Screen34:
                        // Single_Screen31 is the parent of both Single_Screen32 and
                        // Single_Screen34, so Single_Screen33 needs two reads (to 32, then 31),
                        // while Single_Screen34 needs one.
                        prevControl = m_Single_Screen31;
                        m_currentScreen = ConfigWizardSteps.Single_Screen31;
                        break;

                    //configure multi subnets
                    case ConfigWizardSteps.Single_Screen35:
                        prevControl = m_Single_Screen34;
                        m_currentScreen = ConfigWizardSteps.Single_Screen34;
                        break;

                    case ConfigWizardSteps.Single_Screen36:
                        prevControl = m_Single_Screen35;
                        m_currentScreen = ConfigWizardSteps.Single_Screen35;
                        break;

                    //setup
                    case ConfigWizardSteps.Single_Screen37:
                        // Single_Screen34 is the parent of Single_Screen35, 37 and 38, so
                        // Single_Screen36 goes back through 35 to 34.
                        prevControl = m_Single_Screen34;
                        m_currentScreen = ConfigWizardSteps.Single_Screen34;
                        break;

                    case ConfigWizardSteps.Single_Screen38:
                        prevControl = m_Single_Screen34;
                        m_currentScreen = ConfigWizardSteps.Single_Screen34;
                        break;

                    //Custom DHCP
                    case ConfigWizardSteps.Single_Screen39:
                        prevControl = m_Single_Screen38;
                        m_currentScreen = ConfigWizardSteps.Single_Screen38;
                        break;

                    //configure multi subnets
                    case ConfigWizardSteps.Single_Screen40:
                        prevControl = m_Single_Screen39;
                        m_currentScreen = ConfigWizardSteps.Single_Screen39;
                        break;

                    case ConfigWizardSteps.Single_Screen41:
                        // Single_Screen38 is the parent of Single_Screen39, 41 and 43. From 40 the
                        // path is 39 then 38, from 42 it is 41 then 38, and from 45 it is 44, 43
                        // then 38. After that the path continues to 34, 31 and Start_Screen3.
                        prevControl = m_Single_Screen38;
                        m_currentScreen = ConfigWizardSteps.Single_Screen38;
                        break;

                    case ConfigWizardSteps.Single_Screen42:
                        prevControl = m_Single_Screen41;
                        m_currentScreen = ConfigWizardSteps.Single_Screen41;
                        break;

                    //Disable Management Port
                    case ConfigWizardSteps.Single_Screen43:
                        prevControl = m_Single_Screen38;
                        m_currentScreen = ConfigWizardSteps.Single_Screen38;
                        break;

                    //Disable Management Port
                    case ConfigWizardSteps.Single_Screen44:
                        prevControl = m_Single_Screen43;
                        m_currentScreen = ConfigWizardSteps.Single_Screen43;
                        break;

                    case ConfigWizardSteps.Single_Screen45:
                        prevControl = m_Single_Screen44;
                        m_currentScreen = ConfigWizardSteps.Single_Screen44;
                        break;

                    //multi config screens
                    case ConfigWizardSteps.Multi_Screen2:
                        // The multi path starts after Start_Screen2. For example, Multi_Screen12
                        // goes back through 11, 9, 8, 4, 3 and 2 to Start_Screen2, which is seven
                        // reads.
                        prevControl = m_Start_Screen2;
                        m_currentScreen = ConfigWizardSteps.Start_Screen2;
                        break;

                    case ConfigWizardSteps.Multi_Screen3:
                        prevControl = m_Multi_Screen2;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen2;
                        break;

                    case ConfigWizardSteps.Multi_Screen4:
                        prevControl = m_Multi_Screen3;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen3;
                        break;

                    case ConfigWizardSteps.Multi_Screen5:
                        prevControl = m_Multi_Screen4;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen4;
                        break;

                    case ConfigWizardSteps.Multi_Screen6:
                        // Multi_Screen4 is the parent of Multi_Screen5, 6 and 8, so Multi_Screen7
                        // needs two reads (to 6, then 4).
                        prevControl = m_Multi_Screen4;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen4;
                        break;

                    case ConfigWizardSteps.Multi_Screen7:
                        prevControl = m_Multi_Screen6;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen6;
                        break;

                    case ConfigWizardSteps.Multi_Screen8:
                        prevControl = m_Multi_Screen4;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen4;
                        break;

                    case ConfigWizardSteps.Multi_Screen9:
                        prevControl = m_Multi_Screen8;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen8;
                        break;

                    case ConfigWizardSteps.Multi_Screen10:
                        prevControl = m_Multi_Screen9;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen9;
                        break;

                    case ConfigWizardSteps.Multi_Screen11:
                        // Multi_Screen9 is the parent of both Multi_Screen10 and Multi_Screen11,
                        // so Multi_Screen12 reaches 9 by way of 11.
                        prevControl = m_Multi_Screen9;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen9;
                        break;

                    case ConfigWizardSteps.Multi_Screen12:
                        prevControl = m_Multi_Screen11;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen11;
                        break;

                    //Disable AAR Screen
                    case ConfigWizardSteps.Multi_Screen16:
                        // Multi_Screen16 is the parent of Multi_Screen17, 19 and 21, and returns
                        // to Start_Screen4. Multi_Screen18 and Multi_Screen20 each take two reads
                        // to get here.
                        prevControl = m_Start_Screen4;
                        m_currentScreen = ConfigWizardSteps.Start_Screen4;
                        break;

                    case ConfigWizardSteps.Multi_Screen17:
                        prevControl = m_Multi_Screen16;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen16;
                        break;

                    case ConfigWizardSteps.Multi_Screen18:
                        prevControl = m_Multi_Screen17;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen17;
                        break;

                    //EnableAAR Screen
                    case ConfigWizardSteps.Multi_Screen19:
                        prevControl = m_Multi_Screen16;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen16;
                        break;

                    //DISABLE BD Screen

                    case ConfigWizardSteps.Multi_Screen20:
                        prevControl = m_Multi_Screen19;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen19;
                        break;

                    //DISABLE BD Screen

                    case ConfigWizardSteps.Multi_Screen21:
                        prevControl = m_Multi_Screen16;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen16;
                        break;

                    //ENABLE BD screen
                    case ConfigWizardSteps.Multi_Screen22:
                        // Multi_Screen22, 23, 25 and 32 each return directly to Start_Screen4 in
                        // one read. This differs from Single_Screen22, whose parent is
                        // Single_Screen16.
                        prevControl = m_Start_Screen4;
                        m_currentScreen = ConfigWizardSteps.Start_Screen4;
                        break;

                    case ConfigWizardSteps.Multi_Screen23:
                        prevControl = m_Start_Screen4;
                        m_currentScreen = ConfigWizardSteps.Start_Screen4;
                        break;

                    //EnableAAR Success Screen
                    case ConfigWizardSteps.Multi_Screen24:
                        // Multi_Screen24 is the only case here whose parent is Multi_Screen23, so
                        // it reaches Start_Screen4 in two reads.
                        prevControl = m_Multi_Screen23;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen23;
                        break;

                    //ENABLE AANDR Screen
                    case ConfigWizardSteps.Multi_Screen25:
                        prevControl = m_Start_Screen4;
                        m_currentScreen = ConfigWizardSteps.Start_Screen4;
                        break;

                    //set IP addr
                    case ConfigWizardSteps.Multi_Screen26:
                        // Multi_Screen26 is the parent of Multi_Screen27, 29 and 31. The paths are
                        // 28 to 27 to 26, 30 to 29 to 26, and 34 to 33 to 31 to 26. All of them
                        // continue through 25 to Start_Screen4.
                        prevControl = m_Multi_Screen25;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen25;
                        break;

                    //set mask
                    case ConfigWizardSteps.Multi_Screen27:
                        prevControl = m_Multi_Screen26;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen26;
                        break;

                    //network connectivity fail
                    case ConfigWizardSteps.Multi_Screen28:
                        prevControl = m_Multi_Screen27;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen27;
                        break;

                    //network connectivity fail
                    case ConfigWizardSteps.Multi_Screen29:
                        prevControl = m_Multi_Screen26;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen26;
                        break;

                    //add multi ss screen
                    case ConfigWizardSteps.Multi_Screen30:
                        prevControl = m_Multi_Screen29;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen29;
                        break;

                    //network connectivity fail
                    case ConfigWizardSteps.Multi_Screen31:
                        prevControl = m_Multi_Screen26;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen26;
                        break;

                    //DISABLE AANDR Screen
                    case ConfigWizardSteps.Multi_Screen32:
                        prevControl = m_Start_Screen4;
                        m_currentScreen = ConfigWizardSteps.Start_Screen4;
                        break;

                    //configure Standby
                    case ConfigWizardSteps.Multi_Screen33:
                        // Multi_Screen33 returns to Multi_Screen31, not to Multi_Screen32, so
                        // Multi_Screen34 needs four reads to reach Multi_Screen25.
                        prevControl = m_Multi_Screen31;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen31;
                        break;

                    //add group
                    case ConfigWizardSteps.Multi_Screen34:
                        prevControl = m_Multi_Screen33;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen33;
                        break;

                    //multi config screens
                    case ConfigWizardSteps.Multi_Screen35:
                        // The group starting at Multi_Screen35 returns to Start_Screen3, like the
                        // Single_Screen31 group. Multi_Screen49, for instance, goes back through
                        // 48, 47, 46, 36 and 35 to Start_Screen3, and one more read reaches
                        // Start_Screen1.
                        prevControl = m_Start_Screen3;
                        m_currentScreen = ConfigWizardSteps.Start_Screen3;
                        break;

                    case ConfigWizardSteps.Multi_Screen36:
                        // Multi_Screen36 is the widest hub in this switch: Multi_Screen37, 43, 44,
                        // 46, 53 and 54 all return to it.
                        prevControl = m_Multi_Screen35;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen35;
                        break;

                    case ConfigWizardSteps.Multi_Screen37:
                        prevControl = m_Multi_Screen36;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        break;

                    case ConfigWizardSteps.Multi_Screen38:
                        prevControl = m_Multi_Screen37;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen37;
                        break;

                    case ConfigWizardSteps.Multi_Screen39:
                        prevControl = m_Multi_Screen38;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen38;
                        break;

                    case ConfigWizardSteps.Multi_Screen40:
                        // Multi_Screen37 is the parent of Multi_Screen38, 40 and 42.
                        // Multi_Screen39 goes through 38 and Multi_Screen41 goes through 40 before
                        // reaching it.
                        prevControl = m_Multi_Screen37;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen37;
                        break;

                    case ConfigWizardSteps.Multi_Screen41:
                        prevControl = m_Multi_Screen40;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen40;
                        break;

                    case ConfigWizardSteps.Multi_Screen42:
                        prevControl = m_Multi_Screen37;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen37;
                        break;

                    case ConfigWizardSteps.Multi_Screen43:
                        prevControl = m_Multi_Screen36;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        break;

                    case ConfigWizardSteps.Multi_Screen44:
                        prevControl = m_Multi_Screen36;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        break;

                    case ConfigWizardSteps.Multi_Screen45:
                        // Multi_Screen45 needs two reads to reach Multi_Screen36, by way of
                        // Multi_Screen44.
                        prevControl = m_Multi_Screen44;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen44;
                        break;

                    case ConfigWizardSteps.Multi_Screen46:
                        prevControl = m_Multi_Screen36;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        break;

                    case ConfigWizardSteps.Multi_Screen47:
                        prevControl = m_Multi_Screen46;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen46;
                        break;

                    case ConfigWizardSteps.Multi_Screen48:
                        prevControl = m_Multi_Screen47;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen47;
                        break;

                    case ConfigWizardSteps.Multi_Screen49:
                        prevControl = m_Multi_Screen48;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen48;
                        break;

                    case ConfigWizardSteps.Multi_Screen50:
                        // Multi_Screen47 is the parent of Multi_Screen48, 50 and 52, and itself
                        // returns through 46 to 36. Multi_Screen51 therefore reaches 47 by way of
                        // 50.
                        prevControl = m_Multi_Screen47;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen47;
                        break;

                    case ConfigWizardSteps.Multi_Screen51:
                        prevControl = m_Multi_Screen50;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen50;
                        break;

                    case ConfigWizardSteps.Multi_Screen52:
                        prevControl = m_Multi_Screen47;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen47;
                        break;

                    case ConfigWizardSteps.Multi_Screen53:
                        prevControl = m_Multi_Screen36;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        break;

                    //Disable Management Port
                    case ConfigWizardSteps.Multi_Screen54:
                        prevControl = m_Multi_Screen36;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen36;
                        break;

                    //Disable Management Port
                    case ConfigWizardSteps.Multi_Screen55:
                        // Multi_Screen55 needs two reads to reach Multi_Screen36, by way of
                        // Multi_Screen54.
                        prevControl = m_Multi_Screen54;
                        m_currentScreen = ConfigWizardSteps.Multi_Screen54;
                        break;

                    // Nothing lies before the first screen, so this case returns null and
                    // m_currentScreen stays Start_Screen1. A caller has to handle the null rather
                    // than show it as a control.
                    case ConfigWizardSteps.Start_Screen1:
                        prevControl = null;
                        break;

                    default:
                        // Any step without its own case ends up here, including any added to the
                        // step list later. It returns null and m_currentScreen keeps its value, so
                        // a new screen needs a case here before this property can step back from
                        // it.
                        prevControl = null;
                        break;

                }
                // By this point m_currentScreen has already been moved to match the returned
                // control, so the stored step and the control the caller shows agree.
                return prevControl;
            }
        }
    }
}
