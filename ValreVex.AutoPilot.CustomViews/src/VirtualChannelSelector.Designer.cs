namespace ValreVex.AutoPilot.CustomViews
{
    partial class VirtualChannelSelector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cboVirtualChannel = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // chkAutoSetProperties
            // 
            this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 32);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Virtual channel:";
            // 
            // cboVirtualChannel
            // 
            this.cboVirtualChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboVirtualChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVirtualChannel.FormattingEnabled = true;
            this.cboVirtualChannel.Location = new System.Drawing.Point(88, 0);
            this.cboVirtualChannel.Name = "cboVirtualChannel";
            this.cboVirtualChannel.Size = new System.Drawing.Size(216, 21);
            this.cboVirtualChannel.TabIndex = 4;
            this.cboVirtualChannel.SelectedIndexChanged += new System.EventHandler(this.cboVirtualChannel_SelectedIndexChanged);
            // 
            // VirtualChannelSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboVirtualChannel);
            this.Name = "VirtualChannelSelector";
            this.Size = new System.Drawing.Size(305, 152);
            this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
            this.Controls.SetChildIndex(this.cboVirtualChannel, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboVirtualChannel;
    }
}
