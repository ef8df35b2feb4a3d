using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Asks a new name for a file or folder of the navigator; OK with the name in NewName.
    /// </summary>
    internal class RenameDialog : Form
    {
        private Label lblName;
        protected TextBox txtName;
        protected Button btnOK;
        protected Button btnCancel;

        public RenameDialog(string currentName)
        {
            InitializeComponent();
            txtName.Text = currentName;
        }

        public string NewName
        {
            get { return txtName.Text.Trim(); }
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(10, 14);
            this.lblName.Text = "New name:";
            this.txtName.SetBounds(80, 10, 210, 20);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.SetBounds(134, 66, 75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(215, 66, 75, 23);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(300, 100);
            this.Controls.AddRange(new Control[] { lblName, txtName, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rename";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
