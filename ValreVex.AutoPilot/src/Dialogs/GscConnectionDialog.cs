/*
 * A modal Windows Forms dialog collects a password, a connection method and that method's fields,
 * then turns them into a ConnectionSettings. The parameterless constructor fills the port and
 * modem lists. The settings constructor then loads an existing connection into the controls.
 * Changing the method combo toggles which rows are visible. OK keeps the dialog open until
 * ValidateSettings passes. CreateConnectionSettings reads whatever the controls hold when it is
 * called, so it reflects checked input only after the dialog has closed with OK.
 */
using System;
using System.Windows.Forms;

using ValreVex.RemoteControls.Gsc;

using ValreVex.Core.IO;

namespace ValreVex.AutoPilot.Dialogs
{
	/// <summary>
	/// Connection dialog. The method combo index is 0 = Direct, 1 = Dialup, 2 = TCP/IP. That
	/// mapping is repeated in the constructors, ValidateSettings, CreateConnectionSettings and the
	/// visibility handler, so all of them must change together.
	/// </summary>
	internal class GscConnectionDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Written only by the settings constructor and read only by CreateConnectionSettings. No
		/// control shows or edits these three values.
		/// </summary>
		private bool m_autoSetTimeouts;
		private int m_maxResponseTime;
		private int m_maxAttempts;

		/// <summary>
		/// InitializeComponent never assigns this field, so it stays null and the check in Dispose
		/// skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cboConnectionMethod;
		private System.Windows.Forms.Label lblComPort;
		private System.Windows.Forms.Label lblModem;
		private System.Windows.Forms.Label lblPhoneNumber;
		private System.Windows.Forms.Label lblHostname;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.ComboBox cboComPort;
		private System.Windows.Forms.ComboBox cboModem;
		private System.Windows.Forms.TextBox txtPhoneNumber;
		private System.Windows.Forms.TextBox txtHostname;
		private System.Windows.Forms.NumericUpDown nudPort;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblInitString;
		private System.Windows.Forms.TextBox txtInitString;

		/// <summary>
		/// Initializes a new instance of the <see cref="GscConnectionDialog"/> class.
		/// </summary>
		public GscConnectionDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// The list is read once at construction and not refreshed while the dialog is open. A
			// port that appears later is missing until the dialog is created again.
			this.cboComPort.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            // Both lists are filled here, before the settings constructor body runs, because that
            // body looks up saved names in them.
            this.cboModem.Items.AddRange(ModemProcessor.GetModemNames());
            // Setting the index raises SelectedIndexChanged, which hides the modem and TCP rows.
            // Without it the initialization string row, visible by default, would show under
            // Direct.
            this.cboConnectionMethod.SelectedIndex = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GscConnectionDialog"/> class.
		/// </summary>
		/// <param name="settings">The settings.</param>
		public GscConnectionDialog(ConnectionSettings settings) : this()
		{
			// A method outside the three cases keeps the Direct selection from the parameterless
			// constructor and loads no per-method fields. The timeout values below are still
			// copied.
			switch (settings.Method)
			{
				case ConnectionMethod.Direct:
					// The index is already 0 from the parameterless constructor, so no
					// SelectedIndexChanged is raised and the Direct rows stay as they are.
					this.cboConnectionMethod.SelectedIndex = 0;
					// A saved port or modem missing from the current list leaves no selection, so
					// validation makes the operator pick one.
					if (this.cboComPort.Items.Contains(settings.Comport))
						this.cboComPort.SelectedIndex = this.cboComPort.Items.IndexOf(settings.Comport);
					break;
				case ConnectionMethod.Dialup:
					// Going from 0 to 1 raises SelectedIndexChanged, which shows the modem, phone
					// number and initialization string rows.
					this.cboConnectionMethod.SelectedIndex = 1;
					if (this.cboModem.Items.Contains(settings.ModemName))
						this.cboModem.SelectedIndex = this.cboModem.Items.IndexOf(settings.ModemName);
					// Setting a TextBox's Text to null shows as empty, so a missing phone number
					// is caught by ValidateSettings rather than here.
					this.txtPhoneNumber.Text = settings.PhoneNumber;
					this.txtInitString.Text = settings.InitializationString;
					break;
				case ConnectionMethod.Tcp:
					this.cboConnectionMethod.SelectedIndex = 2;
					this.txtHostname.Text = settings.HostName;
					// NumericUpDown throws if the saved port is outside 1 to 65535.
					this.nudPort.Value = settings.Port;
					break;
			}

			// These timeout values have no controls here. They are only carried through so an
			// edited connection keeps them; the parameterless constructor leaves them false and 0.
			this.m_autoSetTimeouts = settings.AutoSetResponseTime;
			this.m_maxAttempts = settings.MaxPacketAttempts;
			this.m_maxResponseTime = settings.MaxResponseTime;
		}

