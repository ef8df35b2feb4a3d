/*
 * Shows a live log of the protocol traffic of one site, which may be an ArcSite, a GscSite or an
 * Arc16Site. Each constructor subscribes to the site's connection-state changes, and it attaches
 * packet handlers to site.Connection whenever the site counts as connected. Those handlers only
 * add TrafficMonitorRow items to m_queue under m_lock. The tmrUpdate timer, set to 250 ms in the
 * designer, drains that queue on the UI thread and turns each item into a coloured grid row. On
 * closing, the form detaches every handler that it attached, picking the right set by the runtime
 * type of m_site.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.Arc16;
using ValreVex.RemoteControls.Gsc;
using GscProtocol = ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.Gsc.IO;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    internal partial class TrafficMonitor : Form
    {
        /// <summary>
        /// Guards m_queue, which the packet handlers fill and tmrUpdate_Tick empties.
        /// </summary>
        private object m_lock = new object();
        /// <summary>
        /// Set at the start of OnFormClosing. Once it is set, AddRow stops adding rows and swallows
        /// any exception it hits.
        /// </summary>
        private bool m_closing;
        private Queue<TrafficMonitorRow> m_queue = new Queue<TrafficMonitorRow>();
        /// <summary>
        /// Kept so OnFormClosing can tell which site type it has and detach the matching handlers.
        /// </summary>
        private IUserConnectable m_site;
        /// <summary>
        /// True while the packet handlers are attached to the site's connection. It keeps attaching
        /// and detaching paired, so a handler is never added twice or removed when it was never
        /// added.
        /// </summary>
        private bool m_connected;

        /// <summary>
        /// The typed constructors below chain here first, so the designer controls exist and
        /// m_connected is set before they change the title or attach anything.
        /// </summary>
        public TrafficMonitor(IUserConnectable site)
        {
            InitializeComponent();
            m_site = site;
            // Any state other than Disconnected counts as connected here.
            m_connected = (site.SiteConnectionState != SiteConnectionState.NotConnected);
        }

        /// <summary>
        /// The unit name is appended to the title, as in "Traffic Monitor (name)". Packet handlers
        /// are attached now only if the site already counts as connected. The state-change handler
        /// is attached in every case, so a later connection still gets picked up.
        /// </summary>
        public TrafficMonitor(ArcSite site) : this((IUserConnectable) site)
        {
            this.Text += " (" + site.ArcPlus.UnitName + ")";
            if (m_connected)
            {
                this.RegisterEvents(site);
            }
            site.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(arcSite_BasicConnectionStateChanged);
        }

        /// <summary>
        /// Same pattern as the ArcSite constructor, but the title shows the network name.
        /// </summary>
        public TrafficMonitor(GscSite site) : this((IUserConnectable) site)
        {
            this.Text += " (" + site.NetworkName + ")";
            if (m_connected)
            {
                this.RegisterEvents(site);
            }
            site.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(gscSite_BasicConnectionStateChanged);
        }

        /// <summary>
        /// Same pattern as the ArcSite constructor, but the title shows the network name.
        /// </summary>
        public TrafficMonitor(Arc16Site site) : this((IUserConnectable) site)
        {
            this.Text += " (" + site.NetworkName + ")";
            if (m_connected)
            {
                this.RegisterEvents(site);
            }
            site.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(arc16Site_ConnectionStateChanged);
        }

        /// <summary>
        /// m_closing is set before anything is detached. The state handler is always removed, while
        /// the packet handlers are removed only when m_connected says they are attached. If m_site
        /// is none of the three known types, nothing is detached.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            m_closing = true;
            base.OnFormClosing(e);

            if (m_site is ArcSite)
            {
                m_site.ConnectionStateChanged -= arcSite_BasicConnectionStateChanged;

                if (m_connected)
                {
                    this.UnregisterEvents((ArcSite) m_site);
                }
            }
            else if (m_site is GscSite)
            {
                m_site.ConnectionStateChanged -= gscSite_BasicConnectionStateChanged;

                if (m_connected)
                {
                    this.UnregisterEvents((GscSite) m_site);
                }
            }
            else if (m_site is Arc16Site)
            {
                m_site.ConnectionStateChanged -= arc16Site_ConnectionStateChanged;

                if (m_connected)
                {
                    this.UnregisterEvents((Arc16Site) m_site);
                }
            }
        }

        /// <summary>
        /// The test is asymmetric. While attached, any state other than Connected detaches the
        /// handlers. While detached, any state other than NotConnected attaches them. So a state
        /// that is neither Connected nor NotConnected detaches when the handlers are attached and
        /// attaches when they are not.
        /// </summary>
        private void arcSite_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            ArcSite site = (ArcSite) sender;

            if (m_connected && site.SiteConnectionState != SiteConnectionState.Connected)
            {
                m_connected = false;
                this.UnregisterEvents(site);
            }
            else if (!m_connected && site.SiteConnectionState != SiteConnectionState.NotConnected)
            {
                m_connected = true;
                this.RegisterEvents(site);
            }
        }

        /// <summary>
        /// Applies the same attach and detach rule as arcSite_BasicConnectionStateChanged, for an
        /// Arc16 site.
        /// </summary>
        private void arc16Site_ConnectionStateChanged(object sender, EventArgs e)
        {
            Arc16Site site = (Arc16Site) sender;

            if (m_connected && site.SiteConnectionState != SiteConnectionState.Connected)
            {
                m_connected = false;
                this.UnregisterEvents(site);
            }
            else if (!m_connected && site.SiteConnectionState != SiteConnectionState.NotConnected)
            {
                m_connected = true;
                this.RegisterEvents(site);
            }
        }

        /// <summary>
        /// Applies the same attach and detach rule as arcSite_BasicConnectionStateChanged, for a
        /// GSC site.
        /// </summary>
        private void gscSite_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            GscSite site = (GscSite) sender;

            if (m_connected && site.SiteConnectionState != SiteConnectionState.Connected)
            {
                m_connected = false;
                this.UnregisterEvents(site);
            }
            else if (!m_connected && site.SiteConnectionState != SiteConnectionState.NotConnected)
            {
                m_connected = true;
                this.RegisterEvents(site);
            }
        }

        /// <summary>
        /// Every event attached here must be removed in the matching UnregisterEvents. Otherwise
        /// the connection keeps a reference to this form after it closes.
        /// </summary>
        private void RegisterEvents(ArcSite site)
        {
            site.Connection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>(ArcConnection_PacketReceived);
            site.Connection.PacketSent += new EventHandler<PacketEventArgs<object>>(ArcConnection_PacketSent);
            site.Connection.BadPacketReceived += new EventHandler<BadPacketEventArgs>(ArcConnection_BadPacketReceived);
        }

        private void RegisterEvents(Arc16Site site)
        {
            site.Connection.PacketReceived += new EventHandler<PacketEventArgs<ValreVex.RemoteControls.Arc16.Protocol.Packet>>(arc16_PacketReceived);
            site.Connection.PacketSent += new EventHandler<PacketEventArgs<object>>(arc16_PacketSent);
            site.Connection.BadPacketReceived += new EventHandler<BadPacketEventArgs>(arc16_BadPacketReceived);
        }

        /// <summary>
        /// GSC connections have a fourth event, RealTimeUpdate, so this overload and its matching
        /// UnregisterEvents have one more line than the others.
        /// </summary>
        private void RegisterEvents(GscSite site)
        {
            site.Connection.PacketReceived += new EventHandler<PacketEventArgs<GscProtocol.Packet>>(Connection_PacketReceived);
            site.Connection.PacketSent += new EventHandler<PacketEventArgs<object>>(Connection_PacketSent);
            site.Connection.RealTimeUpdate += new EventHandler<RealTimeUpdateEventArgs>(Connection_RealTimeUpdate);
            site.Connection.BadPacketReceived += new EventHandler<BadPacketEventArgs>(Connection_BadPacketReceived);
        }

        private void UnregisterEvents(ArcSite site)
        {
            site.Connection.PacketReceived -= ArcConnection_PacketReceived;
            site.Connection.PacketSent -= ArcConnection_PacketSent;
            site.Connection.BadPacketReceived -= ArcConnection_BadPacketReceived;
        }

        private void UnregisterEvents(GscSite site)
        {
            site.Connection.PacketReceived -= Connection_PacketReceived;
            site.Connection.PacketSent -= Connection_PacketSent;
            site.Connection.RealTimeUpdate -= Connection_RealTimeUpdate;
            site.Connection.BadPacketReceived -= Connection_BadPacketReceived;
        }

        private void UnregisterEvents(Arc16Site site)
        {
            site.Connection.PacketReceived -= arc16_PacketReceived;
            site.Connection.PacketSent -= arc16_PacketSent;
            site.Connection.BadPacketReceived -= arc16_BadPacketReceived;
        }

        /// <summary>
        /// The raw bytes are kept so that double-clicking the row can show them in PacketViewer.
        /// The text gives only the length, for example "Unreadable (12 bytes)".
        /// </summary>
        private void arc16_BadPacketReceived(object sender, BadPacketEventArgs e)
        {
            var data = e.GetData();
            this.Enqueue(e.Timestamp, "Unreadable (" + data.Length + " bytes)", MonitorPacketType.BadData,
                         data);
        }

        /// <summary>
        /// The cast assumes that every object sent on an Arc16 connection is a CommandPacketBase.
        /// Any other type throws InvalidCastException here.
        /// </summary>
        private void arc16_PacketSent(object sender, PacketEventArgs<object> e)
        {
            var packet = (ValreVex.RemoteControls.Arc16.Protocol.CommandPacketBase) e.Packet;
            this.Enqueue(e.Timestamp, packet.ToString(), MonitorPacketType.Send, packet.GetBytes());
        }

        private void arc16_PacketReceived(object sender, PacketEventArgs<ValreVex.RemoteControls.Arc16.Protocol.Packet> e)
        {
            var packetType = MonitorPacketType.Receive;
            // Received Arc16 packets store an empty byte array, so PacketViewer gets zero bytes
            // for these rows.
            this.Enqueue(e.Timestamp, e.Packet.ToString(), packetType, new byte[0]);
        }

        private void ArcConnection_BadPacketReceived(object sender, BadPacketEventArgs e)
        {
            var data = e.GetData();
            this.Enqueue(e.Timestamp, "Unreadable (" + data.Length + " bytes)", MonitorPacketType.BadData,
                         data);
        }

        /// <summary>
        /// One grid row is made per message in the packet, and all of them share the packet's
        /// timestamp. A MsgAck row is an Ack unless some AckValue has a state other than Ok. For
        /// example, if the second of three values is not Ok, the row becomes a Nack and the scan
        /// stops. An ack with no values stays an Ack.
        /// </summary>
        private void ArcConnection_PacketReceived(object sender, PacketEventArgs<Packet> e)
        {
            foreach (var m in e.Packet.Messages)
            {
                var packetType = MonitorPacketType.Receive;

                if (m is MsgAck)
                {
                    var hasNack = false;
                    foreach (AckValue p in m.Data)
                    {
                        if (p.AckResponse.State != AckState.Ok)
                        {
                            hasNack = true;
                            break;
                        }
                    }

                    packetType = hasNack ? MonitorPacketType.Nack : MonitorPacketType.Ack;
                }

                this.Enqueue(e.Timestamp, m.ToString(), packetType, m.GetBytes());
            }
        }

        /// <summary>
        /// Real-time updates have no type of their own and are shown as ordinary received traffic.
        /// </summary>
        private void Connection_RealTimeUpdate(object sender, RealTimeUpdateEventArgs e)
        {
            this.Enqueue(e.Timestamp, e.Packet.ToString(), MonitorPacketType.Receive, e.Packet.GetBytes());
        }

        /// <summary>
        /// A sent packet is split the same way as a received one, with one Send row per message.
        /// The cast throws if the sent object is not an ArcPlus Packet.
        /// </summary>
        private void ArcConnection_PacketSent(object sender, PacketEventArgs<object> e)
        {
            var packet = (Packet) e.Packet;

            foreach (var m in packet.Messages)
            {
                this.Enqueue(e.Timestamp, m.ToString(), MonitorPacketType.Send, m.GetBytes());
            }
        }

        private void Connection_BadPacketReceived(object sender, BadPacketEventArgs e)
        {
            var data = e.GetData();
            this.Enqueue(e.Timestamp, "Unreadable (" + data.Length + " byte(s))", MonitorPacketType.BadData, data);
        }

        /// <summary>
        /// Only GSC Ack packets are told apart. Their Success flag picks the green Ack colour or
        /// the red Nack colour, and every other packet is shown as Receive.
        /// </summary>
        private void Connection_PacketReceived(object sender, PacketEventArgs<GscProtocol.Packet> e)
        {
            var packetType = MonitorPacketType.Receive;

            if (e.Packet is GscProtocol.Ack)
            {
                packetType = ((GscProtocol.Ack) e.Packet).Success ? MonitorPacketType.Ack : MonitorPacketType.Nack;
            }

            this.Enqueue(e.Timestamp, e.Packet.ToString(), packetType, e.Packet.GetBytes());
        }

        private void Connection_PacketSent(object sender, PacketEventArgs<object> e)
        {
            var packet = (GscProtocol.Packet) e.Packet;
            // A resent packet gets its own type, so AddRow shows it in yellow rather than the
            // normal Send colour.
            var packetType = packet.IsResend ? MonitorPacketType.Resend : MonitorPacketType.Send;

            this.Enqueue(e.Timestamp, packet.ToString(), packetType, packet.GetBytes());
        }

        /// <summary>
        /// AddRow maps each value to a row colour. Any value with no case there falls to white on
        /// black.
        /// </summary>
        private enum MonitorPacketType
        {
            Send,
            Receive,
            Ack,
            Nack,
            Resend,
            BadData
        }

        /// <summary>
        /// Touches no control, so the packet handlers never reach into the grid. The grid changes
        /// only in tmrUpdate_Tick.
        /// </summary>
        private void Enqueue(DateTime timestamp, string activity, MonitorPacketType packetType, byte[] data)
        {
            lock (m_lock)
            {
                m_queue.Enqueue(new TrafficMonitorRow(timestamp, activity, packetType, data));
            }
        }

        /// <summary>
        /// Returns the new grid row so tmrUpdate_Tick can scroll to it. It returns null when the
        /// form is closing, or when it swallowed an exception during closing.
        /// </summary>
        private UltraGridRow AddRow(DateTime timestamp, string activity, MonitorPacketType packetType, byte[] data)
        {
            UltraGridRow row = null;

            try
            {
                if (!m_closing)
                {
                    udsTraffic.Rows.Add(new object[] {timestamp, activity, data});
                    // This relies on the row just added to udsTraffic being the last row of the
                    // grid.
                    row = grdTraffic.Rows[grdTraffic.Rows.Count - 1];

                    Color color;
                    Color foreColor;

                    switch (packetType)
                    {
                        case MonitorPacketType.Ack:
                            color = Color.LightGreen;
                            foreColor = Color.Black;
                            break;
                        case MonitorPacketType.Nack:
                            color = Color.IndianRed;
                            foreColor = Color.White;
                            break;
                        case MonitorPacketType.Receive:
                            color = Color.LightSkyBlue;
                            foreColor = Color.Black;
                            break;
                        case MonitorPacketType.Send:
                            color = Color.AliceBlue;
                            foreColor = Color.Black;
                            break;
                        case MonitorPacketType.Resend:
                            color = Color.LightYellow;
                            foreColor = Color.Black;
                            break;
                        case MonitorPacketType.BadData:
                            color = Color.DimGray;
                            foreColor = Color.Red;
                            break;
                        default:
                            color = Color.White;
                            foreColor = Color.Black;
                            break;
                    }

                    // The colour is set on the row's own appearance, so it overrides the grid's
                    // default RowAppearance for that row only.
                    row.Appearance.BackColor = color;
                    row.Appearance.ForeColor = foreColor;
                }
            }
            catch (Exception)
            {
                //trying to avoid ObjectDisposedException when user is trying to close window at the same time, so we swallow the exception here.
                if (!m_closing)
                {
                    throw;
                }
            }

            return row;
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only rows already shown are removed. Items still waiting in m_queue appear on the
            // next tick.
            udsTraffic.Rows.Clear();
            grdTraffic.DataBind();
        }

        /// <summary>
        /// If the user cancels the dialog, no file is written.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog();
            dialog.Filter = "Text Files|*.txt";
            dialog.Title = "Save Traffic Monitor Data";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dialog.OverwritePrompt = true;
            dialog.CheckPathExists = true;

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this.SaveToFile(dialog.FileName);
            }
        }

        /// <summary>
        /// FileMode.Create truncates any existing file. Each grid row becomes one line holding the
        /// time, a tab, and the description, for example "14:03:07.125&lt;tab&gt;text". Raw bytes
        /// are not written. Encoding.UTF8 makes the writer put a byte-order mark at the start.
        /// </summary>
        private void SaveToFile(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    foreach (UltraDataRow row in udsTraffic.Rows)
                    {
                        var strTxt = ((DateTime) row[0]).ToString("HH:mm:ss.fff") + "\t" + ((string) row[1]);
                        writer.WriteLine(strTxt);
                    }
                }
            }
        }

        private void grdTraffic_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // The Raw column is hidden in the grid but still holds the bytes. The viewer opens
            // modeless and is owned by this form.
            var frm = new PacketViewer((string) e.Row.GetCellValue("Description"), (byte[]) e.Row.GetCellValue("Raw"));
            frm.Show(this);
        }

        /// <summary>
        /// The queue is drained completely under the lock, and rows are added to the grid only
        /// after the lock is released. This way the packet handlers wait only for the copy, not for
        /// the grid work.
        /// </summary>
        private void tmrUpdate_Tick(object sender, EventArgs e)
        {
            var rows = new List<TrafficMonitorRow>();

            lock (m_lock)
            {
                while (m_queue.Count > 0)
                {
                    rows.Add(m_queue.Dequeue());
                }
            }

            UltraGridRow lastRow = null;
            // This is decided before any rows are added. With 10 rows, an active row at index 9,
            // or no active row at all, means the view follows the new rows. An active row at index
            // 4 leaves the user's position alone.
            var autoScroll = grdTraffic.ActiveRow == null || grdTraffic.ActiveRow.Index == grdTraffic.Rows.Count - 1;
            grdTraffic.SuspendLayout();

            foreach (var row in rows)
            {
                lastRow = this.AddRow(row.Timestamp, row.Activity, row.PacketType, row.Data);
            }

            grdTraffic.ResumeLayout();

            if (lastRow != null && autoScroll)
            {
                // The old selection is cleared first so that only the newest row ends up selected
                // and active.
                grdTraffic.Selected.Rows.Clear();
                lastRow.Activate();
                grdTraffic.ActiveRow.Selected = true;
            }
        }

        /// <summary>
        /// Holds one queued item from the moment a handler enqueues it until tmrUpdate_Tick adds it
        /// to the grid. Its properties can be set only inside this class.
        /// </summary>
        private class TrafficMonitorRow
        {
            public DateTime Timestamp { get; private set; }
            public string Activity { get; private set; }
            public MonitorPacketType PacketType { get; private set; }
            public byte[] Data { get; private set; }

            public TrafficMonitorRow(DateTime timestamp, string activity, MonitorPacketType packetType, byte[] data)
            {
                this.Timestamp = timestamp;
                this.Activity = activity;
                this.PacketType = packetType;
                this.Data = FastArray.CloneBuffer(data);
            }
        }
    }
}
