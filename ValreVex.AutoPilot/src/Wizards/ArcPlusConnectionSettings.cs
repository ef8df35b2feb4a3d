using System;
using System.IO.Ports;
using System.Windows.Forms;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Wizards
{
    /// <summary>
    /// The connection of an ARC Plus site as the network wizard edits it: TCP/IP (host, port,
    /// encryption), modem (modem, phone number, initialization string, dialing pause), RS-232
    /// (port, speed) or Arcadia (host, port), with the user name and password when
    /// ShowCredentials is set.
    /// </summary>
    public class ArcPlusConnectionSettings : UserControl
    {
        private static readonly string[] s_methods = { "TCP/IP", "Modem", "RS-232", "Arcadia" };
        private static readonly int[] s_speeds = { 9600, 19200, 38400, 57600, 115200 };

        private readonly TableLayoutPanel tlpMain = new TableLayoutPanel();
        private readonly ComboBox cboConnectionMethod = new ComboBox();
        private readonly TextBox txtHostName = new TextBox();
        private readonly NumericUpDown nudPort = new NumericUpDown();
        private readonly CheckBox chkEncrypted = new CheckBox();
        private readonly ComboBox cboModem = new ComboBox();
        private readonly TextBox txtPhoneNumber = new TextBox();
        private readonly TextBox txtInitString = new TextBox();
        private readonly NumericUpDown nudDialingPause = new NumericUpDown();
        private readonly ComboBox cboComPort = new ComboBox();
        private readonly ComboBox cboPortSpeed = new ComboBox();
        private readonly TextBox txtUserName = new TextBox();
        private readonly TextBox txtPassword = new TextBox();
        private readonly Label lblUserName = new Label();
        private readonly Label lblPassword = new Label();
        private readonly Control[][] m_rows;

        private bool m_showCredentials = true;
        private string m_encryptedPassword;

        public ArcPlusConnectionSettings()
        {
            tlpMain.AutoSize = true;
            tlpMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpMain.ColumnCount = 2;

            cboConnectionMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            cboConnectionMethod.Items.AddRange(s_methods);
            cboConnectionMethod.SelectedIndexChanged += delegate { ShowMethodControls(); };
            nudPort.Maximum = 65535;
            nudPort.Value = 2000;
            chkEncrypted.Text = "Encrypted";
            chkEncrypted.AutoSize = true;
            cboModem.DropDownStyle = ComboBoxStyle.DropDownList;
            nudDialingPause.Maximum = 60;
            cboComPort.DropDownStyle = ComboBoxStyle.DropDownList;
            cboPortSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (int speed in s_speeds)
            {
                cboPortSpeed.Items.Add(speed.ToString());
            }
            cboPortSpeed.SelectedItem = "57600";
            txtPassword.UseSystemPasswordChar = true;
            lblUserName.Text = "User name:";
            lblPassword.Text = "Password:";

            m_rows = new Control[][]
            {
                new Control[] { NewLabel("Connect by:"), cboConnectionMethod },
                new Control[] { NewLabel("Host name:"), txtHostName },
                new Control[] { NewLabel("Port:"), nudPort },
                new Control[] { new Label(), chkEncrypted },
                new Control[] { NewLabel("Modem:"), cboModem },
                new Control[] { NewLabel("Phone number:"), txtPhoneNumber },
                new Control[] { NewLabel("Init string:"), txtInitString },
                new Control[] { NewLabel("Dialing pause (s):"), nudDialingPause },
                new Control[] { NewLabel("COM port:"), cboComPort },
                new Control[] { NewLabel("Speed:"), cboPortSpeed },
                new Control[] { lblUserName, txtUserName },
                new Control[] { lblPassword, txtPassword },
            };
            tlpMain.RowCount = m_rows.Length;
            for (int i = 0; i < m_rows.Length; i++)
            {
                m_rows[i][0].AutoSize = true;
                m_rows[i][1].Width = 140;
                tlpMain.Controls.Add(m_rows[i][0], 0, i);
                tlpMain.Controls.Add(m_rows[i][1], 1, i);
            }
            Controls.Add(tlpMain);

            cboConnectionMethod.SelectedIndex = 0;
        }

        private static Label NewLabel(string text)
        {
            return new Label { Text = text };
        }

        /// <summary>
        /// Whether the user name and password are asked here (the wizard's first page asks them
        /// itself and hands them over with LoadCredentials).
        /// </summary>
        public bool ShowCredentials
        {
            get { return m_showCredentials; }
            set
            {
                m_showCredentials = value;
                ShowMethodControls();
            }
        }

        private ConnectionMethod Method
        {
            get { return (ConnectionMethod)Math.Max(0, cboConnectionMethod.SelectedIndex); }
        }

        private void ShowMethodControls()
        {
            if (m_rows == null)
            {
                return;
            }
            ConnectionMethod method = Method;
            bool ip = method == ConnectionMethod.Tcp || method == ConnectionMethod.Arcadia;
            bool[] visible =
            {
                true, ip, ip, method == ConnectionMethod.Tcp,
                method == ConnectionMethod.Modem, method == ConnectionMethod.Modem, method == ConnectionMethod.Modem, method == ConnectionMethod.Modem,
                method == ConnectionMethod.Rs232, method == ConnectionMethod.Rs232,
                m_showCredentials, m_showCredentials
            };
            for (int i = 0; i < m_rows.Length; i++)
            {
                m_rows[i][0].Visible = visible[i];
                m_rows[i][1].Visible = visible[i];
            }
        }

        /// <summary>
        /// Fills the serial port and modem lists from this computer.
        /// </summary>
        public void InitializePorts()
        {
            string port = cboComPort.Text;
            string modem = cboModem.Text;
            cboComPort.Items.Clear();
            cboComPort.Items.AddRange(SerialPort.GetPortNames());
            cboModem.Items.Clear();
            cboModem.Items.AddRange(ModemProcessor.GetModemNames());
            SetComboBox(cboComPort, port);
            SetComboBox(cboModem, modem);
        }

        private static void SetComboBox(ComboBox control, string value)
        {
            for (int i = 0; i < control.Items.Count; i++)
            {
                if (control.Items[i].ToString() == value)
                {
                    control.SelectedIndex = i;
                    break;
                }
            }
        }

        public void LoadCredentials(string userName, string password)
        {
            txtUserName.Text = userName;
            txtPassword.Text = password;
        }

        public void LoadSettings(ConnectionSettings settings)
        {
            if (settings == null)
            {
                return;
            }
            cboConnectionMethod.SelectedIndex = (int)settings.ConnectionMethod;
            txtHostName.Text = settings.HostName;
            nudPort.Value = Math.Max(nudPort.Minimum, Math.Min(nudPort.Maximum, settings.Port));
            chkEncrypted.Checked = settings.Encrypted;
            if (!cboModem.Items.Contains(settings.ModemName ?? ""))
            {
                cboModem.Items.Add(settings.ModemName ?? "");
            }
            SetComboBox(cboModem, settings.ModemName ?? "");
            txtPhoneNumber.Text = settings.PhoneNumber;
            txtInitString.Text = settings.ModemInitializationString;
            nudDialingPause.Value = Math.Max(nudDialingPause.Minimum, Math.Min(nudDialingPause.Maximum, settings.DialingPause));
            if (!cboComPort.Items.Contains(settings.Rs232PortName ?? ""))
            {
                cboComPort.Items.Add(settings.Rs232PortName ?? "");
            }
            SetComboBox(cboComPort, settings.Rs232PortName ?? "");
            SetComboBox(cboPortSpeed, settings.Rs232PortSpeed.ToString());
            txtUserName.Text = settings.UserName;
            txtPassword.Text = "";
            m_encryptedPassword = settings.EncryptedPassword;
        }

        /// <summary>
        /// Says what is missing for the chosen method; true when nothing is.
        /// </summary>
        public bool ValidateConnectionSettings()
        {
            string message = null;
            switch (Method)
            {
                case ConnectionMethod.Tcp:
                case ConnectionMethod.Arcadia:
                    if (txtHostName.Text.Trim().Length == 0)
                    {
                        message = "Enter the host name or IP address of the site.";
                    }
                    break;
                case ConnectionMethod.Modem:
                    if (cboModem.Text.Length == 0)
                    {
                        message = "Select the modem to dial with.";
                    }
                    else if (txtPhoneNumber.Text.Trim().Length == 0)
                    {
                        message = "Enter the phone number of the site.";
                    }
                    break;
                case ConnectionMethod.Rs232:
                    if (cboComPort.Text.Length == 0)
                    {
                        message = "Select the serial port the site is connected to.";
                    }
                    break;
            }
            if (message != null)
            {
                MessageBox.Show(this, message, "Connection Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public ConnectionSettings CreateConnectionSettings()
        {
            var settings = new ConnectionSettings();
            settings.ConnectionMethod = Method;
            settings.HostName = txtHostName.Text.Trim();
            settings.Port = (int)nudPort.Value;
            settings.Encrypted = chkEncrypted.Checked;
            settings.ModemName = cboModem.Text;
            settings.PhoneNumber = txtPhoneNumber.Text.Trim();
            settings.ModemInitializationString = txtInitString.Text;
            settings.DialingPause = (int)nudDialingPause.Value;
            settings.Rs232PortName = cboComPort.Text;
            settings.Rs232PortSpeed = int.Parse(cboPortSpeed.Text.Length > 0 ? cboPortSpeed.Text : "57600");
            settings.UserName = txtUserName.Text;
            if (txtPassword.Text.Length > 0 || string.IsNullOrEmpty(m_encryptedPassword))
            {
                settings.SetPassword(txtPassword.Text);
            }
            else
            {
                settings.EncryptedPassword = m_encryptedPassword;
            }
            return settings;
        }
    }
}
