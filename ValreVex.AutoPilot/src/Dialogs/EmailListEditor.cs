using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using ValreVex.AutoPilot.EmailAlerts;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Selective alarm e-mail (Options > Email): named address lists, each with the channels whose
    /// alarms are mailed to it. Works on a copy of the alarm manager's e-mail settings; OK writes
    /// the copy back and saves it.
    /// </summary>
    internal class EmailListEditor : Form
    {
        private ListView lvwLists;
        private Button btnNewList;
        private Button btnDeleteList;
        private Label lblName;
        private TextBox txtName;
        private Label lblAddresses;
        private TextBox txtAddresses;
        private UltraDataSource udsChannels;
        private UltraGrid grdChannels;
        private ComboBox cboNetwork;
        private NumericUpDown nudUnit;
        private ComboBox cboType;
        private NumericUpDown nudChannel;
        private CheckBox chkAnyChannel;
        private Button btnAddChannel;
        private Button btnRemoveChannel;
        private Button btnOK;
        private Button btnCancel;

        private AddressListViewItem m_current;

        public EmailListEditor()
        {
            InitializeComponent();

            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork network in SiteManager.Networks)
                    cboNetwork.Items.Add(network.NetworkName);
            }
            foreach (EmailAlarmType type in Enum.GetValues(typeof(EmailAlarmType)))
                if (type != EmailAlarmType.None)
                    cboType.Items.Add(type);
            cboType.SelectedIndex = 0;

            foreach (AddressList list in AlarmManager.Instance.EmailAlarmSettings.CopyAddressLists())
                lvwLists.Items.Add(new AddressListViewItem(list));
            if (lvwLists.Items.Count > 0)
                lvwLists.Items[0].Selected = true;
            ShowList(lvwLists.Items.Count > 0 ? (AddressListViewItem)lvwLists.Items[0] : null);
        }

        /// <summary>
        /// Writes the edited fields and the channel grid back into the list being shown.
        /// </summary>
        private void StoreCurrent()
        {
            if (m_current == null) return;
            m_current.MyList.Name = txtName.Text.Trim();
            m_current.Text = m_current.MyList.ToString();
            m_current.MyList.SetEmailAddresses(txtAddresses.Text);
            m_current.BuildChannelList(udsChannels);
        }

        private void ShowList(AddressListViewItem item)
        {
            m_current = item;
            udsChannels.Rows.Clear();
            txtName.Text = item == null ? "" : item.MyList.Name;
            txtAddresses.Text = item == null ? "" : SmtpManager.JoinAddressList(item.MyList.Addresses);
            if (item != null)
            {
                foreach (ChannelDefinition channel in item.MyList.ChannelDefinitions)
                    udsChannels.Rows.Add(new object[] { channel.NetworkName, channel.UnitID, (int)channel.EmailAlarmType, channel.AnyChannel ? -1 : channel.ChannelNumber });
            }
            bool enabled = item != null;
            txtName.Enabled = txtAddresses.Enabled = grdChannels.Enabled = btnAddChannel.Enabled = btnRemoveChannel.Enabled = btnDeleteList.Enabled = enabled;
        }

        private void lvwLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwLists.SelectedItems.Count == 0) return;
            AddressListViewItem item = (AddressListViewItem)lvwLists.SelectedItems[0];
            if (item == m_current) return;
            StoreCurrent();
            ShowList(item);
        }

        private void btnNewList_Click(object sender, EventArgs e)
        {
            StoreCurrent();
            AddressList list = new AddressList() { Name = "New list " + (lvwLists.Items.Count + 1) };
            AddressListViewItem item = new AddressListViewItem(list);
            lvwLists.Items.Add(item);
            ShowList(item);
            item.Selected = true;
            txtName.Focus();
        }

        private void btnDeleteList_Click(object sender, EventArgs e)
        {
            if (m_current == null) return;
            lvwLists.Items.Remove(m_current);
            ShowList(null);
            if (lvwLists.Items.Count > 0)
                lvwLists.Items[0].Selected = true;
        }

        private void btnAddChannel_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(cboNetwork.Text))
            {
                MessageBox.Show(this, "Please select a network.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int channel = chkAnyChannel.Checked ? -1 : (int)nudChannel.Value;
            udsChannels.Rows.Add(new object[] { cboNetwork.Text, (int)nudUnit.Value, (int)(EmailAlarmType)cboType.SelectedItem, channel });
        }

        private void btnRemoveChannel_Click(object sender, EventArgs e)
        {
            if (grdChannels.ActiveRow != null)
                udsChannels.Rows.Remove(grdChannels.ActiveRow.ListObject);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            StoreCurrent();
            List<AddressList> lists = new List<AddressList>();
            foreach (AddressListViewItem item in lvwLists.Items)
                lists.Add(item.MyList);
            AlarmManager.Instance.EmailAlarmSettings.CopyAddressLists(lists);
            AlarmManager.Instance.EmailAlarmSettings.Save();
        }

        private void InitializeComponent()
        {
            this.lvwLists = new ListView();
            this.btnNewList = new Button();
            this.btnDeleteList = new Button();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblAddresses = new Label();
            this.txtAddresses = new TextBox();
            this.udsChannels = new UltraDataSource();
            this.grdChannels = new UltraGrid();
            this.cboNetwork = new ComboBox();
            this.nudUnit = new NumericUpDown();
            this.cboType = new ComboBox();
            this.nudChannel = new NumericUpDown();
            this.chkAnyChannel = new CheckBox();
            this.btnAddChannel = new Button();
            this.btnRemoveChannel = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lvwLists.SetBounds(10, 10, 170, 330);
            this.lvwLists.View = View.List;
            this.lvwLists.MultiSelect = false;
            this.lvwLists.HideSelection = false;
            this.lvwLists.SelectedIndexChanged += new EventHandler(this.lvwLists_SelectedIndexChanged);
            this.btnNewList.Text = "New List";
            this.btnNewList.SetBounds(10, 346, 80, 23);
            this.btnNewList.Click += new EventHandler(this.btnNewList_Click);
            this.btnDeleteList.Text = "Delete List";
            this.btnDeleteList.SetBounds(100, 346, 80, 23);
            this.btnDeleteList.Click += new EventHandler(this.btnDeleteList_Click);

            this.lblName.Text = "List name:";
            this.lblName.SetBounds(190, 13, 90, 15);
            this.txtName.SetBounds(290, 10, 300, 20);
            this.lblAddresses.Text = "Addresses:";
            this.lblAddresses.SetBounds(190, 39, 90, 15);
            this.txtAddresses.SetBounds(290, 36, 300, 20);

            this.udsChannels.Band.Columns.Add("NetworkName", typeof(string));
            this.udsChannels.Band.Columns.Add("UnitID", typeof(int));
            this.udsChannels.Band.Columns.Add("ChannelType", typeof(int));
            this.udsChannels.Band.Columns.Add("Channel", typeof(int));
            this.grdChannels.DataSource = this.udsChannels;
            this.grdChannels.SetBounds(190, 64, 400, 210);

            this.cboNetwork.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboNetwork.SetBounds(190, 282, 150, 21);
            this.nudUnit.SetBounds(346, 282, 50, 21);
            this.nudUnit.Maximum = 255;
            this.cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboType.SetBounds(402, 282, 80, 21);
            this.nudChannel.SetBounds(488, 282, 50, 21);
            this.nudChannel.Maximum = 1023;
            this.chkAnyChannel.Text = "Any";
            this.chkAnyChannel.SetBounds(544, 282, 50, 21);
            this.btnAddChannel.Text = "Add Channel";
            this.btnAddChannel.SetBounds(190, 312, 95, 23);
            this.btnAddChannel.Click += new EventHandler(this.btnAddChannel_Click);
            this.btnRemoveChannel.Text = "Remove Channel";
            this.btnRemoveChannel.SetBounds(291, 312, 105, 23);
            this.btnRemoveChannel.Click += new EventHandler(this.btnRemoveChannel_Click);

            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.SetBounds(434, 346, 75, 23);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(515, 346, 75, 23);

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(600, 380);
            this.Controls.AddRange(new Control[] { lvwLists, btnNewList, btnDeleteList, lblName, txtName, lblAddresses, txtAddresses, grdChannels,
                cboNetwork, nudUnit, cboType, nudChannel, chkAnyChannel, btnAddChannel, btnRemoveChannel, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Selective Alarm Email";
            this.ResumeLayout(false);
        }
    }
}
