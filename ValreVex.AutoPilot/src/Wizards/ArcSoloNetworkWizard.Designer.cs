namespace ValreVex.AutoPilot.Wizards
{
	partial class ArcSoloNetworkWizard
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

		private void InitializeComponent()
		{
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.chkPromptForPassword = new System.Windows.Forms.CheckBox();
			this.txtNetworkName = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.chkConnectAutomatically = new System.Windows.Forms.CheckBox();
			this.nudLogInterval = new System.Windows.Forms.NumericUpDown();
			this.cboLogIntervalUnits = new System.Windows.Forms.ComboBox();
			this.dtpNextLog = new System.Windows.Forms.DateTimePicker();
			this.chkUpdateOtherData = new System.Windows.Forms.CheckBox();
			this.wizArcSolo = new ValreVex.Core.UI.Wizard.Wizard();
			this.wpzNetName = new ValreVex.Core.UI.Wizard.WizardPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.header4 = new ValreVex.Core.UI.Wizard.Header();
			this.wpgWelcome = new ValreVex.Core.UI.Wizard.WizardPage();
			this.infoContainer1 = new ValreVex.Core.UI.Wizard.InfoContainer();
			this.wpgConnection = new ValreVex.Core.UI.Wizard.WizardPage();
			this.header1 = new ValreVex.Core.UI.Wizard.Header();
			this.chkUseSSL = new System.Windows.Forms.CheckBox();
			this.updPort = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.txtHostName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.wpgLogging = new ValreVex.Core.UI.Wizard.WizardPage();
			this.tlpLogging = new System.Windows.Forms.TableLayoutPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.chkEnableLogging = new System.Windows.Forms.CheckBox();
			this.header3 = new ValreVex.Core.UI.Wizard.Header();
			this.wpgFinish = new ValreVex.Core.UI.Wizard.WizardPage();
			this.infoContainer2 = new ValreVex.Core.UI.Wizard.InfoContainer();
			((System.ComponentModel.ISupportInitialize)(this.nudLogInterval)).BeginInit();
			this.wizArcSolo.SuspendLayout();
			this.wpzNetName.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.wpgWelcome.SuspendLayout();
			this.wpgConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updPort)).BeginInit();
			this.wpgLogging.SuspendLayout();
			this.tlpLogging.SuspendLayout();
			this.wpgFinish.SuspendLayout();
			this.infoContainer2.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkPromptForPassword
			// 
			this.chkPromptForPassword.AutoSize = true;
			this.helpProvider1.SetHelpString(this.chkPromptForPassword, "");
			this.chkPromptForPassword.Location = new System.Drawing.Point(22, 186);
			this.chkPromptForPassword.Name = "chkPromptForPassword";
			this.helpProvider1.SetShowHelp(this.chkPromptForPassword, true);
			this.chkPromptForPassword.Size = new System.Drawing.Size(482, 17);
			this.chkPromptForPassword.TabIndex = 13;
			this.chkPromptForPassword.Text = "Always prompt for password when connecting (this will disable an automatic connection to log).";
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
			// chkConnectAutomatically
			// 
			this.chkConnectAutomatically.AutoSize = true;
			this.helpProvider1.SetHelpString(this.chkConnectAutomatically, "When checked, AutoPilot will automatically connect to this network on startup.");
			this.chkConnectAutomatically.Location = new System.Drawing.Point(41, 168);
			this.chkConnectAutomatically.Name = "chkConnectAutomatically";
			this.helpProvider1.SetShowHelp(this.chkConnectAutomatically, true);
			this.chkConnectAutomatically.Size = new System.Drawing.Size(132, 17);
			this.chkConnectAutomatically.TabIndex = 12;
			this.chkConnectAutomatically.Text = "Connect automatically";
			this.chkConnectAutomatically.UseVisualStyleBackColor = true;
			// 
			// nudLogInterval
			// 
			this.helpProvider1.SetHelpString(this.nudLogInterval, "The rate at which AutoPilot will take a log.");
			this.nudLogInterval.Location = new System.Drawing.Point(69, 3);
			this.nudLogInterval.Maximum = new decimal(new int[] {
			999,
			0,
			0,
			0});
			this.nudLogInterval.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.nudLogInterval.Name = "nudLogInterval";
			this.helpProvider1.SetShowHelp(this.nudLogInterval, true);
			this.nudLogInterval.Size = new System.Drawing.Size(59, 21);
			this.nudLogInterval.TabIndex = 1;
			this.nudLogInterval.Value = new decimal(new int[] {
			4,
			0,
			0,
			0});
			// 
			// cboLogIntervalUnits
			// 
			this.cboLogIntervalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLogIntervalUnits.FormattingEnabled = true;
			this.helpProvider1.SetHelpString(this.cboLogIntervalUnits, "The units for the rate at which AutoPilot will log.");
			this.cboLogIntervalUnits.Items.AddRange(new object[] {
			"Hours",
			"Minutes"});
			this.cboLogIntervalUnits.Location = new System.Drawing.Point(134, 3);
			this.cboLogIntervalUnits.Name = "cboLogIntervalUnits";
			this.helpProvider1.SetShowHelp(this.cboLogIntervalUnits, true);
			this.cboLogIntervalUnits.Size = new System.Drawing.Size(121, 21);
			this.cboLogIntervalUnits.TabIndex = 2;
			// 
			// dtpNextLog
			// 
			this.tlpLogging.SetColumnSpan(this.dtpNextLog, 2);
			this.dtpNextLog.CustomFormat = "HH:mm";
			this.dtpNextLog.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.helpProvider1.SetHelpString(this.dtpNextLog, "The time of day when AutoPilot will next log this site. AutoPilot will use this value to establish a logging pattern for consistency.");
			this.dtpNextLog.Location = new System.Drawing.Point(69, 30);
			this.dtpNextLog.Name = "dtpNextLog";
			this.helpProvider1.SetShowHelp(this.dtpNextLog, true);
			this.dtpNextLog.ShowUpDown = true;
			this.dtpNextLog.Size = new System.Drawing.Size(59, 21);
			this.dtpNextLog.TabIndex = 4;
			// 
			// chkUpdateOtherData
			// 
			this.chkUpdateOtherData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.chkUpdateOtherData.Checked = true;
			this.chkUpdateOtherData.CheckState = System.Windows.Forms.CheckState.Checked;
			this.helpProvider1.SetHelpString(this.chkUpdateOtherData, "When checked, AutoPilot will update all files and data associated with this site to use the new site name.");
			this.chkUpdateOtherData.Location = new System.Drawing.Point(173, 133);
			this.chkUpdateOtherData.Name = "chkUpdateOtherData";
			this.helpProvider1.SetShowHelp(this.chkUpdateOtherData, true);
			this.chkUpdateOtherData.Size = new System.Drawing.Size(324, 32);
			this.chkUpdateOtherData.TabIndex = 9;
			this.chkUpdateOtherData.Text = "Update logged data, reports, and custom";
			this.chkUpdateOtherData.Visible = false;
			// 
			// wizArcSolo
			// 
			this.wizArcSolo.Controls.Add(this.wpgFinish);
			this.wizArcSolo.Controls.Add(this.wpgLogging);
			this.wizArcSolo.Controls.Add(this.wpgConnection);
			this.wizArcSolo.Controls.Add(this.wpzNetName);
			this.wizArcSolo.Controls.Add(this.wpgWelcome);
			this.wizArcSolo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizArcSolo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizArcSolo.Location = new System.Drawing.Point(0, 0);
			this.wizArcSolo.Name = "wizArcSolo";
			this.wizArcSolo.Page = this.wpgFinish;
			this.wizArcSolo.Pages.Add(this.wpgWelcome);
			this.wizArcSolo.Pages.Add(this.wpzNetName);
			this.wizArcSolo.Pages.Add(this.wpgConnection);
			this.wizArcSolo.Pages.Add(this.wpgLogging);
			this.wizArcSolo.Pages.Add(this.wpgFinish);
			this.wizArcSolo.Size = new System.Drawing.Size(572, 421);
			this.wizArcSolo.TabIndex = 8;
			// 
			// wpzNetName
			// 
			this.wpzNetName.Controls.Add(this.chkPromptForPassword);
			this.wpzNetName.Controls.Add(this.tableLayoutPanel4);
			this.wpzNetName.Controls.Add(this.header4);
			this.wpzNetName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpzNetName.IsFinishPage = false;
			this.wpzNetName.Location = new System.Drawing.Point(0, 0);
			this.wpzNetName.Name = "wpzNetName";
			this.wpzNetName.Size = new System.Drawing.Size(572, 373);
			this.wpzNetName.TabIndex = 0;
			this.wpzNetName.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpzNetName_CloseFromNext);
			this.wpzNetName.ShowFromBack += new System.EventHandler(this.wpzNetName_ShowFromBack);
			this.wpzNetName.ShowFromNext += new System.EventHandler(this.wpzNetName_ShowFromNext);
			this.wpzNetName.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpzNetName_ClosingFromNext);
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.AutoSize = true;
			this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel4.ColumnCount = 2;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel4.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.txtNetworkName, 1, 0);
			this.tableLayoutPanel4.Controls.Add(this.txtPassword, 1, 2);
			this.tableLayoutPanel4.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.label5, 0, 2);
			this.tableLayoutPanel4.Controls.Add(this.txtUserName, 1, 1);
			this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 67);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(16);
			this.tableLayoutPanel4.RowCount = 4;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.Size = new System.Drawing.Size(268, 113);
			this.tableLayoutPanel4.TabIndex = 8;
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
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(19, 75);
			this.label5.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(57, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Password:";
			// 
			// header4
			// 
			this.header4.BackColor = System.Drawing.SystemColors.Control;
			this.header4.CausesValidation = false;
			this.header4.Description = "Please enter a name for this network, and specify the username and password you will use to connect. The network name is only displayed in AutoPilot.";
			this.header4.Dock = System.Windows.Forms.DockStyle.Top;
			this.header4.Image = global::ValreVex.AutoPilot.Properties.Resources.White;
			this.header4.Location = new System.Drawing.Point(0, 0);
			this.header4.Name = "header4";
			this.header4.Size = new System.Drawing.Size(572, 64);
			this.header4.TabIndex = 0;
			this.header4.Title = "Network Name and Login";
			// 
			// wpgWelcome
			// 
			this.wpgWelcome.Controls.Add(this.infoContainer1);
			this.wpgWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpgWelcome.IsFinishPage = false;
			this.wpgWelcome.Location = new System.Drawing.Point(0, 0);
			this.wpgWelcome.Name = "wpgWelcome";
			this.wpgWelcome.Size = new System.Drawing.Size(572, 373);
			this.wpgWelcome.TabIndex = 2;
			// 
			// infoContainer1
			// 
			this.infoContainer1.BackColor = System.Drawing.Color.White;
			this.infoContainer1.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcSoloWizard;
			this.infoContainer1.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.infoContainer1.Location = new System.Drawing.Point(0, 0);
			this.infoContainer1.Name = "infoContainer1";
			this.infoContainer1.PageTitle = "Welcome to the ARC Solo Wizard";
			this.infoContainer1.Size = new System.Drawing.Size(572, 373);
			this.infoContainer1.TabIndex = 0;
			// 
			// wpgConnection
			// 
			this.wpgConnection.Controls.Add(this.chkConnectAutomatically);
			this.wpgConnection.Controls.Add(this.header1);
			this.wpgConnection.Controls.Add(this.chkUseSSL);
			this.wpgConnection.Controls.Add(this.updPort);
			this.wpgConnection.Controls.Add(this.label3);
			this.wpgConnection.Controls.Add(this.txtHostName);
			this.wpgConnection.Controls.Add(this.label4);
			this.wpgConnection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpgConnection.IsFinishPage = false;
			this.wpgConnection.Location = new System.Drawing.Point(0, 0);
			this.wpgConnection.Name = "wpgConnection";
			this.wpgConnection.Size = new System.Drawing.Size(572, 373);
			this.wpgConnection.TabIndex = 1;
			this.wpgConnection.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgConnection_ClosingFromNext);
			// 
			// header1
			// 
			this.header1.BackColor = System.Drawing.SystemColors.Control;
			this.header1.CausesValidation = false;
			this.header1.Description = "Enter the Host IP, Port and whether to use SSL and connect automatically.";
			this.header1.Dock = System.Windows.Forms.DockStyle.Top;
			this.header1.Image = global::ValreVex.AutoPilot.Properties.Resources.White;
			this.header1.Location = new System.Drawing.Point(0, 0);
			this.header1.Name = "header1";
			this.header1.Size = new System.Drawing.Size(572, 64);
			this.header1.TabIndex = 11;
			this.header1.Title = "Connection";
			this.header1.Load += new System.EventHandler(this.header1_Load);
			// 
			// chkUseSSL
			// 
			this.chkUseSSL.AutoSize = true;
			this.chkUseSSL.Location = new System.Drawing.Point(41, 137);
			this.chkUseSSL.Name = "chkUseSSL";
			this.chkUseSSL.Size = new System.Drawing.Size(64, 17);
			this.chkUseSSL.TabIndex = 10;
			this.chkUseSSL.Text = "Use SSL";
			this.chkUseSSL.UseVisualStyleBackColor = true;
			// 
			// updPort
			// 
			this.updPort.Location = new System.Drawing.Point(173, 107);
			this.updPort.Maximum = new decimal(new int[] {
			65535,
			0,
			0,
			0});
			this.updPort.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.updPort.Name = "updPort";
			this.updPort.Size = new System.Drawing.Size(62, 21);
			this.updPort.TabIndex = 9;
			this.updPort.Value = new decimal(new int[] {
			80,
			0,
			0,
			0});
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(136, 109);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(31, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "Port:";
			// 
			// txtHostName
			// 
			this.txtHostName.Location = new System.Drawing.Point(173, 80);
			this.txtHostName.Name = "txtHostName";
			this.txtHostName.Size = new System.Drawing.Size(218, 21);
			this.txtHostName.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(41, 83);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(126, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Hostname or IP address:";
			// 
			// wpgLogging
			// 
			this.wpgLogging.Controls.Add(this.tlpLogging);
			this.wpgLogging.Controls.Add(this.chkEnableLogging);
			this.wpgLogging.Controls.Add(this.header3);
			this.wpgLogging.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpgLogging.IsFinishPage = false;
			this.wpgLogging.Location = new System.Drawing.Point(0, 0);
			this.wpgLogging.Name = "wpgLogging";
			this.wpgLogging.Size = new System.Drawing.Size(572, 373);
			this.wpgLogging.TabIndex = 4;
			// 
			// tlpLogging
			// 
			this.tlpLogging.ColumnCount = 3;
			this.tlpLogging.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLogging.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLogging.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpLogging.Controls.Add(this.label6, 0, 0);
			this.tlpLogging.Controls.Add(this.nudLogInterval, 1, 0);
			this.tlpLogging.Controls.Add(this.cboLogIntervalUnits, 2, 0);
			this.tlpLogging.Controls.Add(this.label7, 0, 1);
			this.tlpLogging.Controls.Add(this.dtpNextLog, 1, 1);
			this.tlpLogging.Enabled = false;
			this.tlpLogging.Location = new System.Drawing.Point(22, 101);
			this.tlpLogging.Name = "tlpLogging";
			this.tlpLogging.RowCount = 2;
			this.tlpLogging.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpLogging.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpLogging.Size = new System.Drawing.Size(312, 64);
			this.tlpLogging.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 6);
			this.label6.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(55, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Log every";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(3, 33);
			this.label7.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 13);
			this.label7.TabIndex = 3;
			this.label7.Text = "Next log at";
			// 
			// chkEnableLogging
			// 
			this.chkEnableLogging.AutoSize = true;
			this.chkEnableLogging.Location = new System.Drawing.Point(22, 81);
			this.chkEnableLogging.Name = "chkEnableLogging";
			this.chkEnableLogging.Size = new System.Drawing.Size(150, 17);
			this.chkEnableLogging.TabIndex = 2;
			this.chkEnableLogging.Text = "Enable logging on this site";
			this.chkEnableLogging.UseVisualStyleBackColor = true;
			this.chkEnableLogging.CheckedChanged += new System.EventHandler(this.chkEnableLogging_CheckedChanged);
			// 
			// header3
			// 
			this.header3.BackColor = System.Drawing.SystemColors.Control;
			this.header3.CausesValidation = false;
			this.header3.Description = "Please specify if you want to enable logging. Use the Next Log field to specify when AutoPilot will take the first log.";
			this.header3.Dock = System.Windows.Forms.DockStyle.Top;
			this.header3.Image = global::ValreVex.AutoPilot.Properties.Resources.White;
			this.header3.Location = new System.Drawing.Point(0, 0);
			this.header3.Name = "header3";
			this.header3.Size = new System.Drawing.Size(572, 64);
			this.header3.TabIndex = 0;
			this.header3.Title = "Logging";
			// 
			// wpgFinish
			// 
			this.wpgFinish.Controls.Add(this.infoContainer2);
			this.wpgFinish.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpgFinish.IsFinishPage = true;
			this.wpgFinish.Location = new System.Drawing.Point(0, 0);
			this.wpgFinish.Name = "wpgFinish";
			this.wpgFinish.Size = new System.Drawing.Size(572, 373);
			this.wpgFinish.TabIndex = 5;
			this.wpgFinish.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgFinish_CloseFromNext);
			this.wpgFinish.ShowFromNext += new System.EventHandler(this.wpgFinish_ShowFromNext);
			// 
			// infoContainer2
			// 
			this.infoContainer2.BackColor = System.Drawing.Color.White;
			this.infoContainer2.Controls.Add(this.chkUpdateOtherData);
			this.infoContainer2.Image = global::ValreVex.AutoPilot.Properties.Resources.ArcSoloWizard;
			this.infoContainer2.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.infoContainer2.Location = new System.Drawing.Point(0, 0);
			this.infoContainer2.Name = "infoContainer2";
			this.infoContainer2.PageTitle = "You have completed the ARC Solo Wizard";
			this.infoContainer2.Size = new System.Drawing.Size(572, 373);
			this.infoContainer2.TabIndex = 0;
			// 
			// ArcSoloNetworkWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(572, 421);
			this.Controls.Add(this.wizArcSolo);
			this.Name = "ArcSoloNetworkWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ARC Solo Network Wizard";
			this.Load += new System.EventHandler(this.ArcSoloNetworkWizard_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudLogInterval)).EndInit();
			this.wizArcSolo.ResumeLayout(false);
			this.wpzNetName.ResumeLayout(false);
			this.wpzNetName.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.wpgWelcome.ResumeLayout(false);
			this.wpgConnection.ResumeLayout(false);
			this.wpgConnection.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.updPort)).EndInit();
			this.wpgLogging.ResumeLayout(false);
			this.wpgLogging.PerformLayout();
			this.tlpLogging.ResumeLayout(false);
			this.tlpLogging.PerformLayout();
			this.wpgFinish.ResumeLayout(false);
			this.infoContainer2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private ValreVex.Core.UI.Wizard.Wizard wizArcSolo;
		private ValreVex.Core.UI.Wizard.WizardPage wpgConnection;
		private System.Windows.Forms.CheckBox chkUseSSL;
		private System.Windows.Forms.NumericUpDown updPort;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtHostName;
		private System.Windows.Forms.Label label4;
		private ValreVex.Core.UI.Wizard.WizardPage wpgWelcome;
		private ValreVex.Core.UI.Wizard.InfoContainer infoContainer1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private ValreVex.Core.UI.Wizard.WizardPage wpgLogging;
		private ValreVex.Core.UI.Wizard.WizardPage wpgFinish;
		private ValreVex.Core.UI.Wizard.InfoContainer infoContainer2;
		private System.Windows.Forms.CheckBox chkUpdateOtherData;
		private ValreVex.Core.UI.Wizard.Header header1;
		private ValreVex.Core.UI.Wizard.Header header3;
		private ValreVex.Core.UI.Wizard.WizardPage wpzNetName;
		private ValreVex.Core.UI.Wizard.Header header4;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox txtNetworkName;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.CheckBox chkConnectAutomatically;
		private System.Windows.Forms.CheckBox chkEnableLogging;
		private System.Windows.Forms.TableLayoutPanel tlpLogging;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown nudLogInterval;
		private System.Windows.Forms.ComboBox cboLogIntervalUnits;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.DateTimePicker dtpNextLog;
		private System.Windows.Forms.CheckBox chkPromptForPassword;
	}
}
