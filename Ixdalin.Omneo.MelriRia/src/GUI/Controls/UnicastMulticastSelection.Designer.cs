using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.Omneo.MelriRia.GUI.Controls
{
    partial class UnicastMulticastSelection
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.rbMulticast = new System.Windows.Forms.RadioButton();
            this.rbUnicast = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rbMulticast
            // 
            this.rbMulticast.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbMulticast.BackColor = System.Drawing.Color.Silver;
            this.rbMulticast.BackgroundImage = global::Ixdalin.Omneo.MelriRia.Properties.Resources.network_multicast;
            this.rbMulticast.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.rbMulticast.Checked = true;
            this.rbMulticast.FlatAppearance.BorderColor = System.Drawing.Color.LightGray;
            this.rbMulticast.FlatAppearance.BorderSize = 3;
            this.rbMulticast.FlatAppearance.CheckedBackColor = System.Drawing.Color.SteelBlue;
            this.rbMulticast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbMulticast.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbMulticast.Location = new System.Drawing.Point(13, 8);
            this.rbMulticast.Name = "rbMulticast";
            this.rbMulticast.Size = new System.Drawing.Size(229, 142);
            this.rbMulticast.TabIndex = 1;
            this.rbMulticast.TabStop = true;
            this.rbMulticast.Text = "Switch to single one-to-many link";
            this.rbMulticast.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.rbMulticast.UseVisualStyleBackColor = false;
            this.rbMulticast.CheckedChanged += new System.EventHandler(this.rbMulticast_CheckedChanged);
            // 
            // rbUnicast
            // 
            this.rbUnicast.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbUnicast.BackColor = System.Drawing.Color.Silver;
            this.rbUnicast.BackgroundImage = global::Ixdalin.Omneo.MelriRia.Properties.Resources.network_unicast;
            this.rbUnicast.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.rbUnicast.FlatAppearance.BorderColor = System.Drawing.Color.LightGray;
            this.rbUnicast.FlatAppearance.BorderSize = 3;
            this.rbUnicast.FlatAppearance.CheckedBackColor = System.Drawing.Color.SteelBlue;
            this.rbUnicast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbUnicast.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbUnicast.Location = new System.Drawing.Point(248, 8);
            this.rbUnicast.Name = "rbUnicast";
            this.rbUnicast.Size = new System.Drawing.Size(229, 142);
            this.rbUnicast.TabIndex = 2;
            this.rbMulticast.TabStop = true;
            this.rbUnicast.Text = "Use multiple one-to-one links";
            this.rbUnicast.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.rbUnicast.UseVisualStyleBackColor = false;
            // 
            // UnicastMulticastSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.rbUnicast);
            this.Controls.Add(this.rbMulticast);
            this.Name = "UnicastMulticastSelection";
            this.Size = new System.Drawing.Size(505, 169);
            this.ResumeLayout(false);

        }

        private RadioButton rbMulticast;
        private RadioButton rbUnicast;
    }
}
