/*
 * Runs a six-page wizard that either creates a new GSC site inside a new network or edits an
 * existing site in place. The constructor chooses the mode and prepares the network and site
 * objects. OnShown fills the port lists and then, when editing, copies the saved settings into the
 * controls. Each page's ClosingFromNext handler validates its inputs and cancels the page change
 * on error. Only the finish page's CloseFromNext handler writes the control values back to the
 * site, registers a new network and starts the save, so closing earlier leaves the site manager
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValreVex.Core;
using ValreVex.Core.Encryption;
using ValreVex.Core.UI.Design;
using ValreVex.Core.UI.Wizard;
using ValreVex.AutoPilot.Controls;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Gsc.IO;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = System.Windows.Forms.ColumnStyle;

namespace ValreVex.AutoPilot.Wizards
{
    /// <summary>
    /// Represents the wizard used to configure a GSC Site.
    /// </summary>
    internal class GscWizard : Form
    {
        #region constants

        /// <summary>
        /// Shown in the password box when editing a site whose password is saved. If the box still
        /// holds this text at finish, the stored primary password is decrypted and reused instead
        /// of the box's text.
        /// </summary>
        private const string PlaceholderPassword = "[AP-PWD]";

        #endregion

        #region fields

        /// <summary>
        /// In add mode, a fresh network whose Sites holds only the new site. In edit mode, the
        /// network that SiteManager reports for the site being edited.
        /// </summary>
        private GscNetwork m_network = null;
        private GscSite m_site = null;
        /// <summary>
        /// True only when the constructor received an existing site. It selects three things:
        /// loading settings in OnShown, renaming in the finish handler, and skipping Networks.Add.
        /// </summary>
        private bool m_edit;
        /// <summary>
        /// Set only in edit mode and stays null when adding. The finish handler reads it only when
        /// m_edit is true.
        /// </summary>
        private string m_oldName;

        #endregion

        #region designer fields

        /// <summary>
        /// Designer container, disposed in Dispose together with the components it holds.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ValreVex.Core.UI.Wizard.Wizard wizGsc;
        private WizardPage wpgWelcome;
        private InfoPage wicWelcome;
        private WizardPage wpgSiteInformation;
        private WizardPage wpgBackupConnection;
        private WizardPage wpgLogging;
        private Header header1;
        private Header header4;
        private Header header2;
        private WizardPage wpgFinish;
        private InfoContainer wicFinish;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private TextBox txtSiteName;
        private Label label8;
        private TextBox txtPrimaryPassword;
        private CheckBox chkPromptForPassword;
        private CheckBox chkEnableBackup;
        private Label label3;
        private NumericUpDown nudRetryPrimaryFrequency;
        private CheckBox chkRetryPrimaryConnection;
        private WizardPage wpgPrimaryConnection;
        private Header header3;
        private CheckBox chkKeepConnected;
        private LoggingTimeZone ctrlLogging;
        private Label label2;
        private ComboBox cboLoggingMethod;
        private CheckBox chkClearCaptures;
        private HelpProvider helpProvider1;
        private Label label4;
        private TextBox txtAuthCode;
        private CheckBox chkUpdateOtherData;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tlpLoggingMethod;
        private CheckBox chkConnectToBackupAutomatically;
        private FlowLayoutPanel flowLayoutPanel1;
        private GscConnectionSettings gscPrimary;
        private FlowLayoutPanel flowLayoutPanel2;
        private GscConnectionSettings gscBackup;
        private FlowLayoutPanel flowLayoutPanel3;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GscWizard"/> class.
        /// </summary>
        public GscWizard(GscSite site)
        {
            // Must come first, because the following lines set properties on txtAuthCode and
            // chkUpdateOtherData, which InitializeComponent creates.
            InitializeComponent();

            // The authorization code can only be entered when no site license is present.
            txtAuthCode.Enabled = !AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.SiteLicense);

            // A null site selects add mode. The parameterless designer constructor always passes
            // null.
            if (site == null)
            {
                // Add a new site
                m_network = new GscNetwork();
                // The new site is attached to its network here. The network itself reaches
                // SiteManager only at finish.
                m_site = new GscSite();
                m_network.Sites.Add(m_site);
            }
            else
            {
                // Edit an existing site
                m_edit = true;
                // The caller's object is kept by reference, not copied, so the finish handler's
                // assignments land directly on it.
                m_site = site;
                // When editing, the site's existing network is looked up so that the finish step
                // updates it in place rather than adding a new one.
                m_network = SiteManager.Networks.FindNetwork<GscNetwork>(site);
                // Captured before any edits so the finish step can rename from the name the site
                // had when the wizard opened.
                m_oldName = site.NetworkName;
            }

            // Renaming logged data, reports and views only applies to an existing site.
            chkUpdateOtherData.Visible = m_edit;
        }
        //Used in designer
        /// <summary>
        /// Initializes a new instance of the <see cref="GscWizard"/> class.
        /// </summary>
        /// <remarks>This constructor should only be used by the windows forms designer when visual inheritance is employed by child forms.</remarks>
        public GscWizard() : this(null)
        {
        }
        #endregion

        #region events

        /// <summary>
        /// Raises the <see cref="Form.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Syncs the method panel with the logging control's starting state. After this,
            // ctrlLogging_LoggingEnabledChanged keeps the two in step.
            tlpLoggingMethod.Enabled = ctrlLogging.LoggingEnabled;
            // Defaults to the first logging method. For an edited site, LoadSite in OnShown then
            // replaces it, because OnShown runs after OnLoad.
            cboLoggingMethod.SelectedIndex = 0;
        }

        /// <summary>
        /// Raises the <see cref="Form.Shown" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Ports are filled before LoadSite so the saved connection settings are loaded into
            // populated controls.
            gscPrimary.InitializePorts();
            gscBackup.InitializePorts();

            // A new site skips loading and keeps the designer defaults: backup off, retry checked
            // at 30 minutes, and automatic backup connection checked.
            if (m_edit)
            {
                LoadSite();
            }
        }

        /// <summary>
        /// Raises the <see cref="Form.FormClosing" /> event.
        /// </summary>
        /// <param name="e">A <see cref="FormClosingEventArgs"/> that contains the event data.</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Only a Cancel result asks for confirmation. Answering No keeps the wizard open.
            if (this.DialogResult == DialogResult.Cancel &&
                MessageBox.Show(this, "Are you sure you want to close the wizard?", this.Text, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Copies every saved setting of m_site into the page controls. It is called only from
        /// OnShown in edit mode, after InitializePorts.
        /// </summary>
        private void LoadSite()
        {
            txtSiteName.Text = m_site.NetworkName;
            // "Prompt for password" is the inverse of SavePassword.
            chkPromptForPassword.Checked = !m_site.SavePassword;
            txtAuthCode.Text = m_site.AuthCode;
            // An unsaved password leaves the box empty, so the site page's empty-password check
            // makes the user retype it.
            if (m_site.SavePassword)
            {
                txtPrimaryPassword.Text = PlaceholderPassword;
            }

            chkKeepConnected.Checked = m_site.KeepConnected;

            // The primary connection is loaded unconditionally, because only BackupConnection is
            // tested for null.
            gscPrimary.LoadSettings(m_site.PrimaryConnection);

            // A non-null BackupConnection means the backup is enabled. This matches the finish
            // handler, which stores null when the backup checkbox is cleared.
            if (m_site.BackupConnection != null)
            {
                // Checking the box raises chkEnableBackup_CheckedChanged, which enables gscBackup
                // before its settings are loaded.
                chkEnableBackup.Checked = true;

                gscBackup.LoadSettings(m_site.BackupConnection);

                // A retry interval of 0 means retry is off. It is saved that way on finish, so the
                // two round-trip.
                chkRetryPrimaryConnection.Checked = (m_site.RetryPrimaryInterval > 0);
                if (m_site.RetryPrimaryInterval > 0)
                {
                    // Only positive intervals are assigned. Otherwise the control keeps its
                    // default of 30. A value outside its 0–999 range would make NumericUpDown
                    // throw.
                    nudRetryPrimaryFrequency.Value = m_site.RetryPrimaryInterval;
                }
            }
            else
            {
                // gscBackup is disabled by the designer, so it stays disabled here.
                chkEnableBackup.Checked = false;
            }

            ctrlLogging.LoadSettings(m_site);
            // The combo item order must match the LoggingMethod enum values, because the index is
            // cast in both directions.
            cboLoggingMethod.SelectedIndex = (int)m_site.LoggingMethod;
            chkClearCaptures.Checked = m_site.ClearCaptures;
        }

        #endregion

        #region control events

        /// <summary>
        /// Unchecking only disables the box and keeps its value. The finish handler then stores 0
        /// instead of that value.
        /// </summary>
        private void chkRetryPrimaryConnection_CheckedChanged(object sender, EventArgs e)
        {
            nudRetryPrimaryFrequency.Enabled = chkRetryPrimaryConnection.Checked;
        }

        /// <summary>
        /// Only the control's enabled state changes. Validation and finish both read
        /// chkEnableBackup itself rather than gscBackup.Enabled.
        /// </summary>
        private void chkEnableBackup_CheckedChanged(object sender, EventArgs e)
        {
            gscBackup.Enabled = chkEnableBackup.Checked;
        }

        /// <summary>
        /// Writes the wizard state back in a fixed order: rename, general settings, primary
        /// connection, backup, logging, registration, save. For example, editing "North" to "North
        /// 2" first calls RenameNetwork("North", "North 2") and then sets both names to "North 2".
        /// </summary>
        private void wpgFinish_CloseFromNext(object sender, PageEventArgs e)
        {
            // Rename the site
            if (m_edit)
            {
                // The rename runs before NetworkName is overwritten and is keyed on the name
                // captured at construction.
                SiteManager.Networks.RenameNetwork(m_oldName, txtSiteName.Text);
                // This box is shown only in edit mode and starts checked, so an edit also renames
                // the associated data unless the user clears the box.
                if (chkUpdateOtherData.Checked)
                {
                    NetworkMigrator.RenameNetwork(m_oldName, txtSiteName.Text);
                }
            }

            // General site settings
            m_site.NetworkName = txtSiteName.Text;
            // The network's name always mirrors the site's name.
            m_network.NetworkName = m_site.NetworkName;
            // Inverse mapping of LoadSite: checking "prompt" stores SavePassword = false.
            m_site.SavePassword = !chkPromptForPassword.Checked;
            m_site.KeepConnected = chkKeepConnected.Checked;
            // The authorization code is stored upper-case whatever the user typed.
            m_site.AuthCode = txtAuthCode.Text.ToUpper();


            // Primary connection
            string password = (txtPrimaryPassword.Text == PlaceholderPassword) ? PasswordEncryptor.DecryptPassword(m_site.PrimaryConnection.EncryptedPassword) : txtPrimaryPassword.Text;
            // The plaintext password was taken from the old PrimaryConnection on the line above.
            // That step must run before this line replaces the connection object.
            m_site.PrimaryConnection = gscPrimary.CreateSettings(password);

            // Backup connections
            if (chkEnableBackup.Checked)
            {
                // The backup connection reuses the primary password.
                m_site.BackupConnection = gscBackup.CreateSettings(password);
                // Example: retry checked with 45 saves 45, and retry unchecked saves 0. If retry
                // is checked with the box at 0, 0 is also saved, and LoadSite will show retry
                // unchecked on the next edit.
                m_site.RetryPrimaryInterval = (chkRetryPrimaryConnection.Checked) ? (int)nudRetryPrimaryFrequency.Value : 0;
            }
            else
            {
                // A null BackupConnection marks the backup as disabled. RetryPrimaryInterval is
                // left as it was.
                m_site.BackupConnection = null;
            }

            // Logging
            ctrlLogging.SaveSettings(m_site);
            // OnLoad always selects an item and the DropDownList style allows no free text, so the
            // index is a valid item position here.
            m_site.LoggingMethod = (LoggingMethod)cboLoggingMethod.SelectedIndex;
            m_site.ClearCaptures = chkClearCaptures.Checked;

            // A new network is registered only here, so cancelling never adds anything to
            // SiteManager. All site changes are also written only in this handler.
            if (!m_edit)
            {
                // In edit mode the network found in the constructor is already registered, so it
                // is not added again.
                SiteManager.Networks.Add(m_network);
            }

            // The save starts only after every setting above has been applied.
            SiteManager.BeginSave();
        }

        /// <summary>
        /// Runs the checks in a fixed order: password-prompt warning, empty name, duplicate name,
        /// empty password, missing authorization code. Only the first failing message is shown.
        /// </summary>
        private void wpgSiteInformation_ClosingFromNext(object sender, PageClosingEventArgs e)
        {
            // Prompting for a password turns off the logging page. Choosing Cancel keeps the user
            // on this page.
            if (chkPromptForPassword.Checked && MessageBox.Show(this, "AutoPilot will disable logging for this site because password prompting is required." , "Site Password", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                // Returning here also skips the wpgLogging update and every field check below.
                e.Cancel = true;
                return;
            }
            // This is recomputed on every Next, so unchecking the prompt option re-enables
            // logging.
            wpgLogging.Enabled = !chkPromptForPassword.Checked;

            // Holds the first failing message. It stays null when every check passes.
            string err = null;
            // Only null or empty text fails, so a name of spaces gets through this check.
            if (string.IsNullOrEmpty(txtSiteName.Text))
            {
                err = "Please enter a site name.";
            }
            else if (SiteManager.Networks.NameExists(txtSiteName.Text, m_network))
            {
                err = "This site name is already in use.";
            }
            else if (string.IsNullOrEmpty(txtPrimaryPassword.Text))
            {
                // In edit mode with a saved password the box holds the placeholder, which is
                // non-empty, so this check passes without retyping.
                err = "Please enter your password for this site.";
            }
            else if (AutoPilotLicenseManager.Instance.SiteAuthorizationRequred && string.IsNullOrEmpty(txtAuthCode.Text))
            {
                // Required only when the license manager's SiteAuthorizationRequred is true. The
                // constructor disables the box separately when a site license exists.
                err = "Please enter an authorization code for this site.";
            }

            // Any message blocks the move to the next page after showing it.
            if (!string.IsNullOrEmpty(err))
            {
                MessageBox.Show(this, err, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Validation is delegated to the primary connection control. A null or empty result lets
        /// the page close.
        /// </summary>
        private void wpgPrimaryConnection_ClosingFromNext(object sender, PageClosingEventArgs e)
        {
            // Any non-empty string returned is treated as the error text to show.
            string err = gscPrimary.ValidateConnectionSettings();
            if (!string.IsNullOrEmpty(err))
            {
                MessageBox.Show(this, err, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Mirrors the primary page check, but an unchecked backup always passes whatever gscBackup
        /// holds.
        /// </summary>
        private void wpgBackupConnection_ClosingFromNext(object sender, PageClosingEventArgs e)
        {
            string err = null;
            // Backup settings are validated only when the backup is enabled.
            if (chkEnableBackup.Checked)
            {
                err = gscBackup.ValidateConnectionSettings();
            }

            if (!string.IsNullOrEmpty(err))
            {
                MessageBox.Show(this, err, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on each change of the logging control, so the method panel is usable only while
        /// logging is enabled.
        /// </summary>
        private void ctrlLogging_LoggingEnabledChanged(object sender, EventArgs e)
        {
            tlpLoggingMethod.Enabled = ctrlLogging.LoggingEnabled;
        }

        /// <summary>
        /// Also runs when OnLoad and LoadSite set the index, so the checkbox state follows the
        /// loaded method as well as user picks.
        /// </summary>
        private void cboLoggingMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing captures only applies to the DownloadCaptures method.
            chkClearCaptures.Enabled = (cboLoggingMethod.SelectedIndex == (int)LoggingMethod.DownloadCaptures);
        }

        #endregion

        #region designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: only managed components owned by the container are
            // released, and only when disposing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and adds six pages to wizGsc.Pages: Welcome, Site Information,
        /// Primary Connection, Backup Connection, Logging and Finish. It also wires the page,
        /// checkbox, combo and logging handlers. Limits set here matter elsewhere: password
        /// MaxLength 8, authorization code MaxLength 19, and the retry box ranges 0 to 999 with a
        /// default of 30.
        /// </summary>
        private void InitializeComponent()
        {
            this.wizGsc = new ValreVex.Core.UI.Wizard.Wizard();
            this.wpgWelcome = new WizardPage();
            this.wicWelcome = new InfoPage();
            this.wpgSiteInformation = new WizardPage();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.txtAuthCode = new TextBox();
            this.label4 = new Label();
            this.label1 = new Label();
            this.txtSiteName = new TextBox();
            this.label8 = new Label();
            this.txtPrimaryPassword = new TextBox();
            this.chkPromptForPassword = new CheckBox();
            this.header1 = new Header();
            this.wpgPrimaryConnection = new WizardPage();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.gscPrimary = new GscConnectionSettings();
            this.chkKeepConnected = new CheckBox();
            this.header3 = new Header();
            this.wpgBackupConnection = new WizardPage();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.chkEnableBackup = new CheckBox();
            this.chkConnectToBackupAutomatically = new CheckBox();
            this.gscBackup = new GscConnectionSettings();
            this.flowLayoutPanel3 = new FlowLayoutPanel();
            this.chkRetryPrimaryConnection = new CheckBox();
            this.nudRetryPrimaryFrequency = new NumericUpDown();
            this.label3 = new Label();
            this.header2 = new Header();
            this.wpgLogging = new WizardPage();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tlpLoggingMethod = new TableLayoutPanel();
            this.chkClearCaptures = new CheckBox();
            this.label2 = new Label();
            this.cboLoggingMethod = new ComboBox();
            this.ctrlLogging = new LoggingTimeZone();
            this.header4 = new Header();
            this.wpgFinish = new WizardPage();
            this.wicFinish = new InfoContainer();
            this.chkUpdateOtherData = new CheckBox();
            this.helpProvider1 = new HelpProvider();
            this.wizGsc.SuspendLayout();
            this.wpgWelcome.SuspendLayout();
            this.wpgSiteInformation.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.wpgPrimaryConnection.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.wpgBackupConnection.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetryPrimaryFrequency)).BeginInit();
            this.wpgLogging.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tlpLoggingMethod.SuspendLayout();
            this.wpgFinish.SuspendLayout();
            this.wicFinish.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizGsc
            // 
            this.wizGsc.Controls.Add(this.wpgWelcome);
            this.wizGsc.Controls.Add(this.wpgSiteInformation);
            this.wizGsc.Controls.Add(this.wpgPrimaryConnection);
            this.wizGsc.Controls.Add(this.wpgBackupConnection);
            this.wizGsc.Controls.Add(this.wpgLogging);
            this.wizGsc.Controls.Add(this.wpgFinish);
            this.wizGsc.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.wizGsc.Location = new Point(0, 0);
            this.wizGsc.MaximumSize = new Size(1024, 1000);
            this.wizGsc.MinimumSize = new Size(440, 348);
            this.wizGsc.Name = "wizGsc";
            this.wizGsc.Page = this.wpgWelcome;
            this.wizGsc.Pages.Add(this.wpgWelcome);
            this.wizGsc.Pages.Add(this.wpgSiteInformation);
            this.wizGsc.Pages.Add(this.wpgPrimaryConnection);
            this.wizGsc.Pages.Add(this.wpgBackupConnection);
            this.wizGsc.Pages.Add(this.wpgLogging);
            this.wizGsc.Pages.Add(this.wpgFinish);
            this.wizGsc.Size = new Size(584, 376);
            this.wizGsc.TabIndex = 0;
            // 
            // wpgWelcome
            // 
            this.wpgWelcome.Controls.Add(this.wicWelcome);
            this.wpgWelcome.Dock = DockStyle.Fill;
            this.wpgWelcome.IsFinishPage = false;
            this.wpgWelcome.Location = new Point(0, 0);
            this.wpgWelcome.Name = "wpgWelcome";
            this.wpgWelcome.Size = new Size(584, 328);
            this.wpgWelcome.TabIndex = 1;
            // 
            // wicWelcome
            // 
            this.wicWelcome.BackColor = Color.White;
            this.wicWelcome.Dock = DockStyle.Fill;
            this.wicWelcome.Image = Properties.Resources.GscWizard;
            this.wicWelcome.Location = new Point(0, 0);
            this.wicWelcome.Name = "wicWelcome";
            this.wicWelcome.PageText = "Use the GSC/VRC Wizard to manage GSC3000 and VRC2500 sites in AutoPilot.";
            this.wicWelcome.PageTitle = "Welcome to the GSC/VRC Wizard";
            this.wicWelcome.Size = new Size(584, 328);
            this.wicWelcome.TabIndex = 0;
            // 
            // wpgSiteInformation
            // 
            this.wpgSiteInformation.Controls.Add(this.tableLayoutPanel1);
            this.wpgSiteInformation.Controls.Add(this.header1);
            this.wpgSiteInformation.Dock = DockStyle.Fill;
            this.wpgSiteInformation.IsFinishPage = false;
            this.wpgSiteInformation.Location = new Point(0, 0);
            this.wpgSiteInformation.Name = "wpgSiteInformation";
            this.wpgSiteInformation.Size = new Size(584, 328);
            this.wpgSiteInformation.TabIndex = 2;
            this.wpgSiteInformation.ClosingFromNext += new EventHandler<PageClosingEventArgs>(this.wpgSiteInformation_ClosingFromNext);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.txtAuthCode, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtSiteName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtPrimaryPassword, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkPromptForPassword, 0, 3);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 64);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(16);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(584, 264);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // txtAuthCode
            // 
            this.txtAuthCode.Font = new Font("Courier New", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtAuthCode.Location = new Point(126, 73);
            this.txtAuthCode.MaxLength = 19;
            this.txtAuthCode.Name = "txtAuthCode";
            this.txtAuthCode.Size = new Size(162, 23);
            this.txtAuthCode.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(19, 76);
            this.label4.Margin = new Padding(3, 6, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(101, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Authorization code:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(19, 22);
            this.label1.Margin = new Padding(3, 6, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Site name:";
            // 
            // txtSiteName
            // 
            this.helpProvider1.SetHelpString(this.txtSiteName, "The site name describes this GSC/VRC site.");
            this.txtSiteName.Location = new Point(126, 19);
            this.txtSiteName.Name = "txtSiteName";
            this.helpProvider1.SetShowHelp(this.txtSiteName, true);
            this.txtSiteName.Size = new Size(161, 21);
            this.txtSiteName.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(19, 49);
            this.label8.Margin = new Padding(3, 6, 3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new Size(57, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Password:";
            // 
            // txtPrimaryPassword
            // 
            this.helpProvider1.SetHelpString(this.txtPrimaryPassword, "The password used to connect to this GSC/VRC site.");
            this.txtPrimaryPassword.Location = new Point(126, 46);
            this.txtPrimaryPassword.MaxLength = 8;
            this.txtPrimaryPassword.Name = "txtPrimaryPassword";
            this.helpProvider1.SetShowHelp(this.txtPrimaryPassword, true);
            this.txtPrimaryPassword.Size = new Size(161, 21);
            this.txtPrimaryPassword.TabIndex = 3;
            this.txtPrimaryPassword.UseSystemPasswordChar = true;
            // 
            // chkPromptForPassword
            // 
            this.chkPromptForPassword.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chkPromptForPassword, 2);
            this.helpProvider1.SetHelpString(this.chkPromptForPassword, "When checked, AutoPilot will prompt for the password before connecting to this site.");
            this.chkPromptForPassword.Location = new Point(19, 116);
            this.chkPromptForPassword.Margin = new Padding(3, 17, 3, 3);
            this.chkPromptForPassword.Name = "chkPromptForPassword";
            this.helpProvider1.SetShowHelp(this.chkPromptForPassword, true);
            this.chkPromptForPassword.Size = new Size(247, 17);
            this.chkPromptForPassword.TabIndex = 6;
            this.chkPromptForPassword.Text = "Always prompt for password when connecting";
            this.chkPromptForPassword.UseVisualStyleBackColor = true;
            // 
            // header1
            // 
            this.header1.BackColor = SystemColors.Control;
            this.header1.CausesValidation = false;
            this.header1.Description = "Enter a name for this site and the password you will use to connect to it.";
            this.header1.Dock = DockStyle.Top;
            this.header1.Image = Properties.Resources.GscWizardHeader;
            this.header1.Location = new Point(0, 0);
            this.header1.Name = "header1";
            this.header1.Size = new Size(584, 64);
            this.header1.TabIndex = 0;
            this.header1.Title = "Site Information";
            // 
            // wpgPrimaryConnection
            // 
            this.wpgPrimaryConnection.Controls.Add(this.flowLayoutPanel1);
            this.wpgPrimaryConnection.Controls.Add(this.header3);
            this.wpgPrimaryConnection.Dock = DockStyle.Fill;
            this.wpgPrimaryConnection.IsFinishPage = false;
            this.wpgPrimaryConnection.Location = new Point(0, 0);
            this.wpgPrimaryConnection.Name = "wpgPrimaryConnection";
            this.wpgPrimaryConnection.Size = new Size(584, 328);
            this.wpgPrimaryConnection.TabIndex = 7;
            this.wpgPrimaryConnection.ClosingFromNext += new EventHandler<PageClosingEventArgs>(this.wpgPrimaryConnection_ClosingFromNext);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.gscPrimary);
            this.flowLayoutPanel1.Controls.Add(this.chkKeepConnected);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(0, 64);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new Padding(16);
            this.flowLayoutPanel1.Size = new Size(584, 264);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // gscPrimary
            // 
            this.gscPrimary.AutoSize = true;
            this.gscPrimary.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.SetFlowBreak(this.gscPrimary, true);
            this.gscPrimary.Location = new Point(16, 16);
            this.gscPrimary.Margin = new Padding(0);
            this.gscPrimary.Name = "gscPrimary";
            this.gscPrimary.Size = new Size(386, 115);
            this.gscPrimary.TabIndex = 0;
            // 
            // chkKeepConnected
            // 
            this.chkKeepConnected.AutoSize = true;
            this.helpProvider1.SetHelpString(this.chkKeepConnected, "When checked, AutoPilot will automatically connect to this site at startup.");
            this.chkKeepConnected.Location = new Point(19, 140);
            this.chkKeepConnected.Margin = new Padding(3, 9, 3, 19);
            this.chkKeepConnected.Name = "chkKeepConnected";
            this.helpProvider1.SetShowHelp(this.chkKeepConnected, true);
            this.chkKeepConnected.Size = new Size(132, 17);
            this.chkKeepConnected.TabIndex = 20;
            this.chkKeepConnected.Text = "Connect automatically";
            this.chkKeepConnected.UseVisualStyleBackColor = true;
            // 
            // header3
            // 
            this.header3.BackColor = SystemColors.Control;
            this.header3.CausesValidation = false;
            this.header3.Description = "Select the settings you want to use for the primary connection.";
            this.header3.Dock = DockStyle.Top;
            this.header3.Image = Properties.Resources.GscWizardHeader;
            this.header3.Location = new Point(0, 0);
            this.header3.Name = "header3";
            this.header3.Size = new Size(584, 64);
            this.header3.TabIndex = 1;
            this.header3.Title = "Primary Connection";
            // 
            // wpgBackupConnection
            // 
            this.wpgBackupConnection.Controls.Add(this.flowLayoutPanel2);
            this.wpgBackupConnection.Controls.Add(this.header2);
            this.wpgBackupConnection.Dock = DockStyle.Fill;
            this.wpgBackupConnection.IsFinishPage = false;
            this.wpgBackupConnection.Location = new Point(0, 0);
            this.wpgBackupConnection.Name = "wpgBackupConnection";
            this.wpgBackupConnection.Size = new Size(584, 328);
            this.wpgBackupConnection.TabIndex = 3;
            this.wpgBackupConnection.ClosingFromNext += new EventHandler<PageClosingEventArgs>(this.wpgBackupConnection_ClosingFromNext);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.chkEnableBackup);
            this.flowLayoutPanel2.Controls.Add(this.chkConnectToBackupAutomatically);
            this.flowLayoutPanel2.Controls.Add(this.gscBackup);
            this.flowLayoutPanel2.Controls.Add(this.flowLayoutPanel3);
            this.flowLayoutPanel2.Dock = DockStyle.Fill;
            this.flowLayoutPanel2.Location = new Point(0, 64);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Padding = new Padding(16);
            this.flowLayoutPanel2.Size = new Size(584, 264);
            this.flowLayoutPanel2.TabIndex = 2;
            // 
            // chkEnableBackup
            // 
            this.chkEnableBackup.AutoSize = true;
            this.helpProvider1.SetHelpString(this.chkEnableBackup, "When checked, AutoPilot will automatically connect to the backup connection if the primary connection becomes unavailable.");
            this.chkEnableBackup.Location = new Point(19, 19);
            this.chkEnableBackup.Name = "chkEnableBackup";
            this.helpProvider1.SetShowHelp(this.chkEnableBackup, true);
            this.chkEnableBackup.Size = new Size(150, 17);
            this.chkEnableBackup.TabIndex = 17;
            this.chkEnableBackup.Text = "Enable backup connection";
            this.chkEnableBackup.UseVisualStyleBackColor = true;
            this.chkEnableBackup.CheckedChanged += new EventHandler(this.chkEnableBackup_CheckedChanged);
            // 
            // chkConnectToBackupAutomatically
            // 
            this.chkConnectToBackupAutomatically.AutoSize = true;
            this.chkConnectToBackupAutomatically.Checked = true;
            this.chkConnectToBackupAutomatically.CheckState = CheckState.Checked;
            this.flowLayoutPanel2.SetFlowBreak(this.chkConnectToBackupAutomatically, true);
            this.helpProvider1.SetHelpString(this.chkConnectToBackupAutomatically, "When checked, AutoPilot will automatically switch to the backup connection if the primary connection is unavailable.");
            this.chkConnectToBackupAutomatically.Location = new Point(181, 19);
            this.chkConnectToBackupAutomatically.Margin = new Padding(9, 3, 3, 3);
            this.chkConnectToBackupAutomatically.Name = "chkConnectToBackupAutomatically";
            this.helpProvider1.SetShowHelp(this.chkConnectToBackupAutomatically, true);
            this.chkConnectToBackupAutomatically.Size = new Size(182, 17);
            this.chkConnectToBackupAutomatically.TabIndex = 18;
            this.chkConnectToBackupAutomatically.Text = "Connect to backup automatically";
            this.chkConnectToBackupAutomatically.UseVisualStyleBackColor = true;
            // 
            // gscBackup
            // 
            this.gscBackup.AutoSize = true;
            this.gscBackup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.gscBackup.Enabled = false;
            this.gscBackup.Location = new Point(16, 39);
            this.gscBackup.Margin = new Padding(0);
            this.gscBackup.Name = "gscBackup";
            this.gscBackup.Size = new Size(386, 115);
            this.gscBackup.TabIndex = 19;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel3.Controls.Add(this.chkRetryPrimaryConnection);
            this.flowLayoutPanel3.Controls.Add(this.nudRetryPrimaryFrequency);
            this.flowLayoutPanel3.Controls.Add(this.label3);
            this.flowLayoutPanel3.Location = new Point(16, 160);
            this.flowLayoutPanel3.Margin = new Padding(0, 6, 0, 0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new Size(288, 27);
            this.flowLayoutPanel3.TabIndex = 23;
            // 
            // chkRetryPrimaryConnection
            // 
            this.chkRetryPrimaryConnection.AutoSize = true;
            this.chkRetryPrimaryConnection.Checked = true;
            this.chkRetryPrimaryConnection.CheckState = CheckState.Checked;
            this.helpProvider1.SetHelpString(this.chkRetryPrimaryConnection, "When checked, AutoPilot will periodically retry the primary connection. If the primary connection is not available, AutoPilot will restore the backup connection.");
            this.chkRetryPrimaryConnection.Location = new Point(3, 4);
            this.chkRetryPrimaryConnection.Margin = new Padding(3, 4, 3, 3);
            this.chkRetryPrimaryConnection.Name = "chkRetryPrimaryConnection";
            this.helpProvider1.SetShowHelp(this.chkRetryPrimaryConnection, true);
            this.chkRetryPrimaryConnection.Size = new Size(178, 17);
            this.chkRetryPrimaryConnection.TabIndex = 0;
            this.chkRetryPrimaryConnection.Text = "Retry primary connection every";
            this.chkRetryPrimaryConnection.UseVisualStyleBackColor = true;
            this.chkRetryPrimaryConnection.CheckedChanged += new EventHandler(this.chkRetryPrimaryConnection_CheckedChanged);
            // 
            // nudRetryPrimaryFrequency
            // 
            this.helpProvider1.SetHelpString(this.nudRetryPrimaryFrequency, "The rate at which AutoPilot will retry the primary connection.");
            this.nudRetryPrimaryFrequency.Location = new Point(187, 3);
            this.nudRetryPrimaryFrequency.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.nudRetryPrimaryFrequency.Name = "nudRetryPrimaryFrequency";
            this.helpProvider1.SetShowHelp(this.nudRetryPrimaryFrequency, true);
            this.nudRetryPrimaryFrequency.Size = new Size(48, 21);
            this.nudRetryPrimaryFrequency.TabIndex = 1;
            this.nudRetryPrimaryFrequency.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(241, 5);
            this.label3.Margin = new Padding(3, 5, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(44, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "minutes";
            // 
            // header2
            // 
            this.header2.BackColor = SystemColors.Control;
            this.header2.CausesValidation = false;
            this.header2.Description = "AutoPilot can optionally use a backup connection method if the primary connection is not available.";
            this.header2.Dock = DockStyle.Top;
            this.header2.Image = Properties.Resources.GscWizardHeader;
            this.header2.Location = new Point(0, 0);
            this.header2.Name = "header2";
            this.header2.Size = new Size(584, 64);
            this.header2.TabIndex = 1;
            this.header2.Title = "Backup Connection";
            // 
            // wpgLogging
            // 
            this.wpgLogging.Controls.Add(this.tableLayoutPanel2);
            this.wpgLogging.Controls.Add(this.header4);
            this.wpgLogging.Dock = DockStyle.Fill;
            this.wpgLogging.IsFinishPage = false;
            this.wpgLogging.Location = new Point(0, 0);
            this.wpgLogging.Name = "wpgLogging";
            this.wpgLogging.Size = new Size(584, 328);
            this.wpgLogging.TabIndex = 5;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tlpLoggingMethod, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.ctrlLogging, 0, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 64);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new Padding(16);
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new Size(584, 264);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // tlpLoggingMethod
            // 
            this.tlpLoggingMethod.AutoSize = true;
            this.tlpLoggingMethod.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpLoggingMethod.ColumnCount = 2;
            this.tlpLoggingMethod.ColumnStyles.Add(new ColumnStyle());
            this.tlpLoggingMethod.ColumnStyles.Add(new ColumnStyle());
            this.tlpLoggingMethod.Controls.Add(this.chkClearCaptures, 1, 1);
            this.tlpLoggingMethod.Controls.Add(this.label2, 0, 0);
            this.tlpLoggingMethod.Controls.Add(this.cboLoggingMethod, 1, 0);
            this.tlpLoggingMethod.Location = new Point(19, 180);
            this.tlpLoggingMethod.Margin = new Padding(3, 9, 3, 3);
            this.tlpLoggingMethod.Name = "tlpLoggingMethod";
            this.tlpLoggingMethod.RowCount = 2;
            this.tlpLoggingMethod.RowStyles.Add(new RowStyle());
            this.tlpLoggingMethod.RowStyles.Add(new RowStyle());
            this.tlpLoggingMethod.Size = new Size(371, 50);
            this.tlpLoggingMethod.TabIndex = 2;
            // 
            // chkClearCaptures
            // 
            this.chkClearCaptures.AutoSize = true;
            this.chkClearCaptures.Enabled = false;
            this.helpProvider1.SetHelpString(this.chkClearCaptures, "When checked, AutoPilot will clear the captures from the site after successfully downloading them.");
            this.chkClearCaptures.Location = new Point(96, 30);
            this.chkClearCaptures.Name = "chkClearCaptures";
            this.helpProvider1.SetShowHelp(this.chkClearCaptures, true);
            this.chkClearCaptures.Size = new Size(160, 17);
            this.chkClearCaptures.TabIndex = 5;
            this.chkClearCaptures.Text = "Clear captures after logging";
            this.chkClearCaptures.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 5);
            this.label2.Margin = new Padding(3, 5, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(87, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Logging method:";
            // 
            // cboLoggingMethod
            // 
            this.cboLoggingMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLoggingMethod.FormattingEnabled = true;
            this.helpProvider1.SetHelpString(this.cboLoggingMethod, "AutoPilot can either log by periodically taking readings, or by downloading the onboard captures from the site.");
            this.cboLoggingMethod.Items.AddRange(new object[] {
            "Take readings in AutoPilot",
            "Download captures"});
            this.cboLoggingMethod.Location = new Point(96, 3);
            this.cboLoggingMethod.Name = "cboLoggingMethod";
            this.helpProvider1.SetShowHelp(this.cboLoggingMethod, true);
            this.cboLoggingMethod.Size = new Size(272, 21);
            this.cboLoggingMethod.TabIndex = 1;
            this.cboLoggingMethod.SelectedIndexChanged += new EventHandler(this.cboLoggingMethod_SelectedIndexChanged);
            // 
            // ctrlLogging
            // 
            this.ctrlLogging.CheckBoxCaption = "Enable logging on this site";
            this.ctrlLogging.Dock = DockStyle.Top;
            this.ctrlLogging.Location = new Point(19, 19);
            this.ctrlLogging.Name = "ctrlLogging";
            this.ctrlLogging.Size = new Size(546, 149);
            this.ctrlLogging.TabIndex = 3;
            this.ctrlLogging.TimeZoneLabelCaption = "Time zone where this site is located:";
            this.ctrlLogging.LoggingEnabledChanged += new EventHandler(this.ctrlLogging_LoggingEnabledChanged);
            // 
            // header4
            // 
            this.header4.BackColor = SystemColors.Control;
            this.header4.CausesValidation = false;
            this.header4.Description = "If desired, enable this site for logging. Use the Next Log field to specify when AutoPilot will take the first log.";
            this.header4.Dock = DockStyle.Top;
            this.header4.Image = Properties.Resources.GscWizardHeader;
            this.header4.Location = new Point(0, 0);
            this.header4.Name = "header4";
            this.header4.Size = new Size(584, 64);
            this.header4.TabIndex = 2;
            this.header4.Title = "Logging";
            // 
            // wpgFinish
            // 
            this.wpgFinish.Controls.Add(this.wicFinish);
            this.wpgFinish.Dock = DockStyle.Fill;
            this.wpgFinish.IsFinishPage = true;
            this.wpgFinish.Location = new Point(0, 0);
            this.wpgFinish.Name = "wpgFinish";
            this.wpgFinish.Size = new Size(584, 328);
            this.wpgFinish.TabIndex = 6;
            this.wpgFinish.CloseFromNext += new EventHandler<PageEventArgs>(this.wpgFinish_CloseFromNext);
            // 
            // wicFinish
            // 
            this.wicFinish.BackColor = Color.White;
            this.wicFinish.Controls.Add(this.chkUpdateOtherData);
            this.wicFinish.Dock = DockStyle.Fill;
            this.wicFinish.Image = Properties.Resources.GscWizard;
            this.wicFinish.Location = new Point(0, 0);
            this.wicFinish.Name = "wicFinish";
            this.wicFinish.PageTitle = "You have completed the GSC/VRC Wizard";
            this.wicFinish.Size = new Size(584, 328);
            this.wicFinish.TabIndex = 1;
            // 
            // chkUpdateOtherData
            // 
            this.chkUpdateOtherData.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.chkUpdateOtherData.Checked = true;
            this.chkUpdateOtherData.CheckState = CheckState.Checked;
            this.helpProvider1.SetHelpString(this.chkUpdateOtherData, "When checked, AutoPilot will update all files and data associated with this site to use the new site name.");
            this.chkUpdateOtherData.Location = new Point(184, 120);
            this.chkUpdateOtherData.Name = "chkUpdateOtherData";
            this.helpProvider1.SetShowHelp(this.chkUpdateOtherData, true);
            this.chkUpdateOtherData.Size = new Size(387, 32);
            this.chkUpdateOtherData.TabIndex = 8;
            this.chkUpdateOtherData.Text = "Update logged data, reports, and custom views to use the new site name";
            this.chkUpdateOtherData.Visible = false;
            // 
            // GscWizard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(675, 476);
            this.Controls.Add(this.wizGsc);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GscWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "GSC/VRC Site Wizard";
            this.wizGsc.ResumeLayout(false);
            this.wpgWelcome.ResumeLayout(false);
            this.wpgSiteInformation.ResumeLayout(false);
            this.wpgSiteInformation.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.wpgPrimaryConnection.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.wpgBackupConnection.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetryPrimaryFrequency)).EndInit();
            this.wpgLogging.ResumeLayout(false);
            this.wpgLogging.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tlpLoggingMethod.ResumeLayout(false);
            this.tlpLoggingMethod.PerformLayout();
            this.wpgFinish.ResumeLayout(false);
            this.wicFinish.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
