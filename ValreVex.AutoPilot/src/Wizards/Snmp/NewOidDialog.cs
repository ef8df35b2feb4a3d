using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Wizards.Snmp
{
    /// <summary>
    /// Adds one OID by hand to a network device: its name, the dotted OID and an optional table
    /// key. OK only with a name and a numeric dotted OID; the OID is then in Oid.
    /// </summary>
    internal class NewOidDialog : Form
    {
        private static readonly Regex s_dottedOid = new Regex(@"^\.?\d+(\.\d+)*$");

        private Label lblName;
        private TextBox txtName;
        private Label lblOid;
        private TextBox txtOid;
        private Label lblTableKey;
        private TextBox txtTableKey;
        private Button btnOK;
        private Button btnCancel;

        public NewOidDialog()
        {
            InitializeComponent();
        }

        public OidChannelData Oid { get; private set; }

        /// <summary>Null when the entry is acceptable, else the reason.</summary>
        internal static string Validate(string name, string oid, string tableKey)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "Please enter a name for this OID.";
            }
            if (!s_dottedOid.IsMatch(oid))
            {
                return "Please enter the OID in dotted numeric form, e.g. 1.3.6.1.2.1.1.5.0.";
            }
            if (!string.IsNullOrEmpty(tableKey) && !s_dottedOid.IsMatch(tableKey))
            {
                return "The table key must be in dotted numeric form.";
            }
            return null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error = Validate(txtName.Text.Trim(), txtOid.Text.Trim(), txtTableKey.Text.Trim());
            if (error != null)
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Oid = new OidChannelData(txtName.Text.Trim(), txtOid.Text.Trim().TrimStart('.'), txtTableKey.Text.Trim());
            // The OK button has no DialogResult of its own, so a refused entry keeps the dialog open.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblOid = new Label();
            this.txtOid = new TextBox();
            this.lblTableKey = new Label();
            this.txtTableKey = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 15);
            this.lblName.Text = "Name:";
            this.txtName.Location = new Point(90, 12);
            this.txtName.Size = new Size(220, 20);
            this.lblOid.AutoSize = true;
            this.lblOid.Location = new Point(12, 41);
            this.lblOid.Text = "OID:";
            this.txtOid.Location = new Point(90, 38);
            this.txtOid.Size = new Size(220, 20);
            this.lblTableKey.AutoSize = true;
            this.lblTableKey.Location = new Point(12, 67);
            this.lblTableKey.Text = "Table key:";
            this.txtTableKey.Location = new Point(90, 64);
            this.txtTableKey.Size = new Size(220, 20);
            this.btnOK.Location = new Point(154, 98);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(235, 98);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(322, 133);
            this.Controls.AddRange(new Control[] { lblName, txtName, lblOid, txtOid, lblTableKey, txtTableKey, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New OID";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
