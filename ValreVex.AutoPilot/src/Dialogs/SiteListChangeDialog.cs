using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Tells that the site list of an ARC Plus network changed and asks whether to open the
    /// network wizard (Yes); the warning can be turned off for the future.
    /// </summary>
    internal class SiteListChangeDialog : Form
    {
        private readonly CheckBox chkDontShow = new CheckBox();
        private readonly Label lblMessage = new Label();

        public SiteListChangeDialog(string networkName)
        {
            InitializeComponent();
            lblMessage.Text = string.Format("The site list on {0} has changed. Do you want to open the Network Wizard to add or remove sites?", networkName);
        }

        private void InitializeComponent()
        {
            Text = "Site List Changed";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 130);

            lblMessage.Location = new Point(10, 10);
            lblMessage.Size = new Size(360, 40);
            chkDontShow.Text = "Don't show this warning again";
            chkDontShow.AutoSize = true;
            chkDontShow.Location = new Point(10, 60);
            var btnYes = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
            btnYes.SetBounds(214, 96, 75, 23);
            var btnNo = new Button { Text = "No", DialogResult = DialogResult.No };
            btnNo.SetBounds(295, 96, 75, 23);
            AcceptButton = btnYes;
            CancelButton = btnNo;
            Controls.AddRange(new Control[] { lblMessage, chkDontShow, btnYes, btnNo });
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (chkDontShow.Checked)
            {
                Settings.Default.ShowSiteListChangeWarning = false;
                Settings.Default.Save();
            }
            base.OnFormClosed(e);
        }
    }
}
