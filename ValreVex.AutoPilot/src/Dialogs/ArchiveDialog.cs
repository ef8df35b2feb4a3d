using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Logging;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Archive (Tools): moves the logged data older than a date from the live log database to an
    /// archive file (.db, or .zip compressed) with the logging library's DatabaseArchiver, showing its progress.
    /// </summary>
    internal class ArchiveDialog : Form
    {
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private Label lblOldest;
        private DateTimePicker dtpOldest;
        private ProgressBar prgArchive;
        private Label lblStatus;
        private Button btnArchive;
        private Button btnClose;
        private BackgroundWorker bgwArchive;

        public ArchiveDialog()
        {
            InitializeComponent();
            dtpOldest.Value = DateTime.Today.AddMonths(-12);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Compressed Database (*.zip)|*.zip|SQLite Database (*.db)|*.db";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = dialog.FileName;
                }
            }
        }

        private void btnArchive_Click(object sender, EventArgs e)
        {
            if (txtFile.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please choose the archive file.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            btnArchive.Enabled = btnBrowse.Enabled = btnClose.Enabled = false;
            bgwArchive.RunWorkerAsync(new object[] { txtFile.Text.Trim(), dtpOldest.Value.Date });
        }

        private void bgwArchive_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (object[])e.Argument;
            var archiver = new DatabaseArchiver();
            archiver.ProgressUpdate += delegate(object s, ProgressUpdateEventArgs p)
            {
                bgwArchive.ReportProgress((int)(p.PercentDone * 100), p.SubitemDescription);
            };
            e.Result = archiver.ArchiveLiveDatabase((string)args[0], (DateTime)args[1]);
        }

        private void bgwArchive_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            prgArchive.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            lblStatus.Text = (string)e.UserState;
        }

        private void bgwArchive_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnArchive.Enabled = btnBrowse.Enabled = btnClose.Enabled = true;
            if (e.Error != null)
            {
                lblStatus.Text = "";
                MessageBox.Show(this, "Unable to archive the log database." + "\r\n" + e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            lblStatus.Text = string.Format("{0} rows moved to the archive.", e.Result);
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.txtFile = new TextBox();
            this.btnBrowse = new Button();
            this.lblOldest = new Label();
            this.dtpOldest = new DateTimePicker();
            this.prgArchive = new ProgressBar();
            this.lblStatus = new Label();
            this.btnArchive = new Button();
            this.btnClose = new Button();
            this.bgwArchive = new BackgroundWorker();
            this.SuspendLayout();
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new Point(12, 15);
            this.lblFile.Text = "Archive file:";
            this.txtFile.Location = new Point(130, 12);
            this.txtFile.Size = new Size(230, 20);
            this.btnBrowse.Location = new Point(366, 10);
            this.btnBrowse.Size = new Size(75, 23);
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.lblOldest.AutoSize = true;
            this.lblOldest.Location = new Point(12, 44);
            this.lblOldest.Text = "Archive data before:";
            this.dtpOldest.Location = new Point(130, 40);
            this.dtpOldest.Size = new Size(150, 20);
            this.prgArchive.Location = new Point(12, 74);
            this.prgArchive.Size = new Size(429, 18);
            this.lblStatus.Location = new Point(12, 98);
            this.lblStatus.Size = new Size(429, 18);
            this.btnArchive.Location = new Point(285, 124);
            this.btnArchive.Size = new Size(75, 23);
            this.btnArchive.Text = "Archive";
            this.btnArchive.Click += new EventHandler(this.btnArchive_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(366, 124);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.bgwArchive.WorkerReportsProgress = true;
            this.bgwArchive.DoWork += new DoWorkEventHandler(this.bgwArchive_DoWork);
            this.bgwArchive.ProgressChanged += new ProgressChangedEventHandler(this.bgwArchive_ProgressChanged);
            this.bgwArchive.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwArchive_RunWorkerCompleted);
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(453, 159);
            this.Controls.AddRange(new Control[] { lblFile, txtFile, btnBrowse, lblOldest, dtpOldest, prgArchive, lblStatus, btnArchive, btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Archive Log Database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
