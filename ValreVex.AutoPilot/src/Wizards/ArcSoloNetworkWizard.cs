/*
 * Runs a five-page wizard that creates or edits one ARC Solo network in SiteManager.Networks.
 * Passing a name to the constructor fills every page from that network through LoadNetwork. The
 * ClosingFromNext handlers check input and set e.Cancel to keep the user on the page. Leaving the
 * finish page calls SaveNetwork, which renames or looks up the network, writes the first site's
 * connection settings and the first unit's logging settings, then starts a save. m_editNetwork is
 * empty for a new network; otherwise it holds the name being edited, and the code compares against
 * it to tell a rename from a plain edit.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.Wizards
{
	partial class ArcSoloNetworkWizard : Form
	{
		/// <summary>
		/// Built by the parameterless constructor and used only by AddArcSoloSite; SaveNetwork
		/// works on the network that GetNetwork returns instead.
		/// </summary>
		private ArcSoloNetwork m_network;
		private ArcSoloSite m_Site;
		/// <summary>
		/// Lets the duplicate-name check accept the edited network's own name, and lets SaveNetwork
		/// detect a rename.
		/// </summary>
		private string m_editNetwork = "";

		/// <summary>
		/// Chains to the parameterless constructor so the controls exist before LoadNetwork writes
		/// into them.
		/// </summary>
		public ArcSoloNetworkWizard(string network)
			: this()
		{
			m_editNetwork = network;
			LoadNetwork(network);
		}

		public ArcSoloNetworkWizard()
		{
			InitializeComponent();
			m_network = new ArcSoloNetwork();
			m_Site = new ArcSoloSite(m_network);

		}

		private void ArcSoloNetworkWizard_Load(object sender, EventArgs e)
		{

		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Only a Cancel result asks for confirmation; answering No keeps the form open.
			if (this.DialogResult == DialogResult.Cancel)
			{
				if (MessageBox.Show(this, "Are you sure you want to close the " + this.Text + "?", this.Text, MessageBoxButtons.YesNo) == DialogResult.No)
					e.Cancel = true;
			}
		}

		/// <summary>
		/// Asks first whether to go on with password prompting; cancelling there stops navigation
		/// before any field is checked.
		/// </summary>
		private void wpzNetName_ClosingFromNext(object sender, ValreVex.Core.UI.Wizard.PageClosingEventArgs e)
		{
			string errorMessage = "";
			if (chkPromptForPassword.Checked)
			{
				if (MessageBox.Show(this, "AutoPilot will disable logging for this network because password prompting is required.", "Network Password", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}

			// Runs before the field checks, so the logging page is disabled whenever prompting is
			// checked, even if validation then fails.
			wpgLogging.Enabled = !(chkPromptForPassword.Checked);

			if (String.IsNullOrEmpty(txtNetworkName.Text))
				errorMessage = "Please enter a Network Name.";
			else
				if ((txtNetworkName.Text != m_editNetwork) && (SiteManager.Networks.NameExists(txtNetworkName.Text)))
			{
				errorMessage = "The Network Name you entered already exists.";
			}
			else if (string.IsNullOrEmpty(txtUserName.Text) && !chkPromptForPassword.Checked)
				errorMessage = "Please enter your username.";
			else if (string.IsNullOrEmpty(txtPassword.Text) && !chkPromptForPassword.Checked)
				errorMessage = "Please enter your password.";
			// Runs after the if/else chain and overwrites any earlier message, so an invalid
			// character is reported ahead of a missing user name or password.
			if (txtNetworkName.Text.IndexOfAny(s_invalidCharacters) >= 0)
			{
				errorMessage = "A network name cannot contain any of the following characters: ";
				errorMessage += GetInvalidCharaceterList();
			}
			if (!String.IsNullOrEmpty(errorMessage))
			{
				MessageBox.Show(this, errorMessage, "Network Wizard", MessageBoxButtons.OK);
				e.Cancel = true;
			}
		}

		private void wpzNetName_ShowFromNext(object sender, EventArgs e)
		{
			txtNetworkName.Focus();
		}

		private void wpzNetName_ShowFromBack(object sender, EventArgs e)
		{
			txtNetworkName.Focus();
		}

		private static char[] s_invalidCharacters = new [] {'\\', '/',':','*','?','"','<','>','|','\''};
		private static string s_invalidCharacterList = null;

		/// <summary>
		/// Builds the list once and caches it in the static field, with a space after each
		/// character; the first two entries give "\ / ".
		/// </summary>
		private static string GetInvalidCharaceterList()
		{
			if (String.IsNullOrEmpty(s_invalidCharacterList))
			{
				StringBuilder builder = new StringBuilder();
				foreach (char c in s_invalidCharacters)
				{
					builder.Append(c + " ");
				}
				s_invalidCharacterList = builder.ToString();

			}
			return s_invalidCharacterList;
		}


		private void wpzNetName_CloseFromNext(object sender, ValreVex.Core.UI.Wizard.PageEventArgs e)
		{
		}

		void AddArcSoloSite()
		{
			m_Site.Units.Add(new ArcSoloUnit(m_Site));
			m_network.Sites.Add(m_Site);
			SiteManager.Networks.Add(m_network);
		}

		private void wpgConnection_ClosingFromNext(object sender, ValreVex.Core.UI.Wizard.PageClosingEventArgs e)
		{
			if (!ValidateConnectionSettings())
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Only the host name is checked; updPort already limits the port to 1–65535.
		/// </summary>
		private bool ValidateConnectionSettings()
		{
			string errorMessage = null;
			if (string.IsNullOrEmpty(txtHostName.Text))
				errorMessage = "Please Enter the Host Name";

			bool returnValue = String.IsNullOrEmpty(errorMessage);
			if (!returnValue)
				MessageBox.Show(this, errorMessage, "Connection Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return returnValue;
		}

		private void wpgFinish_ShowFromNext(object sender, EventArgs e)
		{

		}

		private void wpgFinish_CloseFromNext(object sender, ValreVex.Core.UI.Wizard.PageEventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			SaveNetwork();
			Cursor = Cursors.Default;
		}

		private static ArcSoloNetwork GetNetwork(string networkName)
		{
			bool isNew = false;
			return GetNetwork(networkName, out isNew);
		}

		/// <summary>
		/// Compares names with culture-sensitive equality under a reader lock, and the last match
		/// wins. When nothing matches, it returns a new network that is not registered and sets
		/// isNew, so the caller must add it.
		/// </summary>
		private static ArcSoloNetwork GetNetwork(string networkName, out bool isNew)
		{
			ArcSoloNetwork returnValue = null;
			using (var lockHelper = SiteManager.Networks.CreateReaderLock())
			{
				foreach (ValreVex.RemoteControls.ObjectModel.INetwork net in SiteManager.Networks)
				{
					ArcSoloNetwork an = net as ArcSoloNetwork;
					if (an != null && net.NetworkName.Equals(networkName, StringComparison.CurrentCulture))
					{
						returnValue = an;
					}
				}
			}
			isNew = returnValue == null;
			
			if (isNew)
				returnValue = new ArcSoloNetwork(networkName);
			return returnValue;
		}

		private void LoadNetwork(string networkName)
		{
			var network = GetNetwork(networkName);

			txtNetworkName.Text = networkName;
			// Assumes the network has at least one site, and that the site has at least one unit.
			ArcSoloSite conSettings = (ArcSoloSite)network.Sites[0];
			txtHostName.Text = conSettings.PrimaryConnection.HostName;
			txtPassword.Text = (string)conSettings.PrimaryConnection.Password;
			txtUserName.Text = conSettings.PrimaryConnection.Username;
			chkUseSSL.Checked = conSettings.PrimaryConnection.UseSsl;
			updPort.Value = conSettings.PrimaryConnection.Port;
			chkConnectAutomatically.Checked = conSettings.KeepConnected;
			chkPromptForPassword.Checked = conSettings.PromptForPassword;

			// show logging settings
			ArcSoloUnit unit = conSettings.Units[0] as ArcSoloUnit;

			chkEnableLogging.Checked = unit.LoggingEnabled;

			// Combo index 0 is Hours and 1 is Minutes. An interval of 0 shows 1 hour, 240 shows 4
			// Hours, and 90 shows 90 Minutes.
			if (unit.LoggingInterval == 0)
			{
				cboLogIntervalUnits.SelectedIndex = 0;
				nudLogInterval.Value = 1;
			}
			else
				if (unit.LoggingInterval % 60 == 0)
			{
				cboLogIntervalUnits.SelectedIndex = 0;
				nudLogInterval.Value = unit.LoggingInterval / 60;
			}
			else
			{
				cboLogIntervalUnits.SelectedIndex = 1;
				nudLogInterval.Value = unit.LoggingInterval;
			}

			// The picker throws if it is given a date before its MinDate. Such a NextLog is
			// replaced on the unit with now plus ten minutes, and the picker keeps its current
			// value.
			if (unit.NextLog < dtpNextLog.MinDate)
			{
				unit.NextLog = DateTime.Now.AddMinutes(10);
			}
			else
			{
				dtpNextLog.Value = unit.NextLog;
			}
		}

		/// <summary>
		/// Set only when SaveNetwork renames an existing network.
		/// </summary>
		public String ChangedNetworkName { get; private set; }

		private void SaveNetwork()
		{
			ArcSoloNetwork network;
			bool isNew = false;
			// The rename branch leaves isNew false, so no unit is added and the network is not
			// added again.
			if ((!String.IsNullOrEmpty(m_editNetwork) && (!m_editNetwork.Equals(txtNetworkName.Text, StringComparison.CurrentCulture))))
			{
				ChangedNetworkName = txtNetworkName.Text;
				network = GetNetwork(m_editNetwork);

				// Rename the network.
				SiteManager.Networks.RenameNetwork(network.NetworkName, txtNetworkName.Text);

				// Migrate other attributes.
				if (chkUpdateOtherData.Checked)
					NetworkMigrator.RenameNetwork(m_editNetwork, txtNetworkName.Text);
			}
			else
			{
				network = GetNetwork(txtNetworkName.Text, out isNew);
			}
			// Runs before Add, so a new network already holds a site and a unit when it is
			// registered.
			SaveUnit(network, isNew);
			if (isNew)
				SiteManager.Networks.Add(network);

			ArcSoloUnit unit = network.Sites[0].Units[0] as ArcSoloUnit;

			unit.LoggingEnabled = chkEnableLogging.Checked;
			// For Hours, 4 becomes 240 minutes; for Minutes, the value is stored as entered.
			unit.LoggingInterval = (int)(cboLogIntervalUnits.SelectedIndex == 0 ? nudLogInterval.Value * 60 : nudLogInterval.Value);
			unit.NextLog = dtpNextLog.Value;

			// Called after every change to the network and unit, so the save sees the finished
			// settings.
			SiteManager.BeginSave();

		}

		private void SaveUnit(ValreVex.RemoteControls.ObjectModel.INetwork net, bool isNew)
		{			
			// GetSite writes the connection fields. A unit is added only for a new network, so an
			// existing network keeps its units.
			ArcSoloSite site = GetSite(net);			
			if (isNew)
			{
				ArcSoloUnit unit = new ArcSoloUnit(site);
				site.Units.Add(unit);
			}
		}

		private ArcSoloSite GetSite(ValreVex.RemoteControls.ObjectModel.INetwork net)
		{
			ArcSoloSite returnValue = null;
			// Reuses the first site when one exists and creates one otherwise.
			if (net.Sites.Count == 0)
			{
				returnValue = new ArcSoloSite(net);
				net.Sites.Add(returnValue);
			}
			else
			{
				returnValue = (ArcSoloSite)net.Sites[0];
			}
			// Replaces the connection object rather than updating it. Any setting not copied from
			// the form below takes the value a new ConnectionSettings has.
			returnValue.PrimaryConnection = new ValreVex.RemoteControls.ArcSolo.ConnectionSettings();
			returnValue.PrimaryConnection.HostName = txtHostName.Text;
			returnValue.PrimaryConnection.Port = (int)updPort.Value;
			returnValue.PrimaryConnection.Username = txtUserName.Text;
			returnValue.PrimaryConnection.SetPassword(txtPassword.Text);
			returnValue.PrimaryConnection.UseSsl = chkUseSSL.Checked;
			returnValue.NetworkName = txtNetworkName.Text;
			returnValue.KeepConnected = chkConnectAutomatically.Checked;
			returnValue.PromptForPassword = chkPromptForPassword.Checked;

			return returnValue;
		}



		private void header1_Load(object sender, EventArgs e)
		{

		}

		private void chkEnableLogging_CheckedChanged(object sender, EventArgs e)
		{
			// Switches the table and each control inside it together, so they all match the
			// checkbox.
			if (chkEnableLogging.Checked)
			{
				tlpLogging.Enabled = true;
				nudLogInterval.Enabled = true;
				dtpNextLog.Enabled = true;
				cboLogIntervalUnits.Enabled = true;
			}
			else
			{
				tlpLogging.Enabled = false;
				nudLogInterval.Enabled = false;
				dtpNextLog.Enabled = false;
				cboLogIntervalUnits.Enabled = false;
			}
		}

	}
}
