using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Gui.Wizard
{
    /// <summary>
    /// The welcome page (first) or the final page of a wizard. There is no way back from either;
    /// on the final page Next finishes the wizard.
    /// </summary>
    public class WizardStartEndControl : BasicWizardControl
    {
        /// <summary>
        /// Creates the page.
        /// </summary>
        /// <param name="header">Title of the page.</param>
        /// <param name="text">Text of the page.</param>
        /// <param name="isEndPage">False for the welcome page, true for the final page.</param>
        public WizardStartEndControl(string header, string text, bool isEndPage)
            : base(header, string.Empty)
        {
            this.IsEndPage = isEndPage;

            Label label = new Label();
            label.Text = text;
            label.SetBounds(20, HEADER_HEIGHT + 12, this.Width - 40, this.Height - HEADER_HEIGHT - 24);
            label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(label);
        }

        /// <summary>
        /// Gets a value indicating whether this is the final page.
        /// </summary>
        public bool IsEndPage { get; private set; }

        public override bool BackEnabled
        {
            get { return false; }
        }
    }
}
