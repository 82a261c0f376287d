namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    partial class DeviceLatencySettings
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> Clean up any resources being used. </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> Required method for Designer support. </summary>
        private void InitializeComponent()
        {
            this.rbLatency20ms = new System.Windows.Forms.RadioButton();
            this.rbLatency10ms = new System.Windows.Forms.RadioButton();
            this.rbLatency5ms = new System.Windows.Forms.RadioButton();
            this.rbLatency2ms = new System.Windows.Forms.RadioButton();
            this.rbLatency1ms = new System.Windows.Forms.RadioButton();
            this.lblLatencyTitle = new System.Windows.Forms.Label();
            this.lblCurrentLatencyDescription = new System.Windows.Forms.Label();
            this.lblActualLatency = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbLatency20ms
            // 
            this.rbLatency20ms.AutoSize = true;
            this.rbLatency20ms.Enabled = false;
            this.rbLatency20ms.Location = new System.Drawing.Point(22, 151);
            this.rbLatency20ms.Name = "rbLatency20ms";
            this.rbLatency20ms.Size = new System.Drawing.Size(53, 17);
            this.rbLatency20ms.TabIndex = 26;
            this.rbLatency20ms.Text = "20 ms";
            this.rbLatency20ms.UseVisualStyleBackColor = true;
            this.rbLatency20ms.Click += new System.EventHandler(this.rbLatency_Click);
            // 
            // rbLatency10ms
            // 
            this.rbLatency10ms.AutoSize = true;
            this.rbLatency10ms.Enabled = false;
            this.rbLatency10ms.Location = new System.Drawing.Point(22, 128);
            this.rbLatency10ms.Name = "rbLatency10ms";
            this.rbLatency10ms.Size = new System.Drawing.Size(53, 17);
            this.rbLatency10ms.TabIndex = 25;
            this.rbLatency10ms.Text = "10 ms";
            this.rbLatency10ms.UseVisualStyleBackColor = true;
            this.rbLatency10ms.Click += new System.EventHandler(this.rbLatency_Click);
            // 
            // rbLatency5ms
            // 
            this.rbLatency5ms.AutoSize = true;
            this.rbLatency5ms.Enabled = false;
            this.rbLatency5ms.Location = new System.Drawing.Point(22, 105);
            this.rbLatency5ms.Name = "rbLatency5ms";
            this.rbLatency5ms.Size = new System.Drawing.Size(47, 17);
            this.rbLatency5ms.TabIndex = 24;
            this.rbLatency5ms.Text = "5 ms";
            this.rbLatency5ms.UseVisualStyleBackColor = true;
            this.rbLatency5ms.Click += new System.EventHandler(this.rbLatency_Click);
            // 
            // rbLatency2ms
            // 
            this.rbLatency2ms.AutoSize = true;
            this.rbLatency2ms.Enabled = false;
            this.rbLatency2ms.Location = new System.Drawing.Point(22, 82);
            this.rbLatency2ms.Name = "rbLatency2ms";
            this.rbLatency2ms.Size = new System.Drawing.Size(47, 17);
            this.rbLatency2ms.TabIndex = 23;
            this.rbLatency2ms.Text = "2 ms";
            this.rbLatency2ms.UseVisualStyleBackColor = true;
            this.rbLatency2ms.Click += new System.EventHandler(this.rbLatency_Click);
            // 
            // rbLatency1ms
            // 
            this.rbLatency1ms.AutoSize = true;
            this.rbLatency1ms.Location = new System.Drawing.Point(22, 59);
            this.rbLatency1ms.Name = "rbLatency1ms";
            this.rbLatency1ms.Size = new System.Drawing.Size(47, 17);
            this.rbLatency1ms.TabIndex = 22;
            this.rbLatency1ms.Text = "1 ms";
            this.rbLatency1ms.UseVisualStyleBackColor = true;
            this.rbLatency1ms.Click += new System.EventHandler(this.rbLatency_Click);
            // 
            // lblLatencyTitle
            // 
            this.lblLatencyTitle.AutoSize = true;
            this.lblLatencyTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLatencyTitle.Location = new System.Drawing.Point(10, 10);
            this.lblLatencyTitle.Name = "lblLatencyTitle";
            this.lblLatencyTitle.Size = new System.Drawing.Size(65, 17);
            this.lblLatencyTitle.TabIndex = 21;
            this.lblLatencyTitle.Text = "Latency";
            // 
            // lblCurrentLatencyDescription
            // 
            this.lblCurrentLatencyDescription.AutoSize = true;
            this.lblCurrentLatencyDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentLatencyDescription.Location = new System.Drawing.Point(14, 35);
            this.lblCurrentLatencyDescription.Name = "lblCurrentLatencyDescription";
            this.lblCurrentLatencyDescription.Size = new System.Drawing.Size(82, 13);
            this.lblCurrentLatencyDescription.TabIndex = 27;
            this.lblCurrentLatencyDescription.Text = "Current Latency";
            // 
            // lblActualLatency
            // 
            this.lblActualLatency.AutoSize = true;
            this.lblActualLatency.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActualLatency.Location = new System.Drawing.Point(102, 33);
            this.lblActualLatency.Name = "lblActualLatency";
            this.lblActualLatency.Size = new System.Drawing.Size(44, 15);
            this.lblActualLatency.TabIndex = 28;
            this.lblActualLatency.Text = "xx ms";
            // 
            // DeviceLatencySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblActualLatency);
            this.Controls.Add(this.lblCurrentLatencyDescription);
            this.Controls.Add(this.rbLatency20ms);
            this.Controls.Add(this.rbLatency10ms);
            this.Controls.Add(this.rbLatency5ms);
            this.Controls.Add(this.rbLatency2ms);
            this.Controls.Add(this.rbLatency1ms);
            this.Controls.Add(this.lblLatencyTitle);
            this.Name = "DeviceLatencySettings";
            this.Size = new System.Drawing.Size(185, 185);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton rbLatency20ms;
        private System.Windows.Forms.RadioButton rbLatency10ms;
        private System.Windows.Forms.RadioButton rbLatency5ms;
        private System.Windows.Forms.RadioButton rbLatency2ms;
        private System.Windows.Forms.RadioButton rbLatency1ms;
        private System.Windows.Forms.Label lblLatencyTitle;
        private System.Windows.Forms.Label lblCurrentLatencyDescription;
        private System.Windows.Forms.Label lblActualLatency;
    }
}
