using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Asks a new name for a network, and whether its log, view and report files are moved to
    /// the new name too (NetworkMigrator).
    /// </summary>
    internal class RenameNetworkDialog : RenameDialog
    {
        private readonly CheckBox chkUpdateFiles = new CheckBox();

        public RenameNetworkDialog(string currentName)
            : base(currentName)
        {
            Text = "Rename Network";
            chkUpdateFiles.Text = "Update logs, custom views and reports to the new name";
            chkUpdateFiles.Checked = true;
            chkUpdateFiles.AutoSize = true;
            chkUpdateFiles.Location = new Point(10, 40);
            ClientSize = new Size(300, 124);
            btnOK.Top = btnCancel.Top = 90;
            Controls.Add(chkUpdateFiles);
        }

        public bool UpdateFiles
        {
            get { return chkUpdateFiles.Checked; }
        }
    }
}
