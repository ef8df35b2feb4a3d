using System;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// The connection of a connected site: how it is connected, since when, and the bytes and
    /// packets it has sent and received, refreshed every second.
    /// </summary>
    internal class ConnectionDetails<T> : Form where T : class, IUserConnectable
    {
        private readonly T m_site;
        private readonly IConnection m_connection;
        private readonly ListView lvwDetails = new ListView();
        private readonly Timer tmrRefresh = new Timer();

        public ConnectionDetails(T site, IConnection connection)
        {
            m_site = site;
            m_connection = connection;

            Text = "Connection Details - " + site;
            ClientSize = new Size(420, 300);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;

            lvwDetails.Dock = DockStyle.Fill;
            lvwDetails.View = View.Details;
            lvwDetails.FullRowSelect = true;
            lvwDetails.Columns.Add("Item", 150);
            lvwDetails.Columns.Add("Value", 250);
            Controls.Add(lvwDetails);

            tmrRefresh.Interval = 1000;
            tmrRefresh.Tick += delegate { RefreshDetails(); };
            tmrRefresh.Start();
            RefreshDetails();
        }

        /// <summary>
        /// The enums also hold other versions' names for their values; the name shown is the one
        /// declared first for the value (the enum's own).
        /// </summary>
        private static string Name(Enum value)
        {
            foreach (System.Reflection.FieldInfo field in value.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                if (field.GetValue(null).Equals(value)) return field.Name;
            }
            return value.ToString();
        }

        private void RefreshDetails()
        {
            lvwDetails.BeginUpdate();
            lvwDetails.Items.Clear();
            Add("Site", m_site.ToString());
            Add("Connection", m_site.GetConnectionDescription());
            Add("Site state", Name(m_site.SiteConnectionState));
            Add("Connected since", m_site.ConnectionTime.ToString("G"));
            Add("Connected because of", Name(m_site.ConnectionCause));
            Add("Using backup connection", m_site.UsingBackupConnection ? "Yes" : "No");
            if (m_connection != null)
            {
                Add("Connection state", m_connection.State.ToString());
                var metrics = m_connection as IConnectionMetrics;
                if (metrics != null)
                {
                    Add("Bytes sent", metrics.BytesSent.ToString("N0"));
                    Add("Bytes received", metrics.BytesReceived.ToString("N0"));
                    Add("Packets sent", metrics.PacketsSent.ToString("N0"));
                    Add("Packets received", metrics.PacketsReceived.ToString("N0"));
                    Add("Bad packets received", metrics.BadPacketsReceived.ToString("N0"));
                    Add("Bad bytes received", metrics.BadBytesReceived.ToString("N0"));
                    Add("Last send", metrics.LastSend == DateTime.MinValue ? "" : metrics.LastSend.ToString("G"));
                    Add("Last receive", metrics.LastReceive == DateTime.MinValue ? "" : metrics.LastReceive.ToString("G"));
                }
            }
            lvwDetails.EndUpdate();
        }

        private void Add(string item, string value)
        {
            lvwDetails.Items.Add(new ListViewItem(new[] { item, value ?? "" }));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            tmrRefresh.Stop();
            tmrRefresh.Dispose();
            base.OnFormClosed(e);
        }
    }
}