		/// <summary>
		/// Validates the settings.
		/// </summary>
		/// <returns></returns>
		private bool ValidateSettings()
		{
			var valid = false;
			// The message stays empty only on the path that sets valid, so it is never shown
			// empty.
			var message = "";

			// Checks run in order and only the first failure is reported. Fields of hidden methods
			// are never checked, and whitespace-only text passes.
			if (string.IsNullOrEmpty(this.txtPassword.Text))
				message = "Please enter your password.";
			else if (this.cboConnectionMethod.SelectedIndex == 0 && this.cboComPort.SelectedIndex < 0)
				message = "Please select a COM port.";
			else if (this.cboConnectionMethod.SelectedIndex == 1 && this.cboModem.SelectedIndex < 0)
				message = "Please select a modem.";
			else if (this.cboConnectionMethod.SelectedIndex == 1 && string.IsNullOrEmpty(this.txtPhoneNumber.Text))
				message = "Please enter the phone number.";
			else if (this.cboConnectionMethod.SelectedIndex == 2 && string.IsNullOrEmpty(this.txtHostname.Text))
				message = "Please enter the IP address or hostname.";
			else
				valid = true;

			// Passing the form as owner keeps the warning in front of the dialog, and the dialog
			// title is reused as the caption.
			if (!valid)
				MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			
			return valid;
		}

		/// <summary>
		/// Creates the connection settings.
		/// </summary>
		/// <returns>An instance of <see cref="ConnectionSettings"/>.</returns>
		public ConnectionSettings CreateConnectionSettings()
		{
			// The settings object is built from scratch, so only the chosen method's fields are
			// copied. For example, an edited TCP connection saved as Direct loses its host name
			// and port, even though the hidden controls still hold them.
			var settings = new ConnectionSettings();
			// The password box allows at most 8 characters.
			settings.SetPassword(this.txtPassword.Text);
			// When the parameterless constructor was used, these three values are false, 0 and 0.
			settings.AutoSetResponseTime = this.m_autoSetTimeouts;
			settings.MaxPacketAttempts = this.m_maxAttempts;
			settings.MaxResponseTime = this.m_maxResponseTime;

			// An index of -1 matches no case and leaves Method and all per-method fields at their
			// ConnectionSettings defaults.
			switch (this.cboConnectionMethod.SelectedIndex)
			{
				case 0:
					settings.Method = ConnectionMethod.Direct;
					// For a DropDownList, Text is the selected item, or empty when nothing is
					// selected. ValidateSettings rejects the empty case before OK sets the dialog
					// result.
					settings.Comport = this.cboComPort.Text;
					break;
				case 1:
					settings.Method = ConnectionMethod.Dialup;
					settings.ModemName = this.cboModem.Text;
					settings.PhoneNumber = this.txtPhoneNumber.Text;
					settings.InitializationString = this.txtInitString.Text;
					break;
				case 2:
					settings.Method = ConnectionMethod.Tcp;
					settings.HostName = this.txtHostname.Text;
					// The control limits Value to 1 to 65535 from InitializeComponent, so the int
					// cast cannot overflow.
					settings.Port = (int)this.nudPort.Value;
					break;
			}
			return settings;
		}

