namespace Ixdalin.Omneo.MelriRia.App.GUI.Dialogs
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Ixdalin.Omneo.MelriRia.App.GUI.Controls;
    using Ixdalin.Omneo.MelriRia.GUI.Controls;

    partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RoutingControl m_routingControl;
        private IxdalinTopPanel ixdalinTopPanel1;
        private LeftPanel leftPanel;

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

            if (disposing && m_mutex != null)
            {
                m_mutex.Dispose();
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
            this.DoubleBuffered = true;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.m_routingControl = new Ixdalin.Omneo.MelriRia.App.GUI.Controls.RoutingControl();
            this.ixdalinTopPanel1 = new Ixdalin.Omneo.MelriRia.GUI.Controls.IxdalinTopPanel();
            this.leftPanel = new Ixdalin.Omneo.MelriRia.GUI.Controls.LeftPanel();
            this.SuspendLayout();
            // 
            // m_routing
            // 
            this.m_routingControl.BackColor = System.Drawing.Color.White;
            this.m_routingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_routingControl.Location = new System.Drawing.Point(0, 0);
            this.m_routingControl.Name = "m_routing";
            this.m_routingControl.Size = new System.Drawing.Size(719, 592);
            this.m_routingControl.TabIndex = 0;
            // 
            // ixdalinTopPanel1
            // 
            this.ixdalinTopPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.ixdalinTopPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ixdalinTopPanel1.Location = new System.Drawing.Point(0, 24);
            this.ixdalinTopPanel1.Name = "ixdalinTopPanel1";
            this.ixdalinTopPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 9);
            this.ixdalinTopPanel1.Size = new System.Drawing.Size(719, 70);
            this.ixdalinTopPanel1.TabIndex = 1;
            // 
            // pnlLeftPanel
            // 
            this.leftPanel.BackColor = System.Drawing.SystemColors.Window;
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(100, 0);
            this.leftPanel.Name = "pnlLeftPanel";
            this.leftPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 9);
            this.leftPanel.TabIndex = 1;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MinimumSize = new System.Drawing.Size(900, 530);
            this.Controls.Add(this.m_routingControl);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.ixdalinTopPanel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Icon = global::Ixdalin.Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("MelriRia") as Icon;
            this.Name = "MelriRia";
            this.Text = "MelriRia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnRoutingWindowFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
