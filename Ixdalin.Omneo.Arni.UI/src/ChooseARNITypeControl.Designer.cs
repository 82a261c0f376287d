namespace Ixdalin.Omneo.Arni.UI
{
    partial class ChooseARNITypeControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseARNITypeControl));
            this.label1 = new System.Windows.Forms.Label();
            this.m_rbPrimRed = new System.Windows.Forms.RadioButton();
            this.m_rbPrimNotRed = new System.Windows.Forms.RadioButton();
            this.m_rbSecEnterprise = new System.Windows.Forms.RadioButton();
            this.m_rbSecStandard = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_rbPrimRed
            // 
            resources.ApplyResources(this.m_rbPrimRed, "m_rbPrimRed");
            this.m_rbPrimRed.Name = "m_rbPrimRed";
            this.m_rbPrimRed.TabStop = true;
            this.m_rbPrimRed.UseVisualStyleBackColor = true;
            // 
            // m_rbPrimNotRed
            // 
            resources.ApplyResources(this.m_rbPrimNotRed, "m_rbPrimNotRed");
            this.m_rbPrimNotRed.Name = "m_rbPrimNotRed";
            this.m_rbPrimNotRed.TabStop = true;
            this.m_rbPrimNotRed.UseVisualStyleBackColor = true;
            // 
            // m_rbSecEnterprise
            // 
            resources.ApplyResources(this.m_rbSecEnterprise, "m_rbSecEnterprise");
            this.m_rbSecEnterprise.Name = "m_rbSecEnterprise";
            this.m_rbSecEnterprise.TabStop = true;
            this.m_rbSecEnterprise.UseVisualStyleBackColor = true;
            // 
            // m_rbSecStandard
            // 
            resources.ApplyResources(this.m_rbSecStandard, "m_rbSecStandard");
            this.m_rbSecStandard.Name = "m_rbSecStandard";
            this.m_rbSecStandard.TabStop = true;
            this.m_rbSecStandard.UseVisualStyleBackColor = true;
            // 
            // ChooseARNITypeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_rbSecStandard);
            this.Controls.Add(this.m_rbSecEnterprise);
            this.Controls.Add(this.m_rbPrimNotRed);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_rbPrimRed);
            this.Name = "ChooseARNITypeControl";
            this.Controls.SetChildIndex(this.m_rbPrimRed, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.m_rbPrimNotRed, 0);
            this.Controls.SetChildIndex(this.m_rbSecEnterprise, 0);
            this.Controls.SetChildIndex(this.m_rbSecStandard, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton m_rbPrimRed;
        private System.Windows.Forms.RadioButton m_rbPrimNotRed;
        private System.Windows.Forms.RadioButton m_rbSecEnterprise;
        private System.Windows.Forms.RadioButton m_rbSecStandard;
    }
}