		/// <summary>
		/// Handles the Click event of the btnOK control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The OK button has no DialogResult of its own, so an invalid entry keeps the dialog
			// open. Enter goes through here as well, because this is the AcceptButton.
			if (this.ValidateSettings())
				this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the cboConnectionMethod control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void cboConnectionMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Batches the visibility changes into one layout pass; the auto-sized panel collapses
			// the hidden rows.
			this.tableLayoutPanel1.SuspendLayout();

			//Com Port controls
			this.lblComPort.Visible = this.cboConnectionMethod.SelectedIndex == 0;
			this.cboComPort.Visible = this.cboConnectionMethod.SelectedIndex == 0;

			//Modem controls
			this.lblModem.Visible = this.cboConnectionMethod.SelectedIndex == 1;
			// The initialization string row is visible by default in InitializeComponent, unlike
			// the other modem rows, so only this handler hides it.
			this.cboModem.Visible = this.cboConnectionMethod.SelectedIndex == 1;
			this.lblPhoneNumber.Visible = this.cboConnectionMethod.SelectedIndex == 1;
			this.txtPhoneNumber.Visible = this.cboConnectionMethod.SelectedIndex == 1;
			this.lblInitString.Visible = this.cboConnectionMethod.SelectedIndex == 1;
			this.txtInitString.Visible = this.cboConnectionMethod.SelectedIndex == 1;

			//TCP/IP controls
			this.lblHostname.Visible = this.cboConnectionMethod.SelectedIndex == 2;
			this.txtHostname.Visible = this.cboConnectionMethod.SelectedIndex == 2;
			this.lblPort.Visible = this.cboConnectionMethod.SelectedIndex == 2;
			this.nudPort.Visible = this.cboConnectionMethod.SelectedIndex == 2;

