using System;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    /// <summary>
    /// Dialog for entering the server name.
    /// </summary>
    public class OptionsWindow : Form
    {
        private const string INVALID_VALUE_ENTERED = "InvalidValueEntered";
        private System.Windows.Forms.Label descriptionServer;
        private System.Windows.Forms.TextBox textServer;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button cancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private string serverName;
 
        public OptionsWindow()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //
            // Read presented values from the persistence
            //
            ReadOptions();
            // The text box shows the stored value, so an unchanged OK writes the same name back.
            textServer.Text = serverName;
        }

        public string ServerName
        {
            // This keeps the value read at construction unless OK was pressed. Cancel leaves both
            // it and the store unchanged.
            get {return serverName;}
        }

        /// <summary>
        /// Read from persistence store and initialize data members
        /// </summary>
        private void ReadOptions()
        {
            // The settings singleton is read on each construction, so a reopened dialog shows the
            // latest saved name.
            serverName = PersistentSettings.getInstance().ServerName; 
        }

        /// <summary>
        /// Write from data members contained in the Options dialog box into the persistence store
        /// </summary>
        private void WriteOptions()
        {
            PersistentSettings.getInstance().ServerName = serverName;
        }

        /// <summary>
        /// Transfers all changed contents in the Options dialog box to the data members and
        /// the persistence store
        /// </summary>
        private void ok_Click(object sender, System.EventArgs e)
        {
            // The name is stored exactly as typed, with no trimming or validation. An empty box
            // saves an empty name.
            serverName = textServer.Text;
            // The value is persisted before the dialog closes. A caller reading ServerName after
            // OK always sees the saved value.
            WriteOptions();
            // The button already has DialogResult set to OK. Setting it here as well closes the
            // dialog after the write.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsWindow));
            this.descriptionServer = new System.Windows.Forms.Label();
            this.textServer = new System.Windows.Forms.TextBox();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // descriptionServer
            // 
            this.descriptionServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.descriptionServer, "descriptionServer");
            this.descriptionServer.Name = "descriptionServer";
            // 
            // textServer
            // 
            resources.ApplyResources(this.textServer, "textServer");
            this.textServer.Name = "textServer";
            // 
            // ok
            // 
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.ok, "ok");
            this.ok.Name = "ok";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancel, "cancel");
            this.cancel.Name = "cancel";
            this.cancel.UseVisualStyleBackColor = true;
            // 
            // OptionsWindow
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.cancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.textServer);
            this.Controls.Add(this.descriptionServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsWindow";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
