namespace Ixdalin.Omneo.Gui.Wizard
{
    /// <summary>
    /// A page of a wizard; WizardForm shows it and sets its buttons from it.
    /// </summary>
    public interface IWizardControl
    {
        /// <summary>
        /// Gets a value indicating whether Next may be pressed on this page.
        /// </summary>
        bool NextEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether Back may be pressed on this page.
        /// </summary>
        bool BackEnabled { get; }
    }
}
