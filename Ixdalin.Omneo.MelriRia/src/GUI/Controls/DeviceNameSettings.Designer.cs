namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    partial class DeviceNameSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceNameSettings));
            this.imgEditIcon = new System.Windows.Forms.PictureBox();
            this.txtbDeviceName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgEditIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // imgEditIcon
            // 
            this.imgEditIcon.Image = global::Ixdalin.Omneo.MelriRia.Properties.Resources.edit;
            this.imgEditIcon.InitialImage = ((System.Drawing.Image)(resources.GetObject("imgEditIcon.InitialImage")));
            this.imgEditIcon.Location = new System.Drawing.Point(323, 3);
            this.imgEditIcon.Name = "imgEditIcon";
            this.imgEditIcon.Size = new System.Drawing.Size(18, 18);
            this.imgEditIcon.TabIndex = 9;
            this.imgEditIcon.TabStop = false;
            this.imgEditIcon.Visible = false;
            // 
            // txtbDeviceName
            // 
            this.txtbDeviceName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbDeviceName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtbDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtbDeviceName.Location = new System.Drawing.Point(3, 3);
            this.txtbDeviceName.Name = "txtbDeviceName";
            this.txtbDeviceName.Size = new System.Drawing.Size(339, 19);
            this.txtbDeviceName.TabIndex = 8;
            this.txtbDeviceName.WordWrap = false;
            this.txtbDeviceName.TextChanged += new System.EventHandler(this.txtbDeviceName_TextChanged);
            this.txtbDeviceName.Enter += new System.EventHandler(this.txtbDeviceName_Enter);
            this.txtbDeviceName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtbDeviceName_KeyPress);
            this.txtbDeviceName.Leave += new System.EventHandler(this.txtbDeviceName_Leave);
            this.txtbDeviceName.MouseLeave += new System.EventHandler(this.txtbDeviceName_MouseLeave);
            this.txtbDeviceName.MouseHover += new System.EventHandler(this.txtbDeviceName_MouseHover);
            // 
            // DeviceNameSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imgEditIcon);
            this.Controls.Add(this.txtbDeviceName);
            this.Name = "DeviceNameSettings";
            this.Size = new System.Drawing.Size(349, 27);
            ((System.ComponentModel.ISupportInitialize)(this.imgEditIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox imgEditIcon;
        private System.Windows.Forms.TextBox txtbDeviceName;
    }
}
