using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using System.Windows.Forms.Design;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.Wizards {
	internal partial class ArcSoloNetworkWizard<TNetwork, TSite, TUnit> : Form where TNetwork : ArcSoloNetwork, new() where TSite : ArcSoloSite, new() where TUnit : ArcSoloBaseUnit, new() {
		private TNetwork m_network;
		private TSite m_Site;

		/// <summary>
		/// The chained constructor runs first, so controls and titles exist before LoadNetwork.
		/// </summary>
		public ArcSoloNetworkWizard(string network, string NetworkType, System.Drawing.Bitmap Image) : this(NetworkType, Image) {
			m_editNetwork = network;

			LoadNetwork(network);
		}

		private static Char[] s_invalidCharacters = new Char[] {
			'\\', '/', ':', '*', '?', '"', '<', '>', '|', '\''
		};

		private static string s_invalidCharacterList = null;

		private string m_editNetwork = "";

		public ArcSoloNetworkWizard(string NetworkType, System.Drawing.Bitmap Image) {
			InitializeComponent();

			// The designer texts contain a "[Name]" placeholder that is filled with the network
			// type.
			this.Text = this.Text.Replace("[Name]", NetworkType);
			this.infoContainer1.PageTitle = this.infoContainer1.PageTitle.Replace("[Name]", NetworkType);
			this.infoContainer1.Image = Image;

			this.infoContainer2.PageTitle = this.infoContainer2.PageTitle.Replace("[Name]", NetworkType);
			this.infoContainer2.Image = Image;

			// The site points at the network from the start. It joins the network's Sites only in
			// AddArcSoloSite.
			this.m_network = new TNetwork();
			this.m_Site = new TSite {
				MyNetwork = m_network
			};
		}

		private void ArcSoloNetworkWizard_Load(object sender, EventArgs e) {
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			base.OnFormClosing(e);

			// Only a cancel close asks for confirmation. Answering No keeps the wizard open.
			if (this.DialogResult == DialogResult.Cancel) {
				if (MessageBox.Show(this, "Are you sure you want to close the " + this.Text + "?", this.Text, MessageBoxButtons.YesNo) == DialogResult.No) {
					e.Cancel = true;
				}
			}
		}

		private void wpzNetName_ClosingFromNext(object sender, ValreVex.Core.UI.Wizard.PageClosingEventArgs e) {
			String msg = "";

			// disable logging for a network when we use password prompting
			// because our auto-connect service doesn't know the right password to use
			if (chkPromptForPassword.Checked)
			{
				// Cancel keeps the user on this page with password prompting still checked.
				if (MessageBox.Show(this, "AutoPilot will disable logging for this network because password prompting is required.", "Network Password", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}

			// This is set after the user accepts the warning but before validation, so the logging
			// page stays disabled even when validation then cancels the page change.
			wpgLogging.Enabled = !chkPromptForPassword.Checked;

			if (string.IsNullOrEmpty(this.txtNetworkName.Text)) {
				msg = "Please enter a Network Name.";
			}
			else if (this.txtNetworkName.Text != m_editNetwork && SiteManager.Networks.NameExists(this.txtNetworkName.Text)) {
				msg = "The Network Name you entered already exists.";
			}
			else if (string.IsNullOrEmpty(this.txtUserName.Text) && chkPromptForPassword.Checked==false) {
				msg = "Please enter your username.";
			}
			else if (String.IsNullOrEmpty(this.txtPassword.Text) && chkPromptForPassword.Checked==false) {
				msg = "Please enter your password.";
			}

			// This check runs last and overwrites any earlier message, so a bad character is
			// reported ahead of a missing login or a duplicate name. An empty name gives -1 here
			// and keeps the "enter a name" message.
			if (txtNetworkName.Text.IndexOfAny(s_invalidCharacters) >= 0) {
				msg = "A network name cannot contain any of the following characters: ";
				msg += GetInvalidCharaceterList();
			}

			if (!string.IsNullOrEmpty(msg)) {
				MessageBox.Show(this, msg, "Network Wizard", MessageBoxButtons.OK);
				e.Cancel = true;
			}
		}

		private void wpzNetName_ShowFromNext(object sender, EventArgs e) {
			this.txtNetworkName.Focus();
		}

		private void wpzNetName_ShowFromBack(object sender, EventArgs e) {
			this.txtNetworkName.Focus();
		}

		private static string GetInvalidCharaceterList() {
			// Built once and cached. For example, '\\' and '/' give "\ / ", with each character
			// followed by a space, including the last.
			if (string.IsNullOrEmpty(s_invalidCharacterList)) {
				StringBuilder sb = new StringBuilder();
				foreach (Char c in s_invalidCharacters)
					sb.Append(c.ToString() + " ");
				s_invalidCharacterList = sb.ToString();
			}

			return s_invalidCharacterList;
		}

		private void wpzNetName_CloseFromNext(object sender, ValreVex.Core.UI.Wizard.PageEventArgs e) {
		}

		/// <summary>
		/// The unit is linked to the site, then the site to the network, and only then is the
		/// network registered with SiteManager.
		/// </summary>
		private void AddArcSoloSite() {
			TUnit _Arc16Unit = new TUnit() {
				MySite = m_Site
			};

			m_Site.Units.Add(_Arc16Unit);
			m_network.Sites.Add(m_Site);
			SiteManager.Networks.Add(m_network);
		}

		private void wpgConnection_ClosingFromNext(object sender, ValreVex.Core.UI.Wizard.PageClosingEventArgs e) {
			if (!ValidateConnectionSettings())
				e.Cancel = true;
		}

		private bool ValidateConnectionSettings() {
			String error = null;

			if (String.IsNullOrEmpty(this.txtHostName.Text)) {
				error = "Please Enter the Host Name";
			}

			bool valid = String.IsNullOrEmpty(error);

			if (!valid) {
				MessageBox.Show(this, error, "Connection Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return valid;
		}

		private void wpgFinish_ShowFromNext(object sender, EventArgs e) {
		}

		/// <summary>
		/// Saves the data on the wizard and closes it.
		/// </summary>
		private void wpgFinish_CloseFromNext(object sender, ValreVex.Core.UI.Wizard.PageEventArgs e) {
			this.Cursor = Cursors.WaitCursor;

			this.SaveNetwork();

			this.Cursor = Cursors.Default;
		}

		private static TNetwork GetNetwork(string networkName) {
			bool isNew = false;
			return GetNetwork(networkName,ref isNew);
		}


		/// <summary>
		/// Looks for an existing network of exactly type TNetwork by name, using a current-culture
		/// comparison. If several match, the last one wins. If none match, isNew is true and a new
		/// network with that name is returned. That network is not added to SiteManager here.
		/// </summary>
		private static TNetwork GetNetwork(string networkName, ref bool isNew) {
			TNetwork n = default(TNetwork);

			// The reader lock is held only while enumerating the shared network list.
			using (SiteManager.Networks.CreateReaderLock()) {
				foreach (INetwork item in SiteManager.Networks) {
					TNetwork net = item as TNetwork;
					if (net != null && item.NetworkName.Equals(networkName, StringComparison.CurrentCulture)) {
						n = net;
					}
				}
			}

			isNew = (n == null);

			if (isNew) {
				n = new TNetwork() {
					NetworkName = networkName,
				};
			}

			return n;
		}

		public string ChangedNetworkName { get; private set; }

		private void LoadNetwork(string networkName) {
			TNetwork network = GetNetwork(networkName);

			txtNetworkName.Text = networkName;
			TSite conSettings = (TSite)network.Sites[0];
			txtHostName.Text = conSettings.PrimaryConnection.HostName;
			txtPassword.Text = conSettings.PrimaryConnection.Password;
			txtUserName.Text = conSettings.PrimaryConnection.Username;
			chkUseSSL.Checked = conSettings.PrimaryConnection.UseSsl;
			updPort.Value = conSettings.PrimaryConnection.Port;
			chkConnectAutomatically.Checked = conSettings.KeepConnected;
			chkPromptForPassword.Checked = conSettings.PromptForPassword;

			// show logging settings
			TUnit unit = conSettings.Units[0] as TUnit;

			chkEnableLogging.Checked = unit.LoggingEnabled;

			// An interval of zero shows as 1 hour, which is the picker's minimum.
			if (unit.LoggingInterval == 0) {
				cboLogIntervalUnits.SelectedIndex = 0;
				nudLogInterval.Value = 1;
			}
			else if (unit.LoggingInterval % 60 == 0) {
				cboLogIntervalUnits.SelectedIndex = 0;
				nudLogInterval.Value = unit.LoggingInterval / 60;
			}
			else {
				cboLogIntervalUnits.SelectedIndex = 1;
				nudLogInterval.Value = unit.LoggingInterval;
			}

			// The picker rejects values below MinDate, so such a stored time is moved ten minutes
			// ahead instead of being shown.
			if (unit.NextLog < dtpNextLog.MinDate) {
				unit.NextLog = DateTime.Now.AddMinutes(10);
			}
			else {
				dtpNextLog.Value = unit.NextLog;
			}
		}

		private void SaveNetwork() {
			TNetwork network;
			bool isNew = false;
			// The culture comparison is case-sensitive, so a change in case alone counts as a
			// rename.
			if (!String.IsNullOrEmpty(m_editNetwork) && !m_editNetwork.Equals(txtNetworkName.Text, StringComparison.CurrentCulture)) {
				ChangedNetworkName = txtNetworkName.Text;
				// The network is looked up by its old name before the rename, while that name
				// still finds it.
				network = GetNetwork(m_editNetwork);

				// Rename the network.
				SiteManager.Networks.RenameNetwork(network.NetworkName, txtNetworkName.Text);

				// Migrate other attributes.
				if (chkUpdateOtherData.Checked)
					NetworkMigrator.RenameNetwork(m_editNetwork, txtNetworkName.Text);
			}
			else {
				network = GetNetwork(txtNetworkName.Text, ref isNew);
			}
			// Settings are written and the new unit is added before the network joins the
			// collection, and the unit lookup below relies on that unit existing.
			SaveUnit(network, isNew);
			if (isNew)
				SiteManager.Networks.Add(network);

			TUnit unit = network.Sites[0].Units[0] as TUnit;

			unit.LoggingEnabled = chkEnableLogging.Checked;
			// The interval is stored in minutes. Index 0 is "Hours", so 4 hours is stored as 240;
			// minutes are stored as entered, up to 999.
			unit.LoggingInterval = (int)(cboLogIntervalUnits.SelectedIndex == 0 ? nudLogInterval.Value * 60 : nudLogInterval.Value);
			unit.NextLog = dtpNextLog.Value;

			SiteManager.BeginSave();
		}

		private void SaveUnit(INetwork net, bool isNew) {
			TSite site = GetSite(net);

			// A unit is created only for a new network. An existing network keeps its units.
			if (isNew) {
				TUnit unit = new TUnit() {
					MySite = site
				};
				((UnitBase)unit).MySite = site;
				// Its channels were made before it had a site: they follow the site's connection from now.
				unit.InitializeHandlers();
				site.Units.Add(unit);
			}
		}

		private TSite GetSite(INetwork net) {
			TSite site = default(TSite);

			if (net.Sites.Count == 0) {
				site = new TSite() {
					MyNetwork = net
				};
				net.Sites.Add(site);
			}
			else {
				// The first site is reused. The cast throws if that site is not a TSite.
				site = (TSite)net.Sites[0];
			}

			// A fresh ConnectionSettings replaces any earlier one, so no old host, port or
			// credentials carry over.
			site.PrimaryConnection = new ConnectionSettings();
			site.PrimaryConnection.HostName = this.txtHostName.Text;
			// updPort is limited to 1–65535, so this cast cannot overflow.
			site.PrimaryConnection.Port = (int)this.updPort.Value;
			site.PrimaryConnection.Username = this.txtUserName.Text;
			site.PrimaryConnection.SetPassword(this.txtPassword.Text);
			site.PrimaryConnection.UseSsl = this.chkUseSSL.Checked;
			site.NetworkName = txtNetworkName.Text;
			site.KeepConnected = chkConnectAutomatically.Checked;
      site.PromptForPassword = chkPromptForPassword.Checked;

			return site;
		}

		private void header1_Load(object sender, EventArgs e) {
		}

		/// <summary>
		/// The panel and each of its inputs are toggled together, so none can be edited while
		/// logging is off.
		/// </summary>
		private void chkEnableLogging_CheckedChanged(object sender, EventArgs e) {
			if (chkEnableLogging.Checked) {
				tlpLogging.Enabled = true;
				nudLogInterval.Enabled = true;
				dtpNextLog.Enabled = true;
				cboLogIntervalUnits.Enabled = true;
			}
			else {
				tlpLogging.Enabled = false;
				nudLogInterval.Enabled = false;
				dtpNextLog.Enabled = false;
				cboLogIntervalUnits.Enabled = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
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
			this.wpgFinish = new ValreVex.Core.UI.Wizard.WizardPage();
			this.infoContainer2 = new ValreVex.Core.UI.Wizard.InfoContainer();
			this.wpgLogging = new ValreVex.Core.UI.Wizard.WizardPage();
			this.tlpLogging = new System.Windows.Forms.TableLayoutPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.chkEnableLogging = new System.Windows.Forms.CheckBox();
			this.header3 = new ValreVex.Core.UI.Wizard.Header();
			this.wpgConnection = new ValreVex.Core.UI.Wizard.WizardPage();
			this.header1 = new ValreVex.Core.UI.Wizard.Header();
			this.chkUseSSL = new System.Windows.Forms.CheckBox();
			this.updPort = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.txtHostName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.wpzNetName = new ValreVex.Core.UI.Wizard.WizardPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.header4 = new ValreVex.Core.UI.Wizard.Header();
			this.wpgWelcome = new ValreVex.Core.UI.Wizard.WizardPage();
			this.infoContainer1 = new ValreVex.Core.UI.Wizard.InfoContainer();
			((System.ComponentModel.ISupportInitialize)(this.nudLogInterval)).BeginInit();
			this.wizArcSolo.SuspendLayout();
			this.wpgFinish.SuspendLayout();
			this.infoContainer2.SuspendLayout();
			this.wpgLogging.SuspendLayout();
			this.tlpLogging.SuspendLayout();
			this.wpgConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updPort)).BeginInit();
			this.wpzNetName.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.wpgWelcome.SuspendLayout();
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
			this.nudLogInterval.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
			this.nudLogInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudLogInterval.Name = "nudLogInterval";
			this.helpProvider1.SetShowHelp(this.nudLogInterval, true);
			this.nudLogInterval.Size = new System.Drawing.Size(59, 21);
			this.nudLogInterval.TabIndex = 1;
			this.nudLogInterval.Value = new decimal(new int[] { 4, 0, 0, 0 });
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
			this.chkUpdateOtherData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
			this.wizArcSolo.Controls.Add(this.wpgWelcome);
			this.wizArcSolo.Controls.Add(this.wpzNetName);
			this.wizArcSolo.Controls.Add(this.wpgConnection);
			this.wizArcSolo.Controls.Add(this.wpgLogging);
			this.wizArcSolo.Controls.Add(this.wpgFinish);
			this.wizArcSolo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizArcSolo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizArcSolo.Location = new System.Drawing.Point(0, 0);
			this.wizArcSolo.Name = "wizArcSolo";
			this.wizArcSolo.Page = this.wpgWelcome;
			this.wizArcSolo.Pages.Add(this.wpgWelcome);
			this.wizArcSolo.Pages.Add(this.wpzNetName);
			this.wizArcSolo.Pages.Add(this.wpgConnection);
			this.wizArcSolo.Pages.Add(this.wpgLogging);
			this.wizArcSolo.Pages.Add(this.wpgFinish);
			this.wizArcSolo.Size = new System.Drawing.Size(572, 421);
			this.wizArcSolo.TabIndex = 8;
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
			this.infoContainer2.PageTitle = "You have completed the [Name] Wizard";
			this.infoContainer2.Size = new System.Drawing.Size(572, 373);
			this.infoContainer2.TabIndex = 0;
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
			this.updPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.updPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.updPort.Name = "updPort";
			this.updPort.Size = new System.Drawing.Size(62, 21);
			this.updPort.TabIndex = 9;
			this.updPort.Value = new decimal(new int[] { 80, 0, 0, 0 });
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
			this.infoContainer1.PageTitle = "Welcome to the [Name] Wizard";
			this.infoContainer1.Size = new System.Drawing.Size(572, 373);
			this.infoContainer1.TabIndex = 0;
			// 
			// ArcSoloNetworkWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(572, 421);
			this.Controls.Add(this.wizArcSolo);
			this.Name = "ArcSoloNetworkWizard";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "[Name] Network Wizard";
			this.Load += new System.EventHandler(this.ArcSoloNetworkWizard_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudLogInterval)).EndInit();
			this.wizArcSolo.ResumeLayout(false);
			this.wpgFinish.ResumeLayout(false);
			this.infoContainer2.ResumeLayout(false);
			this.wpgLogging.ResumeLayout(false);
			this.wpgLogging.PerformLayout();
			this.tlpLogging.ResumeLayout(false);
			this.tlpLogging.PerformLayout();
			this.wpgConnection.ResumeLayout(false);
			this.wpgConnection.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.updPort)).EndInit();
			this.wpzNetName.ResumeLayout(false);
			this.wpzNetName.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.wpgWelcome.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.ComponentModel.IContainer components = null;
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
