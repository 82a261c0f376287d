namespace Ixdalin.Omneo.Arni.UI.NetworkConfigurationWizard
{
    partial class NrSubnetsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NrSubnetsControl));
            this.label1 = new System.Windows.Forms.Label();
            this.m_cbNrSubnets = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_cbNrSubnets
            // 
            this.m_cbNrSubnets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbNrSubnets.FormattingEnabled = true;
            this.m_cbNrSubnets.Items.AddRange(new object[] {
            resources.GetString("m_cbNrSubnets.Items"),
            resources.GetString("m_cbNrSubnets.Items1"),
            resources.GetString("m_cbNrSubnets.Items2"),
            resources.GetString("m_cbNrSubnets.Items3"),
            resources.GetString("m_cbNrSubnets.Items4"),
            resources.GetString("m_cbNrSubnets.Items5"),
            resources.GetString("m_cbNrSubnets.Items6"),
            resources.GetString("m_cbNrSubnets.Items7"),
            resources.GetString("m_cbNrSubnets.Items8"),
            resources.GetString("m_cbNrSubnets.Items9"),
            resources.GetString("m_cbNrSubnets.Items10"),
            resources.GetString("m_cbNrSubnets.Items11"),
            resources.GetString("m_cbNrSubnets.Items12"),
            resources.GetString("m_cbNrSubnets.Items13"),
            resources.GetString("m_cbNrSubnets.Items14"),
            resources.GetString("m_cbNrSubnets.Items15"),
            resources.GetString("m_cbNrSubnets.Items16"),
            resources.GetString("m_cbNrSubnets.Items17"),
            resources.GetString("m_cbNrSubnets.Items18"),
            resources.GetString("m_cbNrSubnets.Items19"),
            resources.GetString("m_cbNrSubnets.Items20"),
            resources.GetString("m_cbNrSubnets.Items21"),
            resources.GetString("m_cbNrSubnets.Items22"),
            resources.GetString("m_cbNrSubnets.Items23"),
            resources.GetString("m_cbNrSubnets.Items24"),
            resources.GetString("m_cbNrSubnets.Items25"),
            resources.GetString("m_cbNrSubnets.Items26"),
            resources.GetString("m_cbNrSubnets.Items27"),
            resources.GetString("m_cbNrSubnets.Items28"),
            resources.GetString("m_cbNrSubnets.Items29"),
            resources.GetString("m_cbNrSubnets.Items30"),
            resources.GetString("m_cbNrSubnets.Items31"),
            resources.GetString("m_cbNrSubnets.Items32"),
            resources.GetString("m_cbNrSubnets.Items33"),
            resources.GetString("m_cbNrSubnets.Items34"),
            resources.GetString("m_cbNrSubnets.Items35"),
            resources.GetString("m_cbNrSubnets.Items36"),
            resources.GetString("m_cbNrSubnets.Items37"),
            resources.GetString("m_cbNrSubnets.Items38")});
            resources.ApplyResources(this.m_cbNrSubnets, "m_cbNrSubnets");
            this.m_cbNrSubnets.Name = "m_cbNrSubnets";
            // 
            // NrSubnetsControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_cbNrSubnets);
            this.Controls.Add(this.label1);
            this.Name = "NrSubnetsControl";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.m_cbNrSubnets, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_cbNrSubnets;

    }
}
