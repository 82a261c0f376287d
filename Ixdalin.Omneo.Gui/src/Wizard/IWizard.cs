namespace Ixdalin.Omneo.Gui.Wizard
{
    /// <summary>
    /// The steps of a wizard shown by WizardForm. The form asks for the next or previous page
    /// once per button click; a null next page ends the wizard.
    /// </summary>
    public interface IWizard
    {
        /// <summary>
        /// Gets the title of the wizard dialog.
        /// </summary>
        string DialogText { get; }

        /// <summary>
        /// Gets the first page.
        /// </summary>
        IWizardControl Start { get; }

        /// <summary>
        /// Gets the page for the Back button (null stays on the current page).
        /// </summary>
        IWizardControl PreviousControl { get; }

        /// <summary>
        /// Gets the page for the Next button (null ends the wizard).
        /// </summary>
        IWizardControl NextControl { get; }

        /// <summary>
        /// Gets a value indicating whether the wizard reached its goal.
        /// </summary>
        bool Success { get; }
    }
}
