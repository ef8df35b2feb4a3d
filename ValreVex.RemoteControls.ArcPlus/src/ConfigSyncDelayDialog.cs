using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Tells the user that a site's configuration changed on the unit and will be read again. The
    /// reading starts once the user has acknowledged the message (<see cref="DelayDone"/>).
    /// </summary>
    public class ConfigSyncDelayDialog : Form
    {
        public ConfigSyncDelayDialog(ArcSite site)
        {
            Text = "Configuration Changed";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 110);

            Label message = new Label();
            message.Text = string.Format("The configuration of {0} has changed. The new configuration will be read from the unit when you click OK.", site);
            message.SetBounds(12, 12, 336, 50);
            Controls.Add(message);

            Button ok = new Button();
            ok.Text = "OK";
            ok.SetBounds(273, 75, 75, 23);
            ok.Click += (s, e) => Close();
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>Raised when the user has acknowledged the message.</summary>
        public event EventHandler DelayDone;

        /// <summary>
        /// Shows the message without blocking the caller. Revision reports arrive on the
        /// connection's thread, so the dialog is shown on the program's window thread when there is
        /// one.
        /// </summary>
        public void StartDialog()
        {
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (owner != null && owner.InvokeRequired)
                owner.BeginInvoke(new MethodInvoker(Show));
            else
                Show();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            EventHandler handler = DelayDone;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
