/*
 * Displays a unit's log in a two-level grid: each parent row holds only a timestamp, and its
 * single child row carries either telemetry channel values or one event, alarm or status message.
 * BeginLoad hands a full reload to LogViewerDataLoader whenever visibility, unit, bank or
 * preferences change. Live entries come in on logger threads through the LogTaken events and are
 * queued under separate locks. A 500 ms timer drains the queues and posts them to the UI thread,
 * where AddRows adds the rows and ShowRows trims, expands, re-sorts and scrolls. BindLogger starts
 * the timer and subscriptions, and Dispose undoes both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI;
using ValreVex.AutoPilot.Logging;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews.LogViewer
{
    internal class LogViewerGrid : ViewBase, IMultiBankView
    {
        /// <summary>
        /// RunQueueManager holds this lock for the whole drain of both queues. It is public so that
        /// other code can take the same lock.
        /// </summary>
        public object Sync { get; private set; }
        /// <summary>
        /// Set at the very start of Dispose and never cleared.
        /// </summary>
        internal bool Shutdown
        {
            get { return m_shutdown; }
        }
        /// <summary>
        /// Enqueued on logger threads under m_messageQueueLock and dequeued only under that lock.
        /// It is emptied by RunQueueManager.
        /// </summary>
        internal Queue<LogItemCollection> LogMessageQueue { get; private set; }
        /// <summary>
        /// Same pattern as LogMessageQueue, but guarded by m_telemetryQueueLock. The two locks are
        /// separate, so a telemetry event never waits on a message event.
        /// </summary>
        internal Queue<LogItemCollection> TelemetryQueue { get; private set; }

        /// <summary>
        /// Caps the number of channel columns. ConfigureColumns and AddTelemetry both apply it, so
        /// the count of values in a row matches the count of columns.
        /// </summary>
        public const int MaxColumns = 253;
        /// <summary>
        /// When the row count passes MaxRows, the oldest rows are removed until TruncatedMaxRows
        /// remain. Trimming therefore happens in batches of at least 10000 rows, not on every add.
        /// </summary>
        public const int MaxRows = 100000;
        public const int TruncatedMaxRows = 90000;
        /// <summary>
        /// AddTelemetryRow accepts only timestamps strictly newer than this one. BeginLoad resets
        /// it to MinValue so that a reload can add rows again.
        /// </summary>
        private DateTime m_newestTelemetry = DateTime.MinValue;

        private SimpleTimer m_timer;

        private volatile bool m_shutdown;
        private object m_telemetryQueueLock = new object();
        private object m_messageQueueLock = new object();

        /// <summary>
        /// StartDate and EndDate are only used when MaxDays is 0 or less. A positive MaxDays means
        /// a rolling window ending now.
        /// </summary>
        protected DateTime StartDate { get; set; }
        protected DateTime EndDate { get; set; }
        protected int MaxDays { get; set; }
        protected bool ShowTelemetry { get; set; }
        protected bool ShowEvents { get; set; }
        protected bool ShowAlarms { get; set; }
        protected bool ShowStatus { get; set; }
        public bool ScrollToEnd { get; set; }

        /// <summary>
        /// Defaults are the last 30 days, every kind of entry shown, and scrolling to the newest
        /// row.
        /// </summary>
        public LogViewerGrid()
        {
            Sync = new object();

            this.StartDate = DateTime.MinValue;
            this.EndDate = DateTime.MaxValue;
            this.MaxDays = 30;
            this.ShowTelemetry = true;
            this.ShowEvents = true;
            this.ShowAlarms = true;
            this.ShowStatus = true;
            this.ScrollToEnd = true;

            LogMessageQueue = new Queue<LogItemCollection>();
            TelemetryQueue = new Queue<LogItemCollection>();

            InitializeComponent();
        }

        /// <summary>
        /// The view reloads each time it becomes visible. While hidden, the event handlers drop
        /// incoming entries and the add methods return early, so the grid would otherwise miss
        /// them.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this.Visible)
                BeginLoad();
        }

        /// <summary>
        /// Reloads even when the unit and bank are unchanged.
        /// </summary>
        public void SetUnit(IUnit unit, int channelBank)
        {
            this.MyUnit = unit;
            this.Bank = channelBank;
            BeginLoad();
        }

        /// <summary>
        /// The timer is due at once and then repeats every 500 ms, running RunQueueManager. The
        /// handlers only enqueue, so no grid work happens on the logger's thread.
        /// </summary>
        public void BindLogger()
        {
            m_timer = new SimpleTimer(new SimpleTimerCallback(RunQueueManager),
                TimeSpan.Zero, //dueTime
                TimeSpan.FromMilliseconds(500)); //period
            Logger.Instance.Databases.LogTaken += new EventHandler<LogTakenEventArgs>(Databases_LogTaken);
            Logger.Instance.Databases.TelemetryLogTaken += new EventHandler<LogTakenEventArgs>(Databases_TelemetryLogTaken);
        }

        #region Events Handling

        public delegate void ConfigureColumnsInvoker(IUnit unit, int startChannel, int endChannel);

        /// <summary>
        /// Returns without reloading when every value already matches. Repeating a call with the
        /// same settings therefore does not restart a load.
        /// </summary>
        public void SetPreferences(int maxDays, DateTime startDate, DateTime endDate,
            int channelBank, bool showTelemetry, bool showEvents, bool showAlarms, bool showStatus)
        {
            if (this.MaxDays == maxDays && this.StartDate == startDate && this.EndDate == endDate
                && this.Bank == channelBank && this.ShowTelemetry == showTelemetry
                && this.ShowEvents == showEvents && this.ShowAlarms == showAlarms && this.ShowStatus == showStatus)
                return;

            this.MaxDays = maxDays;
            this.StartDate = startDate;
            this.EndDate = endDate;

            this.Bank = channelBank;

            this.ShowTelemetry = showTelemetry;
            this.ShowEvents = showEvents;
            this.ShowAlarms = showAlarms;
            this.ShowStatus = showStatus;

            this.BeginLoad();
        }

        /// <summary>
        /// Keeps the current date range, bank and telemetry flag.
        /// </summary>
        public void SetPreferences(int maxDays, bool showEvents, bool showAlarms, bool showStatus)
        {
            SetPreferences(maxDays, this.StartDate, this.EndDate, this.Bank,
                this.ShowTelemetry, showEvents, showAlarms, showStatus);
        }

        public void SetPreferences(bool showTelemetry, bool showEvents, bool showAlarms, bool showStatus)
        {
            SetPreferences(this.MaxDays, this.StartDate, this.EndDate, this.Bank,
                showTelemetry, showEvents, showAlarms, showStatus);
        }

        /// <summary>
        /// Passes 0 for maxDays, which switches to the fixed range. For example, after
        /// SetPreferences(7), a call here makes TimestampIsInRange test against startDate and
        /// endDate instead of the last 7 days.
        /// </summary>
        public void SetPreferences(DateTime startDate, DateTime endDate)
        {
            SetPreferences(0, startDate, endDate, this.Bank, this.ShowTelemetry,
                this.ShowEvents, this.ShowAlarms, this.ShowStatus);
        }

        public void SetPreferences(int maxDays)
        {
            SetPreferences(maxDays, this.StartDate, this.EndDate, this.Bank, this.ShowTelemetry,
                this.ShowEvents, this.ShowAlarms, this.ShowStatus);
        }

        /// <summary>
        /// Reloads only when the bank actually changes.
        /// </summary>
        public void SetChannelBank(int channelBank)
        {
            if (channelBank == this.Bank)
                return;

            this.Bank = channelBank;
            this.BeginLoad();
        }

        #endregion

        #region Grid Setup

        /// <summary>
        /// The first load starts once the handle exists. It is posted because Mono raises
        /// HandleCreated before InvokeRequired answers true on other threads.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke(new MethodInvoker(BeginLoad));
        }

        /// <summary>
        /// Works out the range to load and starts LogViewerDataLoader. With a positive MaxDays,
        /// loading begins at midnight MaxDays - 1 days before today. So MaxDays 1 loads from
        /// today's midnight, and MaxDays 30 loads today plus the 29 days before it, with no upper
        /// bound.
        /// </summary>
        protected void BeginLoad()
        {
            // Without a handle the loader's InvokeRequired checks answer false, and it would fill
            // and re-enable the grid on its own thread while the UI thread creates the handles.
            if (!IsHandleCreated)
                return;

            // With no unit, the grid is emptied and nothing is loaded.
            if (MyUnit == null)
            {
                udsLog.Rows.Clear();
                return;
            }

            // While the site is connecting, the load is skipped and the grid keeps its current
            // rows.
            if (MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connecting)
                return;

            DateTime startDate = StartDate;
            DateTime endDate = EndDate;
            // Reset before the reload, so that rows older than the previous load's newest
            // telemetry are not rejected by AddTelemetryRow.
            m_newestTelemetry = DateTime.MinValue;

            if (MaxDays > 0)
            {
                startDate = DateTime.Now.Date.AddDays(-(MaxDays - 1));
                endDate = DateTime.MaxValue;
            }

            LogViewerDataLoader loader = new LogViewerDataLoader(this, MyUnit, startDate, endDate, Bank,
                ShowTelemetry, ShowEvents, ShowAlarms, ShowStatus);

            // The grid must be disabled before the loader starts, because the loader is what
            // re-enables it.
            this.DisableGrid();
            loader.BeginLoadData();
        }

        /// <summary>
        /// BeginUpdate and SuspendLayout stay in effect until the matching EndUpdate and
        /// ResumeLayout are called.
        /// </summary>
        private void DisableGrid()
        {
            this.Cursor = Cursors.WaitCursor;
            this.Enabled = false;
            grdLog.BeginUpdate();
            this.SuspendLayout();
        }

        /// <summary>
        /// Rebuilds the Telemetry band's columns. It keeps the Timestamp column, then adds one
        /// float column per existing, visible channel from startChannel to endChannel inclusive,
        /// stopping at MaxColumns. Channel index 3 becomes column key "Channel 3", with a header
        /// that starts with "4: " because the caption is one-based.
        /// </summary>
        internal void ConfigureColumns(IUnit unit, int startChannel, int endChannel)
        {
            try
            {
                // No bands means the grid layout is not built yet, so there is nothing to
                // configure.
                if (grdLog.DisplayLayout.Bands.Count == 0)
                    return;

                Infragistics.Win.UltraWinDataSource.UltraDataColumnsCollection columns = udsLog.Band.ChildBands["Telemetry"].Columns;
                // Index 0 is the Timestamp column, so only the channel columns are removed.
                while (columns.Count > 1)
                    columns.RemoveAt(columns.Count - 1);

                if (unit != null)
                {
                    int addedChannels = 0;

                    for (int i = startChannel; i <= endChannel; i++)
                    {
                        if (unit.MeterChannels.Contains(i))
                        {
                            IMeterChannel channel = unit.MeterChannels[i];

                            // only add visible channels
                            if (channel.Visible)
                            {
                                columns.Add("Channel " + i.ToString(), typeof(float));
                                // The grid column just created is the last one in the grid's
                                // Telemetry band, so it is picked by index.
                                UltraGridColumn column = grdLog.DisplayLayout.Bands["Telemetry"].Columns[grdLog.DisplayLayout.Bands["Telemetry"].Columns.Count - 1];
                                column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                                column.SortIndicator = SortIndicator.Disabled;

                                column.Header.Caption = String.Format("{0}: {1} ({2})", i + 1, channel.Label, channel.Units);

                                column.MinWidth = 64;
                                column.Width = column.MinWidth;

                                column.Format = channel.GetDecimalFormat();

                                // make sure we don't max out our columns
                                addedChannels++;
                                if (addedChannels >= MaxColumns)
                                    break;
                            }
                        }
                    }
                }

                // Makes the Message cell span as many columns as there are channel columns, so
                // event text runs across the width of the telemetry values.
                grdLog.DisplayLayout.Bands["Events"].Columns["Message"].ColSpan = (short)(columns.Count - 1);
            }
            catch (ArgumentException)
            {
            }
            catch (NullReferenceException)
            {
                // grid is disposed - ignore
            }
        }

        #endregion

        #region Grid Population

        /// <summary>
        /// Runs once after each batch of live rows. It returns when the view is hidden or the
        /// layout has no bands.
        /// </summary>
        internal void ShowRows()
        {
            if (this.Visible == false)
                return;

            if (grdLog.DisplayLayout == null)
                return;

            if (grdLog.DisplayLayout.Bands.Count == 0)
                return;

            try
            {
                RemoveExpiredRecords();

                // The designer sets the Main band's MinRowHeight to 1. Parent rows shrink to one
                // pixel, so only their expanded child rows show.
                int height = grdLog.DisplayLayout.Bands[0].Override.MinRowHeight;
                foreach (UltraGridRow row in grdLog.Rows)
                {
                    // Only rows that are collapsed or too tall are touched.
                    if ((row.Expanded == false) || (row.Height > height))
                    {
                        row.ExpandAll();
                        row.Height = height;
                    }
                }

                // Re-sorts the Main band on its Timestamp column, so new rows move into order.
                grdLog.DisplayLayout.Bands["Main"].SortedColumns.RefreshSort(false);

                // scroll to the end of the grid.
                if (ScrollToEnd && (grdLog.Rows.Count > 0))
                {
                    // With an ascending sort the newest row is last; otherwise it is first.
                    int rowNum = (grdLog.DisplayLayout.Bands["Main"].Columns[0].SortIndicator == SortIndicator.Ascending
                        ? grdLog.Rows.Count - 1 : 0);

                    // Scrolls to the child row, because the parent row is only one pixel high.
                    foreach (UltraGridChildBand childBand in grdLog.Rows[rowNum].ChildBands)
                    {
                        if (childBand.Rows.Count > 0)
                        {
                            UltraGridRow firstRow = childBand.Rows[0];
                            grdLog.ActiveRowScrollRegion.ScrollRowIntoView(firstRow);
                            break; // We should only have one child row so we can break out of the loop
                        }
                    }
                }

            }
            catch (ArgumentException)
            {
                // ignore PropertyDescriptor problems
            }
        }

        /// <summary>
        /// Works on rows sorted oldest first, in two passes. The first pass caps the count: at
        /// 100001 rows it removes the 10001 oldest, leaving 90000. The second pass removes old rows
        /// from the front until it reaches one inside GetMinMaxTimestamps' range, so later rows
        /// stay. Any failure is swallowed and the rows are kept.
        /// </summary>
        private void RemoveExpiredRecords()
        {
            try
            {
                DateTime minTimestamp;
                DateTime maxTimestamp;
                GetMinMaxTimestamps(out minTimestamp, out maxTimestamp);

                // Remove oldest records if we have too many.
                var dataRows = udsLog.Rows;
                if (dataRows.Count > MaxRows)
                {
                    // Sorting happens on a copy, so the data source's own order stays unchanged
                    // while rows are removed from it.
                    var rows = GetRowsList();
                    rows.Sort(CompareRows);
                    foreach (var row in rows)
                    {
                        if (dataRows.Count <= TruncatedMaxRows)
                            break;

                        dataRows.Remove(row);
                    }
                }

                if (dataRows.Count > 0)
                {
                    var rows = GetRowsList();
                    rows.Sort(CompareRows);
                    foreach (var row in rows)
                    {
                        DateTime timestamp = (DateTime)row["TimeStamp"];
                        // Because the rows are ascending, the first in-range row ends the pass.
                        if (timestamp >= minTimestamp && timestamp <= maxTimestamp)
                            break;

                        udsLog.Rows.Remove(row);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the rows into a list that can be sorted and enumerated while the data source is
        /// modified.
        /// </summary>
        private List<UltraDataRow> GetRowsList()
        {
            List<UltraDataRow> list = new List<UltraDataRow>();
            foreach (UltraDataRow row in udsLog.Rows)
            {
                list.Add(row);
            }

            return list;
        }

        /// <summary>
        /// Orders rows by Timestamp, oldest first.
        /// </summary>
        private int CompareRows(UltraDataRow a, UltraDataRow b)
        {
            DateTime timestampA = (DateTime)a["Timestamp"];
            DateTime timestampB = (DateTime)b["Timestamp"];

            return DateTime.Compare(timestampA, timestampB);
        }

        private void AddTelemetry(IEnumerable<LogItemCollection> collections)
        {
            foreach (LogItemCollection items in collections)
                AddTelemetry(items);
        }

        /// <summary>
        /// Puts later timestamps first. Equal timestamps return 1, never 0.
        /// </summary>
        private int LogItemSorter(ILogItem x, ILogItem y)
        {
            if (x.Timestamp > y.Timestamp)
                return -1;
            return 1;
        }

        /// <summary>
        /// Turns one logger batch into telemetry rows, one per distinct timestamp. Only the first
        /// item's SiteId is checked against the unit.
        /// </summary>
        private void AddTelemetry(LogItemCollection items)
        {
            if (this.Visible == false)
                return;

            if (MyUnit == null)
                return;

            if (items.Count == 0)
                return;

            if (items[0].SiteId != MyUnit.UnitId)
                return;

            List<LogItemCollection> collections = new List<LogItemCollection>();

            // A descending sort followed by Reverse gives ascending order, so equal timestamps sit
            // next to each other for grouping.
            List<ILogItem> sorted = items.ToList();
            sorted.Sort(LogItemSorter);
            sorted.Reverse();

            for (int i = 0; i < sorted.Count; i++)
            {
                // Starts a new group whenever the timestamp changes. For example, t1, t1, t2 gives
                // the groups [t1, t1] and [t2].
                if ((i == 0) || (sorted[i].Timestamp != sorted[i - 1].Timestamp))
                    collections.Add(new LogItemCollection());

                collections[collections.Count - 1].Add(sorted[i]);
            }

            foreach (LogItemCollection collection in collections)
            {
                if (TimestampIsInRange(collection[0].Timestamp))
                {
                    // Indexed by ChannelNumber. A channel with no item in the group keeps the
                    // float default of 0.
                    float[] values = new float[MyUnit.ChannelCount];

                    foreach (ILogItem current in collection)
                    {
                        // Items that are not TelemetryLog are skipped.
                        LogItemBase log = (LogItemBase)current;

                        if (log is TelemetryLog)
                        {
                            TelemetryLog telemLog = log as TelemetryLog;
                            values[telemLog.ChannelNumber] = telemLog.MeterValue;
                        }
                    }

                    // Remove hidden channels
                    List<float> visibleValues = new List<float>();
                    // Selects the bank's channel window. For Bank 1 that is channels 16 to 31,
                    // clipped to the last channel. The visibility test and MaxColumns cap follow
                    // the same rules ConfigureColumns uses for its columns, so values line up with
                    // headers.
                    int start = Bank * BankSize;
                    int end = start + BankSize - 1;
                    if (end >= MyUnit.MeterChannels.Count)
                        end = MyUnit.MeterChannels.Count - 1;

                    // only add visible channels
                    int addedChannels = 0;
                    for (int i = start; i <= end; i++)
                    {
                        if (MyUnit.MeterChannels[i].Visible)
                        {
                            visibleValues.Add(values[i]);

                            // make sure we don't max out our columns
                            addedChannels++;
                            if (addedChannels >= MaxColumns)
                                break;
                        }
                    }

                    values = visibleValues.ToArray();

                    AddTelemetryRow(collection[0].Timestamp, values);
                }
            }
        }

        /// <summary>
        /// Adds the message kinds the current Show flags allow.
        /// </summary>
        void AddLogMessage(IEnumerable<LogItemCollection> collections)
        {
            if (this.Visible == false)
                return;

            foreach (var items in collections)
            {
                foreach (ILogItem item in items)
                {
                    if (ShouldInclude(item.GetType()))
                        AddLogMessage(item);
                }
            }
        }

        /// <summary>
        /// Matches exact types only, so a subclass of one of these types is not included. Telemetry
        /// items never match.
        /// </summary>
        private bool ShouldInclude(Type t)
        {
            List<Type> types = new List<Type>();
            if (ShowEvents)
                types.Add(typeof(ArcEventLog));
            if (ShowAlarms)
                types.Add(typeof(AlarmLog));
            if (ShowStatus)
                types.Add(typeof(StatusLog));
            return types.Contains(t);
        }

        /// <summary>
        /// Drops items that belong to another unit or fall outside the range. Failures are logged,
        /// not thrown.
        /// </summary>
        protected void AddLogMessage(ILogItem item)
        {
            if (this.Visible == false)
                return;

            try
            {
                if (MyUnit == null)
                    return;

                if (item.SiteId != MyUnit.UnitId)
                    return;

                if (TimestampIsInRange(item.Timestamp) == false)
                    return;

                AddMessageRow(item.Timestamp, item.ToLogString());
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex, "Unable to update Log Viewer.");
            }
        }

        /// <summary>
        /// Timestamps equal to or older than m_newestTelemetry are dropped, so a timestamp is added
        /// at most once per load. The child row holds the timestamp followed by one value per
        /// entry, and NaN becomes null, which leaves an empty cell.
        /// </summary>
        internal void AddTelemetryRow(DateTime timestamp, IList<float> values)
        {
            if (this.Visible == false)
                return;

            try
            {
                if (timestamp > m_newestTelemetry)
                {
                    m_newestTelemetry = timestamp;

                    // The parent row and the child row both carry local time, as message rows do.
                    timestamp = timestamp.ToUniversalTime();
                    var parentRow = udsLog.Rows.Add(new object[] { timestamp.ToLocalTime() });

                    object[] childValues = new object[values.Count + 1];
                    childValues[0] = timestamp.ToLocalTime();
                    for (int i = 0; i < values.Count; i++)
                    {
                        if (float.IsNaN(values[i]))
                            childValues[i + 1] = null;
                        else
                            childValues[i + 1] = values[i];
                    }
                    parentRow.GetChildRows("Telemetry").Add(childValues);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex, "Unable to update Log Viewer.");
            }
        }

        /// <summary>
        /// No deduplication is done: every message gets its own parent row.
        /// </summary>
        internal void AddMessageRow(DateTime timestamp, string message)
        {
            if (this.Visible == false)
                return;

            // Message rows carry local time in both the parent row and the child row. As for
            // telemetry, a time read back from the log database (local, of no kind) stays as it is.
            timestamp = timestamp.ToUniversalTime().ToLocalTime();
            var parentRow = udsLog.Rows.Add(new object[] { timestamp });
            parentRow.GetChildRows("Events").Add(new object[] { timestamp, message });
        }

        #endregion

        /// <summary>
        /// Channels per bank. AddTelemetry, BankSelectorRequired and CreateChannelSelectorList all
        /// use it.
        /// </summary>
        public const int BankSize = 16;

        #region Synchronized Update Methods

        /// <summary>
        /// Runs on each timer tick. Each queue lock is held only while that queue is being emptied,
        /// so logger threads are blocked only briefly. The batch is then posted to the UI thread.
        /// Nothing is posted when both queues are empty.
        /// </summary>
        void RunQueueManager()
        {
            try
            {
                lock (Sync)
                {
                    List<LogItemCollection> telemetry = new List<LogItemCollection>();

                    lock (m_telemetryQueueLock)
                    {
                        while (TelemetryQueue.Count > 0)
                            telemetry.Add(TelemetryQueue.Dequeue());
                    }

                    List<LogItemCollection> messages = new List<LogItemCollection>();

                    lock (m_messageQueueLock)
                    {
                        while (LogMessageQueue.Count > 0)
                            messages.Add(LogMessageQueue.Dequeue());
                    }

                    if ((telemetry.Count + messages.Count) == 0)
                        return;

                    this.BeginInvoke(new AddRowsHandler(AddRows), telemetry, messages);
                }
            }
            catch (InvalidOperationException)
            {
                // happens when shutting down
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex, "Unable to update the Log Viewer.");
            }
        }

        private delegate void AddRowsHandler(IEnumerable<LogItemCollection> telemetry,
            IEnumerable<LogItemCollection> messages);

        /// <summary>
        /// Telemetry goes in first, then messages, and ShowRows runs once for the whole batch.
        /// </summary>
        private void AddRows(IEnumerable<LogItemCollection> telemetry, IEnumerable<LogItemCollection> messages)
        {
            AddTelemetry(telemetry);
            AddLogMessage(messages);
            ShowRows();
        }

        #endregion

        #region Support Methods

        /// <summary>
        /// In rolling mode the test uses fractional days from now. With MaxDays 7, an entry 6.9
        /// days old passes and one 7.1 days old does not. Fixed mode is inclusive at the exact
        /// StartDate and EndDate.
        /// </summary>
        protected bool TimestampIsInRange(DateTime timeStamp)
        {
            bool result;
            if (MaxDays > 0)
            {
                result = ((DateTime.Now - timeStamp).TotalDays < MaxDays);
            }
            else
            {
                result = (timeStamp >= StartDate && timeStamp <= EndDate);
            }

            return result;
        }

        /// <summary>
        /// These bounds are coarser than TimestampIsInRange. With MaxDays 7, min is midnight 7 days
        /// before today. In fixed mode, max is the midnight after EndDate's day.
        /// </summary>
        private void GetMinMaxTimestamps(out DateTime min, out DateTime max)
        {
            if (MaxDays > 0)
            {
                max = DateTime.MaxValue;
                min = DateTime.Now.Date.AddDays(-MaxDays);
            }
            else
            {
                min = StartDate.Date;
                max = EndDate.Date.AddDays(1);
            }
        }

        #endregion

        /// <summary>
        /// Called on a logger thread. Entries are dropped while the view is hidden or telemetry is
        /// off. The reload that happens when the view is shown fills that gap.
        /// </summary>
        private void Databases_TelemetryLogTaken(object sender, LogTakenEventArgs e)
        {
            if (this.Visible == false)
                return;

            if (this.ShowTelemetry == false)
                return;

            lock (m_telemetryQueueLock)
            {
                TelemetryQueue.Enqueue(e.LogItems);
            }
        }

        /// <summary>
        /// Type filtering is left to ShouldInclude on the UI thread.
        /// </summary>
        void Databases_LogTaken(object sender, LogTakenEventArgs e)
        {
            if (this.Visible == false)
                return;

            lock (m_messageQueueLock)
            {
                LogMessageQueue.Enqueue(e.LogItems);
            }
        }

        /// <summary>
        /// When the Telemetry band is sorted in a direction different from Main's Timestamp column,
        /// that direction is copied to Main. The parent rows then follow the sort, and ShowRows
        /// picks its scroll target from the same direction.
        /// </summary>
        private void grdLog_AfterSortChange(object sender, BandEventArgs e)
        {
            try
            {
                if ((e.Band.Key == "Telemetry") && (e.Band.SortedColumns.Count > 0)
                     && (e.Band.SortedColumns[0].SortIndicator != grdLog.DisplayLayout.Bands["Main"].Columns[0].SortIndicator))
                {
                    grdLog.DisplayLayout.Bands[0].Columns[0].SortIndicator = e.Band.SortedColumns[0].SortIndicator;
                }
            }
            catch
            {
            }
        }

        #region IMultiBankView Members

        /// <summary>
        /// Zero-based bank index. The first channel of a bank is Bank * BankSize.
        /// </summary>
        public int Bank { get; protected set; }

        /// <summary>
        /// True for 17 or more channels, for example 20, and false for 16.
        /// </summary>
        public bool BankSelectorRequired
        {
            get { return MyUnit.ChannelCount > BankSize; }
        }

        /// <summary>
        /// Reuses this instance rather than creating a new view.
        /// </summary>
        public ViewBase CreateNewView(int bank)
        {
            this.SetUnit(this.MyUnit, bank);
            return this;
        }

        /// <summary>
        /// Builds one entry per 16 channels, passing the bank's first channel index and a one-based
        /// name. With 20 channels the names are "Channels 1 - 16" and "Channels 17 - 32". A bank
        /// counts as visible if any of its channels is not hidden, or if the unit does not
        /// implement ISupportsHiddenChannels.
        /// </summary>
        public IEnumerable<ChannelBank> CreateChannelSelectorList(IUnit unit)
        {
            List<ChannelBank> banks = new List<ChannelBank>();

            ISupportsHiddenChannels supportsHiddenChannels = unit as ISupportsHiddenChannels;


            for (int i = 0; i < unit.ChannelCount; i += BankSize)
            {
                string bankName = "Channels " + (i + 1).ToString() + " - " + (i + BankSize).ToString();

                bool visible = false;

                for (int channel = i; channel < (i + BankSize); channel++)
                {
                    if (supportsHiddenChannels == null || supportsHiddenChannels.IsChannelHidden(channel) == false)
                    {
                        visible = true;
                        break;
                    }
                }

                banks.Add(new ChannelBank(i, bankName, visible));
            }

            return banks;
        }

        #endregion


        #region Dispose

        /// <summary>
        /// The flag is set first, then the timer is disposed and the handlers are detached. Removal
        /// works with new delegates because delegate equality compares the target and the method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_shutdown = true;

            m_timer.Dispose();
            udsLog.Rows.Clear();
            Logger.Instance.Databases.LogTaken -= new EventHandler<LogTakenEventArgs>(Databases_LogTaken);
            Logger.Instance.Databases.TelemetryLogTaken -= new EventHandler<LogTakenEventArgs>(Databases_TelemetryLogTaken);

            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Has a Main band keyed by Timestamp with two child bands. Telemetry has Timestamp plus
        /// channel columns added by ConfigureColumns; Events has Timestamp and Message.
        /// </summary>
        internal Infragistics.Win.UltraWinDataSource.UltraDataSource udsLog;
        internal Infragistics.Win.UltraWinGrid.UltraGrid grdLog;

        /// <summary>
        /// Designer settings: Main's Timestamp column is hidden and sorted ascending, and Main
        /// shows no headers. Telemetry headers are fixed on top; Events headers are hidden. Adding,
        /// editing and deleting rows are all switched off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinDataSource.UltraDataBand ultraDataBand1 = new Infragistics.Win.UltraWinDataSource.UltraDataBand("Telemetry");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Timestamp");
            Infragistics.Win.UltraWinDataSource.UltraDataBand ultraDataBand2 = new Infragistics.Win.UltraWinDataSource.UltraDataBand("Events");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Timestamp");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Message");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Timestamp");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Main", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Timestamp", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Telemetry");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Events");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Telemetry", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Timestamp", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Events", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Timestamp");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Message");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            this.udsLog = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.grdLog = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.udsLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLog)).BeginInit();
            this.SuspendLayout();
            // 
            // udsLog
            // 
            ultraDataColumn2.DataType = typeof(System.DateTime);
            ultraDataBand1.Columns.AddRange(new object[] {
            ultraDataColumn2});
            ultraDataColumn3.DataType = typeof(System.DateTime);
            ultraDataBand2.Columns.AddRange(new object[] {
            ultraDataColumn3,
            ultraDataColumn4});
            this.udsLog.Band.ChildBands.AddRange(new object[] {
            ultraDataBand1,
            ultraDataBand2});
            ultraDataColumn1.DataType = typeof(System.DateTime);
            this.udsLog.Band.Columns.AddRange(new object[] {
            ultraDataColumn1});
            this.udsLog.Band.Key = "Main";
            // 
            // grdLog
            // 
            this.grdLog.DataSource = this.udsLog;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdLog.DisplayLayout.Appearance = appearance1;
            ultraGridColumn10.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn10.Header.VisiblePosition = 0;
            ultraGridColumn10.Hidden = true;
            ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn10,
            ultraGridColumn1,
            ultraGridColumn2});
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridBand1.GroupHeadersVisible = false;
            ultraGridBand1.Indentation = 0;
            ultraGridBand1.Override.MinRowHeight = 1;
            ultraGridBand2.ColHeaderLines = 2;
            ultraGridColumn11.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn11.Format = "G";
            ultraGridColumn11.Header.Caption = "Date / Time";
            ultraGridColumn11.Header.Fixed = true;
            ultraGridColumn11.Header.VisiblePosition = 0;
            ultraGridColumn11.Width = 135;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn11});
            ultraGridBand2.Indentation = 0;
            ultraGridBand2.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
            ultraGridBand2.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
            ultraGridBand2.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn3.Format = "G";
            ultraGridColumn3.Header.Fixed = true;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Width = 135;
            ultraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn4.Header.Fixed = true;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.MinWidth = 300;
            ultraGridBand3.ColHeadersVisible = false;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            ultraGridBand3.GroupHeadersVisible = false;
            ultraGridBand3.Indentation = 0;
            this.grdLog.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grdLog.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.grdLog.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.grdLog.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdLog.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdLog.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdLog.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdLog.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdLog.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdLog.DisplayLayout.InterBandSpacing = 0;
            this.grdLog.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
            this.grdLog.DisplayLayout.MaxColScrollRegions = 1;
            this.grdLog.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdLog.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdLog.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdLog.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdLog.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.grdLog.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdLog.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdLog.DisplayLayout.Override.BorderStyleCardArea = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleFilterCell = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleFilterOperator = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleFilterRow = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleSpecialRowSeparator = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleSummaryFooter = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleSummaryFooterCaption = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleSummaryValue = Infragistics.Win.UIElementBorderStyle.None;
            this.grdLog.DisplayLayout.Override.BorderStyleTemplateAddRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdLog.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdLog.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdLog.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdLog.DisplayLayout.Override.CellPadding = 0;
            this.grdLog.DisplayLayout.Override.CellSpacing = 0;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdLog.DisplayLayout.Override.FixedCellAppearance = appearance9;
            this.grdLog.DisplayLayout.Override.FixedCellSeparatorColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdLog.DisplayLayout.Override.FixedRowAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.grdLog.DisplayLayout.Override.FixedRowCellAppearance = appearance11;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.grdLog.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this.grdLog.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.grdLog.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.grdLog.DisplayLayout.Override.RowAppearance = appearance14;
            this.grdLog.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.grdLog.DisplayLayout.Override.SelectedRowAppearance = appearance15;
            this.grdLog.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdLog.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdLog.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdLog.DisplayLayout.Override.TemplateAddRowAppearance = appearance16;
            this.grdLog.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.grdLog.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdLog.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdLog.DisplayLayout.UseFixedHeaders = true;
            this.grdLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdLog.Location = new System.Drawing.Point(0, 0);
            this.grdLog.Name = "grdLog";
            this.grdLog.Size = new System.Drawing.Size(721, 385);
            this.grdLog.TabIndex = 2;
            this.grdLog.Text = "ultraGrid2";
            this.grdLog.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.grdLog_AfterSortChange);
            // 
            // LogViewerGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdLog);
            this.Name = "LogViewerGrid";
            this.Size = new System.Drawing.Size(721, 385);
            ((System.ComponentModel.ISupportInitialize)(this.udsLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLog)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public delegate void AddItemsInvoker(LogItemCollection items);
    }
}
