/*
 * Builds a fixed-size dialog whose texts are read at construction from the running application's
 * product name and version and from the brand's short company name. The icon and picture are set
 * afterwards through SetIcon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// Shows the name, version and company of the running program.
    /// </summary>
    public class AboutWindow : Form
    {
        private PictureBox picture;
        private Label product;
        private Label version;
        private Label company;
        private Button ok;

        public AboutWindow()
        {
            InitializeComponent();
            this.Text = "About " + Application.ProductName;
            this.product.Text = Application.ProductName;
            this.version.Text = "Version " + Application.ProductVersion;
            this.company.Text = BrandInfo.getInstance().CompanyShort;
        }

        /// <summary>
        /// Sets the icon of the window and the picture beside the texts.
        /// </summary>
        public void SetIcon(Icon icon)
        {
            this.Icon = icon;
            this.picture.Image = icon.ToBitmap();
        }

        /// <summary>
        /// The single OK button is both the accept and the cancel button, so Enter, Escape and a
        /// click all close the dialog with DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.picture = new PictureBox();
            this.product = new Label();
            this.version = new Label();
            this.company = new Label();
            this.ok = new Button();
            this.SuspendLayout();
            // 
            // picture
            // 
            this.picture.Location = new Point(12, 12);
            this.picture.Name = "picture";
            this.picture.Size = new Size(48, 48);
            this.picture.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // product
            // 
            this.product.Location = new Point(72, 12);
            this.product.Name = "product";
            this.product.Size = new Size(280, 20);
            // 
            // version
            // 
            this.version.Location = new Point(72, 36);
            this.version.Name = "version";
            this.version.Size = new Size(280, 20);
            // 
            // company
            // 
            this.company.Location = new Point(72, 60);
            this.company.Name = "company";
            this.company.Size = new Size(280, 20);
            // 
            // ok
            // 
            this.ok.DialogResult = DialogResult.OK;
            this.ok.Location = new Point(277, 92);
            this.ok.Name = "ok";
            this.ok.Size = new Size(75, 23);
            this.ok.Text = "OK";
            // 
            // AboutWindow
            // 
            this.AcceptButton = this.ok;
            this.CancelButton = this.ok;
            this.ClientSize = new Size(364, 127);
            this.Controls.Add(this.picture);
            this.Controls.Add(this.product);
            this.Controls.Add(this.version);
            this.Controls.Add(this.company);
            this.Controls.Add(this.ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
