using Ixdalin.Omneo.MelriRia.GUI.Controls;
using System.Drawing;
using System.Windows.Forms;
namespace Ixdalin.Omneo.MelriRia.GUI.Dialogs
{
    partial class ConfirmMulticastDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckbRememberChoice = new System.Windows.Forms.CheckBox();
            this.btnOkeClose = new System.Windows.Forms.Button();
            this.lblMulticastWarning = new System.Windows.Forms.Label();
            this.lblDialogDescription = new System.Windows.Forms.Label();
            this.bntCancel = new System.Windows.Forms.Button();
            this.unicastMulticastSelection1 = new UnicastMulticastSelection();
            this.SuspendLayout();
            // 
            // ckbRememberChoice
            // 
            this.ckbRememberChoice.AutoSize = true;
            this.ckbRememberChoice.BackColor = System.Drawing.Color.Transparent;
            this.ckbRememberChoice.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckbRememberChoice.Location = new System.Drawing.Point(91, 278);
            this.ckbRememberChoice.Name = "ckbRememberChoice";
            this.ckbRememberChoice.Size = new System.Drawing.Size(163, 21);
            this.ckbRememberChoice.TabIndex = 1;
            this.ckbRememberChoice.Text = "Remember my choice";
            this.ckbRememberChoice.UseVisualStyleBackColor = false;
            // 
            // btnOkeClose
            // 
            this.btnOkeClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOkeClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOkeClose.Location = new System.Drawing.Point(276, 271);
            this.btnOkeClose.Name = "btnOkeClose";
            this.btnOkeClose.Size = new System.Drawing.Size(100, 33);
            this.btnOkeClose.TabIndex = 2;
            this.btnOkeClose.Text = "OK";
            this.btnOkeClose.UseVisualStyleBackColor = true;
            this.btnOkeClose.Click += new System.EventHandler(this.btnOkeClose_Click);
            // 
            // lblMulticastWarning
            // 
            this.lblMulticastWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMulticastWarning.ForeColor = System.Drawing.Color.Red;
            this.lblMulticastWarning.Location = new System.Drawing.Point(18, 243);
            this.lblMulticastWarning.Name = "lblMulticastWarning";
            this.lblMulticastWarning.Size = new System.Drawing.Size(429, 25);
            this.lblMulticastWarning.TabIndex = 12;
            this.lblMulticastWarning.Text = "Audio will be shortly interrupted on existing links when switching over!";
            // 
            // lblDialogDescription
            // 
            this.lblDialogDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDialogDescription.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblDialogDescription.Location = new System.Drawing.Point(18, 18);
            this.lblDialogDescription.Name = "lblDialogDescription";
            this.lblDialogDescription.Size = new System.Drawing.Size(460, 76);
            this.lblDialogDescription.TabIndex = 13;
            this.lblDialogDescription.Text = "Adding this crosspoint means the configured channel link limit is reached (see ap" +
                "plication settings for details). \r\n\r\nPlease select what MelriRia must do:";
            // 
            // bntCancel
            // 
            this.bntCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bntCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bntCancel.Location = new System.Drawing.Point(382, 271);
            this.bntCancel.Name = "bntCancel";
            this.bntCancel.Size = new System.Drawing.Size(100, 33);
            this.bntCancel.TabIndex = 14;
            this.bntCancel.Text = "Cancel";
            this.bntCancel.UseVisualStyleBackColor = true;
            // 
            // unicastMulticastSelection1
            // 
            this.unicastMulticastSelection1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.unicastMulticastSelection1.Location = new System.Drawing.Point(7, 89);
            this.unicastMulticastSelection1.Name = "unicastMulticastSelection1";
            this.unicastMulticastSelection1.Size = new System.Drawing.Size(505, 169);
            this.unicastMulticastSelection1.TabIndex = 0;
            // 
            // ConfirmMulticastDialog
            // 
            this.AcceptButton = this.btnOkeClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.bntCancel;
            this.ClientSize = new System.Drawing.Size(524, 316);
            this.Controls.Add(this.bntCancel);
            this.Controls.Add(this.lblDialogDescription);
            this.Controls.Add(this.lblMulticastWarning);
            this.Controls.Add(this.btnOkeClose);
            this.Controls.Add(this.ckbRememberChoice);
            this.Controls.Add(this.unicastMulticastSelection1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(540, 330);
            this.Name = "ConfirmMulticastDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configured channel link limit reached";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CheckBox ckbRememberChoice;
        private Button btnOkeClose;
        private Label lblMulticastWarning;
        private Label lblDialogDescription;
        private Button bntCancel;
        private UnicastMulticastSelection unicastMulticastSelection1;
    }
}
