using System;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using ValreVex.AutoPilot.Properties;
using ColumnStyle = System.Windows.Forms.ColumnStyle;

namespace ValreVex.AutoPilot.Dialogs
{
	internal partial class Options : Form
	{
		/// <summary>
		/// Designer-built layout; many controls two-way bind to Settings.Default, so edits apply
		/// before Apply or OK.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			UltraDataColumn ultraDataColumn1 = new UltraDataColumn("Answer");
			UltraDataColumn ultraDataColumn2 = new UltraDataColumn("Modem");
			UltraDataColumn ultraDataColumn3 = new UltraDataColumn("Number of Rings");
			UltraDataColumn ultraDataColumn4 = new UltraDataColumn("InitString");
			UltraGridBand ultraGridBand1 = new UltraGridBand("Band 0", -1);
			UltraGridColumn ultraGridColumn1 = new UltraGridColumn("Answer");
			UltraGridColumn ultraGridColumn2 = new UltraGridColumn("Modem");
			UltraGridColumn ultraGridColumn3 = new UltraGridColumn("Number of Rings");
			UltraGridColumn ultraGridColumn4 = new UltraGridColumn("InitString");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Options));
			this.udsIncomingCalls = new UltraDataSource(this.components);
			this.dlgSoundFiles = new OpenFileDialog();
			this.dlgCustomViews = new OpenFileDialog();
			this.helpProvider1 = new HelpProvider();
			this.optSqlTrustedConnection = new RadioButton();
			this.optSqlSpecifyAccount = new RadioButton();
			this.txtSqlPassword = new TextBox();
			this.optTsv = new RadioButton();
			this.optCsv = new RadioButton();
			this.cboTextLogArchiveUnits = new ComboBox();
			this.optArhiveTextLog = new RadioButton();
			this.optDeleteTextLog = new RadioButton();
			this.optNeverArhiveTextLog = new RadioButton();
			this.txtConfirmPassword = new TextBox();
			this.txtPassword = new TextBox();
			this.chkConfigPassword = new CheckBox();
			this.grdIncomingCalls = new UltraGrid();
			this.numDisconnectPeriod = new NumericUpDown();
			this.optDisconnectAfterPeriod = new RadioButton();
			this.optDisconnectAfterLogging = new RadioButton();
			this.txtSmtpPassword = new TextBox();
			this.chkEmailAlarms = new CheckBox();
			this.lblEmailAlarms = new Label();
			this.txtEmailAlarms = new TextBox();
			this.nudMaxLogSize = new NumericUpDown();
			this.chkTopMost = new CheckBox();
			this.chkTimeSync = new CheckBox();
			this.numTimeSync = new NumericUpDown();
			this.chkShowSiteListWarning = new CheckBox();
			this.numReconnectDelay = new NumericUpDown();
			this.chkPromptShutdown = new CheckBox();
			this.chkReportSingleClick = new CheckBox();
			this.chkSiteSingleClick = new CheckBox();
			this.chkCustomViewSingleClick = new CheckBox();
			this.chkDisplayViewInNewWindow = new CheckBox();
			this.txtStartupView = new TextBox();
			this.chkDisplayViewFullScreen = new CheckBox();
			this.chkOpenViewOnStartup = new CheckBox();
			this.chkShowDesktopAlert = new CheckBox();
			this.txtAlarmSound = new TextBox();
			this.numLoopDelay = new NumericUpDown();
			this.chkStopLooping = new CheckBox();
			this.numLoopTimeout = new NumericUpDown();
			this.chkPlaySound = new CheckBox();
			this.chkLoopSound = new CheckBox();
			this.chkNewAlarmDialog = new CheckBox();
			this.chkLogHiddenChannels = new CheckBox();
			this.nudLoggingRetryDelay = new NumericUpDown();
			this.chkLogAfterCritical = new CheckBox();
			this.chkLogAfterWarningAlarm = new CheckBox();
			this.numLogAlarmDelay = new NumericUpDown();
			this.chkEnableSql = new CheckBox();
			this.cboSqlDatabase = new ComboBox();
			this.txtSqlServer = new TextBox();
			this.txtSqlUserName = new TextBox();
			this.nudTextLogArchiveInterval = new NumericUpDown();
			this.chkEnableTextLogging = new CheckBox();
			this.txtSmtpServer = new TextBox();
			this.txtSmtpUser = new TextBox();
			this.chkSmtpAuth = new CheckBox();
			this.numSmtpPort = new NumericUpDown();
			this.txtFromAddress = new TextBox();
			this.chkSmtpSsl = new CheckBox();
			this.nudJetStartupDelay = new NumericUpDown();
			this.nudJetDisconnectDelay = new NumericUpDown();
			this.nudJetNewValueDelay = new NumericUpDown();
			this.nudJetDataTimeout = new NumericUpDown();
			this.nudJetMaxDataAge = new NumericUpDown();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.btnApply = new Button();
			this.btnHelp = new Button();
			this.tabOptions = new TabControl();
			this.tpgGeneral = new TabPage();
			this.tlpGeneral = new TableLayoutPanel();
			this.grpGeneralTime = new GroupBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label5 = new Label();
			this.label6 = new Label();
			this.grpGeneralConnections = new GroupBox();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.label13 = new Label();
			this.label14 = new Label();
			this.groupBox4 = new GroupBox();
			this.btnBrowseCustomViewFolder = new Button();
			this.txtCustomViewFolder = new TextBox();
			this.chkUseDefaultCustomViewFolder = new CheckBox();
			this.tpgNavigator = new TabPage();
			this.tlpNavigator = new TableLayoutPanel();
			this.grpNavigatorSelections = new GroupBox();
			this.tableLayoutPanel4 = new TableLayoutPanel();
			this.flowLayoutPanel3 = new FlowLayoutPanel();
			this.label15 = new Label();
			this.btnBrowseStartupView = new Button();
			this.tpgDefaultView = new TabPage();
			this.panel1 = new Panel();
			this.groupBox3 = new GroupBox();
			this.optGscCommandAisRaise = new RadioButton();
			this.optGscCommandAisLower = new RadioButton();
			this.groupBox2 = new GroupBox();
			this.tableLayoutPanel6 = new TableLayoutPanel();
			this.optGscTopToBottom = new RadioButton();
			this.optGscLeftToRight = new RadioButton();
			this.tpgAlarmNotification = new TabPage();
			this.tlpAlarmNotification = new TableLayoutPanel();
			this.grpSound = new GroupBox();
			this.tlpAlarmSound = new TableLayoutPanel();
			this.flowLayoutPanel2 = new FlowLayoutPanel();
			this.label1 = new Label();
			this.btnBrowseSoundFile = new Button();
			this.btnPlayAlarmSound = new Button();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.optSoundForAllAlarms = new RadioButton();
			this.optSoundForCriticalAlarmsOnly = new RadioButton();
			this.groupBox1 = new GroupBox();
			this.tableLayoutPanel3 = new TableLayoutPanel();
			this.optEmailAllAlarms = new RadioButton();
			this.optEmailCriticalAlarmsOnly = new RadioButton();
			this.lnkSelectiveAlarmEmail = new LinkLabel();
			this.tpgLogging = new TabPage();
			this.tlpLogging = new TableLayoutPanel();
			this.label24 = new Label();
			this.label25 = new Label();
			this.label22 = new Label();
			this.label23 = new Label();
			this.tableLayoutPanel7 = new TableLayoutPanel();
			this.tableLayoutPanel8 = new TableLayoutPanel();
			this.label38 = new Label();
			this.label39 = new Label();
			this.tlpLogLocation = new TableLayoutPanel();
			this.txtLogLocation = new TextBox();
			this.btnBrowseLogLocation = new Button();
			this.lbxAvailableDrives = new ListBox();
			this.chkUseDefaultLogLocation = new CheckBox();
			this.label40 = new Label();
			this.tpgSqlServer = new TabPage();
			this.tlpSqlServer = new TableLayoutPanel();
			this.label21 = new Label();
			this.tlpSql = new TableLayoutPanel();
			this.tableLayoutPanel5 = new TableLayoutPanel();
			this.btnNewSqlDatabase = new Button();
			this.label8 = new Label();
			this.label9 = new Label();
			this.lblSqlUserName = new Label();
			this.lblSqlPassword = new Label();
			this.tpgTextFileLogging = new TabPage();
			this.tlpTextFileLogging = new TableLayoutPanel();
			this.grpTextLogArchiving = new GroupBox();
			this.tlpFileMaintenance = new TableLayoutPanel();
			this.flpTextLogArchiveSettings = new FlowLayoutPanel();
			this.label26 = new Label();
			this.label27 = new Label();
			this.tpgSecurity = new TabPage();
			this.tlpSecurity = new TableLayoutPanel();
			this.chkRequireCtrlClick = new CheckBox();
			this.label11 = new Label();
			this.label12 = new Label();
			this.tpgIncomingCalls = new TabPage();
			this.tlpIncomingCalls = new TableLayoutPanel();
			this.label10 = new Label();
			this.label7 = new Label();
			this.tpgEmail = new TabPage();
			this.tlpEmail = new TableLayoutPanel();
			this.label16 = new Label();
			this.label20 = new Label();
			this.label19 = new Label();
			this.label17 = new Label();
			this.label18 = new Label();
			this.tpgJet = new TabPage();
			this.flowLayoutPanel4 = new FlowLayoutPanel();
			this.label28 = new Label();
			this.label29 = new Label();
			this.label30 = new Label();
			this.label31 = new Label();
			this.label32 = new Label();
			this.label33 = new Label();
			this.label34 = new Label();
			this.label35 = new Label();
			this.label36 = new Label();
			this.label37 = new Label();
			this.tableLayoutPanel9 = new TableLayoutPanel();
			((ISupportInitialize)(this.udsIncomingCalls)).BeginInit();
			((ISupportInitialize)(this.grdIncomingCalls)).BeginInit();
			((ISupportInitialize)(this.numDisconnectPeriod)).BeginInit();
			((ISupportInitialize)(this.nudMaxLogSize)).BeginInit();
			((ISupportInitialize)(this.numTimeSync)).BeginInit();
			((ISupportInitialize)(this.numReconnectDelay)).BeginInit();
			((ISupportInitialize)(this.numLoopDelay)).BeginInit();
			((ISupportInitialize)(this.numLoopTimeout)).BeginInit();
			((ISupportInitialize)(this.nudLoggingRetryDelay)).BeginInit();
			((ISupportInitialize)(this.numLogAlarmDelay)).BeginInit();
			((ISupportInitialize)(this.nudTextLogArchiveInterval)).BeginInit();
			((ISupportInitialize)(this.numSmtpPort)).BeginInit();
			((ISupportInitialize)(this.nudJetStartupDelay)).BeginInit();
			((ISupportInitialize)(this.nudJetDisconnectDelay)).BeginInit();
			((ISupportInitialize)(this.nudJetNewValueDelay)).BeginInit();
			((ISupportInitialize)(this.nudJetDataTimeout)).BeginInit();
			((ISupportInitialize)(this.nudJetMaxDataAge)).BeginInit();
			this.tabOptions.SuspendLayout();
			this.tpgGeneral.SuspendLayout();
			this.tlpGeneral.SuspendLayout();
			this.grpGeneralTime.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.grpGeneralConnections.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tpgNavigator.SuspendLayout();
			this.tlpNavigator.SuspendLayout();
			this.grpNavigatorSelections.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.tpgDefaultView.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.tpgAlarmNotification.SuspendLayout();
			this.tlpAlarmNotification.SuspendLayout();
			this.grpSound.SuspendLayout();
			this.tlpAlarmSound.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tpgLogging.SuspendLayout();
			this.tlpLogging.SuspendLayout();
			this.tableLayoutPanel7.SuspendLayout();
			this.tableLayoutPanel8.SuspendLayout();
			this.tlpLogLocation.SuspendLayout();
			this.tpgSqlServer.SuspendLayout();
			this.tlpSqlServer.SuspendLayout();
			this.tlpSql.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.tpgTextFileLogging.SuspendLayout();
			this.tlpTextFileLogging.SuspendLayout();
			this.grpTextLogArchiving.SuspendLayout();
			this.tlpFileMaintenance.SuspendLayout();
			this.flpTextLogArchiveSettings.SuspendLayout();
			this.tpgSecurity.SuspendLayout();
			this.tlpSecurity.SuspendLayout();
			this.tpgIncomingCalls.SuspendLayout();
			this.tlpIncomingCalls.SuspendLayout();
			this.tpgEmail.SuspendLayout();
			this.tlpEmail.SuspendLayout();
			this.tpgJet.SuspendLayout();
			this.flowLayoutPanel4.SuspendLayout();
			this.tableLayoutPanel9.SuspendLayout();
			this.SuspendLayout();
			// 
			// udsIncomingCalls
			// 
			ultraDataColumn1.DataType = typeof(bool);
			ultraDataColumn3.DataType = typeof(int);
			ultraDataColumn4.DefaultValue = "";
			this.udsIncomingCalls.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4});
			// 
			// dlgSoundFiles
			// 
			this.dlgSoundFiles.Filter = "WAV files (*.wav)|*.wav";
			this.dlgSoundFiles.Title = "Alarm Sound";
			// 
			// dlgCustomViews
			// 
			this.dlgCustomViews.Title = "Custom View";
			// 
			// optSqlTrustedConnection
			// 
			this.optSqlTrustedConnection.AutoSize = true;
			this.optSqlTrustedConnection.Checked = true;
			this.tlpSql.SetColumnSpan(this.optSqlTrustedConnection, 2);
			this.helpProvider1.SetHelpString(this.optSqlTrustedConnection, "When selected, AutoPilot will use your Windows account credentials to access the" +
        " SQL server.");
			this.optSqlTrustedConnection.Location = new System.Drawing.Point(3, 70);
			this.optSqlTrustedConnection.Margin = new Padding(3, 15, 3, 3);
			this.optSqlTrustedConnection.Name = "optSqlTrustedConnection";
			this.helpProvider1.SetShowHelp(this.optSqlTrustedConnection, true);
			this.optSqlTrustedConnection.Size = new System.Drawing.Size(180, 17);
			this.optSqlTrustedConnection.TabIndex = 4;
			this.optSqlTrustedConnection.TabStop = true;
			this.optSqlTrustedConnection.Text = "Use integrated Windows security";
			this.optSqlTrustedConnection.UseVisualStyleBackColor = true;
			this.optSqlTrustedConnection.CheckedChanged += new System.EventHandler(this.optSqlTrustedConnection_CheckedChanged);
			// 
			// optSqlSpecifyAccount
			// 
			this.optSqlSpecifyAccount.AutoSize = true;
			this.tlpSql.SetColumnSpan(this.optSqlSpecifyAccount, 2);
			this.helpProvider1.SetHelpString(this.optSqlSpecifyAccount, "When selected, AutoPilot will use the specified user name and password to connect" +
        " to the SQL server.");
			this.optSqlSpecifyAccount.Location = new System.Drawing.Point(3, 93);
			this.optSqlSpecifyAccount.Name = "optSqlSpecifyAccount";
			this.helpProvider1.SetShowHelp(this.optSqlSpecifyAccount, true);
			this.optSqlSpecifyAccount.Size = new System.Drawing.Size(190, 17);
			this.optSqlSpecifyAccount.TabIndex = 5;
			this.optSqlSpecifyAccount.Text = "Specify a user name and password";
			this.optSqlSpecifyAccount.UseVisualStyleBackColor = true;
			this.optSqlSpecifyAccount.CheckedChanged += new System.EventHandler(this.optSqlTrustedConnection_CheckedChanged);
			// 
			// txtSqlPassword
			// 
			this.txtSqlPassword.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtSqlPassword, "The password of the account with permission to write to the AutoPilot database o" +
        "n the SQL server.");
			this.txtSqlPassword.Location = new System.Drawing.Point(90, 148);
			this.txtSqlPassword.Name = "txtSqlPassword";
			this.helpProvider1.SetShowHelp(this.txtSqlPassword, true);
			this.txtSqlPassword.Size = new System.Drawing.Size(198, 20);
			this.txtSqlPassword.TabIndex = 9;
			this.txtSqlPassword.UseSystemPasswordChar = true;
			// 
			// optTsv
			// 
			this.optTsv.AutoSize = true;
			this.optTsv.Enabled = false;
			this.helpProvider1.SetHelpString(this.optTsv, "When selected, AutoPilot will use a tab separated value format for the text log.");
			this.optTsv.Location = new System.Drawing.Point(165, 38);
			this.optTsv.Name = "optTsv";
			this.helpProvider1.SetShowHelp(this.optTsv, true);
			this.optTsv.Size = new System.Drawing.Size(128, 17);
			this.optTsv.TabIndex = 2;
			this.optTsv.TabStop = true;
			this.optTsv.Text = "Tab separated values";
			this.optTsv.UseVisualStyleBackColor = true;
			// 
			// optCsv
			// 
			this.optCsv.AutoSize = true;
			this.optCsv.Enabled = false;
			this.helpProvider1.SetHelpString(this.optCsv, "When selected, AutoPilot will use a comma separated value format for the text log" +
        ".");
			this.optCsv.Location = new System.Drawing.Point(15, 38);
			this.optCsv.Name = "optCsv";
			this.helpProvider1.SetShowHelp(this.optCsv, true);
			this.optCsv.Size = new System.Drawing.Size(144, 17);
			this.optCsv.TabIndex = 1;
			this.optCsv.TabStop = true;
			this.optCsv.Text = "Comma separated values";
			this.optCsv.UseVisualStyleBackColor = true;
			// 
			// cboTextLogArchiveUnits
			// 
			this.cboTextLogArchiveUnits.FormattingEnabled = true;
			this.helpProvider1.SetHelpString(this.cboTextLogArchiveUnits, "AutoPilot will delete/archive text log files using the specified schedule.");
			this.cboTextLogArchiveUnits.Items.AddRange(new object[] {
            "Days",
            "Months",
            "Rows",
            "KB"});
			this.cboTextLogArchiveUnits.Location = new System.Drawing.Point(208, 3);
			this.cboTextLogArchiveUnits.Name = "cboTextLogArchiveUnits";
			this.helpProvider1.SetShowHelp(this.cboTextLogArchiveUnits, true);
			this.cboTextLogArchiveUnits.Size = new System.Drawing.Size(64, 21);
			this.cboTextLogArchiveUnits.TabIndex = 2;
			// 
			// optArhiveTextLog
			// 
			this.optArhiveTextLog.AutoSize = true;
			this.helpProvider1.SetHelpString(this.optArhiveTextLog, "When selected, AutoPilot will periodically move text log files to the archive lo" +
        "cation.");
			this.optArhiveTextLog.Location = new System.Drawing.Point(9, 55);
			this.optArhiveTextLog.Name = "optArhiveTextLog";
			this.helpProvider1.SetShowHelp(this.optArhiveTextLog, true);
			this.optArhiveTextLog.Size = new System.Drawing.Size(163, 17);
			this.optArhiveTextLog.TabIndex = 2;
			this.optArhiveTextLog.Text = "Automatically archive log files";
			this.optArhiveTextLog.UseVisualStyleBackColor = true;
			this.optArhiveTextLog.CheckedChanged += new System.EventHandler(this.optNeverArhiveTextLog_CheckedChanged);
			// 
			// optDeleteTextLog
			// 
			this.optDeleteTextLog.AutoSize = true;
			this.optDeleteTextLog.Checked = true;
			this.helpProvider1.SetHelpString(this.optDeleteTextLog, "When selected, AutoPilot will periodically delete text log files.");
			this.optDeleteTextLog.Location = new System.Drawing.Point(9, 32);
			this.optDeleteTextLog.Name = "optDeleteTextLog";
			this.helpProvider1.SetShowHelp(this.optDeleteTextLog, true);
			this.optDeleteTextLog.Size = new System.Drawing.Size(157, 17);
			this.optDeleteTextLog.TabIndex = 1;
			this.optDeleteTextLog.TabStop = true;
			this.optDeleteTextLog.Text = "Automatically delete log files";
			this.optDeleteTextLog.UseVisualStyleBackColor = true;
			this.optDeleteTextLog.CheckedChanged += new System.EventHandler(this.optNeverArhiveTextLog_CheckedChanged);
			// 
			// optNeverArhiveTextLog
			// 
			this.optNeverArhiveTextLog.AutoSize = true;
			this.helpProvider1.SetHelpString(this.optNeverArhiveTextLog, "When selected, AutoPilot will never delete or archive data from the text file lo" +
        "g.");
			this.optNeverArhiveTextLog.Location = new System.Drawing.Point(9, 9);
			this.optNeverArhiveTextLog.Name = "optNeverArhiveTextLog";
			this.helpProvider1.SetShowHelp(this.optNeverArhiveTextLog, true);
			this.optNeverArhiveTextLog.Size = new System.Drawing.Size(174, 17);
			this.optNeverArhiveTextLog.TabIndex = 0;
			this.optNeverArhiveTextLog.Text = "Never delete or archive log files";
			this.optNeverArhiveTextLog.UseVisualStyleBackColor = true;
			this.optNeverArhiveTextLog.CheckedChanged += new System.EventHandler(this.optNeverArhiveTextLog_CheckedChanged);
			// 
			// txtConfirmPassword
			// 
			this.txtConfirmPassword.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtConfirmPassword, "AutoPilot will require entry of the specified password to unlock configuration fu" +
        "nctions.");
			this.txtConfirmPassword.Location = new System.Drawing.Point(77, 70);
			this.txtConfirmPassword.MaxLength = 16;
			this.txtConfirmPassword.Name = "txtConfirmPassword";
			this.helpProvider1.SetShowHelp(this.txtConfirmPassword, true);
			this.txtConfirmPassword.Size = new System.Drawing.Size(100, 20);
			this.txtConfirmPassword.TabIndex = 4;
			this.txtConfirmPassword.UseSystemPasswordChar = true;
			// 
			// txtPassword
			// 
			this.txtPassword.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtPassword, "AutoPilot will require entry of the specified password to unlock configuration fu" +
        "nctions.");
			this.txtPassword.Location = new System.Drawing.Point(77, 44);
			this.txtPassword.Margin = new Padding(3, 9, 3, 3);
			this.txtPassword.MaxLength = 16;
			this.txtPassword.Name = "txtPassword";
			this.helpProvider1.SetShowHelp(this.txtPassword, true);
			this.txtPassword.Size = new System.Drawing.Size(100, 20);
			this.txtPassword.TabIndex = 2;
			this.txtPassword.UseSystemPasswordChar = true;
			// 
			// chkConfigPassword
			// 
			this.chkConfigPassword.AutoSize = true;
			this.tlpSecurity.SetColumnSpan(this.chkConfigPassword, 2);
			this.helpProvider1.SetHelpString(this.chkConfigPassword, "When checked, AutoPilot will require entry of a password to unlock configuration" +
        " functions.");
			this.chkConfigPassword.Location = new System.Drawing.Point(15, 15);
			this.chkConfigPassword.Name = "chkConfigPassword";
			this.helpProvider1.SetShowHelp(this.chkConfigPassword, true);
			this.chkConfigPassword.Size = new System.Drawing.Size(217, 17);
			this.chkConfigPassword.TabIndex = 0;
			this.chkConfigPassword.Text = "Password protect AutoPilot configuration";
			this.chkConfigPassword.CheckedChanged += new System.EventHandler(this.chkConfigPassword_CheckedChanged);
			// 
			// grdIncomingCalls
			// 
			this.tlpIncomingCalls.SetColumnSpan(this.grdIncomingCalls, 3);
			this.grdIncomingCalls.DataSource = this.udsIncomingCalls;
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.grdIncomingCalls.DisplayLayout.Appearance = appearance1;
			this.grdIncomingCalls.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridBand1.ColHeaderLines = 2;
			ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.MaxWidth = 48;
			ultraGridColumn1.MinWidth = 48;
			ultraGridColumn1.Width = 48;
			ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 128;
			ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.MaxWidth = 72;
			ultraGridColumn3.MinWidth = 72;
			ultraGridColumn3.Width = 72;
			ultraGridColumn4.Header.Caption = "Initialization String";
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.MinWidth = 80;
			ultraGridColumn4.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
			ultraGridColumn4.Width = 80;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
			this.grdIncomingCalls.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.grdIncomingCalls.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.grdIncomingCalls.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this.grdIncomingCalls.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.grdIncomingCalls.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.grdIncomingCalls.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			this.grdIncomingCalls.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			this.grdIncomingCalls.DisplayLayout.MaxColScrollRegions = 1;
			this.grdIncomingCalls.DisplayLayout.MaxRowScrollRegions = 1;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grdIncomingCalls.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			appearance6.BackColor = System.Drawing.SystemColors.Highlight;
			appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.grdIncomingCalls.DisplayLayout.Override.ActiveRowAppearance = appearance6;
			this.grdIncomingCalls.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.grdIncomingCalls.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.grdIncomingCalls.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
			this.grdIncomingCalls.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.grdIncomingCalls.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.grdIncomingCalls.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.grdIncomingCalls.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.grdIncomingCalls.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance7.BackColor = System.Drawing.SystemColors.Window;
			this.grdIncomingCalls.DisplayLayout.Override.CardAreaAppearance = appearance7;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.grdIncomingCalls.DisplayLayout.Override.CellAppearance = appearance8;
			this.grdIncomingCalls.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.grdIncomingCalls.DisplayLayout.Override.CellPadding = 0;
			appearance9.BackColor = System.Drawing.SystemColors.Control;
			appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance9.BorderColor = System.Drawing.SystemColors.Window;
			this.grdIncomingCalls.DisplayLayout.Override.GroupByRowAppearance = appearance9;
			appearance10.TextHAlignAsString = "Left";
			this.grdIncomingCalls.DisplayLayout.Override.HeaderAppearance = appearance10;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			appearance11.BorderColor = System.Drawing.Color.Silver;
			this.grdIncomingCalls.DisplayLayout.Override.RowAppearance = appearance11;
			this.grdIncomingCalls.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.grdIncomingCalls.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.grdIncomingCalls.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
			this.grdIncomingCalls.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			this.grdIncomingCalls.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
			this.grdIncomingCalls.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.grdIncomingCalls.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.grdIncomingCalls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdIncomingCalls.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.helpProvider1.SetHelpString(this.grdIncomingCalls, resources.GetString("grdIncomingCalls.HelpString"));
			this.grdIncomingCalls.Location = new System.Drawing.Point(15, 28);
			this.grdIncomingCalls.Name = "grdIncomingCalls";
			this.helpProvider1.SetShowHelp(this.grdIncomingCalls, true);
			this.grdIncomingCalls.Size = new System.Drawing.Size(377, 329);
			this.grdIncomingCalls.TabIndex = 1;
			// 
			// numDisconnectPeriod
			// 
			this.numDisconnectPeriod.BackColor = System.Drawing.SystemColors.Control;
			this.numDisconnectPeriod.Enabled = false;
			this.helpProvider1.SetHelpString(this.numDisconnectPeriod, resources.GetString("numDisconnectPeriod.HelpString"));
			this.numDisconnectPeriod.Location = new System.Drawing.Point(136, 392);
			this.numDisconnectPeriod.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numDisconnectPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numDisconnectPeriod.Name = "numDisconnectPeriod";
			this.helpProvider1.SetShowHelp(this.numDisconnectPeriod, true);
			this.numDisconnectPeriod.Size = new System.Drawing.Size(40, 20);
			this.numDisconnectPeriod.TabIndex = 4;
			this.numDisconnectPeriod.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// optDisconnectAfterPeriod
			// 
			this.optDisconnectAfterPeriod.AutoSize = true;
			this.helpProvider1.SetHelpString(this.optDisconnectAfterPeriod, resources.GetString("optDisconnectAfterPeriod.HelpString"));
			this.optDisconnectAfterPeriod.Location = new System.Drawing.Point(15, 392);
			this.optDisconnectAfterPeriod.Name = "optDisconnectAfterPeriod";
			this.helpProvider1.SetShowHelp(this.optDisconnectAfterPeriod, true);
			this.optDisconnectAfterPeriod.Size = new System.Drawing.Size(115, 17);
			this.optDisconnectAfterPeriod.TabIndex = 3;
			this.optDisconnectAfterPeriod.Text = "Stay connected for";
			this.optDisconnectAfterPeriod.CheckedChanged += new System.EventHandler(this.optDisconnectAfterLogging_CheckedChanged);
			// 
			// optDisconnectAfterLogging
			// 
			this.optDisconnectAfterLogging.AutoSize = true;
			this.optDisconnectAfterLogging.Checked = true;
			this.tlpIncomingCalls.SetColumnSpan(this.optDisconnectAfterLogging, 3);
			this.helpProvider1.SetHelpString(this.optDisconnectAfterLogging, "When selected, AutoPilot will immediately disconnect from a remote site that has" +
        " called in after logging alarms on the site.");
			this.optDisconnectAfterLogging.Location = new System.Drawing.Point(15, 369);
			this.optDisconnectAfterLogging.Margin = new Padding(3, 9, 3, 3);
			this.optDisconnectAfterLogging.Name = "optDisconnectAfterLogging";
			this.helpProvider1.SetShowHelp(this.optDisconnectAfterLogging, true);
			this.optDisconnectAfterLogging.Size = new System.Drawing.Size(173, 17);
			this.optDisconnectAfterLogging.TabIndex = 2;
			this.optDisconnectAfterLogging.TabStop = true;
			this.optDisconnectAfterLogging.Text = "Disconnect after logging alarms";
			this.optDisconnectAfterLogging.CheckedChanged += new System.EventHandler(this.optDisconnectAfterLogging_CheckedChanged);
			// 
			// txtSmtpPassword
			// 
			this.txtSmtpPassword.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtSmtpPassword, "The password AutoPilot should use to log on to the mail server. Consult your netw" +
        "ork administrator or Internet service provider for more information.");
			this.txtSmtpPassword.Location = new System.Drawing.Point(98, 177);
			this.txtSmtpPassword.Name = "txtSmtpPassword";
			this.helpProvider1.SetShowHelp(this.txtSmtpPassword, true);
			this.txtSmtpPassword.Size = new System.Drawing.Size(184, 20);
			this.txtSmtpPassword.TabIndex = 11;
			this.txtSmtpPassword.UseSystemPasswordChar = true;
			// 
			// chkEmailAlarms
			// 
			this.chkEmailAlarms.AutoSize = true;
			this.tableLayoutPanel3.SetColumnSpan(this.chkEmailAlarms, 2);
			this.helpProvider1.SetHelpString(this.chkEmailAlarms, "When checked, AutoPilot will send an email to the address or addresses in the Add" +
        "ress List for each new alarm.");
			this.chkEmailAlarms.Location = new System.Drawing.Point(9, 9);
			this.chkEmailAlarms.Name = "chkEmailAlarms";
			this.helpProvider1.SetShowHelp(this.chkEmailAlarms, true);
			this.chkEmailAlarms.Size = new System.Drawing.Size(138, 17);
			this.chkEmailAlarms.TabIndex = 0;
			this.chkEmailAlarms.Text = "Email alarm notifications";
			this.chkEmailAlarms.UseVisualStyleBackColor = true;
			this.chkEmailAlarms.CheckedChanged += new System.EventHandler(this.chkEmailAlarms_CheckedChanged);
			// 
			// lblEmailAlarms
			// 
			this.lblEmailAlarms.AutoSize = true;
			this.lblEmailAlarms.Enabled = false;
			this.helpProvider1.SetHelpString(this.lblEmailAlarms, "");
			this.lblEmailAlarms.Location = new System.Drawing.Point(9, 80);
			this.lblEmailAlarms.Margin = new Padding(3, 5, 3, 0);
			this.lblEmailAlarms.Name = "lblEmailAlarms";
			this.helpProvider1.SetShowHelp(this.lblEmailAlarms, true);
			this.lblEmailAlarms.Size = new System.Drawing.Size(97, 13);
			this.lblEmailAlarms.TabIndex = 3;
			this.lblEmailAlarms.Text = "Master address list:";
			// 
			// txtEmailAlarms
			// 
			this.txtEmailAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtEmailAlarms.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtEmailAlarms, "The email address, or list of addresses, used for email alarm notifications. Sepa" +
        "rate multiple addresses with a comma (,) or semicolon (;).");
			this.txtEmailAlarms.Location = new System.Drawing.Point(112, 78);
			this.txtEmailAlarms.Name = "txtEmailAlarms";
			this.helpProvider1.SetShowHelp(this.txtEmailAlarms, true);
			this.txtEmailAlarms.Size = new System.Drawing.Size(262, 20);
			this.txtEmailAlarms.TabIndex = 4;
			// 
			// nudMaxLogSize
			// 
			this.nudMaxLogSize.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::ValreVex.AutoPilot.Properties.Settings.Default, "MaxLogSizeMB", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.nudMaxLogSize, "AutoPilot will prompt to archive the log database if it is larger than this.");
			this.nudMaxLogSize.Location = new System.Drawing.Point(126, 3);
			this.nudMaxLogSize.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
			this.nudMaxLogSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudMaxLogSize.Name = "nudMaxLogSize";
			this.helpProvider1.SetShowHelp(this.nudMaxLogSize, true);
			this.nudMaxLogSize.Size = new System.Drawing.Size(75, 20);
			this.nudMaxLogSize.TabIndex = 10;
			this.nudMaxLogSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudMaxLogSize.Value = global::ValreVex.AutoPilot.Properties.Settings.Default.MaxLogSizeMB;
			// 
			// chkTopMost
			// 
			this.chkTopMost.AutoSize = true;
			this.chkTopMost.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.FullScreenTopMost;
			this.chkTopMost.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTopMost.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "FullScreenTopMost", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkTopMost, "When checked, full screen will be the top most window");
			this.chkTopMost.Location = new System.Drawing.Point(9, 377);
			this.chkTopMost.Name = "chkTopMost";
			this.helpProvider1.SetShowHelp(this.chkTopMost, true);
			this.chkTopMost.Size = new System.Drawing.Size(137, 17);
			this.chkTopMost.TabIndex = 4;
			this.chkTopMost.Text = "Full screen stays on top";
			this.chkTopMost.UseVisualStyleBackColor = true;
			// 
			// chkTimeSync
			// 
			this.chkTimeSync.AutoSize = true;
			this.chkTimeSync.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.TimeSyncEnabled;
			this.tableLayoutPanel1.SetColumnSpan(this.chkTimeSync, 3);
			this.chkTimeSync.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "TimeSyncEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkTimeSync, "When checked, AutoPilot will synchronize the time periodically on all connected s" +
        "ites. Time sychronization adjusts for time zone settings for each remote site.");
			this.chkTimeSync.Location = new System.Drawing.Point(9, 9);
			this.chkTimeSync.Name = "chkTimeSync";
			this.helpProvider1.SetShowHelp(this.chkTimeSync, true);
			this.chkTimeSync.Size = new System.Drawing.Size(254, 17);
			this.chkTimeSync.TabIndex = 0;
			this.chkTimeSync.Text = "Synchronize all connected sites with the PC time";
			this.chkTimeSync.UseVisualStyleBackColor = false;
			this.chkTimeSync.CheckedChanged += new System.EventHandler(this.chkTimeSync_CheckedChanged);
			// 
			// numTimeSync
			// 
			this.numTimeSync.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::ValreVex.AutoPilot.Properties.Settings.Default, "TimeSyncFrequency", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.numTimeSync.Enabled = false;
			this.helpProvider1.SetHelpString(this.numTimeSync, "The rate (in hours) at which AutoPilot will syncrhonize the time on remote sites.");
			this.numTimeSync.Location = new System.Drawing.Point(125, 32);
			this.numTimeSync.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numTimeSync.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numTimeSync.Name = "numTimeSync";
			this.helpProvider1.SetShowHelp(this.numTimeSync, true);
			this.numTimeSync.Size = new System.Drawing.Size(40, 20);
			this.numTimeSync.TabIndex = 2;
			this.numTimeSync.Value = global::ValreVex.AutoPilot.Properties.Settings.Default.TimeSyncFrequency;
			// 
			// chkShowSiteListWarning
			// 
			this.chkShowSiteListWarning.AutoSize = true;
			this.chkShowSiteListWarning.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.ShowSiteListChangeWarning;
			this.chkShowSiteListWarning.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tableLayoutPanel2.SetColumnSpan(this.chkShowSiteListWarning, 3);
			this.chkShowSiteListWarning.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "ShowSiteListChangeWarning", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkShowSiteListWarning, "When checked, AutoPilot will prompt to edit the settings for an ARC Plus network" +
        " if a change is detected in the network\'s site list (if sites have been added or" +
        " removed).");
			this.chkShowSiteListWarning.Location = new System.Drawing.Point(9, 41);
			this.chkShowSiteListWarning.Margin = new Padding(3, 9, 3, 3);
			this.chkShowSiteListWarning.Name = "chkShowSiteListWarning";
			this.helpProvider1.SetShowHelp(this.chkShowSiteListWarning, true);
			this.chkShowSiteListWarning.Size = new System.Drawing.Size(277, 17);
			this.chkShowSiteListWarning.TabIndex = 3;
			this.chkShowSiteListWarning.Text = "Prompt to edit network if a site list change is detected";
			this.chkShowSiteListWarning.UseVisualStyleBackColor = true;
			this.chkShowSiteListWarning.CheckedChanged += new System.EventHandler(this.chkShowSiteListWarning_CheckedChanged);
			// 
			// numReconnectDelay
			// 
			this.numReconnectDelay.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::ValreVex.AutoPilot.Properties.Settings.Default, "ReconnectDelay", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.numReconnectDelay, "AutoPilot will wait the specified number of minutes between attempts to reconnec" +
        "t to a site after a connection loss.");
			this.numReconnectDelay.Location = new System.Drawing.Point(44, 9);
			this.numReconnectDelay.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numReconnectDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numReconnectDelay.Name = "numReconnectDelay";
			this.helpProvider1.SetShowHelp(this.numReconnectDelay, true);
			this.numReconnectDelay.Size = new System.Drawing.Size(40, 20);
			this.numReconnectDelay.TabIndex = 1;
			this.numReconnectDelay.Value = global::ValreVex.AutoPilot.Properties.Settings.Default.ReconnectDelay;
			// 
			// chkPromptShutdown
			// 
			this.chkPromptShutdown.AutoSize = true;
			this.chkPromptShutdown.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.PromptOnShutdown;
			this.chkPromptShutdown.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "PromptOnShutdown", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkPromptShutdown, "When checked, AutoPilot will prompt for confirmation when closing the program.");
			this.chkPromptShutdown.Location = new System.Drawing.Point(9, 327);
			this.chkPromptShutdown.Name = "chkPromptShutdown";
			this.helpProvider1.SetShowHelp(this.chkPromptShutdown, true);
			this.chkPromptShutdown.Size = new System.Drawing.Size(161, 17);
			this.chkPromptShutdown.TabIndex = 2;
			this.chkPromptShutdown.Text = "Prompt before shutting down";
			this.chkPromptShutdown.UseVisualStyleBackColor = true;
			// 
			// chkReportSingleClick
			// 
			this.chkReportSingleClick.AutoSize = true;
			this.chkReportSingleClick.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.DisplayReportOnSingleClick;
			this.chkReportSingleClick.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "DisplayReportOnSingleClick", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkReportSingleClick, "When checked, clicking on a report in the Navigator will open a print preview for" +
        " that report.");
			this.chkReportSingleClick.Location = new System.Drawing.Point(9, 55);
			this.chkReportSingleClick.Name = "chkReportSingleClick";
			this.helpProvider1.SetShowHelp(this.chkReportSingleClick, true);
			this.chkReportSingleClick.Size = new System.Drawing.Size(301, 17);
			this.chkReportSingleClick.TabIndex = 2;
			this.chkReportSingleClick.Text = "Open print preview after selecting a report in the Navigator";
			// 
			// chkSiteSingleClick
			// 
			this.chkSiteSingleClick.AutoSize = true;
			this.chkSiteSingleClick.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.DisplaySiteOnSingleClick;
			this.chkSiteSingleClick.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSiteSingleClick.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "DisplaySiteOnSingleClick", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkSiteSingleClick, "When checked, click on a site in the Navigator will open the default view for th" +
        "at site.");
			this.chkSiteSingleClick.Location = new System.Drawing.Point(9, 9);
			this.chkSiteSingleClick.Name = "chkSiteSingleClick";
			this.helpProvider1.SetShowHelp(this.chkSiteSingleClick, true);
			this.chkSiteSingleClick.Size = new System.Drawing.Size(287, 17);
			this.chkSiteSingleClick.TabIndex = 0;
			this.chkSiteSingleClick.Text = "Open default view after selecting a site in the Navigator";
			// 
			// chkCustomViewSingleClick
			// 
			this.chkCustomViewSingleClick.AutoSize = true;
			this.chkCustomViewSingleClick.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.DisplayViewOnSingleClick;
			this.chkCustomViewSingleClick.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCustomViewSingleClick.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "DisplayViewOnSingleClick", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkCustomViewSingleClick, "When checked, clicking on a custom view in the Navigator will open that custom v" +
        "iew.");
			this.chkCustomViewSingleClick.Location = new System.Drawing.Point(9, 32);
			this.chkCustomViewSingleClick.Name = "chkCustomViewSingleClick";
			this.helpProvider1.SetShowHelp(this.chkCustomViewSingleClick, true);
			this.chkCustomViewSingleClick.Size = new System.Drawing.Size(261, 17);
			this.chkCustomViewSingleClick.TabIndex = 1;
			this.chkCustomViewSingleClick.Text = "Open custom view after selecting in the Navigator";
			// 
			// chkDisplayViewInNewWindow
			// 
			this.chkDisplayViewInNewWindow.AutoSize = true;
			this.chkDisplayViewInNewWindow.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.DisplayViewInNewWindow;
			this.chkDisplayViewInNewWindow.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "DisplayViewInNewWindow", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkDisplayViewInNewWindow, "When checked, all custom views will open in a separate window instead of the mai" +
        "n AutoPilot window.");
			this.chkDisplayViewInNewWindow.Location = new System.Drawing.Point(9, 121);
			this.chkDisplayViewInNewWindow.Margin = new Padding(3, 9, 3, 3);
			this.chkDisplayViewInNewWindow.Name = "chkDisplayViewInNewWindow";
			this.helpProvider1.SetShowHelp(this.chkDisplayViewInNewWindow, true);
			this.chkDisplayViewInNewWindow.Size = new System.Drawing.Size(235, 17);
			this.chkDisplayViewInNewWindow.TabIndex = 1;
			this.chkDisplayViewInNewWindow.Text = "Always open custom views in a new window";
			this.chkDisplayViewInNewWindow.UseVisualStyleBackColor = true;
			// 
			// txtStartupView
			// 
			this.txtStartupView.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::ValreVex.AutoPilot.Properties.Settings.Default, "StartupView", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.txtStartupView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtStartupView.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtStartupView, "The path to the custom view file that AutoPilot should open when the program star" +
        "ts.");
			this.txtStartupView.Location = new System.Drawing.Point(58, 3);
			this.txtStartupView.Name = "txtStartupView";
			this.helpProvider1.SetShowHelp(this.txtStartupView, true);
			this.txtStartupView.Size = new System.Drawing.Size(292, 20);
			this.txtStartupView.TabIndex = 1;
			this.txtStartupView.Text = global::ValreVex.AutoPilot.Properties.Settings.Default.StartupView;
			// 
			// chkDisplayViewFullScreen
			// 
			this.chkDisplayViewFullScreen.AutoSize = true;
			this.chkDisplayViewFullScreen.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.DisplayNewViewFullScreen;
			this.chkDisplayViewFullScreen.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "DisplayNewViewFullScreen", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkDisplayViewFullScreen, "When checked, custom views in a new window will be full screen.");
			this.chkDisplayViewFullScreen.Location = new System.Drawing.Point(9, 150);
			this.chkDisplayViewFullScreen.Margin = new Padding(3, 9, 3, 3);
			this.chkDisplayViewFullScreen.Name = "chkDisplayViewFullScreen";
			this.helpProvider1.SetShowHelp(this.chkDisplayViewFullScreen, true);
			this.chkDisplayViewFullScreen.Size = new System.Drawing.Size(242, 17);
			this.chkDisplayViewFullScreen.TabIndex = 19;
			this.chkDisplayViewFullScreen.Text = "Custom views in a new window are full screen";
			this.chkDisplayViewFullScreen.UseVisualStyleBackColor = true;
			// 
			// chkOpenViewOnStartup
			// 
			this.chkOpenViewOnStartup.AutoSize = true;
			this.chkOpenViewOnStartup.Checked = global::ValreVex.AutoPilot.Properties.Settings.Default.OpenCustomViewOnStartup;
			this.chkOpenViewOnStartup.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::ValreVex.AutoPilot.Properties.Settings.Default, "OpenCustomViewOnStartup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkOpenViewOnStartup, "When checked, AutoPilot will automatically open the selected custom view on star" +
        "tup.");
			this.chkOpenViewOnStartup.Location = new System.Drawing.Point(9, 173);
			this.chkOpenViewOnStartup.Name = "chkOpenViewOnStartup";
			this.helpProvider1.SetShowHelp(this.chkOpenViewOnStartup, true);
			this.chkOpenViewOnStartup.Size = new System.Drawing.Size(173, 17);
			this.chkOpenViewOnStartup.TabIndex = 2;
			this.chkOpenViewOnStartup.Text = "Open a custom view on startup";
			this.chkOpenViewOnStartup.UseVisualStyleBackColor = true;
			this.chkOpenViewOnStartup.CheckedChanged += new System.EventHandler(this.chkOpenViewOnStartup_CheckedChanged);
			// 
			// chkShowDesktopAlert
			// 
			this.chkShowDesktopAlert.AutoSize = true;
			this.chkShowDesktopAlert.Checked = Settings.Default.ShowAlarmDesktopAlert;
			this.chkShowDesktopAlert.CheckState = CheckState.Checked;
			this.chkShowDesktopAlert.DataBindings.Add(new Binding("Checked", Settings.Default, "ShowAlarmDesktopAlert", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkShowDesktopAlert, "When checked, AutoPilot will show a desktop alert when a new alarm is received. " +
        "The desktop alert appears in the lower right corner of the screen, and automatic" +
        "ally disappears after a few seconds.");
			this.chkShowDesktopAlert.Location = new System.Drawing.Point(9, 403);
			this.chkShowDesktopAlert.Name = "chkShowDesktopAlert";
			this.helpProvider1.SetShowHelp(this.chkShowDesktopAlert, true);
			this.chkShowDesktopAlert.Size = new System.Drawing.Size(117, 17);
			this.chkShowDesktopAlert.TabIndex = 3;
			this.chkShowDesktopAlert.Text = "Show desktop alert";
			// 
			// txtAlarmSound
			// 
			this.txtAlarmSound.DataBindings.Add(new Binding("Text", Settings.Default, "AlarmSound", true, DataSourceUpdateMode.OnPropertyChanged));
			this.txtAlarmSound.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtAlarmSound.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtAlarmSound, "The path to the sound file that AutoPilot should play when a new alarm is receive" +
        "d.");
			this.txtAlarmSound.Location = new System.Drawing.Point(69, 3);
			this.txtAlarmSound.Name = "txtAlarmSound";
			this.helpProvider1.SetShowHelp(this.txtAlarmSound, true);
			this.txtAlarmSound.Size = new System.Drawing.Size(235, 20);
			this.txtAlarmSound.TabIndex = 1;
			this.txtAlarmSound.Text = Settings.Default.AlarmSound;
			this.txtAlarmSound.TextChanged += new System.EventHandler(this.txtAlarmSound_TextChanged);
			// 
			// numLoopDelay
			// 
			this.numLoopDelay.DataBindings.Add(new Binding("Value", Settings.Default, "LoopDelay", true, DataSourceUpdateMode.OnPropertyChanged));
			this.numLoopDelay.Enabled = false;
			this.helpProvider1.SetHelpString(this.numLoopDelay, "AutoPilot will wait for the specified number of milliseconds between each iteratio" +
        "n of a looped alarm sound.");
			this.numLoopDelay.Location = new System.Drawing.Point(38, 3);
			this.numLoopDelay.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numLoopDelay.Name = "numLoopDelay";
			this.helpProvider1.SetShowHelp(this.numLoopDelay, true);
			this.numLoopDelay.Size = new System.Drawing.Size(56, 20);
			this.numLoopDelay.TabIndex = 1;
			this.numLoopDelay.Value = Settings.Default.LoopDelay;
			// 
			// chkStopLooping
			// 
			this.chkStopLooping.AutoSize = true;
			this.chkStopLooping.Checked = Settings.Default.LoopTimeoutEnabled;
			this.chkStopLooping.DataBindings.Add(new Binding("Checked", Settings.Default, "LoopTimeoutEnabled", true, DataSourceUpdateMode.OnPropertyChanged));
			this.chkStopLooping.Enabled = false;
			this.helpProvider1.SetHelpString(this.chkStopLooping, "When checked, AutoPilot will stop looping the alarm sound after it has played for" +
        " the specified number of minutes.");
			this.chkStopLooping.Location = new System.Drawing.Point(3, 29);
			this.chkStopLooping.Name = "chkStopLooping";
			this.helpProvider1.SetShowHelp(this.chkStopLooping, true);
			this.chkStopLooping.Size = new System.Drawing.Size(109, 17);
			this.chkStopLooping.TabIndex = 3;
			this.chkStopLooping.Text = "Stop looping after";
			// 
			// numLoopTimeout
			// 
			this.numLoopTimeout.DataBindings.Add(new Binding("Value", Settings.Default, "LoopTimeout", true, DataSourceUpdateMode.OnPropertyChanged));
			this.numLoopTimeout.Enabled = false;
			this.helpProvider1.SetHelpString(this.numLoopTimeout, "AutoPilot will stop looping the alarm sounds after the specified number of minutes" +
        ".");
			this.numLoopTimeout.Location = new System.Drawing.Point(118, 29);
			this.numLoopTimeout.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.numLoopTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numLoopTimeout.Name = "numLoopTimeout";
			this.helpProvider1.SetShowHelp(this.numLoopTimeout, true);
			this.numLoopTimeout.Size = new System.Drawing.Size(48, 20);
			this.numLoopTimeout.TabIndex = 4;
			this.numLoopTimeout.Value = Settings.Default.LoopTimeout;
			// 
			// chkPlaySound
			// 
			this.chkPlaySound.AutoSize = true;
			this.chkPlaySound.Checked = Settings.Default.AlarmSoundEnabled;
			this.chkPlaySound.DataBindings.Add(new Binding("Checked", Settings.Default, "AlarmSoundEnabled", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkPlaySound, "When checked, AutoPilot will play the selected sound file when a new alarm is rec" +
        "eived.");
			this.chkPlaySound.Location = new System.Drawing.Point(9, 9);
			this.chkPlaySound.Name = "chkPlaySound";
			this.helpProvider1.SetShowHelp(this.chkPlaySound, true);
			this.chkPlaySound.Size = new System.Drawing.Size(211, 17);
			this.chkPlaySound.TabIndex = 0;
			this.chkPlaySound.Text = "Play a sound when a new alarm occurs";
			this.chkPlaySound.CheckedChanged += new System.EventHandler(this.chkPlaySound_CheckedChanged);
			// 
			// chkLoopSound
			// 
			this.chkLoopSound.AutoSize = true;
			this.chkLoopSound.Checked = Settings.Default.LoopAlarmSound;
			this.chkLoopSound.DataBindings.Add(new Binding("Checked", Settings.Default, "LoopAlarmSound", true, DataSourceUpdateMode.OnPropertyChanged));
			this.chkLoopSound.Enabled = false;
			this.helpProvider1.SetHelpString(this.chkLoopSound, "When checked, AutoPilot will loop the alarm sound after a new alarm is received.");
			this.chkLoopSound.Location = new System.Drawing.Point(9, 110);
			this.chkLoopSound.Margin = new Padding(3, 9, 3, 3);
			this.chkLoopSound.Name = "chkLoopSound";
			this.helpProvider1.SetShowHelp(this.chkLoopSound, true);
			this.chkLoopSound.Size = new System.Drawing.Size(100, 17);
			this.chkLoopSound.TabIndex = 4;
			this.chkLoopSound.Text = "Loop the sound";
			this.chkLoopSound.CheckedChanged += new System.EventHandler(this.chkLoopSound_CheckedChanged);
			// 
			// chkNewAlarmDialog
			// 
			this.chkNewAlarmDialog.AutoSize = true;
			this.chkNewAlarmDialog.Checked = Settings.Default.ShowNewAlarmMessage;
			this.chkNewAlarmDialog.CheckState = CheckState.Checked;
			this.chkNewAlarmDialog.DataBindings.Add(new Binding("Checked", Settings.Default, "ShowNewAlarmMessage", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkNewAlarmDialog, "When checked, AutoPilot will show a popup dialog containing all new alarms whene" +
        "ver a new alarm is received.");
			this.chkNewAlarmDialog.Location = new System.Drawing.Point(9, 380);
			this.chkNewAlarmDialog.Margin = new Padding(3, 9, 3, 3);
			this.chkNewAlarmDialog.Name = "chkNewAlarmDialog";
			this.helpProvider1.SetShowHelp(this.chkNewAlarmDialog, true);
			this.chkNewAlarmDialog.Size = new System.Drawing.Size(143, 17);
			this.chkNewAlarmDialog.TabIndex = 2;
			this.chkNewAlarmDialog.Text = "Show New Alarms dialog";
			// 
			// chkLogHiddenChannels
			// 
			this.chkLogHiddenChannels.AutoSize = true;
			this.chkLogHiddenChannels.Checked = Settings.Default.LogHiddenChannels;
			this.tlpLogging.SetColumnSpan(this.chkLogHiddenChannels, 3);
			this.chkLogHiddenChannels.DataBindings.Add(new Binding("Checked", Settings.Default, "LogHiddenChannels", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkLogHiddenChannels, "When checked, AutoPilot will log values on channels that are marked as \"hidden\". " +
        "Otherwise, these channels will not be included in the log.");
			this.chkLogHiddenChannels.Location = new System.Drawing.Point(15, 15);
			this.chkLogHiddenChannels.Name = "chkLogHiddenChannels";
			this.helpProvider1.SetShowHelp(this.chkLogHiddenChannels, true);
			this.chkLogHiddenChannels.Size = new System.Drawing.Size(125, 17);
			this.chkLogHiddenChannels.TabIndex = 0;
			this.chkLogHiddenChannels.Text = "Log hidden channels";
			// 
			// nudLoggingRetryDelay
			// 
			this.nudLoggingRetryDelay.DataBindings.Add(new Binding("Value", Settings.Default, "LoggingRetryDelay", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.nudLoggingRetryDelay, "AutoPilot will wait the specified number of minutes before retrying a log if an " +
        "attempt to log fails.");
			this.nudLoggingRetryDelay.Location = new System.Drawing.Point(50, 116);
			this.nudLoggingRetryDelay.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.nudLoggingRetryDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudLoggingRetryDelay.Name = "nudLoggingRetryDelay";
			this.helpProvider1.SetShowHelp(this.nudLoggingRetryDelay, true);
			this.nudLoggingRetryDelay.Size = new System.Drawing.Size(56, 20);
			this.nudLoggingRetryDelay.TabIndex = 7;
			this.nudLoggingRetryDelay.Value = Settings.Default.LoggingRetryDelay;
			// 
			// chkLogAfterCritical
			// 
			this.chkLogAfterCritical.AutoSize = true;
			this.chkLogAfterCritical.Checked = Settings.Default.LogAfterCriticalAlarm;
			this.tlpLogging.SetColumnSpan(this.chkLogAfterCritical, 3);
			this.chkLogAfterCritical.DataBindings.Add(new Binding("Checked", Settings.Default, "LogAfterCriticalAlarm", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkLogAfterCritical, "When checked, AutoPilot will log readings on a site after receiving a critical al" +
        "arm from that site.");
			this.chkLogAfterCritical.Location = new System.Drawing.Point(15, 38);
			this.chkLogAfterCritical.Name = "chkLogAfterCritical";
			this.helpProvider1.SetShowHelp(this.chkLogAfterCritical, true);
			this.chkLogAfterCritical.Size = new System.Drawing.Size(171, 17);
			this.chkLogAfterCritical.TabIndex = 1;
			this.chkLogAfterCritical.Text = "Take a log after a critical alarm";
			this.chkLogAfterCritical.UseVisualStyleBackColor = true;
			this.chkLogAfterCritical.CheckedChanged += new System.EventHandler(this.chkLogAfterCritical_CheckedChanged);
			// 
			// chkLogAfterWarningAlarm
			// 
			this.chkLogAfterWarningAlarm.AutoSize = true;
			this.chkLogAfterWarningAlarm.Checked = Settings.Default.LogAfterWarningAlarm;
			this.tlpLogging.SetColumnSpan(this.chkLogAfterWarningAlarm, 3);
			this.chkLogAfterWarningAlarm.DataBindings.Add(new Binding("Checked", Settings.Default, "LogAfterWarningAlarm", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkLogAfterWarningAlarm, "When checked, AutoPilot will log readings on a site after receiving a warning al" +
        "arm from that site.");
			this.chkLogAfterWarningAlarm.Location = new System.Drawing.Point(15, 61);
			this.chkLogAfterWarningAlarm.Name = "chkLogAfterWarningAlarm";
			this.helpProvider1.SetShowHelp(this.chkLogAfterWarningAlarm, true);
			this.chkLogAfterWarningAlarm.Size = new System.Drawing.Size(178, 17);
			this.chkLogAfterWarningAlarm.TabIndex = 2;
			this.chkLogAfterWarningAlarm.Text = "Take a log after a warning alarm";
			this.chkLogAfterWarningAlarm.UseVisualStyleBackColor = true;
			this.chkLogAfterWarningAlarm.CheckedChanged += new System.EventHandler(this.chkLogAfterCritical_CheckedChanged);
			// 
			// numLogAlarmDelay
			// 
			this.numLogAlarmDelay.DataBindings.Add(new Binding("Value", Settings.Default, "AlarmLogDelay", true, DataSourceUpdateMode.OnPropertyChanged));
			this.numLogAlarmDelay.Enabled = false;
			this.helpProvider1.SetHelpString(this.numLogAlarmDelay, "AutoPilot will wait for the specified number of seconds after receiving an alarm " +
        "before taking a log on that site.");
			this.numLogAlarmDelay.Location = new System.Drawing.Point(50, 90);
			this.numLogAlarmDelay.Margin = new Padding(3, 9, 3, 3);
			this.numLogAlarmDelay.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.numLogAlarmDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numLogAlarmDelay.Name = "numLogAlarmDelay";
			this.helpProvider1.SetShowHelp(this.numLogAlarmDelay, true);
			this.numLogAlarmDelay.Size = new System.Drawing.Size(56, 20);
			this.numLogAlarmDelay.TabIndex = 4;
			this.numLogAlarmDelay.Value = Settings.Default.AlarmLogDelay;
			// 
			// chkEnableSql
			// 
			this.chkEnableSql.AutoSize = true;
			this.chkEnableSql.Checked = Settings.Default.LogUsingSqlServer;
			this.chkEnableSql.DataBindings.Add(new Binding("Checked", Settings.Default, "LogUsingSqlServer", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkEnableSql, "When checked, AutoPilot will log to a Microsoft SQL Server.");
			this.chkEnableSql.Location = new System.Drawing.Point(15, 15);
			this.chkEnableSql.Name = "chkEnableSql";
			this.helpProvider1.SetShowHelp(this.chkEnableSql, true);
			this.chkEnableSql.Size = new System.Drawing.Size(130, 17);
			this.chkEnableSql.TabIndex = 0;
			this.chkEnableSql.Text = "Log using SQL Server";
			this.chkEnableSql.UseVisualStyleBackColor = true;
			this.chkEnableSql.CheckedChanged += new System.EventHandler(this.chkEnableSql_CheckedChanged);
			// 
			// cboSqlDatabase
			// 
			this.cboSqlDatabase.DataBindings.Add(new Binding("Text", Settings.Default, "SqlServerDatabase", true, DataSourceUpdateMode.OnPropertyChanged));
			this.cboSqlDatabase.FormattingEnabled = true;
			this.helpProvider1.SetHelpString(this.cboSqlDatabase, "The AutoPilot logging database on the SQL server.");
			this.cboSqlDatabase.Location = new System.Drawing.Point(3, 3);
			this.cboSqlDatabase.Name = "cboSqlDatabase";
			this.helpProvider1.SetShowHelp(this.cboSqlDatabase, true);
			this.cboSqlDatabase.Size = new System.Drawing.Size(198, 21);
			this.cboSqlDatabase.TabIndex = 1;
			this.cboSqlDatabase.Text = Settings.Default.SqlServerDatabase;
			this.cboSqlDatabase.DropDown += new System.EventHandler(this.cboSqlDatabase_DropDown);
			// 
			// txtSqlServer
			// 
			this.txtSqlServer.DataBindings.Add(new Binding("Text", Settings.Default, "SqlServerAddress", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.txtSqlServer, "The IP address or host name of the SQL server.");
			this.txtSqlServer.Location = new System.Drawing.Point(90, 3);
			this.txtSqlServer.Name = "txtSqlServer";
			this.helpProvider1.SetShowHelp(this.txtSqlServer, true);
			this.txtSqlServer.Size = new System.Drawing.Size(198, 20);
			this.txtSqlServer.TabIndex = 1;
			this.txtSqlServer.Text = Settings.Default.SqlServerAddress;
			// 
			// txtSqlUserName
			// 
			this.txtSqlUserName.DataBindings.Add(new Binding("Text", Settings.Default, "SqlServerUserName", true, DataSourceUpdateMode.OnPropertyChanged));
			this.txtSqlUserName.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtSqlUserName, "The user name of the account with permission to write to the AutoPilot database o" +
        "n the SQL server.");
			this.txtSqlUserName.Location = new System.Drawing.Point(90, 122);
			this.txtSqlUserName.Margin = new Padding(3, 9, 3, 3);
			this.txtSqlUserName.Name = "txtSqlUserName";
			this.helpProvider1.SetShowHelp(this.txtSqlUserName, true);
			this.txtSqlUserName.Size = new System.Drawing.Size(198, 20);
			this.txtSqlUserName.TabIndex = 7;
			this.txtSqlUserName.Text = Settings.Default.SqlServerUserName;
			// 
			// nudTextLogArchiveInterval
			// 
			this.nudTextLogArchiveInterval.DataBindings.Add(new Binding("Value", Settings.Default, "TextLogArchiveInterval", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.nudTextLogArchiveInterval, "AutoPilot will delete/archive text log files using the specified schedule.");
			this.nudTextLogArchiveInterval.Location = new System.Drawing.Point(138, 3);
			this.nudTextLogArchiveInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudTextLogArchiveInterval.Name = "nudTextLogArchiveInterval";
			this.helpProvider1.SetShowHelp(this.nudTextLogArchiveInterval, true);
			this.nudTextLogArchiveInterval.Size = new System.Drawing.Size(64, 20);
			this.nudTextLogArchiveInterval.TabIndex = 1;
			this.nudTextLogArchiveInterval.Value = Settings.Default.TextLogArchiveInterval;
			// 
			// chkEnableTextLogging
			// 
			this.chkEnableTextLogging.AutoSize = true;
			this.chkEnableTextLogging.Checked = Settings.Default.TextLogEnabled;
			this.tlpTextFileLogging.SetColumnSpan(this.chkEnableTextLogging, 2);
			this.chkEnableTextLogging.DataBindings.Add(new Binding("Checked", Settings.Default, "TextLogEnabled", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkEnableTextLogging, "When checked, AutoPilot will create a simple text file log in addition to the sta" +
        "ndard database log.");
			this.chkEnableTextLogging.Location = new System.Drawing.Point(15, 15);
			this.chkEnableTextLogging.Name = "chkEnableTextLogging";
			this.helpProvider1.SetShowHelp(this.chkEnableTextLogging, true);
			this.chkEnableTextLogging.Size = new System.Drawing.Size(132, 17);
			this.chkEnableTextLogging.TabIndex = 0;
			this.chkEnableTextLogging.Text = "Enable text file logging";
			this.chkEnableTextLogging.UseVisualStyleBackColor = true;
			this.chkEnableTextLogging.CheckedChanged += new System.EventHandler(this.chkEnableTextLogging_CheckedChanged);
			// 
			// txtSmtpServer
			// 
			this.txtSmtpServer.DataBindings.Add(new Binding("Text", Settings.Default, "SmtpServer", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.txtSmtpServer, "The IP address or hostname of the outgoing (SMTP) mail server AutoPilot should u" +
        "se to send email. Consult your network administrator or Internet service provide" +
        "r for more information.");
			this.txtSmtpServer.Location = new System.Drawing.Point(98, 15);
			this.txtSmtpServer.Name = "txtSmtpServer";
			this.helpProvider1.SetShowHelp(this.txtSmtpServer, true);
			this.txtSmtpServer.Size = new System.Drawing.Size(184, 20);
			this.txtSmtpServer.TabIndex = 1;
			this.txtSmtpServer.Text = Settings.Default.SmtpServer;
			// 
			// txtSmtpUser
			// 
			this.txtSmtpUser.DataBindings.Add(new Binding("Text", Settings.Default, "SmtpUsername", true, DataSourceUpdateMode.OnPropertyChanged));
			this.txtSmtpUser.Enabled = false;
			this.helpProvider1.SetHelpString(this.txtSmtpUser, "The username AutoPilot should use to log on to the mail server. Consult your netw" +
        "ork administrator or Internet service provider for more information.");
			this.txtSmtpUser.Location = new System.Drawing.Point(98, 151);
			this.txtSmtpUser.Name = "txtSmtpUser";
			this.helpProvider1.SetShowHelp(this.txtSmtpUser, true);
			this.txtSmtpUser.Size = new System.Drawing.Size(184, 20);
			this.txtSmtpUser.TabIndex = 9;
			this.txtSmtpUser.Text = Settings.Default.SmtpUsername;
			// 
			// chkSmtpAuth
			// 
			this.chkSmtpAuth.AutoSize = true;
			this.chkSmtpAuth.Checked = Settings.Default.SmtpUseSecurity;
			this.tlpEmail.SetColumnSpan(this.chkSmtpAuth, 2);
			this.chkSmtpAuth.DataBindings.Add(new Binding("Checked", Settings.Default, "SmtpUseSecurity", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.chkSmtpAuth, "When checked, AutoPilot will use the specified username and password to log on to" +
        " the mail server. Consult your network administrator or Internet service provider" +
        " for more information.");
			this.chkSmtpAuth.Location = new System.Drawing.Point(15, 105);
			this.chkSmtpAuth.Margin = new Padding(3, 15, 3, 3);
			this.chkSmtpAuth.Name = "chkSmtpAuth";
			this.helpProvider1.SetShowHelp(this.chkSmtpAuth, true);
			this.chkSmtpAuth.Size = new System.Drawing.Size(115, 17);
			this.chkSmtpAuth.TabIndex = 6;
			this.chkSmtpAuth.Text = "Use authentication";
			this.chkSmtpAuth.UseVisualStyleBackColor = true;
			this.chkSmtpAuth.CheckedChanged += new System.EventHandler(this.chkSmtpAuth_CheckedChanged);
			// 
			// numSmtpPort
			// 
			this.numSmtpPort.DataBindings.Add(new Binding("Value", Settings.Default, "SmtpPort", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.numSmtpPort, resources.GetString("numSmtpPort.HelpString"));
			this.numSmtpPort.Location = new System.Drawing.Point(98, 41);
			this.numSmtpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.numSmtpPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numSmtpPort.Name = "numSmtpPort";
			this.helpProvider1.SetShowHelp(this.numSmtpPort, true);
			this.numSmtpPort.Size = new System.Drawing.Size(64, 20);
			this.numSmtpPort.TabIndex = 3;
			this.numSmtpPort.Value = Settings.Default.SmtpPort;
			// 
			// txtFromAddress
			// 
			this.txtFromAddress.DataBindings.Add(new Binding("Text", Settings.Default, "SmtpFromAddress", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.txtFromAddress, "The email address AutoPilot should use as the \"from\" address in outgoing email. " +
        "Consult your network administrator or Internet service provider for more informa" +
        "tion.");
			this.txtFromAddress.Location = new System.Drawing.Point(98, 67);
			this.txtFromAddress.Name = "txtFromAddress";
			this.helpProvider1.SetShowHelp(this.txtFromAddress, true);
			this.txtFromAddress.Size = new System.Drawing.Size(184, 20);
			this.txtFromAddress.TabIndex = 5;
			this.txtFromAddress.Text = Settings.Default.SmtpFromAddress;
			this.txtFromAddress.Validating += new System.ComponentModel.CancelEventHandler(this.txtFromAddress_Validating);
			// 
			// chkSmtpSsl
			// 
			this.chkSmtpSsl.AutoSize = true;
			this.chkSmtpSsl.Checked = Settings.Default.SmtpSsl;
			this.tlpEmail.SetColumnSpan(this.chkSmtpSsl, 2);
			this.chkSmtpSsl.DataBindings.Add(new Binding("Checked", Settings.Default, "SmtpSsl", true, DataSourceUpdateMode.OnPropertyChanged));
			this.chkSmtpSsl.Enabled = false;
			this.helpProvider1.SetHelpString(this.chkSmtpSsl, "When checked, AutoPilot will use SSL to communicate with the SMTP server.");
			this.chkSmtpSsl.Location = new System.Drawing.Point(15, 128);
			this.chkSmtpSsl.Name = "chkSmtpSsl";
			this.helpProvider1.SetShowHelp(this.chkSmtpSsl, true);
			this.chkSmtpSsl.Size = new System.Drawing.Size(104, 17);
			this.chkSmtpSsl.TabIndex = 7;
			this.chkSmtpSsl.Text = "Use STARTTLS";
			this.chkSmtpSsl.UseVisualStyleBackColor = true;
			// 
			// nudJetStartupDelay
			// 
			this.nudJetStartupDelay.DataBindings.Add(new Binding("Value", Settings.Default, "JetStartupDelay", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.nudJetStartupDelay, "The amount of time (in seconds) AutoPilot will wait for after starting up before " +
        "Jet begins executing flowcharts.");
			this.nudJetStartupDelay.Location = new System.Drawing.Point(134, 15);
			this.nudJetStartupDelay.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
			this.nudJetStartupDelay.Name = "nudJetStartupDelay";
			this.helpProvider1.SetShowHelp(this.nudJetStartupDelay, true);
			this.nudJetStartupDelay.Size = new System.Drawing.Size(66, 20);
			this.nudJetStartupDelay.TabIndex = 1;
			this.nudJetStartupDelay.Value = Settings.Default.JetStartupDelay;
			// 
			// nudJetDisconnectDelay
			// 
			this.nudJetDisconnectDelay.DataBindings.Add(new Binding("Value", Settings.Default, "JetDisconnectDelay", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.nudJetDisconnectDelay, "The amount of time (in seconds) Jet will wait before disconnecting sites that it" +
        " connected to after the sites are no longer needed by any flowcharts.");
			this.nudJetDisconnectDelay.Location = new System.Drawing.Point(195, 41);
			this.nudJetDisconnectDelay.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
			this.nudJetDisconnectDelay.Name = "nudJetDisconnectDelay";
			this.helpProvider1.SetShowHelp(this.nudJetDisconnectDelay, true);
			this.nudJetDisconnectDelay.Size = new System.Drawing.Size(61, 20);
			this.nudJetDisconnectDelay.TabIndex = 4;
			this.nudJetDisconnectDelay.Value = Settings.Default.JetDisconnectDelay;
			// 
			// nudJetNewValueDelay
			// 
			this.nudJetNewValueDelay.DataBindings.Add(new Binding("Value", Settings.Default, "JetNewValueDelay", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.nudJetNewValueDelay, "The amount of time (in ms) Jet will wait before requesting site data when executi" +
        "ng an If New Value or If New Status command.");
			this.nudJetNewValueDelay.Location = new System.Drawing.Point(50, 67);
			this.nudJetNewValueDelay.Maximum = new decimal(new int[] {
            600000,
            0,
            0,
            0});
			this.nudJetNewValueDelay.Name = "nudJetNewValueDelay";
			this.helpProvider1.SetShowHelp(this.nudJetNewValueDelay, true);
			this.nudJetNewValueDelay.Size = new System.Drawing.Size(62, 20);
			this.nudJetNewValueDelay.TabIndex = 7;
			this.nudJetNewValueDelay.Value = Settings.Default.JetNewValueDelay;
			// 
			// nudJetDataTimeout
			// 
			this.nudJetDataTimeout.DataBindings.Add(new Binding("Value", Settings.Default, "JetDataTimeout", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.nudJetDataTimeout, "The maximum amount of time (in ms) that Jet will wait for a reponse from a site.");
			this.nudJetDataTimeout.Location = new System.Drawing.Point(80, 93);
			this.nudJetDataTimeout.Maximum = new decimal(new int[] {
            600000,
            0,
            0,
            0});
			this.nudJetDataTimeout.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.nudJetDataTimeout.Name = "nudJetDataTimeout";
			this.helpProvider1.SetShowHelp(this.nudJetDataTimeout, true);
			this.nudJetDataTimeout.Size = new System.Drawing.Size(62, 20);
			this.nudJetDataTimeout.TabIndex = 10;
			this.nudJetDataTimeout.Value = Settings.Default.JetDataTimeout;
			// 
			// nudJetMaxDataAge
			// 
			this.nudJetMaxDataAge.DataBindings.Add(new Binding("Value", Settings.Default, "JetMaximumValueAge", true, DataSourceUpdateMode.OnPropertyChanged));
			this.helpProvider1.SetHelpString(this.nudJetMaxDataAge, "If the readings that Jet requires were received more than the specified number of" +
        " seconds ago, Jet will poll for new data.");
			this.nudJetMaxDataAge.Location = new System.Drawing.Point(226, 119);
			this.nudJetMaxDataAge.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
			this.nudJetMaxDataAge.Name = "nudJetMaxDataAge";
			this.helpProvider1.SetShowHelp(this.nudJetMaxDataAge, true);
			this.nudJetMaxDataAge.Size = new System.Drawing.Size(62, 20);
			this.nudJetMaxDataAge.TabIndex = 13;
			this.nudJetMaxDataAge.Value = Settings.Default.JetMaximumValueAge;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(106, 486);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(187, 486);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(268, 486);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 2;
			this.btnApply.Text = "&Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(349, 486);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 3;
			this.btnHelp.Text = "&Help";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// tabOptions
			// 
			this.tableLayoutPanel9.SetColumnSpan(this.tabOptions, 4);
			this.tabOptions.Controls.Add(this.tpgGeneral);
			this.tabOptions.Controls.Add(this.tpgNavigator);
			this.tabOptions.Controls.Add(this.tpgDefaultView);
			this.tabOptions.Controls.Add(this.tpgAlarmNotification);
			this.tabOptions.Controls.Add(this.tpgLogging);
			this.tabOptions.Controls.Add(this.tpgSqlServer);
			this.tabOptions.Controls.Add(this.tpgTextFileLogging);
			this.tabOptions.Controls.Add(this.tpgSecurity);
			this.tabOptions.Controls.Add(this.tpgIncomingCalls);
			this.tabOptions.Controls.Add(this.tpgEmail);
			this.tabOptions.Controls.Add(this.tpgJet);
			this.tabOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabOptions.Location = new System.Drawing.Point(9, 9);
			this.tabOptions.Multiline = false;
			this.tabOptions.Name = "tabOptions";
			this.tabOptions.SelectedIndex = 0;
			this.tabOptions.Size = new System.Drawing.Size(415, 471);
			this.tabOptions.SizeMode = TabSizeMode.FillToRight;
			this.tabOptions.TabIndex = 0;
			// 
			// tpgGeneral
			// 
			this.tpgGeneral.Controls.Add(this.tlpGeneral);
			this.tpgGeneral.Location = new System.Drawing.Point(4, 40);
			this.tpgGeneral.Name = "tpgGeneral";
			this.tpgGeneral.Padding = new Padding(3);
			this.tpgGeneral.Size = new System.Drawing.Size(407, 427);
			this.tpgGeneral.TabIndex = 0;
			this.tpgGeneral.Text = "General";
			this.tpgGeneral.UseVisualStyleBackColor = true;
			// 
			// tlpGeneral
			// 
			this.tlpGeneral.ColumnCount = 1;
			this.tlpGeneral.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpGeneral.Controls.Add(this.chkTopMost, 0, 4);
			this.tlpGeneral.Controls.Add(this.grpGeneralTime, 0, 0);
			this.tlpGeneral.Controls.Add(this.grpGeneralConnections, 0, 1);
			this.tlpGeneral.Controls.Add(this.chkPromptShutdown, 0, 3);
			this.tlpGeneral.Controls.Add(this.groupBox4, 0, 2);
			this.tlpGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpGeneral.Location = new System.Drawing.Point(3, 3);
			this.tlpGeneral.Name = "tlpGeneral";
			this.tlpGeneral.Padding = new Padding(6);
			this.tlpGeneral.RowCount = 5;
			this.tlpGeneral.RowStyles.Add(new RowStyle());
			this.tlpGeneral.RowStyles.Add(new RowStyle());
			this.tlpGeneral.RowStyles.Add(new RowStyle());
			this.tlpGeneral.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
			this.tlpGeneral.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tlpGeneral.Size = new System.Drawing.Size(401, 421);
			this.tlpGeneral.TabIndex = 0;
			// 
			// grpGeneralTime
			// 
			this.grpGeneralTime.AutoSize = true;
			this.grpGeneralTime.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.grpGeneralTime.Controls.Add(this.tableLayoutPanel1);
			this.grpGeneralTime.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpGeneralTime.Location = new System.Drawing.Point(9, 9);
			this.grpGeneralTime.Name = "grpGeneralTime";
			this.grpGeneralTime.Size = new System.Drawing.Size(383, 96);
			this.grpGeneralTime.TabIndex = 0;
			this.grpGeneralTime.TabStop = false;
			this.grpGeneralTime.Text = "Time Synchronization";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.chkTimeSync, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.label5, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.label6, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.numTimeSync, 1, 1);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 16);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new Padding(6);
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(272, 61);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(171, 34);
			this.label5.Margin = new Padding(3, 5, 3, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(39, 13);
			this.label5.TabIndex = 3;
			this.label5.Text = "hour(s)";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(25, 34);
			this.label6.Margin = new Padding(19, 5, 3, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(94, 13);
			this.label6.TabIndex = 1;
			this.label6.Text = "Synchronize every";
			// 
			// grpGeneralConnections
			// 
			this.grpGeneralConnections.AutoSize = true;
			this.grpGeneralConnections.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.grpGeneralConnections.Controls.Add(this.tableLayoutPanel2);
			this.grpGeneralConnections.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpGeneralConnections.Location = new System.Drawing.Point(9, 111);
			this.grpGeneralConnections.Name = "grpGeneralConnections";
			this.grpGeneralConnections.Size = new System.Drawing.Size(383, 102);
			this.grpGeneralConnections.TabIndex = 1;
			this.grpGeneralConnections.TabStop = false;
			this.grpGeneralConnections.Text = "Connections";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.chkShowSiteListWarning, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.label13, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.numReconnectDelay, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label14, 2, 0);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 16);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.Padding = new Padding(6);
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(298, 67);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(9, 11);
			this.label13.Margin = new Padding(3, 5, 3, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(29, 13);
			this.label13.TabIndex = 0;
			this.label13.Text = "Wait";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(90, 11);
			this.label14.Margin = new Padding(3, 5, 3, 0);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(199, 13);
			this.label14.TabIndex = 2;
			this.label14.Text = "minute(s) between attempts to reconnect";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.btnBrowseCustomViewFolder);
			this.groupBox4.Controls.Add(this.txtCustomViewFolder);
			this.groupBox4.Controls.Add(this.chkUseDefaultCustomViewFolder);
			this.groupBox4.Location = new System.Drawing.Point(9, 219);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(383, 102);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Custom View Folder";
			// 
			// btnBrowseCustomViewFolder
			// 
			this.btnBrowseCustomViewFolder.Location = new System.Drawing.Point(12, 69);
			this.btnBrowseCustomViewFolder.Name = "btnBrowseCustomViewFolder";
			this.btnBrowseCustomViewFolder.Size = new System.Drawing.Size(60, 23);
			this.btnBrowseCustomViewFolder.TabIndex = 2;
			this.btnBrowseCustomViewFolder.Text = "Browse...";
			this.btnBrowseCustomViewFolder.UseVisualStyleBackColor = true;
			this.btnBrowseCustomViewFolder.Click += new System.EventHandler(this.btnBrowseCustomViewFolder_Click);
			// 
			// txtCustomViewFolder
			// 
			this.txtCustomViewFolder.DataBindings.Add(new Binding("Text", Settings.Default, "CustomViewFolder", true, DataSourceUpdateMode.OnPropertyChanged));
			this.txtCustomViewFolder.Location = new System.Drawing.Point(12, 43);
			this.txtCustomViewFolder.Name = "txtCustomViewFolder";
			this.txtCustomViewFolder.Size = new System.Drawing.Size(365, 20);
			this.txtCustomViewFolder.TabIndex = 1;
			this.txtCustomViewFolder.Text = Settings.Default.CustomViewFolder;
			// 
			// chkUseDefaultCustomViewFolder
			// 
			this.chkUseDefaultCustomViewFolder.AutoSize = true;
			this.chkUseDefaultCustomViewFolder.Checked = Settings.Default.UseDefaultCustomViewFolder;
			this.chkUseDefaultCustomViewFolder.CheckState = CheckState.Checked;
			this.chkUseDefaultCustomViewFolder.DataBindings.Add(new Binding("Checked", Settings.Default, "UseDefaultCustomViewFolder", true, DataSourceUpdateMode.OnPropertyChanged));
			this.chkUseDefaultCustomViewFolder.Location = new System.Drawing.Point(12, 20);
			this.chkUseDefaultCustomViewFolder.Name = "chkUseDefaultCustomViewFolder";
			this.chkUseDefaultCustomViewFolder.Size = new System.Drawing.Size(173, 17);
			this.chkUseDefaultCustomViewFolder.TabIndex = 0;
			this.chkUseDefaultCustomViewFolder.Text = "Use default Custom View folder";
			this.chkUseDefaultCustomViewFolder.UseVisualStyleBackColor = true;
			this.chkUseDefaultCustomViewFolder.CheckedChanged += new System.EventHandler(this.chkUseDefaultCustomViewFolder_CheckedChanged);
			// 
			// tpgNavigator
			// 
			this.tpgNavigator.Controls.Add(this.tlpNavigator);
			this.tpgNavigator.Location = new System.Drawing.Point(4, 40);
			this.tpgNavigator.Name = "tpgNavigator";
			this.tpgNavigator.Padding = new Padding(3);
			this.tpgNavigator.Size = new System.Drawing.Size(407, 427);
			this.tpgNavigator.TabIndex = 1;
			this.tpgNavigator.Text = "Resources";
			this.tpgNavigator.UseVisualStyleBackColor = true;
			// 
			// tlpNavigator
			// 
			this.tlpNavigator.ColumnCount = 1;
			this.tlpNavigator.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpNavigator.Controls.Add(this.grpNavigatorSelections, 0, 0);
			this.tlpNavigator.Controls.Add(this.chkDisplayViewInNewWindow, 0, 1);
			this.tlpNavigator.Controls.Add(this.flowLayoutPanel3, 0, 4);
			this.tlpNavigator.Controls.Add(this.chkDisplayViewFullScreen, 0, 2);
			this.tlpNavigator.Controls.Add(this.chkOpenViewOnStartup, 0, 3);
			this.tlpNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpNavigator.Location = new System.Drawing.Point(3, 3);
			this.tlpNavigator.Name = "tlpNavigator";
			this.tlpNavigator.Padding = new Padding(6);
			this.tlpNavigator.RowCount = 5;
			this.tlpNavigator.RowStyles.Add(new RowStyle());
			this.tlpNavigator.RowStyles.Add(new RowStyle());
			this.tlpNavigator.RowStyles.Add(new RowStyle());
			this.tlpNavigator.RowStyles.Add(new RowStyle());
			this.tlpNavigator.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpNavigator.Size = new System.Drawing.Size(401, 421);
			this.tlpNavigator.TabIndex = 0;
			// 
			// grpNavigatorSelections
			// 
			this.grpNavigatorSelections.AutoSize = true;
			this.grpNavigatorSelections.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.grpNavigatorSelections.Controls.Add(this.tableLayoutPanel4);
			this.grpNavigatorSelections.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpNavigatorSelections.Location = new System.Drawing.Point(9, 9);
			this.grpNavigatorSelections.Name = "grpNavigatorSelections";
			this.grpNavigatorSelections.Size = new System.Drawing.Size(383, 100);
			this.grpNavigatorSelections.TabIndex = 0;
			this.grpNavigatorSelections.TabStop = false;
			this.grpNavigatorSelections.Text = "Navigator Selections";
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.AutoSize = true;
			this.tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel4.ColumnCount = 1;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel4.Controls.Add(this.chkReportSingleClick, 0, 2);
			this.tableLayoutPanel4.Controls.Add(this.chkSiteSingleClick, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.chkCustomViewSingleClick, 0, 1);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.Padding = new Padding(6);
			this.tableLayoutPanel4.RowCount = 3;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel4.Size = new System.Drawing.Size(377, 81);
			this.tableLayoutPanel4.TabIndex = 0;
			// 
			// flowLayoutPanel3
			// 
			this.flowLayoutPanel3.AutoSize = true;
			this.flowLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel3.Controls.Add(this.label15);
			this.flowLayoutPanel3.Controls.Add(this.txtStartupView);
			this.flowLayoutPanel3.Controls.Add(this.btnBrowseStartupView);
			this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.flowLayoutPanel3.Location = new System.Drawing.Point(6, 193);
			this.flowLayoutPanel3.Margin = new Padding(0);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			this.flowLayoutPanel3.Size = new System.Drawing.Size(389, 26);
			this.flowLayoutPanel3.TabIndex = 18;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(19, 5);
			this.label15.Margin = new Padding(19, 5, 3, 0);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(33, 13);
			this.label15.TabIndex = 0;
			this.label15.Text = "View:";
			// 
			// btnBrowseStartupView
			// 
			this.btnBrowseStartupView.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnBrowseStartupView.Enabled = false;
			this.btnBrowseStartupView.Location = new System.Drawing.Point(356, 3);
			this.btnBrowseStartupView.Name = "btnBrowseStartupView";
			this.btnBrowseStartupView.Size = new System.Drawing.Size(24, 20);
			this.btnBrowseStartupView.TabIndex = 2;
			this.btnBrowseStartupView.Text = "...";
			this.btnBrowseStartupView.UseVisualStyleBackColor = true;
			this.btnBrowseStartupView.Click += new System.EventHandler(this.btnBrowseStartupView_Click);
			// 
			// tpgDefaultView
			// 
			this.tpgDefaultView.Controls.Add(this.panel1);
			this.tpgDefaultView.Location = new System.Drawing.Point(4, 40);
			this.tpgDefaultView.Name = "tpgDefaultView";
			this.tpgDefaultView.Padding = new Padding(3);
			this.tpgDefaultView.Size = new System.Drawing.Size(407, 427);
			this.tpgDefaultView.TabIndex = 10;
			this.tpgDefaultView.Text = "Default View";
			this.tpgDefaultView.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new Padding(6);
			this.panel1.Size = new System.Drawing.Size(401, 421);
			this.panel1.TabIndex = 1;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.optGscCommandAisRaise);
			this.groupBox3.Controls.Add(this.optGscCommandAisLower);
			this.groupBox3.Location = new System.Drawing.Point(6, 89);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(389, 76);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "GSC3000/VRC2500 Commands";
			// 
			// optGscCommandAisRaise
			// 
			this.optGscCommandAisRaise.AutoSize = true;
			this.optGscCommandAisRaise.Location = new System.Drawing.Point(6, 19);
			this.optGscCommandAisRaise.Name = "optGscCommandAisRaise";
			this.optGscCommandAisRaise.Size = new System.Drawing.Size(255, 17);
			this.optGscCommandAisRaise.TabIndex = 1;
			this.optGscCommandAisRaise.TabStop = true;
			this.optGscCommandAisRaise.Text = "Map Raise to Command A, Lower to Command B";
			this.optGscCommandAisRaise.UseVisualStyleBackColor = true;
			// 
			// optGscCommandAisLower
			// 
			this.optGscCommandAisLower.AutoSize = true;
			this.optGscCommandAisLower.Location = new System.Drawing.Point(6, 42);
			this.optGscCommandAisLower.Name = "optGscCommandAisLower";
			this.optGscCommandAisLower.Size = new System.Drawing.Size(255, 17);
			this.optGscCommandAisLower.TabIndex = 2;
			this.optGscCommandAisLower.TabStop = true;
			this.optGscCommandAisLower.Text = "Map Lower to Command A, Raise to Command B";
			this.optGscCommandAisLower.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.AutoSize = true;
			this.groupBox2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.groupBox2.Controls.Add(this.tableLayoutPanel6);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(6, 6);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(389, 77);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "GSC3000/VRC2500 Channels";
			// 
			// tableLayoutPanel6
			// 
			this.tableLayoutPanel6.AutoSize = true;
			this.tableLayoutPanel6.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel6.ColumnCount = 1;
			this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel6.Controls.Add(this.optGscTopToBottom, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.optGscLeftToRight, 0, 1);
			this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.Padding = new Padding(6);
			this.tableLayoutPanel6.RowCount = 2;
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel6.Size = new System.Drawing.Size(383, 58);
			this.tableLayoutPanel6.TabIndex = 0;
			// 
			// optGscTopToBottom
			// 
			this.optGscTopToBottom.AutoSize = true;
			this.optGscTopToBottom.Location = new System.Drawing.Point(9, 9);
			this.optGscTopToBottom.Name = "optGscTopToBottom";
			this.optGscTopToBottom.Size = new System.Drawing.Size(185, 17);
			this.optGscTopToBottom.TabIndex = 0;
			this.optGscTopToBottom.TabStop = true;
			this.optGscTopToBottom.Text = "Order channels from top to bottom";
			this.optGscTopToBottom.UseVisualStyleBackColor = true;
			// 
			// optGscLeftToRight
			// 
			this.optGscLeftToRight.AutoSize = true;
			this.optGscLeftToRight.Location = new System.Drawing.Point(9, 32);
			this.optGscLeftToRight.Name = "optGscLeftToRight";
			this.optGscLeftToRight.Size = new System.Drawing.Size(231, 17);
			this.optGscLeftToRight.TabIndex = 1;
			this.optGscLeftToRight.TabStop = true;
			this.optGscLeftToRight.Text = "Order channels from left to right (like Lynx 5)";
			this.optGscLeftToRight.UseVisualStyleBackColor = true;
			// 
			// tpgAlarmNotification
			// 
			this.tpgAlarmNotification.Controls.Add(this.tlpAlarmNotification);
			this.tpgAlarmNotification.Location = new System.Drawing.Point(4, 40);
			this.tpgAlarmNotification.Name = "tpgAlarmNotification";
			this.tpgAlarmNotification.Size = new System.Drawing.Size(407, 427);
			this.tpgAlarmNotification.TabIndex = 2;
			this.tpgAlarmNotification.Text = "Alarm Notification";
			this.tpgAlarmNotification.UseVisualStyleBackColor = true;
			// 
			// tlpAlarmNotification
			// 
			this.tlpAlarmNotification.AutoSize = true;
			this.tlpAlarmNotification.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpAlarmNotification.ColumnCount = 1;
			this.tlpAlarmNotification.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpAlarmNotification.Controls.Add(this.chkShowDesktopAlert, 0, 3);
			this.tlpAlarmNotification.Controls.Add(this.grpSound, 0, 0);
			this.tlpAlarmNotification.Controls.Add(this.chkNewAlarmDialog, 0, 2);
			this.tlpAlarmNotification.Controls.Add(this.groupBox1, 0, 1);
			this.tlpAlarmNotification.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpAlarmNotification.Location = new System.Drawing.Point(0, 0);
			this.tlpAlarmNotification.Name = "tlpAlarmNotification";
			this.tlpAlarmNotification.Padding = new Padding(6);
			this.tlpAlarmNotification.RowCount = 4;
			this.tlpAlarmNotification.RowStyles.Add(new RowStyle());
			this.tlpAlarmNotification.RowStyles.Add(new RowStyle());
			this.tlpAlarmNotification.RowStyles.Add(new RowStyle());
			this.tlpAlarmNotification.RowStyles.Add(new RowStyle());
			this.tlpAlarmNotification.Size = new System.Drawing.Size(407, 427);
			this.tlpAlarmNotification.TabIndex = 0;
			// 
			// grpSound
			// 
			this.grpSound.Controls.Add(this.tlpAlarmSound);
			this.grpSound.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpSound.Location = new System.Drawing.Point(9, 9);
			this.grpSound.Name = "grpSound";
			this.grpSound.Size = new System.Drawing.Size(389, 207);
			this.grpSound.TabIndex = 0;
			this.grpSound.TabStop = false;
			this.grpSound.Text = "Alarm Sound";
			// 
			// tlpAlarmSound
			// 
			this.tlpAlarmSound.AutoSize = true;
			this.tlpAlarmSound.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpAlarmSound.ColumnCount = 1;
			this.tlpAlarmSound.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpAlarmSound.Controls.Add(this.flowLayoutPanel2, 0, 3);
			this.tlpAlarmSound.Controls.Add(this.flowLayoutPanel1, 0, 5);
			this.tlpAlarmSound.Controls.Add(this.chkPlaySound, 0, 0);
			this.tlpAlarmSound.Controls.Add(this.chkLoopSound, 0, 4);
			this.tlpAlarmSound.Controls.Add(this.optSoundForAllAlarms, 0, 1);
			this.tlpAlarmSound.Controls.Add(this.optSoundForCriticalAlarmsOnly, 0, 2);
			this.tlpAlarmSound.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpAlarmSound.Location = new System.Drawing.Point(3, 16);
			this.tlpAlarmSound.Name = "tlpAlarmSound";
			this.tlpAlarmSound.Padding = new Padding(6);
			this.tlpAlarmSound.RowCount = 6;
			this.tlpAlarmSound.RowStyles.Add(new RowStyle());
			this.tlpAlarmSound.RowStyles.Add(new RowStyle());
			this.tlpAlarmSound.RowStyles.Add(new RowStyle());
			this.tlpAlarmSound.RowStyles.Add(new RowStyle());
			this.tlpAlarmSound.RowStyles.Add(new RowStyle());
			this.tlpAlarmSound.RowStyles.Add(new RowStyle());
			this.tlpAlarmSound.Size = new System.Drawing.Size(383, 188);
			this.tlpAlarmSound.TabIndex = 0;
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.AutoSize = true;
			this.flowLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel2.Controls.Add(this.label1);
			this.flowLayoutPanel2.Controls.Add(this.txtAlarmSound);
			this.flowLayoutPanel2.Controls.Add(this.btnBrowseSoundFile);
			this.flowLayoutPanel2.Controls.Add(this.btnPlayAlarmSound);
			this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel2.Location = new System.Drawing.Point(6, 75);
			this.flowLayoutPanel2.Margin = new Padding(0);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(371, 26);
			this.flowLayoutPanel2.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 5);
			this.label1.Margin = new Padding(3, 5, 3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Sound File:";
			// 
			// btnBrowseSoundFile
			// 
			this.btnBrowseSoundFile.Enabled = false;
			this.btnBrowseSoundFile.Location = new System.Drawing.Point(310, 3);
			this.btnBrowseSoundFile.Name = "btnBrowseSoundFile";
			this.btnBrowseSoundFile.Size = new System.Drawing.Size(24, 20);
			this.btnBrowseSoundFile.TabIndex = 2;
			this.btnBrowseSoundFile.Text = "...";
			this.btnBrowseSoundFile.Click += new System.EventHandler(this.btnBrowseSoundFile_Click);
			// 
			// btnPlayAlarmSound
			// 
			this.btnPlayAlarmSound.Enabled = false;
			this.btnPlayAlarmSound.Image = global::ValreVex.AutoPilot.Properties.Resources.Play;
			this.btnPlayAlarmSound.Location = new System.Drawing.Point(340, 3);
			this.btnPlayAlarmSound.Name = "btnPlayAlarmSound";
			this.btnPlayAlarmSound.Size = new System.Drawing.Size(24, 20);
			this.btnPlayAlarmSound.TabIndex = 3;
			this.btnPlayAlarmSound.Click += new System.EventHandler(this.btnPlayAlarmSound_Click);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Controls.Add(this.label2);
			this.flowLayoutPanel1.Controls.Add(this.numLoopDelay);
			this.flowLayoutPanel1.Controls.Add(this.label3);
			this.flowLayoutPanel1.Controls.Add(this.chkStopLooping);
			this.flowLayoutPanel1.Controls.Add(this.numLoopTimeout);
			this.flowLayoutPanel1.Controls.Add(this.label4);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(6, 130);
			this.flowLayoutPanel1.Margin = new Padding(0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(371, 52);
			this.flowLayoutPanel1.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 5);
			this.label2.Margin = new Padding(3, 5, 3, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Wait";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.flowLayoutPanel1.SetFlowBreak(this.label3, true);
			this.label3.Location = new System.Drawing.Point(100, 5);
			this.label3.Margin = new Padding(3, 5, 3, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(114, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "ms between each loop";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(172, 31);
			this.label4.Margin = new Padding(3, 5, 3, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(49, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "minute(s)";
			// 
			// optSoundForAllAlarms
			// 
			this.optSoundForAllAlarms.AutoSize = true;
			this.optSoundForAllAlarms.Checked = true;
			this.optSoundForAllAlarms.Location = new System.Drawing.Point(9, 32);
			this.optSoundForAllAlarms.Name = "optSoundForAllAlarms";
			this.optSoundForAllAlarms.Size = new System.Drawing.Size(138, 17);
			this.optSoundForAllAlarms.TabIndex = 1;
			this.optSoundForAllAlarms.TabStop = true;
			this.optSoundForAllAlarms.Text = "Play sound for all alarms";
			this.optSoundForAllAlarms.UseVisualStyleBackColor = true;
			// 
			// optSoundForCriticalAlarmsOnly
			// 
			this.optSoundForCriticalAlarmsOnly.AutoSize = true;
			this.optSoundForCriticalAlarmsOnly.Location = new System.Drawing.Point(9, 55);
			this.optSoundForCriticalAlarmsOnly.Name = "optSoundForCriticalAlarmsOnly";
			this.optSoundForCriticalAlarmsOnly.Size = new System.Drawing.Size(180, 17);
			this.optSoundForCriticalAlarmsOnly.TabIndex = 2;
			this.optSoundForCriticalAlarmsOnly.Text = "Play sound for critical alarms only";
			this.optSoundForCriticalAlarmsOnly.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.AutoSize = true;
			this.groupBox1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.groupBox1.Controls.Add(this.tableLayoutPanel3);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(9, 222);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(389, 146);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Email Notifications";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel3.Controls.Add(this.chkEmailAlarms, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.lblEmailAlarms, 0, 3);
			this.tableLayoutPanel3.Controls.Add(this.txtEmailAlarms, 1, 3);
			this.tableLayoutPanel3.Controls.Add(this.optEmailAllAlarms, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.optEmailCriticalAlarmsOnly, 0, 2);
			this.tableLayoutPanel3.Controls.Add(this.lnkSelectiveAlarmEmail, 0, 4);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.Padding = new Padding(6);
			this.tableLayoutPanel3.RowCount = 5;
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(383, 127);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// optEmailAllAlarms
			// 
			this.optEmailAllAlarms.AutoSize = true;
			this.optEmailAllAlarms.Checked = true;
			this.tableLayoutPanel3.SetColumnSpan(this.optEmailAllAlarms, 2);
			this.optEmailAllAlarms.Enabled = false;
			this.optEmailAllAlarms.Location = new System.Drawing.Point(9, 32);
			this.optEmailAllAlarms.Name = "optEmailAllAlarms";
			this.optEmailAllAlarms.Size = new System.Drawing.Size(96, 17);
			this.optEmailAllAlarms.TabIndex = 1;
			this.optEmailAllAlarms.TabStop = true;
			this.optEmailAllAlarms.Text = "Email all alarms";
			this.optEmailAllAlarms.UseVisualStyleBackColor = true;
			// 
			// optEmailCriticalAlarmsOnly
			// 
			this.optEmailCriticalAlarmsOnly.AutoSize = true;
			this.tableLayoutPanel3.SetColumnSpan(this.optEmailCriticalAlarmsOnly, 2);
			this.optEmailCriticalAlarmsOnly.Enabled = false;
			this.optEmailCriticalAlarmsOnly.Location = new System.Drawing.Point(9, 55);
			this.optEmailCriticalAlarmsOnly.Name = "optEmailCriticalAlarmsOnly";
			this.optEmailCriticalAlarmsOnly.Size = new System.Drawing.Size(138, 17);
			this.optEmailCriticalAlarmsOnly.TabIndex = 2;
			this.optEmailCriticalAlarmsOnly.Text = "Email critical alarms only";
			this.optEmailCriticalAlarmsOnly.UseVisualStyleBackColor = true;
			// 
			// lnkSelectiveAlarmEmail
			// 
			this.lnkSelectiveAlarmEmail.ActiveLinkColor = System.Drawing.Color.Blue;
			this.lnkSelectiveAlarmEmail.AutoSize = true;
			this.tableLayoutPanel3.SetColumnSpan(this.lnkSelectiveAlarmEmail, 2);
			this.lnkSelectiveAlarmEmail.Location = new System.Drawing.Point(9, 106);
			this.lnkSelectiveAlarmEmail.Margin = new Padding(3, 5, 3, 0);
			this.lnkSelectiveAlarmEmail.Name = "lnkSelectiveAlarmEmail";
			this.lnkSelectiveAlarmEmail.Size = new System.Drawing.Size(172, 13);
			this.lnkSelectiveAlarmEmail.TabIndex = 5;
			this.lnkSelectiveAlarmEmail.TabStop = true;
			this.lnkSelectiveAlarmEmail.Text = "Configure selective alarm email lists";
			this.lnkSelectiveAlarmEmail.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lnkSelectiveAlarmEmail.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkSelectiveAlarmEmail_LinkClicked);
			// 
			// tpgLogging
			// 
			this.tpgLogging.Controls.Add(this.tlpLogging);
			this.tpgLogging.Location = new System.Drawing.Point(4, 40);
			this.tpgLogging.Name = "tpgLogging";
			this.tpgLogging.Size = new System.Drawing.Size(407, 427);
			this.tpgLogging.TabIndex = 3;
			this.tpgLogging.Text = "Logging";
			this.tpgLogging.UseVisualStyleBackColor = true;
			// 
			// tlpLogging
			// 
			this.tlpLogging.AutoSize = true;
			this.tlpLogging.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpLogging.ColumnCount = 3;
			this.tlpLogging.ColumnStyles.Add(new ColumnStyle());
			this.tlpLogging.ColumnStyles.Add(new ColumnStyle());
			this.tlpLogging.ColumnStyles.Add(new ColumnStyle());
			this.tlpLogging.Controls.Add(this.label24, 2, 4);
			this.tlpLogging.Controls.Add(this.chkLogHiddenChannels, 0, 0);
			this.tlpLogging.Controls.Add(this.nudLoggingRetryDelay, 1, 4);
			this.tlpLogging.Controls.Add(this.label25, 0, 4);
			this.tlpLogging.Controls.Add(this.chkLogAfterCritical, 0, 1);
			this.tlpLogging.Controls.Add(this.label22, 2, 3);
			this.tlpLogging.Controls.Add(this.chkLogAfterWarningAlarm, 0, 2);
			this.tlpLogging.Controls.Add(this.label23, 0, 3);
			this.tlpLogging.Controls.Add(this.numLogAlarmDelay, 1, 3);
			this.tlpLogging.Controls.Add(this.tableLayoutPanel7, 0, 5);
			this.tlpLogging.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpLogging.Location = new System.Drawing.Point(0, 0);
			this.tlpLogging.Name = "tlpLogging";
			this.tlpLogging.Padding = new Padding(12);
			this.tlpLogging.RowCount = 7;
			this.tlpLogging.RowStyles.Add(new RowStyle());
			this.tlpLogging.RowStyles.Add(new RowStyle());
			this.tlpLogging.RowStyles.Add(new RowStyle());
			this.tlpLogging.RowStyles.Add(new RowStyle());
			this.tlpLogging.RowStyles.Add(new RowStyle());
			this.tlpLogging.RowStyles.Add(new RowStyle());
			this.tlpLogging.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tlpLogging.Size = new System.Drawing.Size(407, 427);
			this.tlpLogging.TabIndex = 0;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(112, 118);
			this.label24.Margin = new Padding(3, 5, 3, 0);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(247, 13);
			this.label24.TabIndex = 8;
			this.label24.Text = "minutes before retrying a log if unable to take a log.";
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(15, 118);
			this.label25.Margin = new Padding(3, 5, 3, 0);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(29, 13);
			this.label25.TabIndex = 6;
			this.label25.Text = "Wait";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(112, 92);
			this.label22.Margin = new Padding(3, 11, 3, 0);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(190, 13);
			this.label22.TabIndex = 5;
			this.label22.Text = "seconds after the alarm before logging.";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(15, 92);
			this.label23.Margin = new Padding(3, 11, 3, 0);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(29, 13);
			this.label23.TabIndex = 3;
			this.label23.Text = "Wait";
			// 
			// tableLayoutPanel7
			// 
			this.tableLayoutPanel7.AutoSize = true;
			this.tableLayoutPanel7.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel7.ColumnCount = 1;
			this.tlpLogging.SetColumnSpan(this.tableLayoutPanel7, 3);
			this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel8, 0, 4);
			this.tableLayoutPanel7.Controls.Add(this.tlpLogLocation, 0, 1);
			this.tableLayoutPanel7.Controls.Add(this.lbxAvailableDrives, 0, 3);
			this.tableLayoutPanel7.Controls.Add(this.chkUseDefaultLogLocation, 0, 0);
			this.tableLayoutPanel7.Controls.Add(this.label40, 0, 2);
			this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel7.Location = new System.Drawing.Point(15, 142);
			this.tableLayoutPanel7.Name = "tableLayoutPanel7";
			this.tableLayoutPanel7.RowCount = 5;
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel7.Size = new System.Drawing.Size(378, 249);
			this.tableLayoutPanel7.TabIndex = 9;
			// 
			// tableLayoutPanel8
			// 
			this.tableLayoutPanel8.AutoSize = true;
			this.tableLayoutPanel8.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel8.ColumnCount = 3;
			this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel8.Controls.Add(this.nudMaxLogSize, 1, 0);
			this.tableLayoutPanel8.Controls.Add(this.label38, 0, 0);
			this.tableLayoutPanel8.Controls.Add(this.label39, 2, 0);
			this.tableLayoutPanel8.Location = new System.Drawing.Point(3, 220);
			this.tableLayoutPanel8.Name = "tableLayoutPanel8";
			this.tableLayoutPanel8.RowCount = 1;
			this.tableLayoutPanel8.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel8.Size = new System.Drawing.Size(227, 26);
			this.tableLayoutPanel8.TabIndex = 18;
			// 
			// label38
			// 
			this.label38.Anchor = ((AnchorStyles)(AnchorStyles.Left));
			this.label38.AutoSize = true;
			this.label38.Location = new System.Drawing.Point(3, 6);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(117, 13);
			this.label38.TabIndex = 6;
			this.label38.Text = "Maximum Log File Size:";
			// 
			// label39
			// 
			this.label39.Anchor = ((AnchorStyles)(AnchorStyles.Left));
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(204, 6);
			this.label39.Margin = new Padding(0);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(23, 13);
			this.label39.TabIndex = 13;
			this.label39.Text = "MB";
			// 
			// tlpLogLocation
			// 
			this.tlpLogLocation.AutoSize = true;
			this.tlpLogLocation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpLogLocation.ColumnCount = 2;
			this.tlpLogLocation.ColumnStyles.Add(new ColumnStyle());
			this.tlpLogLocation.ColumnStyles.Add(new ColumnStyle());
			this.tlpLogLocation.Controls.Add(this.txtLogLocation, 0, 0);
			this.tlpLogLocation.Controls.Add(this.btnBrowseLogLocation, 1, 0);
			this.tlpLogLocation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpLogLocation.Location = new System.Drawing.Point(3, 26);
			this.tlpLogLocation.Name = "tlpLogLocation";
			this.tlpLogLocation.RowCount = 1;
			this.tlpLogLocation.RowStyles.Add(new RowStyle());
			this.tlpLogLocation.Size = new System.Drawing.Size(372, 29);
			this.tlpLogLocation.TabIndex = 18;
			// 
			// txtLogLocation
			// 
			this.txtLogLocation.Anchor = ((AnchorStyles)(AnchorStyles.Right));
			this.txtLogLocation.Location = new System.Drawing.Point(3, 4);
			this.txtLogLocation.Name = "txtLogLocation";
			this.txtLogLocation.Size = new System.Drawing.Size(300, 20);
			this.txtLogLocation.TabIndex = 18;
			// 
			// btnBrowseLogLocation
			// 
			this.btnBrowseLogLocation.Location = new System.Drawing.Point(309, 3);
			this.btnBrowseLogLocation.Name = "btnBrowseLogLocation";
			this.btnBrowseLogLocation.Size = new System.Drawing.Size(60, 23);
			this.btnBrowseLogLocation.TabIndex = 4;
			this.btnBrowseLogLocation.Text = "Browse...";
			this.btnBrowseLogLocation.UseVisualStyleBackColor = true;
			this.btnBrowseLogLocation.Click += new System.EventHandler(this.btnBrowseLogLocation_Click);
			// 
			// lbxAvailableDrives
			// 
			this.lbxAvailableDrives.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbxAvailableDrives.FormattingEnabled = true;
			this.lbxAvailableDrives.Location = new System.Drawing.Point(3, 74);
			this.lbxAvailableDrives.Name = "lbxAvailableDrives";
			this.lbxAvailableDrives.Size = new System.Drawing.Size(372, 140);
			this.lbxAvailableDrives.TabIndex = 12;
			// 
			// chkUseDefaultLogLocation
			// 
			this.chkUseDefaultLogLocation.AutoSize = true;
			this.chkUseDefaultLogLocation.Checked = Settings.Default.UseDefaultLogLocation;
			this.chkUseDefaultLogLocation.CheckState = CheckState.Checked;
			this.chkUseDefaultLogLocation.DataBindings.Add(new Binding("Checked", Settings.Default, "UseDefaultLogLocation", true, DataSourceUpdateMode.OnPropertyChanged));
			this.chkUseDefaultLogLocation.Location = new System.Drawing.Point(3, 3);
			this.chkUseDefaultLogLocation.Name = "chkUseDefaultLogLocation";
			this.chkUseDefaultLogLocation.Size = new System.Drawing.Size(141, 17);
			this.chkUseDefaultLogLocation.TabIndex = 0;
			this.chkUseDefaultLogLocation.Text = "Use default Log location";
			this.chkUseDefaultLogLocation.UseVisualStyleBackColor = true;
			this.chkUseDefaultLogLocation.CheckedChanged += new System.EventHandler(this.chkUseDefaultLogLocation_CheckedChanged);
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Location = new System.Drawing.Point(3, 58);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(86, 13);
			this.label40.TabIndex = 11;
			this.label40.Text = "Available Drives:";
			// 
			// tpgSqlServer
			// 
			this.tpgSqlServer.Controls.Add(this.tlpSqlServer);
			this.tpgSqlServer.Location = new System.Drawing.Point(4, 40);
			this.tpgSqlServer.Name = "tpgSqlServer";
			this.tpgSqlServer.Size = new System.Drawing.Size(407, 427);
			this.tpgSqlServer.TabIndex = 4;
			this.tpgSqlServer.Text = "SQL Server";
			this.tpgSqlServer.UseVisualStyleBackColor = true;
			// 
			// tlpSqlServer
			// 
			this.tlpSqlServer.ColumnCount = 1;
			this.tlpSqlServer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpSqlServer.Controls.Add(this.label21, 0, 2);
			this.tlpSqlServer.Controls.Add(this.chkEnableSql, 0, 0);
			this.tlpSqlServer.Controls.Add(this.tlpSql, 0, 1);
			this.tlpSqlServer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpSqlServer.Location = new System.Drawing.Point(0, 0);
			this.tlpSqlServer.Name = "tlpSqlServer";
			this.tlpSqlServer.Padding = new Padding(12);
			this.tlpSqlServer.RowCount = 3;
			this.tlpSqlServer.RowStyles.Add(new RowStyle());
			this.tlpSqlServer.RowStyles.Add(new RowStyle());
			this.tlpSqlServer.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpSqlServer.Size = new System.Drawing.Size(407, 427);
			this.tlpSqlServer.TabIndex = 0;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(15, 230);
			this.label21.Margin = new Padding(3, 12, 3, 0);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(317, 13);
			this.label21.TabIndex = 2;
			this.label21.Text = "You will need to restart AutoPilot before these settings take effect.";
			// 
			// tlpSql
			// 
			this.tlpSql.AutoSize = true;
			this.tlpSql.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpSql.ColumnCount = 2;
			this.tlpSql.ColumnStyles.Add(new ColumnStyle());
			this.tlpSql.ColumnStyles.Add(new ColumnStyle());
			this.tlpSql.Controls.Add(this.tableLayoutPanel5, 1, 1);
			this.tlpSql.Controls.Add(this.label8, 0, 0);
			this.tlpSql.Controls.Add(this.txtSqlServer, 1, 0);
			this.tlpSql.Controls.Add(this.label9, 0, 1);
			this.tlpSql.Controls.Add(this.optSqlTrustedConnection, 0, 2);
			this.tlpSql.Controls.Add(this.optSqlSpecifyAccount, 0, 3);
			this.tlpSql.Controls.Add(this.lblSqlUserName, 0, 4);
			this.tlpSql.Controls.Add(this.txtSqlUserName, 1, 4);
			this.tlpSql.Controls.Add(this.lblSqlPassword, 0, 5);
			this.tlpSql.Controls.Add(this.txtSqlPassword, 1, 5);
			this.tlpSql.Enabled = false;
			this.tlpSql.Location = new System.Drawing.Point(28, 44);
			this.tlpSql.Margin = new Padding(16, 9, 3, 3);
			this.tlpSql.Name = "tlpSql";
			this.tlpSql.RowCount = 6;
			this.tlpSql.RowStyles.Add(new RowStyle());
			this.tlpSql.RowStyles.Add(new RowStyle());
			this.tlpSql.RowStyles.Add(new RowStyle());
			this.tlpSql.RowStyles.Add(new RowStyle());
			this.tlpSql.RowStyles.Add(new RowStyle());
			this.tlpSql.RowStyles.Add(new RowStyle());
			this.tlpSql.Size = new System.Drawing.Size(346, 171);
			this.tlpSql.TabIndex = 1;
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.AutoSize = true;
			this.tableLayoutPanel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel5.Controls.Add(this.cboSqlDatabase, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.btnNewSqlDatabase, 1, 0);
			this.tableLayoutPanel5.Location = new System.Drawing.Point(87, 26);
			this.tableLayoutPanel5.Margin = new Padding(0);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 1;
			this.tableLayoutPanel5.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel5.Size = new System.Drawing.Size(259, 29);
			this.tableLayoutPanel5.TabIndex = 3;
			// 
			// btnNewSqlDatabase
			// 
			this.btnNewSqlDatabase.Location = new System.Drawing.Point(207, 3);
			this.btnNewSqlDatabase.Name = "btnNewSqlDatabase";
			this.btnNewSqlDatabase.Size = new System.Drawing.Size(49, 23);
			this.btnNewSqlDatabase.TabIndex = 0;
			this.btnNewSqlDatabase.Text = "&New...";
			this.btnNewSqlDatabase.UseVisualStyleBackColor = true;
			this.btnNewSqlDatabase.Click += new System.EventHandler(this.btnNewSqlDatabase_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(3, 5);
			this.label8.Margin = new Padding(3, 5, 3, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(81, 13);
			this.label8.TabIndex = 0;
			this.label8.Text = "Server address:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(3, 31);
			this.label9.Margin = new Padding(3, 5, 3, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 13);
			this.label9.TabIndex = 2;
			this.label9.Text = "Database:";
			// 
			// lblSqlUserName
			// 
			this.lblSqlUserName.AutoSize = true;
			this.lblSqlUserName.Enabled = false;
			this.lblSqlUserName.Location = new System.Drawing.Point(3, 124);
			this.lblSqlUserName.Margin = new Padding(3, 11, 3, 0);
			this.lblSqlUserName.Name = "lblSqlUserName";
			this.lblSqlUserName.Size = new System.Drawing.Size(61, 13);
			this.lblSqlUserName.TabIndex = 6;
			this.lblSqlUserName.Text = "User name:";
			// 
			// lblSqlPassword
			// 
			this.lblSqlPassword.AutoSize = true;
			this.lblSqlPassword.Enabled = false;
			this.lblSqlPassword.Location = new System.Drawing.Point(3, 150);
			this.lblSqlPassword.Margin = new Padding(3, 5, 3, 0);
			this.lblSqlPassword.Name = "lblSqlPassword";
			this.lblSqlPassword.Size = new System.Drawing.Size(56, 13);
			this.lblSqlPassword.TabIndex = 8;
			this.lblSqlPassword.Text = "Password:";
			// 
			// tpgTextFileLogging
			// 
			this.tpgTextFileLogging.Controls.Add(this.tlpTextFileLogging);
			this.tpgTextFileLogging.Location = new System.Drawing.Point(4, 40);
			this.tpgTextFileLogging.Name = "tpgTextFileLogging";
			this.tpgTextFileLogging.Size = new System.Drawing.Size(407, 427);
			this.tpgTextFileLogging.TabIndex = 5;
			this.tpgTextFileLogging.Text = "Text File Logging";
			this.tpgTextFileLogging.UseVisualStyleBackColor = true;
			// 
			// tlpTextFileLogging
			// 
			this.tlpTextFileLogging.ColumnCount = 2;
			this.tlpTextFileLogging.ColumnStyles.Add(new ColumnStyle());
			this.tlpTextFileLogging.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpTextFileLogging.Controls.Add(this.grpTextLogArchiving, 0, 2);
			this.tlpTextFileLogging.Controls.Add(this.label27, 0, 3);
			this.tlpTextFileLogging.Controls.Add(this.optTsv, 1, 1);
			this.tlpTextFileLogging.Controls.Add(this.chkEnableTextLogging, 0, 0);
			this.tlpTextFileLogging.Controls.Add(this.optCsv, 0, 1);
			this.tlpTextFileLogging.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpTextFileLogging.Location = new System.Drawing.Point(0, 0);
			this.tlpTextFileLogging.Name = "tlpTextFileLogging";
			this.tlpTextFileLogging.Padding = new Padding(12);
			this.tlpTextFileLogging.RowCount = 4;
			this.tlpTextFileLogging.RowStyles.Add(new RowStyle());
			this.tlpTextFileLogging.RowStyles.Add(new RowStyle());
			this.tlpTextFileLogging.RowStyles.Add(new RowStyle());
			this.tlpTextFileLogging.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpTextFileLogging.Size = new System.Drawing.Size(407, 427);
			this.tlpTextFileLogging.TabIndex = 0;
			// 
			// grpTextLogArchiving
			// 
			this.grpTextLogArchiving.AutoSize = true;
			this.grpTextLogArchiving.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpTextFileLogging.SetColumnSpan(this.grpTextLogArchiving, 2);
			this.grpTextLogArchiving.Controls.Add(this.tlpFileMaintenance);
			this.grpTextLogArchiving.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpTextLogArchiving.Enabled = false;
			this.grpTextLogArchiving.Location = new System.Drawing.Point(15, 67);
			this.grpTextLogArchiving.Margin = new Padding(3, 9, 3, 3);
			this.grpTextLogArchiving.Name = "grpTextLogArchiving";
			this.grpTextLogArchiving.Size = new System.Drawing.Size(377, 133);
			this.grpTextLogArchiving.TabIndex = 3;
			this.grpTextLogArchiving.TabStop = false;
			this.grpTextLogArchiving.Text = "File Maintenance";
			// 
			// tlpFileMaintenance
			// 
			this.tlpFileMaintenance.AutoSize = true;
			this.tlpFileMaintenance.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpFileMaintenance.ColumnCount = 1;
			this.tlpFileMaintenance.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpFileMaintenance.Controls.Add(this.optNeverArhiveTextLog, 0, 0);
			this.tlpFileMaintenance.Controls.Add(this.optDeleteTextLog, 0, 1);
			this.tlpFileMaintenance.Controls.Add(this.optArhiveTextLog, 0, 2);
			this.tlpFileMaintenance.Controls.Add(this.flpTextLogArchiveSettings, 0, 3);
			this.tlpFileMaintenance.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpFileMaintenance.Location = new System.Drawing.Point(3, 16);
			this.tlpFileMaintenance.Name = "tlpFileMaintenance";
			this.tlpFileMaintenance.Padding = new Padding(6);
			this.tlpFileMaintenance.RowCount = 4;
			this.tlpFileMaintenance.RowStyles.Add(new RowStyle());
			this.tlpFileMaintenance.RowStyles.Add(new RowStyle());
			this.tlpFileMaintenance.RowStyles.Add(new RowStyle());
			this.tlpFileMaintenance.RowStyles.Add(new RowStyle());
			this.tlpFileMaintenance.Size = new System.Drawing.Size(371, 114);
			this.tlpFileMaintenance.TabIndex = 0;
			// 
			// flpTextLogArchiveSettings
			// 
			this.flpTextLogArchiveSettings.AutoSize = true;
			this.flpTextLogArchiveSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flpTextLogArchiveSettings.Controls.Add(this.label26);
			this.flpTextLogArchiveSettings.Controls.Add(this.nudTextLogArchiveInterval);
			this.flpTextLogArchiveSettings.Controls.Add(this.cboTextLogArchiveUnits);
			this.flpTextLogArchiveSettings.Location = new System.Drawing.Point(6, 81);
			this.flpTextLogArchiveSettings.Margin = new Padding(0, 6, 0, 0);
			this.flpTextLogArchiveSettings.Name = "flpTextLogArchiveSettings";
			this.flpTextLogArchiveSettings.Size = new System.Drawing.Size(275, 27);
			this.flpTextLogArchiveSettings.TabIndex = 3;
			this.flpTextLogArchiveSettings.WrapContents = false;
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(3, 5);
			this.label26.Margin = new Padding(3, 5, 3, 0);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(129, 13);
			this.label26.TabIndex = 0;
			this.label26.Text = "Delete / archive files after";
			// 
			// label27
			// 
			this.tlpTextFileLogging.SetColumnSpan(this.label27, 2);
			this.label27.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label27.Location = new System.Drawing.Point(15, 215);
			this.label27.Margin = new Padding(3, 12, 3, 0);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(377, 200);
			this.label27.TabIndex = 4;
			this.label27.Text = "Note: Text file logs contain up to 255 meter channels. Hidden channels are never " +
    "logged. You will need to restart AutoPilot before these settings take effect.";
			// 
			// tpgSecurity
			// 
			this.tpgSecurity.Controls.Add(this.tlpSecurity);
			this.tpgSecurity.Location = new System.Drawing.Point(4, 40);
			this.tpgSecurity.Name = "tpgSecurity";
			this.tpgSecurity.Size = new System.Drawing.Size(407, 427);
			this.tpgSecurity.TabIndex = 6;
			this.tpgSecurity.Text = "Security";
			this.tpgSecurity.UseVisualStyleBackColor = true;
			// 
			// tlpSecurity
			// 
			this.tlpSecurity.ColumnCount = 2;
			this.tlpSecurity.ColumnStyles.Add(new ColumnStyle());
			this.tlpSecurity.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpSecurity.Controls.Add(this.chkRequireCtrlClick, 0, 3);
			this.tlpSecurity.Controls.Add(this.chkConfigPassword, 0, 0);
			this.tlpSecurity.Controls.Add(this.txtConfirmPassword, 1, 2);
			this.tlpSecurity.Controls.Add(this.label11, 0, 1);
			this.tlpSecurity.Controls.Add(this.label12, 0, 2);
			this.tlpSecurity.Controls.Add(this.txtPassword, 1, 1);
			this.tlpSecurity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpSecurity.Location = new System.Drawing.Point(0, 0);
			this.tlpSecurity.Name = "tlpSecurity";
			this.tlpSecurity.Padding = new Padding(12);
			this.tlpSecurity.RowCount = 4;
			this.tlpSecurity.RowStyles.Add(new RowStyle());
			this.tlpSecurity.RowStyles.Add(new RowStyle());
			this.tlpSecurity.RowStyles.Add(new RowStyle());
			this.tlpSecurity.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpSecurity.Size = new System.Drawing.Size(407, 427);
			this.tlpSecurity.TabIndex = 0;
			// 
			// chkRequireCtrlClick
			// 
			this.chkRequireCtrlClick.AutoSize = true;
			this.tlpSecurity.SetColumnSpan(this.chkRequireCtrlClick, 2);
			this.chkRequireCtrlClick.Location = new System.Drawing.Point(15, 102);
			this.chkRequireCtrlClick.Margin = new Padding(3, 9, 3, 3);
			this.chkRequireCtrlClick.Name = "chkRequireCtrlClick";
			this.chkRequireCtrlClick.Size = new System.Drawing.Size(281, 17);
			this.chkRequireCtrlClick.TabIndex = 5;
			this.chkRequireCtrlClick.Text = "Require ctrl+click to issue commands on default views";
			this.chkRequireCtrlClick.UseVisualStyleBackColor = true;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(15, 46);
			this.label11.Margin = new Padding(3, 11, 3, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(56, 13);
			this.label11.TabIndex = 1;
			this.label11.Text = "Password:";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(15, 72);
			this.label12.Margin = new Padding(3, 5, 3, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(45, 13);
			this.label12.TabIndex = 3;
			this.label12.Text = "Confirm:";
			// 
			// tpgIncomingCalls
			// 
			this.tpgIncomingCalls.Controls.Add(this.tlpIncomingCalls);
			this.tpgIncomingCalls.Location = new System.Drawing.Point(4, 40);
			this.tpgIncomingCalls.Name = "tpgIncomingCalls";
			this.tpgIncomingCalls.Size = new System.Drawing.Size(407, 427);
			this.tpgIncomingCalls.TabIndex = 7;
			this.tpgIncomingCalls.Text = "Incoming Calls";
			this.tpgIncomingCalls.UseVisualStyleBackColor = true;
			// 
			// tlpIncomingCalls
			// 
			this.tlpIncomingCalls.ColumnCount = 3;
			this.tlpIncomingCalls.ColumnStyles.Add(new ColumnStyle());
			this.tlpIncomingCalls.ColumnStyles.Add(new ColumnStyle());
			this.tlpIncomingCalls.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpIncomingCalls.Controls.Add(this.label10, 2, 3);
			this.tlpIncomingCalls.Controls.Add(this.numDisconnectPeriod, 1, 3);
			this.tlpIncomingCalls.Controls.Add(this.grdIncomingCalls, 0, 1);
			this.tlpIncomingCalls.Controls.Add(this.label7, 0, 0);
			this.tlpIncomingCalls.Controls.Add(this.optDisconnectAfterPeriod, 0, 3);
			this.tlpIncomingCalls.Controls.Add(this.optDisconnectAfterLogging, 0, 2);
			this.tlpIncomingCalls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpIncomingCalls.Location = new System.Drawing.Point(0, 0);
			this.tlpIncomingCalls.Name = "tlpIncomingCalls";
			this.tlpIncomingCalls.Padding = new Padding(12);
			this.tlpIncomingCalls.RowCount = 4;
			this.tlpIncomingCalls.RowStyles.Add(new RowStyle());
			this.tlpIncomingCalls.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpIncomingCalls.RowStyles.Add(new RowStyle());
			this.tlpIncomingCalls.RowStyles.Add(new RowStyle());
			this.tlpIncomingCalls.Size = new System.Drawing.Size(407, 427);
			this.tlpIncomingCalls.TabIndex = 0;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(182, 394);
			this.label10.Margin = new Padding(3, 5, 3, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(49, 13);
			this.label10.TabIndex = 5;
			this.label10.Text = "minute(s)";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.tlpIncomingCalls.SetColumnSpan(this.label7, 3);
			this.label7.Location = new System.Drawing.Point(15, 12);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(50, 13);
			this.label7.TabIndex = 0;
			this.label7.Text = "Modems:";
			// 
			// tpgEmail
			// 
			this.tpgEmail.Controls.Add(this.tlpEmail);
			this.tpgEmail.Location = new System.Drawing.Point(4, 40);
			this.tpgEmail.Name = "tpgEmail";
			this.tpgEmail.Size = new System.Drawing.Size(407, 427);
			this.tpgEmail.TabIndex = 8;
			this.tpgEmail.Text = "Email";
			this.tpgEmail.UseVisualStyleBackColor = true;
			// 
			// tlpEmail
			// 
			this.tlpEmail.ColumnCount = 2;
			this.tlpEmail.ColumnStyles.Add(new ColumnStyle());
			this.tlpEmail.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpEmail.Controls.Add(this.txtSmtpPassword, 1, 6);
			this.tlpEmail.Controls.Add(this.label16, 0, 0);
			this.tlpEmail.Controls.Add(this.label20, 0, 6);
			this.tlpEmail.Controls.Add(this.txtSmtpServer, 1, 0);
			this.tlpEmail.Controls.Add(this.txtSmtpUser, 1, 5);
			this.tlpEmail.Controls.Add(this.label19, 0, 5);
			this.tlpEmail.Controls.Add(this.label17, 0, 1);
			this.tlpEmail.Controls.Add(this.label18, 0, 2);
			this.tlpEmail.Controls.Add(this.chkSmtpAuth, 0, 3);
			this.tlpEmail.Controls.Add(this.numSmtpPort, 1, 1);
			this.tlpEmail.Controls.Add(this.txtFromAddress, 1, 2);
			this.tlpEmail.Controls.Add(this.chkSmtpSsl, 0, 4);
			this.tlpEmail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpEmail.Location = new System.Drawing.Point(0, 0);
			this.tlpEmail.Name = "tlpEmail";
			this.tlpEmail.Padding = new Padding(12);
			this.tlpEmail.RowCount = 7;
			this.tlpEmail.RowStyles.Add(new RowStyle());
			this.tlpEmail.RowStyles.Add(new RowStyle());
			this.tlpEmail.RowStyles.Add(new RowStyle());
			this.tlpEmail.RowStyles.Add(new RowStyle());
			this.tlpEmail.RowStyles.Add(new RowStyle());
			this.tlpEmail.RowStyles.Add(new RowStyle());
			this.tlpEmail.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpEmail.Size = new System.Drawing.Size(407, 427);
			this.tlpEmail.TabIndex = 0;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(15, 17);
			this.label16.Margin = new Padding(3, 5, 3, 0);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(72, 13);
			this.label16.TabIndex = 0;
			this.label16.Text = "SMTP server:";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(31, 179);
			this.label20.Margin = new Padding(19, 5, 3, 0);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(56, 13);
			this.label20.TabIndex = 10;
			this.label20.Text = "Password:";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(31, 153);
			this.label19.Margin = new Padding(19, 5, 3, 0);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(61, 13);
			this.label19.TabIndex = 8;
			this.label19.Text = "User name:";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(15, 43);
			this.label17.Margin = new Padding(3, 5, 3, 0);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(29, 13);
			this.label17.TabIndex = 2;
			this.label17.Text = "Port:";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(15, 69);
			this.label18.Margin = new Padding(3, 5, 3, 0);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(73, 13);
			this.label18.TabIndex = 4;
			this.label18.Text = "From address:";
			// 
			// tpgJet
			// 
			this.tpgJet.Controls.Add(this.flowLayoutPanel4);
			this.tpgJet.Location = new System.Drawing.Point(4, 40);
			this.tpgJet.Name = "tpgJet";
			this.tpgJet.Size = new System.Drawing.Size(407, 427);
			this.tpgJet.TabIndex = 9;
			this.tpgJet.Text = "Jet";
			this.tpgJet.UseVisualStyleBackColor = true;
			// 
			// flowLayoutPanel4
			// 
			this.flowLayoutPanel4.Controls.Add(this.label28);
			this.flowLayoutPanel4.Controls.Add(this.nudJetStartupDelay);
			this.flowLayoutPanel4.Controls.Add(this.label29);
			this.flowLayoutPanel4.Controls.Add(this.label30);
			this.flowLayoutPanel4.Controls.Add(this.nudJetDisconnectDelay);
			this.flowLayoutPanel4.Controls.Add(this.label31);
			this.flowLayoutPanel4.Controls.Add(this.label32);
			this.flowLayoutPanel4.Controls.Add(this.nudJetNewValueDelay);
			this.flowLayoutPanel4.Controls.Add(this.label33);
			this.flowLayoutPanel4.Controls.Add(this.label34);
			this.flowLayoutPanel4.Controls.Add(this.nudJetDataTimeout);
			this.flowLayoutPanel4.Controls.Add(this.label35);
			this.flowLayoutPanel4.Controls.Add(this.label36);
			this.flowLayoutPanel4.Controls.Add(this.nudJetMaxDataAge);
			this.flowLayoutPanel4.Controls.Add(this.label37);
			this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel4.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel4.Name = "flowLayoutPanel4";
			this.flowLayoutPanel4.Padding = new Padding(12);
			this.flowLayoutPanel4.Size = new System.Drawing.Size(407, 427);
			this.flowLayoutPanel4.TabIndex = 0;
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(15, 17);
			this.label28.Margin = new Padding(3, 5, 3, 0);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(113, 13);
			this.label28.TabIndex = 0;
			this.label28.Text = "Delay Jet at startup for";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.flowLayoutPanel4.SetFlowBreak(this.label29, true);
			this.label29.Location = new System.Drawing.Point(206, 17);
			this.label29.Margin = new Padding(3, 5, 3, 0);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(50, 13);
			this.label29.TabIndex = 2;
			this.label29.Text = "seconds.";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(15, 43);
			this.label30.Margin = new Padding(3, 5, 3, 0);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(174, 13);
			this.label30.TabIndex = 3;
			this.label30.Text = "Leave sites connected after use for";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.flowLayoutPanel4.SetFlowBreak(this.label31, true);
			this.label31.Location = new System.Drawing.Point(262, 43);
			this.label31.Margin = new Padding(3, 5, 3, 0);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(50, 13);
			this.label31.TabIndex = 5;
			this.label31.Text = "seconds.";
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(15, 69);
			this.label32.Margin = new Padding(3, 5, 3, 0);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(29, 13);
			this.label32.TabIndex = 6;
			this.label32.Text = "Wait";
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.flowLayoutPanel4.SetFlowBreak(this.label33, true);
			this.label33.Location = new System.Drawing.Point(118, 69);
			this.label33.Margin = new Padding(3, 5, 3, 0);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(193, 13);
			this.label33.TabIndex = 8;
			this.label33.Text = "ms before requesting new status/value.";
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(15, 95);
			this.label34.Margin = new Padding(3, 5, 3, 0);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(59, 13);
			this.label34.TabIndex = 9;
			this.label34.Text = "Allow up to";
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.flowLayoutPanel4.SetFlowBreak(this.label35, true);
			this.label35.Location = new System.Drawing.Point(148, 95);
			this.label35.Margin = new Padding(3, 5, 3, 0);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(211, 13);
			this.label35.TabIndex = 11;
			this.label35.Text = "ms for Jet to receive a response from a site.";
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(15, 121);
			this.label36.Margin = new Padding(3, 5, 3, 0);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(205, 13);
			this.label36.TabIndex = 12;
			this.label36.Text = "Poll for new data if readings are older than";
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.flowLayoutPanel4.SetFlowBreak(this.label37, true);
			this.label37.Location = new System.Drawing.Point(294, 121);
			this.label37.Margin = new Padding(3, 5, 3, 0);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(50, 13);
			this.label37.TabIndex = 14;
			this.label37.Text = "seconds.";
			// 
			// tableLayoutPanel9
			// 
			this.tableLayoutPanel9.AutoSize = true;
			this.tableLayoutPanel9.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel9.ColumnCount = 4;
			this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel9.Controls.Add(this.btnHelp, 3, 1);
			this.tableLayoutPanel9.Controls.Add(this.btnApply, 2, 1);
			this.tableLayoutPanel9.Controls.Add(this.btnCancel, 1, 1);
			this.tableLayoutPanel9.Controls.Add(this.btnOK, 0, 1);
			this.tableLayoutPanel9.Controls.Add(this.tabOptions, 0, 0);
			this.tableLayoutPanel9.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel9.Name = "tableLayoutPanel9";
			this.tableLayoutPanel9.Padding = new Padding(6);
			this.tableLayoutPanel9.RowCount = 2;
			this.tableLayoutPanel9.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel9.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel9.Size = new System.Drawing.Size(433, 518);
			this.tableLayoutPanel9.TabIndex = 17;
			// 
			// Options
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(648, 557);
			this.Controls.Add(this.tableLayoutPanel9);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Options";
			((ISupportInitialize)(this.udsIncomingCalls)).EndInit();
			((ISupportInitialize)(this.grdIncomingCalls)).EndInit();
			((ISupportInitialize)(this.numDisconnectPeriod)).EndInit();
			((ISupportInitialize)(this.nudMaxLogSize)).EndInit();
			((ISupportInitialize)(this.numTimeSync)).EndInit();
			((ISupportInitialize)(this.numReconnectDelay)).EndInit();
			((ISupportInitialize)(this.numLoopDelay)).EndInit();
			((ISupportInitialize)(this.numLoopTimeout)).EndInit();
			((ISupportInitialize)(this.nudLoggingRetryDelay)).EndInit();
			((ISupportInitialize)(this.numLogAlarmDelay)).EndInit();
			((ISupportInitialize)(this.nudTextLogArchiveInterval)).EndInit();
			((ISupportInitialize)(this.numSmtpPort)).EndInit();
			((ISupportInitialize)(this.nudJetStartupDelay)).EndInit();
			((ISupportInitialize)(this.nudJetDisconnectDelay)).EndInit();
			((ISupportInitialize)(this.nudJetNewValueDelay)).EndInit();
			((ISupportInitialize)(this.nudJetDataTimeout)).EndInit();
			((ISupportInitialize)(this.nudJetMaxDataAge)).EndInit();
			this.tabOptions.ResumeLayout(false);
			this.tpgGeneral.ResumeLayout(false);
			this.tlpGeneral.ResumeLayout(false);
			this.tlpGeneral.PerformLayout();
			this.grpGeneralTime.ResumeLayout(false);
			this.grpGeneralTime.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.grpGeneralConnections.ResumeLayout(false);
			this.grpGeneralConnections.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tpgNavigator.ResumeLayout(false);
			this.tlpNavigator.ResumeLayout(false);
			this.tlpNavigator.PerformLayout();
			this.grpNavigatorSelections.ResumeLayout(false);
			this.grpNavigatorSelections.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.flowLayoutPanel3.ResumeLayout(false);
			this.flowLayoutPanel3.PerformLayout();
			this.tpgDefaultView.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tableLayoutPanel6.ResumeLayout(false);
			this.tableLayoutPanel6.PerformLayout();
			this.tpgAlarmNotification.ResumeLayout(false);
			this.tpgAlarmNotification.PerformLayout();
			this.tlpAlarmNotification.ResumeLayout(false);
			this.tlpAlarmNotification.PerformLayout();
			this.grpSound.ResumeLayout(false);
			this.grpSound.PerformLayout();
			this.tlpAlarmSound.ResumeLayout(false);
			this.tlpAlarmSound.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.tpgLogging.ResumeLayout(false);
			this.tpgLogging.PerformLayout();
			this.tlpLogging.ResumeLayout(false);
			this.tlpLogging.PerformLayout();
			this.tableLayoutPanel7.ResumeLayout(false);
			this.tableLayoutPanel7.PerformLayout();
			this.tableLayoutPanel8.ResumeLayout(false);
			this.tableLayoutPanel8.PerformLayout();
			this.tlpLogLocation.ResumeLayout(false);
			this.tlpLogLocation.PerformLayout();
			this.tpgSqlServer.ResumeLayout(false);
			this.tlpSqlServer.ResumeLayout(false);
			this.tlpSqlServer.PerformLayout();
			this.tlpSql.ResumeLayout(false);
			this.tlpSql.PerformLayout();
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tpgTextFileLogging.ResumeLayout(false);
			this.tlpTextFileLogging.ResumeLayout(false);
			this.tlpTextFileLogging.PerformLayout();
			this.grpTextLogArchiving.ResumeLayout(false);
			this.grpTextLogArchiving.PerformLayout();
			this.tlpFileMaintenance.ResumeLayout(false);
			this.tlpFileMaintenance.PerformLayout();
			this.flpTextLogArchiveSettings.ResumeLayout(false);
			this.flpTextLogArchiveSettings.PerformLayout();
			this.tpgSecurity.ResumeLayout(false);
			this.tlpSecurity.ResumeLayout(false);
			this.tlpSecurity.PerformLayout();
			this.tpgIncomingCalls.ResumeLayout(false);
			this.tlpIncomingCalls.ResumeLayout(false);
			this.tlpIncomingCalls.PerformLayout();
			this.tpgEmail.ResumeLayout(false);
			this.tlpEmail.ResumeLayout(false);
			this.tlpEmail.PerformLayout();
			this.tpgJet.ResumeLayout(false);
			this.flowLayoutPanel4.ResumeLayout(false);
			this.flowLayoutPanel4.PerformLayout();
			this.tableLayoutPanel9.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
