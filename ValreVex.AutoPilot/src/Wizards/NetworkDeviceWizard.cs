/*
 * Runs a multi-page wizard that creates a new network device, or edits an existing one, for
 * pinging and SNMP monitoring, and then writes it into the network model and saves it. The pages
 * collect the name, IP address and timeout, the ping and SNMP settings, the MIB files, the OIDs to
 * watch, a channel type and display settings for each OID, and the logging options. The
 * device-settings page must be passed with Next first, because its handler creates m_site and
 * m_unit for a new device and later pages use them. Each OID's channel settings live on the
 * OidChannelData items in lstSelectedOids, and every settings control rebuilds that channel
 * through SaveCurrentOidChannel. The finish page copies everything onto m_unit. It then either
 * builds a fresh channel set or marks unused OID channels obsolete and fills their slots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ValreVex.Core.Encryption;
using ValreVex.Core.UI.Wizard;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Wizards.Snmp;

namespace ValreVex.AutoPilot.Wizards
{
    internal partial class NetworkDeviceWizard : Form
    {
        /// <summary>
        /// True only when the wizard is built from an existing unit. On finish it selects
        /// SaveExistingDevice instead of SaveNewDevice.
        /// </summary>
        bool m_editMode;
        /// <summary>
        /// Set while a stored channel is being pushed into the controls. The ValueChanged events
        /// raised by those assignments then return early in SaveCurrentOidChannel, so they cannot
        /// overwrite the channel being loaded.
        /// </summary>
        bool m_loadingChannelSettings;
        /// <summary>
        /// Holds the meter, status and string panels in the same order as the cboOidDisplayType
        /// items (Meter, Status, Text). cboOidDisplayType_SelectedIndexChanged shows the panel at
        /// the selected index, so the two orders must stay aligned.
        /// </summary>
        List<Control> m_channelSettings = new List<Control>();

        /// <summary>
        /// For a new device both stay null until wpgDeviceSettings_CloseFromNext creates them. The
        /// edit constructor sets them from the unit being edited.
        /// </summary>
        RemoteControls.Snmp.SnmpSite m_site;
        RemoteControls.Snmp.SnmpUnit m_unit;


        public NetworkDeviceWizard()
        {
            InitializeComponent();

            m_channelSettings.Add(tabMeterSettings);
            m_channelSettings.Add(tlpStatusSettings);
            m_channelSettings.Add(tlpStringSettings);

            // These panels sit on the form outside the wizard. Moving them into panChannelSettings
            // and docking them places them on the channel-assignment page, hidden until a channel
            // type is chosen.
            foreach (Control chanSettingControl in m_channelSettings)
            {
                chanSettingControl.Visible = false;
                panChannelSettings.Controls.Add(chanSettingControl);
                chanSettingControl.Dock = DockStyle.Fill;
            }

            // Index 1 is "2c", the default for a new device. Because it is not index 2, the
            // version-3 user name and password stay disabled.
            cboSnmpVersion.SelectedIndex = 1;
            openFileDialog1.InitialDirectory = APPaths.SystemFolders[AutoPilotSystemFolder.CommonApplicationDataFolder];
        }
        /// <summary>
        /// Runs the default setup first, then fills the controls from the unit. Because m_unit is
        /// set here, the device page will not create a new unit.
        /// </summary>
        public NetworkDeviceWizard(ValreVex.RemoteControls.Snmp.SnmpUnit unit)
            : this()
        {
            m_editMode = true;

            m_site = unit.MySite;
            m_unit = unit;

            txtUnitName.Text = unit.UnitName;
            ipIPAddress.Text = unit.IPAddress.ToString();
            numTimeout.Value = unit.Timeout;

            // The version enum is treated as one-based and the combo as zero-based: enum value 2
            // maps to index 1, "2c". The finish page and GetOidValue add 1 back.
            cboSnmpVersion.SelectedIndex = (int)unit.SnmpVersion - 1;
            txtUsername.Text = unit.UserName;
            txtPassword.Text = PasswordEncryptor.DecryptPassword(unit.EncryptedPassword);

            // A ping rate or port of zero or less means the feature is off; the finish page stores
            // -1 for a disabled feature. In that case the numeric boxes keep their defaults (5
            // minutes, port 161) instead of receiving a value below their minimum of 1.
            chkPinging.Checked = unit.PingRate > 0;
            chkSnmp.Checked = unit.Port > 0;

            if (unit.PingRate > 0)
            {
                numPingRate.Value = unit.PingRate;
            }
            if (unit.Port > 0)
            {
                numSnmpPort.Value = unit.Port;
            }

            txtCommunityString.Text = unit.CommunityString;

            // Passing false drops the unit's missing MIB files silently when the form opens. The
            // file-not-found warning appears only when the MIB page is shown.
            LoadMibs(false);

            // Lists only non-obsolete channels that carry an OID, so the ping meter channel is
            // skipped. Each entry keeps its existing channel, which later pre-fills that OID's
            // settings on the channel page.
            foreach (RemoteControls.ObjectModel.IChannel chan in m_unit.AllInputChannels)
            {
                if (chan as RemoteControls.Snmp.IOid != null)
                {
                    RemoteControls.Snmp.IOid oid = (RemoteControls.Snmp.IOid)chan;
                    if (!oid.Obsolete)
                    {
                        OidChannelData oidData = new OidChannelData(oid.OidName, oid.Oid, chan);
                        lvwSelectedOids.Items.Add(new OidListViewItem(oidData));
                    }
                }
            }
        }

        /// <summary>
        /// Creates the site and unit only once, so going Back and then Next again reuses them. The
        /// unit is added to its site here, but the site joins the network only in SaveNewDevice.
        /// </summary>
        private void wpgDeviceSettings_CloseFromNext(object sender, PageEventArgs e)
        {
            if (m_site == null)
            {
                m_site = new RemoteControls.Snmp.SnmpSite();
            }
            if (m_unit == null)
            {
                m_unit = new RemoteControls.Snmp.SnmpUnit(m_site);
                m_unit.UnitId = GetNextUnitNumber();

                m_site.Units.Add(m_unit);
            }
        }


        /// <summary>
        /// Checks the name, then the IP address, then that pinging or SNMP is enabled, and reports
        /// only the first failure. Setting e.Cancel stops the page change.
        /// </summary>
        private void wpgDeviceSettings_BeforeCloseFromNext(object sender, PageClosingEventArgs e)
        {
            string errorMessage = null;

            if (string.IsNullOrEmpty(txtUnitName.Text))
            {
                errorMessage = "Please enter a name for this device.";
            }
            else if (!IsIPValid(ipIPAddress.Text))
            {
                errorMessage = "Please enter a valid IP Address.";
            }
            else if (!chkPinging.Checked && !chkSnmp.Checked)
            {
                errorMessage = "Please enable pinging and/or SNMP management.";
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                MessageBox.Show(this, errorMessage, this.Text);
                e.Cancel = true;
            }
        }

        private void chkSnmp_CheckedChanged(object sender, EventArgs e)
        {
            tlpSnmp.Enabled = chkSnmp.Checked;
        }

        private void chkPinging_CheckedChanged(object sender, EventArgs e)
        {
            numPingRate.Enabled = chkPinging.Checked;
        }

        private void cboSnmpVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 2 is "3". Only SNMP version 3 enables the user name and password fields.
            tlpSnmpVersion3.Enabled = (cboSnmpVersion.SelectedIndex == 2);
        }

        /// <summary>
        /// Without SNMP, the MIB, OID, channel and logging pages are all skipped, so
        /// wpgLogging_ShowFromNext never loads the logging settings in that case.
        /// </summary>
        private void wpgSnmp_CloseFromNext(object sender, PageEventArgs e)
        {
            if (!chkSnmp.Checked)
                e.Page = wpgFinish; //skip the OID assignment part of the wizard
        }

        private void btnAddMib_Click(object sender, EventArgs e)
        {
            // Clearing FileName keeps the previous selection out of the dialog. Several files can
            // be chosen at once, and paths already in the list are ignored.
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string fileName in openFileDialog1.FileNames)
                {
                    if (!lstMibs.Items.Contains(fileName))
                        lstMibs.Items.Add(fileName);
                }
            }
        }

        private void btnRemoveMib_Click(object sender, EventArgs e)
        {
            // Relies on the Remove button being enabled only while a MIB is selected, which
            // lstMibs_SelectedIndexChanged enforces.
            string item = lstMibs.SelectedItem.ToString();
            lstMibs.Items.Remove(lstMibs.SelectedItem);
        }

        private void lstMibs_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemoveMib.Enabled = (lstMibs.SelectedIndex >= 0);
        }

        private void wpgMibs_ShowFromNext(object sender, EventArgs e)
        {
            // Runs every time the page is reached with Next, so a version change on the SNMP page
            // adds or removes the v2c MIBs. Warnings about the unit's missing MIB files are shown
            // here.
            LoadMibs(true);
        }

        private void btnAddManualOid_Click(object sender, EventArgs e)
        {
            using (NewOidDialog dlg = new NewOidDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Duplicate OIDs may be added to this list. The channel page keeps only one
                    // entry per complete OID.
                    lvwSelectedOids.Items.Add(new OidListViewItem(dlg.Oid));
                }
            }
        }

        private void btnRemoveAllManualOids_Click(object sender, EventArgs e)
        {
            // Removing OIDs here also removes them from lstSelectedOids the next time the channel
            // page is shown, because that list is rebuilt from this one.
            lvwSelectedOids.Items.Clear();
        }

        private void btnRemoveManualOid_Click(object sender, EventArgs e)
        {
            lvwSelectedOids.Items.Remove(lvwSelectedOids.SelectedItems[0]);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
      
            // The browser receives copies of the current OID and MIB lists, plus a callback that
            // reads live values using the form's current connection settings.
            List<OidChannelData> oids = new List<OidChannelData>();
            List<string> mibs = new List<string>();

            foreach (OidListViewItem lvItem in lvwSelectedOids.Items)
            {
                oids.Add(lvItem.Oid);
            }
            foreach (string item in lstMibs.Items)
            {
                mibs.Add(item);
            }

            using (MibBrowser mibBrowser = new MibBrowser(mibs, oids, new MibBrowser.OidValueReader(o => GetOidValue(o))))
            {
                if (mibBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    // On OK the browser's selection replaces the whole list; on Cancel the list is
                    // left unchanged.
                    lvwSelectedOids.Items.Clear();
                    foreach (OidChannelData selectedOid in mibBrowser.GetSelectedOids())
                    {
                        lvwSelectedOids.Items.Add(new OidListViewItem(selectedOid));
                    }
                }
            }
        }

        private void lvwSelectedOids_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemoveManualOid.Enabled = (lvwSelectedOids.SelectedItems.Count > 0);

        }

        private object GetOidValue(string oid)
        {
            // Uses the values currently in the controls, not the values saved on the unit, so the
            // browser can test settings before the wizard finishes.
            return RemoteControls.Snmp.NetworkManager.Instance.ReadOidValue(ipIPAddress.Value, (int)numSnmpPort.Value, oid,
                txtCommunityString.Text, (nsoftware.IPWorksSNMP.SnmpmgrSNMPVersions)(cboSnmpVersion.SelectedIndex + 1),
                txtUsername.Text, txtPassword.Text);
        }

        /// <summary>
        /// Rebuilds the channel list from the OID list view, keeping the first entry for each
        /// complete OID. Channels already configured on the previous list are then copied onto the
        /// new entries by OID. Example: a list view of A, B, A with A previously set to a meter
        /// produces A (meter) and B (no channel).
        /// </summary>
        private void wpgSnmpChannels_ShowFromNext(object sender, EventArgs e)
        {
            //load up the "uniqued oid" list collection with the selected oids:
            OidChannelDataDictionary uniquedOids = new OidChannelDataDictionary();
            foreach (OidListViewItem lvItem in lvwSelectedOids.Items)
            {
                if (!uniquedOids.Contains(lvItem.Oid.CompleteOid))
                    uniquedOids.Add(lvItem.Oid);
            }

            //pass along the channel info for the ones we've already added:
            foreach (OidChannelData item in lstSelectedOids.Items)
            {
                if (uniquedOids.Contains(item.CompleteOid))
                {
                    uniquedOids[item.CompleteOid].Channel = item.Channel;
                }
            }

            lstSelectedOids.Items.Clear();
            foreach (OidChannelData oid in uniquedOids)
            {
                lstSelectedOids.Items.Add(oid);
            }

            // Resetting the type hides every panel and restores the default control values.
            // Items.Clear has removed the selection, so the saves those resets trigger find no
            // item and do nothing.
            cboOidDisplayType.SelectedIndex = -1;
        }

        /// <summary>
        /// When the user picks a type, every reset assignment fires a save that already uses the
        /// new type. The explicit save at the end then stores a channel of that type built from the
        /// full set of defaults. During loading these saves are suppressed, and LoadChannel fills
        /// in the stored values afterwards.
        /// </summary>
        private void cboOidDisplayType_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (Control c in m_channelSettings)
                c.Visible = false;

            ResetChannelSettings();
            if (cboOidDisplayType.SelectedIndex >= 0)
            {
                m_channelSettings[cboOidDisplayType.SelectedIndex].Visible = true;

                SaveCurrentOidChannel();
            }
        }

        private void lstSelectedOids_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's index must be set before LoadChannel, because changing it resets every
            // control. The list's Click event is wired here too, so clicking the current item
            // again reloads it.
            m_loadingChannelSettings = true;

            cboOidDisplayType.Enabled = (lstSelectedOids.SelectedIndex >= 0);
            numOidPollingRate.Enabled = (lstSelectedOids.SelectedIndex >= 0);

            if (lstSelectedOids.SelectedIndex >= 0)
            {
                OidChannelData data = lstSelectedOids.SelectedItem as OidChannelData;
                if (data != null )

                {
                    if (data.Channel != null)
                    {
                        // Types are matched exactly with GetType. A channel of any other exact
                        // type leaves the combo and the controls as they were.
                        if (data.Channel.GetType() == typeof(RemoteControls.Snmp.SnmpMeterChannel))
                        {
                            cboOidDisplayType.SelectedIndex = 0;
                            LoadChannel((RemoteControls.Snmp.SnmpMeterChannel)data.Channel);
                        }
                        else if (data.Channel.GetType() == typeof(RemoteControls.Snmp.SnmpStatusChannel))
                        {
                            cboOidDisplayType.SelectedIndex = 1;
                            LoadChannel((RemoteControls.Snmp.SnmpStatusChannel)data.Channel);
                        }
                        else if (data.Channel.GetType() == typeof(RemoteControls.Snmp.SnmpStringChannel))
                        {
                            cboOidDisplayType.SelectedIndex = 2;
                            LoadChannel((RemoteControls.Snmp.SnmpStringChannel)data.Channel);
                        }

                    }
                    else
                    {
                        // An OID that has no channel yet hides all panels until the user picks a
                        // type.
                        cboOidDisplayType.SelectedIndex = -1;
                    }
                }
            }

            m_loadingChannelSettings = false;
        }

        private void channelSetting_ValueChanged(object sender, EventArgs e)
        {
            // One handler serves every settings control, and each change rebuilds the selected
            // OID's whole channel.
            SaveCurrentOidChannel();
        }

        private void numMeterChannel_Validating(object sender, CancelEventArgs e)
        {
            // Also saves when focus leaves a meter numeric box, so the value is captured even if
            // ValueChanged has not fired yet.
            SaveCurrentOidChannel();
        }


        private void wpgLogging_ShowFromNext(object sender, EventArgs e)
        {
            // m_unit is non-null here because the device page has been passed.
            loggingTimeZone1.LoadSettings<RemoteControls.Snmp.SnmpUnit>(m_unit);
        }

        private void wpgFinish_CloseFromBack(object sender, PageEventArgs e)
        {
            // Mirrors the forward skip in wpgSnmp_CloseFromNext, so Back from the finish page
            // returns to the SNMP page.
            if (!chkSnmp.Checked)
                e.Page = wpgSnmp; //jumped ahead here due to lack of SNMP support.  Need to jump back here as well.
        }

        private void wpgFinish_CloseFromNext(object sender, PageEventArgs e)
        {
            // Copies every page value onto the unit before saving. A disabled port or ping rate is
            // stored as -1, which the edit constructor reads back as off.
            m_unit.UnitName = txtUnitName.Text;
            m_unit.IPAddress = System.Net.IPAddress.Parse(ipIPAddress.Text);
            m_unit.Timeout = (int)numTimeout.Value;
            m_unit.SnmpVersion = (nsoftware.IPWorksSNMP.SnmpmgrSNMPVersions)(cboSnmpVersion.SelectedIndex + 1);
            m_unit.UserName = txtUsername.Text;
            m_unit.EncryptedPassword = PasswordEncryptor.EncryptPassword(txtPassword.Text);
            m_unit.Port = (chkSnmp.Checked ? (int)numSnmpPort.Value : -1);
            m_unit.CommunityString = txtCommunityString.Text;
            m_unit.PingRate = (chkPinging.Checked ? (int)numPingRate.Value : -1);

            loggingTimeZone1.SaveSettings<RemoteControls.Snmp.SnmpUnit>(m_unit);

            // The unit's MIB list is replaced with the current list box contents, including the
            // built-in MIB paths added by LoadMibs.
            m_unit.Mibs.Clear();
            for (int i = 0; i < lstMibs.Items.Count; i++)
            {
                m_unit.Mibs.Add(lstMibs.Items[i].ToString());
            }
            if (m_editMode)
            {
                SaveExistingDevice();
            }
            else
            {
                SaveNewDevice();
            }

            // Raised only after the device has been saved.
            m_site.RaiseConfigurationChanged();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Asks for confirmation only when the dialog result is Cancel. Answering No cancels
            // the close.
            base.OnFormClosing(e);
            if (this.DialogResult == DialogResult.Cancel && MessageBox.Show(this, "Are you sure you want to close the wizard?", this.Text, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        private static bool IsIPValid(string ipAddress)
        {
            System.Net.IPAddress theIP;

            if (System.Net.IPAddress.TryParse(ipAddress, out theIP) == false)
            {
                return false;
            }

            if (theIP.Equals(System.Net.IPAddress.None))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the highest unit id across all sites plus one, or 0 when there are no units.
        /// Example: ids 0, 3 and 1 give 4. Reader locks are held on the site list and on each
        /// site's unit list while scanning.
        /// </summary>
        private static int GetNextUnitNumber()
        {
            int next = 0;

            using (RemoteControls.Snmp.NetworkManager.Instance.MyNetwork.Sites.CreateReaderLock())
            {
                foreach (RemoteControls.ObjectModel.IRemoteControlSite thisSite in RemoteControls.Snmp.NetworkManager.Instance.MyNetwork.Sites)
                {
                    using (thisSite.Units.CreateReaderLock())
                    {
                        foreach (RemoteControls.ObjectModel.IUnit thisUnit in thisSite.Units)
                        {
                            if (thisUnit.UnitId >= next)
                            {
                                next = thisUnit.UnitId + 1;
                            }
                        }
                    }
                }
            }

            return next;
        }

        /// <summary>
        /// Makes sure both v1 MIBs are present and removes both v2c MIBs, then re-adds the v2c pair
        /// for any version other than "1". This way the built-in MIBs follow the currently selected
        /// version. The unit's stored MIBs that exist on disk are merged in afterwards.
        /// </summary>
        private void LoadMibs(bool showFileMissingWarning)
        {
            string path = ValreVex.AutoPilot.Framework.APPaths.SystemFiles[ValreVex.AutoPilot.Framework.AutoPilotSystemFile.SnmpV1Mib];
            string path2 = ValreVex.AutoPilot.Framework.APPaths.SystemFiles[ValreVex.AutoPilot.Framework.AutoPilotSystemFile.SnmpV1Mib1Traps];
            string path3 = ValreVex.AutoPilot.Framework.APPaths.SystemFiles[ValreVex.AutoPilot.Framework.AutoPilotSystemFile.SnmpV2cMibMain];
            string path4 = ValreVex.AutoPilot.Framework.APPaths.SystemFiles[ValreVex.AutoPilot.Framework.AutoPilotSystemFile.SnmpV2cMib1Traps];
            if (!lstMibs.Items.Contains(path))
                lstMibs.Items.Add(path);

            if (!lstMibs.Items.Contains(path2))
                lstMibs.Items.Add(path2);

            if (lstMibs.Items.Contains(path3))
                lstMibs.Items.Remove(path3);

            if (lstMibs.Items.Contains(path4))
                lstMibs.Items.Remove(path4);

            if (cboSnmpVersion.SelectedIndex != 0)
            {
                path = ValreVex.AutoPilot.Framework.APPaths.SystemFiles[ValreVex.AutoPilot.Framework.AutoPilotSystemFile.SnmpV2cMibMain];
                path2 = ValreVex.AutoPilot.Framework.APPaths.SystemFiles[ValreVex.AutoPilot.Framework.AutoPilotSystemFile.SnmpV2cMib1Traps];

                if (!lstMibs.Items.Contains(path))
                    lstMibs.Items.Add(path);

                if (!lstMibs.Items.Contains(path2))
                    lstMibs.Items.Add(path2);
            }

            // Requires m_unit: the edit constructor sets it, and for a new device the device page
            // creates it before the MIB page appears.
            foreach (string item in m_unit.Mibs)
            {
                if (File.Exists(item))
                {
                    if (!lstMibs.Items.Contains(item))
                    {
                        lstMibs.Items.Add(item);
                    }
                }
                else if (showFileMissingWarning)
                {
                    MessageBox.Show(this, "Unable to load MIB file: File not found.\r\n\r\n" + item, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Restores the designer's defaults. Each assignment can raise ValueChanged and so reach
        /// SaveCurrentOidChannel.
        /// </summary>
        private void ResetChannelSettings()
        {
            tabMeterSettings.SelectedIndex = 0;

            txtMeterChannelLabel.Text = "";
            txtMeterChannelUnits.Text = "";
            cboMeterChannelDecPlaces.SelectedIndex = 0;

            numMeterChannel2U.Value = 9999;
            numMeterChannel1U.Value = 9999;
            numMeterChannel1L.Value = -9999;
            numMeterChannel2L.Value = -9999;
            numMeterMin.Value = 0;
            numMeterMax.Value = 100;
            numMultiplier.Value = 1.0M;
            chkOpaque.Checked = false;

            clrMeterChannel2U.Color = clrMeterChannel2U.DefaultColor;
            clrMeterChannel1U.Color = clrMeterChannel1U.DefaultColor;
            clrMeterChannelNormal.Color = clrMeterChannelNormal.DefaultColor;
            clrMeterChannel1L.Color = clrMeterChannel1L.DefaultColor;
            clrMeterChannel2L.Color = clrMeterChannel2L.DefaultColor;


            txtStatusChannelOffLabel.Text = "";
            txtStatusChannelOnLabel.Text = "";
            clrStatusChannelOffColor.Color = clrStatusChannelOffColor.DefaultColor;
            clrStatusChannelOnColor.Color = clrStatusChannelOnColor.DefaultColor;
            txtOnString.Text = "True";

            txtStringChannelLabel.Text = "";
            chkIsUptime.Checked = false;
        }

        // This function will save the OIDChannel settings of the OID in question
        private void SaveCurrentOidChannel()
        {
            if (m_loadingChannelSettings == true)
                return;

            OidChannelData currentOid = lstSelectedOids.SelectedItem as OidChannelData;
            if (currentOid != null)
            {
                switch (cboOidDisplayType.SelectedIndex)
                {
                    case 0:
                        currentOid.Channel = CreateMeterChannel();
                        break;
                    case 1:
                        currentOid.Channel = CreateStatusChannel();
                        break;
                    case 2:
                        currentOid.Channel = CreateStringChannel();
                        break;
                    default:
                        break;
                }

                RemoteControls.Snmp.IOid thisOid = currentOid.Channel as RemoteControls.Snmp.IOid;
                if (thisOid != null)
                {
                    thisOid.Oid = currentOid.CompleteOid;
                    thisOid.OidName = currentOid.Name;
                    thisOid.PollingRate = TimeSpan.FromSeconds((double)numOidPollingRate.Value);
                }
            }
        }

        private RemoteControls.Snmp.SnmpMeterChannel CreateMeterChannel()
        {
            RemoteControls.Snmp.SnmpMeterChannel chan = new RemoteControls.Snmp.SnmpMeterChannel(m_unit);

            chan.Label = txtMeterChannelLabel.Text;
            chan.Units = txtMeterChannelUnits.Text;
            // The decimal-places items run "0" to "4", so the selected index equals the number of
            // places.
            chan.DecimalPlaces = cboMeterChannelDecPlaces.SelectedIndex;
            chan.Value2U = (float)numMeterChannel2U.Value;
            chan.Value1U = (float)numMeterChannel1U.Value;
            chan.Value1L = (float)numMeterChannel1L.Value;
            chan.Value2L = (float)numMeterChannel2L.Value;
            chan.MaximumValue = (float)numMeterMax.Value;
            chan.MinimumValue = (float)numMeterMin.Value;
            chan.Multiplier = (float)numMultiplier.Value;
            chan.OpaqueFloat = chkOpaque.Checked;
            chan.ColorHigh2 = clrMeterChannel2U.Color;
            chan.ColorHigh1 = clrMeterChannel1U.Color;
            chan.ColorNormal = clrMeterChannelNormal.Color;
            chan.ColorLow1 = clrMeterChannel1L.Color;
            chan.ColorLow2 = clrMeterChannel2L.Color;

            return chan;
        }

        private RemoteControls.Snmp.SnmpStatusChannel CreateStatusChannel()
        {
            RemoteControls.Snmp.SnmpStatusChannel chan = new RemoteControls.Snmp.SnmpStatusChannel(m_unit);

            chan.LabelOn = txtStatusChannelOnLabel.Text;
            chan.LabelOff = txtStatusChannelOffLabel.Text;
            chan.ColorOn = clrStatusChannelOnColor.Color;
            chan.ColorOff = clrStatusChannelOffColor.Color;
            chan.OnString = txtOnString.Text;

            return chan;
        }

        private RemoteControls.Snmp.SnmpStringChannel CreateStringChannel()
        {
            RemoteControls.Snmp.SnmpStringChannel chan = new RemoteControls.Snmp.SnmpStringChannel(m_unit);

            chan.Label = txtStringChannelLabel.Text;
            chan.IsUptime = chkIsUptime.Checked;

            return chan;
        }

        /// <summary>
        /// The reverse of CreateMeterChannel: float values become decimals for the numeric boxes,
        /// and the polling rate is shown in whole seconds, so 90 seconds appears as 90.
        /// </summary>
        private void LoadChannel(RemoteControls.Snmp.SnmpMeterChannel chan)
        {
            txtMeterChannelLabel.Text = chan.Label;
            txtMeterChannelUnits.Text = chan.Units ;
            cboMeterChannelDecPlaces.SelectedIndex = chan.DecimalPlaces;

            numMeterChannel2U.Value = (decimal)chan.Value2U;
            numMeterChannel1U.Value = (decimal)chan.Value1U;
            numMeterChannel1L.Value = (decimal)chan.Value1L;
            numMeterChannel2L.Value = (decimal)chan.Value2L;
            numMeterMin.Value = (decimal)chan.MinimumValue;
            numMeterMax.Value = (decimal)chan.MaximumValue;
            numMultiplier.Value = (decimal)chan.Multiplier;
            chkOpaque.Checked = chan.OpaqueFloat;

            clrMeterChannel2U.Color = chan.ColorHigh2;
            clrMeterChannel1U.Color = chan.ColorHigh1;
            clrMeterChannelNormal.Color = chan.ColorNormal;
            clrMeterChannel1L.Color = chan.ColorLow1;
            clrMeterChannel2L.Color = chan.ColorLow2;

            numOidPollingRate.Value = (decimal)chan.PollingRate.TotalSeconds;
        }

        private void LoadChannel(RemoteControls.Snmp.SnmpStatusChannel chan)
        {
            txtStatusChannelOnLabel.Text = chan.LabelOn;
            txtStatusChannelOffLabel.Text = chan.LabelOff;
            clrStatusChannelOnColor.Color = chan.ColorOn;
            clrStatusChannelOffColor.Color = chan.ColorOff;
            txtOnString.Text = chan.OnString;

            numOidPollingRate.Value = (decimal)chan.PollingRate.TotalSeconds;
        }

        private void LoadChannel(RemoteControls.Snmp.SnmpStringChannel chan)
        {
            txtStringChannelLabel.Text = chan.Label;
            chkIsUptime.Checked = chan.IsUptime;

            numOidPollingRate.Value = (decimal)chan.PollingRate.TotalSeconds;
        }

        /// <summary>
        /// Starts the channel collections empty and adds the ping-response meter first. Each OID
        /// with a typed channel is then added; OIDs with no type are skipped by AddChannel. Finally
        /// the site joins the network and the network is written to the user network file.
        /// </summary>
        private void SaveNewDevice()
        {
            m_unit.MeterChannels.Clear();
            m_unit.StatusChannels.Clear();
            m_unit.CommandChannels.Clear();
            m_unit.StringChannels.Clear();

            m_unit.MeterChannels.Add(new RemoteControls.Snmp.PingResponseMeterChannel(m_unit));

            foreach (OidChannelData item in lstSelectedOids.Items)
            {
                AddChannel(item);
            }

            RemoteControls.Snmp.NetworkManager.Instance.MyNetwork.Sites.Add(m_site);
            RemoteControls.Snmp.NetworkManager.Instance.MyNetwork.SaveToFile(APPaths.UserFiles[AutoPilotUserFile.Network]);
        }

        private void AddChannel(OidChannelData oid)
        {
            // Dispatches on the runtime type of the channel. An OID whose channel is null matches
            // none of the branches and is not added.
            if (oid.Channel is RemoteControls.Snmp.SnmpMeterChannel)
            {
                AddChannel(oid, m_unit.MeterChannels);
            }
            else if (oid.Channel is RemoteControls.Snmp.SnmpStatusChannel)
            {
                AddChannel(oid, m_unit.StatusChannels);
            }
            else if (oid.Channel is RemoteControls.Snmp.SnmpStringChannel)
            {
                AddChannel(oid, m_unit.StringChannels);
            }
        }

        /// <summary>
        /// Reuses the number of the first obsolete channel by removing it and adding the new
        /// channel in its place. Otherwise the channel gets the highest number plus one. Example:
        /// meter numbers 0, 1 and 2 with 1 obsolete give the new channel 1; with none obsolete it
        /// gets 3.
        /// </summary>
        private static void AddChannel<T>(OidChannelData oid, RemoteControls.ObjectModel.ChannelCollection<T> channels) where T : RemoteControls.ObjectModel.IChannel
        {
            RemoteControls.ObjectModel.IChannel chan = GetReusableChannel(channels);
            int channelNumber;

            //this is a new channel, get its number:
            if (chan == null)
            {
                chan = oid.Channel;
                channelNumber = GetNextChannelNumber(channels);
            }
            else
            {
                channelNumber = chan.ChannelNumber;
                channels.Remove((T)chan);
                chan = oid.Channel;
            }

            chan.ChannelNumber = channelNumber;
            channels.Add((T)chan);
        }

        private static RemoteControls.ObjectModel.IChannel GetReusableChannel<T>(RemoteControls.ObjectModel.ChannelCollection<T> channels) where T : RemoteControls.ObjectModel.IChannel
        {
            foreach (T chan in channels)
            {
                RemoteControls.Snmp.IOid oid = chan as RemoteControls.Snmp.IOid;
                if (oid != null && oid.Obsolete)
                {
                    return chan;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 for an empty collection; otherwise the highest channel number plus one.
        /// </summary>
        private static int GetNextChannelNumber<T>(RemoteControls.ObjectModel.ChannelCollection<T> channels) where T : RemoteControls.ObjectModel.IChannel
        {
            int next = 0;
            foreach (T chan in channels)
            {
                if (chan.ChannelNumber >= next)
                {
                    next = chan.ChannelNumber + 1;
                }
            }

            return next;
        }

        /// <summary>
        /// Marks the channels that are no longer used as obsolete first, so AddChannel can take
        /// their slots. Next it adds channels for OIDs with no live channel, then copies the
        /// wizard's settings onto the live channels. Example: changing an OID from meter to status
        /// makes the old meter obsolete, so the OID is added as a new status channel.
        /// </summary>
        private void SaveExistingDevice()
        {
            SetObsoleteChannels(m_unit.MeterChannels);
            SetObsoleteChannels(m_unit.StatusChannels);
            SetObsoleteChannels(m_unit.StringChannels);

            foreach (OidChannelData oid in lstSelectedOids.Items)
            {
                if (!ChannelExists(oid))
                {
                    AddChannel(oid);
                }
            }

            UpdateChannelSettings();

            RemoteControls.Snmp.NetworkManager.Instance.MyNetwork.SaveToFile();
        }

        /// <summary>
        /// Copies the wizard-built settings onto the unit's live channel with the same OID, keeping
        /// that channel object in the unit. Entries with no configured channel are skipped.
        /// </summary>
        private void UpdateChannelSettings()
        {
            foreach (OidChannelData oid in lstSelectedOids.Items)
            {
                RemoteControls.ObjectModel.IChannel channel = GetChannel(oid);
                RemoteControls.Snmp.IOid thisOid = oid.Channel as RemoteControls.Snmp.IOid;
                if (channel != null && thisOid != null)
                {
                    thisOid.CopyTo(channel);
                }
            }
        }

        /// <summary>
        /// Sets the obsolete flag on every OID channel whose OID and exact type no longer appear in
        /// the list. It never clears a flag that is already set.
        /// </summary>
        private void SetObsoleteChannels<T>(RemoteControls.ObjectModel.ChannelCollection<T> channels) where T : RemoteControls.ObjectModel.IChannel
        {
            foreach (T thisChan in channels)
            {
                RemoteControls.Snmp.IOid oid = thisChan as RemoteControls.Snmp.IOid;
                if (oid != null && !ChannelStillInUse(thisChan))
                {
                    oid.Obsolete = true;
                }
            }
        }

        /// <summary>
        /// Matches by OID alone across the meter, status and string collections. A type change
        /// still leads to a new channel because SetObsoleteChannels has already retired the old
        /// one.
        /// </summary>
        private bool ChannelExists(OidChannelData oid)
        {
            return (ChannelExists<RemoteControls.ObjectModel.IMeterChannel>(m_unit.MeterChannels, oid) ||
                ChannelExists<RemoteControls.ObjectModel.IStatusChannel>(m_unit.StatusChannels, oid) ||
                ChannelExists<RemoteControls.ObjectModel.IStringChannel>(m_unit.StringChannels, oid));
        }

        private static bool ChannelExists<T>(RemoteControls.ObjectModel.ChannelCollection<T> channels, OidChannelData oid) where T : RemoteControls.ObjectModel.IChannel
        {
            bool found = false;
            foreach (T chan in channels)
            {
                RemoteControls.Snmp.IOid thisOid = chan as RemoteControls.Snmp.IOid;
                if (thisOid != null && !thisOid.Obsolete && thisOid.Oid == oid.CompleteOid)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Returns the first non-obsolete input channel whose OID matches, or null when there is
        /// none.
        /// </summary>
        private RemoteControls.ObjectModel.IChannel GetChannel(OidChannelData oid)
        {
            foreach (RemoteControls.ObjectModel.IChannel chan in m_unit.AllInputChannels)
            {
                RemoteControls.Snmp.IOid thisOid = chan as RemoteControls.Snmp.IOid;
                if (thisOid != null && !thisOid.Obsolete && thisOid.Oid == oid.CompleteOid)
                {
                    return chan;
                }
            }

            return null;
        }

        /// <summary>
        /// A channel counts as in use only when a list entry has the same complete OID and a
        /// configured channel of exactly the same runtime type.
        /// </summary>
        private bool ChannelStillInUse(RemoteControls.ObjectModel.IChannel channel)
        {
            RemoteControls.Snmp.IOid oid = channel as RemoteControls.Snmp.IOid;
            if (oid == null)
                return false;

            foreach (OidChannelData calcChannel in lstSelectedOids.Items)
            {
                if (calcChannel.CompleteOid == oid.Oid && calcChannel.Channel != null && calcChannel.Channel.GetType() == channel.GetType())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
