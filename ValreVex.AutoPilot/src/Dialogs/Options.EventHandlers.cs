using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Properties;
using ValreVex.Core.UI.Audio;
using ValreVex.Core.Encryption;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Framework.Smtp;

namespace ValreVex.AutoPilot.Dialogs
{
	/// <summary>
	/// Options form for system wide settings.
	/// </summary>
	internal partial class Options : Form
	{
		#region Events

		#region General

		/// <summary>
		/// Click event for the button to start playing the alarm sound wav file.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPlayAlarmSound_Click(object sender, EventArgs e)
		{
			// ensure the file exists
			if (File.Exists(txtAlarmSound.Text))
			{
				// play the alarm sound
				m_sound.Play(txtAlarmSound.Text);
			}
			else
			{
				// pop up a message box for them letting them know the file appears to not exist
				MessageBox.Show(this, "Unable to find the Alarm Sound file.", "Alarm Sound", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>Event raised when the Loop Sound check box is checked or unchecked.</summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void chkLoopSound_CheckedChanged(object sender, EventArgs e)
		{
			this.ApplyAlarmLogic();
		}

		#endregion // General

		#region Alarm Logging

		/// <summary>Event raised when the Log After Last Critical alarm check box is checked or unchecked.</summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void chkLogAfterCritical_CheckedChanged(object sender, EventArgs e)
		{
			// The delay applies to either alarm level, so it stays enabled while either check box
			// is checked.
			this.numLogAlarmDelay.Enabled = this.chkLogAfterCritical.Checked || this.chkLogAfterWarningAlarm.Checked;
		}

		private void chkEnableSql_CheckedChanged(object sender, System.EventArgs e)
		{
			tlpSql.Enabled = chkEnableSql.Checked;
		}

		/// <summary>
		/// The list is rebuilt on every drop-down so it reflects the server and credentials
		/// currently entered; with no server the list is left empty and nothing is queried.
		/// </summary>
		private void cboSqlDatabase_DropDown(object sender, System.EventArgs e)
		{
			// remove any existing items
			cboSqlDatabase.Items.Clear();

			// don't query if there's no server
			if (!string.IsNullOrEmpty(txtSqlServer.Text))
			{
                // decrypt the password if necessary
                string password = (txtSqlPassword.Text.Equals(DummyPassword, StringComparison.CurrentCulture)) ? (PasswordEncryptor.DecryptPassword(Settings.Default.SqlServerEncryptedPassword)) : (txtSqlPassword.Text);

                // The query runs on the UI thread and blocks it, so the wait cursor is the only
                // sign of progress until it returns.
                Cursor = Cursors.WaitCursor;
				
				// get a list of the databases
				string errorMessage;
				// When the password box still shows the DummyPassword placeholder, the stored
				// encrypted password is decrypted and used instead, so an unchanged password keeps
				// working without being redisplayed.
				IList<string> results = SqlDatabase.GetDatabaseNames(txtSqlServer.Text,
						optSqlTrustedConnection.Checked, txtSqlUserName.Text, password,
						out errorMessage);

				Cursor = Cursors.Default;

				// if the error message was populated then tell the user, otherwise populate the combo box
				if (!string.IsNullOrEmpty(errorMessage))
				{
					MessageBox.Show(this, errorMessage, "SQL Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					// Results are only used when no error message came back.
					foreach (string database in results)
					{
						cboSqlDatabase.Items.Add(database);
					}
				}
			}
		}

		private void btnNewSqlDatabase_Click(object sender, EventArgs e)
		{
			// they must enter a name for the database
			if (string.IsNullOrEmpty(cboSqlDatabase.Text))
			{
				MessageBox.Show(this, "Please enter a name for the AutoPilot logging database.", "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
                // decrypt the password if necessary
                string password = (txtSqlPassword.Text.Equals(DummyPassword, StringComparison.CurrentCulture)) ? (PasswordEncryptor.DecryptPassword(Settings.Default.SqlServerEncryptedPassword)) : (txtSqlPassword.Text);

                // attempt to create the database
				Cursor = Cursors.WaitCursor;

				string errorMessage;
				// The name comes from the combo box text, so it may be typed rather than picked
				// from the queried list.
				if (SqlDatabase.CreateDatabase(cboSqlDatabase.Text, txtSqlServer.Text,
						optSqlTrustedConnection.Checked, txtSqlUserName.Text, password, out errorMessage))
				{
					// The cursor is restored before the message box in both branches so the wait
					// cursor is not shown while the user reads the result.
					Cursor = Cursors.Default;

					MessageBox.Show(this, "Database created successfully.", "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					Cursor = Cursors.Default;

					MessageBox.Show(this, errorMessage, "Create Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Reads the Specify Account option rather than the sender, so the result is the same
		/// whichever radio button raised the event.
		/// </summary>
		private void optSqlTrustedConnection_CheckedChanged(object sender, System.EventArgs e)
		{
			// determine whether or not the specify account radio button is checked
			bool specifyAccountChecked = optSqlSpecifyAccount.Checked;

			// update the enabled status of the account fields
			lblSqlPassword.Enabled = specifyAccountChecked;
			lblSqlUserName.Enabled = specifyAccountChecked;
			txtSqlUserName.Enabled = specifyAccountChecked;
			txtSqlPassword.Enabled = specifyAccountChecked;
		}

		private void chkEnableTextLogging_CheckedChanged(object sender, System.EventArgs e)
		{
			grpTextLogArchiving.Enabled = chkEnableTextLogging.Checked;
			optCsv.Enabled = chkEnableTextLogging.Checked;
			optTsv.Enabled = chkEnableTextLogging.Checked;
		}

		private void optNeverArhiveTextLog_CheckedChanged(object sender, System.EventArgs e)
		{
			// Archive settings only matter when archiving can happen.
			flpTextLogArchiveSettings.Enabled = !optNeverArhiveTextLog.Checked;
		}

        private void chkConfigPassword_CheckedChanged(object sender, System.EventArgs e)
        {
            // Both password boxes share one state so the confirmation is always enterable
            // alongside the password.
            txtPassword.Enabled = txtConfirmPassword.Enabled = chkConfigPassword.Checked;
        }

		private void optDisconnectAfterLogging_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reads the After Period option, not the sender, so the state is right whichever
			// option in the group changed.
			numDisconnectPeriod.Enabled = optDisconnectAfterPeriod.Checked;
		}

		private void chkSmtpAuth_CheckedChanged(object sender, System.EventArgs e)
		{
			txtSmtpUser.Enabled = chkSmtpAuth.Checked;
			txtSmtpPassword.Enabled = chkSmtpAuth.Checked;
			chkSmtpSsl.Enabled = chkSmtpAuth.Checked;
		}

		#endregion // Alarm Logging

		#region Dialog

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The dialog stays open when saving fails so the user can correct the input.
			if (SaveSettings())
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// Apply saves without closing; a failed save simply leaves the dialog as it is.
			this.SaveSettings();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, APPaths.SystemFiles[AutoPilotSystemFile.ApHelp], HelpNavigator.Topic, "ProgramOptions.htm");
		}

		#endregion // Dialog

		#region SMTP

		private void chkEmailAlarms_CheckedChanged(object sender, EventArgs e)
		{
			this.lblEmailAlarms.Enabled = this.chkEmailAlarms.Checked;
			this.txtEmailAlarms.Enabled = this.chkEmailAlarms.Checked;
			this.optEmailAllAlarms.Enabled = this.chkEmailAlarms.Checked;
			this.optEmailCriticalAlarmsOnly.Enabled = this.chkEmailAlarms.Checked;
		}

		private void txtFromAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// An empty address is allowed; only a non-empty, invalid one is rejected.
			if (!String.IsNullOrEmpty(txtFromAddress.Text) && !SmtpManager.IsValidEmailAddress(txtFromAddress.Text))
			{
				MessageBox.Show(this, "Invalid \"from\" address.", "Email Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Cancelling the validation keeps focus in the field until the address is
				// corrected or cleared.
				e.Cancel = true;
			}
		}

		#endregion // SMTP

        #endregion // Events

        private void lnkSelectiveAlarmEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (EmailListEditor dialog = new EmailListEditor())
            {
                dialog.ShowDialog(this);
            }
        }

        private void chkUseDefaultCustomViewFolder_CheckedChanged(object sender, EventArgs e)
        {
            ToggleCustomViewControls();
        }

        private void ToggleCustomViewControls()
        {
            txtCustomViewFolder.Enabled = !chkUseDefaultCustomViewFolder.Checked;
            btnBrowseCustomViewFolder.Enabled = !chkUseDefaultCustomViewFolder.Checked;
        }

        private void btnBrowseCustomViewFolder_Click(object sender, EventArgs e)
        {
            SelectCustomViewFolder();
        }

        private void SelectCustomViewFolder()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            DialogResult result = fbd.ShowDialog();

            if (result == DialogResult.OK)
            {
                // The folder is only replaced when the user confirms the selection.
                txtCustomViewFolder.Text = fbd.SelectedPath;
            }
        }

        private void chkShowSiteListWarning_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void chkUseDefaultLogLocation_CheckedChanged(object sender, EventArgs e)
        {
            ToggleLogLocation();
        }

        private void ToggleLogLocation()
        {
            btnBrowseLogLocation.Enabled = !chkUseDefaultLogLocation.Checked;
            // Read-only rather than disabled so the default path remains readable and selectable.
            txtLogLocation.ReadOnly = chkUseDefaultLogLocation.Checked;

            if (chkUseDefaultLogLocation.Checked)
            {
                txtLogLocation.Text = APPaths.UserFiles[AutoPilotUserFile.LogDb];
                // Places the caret at the end so the file name at the end of a long path is
                // visible.
                txtLogLocation.Select(txtLogLocation.Text.Length, 0);
            }
        }

        private void btnBrowseLogLocation_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // Only .db files are offered, matching the log database format.
                dialog.Filter = "Database (*.db)|*.db";

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // set log file name
                    txtLogLocation.Text = dialog.FileName;
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The sound player is only disposed on an explicit dispose, not during finalization.
			if (disposing)
			{
				m_sound.Dispose();
			}

			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
    }
}
