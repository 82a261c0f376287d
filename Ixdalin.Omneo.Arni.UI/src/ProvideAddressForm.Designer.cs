namespace Ixdalin.Omneo.Arni.UI
{
    partial class ProvideAddressForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProvideAddressForm));
            this.label1 = new System.Windows.Forms.Label();
            this.m_tbPrimaryDevice = new System.Windows.Forms.TextBox();
            this.m_tbSecDevice = new System.Windows.Forms.TextBox();
            this.m_lbSecDevice = new System.Windows.Forms.Label();
            this.m_tbSharedIP = new System.Windows.Forms.TextBox();
            this.m_lbSharedIP = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_tbDnsSubdomain = new System.Windows.Forms.TextBox();
            this.m_lbRootdomain = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_tbPrimaryDevice
            // 
            resources.ApplyResources(this.m_tbPrimaryDevice, "m_tbPrimaryDevice");
            this.m_tbPrimaryDevice.Name = "m_tbPrimaryDevice";
            // 
            // m_tbSecDevice
            // 
            resources.ApplyResources(this.m_tbSecDevice, "m_tbSecDevice");
            this.m_tbSecDevice.Name = "m_tbSecDevice";
            // 
            // m_lbSecDevice
            // 
            resources.ApplyResources(this.m_lbSecDevice, "m_lbSecDevice");
            this.m_lbSecDevice.Name = "m_lbSecDevice";
            // 
            // m_tbSharedIP
            // 
            resources.ApplyResources(this.m_tbSharedIP, "m_tbSharedIP");
            this.m_tbSharedIP.Name = "m_tbSharedIP";
            // 
            // m_lbSharedIP
            // 
            resources.ApplyResources(this.m_lbSharedIP, "m_lbSharedIP");
            this.m_lbSharedIP.Name = "m_lbSharedIP";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.OnOKButtonClicked);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_tbDnsSubdomain
            // 
            resources.ApplyResources(this.m_tbDnsSubdomain, "m_tbDnsSubdomain");
            this.m_tbDnsSubdomain.Name = "m_tbDnsSubdomain";
            // 
            // m_lbRootdomain
            // 
            resources.ApplyResources(this.m_lbRootdomain, "m_lbRootdomain");
            this.m_lbRootdomain.Name = "m_lbRootdomain";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // ProvideAddressForm
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_tbDnsSubdomain);
            this.Controls.Add(this.m_lbRootdomain);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_tbSharedIP);
            this.Controls.Add(this.m_lbSharedIP);
            this.Controls.Add(this.m_tbSecDevice);
            this.Controls.Add(this.m_lbSecDevice);
            this.Controls.Add(this.m_tbPrimaryDevice);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProvideAddressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_tbPrimaryDevice;
        private System.Windows.Forms.TextBox m_tbSecDevice;
        private System.Windows.Forms.Label m_lbSecDevice;
        private System.Windows.Forms.TextBox m_tbSharedIP;
        private System.Windows.Forms.Label m_lbSharedIP;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.TextBox m_tbDnsSubdomain;
        private System.Windows.Forms.Label m_lbRootdomain;
        private System.Windows.Forms.Label label5;
    }
}
