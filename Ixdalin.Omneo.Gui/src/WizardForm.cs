using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// The dialog that runs a wizard: shows its current page with Back, Next and Cancel. Each
    /// click asks the wizard once for the page to show; when Next yields no page the dialog closes
    /// with OK if the wizard succeeded, else with Cancel.
    /// </summary>
    public class WizardForm : Form
    {
        private readonly IWizard m_wizard;
        private readonly Panel m_page = new Panel();
        private readonly Button m_back = new Button();
        private readonly Button m_next = new Button();
        private readonly Button m_cancel = new Button();

        /// <summary>
        /// Creates the dialog on the wizard's first page.
        /// </summary>
        /// <param name="owner">Form the dialog belongs to.</param>
        /// <param name="wizard">The wizard to run.</param>
        public WizardForm(Form owner, IWizard wizard)
        {
            m_wizard = wizard;

            this.Owner = owner;
            this.Text = wizard.DialogText;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(560, 420);

            m_page.SetBounds(0, 0, 560, 375);
            m_back.Text = "< Back";
            m_back.SetBounds(311, 385, 75, 23);
            m_back.Click += this.OnBackClicked;
            m_next.Text = "Next >";
            m_next.SetBounds(392, 385, 75, 23);
            m_next.Click += this.OnNextClicked;
            m_cancel.Text = "Cancel";
            m_cancel.SetBounds(473, 385, 75, 23);
            m_cancel.DialogResult = DialogResult.Cancel;

            this.CancelButton = m_cancel;
            this.Controls.Add(m_page);
            this.Controls.Add(m_back);
            this.Controls.Add(m_next);
            this.Controls.Add(m_cancel);

            this.ShowPage(wizard.Start);
        }

        /// <summary>
        /// The pages belong to the wizard, which disposes them: they leave the dialog before it is
        /// disposed.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_page.Controls.Clear();
            base.OnFormClosed(e);
        }

        private void OnBackClicked(object sender, EventArgs e)
        {
            IWizardControl previous = m_wizard.PreviousControl;
            if (previous != null)
            {
                this.ShowPage(previous);
            }
        }

        private void OnNextClicked(object sender, EventArgs e)
        {
            IWizardControl next = m_wizard.NextControl;
            if (next != null)
            {
                this.ShowPage(next);
            }
            else
            {
                this.DialogResult = m_wizard.Success ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Puts page in the dialog and sets the buttons from it.
        /// </summary>
        private void ShowPage(IWizardControl page)
        {
            Control control = (Control)page;
            if (!m_page.Controls.Contains(control))
            {
                m_page.Controls.Clear();
                control.Dock = DockStyle.Fill;
                m_page.Controls.Add(control);
            }

            WizardStartEndControl startEnd = page as WizardStartEndControl;
            bool endPage = startEnd != null && startEnd.IsEndPage;
            m_back.Enabled = page.BackEnabled;
            m_next.Enabled = page.NextEnabled;
            m_next.Text = endPage ? "Finish" : "Next >";
            m_cancel.Enabled = !endPage;
        }
    }
}
