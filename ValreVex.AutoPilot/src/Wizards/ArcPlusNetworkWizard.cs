/*
 * Runs an eight-page dialog that creates a new ARC Plus network or edits an existing one, then
 * writes the chosen sites and their settings into SiteManager. For a new network, the connection
 * pages download a site list through a temporary ArcSite. In edit mode, the constructor rebuilds
 * the selection from the live network and the wizard jumps from the name page straight to site
 * selection. Each selected SiteListItem gets a SiteSettings entry in m_siteSettings, which the
 * connection and logging pages edit. Nothing is written to the network until the finish page
 * closes, when SaveNetwork applies credentials, connections, units and logging and removes units
 * that were deselected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Wizards
{
    internal partial class ArcPlusNetworkWizard : Form
    {
        /// <summary>
        /// Name of the network being edited, or empty when creating a new one; the page handlers,
        /// SaveNetwork and OnFormClosing use this emptiness as the mode switch, and comparing it
        /// with txtNetworkName detects a rename.
        /// </summary>
        private string m_editNetwork = "";
        /// <summary>
        /// Placeholder put in the password box when an existing network's credentials are loaded;
        /// if the box still holds it at save time, the stored m_encryptedPassword is reused instead
        /// of calling SetPassword on the placeholder text.
        /// </summary>
        private const string DummyPassword = "[NOPASS]";

        /// <summary>
        /// Characters rejected in a network name by wpgNetName_BeforeCloseFromNext and listed to
        /// the user by GetInvalidCharaceterList.
        /// </summary>
        private static char[] s_invalidCharacters = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '\'' };
        /// <summary>
        /// In edit mode this is the first site of the edited network; for a new network
        /// wpgConnect_ShowFromNext replaces it with a fresh ArcSite used only to download the site
        /// list. SaveUnit copies its ARC Plus bitmask and site list into every newly created ARC
        /// Plus unit.
        /// </summary>
        private ArcSite m_site;
        /// <summary>
        /// Full site list offered for selection, taken from the download in site_SiteListReceived
        /// or, in edit mode, from a site of the existing network; wpgAddSites_BeforeCloseFromNext
        /// indexes it by host alias to name a missing ARC Plus.
        /// </summary>
        private SiteListItemCollection m_siteList;
        /// <summary>
        /// Working settings per selected item, filled from existing units by LoadNetwork and for
        /// newly chosen items by wpgAddSites_BeforeCloseFromNext, edited by the connection and
        /// logging pages, and applied by GetSite and SaveUnit. Entries are never removed when an
        /// item is deselected, so a later reselection keeps its edits.
        /// </summary>
        private Dictionary<SiteListItem, SiteSettings> m_siteSettings = new Dictionary<SiteListItem, SiteSettings>();
        /// <summary>
        /// Set by SaveUnit when a new ARC-16 is added to a site that is currently connected;
        /// SaveNetwork clears it before saving and shows a reconnect notice afterwards if it was
        /// set.
        /// </summary>
        private bool m_showArc16Warning;
        /// <summary>
        /// Items the user ticked on the site-list page; every later page and SaveNetwork work only
        /// on this list.
        /// </summary>
        private IList<SiteListItem> m_selectedSites;
        /// <summary>
        /// Encrypted password copied from the edited network so it can be written back unchanged
        /// while the placeholder is still shown.
        /// </summary>
        private string m_encryptedPassword;

        /// <summary>
        /// Lazily built display text for s_invalidCharacters, cached on first use by
        /// GetInvalidCharaceterList.
        /// </summary>
        private static string s_invalidCharacterList = null;

        public ArcPlusNetworkWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor so InitializeComponent has created the controls before
        /// LoadNetwork fills them.
        /// </summary>
        public ArcPlusNetworkWizard(string editNetwork)
            : this()
        {
            m_editNetwork = editNetwork;

            m_site = (ArcSite)SiteManager.Networks[editNetwork].Sites[0];
            LoadNetwork(editNetwork);
        }

        /// <summary>
        /// Set only by SaveNetwork when an edited network is saved under a new name; it stays null
        /// for new networks and unchanged names.
        /// </summary>
        public string ChangedNetworkName
        {
            get;
            private set;
        }

        #region Save

        /// <summary>
        /// A rename is detected when editing and the typed name differs under current-culture
        /// comparison; the network is then fetched by its old name and renamed in place, so isnew
        /// stays false. Otherwise the network is looked up by the typed name or created. ARC Plus
        /// items are saved before ARC-16 items because GetSite finds an ARC-16's site through its
        /// host ARC Plus unit, which must already exist. Obsolete units are removed only after all
        /// selected ones are saved, then BeginSave is called.
        /// </summary>
        private void SaveNetwork()
        {
            ArcPlusNetwork net;
            bool isnew = false;
            if (!String.IsNullOrEmpty(m_editNetwork) &&
                !m_editNetwork.Equals(txtNetworkName.Text, StringComparison.CurrentCulture))
            {
                this.ChangedNetworkName = txtNetworkName.Text;
                net = GetNetwork(m_editNetwork);
                SiteManager.Networks.RenameNetwork(net.NetworkName, txtNetworkName.Text);
                if (chkUpdateOtherData.Checked)
                {
                    NetworkMigrator.RenameNetwork(m_editNetwork, txtNetworkName.Text);
                }
            }
            else
            {
                net = GetNetwork(txtNetworkName.Text, out isnew);
            }

            // Cleared here so the notice reflects only ARC-16 units created during this save.
            m_showArc16Warning = false;
            SaveUnits(net, true);
            SaveUnits(net, false);

            if (m_showArc16Warning)
            {
                MessageBox.Show(this, "You have added one or more ARC-16s to your network. You must reconnect before your ARC-16 configuration will be visible in AutoPilot.", "New ARC-16");
            }

            // A newly created network is registered only after its sites and units are filled in.
            if (isnew)
            {
                SiteManager.Networks.Add(net);
            }

            RemoveObsoleteUnits(net);
            SiteManager.BeginSave();
        }

        /// <summary>
        /// Finds units of the network that are no longer selected and removes them, disposing any
        /// site left without units. Example: a site holds ARC Plus alias 1 with ARC-16 aliases 2
        /// and 3, and the user keeps 1 and 2; remainingSites ends as {3}, only unit 3 is removed,
        /// and the site survives because it still has units.
        /// </summary>
        private void RemoveObsoleteUnits(INetwork network)
        {
            // First gathers the alias of every unit in the network; the loop below then strikes
            // out each selected alias, leaving only deselected ones.
            List<ushort> remainingSites = new List<ushort>();
            IList<ArcUnit> toRemove;
            IList<ArcSite> toRemoveSites;
            using (network.Sites.CreateReaderLock())
            {
                foreach (ArcSite site in network.Sites)
                {
                    using (site.Units.CreateReaderLock())
                    {
                        foreach (ArcUnit unit in site.Units)
                        {
                            remainingSites.Add(unit.Alias);
                        }
                    }
                }
            }
            foreach (SiteListItem item in m_selectedSites)
            {
                if (remainingSites.Contains(item.Alias))
                {
                    remainingSites.Remove(item.Alias);
                }
            }

            // Candidates are collected under reader locks and removed afterwards, so no collection
            // changes while it is being enumerated.
            toRemove = new List<ArcUnit>();

            using (network.Sites.CreateReaderLock())
            {
                foreach (ArcSite site in network.Sites)
                {
                    using (site.Units.CreateReaderLock())
                    {
                        foreach (ArcUnit unit in site.Units)
                        {
                            // ARC-16 units are matched through the unit loop, while a site's ARC
                            // Plus is checked separately below through site.ArcPlus.
                            if (unit.SiteLetter != ArcUnitNumber.Unknown &&
                                remainingSites.Contains(unit.Alias))
                            {
                                toRemove.Add(unit);
                            }
                        }
                    }
                    if (remainingSites.Contains(site.ArcPlus.Alias))
                    {
                        toRemove.Add(site.ArcPlus);
                    }
                }
            }

            toRemoveSites = new List<ArcSite>();
            foreach (ArcUnit unit in toRemove)
            {
                unit.MySite.Units.Remove(unit);
                // A site is queued for removal once its last unit is gone; the sites themselves
                // are removed and disposed after all unit removals.
                if (unit.MySite.Units.Count == 0)
                {
                    toRemoveSites.Add(unit.MySite);
                }
            }
            foreach (ArcSite site in toRemoveSites)
            {
                network.Sites.Remove(site);
                site.Dispose();
            }
        }

        /// <summary>
        /// When plusUnits is true, only items with SiteLetter Unknown (ARC Plus entries) are saved;
        /// when false, only ARC-16 entries. SaveNetwork calls it in that order.
        /// </summary>
        private void SaveUnits(INetwork net, bool plusUnits)
        {
            foreach (SiteListItem item in m_selectedSites)
            {
                if ((item.SiteLetter == ArcUnitNumber.Unknown) == plusUnits)
                {
                    SaveUnit(net, item);
                }
            }
        }

        /// <summary>
        /// Reuses the site unit whose SiteLetter matches the item, or creates an ArcPlusUnit or
        /// Arc16Unit with default contents. In both cases the item's logging settings from
        /// m_siteSettings are applied last.
        /// </summary>
        private void SaveUnit(INetwork net, SiteListItem item)
        {
            ArcSite site = GetSite(net, item);
            ArcUnit unit = null;
            using (site.Units.CreateReaderLock())
            {
                foreach (ArcUnit siteunit in site.Units)
                {
                    if (siteunit.SiteLetter == item.SiteLetter)
                    {
                        unit = siteunit;
                        break;
                    }
                }
            }
            if (unit == null)
            {
                if (item.SiteLetter == ArcUnitNumber.Unknown)
                {
                    unit = new ArcPlusUnit(site);
                }
                else
                {
                    unit = new Arc16Unit(site, item.SiteLetter);
                    if (site.SiteConnectionState == SiteConnectionState.Connected)
                    {
                        m_showArc16Warning = true;
                    }
                }
                // New units are created with the list item's name, alias and hierarchy before
                // being added to the site.
                unit.CreateDefaultUnit(item.SiteName, item.Alias, item.Hierarchy);
                site.Units.Add(unit);
                if (item.SiteLetter == ArcUnitNumber.Unknown)
                {
                    // A new ARC Plus unit takes its network bitmask and site list from m_site's
                    // ARC Plus, so m_site must be set before saving.
                    ArcPlusUnit p = (ArcPlusUnit)unit;
                    p.NetworkBitmask = m_site.ArcPlus.NetworkBitmask;
                    m_site.ArcPlus.CopySiteListTo(p, m_site.ArcPlus.Alias);
                }
            }
            m_siteSettings[item].CopyTo(unit);
        }

        /// <summary>
        /// Locates the site that should hold the item: an ARC Plus item is looked up by its own
        /// alias, an ARC-16 by its host's alias from FindHostSiteAlias. A new ArcSite is created
        /// and added when no site contains that alias. Site-level connection settings are copied
        /// only for ARC Plus items, and credentials are applied to whichever site is returned.
        /// </summary>
        private ArcSite GetSite(INetwork net, SiteListItem item)
        {
            ArcSite aSite = null;
            ushort alias = item.SiteLetter == ArcUnitNumber.Unknown ? item.Alias : item.FindHostSiteAlias();

            foreach (ArcSite site in net.Sites)
            {
                if (site.GetUnit(alias) != null)
                {
                    aSite = site;
                    break;
                }
            }
            if (aSite == null)
            {
                aSite = new ArcSite(net);
                net.Sites.Add(aSite);
            }

            if (item.SiteLetter == ArcUnitNumber.Unknown)
            {
                m_siteSettings[item].CopyTo(aSite);
            }
            // With password prompting on, stored user names and passwords are cleared on both
            // connections so credentials are requested at connect time.
            if (chkPromptForPassword.Checked)
            {
                aSite.PrimaryConnection.EncryptedPassword = null;
                aSite.PrimaryConnection.UserName = null;

                if (aSite.BackupConnection != null)
                {
                    aSite.BackupConnection.EncryptedPassword = null;
                    aSite.BackupConnection.UserName = null;
                }
            }
            else
            {
                // A typed password is encrypted through SetPassword; if the placeholder is still
                // shown, the previously stored encrypted value is written back as it was.
                if (txtPassword.Text != DummyPassword)
                {
                    aSite.PrimaryConnection.SetPassword(txtPassword.Text);
                }
                else if (!String.IsNullOrEmpty(m_encryptedPassword))
                {
                    aSite.PrimaryConnection.EncryptedPassword = m_encryptedPassword;
                }
                aSite.PrimaryConnection.UserName = txtUserName.Text;

                if (aSite.BackupConnection != null)
                {
                    if (txtPassword.Text != DummyPassword)
                    {
                        aSite.BackupConnection.SetPassword(txtPassword.Text);
                    }
                    else if (!String.IsNullOrEmpty(m_encryptedPassword))
                    {
                        aSite.BackupConnection.EncryptedPassword = m_encryptedPassword;
                    }
                    aSite.BackupConnection.UserName = txtUserName.Text;
                }
            }
            return aSite;
        }

        /// <summary>
        /// Convenience overload for callers that do not need to know whether the network was newly
        /// created.
        /// </summary>
        private static ArcPlusNetwork GetNetwork(string networkName)
        {
            bool isNew = false;
            return GetNetwork(networkName, out isNew);
        }

        /// <summary>
        /// Searches SiteManager for an ArcPlusNetwork whose name matches under current-culture
        /// comparison; there is no break, so the last match wins. A missing network is created here
        /// but not added to SiteManager; the caller adds it when isNew is true.
        /// </summary>
        private static ArcPlusNetwork GetNetwork(string networkName, out bool isNew)
        {
            ArcPlusNetwork net = null;
            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork aNet in SiteManager.Networks)
                {
                    ArcPlusNetwork a = aNet as ArcPlusNetwork;
                    if (a != null)
                    {
                        if (aNet.NetworkName.Equals(networkName, StringComparison.CurrentCulture))
                        {
                            net = a;
                        }
                    }
                }
            }
            isNew = net == null;
            if (isNew)
            {
                net = new ArcPlusNetwork(networkName);
            }
            return net;
        }
        #endregion

        #region Load

        /// <summary>
        /// Fills the wizard from an existing network: the name, credentials from the first site
        /// whose credentials are known, the site list of a connected site (or the first site), and
        /// the selection and settings built from existing units.
        /// </summary>
        private void LoadNetwork(string networkName)
        {
            ArcPlusNetwork network = GetNetwork(networkName);

            txtNetworkName.Text = networkName;
            // Starts checked and is cleared only if some site has known credentials, so a network
            // without stored credentials reopens with prompting on.
            chkPromptForPassword.Checked = true;

            using (network.Sites.CreateReaderLock())
            {
                foreach (ArcSite aDev in network.Sites)
                {
                    if (aDev.PrimaryConnection.CredentialsKnown)
                    {
                        txtUserName.Text = aDev.PrimaryConnection.UserName;
                        m_encryptedPassword = aDev.PrimaryConnection.EncryptedPassword;
                        // The real password is not shown; the placeholder marks that the stored
                        // encrypted password should be kept.
                        txtPassword.Text = DummyPassword;
                        chkPromptForPassword.Checked = false;
                        break;
                    }
                }
            }

            ArcSite firstSite = null;
            using (network.Sites.CreateReaderLock())
            {
                foreach (ArcSite site in network.Sites)
                {
                    if (site.SiteConnectionState == SiteConnectionState.Connected)
                    {
                        firstSite = site;
                        break;
                    }
                }
            }
            // With no connected site, the site list of the first site is used instead.
            if (firstSite == null)
            {
                firstSite = (ArcSite)network.Sites[0];
            }
            m_siteList = firstSite.ArcPlus.SiteList;
            m_selectedSites = new List<SiteListItem>();
            m_siteSettings = new Dictionary<SiteListItem, SiteSettings>();
            using (network.Sites.CreateReaderLock())
            {
                foreach (ArcSite site in network.Sites)
                {
                    using (site.Units.CreateReaderLock())
                    {
                        foreach (ArcUnit unit in site.Units)
                        {
                            // Each unit is matched to a site-list item by alias; units without a
                            // matching item are skipped, and the Contains check keeps an item from
                            // being added twice.
                            SiteListItem item = null;
                            foreach (SiteListItem aItem in m_siteList)
                            {
                                if (aItem.Alias == unit.Alias)
                                {
                                    item = aItem;
                                    break;
                                }
                            }
                            if (item != null &&
                                !m_selectedSites.Contains(item))
                            {
                                m_selectedSites.Add(item);
                                m_siteSettings.Add(item, new SiteSettings(unit));
                            }
                        }
                    }
                }
            }
            // Shows the full list with the existing units preselected.
            ctrlFullSiteList.LoadSites(m_siteList, m_selectedSites);
        }
        #endregion

        #region Site state machine

        /// <summary>
        /// In edit mode Next skips the connection and download pages and goes straight to site
        /// selection, because LoadNetwork has already filled the site list.
        /// </summary>
        private void wpgNetName_CloseFromNext(object sender, Core.UI.Wizard.PageEventArgs e)
        {
            if (!String.IsNullOrEmpty(m_editNetwork))
            {
                e.Page = wpgAddSites;
            }
        }

        private void wpgNetName_ShowFromNext(object sender, EventArgs e)
        {
            txtNetworkName.Focus();
        }

        private void wpgNetName_ShowFromBack(object sender, EventArgs e)
        {
            txtNetworkName.Focus();
        }

        private void wpgConnection_ShowFromBack(object sender, EventArgs e)
        {
            ctrlInitialConnectionSettings.Focus();
        }

        /// <summary>
        /// Passes the credentials typed on the previous page into the connection control before it
        /// is shown.
        /// </summary>
        private void wpgConnection_ShowFromNext(object sender, EventArgs e)
        {
            ctrlInitialConnectionSettings.LoadCredentials(txtUserName.Text, txtPassword.Text);
            ctrlInitialConnectionSettings.Focus();
        }

        /// <summary>
        /// Detaches the handlers before disconnecting the download site, so nothing raised by the
        /// site afterwards reaches this form.
        /// </summary>
        private void wpgConnect_CloseFromNext(object sender, Core.UI.Wizard.PageEventArgs e)
        {
            m_site.SiteConnectionResult -= new EventHandler<SiteConnectionResultEventArgs>(site_SiteConnectionResult);
            m_site.SiteConnectionProgress -= new EventHandler<SiteConnectionProgressEventArgs>(site_SiteConnectionProgress);
            m_site.SiteListReceived -= new EventHandler<SiteListReceivedEventArgs>(site_SiteListReceived);
            m_site.Disconnect();
        }

        /// <summary>
        /// Each visit creates a new ArcSite and starts a fresh download. Next and Back stay
        /// disabled until site_SiteConnectionResult re-enables them.
        /// </summary>
        private void wpgConnect_ShowFromNext(object sender, EventArgs e)
        {
            lblConnectionStatus.Text = "";
            wizNetwork.NextEnabled = false;
            wizNetwork.BackEnabled = false;
            m_site = new ArcSite();
            m_site.SiteConnectionResult += new EventHandler<SiteConnectionResultEventArgs>(site_SiteConnectionResult);
            m_site.SiteConnectionProgress += new EventHandler<SiteConnectionProgressEventArgs>(site_SiteConnectionProgress);
            m_site.SiteListReceived += new EventHandler<SiteListReceivedEventArgs>(site_SiteListReceived);
            ctrlInitialConnectionSettings.LoadCredentials(txtUserName.Text, txtPassword.Text);
            m_site.ConnectForSiteList(ctrlInitialConnectionSettings.CreateConnectionSettings());
        }

        /// <summary>
        /// Back from site selection skips the download page: in edit mode it returns to the name
        /// page, otherwise to the connection page.
        /// </summary>
        private void wpgAddSites_CloseFromBack(object sender, Core.UI.Wizard.PageEventArgs e)
        {
            if (!String.IsNullOrEmpty(m_editNetwork))
            {
                e.Page = wpgNetName;
            }
            else
            {
                e.Page = wpgConnection;
            }
        }

        /// <summary>
        /// The list passed to the selector holds only items whose SiteLetter is Unknown, the ARC
        /// Plus entries, because GetSite copies connection settings to a site only from those
        /// entries.
        /// </summary>
        private void wpgConnections_ShowFromNext(object sender, EventArgs e)
        {
            List<SiteListItem> onlyArc16List = new List<SiteListItem>();
            foreach (SiteListItem anItem in m_selectedSites)
            {
                if (anItem.SiteLetter == ArcUnitNumber.Unknown)
                {
                    onlyArc16List.Add(anItem);
                }
            }

            ctrlSiteListConnections.LoadSites(onlyArc16List);
        }

        /// <summary>
        /// The page opens in universal mode when all selected sites share the same schedule,
        /// showing the first site's values. This relies on m_selectedSites being non-empty, which
        /// wpgAddSites_BeforeCloseFromNext enforces.
        /// </summary>
        private void wpgLogging_ShowFromNext(object sender, EventArgs e)
        {
            ctrlSiteListLogging.LoadSites(m_selectedSites);
            if (AllLoggingSettingsAreEqual())
            {
                optUniversalLogging.Checked = true;
                LoadLoggingSettings(m_selectedSites[0]);
            }
            else
            {
                optIndividualLogging.Checked = true;
            }
        }
        #endregion

        /// <summary>
        /// Saving happens only when the finish page closes through Next; until then every change
        /// lives in the wizard's own fields.
        /// </summary>
        private void wpgFinish_CloseFromNext(object sender, Core.UI.Wizard.PageEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            SaveNetwork();
            this.Cursor = Cursors.Default;
        }

        private void wpgFinish_ShowFromNext(object sender, EventArgs e)
        {
            // The update-other-data option is offered only when an existing network is being
            // renamed.
            chkUpdateOtherData.Visible = m_editNetwork.Length > 0 && m_editNetwork != txtNetworkName.Text;
        }

        /// <summary>
        /// Bound to both Next and Back closing. In individual mode only the site currently shown is
        /// saved here, since the other sites were saved as the selection moved. In universal mode
        /// the editor's values are copied to every site in the list.
        /// </summary>
        private void wpgLogging_BeforeCloseFromNext(object sender, Core.UI.Wizard.PageClosingEventArgs e)
        {
            if (!loggingScheduleEditor1.Validate())
            {
                e.Cancel = true;
            }
            if (optIndividualLogging.Checked)
            {
                SaveLoggingSettings(ctrlSiteListLogging.SelectedSite);
            }
            else
            {
                foreach (SiteListItem item in ctrlSiteListLogging.GetSites())
                {
                    SaveLoggingSettings(item);
                }
            }
        }

        /// <summary>
        /// Confirms that prompting disables logging, then checks in order: name present, name
        /// unused (the edited network's own name is allowed), user name and password present. The
        /// invalid-character check runs afterwards and replaces any earlier message; for example,
        /// "A/B" reports the character list.
        /// </summary>
        private void wpgNetName_BeforeCloseFromNext(object sender, Core.UI.Wizard.PageClosingEventArgs e)
        {
            string error = "";
            if (chkPromptForPassword.Checked &&
                MessageBox.Show(this, "AutoPilot will disable logging for this network because password prompting is required.",
                "Network Password", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
            // Logging is disabled whenever password prompting is chosen.
            wpgLogging.Enabled = !chkPromptForPassword.Checked;
            if (string.IsNullOrEmpty(txtNetworkName.Text))
            {
                error = "Please enter a Network Name.";
            }
            else if (txtNetworkName.Text != m_editNetwork &&
                SiteManager.Networks.NameExists(txtNetworkName.Text))
            {
                error = "The Network Name you entered already exists.";
            }
            else if (string.IsNullOrEmpty(txtUserName.Text))
            {
                error = "Please enter your username.";
            }
            else if (string.IsNullOrEmpty(txtPassword.Text))
            {
                error = "Please enter your password.";
            }
            if (txtNetworkName.Text.IndexOfAny(s_invalidCharacters) >= 0)
            {
                error = "A network name cannot contain any of the following characters: ";
                error += GetInvalidCharaceterList();
            }
            if (string.IsNullOrEmpty(error) == false)
            {
                MessageBox.Show(this, error, "Network Wizard", MessageBoxButtons.OK);
                e.Cancel = true;
            }
        }

        private void wpgConnection_BeforeCloseFromNext(object sender, Core.UI.Wizard.PageClosingEventArgs e)
        {
            if (!ctrlInitialConnectionSettings.ValidateConnectionSettings())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the selection and refuses an empty one. Newly chosen items get settings built
        /// from the initial connection page with the item's own IP address and port, while items
        /// that already had settings keep them. Every ARC-16 must have its host ARC Plus selected
        /// too. For example, choosing an ARC-16 whose host alias is 4 without item 4 cancels with a
        /// warning naming both sites.
        /// </summary>
        private void wpgAddSites_BeforeCloseFromNext(object sender, Core.UI.Wizard.PageClosingEventArgs e)
        {
            m_selectedSites = ctrlFullSiteList.GetSelectedSites();
            if (m_selectedSites.Count == 0)
            {
                MessageBox.Show(this, "Please select at least one site.", "Site List", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            ConnectionSettings initialConnections = ctrlInitialConnectionSettings.CreateConnectionSettings();
            Dictionary<ushort, SiteListItem> hostsToAdd = new Dictionary<ushort, SiteListItem>();
            foreach (var site in m_selectedSites)
            {
                if (!m_siteSettings.ContainsKey(site))
                {
                    m_siteSettings.Add(site, new SiteSettings(site, initialConnections));
                }
                hostsToAdd.Add(site.Alias, site);
            }
            foreach (var site in m_selectedSites)
            {
                if (site.SiteLetter != ArcUnitNumber.Unknown)
                {
                    ushort plusAlias = site.FindHostSiteAlias();
                    if (!hostsToAdd.ContainsKey(plusAlias))
                    {
                        MessageBox.Show(this, "Cannot add the ARC-16 \"" + site.SiteName + "\" without adding its host ARC Plus, \"" + m_siteList[plusAlias].SiteName + "\".", "Site List", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Bound to both Next and Back closing; saves the site currently shown and stays on the
        /// page if its connection settings fail validation.
        /// </summary>
        private void wpgConnections_BeforeCloseFromNext(object sender, Core.UI.Wizard.PageClosingEventArgs e)
        {
            if (ctrlSiteListConnections.SelectedSite != null)
            {
                bool cancel = false;
                SaveConnectionSettings(ctrlSiteListConnections.SelectedSite, ref cancel);
                if (cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        #region Connection events

        /// <summary>
        /// Connection events can arrive off the UI thread, so the handler re-posts itself through
        /// BeginInvoke before touching controls; the same pattern is used in the two handlers
        /// below.
        /// </summary>
        private void site_SiteConnectionProgress(object sender, SiteConnectionProgressEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<SiteConnectionProgressEventArgs>(site_SiteConnectionProgress), new object[] { sender, e });
                return;
            }
            lblConnectionStatus.Text = e.Message;
        }

        /// <summary>
        /// Re-enables navigation once a result arrives. On failure the error is shown and the
        /// wizard returns to the name page, so the credentials and address can be re-entered before
        /// another download.
        /// </summary>
        private void site_SiteConnectionResult(object sender, SiteConnectionResultEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<SiteConnectionResultEventArgs>(site_SiteConnectionResult), new object[] { sender, e });
                return;
            }
            wizNetwork.NextEnabled = true;
            wizNetwork.BackEnabled = true;
            if (e.Result == SiteConnectionResult.Success)
            {
                lblConnectionStatus.Text = "The site list was successfully downloaded. Please press Next to continue.";
            }
            else
            {
                MessageBox.Show(this, "The Network Wizard was unable to download your site list. Please check your network settings and try again.\r\n\r\nError: " + e.Message, "Unable to download site list", MessageBoxButtons.OK);
                wizNetwork.BackTo(wpgNetName);
            }
        }

        /// <summary>
        /// Replaces the site list with the downloaded one and shows it unselected.
        /// </summary>
        private void site_SiteListReceived(object sender, SiteListReceivedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<SiteListReceivedEventArgs>(site_SiteListReceived), new object[] { sender, e });
                return;
            }
            m_siteList = e.SiteList;
            ctrlFullSiteList.LoadSites(m_siteList);
        }
        #endregion



        /// <summary>
        /// The connection tabs are enabled only for ARC Plus entries. The retry interval is loaded
        /// only when it is above zero, so a value of 0 leaves the box unchanged with retry
        /// unchecked. Backup settings load only when a backup exists.
        /// </summary>
        private void ctrlSiteListConnections_SelectorUnitSelected(object sender, SelectorUnitSelectedEventArgs e)
        {
            tabControl1.Enabled = e.Unit != null && e.Unit.SiteLetter == ArcUnitNumber.Unknown;
            if (e.Unit != null && e.Unit.SiteLetter == ArcUnitNumber.Unknown)
            {
                ctrlPrimaryConnection.LoadSettings(m_siteSettings[e.Unit].PrimaryConnection);
                chkKeepConnected.Checked = m_siteSettings[e.Unit].KeepConnected;
                chkRetryPrimary.Checked = m_siteSettings[e.Unit].RetryPrimary > 0;
                chkConnectToBackupAutomatically.Checked = m_siteSettings[e.Unit].ConnectToBackupAutomatically;
                if (chkRetryPrimary.Checked)
                {
                    nudRetryPrimaryInterval.Value = m_siteSettings[e.Unit].RetryPrimary;
                }
                chkEnableBackup.Checked = m_siteSettings[e.Unit].BackupConnection != null;
                if (chkEnableBackup.Checked)
                {
                    ctrlBackupConnection.LoadSettings(m_siteSettings[e.Unit].BackupConnection);
                }
            }
        }

        /// <summary>
        /// Enables controls as a chain: backup enables auto-connect, and auto-connect enables the
        /// retry controls. Turning backup off disables the retry controls directly.
        /// </summary>
        private void chkEnableBackup_CheckedChanged(object sender, EventArgs e)
        {
            ctrlBackupConnection.Enabled = chkEnableBackup.Checked;
            chkConnectToBackupAutomatically.Enabled = chkEnableBackup.Checked;
            if (chkEnableBackup.Checked)
            {
                chkConnectToBackupAutomatically_CheckedChanged(sender, e);
            }
            else
            {
                chkRetryPrimary.Enabled = false;
                nudRetryPrimaryInterval.Enabled = false;
                lblRetryPrimaryUnits.Enabled = false;
            }
        }

        private void chkConnectToBackupAutomatically_CheckedChanged(object sender, EventArgs e)
        {
            chkRetryPrimary.Enabled = chkConnectToBackupAutomatically.Checked;
            nudRetryPrimaryInterval.Enabled = chkConnectToBackupAutomatically.Checked;
            lblRetryPrimaryUnits.Enabled = chkConnectToBackupAutomatically.Checked;
        }

        /// <summary>
        /// Saves the shown site's settings before the selection moves; if validation fails, the
        /// move is cancelled so the user stays on the invalid site.
        /// </summary>
        private void ctrlSiteListConnections_SelectorUnitsSelecting(object sender, CancelableSelectorUnitSelectedEventArgs e)
        {
            if (e.Unit != null)
            {
                bool cancel = false;
                SaveConnectionSettings(e.Unit, ref cancel);
                if (cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Shared by both radio buttons. The site list is usable only in individual mode, and the
        /// editor is usable in universal mode or once a site is selected.
        /// </summary>
        private void optUniversalLogging_CheckedChanged(object sender, EventArgs e)
        {
            ctrlSiteListLogging.Enabled = optIndividualLogging.Checked;
            loggingScheduleEditor1.Enabled = optUniversalLogging.Checked || ctrlSiteListLogging.SelectedSite != null;
        }

        /// <summary>
        /// In individual mode the editor shows the newly selected site's schedule; in universal
        /// mode it keeps the shared values.
        /// </summary>
        private void ctrlSiteListLogging_SelectorUnitSelected(object sender, SelectorUnitSelectedEventArgs e)
        {
            loggingScheduleEditor1.Enabled = optUniversalLogging.Checked || ctrlSiteListLogging.SelectedSite != null;
            if (optIndividualLogging.Checked)
            {
                LoadLoggingSettings(e.Unit);
            }

        }

        /// <summary>
        /// Stores the editor's values into the site being left before the selection changes;
        /// SaveLoggingSettings ignores a null unit.
        /// </summary>
        private void ctrlSiteListLogging_SelectorUnitsSelecting(object sender, CancelableSelectorUnitSelectedEventArgs e)
        {
            SaveLoggingSettings(e.Unit);
        }

        private void chkRetryPrimary_CheckedChanged(object sender, EventArgs e)
        {
            nudRetryPrimaryInterval.Enabled = chkRetryPrimary.Checked;
        }

        #region helpers

        /// <summary>
        /// The port lists of all three connection controls are filled when the form is first shown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ctrlInitialConnectionSettings.InitializePorts();
            ctrlPrimaryConnection.InitializePorts();
            ctrlBackupConnection.InitializePorts();
        }

        /// <summary>
        /// Compares every selected site with the first one on logging enabled, interval and next
        /// log time. Capture fields are compared only when the later site can download captures.
        /// For example, a second site with the same schedule but no capture support counts as equal
        /// even if the first site's capture values differ.
        /// </summary>
        private bool AllLoggingSettingsAreEqual()
        {
            SiteSettings firstSettings = m_siteSettings[m_selectedSites[0]];
            bool returnValue = true;
            if (m_selectedSites.Count > 1)
            {
                for (int i = 1; i < m_selectedSites.Count; i++)
                {
                    SiteSettings nextSetting = m_siteSettings[m_selectedSites[i]];
                    if (nextSetting.LoggingEnabled != firstSettings.LoggingEnabled ||
                        nextSetting.LoggingInterval != firstSettings.LoggingInterval ||
                        nextSetting.NextLog != firstSettings.NextLog)
                    {
                        returnValue = false;
                        break;
                    }
                    else if (nextSetting.AbleToDownloadCaptures)
                    {
                        if (nextSetting.DownloadCapturesEnabled != firstSettings.DownloadCapturesEnabled ||
                            nextSetting.NextDownloadCaptures != firstSettings.NextDownloadCaptures ||
                            nextSetting.DownloadCapturesInterval != firstSettings.DownloadCapturesInterval)
                        {
                            returnValue = false;
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Closing with Cancel asks for confirmation. The download site is cancelled if still
        /// connecting. It is disconnected and disposed only for a new network, because in edit mode
        /// m_site is a site of the live network.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult == DialogResult.Cancel)
            {
                DialogResult result = MessageBox.Show(this, "Are you sure you want to close the " + this.Text + "?", this.Text, MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (m_site != null)
            {
                if (m_site.SiteConnectionState == SiteConnectionState.Connecting)
                {
                    m_site.CancelConnection();
                }
                else if (m_site.SiteConnectionState == SiteConnectionState.Connected && String.IsNullOrEmpty(m_editNetwork))
                {
                    m_site.Disconnect();
                }
                if (String.IsNullOrEmpty(m_editNetwork))
                {
                    m_site.Dispose();
                }

            }
        }

        /// <summary>
        /// Truncates the current time to the whole hour and adds one: 14:37 becomes 15:00 the same
        /// day, and 23:10 becomes midnight the next day.
        /// </summary>
        private static DateTime GetNextHour()
        {
            DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0);
            return dt.AddHours(1);
        }

        /// <summary>
        /// Applies only to ARC Plus entries. Both the primary connection and, if enabled, the
        /// backup connection must validate, or cancel is set and nothing is stored. A retry
        /// interval of 0 is stored when retry is unchecked, matching the greater-than-zero test
        /// used when loading.
        /// </summary>
        private void SaveConnectionSettings(SiteListItem site, ref bool cancel)
        {
            if (site.SiteLetter == ArcUnitNumber.Unknown)
            {
                if (!ctrlPrimaryConnection.ValidateConnectionSettings() ||
                    (chkEnableBackup.Checked && !ctrlBackupConnection.ValidateConnectionSettings()))
                {
                    cancel = true;
                    return;
                }
                m_siteSettings[site].PrimaryConnection = ctrlPrimaryConnection.CreateConnectionSettings();
                m_siteSettings[site].KeepConnected = chkKeepConnected.Checked;
                m_siteSettings[site].BackupConnection = chkEnableBackup.Checked ? ctrlBackupConnection.CreateConnectionSettings() : null;
                m_siteSettings[site].RetryPrimary = chkRetryPrimary.Checked ? (int)nudRetryPrimaryInterval.Value : 0;
                m_siteSettings[site].ConnectToBackupAutomatically = chkConnectToBackupAutomatically.Checked;
            }

        }
        /// <summary>
        /// Copies one site's schedule into the editor; a null item leaves the editor as it is.
        /// </summary>
        private void LoadLoggingSettings(SiteListItem item)
        {
            if (item != null)
            {
                SiteSettings settings = m_siteSettings[item];
                loggingScheduleEditor1.LoggingInterval = settings.LoggingInterval;
                loggingScheduleEditor1.NextLogTime = settings.NextLog;
                loggingScheduleEditor1.LoggingEnabled = settings.LoggingEnabled;
                loggingScheduleEditor1.DownloadCapturesInterval = settings.DownloadCapturesInterval;
                loggingScheduleEditor1.NextDownloadCaptureTime = settings.NextDownloadCaptures;
                loggingScheduleEditor1.DownloadCapturesEnabled = settings.DownloadCapturesEnabled;
            }
        }

        /// <summary>
        /// The inverse of LoadLoggingSettings; the item must already have an entry in
        /// m_siteSettings.
        /// </summary>
        private void SaveLoggingSettings(SiteListItem item)
        {
            if (item != null)
            {
                SiteSettings settings = m_siteSettings[item];
                settings.LoggingEnabled = loggingScheduleEditor1.LoggingEnabled;
                settings.LoggingInterval = loggingScheduleEditor1.LoggingInterval;
                settings.NextLog = loggingScheduleEditor1.NextLogTime;
                settings.DownloadCapturesEnabled = loggingScheduleEditor1.DownloadCapturesEnabled;
                settings.DownloadCapturesInterval = loggingScheduleEditor1.DownloadCapturesInterval;
                settings.NextDownloadCaptures = loggingScheduleEditor1.NextDownloadCaptureTime;
            }
        }

        private void wizNetwork_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the text once, each character followed by a space, and caches it in
        /// s_invalidCharacterList.
        /// </summary>
        private static string GetInvalidCharaceterList()
        {
            if (string.IsNullOrEmpty(s_invalidCharacterList))
            {
                System.Text.StringBuilder list = new System.Text.StringBuilder();
                foreach (char c in s_invalidCharacters)
                {
                    list.Append(c.ToString() + " ");
                }
                s_invalidCharacterList = list.ToString();
            }
            return s_invalidCharacterList;
        }

        #endregion

        /// <summary>
        /// Holds the wizard's working copy of one selected item's settings: site-level connection
        /// values applied by CopyTo(ArcSite) and unit-level logging values applied by
        /// CopyTo(ArcUnit).
        /// </summary>
        private class SiteSettings
        {
            public ConnectionSettings PrimaryConnection
            {
                get;
                set;
            }

            /// <summary>
            /// Null means no backup connection; CopyTo(ArcSite) then sets the site's backup to
            /// null.
            /// </summary>
            public ConnectionSettings BackupConnection
            {
                get;
                set;
            }

            /// <summary>
            /// Retry interval in minutes as shown on the page; 0 means retrying the primary is off.
            /// </summary>
            public int RetryPrimary
            {
                get;
                set;
            }

            public bool KeepConnected
            {
                get;
                set;
            }

            public bool ConnectToBackupAutomatically
            {
                get;
                set;
            }

            public bool LoggingEnabled
            {
                get;
                set;
            }

            public DateTime NextLog
            {
                get;
                set;
            }

            public int LoggingInterval
            {
                get;
                set;
            }

            /// <summary>
            /// True only when built from an ICaptureable unit; items created from the site list
            /// leave it false.
            /// </summary>
            public bool AbleToDownloadCaptures
            {
                get;
                set;
            }

            public bool DownloadCapturesEnabled
            {
                get;
                set;
            }

            public DateTime NextDownloadCaptures
            {
                get;
                set;
            }

            public int DownloadCapturesInterval
            {
                get;
                set;
            }

            public SiteSettings()
            {
            }

            /// <summary>
            /// Captures an existing unit's state. The connection fields come from the unit's site
            /// and are cloned, while the logging and capture fields come from the unit itself.
            /// </summary>
            public SiteSettings(ArcUnit unit)
            {
                this.PrimaryConnection = (ConnectionSettings)unit.MySite.PrimaryConnection.Clone();
                if (unit.MySite.BackupConnection != null)
                {
                    BackupConnection = (ConnectionSettings)unit.MySite.BackupConnection.Clone();
                }
                RetryPrimary = unit.MySite.RetryPrimaryInterval;
                KeepConnected = unit.MySite.KeepConnected;
                ConnectToBackupAutomatically = unit.MySite.ConnectToBackupAutomatically;

                LoggingEnabled = unit.LoggingEnabled;
                NextLog = unit.NextLog;
                LoggingInterval = unit.LoggingInterval;
                if (unit is ICaptureable)
                {
                    ICaptureable cap = unit as ICaptureable;
                    AbleToDownloadCaptures = true;
                    DownloadCapturesEnabled = cap.DownloadCapturesEnabled;
                    NextDownloadCaptures = cap.NextCaptureDownloadTime;
                    DownloadCapturesInterval = cap.DownloadCapturesInterval;
                }
            }

            /// <summary>
            /// For newly selected items: clones the initial connection and points it at the item's
            /// private IP address and port. The other fields keep their default values, so there is
            /// no backup, no retry and logging is off.
            /// </summary>
            public SiteSettings(SiteListItem site, ConnectionSettings initialConnection)
            {
                this.PrimaryConnection = (ConnectionSettings)initialConnection.Clone();
                PrimaryConnection.HostName = site.PrivateIPAddress.ToString();
                PrimaryConnection.Port = site.PortNumber;
            }

            /// <summary>
            /// Writes the connection half to a site, storing clones rather than this object's own
            /// instances.
            /// </summary>
            public void CopyTo(ArcSite site)
            {
                site.PrimaryConnection = (ConnectionSettings)PrimaryConnection.Clone();
                site.BackupConnection = this.BackupConnection != null ? (ConnectionSettings)BackupConnection.Clone() : null;
                site.RetryPrimaryInterval = this.RetryPrimary;
                site.KeepConnected = this.KeepConnected;
                site.ConnectToBackupAutomatically = this.ConnectToBackupAutomatically;
            }

            /// <summary>
            /// Writes the logging half to a unit; capture fields are written only when the unit is
            /// ICaptureable.
            /// </summary>
            public void CopyTo(ArcUnit unit)
            {
                unit.LoggingInterval = LoggingInterval;
                unit.LoggingEnabled = LoggingEnabled;
                unit.NextLog = NextLog;
                if (unit is ICaptureable)
                {
                    (unit as ICaptureable).DownloadCapturesEnabled = this.DownloadCapturesEnabled;
                    (unit as ICaptureable).NextCaptureDownloadTime = this.NextDownloadCaptures;
                    (unit as ICaptureable).DownloadCapturesInterval = this.DownloadCapturesInterval;
                }
            }
        }
    }
}
