/*
 * Loads one unit's logged telemetry, events, alarms and status changes from the primary logging
 * database on a thread-pool thread, then fills a log viewer grid on its UI thread. BeginLoadData
 * runs the parameterless LoadData asynchronously. That method locks the grid's Sync object, builds
 * SQL for each enabled category with GetWhereClause, and reads the rows into lists. The lists go
 * to the LoadData overload, which re-posts itself to the UI thread and fills the grid. EnableGrid
 * restores the grid afterwards, whether loading succeeded or not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using ValreVex.AutoPilot.Logging;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews.LogViewer
{

    internal class LogViewerDataLoader
    {
        /// <summary>
        /// Matches the parameterless LoadData so it can run through the delegate's BeginInvoke on a
        /// thread-pool thread and be completed with EndInvoke.
        /// </summary>
        private delegate void BeginLoadDataHandler();
        /// <summary>
        /// Matches the LoadData overload so Control.BeginInvoke can marshal it to the UI thread
        /// with an argument array in this order.
        /// </summary>
        private delegate void LoadDataHandler(IEnumerable<LogViewerTelemetryItem> telemetry, IEnumerable<LogViewerMessageItem> messages, IUnit unit, int startingChannel, int endingChannel);

        private LogViewerGrid m_myGrid;
        private IUnit m_unit;
        /// <summary>
        /// DateTime.MinValue here, or DateTime.MaxValue in m_endDate, means no lower or upper
        /// bound; only the date part is used, see GetWhereClause.
        /// </summary>
        private DateTime m_startDate;
        private DateTime m_endDate;
        /// <summary>
        /// Zero-based index of the block of channels to read; LoadData multiplies it by
        /// LogViewerGrid.BankSize to get the first channel.
        /// </summary>
        private int m_channelBank;
        /// <summary>
        /// Each flag switches one query on or off; telemetry goes to its own list, and the other
        /// three share a message list.
        /// </summary>
        private bool m_showTelemetry;
        private bool m_showEvents;
        private bool m_showAlarms;
        private bool m_showStatus;

        /// <summary>
        /// Only stores the settings; no database or grid work happens until BeginLoadData.
        /// </summary>
        public LogViewerDataLoader(LogViewerGrid myGrid, IUnit unit, DateTime startDate, DateTime endDate, int channelBank, bool showTelemetry, bool showEvents, bool showAlarms, bool showStatus)
        {
            m_myGrid = myGrid;
            m_unit = unit;
            m_startDate = startDate;
            m_endDate = endDate;
            m_channelBank = channelBank;
            m_showTelemetry = showTelemetry;
            m_showEvents = showEvents;
            m_showAlarms = showAlarms;
            m_showStatus = showStatus;
        }

        /// <summary>
        /// Returns at once; the IAsyncResult lets a caller wait for the background load, and
        /// EndLoadData calls EndInvoke on the handler passed as state.
        /// </summary>
        public IAsyncResult BeginLoadData()
        {
            BeginLoadDataHandler handler = LoadData;

            return handler.BeginInvoke
            (
                EndLoadData,
                handler
            );
        }

        /// <summary>
        /// Callable from any thread: off the UI thread it posts itself to the grid and returns, so
        /// the grid is only touched on its own thread.
        /// </summary>
        private void EnableGrid()
        {
            try
            {
                if (m_myGrid.InvokeRequired)
                {
                    m_myGrid.BeginInvoke((System.Windows.Forms.MethodInvoker)EnableGrid);
                    return;
                }

                // Restores the cursor, re-enables input, closes the grid's update batch and
                // resumes layout so the added rows are drawn.
                m_myGrid.Cursor = System.Windows.Forms.Cursors.Default;
                m_myGrid.Enabled = true;
                m_myGrid.grdLog.EndUpdate();
                m_myGrid.ResumeLayout();
            }
            catch (System.InvalidOperationException)
            {
                // will occur if window has been closed
            }
        }

        /// <summary>
        /// The delegate is recovered from AsyncState, which BeginLoadData set to the handler
        /// itself.
        /// </summary>
        private void EndLoadData(IAsyncResult result)
        {
            ((BeginLoadDataHandler)result.AsyncState).EndInvoke(result);
        }

        private void LoadData()
        {
            try
            {
                // Serialises this load against other code locking the same object; the lock is
                // released once the grid update is posted, not when the update finishes.
                lock (m_myGrid.Sync)
                {
                    // just in case the form gets disposed and this thread is still trying to load data
                    if (m_myGrid.IsDisposed || m_myGrid.grdLog.IsDisposed)
                    {
                        return;
                    }

                    int startingChannel = 0;
                    int endingChannel = m_unit.ChannelCount - 1;

                    List<LogViewerTelemetryItem> telemetry = new List<LogViewerTelemetryItem>();
                    List<LogViewerMessageItem> messages = new List<LogViewerMessageItem>();

                    // The bank index selects a contiguous channel range: with a BankSize of 16,
                    // bank 2 gives channels 32 through 47, replacing the whole-unit range above.
                    startingChannel = m_channelBank * LogViewerGrid.BankSize;
                    endingChannel = startingChannel + LogViewerGrid.BankSize - 1;

                    if (m_unit != null)
                    {
                        // One connection serves every query of this load and is disposed after all
                        // enabled categories are read.
                        using (IDatabaseConnectionManager connectionManager = Logger.Instance.PrimaryDatabase.CreateConnection())
                        {
                            // telemetry 16 channels at a time (this can produce *a lot* of data)
                            if (m_showTelemetry)
                            {
                                // The database layer builds the telemetry query for the channel
                                // range with the same date and unit filter; an empty string skips
                                // telemetry.
                                string telemetrySQL = Logger.Instance.PrimaryDatabase.GetTelemetryTransform
                                (
                                    m_unit,
                                    startingChannel,
                                    endingChannel,
                                    253,   // include all possible packets
                                    GetWhereClause()
                                );

                                if (telemetrySQL.Length > 0)
                                {
                                    using (DataSet data = Logger.Instance.PrimaryDatabase.CreateDataSet(connectionManager, telemetrySQL))
                                    {
                                        foreach (DataRow row in data.Tables[0].Rows)
                                        {
                                            // The first column is skipped and each later column
                                            // becomes one channel value, so a 17-column result
                                            // yields a 16-element array.
                                            float[] bank = new float[data.Tables[0].Columns.Count - 1];

                                            for (int index = 0; index < bank.Length; index++)
                                            {
                                                object val = row[data.Tables[0].Columns[index + 1]];

                                                // Missing readings become NaN. Unboxing as double
                                                // requires a double column; any other type throws
                                                // InvalidCastException, which ends the load in the
                                                // general catch below.
                                                bank[index] = val != System.DBNull.Value ? (float)(double)val : float.NaN;
                                            }

                                            telemetry.Add(new LogViewerTelemetryItem((System.DateTime)row["UTCDateTime"], bank));
                                        }
                                    }
                                }
                            }

                            // events
                            if (m_showEvents)
                            {
                                // Events, alarms and status all reuse GetWhereClause, so they
                                // share the telemetry date range and unit filter.
                                string eventSQL = "SELECT UTCDateTime, EventMessage FROM Events WHERE " + GetWhereClause();

                                using (DataSet data = Logger.Instance.PrimaryDatabase.CreateDataSet(connectionManager, eventSQL))
                                {
                                    foreach (DataRow row in data.Tables[0].Rows)
                                    {
                                        // Each category is formatted by its own log class and
                                        // appended to one list in the order events, alarms,
                                        // status; nothing here sorts by time.
                                        string message = ArcEventLog.GetLogString((string)row["EventMessage"]);

                                        messages.Add(new LogViewerMessageItem((System.DateTime)row["UTCDateTime"], message));
                                    }
                                }
                            }

                            // alarms
                            if (m_showAlarms)
                            {
                                string alarmSQL = "SELECT UTCDateTime, AlarmTypeID, AlarmSeverityID, ChannelNumber, ChannelName, AlarmMessage, Priority FROM Alarms WHERE " + GetWhereClause();

                                using (DataSet data = Logger.Instance.PrimaryDatabase.CreateDataSet(connectionManager, alarmSQL))
                                {
                                    foreach (DataRow row in data.Tables[0].Rows)
                                    {
                                        // A null priority is set to 0 in the in-memory row so the
                                        // byte conversion below has a value.
                                        if (row["Priority"] == System.DBNull.Value)
                                        {
                                            row["Priority"] = 0;
                                        }

                                        // Convert.ChangeType accepts whichever numeric type the
                                        // provider returns; a priority above 255 throws
                                        // OverflowException.
                                        string message = AlarmLog.GetLogString((AlarmType)(int)System.Convert.ChangeType(row["AlarmTypeID"], typeof(int)),
                                                                               (AlarmSeverity)(int)System.Convert.ChangeType(row["AlarmSeverityID"], typeof(int)),
                                                                               (string)row["ChannelName"],
                                                                               (int)System.Convert.ChangeType(row["ChannelNumber"], typeof(int)),
                                                                               (string)row["AlarmMessage"],
                                                                               (int)(byte)System.Convert.ChangeType(row["Priority"], typeof(byte)));

                                        messages.Add(new LogViewerMessageItem((System.DateTime)row["UTCDateTime"], message));
                                    }
                                }
                            }

                            // status
                            if (m_showStatus)
                            {
                                string statusSQL = "SELECT UTCDateTime, ChannelNumber, StatusMessage FROM StatusChanges WHERE " + GetWhereClause();

                                using (DataSet data = Logger.Instance.PrimaryDatabase.CreateDataSet(connectionManager, statusSQL))
                                {
                                    foreach (DataRow row in data.Tables[0].Rows)
                                    {
                                        // ChannelNumber is unboxed as long here, so this query
                                        // needs a 64-bit integer column, unlike the converting
                                        // alarm query.
                                        string message = StatusLog.GetLogString((int)(long)row["ChannelNumber"], (string)row["StatusMessage"]);

                                        messages.Add(new LogViewerMessageItem((System.DateTime)row["UTCDateTime"], message));
                                    }
                                }
                            }
                        }
                    }

                    // Called while the lock is still held; off the UI thread this only posts the
                    // work and returns.
                    LoadData(telemetry, messages, m_unit, startingChannel, endingChannel);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                // Database errors get a Log Viewer message, other failures are logged as they are,
                // and neither is rethrown.
                ApplicationLog.WriteEntry(ex, "Error reading data in Log Viewer.");
            }
            catch (System.Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
            finally
            {
                // Runs after early returns and errors too, so a failed or abandoned load still
                // re-enables the grid.
                EnableGrid();
            }
        }

        private void LoadData(IEnumerable<LogViewerTelemetryItem> telemetry, IEnumerable<LogViewerMessageItem> messages, IUnit unit, int startingChannel, int endingChannel)
        {
            // The grid may have been closed while the worker ran or while this call waited in the
            // UI queue.
            if (m_myGrid.IsDisposed || m_myGrid.grdLog.IsDisposed)
            {
                return;
            }

            if (m_myGrid.InvokeRequired)
            {
                // The return skips the finally below, so on this path only the posted UI-thread
                // call runs EnableGrid from here.
                m_myGrid.BeginInvoke(new LoadDataHandler(LoadData), new object[] { telemetry, messages, unit, startingChannel, endingChannel });
                return;
            }

            try
            {
                // Rows are cleared and columns set for this channel range before adding rows,
                // because each telemetry row holds one value per channel.
                m_myGrid.udsLog.Rows.Clear();

                m_myGrid.ConfigureColumns(unit, startingChannel, endingChannel);

                foreach (LogViewerTelemetryItem item in telemetry)
                {
                    m_myGrid.AddTelemetryRow(item.Timestamp, item.Values);
                }

                foreach (LogViewerMessageItem message in messages)
                {
                    m_myGrid.AddMessageRow(message.Timestamp, message.Message);
                }

                m_myGrid.ShowRows();
            }
            catch (System.InvalidOperationException)
            {
                // will occur when closing window
            }
            catch (System.NullReferenceException)
            {
                // will occur when closing window
            }
            catch
            {
                // Other errors are rethrown to the caller unless the grid reports it is shutting
                // down.
                if (m_myGrid != null && !m_myGrid.Shutdown)
                {
                    throw;
                }
                // else eat it
            }
            finally
            {
                EnableGrid();
            }
        }

        /// <summary>
        /// Dates are cut to midnight and converted to UTC, read as local time unless already UTC.
        /// The end bound is the midnight after the end date, so the whole end day is included. For
        /// unit 5 with no dates the result is " UnitID = 5"; with both dates it is "(UTCDateTime
        /// &gt;= ... AND UTCDateTime &lt; ...) AND  UnitID = 5".
        /// </summary>
        protected string GetWhereClause()
        {
            string whereClause = "";

            if (m_startDate != System.DateTime.MinValue && m_endDate != System.DateTime.MaxValue)
            {
                // The invariant culture and fixed format keep the literal independent of regional
                // settings.
                whereClause = "(UTCDateTime >= '" + m_startDate.Date.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) +
                                "' AND UTCDateTime < '" + m_endDate.Date.AddDays(1).ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "')";
            }
            else if (m_startDate != System.DateTime.MinValue)
            {
                whereClause = "UTCDateTime >= '" + m_startDate.Date.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            }
            else if (m_endDate != System.DateTime.MaxValue)
            {
                whereClause = "UTCDateTime < '" + m_endDate.Date.AddDays(1).ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            }

            if (whereClause.Length > 0)
            {
                whereClause += " AND ";
            }

            // The unit filter is always added, so the fragment is never empty and can follow WHERE
            // directly.
            whereClause = whereClause + " UnitID = " + m_unit.UnitId.ToString();

            return whereClause;
        }
    }
}
