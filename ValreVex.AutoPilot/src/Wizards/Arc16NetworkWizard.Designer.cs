namespace ValreVex.AutoPilot.Wizards
{
    partial class Arc16NetworkWizard
    {
        private ValreVex.Core.UI.Wizard.Wizard wizNetwork;
        private ValreVex.Core.UI.Wizard.WizardPage wpgNetwork;
        private ValreVex.Core.UI.Wizard.Header hdrNetwork;
        private System.Windows.Forms.Label lblNetworkName;
        private System.Windows.Forms.TextBox txtNetworkName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkSavePassword;
        private System.Windows.Forms.Label lblAuthCode;
        private System.Windows.Forms.TextBox txtAuthCode;
        private ValreVex.Core.UI.Wizard.WizardPage wpgConnection;
        private ValreVex.Core.UI.Wizard.Header hdrConnection;
        private ValreVex.AutoPilot.Controls.Arc16ConnectionSettings ctrlPrimary;
        private System.Windows.Forms.CheckBox chkEnableBackup;
        private ValreVex.AutoPilot.Controls.Arc16ConnectionSettings ctrlBackup;
        private ValreVex.Core.UI.Wizard.WizardPage wpgFinish;
        private ValreVex.Core.UI.Wizard.Header hdrFinish;
        private System.Windows.Forms.TreeView tvwUnits;
        private System.Windows.Forms.PropertyGrid pgChannel;

        private void InitializeComponent()
        {
            this.wizNetwork = new ValreVex.Core.UI.Wizard.Wizard();
            this.wpgNetwork = new ValreVex.Core.UI.Wizard.WizardPage();
            this.hdrNetwork = new ValreVex.Core.UI.Wizard.Header();
            this.lblNetworkName = new System.Windows.Forms.Label();
            this.txtNetworkName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkSavePassword = new System.Windows.Forms.CheckBox();
            this.lblAuthCode = new System.Windows.Forms.Label();
            this.txtAuthCode = new System.Windows.Forms.TextBox();
            this.wpgConnection = new ValreVex.Core.UI.Wizard.WizardPage();
            this.hdrConnection = new ValreVex.Core.UI.Wizard.Header();
            this.ctrlPrimary = new ValreVex.AutoPilot.Controls.Arc16ConnectionSettings();
            this.chkEnableBackup = new System.Windows.Forms.CheckBox();
            this.ctrlBackup = new ValreVex.AutoPilot.Controls.Arc16ConnectionSettings();
            this.wpgFinish = new ValreVex.Core.UI.Wizard.WizardPage();
            this.hdrFinish = new ValreVex.Core.UI.Wizard.Header();
            this.tvwUnits = new System.Windows.Forms.TreeView();
            this.pgChannel = new System.Windows.Forms.PropertyGrid();
            this.wizNetwork.SuspendLayout();
            this.wpgNetwork.SuspendLayout();
            this.wpgConnection.SuspendLayout();
            this.wpgFinish.SuspendLayout();
            this.SuspendLayout();
            //
            // wizNetwork
            //
            this.wizNetwork.Controls.Add(this.wpgNetwork);
            this.wizNetwork.Controls.Add(this.wpgConnection);
            this.wizNetwork.Controls.Add(this.wpgFinish);
            this.wizNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizNetwork.Name = "wizNetwork";
            this.wizNetwork.Pages.Add(this.wpgNetwork);
            this.wizNetwork.Pages.Add(this.wpgConnection);
            this.wizNetwork.Pages.Add(this.wpgFinish);
            //
            // wpgNetwork
            //
            this.wpgNetwork.Controls.Add(this.lblNetworkName);
            this.wpgNetwork.Controls.Add(this.txtNetworkName);
            this.wpgNetwork.Controls.Add(this.lblPassword);
            this.wpgNetwork.Controls.Add(this.txtPassword);
            this.wpgNetwork.Controls.Add(this.chkSavePassword);
            this.wpgNetwork.Controls.Add(this.lblAuthCode);
            this.wpgNetwork.Controls.Add(this.txtAuthCode);
            this.wpgNetwork.Controls.Add(this.hdrNetwork);
            this.wpgNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgNetwork.Name = "wpgNetwork";
            this.wpgNetwork.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgNetwork_ClosingFromNext);
            this.hdrNetwork.Dock = System.Windows.Forms.DockStyle.Top;
            this.hdrNetwork.Title = "Network";
            this.hdrNetwork.Description = "The name of the network and the password of its ARC-16.";
            this.lblNetworkName.AutoSize = true;
            this.lblNetworkName.Location = new System.Drawing.Point(20, 83);
            this.lblNetworkName.Text = "Network name:";
            this.txtNetworkName.Location = new System.Drawing.Point(150, 80);
            this.txtNetworkName.Size = new System.Drawing.Size(250, 20);
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(20, 113);
            this.lblPassword.Text = "Password:";
            this.txtPassword.Location = new System.Drawing.Point(150, 110);
            this.txtPassword.Size = new System.Drawing.Size(150, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            this.chkSavePassword.AutoSize = true;
            this.chkSavePassword.Location = new System.Drawing.Point(150, 136);
            this.chkSavePassword.Text = "Save password";
            this.lblAuthCode.AutoSize = true;
            this.lblAuthCode.Location = new System.Drawing.Point(20, 169);
            this.lblAuthCode.Text = "Authorization code:";
            this.txtAuthCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtAuthCode.Location = new System.Drawing.Point(150, 166);
            this.txtAuthCode.Size = new System.Drawing.Size(150, 20);
            //
            // wpgConnection
            //
            this.wpgConnection.Controls.Add(this.ctrlPrimary);
            this.wpgConnection.Controls.Add(this.chkEnableBackup);
            this.wpgConnection.Controls.Add(this.ctrlBackup);
            this.wpgConnection.Controls.Add(this.hdrConnection);
            this.wpgConnection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgConnection.Name = "wpgConnection";
            this.wpgConnection.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgConnection_ClosingFromNext);
            this.hdrConnection.Dock = System.Windows.Forms.DockStyle.Top;
            this.hdrConnection.Title = "Connection";
            this.hdrConnection.Description = "How AutoPilot connects to the ARC-16, and a backup connection.";
            this.ctrlPrimary.Location = new System.Drawing.Point(20, 75);
            this.ctrlPrimary.Size = new System.Drawing.Size(420, 120);
            this.chkEnableBackup.AutoSize = true;
            this.chkEnableBackup.Location = new System.Drawing.Point(20, 200);
            this.chkEnableBackup.Text = "Backup connection";
            this.chkEnableBackup.CheckedChanged += new System.EventHandler(this.chkEnableBackup_CheckedChanged);
            this.ctrlBackup.Location = new System.Drawing.Point(20, 222);
            this.ctrlBackup.Size = new System.Drawing.Size(420, 120);
            //
            // wpgFinish
            //
            this.wpgFinish.Controls.Add(this.tvwUnits);
            this.wpgFinish.Controls.Add(this.pgChannel);
            this.wpgFinish.Controls.Add(this.hdrFinish);
            this.wpgFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgFinish.IsFinishPage = true;
            this.wpgFinish.Name = "wpgFinish";
            this.wpgFinish.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgFinish_CloseFromNext);
            this.hdrFinish.Dock = System.Windows.Forms.DockStyle.Top;
            this.hdrFinish.Title = "Units";
            this.hdrFinish.Description = "The units heard on this network and their channels. Click Finish to save the network.";
            this.tvwUnits.HideSelection = false;
            this.tvwUnits.Location = new System.Drawing.Point(20, 75);
            this.tvwUnits.Size = new System.Drawing.Size(200, 270);
            this.tvwUnits.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwUnits_AfterSelect);
            this.pgChannel.Location = new System.Drawing.Point(230, 75);
            this.pgChannel.Size = new System.Drawing.Size(230, 270);
            this.pgChannel.ToolbarVisible = false;
            //
            // Arc16NetworkWizard
            //
            this.ClientSize = new System.Drawing.Size(484, 400);
            this.Controls.Add(this.wizNetwork);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Arc16NetworkWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.wpgFinish.ResumeLayout(false);
            this.wpgConnection.ResumeLayout(false);
            this.wpgConnection.PerformLayout();
            this.wpgNetwork.ResumeLayout(false);
            this.wpgNetwork.PerformLayout();
            this.wizNetwork.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
