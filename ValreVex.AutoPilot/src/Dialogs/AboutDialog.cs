using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Help > About: the program, its version and whom it is licensed to.
    /// </summary>
    internal class AboutDialog : Form
    {
        private readonly Label lblText = new Label();

        public AboutDialog()
        {
            InitializeComponent();
            Text = "About " + Application.ProductName;
            string statement = AutoPilotLicenseManager.Instance.GetLicenseStatement();
            lblText.Text = Application.ProductName + "\r\nVersion " + Application.ProductVersion + "\r\n\r\n" +
                (string.IsNullOrEmpty(statement) ? "Not licensed" : statement);
        }

        private void InitializeComponent()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 130);

            lblText.Location = new Point(10, 10);
            lblText.Size = new Size(320, 80);
            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            btnOK.SetBounds(255, 96, 75, 23);
            AcceptButton = btnOK;
            CancelButton = btnOK;
            Controls.AddRange(new Control[] { lblText, btnOK });
        }
    }
}
