using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Gui.Wizard
{
    /// <summary>
    /// A wizard page that shows a text. Line breaks written as &lt;br/&gt; start a new line; other
    /// markup tags of the text are not shown.
    /// </summary>
    public class WizardTextControl : BasicWizardControl
    {
        /// <summary>
        /// Creates the page.
        /// </summary>
        public WizardTextControl(string header, string stepText, string text)
            : base(header, stepText)
        {
            Label label = new Label();
            label.Text = Regex.Replace(Regex.Replace(text ?? string.Empty, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", string.Empty);
            label.SetBounds(20, HEADER_HEIGHT + 12, this.Width - 40, this.Height - HEADER_HEIGHT - 24);
            label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(label);
        }
    }
}
