namespace Ixdalin.Omneo.Arni.UI.Dialogs
{
    /// <summary>
    /// Asks for the IP address of the ARNI that is reset to its factory default.
    /// </summary>
    public class ResetArniForm : RestoreNetworkForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResetArniForm"/> class.
        /// </summary>
        public ResetArniForm()
            : base("Enter the IP address of the ARNI to reset to its factory default settings.", "Reset ARNI to default")
        {
        }
    }
}
