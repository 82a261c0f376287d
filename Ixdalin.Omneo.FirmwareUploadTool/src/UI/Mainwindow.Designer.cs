namespace Ixdalin.Omneo.FirmwareUploadTool.UI
{
    partial class Mainwindow
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label m_lblFirmwareFile;
        private System.Windows.Forms.TextBox m_tbFirmwareFile;
        private System.Windows.Forms.Button m_btnBrowse;
        private System.Windows.Forms.Button m_btnUpload;
        private System.Windows.Forms.CheckBox m_cbAdvancedMode;
        private System.Windows.Forms.ListView m_lvComponents;
        private System.Windows.Forms.ColumnHeader m_chDevice;
        private System.Windows.Forms.ColumnHeader m_chAddress;
        private System.Windows.Forms.ColumnHeader m_chComponent;
        private System.Windows.Forms.ColumnHeader m_chCurrentVersion;
        private System.Windows.Forms.ColumnHeader m_chNewVersion;
        private System.Windows.Forms.ColumnHeader m_chStatus;
        private System.Windows.Forms.ColumnHeader m_chProgress;
        private System.Windows.Forms.TextBox m_tbLog;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.Panel m_pnlTop;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_uploadManager != null)
                {
                    m_uploadManager.Dispose();
                    m_uploadManager = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_pnlTop = new System.Windows.Forms.Panel();
            this.m_lblFirmwareFile = new System.Windows.Forms.Label();
            this.m_tbFirmwareFile = new System.Windows.Forms.TextBox();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.m_btnUpload = new System.Windows.Forms.Button();
            this.m_cbAdvancedMode = new System.Windows.Forms.CheckBox();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_lvComponents = new System.Windows.Forms.ListView();
            this.m_chDevice = new System.Windows.Forms.ColumnHeader();
            this.m_chAddress = new System.Windows.Forms.ColumnHeader();
            this.m_chComponent = new System.Windows.Forms.ColumnHeader();
            this.m_chCurrentVersion = new System.Windows.Forms.ColumnHeader();
            this.m_chNewVersion = new System.Windows.Forms.ColumnHeader();
            this.m_chStatus = new System.Windows.Forms.ColumnHeader();
            this.m_chProgress = new System.Windows.Forms.ColumnHeader();
            this.m_tbLog = new System.Windows.Forms.TextBox();
            this.m_pnlTop.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlTop
            // 
            this.m_pnlTop.Controls.Add(this.m_lblFirmwareFile);
            this.m_pnlTop.Controls.Add(this.m_tbFirmwareFile);
            this.m_pnlTop.Controls.Add(this.m_btnBrowse);
            this.m_pnlTop.Controls.Add(this.m_btnUpload);
            this.m_pnlTop.Controls.Add(this.m_cbAdvancedMode);
            this.m_pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlTop.Height = 40;
            // 
            // m_lblFirmwareFile
            // 
            this.m_lblFirmwareFile.AutoSize = true;
            this.m_lblFirmwareFile.Location = new System.Drawing.Point(8, 12);
            // 
            // m_tbFirmwareFile
            // 
            this.m_tbFirmwareFile.Location = new System.Drawing.Point(100, 9);
            this.m_tbFirmwareFile.Size = new System.Drawing.Size(380, 20);
            this.m_tbFirmwareFile.ReadOnly = true;
            // 
            // m_btnBrowse
            // 
            this.m_btnBrowse.Location = new System.Drawing.Point(486, 7);
            this.m_btnBrowse.Size = new System.Drawing.Size(80, 24);
            this.m_btnBrowse.Click += new System.EventHandler(this.OnBrowseClick);
            // 
            // m_btnUpload
            // 
            this.m_btnUpload.Location = new System.Drawing.Point(572, 7);
            this.m_btnUpload.Size = new System.Drawing.Size(100, 24);
            this.m_btnUpload.Click += new System.EventHandler(this.OnUploadClick);
            // 
            // m_cbAdvancedMode
            // 
            this.m_cbAdvancedMode.AutoSize = true;
            this.m_cbAdvancedMode.Location = new System.Drawing.Point(684, 11);
            this.m_cbAdvancedMode.Enabled = false;
            // 
            // m_lvComponents
            // 
            this.m_lvComponents.CheckBoxes = true;
            this.m_lvComponents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.m_chDevice, this.m_chAddress, this.m_chComponent, this.m_chCurrentVersion, this.m_chNewVersion, this.m_chStatus, this.m_chProgress});
            this.m_lvComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvComponents.FullRowSelect = true;
            this.m_lvComponents.HideSelection = false;
            this.m_lvComponents.MultiSelect = false;
            this.m_lvComponents.View = System.Windows.Forms.View.Details;
            this.m_lvComponents.SelectedIndexChanged += new System.EventHandler(this.OnComponentSelectionChanged);
            this.m_chDevice.Width = 150;
            this.m_chAddress.Width = 110;
            this.m_chComponent.Width = 150;
            this.m_chCurrentVersion.Width = 100;
            this.m_chNewVersion.Width = 100;
            this.m_chStatus.Width = 90;
            this.m_chProgress.Width = 70;
            // 
            // m_tbLog
            // 
            this.m_tbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tbLog.Multiline = true;
            this.m_tbLog.ReadOnly = true;
            this.m_tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_tbLog.WordWrap = false;
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_splitContainer.Panel1.Controls.Add(this.m_lvComponents);
            this.m_splitContainer.Panel2.Controls.Add(this.m_tbLog);
            this.m_splitContainer.SplitterDistance = 260;
            // 
            // Mainwindow
            // 
            this.ClientSize = new System.Drawing.Size(820, 520);
            this.Controls.Add(this.m_splitContainer);
            this.Controls.Add(this.m_pnlTop);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.m_pnlTop.ResumeLayout(false);
            this.m_pnlTop.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.Panel2.PerformLayout();
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
