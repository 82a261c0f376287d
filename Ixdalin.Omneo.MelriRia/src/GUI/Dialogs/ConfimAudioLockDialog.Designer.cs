namespace Ixdalin.Omneo.MelriRia.GUI.Dialogs
{
    partial class ConfimAudioLockDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label alDialogDescription;
        private System.Windows.Forms.Button btnOkeClose;
        private System.Windows.Forms.CheckBox ckbRememberChoice;
        private System.Windows.Forms.Label lblMoreInfo;
        private System.Windows.Forms.Label lblDetailedExplanation;
        private System.Windows.Forms.PictureBox presetLockIcon;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfimAudioLockDialog));
            this.alDialogDescription = new System.Windows.Forms.Label();
            this.btnOkeClose = new System.Windows.Forms.Button();
            this.ckbRememberChoice = new System.Windows.Forms.CheckBox();
            this.lblMoreInfo = new System.Windows.Forms.Label();
            this.lblDetailedExplanation = new System.Windows.Forms.Label();
            this.presetLockIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.presetLockIcon)).BeginInit();
            this.SuspendLayout();
            //
            // alDialogDescription
            //
            this.alDialogDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.alDialogDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alDialogDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.alDialogDescription.Location = new System.Drawing.Point(71, 9);
            this.alDialogDescription.Margin = new System.Windows.Forms.Padding(3);
            this.alDialogDescription.Name = "alDialogDescription";
            this.alDialogDescription.Size = new System.Drawing.Size(451, 19);
            this.alDialogDescription.TabIndex = 14;
            this.alDialogDescription.Text = "Ensure there are no other controllers active on the network. ";
            //
            // btnOkeClose
            //
            this.btnOkeClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOkeClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOkeClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOkeClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOkeClose.Location = new System.Drawing.Point(220, 40);
            this.btnOkeClose.Name = "btnOkeClose";
            this.btnOkeClose.Size = new System.Drawing.Size(100, 33);
            this.btnOkeClose.TabIndex = 16;
            this.btnOkeClose.Text = "OK";
            this.btnOkeClose.UseVisualStyleBackColor = true;
            this.btnOkeClose.Click += new System.EventHandler(this.btnOkeClose_Click);
            //
            // ckbRememberChoice
            //
            this.ckbRememberChoice.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ckbRememberChoice.AutoSize = true;
            this.ckbRememberChoice.BackColor = System.Drawing.Color.Transparent;
            this.ckbRememberChoice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckbRememberChoice.Location = new System.Drawing.Point(87, 50);
            this.ckbRememberChoice.Name = "ckbRememberChoice";
            this.ckbRememberChoice.Size = new System.Drawing.Size(115, 17);
            this.ckbRememberChoice.TabIndex = 15;
            this.ckbRememberChoice.Text = "Do not show again";
            this.ckbRememberChoice.UseVisualStyleBackColor = false;
            this.ckbRememberChoice.CheckedChanged += new System.EventHandler(this.ckbRememberChoice_CheckedChanged);
            //
            // lblMoreInfo
            //
            this.lblMoreInfo.AutoSize = true;
            this.lblMoreInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline);
            this.lblMoreInfo.ForeColor = System.Drawing.Color.Blue;
            this.lblMoreInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMoreInfo.Location = new System.Drawing.Point(459, 9);
            this.lblMoreInfo.Name = "lblMoreInfo";
            this.lblMoreInfo.Size = new System.Drawing.Size(48, 16);
            this.lblMoreInfo.TabIndex = 25;
            this.lblMoreInfo.Text = "More...";
            this.lblMoreInfo.Click += new System.EventHandler(this.lblMoreInfo_Click);
            //
            // lblDetailedExplanation
            //
            this.lblDetailedExplanation.Enabled = false;
            this.lblDetailedExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDetailedExplanation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDetailedExplanation.Location = new System.Drawing.Point(72, 31);
            this.lblDetailedExplanation.Name = "lblDetailedExplanation";
            this.lblDetailedExplanation.Size = new System.Drawing.Size(452, 60);
            this.lblDetailedExplanation.TabIndex = 26;
            this.lblDetailedExplanation.Text = resources.GetString("lblDetailedExplanation.Text");
            this.lblDetailedExplanation.Visible = false;
            //
            // presetLockIcon
            //
            this.presetLockIcon.Location = new System.Drawing.Point(21, 21);
            this.presetLockIcon.Name = "presetLockIcon";
            this.presetLockIcon.Size = new System.Drawing.Size(54, 58);
            this.presetLockIcon.TabIndex = 27;
            this.presetLockIcon.TabStop = false;
            this.presetLockIcon.Image = audioPresetsLockeIcon.ToBitmap();
            //
            // ConfimAudioLockDialog
            //
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(534, 72);
            this.Controls.Add(this.presetLockIcon);
            this.Controls.Add(this.ckbRememberChoice);
            this.Controls.Add(this.btnOkeClose);
            this.Controls.Add(this.lblDetailedExplanation);
            this.Controls.Add(this.lblMoreInfo);
            this.Controls.Add(this.alDialogDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(550, 110);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(550, 110);
            this.Name = "ConfimAudioLockDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enabling Audio Routing Lock";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.presetLockIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
