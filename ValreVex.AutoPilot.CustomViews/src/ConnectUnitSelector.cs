/*
 * Network selector extended with a unit list and a backup-connection checkbox. Choosing a network
 * fills the unit list from SiteManager. Choosing a unit sets Unit and enables the checkbox only
 * when the unit's site reports a backup connection. The checkbox is stored in Channel, 1 for
 * backup and 0 otherwise. SetSource applies the base values, then preselects the stored unit if
 * the list holds it.
 */
using System;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
    public class ConnectUnitSelector : NetworkSelector
    {
        /// <summary>
        /// When null, every unit is listed; otherwise only units whose runtime type is assignable
        /// to it.
        /// </summary>
        private Type m_unitType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkConnectToBackup;
        protected System.Windows.Forms.ComboBox cboUnit;

        public ConnectUnitSelector()
        {
            InitializeComponent();
            // Channel 0 is the value used whenever backup is not chosen.
            Channel = 0;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before the filter type is
        /// stored.
        /// </summary>
        public ConnectUnitSelector(Type unitType) : this()
        {
            m_unitType = unitType;
        }

        private void InitializeComponent()
        {
			this.label2 = new System.Windows.Forms.Label();
			this.cboUnit = new System.Windows.Forms.ComboBox();
			this.chkConnectToBackup = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// cboNetwork
			// 
			this.cboNetwork.SelectedIndexChanged += new System.EventHandler(this.cboNetwork_SelectedIndexChanged);
			// 
			// chkAutoSetProperties
			// 
			this.chkAutoSetProperties.Location = new System.Drawing.Point(3, 82);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(28, 13);
			this.label2.TabIndex = 8;
			this.label2.Text = "Site:";
			// 
			// cboUnit
			// 
			this.cboUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cboUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUnit.Location = new System.Drawing.Point(56, 32);
			this.cboUnit.Name = "cboUnit";
			this.cboUnit.Size = new System.Drawing.Size(200, 21);
			this.cboUnit.TabIndex = 9;
			this.cboUnit.SelectedIndexChanged += new System.EventHandler(this.cboUnit_SelectedIndexChanged);
			// 
			// chkConnectToBackup
			// 
			this.chkConnectToBackup.AutoSize = true;
			this.chkConnectToBackup.Location = new System.Drawing.Point(3, 59);
			this.chkConnectToBackup.Name = "chkConnectToBackup";
			this.chkConnectToBackup.Size = new System.Drawing.Size(117, 17);
			this.chkConnectToBackup.TabIndex = 10;
			this.chkConnectToBackup.Text = "Connect to backup";
			this.chkConnectToBackup.UseVisualStyleBackColor = true;
			this.chkConnectToBackup.CheckedChanged += new System.EventHandler(this.chkConnectToBackup_CheckedChanged);
			// 
			// ConnectUnitSelector
			// 
			this.Controls.Add(this.cboUnit);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.chkConnectToBackup);
			this.Name = "ConnectUnitSelector";
			this.Size = new System.Drawing.Size(256, 112);
			this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
			this.Controls.SetChildIndex(this.chkConnectToBackup, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.cboUnit, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cboNetwork, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
        }

        private void chkConnectToBackup_CheckedChanged(object sender, EventArgs e)
        {
            Channel = chkConnectToBackup.Checked ? 1 : 0;
        }

        private void cboNetwork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadUnits(cboNetwork.Text);

            // The checkbox stays disabled until a unit is chosen again; its checked state and
            // Channel are left as they were.
            chkConnectToBackup.Enabled = false;
        }

        protected void LoadUnits(string networkName)
        {
            cboUnit.Items.Clear();
            // An unknown network name leaves the unit list empty.
            if (SiteManager.Networks.Contains(networkName))
            {
                INetwork network = SiteManager.Networks[networkName];
                using (network.Sites.CreateReaderLock())
                {
                    foreach (IRemoteControlSite site in network.Sites)
                    {
                        // Units are sorted by name within each site, but sites keep collection
                        // order, so the list is grouped by site.
                        foreach (IUnit u in site.Units.GetSorted((IUnit a, IUnit b) =>
                        {
                            return a.UnitName.CompareTo(b.UnitName);
                        }))
                        {
                            if (m_unitType == null || m_unitType.IsAssignableFrom(u.GetType()))
                            {
                                cboUnit.Items.Add(u);
                            }
                        }
                    }
                } // using readerLock
            } // if contains Network
        }

        private void cboUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            IUnit unit = cboUnit.SelectedItem as IUnit;
            if(unit != null)
            {
                Unit = unit.UnitId;
                IUserConnectable connectable = unit.MySite as IUserConnectable;
                if(connectable != null && connectable.BackupConnectionAvailable)
                {
                    chkConnectToBackup.Enabled = true;
                }
                else
                {
                    // Without backup support the box is cleared and Channel reset, so an earlier
                    // backup choice does not carry over to this unit.
                    chkConnectToBackup.Enabled = false;
                    chkConnectToBackup.Checked = false;
                    Channel = 0;
                }
            }
            else
            {
                // With no unit selected, Channel returns to 0 and the box is disabled, but its
                // checked state is not changed.
                chkConnectToBackup.Enabled = false;
                Channel = 0;
            }
        }

		public override void SetSource(ChannelAdaptor adaptor)
		{
			base.SetSource (adaptor);
			if(SiteManager.Networks.Contains(Network))
			{
				IUnit unit = SiteManager.Networks[Network].GetUnit(Unit);
				// The unit is preselected only if cboUnit already holds it; otherwise the list
				// selection is left as it is.
				if(unit != null && cboUnit.Items.Contains(unit))
				{
					// A changed index raises cboUnit_SelectedIndexChanged, which sets Unit and may
					// reset Channel to 0 before the checkbox is restored below.
					cboUnit.SelectedIndex = cboUnit.Items.IndexOf(unit);
					IUserConnectable connectable = unit.MySite as IUserConnectable;
					if(connectable != null && connectable.BackupConnectionAvailable)
					{
						chkConnectToBackup.Enabled = true;
						// Any channel above 0 counts as backup: ChannelNumber 1 checks the box and
						// 0 clears it. If the state changes, the CheckedChanged handler writes
						// Channel back as 1 or 0.
						chkConnectToBackup.Checked = adaptor.ChannelNumber > 0;
					}
					else
					{
						chkConnectToBackup.Enabled = false;
						chkConnectToBackup.Checked = false;
					}
				}
			}
		}
    }
}
