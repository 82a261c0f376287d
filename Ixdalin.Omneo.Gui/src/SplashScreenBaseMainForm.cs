using System;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// Base of the main forms started by SplashScreen.RunSplashScreenApplication: the splash screen
    /// calls InitializeForm and shows the texts of ProgressMessageEvent meanwhile.
    /// </summary>
    public class SplashScreenBaseMainForm : Form
    {
        /// <summary>
        /// Raised with a status text for the splash screen during InitializeForm.
        /// </summary>
        public virtual event EventHandler<ProgressMessageEventArgs> ProgressMessageEvent;

        /// <summary>
        /// Does the start-up work of the form while the splash screen shows.
        /// </summary>
        /// <returns>True to run the form, false to end the application without showing it.</returns>
        public virtual bool InitializeForm()
        {
            return true;
        }
    }
}
