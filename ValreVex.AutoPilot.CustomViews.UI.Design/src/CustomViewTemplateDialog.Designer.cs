namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    partial class CustomViewTemplateDialog
    {
        private System.Windows.Forms.Label lblTemplates;
        private System.Windows.Forms.ListBox lstTemplates;
        private System.Windows.Forms.Label lblTemplate;
        internal System.Windows.Forms.TextBox txtTemplate;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblNetwork;
        internal System.Windows.Forms.ComboBox cboNetwork;
        private System.Windows.Forms.Label lblSite;
        internal System.Windows.Forms.ComboBox cboSite;
        private System.Windows.Forms.Label lblStartingChannel;
        internal System.Windows.Forms.NumericUpDown nudStartingChannel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.lblTemplates = new System.Windows.Forms.Label();
            this.lstTemplates = new System.Windows.Forms.ListBox();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblNetwork = new System.Windows.Forms.Label();
            this.cboNetwork = new System.Windows.Forms.ComboBox();
            this.lblSite = new System.Windows.Forms.Label();
            this.cboSite = new System.Windows.Forms.ComboBox();
            this.lblStartingChannel = new System.Windows.Forms.Label();
            this.nudStartingChannel = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartingChannel)).BeginInit();
            this.SuspendLayout();
            //
            // lblTemplates
            //
            this.lblTemplates.AutoSize = true;
            this.lblTemplates.Location = new System.Drawing.Point(12, 9);
            this.lblTemplates.Text = "Templates:";
            //
            // lstTemplates
            //
            this.lstTemplates.Location = new System.Drawing.Point(12, 27);
            this.lstTemplates.Name = "lstTemplates";
            this.lstTemplates.Size = new System.Drawing.Size(360, 121);
            this.lstTemplates.SelectedIndexChanged += new System.EventHandler(this.lstTemplates_SelectedIndexChanged);
            //
            // lblTemplate
            //
            this.lblTemplate.AutoSize = true;
            this.lblTemplate.Location = new System.Drawing.Point(12, 161);
            this.lblTemplate.Text = "File:";
            //
            // txtTemplate
            //
            this.txtTemplate.Location = new System.Drawing.Point(110, 158);
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.Size = new System.Drawing.Size(181, 20);
            //
            // btnBrowse
            //
            this.btnBrowse.Location = new System.Drawing.Point(297, 156);
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblNetwork
            //
            this.lblNetwork.AutoSize = true;
            this.lblNetwork.Location = new System.Drawing.Point(12, 190);
            this.lblNetwork.Text = "Network:";
            //
            // cboNetwork
            //
            this.cboNetwork.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNetwork.Location = new System.Drawing.Point(110, 187);
            this.cboNetwork.Name = "cboNetwork";
            this.cboNetwork.Size = new System.Drawing.Size(262, 21);
            this.cboNetwork.SelectedIndexChanged += new System.EventHandler(this.cboNetwork_SelectedIndexChanged);
            //
            // lblSite
            //
            this.lblSite.AutoSize = true;
            this.lblSite.Location = new System.Drawing.Point(12, 217);
            this.lblSite.Text = "Unit:";
            //
            // cboSite
            //
            this.cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSite.Location = new System.Drawing.Point(110, 214);
            this.cboSite.Name = "cboSite";
            this.cboSite.Size = new System.Drawing.Size(262, 21);
            //
            // lblStartingChannel
            //
            this.lblStartingChannel.AutoSize = true;
            this.lblStartingChannel.Location = new System.Drawing.Point(12, 244);
            this.lblStartingChannel.Text = "Starting channel:";
            //
            // nudStartingChannel
            //
            this.nudStartingChannel.Location = new System.Drawing.Point(110, 241);
            this.nudStartingChannel.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudStartingChannel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudStartingChannel.Name = "nudStartingChannel";
            this.nudStartingChannel.Size = new System.Drawing.Size(80, 20);
            this.nudStartingChannel.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(216, 276);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 276);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            //
            // CustomViewTemplateDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 311);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblTemplates, this.lstTemplates, this.lblTemplate, this.txtTemplate, this.btnBrowse, this.lblNetwork, this.cboNetwork, this.lblSite, this.cboSite, this.lblStartingChannel, this.nudStartingChannel, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomViewTemplateDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Custom View from Template";
            ((System.ComponentModel.ISupportInitialize)(this.nudStartingChannel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
