/*
 * Edits the unicast-to-multicast changeover settings held by a SettingsViewModel built over
 * SettingsRepository.Instance. These settings are the changeover mode, a changeover count from 1
 * to 10, and automatic link-limit handling. The constructor first builds the controls, then binds
 * them to the view model, then applies the lock. UpdateView recomputes enabled states, the warning
 * label and the caption; it runs once after binding and again from each change handler. Values
 * reach the repository only through the OK button; Escape and Cancel close without saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.GUI.Controls;
using Ixdalin.Omneo.MelriRia.Properties;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;

namespace Ixdalin.Omneo.MelriRia.GUI.Dialogs
{
    public class SettingsWindow : Form
    {
        /// <summary>
        /// When true, the three editors stay disabled and the lock picture is shown.
        /// </summary>
        private bool m_isLocked;
        private SettingsViewModel m_settingsViewModel;

        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button btnOK;
        private Button btnCancel;
        private Label lblChannels;
        private NumericUpDown nmbMinMulticastChangeOver;
        private CheckBox ckbAutomaticAction;
        private Label lblMinMulticastDescription;
        private UnicastMulticastSelection unicastMulticastSelection;
        private Label lblMulticastWarning;
        private Label lblExplanationMultipleConnections;
        private Label lblDetailedExplanation;
        private Label lblMoreInfo;
        private Label lblSelectActions;
        private PictureBox pbLocked;

        /// <summary>
        /// The lock is applied after binding, so it has the last word on the editors' enabled
        /// states.
        /// </summary>
        public SettingsWindow(bool isLocked)
        {
            m_isLocked = isLocked;
            InitializeComponent();
            BindViewModel();
            if( m_isLocked )
            {
                unicastMulticastSelection.Enabled = false;
                nmbMinMulticastChangeOver.Enabled = false;
                ckbAutomaticAction.Enabled = false;
            }
            pbLocked.Visible = m_isLocked;
        }

        /// <summary>
        /// Escape closes the form here and returns true, so no other key handling sees it.
        /// </summary>
        protected override bool ProcessCmdKey ( ref Message msg, Keys keyData )
        {
            if( keyData == Keys.Escape )
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey( ref msg, keyData );
        }

        private void BindViewModel()
        {
            m_settingsViewModel = new SettingsViewModel( SettingsRepository.Instance );
            BindMulticastSettings();
        }

        private void BindMulticastSettings()
        {
            ckbAutomaticAction.DataBindings.Add( "Checked", m_settingsViewModel, "AutomaticLinkLimitHandling" );
            // The designer sets Minimum to 2; this widens the range to 1..10 so that 1 (always
            // one-to-many) can be chosen.
            this.nmbMinMulticastChangeOver.Minimum = 1;
            this.nmbMinMulticastChangeOver.Maximum = 10;
            // A stored amount outside 1..10, such as 0 or 12, is reset to 3 before binding instead
            // of being pushed into the control.
            if( m_settingsViewModel.UnicastToMulticastChangeoverAmount >= nmbMinMulticastChangeOver.Minimum && m_settingsViewModel.UnicastToMulticastChangeoverAmount <= nmbMinMulticastChangeOver.Maximum )
            {
                nmbMinMulticastChangeOver.DataBindings.Add("Value", m_settingsViewModel, "UnicastToMulticastChangeoverAmount");
            }
            else
            {
                m_settingsViewModel.UnicastToMulticastChangeoverAmount = 3;
                nmbMinMulticastChangeOver.DataBindings.Add("Value", m_settingsViewModel, "UnicastToMulticastChangeoverAmount");
            }
                
            // Brings the caption and enabled states in line with the freshly bound values before
            // any change event fires.
            UpdateView();

            // Subscribing before Initialize means any selection event raised during initialization
            // also updates the view model.
            unicastMulticastSelection.SelectionChanged += unicastMulticastSelection_SelectionChanged;
            unicastMulticastSelection.Initialize( m_settingsViewModel.MulticastChangeoverSetting );

        }

        private void SaveSettings()
        {
            m_settingsViewModel.SaveSettingsToRepository();
        }

        /// <summary>
        /// Example: multicast with value 1 hides the warning and shows "link (Always use
        /// one-to-many links)". Multicast with value 3 shows "links " and shows the warning only
        /// while automatic handling is checked.
        /// </summary>
        private void UpdateView()
        {
            string lblChannelsText = "link";
            string extraInformation = string.Empty;
            
            if( m_settingsViewModel.MulticastChangeoverSetting == UnicastMulticastEnum.UNICAST )
            {
                lblMulticastWarning.Visible = false;
                // In unicast mode the count is editable only while automatic handling is off.
                nmbMinMulticastChangeOver.Enabled = !ckbAutomaticAction.Checked && !m_isLocked;
            }
            else
            {
                nmbMinMulticastChangeOver.Enabled = !m_isLocked;
                if( nmbMinMulticastChangeOver.Value == 1 )
                {
                    lblMulticastWarning.Visible = false;
                    extraInformation = "(Always use one-to-many links)";
                }
                else
                {
                    lblMulticastWarning.Visible = ckbAutomaticAction.Checked;
                }
            }

            if( nmbMinMulticastChangeOver.Value > 1 )
            {
                lblChannelsText += "s";
            }

            this.lblChannels.Text = string.Format("{0} {1}", lblChannelsText, extraInformation);
        }

        private void unicastMulticastSelection_SelectionChanged( object sender, EventArgs e )
        {
            // This control is not data-bound, so its selection is copied into the view model by
            // hand.
            m_settingsViewModel.MulticastChangeoverSetting = unicastMulticastSelection.SelectedItem;
            UpdateView();
        }

        private void nmbMinMulticastChangeOver_ValueChanged( object sender, EventArgs e )
        {
            UpdateView();
        }

        private void lblMoreInfo_Click( object sender, EventArgs e )
        {
            if( lblDetailedExplanation.Visible == false )
            {
                lblDetailedExplanation.Visible = true;
                lblMoreInfo.Text = "Less...";
            }
            else
            {
                lblDetailedExplanation.Visible = false;
                lblMoreInfo.Text = "More...";
            }
        }

        private void ckbAutomaticAction_CheckedChanged( object sender, EventArgs e )
        {
            UpdateView();
        }

        private void btCancel_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        /// <summary>
        /// Besides this handler, btnOK also carries DialogResult.OK for the caller.
        /// </summary>
        private void btnSave_Click( object sender, EventArgs e )
        {
            // The bindings push their values on validation, which must come before the save.
            ValidateChildren();
            SaveSettings();

            this.Close();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Applies sizes and texts from the form's resources and wires the event handlers. The
        /// Minimum of 2 and Value of 3 set here are later replaced by BindMulticastSettings.
        /// </summary>
        private void InitializeComponent()
        {
            Label lblTitleMultipleConnections;
            ComponentResourceManager resources = new ComponentResourceManager( typeof( SettingsWindow ) );
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.lblSelectActions = new Label();
            this.lblMoreInfo = new Label();
            this.lblDetailedExplanation = new Label();
            this.lblMulticastWarning = new Label();
            this.unicastMulticastSelection = new UnicastMulticastSelection();
            this.lblMinMulticastDescription = new Label();
            this.ckbAutomaticAction = new CheckBox();
            this.lblChannels = new Label();
            this.nmbMinMulticastChangeOver = new NumericUpDown();
            this.lblExplanationMultipleConnections = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pbLocked = new PictureBox();
            lblTitleMultipleConnections = new Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ( (ISupportInitialize) this.nmbMinMulticastChangeOver ).BeginInit();
            ( (ISupportInitialize) this.pbLocked ).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitleMultipleConnections
            // 
            resources.ApplyResources( lblTitleMultipleConnections, "lblTitleMultipleConnections" );
            lblTitleMultipleConnections.Name = "lblTitleMultipleConnections";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add( this.tabPage1 );
            resources.ApplyResources( this.tabControl1, "tabControl1" );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add( this.pbLocked );
            this.tabPage1.Controls.Add( this.lblSelectActions );
            this.tabPage1.Controls.Add( this.lblMoreInfo );
            this.tabPage1.Controls.Add( this.lblDetailedExplanation );
            this.tabPage1.Controls.Add( this.lblMulticastWarning );
            this.tabPage1.Controls.Add( this.unicastMulticastSelection );
            this.tabPage1.Controls.Add( this.lblMinMulticastDescription );
            this.tabPage1.Controls.Add( this.ckbAutomaticAction );
            this.tabPage1.Controls.Add( this.lblChannels );
            this.tabPage1.Controls.Add( this.nmbMinMulticastChangeOver );
            this.tabPage1.Controls.Add( lblTitleMultipleConnections );
            this.tabPage1.Controls.Add( this.lblExplanationMultipleConnections );
            resources.ApplyResources( this.tabPage1, "tabPage1" );
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lblSelectActions
            // 
            resources.ApplyResources( this.lblSelectActions, "lblSelectActions" );
            this.lblSelectActions.Name = "lblSelectActions";
            // 
            // lblMoreInfo
            // 
            resources.ApplyResources( this.lblMoreInfo, "lblMoreInfo" );
            this.lblMoreInfo.ForeColor = Color.Blue;
            this.lblMoreInfo.Name = "lblMoreInfo";
            this.lblMoreInfo.Click += new EventHandler( this.lblMoreInfo_Click );
            // 
            // lblDetailedExplanation
            // 
            resources.ApplyResources( this.lblDetailedExplanation, "lblDetailedExplanation" );
            this.lblDetailedExplanation.Name = "lblDetailedExplanation";
            // 
            // lblMulticastWarning
            // 
            resources.ApplyResources( this.lblMulticastWarning, "lblMulticastWarning" );
            this.lblMulticastWarning.ForeColor = Color.Red;
            this.lblMulticastWarning.Name = "lblMulticastWarning";
            // 
            // unicastMulticastSelection
            // 
            resources.ApplyResources( this.unicastMulticastSelection, "unicastMulticastSelection" );
            this.unicastMulticastSelection.Name = "unicastMulticastSelection";
            // 
            // lblMinMulticastDescription
            // 
            resources.ApplyResources( this.lblMinMulticastDescription, "lblMinMulticastDescription" );
            this.lblMinMulticastDescription.Name = "lblMinMulticastDescription";
            // 
            // ckbAutomaticAction
            // 
            resources.ApplyResources( this.ckbAutomaticAction, "ckbAutomaticAction" );
            this.ckbAutomaticAction.Name = "ckbAutomaticAction";
            this.ckbAutomaticAction.UseVisualStyleBackColor = true;
            this.ckbAutomaticAction.CheckedChanged += new EventHandler( this.ckbAutomaticAction_CheckedChanged );
            // 
            // lblChannels
            // 
            resources.ApplyResources( this.lblChannels, "lblChannels" );
            this.lblChannels.Name = "lblChannels";
            // 
            // nmbMinMulticastChangeOver
            // 
            resources.ApplyResources( this.nmbMinMulticastChangeOver, "nmbMinMulticastChangeOver" );
            this.nmbMinMulticastChangeOver.Minimum = new decimal( new int[] { 2, 0, 0, 0 } );
            this.nmbMinMulticastChangeOver.Name = "nmbMinMulticastChangeOver";
            this.nmbMinMulticastChangeOver.Value = new decimal( new int[] { 3, 0, 0, 0 } );
            this.nmbMinMulticastChangeOver.ValueChanged += new EventHandler( this.nmbMinMulticastChangeOver_ValueChanged );
            // 
            // lblExplanationMultipleConnections
            // 
            resources.ApplyResources( this.lblExplanationMultipleConnections, "lblExplanationMultipleConnections" );
            this.lblExplanationMultipleConnections.Name = "lblExplanationMultipleConnections";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            resources.ApplyResources( this.btnOK, "btnOK" );
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler( this.btnSave_Click );
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources( this.btnCancel, "btnCancel" );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler( this.btCancel_Click );
            // 
            // pbLocked
            // 
            this.pbLocked.Image = Resources.Locked;
            resources.ApplyResources( this.pbLocked, "pbLocked" );
            this.pbLocked.Name = "pbLocked";
            this.pbLocked.TabStop = false;
            // 
            // SettingsWindow
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.CancelButton = this.btnCancel;
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOK );
            this.Controls.Add( this.tabControl1 );
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsWindow";
            this.ShowInTaskbar = false;
            this.tabControl1.ResumeLayout( false );
            this.tabPage1.ResumeLayout( false );
            this.tabPage1.PerformLayout();
            ( (ISupportInitialize) this.nmbMinMulticastChangeOver ).EndInit();
            ( (ISupportInitialize) this.pbLocked ).EndInit();
            this.ResumeLayout( false );
        }
    }
}
