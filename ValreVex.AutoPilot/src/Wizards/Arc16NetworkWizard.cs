using System;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.UI.Wizard;
using ValreVex.RemoteControls.Arc16;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Wizards
{
    /// <summary>
    /// Adds or edits an ARC-16 network: its name, password and authorization code, the primary and
    /// an optional backup connection (Arc16ConnectionSettings), and, for a network whose units have
    /// been heard, their channels (Arc16TreeNode holds copies that Finish writes back). Finish adds
    /// a new network to SiteManager and saves.
    /// </summary>
    internal partial class Arc16NetworkWizard : Form
    {
        private readonly bool m_edit;
        private readonly Arc16Network m_network;
        private readonly Arc16Site m_site;

        /// <summary>A new ARC-16 network.</summary>
        public Arc16NetworkWizard()
        {
            InitializeComponent();
            m_network = new Arc16Network();
            m_site = new Arc16Site(m_network);
            m_network.Sites.Add(m_site);
            Text = "New ARC-16 Network";
            InitializeControls();
        }

        /// <summary>Edits an existing ARC-16 network.</summary>
        public Arc16NetworkWizard(Arc16Network network)
        {
            InitializeComponent();
            m_edit = true;
            m_network = network;
            m_site = (Arc16Site)network.Sites[0];
            Text = "Edit ARC-16 Network";
            InitializeControls();

            txtNetworkName.Text = network.NetworkName;
            txtNetworkName.ReadOnly = true;
            chkSavePassword.Checked = m_site.SavePassword;
            txtAuthCode.Text = m_site.AuthCode;
            if (m_site.PrimaryConnection != null)
            {
                ctrlPrimary.LoadSettings(m_site.PrimaryConnection);
                if (m_site.SavePassword)
                {
                    txtPassword.Text = m_site.PrimaryConnection.Password;
                }
            }
            chkEnableBackup.Checked = m_site.BackupConnection != null;
            if (m_site.BackupConnection != null)
            {
                ctrlBackup.LoadSettings(m_site.BackupConnection);
            }
            using (m_site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in m_site.Units)
                {
                    var node = new Arc16TreeNode((Arc16Unit)unit);
                    AddChannelNodes(node, "Meter channels", node.Meters);
                    AddChannelNodes(node, "Status channels", node.Status);
                    AddChannelNodes(node, "Command channels", node.Commands);
                    tvwUnits.Nodes.Add(node);
                }
            }
        }

        private void InitializeControls()
        {
            ctrlPrimary.InitializePorts();
            ctrlBackup.InitializePorts();
            txtAuthCode.Enabled = !AutoPilotLicenseManager.Instance.ValidLicenseExists(AutoPilotLicenseType.SiteLicense);
            ctrlBackup.Enabled = chkEnableBackup.Checked;
        }

        private static void AddChannelNodes(TreeNode unitNode, string text, System.Collections.IEnumerable channels)
        {
            var group = new TreeNode(text);
            foreach (object channel in channels)
            {
                group.Nodes.Add(new TreeNode(channel.ToString()) { Tag = channel });
            }
            unitNode.Nodes.Add(group);
        }

        /// <summary>Null when the name can be used for this network, else the reason.</summary>
        internal static string ValidateNetworkName(string name, INetwork network)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "Please enter a network name.";
            }
            if (SiteManager.Networks.NameExists(name, network))
            {
                return "This network name is already in use.";
            }
            return null;
        }

        private void wpgNetwork_ClosingFromNext(object sender, PageClosingEventArgs e)
        {
            string err = m_edit ? null : ValidateNetworkName(txtNetworkName.Text.Trim(), m_network);
            if (err == null && string.IsNullOrEmpty(txtPassword.Text))
            {
                err = "Please enter your password for this network.";
            }
            else if (err == null && AutoPilotLicenseManager.Instance.SiteAuthorizationRequred && string.IsNullOrEmpty(txtAuthCode.Text))
            {
                err = "Please enter an authorization code for this network.";
            }
            if (err != null)
            {
                MessageBox.Show(this, err, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        private void wpgConnection_ClosingFromNext(object sender, PageClosingEventArgs e)
        {
            string err = ctrlPrimary.ValidateConnectionSettings();
            if (err == null && chkEnableBackup.Checked)
            {
                err = ctrlBackup.ValidateConnectionSettings();
            }
            if (err != null)
            {
                MessageBox.Show(this, err, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        private void chkEnableBackup_CheckedChanged(object sender, EventArgs e)
        {
            ctrlBackup.Enabled = chkEnableBackup.Checked;
        }

        private void tvwUnits_AfterSelect(object sender, TreeViewEventArgs e)
        {
            pgChannel.SelectedObject = e.Node.Tag;
        }

        private void wpgFinish_CloseFromNext(object sender, PageEventArgs e)
        {
            if (!m_edit)
            {
                m_network.NetworkName = txtNetworkName.Text.Trim();
            }
            string password = txtPassword.Text;
            m_site.SavePassword = chkSavePassword.Checked;
            m_site.AuthCode = txtAuthCode.Text.ToUpper();
            m_site.PrimaryConnection = ctrlPrimary.CreateSettings(password);
            m_site.BackupConnection = chkEnableBackup.Checked ? ctrlBackup.CreateSettings(password) : null;
            foreach (Arc16TreeNode node in tvwUnits.Nodes)
            {
                node.SaveChannels();
            }

            // A new network is registered only here, so cancelling adds nothing to SiteManager.
            if (!m_edit)
            {
                SiteManager.Networks.Add(m_network);
            }
            SiteManager.BeginSave();
        }
    }
}
