using Ixdalin.Omneo.Gui.Wizard;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    partial class RedundantControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedundantControl));
            this.label1 = new System.Windows.Forms.Label();
            this.m_rbYes = new System.Windows.Forms.RadioButton();
            this.m_rbNo = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_rbYes
            // 
            resources.ApplyResources(this.m_rbYes, "m_rbYes");
            this.m_rbYes.Checked = true;
            this.m_rbYes.Name = "m_rbYes";
            this.m_rbYes.TabStop = true;
            this.m_rbYes.UseVisualStyleBackColor = true;
            // 
            // m_rbNo
            // 
            resources.ApplyResources(this.m_rbNo, "m_rbNo");
            this.m_rbNo.Name = "m_rbNo";
            this.m_rbNo.UseVisualStyleBackColor = true;
            // 
            // RedundantControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_rbNo);
            this.Controls.Add(this.m_rbYes);
            this.Controls.Add(this.label1);
            this.Name = "RedundantControl";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.m_rbYes, 0);
            this.Controls.SetChildIndex(this.m_rbNo, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton m_rbYes;
        private System.Windows.Forms.RadioButton m_rbNo;
    }
}
