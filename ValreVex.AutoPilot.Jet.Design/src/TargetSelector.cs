using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

using ArcPlusUnit = ValreVex.RemoteControls.ArcPlus.ArcPlusUnit;
using ArcSite = ValreVex.RemoteControls.ArcPlus.ArcSite;
using ArcSoloUnit = ValreVex.RemoteControls.ArcSolo.ArcSoloUnit;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Picks what a new flowchart runs on: AutoPilot's Jet engine, or a macro of an ARC Plus or
    /// ARC Solo unit (then the network and the unit). An ARC Plus unit before firmware 3 takes
    /// absolute timing, from 3 on relative timing.
    /// </summary>
    public class TargetSelector : Form
    {
        private RadioButton optAutoPilot;
        private RadioButton optArcPlus;
        private RadioButton optArcSolo;
        private Label lblNetwork;
        private ComboBox cboNetwork;
        private Label lblUnit;
        private ComboBox cboUnit;
        private Button btnOK;
        private Button btnCancel;

        public TargetSelector()
        {
            InitializeComponent();
        }

        public FlowchartTargetSystem TargetSystem { get; private set; }

        public INetwork SelectedNetwork { get; private set; }

        public IUnit SelectedUnit { get; private set; }

        private bool IsTargetUnit(IUnit unit)
        {
            if (optArcPlus.Checked)
            {
                ArcPlusUnit arcPlus = unit as ArcPlusUnit;
                return arcPlus != null && arcPlus.SupportsJet;
            }
            return optArcSolo.Checked && unit is ArcSoloUnit;
        }

        private void option_CheckedChanged(object sender, EventArgs e)
        {
            cboNetwork.Items.Clear();
            if (!optAutoPilot.Checked && SiteManager.Networks != null)
            {
                using (SiteManager.Networks.CreateReaderLock())
                {
                    foreach (INetwork network in SiteManager.Networks)
                    {
                        if (FillUnits(network, null) > 0)
                        {
                            cboNetwork.Items.Add(new OpenFlowchartDialog.ListItem(network, network.NetworkName));
                        }
                    }
                }
            }
            if (cboNetwork.Items.Count > 0)
            {
                cboNetwork.SelectedIndex = 0;
            }
            else
            {
                cboUnit.Items.Clear();
            }
            lblNetwork.Enabled = cboNetwork.Enabled = lblUnit.Enabled = cboUnit.Enabled = !optAutoPilot.Checked;
            UpdateButtons();
        }

        /// <summary>Adds the network's target units to the list given; returns how many it has.</summary>
        private int FillUnits(INetwork network, ComboBox.ObjectCollection items)
        {
            int count = 0;
            using (network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in network.Sites)
                {
                    using (site.Units.CreateReaderLock())
                    {
                        foreach (IUnit unit in site.Units)
                        {
                            if (IsTargetUnit(unit))
                            {
                                count++;
                                if (items != null)
                                {
                                    items.Add(new OpenFlowchartDialog.ListItem(unit, Convert.ToString(unit)));
                                }
                            }
                        }
                    }
                }
            }
            return count;
        }

        private void cboNetwork_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboUnit.Items.Clear();
            OpenFlowchartDialog.ListItem item = cboNetwork.SelectedItem as OpenFlowchartDialog.ListItem;
            if (item != null)
            {
                FillUnits((INetwork)item.Value, cboUnit.Items);
            }
            if (cboUnit.Items.Count > 0)
            {
                cboUnit.SelectedIndex = 0;
            }
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            btnOK.Enabled = optAutoPilot.Checked || cboUnit.SelectedItem != null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (optAutoPilot.Checked)
            {
                TargetSystem = FlowchartTargetSystem.AutoPilot;
                SelectedNetwork = null;
                SelectedUnit = null;
            }
            else
            {
                SelectedNetwork = (INetwork)((OpenFlowchartDialog.ListItem)cboNetwork.SelectedItem).Value;
                SelectedUnit = (IUnit)((OpenFlowchartDialog.ListItem)cboUnit.SelectedItem).Value;
                if (optArcSolo.Checked)
                {
                    TargetSystem = FlowchartTargetSystem.ArcSolo;
                }
                else
                {
                    TargetSystem = ((ArcPlusUnit)SelectedUnit).FirmwareVersion < ArcSite.Version3 ? FlowchartTargetSystem.ArcPlusAbsoluteTiming : FlowchartTargetSystem.ArcPlusRelativeTiming;
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.optAutoPilot = new RadioButton();
            this.optArcPlus = new RadioButton();
            this.optArcSolo = new RadioButton();
            this.lblNetwork = new Label();
            this.cboNetwork = new ComboBox();
            this.lblUnit = new Label();
            this.cboUnit = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // optAutoPilot
            // 
            this.optAutoPilot.Checked = true;
            this.optAutoPilot.Location = new Point(12, 12);
            this.optAutoPilot.Name = "optAutoPilot";
            this.optAutoPilot.Size = new Size(280, 24);
            this.optAutoPilot.TabIndex = 0;
            this.optAutoPilot.TabStop = true;
            this.optAutoPilot.Text = "AutoPilot (run by the Jet engine)";
            this.optAutoPilot.CheckedChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // optArcPlus
            // 
            this.optArcPlus.Location = new Point(12, 38);
            this.optArcPlus.Name = "optArcPlus";
            this.optArcPlus.Size = new Size(280, 24);
            this.optArcPlus.TabIndex = 1;
            this.optArcPlus.Text = "ARC Plus unit macro";
            this.optArcPlus.CheckedChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // optArcSolo
            // 
            this.optArcSolo.Location = new Point(12, 64);
            this.optArcSolo.Name = "optArcSolo";
            this.optArcSolo.Size = new Size(280, 24);
            this.optArcSolo.TabIndex = 2;
            this.optArcSolo.Text = "ARC Solo unit macro";
            this.optArcSolo.CheckedChanged += new EventHandler(this.option_CheckedChanged);
            // 
            // lblNetwork
            // 
            this.lblNetwork.AutoSize = true;
            this.lblNetwork.Enabled = false;
            this.lblNetwork.Location = new Point(30, 99);
            this.lblNetwork.Name = "lblNetwork";
            this.lblNetwork.Text = "Network:";
            // 
            // cboNetwork
            // 
            this.cboNetwork.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboNetwork.Enabled = false;
            this.cboNetwork.Location = new Point(90, 96);
            this.cboNetwork.Name = "cboNetwork";
            this.cboNetwork.Size = new Size(202, 21);
            this.cboNetwork.TabIndex = 3;
            this.cboNetwork.SelectedIndexChanged += new EventHandler(this.cboNetwork_SelectedIndexChanged);
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Enabled = false;
            this.lblUnit.Location = new Point(30, 126);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Text = "Unit:";
            // 
            // cboUnit
            // 
            this.cboUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboUnit.Enabled = false;
            this.cboUnit.Location = new Point(90, 123);
            this.cboUnit.Name = "cboUnit";
            this.cboUnit.Size = new Size(202, 21);
            this.cboUnit.TabIndex = 4;
            this.cboUnit.SelectedIndexChanged += delegate { this.UpdateButtons(); };
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(136, 160);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(217, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            // 
            // TargetSelector
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(304, 195);
            this.Controls.AddRange(new Control[] { this.optAutoPilot, this.optArcPlus, this.optArcSolo, this.lblNetwork, this.cboNetwork, this.lblUnit, this.cboUnit, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TargetSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Flowchart";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
