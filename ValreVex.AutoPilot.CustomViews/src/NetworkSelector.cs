/*
 * A network picker for adaptor editors: a drop-down lists the names of loaded networks, optionally
 * limited to one network type, and the chosen name is written to the inherited Network property.
 * SetSource loads an adaptor and then selects its network if it is listed.
 */
using System;
using System.Linq;
using ValreVex.AutoPilot.Framework;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
    public class NetworkSelector : AdaptorEditor
    {
        protected Label label1;
        protected ComboBox cboNetwork;

        public Type NetworkType { get; set; }


        public NetworkSelector()
            : this(null)
        {
        }

        /// <summary>
        /// NetworkType null lists every network; otherwise only networks whose runtime type is
        /// assignable to it.
        /// </summary>
        public NetworkSelector(Type NetworkType)
        {
            this.NetworkType = NetworkType;

            InitializeComponent();

            LoadNetworks();

            cboNetwork.SelectedItem = Network;

        }


        /// <summary>
        /// Also moves the inherited chkAutoSetProperties to y 32, below the drop-down.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cboNetwork = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // chkAutoSetProperties
            // 
            this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 32);

            //
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Network:";
            // 
            // cboNetwork
            // 
            this.cboNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboNetwork.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNetwork.Location = new System.Drawing.Point(56, 0);
            this.cboNetwork.Name = "cboNetwork";
            this.cboNetwork.Size = new System.Drawing.Size(200, 21);
            this.cboNetwork.TabIndex = 7;

            this.cboNetwork.SelectedIndexChanged += new EventHandler(cboNetwork_SelectedIndexChanged);

            //
            // NetworkSelector
            //

            this.Controls.Add(this.cboNetwork);

            this.Controls.Add(this.label1);
            this.Name = "NetworkSelector";
            this.Size = new System.Drawing.Size(256, 80);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cboNetwork, 0);
            this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void LoadNetworks()
        {
            if (SiteManager.Networks != null)
            {
                using (SiteManager.Networks.CreateReaderLock())
                {
                    foreach (INetwork network in SiteManager.Networks)
                    {

                        if (NetworkType == null || NetworkType.IsAssignableFrom(network.GetType()))
                        {
                            cboNetwork.Items.Add(network.NetworkName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No selection writes an empty string rather than null.
        /// </summary>
        private void cboNetwork_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboNetwork.SelectedIndex >= 0)
                Network = cboNetwork.Text;
            else Network = "";
        }


        public override void SetSource(ChannelAdaptor adaptor)
        {
            base.SetSource(adaptor);

            // A network not in the list leaves the current selection as it was.
            if (Network != null && cboNetwork.Items.Contains(Network))
            {
                cboNetwork.SelectedIndex = cboNetwork.Items.IndexOf(Network);
            }

        }

    }
}
