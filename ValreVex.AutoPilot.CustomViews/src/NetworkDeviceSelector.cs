using System;
using System.Windows.Forms;

using ValreVex.Core;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.RemoteControls.ObjectModel;

using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// NetworkDeviceSelector provides a view to select a Unit from an
    /// IPingable Network.
	/// </summary>
    public class NetworkDeviceSelector : AdaptorEditor
	{
		private Type m_unitType = typeof(IPingable);
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.ComboBox cboUnit;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDeviceSelector"/> class.
        /// </summary>
		public NetworkDeviceSelector() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// Hooked before the network is assigned so a selection made while loading updates
			// Unit.
			cboUnit.SelectedIndexChanged += new EventHandler(cboUnit_SelectedIndexChanged);
            LoadUnits("Network Devices");
            Network = "Network Devices";
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cboUnit = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// chkAutoSetProperties
			// 
            this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 32);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(28, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Site:";
			// 
			// cboUnit
			// 
			this.cboUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.cboUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUnit.Location = new System.Drawing.Point(56, 0);
			this.cboUnit.Name = "cboUnit";
			this.cboUnit.Size = new System.Drawing.Size(200, 21);
			this.cboUnit.TabIndex = 7;
			// 
			// NetworkDeviceSelector
			// 
			this.Controls.Add(this.cboUnit);
			this.Controls.Add(this.label1);
			this.Name = "NetworkDeviceSelector";
			this.Size = new System.Drawing.Size(256, 80);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cboUnit, 0);
			this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Loads the units into the cboUnit.
		/// </summary>
		/// <param name="networkName"></param>
		protected void LoadUnits(string networkName)
		{
			// Clear combo box
			cboUnit.Items.Clear();

			// Make sure networkName matches the item.
			if (SiteManager.Networks.Contains(networkName))
			{
				INetwork network = SiteManager.Networks[networkName];

                using (network.Sites.CreateReaderLock())
                {
                    // Load Collection, sorted by unit name
                    foreach (IRemoteControlSite site in network.Sites)
                    {
                        // Units are sorted by name within each site, but sites keep collection
                        // order, so the list is not sorted overall.
                        foreach (IUnit unit in site.Units.GetSorted(delegate(IUnit first, IUnit second) { return first.UnitName.CompareTo(second.UnitName); }))
                        {
                            // Only IPingable units are listed; a null type would list every unit.
                            if (m_unitType == null || m_unitType.IsAssignableFrom(unit.GetType()))
                            {
                                cboUnit.Items.Add(unit);
                            }
                        }
                    }
                }
			}
		}

        private void cboUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            IUnit SelectedUnit = cboUnit.SelectedItem as IUnit;
            if (SelectedUnit != null)
            {
                Unit = SelectedUnit.UnitId;
            }
        }

		/// <summary>
		/// Sets the source for this Adaptor Editor.
		/// This method SHOULD read the data from the adaptor and 
		/// configure the user interface accordingly.
		/// </summary>
		/// <param name="adaptor">The adaptor to edit.</param>
        public override void SetSource(ChannelAdaptor adaptor)
        {
            base.SetSource(adaptor);
            if (SiteManager.Networks.Contains(Network))
            {
                // Nothing is selected if the stored unit is missing or was filtered out of the
                // list.
                IUnit unit = SiteManager.Networks[Network].GetUnit(Unit);
                if (unit != null)
                {
                    if (cboUnit.Items.Contains(unit))
                    {
                        cboUnit.SelectedIndex = cboUnit.Items.IndexOf(unit);
                    }
                }
            }
        }
	}
}
