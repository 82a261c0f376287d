namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;
    using System.ServiceModel;
    using Ixdalin.PRAESENSA.LoggingApplication.Library;

    public partial class MainWindow
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuExport;
        private System.Windows.Forms.ToolStripMenuItem menuPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuExit;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripMenuItem menuRecentEvents;
        private System.Windows.Forms.ToolStripMenuItem menuHistoricalEvents;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuRefresh;
        private System.Windows.Forms.ToolStripMenuItem menuSystem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuAllSystems;
        private System.Windows.Forms.ToolStripMenuItem menuAction;
        private System.Windows.Forms.ToolStripMenuItem menuAcknowledge;
        private System.Windows.Forms.ToolStripMenuItem menuReset;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menuLogOff;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuAbout;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.Timer timerStart;
        private System.Windows.Forms.Timer timerGetHistoricalEvents;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.StatusBarPanel positionPanel;
        private System.Windows.Forms.StatusBarPanel recordsPanel;
        private System.Windows.Forms.StatusBarPanel blockPanel;
        private System.Windows.Forms.StatusBarPanel actionPanel;
        private System.Windows.Forms.Button previousBlockButton;
        private System.Windows.Forms.Button nextBlockButton;
        private System.Windows.Forms.Button loggingStatus;
        private System.Windows.Forms.TabControl mainPage;
        private System.Windows.Forms.TabPage faultEventsPage;
        private System.Windows.Forms.TabPage callEventsPage;
        private System.Windows.Forms.TabPage generalEventsPage;
        private System.Windows.Forms.Button hideShowEventButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));

            // Initialize ToolStrip
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRecentEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHistoricalEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuAllSystems = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAction = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAcknowledge = new System.Windows.Forms.ToolStripMenuItem();
            this.menuReset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuLogOff = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();

            // Initialize components
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.timerStart = new System.Windows.Forms.Timer(this.components);
            this.timerGetHistoricalEvents = new System.Windows.Forms.Timer(this.components);
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.positionPanel = new System.Windows.Forms.StatusBarPanel();
            this.recordsPanel = new System.Windows.Forms.StatusBarPanel();
            this.blockPanel = new System.Windows.Forms.StatusBarPanel();
            this.actionPanel = new System.Windows.Forms.StatusBarPanel();
            this.previousBlockButton = new System.Windows.Forms.Button();
            this.nextBlockButton = new System.Windows.Forms.Button();
            this.loggingStatus = new System.Windows.Forms.Button();
            this.mainPage = new System.Windows.Forms.TabControl();
            this.faultEventsPage = new System.Windows.Forms.TabPage();
            this.callEventsPage = new System.Windows.Forms.TabPage();
            this.generalEventsPage = new System.Windows.Forms.TabPage();
            this.hideShowEventButton = new System.Windows.Forms.Button();
            this.mainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.positionPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.recordsPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.blockPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.actionPanel)).BeginInit();
            this.mainPage.SuspendLayout();
            this.SuspendLayout();

            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuView,
            this.menuSystem,
            this.menuAction,
            this.menuHelp});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Name = "mainMenu";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOptions,
            this.toolStripSeparator1,
            this.menuExport,
            this.menuPrint,
            this.toolStripSeparator2,
            this.menuExit});
            this.menuFile.Name = "menuFile";
            resources.ApplyResources(this.menuFile, "menuFile");
            // 
            // menuOptions
            // 
            this.menuOptions.Name = "menuOptions";
            resources.ApplyResources(this.menuOptions, "menuOptions");
            this.menuOptions.Click += new System.EventHandler(this.menuOptions_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuExport
            // 
            this.menuExport.Name = "menuExport";
            resources.ApplyResources(this.menuExport, "menuExport");
            this.menuExport.Click += new System.EventHandler(this.menuExport_Click);
            // 
            // menuPrint
            // 
            this.menuPrint.Name = "menuPrint";
            resources.ApplyResources(this.menuPrint, "menuPrint");
            this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            resources.ApplyResources(this.menuExit, "menuExit");
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuRecentEvents,
            this.menuHistoricalEvents,
            this.toolStripSeparator3,
            this.menuRefresh});
            this.menuView.Name = "menuView";
            resources.ApplyResources(this.menuView, "menuView");
            // 
            // menuRecentEvents
            // 
            this.menuRecentEvents.Name = "menuRecentEvents";
            resources.ApplyResources(this.menuRecentEvents, "menuRecentEvents");
            this.menuRecentEvents.Click += new System.EventHandler(this.menuRecentEvents_Click);
            // 
            // menuHistoricalEvents
            // 
            this.menuHistoricalEvents.Name = "menuHistoricalEvents";
            resources.ApplyResources(this.menuHistoricalEvents, "menuHistoricalEvents");
            this.menuHistoricalEvents.Click += new System.EventHandler(this.menuHistoricalEvents_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuRefresh
            // 
            this.menuRefresh.Name = "menuRefresh";
            resources.ApplyResources(this.menuRefresh, "menuRefresh");
            this.menuRefresh.Click += new System.EventHandler(this.menuRefresh_Click);
            // 
            // menuSystem
            // 
            this.menuSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator4,
            this.menuAllSystems});
            this.menuSystem.Name = "menuSystem";
            resources.ApplyResources(this.menuSystem, "menuSystem");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuAllSystems
            // 
            this.menuAllSystems.Name = "menuAllSystems";
            resources.ApplyResources(this.menuAllSystems, "menuAllSystems");
            this.menuAllSystems.Click += new System.EventHandler(this.menuAllSystems_Click);
            // 
            // menuAction
            // 
            this.menuAction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAcknowledge,
            this.menuReset,
            this.toolStripSeparator5,
            this.menuLogOff});
            this.menuAction.Name = "menuAction";
            resources.ApplyResources(this.menuAction, "menuAction");
            // 
            // menuAcknowledge
            // 
            this.menuAcknowledge.Name = "menuAcknowledge";
            resources.ApplyResources(this.menuAcknowledge, "menuAcknowledge");
            this.menuAcknowledge.Click += new System.EventHandler(this.menuAcknowledge_Click);
            // 
            // menuReset
            // 
            this.menuReset.Name = "menuReset";
            resources.ApplyResources(this.menuReset, "menuReset");
            this.menuReset.Click += new System.EventHandler(this.menuReset_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // menuLogOff
            // 
            resources.ApplyResources(this.menuLogOff, "menuLogOff");
            this.menuLogOff.Name = "menuLogOff";
            this.menuLogOff.Click += new System.EventHandler(this.menuLogOff_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAbout});
            this.menuHelp.Name = "menuHelp";
            resources.ApplyResources(this.menuHelp, "menuHelp");
            // 
            // menuAbout
            // 
            this.menuAbout.Name = "menuAbout";
            resources.ApplyResources(this.menuAbout, "menuAbout");
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);

            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // timerStart
            // 
            this.timerStart.Tick += new System.EventHandler(this.timerStart_Tick);
            // 
            // timerGetHistoricalEvents
            // 
            this.timerGetHistoricalEvents.Interval = 1000;
            this.timerGetHistoricalEvents.Tick += new System.EventHandler(this.timerGetHistoricalEvents_Tick);
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.positionPanel,
            this.recordsPanel,
            this.blockPanel,
            this.actionPanel});
            this.statusBar.ShowPanels = true;
            this.statusBar.SizingGrip = false;
            // 
            // positionPanel
            // 
            this.positionPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(this.positionPanel, "positionPanel");
            // 
            // recordsPanel
            // 
            this.recordsPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            resources.ApplyResources(this.recordsPanel, "recordsPanel");
            // 
            // blockPanel
            // 
            this.blockPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            resources.ApplyResources(this.blockPanel, "blockPanel");
            // 
            // actionPanel
            // 
            this.actionPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            resources.ApplyResources(this.actionPanel, "actionPanel");
            // 
            // previousBlockButton
            // 
            resources.ApplyResources(this.previousBlockButton, "previousBlockButton");
            this.previousBlockButton.Name = "previousBlockButton";
            this.previousBlockButton.UseVisualStyleBackColor = true;
            this.previousBlockButton.Click += new System.EventHandler(this.previousBlock_Click);
            // 
            // nextBlockButton
            // 
            resources.ApplyResources(this.nextBlockButton, "nextBlockButton");
            this.nextBlockButton.Name = "nextBlockButton";
            this.nextBlockButton.UseVisualStyleBackColor = true;
            this.nextBlockButton.Click += new System.EventHandler(this.nextBlock_Click);
            // 
            // loggingStatus
            // 
            resources.ApplyResources(this.loggingStatus, "loggingStatus");
            this.loggingStatus.BackColor = System.Drawing.SystemColors.Control;
            this.loggingStatus.Name = "loggingStatus";
            this.loggingStatus.UseVisualStyleBackColor = false;
            this.loggingStatus.Click += new System.EventHandler(this.loggingStatus_Click);
            // 
            // mainPage
            // 
            this.mainPage.Controls.Add(this.faultEventsPage);
            this.mainPage.Controls.Add(this.callEventsPage);
            this.mainPage.Controls.Add(this.generalEventsPage);
            resources.ApplyResources(this.mainPage, "mainPage");
            this.mainPage.Name = "mainPage";
            this.mainPage.SelectedIndex = 0;
            this.mainPage.SelectedIndexChanged += new System.EventHandler(this.mainPage_SelectedIndexChanged);
            // 
            // faultEventsPage
            // 
            resources.ApplyResources(this.faultEventsPage, "faultEventsPage");
            this.faultEventsPage.Name = "faultEventsPage";
            // 
            // callEventsPage
            // 
            resources.ApplyResources(this.callEventsPage, "callEventsPage");
            this.callEventsPage.Name = "callEventsPage";
            // 
            // generalEventsPage
            // 
            resources.ApplyResources(this.generalEventsPage, "generalEventsPage");
            this.generalEventsPage.Name = "generalEventsPage";
            // 
            // hideShowEventButton
            // 
            resources.ApplyResources(this.hideShowEventButton, "hideShowEventButton");
            this.hideShowEventButton.Name = "hideShowEventButton";
            this.hideShowEventButton.UseVisualStyleBackColor = true;
            this.hideShowEventButton.Click += new System.EventHandler(this.resetShowFaultEvent_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.hideShowEventButton);
            this.Controls.Add(this.mainPage);
            this.Controls.Add(this.loggingStatus);
            this.Controls.Add(this.nextBlockButton);
            this.Controls.Add(this.previousBlockButton);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.mainMenu);
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.positionPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.recordsPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.blockPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.actionPanel)).EndInit();
            this.mainPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
