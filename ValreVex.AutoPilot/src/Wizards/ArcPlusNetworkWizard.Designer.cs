namespace ValreVex.AutoPilot.Wizards
{
    partial class ArcPlusNetworkWizard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.optUniversalLogging = new System.Windows.Forms.RadioButton();
            this.optIndividualLogging = new System.Windows.Forms.RadioButton();
            this.chkEnableBackup = new System.Windows.Forms.CheckBox();
            this.chkConnectToBackupAutomatically = new System.Windows.Forms.CheckBox();
            this.chkRetryPrimary = new System.Windows.Forms.CheckBox();
            this.nudRetryPrimaryInterval = new System.Windows.Forms.NumericUpDown();
            this.chkPromptForPassword = new System.Windows.Forms.CheckBox();
            this.txtNetworkName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.chkUpdateOtherData = new System.Windows.Forms.CheckBox();
            this.wizNetwork = new ValreVex.Core.UI.Wizard.Wizard();
            this.wpgLogging = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.ctrlSiteListLogging = new ValreVex.AutoPilot.Wizards.ArcPlusSiteSelector();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.hdrLogging = new ValreVex.Core.UI.Wizard.Header();
            this.wpgConnections = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.ctrlSiteListConnections = new ValreVex.AutoPilot.Wizards.ArcPlusSiteSelector();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkKeepConnected = new System.Windows.Forms.CheckBox();
            this.ctrlPrimaryConnection = new ValreVex.AutoPilot.Wizards.ArcPlusConnectionSettings();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblRetryPrimaryUnits = new System.Windows.Forms.Label();
            this.ctrlBackupConnection = new ValreVex.AutoPilot.Wizards.ArcPlusConnectionSettings();
            this.header1 = new ValreVex.Core.UI.Wizard.Header();
            this.wpgAddSites = new ValreVex.Core.UI.Wizard.WizardPage();
            this.ctrlFullSiteList = new ValreVex.AutoPilot.Wizards.ArcPlusSiteSelector();
            this.hdrAddSites = new ValreVex.Core.UI.Wizard.Header();
            this.wpgConnect = new ValreVex.Core.UI.Wizard.WizardPage();
            this.lblConnectionStatus = new System.Windows.Forms.Label();
            this.hdrConnect = new ValreVex.Core.UI.Wizard.Header();
            this.wpgConnection = new ValreVex.Core.UI.Wizard.WizardPage();
            this.ctrlInitialConnectionSettings = new ValreVex.AutoPilot.Wizards.ArcPlusConnectionSettings();
            this.hdrConnection = new ValreVex.Core.UI.Wizard.Header();
            this.wpgNetName = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.hdrNetName = new ValreVex.Core.UI.Wizard.Header();
            this.wpgWelcome = new ValreVex.Core.UI.Wizard.WizardPage();
            this.infoContainer1 = new ValreVex.Core.UI.Wizard.InfoContainer();
            this.label6 = new System.Windows.Forms.Label();
            this.wpgFinish = new ValreVex.Core.UI.Wizard.WizardPage();
            this.infoContainer2 = new ValreVex.Core.UI.Wizard.InfoContainer();
            this.loggingScheduleEditor1 = new ValreVex.AutoPilot.Controls.LoggingScheduleEditor();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetryPrimaryInterval)).BeginInit();
            this.wizNetwork.SuspendLayout();
            this.wpgLogging.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.wpgConnections.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.wpgAddSites.SuspendLayout();
            this.wpgConnect.SuspendLayout();
            this.wpgConnection.SuspendLayout();
            this.wpgNetName.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.wpgWelcome.SuspendLayout();
            this.infoContainer1.SuspendLayout();
            this.wpgFinish.SuspendLayout();
            this.infoContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // optUniversalLogging
            // 
            this.optUniversalLogging.AutoSize = true;
            this.optUniversalLogging.Checked = true;
            this.helpProvider1.SetHelpString(this.optUniversalLogging, "When selected, AutoPilot will use the same logging settings for every site in this network.");
            this.optUniversalLogging.Location = new System.Drawing.Point(3, 3);
            this.optUniversalLogging.Name = "optUniversalLogging";
            this.helpProvider1.SetShowHelp(this.optUniversalLogging, true);
            this.optUniversalLogging.Size = new System.Drawing.Size(263, 17);
            this.optUniversalLogging.TabIndex = 5;
            this.optUniversalLogging.TabStop = true;
            this.optUniversalLogging.Text = "Use the same settings for all sites in this network.";
            this.optUniversalLogging.UseVisualStyleBackColor = true;
            this.optUniversalLogging.CheckedChanged += new System.EventHandler(this.optUniversalLogging_CheckedChanged);
            // 
            // optIndividualLogging
            // 
            this.optIndividualLogging.AutoSize = true;
            this.helpProvider1.SetHelpString(this.optIndividualLogging, "When selected, each site can have its own logging settings.");
            this.optIndividualLogging.Location = new System.Drawing.Point(3, 26);
            this.optIndividualLogging.Name = "optIndividualLogging";
            this.helpProvider1.SetShowHelp(this.optIndividualLogging, true);
            this.optIndividualLogging.Size = new System.Drawing.Size(177, 17);
            this.optIndividualLogging.TabIndex = 6;
            this.optIndividualLogging.Text = "Configure each site individually.";
            this.optIndividualLogging.UseVisualStyleBackColor = true;
            this.optIndividualLogging.CheckedChanged += new System.EventHandler(this.optUniversalLogging_CheckedChanged);
            // 
            // chkEnableBackup
            // 
            this.chkEnableBackup.AutoSize = true;
            this.flowLayoutPanel2.SetFlowBreak(this.chkEnableBackup, true);
            this.helpProvider1.SetHelpString(this.chkEnableBackup, "When checked, AutoPilot will automatically use the backup connection settings if the primary connection becomes unavailable.");
            this.chkEnableBackup.Location = new System.Drawing.Point(9, 6);
            this.chkEnableBackup.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.chkEnableBackup.Name = "chkEnableBackup";
            this.helpProvider1.SetShowHelp(this.chkEnableBackup, true);
            this.chkEnableBackup.Size = new System.Drawing.Size(150, 17);
            this.chkEnableBackup.TabIndex = 2;
            this.chkEnableBackup.Text = "Enable backup connection";
            this.chkEnableBackup.UseVisualStyleBackColor = true;
            this.chkEnableBackup.CheckedChanged += new System.EventHandler(this.chkEnableBackup_CheckedChanged);
            // 
            // chkConnectToBackupAutomatically
            // 
            this.chkConnectToBackupAutomatically.AutoSize = true;
            this.chkConnectToBackupAutomatically.Checked = true;
            this.chkConnectToBackupAutomatically.CheckState = System.Windows.Forms.CheckState.Checked;
            this.flowLayoutPanel2.SetFlowBreak(this.chkConnectToBackupAutomatically, true);
            this.helpProvider1.SetHelpString(this.chkConnectToBackupAutomatically, "When checked, AutoPilot will automatically switch to the backup connection if the primary connection is unavailable.");
            this.chkConnectToBackupAutomatically.Location = new System.Drawing.Point(9, 26);
            this.chkConnectToBackupAutomatically.Name = "chkConnectToBackupAutomatically";
            this.helpProvider1.SetShowHelp(this.chkConnectToBackupAutomatically, true);
            this.chkConnectToBackupAutomatically.Size = new System.Drawing.Size(182, 17);
            this.chkConnectToBackupAutomatically.TabIndex = 4;
            this.chkConnectToBackupAutomatically.Text = "Connect to backup automatically";
            this.chkConnectToBackupAutomatically.UseVisualStyleBackColor = true;
            this.chkConnectToBackupAutomatically.CheckedChanged += new System.EventHandler(this.chkConnectToBackupAutomatically_CheckedChanged);
            // 
            // chkRetryPrimary
            // 
            this.chkRetryPrimary.AutoSize = true;
            this.helpProvider1.SetHelpString(this.chkRetryPrimary, "When checked, AutoPilot will periodically retry the primary connection after switching to the backup. If the primary connection remains unavailable, AutoPilot will restore the backup connection.");
            this.chkRetryPrimary.Location = new System.Drawing.Point(9, 50);
            this.chkRetryPrimary.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.chkRetryPrimary.Name = "chkRetryPrimary";
            this.helpProvider1.SetShowHelp(this.chkRetryPrimary, true);
            this.chkRetryPrimary.Size = new System.Drawing.Size(123, 17);
            this.chkRetryPrimary.TabIndex = 1;
            this.chkRetryPrimary.Text = "Retry primary every";
            this.chkRetryPrimary.UseVisualStyleBackColor = true;
            this.chkRetryPrimary.CheckedChanged += new System.EventHandler(this.chkRetryPrimary_CheckedChanged);
            // 
            // nudRetryPrimaryInterval
            // 
            this.nudRetryPrimaryInterval.Enabled = false;
            this.helpProvider1.SetHelpString(this.nudRetryPrimaryInterval, "When checked, AutoPilot will periodically retry the primary connection after switching to the backup. If the primary connection remains unavailable, AutoPilot will restore the backup connection.");
            this.nudRetryPrimaryInterval.Location = new System.Drawing.Point(138, 49);
            this.nudRetryPrimaryInterval.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudRetryPrimaryInterval.Name = "nudRetryPrimaryInterval";
            this.helpProvider1.SetShowHelp(this.nudRetryPrimaryInterval, true);
            this.nudRetryPrimaryInterval.Size = new System.Drawing.Size(48, 21);
            this.nudRetryPrimaryInterval.TabIndex = 2;
            // 
            // chkPromptForPassword
            // 
            this.chkPromptForPassword.AutoSize = true;
            this.tableLayoutPanel4.SetColumnSpan(this.chkPromptForPassword, 2);
            this.helpProvider1.SetHelpString(this.chkPromptForPassword, "When checked, AutoPilot will always prompt for a password when connecting to this network.");
            this.chkPromptForPassword.Location = new System.Drawing.Point(19, 114);
            this.chkPromptForPassword.Margin = new System.Windows.Forms.Padding(3, 17, 3, 3);
            this.chkPromptForPassword.Name = "chkPromptForPassword";
            this.helpProvider1.SetShowHelp(this.chkPromptForPassword, true);
            this.chkPromptForPassword.Size = new System.Drawing.Size(247, 17);
            this.chkPromptForPassword.TabIndex = 6;
            this.chkPromptForPassword.Text = "Always prompt for password when connecting";
            this.chkPromptForPassword.UseVisualStyleBackColor = true;
            // 
            // txtNetworkName
            // 
            this.helpProvider1.SetHelpString(this.txtNetworkName, "The network name describes this network of ARC Plus sites.");
            this.txtNetworkName.Location = new System.Drawing.Point(105, 19);
            this.txtNetworkName.Name = "txtNetworkName";
            this.helpProvider1.SetShowHelp(this.txtNetworkName, true);
            this.txtNetworkName.Size = new System.Drawing.Size(144, 21);
            this.txtNetworkName.TabIndex = 1;
            // 
            // txtPassword
            // 
            this.helpProvider1.SetHelpString(this.txtPassword, "The password used to connect to this network.");
            this.txtPassword.Location = new System.Drawing.Point(105, 73);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.helpProvider1.SetShowHelp(this.txtPassword, true);
            this.txtPassword.Size = new System.Drawing.Size(144, 21);
            this.txtPassword.TabIndex = 5;
            // 
            // txtUserName
            // 
            this.helpProvider1.SetHelpString(this.txtUserName, "The user name or the account used to connect to this network.");
            this.txtUserName.Location = new System.Drawing.Point(105, 46);
            this.txtUserName.Name = "txtUserName";
            this.helpProvider1.SetShowHelp(this.txtUserName, true);
            this.txtUserName.Size = new System.Drawing.Size(144, 21);
            this.txtUserName.TabIndex = 3;
            // 
            // chkUpdateOtherData
            // 
            this.chkUpdateOtherData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkUpdateOtherData.Checked = true;
            this.chkUpdateOtherData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.helpProvider1.SetHelpString(this.chkUpdateOtherData, "When checked, AutoPilot will update all files and data associated with this network to use the new network name.");
            this.chkUpdateOtherData.Location = new System.Drawing.Point(184, 120);
            this.chkUpdateOtherData.Name = "chkUpdateOtherData";
            this.helpProvider1.SetShowHelp(this.chkUpdateOtherData, true);
            this.chkUpdateOtherData.Size = new System.Drawing.Size(332, 32);
            this.chkUpdateOtherData.TabIndex = 0;
            this.chkUpdateOtherData.Text = "Update logged data, reports, and custom views to use the new network name";
            this.chkUpdateOtherData.Visible = false;
            // 
            // wizNetwork
            // 
            this.wizNetwork.Controls.Add(this.wpgLogging);
            this.wizNetwork.Controls.Add(this.wpgConnections);
            this.wizNetwork.Controls.Add(this.wpgAddSites);
            this.wizNetwork.Controls.Add(this.wpgConnect);
            this.wizNetwork.Controls.Add(this.wpgConnection);
            this.wizNetwork.Controls.Add(this.wpgNetName);
            this.wizNetwork.Controls.Add(this.wpgWelcome);
            this.wizNetwork.Controls.Add(this.wpgFinish);
            this.wizNetwork.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizNetwork.Location = new System.Drawing.Point(0, 0);
            this.wizNetwork.Name = "wizNetwork";
            this.wizNetwork.Page = this.wpgLogging;
            this.wizNetwork.Pages.Add(this.wpgWelcome);
            this.wizNetwork.Pages.Add(this.wpgNetName);
            this.wizNetwork.Pages.Add(this.wpgConnection);
            this.wizNetwork.Pages.Add(this.wpgConnect);
            this.wizNetwork.Pages.Add(this.wpgAddSites);
            this.wizNetwork.Pages.Add(this.wpgConnections);
            this.wizNetwork.Pages.Add(this.wpgLogging);
            this.wizNetwork.Pages.Add(this.wpgFinish);
            this.wizNetwork.Size = new System.Drawing.Size(536, 424);
            this.wizNetwork.TabIndex = 1;
            this.wizNetwork.Load += new System.EventHandler(this.wizNetwork_Load);
            // 
            // wpgLogging
            // 
            this.wpgLogging.Controls.Add(this.tableLayoutPanel2);
            this.wpgLogging.Controls.Add(this.hdrLogging);
            this.wpgLogging.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgLogging.IsFinishPage = false;
            this.wpgLogging.Location = new System.Drawing.Point(0, 0);
            this.wpgLogging.Name = "wpgLogging";
            this.wpgLogging.Size = new System.Drawing.Size(536, 424);
            this.wpgLogging.TabIndex = 5;
            this.wpgLogging.ShowFromNext += new System.EventHandler(this.wpgLogging_ShowFromNext);
            this.wpgLogging.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgLogging_BeforeCloseFromNext);
            this.wpgLogging.ClosingFromBack += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgLogging_BeforeCloseFromNext);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.ctrlSiteListLogging, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel3, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(12);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(536, 360);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // ctrlSiteListLogging
            // 
            this.ctrlSiteListLogging.Dock = System.Windows.Forms.DockStyle.Left;
            this.ctrlSiteListLogging.Enabled = false;
            this.ctrlSiteListLogging.Location = new System.Drawing.Point(12, 12);
            this.ctrlSiteListLogging.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlSiteListLogging.Name = "ctrlSiteListLogging";
            this.ctrlSiteListLogging.Size = new System.Drawing.Size(169, 336);
            this.ctrlSiteListLogging.TabIndex = 3;
            this.ctrlSiteListLogging.SelectorUnitSelected += new System.EventHandler<ValreVex.AutoPilot.Wizards.SelectorUnitSelectedEventArgs>(this.ctrlSiteListLogging_SelectorUnitSelected);
            this.ctrlSiteListLogging.SelectorUnitsSelecting += new System.EventHandler<ValreVex.AutoPilot.Wizards.CancelableSelectorUnitSelectedEventArgs>(this.ctrlSiteListLogging_SelectorUnitsSelecting);
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.optUniversalLogging);
            this.flowLayoutPanel3.Controls.Add(this.optIndividualLogging);
            this.flowLayoutPanel3.Controls.Add(this.loggingScheduleEditor1);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(193, 12);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(331, 336);
            this.flowLayoutPanel3.TabIndex = 4;
            // 
            // hdrLogging
            // 
            this.hdrLogging.BackColor = System.Drawing.SystemColors.Control;
            this.hdrLogging.CausesValidation = false;
            this.hdrLogging.Description = "Please select the sites that you would like AutoPilot to log. Use the Next Log field to specify when AutoPilot will take the first log.";
            this.hdrLogging.Dock = System.Windows.Forms.DockStyle.Top;
            this.hdrLogging.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcPlusWizardHeader;
            this.hdrLogging.Location = new System.Drawing.Point(0, 0);
            this.hdrLogging.Name = "hdrLogging";
            this.hdrLogging.Size = new System.Drawing.Size(536, 64);
            this.hdrLogging.TabIndex = 1;
            this.hdrLogging.Title = "Logging";
            // 
            // wpgConnections
            // 
            this.wpgConnections.Controls.Add(this.tableLayoutPanel5);
            this.wpgConnections.Controls.Add(this.header1);
            this.wpgConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgConnections.IsFinishPage = false;
            this.wpgConnections.Location = new System.Drawing.Point(0, 0);
            this.wpgConnections.Name = "wpgConnections";
            this.wpgConnections.Size = new System.Drawing.Size(536, 424);
            this.wpgConnections.TabIndex = 0;
            this.wpgConnections.ShowFromNext += new System.EventHandler(this.wpgConnections_ShowFromNext);
            this.wpgConnections.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgConnections_BeforeCloseFromNext);
            this.wpgConnections.ClosingFromBack += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgConnections_BeforeCloseFromNext);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.Controls.Add(this.ctrlSiteListConnections, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tabControl1, 1, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.Padding = new System.Windows.Forms.Padding(16);
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(536, 360);
            this.tableLayoutPanel5.TabIndex = 3;
            // 
            // ctrlSiteListConnections
            // 
            this.ctrlSiteListConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlSiteListConnections.Location = new System.Drawing.Point(19, 19);
            this.ctrlSiteListConnections.Name = "ctrlSiteListConnections";
            this.ctrlSiteListConnections.Size = new System.Drawing.Size(200, 322);
            this.ctrlSiteListConnections.TabIndex = 3;
            this.ctrlSiteListConnections.SelectorUnitSelected += new System.EventHandler<ValreVex.AutoPilot.Wizards.SelectorUnitSelectedEventArgs>(this.ctrlSiteListConnections_SelectorUnitSelected);
            this.ctrlSiteListConnections.SelectorUnitsSelecting += new System.EventHandler<ValreVex.AutoPilot.Wizards.CancelableSelectorUnitSelectedEventArgs>(this.ctrlSiteListConnections_SelectorUnitsSelecting);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Enabled = false;
            this.tabControl1.Location = new System.Drawing.Point(225, 19);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(292, 322);
            this.tabControl1.TabIndex = 4;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.flowLayoutPanel1);
            this.tabPage1.Controls.Add(this.tableLayoutPanel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(284, 296);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Primary Connection";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.chkKeepConnected);
            this.flowLayoutPanel1.Controls.Add(this.ctrlPrimaryConnection);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(278, 290);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // chkKeepConnected
            // 
            this.chkKeepConnected.AutoSize = true;
            this.chkKeepConnected.Location = new System.Drawing.Point(9, 6);
            this.chkKeepConnected.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.chkKeepConnected.Name = "chkKeepConnected";
            this.chkKeepConnected.Size = new System.Drawing.Size(132, 17);
            this.chkKeepConnected.TabIndex = 1;
            this.chkKeepConnected.Text = "Connect automatically";
            this.chkKeepConnected.UseVisualStyleBackColor = true;
            // 
            // ctrlPrimaryConnection
            // 
            this.ctrlPrimaryConnection.AutoSize = true;
            this.ctrlPrimaryConnection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlPrimaryConnection.Location = new System.Drawing.Point(6, 26);
            this.ctrlPrimaryConnection.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlPrimaryConnection.Name = "ctrlPrimaryConnection";
            this.ctrlPrimaryConnection.ShowCredentials = false;
            this.ctrlPrimaryConnection.Size = new System.Drawing.Size(232, 147);
            this.ctrlPrimaryConnection.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(0, 0);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.flowLayoutPanel2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(284, 248);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Backup Connection";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.chkEnableBackup);
            this.flowLayoutPanel2.Controls.Add(this.chkConnectToBackupAutomatically);
            this.flowLayoutPanel2.Controls.Add(this.chkRetryPrimary);
            this.flowLayoutPanel2.Controls.Add(this.nudRetryPrimaryInterval);
            this.flowLayoutPanel2.Controls.Add(this.lblRetryPrimaryUnits);
            this.flowLayoutPanel2.Controls.Add(this.ctrlBackupConnection);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Padding = new System.Windows.Forms.Padding(6);
            this.flowLayoutPanel2.Size = new System.Drawing.Size(278, 242);
            this.flowLayoutPanel2.TabIndex = 0;
            // 
            // lblRetryPrimaryUnits
            // 
            this.lblRetryPrimaryUnits.AutoSize = true;
            this.flowLayoutPanel2.SetFlowBreak(this.lblRetryPrimaryUnits, true);
            this.lblRetryPrimaryUnits.Location = new System.Drawing.Point(192, 51);
            this.lblRetryPrimaryUnits.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblRetryPrimaryUnits.Name = "lblRetryPrimaryUnits";
            this.lblRetryPrimaryUnits.Size = new System.Drawing.Size(52, 13);
            this.lblRetryPrimaryUnits.TabIndex = 3;
            this.lblRetryPrimaryUnits.Text = "minute(s)";
            // 
            // ctrlBackupConnection
            // 
            this.ctrlBackupConnection.AutoSize = true;
            this.ctrlBackupConnection.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlBackupConnection.Enabled = false;
            this.ctrlBackupConnection.Location = new System.Drawing.Point(6, 73);
            this.ctrlBackupConnection.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlBackupConnection.Name = "ctrlBackupConnection";
            this.ctrlBackupConnection.ShowCredentials = false;
            this.ctrlBackupConnection.Size = new System.Drawing.Size(232, 147);
            this.ctrlBackupConnection.TabIndex = 1;
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            this.header1.Description = "Please verify the primary connection details for each site. Optionally, you may configure a backup connection for each site. Note that ARC-16 sites are connected automatically.";
            this.header1.Dock = System.Windows.Forms.DockStyle.Top;
            this.header1.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcPlusWizardHeader;
            this.header1.Location = new System.Drawing.Point(0, 0);
            this.header1.Name = "header1";
            this.header1.Size = new System.Drawing.Size(536, 64);
            this.header1.TabIndex = 2;
            this.header1.Title = "Connections";
            // 
            // wpgAddSites
            // 
            this.wpgAddSites.Controls.Add(this.ctrlFullSiteList);
            this.wpgAddSites.Controls.Add(this.hdrAddSites);
            this.wpgAddSites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgAddSites.IsFinishPage = false;
            this.wpgAddSites.Location = new System.Drawing.Point(0, 0);
            this.wpgAddSites.Name = "wpgAddSites";
            this.wpgAddSites.Size = new System.Drawing.Size(536, 424);
            this.wpgAddSites.TabIndex = 0;
            this.wpgAddSites.CloseFromBack += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgAddSites_CloseFromBack);
            this.wpgAddSites.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgAddSites_BeforeCloseFromNext);
            // 
            // ctrlFullSiteList
            // 
            this.ctrlFullSiteList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlFullSiteList.Location = new System.Drawing.Point(0, 64);
            this.ctrlFullSiteList.Name = "ctrlFullSiteList";
            this.ctrlFullSiteList.Padding = new System.Windows.Forms.Padding(16);
            this.ctrlFullSiteList.Size = new System.Drawing.Size(536, 360);
            this.ctrlFullSiteList.TabIndex = 2;
            // 
            // hdrAddSites
            // 
            this.hdrAddSites.BackColor = System.Drawing.SystemColors.Control;
            this.hdrAddSites.CausesValidation = false;
            this.hdrAddSites.Description = "Please select the sites that you would like to use with AutoPilot.";
            this.hdrAddSites.Dock = System.Windows.Forms.DockStyle.Top;
            this.hdrAddSites.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcPlusWizardHeader;
            this.hdrAddSites.Location = new System.Drawing.Point(0, 0);
            this.hdrAddSites.Name = "hdrAddSites";
            this.hdrAddSites.Size = new System.Drawing.Size(536, 64);
            this.hdrAddSites.TabIndex = 1;
            this.hdrAddSites.Title = "Site List";
            // 
            // wpgConnect
            // 
            this.wpgConnect.Controls.Add(this.lblConnectionStatus);
            this.wpgConnect.Controls.Add(this.hdrConnect);
            this.wpgConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgConnect.IsFinishPage = false;
            this.wpgConnect.Location = new System.Drawing.Point(0, 0);
            this.wpgConnect.Name = "wpgConnect";
            this.wpgConnect.Size = new System.Drawing.Size(536, 424);
            this.wpgConnect.TabIndex = 0;
            this.wpgConnect.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgConnect_CloseFromNext);
            this.wpgConnect.ShowFromNext += new System.EventHandler(this.wpgConnect_ShowFromNext);
            // 
            // lblConnectionStatus
            // 
            this.lblConnectionStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblConnectionStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConnectionStatus.Location = new System.Drawing.Point(0, 64);
            this.lblConnectionStatus.Name = "lblConnectionStatus";
            this.lblConnectionStatus.Padding = new System.Windows.Forms.Padding(16);
            this.lblConnectionStatus.Size = new System.Drawing.Size(536, 360);
            this.lblConnectionStatus.TabIndex = 2;
            // 
            // hdrConnect
            // 
            this.hdrConnect.BackColor = System.Drawing.SystemColors.Control;
            this.hdrConnect.CausesValidation = false;
            this.hdrConnect.Description = "Please wait while the wizard downloads your site list.";
            this.hdrConnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.hdrConnect.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcPlusWizardHeader;
            this.hdrConnect.Location = new System.Drawing.Point(0, 0);
            this.hdrConnect.Name = "hdrConnect";
            this.hdrConnect.Size = new System.Drawing.Size(536, 64);
            this.hdrConnect.TabIndex = 1;
            this.hdrConnect.Title = "Connecting";
            // 
            // wpgConnection
            // 
            this.wpgConnection.Controls.Add(this.ctrlInitialConnectionSettings);
            this.wpgConnection.Controls.Add(this.hdrConnection);
            this.wpgConnection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgConnection.IsFinishPage = false;
            this.wpgConnection.Location = new System.Drawing.Point(0, 0);
            this.wpgConnection.Name = "wpgConnection";
            this.wpgConnection.Size = new System.Drawing.Size(536, 424);
            this.wpgConnection.TabIndex = 0;
            this.wpgConnection.ShowFromBack += new System.EventHandler(this.wpgConnection_ShowFromBack);
            this.wpgConnection.ShowFromNext += new System.EventHandler(this.wpgConnection_ShowFromNext);
            this.wpgConnection.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgConnection_BeforeCloseFromNext);
            // 
            // ctrlInitialConnectionSettings
            // 
            this.ctrlInitialConnectionSettings.AutoSize = true;
            this.ctrlInitialConnectionSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlInitialConnectionSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlInitialConnectionSettings.Location = new System.Drawing.Point(0, 64);
            this.ctrlInitialConnectionSettings.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlInitialConnectionSettings.Name = "ctrlInitialConnectionSettings";
            this.ctrlInitialConnectionSettings.Padding = new System.Windows.Forms.Padding(16);
            this.ctrlInitialConnectionSettings.ShowCredentials = false;
            this.ctrlInitialConnectionSettings.Size = new System.Drawing.Size(536, 360);
            this.ctrlInitialConnectionSettings.TabIndex = 1;
            // 
            // hdrConnection
            // 
            this.hdrConnection.BackColor = System.Drawing.SystemColors.Control;
            this.hdrConnection.CausesValidation = false;
            this.hdrConnection.Description = "Enter the IP Address for any site on this network. The wizard will download a list of all your sites.";
            this.hdrConnection.Dock = System.Windows.Forms.DockStyle.Top;
            this.hdrConnection.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcPlusWizardHeader;
            this.hdrConnection.Location = new System.Drawing.Point(0, 0);
            this.hdrConnection.Name = "hdrConnection";
            this.hdrConnection.Size = new System.Drawing.Size(536, 64);
            this.hdrConnection.TabIndex = 0;
            this.hdrConnection.Title = "Connect to your Network";
            // 
            // wpgNetName
            // 
            this.wpgNetName.Controls.Add(this.tableLayoutPanel4);
            this.wpgNetName.Controls.Add(this.hdrNetName);
            this.wpgNetName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgNetName.IsFinishPage = false;
            this.wpgNetName.Location = new System.Drawing.Point(0, 0);
            this.wpgNetName.Name = "wpgNetName";
            this.wpgNetName.Size = new System.Drawing.Size(536, 424);
            this.wpgNetName.TabIndex = 0;
            this.wpgNetName.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgNetName_CloseFromNext);
            this.wpgNetName.ShowFromBack += new System.EventHandler(this.wpgNetName_ShowFromBack);
            this.wpgNetName.ShowFromNext += new System.EventHandler(this.wpgNetName_ShowFromNext);
            this.wpgNetName.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgNetName_BeforeCloseFromNext);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.chkPromptForPassword, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.txtNetworkName, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.txtPassword, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.txtUserName, 1, 1);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(16);
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(285, 150);
            this.tableLayoutPanel4.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 21);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Network name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 48);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "User name:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 75);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Password:";
            // 
            // hdrNetName
            // 
            this.hdrNetName.BackColor = System.Drawing.SystemColors.Control;
            this.hdrNetName.CausesValidation = false;
            this.hdrNetName.Description = "Please enter a name for this network, and specify the username and password you will use to connect. The Network Name is only displayed in AutoPilot.";
            this.hdrNetName.Dock = System.Windows.Forms.DockStyle.Top;
            this.hdrNetName.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcPlusWizardHeader;
            this.hdrNetName.Location = new System.Drawing.Point(0, 0);
            this.hdrNetName.Name = "hdrNetName";
            this.hdrNetName.Size = new System.Drawing.Size(536, 64);
            this.hdrNetName.TabIndex = 0;
            this.hdrNetName.Title = "Network Name and Login";
            // 
            // wpgWelcome
            // 
            this.wpgWelcome.Controls.Add(this.infoContainer1);
            this.wpgWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgWelcome.IsFinishPage = false;
            this.wpgWelcome.Location = new System.Drawing.Point(0, 0);
            this.wpgWelcome.Name = "wpgWelcome";
            this.wpgWelcome.Size = new System.Drawing.Size(536, 424);
            this.wpgWelcome.TabIndex = 1;
            // 
            // infoContainer1
            // 
            this.infoContainer1.BackColor = System.Drawing.Color.White;
            this.infoContainer1.Controls.Add(this.label6);
            this.infoContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoContainer1.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcPlusWizard;
            this.infoContainer1.Location = new System.Drawing.Point(0, 0);
            this.infoContainer1.Name = "infoContainer1";
            this.infoContainer1.PageTitle = "Welcome to the ARC Plus Network Wizard";
            this.infoContainer1.Size = new System.Drawing.Size(536, 424);
            this.infoContainer1.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Location = new System.Drawing.Point(176, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(352, 72);
            this.label6.TabIndex = 8;
            this.label6.Text = "Use the ARC Plus Network Wizard to manage ARC Plus and ARC-16 sites in AutoPilot.";
            // 
            // wpgFinish
            // 
            this.wpgFinish.Controls.Add(this.infoContainer2);
            this.wpgFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgFinish.IsFinishPage = true;
            this.wpgFinish.Location = new System.Drawing.Point(0, 0);
            this.wpgFinish.Name = "wpgFinish";
            this.wpgFinish.Size = new System.Drawing.Size(536, 424);
            this.wpgFinish.TabIndex = 6;
            this.wpgFinish.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgFinish_CloseFromNext);
            this.wpgFinish.ShowFromNext += new System.EventHandler(this.wpgFinish_ShowFromNext);
            // 
            // infoContainer2
            // 
            this.infoContainer2.BackColor = System.Drawing.Color.White;
            this.infoContainer2.Controls.Add(this.chkUpdateOtherData);
            this.infoContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoContainer2.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcPlusWizard;
            this.infoContainer2.Location = new System.Drawing.Point(0, 0);
            this.infoContainer2.Name = "infoContainer2";
            this.infoContainer2.PageTitle = "You have completed the ARC Plus Network Wizard";
            this.infoContainer2.Size = new System.Drawing.Size(536, 424);
            this.infoContainer2.TabIndex = 0;
            // 
            // loggingScheduleEditor1
            // 
            this.loggingScheduleEditor1.AutoSize = true;
            this.loggingScheduleEditor1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.loggingScheduleEditor1.Location = new System.Drawing.Point(3, 49);
            this.loggingScheduleEditor1.Name = "loggingScheduleEditor1";
            this.loggingScheduleEditor1.Size = new System.Drawing.Size(328, 170);
            this.loggingScheduleEditor1.TabIndex = 7;
            // 
            // ArcPlusNetworkWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(582, 431);
            this.Controls.Add(this.wizNetwork);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArcPlusNetworkWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ARC Plus Network Wizard";
            ((System.ComponentModel.ISupportInitialize)(this.nudRetryPrimaryInterval)).EndInit();
            this.wizNetwork.ResumeLayout(false);
            this.wpgLogging.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.wpgConnections.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.wpgAddSites.ResumeLayout(false);
            this.wpgConnect.ResumeLayout(false);
            this.wpgConnection.ResumeLayout(false);
            this.wpgConnection.PerformLayout();
            this.wpgNetName.ResumeLayout(false);
            this.wpgNetName.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.wpgWelcome.ResumeLayout(false);
            this.infoContainer1.ResumeLayout(false);
            this.wpgFinish.ResumeLayout(false);
            this.infoContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.CheckBox chkUpdateOtherData;
        private System.Windows.Forms.RadioButton optIndividualLogging;
        private System.Windows.Forms.RadioButton optUniversalLogging;
        private System.Windows.Forms.CheckBox chkRetryPrimary;
        private System.Windows.Forms.NumericUpDown nudRetryPrimaryInterval;
        private System.Windows.Forms.CheckBox chkPromptForPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUserName;
        public System.Windows.Forms.TextBox txtNetworkName;
        private System.Windows.Forms.CheckBox chkEnableBackup;
        private ValreVex.Core.UI.Wizard.WizardPage wpgFinish;
        private ValreVex.Core.UI.Wizard.InfoContainer infoContainer2;
        private ValreVex.Core.UI.Wizard.WizardPage wpgAddSites;
        private ArcPlusSiteSelector ctrlFullSiteList;
        private ValreVex.Core.UI.Wizard.Header hdrAddSites;
        private ArcPlusSiteSelector ctrlSiteListLogging;
        private ValreVex.Core.UI.Wizard.Header hdrLogging;
        private ValreVex.Core.UI.Wizard.WizardPage wpgLogging;
        private System.Windows.Forms.Label lblRetryPrimaryUnits;
        private ValreVex.Core.UI.Wizard.InfoContainer infoContainer1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private ValreVex.Core.UI.Wizard.Header hdrNetName;
        private ValreVex.Core.UI.Wizard.WizardPage wpgConnect;
        private System.Windows.Forms.Label lblConnectionStatus;
        private ValreVex.Core.UI.Wizard.Header hdrConnect;
        private ValreVex.Core.UI.Wizard.WizardPage wpgWelcome;
        private ValreVex.Core.UI.Wizard.Header hdrConnection;
        private ArcPlusSiteSelector ctrlSiteListConnections;
        private ValreVex.Core.UI.Wizard.WizardPage wpgConnection;
        private ArcPlusConnectionSettings ctrlInitialConnectionSettings;
        private ValreVex.Core.UI.Wizard.WizardPage wpgNetName;
        private ValreVex.Core.UI.Wizard.Header header1;
        private ArcPlusConnectionSettings ctrlBackupConnection;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ArcPlusConnectionSettings ctrlPrimaryConnection;
        private System.Windows.Forms.CheckBox chkKeepConnected;
        private ValreVex.Core.UI.Wizard.Wizard wizNetwork;
        private ValreVex.Core.UI.Wizard.WizardPage wpgConnections;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.CheckBox chkConnectToBackupAutomatically;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private ValreVex.AutoPilot.Controls.LoggingScheduleEditor loggingScheduleEditor1;
    }
}
