using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// The program's own events (View > Application Event List, or the status bar's new-event
    /// panel): newest first, with the details of the selected one; events written while it is
    /// open are added at the top.
    /// </summary>
    internal class ApplicationEventList : Form
    {
        private readonly ListView lvwEvents = new ListView();
        private readonly TextBox txtDetails = new TextBox();
        private readonly SplitContainer splitter = new SplitContainer();

        public ApplicationEventList()
        {
            Text = "Application Event List";
            ClientSize = new Size(720, 420);
            StartPosition = FormStartPosition.CenterScreen;

            lvwEvents.Dock = DockStyle.Fill;
            lvwEvents.View = View.Details;
            lvwEvents.FullRowSelect = true;
            lvwEvents.MultiSelect = false;
            lvwEvents.HideSelection = false;
            lvwEvents.Columns.Add("Type", 80);
            lvwEvents.Columns.Add("Date/Time", 140);
            lvwEvents.Columns.Add("Version", 70);
            lvwEvents.Columns.Add("Message", 400);
            lvwEvents.SelectedIndexChanged += lvwEvents_SelectedIndexChanged;

            txtDetails.Dock = DockStyle.Fill;
            txtDetails.Multiline = true;
            txtDetails.ReadOnly = true;
            txtDetails.ScrollBars = ScrollBars.Both;
            txtDetails.WordWrap = false;

            splitter.Dock = DockStyle.Fill;
            splitter.Orientation = Orientation.Horizontal;
            splitter.SplitterDistance = 260;
            splitter.Panel1.Controls.Add(lvwEvents);
            splitter.Panel2.Controls.Add(txtDetails);
            Controls.Add(splitter);

            foreach (IApplicationEvent entry in ApplicationLog.ReadEvents())
            {
                lvwEvents.Items.Insert(0, CreateItem(entry));
            }
            ApplicationLog.NewApplicationEvent += ApplicationLog_NewApplicationEvent;
        }

        public int EventCount
        {
            get { return lvwEvents.Items.Count; }
        }

        private static ListViewItem CreateItem(IApplicationEvent entry)
        {
            var item = new ListViewItem(TypeName(entry.EntryType));
            item.SubItems.Add(entry.Timestamp.ToLocalTime().ToString("G"));
            item.SubItems.Add(entry.Version);
            item.SubItems.Add(entry.Message);
            item.Tag = entry;
            return item;
        }

        private static string TypeName(EventLogEntryType type)
        {
            switch (type)
            {
                case EventLogEntryType.Error:
                case EventLogEntryType.FailureAudit:
                    return "Error";
                case EventLogEntryType.Warning:
                    return "Warning";
                default:
                    return "Information";
            }
        }

        private void ApplicationLog_NewApplicationEvent(object sender, ApplicationEventEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ApplicationEventEventArgs>(ApplicationLog_NewApplicationEvent), sender, e);
                return;
            }
            lvwEvents.Items.Insert(0, CreateItem(e.ApplicationEvent));
        }

        private void lvwEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwEvents.SelectedItems.Count == 0)
            {
                txtDetails.Text = "";
                return;
            }
            var entry = (IApplicationEvent)lvwEvents.SelectedItems[0].Tag;
            txtDetails.Text = entry.HasExtendedData
                ? entry.Message + Environment.NewLine + Environment.NewLine + entry.ReadExtendedDataAsString()
                : entry.Message;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ApplicationLog.NewApplicationEvent -= ApplicationLog_NewApplicationEvent;
            base.OnFormClosed(e);
        }
    }
}
