using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.Engine;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Properties of one flowchart of the Jet pane: its file, state, schedule and last error.
    /// </summary>
    internal class FlowchartProperties : Form
    {
        private ListView lvwProperties;
        private ColumnHeader colItem;
        private ColumnHeader colValue;
        private Button btnClose;

        public FlowchartProperties(IFlowchartInformation flowchart)
        {
            InitializeComponent();
            Text = flowchart.Name + " Properties";
            Add("Name", flowchart.Name);
            Add("File", flowchart.FileName);
            Add("Modified", flowchart.FileTimestamp.ToString("G"));
            Add("State", flowchart.State.ToString());
            Add("Running", flowchart.Running ? "Yes" : "No");
            Add("Scheduled", flowchart.IsScheduled ? "Yes" : "No");
            if (flowchart.Schedule != null)
            {
                // The schedule describes itself ("Every 2 hour(s)", "At startup"); its type has other names.
                Add("Schedule", flowchart.Schedule.ToString());
                Add("Interval", flowchart.Schedule.Interval.ToString());
                Add("Last run", flowchart.Schedule.LastRun == DateTime.MinValue ? "Never" : flowchart.Schedule.LastRun.ToString("G"));
            }
            Add("Last error time", flowchart.LastErrorTime == DateTime.MinValue ? "" : flowchart.LastErrorTime.ToString("G"));
            Add("Last error", flowchart.LastError);
        }

        private void Add(string item, string value)
        {
            lvwProperties.Items.Add(new ListViewItem(new[] { item, value ?? "" }));
        }

        private void InitializeComponent()
        {
            this.lvwProperties = new ListView();
            this.colItem = new ColumnHeader();
            this.colValue = new ColumnHeader();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.colItem.Text = "Property";
            this.colItem.Width = 110;
            this.colValue.Text = "Value";
            this.colValue.Width = 290;
            this.lvwProperties.Columns.AddRange(new[] { this.colItem, this.colValue });
            this.lvwProperties.FullRowSelect = true;
            this.lvwProperties.Location = new Point(12, 12);
            this.lvwProperties.Size = new Size(410, 220);
            this.lvwProperties.View = View.Details;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(347, 240);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(434, 275);
            this.Controls.AddRange(new Control[] { lvwProperties, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
