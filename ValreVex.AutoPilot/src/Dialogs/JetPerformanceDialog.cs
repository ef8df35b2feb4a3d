using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.Engine;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// The Jet engine's run delays (last, shortest, longest) against its warning and failure limits,
    /// refreshed every second; Reset starts the measurements again.
    /// </summary>
    internal class JetPerformanceDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private ListView lvwMetrics;
        private ColumnHeader colItem;
        private ColumnHeader colValue;
        private Button btnReset;
        private Button btnClose;
        private Timer tmrRefresh;

        public JetPerformanceDialog()
        {
            InitializeComponent();
            RefreshMetrics();
        }

        private static string Format(TimeSpan delay)
        {
            return delay == TimeSpan.MinValue || delay == TimeSpan.MaxValue ? "N/A" : delay.TotalMilliseconds + " ms";
        }

        private void RefreshMetrics()
        {
            JetEngine engine = JetEngine.Instance;
            lvwMetrics.BeginUpdate();
            lvwMetrics.Items.Clear();
            Add("Engine running", engine.Running ? "Yes" : "No");
            Add("Flowcharts", engine.GetComponents().Count.ToString());
            Add("Last run delay", Format(engine.LastRunDelay));
            Add("Shortest run delay", Format(engine.MinRunDelay));
            Add("Longest run delay", Format(engine.MaxRunDelay));
            Add("Warning limit", Format(engine.RunDelayWarningLimit));
            Add("Failure limit", Format(engine.RunDelayFailureLimit));
            lvwMetrics.EndUpdate();
        }

        private void Add(string item, string value)
        {
            lvwMetrics.Items.Add(new ListViewItem(new[] { item, value }));
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            RefreshMetrics();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            JetEngine.Instance.BeginResetMetrics();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvwMetrics = new ListView();
            this.colItem = new ColumnHeader();
            this.colValue = new ColumnHeader();
            this.btnReset = new Button();
            this.btnClose = new Button();
            this.tmrRefresh = new Timer(this.components);
            this.SuspendLayout();
            this.colItem.Text = "Item";
            this.colItem.Width = 150;
            this.colValue.Text = "Value";
            this.colValue.Width = 150;
            this.lvwMetrics.Columns.AddRange(new[] { this.colItem, this.colValue });
            this.lvwMetrics.FullRowSelect = true;
            this.lvwMetrics.Location = new Point(12, 12);
            this.lvwMetrics.Size = new Size(320, 170);
            this.lvwMetrics.View = View.Details;
            this.btnReset.Location = new Point(176, 190);
            this.btnReset.Size = new Size(75, 23);
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(257, 190);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += delegate { Close(); };
            this.tmrRefresh.Enabled = true;
            this.tmrRefresh.Interval = 1000;
            this.tmrRefresh.Tick += new EventHandler(this.tmrRefresh_Tick);
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(344, 225);
            this.Controls.AddRange(new Control[] { lvwMetrics, btnReset, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Jet Performance";
            this.ResumeLayout(false);
        }
    }
}
