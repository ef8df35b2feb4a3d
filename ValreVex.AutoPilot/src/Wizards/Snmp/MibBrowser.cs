using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using nsoftware.IPWorksSNMP;

namespace ValreVex.AutoPilot.Wizards.Snmp
{
    /// <summary>
    /// Browses the network device's MIBs: a node is found by label or dotted OID in the loaded MIB
    /// files, its description shown, its value read from the device, and it is added to the OIDs
    /// to monitor. On OK the checked OIDs are returned by GetSelectedOids.
    /// </summary>
    internal class MibBrowser : Form
    {
        /// <summary>Reads the current value of an OID from the device.</summary>
        public delegate object OidValueReader(string oid);

        private readonly Mibbrowser m_mibs = new Mibbrowser();
        private readonly OidValueReader m_reader;

        private Label lblFind;
        private TextBox txtFind;
        private Button btnFind;
        private Label lblDescription;
        private ListView lvwOids;
        private ColumnHeader colName;
        private ColumnHeader colOid;
        private ColumnHeader colValue;
        private Button btnRead;
        private Button btnOK;
        private Button btnCancel;

        public MibBrowser(List<string> mibs, List<OidChannelData> oids, OidValueReader reader)
        {
            InitializeComponent();
            m_reader = reader;
            foreach (string mib in mibs)
            {
                if (File.Exists(mib))
                {
                    try
                    {
                        m_mibs.LoadMib(mib);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
            foreach (OidChannelData oid in oids)
            {
                AddOid(oid);
            }
        }

        private void AddOid(OidChannelData oid)
        {
            foreach (ListViewItem existing in lvwOids.Items)
            {
                if (existing.Tag.Equals(oid))
                {
                    existing.Checked = true;
                    return;
                }
            }
            var item = new ListViewItem(new[] { oid.ToString(), oid.CompleteOid, "" }) { Tag = oid, Checked = true };
            lvwOids.Items.Add(item);
        }

        public IEnumerable<OidChannelData> GetSelectedOids()
        {
            foreach (ListViewItem item in lvwOids.Items)
            {
                if (item.Checked)
                {
                    yield return (OidChannelData)item.Tag;
                }
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            m_mibs.SelectNode(txtFind.Text.Trim());
            if (string.IsNullOrEmpty(m_mibs.NodeOid))
            {
                lblDescription.Text = "No node of the loaded MIBs matches " + txtFind.Text.Trim() + ".";
                return;
            }
            lblDescription.Text = m_mibs.NodeLabel + " (" + m_mibs.NodeOid + "): " + m_mibs.NodeDescription;
            AddOid(new OidChannelData(m_mibs.NodeLabel, m_mibs.NodeOid));
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (ListViewItem item in lvwOids.SelectedItems)
                {
                    object value = m_reader(((OidChannelData)item.Tag).CompleteOid);
                    item.SubItems[2].Text = value == null ? "" : value.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Unable to read the value." + "\r\n" + ex.Message, Text);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.lblFind = new Label();
            this.txtFind = new TextBox();
            this.btnFind = new Button();
            this.lblDescription = new Label();
            this.lvwOids = new ListView();
            this.colName = new ColumnHeader();
            this.colOid = new ColumnHeader();
            this.colValue = new ColumnHeader();
            this.btnRead = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new Point(12, 15);
            this.lblFind.Text = "Name or OID:";
            this.txtFind.Location = new Point(100, 12);
            this.txtFind.Size = new Size(300, 20);
            this.btnFind.Location = new Point(407, 10);
            this.btnFind.Size = new Size(75, 23);
            this.btnFind.Text = "Find";
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            this.lblDescription.Location = new Point(12, 40);
            this.lblDescription.Size = new Size(470, 40);
            this.colName.Text = "Name";
            this.colName.Width = 150;
            this.colOid.Text = "OID";
            this.colOid.Width = 180;
            this.colValue.Text = "Value";
            this.colValue.Width = 130;
            this.lvwOids.CheckBoxes = true;
            this.lvwOids.Columns.AddRange(new[] { this.colName, this.colOid, this.colValue });
            this.lvwOids.FullRowSelect = true;
            this.lvwOids.Location = new Point(12, 84);
            this.lvwOids.Size = new Size(470, 220);
            this.lvwOids.View = View.Details;
            this.btnRead.Location = new Point(12, 312);
            this.btnRead.Size = new Size(90, 23);
            this.btnRead.Text = "Read Value";
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(326, 312);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(407, 312);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnFind;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(494, 347);
            this.Controls.AddRange(new Control[] { lblFind, txtFind, btnFind, lblDescription, lvwOids, btnRead, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "MIB Browser";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
