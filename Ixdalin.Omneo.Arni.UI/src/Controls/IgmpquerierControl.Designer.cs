using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Arni.UI.Controls
{
    public class IgmpquerierControl : UserControl
    {
        private const int ARNI_IGMP_MAX_REPETITION_RATE = 1024;

        private IContainer components = null;
        private CheckBox m_cbEnabled = default(CheckBox);
        private Label label2 = default(Label);
        private TextBox m_tbRepetitionRate = default(TextBox);
	    private Label label1 = default(Label);
        private ComboBox m_cbVersion = default(ComboBox);
        public bool IgmpEnabled
        {
            get { return m_cbEnabled.Checked; }
            set { m_cbEnabled.Checked = value; }
        }
        public UInt16 Version
        {
            get
            {
                UInt16 version = 0;
                if (!UInt16.TryParse(m_cbVersion.SelectedItem.ToString(), out version))
                {
                    version = 0;
                }
                return version;
            }
            set { m_cbVersion.SelectedItem = value.ToString(System.Globalization.CultureInfo.CurrentCulture); }
        }
        public UInt16 RepetitionRate
        {
            get { return ParseRepetitionRate(); }
            set { m_tbRepetitionRate.Text = value.ToString(System.Globalization.CultureInfo.CurrentCulture); }
        }
        
        public IgmpquerierControl()
        {
            InitializeComponent();
            m_cbVersion.SelectedIndex = 1;
            UpdateGUI();
        }

        public bool ValidateInputs(TabControl cntrl,TabPage page)
        {
            if (cntrl == null)
            {
                throw new ArgumentNullException("cntrl");
            }

            bool retVal = false;
            if (m_cbEnabled.Checked)
            {
                UInt16 rate = ParseRepetitionRate(); 
                if (rate > 0 && rate <= ARNI_IGMP_MAX_REPETITION_RATE )
                {
                    retVal = true;
                }
                else
                {
                    cntrl.SelectedTab = page;
                    MessageBox.Show(String.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.NotBetween1And1024, ARNI_IGMP_MAX_REPETITION_RATE), Properties.Resources.ToolName,
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning,
											MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
											m_tbRepetitionRate.Focus();
                }
            }
            else
            {
                retVal = true;
            }
            
            return retVal;
        }

        /********************
        * C O N T R O L 
        * E V E N T S
        *******************/

        private void OnEnabledCheckedChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /********************
        * P R I V A T E  
        * M E T H O D S
        *******************/

        private void UpdateGUI()
        {
            m_cbVersion.Enabled = m_cbEnabled.Checked;
            m_tbRepetitionRate.Enabled = m_cbEnabled.Checked;
        }

        private UInt16 ParseRepetitionRate()
        {
            UInt16 rate = 0;
            if (!UInt16.TryParse(m_tbRepetitionRate.Text, out rate))
            {
                rate = 0;
            }
            return rate;
        }

        /********************
        * O V E R R I D E S 
        *******************/

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IgmpquerierControl));
            m_cbEnabled =new CheckBox ();
            label2 = new Label();
            m_tbRepetitionRate=new TextBox ();
            label1 = new Label();
            m_cbVersion =new ComboBox ();
            this.SuspendLayout();
            // 
            // m_cbEnabled
            // 
            resources.ApplyResources(this.m_cbEnabled, "m_cbEnabled");
            this.m_cbEnabled.Name = "m_cbEnabled";
            this.m_cbEnabled.UseVisualStyleBackColor = true;
            this.m_cbEnabled.CheckedChanged += new System.EventHandler(this.OnEnabledCheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_tbRepetitionRate
            // 
            resources.ApplyResources(this.m_tbRepetitionRate, "m_tbRepetitionRate");
            this.m_tbRepetitionRate.Name = "m_tbRepetitionRate";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_cbVersion
            // 
            this.m_cbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbVersion.FormattingEnabled = true;
            this.m_cbVersion.Items.AddRange(new object[] { resources.GetString("m_cbVersion.Items"),resources.GetString("m_cbVersion.Items1")});
            resources.ApplyResources(this.m_cbVersion, "m_cbVersion");
            this.m_cbVersion.Name = "m_cbVersion";
            // 
            // IgmpquerierControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cbVersion);
            this.Controls.Add(this.m_cbEnabled);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_tbRepetitionRate);
            this.Controls.Add(this.label1);
            this.Name = "IgmpquerierControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
