/*
 * Adds a second drop-down to the network picker that lists the units of the chosen network. When
 * UnitType is set, only units of that type and its subtypes are listed. Changing the network
 * refills the list, and choosing a unit stores its id in the inherited Unit value. The constructor
 * and SetSource reselect the unit that matches that id.
 */
using ValreVex.AutoPilot.Framework;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using System;
using System.Linq;

namespace ValreVex.AutoPilot.CustomViews
{
    public class UnitSelector : NetworkSelector
    {
        private System.Windows.Forms.Label label2;
        protected System.Windows.Forms.ComboBox cboUnit;

        public UnitSelector() : this(null, null)
        {
        }

        public UnitSelector(System.Type NetworkType, System.Type UnitType)
            : base(NetworkType)
        {
            InitializeComponent();
            this.UnitType = UnitType;
            // Units are loaded after UnitType is set, so this first load is already
            // filtered; reselecting the stored Unit id needs the list filled first.
            LoadUnits(cboNetwork.Text);

            // The loop has no break, so if several items share the id, the last one stays
            // selected.
            foreach (IUnit unit in cboUnit.Items)
            {
                if (unit.UnitId == Unit)
                {
                    cboUnit.SelectedItem = unit;
                }
            }
        }

        public System.Type UnitType { get; set; }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.cboUnit = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cboNetwork
            // 
            this.cboNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboNetwork.Size = new System.Drawing.Size(200, 21);
            this.cboNetwork.SelectedIndexChanged += new System.EventHandler(this.cboNetwork_SelectedIndexChanged);
            // 
            // chkAutoSetProperties
            // 
            this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 64);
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
            // UnitSelector
            // 
            this.Controls.Add(this.cboUnit);
            this.Controls.Add(this.label2);
            this.Name = "UnitSelector";
            this.Size = new System.Drawing.Size(256, 112);
            this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cboUnit, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cboNetwork, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void cboNetwork_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadUnits(cboNetwork.Text);
        }

        /// <summary>
        /// Returns without touching the list when the name or the network collection is null.
        /// Otherwise it clears the list and adds each site's units, sorted by name within each
        /// site, while holding a reader lock on the site list. Any exception is swallowed, and the
        /// list keeps whatever was added before it.
        /// </summary>
        protected virtual void LoadUnits(string networkName)
        {
            if (networkName == null)
                return;
            if (SiteManager.Networks == null)
                return;
            cboUnit.Items.Clear();
            try
            {
                if (SiteManager.Networks.Contains(networkName))
                {
                    var net = SiteManager.Networks[networkName];
                    using (net.Sites.CreateReaderLock())
                    {
                        foreach (IRemoteControlSite site in net.Sites)
                        {
                            foreach (IUnit unit in site.Units.GetSorted((a, b) => a.UnitName.CompareTo(b.UnitName)))
                            {
                                // IsAssignableFrom also admits subclasses and implementations of
                                // UnitType.
                                if (UnitType == null || UnitType.IsAssignableFrom(unit.GetType()))
                                    cboUnit.Items.Add(unit);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A null selection, for example after the list is cleared, leaves Unit unchanged.
        /// </summary>
        private void cboUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            IUnit unit = cboUnit.SelectedItem as IUnit;
            if (unit != null)
            {
                Unit = unit.UnitId;
            }
        }

        /// <summary>
        /// After the base applies the adaptor, this selects the listed unit whose id matches Unit,
        /// provided the network is known and that unit is in the list.
        /// </summary>
        public override void SetSource(ChannelAdaptor adaptor)
        {
            base.SetSource(adaptor);
            if (Network != null && SiteManager.Networks != null && SiteManager.Networks.Contains(Network))
            {
                IUnit unit = SiteManager.Networks[Network].GetUnit(Unit);
                if (unit != null && cboUnit.Items.Contains(unit))
                    cboUnit.SelectedIndex = cboUnit.Items.IndexOf(unit);
            }
        }

    }
}
