/*
 * Builds a fixed banner with the tool icon at the left and the tool name filling the rest, and
 * forwards clicks on the icon as LogoClicked.
 */
namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Ixdalin.Omneo.MelriRia.Properties;

    /// <summary>
    /// The banner above the routing matrix: the tool logo and name. Clicking the logo raises
    /// LogoClicked (the main window shows the about box).
    /// </summary>
    public class IxdalinTopPanel : UserControl
    {
        private PictureBox pbLogo;
        private Label lblToolName;

        public event EventHandler LogoClicked;

        public IxdalinTopPanel()
        {
            this.pbLogo = new PictureBox();
            this.lblToolName = new Label();
            this.SuspendLayout();

            this.pbLogo.Dock = DockStyle.Left;
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new Size(64, 61);
            this.pbLogo.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbLogo.Cursor = Cursors.Hand;
            // A missing icon leaves the picture box empty instead of being converted with
            // ToBitmap.
            Icon toolIcon = Resources.MelriRia;
            this.pbLogo.Image = toolIcon != null ? toolIcon.ToBitmap() : null;
            this.pbLogo.Click += new EventHandler(this.pbLogo_Click);

            this.lblToolName.Dock = DockStyle.Fill;
            this.lblToolName.Name = "lblToolName";
            this.lblToolName.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblToolName.TextAlign = ContentAlignment.MiddleLeft;
            this.lblToolName.Text = Resources.ToolName;

            // The filling label is added before the left-docked logo, so the logo takes its edge
            // first and the label gets the remaining width.
            this.Controls.Add(this.lblToolName);
            this.Controls.Add(this.pbLogo);
            this.Name = "IxdalinTopPanel";
            this.Size = new Size(719, 70);
            this.ResumeLayout(false);
        }

        private void pbLogo_Click(object sender, EventArgs e)
        {
            // With no subscriber a click does nothing; otherwise the original event args are
            // passed on with the panel as sender.
            if (LogoClicked != null)
            {
                LogoClicked(this, e);
            }
        }
    }
}
