using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>
    /// Tells the user that the log database is missing, has grown past the size set in the
    /// options, or that its disk is nearly full.
    /// </summary>
    public class LogFileSizeWarning : Form
    {
        public LogFileSizeWarning()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 130);

            Label message = new Label();
            message.Text = "The log database cannot be found, is larger than the maximum size set in the options, "
                + "or its disk has less than 100 MB free.\r\n\r\nArchive the logged data or raise the maximum size.";
            message.SetBounds(12, 12, 396, 70);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(333, 94, 75, 24);
            ok.Click += delegate { Close(); };

            Controls.Add(message);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
