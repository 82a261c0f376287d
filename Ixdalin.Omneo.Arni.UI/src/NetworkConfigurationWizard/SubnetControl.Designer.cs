using Ixdalin.Omneo.Gui.Wizard;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    partial class SubnetControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubnetControl));
            this.label1 = new System.Windows.Forms.Label();
            this.m_rbSingle = new System.Windows.Forms.RadioButton();
            this.m_rbMultiple = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_rbSingle
            // 
            resources.ApplyResources(this.m_rbSingle, "m_rbSingle");
            this.m_rbSingle.Checked = true;
            this.m_rbSingle.Name = "m_rbSingle";
            this.m_rbSingle.TabStop = true;
            this.m_rbSingle.UseVisualStyleBackColor = true;
            // 
            // m_rbMultiple
            // 
            resources.ApplyResources(this.m_rbMultiple, "m_rbMultiple");
            this.m_rbMultiple.Name = "m_rbMultiple";
            this.m_rbMultiple.UseVisualStyleBackColor = true;
            // 
            // SubnetControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_rbMultiple);
            this.Controls.Add(this.m_rbSingle);
            this.Controls.Add(this.label1);
            this.Name = "SubnetControl";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.m_rbSingle, 0);
            this.Controls.SetChildIndex(this.m_rbMultiple, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton m_rbSingle;
        private System.Windows.Forms.RadioButton m_rbMultiple;
    }
}
