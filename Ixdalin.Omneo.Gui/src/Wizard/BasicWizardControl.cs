using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Gui.Wizard
{
    /// <summary>
    /// A wizard page with a header and a step text at its top; derived pages add their controls
    /// below.
    /// </summary>
    public class BasicWizardControl : UserControl, IWizardControl
    {
        /// <summary>
        /// Height of the header strip: the header line, then up to three lines of step text (higher for a
        /// header of more lines).
        /// </summary>
        protected const int HEADER_HEIGHT = 75;

        private const int HEADER_LINE_HEIGHT = 28;

        private readonly Label m_header = new Label();
        private readonly Label m_stepText = new Label();

        /// <summary>
        /// Creates a page without header texts.
        /// </summary>
        public BasicWizardControl()
        {
            m_header.Font = new Font(this.Font, FontStyle.Bold);
            m_header.BackColor = Color.White;
            m_header.SetBounds(0, 0, this.Width, HEADER_LINE_HEIGHT);
            m_header.Padding = new Padding(8, 6, 0, 0);
            m_header.Dock = DockStyle.Top;
            m_stepText.BackColor = Color.White;
            m_stepText.SetBounds(0, HEADER_LINE_HEIGHT, this.Width, HEADER_HEIGHT - HEADER_LINE_HEIGHT);
            m_stepText.Padding = new Padding(20, 2, 0, 0);
            m_stepText.Dock = DockStyle.Top;
            // Docked controls are laid out from the last added, so the step text is added first to sit below the header.
            this.Controls.Add(m_stepText);
            this.Controls.Add(m_header);
        }

        /// <summary>
        /// Creates a page with a header and a step text.
        /// </summary>
        public BasicWizardControl(string header, string stepText)
            : this()
        {
            m_header.Text = header;
            m_stepText.Text = stepText;
            // A header of more than one line makes the strip higher; OnControlAdded moves the page's controls down as much.
            m_header.Height = Math.Max(HEADER_LINE_HEIGHT, m_header.PreferredHeight);
        }

        /// <summary>
        /// Moves a control of the page down by what the header is higher than one line (nothing while the
        /// header and step text are added).
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            e.Control.Top += m_header.Height - HEADER_LINE_HEIGHT;
            base.OnControlAdded(e);
        }

        /// <summary>
        /// Gets a value indicating whether Next may be pressed.
        /// </summary>
        public virtual bool NextEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether Back may be pressed.
        /// </summary>
        public virtual bool BackEnabled
        {
            get { return true; }
        }
    }
}
