/*
 * Edits connection settings for one of three methods: direct serial port, dial-up modem, or TCP,
 * chosen by index 0, 1 or 2 in the method combo box. That index drives everything. The selection
 * handler shows only the chosen method's fields, LoadSettings maps a ConnectionSettings onto the
 * controls, CreateSettings builds one back from them, and ValidateConnectionSettings checks the
 * fields that method needs. Call InitializePorts before LoadSettings, because a saved port or
 * modem can only be selected once its name is in the list. The auto-set check box decides whether
 * the timing controls are enabled and whether their values are used.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc;

namespace ValreVex.AutoPilot.Controls
{
    /// <summary>
    /// Displays and edits the settings used to connect to a site.
    /// </summary>
    public class GscConnectionSettings : UserControl
    {
		private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpMain;
        private ComboBox cboModem;
        private Label lblModem;
        private ComboBox cboComPort;
        private Label label11;
        private ComboBox cboConnectionMethod;
        private Label lblComPort;
        private Label lblHostname;
        private TextBox txtHostname;
        private CheckBox chkAutoSet;
        private TextBox txtPhoneNumber;
        private NumericUpDown nudPort;
        private Label lblPhoneNumber;
        private Label lblPort;
        private TableLayoutPanel chkTiming;
        private Label lblPrimaryResponseTime;
        private NumericUpDown nudResponseTime;
        private Label lblPrimaryResponseTimeUnits;
        private Label lblPrimarySendAttempts;
        private NumericUpDown nudSendAttempts;
        private Label lblInitString;
        private TextBox txtInitString;

        /// <summary>
        /// Initializes a new instance of the <see cref="GscConnectionSettings"/> class.
        /// </summary>
        public GscConnectionSettings()
        {
            // The handlers are wired here, so the index assignment below moves the selection from
            // -1 to 0 and fires the visibility handler. That handler hides the other methods'
            // fields, including the initialization-string row the designer leaves visible.
            InitializeComponent();

            // Set default connection method.
            cboConnectionMethod.SelectedIndex = 0;
        }

        /// <summary>
        /// Populates the COM port combo boxes with the list of available ports.
        /// </summary>
        public void InitializePorts()
        {
            // Each list is cleared before it is filled, so calling this again refreshes it instead
            // of appending duplicates; clearing also drops the current selection.
            string[] comPorts;
            
            // Get the port names.
            this.cboComPort.Items.Clear();
            comPorts = SerialPort.GetPortNames();
            cboComPort.Items.AddRange(comPorts);
            
            this.cboModem.Items.Clear();
            comPorts = ModemProcessor.GetModemNames();
            cboModem.Items.AddRange(comPorts);
        }

        /// <summary>
        /// Selects the first item whose text equals the value exactly, case included. If nothing
        /// matches, including for a null value or an empty list, the previous selection is left as
        /// it was.
        /// </summary>
        private static void SetComboBox(ComboBox control, string value)
        {
            for (int i = 0; i < control.Items.Count; i++)
            {
                if (control.Items[i].ToString() == value)
                {
                    control.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Populates the control with the specified <paramref name="settings"/>.
        /// </summary>
        /// <param name="settings">The connection settings to display.</param>
        public void LoadSettings(ConnectionSettings settings)
        {
            // Configure Primary connection settings
            switch (settings.Method)
            {
                // Each case loads only its own method's fields, and the other methods' fields keep
                // what they held. A Method outside these three cases leaves the method selection
                // unchanged.
                case ConnectionMethod.Direct:
                    cboConnectionMethod.SelectedIndex = 0;
                    SetComboBox(cboComPort, settings.Comport);
                    break;
                case ConnectionMethod.Dialup:
                    cboConnectionMethod.SelectedIndex = 1;
                    SetComboBox(cboModem, settings.ModemName);
                    txtPhoneNumber.Text = settings.PhoneNumber;
                    txtInitString.Text = settings.InitializationString;
                    break;
                case ConnectionMethod.Tcp:
                    cboConnectionMethod.SelectedIndex = 2;
                    txtHostname.Text = settings.HostName;
                    // NumericUpDown throws for a value outside its range, which is 1 to 65535
                    // here.
                    nudPort.Value = settings.Port;
                    break;
            }
            
            this.chkAutoSet.Checked = settings.AutoSetResponseTime;
            // With auto-set on, the timing boxes keep their current values. Assigning 100 to 10000
            // ms and 1 to 10 attempts is required here, or the assignment throws.
            if (!settings.AutoSetResponseTime)
            {
                nudResponseTime.Value = settings.MaxResponseTime;
                nudSendAttempts.Value = settings.MaxPacketAttempts;
            }
        }

        /// <summary>
        /// Creates new connection settings using the values contained
        /// in the various controls.
        /// </summary>
        /// <param name="password">The password used to connect.</param>
        public ConnectionSettings CreateSettings(string password)
        {
            // If no method is selected, no case runs and the settings keep this default.
            var settings = default(ConnectionSettings);
            
            // Configure Primary connection
            switch (cboConnectionMethod.SelectedIndex)
            {
                case 0: // Direct
                    // For a drop-down list, Text is the selected item's text, or empty when
                    // nothing is selected, which ValidateConnectionSettings reports.
                    settings = new ConnectionSettings(password, cboComPort.Text);
                    break;
                case 1: // Dialup
                    settings = new ConnectionSettings(password, cboModem.Text, txtInitString.Text, txtPhoneNumber.Text);
                    break;
                case 2: // Tcp
                    // The decimal is truncated to int; the control's 1 to 65535 range always fits.
                    settings = new ConnectionSettings(password, txtHostname.Text, (int) nudPort.Value);
                    break;
            }

            // Timing values are copied only when auto-set is off, so with it on the boxes' values
            // are ignored.
            if (this.chkAutoSet.Checked)
            {
                settings.AutoSetResponseTime = true;
            }
            else
            {
                settings.AutoSetResponseTime = false;
                settings.MaxResponseTime = (int) nudResponseTime.Value;
                settings.MaxPacketAttempts = (int) nudSendAttempts.Value;
            }

            return settings;
        }

        /// <summary>
        /// This function validates the connection settings.
        /// </summary>
        /// <returns>NULL if the connection settings could be validated; otherwise an error message describing the failure.</returns>
        public string ValidateConnectionSettings()
        {
            // Null means valid. Within each method, only the first failing check is reported, and
            // an index of -1 matches no case and also returns null.
            string err = null;
            
            switch (this.cboConnectionMethod.SelectedIndex)
            {
            case 0: // Direct
                if (this.cboComPort.SelectedIndex < 0)
                {
                    err = "Please select a COM port.";
                }
                break;
            case 1: // Dialup
                if (this.cboModem.SelectedIndex < 0)
                {
                    err = "Please select a modem.";
                }
                else if (string.IsNullOrEmpty(this.txtPhoneNumber.Text))
                {
                    err = "Please enter a phone number.";
                }
                break;
            case 2: // Tcp
                if (string.IsNullOrEmpty(this.txtHostname.Text))
                {
                    err = "Please enter the IP address or hostname.";
                }
                break;
            }

            return err;
        }

        #region Event Handlers

        /// <summary>
        /// SuspendLayout and ResumeLayout let the table lay out once after all the toggles. Each
        /// pair compares against one index, so exactly one method's fields are visible, or none for
        /// -1.
        /// </summary>
        private void cboPrimaryMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.tlpMain.SuspendLayout();

            this.lblComPort.Visible = (cboConnectionMethod.SelectedIndex == 0);
            this.cboComPort.Visible = (cboConnectionMethod.SelectedIndex == 0);
            
            this.lblModem.Visible = (cboConnectionMethod.SelectedIndex == 1);
            this.cboModem.Visible = (cboConnectionMethod.SelectedIndex == 1);

            this.lblPhoneNumber.Visible = (cboConnectionMethod.SelectedIndex == 1);
            this.txtPhoneNumber.Visible = (cboConnectionMethod.SelectedIndex == 1);

            this.lblInitString.Visible = (cboConnectionMethod.SelectedIndex == 1);
            this.txtInitString.Visible = (cboConnectionMethod.SelectedIndex == 1);

            this.lblHostname.Visible = (cboConnectionMethod.SelectedIndex == 2);
            this.txtHostname.Visible = (cboConnectionMethod.SelectedIndex == 2);

            this.lblPort.Visible = (cboConnectionMethod.SelectedIndex == 2);
            this.nudPort.Visible = (cboConnectionMethod.SelectedIndex == 2);

            this.tlpMain.ResumeLayout();
        }

		private void chkAutoSet_CheckedChanged(object sender, EventArgs e)
		{
			// The designer starts the box checked with the panel disabled, which matches this
			// rule.
			this.chkTiming.Enabled = !chkAutoSet.Checked;
		}

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.cboModem = new System.Windows.Forms.ComboBox();
            this.lblModem = new System.Windows.Forms.Label();
            this.cboComPort = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cboConnectionMethod = new System.Windows.Forms.ComboBox();
            this.lblComPort = new System.Windows.Forms.Label();
            this.lblHostname = new System.Windows.Forms.Label();
            this.txtHostname = new System.Windows.Forms.TextBox();
            this.chkAutoSet = new System.Windows.Forms.CheckBox();
            this.txtPhoneNumber = new System.Windows.Forms.TextBox();
            this.nudPort = new System.Windows.Forms.NumericUpDown();
            this.lblPhoneNumber = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.chkTiming = new System.Windows.Forms.TableLayoutPanel();
            this.lblPrimaryResponseTime = new System.Windows.Forms.Label();
            this.nudResponseTime = new System.Windows.Forms.NumericUpDown();
            this.lblPrimaryResponseTimeUnits = new System.Windows.Forms.Label();
            this.lblPrimarySendAttempts = new System.Windows.Forms.Label();
            this.nudSendAttempts = new System.Windows.Forms.NumericUpDown();
            this.lblInitString = new System.Windows.Forms.Label();
            this.txtInitString = new System.Windows.Forms.TextBox();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            this.chkTiming.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudResponseTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSendAttempts)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 4;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.cboModem, 1, 2);
            this.tlpMain.Controls.Add(this.lblModem, 0, 2);
            this.tlpMain.Controls.Add(this.cboComPort, 1, 1);
            this.tlpMain.Controls.Add(this.label11, 0, 0);
            this.tlpMain.Controls.Add(this.cboConnectionMethod, 1, 0);
            this.tlpMain.Controls.Add(this.lblComPort, 0, 1);
            this.tlpMain.Controls.Add(this.lblHostname, 0, 4);
            this.tlpMain.Controls.Add(this.txtHostname, 1, 4);
            this.tlpMain.Controls.Add(this.chkAutoSet, 0, 5);
            this.tlpMain.Controls.Add(this.txtPhoneNumber, 3, 2);
            this.tlpMain.Controls.Add(this.nudPort, 3, 4);
            this.tlpMain.Controls.Add(this.lblPhoneNumber, 2, 2);
            this.tlpMain.Controls.Add(this.lblPort, 2, 4);
            this.tlpMain.Controls.Add(this.chkTiming, 0, 6);
            this.tlpMain.Controls.Add(this.lblInitString, 0, 3);
            this.tlpMain.Controls.Add(this.txtInitString, 1, 3);
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 7;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(540, 193);
            this.tlpMain.TabIndex = 0;
            // 
            // cboModem
            // 
            this.cboModem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboModem.FormattingEnabled = true;
            this.cboModem.Location = new System.Drawing.Point(123, 57);
            this.cboModem.Name = "cboModem";
            this.cboModem.Size = new System.Drawing.Size(161, 21);
            this.cboModem.TabIndex = 5;
            this.cboModem.Visible = false;
            // 
            // lblModem
            // 
            this.lblModem.AutoSize = true;
            this.lblModem.Location = new System.Drawing.Point(3, 60);
            this.lblModem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblModem.Name = "lblModem";
            this.lblModem.Size = new System.Drawing.Size(45, 13);
            this.lblModem.TabIndex = 4;
            this.lblModem.Text = "Modem:";
            this.lblModem.Visible = false;
            // 
            // cboComPort
            // 
            this.cboComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboComPort.FormattingEnabled = true;
            this.cboComPort.Location = new System.Drawing.Point(123, 30);
            this.cboComPort.Name = "cboComPort";
            this.cboComPort.Size = new System.Drawing.Size(161, 21);
            this.cboComPort.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 6);
            this.label11.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(78, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Connect using:";
            // 
            // cboConnectionMethod
            // 
            this.cboConnectionMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConnectionMethod.FormattingEnabled = true;
            this.cboConnectionMethod.Items.AddRange(new object[] {
            "Direct",
            "Dialup",
            "TCP/IP"});
            this.cboConnectionMethod.Location = new System.Drawing.Point(123, 3);
            this.cboConnectionMethod.Name = "cboConnectionMethod";
            this.cboConnectionMethod.Size = new System.Drawing.Size(161, 21);
            this.cboConnectionMethod.TabIndex = 1;
            this.cboConnectionMethod.SelectedIndexChanged += new System.EventHandler(this.cboPrimaryMethod_SelectedIndexChanged);
            // 
            // lblComPort
            // 
            this.lblComPort.AutoSize = true;
            this.lblComPort.Location = new System.Drawing.Point(3, 33);
            this.lblComPort.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblComPort.Name = "lblComPort";
            this.lblComPort.Size = new System.Drawing.Size(55, 13);
            this.lblComPort.TabIndex = 2;
            this.lblComPort.Text = "COM port:";
            // 
            // lblHostname
            // 
            this.lblHostname.AutoSize = true;
            this.lblHostname.Location = new System.Drawing.Point(3, 113);
            this.lblHostname.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblHostname.Name = "lblHostname";
            this.lblHostname.Size = new System.Drawing.Size(76, 13);
            this.lblHostname.TabIndex = 10;
            this.lblHostname.Text = "IP/Host name:";
            this.lblHostname.Visible = false;
            // 
            // txtHostname
            // 
            this.txtHostname.Location = new System.Drawing.Point(123, 110);
            this.txtHostname.Name = "txtHostname";
            this.txtHostname.Size = new System.Drawing.Size(161, 20);
            this.txtHostname.TabIndex = 11;
            this.txtHostname.Visible = false;
            // 
            // chkAutoSet
            // 
            this.chkAutoSet.AutoSize = true;
            this.chkAutoSet.Checked = true;
            this.chkAutoSet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tlpMain.SetColumnSpan(this.chkAutoSet, 2);
            this.chkAutoSet.Location = new System.Drawing.Point(3, 144);
            this.chkAutoSet.Margin = new System.Windows.Forms.Padding(3, 11, 3, 3);
            this.chkAutoSet.Name = "chkAutoSet";
            this.chkAutoSet.Size = new System.Drawing.Size(166, 17);
            this.chkAutoSet.TabIndex = 14;
            this.chkAutoSet.Text = "Automatically set site timeouts";
            this.chkAutoSet.UseVisualStyleBackColor = true;
            this.chkAutoSet.CheckedChanged += new System.EventHandler(this.chkAutoSet_CheckedChanged);
            // 
            // txtPhoneNumber
            // 
            this.txtPhoneNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPhoneNumber.Location = new System.Drawing.Point(383, 57);
            this.txtPhoneNumber.Name = "txtPhoneNumber";
            this.txtPhoneNumber.Size = new System.Drawing.Size(154, 20);
            this.txtPhoneNumber.TabIndex = 7;
            this.txtPhoneNumber.Visible = false;
            // 
            // nudPort
            // 
            this.nudPort.Location = new System.Drawing.Point(383, 110);
            this.nudPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(64, 20);
            this.nudPort.TabIndex = 13;
            this.nudPort.Value = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.nudPort.Visible = false;
            // 
            // lblPhoneNumber
            // 
            this.lblPhoneNumber.AutoSize = true;
            this.lblPhoneNumber.Location = new System.Drawing.Point(298, 60);
            this.lblPhoneNumber.Margin = new System.Windows.Forms.Padding(11, 6, 3, 0);
            this.lblPhoneNumber.Name = "lblPhoneNumber";
            this.lblPhoneNumber.Size = new System.Drawing.Size(79, 13);
            this.lblPhoneNumber.TabIndex = 6;
            this.lblPhoneNumber.Text = "Phone number:";
            this.lblPhoneNumber.Visible = false;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(298, 113);
            this.lblPort.Margin = new System.Windows.Forms.Padding(11, 6, 3, 0);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 13);
            this.lblPort.TabIndex = 12;
            this.lblPort.Text = "Port:";
            this.lblPort.Visible = false;
            // 
            // chkTiming
            // 
            this.chkTiming.AutoSize = true;
            this.chkTiming.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkTiming.ColumnCount = 5;
            this.tlpMain.SetColumnSpan(this.chkTiming, 4);
            this.chkTiming.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.chkTiming.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.chkTiming.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.chkTiming.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.chkTiming.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.chkTiming.Controls.Add(this.lblPrimaryResponseTime, 0, 0);
            this.chkTiming.Controls.Add(this.nudResponseTime, 1, 0);
            this.chkTiming.Controls.Add(this.lblPrimaryResponseTimeUnits, 2, 0);
            this.chkTiming.Controls.Add(this.lblPrimarySendAttempts, 3, 0);
            this.chkTiming.Controls.Add(this.nudSendAttempts, 4, 0);
            this.chkTiming.Enabled = false;
            this.chkTiming.Location = new System.Drawing.Point(0, 164);
            this.chkTiming.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.chkTiming.Name = "chkTiming";
            this.chkTiming.RowCount = 1;
            this.chkTiming.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.chkTiming.Size = new System.Drawing.Size(374, 26);
            this.chkTiming.TabIndex = 15;
            // 
            // lblPrimaryResponseTime
            // 
            this.lblPrimaryResponseTime.AutoSize = true;
            this.lblPrimaryResponseTime.Location = new System.Drawing.Point(3, 6);
            this.lblPrimaryResponseTime.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblPrimaryResponseTime.Name = "lblPrimaryResponseTime";
            this.lblPrimaryResponseTime.Size = new System.Drawing.Size(98, 13);
            this.lblPrimaryResponseTime.TabIndex = 0;
            this.lblPrimaryResponseTime.Text = "Max response time:";
            // 
            // nudResponseTime
            // 
            this.nudResponseTime.Location = new System.Drawing.Point(107, 3);
            this.nudResponseTime.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudResponseTime.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudResponseTime.Name = "nudResponseTime";
            this.nudResponseTime.Size = new System.Drawing.Size(58, 20);
            this.nudResponseTime.TabIndex = 1;
            this.nudResponseTime.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            // 
            // lblPrimaryResponseTimeUnits
            // 
            this.lblPrimaryResponseTimeUnits.AutoSize = true;
            this.lblPrimaryResponseTimeUnits.Location = new System.Drawing.Point(168, 6);
            this.lblPrimaryResponseTimeUnits.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.lblPrimaryResponseTimeUnits.Name = "lblPrimaryResponseTimeUnits";
            this.lblPrimaryResponseTimeUnits.Size = new System.Drawing.Size(26, 13);
            this.lblPrimaryResponseTimeUnits.TabIndex = 2;
            this.lblPrimaryResponseTimeUnits.Text = "(ms)";
            // 
            // lblPrimarySendAttempts
            // 
            this.lblPrimarySendAttempts.AutoSize = true;
            this.lblPrimarySendAttempts.Location = new System.Drawing.Point(208, 6);
            this.lblPrimarySendAttempts.Margin = new System.Windows.Forms.Padding(11, 6, 3, 0);
            this.lblPrimarySendAttempts.Name = "lblPrimarySendAttempts";
            this.lblPrimarySendAttempts.Size = new System.Drawing.Size(99, 13);
            this.lblPrimarySendAttempts.TabIndex = 3;
            this.lblPrimarySendAttempts.Text = "Max send attempts:";
            // 
            // nudSendAttempts
            // 
            this.nudSendAttempts.Location = new System.Drawing.Point(313, 3);
            this.nudSendAttempts.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudSendAttempts.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSendAttempts.Name = "nudSendAttempts";
            this.nudSendAttempts.Size = new System.Drawing.Size(58, 20);
            this.nudSendAttempts.TabIndex = 4;
            this.nudSendAttempts.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblInitString
            // 
            this.lblInitString.AutoSize = true;
            this.lblInitString.Location = new System.Drawing.Point(3, 86);
            this.lblInitString.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblInitString.Name = "lblInitString";
            this.lblInitString.Size = new System.Drawing.Size(92, 13);
            this.lblInitString.TabIndex = 8;
            this.lblInitString.Text = "Initialization string:";
            // 
            // txtInitString
            // 
            this.tlpMain.SetColumnSpan(this.txtInitString, 3);
            this.txtInitString.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInitString.Location = new System.Drawing.Point(123, 84);
            this.txtInitString.Name = "txtInitString";
            this.txtInitString.Size = new System.Drawing.Size(414, 20);
            this.txtInitString.TabIndex = 9;
            // 
            // GscConnectionSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tlpMain);
            this.Name = "GscConnectionSettings";
            this.Size = new System.Drawing.Size(540, 193);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            this.chkTiming.ResumeLayout(false);
            this.chkTiming.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudResponseTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSendAttempts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
