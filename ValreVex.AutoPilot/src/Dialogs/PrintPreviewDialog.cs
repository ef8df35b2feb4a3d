using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Reports;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// A report's print preview in a window of its own (Print Preview in New Window); the same
    /// preview control that the main window's panel shows.
    /// </summary>
    internal class PrintPreviewDialog : Form
    {
        private readonly IReport m_report;
        private ReportPrintPreviewControl prnPreview;

        public PrintPreviewDialog(IReport report)
        {
            m_report = report;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            prnPreview.Print(m_report);
        }

        private void InitializeComponent()
        {
            this.prnPreview = new ReportPrintPreviewControl();
            this.SuspendLayout();
            this.prnPreview.Dock = DockStyle.Fill;
            this.prnPreview.Location = new Point(0, 0);
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.prnPreview);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Preview";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
    }
}
