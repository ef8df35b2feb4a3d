using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZaltaTra
{
    /// <summary>
    /// The window: picks the HEX, BIN or ZIP file and the unit, builds the upload steps and runs
    /// them, showing each step's progress and the overall progress.
    /// </summary>
    public partial class MainForm : Form
    {
        private UploadThread m_Upload;

        public MainForm()
        {
            InitializeComponent();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Update files (*.hex;*.bin;*.zip)|*.hex;*.bin;*.zip|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textBoxFile.Text = dialog.FileName;
            }
        }

        private void buttonUpload_Click(object sender, EventArgs e)
        {
            string error;
            List<UploadStateBase> states = CreateUploadStates.Create(textBoxAddress.Text.Trim(), textBoxUsername.Text, textBoxPassword.Text,
                textBoxFile.Text, (int)numericTftpPort.Value, (int)numericFtpPort.Value, out error);
            if (states == null || states.Count == 0)
            {
                labelMessage.Text = String.IsNullOrEmpty(error) ? "The file holds nothing to upload." : error;
                return;
            }

            m_Upload = new UploadThread(states);
            m_Upload.Progress += Upload_Progress;
            m_Upload.Complete += Upload_Complete;
            m_Upload.Error += Upload_Error;
            progressBarState.Value = 0;
            progressBarOverall.Value = 0;
            labelMessage.Text = "";
            SetRunning(true);
            m_Upload.Start();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (m_Upload != null)
                m_Upload.Cancel();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_Upload != null)
                m_Upload.Cancel();
        }

        // The steps report from their worker threads, so the window is updated on its own thread.
        private void OnWindowThread(MethodInvoker action)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        private void Upload_Progress(object sender, UploadThread.ProgressEventArgs e)
        {
            OnWindowThread(delegate
            {
                labelState.Text = e.StateName;
                progressBarState.Value = Percent(e.StateProgress);
                progressBarOverall.Value = Percent(e.OverallProgress);
            });
        }

        private void Upload_Complete(object sender, EventArgs e)
        {
            OnWindowThread(delegate
            {
                progressBarState.Value = 100;
                progressBarOverall.Value = 100;
                labelMessage.Text = "Upload complete.";
                m_Upload = null;
                SetRunning(false);
            });
        }

        private void Upload_Error(object sender, EventArgs e)
        {
            OnWindowThread(delegate
            {
                labelMessage.Text = "Upload failed.";
                m_Upload = null;
                SetRunning(false);
            });
        }

        private static int Percent(float fraction)
        {
            return Math.Max(0, Math.Min(100, (int)(fraction * 100)));
        }

        private void SetRunning(bool running)
        {
            buttonUpload.Enabled = !running;
            buttonBrowse.Enabled = !running;
            buttonCancel.Enabled = running;
        }
    }
}
