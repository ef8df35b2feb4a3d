using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Help > Licensing: the licences entered, with their type and expiry; a key is added with the
    /// company it was issued to (AutoPilotLicense reads it) and a selected licence removed.
    /// </summary>
    internal class LicensingDialog : Form
    {
        private readonly ListView lvwLicenses = new ListView();
        private readonly TextBox txtCompany = new TextBox();
        private readonly TextBox txtKey = new TextBox();
        private readonly Button btnAdd = new Button();
        private readonly Button btnRemove = new Button();

        public LicensingDialog()
        {
            Text = "Licensing";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 300);

            lvwLicenses.SetBounds(10, 10, 440, 150);
            lvwLicenses.View = View.Details;
            lvwLicenses.FullRowSelect = true;
            lvwLicenses.MultiSelect = false;
            lvwLicenses.Columns.Add("Licence", 100);
            lvwLicenses.Columns.Add("Company", 150);
            lvwLicenses.Columns.Add("Expires", 90);
            lvwLicenses.Columns.Add("Key", 90);
            lvwLicenses.SelectedIndexChanged += delegate { btnRemove.Enabled = lvwLicenses.SelectedItems.Count > 0; };

            var lblCompany = new Label { Text = "Company:", AutoSize = true, Location = new Point(10, 174) };
            txtCompany.SetBounds(90, 170, 360, 20);
            var lblKey = new Label { Text = "Licence key:", AutoSize = true, Location = new Point(10, 204) };
            txtKey.SetBounds(90, 200, 360, 20);
            btnAdd.Text = "Add";
            btnAdd.SetBounds(214, 234, 75, 23);
            btnAdd.Click += btnAdd_Click;
            btnRemove.Text = "Remove";
            btnRemove.SetBounds(295, 234, 75, 23);
            btnRemove.Enabled = false;
            btnRemove.Click += btnRemove_Click;
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            btnClose.SetBounds(375, 268, 75, 23);
            CancelButton = btnClose;
            Controls.AddRange(new Control[] { lvwLicenses, lblCompany, txtCompany, lblKey, txtKey, btnAdd, btnRemove, btnClose });

            txtCompany.Text = AutoPilotLicenseManager.Instance.CompanyName;
            LoadLicenses();
        }

        private void LoadLicenses()
        {
            lvwLicenses.Items.Clear();
            foreach (AutoPilotLicense license in AutoPilotLicenseManager.Instance.GetLicenses())
            {
                var item = new ListViewItem(license.LicenseType.ToString());
                item.SubItems.Add(license.CompanyName);
                item.SubItems.Add(license.Expires ? license.ExpirationDate.ToShortDateString() : "Never");
                item.SubItems.Add(license.LicenseKey);
                item.Tag = license;
                lvwLicenses.Items.Add(item);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AutoPilotLicense license = AutoPilotLicense.CreateLicense(txtKey.Text.Trim(), txtCompany.Text.Trim());
            if (license.LicenseType == AutoPilotLicenseType.Invalid || license.Expired)
            {
                MessageBox.Show(this, "The licence key is not valid for this company.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                AutoPilotLicenseManager.Instance.Add(license);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            txtKey.Text = "";
            LoadLicenses();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lvwLicenses.SelectedItems.Count == 0)
            {
                return;
            }
            AutoPilotLicenseManager.Instance.Remove((AutoPilotLicense)lvwLicenses.SelectedItems[0].Tag);
            LoadLicenses();
        }
    }
}
