using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

using ArcPlusMacro = ValreVex.RemoteControls.ArcPlus.ArcPlusMacro;
using ArcPlusUnit = ValreVex.RemoteControls.ArcPlus.ArcPlusUnit;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Picks a flowchart stored on an ARC Plus unit: the network, the unit and the macro that
    /// holds the flowchart. The macro's designer data and schedule open with it.
    /// </summary>
    public class OpenFlowchartDialog : Form
    {
        private Label lblNetwork;
        private ComboBox cboNetwork;
        private Label lblUnit;
        private ComboBox cboUnit;
        private Label lblMacro;
        private ListBox lstMacros;
        private Button btnOK;
        private Button btnCancel;

        public OpenFlowchartDialog()
        {
            InitializeComponent();
        }

        public INetwork SelectedNetwork { get; private set; }

        /// <summary>The unit whose macro holds the flowchart.</summary>
        public IUnit SelectedSite { get; private set; }

        public IMacro SelectedMacro { get; private set; }

        /// <summary>The designer data saved with the macro.</summary>
        public byte[] FlowchartData { get; protected set; }

        public ScheduleType Schedule { get; protected set; }

        public int ScheduleInterval { get; protected set; }

        /// <summary>Units of this family that hold flowcharts.</summary>
        protected virtual bool IsTargetUnit(IUnit unit)
        {
            ArcPlusUnit arcPlus = unit as ArcPlusUnit;
            return arcPlus != null && arcPlus.SupportsJet;
        }

        /// <summary>Reads the designer data and schedule of a macro; false when it holds no flowchart.</summary>
        protected virtual bool ReadMacro(IMacro macro)
        {
            ArcPlusMacro arcPlus = macro as ArcPlusMacro;
            if (arcPlus == null || !arcPlus.IsFlowchart)
            {
                return false;
            }
            FlowchartData = arcPlus.JetData;
            Schedule = GetSchedule(arcPlus.ScheduleType, arcPlus.RunAtStartup);
            ScheduleInterval = (int)arcPlus.Interval;
            return true;
        }

        /// <summary>
        /// The flowchart schedule of a unit macro's schedule, the other way from the designer's save
        /// (JetEditor.SaveArcPlus and SaveArcSolo).
        /// </summary>
        internal static ScheduleType GetSchedule(MacroScheduleType type, bool runAtStartup)
        {
            if (runAtStartup)
                return ScheduleType.RunAtStartup;
            if (type == MacroScheduleType.Minute)
                return ScheduleType.RunMinutes;
            if (type == MacroScheduleType.Once)
                return ScheduleType.RunOnce;
            if (type == MacroScheduleType.Second)
                return ScheduleType.RunSeconds;
            return ScheduleType.RunNever;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (SiteManager.Networks != null)
            {
                using (SiteManager.Networks.CreateReaderLock())
                {
                    foreach (INetwork network in SiteManager.Networks)
                    {
                        if (GetUnits(network).Count > 0)
                        {
                            cboNetwork.Items.Add(new ListItem(network, network.NetworkName));
                        }
                    }
                }
            }
            if (cboNetwork.Items.Count > 0)
            {
                cboNetwork.SelectedIndex = 0;
            }
            UpdateButtons();
        }

        private List<IUnit> GetUnits(INetwork network)
        {
            List<IUnit> units = new List<IUnit>();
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
                                units.Add(unit);
                            }
                        }
                    }
                }
            }
            return units;
        }

        private void cboNetwork_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboUnit.Items.Clear();
            ListItem item = cboNetwork.SelectedItem as ListItem;
            if (item != null)
            {
                foreach (IUnit unit in GetUnits((INetwork)item.Value))
                {
                    cboUnit.Items.Add(new ListItem(unit, Convert.ToString(unit)));
                }
            }
            if (cboUnit.Items.Count > 0)
            {
                cboUnit.SelectedIndex = 0;
            }
            UpdateButtons();
        }

        private void cboUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstMacros.Items.Clear();
            ListItem item = cboUnit.SelectedItem as ListItem;
            ISupportsMacros unit = item == null ? null : item.Value as ISupportsMacros;
            if (unit != null && unit.Macros != null)
            {
                foreach (IMacro macro in unit.Macros)
                {
                    if (ReadMacro(macro))
                    {
                        lstMacros.Items.Add(new ListItem(macro, (macro.MacroNumber + 1) + ": " + macro.Name));
                    }
                }
            }
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            btnOK.Enabled = lstMacros.SelectedItem != null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectedNetwork = (INetwork)((ListItem)cboNetwork.SelectedItem).Value;
            SelectedSite = (IUnit)((ListItem)cboUnit.SelectedItem).Value;
            SelectedMacro = (IMacro)((ListItem)lstMacros.SelectedItem).Value;
            ReadMacro(SelectedMacro);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblNetwork = new Label();
            this.cboNetwork = new ComboBox();
            this.lblUnit = new Label();
            this.cboUnit = new ComboBox();
            this.lblMacro = new Label();
            this.lstMacros = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblNetwork
            // 
            this.lblNetwork.AutoSize = true;
            this.lblNetwork.Location = new Point(12, 15);
            this.lblNetwork.Name = "lblNetwork";
            this.lblNetwork.Text = "Network:";
            // 
            // cboNetwork
            // 
            this.cboNetwork.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboNetwork.Location = new Point(80, 12);
            this.cboNetwork.Name = "cboNetwork";
            this.cboNetwork.Size = new Size(220, 21);
            this.cboNetwork.TabIndex = 0;
            this.cboNetwork.SelectedIndexChanged += new EventHandler(this.cboNetwork_SelectedIndexChanged);
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new Point(12, 42);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Text = "Unit:";
            // 
            // cboUnit
            // 
            this.cboUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboUnit.Location = new Point(80, 39);
            this.cboUnit.Name = "cboUnit";
            this.cboUnit.Size = new Size(220, 21);
            this.cboUnit.TabIndex = 1;
            this.cboUnit.SelectedIndexChanged += new EventHandler(this.cboUnit_SelectedIndexChanged);
            // 
            // lblMacro
            // 
            this.lblMacro.AutoSize = true;
            this.lblMacro.Location = new Point(12, 69);
            this.lblMacro.Name = "lblMacro";
            this.lblMacro.Text = "Flowchart:";
            // 
            // lstMacros
            // 
            this.lstMacros.Location = new Point(80, 66);
            this.lstMacros.Name = "lstMacros";
            this.lstMacros.Size = new Size(220, 134);
            this.lstMacros.TabIndex = 2;
            this.lstMacros.SelectedIndexChanged += delegate { this.UpdateButtons(); };
            this.lstMacros.DoubleClick += delegate { if (this.btnOK.Enabled) this.btnOK_Click(this, EventArgs.Empty); };
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(144, 212);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&Open";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(225, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            // 
            // OpenFlowchartDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(312, 247);
            this.Controls.AddRange(new Control[] { this.lblNetwork, this.cboNetwork, this.lblUnit, this.cboUnit, this.lblMacro, this.lstMacros, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenFlowchartDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Open ARC Plus Flowchart";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>An object shown in a list under its text.</summary>
        internal sealed class ListItem
        {
            public ListItem(object value, string text)
            {
                Value = value;
                Text = text;
            }

            public object Value { get; private set; }

            public string Text { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }
    }

    /// <summary>
    /// Picks a flowchart stored on an ARC Solo unit's macro.
    /// </summary>
    public class OpenSoloFlowchartDialog : OpenFlowchartDialog
    {
        public OpenSoloFlowchartDialog()
        {
            Text = "Open ARC Solo Flowchart";
        }

        protected override bool IsTargetUnit(IUnit unit)
        {
            return unit is ValreVex.RemoteControls.ArcSolo.ArcSoloUnit;
        }

        protected override bool ReadMacro(IMacro macro)
        {
            var solo = macro as ValreVex.RemoteControls.ArcSolo.ArcSoloMacro;
            if (solo == null || solo.JetData == null || solo.JetData.Length == 0)
            {
                return false;
            }
            FlowchartData = solo.JetData;
            Schedule = GetSchedule(solo.ScheduleType, solo.RunAtStartup);
            ScheduleInterval = (int)solo.Interval;
            return true;
        }
    }
}
