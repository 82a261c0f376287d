namespace Ixdalin.Omneo.Arni.UI
{
    partial class ProvideArniAddressControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProvideArniAddressControl));
            this.m_tbTextbox = new System.Windows.Forms.RichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_tbIPaddress = new System.Windows.Forms.TextBox();
            this.m_tbText2 = new System.Windows.Forms.RichTextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tbTextbox
            // 
            resources.ApplyResources(this.m_tbTextbox, "m_tbTextbox");
            this.m_tbTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_tbTextbox.Name = "m_tbTextbox";
            this.m_tbTextbox.ReadOnly = true;
            this.m_tbTextbox.TabStop = false;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnProvideAddressButtonClicked);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_tbIPaddress);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_tbIPaddress
            // 
            resources.ApplyResources(this.m_tbIPaddress, "m_tbIPaddress");
            this.m_tbIPaddress.Name = "m_tbIPaddress";
            this.m_tbIPaddress.ReadOnly = true;
            // 
            // m_tbText2
            // 
            resources.ApplyResources(this.m_tbText2, "m_tbText2");
            this.m_tbText2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_tbText2.Name = "m_tbText2";
            this.m_tbText2.ReadOnly = true;
            this.m_tbText2.TabStop = false;
            // 
            // ProvideArniAddressControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tbText2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.m_tbTextbox);
            this.Name = "ProvideArniAddressControl";
            this.Controls.SetChildIndex(this.m_tbTextbox, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.m_tbText2, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RichTextBox m_tbTextbox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox m_tbIPaddress;
        private System.Windows.Forms.RichTextBox m_tbText2;
    }
}
