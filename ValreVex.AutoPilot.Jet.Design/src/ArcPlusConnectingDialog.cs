using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;

using ArcSite = ValreVex.RemoteControls.ArcPlus.ArcSite;

namespace ValreVex.AutoPilot.Jet.Design
{
    /// <summary>
    /// Connects an ARC Plus site the way the navigator's Connect does (ConnectionManager; with
    /// connectAs, under another user name and password first asked for) and waits: OK once the
    /// site is connected, Cancel when the user gives up or the connection fails.
    /// </summary>
    public class ArcPlusConnectingDialog : Form
    {
        private readonly ArcSite m_site;
        private readonly bool m_connectAs;

        private Label lblStatus;
        private ProgressBar prgConnecting;
        private Button btnCancel;

        public ArcPlusConnectingDialog(ArcSite site, bool connectAs)
        {
            if (site == null)
            {
                throw new ArgumentNullException("site");
            }
            m_site = site;
            m_connectAs = connectAs;
            InitializeComponent();
            lblStatus.Text = "Connecting to " + site + "...";
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_site.ConnectionStateChanged += site_ConnectionStateChanged;
            m_site.SiteConnectionResult += site_SiteConnectionResult;
            if (m_site.SiteConnectionState == SiteConnectionState.Connected)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            ConnectionManager.Connect(m_site, m_site.PrimaryConnection, m_connectAs, this);
            // Nothing was started when the connection was refused or asked for no user.
            if (m_site.SiteConnectionState == SiteConnectionState.NotConnected)
            {
                Failed(null);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_site.ConnectionStateChanged -= site_ConnectionStateChanged;
            m_site.SiteConnectionResult -= site_SiteConnectionResult;
            base.OnFormClosed(e);
        }

        private void site_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            if (e.NewState == SiteConnectionState.Connected)
            {
                OnUiThread(delegate { DialogResult = DialogResult.OK; });
            }
        }

        private void site_SiteConnectionResult(object sender, SiteConnectionResultEventArgs e)
        {
            if (e.Result != SiteConnectionResult.Success)
            {
                OnUiThread(delegate { Failed(e.Message); });
            }
        }

        private void Failed(string message)
        {
            prgConnecting.Style = ProgressBarStyle.Blocks;
            lblStatus.Text = "Unable to connect to " + m_site + "." + (string.IsNullOrEmpty(message) ? "" : " " + message);
            btnCancel.Text = "&Close";
        }

        private void OnUiThread(MethodInvoker action)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_site.SiteConnectionState != SiteConnectionState.Connected && m_site.SiteConnectionState != SiteConnectionState.NotConnected)
            {
                m_site.CancelConnection();
            }
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.lblStatus = new Label();
            this.prgConnecting = new ProgressBar();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(300, 40);
            // 
            // prgConnecting
            // 
            this.prgConnecting.Location = new Point(12, 56);
            this.prgConnecting.MarqueeAnimationSpeed = 50;
            this.prgConnecting.Name = "prgConnecting";
            this.prgConnecting.Size = new Size(300, 16);
            this.prgConnecting.Style = ProgressBarStyle.Marquee;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(237, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // ArcPlusConnectingDialog
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 119);
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] { this.lblStatus, this.prgConnecting, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ArcPlusConnectingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Connecting";
            this.ResumeLayout(false);
        }
    }
}
