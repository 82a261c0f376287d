/*
 * Shows a wizard page whose list box holds the given ARNI device states and reports which one the
 * user picked. Next and Back are always enabled, so callers such as the replace wizard must check
 * SelectedDevice for null themselves.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.ComponentModel;
using Ixdalin.Omneo.Gui.Wizard;
using Ixdalin.Omneo.Arni.Interfaces;

namespace Ixdalin.Omneo.Arni.UI
{
    public class SelectArniControl : BasicWizardControl
    {
        private IContainer components;
        private RichTextBox m_tbTextbox;
        private GroupBox groupBox1;
        private ListBox m_lbARNIs;

        public override bool NextEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool BackEnabled
        {
            get
            {
                return true;
            }
        }

        public SelectArniControl()
            :
            base()
        {
            InitializeComponent();  
        }

        /// <summary>
        /// A null collection throws before any controls are built. An empty collection leaves the
        /// list empty. Items are added in the collection's order.
        /// </summary>
        public SelectArniControl(string header, string stepText,
            Collection<ArniDeviceState> arnis)
            :
            base(header, stepText)
        {
            if (null == arnis)
            {
                throw new ArgumentNullException("arnis");
            }

            InitializeComponent();

            foreach(ArniDeviceState arniState in arnis)
            {
                m_lbARNIs.Items.Add(arniState);
            }           
        }

        /// <summary>
        /// Returns null when nothing is selected; the "as" cast also yields null for any item that
        /// is not an ArniDeviceState.
        /// </summary>
        public ArniDeviceState SelectedDevice
        {
            get
            {
                ArniDeviceState selected = null;
                if (null != m_lbARNIs.SelectedItem)
                {
                    return m_lbARNIs.SelectedItem as ArniDeviceState;
                }
                else
                {
                    return selected;
                }
            }
        }

        /// <summary>
        /// Designer components are disposed only on explicit disposal, before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectArniControl));
            this.m_tbTextbox = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_lbARNIs = new System.Windows.Forms.ListBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tbTextbox
            // 
            resources.ApplyResources(this.m_tbTextbox, "m_tbTextbox");
            this.m_tbTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_tbTextbox.Name = "m_tbTextbox";
            this.m_tbTextbox.ReadOnly = true;
            this.m_tbTextbox.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_lbARNIs);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_lbARNIs
            // 
            resources.ApplyResources(this.m_lbARNIs, "m_lbARNIs");
            this.m_lbARNIs.FormattingEnabled = true;
            this.m_lbARNIs.Name = "m_lbARNIs";
            // 
            // SelectArniControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_tbTextbox);
            this.Name = "SelectArniControl";
            this.Controls.SetChildIndex(this.m_tbTextbox, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