			// The parameterless ResumeLayout performs the pending layout at once, so the
			// auto-sized panel and form grow or shrink to fit the rows now visible.
			this.tableLayoutPanel1.ResumeLayout();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Child controls are released by base.Dispose through the Controls collection, so only
			// the components container is handled here.
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GscConnectionDialog));
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			label2 = new System.Windows.Forms.Label();
			txtPassword = new System.Windows.Forms.TextBox();
			label3 = new System.Windows.Forms.Label();
			cboConnectionMethod = new System.Windows.Forms.ComboBox();
			lblComPort = new System.Windows.Forms.Label();
			lblModem = new System.Windows.Forms.Label();
			lblPhoneNumber = new System.Windows.Forms.Label();
			lblHostname = new System.Windows.Forms.Label();
			lblPort = new System.Windows.Forms.Label();
			cboComPort = new System.Windows.Forms.ComboBox();
			cboModem = new System.Windows.Forms.ComboBox();
			txtPhoneNumber = new System.Windows.Forms.TextBox();
			txtHostname = new System.Windows.Forms.TextBox();
			nudPort = new System.Windows.Forms.NumericUpDown();
			tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			btnOK = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			lblInitString = new System.Windows.Forms.Label();
			txtInitString = new System.Windows.Forms.TextBox();
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)nudPort).BeginInit();
			tableLayoutPanel2.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.Controls.Add(label2, 0, 0);
			tableLayoutPanel1.Controls.Add(txtPassword, 1, 0);
			tableLayoutPanel1.Controls.Add(label3, 0, 1);
			tableLayoutPanel1.Controls.Add(cboConnectionMethod, 1, 1);
			tableLayoutPanel1.Controls.Add(lblComPort, 0, 2);
			tableLayoutPanel1.Controls.Add(lblModem, 0, 3);
			tableLayoutPanel1.Controls.Add(lblPhoneNumber, 0, 5);
			tableLayoutPanel1.Controls.Add(lblHostname, 0, 6);
			tableLayoutPanel1.Controls.Add(lblPort, 0, 7);
			tableLayoutPanel1.Controls.Add(cboComPort, 1, 2);
			tableLayoutPanel1.Controls.Add(cboModem, 1, 3);
			tableLayoutPanel1.Controls.Add(txtPhoneNumber, 1, 5);
			tableLayoutPanel1.Controls.Add(txtHostname, 1, 6);
			tableLayoutPanel1.Controls.Add(nudPort, 1, 7);
			tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 8);
			tableLayoutPanel1.Controls.Add(lblInitString, 0, 4);
			tableLayoutPanel1.Controls.Add(txtInitString, 1, 4);
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
			tableLayoutPanel1.RowCount = 9;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.Size = new System.Drawing.Size(307, 264);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(9, 12);
			label2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(56, 13);
			label2.TabIndex = 0;
			label2.Text = "Password:";
			// 
			// txtPassword
			// 
			txtPassword.Location = new System.Drawing.Point(129, 9);
			txtPassword.MaxLength = 8;
			txtPassword.Name = "txtPassword";
			txtPassword.Size = new System.Drawing.Size(169, 20);
			txtPassword.TabIndex = 1;
			txtPassword.UseSystemPasswordChar = true;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(9, 38);
			label3.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(78, 13);
			label3.TabIndex = 2;
			label3.Text = "Connect using:";
			// 
			// cboConnectionMethod
			// 
			cboConnectionMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboConnectionMethod.FormattingEnabled = true;
			cboConnectionMethod.Items.AddRange(new object[] { "Direct", "Dialup", "TCP/IP" });
			cboConnectionMethod.Location = new System.Drawing.Point(129, 35);
			cboConnectionMethod.Name = "cboConnectionMethod";
			cboConnectionMethod.Size = new System.Drawing.Size(169, 21);
			cboConnectionMethod.TabIndex = 3;
			cboConnectionMethod.SelectedIndexChanged += new System.EventHandler(cboConnectionMethod_SelectedIndexChanged);
			// 
			// lblComPort
			// 
			lblComPort.AutoSize = true;
			lblComPort.Location = new System.Drawing.Point(9, 65);
			lblComPort.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			lblComPort.Name = "lblComPort";
			lblComPort.Size = new System.Drawing.Size(55, 13);
			lblComPort.TabIndex = 4;
			lblComPort.Text = "COM port:";
			// 
			// lblModem
			// 
			lblModem.AutoSize = true;
			lblModem.Location = new System.Drawing.Point(9, 92);
			lblModem.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			lblModem.Name = "lblModem";
			lblModem.Size = new System.Drawing.Size(45, 13);
			lblModem.TabIndex = 6;
			lblModem.Text = "Modem:";
			lblModem.Visible = false;
			// 
			// lblPhoneNumber
			// 
			lblPhoneNumber.AutoSize = true;
			lblPhoneNumber.Location = new System.Drawing.Point(9, 145);
			lblPhoneNumber.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			lblPhoneNumber.Name = "lblPhoneNumber";
			lblPhoneNumber.Size = new System.Drawing.Size(79, 13);
			lblPhoneNumber.TabIndex = 10;
			lblPhoneNumber.Text = "Phone number:";
			lblPhoneNumber.Visible = false;
			// 
			// lblHostname
			// 
			lblHostname.AutoSize = true;
			lblHostname.Location = new System.Drawing.Point(9, 171);
			lblHostname.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			lblHostname.Name = "lblHostname";
			lblHostname.Size = new System.Drawing.Size(76, 13);
			lblHostname.TabIndex = 12;
			lblHostname.Text = "IP/Host name:";
			lblHostname.Visible = false;
			// 
			// lblPort
			// 
			lblPort.AutoSize = true;
			lblPort.Location = new System.Drawing.Point(9, 197);
			lblPort.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			lblPort.Name = "lblPort";
			lblPort.Size = new System.Drawing.Size(29, 13);
			lblPort.TabIndex = 14;
			lblPort.Text = "Port:";
			lblPort.Visible = false;
			// 
			// cboComPort
			// 
			cboComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboComPort.FormattingEnabled = true;
			cboComPort.Location = new System.Drawing.Point(129, 62);
			cboComPort.Name = "cboComPort";
			cboComPort.Size = new System.Drawing.Size(169, 21);
			cboComPort.TabIndex = 5;
			// 
			// cboModem
			// 
			cboModem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboModem.FormattingEnabled = true;
			cboModem.Location = new System.Drawing.Point(129, 89);
			cboModem.Name = "cboModem";
			cboModem.Size = new System.Drawing.Size(169, 21);
			cboModem.TabIndex = 7;
			cboModem.Visible = false;
			// 
			// txtPhoneNumber
			// 
			txtPhoneNumber.Location = new System.Drawing.Point(129, 142);
			txtPhoneNumber.Name = "txtPhoneNumber";
			txtPhoneNumber.Size = new System.Drawing.Size(169, 20);
			txtPhoneNumber.TabIndex = 11;
			txtPhoneNumber.Visible = false;
			// 
			// txtHostname
			// 
			txtHostname.Location = new System.Drawing.Point(129, 168);
			txtHostname.Name = "txtHostname";
			txtHostname.Size = new System.Drawing.Size(169, 20);
			txtHostname.TabIndex = 13;
			txtHostname.Visible = false;
			// 
			// nudPort
			// 
			nudPort.Location = new System.Drawing.Point(129, 194);
			nudPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			nudPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			nudPort.Name = "nudPort";
			nudPort.Size = new System.Drawing.Size(169, 20);
			nudPort.TabIndex = 15;
			nudPort.Value = new decimal(new int[] { 4095, 0, 0, 0 });
			nudPort.Visible = false;
			// 
			// tableLayoutPanel2
			// 
			tableLayoutPanel2.AutoSize = true;
			tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			tableLayoutPanel2.ColumnCount = 2;
			tableLayoutPanel1.SetColumnSpan(tableLayoutPanel2, 2);
			tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel2.Controls.Add(btnOK, 0, 0);
			tableLayoutPanel2.Controls.Add(btnCancel, 1, 0);
			tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel2.Location = new System.Drawing.Point(9, 226);
			tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
			tableLayoutPanel2.Name = "tableLayoutPanel2";
			tableLayoutPanel2.RowCount = 1;
			tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel2.Size = new System.Drawing.Size(289, 29);
			tableLayoutPanel2.TabIndex = 16;
			// 
			// btnOK
			// 
			btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnOK.Location = new System.Drawing.Point(66, 3);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(75, 23);
			btnOK.TabIndex = 0;
			btnOK.Text = "&OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new System.EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(147, 3);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 1;
			btnCancel.Text = "&Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// lblInitString
			// 
			lblInitString.AutoSize = true;
			lblInitString.Location = new System.Drawing.Point(9, 118);
			lblInitString.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
			lblInitString.Name = "lblInitString";
			lblInitString.Size = new System.Drawing.Size(92, 13);
			lblInitString.TabIndex = 8;
			lblInitString.Text = "Initialization string:";
			// 
			// txtInitString
			// 
			txtInitString.Location = new System.Drawing.Point(129, 116);
			txtInitString.Name = "txtInitString";
			txtInitString.Size = new System.Drawing.Size(169, 20);
			txtInitString.TabIndex = 9;
			// 
			// GscConnectionDialog
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(344, 285);
			Controls.Add(tableLayoutPanel1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "GscConnectionDialog";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Connect";
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)nudPort).EndInit();
			tableLayoutPanel2.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
