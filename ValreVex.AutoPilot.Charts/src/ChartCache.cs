/*
 * Keeps the process-wide set of chart lines, ticks them on a 250 ms timer, and saves or restores
 * their points in two binary files: one for meter and status lines keyed by unit and channel, one
 * for virtual lines keyed by type and filename. Start must run before any physical-channel line is
 * built, because that line's constructor asks HistoryProvider for its history. Lines are
 * registered with AddLine, and ReadCache only fills lines that are already registered; records
 * with no matching line are read and dropped. One lock, m_lock, guards the list for ticking,
 * adding, removing, reading and writing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Charts
{
    public sealed class ChartCache : IDisposable
    {
        /// <summary>
        /// Added to a status channel's number in the meter cache file, so a unit's status and meter
        /// channels get distinct keys. For example, status channel 5 is stored as 261, and ReadData
        /// maps any stored number of 256 or more back to Status with 256 subtracted.
        /// </summary>
        public const int StatusChartChannelOffset = 256;

        private static readonly ChartCache s_instance = new ChartCache();
        
        /// <summary>
        /// Guards m_lines between the timer callback RunUpdate and the public methods; the readers
        /// hold it while they call GetLine and LoadValues.
        /// </summary>
        private object m_lock = new object();
        private SimpleTimer m_timer = null;
        private List<IChartCacheLine> m_lines = null;

        private ChartCache()
        {
            m_lines = new List<IChartCacheLine>();
        }

        #region Properties

        public static ChartCache Instance
        {
            get
            {
                return s_instance;
            }
        }

        public IChartHistoryProvider HistoryProvider
        {
            get; private set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the provider first, since each meter or status line built afterwards loads its
        /// history from it, then schedules RunUpdate with zero due time and a 250 ms period.
        /// </summary>
        public void Start(IChartHistoryProvider historyProvider)
        {
            HistoryProvider = historyProvider;
            m_timer = new SimpleTimer(new SimpleTimerCallback(RunUpdate), TimeSpan.Zero, TimeSpan.FromMilliseconds(250));
        }

        /// <summary>
        /// Restores saved points into lines that are already added. Both readers wrap any failure
        /// in ChartCacheIOException, which reaches the general handler and is logged, so no
        /// exception leaves this method. A failure in the meter file skips the virtual file.
        /// </summary>
        public void ReadCache()
        {
            try
            {
                ReadData(APPaths.UserFiles[AutoPilotUserFile.ChartCache]);
                ReadVirtualData(APPaths.UserFiles[AutoPilotUserFile.VirtualChartCache]);
            }
            catch (IOException)
            {
                Core.ApplicationEvents.ApplicationLog.WriteEntry(EventLogEntryType.Warning, "Unable to read chart cache file.");
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        /// <summary>
        /// Under the lock, so no tick runs meanwhile, disposes and drops every line, which removes
        /// each line's subscription to its channel or to the virtual channel engine. m_timer is
        /// only set by Start, so Start must have run first.
        /// </summary>
        public void Stop()
        {
            m_timer.Dispose();

            lock (m_lock)
            {
                foreach (IChartCacheLine line in m_lines)
                {
                    line.Dispose();
                }

                m_lines.Clear();
            }
        }

        /// <summary>
        /// The line is ticked on the next timer pass where its NeedsTick is true. The list accepts
        /// duplicates, so a line added twice is ticked and saved twice.
        /// </summary>
        public void AddLine(IChartCacheLine line)
        {
            lock (m_lock)
            {
                m_lines.Add(line);
            }
        }

        /// <summary>
        /// Removes only the first occurrence and does not dispose the line, so the caller still
        /// owns its event subscriptions.
        /// </summary>
        public void RemoveLine(IChartCacheLine line)
        {
            lock (m_lock)
            {
                m_lines.Remove(line);
            }
        }

        /// <summary>
        /// Returns the first line of the given type whose channel belongs to unitID with
        /// channelNumber and whose duration matches, or null if none does. Lines without a channel
        /// or unit, such as virtual lines, never match. It takes no lock itself; ReadData calls it
        /// while holding m_lock.
        /// </summary>
        public IChartCacheLine GetLine(ChartSourceType type, int unitID, int channelNumber, int duration)
        {
            IChartCacheLine item = null;

            foreach (IChartCacheLine line in m_lines)
            {
                if (line.Channel != null && line.Channel.MyUnit != null &&
                    line.Channel.MyUnit.UnitId == unitID &&
                    line.Channel.ChannelNumber == channelNumber &&
                    line.Duration == duration &&
                    line.Type == type)
                {
                    item = line;
                    break;
                }
            }

            return item;
        }

        /// <summary>
        /// Matches virtual lines by ordinal, case-sensitive filename equality, duration and type,
        /// and returns the first match or null. Like the other overload, it leaves locking to the
        /// caller.
        /// </summary>
        public IChartCacheLine GetLine(ChartSourceType type, string filename, int duration)
        {
            IChartCacheLine item = null;

            foreach (IChartCacheLine line in m_lines)
            {
                if (line.Filename == filename &&
                    line.Duration == duration &&
                    line.Type == type)
                {
                    item = line;
                    break;
                }
            }

            return item;
        }

        /// <summary>
        /// Writes an Int32 count followed by the record of each Meter or Status line. The count
        /// loop and the write loop run under the same lock, so the count matches the records
        /// written. FileMode.Create replaces any existing file, and any failure is rethrown as
        /// ChartCacheIOException carrying the file name.
        /// </summary>
        public void WriteData(string fileName)
        {
            int lineCount = 0;

            lock (m_lock)
            {
                foreach (IChartCacheLine line in m_lines)
                {
                    if (line.Type == ChartSourceType.Meter ||
                        line.Type == ChartSourceType.Status)
                    {
                        lineCount++;
                    }
                }

                try
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Create))
                    {
                        using (BinaryWriter bw = new BinaryWriter(fs))
                        {
                            bw.Write(lineCount);

                            foreach (IChartCacheLine line in m_lines)
                            {
                                if (line.Type == ChartSourceType.Meter ||
                                    line.Type == ChartSourceType.Status)
                                {
                                    line.WriteData(bw);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new ChartCacheIOException("Unable to write to " + fileName + ".", ex);
                }
            }
        }

        /// <summary>
        /// Same layout as WriteData, but for VirtualMeter and VirtualStatus lines; each record is
        /// keyed by the type and filename that WriteVirtualData writes.
        /// </summary>
        public void WriteVirtualData(string fileName)
        {
            int lineCount = 0;

            lock (m_lock)
            {
                foreach (IChartCacheLine line in m_lines)
                {
                    if (line.Type == ChartSourceType.VirtualMeter ||
                        line.Type == ChartSourceType.VirtualStatus)
                    {
                        lineCount++;
                    }
                }

                try
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Create))
                    {
                        using (BinaryWriter bw = new BinaryWriter(fs))
                        {
                            bw.Write(lineCount);

                            foreach (IChartCacheLine line in m_lines)
                            {
                                if (line.Type == ChartSourceType.VirtualMeter ||
                                    line.Type == ChartSourceType.VirtualStatus)
                                {
                                    line.WriteVirtualData(bw);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new ChartCacheIOException("Unable to write to " + fileName + ".", ex);
                }
            }
        }
        #endregion //Public Methods

        #region Private Methods

        /// <summary>
        /// Reads the layout WriteData writes: an Int32 line count, then for each line the unit ID,
        /// stored channel number, duration, point count and that many points. A missing file is not
        /// an error and leaves lines unchanged. Every record is read in full even when no line
        /// matches, which keeps the stream aligned for the next record.
        /// </summary>
        private void ReadData(string fileName)
        {
            lock (m_lock)
            {
                try
                {
                    if (File.Exists(fileName))
                    {
                        using (FileStream fs = new FileStream(fileName, FileMode.Open))
                        {
                            using (BinaryReader br = new BinaryReader(fs))
                            {
                                int lineCount = br.ReadInt32();

                                for (int i = 0; i < lineCount; i++)
                                {
                                    int unitID = br.ReadInt32();
                                    int channelNumber = br.ReadInt32();
                                    int duration = br.ReadInt32();
                                    int pointCount = br.ReadInt32();
                                    List<IChartValue> values = new List<IChartValue>();

                                    for (int j = 0; j < pointCount; j++)
                                    {
                                        values.Add(new ChartValue(br));
                                    }

                                    bool meter = true;
                                    int adjustedChannelNumber;

                                    // Example: a stored 3 gives Meter channel 3, and a stored 259
                                    // gives Status channel 3.
                                    if (channelNumber < StatusChartChannelOffset)
                                    {
                                        meter = true;
                                        adjustedChannelNumber = channelNumber;
                                    }
                                    else
                                    {
                                        meter = false;
                                        adjustedChannelNumber = channelNumber - StatusChartChannelOffset;
                                    }

                                    ChartSourceType type = meter ? ChartSourceType.Meter : ChartSourceType.Status;

                                    // Matching points are appended by LoadValues after any points
                                    // the line already has.
                                    IChartCacheLine line = GetLine(type, unitID, adjustedChannelNumber, duration);
                                    
                                    if (line != null)
                                    {
                                        line.LoadValues(values);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new ChartCacheIOException("Unable to read from " + fileName + ".", ex);
                }
            }
        }

        /// <summary>
        /// Reads the layout WriteVirtualData writes: a count, then for each line the type as Int32,
        /// the length-prefixed filename, the duration, the point count and the points. Records with
        /// no matching line are read and then skipped.
        /// </summary>
        private void ReadVirtualData(string fileName)
        {
            lock (m_lock)
            {
                try
                {
                    if (File.Exists(fileName))
                    {
                        using (FileStream fs = new FileStream(fileName, FileMode.Open))
                        {
                            using (BinaryReader br = new BinaryReader(fs))
                            {
                                int lineCount = br.ReadInt32();

                                for (int i = 0; i < lineCount; i++)
                                {
                                    ChartSourceType type = (ChartSourceType)br.ReadInt32();
                                    string filename = br.ReadString();
                                    int duration = br.ReadInt32();
                                    int pointCount = br.ReadInt32();
                                    List<IChartValue> values = new List<IChartValue>();

                                    for (int j = 0; j < pointCount; j++)
                                    {
                                        values.Add(new ChartValue(br));
                                    }

                                    IChartCacheLine line = GetLine(type, filename, duration);

                                    if (line != null)
                                    {
                                        line.LoadValues(values);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new ChartCacheIOException("Unable to read from " + fileName + ".", ex);
                }
            }
        }

        /// <summary>
        /// Timer callback that ticks each line whose sample interval has passed. It holds m_lock
        /// for the whole pass, so AddLine, RemoveLine and the file methods wait, and any
        /// PointsUpdated handlers raised by Tick run while the lock is held.
        /// </summary>
        private void RunUpdate()
        {
            lock (m_lock)
            {
                foreach (IChartCacheLine line in m_lines)
                {
                    if (line.NeedsTick())
                    {
                        line.Tick();
                    }
                }
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Same as Stop, so Start must have run first.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        #endregion
    }
}
