using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Asks a new name for a file or folder of the navigator; OK with the name in NewName.
    /// </summary>
    internal class RenameDialog : Form
    {
        protected readonly TextBox txtName = new TextBox();
        protected readonly Button btnOK = new Button();
        protected readonly Button btnCancel = new Button();

        public RenameDialog(string currentName)
        {
            Text = "Rename";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 100);

            var lblName = new Label { Text = "New name:", AutoSize = true, Location = new Point(10, 14) };
            txtName.SetBounds(80, 10, 210, 20);
            txtName.Text = currentName;
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(134, 66, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(215, 66, 75, 23);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblName, txtName, btnOK, btnCancel });
        }

        public string NewName
        {
            get { return txtName.Text.Trim(); }
        }
    }
}
