/*
 * A WinForms panel for choosing how to reach an Arc-16 unit: web interface, raw TCP, serial port
 * or modem. Picking a method in the first combo shows only the fields that method needs.
 * LoadSettings copies a ConnectionSettings object into the fields, ValidateConnectionSettings
 * checks them, and CreateSettings builds a new object from them. Call InitializePorts before
 * LoadSettings, because the serial and modem choices can only be selected from lists it has
 * already filled.
 */
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Arc16;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Controls
{
	/// <summary>
	/// User control aggregator for Arc-16 connection settings
	/// </summary>
	public class Arc16ConnectionSettings : UserControl
	{
		#region Private data members

		// Private members --------------------

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// tlpMain has auto-sized rows, so a row whose controls are all hidden takes up no height.
		/// </summary>
		private TableLayoutPanel tlpMain;
		private ComboBox cboModem;
		private Label lblModem;
		private ComboBox cboComPort;
		private Label label11;
		private ComboBox cboConnectionMethod;
		private Label lblComPort;
		private Label lblHostname;
		private TextBox txtHostname;
		private TextBox txtPhoneNumber;
		private NumericUpDown nudPort;
		private Label lblPhoneNumber;
		private Label lblPort;
		private Label lblInitString;
		private TextBox txtInitString;

		#endregion

		#region Constructor

		// Construction ----------------------------------------

		/// <summary>
		/// Public Constructor.  Builds the controls and selects the first connection method.
		/// </summary>
		public Arc16ConnectionSettings()
		{
			// This call is required by the Windows Form Designer.
			this.InitializeComponent();

			// Initialize built-in values
			this.cboConnectionMethod.SelectedIndex = 0;

		}

		#endregion

		#region Interface

		// Interface -------------------------------------------

		/// <summary>
		/// Get a list of serial port and modem names on the system.
		/// </summary>
		public void InitializePorts()
		{
			// Populate the list of com ports
			this.cboComPort.Items.Clear();
			// Filling the list clears any earlier selection, so a COM port chosen before this call
			// is lost until LoadSettings or the user picks one again.
			this.cboComPort.Items.AddRange(SerialPort.GetPortNames());
			// Populate the list of modems
			this.cboModem.Items.Clear();
			this.cboModem.Items.AddRange(ModemProcessor.GetModemNames());
		}

		/// <summary>
		/// Set the combo to the specified string.
		/// </summary>
		private static void SetComboBox(ComboBox control, string value)
		{
			// The first item whose text equals value is selected. If nothing matches, or value is
			// null, the current selection is left as it is, and ValidateConnectionSettings will
			// then report that nothing is selected.
			for (int i = 0; i < control.Items.Count; i++)
			{
				if (control.Items[i].ToString() == value)
				{
					control.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Load the form with settings from a connection settings
		/// object.
		/// </summary>
		/// <param name="settings">the settings to load</param>
		public void LoadSettings(ConnectionSettings settings)
		{
			// A ConnectionType other than these four changes no field. Each case sets the method
			// combo first, which raises the visibility handler, and only then fills that method's
			// fields.
			switch(settings.ConnectionType)
			{
				case ConnectionMethod.WebInterface:
					this.cboConnectionMethod .SelectedIndex = 0;
					this.txtHostname.Text = settings.HostName;
					// NumericUpDown throws ArgumentOutOfRangeException for values outside its
					// range of 1 to 65535, so a stored port of 0 fails here.
					this.nudPort.Value = settings.Port;
					break;
				case ConnectionMethod.RawTcp:
					this.cboConnectionMethod .SelectedIndex = 1;
					this.txtHostname.Text = settings.HostName;
					this.nudPort.Value = settings.Port;
					break;
				case ConnectionMethod.Serial:
					this.cboConnectionMethod .SelectedIndex = 2;
					// This only selects the port if it is in the list from InitializePorts. For
					// example, COM5 is not found when only COM1 and COM3 are present.
					Arc16ConnectionSettings.SetComboBox(this.cboComPort, settings.Comport);
					break;
				case ConnectionMethod.Modem:
					this.cboConnectionMethod.SelectedIndex = 3;
					Arc16ConnectionSettings.SetComboBox(this.cboModem, settings.ModemName);
					this.txtInitString.Text = settings.InitializationString;
					this.txtPhoneNumber.Text = settings.PhoneNumber;
					break;
			}
		}

		/// <summary>
		/// Returns a connection settings object based on the user selections.
		/// </summary>
		/// <returns>a connection settings</returns>
		public ConnectionSettings CreateSettings(string password)
		{
			// Initialize primary settings
			ConnectionSettings settings = null;

			// Initialize the primary settings
			switch(this.cboConnectionMethod.SelectedIndex)
			{
				// Connect via LAN (directly)
				case 0:
					// The port is always in range here: the control keeps it between 1 and 65535,
					// and the cast to int drops nothing because the control shows no decimal
					// places.
					settings = new ConnectionSettings(password, ConnectionMethod.WebInterface,
						this.txtHostname.Text, (int)this.nudPort.Value);
					break;
				// Connect via Internet
				case 1:
					settings = new ConnectionSettings(password, ConnectionMethod.RawTcp, 
						this.txtHostname.Text, (int)this.nudPort.Value);
					break;
				// Connect via Comport
				case 2:
					// Both combos are drop-down lists, so Text is the selected item or an empty
					// string when nothing is selected.
					settings = new ConnectionSettings(password, this.cboComPort.Text);
					break;
				// Connect via Modem
				case 3:
					// The initialization string is passed exactly as typed, even when it is empty.
					settings = new ConnectionSettings(password, this.cboModem.Text, 
						this.txtInitString.Text, this.txtPhoneNumber.Text);
					break;
			}

			// Return the settings
			return settings;
		}

		/// <summary>
		/// Validates a set of connection settings.
		/// </summary>
		/// <returns>null if valid, error message if invalid.</returns>
		public string ValidateConnectionSettings()
		{
			// Null means the fields are valid. If no connection method is selected (index -1), no
			// case runs and null is returned.
			string msg = null;
			switch(this.cboConnectionMethod.SelectedIndex)
			{
				// Connect via LAN (directly) or Internet
				case 0:
				case 1:
					// Only an empty hostname is rejected. The port needs no check because the
					// control limits its value.
					if(string.IsNullOrEmpty(this.txtHostname.Text))
					{
						msg = "Please enter the IP address or hostname.";
					}
					break;
				// Connect via Comport
				case 2:
					if(this.cboComPort.SelectedIndex < 0)
					{
						msg = "Please select a COM port.";
					}
					break;
				// Connect via Modem
				case 3:
					// The modem is checked before the phone number, so a form with neither filled
					// reports only the missing modem.
					if(this.cboModem.SelectedIndex < 0)
					{
						msg = "Please select a modem.";
					}
					else if (string.IsNullOrEmpty(this.txtPhoneNumber.Text))
					{
						msg = "Please enter a phone number.";
					}
					break;

			}
			return msg;
		}

		#endregion

		#region Events

		private void cboPrimaryMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The cast assumes ConnectionMethod values match the combo order that LoadSettings
			// uses: WebInterface 0, RawTcp 1, Serial 2, Modem 3. Reordering the combo items or the enum
			// breaks field visibility.
			ConnectionMethod method = (ConnectionMethod)this.cboConnectionMethod.SelectedIndex;

			// Suspend layout
			this.tlpMain.SuspendLayout();

			// Basic connections
			this.lblComPort.Visible = (method == ConnectionMethod.Serial);
			// Each group is shown only for its own method, so changing the method hides every
			// field of the previous one. The constructor's SelectedIndex = 0 runs this handler and
			// hides the COM port and initialization string rows, which the designer leaves
			// visible.
			this.cboComPort.Visible = (method == ConnectionMethod.Serial);

			this.lblModem.Visible = (method == ConnectionMethod.Modem);
			this.cboModem.Visible = (method == ConnectionMethod.Modem);
			
			// Modem initialization
			this.lblPhoneNumber.Visible = (method == ConnectionMethod.Modem);
			this.txtPhoneNumber.Visible = (method == ConnectionMethod.Modem);
			this.lblInitString.Visible = (method == ConnectionMethod.Modem);
			this.txtInitString.Visible = (method == ConnectionMethod.Modem);

			// LAN or Internet
			this.lblHostname.Visible = (method == ConnectionMethod.WebInterface ||
				method == ConnectionMethod.RawTcp);
			this.txtHostname.Visible = (method == ConnectionMethod.WebInterface ||
				method == ConnectionMethod.RawTcp);
			this.lblPort.Visible = (method == ConnectionMethod.WebInterface ||
				method == ConnectionMethod.RawTcp);
			this.nudPort.Visible = (method == ConnectionMethod.WebInterface ||
				method == ConnectionMethod.RawTcp);

			// Resume layout
			this.tlpMain.ResumeLayout();
		}

		#endregion

		#region Designer

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed.</param>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose. Child controls are
			// released by base.Dispose.
			if( disposing )
			{
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The port control accepts 1 to 65535 and starts at 4095. txtInitString spans three
		/// columns. The phone number and port fields sit in columns 2 and 3 of the modem and host
		/// rows.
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
			this.txtPhoneNumber = new System.Windows.Forms.TextBox();
			this.nudPort = new System.Windows.Forms.NumericUpDown();
			this.lblPhoneNumber = new System.Windows.Forms.Label();
			this.lblPort = new System.Windows.Forms.Label();
			this.lblInitString = new System.Windows.Forms.Label();
			this.txtInitString = new System.Windows.Forms.TextBox();
			this.tlpMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
			this.SuspendLayout();
			// 
			// tlpPrimaryConnection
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
			this.tlpMain.Controls.Add(this.txtPhoneNumber, 3, 2);
			this.tlpMain.Controls.Add(this.nudPort, 3, 4);
			this.tlpMain.Controls.Add(this.lblPhoneNumber, 2, 2);
			this.tlpMain.Controls.Add(this.lblPort, 2, 4);
			this.tlpMain.Controls.Add(this.lblInitString, 0, 3);
			this.tlpMain.Controls.Add(this.txtInitString, 1, 3);
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
			this.tlpMain.Name = "tlpPrimaryConnection";
			this.tlpMain.RowCount = 5;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMain.Size = new System.Drawing.Size(510, 133);
			this.tlpMain.TabIndex = 4;
			// 
			// cboPrimaryModem
			// 
			this.cboModem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboModem.FormattingEnabled = true;
			this.cboModem.Location = new System.Drawing.Point(123, 57);
			this.cboModem.Name = "cboPrimaryModem";
			this.cboModem.Size = new System.Drawing.Size(161, 21);
			this.cboModem.TabIndex = 5;
			this.cboModem.Visible = false;
			// 
			// lblPrimaryModem
			// 
			this.lblModem.AutoSize = true;
			this.lblModem.Location = new System.Drawing.Point(3, 60);
			this.lblModem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.lblModem.Name = "lblPrimaryModem";
			this.lblModem.Size = new System.Drawing.Size(45, 13);
			this.lblModem.TabIndex = 4;
			this.lblModem.Text = "Modem:";
			this.lblModem.Visible = false;
			// 
			// cboPrimaryComPort
			// 
			this.cboComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboComPort.FormattingEnabled = true;
			this.cboComPort.Location = new System.Drawing.Point(123, 30);
			this.cboComPort.Name = "cboPrimaryComPort";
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
			// cboPrimaryMethod
			// 
			this.cboConnectionMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboConnectionMethod.FormattingEnabled = true;
			this.cboConnectionMethod.Items.AddRange(new object[] {
            "Web Interface",
            "TCP/IP (Other)",
            "Direct",
            "Modem"});
			this.cboConnectionMethod.Location = new System.Drawing.Point(123, 3);
			this.cboConnectionMethod.Name = "cboPrimaryMethod";
			this.cboConnectionMethod.Size = new System.Drawing.Size(161, 21);
			this.cboConnectionMethod.TabIndex = 1;
			this.cboConnectionMethod.SelectedIndexChanged += new System.EventHandler(this.cboPrimaryMethod_SelectedIndexChanged);
			// 
			// lblPrimaryComPort
			// 
			this.lblComPort.AutoSize = true;
			this.lblComPort.Location = new System.Drawing.Point(3, 33);
			this.lblComPort.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.lblComPort.Name = "lblPrimaryComPort";
			this.lblComPort.Size = new System.Drawing.Size(55, 13);
			this.lblComPort.TabIndex = 2;
			this.lblComPort.Text = "COM port:";
			// 
			// lblPrimaryHostName
			// 
			this.lblHostname.AutoSize = true;
			this.lblHostname.Location = new System.Drawing.Point(3, 113);
			this.lblHostname.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.lblHostname.Name = "lblPrimaryHostName";
			this.lblHostname.Size = new System.Drawing.Size(76, 13);
			this.lblHostname.TabIndex = 10;
			this.lblHostname.Text = "IP/Host name:";
			this.lblHostname.Visible = false;
			// 
			// txtPrimaryHostname
			// 
			this.txtHostname.Location = new System.Drawing.Point(123, 110);
			this.txtHostname.Name = "txtPrimaryHostname";
			this.txtHostname.Size = new System.Drawing.Size(161, 20);
			this.txtHostname.TabIndex = 11;
			this.txtHostname.Visible = false;
			// 
			// txtPrimaryPhoneNumber
			// 
			this.txtPhoneNumber.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtPhoneNumber.Location = new System.Drawing.Point(383, 57);
			this.txtPhoneNumber.Name = "txtPrimaryPhoneNumber";
			this.txtPhoneNumber.Size = new System.Drawing.Size(124, 20);
			this.txtPhoneNumber.TabIndex = 7;
			this.txtPhoneNumber.Visible = false;
			// 
			// nudPrimaryPort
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
			this.nudPort.Name = "nudPrimaryPort";
			this.nudPort.Size = new System.Drawing.Size(64, 20);
			this.nudPort.TabIndex = 13;
			this.nudPort.Value = new decimal(new int[] {
			4095,
			0,
			0,
			0});
			this.nudPort.Visible = false;
			// 
			// lblPrimaryPhoneNumber
			// 
			this.lblPhoneNumber.AutoSize = true;
			this.lblPhoneNumber.Location = new System.Drawing.Point(298, 60);
			this.lblPhoneNumber.Margin = new System.Windows.Forms.Padding(11, 6, 3, 0);
			this.lblPhoneNumber.Name = "lblPrimaryPhoneNumber";
			this.lblPhoneNumber.Size = new System.Drawing.Size(79, 13);
			this.lblPhoneNumber.TabIndex = 6;
			this.lblPhoneNumber.Text = "Phone number:";
			this.lblPhoneNumber.Visible = false;
			// 
			// lblPrimaryPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Location = new System.Drawing.Point(298, 113);
			this.lblPort.Margin = new System.Windows.Forms.Padding(11, 6, 3, 0);
			this.lblPort.Name = "lblPrimaryPort";
			this.lblPort.Size = new System.Drawing.Size(29, 13);
			this.lblPort.TabIndex = 12;
			this.lblPort.Text = "Port:";
			this.lblPort.Visible = false;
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
			this.txtInitString.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.SetColumnSpan(this.txtInitString, 3);
			this.txtInitString.Location = new System.Drawing.Point(123, 84);
			this.txtInitString.Name = "txtInitString";
			this.txtInitString.Size = new System.Drawing.Size(384, 20);
			this.txtInitString.TabIndex = 9;
			// 
			// Arc16ConnectionSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tlpMain);
			this.Name = "Arc16ConnectionSettings";
			this.Size = new System.Drawing.Size(510, 133);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
