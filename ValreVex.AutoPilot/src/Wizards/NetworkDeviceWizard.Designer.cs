namespace ValreVex.AutoPilot.Wizards
{
    partial class NetworkDeviceWizard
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
            this.numMultiplier = new System.Windows.Forms.NumericUpDown();
            this.wizard1 = new ValreVex.Core.UI.Wizard.Wizard();
            this.wpgMibs = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.lstMibs = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRemoveMib = new System.Windows.Forms.Button();
            this.btnAddMib = new System.Windows.Forms.Button();
            this.header4 = new ValreVex.Core.UI.Wizard.Header();
            this.wpgSnmp = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpSnmp = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCommunityString = new System.Windows.Forms.TextBox();
            this.numSnmpPort = new System.Windows.Forms.NumericUpDown();
            this.label33 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.cboSnmpVersion = new System.Windows.Forms.ComboBox();
            this.tlpSnmpVersion3 = new System.Windows.Forms.TableLayoutPanel();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkSnmp = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.chkPinging = new System.Windows.Forms.CheckBox();
            this.numPingRate = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.header6 = new ValreVex.Core.UI.Wizard.Header();
            this.wpgDeviceSettings = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.numTimeout = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.txtUnitName = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ipIPAddress = new ValreVex.Core.UI.IPAddress.IPAddressControl();
            this.header1 = new ValreVex.Core.UI.Wizard.Header();
            this.wpgWelcome = new ValreVex.Core.UI.Wizard.WizardPage();
            this.infoPage1 = new ValreVex.Core.UI.Wizard.InfoPage();
            this.wpgFinish = new ValreVex.Core.UI.Wizard.WizardPage();
            this.infoContainer1 = new ValreVex.Core.UI.Wizard.InfoContainer();
            this.wpgLogging = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tableLayoutPanel14 = new System.Windows.Forms.TableLayoutPanel();
            this.label41 = new System.Windows.Forms.Label();
            this.loggingTimeZone1 = new LoggingTimeZone();
            this.header7 = new ValreVex.Core.UI.Wizard.Header();
            this.wpgSnmpChannels = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tlpChannelAssignment = new System.Windows.Forms.TableLayoutPanel();
            this.panChannelSettings = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.cboOidDisplayType = new System.Windows.Forms.ComboBox();
            this.numOidPollingRate = new System.Windows.Forms.NumericUpDown();
            this.lstSelectedOids = new System.Windows.Forms.ListBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.header3 = new ValreVex.Core.UI.Wizard.Header();
            this.wpgManualOids = new ValreVex.Core.UI.Wizard.WizardPage();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnAddManualOid = new System.Windows.Forms.Button();
            this.btnRemoveManualOid = new System.Windows.Forms.Button();
            this.btnRemoveAllManualOids = new System.Windows.Forms.Button();
            this.lvwSelectedOids = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.header5 = new ValreVex.Core.UI.Wizard.Header();
            this.tlpStatusSettings = new System.Windows.Forms.TableLayoutPanel();
            this.txtOnString = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.txtStatusChannelOnLabel = new System.Windows.Forms.TextBox();
            this.clrStatusChannelOffColor = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.label19 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.clrStatusChannelOnColor = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.txtStatusChannelOffLabel = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tlpStringSettings = new System.Windows.Forms.TableLayoutPanel();
            this.chkIsUptime = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtStringChannelLabel = new System.Windows.Forms.TextBox();
            this.tabMeterSettings = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.chkOpaque = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.txtMeterChannelLabel = new System.Windows.Forms.TextBox();
            this.numMeterMax = new System.Windows.Forms.NumericUpDown();
            this.numMeterMin = new System.Windows.Forms.NumericUpDown();
            this.label34 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.txtMeterChannelUnits = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.cboMeterChannelDecPlaces = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.clrMeterChannel2L = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.clrMeterChannel1U = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.numMeterChannel2L = new System.Windows.Forms.NumericUpDown();
            this.numMeterChannel2U = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.clrMeterChannel2U = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.clrMeterChannel1L = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.label31 = new System.Windows.Forms.Label();
            this.numMeterChannel1L = new System.Windows.Forms.NumericUpDown();
            this.label32 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.numMeterChannel1U = new System.Windows.Forms.NumericUpDown();
            this.clrMeterChannelNormal = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiplier)).BeginInit();
            this.wizard1.SuspendLayout();
            this.wpgMibs.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.wpgSnmp.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tlpSnmp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSnmpPort)).BeginInit();
            this.tlpSnmpVersion3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPingRate)).BeginInit();
            this.wpgDeviceSettings.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
            this.wpgWelcome.SuspendLayout();
            this.wpgFinish.SuspendLayout();
            this.wpgLogging.SuspendLayout();
            this.tableLayoutPanel14.SuspendLayout();
            this.wpgSnmpChannels.SuspendLayout();
            this.tlpChannelAssignment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOidPollingRate)).BeginInit();
            this.wpgManualOids.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tlpStatusSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clrStatusChannelOffColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrStatusChannelOnColor)).BeginInit();
            this.tlpStringSettings.SuspendLayout();
            this.tabMeterSettings.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterMin)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannel2L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannel1U)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterChannel2L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterChannel2U)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannel2U)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannel1L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterChannel1L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterChannel1U)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannelNormal)).BeginInit();
            this.SuspendLayout();
            // 
            // numMultiplier
            // 
            this.tableLayoutPanel11.SetColumnSpan(this.numMultiplier, 3);
            this.numMultiplier.DecimalPlaces = 8;
            this.helpProvider1.SetHelpString(this.numMultiplier, "AutoPilot will multiply the value of the selected parameter by the multiplier. Use the multiplier to scale meter values returned from SNMP agentes.");
            this.numMultiplier.Location = new System.Drawing.Point(97, 111);
            this.numMultiplier.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numMultiplier.Minimum = new decimal(new int[] { 99999999, 0, 0, -2147483648 });
            this.numMultiplier.Name = "numMultiplier";
            this.helpProvider1.SetShowHelp(this.numMultiplier, true);
            this.numMultiplier.Size = new System.Drawing.Size(119, 20);
            this.numMultiplier.TabIndex = 11;
            this.numMultiplier.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numMultiplier.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMultiplier.ValueChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            this.numMultiplier.Validating += new System.ComponentModel.CancelEventHandler(this.numMeterChannel_Validating);
            // 
            // wizard1
            // 
            this.wizard1.Controls.Add(this.wpgWelcome);
            this.wizard1.Controls.Add(this.wpgMibs);
            this.wizard1.Controls.Add(this.wpgSnmp);
            this.wizard1.Controls.Add(this.wpgDeviceSettings);
            this.wizard1.Controls.Add(this.wpgFinish);
            this.wizard1.Controls.Add(this.wpgLogging);
            this.wizard1.Controls.Add(this.wpgSnmpChannels);
            this.wizard1.Controls.Add(this.wpgManualOids);
            this.wizard1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.MaximumSize = new System.Drawing.Size(1024, 357);
            this.wizard1.MinimumSize = new System.Drawing.Size(440, 357);
            this.wizard1.Name = "wizard1";
            this.wizard1.Page = this.wpgWelcome;
            this.wizard1.Pages.Add(this.wpgWelcome);
            this.wizard1.Pages.Add(this.wpgDeviceSettings);
            this.wizard1.Pages.Add(this.wpgSnmp);
            this.wizard1.Pages.Add(this.wpgMibs);
            this.wizard1.Pages.Add(this.wpgManualOids);
            this.wizard1.Pages.Add(this.wpgSnmpChannels);
            this.wizard1.Pages.Add(this.wpgLogging);
            this.wizard1.Pages.Add(this.wpgFinish);
            this.wizard1.Size = new System.Drawing.Size(504, 357);
            this.wizard1.TabIndex = 1;
            // 
            // wpgMibs
            // 
            this.wpgMibs.Controls.Add(this.tableLayoutPanel5);
            this.wpgMibs.Controls.Add(this.header4);
            this.wpgMibs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgMibs.IsFinishPage = false;
            this.wpgMibs.Location = new System.Drawing.Point(0, 0);
            this.wpgMibs.Name = "wpgMibs";
            this.wpgMibs.Size = new System.Drawing.Size(504, 357);
            this.wpgMibs.TabIndex = 0;
            this.wpgMibs.ShowFromNext += new System.EventHandler(this.wpgMibs_ShowFromNext);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.Controls.Add(this.label12, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.lstMibs, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 0, 2);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.Padding = new System.Windows.Forms.Padding(16);
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.Size = new System.Drawing.Size(504, 293);
            this.tableLayoutPanel5.TabIndex = 2;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(19, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "MIB Files:";
            // 
            // lstMibs
            // 
            this.lstMibs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.lstMibs, "MIB files used for this device.");
            this.lstMibs.Location = new System.Drawing.Point(19, 32);
            this.lstMibs.Name = "lstMibs";
            this.helpProvider1.SetShowHelp(this.lstMibs, true);
            this.lstMibs.Size = new System.Drawing.Size(466, 207);
            this.lstMibs.TabIndex = 1;
            this.lstMibs.SelectedIndexChanged += new System.EventHandler(this.lstMibs_SelectedIndexChanged);
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.btnRemoveMib, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.btnAddMib, 0, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(19, 245);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(466, 29);
            this.tableLayoutPanel6.TabIndex = 2;
            // 
            // btnRemoveMib
            // 
            this.btnRemoveMib.Enabled = false;
            this.btnRemoveMib.Location = new System.Drawing.Point(388, 3);
            this.btnRemoveMib.Name = "btnRemoveMib";
            this.btnRemoveMib.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveMib.TabIndex = 3;
            this.btnRemoveMib.Text = "&Remove";
            this.btnRemoveMib.Click += new System.EventHandler(this.btnRemoveMib_Click);
            // 
            // btnAddMib
            // 
            this.btnAddMib.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddMib.Location = new System.Drawing.Point(307, 3);
            this.btnAddMib.Name = "btnAddMib";
            this.btnAddMib.Size = new System.Drawing.Size(75, 23);
            this.btnAddMib.TabIndex = 2;
            this.btnAddMib.Text = "&Add";
            this.btnAddMib.Click += new System.EventHandler(this.btnAddMib_Click);
            // 
            // header4
            // 
            this.header4.BackColor = System.Drawing.SystemColors.Control;
            this.header4.CausesValidation = false;
            this.header4.Description = "You can import MIB files for this device to use in addition to the standard MIB.";
            this.header4.Dock = System.Windows.Forms.DockStyle.Top;
            this.header4.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkDeviceWizardHeader;
            this.header4.Location = new System.Drawing.Point(0, 0);
            this.header4.Name = "header4";
            this.header4.Size = new System.Drawing.Size(504, 64);
            this.header4.TabIndex = 0;
            this.header4.Title = "MIB Files";
            // 
            // wpgSnmp
            // 
            this.wpgSnmp.Controls.Add(this.tableLayoutPanel4);
            this.wpgSnmp.Controls.Add(this.header6);
            this.wpgSnmp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgSnmp.IsFinishPage = false;
            this.wpgSnmp.Location = new System.Drawing.Point(0, 0);
            this.wpgSnmp.Name = "wpgSnmp";
            this.wpgSnmp.Size = new System.Drawing.Size(504, 357);
            this.wpgSnmp.TabIndex = 6;
            this.wpgSnmp.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgSnmp_CloseFromNext);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.groupBox3, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(16, 8, 16, 16);
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(504, 293);
            this.tableLayoutPanel4.TabIndex = 2;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel3);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(218, 11);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(267, 263);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "SNMP";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.tlpSnmp, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.chkSnmp, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(261, 243);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // tlpSnmp
            // 
            this.tlpSnmp.AutoSize = true;
            this.tlpSnmp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpSnmp.ColumnCount = 2;
            this.tlpSnmp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tlpSnmp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSnmp.Controls.Add(this.label4, 0, 0);
            this.tlpSnmp.Controls.Add(this.txtCommunityString, 1, 1);
            this.tlpSnmp.Controls.Add(this.numSnmpPort, 1, 0);
            this.tlpSnmp.Controls.Add(this.label33, 0, 1);
            this.tlpSnmp.Controls.Add(this.label37, 0, 2);
            this.tlpSnmp.Controls.Add(this.cboSnmpVersion, 1, 2);
            this.tlpSnmp.Controls.Add(this.tlpSnmpVersion3, 0, 3);
            this.tlpSnmp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpSnmp.Enabled = false;
            this.tlpSnmp.Location = new System.Drawing.Point(9, 39);
            this.tlpSnmp.Name = "tlpSnmp";
            this.tlpSnmp.RowCount = 4;
            this.tlpSnmp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSnmp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSnmp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSnmp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSnmp.Size = new System.Drawing.Size(243, 195);
            this.tlpSnmp.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 6);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "SNMP port:";
            // 
            // txtCommunityString
            // 
            this.txtCommunityString.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.txtCommunityString, "The read-only community string used for this device.");
            this.txtCommunityString.Location = new System.Drawing.Point(115, 30);
            this.txtCommunityString.Name = "txtCommunityString";
            this.helpProvider1.SetShowHelp(this.txtCommunityString, true);
            this.txtCommunityString.Size = new System.Drawing.Size(125, 21);
            this.txtCommunityString.TabIndex = 4;
            this.txtCommunityString.Text = "public";
            // 
            // numSnmpPort
            // 
            this.helpProvider1.SetHelpString(this.numSnmpPort, "The port used for SNMP on this device.");
            this.numSnmpPort.Location = new System.Drawing.Point(115, 3);
            this.numSnmpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numSnmpPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numSnmpPort.Name = "numSnmpPort";
            this.helpProvider1.SetShowHelp(this.numSnmpPort, true);
            this.numSnmpPort.Size = new System.Drawing.Size(56, 21);
            this.numSnmpPort.TabIndex = 2;
            this.numSnmpPort.Value = new decimal(new int[] { 161, 0, 0, 0 });
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(3, 33);
            this.label33.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(94, 13);
            this.label33.TabIndex = 3;
            this.label33.Text = "Community string:";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(3, 60);
            this.label37.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(76, 13);
            this.label37.TabIndex = 5;
            this.label37.Text = "SNMP version:";
            // 
            // cboSnmpVersion
            // 
            this.cboSnmpVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSnmpVersion.FormattingEnabled = true;
            this.helpProvider1.SetHelpString(this.cboSnmpVersion, "The version of SNMP supported by the SNMP agent.");
            this.cboSnmpVersion.Items.AddRange(new object[] {
            "1",
            "2c",
            "3"});
            this.cboSnmpVersion.Location = new System.Drawing.Point(115, 57);
            this.cboSnmpVersion.Name = "cboSnmpVersion";
            this.helpProvider1.SetShowHelp(this.cboSnmpVersion, true);
            this.cboSnmpVersion.Size = new System.Drawing.Size(57, 21);
            this.cboSnmpVersion.TabIndex = 6;
            this.cboSnmpVersion.SelectedIndexChanged += new System.EventHandler(this.cboSnmpVersion_SelectedIndexChanged);
            // 
            // tlpSnmpVersion3
            // 
            this.tlpSnmpVersion3.AutoSize = true;
            this.tlpSnmpVersion3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpSnmpVersion3.ColumnCount = 2;
            this.tlpSnmp.SetColumnSpan(this.tlpSnmpVersion3, 2);
            this.tlpSnmpVersion3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tlpSnmpVersion3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSnmpVersion3.Controls.Add(this.label38, 0, 0);
            this.tlpSnmpVersion3.Controls.Add(this.label39, 0, 1);
            this.tlpSnmpVersion3.Controls.Add(this.txtUsername, 1, 0);
            this.tlpSnmpVersion3.Controls.Add(this.txtPassword, 1, 1);
            this.tlpSnmpVersion3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpSnmpVersion3.Enabled = false;
            this.tlpSnmpVersion3.Location = new System.Drawing.Point(0, 81);
            this.tlpSnmpVersion3.Margin = new System.Windows.Forms.Padding(0);
            this.tlpSnmpVersion3.Name = "tlpSnmpVersion3";
            this.tlpSnmpVersion3.RowCount = 2;
            this.tlpSnmpVersion3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSnmpVersion3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSnmpVersion3.Size = new System.Drawing.Size(243, 54);
            this.tlpSnmpVersion3.TabIndex = 7;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(3, 6);
            this.label38.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(62, 13);
            this.label38.TabIndex = 0;
            this.label38.Text = "User name:";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(3, 33);
            this.label39.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(57, 13);
            this.label39.TabIndex = 1;
            this.label39.Text = "Password:";
            // 
            // txtUsername
            // 
            this.txtUsername.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.txtUsername, "The user name for this device, when using SNMP v3.");
            this.txtUsername.Location = new System.Drawing.Point(115, 3);
            this.txtUsername.Name = "txtUsername";
            this.helpProvider1.SetShowHelp(this.txtUsername, true);
            this.txtUsername.Size = new System.Drawing.Size(125, 21);
            this.txtUsername.TabIndex = 2;
            // 
            // txtPassword
            // 
            this.txtPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.txtPassword, "The password for this device, when using SNMP v3.");
            this.txtPassword.Location = new System.Drawing.Point(115, 30);
            this.txtPassword.Name = "txtPassword";
            this.helpProvider1.SetShowHelp(this.txtPassword, true);
            this.txtPassword.Size = new System.Drawing.Size(125, 21);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // chkSnmp
            // 
            this.helpProvider1.SetHelpString(this.chkSnmp, "When checked, AutoPilot will enable SNMP management for this device.");
            this.chkSnmp.Location = new System.Drawing.Point(9, 9);
            this.chkSnmp.Name = "chkSnmp";
            this.helpProvider1.SetShowHelp(this.chkSnmp, true);
            this.chkSnmp.Size = new System.Drawing.Size(168, 24);
            this.chkSnmp.TabIndex = 0;
            this.chkSnmp.Text = "Enable SNMP management";
            this.chkSnmp.CheckedChanged += new System.EventHandler(this.chkSnmp_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.AutoSize = true;
            this.groupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox2.Controls.Add(this.tableLayoutPanel2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(19, 11);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(187, 263);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Pinging";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.label5, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkPinging, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.numPingRate, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(178, 69);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(131, 41);
            this.label5.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "(min)";
            // 
            // chkPinging
            // 
            this.chkPinging.Checked = true;
            this.chkPinging.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel2.SetColumnSpan(this.chkPinging, 32);
            this.helpProvider1.SetHelpString(this.chkPinging, "When checked, AutoPilot will ping this device periodically.");
            this.chkPinging.Location = new System.Drawing.Point(9, 9);
            this.chkPinging.Name = "chkPinging";
            this.helpProvider1.SetShowHelp(this.chkPinging, true);
            this.chkPinging.Size = new System.Drawing.Size(160, 24);
            this.chkPinging.TabIndex = 0;
            this.chkPinging.Text = "Enable background pinging";
            this.chkPinging.CheckedChanged += new System.EventHandler(this.chkPinging_CheckedChanged);
            // 
            // numPingRate
            // 
            this.helpProvider1.SetHelpString(this.numPingRate, "The rate (in minutes) at which AutoPilot will ping this device.");
            this.numPingRate.Location = new System.Drawing.Point(69, 39);
            this.numPingRate.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numPingRate.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPingRate.Name = "numPingRate";
            this.helpProvider1.SetShowHelp(this.numPingRate, true);
            this.numPingRate.Size = new System.Drawing.Size(56, 21);
            this.numPingRate.TabIndex = 11;
            this.numPingRate.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 41);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Ping rate:";
            // 
            // header6
            // 
            this.header6.BackColor = System.Drawing.SystemColors.Control;
            this.header6.CausesValidation = false;
            this.header6.Description = "Enable pinging and/or SNMP for this device.";
            this.header6.Dock = System.Windows.Forms.DockStyle.Top;
            this.header6.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkDeviceWizardHeader;
            this.header6.Location = new System.Drawing.Point(0, 0);
            this.header6.Name = "header6";
            this.header6.Size = new System.Drawing.Size(504, 64);
            this.header6.TabIndex = 1;
            this.header6.Title = "Ping and SNMP";
            // 
            // wpgDeviceSettings
            // 
            this.wpgDeviceSettings.Controls.Add(this.tableLayoutPanel1);
            this.wpgDeviceSettings.Controls.Add(this.header1);
            this.wpgDeviceSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgDeviceSettings.IsFinishPage = false;
            this.wpgDeviceSettings.Location = new System.Drawing.Point(0, 0);
            this.wpgDeviceSettings.Name = "wpgDeviceSettings";
            this.wpgDeviceSettings.Size = new System.Drawing.Size(504, 357);
            this.wpgDeviceSettings.TabIndex = 0;
            this.wpgDeviceSettings.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgDeviceSettings_CloseFromNext);
            this.wpgDeviceSettings.ClosingFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageClosingEventArgs>(this.wpgDeviceSettings_BeforeCloseFromNext);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label7, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.numTimeout, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtUnitName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ipIPAddress, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(16);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(227, 113);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 75);
            this.label6.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Timeout:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(149, 75);
            this.label7.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(31, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "(sec)";
            // 
            // numTimeout
            // 
            this.helpProvider1.SetHelpString(this.numTimeout, "The maximum time (in seconds) that AutoPilot will wait for a response from this device.");
            this.numTimeout.Location = new System.Drawing.Point(87, 73);
            this.numTimeout.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numTimeout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numTimeout.Name = "numTimeout";
            this.helpProvider1.SetShowHelp(this.numTimeout, true);
            this.numTimeout.Size = new System.Drawing.Size(56, 21);
            this.numTimeout.TabIndex = 5;
            this.numTimeout.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 21);
            this.label8.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(38, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Name:";
            // 
            // txtUnitName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtUnitName, 2);
            this.helpProvider1.SetHelpString(this.txtUnitName, "The name assigned to this device will be displayed in the Navigator.");
            this.txtUnitName.Location = new System.Drawing.Point(87, 19);
            this.txtUnitName.Name = "txtUnitName";
            this.helpProvider1.SetShowHelp(this.txtUnitName, true);
            this.txtUnitName.Size = new System.Drawing.Size(120, 21);
            this.txtUnitName.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(19, 48);
            this.label9.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(62, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "IP address:";
            // 
            // ipIPAddress
            // 
            this.ipIPAddress.AutoHeight = true;
            this.ipIPAddress.BackColor = System.Drawing.SystemColors.Window;
            this.ipIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel1.SetColumnSpan(this.ipIPAddress, 2);
            this.helpProvider1.SetHelpString(this.ipIPAddress, "The IP address of this device.");
            this.ipIPAddress.Location = new System.Drawing.Point(87, 46);
            this.ipIPAddress.MinimumSize = new System.Drawing.Size(90, 21);
            this.ipIPAddress.Name = "ipIPAddress";
            this.ipIPAddress.ReadOnly = false;
            this.helpProvider1.SetShowHelp(this.ipIPAddress, true);
            this.ipIPAddress.Size = new System.Drawing.Size(121, 21);
            this.ipIPAddress.TabIndex = 3;
            this.ipIPAddress.Text = "...";
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            this.header1.Description = "Enter the name and IP Address of the device you are adding. Enter the timeout for use with ping and SNMP.";
            this.header1.Dock = System.Windows.Forms.DockStyle.Top;
            this.header1.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkDeviceWizardHeader;
            this.header1.Location = new System.Drawing.Point(0, 0);
            this.header1.Name = "header1";
            this.header1.Size = new System.Drawing.Size(504, 64);
            this.header1.TabIndex = 0;
            this.header1.Title = "Device Settings";
            // 
            // wpgWelcome
            // 
            this.wpgWelcome.Controls.Add(this.infoPage1);
            this.wpgWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgWelcome.IsFinishPage = false;
            this.wpgWelcome.Location = new System.Drawing.Point(0, 0);
            this.wpgWelcome.Name = "wpgWelcome";
            this.wpgWelcome.Size = new System.Drawing.Size(504, 309);
            this.wpgWelcome.TabIndex = 1;
            // 
            // infoPage1
            // 
            this.infoPage1.BackColor = System.Drawing.Color.White;
            this.infoPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoPage1.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkDeviceWizard;
            this.infoPage1.Location = new System.Drawing.Point(0, 0);
            this.infoPage1.Name = "infoPage1";
            this.infoPage1.PageText = "This wizard will guide you through the process of managing Network Devices in AutoPilot.";
            this.infoPage1.PageTitle = "Welcome to the Network Device Wizard";
            this.infoPage1.Size = new System.Drawing.Size(504, 309);
            this.infoPage1.TabIndex = 0;
            // 
            // wpgFinish
            // 
            this.wpgFinish.Controls.Add(this.infoContainer1);
            this.wpgFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgFinish.IsFinishPage = true;
            this.wpgFinish.Location = new System.Drawing.Point(0, 0);
            this.wpgFinish.Name = "wpgFinish";
            this.wpgFinish.Size = new System.Drawing.Size(504, 357);
            this.wpgFinish.TabIndex = 5;
            this.wpgFinish.CloseFromBack += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgFinish_CloseFromBack);
            this.wpgFinish.CloseFromNext += new System.EventHandler<ValreVex.Core.UI.Wizard.PageEventArgs>(this.wpgFinish_CloseFromNext);
            // 
            // infoContainer1
            // 
            this.infoContainer1.BackColor = System.Drawing.Color.White;
            this.infoContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoContainer1.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkDeviceWizard;
            this.infoContainer1.Location = new System.Drawing.Point(0, 0);
            this.infoContainer1.Name = "infoContainer1";
            this.infoContainer1.PageTitle = "You have completed the Network Device Wizard";
            this.infoContainer1.Size = new System.Drawing.Size(504, 357);
            this.infoContainer1.TabIndex = 0;
            // 
            // wpgLogging
            // 
            this.wpgLogging.Controls.Add(this.tableLayoutPanel14);
            this.wpgLogging.Controls.Add(this.header7);
            this.wpgLogging.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgLogging.IsFinishPage = false;
            this.wpgLogging.Location = new System.Drawing.Point(0, 0);
            this.wpgLogging.Name = "wpgLogging";
            this.wpgLogging.Size = new System.Drawing.Size(504, 357);
            this.wpgLogging.TabIndex = 7;
            this.wpgLogging.ShowFromNext += new System.EventHandler(this.wpgLogging_ShowFromNext);
            // 
            // tableLayoutPanel14
            // 
            this.tableLayoutPanel14.ColumnCount = 1;
            this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel14.Controls.Add(this.label41, 0, 1);
            this.tableLayoutPanel14.Controls.Add(this.loggingTimeZone1, 0, 0);
            this.tableLayoutPanel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel14.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            this.tableLayoutPanel14.Padding = new System.Windows.Forms.Padding(16);
            this.tableLayoutPanel14.RowCount = 2;
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel14.Size = new System.Drawing.Size(504, 293);
            this.tableLayoutPanel14.TabIndex = 2;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(19, 264);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(234, 13);
            this.label41.TabIndex = 3;
            this.label41.Text = "Note: only meter and status values are logged.";
            // 
            // loggingTimeZone1
            // 
            this.loggingTimeZone1.CheckBoxCaption = "Enable logging on this device";
            this.loggingTimeZone1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loggingTimeZone1.Location = new System.Drawing.Point(19, 19);
            this.loggingTimeZone1.Name = "loggingTimeZone1";
            this.loggingTimeZone1.Size = new System.Drawing.Size(466, 242);
            this.loggingTimeZone1.TabIndex = 2;
            this.loggingTimeZone1.TimeZoneLabelCaption = "Time zone where this device is located:";
            // 
            // header7
            // 
            this.header7.BackColor = System.Drawing.SystemColors.Control;
            this.header7.CausesValidation = false;
            this.header7.Description = "Enable logging for this device, and configure when and how often AutoPilot should take a log.";
            this.header7.Dock = System.Windows.Forms.DockStyle.Top;
            this.header7.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkDeviceWizardHeader;
            this.header7.Location = new System.Drawing.Point(0, 0);
            this.header7.Name = "header7";
            this.header7.Size = new System.Drawing.Size(504, 64);
            this.header7.TabIndex = 1;
            this.header7.Title = "Logging";
            // 
            // wpgSnmpChannels
            // 
            this.wpgSnmpChannels.Controls.Add(this.tlpChannelAssignment);
            this.wpgSnmpChannels.Controls.Add(this.header3);
            this.wpgSnmpChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgSnmpChannels.IsFinishPage = false;
            this.wpgSnmpChannels.Location = new System.Drawing.Point(0, 0);
            this.wpgSnmpChannels.Name = "wpgSnmpChannels";
            this.wpgSnmpChannels.Size = new System.Drawing.Size(504, 357);
            this.wpgSnmpChannels.TabIndex = 0;
            this.wpgSnmpChannels.ShowFromNext += new System.EventHandler(this.wpgSnmpChannels_ShowFromNext);
            // 
            // tlpChannelAssignment
            // 
            this.tlpChannelAssignment.ColumnCount = 6;
            this.tlpChannelAssignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpChannelAssignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpChannelAssignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpChannelAssignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpChannelAssignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpChannelAssignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpChannelAssignment.Controls.Add(this.panChannelSettings, 1, 1);
            this.tlpChannelAssignment.Controls.Add(this.label18, 5, 0);
            this.tlpChannelAssignment.Controls.Add(this.cboOidDisplayType, 2, 0);
            this.tlpChannelAssignment.Controls.Add(this.numOidPollingRate, 4, 0);
            this.tlpChannelAssignment.Controls.Add(this.lstSelectedOids, 0, 0);
            this.tlpChannelAssignment.Controls.Add(this.label17, 3, 0);
            this.tlpChannelAssignment.Controls.Add(this.label14, 1, 0);
            this.tlpChannelAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpChannelAssignment.Location = new System.Drawing.Point(0, 64);
            this.tlpChannelAssignment.Name = "tlpChannelAssignment";
            this.tlpChannelAssignment.Padding = new System.Windows.Forms.Padding(16);
            this.tlpChannelAssignment.RowCount = 2;
            this.tlpChannelAssignment.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpChannelAssignment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpChannelAssignment.Size = new System.Drawing.Size(504, 293);
            this.tlpChannelAssignment.TabIndex = 15;
            // 
            // panChannelSettings
            // 
            this.tlpChannelAssignment.SetColumnSpan(this.panChannelSettings, 5);
            this.panChannelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panChannelSettings.Location = new System.Drawing.Point(168, 46);
            this.panChannelSettings.Margin = new System.Windows.Forms.Padding(0, 3, 3, 10);
            this.panChannelSettings.Name = "panChannelSettings";
            this.panChannelSettings.Size = new System.Drawing.Size(317, 221);
            this.panChannelSettings.TabIndex = 0;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(454, 21);
            this.label18.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(31, 13);
            this.label18.TabIndex = 6;
            this.label18.Text = "(sec)";
            // 
            // cboOidDisplayType
            // 
            this.cboOidDisplayType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOidDisplayType.Enabled = false;
            this.helpProvider1.SetHelpString(this.cboOidDisplayType, "The type of channel to which AutoPilot will assign the selected parameter.");
            this.cboOidDisplayType.Items.AddRange(new object[] {
            "Meter",
            "Status",
            "Text"});
            this.cboOidDisplayType.Location = new System.Drawing.Point(252, 19);
            this.cboOidDisplayType.Name = "cboOidDisplayType";
            this.helpProvider1.SetShowHelp(this.cboOidDisplayType, true);
            this.cboOidDisplayType.Size = new System.Drawing.Size(72, 21);
            this.cboOidDisplayType.TabIndex = 3;
            this.cboOidDisplayType.SelectedIndexChanged += new System.EventHandler(this.cboOidDisplayType_SelectedIndexChanged);
            // 
            // numOidPollingRate
            // 
            this.numOidPollingRate.Enabled = false;
            this.helpProvider1.SetHelpString(this.numOidPollingRate, "The rate at which AutoPilot will poll the selected parameter.");
            this.numOidPollingRate.Location = new System.Drawing.Point(403, 19);
            this.numOidPollingRate.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numOidPollingRate.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numOidPollingRate.Name = "numOidPollingRate";
            this.helpProvider1.SetShowHelp(this.numOidPollingRate, true);
            this.numOidPollingRate.Size = new System.Drawing.Size(45, 21);
            this.numOidPollingRate.TabIndex = 5;
            this.numOidPollingRate.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.numOidPollingRate.ValueChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // lstSelectedOids
            // 
            this.lstSelectedOids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.lstSelectedOids, "The parameters selected to use on this device.");
            this.lstSelectedOids.Location = new System.Drawing.Point(19, 19);
            this.lstSelectedOids.Name = "lstSelectedOids";
            this.tlpChannelAssignment.SetRowSpan(this.lstSelectedOids, 2);
            this.helpProvider1.SetShowHelp(this.lstSelectedOids, true);
            this.lstSelectedOids.Size = new System.Drawing.Size(146, 255);
            this.lstSelectedOids.TabIndex = 1;
            this.lstSelectedOids.Click += new System.EventHandler(this.lstSelectedOids_SelectedIndexChanged);
            this.lstSelectedOids.SelectedIndexChanged += new System.EventHandler(this.lstSelectedOids_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(330, 21);
            this.label17.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(67, 13);
            this.label17.TabIndex = 4;
            this.label17.Text = "Polling Rate:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(171, 21);
            this.label14.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(75, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "Channel type:";
            // 
            // header3
            // 
            this.header3.BackColor = System.Drawing.SystemColors.Control;
            this.header3.CausesValidation = false;
            this.header3.Description = "For each parameter, select the type of channel that will represent its value and configure its display settings.";
            this.header3.Dock = System.Windows.Forms.DockStyle.Top;
            this.header3.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkDeviceWizardHeader;
            this.header3.Location = new System.Drawing.Point(0, 0);
            this.header3.Name = "header3";
            this.header3.Size = new System.Drawing.Size(504, 64);
            this.header3.TabIndex = 0;
            this.header3.Title = "SNMP Channel Assignment";
            // 
            // wpgManualOids
            // 
            this.wpgManualOids.Controls.Add(this.tableLayoutPanel7);
            this.wpgManualOids.Controls.Add(this.header5);
            this.wpgManualOids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpgManualOids.IsFinishPage = false;
            this.wpgManualOids.Location = new System.Drawing.Point(0, 0);
            this.wpgManualOids.Name = "wpgManualOids";
            this.wpgManualOids.Size = new System.Drawing.Size(504, 357);
            this.wpgManualOids.TabIndex = 0;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 1;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.lvwSelectedOids, 0, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.Padding = new System.Windows.Forms.Padding(16);
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.Size = new System.Drawing.Size(504, 293);
            this.tableLayoutPanel7.TabIndex = 15;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.btnBrowse);
            this.flowLayoutPanel1.Controls.Add(this.btnAddManualOid);
            this.flowLayoutPanel1.Controls.Add(this.btnRemoveManualOid);
            this.flowLayoutPanel1.Controls.Add(this.btnRemoveAllManualOids);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(149, 245);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(339, 29);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(3, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "&Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnAddManualOid
            // 
            this.btnAddManualOid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddManualOid.Location = new System.Drawing.Point(84, 3);
            this.btnAddManualOid.Name = "btnAddManualOid";
            this.btnAddManualOid.Size = new System.Drawing.Size(80, 23);
            this.btnAddManualOid.TabIndex = 4;
            this.btnAddManualOid.Text = "&Add...";
            this.btnAddManualOid.Click += new System.EventHandler(this.btnAddManualOid_Click);
            // 
            // btnRemoveManualOid
            // 
            this.btnRemoveManualOid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveManualOid.Enabled = false;
            this.btnRemoveManualOid.Location = new System.Drawing.Point(170, 3);
            this.btnRemoveManualOid.Name = "btnRemoveManualOid";
            this.btnRemoveManualOid.Size = new System.Drawing.Size(80, 23);
            this.btnRemoveManualOid.TabIndex = 2;
            this.btnRemoveManualOid.Text = "&Remove";
            this.btnRemoveManualOid.Click += new System.EventHandler(this.btnRemoveManualOid_Click);
            // 
            // btnRemoveAllManualOids
            // 
            this.btnRemoveAllManualOids.Location = new System.Drawing.Point(256, 3);
            this.btnRemoveAllManualOids.Name = "btnRemoveAllManualOids";
            this.btnRemoveAllManualOids.Size = new System.Drawing.Size(80, 23);
            this.btnRemoveAllManualOids.TabIndex = 3;
            this.btnRemoveAllManualOids.Text = "Remove A&ll";
            this.btnRemoveAllManualOids.Click += new System.EventHandler(this.btnRemoveAllManualOids_Click);
            // 
            // lvwSelectedOids
            // 
            this.lvwSelectedOids.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvwSelectedOids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwSelectedOids.FullRowSelect = true;
            this.lvwSelectedOids.Location = new System.Drawing.Point(19, 19);
            this.lvwSelectedOids.Name = "lvwSelectedOids";
            this.lvwSelectedOids.Size = new System.Drawing.Size(466, 220);
            this.lvwSelectedOids.TabIndex = 5;
            this.lvwSelectedOids.UseCompatibleStateImageBehavior = false;
            this.lvwSelectedOids.View = System.Windows.Forms.View.Details;
            this.lvwSelectedOids.SelectedIndexChanged += new System.EventHandler(this.lvwSelectedOids_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 180;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "OID";
            this.columnHeader2.Width = 240;
            // 
            // header5
            // 
            this.header5.BackColor = System.Drawing.SystemColors.Control;
            this.header5.CausesValidation = false;
            this.header5.Description = "Add OIDs by clicking the \"Browse\" button to load the MIB browser, or the \"Add\" button to add an OID manually.";
            this.header5.Dock = System.Windows.Forms.DockStyle.Top;
            this.header5.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkDeviceWizardHeader;
            this.header5.Location = new System.Drawing.Point(0, 0);
            this.header5.Name = "header5";
            this.header5.Size = new System.Drawing.Size(504, 64);
            this.header5.TabIndex = 0;
            this.header5.Title = "Selected OIDs";
            // 
            // tlpStatusSettings
            // 
            this.tlpStatusSettings.AutoSize = true;
            this.tlpStatusSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpStatusSettings.ColumnCount = 2;
            this.tlpStatusSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStatusSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStatusSettings.Controls.Add(this.txtOnString, 1, 4);
            this.tlpStatusSettings.Controls.Add(this.label22, 0, 0);
            this.tlpStatusSettings.Controls.Add(this.label36, 0, 4);
            this.tlpStatusSettings.Controls.Add(this.txtStatusChannelOnLabel, 1, 0);
            this.tlpStatusSettings.Controls.Add(this.clrStatusChannelOffColor, 1, 3);
            this.tlpStatusSettings.Controls.Add(this.label19, 0, 1);
            this.tlpStatusSettings.Controls.Add(this.label21, 0, 3);
            this.tlpStatusSettings.Controls.Add(this.clrStatusChannelOnColor, 1, 2);
            this.tlpStatusSettings.Controls.Add(this.txtStatusChannelOffLabel, 1, 1);
            this.tlpStatusSettings.Controls.Add(this.label20, 0, 2);
            this.tlpStatusSettings.Location = new System.Drawing.Point(528, 272);
            this.tlpStatusSettings.Margin = new System.Windows.Forms.Padding(0);
            this.tlpStatusSettings.Name = "tlpStatusSettings";
            this.tlpStatusSettings.RowCount = 5;
            this.tlpStatusSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatusSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatusSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatusSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatusSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatusSettings.Size = new System.Drawing.Size(325, 156);
            this.tlpStatusSettings.TabIndex = 14;
            this.tlpStatusSettings.Visible = false;
            // 
            // txtOnString
            // 
            this.txtOnString.Location = new System.Drawing.Point(61, 133);
            this.txtOnString.Name = "txtOnString";
            this.txtOnString.Size = new System.Drawing.Size(144, 20);
            this.txtOnString.TabIndex = 7;
            this.txtOnString.Text = "True";
            this.txtOnString.TextChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(3, 5);
            this.label22.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(49, 13);
            this.label22.TabIndex = 6;
            this.label22.Text = "On label:";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(3, 135);
            this.label36.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(52, 13);
            this.label36.TabIndex = 6;
            this.label36.Text = "On string:";
            // 
            // txtStatusChannelOnLabel
            // 
            this.txtStatusChannelOnLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtStatusChannelOnLabel.Location = new System.Drawing.Point(61, 3);
            this.txtStatusChannelOnLabel.Name = "txtStatusChannelOnLabel";
            this.txtStatusChannelOnLabel.Size = new System.Drawing.Size(261, 20);
            this.txtStatusChannelOnLabel.TabIndex = 0;
            this.txtStatusChannelOnLabel.TextChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // clrStatusChannelOffColor
            // 
            this.clrStatusChannelOffColor.DefaultColor = System.Drawing.Color.Red;
            this.clrStatusChannelOffColor.Location = new System.Drawing.Point(61, 94);
            this.clrStatusChannelOffColor.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.clrStatusChannelOffColor.Name = "clrStatusChannelOffColor";
            this.clrStatusChannelOffColor.Size = new System.Drawing.Size(144, 21);
            this.clrStatusChannelOffColor.TabIndex = 5;
            this.clrStatusChannelOffColor.Text = "Red";
            this.clrStatusChannelOffColor.ColorChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(3, 31);
            this.label19.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(49, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Off label:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(3, 96);
            this.label21.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(50, 13);
            this.label21.TabIndex = 4;
            this.label21.Text = "Off color:";
            // 
            // clrStatusChannelOnColor
            // 
            this.clrStatusChannelOnColor.DefaultColor = System.Drawing.Color.Lime;
            this.clrStatusChannelOnColor.Location = new System.Drawing.Point(61, 67);
            this.clrStatusChannelOnColor.Name = "clrStatusChannelOnColor";
            this.clrStatusChannelOnColor.Size = new System.Drawing.Size(144, 21);
            this.clrStatusChannelOnColor.TabIndex = 3;
            this.clrStatusChannelOnColor.Text = "Lime";
            this.clrStatusChannelOnColor.ColorChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // txtStatusChannelOffLabel
            // 
            this.txtStatusChannelOffLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtStatusChannelOffLabel.Location = new System.Drawing.Point(61, 29);
            this.txtStatusChannelOffLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.txtStatusChannelOffLabel.Name = "txtStatusChannelOffLabel";
            this.txtStatusChannelOffLabel.Size = new System.Drawing.Size(261, 20);
            this.txtStatusChannelOffLabel.TabIndex = 1;
            this.txtStatusChannelOffLabel.TextChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(3, 69);
            this.label20.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(50, 13);
            this.label20.TabIndex = 2;
            this.label20.Text = "On color:";
            // 
            // tlpStringSettings
            // 
            this.tlpStringSettings.AutoSize = true;
            this.tlpStringSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpStringSettings.ColumnCount = 2;
            this.tlpStringSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStringSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStringSettings.Controls.Add(this.chkIsUptime, 0, 1);
            this.tlpStringSettings.Controls.Add(this.label16, 0, 0);
            this.tlpStringSettings.Controls.Add(this.txtStringChannelLabel, 1, 0);
            this.tlpStringSettings.Location = new System.Drawing.Point(528, 200);
            this.tlpStringSettings.Margin = new System.Windows.Forms.Padding(0);
            this.tlpStringSettings.Name = "tlpStringSettings";
            this.tlpStringSettings.RowCount = 2;
            this.tlpStringSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStringSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStringSettings.Size = new System.Drawing.Size(328, 55);
            this.tlpStringSettings.TabIndex = 13;
            this.tlpStringSettings.Visible = false;
            // 
            // chkIsUptime
            // 
            this.chkIsUptime.AutoSize = true;
            this.tlpStringSettings.SetColumnSpan(this.chkIsUptime, 2);
            this.chkIsUptime.Location = new System.Drawing.Point(3, 35);
            this.chkIsUptime.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
            this.chkIsUptime.Name = "chkIsUptime";
            this.chkIsUptime.Size = new System.Drawing.Size(225, 17);
            this.chkIsUptime.TabIndex = 1;
            this.chkIsUptime.Text = "This channel measures a duration (uptime)";
            this.chkIsUptime.UseVisualStyleBackColor = true;
            this.chkIsUptime.CheckedChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(3, 5);
            this.label16.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(36, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Label:";
            // 
            // txtStringChannelLabel
            // 
            this.txtStringChannelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtStringChannelLabel.Location = new System.Drawing.Point(45, 3);
            this.txtStringChannelLabel.Name = "txtStringChannelLabel";
            this.txtStringChannelLabel.Size = new System.Drawing.Size(280, 20);
            this.txtStringChannelLabel.TabIndex = 0;
            this.txtStringChannelLabel.TextChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // tabMeterSettings
            // 
            this.tabMeterSettings.Controls.Add(this.tabPage1);
            this.tabMeterSettings.Controls.Add(this.tabPage2);
            this.tabMeterSettings.Location = new System.Drawing.Point(528, 0);
            this.tabMeterSettings.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tabMeterSettings.Name = "tabMeterSettings";
            this.tabMeterSettings.SelectedIndex = 0;
            this.tabMeterSettings.Size = new System.Drawing.Size(328, 192);
            this.tabMeterSettings.TabIndex = 0;
            this.tabMeterSettings.Visible = false;
            // 
            // tabPage1
            // 
            this.tabPage1.AutoScroll = true;
            this.tabPage1.Controls.Add(this.tableLayoutPanel11);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(320, 166);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Meter Settings";
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.AutoSize = true;
            this.tableLayoutPanel11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel11.ColumnCount = 4;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel11.Controls.Add(this.chkOpaque, 2, 1);
            this.tableLayoutPanel11.Controls.Add(this.numMultiplier, 1, 4);
            this.tableLayoutPanel11.Controls.Add(this.label23, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.label40, 0, 4);
            this.tableLayoutPanel11.Controls.Add(this.txtMeterChannelLabel, 1, 0);
            this.tableLayoutPanel11.Controls.Add(this.numMeterMax, 3, 3);
            this.tableLayoutPanel11.Controls.Add(this.numMeterMin, 1, 3);
            this.tableLayoutPanel11.Controls.Add(this.label34, 2, 3);
            this.tableLayoutPanel11.Controls.Add(this.label24, 0, 1);
            this.tableLayoutPanel11.Controls.Add(this.txtMeterChannelUnits, 1, 1);
            this.tableLayoutPanel11.Controls.Add(this.label25, 0, 2);
            this.tableLayoutPanel11.Controls.Add(this.label35, 0, 3);
            this.tableLayoutPanel11.Controls.Add(this.cboMeterChannelDecPlaces, 1, 2);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel11.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.tableLayoutPanel11.RowCount = 5;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel11.Size = new System.Drawing.Size(320, 140);
            this.tableLayoutPanel11.TabIndex = 2;
            // 
            // chkOpaque
            // 
            this.chkOpaque.AutoSize = true;
            this.tableLayoutPanel11.SetColumnSpan(this.chkOpaque, 2);
            this.chkOpaque.Location = new System.Drawing.Point(175, 32);
            this.chkOpaque.Name = "chkOpaque";
            this.chkOpaque.Size = new System.Drawing.Size(76, 17);
            this.chkOpaque.TabIndex = 9;
            this.chkOpaque.Text = "IEEE Float";
            this.chkOpaque.UseVisualStyleBackColor = true;
            this.chkOpaque.CheckedChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(9, 8);
            this.label23.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(36, 13);
            this.label23.TabIndex = 0;
            this.label23.Text = "Label:";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(9, 113);
            this.label40.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(51, 13);
            this.label40.TabIndex = 10;
            this.label40.Text = "Multiplier:";
            // 
            // txtMeterChannelLabel
            // 
            this.tableLayoutPanel11.SetColumnSpan(this.txtMeterChannelLabel, 3);
            this.txtMeterChannelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.txtMeterChannelLabel, "The meter label used to describe the selected parameter.");
            this.txtMeterChannelLabel.Location = new System.Drawing.Point(97, 6);
            this.txtMeterChannelLabel.Name = "txtMeterChannelLabel";
            this.helpProvider1.SetShowHelp(this.txtMeterChannelLabel, true);
            this.txtMeterChannelLabel.Size = new System.Drawing.Size(214, 20);
            this.txtMeterChannelLabel.TabIndex = 1;
            this.txtMeterChannelLabel.TextChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // numMeterMax
            // 
            this.numMeterMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpString(this.numMeterMax, "The maximum value a graphical meter will show when displaying the selected parameter.");
            this.numMeterMax.Location = new System.Drawing.Point(239, 85);
            this.numMeterMax.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numMeterMax.Minimum = new decimal(new int[] { 99999999, 0, 0, -2147483648 });
            this.numMeterMax.Name = "numMeterMax";
            this.helpProvider1.SetShowHelp(this.numMeterMax, true);
            this.numMeterMax.Size = new System.Drawing.Size(72, 20);
            this.numMeterMax.TabIndex = 9;
            this.numMeterMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numMeterMax.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.numMeterMax.ValueChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            this.numMeterMax.Validating += new System.ComponentModel.CancelEventHandler(this.numMeterChannel_Validating);
            // 
            // numMeterMin
            // 
            this.helpProvider1.SetHelpString(this.numMeterMin, "The minimum value a graphical meter will show when displaying the selected parameter.");
            this.numMeterMin.Location = new System.Drawing.Point(97, 85);
            this.numMeterMin.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numMeterMin.Minimum = new decimal(new int[] { 99999999, 0, 0, -2147483648 });
            this.numMeterMin.Name = "numMeterMin";
            this.helpProvider1.SetShowHelp(this.numMeterMin, true);
            this.numMeterMin.Size = new System.Drawing.Size(72, 20);
            this.numMeterMin.TabIndex = 7;
            this.numMeterMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numMeterMin.ValueChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            this.numMeterMin.Validating += new System.ComponentModel.CancelEventHandler(this.numMeterChannel_Validating);
            // 
            // label34
            // 
            this.label34.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(203, 87);
            this.label34.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(30, 13);
            this.label34.TabIndex = 8;
            this.label34.Text = "Max:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(9, 34);
            this.label24.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(34, 13);
            this.label24.TabIndex = 2;
            this.label24.Text = "Units:";
            // 
            // txtMeterChannelUnits
            // 
            this.helpProvider1.SetHelpString(this.txtMeterChannelUnits, "The units label associated with the value returned for the selected parameter.");
            this.txtMeterChannelUnits.Location = new System.Drawing.Point(97, 32);
            this.txtMeterChannelUnits.Name = "txtMeterChannelUnits";
            this.helpProvider1.SetShowHelp(this.txtMeterChannelUnits, true);
            this.txtMeterChannelUnits.Size = new System.Drawing.Size(72, 20);
            this.txtMeterChannelUnits.TabIndex = 3;
            this.txtMeterChannelUnits.TextChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(9, 60);
            this.label25.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(82, 13);
            this.label25.TabIndex = 4;
            this.label25.Text = "Decimal places:";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(9, 87);
            this.label35.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(56, 13);
            this.label35.TabIndex = 6;
            this.label35.Text = "Meter min:";
            // 
            // cboMeterChannelDecPlaces
            // 
            this.tableLayoutPanel11.SetColumnSpan(this.cboMeterChannelDecPlaces, 3);
            this.cboMeterChannelDecPlaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.helpProvider1.SetHelpString(this.cboMeterChannelDecPlaces, "The number of decimal places to show when displaying the value of the selected parameter.");
            this.cboMeterChannelDecPlaces.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4"});
            this.cboMeterChannelDecPlaces.Location = new System.Drawing.Point(97, 58);
            this.cboMeterChannelDecPlaces.Name = "cboMeterChannelDecPlaces";
            this.helpProvider1.SetShowHelp(this.cboMeterChannelDecPlaces, true);
            this.cboMeterChannelDecPlaces.Size = new System.Drawing.Size(72, 21);
            this.cboMeterChannelDecPlaces.TabIndex = 5;
            this.cboMeterChannelDecPlaces.SelectedIndexChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.AutoScroll = true;
            this.tabPage2.Controls.Add(this.tableLayoutPanel12);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(320, 166);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Limits";
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.AutoSize = true;
            this.tableLayoutPanel12.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel12.ColumnCount = 3;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel12.Controls.Add(this.clrMeterChannel2L, 2, 5);
            this.tableLayoutPanel12.Controls.Add(this.clrMeterChannel1U, 2, 2);
            this.tableLayoutPanel12.Controls.Add(this.numMeterChannel2L, 1, 5);
            this.tableLayoutPanel12.Controls.Add(this.numMeterChannel2U, 1, 1);
            this.tableLayoutPanel12.Controls.Add(this.label30, 0, 5);
            this.tableLayoutPanel12.Controls.Add(this.clrMeterChannel2U, 2, 1);
            this.tableLayoutPanel12.Controls.Add(this.clrMeterChannel1L, 2, 4);
            this.tableLayoutPanel12.Controls.Add(this.label31, 1, 0);
            this.tableLayoutPanel12.Controls.Add(this.numMeterChannel1L, 1, 4);
            this.tableLayoutPanel12.Controls.Add(this.label32, 2, 0);
            this.tableLayoutPanel12.Controls.Add(this.label29, 0, 4);
            this.tableLayoutPanel12.Controls.Add(this.label26, 0, 1);
            this.tableLayoutPanel12.Controls.Add(this.label27, 0, 2);
            this.tableLayoutPanel12.Controls.Add(this.label28, 0, 3);
            this.tableLayoutPanel12.Controls.Add(this.numMeterChannel1U, 1, 2);
            this.tableLayoutPanel12.Controls.Add(this.clrMeterChannelNormal, 2, 3);
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel12.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.tableLayoutPanel12.RowCount = 6;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.Size = new System.Drawing.Size(320, 132);
            this.tableLayoutPanel12.TabIndex = 2;
            // 
            // clrMeterChannel2L
            // 
            this.clrMeterChannel2L.DefaultColor = System.Drawing.Color.Red;
            this.clrMeterChannel2L.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.clrMeterChannel2L, "The second lower limit color displayed on graphical meter displays for the selected parameter.");
            this.clrMeterChannel2L.Location = new System.Drawing.Point(151, 105);
            this.clrMeterChannel2L.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.clrMeterChannel2L.Name = "clrMeterChannel2L";
            this.helpProvider1.SetShowHelp(this.clrMeterChannel2L, true);
            this.clrMeterChannel2L.Size = new System.Drawing.Size(160, 21);
            this.clrMeterChannel2L.TabIndex = 14;
            this.clrMeterChannel2L.Text = "Red";
            this.clrMeterChannel2L.ColorChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // clrMeterChannel1U
            // 
            this.clrMeterChannel1U.DefaultColor = System.Drawing.Color.Yellow;
            this.clrMeterChannel1U.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.clrMeterChannel1U, "The first upper limit color displayed on graphical meter displays for the selected parameter.");
            this.clrMeterChannel1U.Location = new System.Drawing.Point(151, 42);
            this.clrMeterChannel1U.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.clrMeterChannel1U.Name = "clrMeterChannel1U";
            this.helpProvider1.SetShowHelp(this.clrMeterChannel1U, true);
            this.clrMeterChannel1U.Size = new System.Drawing.Size(160, 21);
            this.clrMeterChannel1U.TabIndex = 5;
            this.clrMeterChannel1U.Text = "Yellow";
            this.clrMeterChannel1U.ColorChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // numMeterChannel2L
            // 
            this.numMeterChannel2L.DecimalPlaces = 2;
            this.helpProvider1.SetHelpString(this.numMeterChannel2L, "The second lower limit displayed on graphical meter displays for the selected parameter.");
            this.numMeterChannel2L.Location = new System.Drawing.Point(73, 105);
            this.numMeterChannel2L.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.numMeterChannel2L.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numMeterChannel2L.Minimum = new decimal(new int[] { 99999999, 0, 0, -2147483648 });
            this.numMeterChannel2L.Name = "numMeterChannel2L";
            this.helpProvider1.SetShowHelp(this.numMeterChannel2L, true);
            this.numMeterChannel2L.Size = new System.Drawing.Size(72, 20);
            this.numMeterChannel2L.TabIndex = 13;
            this.numMeterChannel2L.Value = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.numMeterChannel2L.ValueChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            this.numMeterChannel2L.Validating += new System.ComponentModel.CancelEventHandler(this.numMeterChannel_Validating);
            // 
            // numMeterChannel2U
            // 
            this.numMeterChannel2U.DecimalPlaces = 2;
            this.helpProvider1.SetHelpString(this.numMeterChannel2U, "The second upper limit displayed on graphical meter displays for the selected parameter.");
            this.numMeterChannel2U.Location = new System.Drawing.Point(73, 21);
            this.numMeterChannel2U.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.numMeterChannel2U.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numMeterChannel2U.Minimum = new decimal(new int[] { 99999999, 0, 0, -2147483648 });
            this.numMeterChannel2U.Name = "numMeterChannel2U";
            this.helpProvider1.SetShowHelp(this.numMeterChannel2U, true);
            this.numMeterChannel2U.Size = new System.Drawing.Size(72, 20);
            this.numMeterChannel2U.TabIndex = 1;
            this.numMeterChannel2U.Value = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numMeterChannel2U.ValueChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            this.numMeterChannel2U.Validating += new System.ComponentModel.CancelEventHandler(this.numMeterChannel_Validating);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(9, 107);
            this.label30.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(56, 13);
            this.label30.TabIndex = 12;
            this.label30.Text = "2nd lower:";
            // 
            // clrMeterChannel2U
            // 
            this.clrMeterChannel2U.DefaultColor = System.Drawing.Color.Red;
            this.clrMeterChannel2U.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.clrMeterChannel2U, "The second upper limit color displayed on graphical meter displays for the selected parameter.");
            this.clrMeterChannel2U.Location = new System.Drawing.Point(151, 21);
            this.clrMeterChannel2U.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.clrMeterChannel2U.Name = "clrMeterChannel2U";
            this.helpProvider1.SetShowHelp(this.clrMeterChannel2U, true);
            this.clrMeterChannel2U.Size = new System.Drawing.Size(160, 21);
            this.clrMeterChannel2U.TabIndex = 2;
            this.clrMeterChannel2U.Text = "Red";
            this.clrMeterChannel2U.ColorChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // clrMeterChannel1L
            // 
            this.clrMeterChannel1L.DefaultColor = System.Drawing.Color.Yellow;
            this.clrMeterChannel1L.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.clrMeterChannel1L, "The first lower limit color displayed on graphical meter displays for the selected parameter.");
            this.clrMeterChannel1L.Location = new System.Drawing.Point(151, 84);
            this.clrMeterChannel1L.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.clrMeterChannel1L.Name = "clrMeterChannel1L";
            this.helpProvider1.SetShowHelp(this.clrMeterChannel1L, true);
            this.clrMeterChannel1L.Size = new System.Drawing.Size(160, 21);
            this.clrMeterChannel1L.TabIndex = 11;
            this.clrMeterChannel1L.Text = "Yellow";
            this.clrMeterChannel1L.ColorChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // label31
            // 
            this.label31.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(95, 8);
            this.label31.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(28, 13);
            this.label31.TabIndex = 15;
            this.label31.Text = "Limit";
            this.label31.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // numMeterChannel1L
            // 
            this.numMeterChannel1L.DecimalPlaces = 2;
            this.helpProvider1.SetHelpString(this.numMeterChannel1L, "The first lower limit displayed on graphical meter displays for the selected parameter.");
            this.numMeterChannel1L.Location = new System.Drawing.Point(73, 84);
            this.numMeterChannel1L.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.numMeterChannel1L.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numMeterChannel1L.Minimum = new decimal(new int[] { 99999999, 0, 0, -2147483648 });
            this.numMeterChannel1L.Name = "numMeterChannel1L";
            this.helpProvider1.SetShowHelp(this.numMeterChannel1L, true);
            this.numMeterChannel1L.Size = new System.Drawing.Size(72, 20);
            this.numMeterChannel1L.TabIndex = 10;
            this.numMeterChannel1L.Value = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.numMeterChannel1L.ValueChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            this.numMeterChannel1L.Validating += new System.ComponentModel.CancelEventHandler(this.numMeterChannel_Validating);
            // 
            // label32
            // 
            this.label32.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(215, 8);
            this.label32.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(31, 13);
            this.label32.TabIndex = 16;
            this.label32.Text = "Color";
            this.label32.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(9, 86);
            this.label29.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(52, 13);
            this.label29.TabIndex = 9;
            this.label29.Text = "1st lower:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(9, 23);
            this.label26.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(58, 13);
            this.label26.TabIndex = 0;
            this.label26.Text = "2nd upper:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(9, 44);
            this.label27.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(54, 13);
            this.label27.TabIndex = 3;
            this.label27.Text = "1st upper:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(9, 65);
            this.label28.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(43, 13);
            this.label28.TabIndex = 6;
            this.label28.Text = "Normal:";
            // 
            // numMeterChannel1U
            // 
            this.numMeterChannel1U.DecimalPlaces = 2;
            this.helpProvider1.SetHelpString(this.numMeterChannel1U, "The first upper limit displayed on graphical meter displays for the selected parameter.");
            this.numMeterChannel1U.Location = new System.Drawing.Point(73, 42);
            this.numMeterChannel1U.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.numMeterChannel1U.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numMeterChannel1U.Minimum = new decimal(new int[] { 99999999, 0, 0, -2147483648 });
            this.numMeterChannel1U.Name = "numMeterChannel1U";
            this.helpProvider1.SetShowHelp(this.numMeterChannel1U, true);
            this.numMeterChannel1U.Size = new System.Drawing.Size(72, 20);
            this.numMeterChannel1U.TabIndex = 4;
            this.numMeterChannel1U.Value = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numMeterChannel1U.ValueChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            this.numMeterChannel1U.Validating += new System.ComponentModel.CancelEventHandler(this.numMeterChannel_Validating);
            // 
            // clrMeterChannelNormal
            // 
            this.clrMeterChannelNormal.DefaultColor = System.Drawing.Color.Lime;
            this.clrMeterChannelNormal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpString(this.clrMeterChannelNormal, "The normal color displayed on graphical meter displays for the selected parameter.");
            this.clrMeterChannelNormal.Location = new System.Drawing.Point(151, 63);
            this.clrMeterChannelNormal.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.clrMeterChannelNormal.Name = "clrMeterChannelNormal";
            this.helpProvider1.SetShowHelp(this.clrMeterChannelNormal, true);
            this.clrMeterChannelNormal.Size = new System.Drawing.Size(160, 21);
            this.clrMeterChannelNormal.TabIndex = 8;
            this.clrMeterChannelNormal.Text = "Lime";
            this.clrMeterChannelNormal.ColorChanged += new System.EventHandler(this.channelSetting_ValueChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "MIB files (*.mib)|*.mib|All files (*.*)|*.*";
            this.openFileDialog1.Multiselect = true;
            // 
            // NetworkDeviceWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(1004, 618);
            this.Controls.Add(this.tlpStatusSettings);
            this.Controls.Add(this.wizard1);
            this.Controls.Add(this.tlpStringSettings);
            this.Controls.Add(this.tabMeterSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkDeviceWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Network Device Wizard";
            ((System.ComponentModel.ISupportInitialize)(this.numMultiplier)).EndInit();
            this.wizard1.ResumeLayout(false);
            this.wpgMibs.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.wpgSnmp.ResumeLayout(false);
            this.wpgSnmp.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tlpSnmp.ResumeLayout(false);
            this.tlpSnmp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSnmpPort)).EndInit();
            this.tlpSnmpVersion3.ResumeLayout(false);
            this.tlpSnmpVersion3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPingRate)).EndInit();
            this.wpgDeviceSettings.ResumeLayout(false);
            this.wpgDeviceSettings.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
            this.wpgWelcome.ResumeLayout(false);
            this.wpgFinish.ResumeLayout(false);
            this.wpgLogging.ResumeLayout(false);
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel14.PerformLayout();
            this.wpgSnmpChannels.ResumeLayout(false);
            this.tlpChannelAssignment.ResumeLayout(false);
            this.tlpChannelAssignment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOidPollingRate)).EndInit();
            this.wpgManualOids.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tlpStatusSettings.ResumeLayout(false);
            this.tlpStatusSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clrStatusChannelOffColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrStatusChannelOnColor)).EndInit();
            this.tlpStringSettings.ResumeLayout(false);
            this.tlpStringSettings.PerformLayout();
            this.tabMeterSettings.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterMin)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannel2L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannel1U)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterChannel2L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterChannel2U)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannel2U)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannel1L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterChannel1L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMeterChannel1U)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrMeterChannelNormal)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.NumericUpDown numMultiplier;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private ValreVex.Core.UI.Wizard.Wizard wizard1;
        private ValreVex.Core.UI.Wizard.WizardPage wpgDeviceSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numTimeout;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtUnitName;
        private System.Windows.Forms.Label label9;
        private ValreVex.Core.UI.IPAddress.IPAddressControl ipIPAddress;
        private ValreVex.Core.UI.Wizard.Header header1;
        private ValreVex.Core.UI.Wizard.WizardPage wpgWelcome;
        private ValreVex.Core.UI.Wizard.InfoPage infoPage1;
        private ValreVex.Core.UI.Wizard.WizardPage wpgFinish;
        private ValreVex.Core.UI.Wizard.InfoContainer infoContainer1;
        private ValreVex.Core.UI.Wizard.WizardPage wpgLogging;
        private System.Windows.Forms.Label label41;
        private LoggingTimeZone loggingTimeZone1;
        private ValreVex.Core.UI.Wizard.Header header7;
        private ValreVex.Core.UI.Wizard.WizardPage wpgSnmpChannels;
        private System.Windows.Forms.TabControl tabMeterSettings;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.NumericUpDown numMeterMin;
        private System.Windows.Forms.NumericUpDown numMeterMax;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.ComboBox cboMeterChannelDecPlaces;
        private System.Windows.Forms.TextBox txtMeterChannelUnits;
        private System.Windows.Forms.TextBox txtMeterChannelLabel;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.NumericUpDown numMeterChannel2U;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker clrMeterChannel1U;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker clrMeterChannel2U;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker clrMeterChannel2L;
        private System.Windows.Forms.NumericUpDown numMeterChannel2L;
        private System.Windows.Forms.Label label30;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker clrMeterChannel1L;
        private System.Windows.Forms.NumericUpDown numMeterChannel1L;
        private System.Windows.Forms.Label label29;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker clrMeterChannelNormal;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.NumericUpDown numMeterChannel1U;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox chkIsUptime;
        private System.Windows.Forms.TextBox txtStringChannelLabel;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtOnString;
        private System.Windows.Forms.Label label36;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker clrStatusChannelOffColor;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker clrStatusChannelOnColor;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtStatusChannelOffLabel;
        private System.Windows.Forms.TextBox txtStatusChannelOnLabel;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox cboOidDisplayType;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown numOidPollingRate;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ListBox lstSelectedOids;
        private ValreVex.Core.UI.Wizard.Header header3;
        private ValreVex.Core.UI.Wizard.WizardPage wpgManualOids;
        private System.Windows.Forms.Button btnAddManualOid;
        private System.Windows.Forms.Button btnRemoveAllManualOids;
        private System.Windows.Forms.Button btnRemoveManualOid;
        private ValreVex.Core.UI.Wizard.Header header5;
        private ValreVex.Core.UI.Wizard.WizardPage wpgMibs;
        private System.Windows.Forms.Button btnRemoveMib;
        private System.Windows.Forms.Button btnAddMib;
        private System.Windows.Forms.ListBox lstMibs;
        private System.Windows.Forms.Label label12;
        private ValreVex.Core.UI.Wizard.Header header4;
        private ValreVex.Core.UI.Wizard.WizardPage wpgSnmp;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tlpSnmp;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCommunityString;
        private System.Windows.Forms.NumericUpDown numSnmpPort;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.ComboBox cboSnmpVersion;
        private System.Windows.Forms.TableLayoutPanel tlpSnmpVersion3;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkSnmp;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numPingRate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkPinging;
        private ValreVex.Core.UI.Wizard.Header header6;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.TableLayoutPanel tlpChannelAssignment;
        private System.Windows.Forms.TableLayoutPanel tlpStatusSettings;
        private System.Windows.Forms.TableLayoutPanel tlpStringSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel14;
        private System.Windows.Forms.Panel panChannelSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ListView lvwSelectedOids;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.CheckBox chkOpaque;
    }
}
