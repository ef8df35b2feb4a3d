using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Reports;

namespace ValreVex.AutoPilot.Controls
{
    /// <summary>
    /// The report wizard's schedule page: whether the report is printed and/or e-mailed on its own,
    /// the printer and copies, the e-mail addresses (one a line), the next time and the interval in
    /// minutes. LoadReport shows a report's settings, WriteSettings writes them back.
    /// </summary>
    public class ReportScheduler : UserControl
    {
        private CheckBox chkEnablePrinting;
        private Label lblPrinter;
        private ComboBox cboPrinter;
        private Label lblCopies;
        private NumericUpDown nudCopies;
        private CheckBox chkCollated;
        private CheckBox chkEnableEmailing;
        private Label lblEmail;
        private TextBox txtEmailAddresses;
        private Label lblNextPrint;
        private DateTimePicker dtpNextPrint;
        private Label lblFrequency;
        private NumericUpDown nudFrequency;

        public ReportScheduler()
        {
            InitializeComponent();
            try
            {
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    cboPrinter.Items.Add(printer);
                }
            }
            catch (Exception)
            {
                // No print system: the printer can still be typed.
            }
            EnableControls();
        }

        public void LoadReport(IAutoPrintSettings settings)
        {
            chkEnablePrinting.Checked = settings.EnablePrinting;
            cboPrinter.Text = settings.PrinterName ?? "";
            nudCopies.Value = Math.Max(nudCopies.Minimum, Math.Min(nudCopies.Maximum, settings.Copies));
            chkCollated.Checked = settings.Collated;
            chkEnableEmailing.Checked = settings.EnableEmailing;
            txtEmailAddresses.Lines = settings.EmailAddresses == null ? new string[0] : System.Linq.Enumerable.ToArray(settings.EmailAddresses);
            DateTime next = settings.NextPrintTime;
            dtpNextPrint.Value = next < dtpNextPrint.MinDate || next > dtpNextPrint.MaxDate ? DateTime.Now : next;
            if (settings.Frequency > 0)
                nudFrequency.Value = Math.Min(nudFrequency.Maximum, settings.Frequency);
            EnableControls();
        }

        public void WriteSettings(IAutoPrintSettings settings)
        {
            settings.EnablePrinting = chkEnablePrinting.Checked;
            settings.PrinterName = cboPrinter.Text;
            settings.Copies = (int)nudCopies.Value;
            settings.Collated = chkCollated.Checked;
            settings.EnableEmailing = chkEnableEmailing.Checked;
            var addresses = new Collection<string>();
            foreach (string line in txtEmailAddresses.Lines)
            {
                if (line.Trim().Length > 0)
                {
                    addresses.Add(line.Trim());
                }
            }
            settings.EmailAddresses = addresses;
            settings.NextPrintTime = dtpNextPrint.Value;
            settings.Frequency = (int)nudFrequency.Value;
        }

        private void EnableControls()
        {
            cboPrinter.Enabled = nudCopies.Enabled = chkCollated.Enabled = chkEnablePrinting.Checked;
            txtEmailAddresses.Enabled = chkEnableEmailing.Checked;
            dtpNextPrint.Enabled = nudFrequency.Enabled = chkEnablePrinting.Checked || chkEnableEmailing.Checked;
        }

        private void InitializeComponent()
        {
            this.chkEnablePrinting = new CheckBox();
            this.lblPrinter = new Label();
            this.cboPrinter = new ComboBox();
            this.lblCopies = new Label();
            this.nudCopies = new NumericUpDown();
            this.chkCollated = new CheckBox();
            this.chkEnableEmailing = new CheckBox();
            this.lblEmail = new Label();
            this.txtEmailAddresses = new TextBox();
            this.lblNextPrint = new Label();
            this.dtpNextPrint = new DateTimePicker();
            this.lblFrequency = new Label();
            this.nudFrequency = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudCopies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrequency)).BeginInit();
            this.SuspendLayout();
            this.chkEnablePrinting.AutoSize = true;
            this.chkEnablePrinting.Location = new Point(3, 3);
            this.chkEnablePrinting.Text = "Print this report automatically";
            this.chkEnablePrinting.CheckedChanged += delegate { EnableControls(); };
            this.lblPrinter.AutoSize = true;
            this.lblPrinter.Location = new Point(20, 30);
            this.lblPrinter.Text = "Printer:";
            this.cboPrinter.Location = new Point(120, 27);
            this.cboPrinter.Size = new Size(250, 21);
            this.lblCopies.AutoSize = true;
            this.lblCopies.Location = new Point(20, 57);
            this.lblCopies.Text = "Copies:";
            this.nudCopies.Location = new Point(120, 54);
            this.nudCopies.Maximum = 99;
            this.nudCopies.Minimum = 1;
            this.nudCopies.Size = new Size(60, 20);
            this.chkCollated.AutoSize = true;
            this.chkCollated.Location = new Point(200, 55);
            this.chkCollated.Text = "Collate";
            this.chkEnableEmailing.AutoSize = true;
            this.chkEnableEmailing.Location = new Point(3, 86);
            this.chkEnableEmailing.Text = "E-mail this report automatically (PDF)";
            this.chkEnableEmailing.CheckedChanged += delegate { EnableControls(); };
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new Point(20, 110);
            this.lblEmail.Text = "Addresses (one a line):";
            this.txtEmailAddresses.Location = new Point(20, 128);
            this.txtEmailAddresses.Multiline = true;
            this.txtEmailAddresses.ScrollBars = ScrollBars.Vertical;
            this.txtEmailAddresses.Size = new Size(350, 60);
            this.lblNextPrint.AutoSize = true;
            this.lblNextPrint.Location = new Point(3, 201);
            this.lblNextPrint.Text = "Next time:";
            LoggingScheduleEditor.ShowDateAndTime(this.dtpNextPrint);
            this.dtpNextPrint.Location = new Point(120, 198);
            this.dtpNextPrint.Size = new Size(150, 20);
            this.lblFrequency.AutoSize = true;
            this.lblFrequency.Location = new Point(3, 228);
            this.lblFrequency.Text = "Every (minutes):";
            this.nudFrequency.Location = new Point(120, 225);
            this.nudFrequency.Maximum = 60 * 24 * 366;
            this.nudFrequency.Minimum = 1;
            this.nudFrequency.Size = new Size(80, 20);
            this.nudFrequency.Value = 1440;
            this.Controls.AddRange(new Control[] { chkEnablePrinting, lblPrinter, cboPrinter, lblCopies, nudCopies, chkCollated, chkEnableEmailing, lblEmail, txtEmailAddresses, lblNextPrint, dtpNextPrint, lblFrequency, nudFrequency });
            this.Name = "ReportScheduler";
            this.Size = new Size(380, 252);
            ((System.ComponentModel.ISupportInitialize)(this.nudCopies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrequency)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
