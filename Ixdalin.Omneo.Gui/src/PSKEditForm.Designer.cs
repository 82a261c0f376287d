namespace Ixdalin.Omneo.Gui
{
    partial class PSKEditForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Properties

        /// <summary>
        /// PSK Identity Property
        /// </summary>
        public string Identity { get { return m_tbName.Text; } }

        /// <summary>
        /// PSK Passphrase Property
        /// </summary>
        public string Passphrase { get { return m_tbPassword.Text; } }
        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSKEditForm));
            this.m_tbName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.m_tbPassword = new System.Windows.Forms.TextBox();
            this.lblPW = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_tbConfirmPW = new System.Windows.Forms.TextBox();
            this.lblConfirmPW = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_tbName
            // 
            resources.ApplyResources(this.m_tbName, "m_tbName");
            this.m_tbName.Name = "m_tbName";
            this.m_tbName.TextChanged += new System.EventHandler(this.EnableDisableOK);
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // m_tbPassword
            // 
            resources.ApplyResources(this.m_tbPassword, "m_tbPassword");
            this.m_tbPassword.Name = "m_tbPassword";
            this.m_tbPassword.UseSystemPasswordChar = true;
            this.m_tbPassword.TextChanged += new System.EventHandler(this.EnableDisableOK);
            // 
            // lblPW
            // 
            resources.ApplyResources(this.lblPW, "lblPW");
            this.lblPW.Name = "lblPW";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_tbConfirmPW
            // 
            resources.ApplyResources(this.m_tbConfirmPW, "m_tbConfirmPW");
            this.m_tbConfirmPW.Name = "m_tbConfirmPW";
            this.m_tbConfirmPW.UseSystemPasswordChar = true;
            this.m_tbConfirmPW.TextChanged += new System.EventHandler(this.EnableDisableOK);
            // 
            // lblConfirmPW
            // 
            resources.ApplyResources(this.lblConfirmPW, "lblConfirmPW");
            this.lblConfirmPW.Name = "lblConfirmPW";
            // 
            // PSKEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_tbConfirmPW);
            this.Controls.Add(this.lblConfirmPW);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_tbPassword);
            this.Controls.Add(this.lblPW);
            this.Controls.Add(this.m_tbName);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PSKEditForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox m_tbName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox m_tbPassword;
        private System.Windows.Forms.Label lblPW;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.TextBox m_tbConfirmPW;
        private System.Windows.Forms.Label lblConfirmPW;
    }
}
