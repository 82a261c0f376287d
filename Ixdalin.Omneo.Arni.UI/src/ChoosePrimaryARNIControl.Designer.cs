namespace Ixdalin.Omneo.Arni.UI
{
    partial class ChoosePrimaryARNIControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoosePrimaryARNIControl));
            this.m_lbText = new System.Windows.Forms.Label();
            this.m_lbText2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_lbPrimaryARNIs = new System.Windows.Forms.ListBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lbText
            // 
            resources.ApplyResources(this.m_lbText, "m_lbText");
            this.m_lbText.Name = "m_lbText";
            // 
            // m_lbText2
            // 
            resources.ApplyResources(this.m_lbText2, "m_lbText2");
            this.m_lbText2.Name = "m_lbText2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_lbPrimaryARNIs);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_lbPrimaryARNIs
            // 
            resources.ApplyResources(this.m_lbPrimaryARNIs, "m_lbPrimaryARNIs");
            this.m_lbPrimaryARNIs.FormattingEnabled = true;
            this.m_lbPrimaryARNIs.Name = "m_lbPrimaryARNIs";
            // 
            // ChoosePrimaryARNIControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_lbText2);
            this.Controls.Add(this.m_lbText);
            this.Name = "ChoosePrimaryARNIControl";
            this.Controls.SetChildIndex(this.m_lbText, 0);
            this.Controls.SetChildIndex(this.m_lbText2, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label m_lbText;
        private System.Windows.Forms.Label m_lbText2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox m_lbPrimaryARNIs;
    }
}
