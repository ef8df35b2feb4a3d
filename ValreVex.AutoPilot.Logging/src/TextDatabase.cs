using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Text;

using ValreVex.Core.ApplicationEvents;

using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;


namespace ValreVex.AutoPilot.Logging
{
  /// <summary>
  /// A logging database that stores its data in text files.
  /// </summary>
  public class TextDatabase : LoggingDatabaseBase
  {
    #region Fields
    /// <summary>
    /// The maximum number of columns produced when logging.
    /// </summary>
    public const int MaxColumns = 256;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the folder in which new logs will be saved.
    /// </summary>
    public string Folder { get; set; }
    /// <summary>
    /// Gets or sets the folder in which archived logs will be saved.
    /// </summary>
    public string ArchiveFolder { get; set; }
    /// <summary>
    /// Gets or sets the value that will be used to separate
    /// values for each column of logging data.
    /// </summary>
    public static ValueSeparator Separator { get; set; }
    /// <summary>
    /// Gets or sets the action that should be taken for log files that exceed
    /// their maintenance interval.
    /// </summary>
    public static FileMaintenanceMode MaintenanceMode { get; set; }
    /// <summary>
    /// Gets or sets the units of measure in which log files are measured
    /// for the sake of maintenance.
    /// </summary>
    public static FileMaintenanceUnits MaintenanceUnits { get; set; }
    /// <summary>
    /// Gets or sets the interval in <see cref="MaintenanceUnits"/> at which log files
    /// are archived or deleted.
    /// </summary>
    public static int MaintenanceInterval { get; set; }
    /// <summary>
    /// Gets the actual string that is used to separate
    /// values for each column of logging data.
    /// </summary>
    public static string SeparatorString
    {
      get
      {
        // Any value other than Comma, including an undefined enum value, falls back to a tab
        // separator.
        if (Separator != ValueSeparator.Comma)
        {
          return "\t";
        }
        else
        {
          return ",";
        }
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Renames the network in the database without losing logging data.
    /// </summary>
    /// <param name="oldName">The name of the network whose records should be renamed.</param>
    /// <param name="newName">The new name of the network.</param>
    public override void RenameNetwork(string oldName, string newName)
    {
      RenameNetwork(oldName, newName, Folder);
      RenameNetwork(oldName, newName, ArchiveFolder);
    }
    /// <summary>
    /// Renames a network in a specific folder of log files.
    /// </summary>
    /// <param name="oldName">The name of the network whose files should be renamed.</param>
    /// <param name="newName">The new name of the network.</param>
    /// <param name="folder">The folder in which the files should exist.</param>
    protected void RenameNetwork(string oldName, string newName, string folder)
    {
      if (oldName == null)
      {
        throw new ArgumentNullException("oldName");
      }

      using (CreateWriterLock())
      {
        // The pattern includes the " - " separator after the network name, so a network whose
        // name merely starts with oldName does not match.
        foreach (string file in Directory.GetFiles(folder, oldName + " - *.txt"))
        {
          string filename = Path.GetFileNameWithoutExtension(file);
          // Removes the old network prefix and keeps the " - unit (id)" remainder, so "North - Tx1
          // (4)" renamed to "South" becomes "South - Tx1 (4)".
          filename = filename.Substring(oldName.Length);
          filename = newName + filename;
          // File.Move throws if a file with the new name already exists, which stops the loop and
          // leaves the remaining files under the old name.
          File.Move(file, Path.Combine(folder, filename + ".txt"));
        }
      }
    }
    /// <summary>
    /// Logs a collection of log items to the database.
    /// </summary>
    /// <param name="items">The collection of log items to log.</param>
    /// <remarks>
    /// Each item is written to the log file of its unit, in sorted order.
    /// This should not be used with collections of virtual channel log items.
    /// Use <see cref="LogVirtualChannels"/> for virtual channel logs.
    /// </remarks>
    public override void Log(LogItemCollection items)
    {
      if (items == null)
      {
        // A null collection is ignored here, while LogVirtualChannels throws on null.
        return;
      }

      List<ILogItem> sorted = new List<ILogItem>();
      foreach (ILogItem item in items)
      {
        sorted.Add(item);
      }

      // Sorting relies on ILogItem's IComparable, so lines are appended in that order rather than
      // in collection order.
      sorted.Sort();

      foreach (ILogItem item in sorted)
      {
        WriteLogLine(item.Unit, item.ToCsvString());
      }
    }
    /// <summary>
    /// Returns the most recent timestamp in the log file of the specified unit.
    /// </summary>
    /// <param name="tableName">The name of the table to query for the specified unit
    /// and channel relationship.</param>
    /// <param name="unit">The unit for which the timestamp should be queried.</param>
    /// <returns>
    /// The timestamp of the last line in the unit's log file,
    /// or <see cref="DateTime.MinValue"/> if no log file exists for that unit.
    /// </returns>
    /// <exception cref="LoggingException">
    /// The log file could not be read.
    /// </exception>
    public override DateTime FindMostRecentEntryDate(string tableName, IUnit unit)
    {
      try
      {
        DateTime result = DateTime.MinValue;
        string filename = GetFileName(unit);
        string path = Path.Combine(Folder, filename + ".txt");

        if (File.Exists(path))
        {
          using (CreateReaderLock())
          {
            string[] lines = File.ReadAllLines(path);
            // Only the last line is parsed. If it is the header or has no quoted timestamp, the
            // result stays DateTime.MinValue. An empty file makes lines.Length zero, and the index
            // throws, which is wrapped below.
            result = GetLogTimestamp(lines[lines.Length - 1], result);
          }
        }

        return result;
      }
      catch (Exception ex)
      {
        // A null unit also ends up here: GetFileName throws ArgumentNullException, and the catch
        // then calls unit.ToString() on null.
        throw new LoggingException(String.Format("Error reading from text log file for {0}", unit.ToString()), ex);
      }
    }
    /// <summary>
    /// Checks to see if a channel is hidden.
    /// </summary>
    /// <param name="unit">The unit within which to search</param>
    /// <param name="channelNumber">The channel number of the meter or status channel.</param>
    /// <returns>False if <paramref name="unit"/> has a meter or status channel 
    /// with the given channel number and it is visible. Returns true if the 
    /// unit does not have such a channel or it is not visible.</returns>
    private static bool IsChannelHidden(IUnit unit, int channelNumber)
    {
      // A channel counts as visible if either its meter or its status entry at that index is
      // visible. Indexes beyond both lists count as hidden.
      bool hasMeterChannel = unit.MeterChannels.Count > channelNumber
        && unit.MeterChannels[channelNumber].Visible;
      bool hasStatusChannel = unit.StatusChannels.Count > channelNumber
        && unit.StatusChannels[channelNumber].Visible;

      return !(hasMeterChannel || hasStatusChannel);
    }
    /// <summary>
    /// Logs a collection of virtual channel telemetry and status values.  
    /// </summary>
    /// <param name="items">The collection of log items to log.</param>
    /// <remarks>
    /// All items are written to the virtual channel log file.  Use <see cref="Log"/> for
    /// ordinary logging.
    /// </remarks>
    public override void LogVirtualChannels(LogItemCollection items)
    {
      if (items == null)
      {
        throw new ArgumentNullException("items");
      }

      List<ILogItem> sorted = new List<ILogItem>();
      foreach (ILogItem item in items)
      {
        sorted.Add(item);
      }

      sorted.Sort();

      foreach (ILogItem item in sorted)
      {
        WriteVirtualChannelLogLine(item.ToCsvString());
      }
    }
    /// <summary>
    /// Logs a change in virtual channel status.
    /// </summary>
    /// <param name="item">The item to log.</param>
    public override void LogVirtualChannelStatusChange(ILogItem item)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }

      WriteVirtualChannelLogLine(item.ToCsvString());
    }
    /// <summary>
    /// Logs a telemetry value.
    /// </summary>
    /// <param name="items">The collection of log items to log.</param>
    /// <remarks>
    /// This method should not be used for non-telemetry loggings, such
    /// as VirtualLog, StatusChangeLog, AlarmLog, EventLog, or other
    /// non-telemetry log.
    /// </remarks>
    public override void LogTelemetry(LogItemCollection items)
    {
      // Every item is assumed to belong to the unit of the first item, and every item is cast to
      // TelemetryLog in the loop below.
      if (items == null || items.Count == 0)
      {
        return;
      }

      // Get the column index for each channel, if visible

      int[] hiddenIndexes = new int[items[0].Unit.ChannelCount];
      int visibleIndex = 0;
      for (int i = 0; i < items[0].Unit.ChannelCount; i++)
      {
        // Maps each channel to its column among the visible channels, or -1 if hidden. With
        // channels 0 and 2 visible and 1 hidden, the result is {0, -1, 1}.
        hiddenIndexes[i] = (!IsChannelHidden(items[0].Unit, i)) ? visibleIndex++ : -1;
      }

      // Create the line for this timestamp

      string[] lines = new string[visibleIndex + 1];
      // Slot 0 holds the quoted local timestamp, so the data columns are shifted by one.
      lines[0] = GetTimestampString(items[0].Timestamp.ToLocalTime());
      foreach (TelemetryLog item in items)
      {
        if (hiddenIndexes[item.ChannelNumber] >= 0)
        {
          // A visible channel with no item in the collection leaves its slot null, which appends
          // as an empty field between separators.
          lines[hiddenIndexes[item.ChannelNumber] + 1] = item.MeterValue.ToString();
        }
      }

      // Now create a string out of this

      StringBuilder line = new StringBuilder("");
      for (int i = 0; i < lines.Length; i++)
      {
        line.Append(lines[i]);
        // The line is cut at MaxColumns fields, the timestamp included, to match GetHeader's
        // limit. No separator follows the last field written.
        if (i < lines.Length - 1 && i < MaxColumns - 1)
        {
          line.Append(SeparatorString);
        }
        if (i == MaxColumns - 1)
        {
          break;
        }
      }
      
      // Write the line to the text file

      WriteLogLine(items[0].Unit, line.ToString());
    }
    /// <summary>
    /// Returns the file name that will be used to save logging data for a specific unit.
    /// </summary>
    /// <param name="unit">The unit whose logging data will be saved.</param>
    /// <returns>The name of the log file.  The file extension is not included.</returns>
    protected static string GetFileName(IUnit unit)
    {
      if (unit == null)
      {
        throw new ArgumentNullException("unit");
      }

      string networkName = Formatter.ToFileName(unit.NetworkName);
      string unitName = Formatter.ToFileName(unit.UnitName);
      // The result has the form "Network - Unit (Id)". RenameNetwork depends on the network name
      // being the prefix.
      return string.Format("{0} - {1} ({2})", networkName, unitName, unit.UnitId.ToString());
    }
    /// <summary>
    /// Returns a base filename to use when archiving a log file for a particular
    /// unit.
    /// </summary>
    /// <param name="unit">The unit for which logs are being archived.</param>
    /// <returns>The archive filename for the unit.</returns>
    protected static string GetArchiveFilename(IUnit unit)
    {
      return GetArchiveFilename(GetFileName(unit));
    }
    /// <summary>
    /// Returns a base filename to use when archiving a log file for a particular
    /// file.
    /// </summary>
    /// <param name="filename">The filename that is being archived.</param>
    /// <returns>The archive filename for the file.</returns>
    protected static string GetArchiveFilename(string filename)
    {
      // Archived files carry today's date as yyMMdd in brackets. ArchiveFile adds a counter when
      // several are archived on the same day.
      return string.Format("{0} [{1}]", filename, DateTime.Now.ToString("yyMMdd"));
    }
    /// <summary>
    /// Returns a "header" line that should be saved at the top of a text log file.
    /// </summary>
    /// <param name="unit">The unit to which the header refers.</param>
    /// <returns>A header line that should be saved at the top of a file.</returns>
    /// <remarks>
    /// If the header already exists in a text log file, then a new log line
    /// will merely be appended to the already-existing file.  If the specified
    /// header does not exist, then the <see cref="WriteLogLine"/> method will
    /// <b>archive</b> the old log file and create a new one with the header
    /// at the top.
    /// 
    /// The header will follow the format of:
    /// "Timestamp[, or tab]ARC Power[, or tab]ARC Mode..."
    /// </remarks>
    protected static string GetHeader(IUnit unit)
    {
      if (unit == null)
      {
        throw new ArgumentNullException("unit");
      }

      List<string> rows = new List<string>();
      rows.Add("Timestamp");

      for (int i = 0; i < unit.ChannelCount; i++)
      {
        if (!IsChannelHidden(unit, i))
        {
          // A channel may be visible only through its status entry, yet its label and units are
          // still read from MeterChannels[i]. This assumes a meter channel exists at every index
          // below ChannelCount.
          IMeterChannel mChannel = unit.MeterChannels[i];
          rows.Add(mChannel.Label + " (" + mChannel.Units + ")");
        }

        // Stops at MaxColumns headings, the "Timestamp" heading included, to match the row cut in
        // LogTelemetry.
        if (rows.Count == MaxColumns)
        {
          break;
        }
      }

      StringBuilder row = new StringBuilder("");
      for (int i = 0; i < rows.Count; i++)
      {
        row.Append("\"" + rows[i] + "\"");
        if (i < rows.Count - 1)
        {
          row.Append(SeparatorString);
        }
      }

      return row.ToString();
    }
    /// <summary>
    /// Writes a specific log line, while handling file maintenance, to an
    /// already-existing log file belonging to a specific unit.
    /// </summary>
    /// <param name="unit">The unit for which the log will be written.</param>
    /// <param name="logLine">The line to append to the log file.</param>
    protected void WriteLogLine(IUnit unit, string logLine)
    {
      string path = Path.Combine(Folder, GetFileName(unit) + ".txt");
      // The header is rebuilt on every write. Any change to channel visibility, labels or units
      // makes it differ from the file's first line, and that triggers archiving.
      string header = GetHeader(unit);
      string archiveFilename = GetArchiveFilename(unit);

      WriteLogLine(logLine, path, header, archiveFilename);
    }
    /// <summary>
    /// Writes a specific log line, while handling file maintenance, to an
    /// already-existing virtual channel log file.
    /// </summary>
    /// <param name="logLine">The line to append to the log file.</param>
    protected void WriteVirtualChannelLogLine(string logLine)
    {
      string path = Path.Combine(Folder, "Virtual Channels.txt");
      string header = string.Format(
        "\"Timestamp\"{0}\"Channel Name\"{0}\"Value\"{0}\"Status Value\"{0}\"Status Message\"",
        SeparatorString);
      string archiveFilename = GetArchiveFilename("Virtual Channels");

      WriteLogLine(logLine, path, header, archiveFilename);
    }
    /// <summary>
    /// Writes a specific log line, while handling file maintenance, to an
    /// already-existing log file.
    /// </summary>
    /// <param name="logLine">The line to append to the log file.</param>
    /// <param name="path">The path to the file on disk.</param>
    /// <param name="header">The initial header line for the file, if the file
    /// does not already exist.</param>
    /// <param name="archiveFilename">The base filename to use when archiving
    /// an existing file.</param>
    protected void WriteLogLine(string logLine, string path, string header, string archiveFilename)
    {
      // Reading the file and deciding, then moving or deleting it, then appending all happen under
      // one writer lock, so another writer cannot interleave between these steps.
      using (CreateWriterLock())
      {
        bool writeHeader = true;
        bool archiveFile = false;
        bool deleteFile = false;
        bool skipWrite = false;

        if (File.Exists(path))
        {
          FileMaintenanceMode mode = MaintenanceMode;
          FileMaintenanceUnits units = MaintenanceUnits;

          // The reader must be disposed before archiving or deleting, because the open handle
          // would otherwise block the move or delete on Windows.
          using (StreamReader reader = File.OpenText(path))
          {
            int interval = MaintenanceInterval;
            string oldHeader = "";
            string firstLine = "";

            try
            {
              // A read failure leaves oldHeader empty. That never equals a built header, so the
              // file is archived.
              oldHeader = reader.ReadLine();
            }
            catch { }

            try
            {
              firstLine = reader.ReadLine();
            }
            catch { }

            // First, determine whether this log line is old enough that
            // we don't need to save it.  If it is going to survive, then
            // we go onto the next step, comparing headers

            bool skipLine = IsLoglineObsolete(logLine, units, interval);

            if (skipLine)
            {
              skipWrite = true;
            }
            else
            {
              // Next, check to see whether the header for the file we have
              // matches the one passed into this method.  If it doesn't,
              // then we'll archive the existing file (since the format has
              // changed) and move on.

              bool headerMatches = (oldHeader == header);
              if (!headerMatches)
              {
                archiveFile = true;
              }
              else
              {
                // Now see whether to archive the file because of the age of
                // the first line of data in the log file, the size of the file,
                // or the number of lines in the file.

                bool fileMaintained = mode != FileMaintenanceMode.None
                  && FileIsReadyToArchive(units, interval, path, firstLine, reader);
                if (fileMaintained)
                {
                  if (mode == FileMaintenanceMode.Delete)
                  {
                    deleteFile = true;
                  }
                  else
                  {
                    archiveFile = true;
                  }
                }
                else
                {
                  writeHeader = false;
                }
              }
            }
          }

          if (skipWrite)
          {
            return;
          }

          try
          {
            if (archiveFile)
            {
              ArchiveFile(path, archiveFilename);
            }
            else if (deleteFile)
            {
              // After a delete or archive, writeHeader is still true, so the new file starts with
              // the header.
              File.Delete(path); 
            }
          }
          catch (Exception ex)
          {
            // If archiving or deleting fails, the line is still appended below. When the header
            // does not match, a second header goes into the middle of the existing file.
            ApplicationLog.WriteEntry(EventLogEntryType.Warning, ex, 
              "Unable to archive/delete text log file.");
          }
        }

        // Finally, write a log line.

        using (StreamWriter writer = File.AppendText(path))
        {
          if (writeHeader)
          {
            writer.WriteLine(header);
          }

          writer.WriteLine(logLine);
        }
      }
    }
    /// <summary>
    /// Archives a specific file from being used as the next logging target.
    /// </summary>
    /// <param name="path">The path to the file on disk.</param>
    /// <param name="archiveFilename">The base name to use when archiving.</param>
    protected void ArchiveFile(string path, string archiveFilename)
    {
      string archivePath = "";
      int suffix = 1;
      bool finished = false;

      // Tries " (1)", " (2)" and so on until a name is free in the archive folder.
      while (!finished)
      {
        archivePath = Path.Combine(ArchiveFolder, String.Format("{0} ({1}){2}",
          archiveFilename, suffix.ToString(), ".txt"));
        suffix++;
        finished = !File.Exists(archivePath);
      }

      // The lock is reentrant here in practice, since the caller WriteLogLine already holds a
      // writer lock around this call.
      using (CreateWriterLock())
      {
        File.Move(path, archivePath);
      }
    }
    /// <summary>
    /// Determines whether a log file needs to be archived, based on
    /// several factors.
    /// </summary>
    /// <param name="units">The units of measure used in the maintenance settings.</param>
    /// <param name="interval">The maintenance interval, in <see cref="MaintenanceUnits"/>.</param>
    /// <param name="path">The path to the log file.</param>
    /// <param name="firstLogline">The first logline in the log file.</param>
    /// <param name="reader">A reader bound to the log file.</param>
    /// <returns>
    /// True if the file is older, has more logs, or is larger than the maintenance
    /// settings.  False if the file is within specification.
    /// </returns>
    protected static bool FileIsReadyToArchive(FileMaintenanceUnits units, int interval, 
        string path, string firstLogline, StreamReader reader)
    {
      int value = 0;
      switch (units)
      {
        case FileMaintenanceUnits.Days:
          value = GetLogAgeInDays(firstLogline);
          break;
        case FileMaintenanceUnits.Months:
          value = GetLogAgeInMonths(firstLogline);
          break;
        case FileMaintenanceUnits.KB:
          // Integer division by 1024, so a 2047-byte file counts as 1 KB.
          value = (int)(new FileInfo(path).Length / 1024);
          break;
        case FileMaintenanceUnits.Rows:
          value = GetLoglineCount(reader);
          break;
      }

      // With an interval of 0 or less, every existing file with a matching header is archived or
      // deleted on each write.
      return (value >= interval);
    }
    /// <summary>
    /// Check the age of a log line against the specific maintenance
    /// units and interval.
    /// </summary>
    /// <param name="newLogline">The new log line to check.</param>
    /// <param name="units">The unit of measure for the interval.</param>
    /// <param name="interval">The duration of the interval in log units.</param>
    /// <returns>True if the age of the log line is at or above the maintenance
    /// interval.  False if the log is younger than the interval or the
    /// maintenance units count rows or kilobytes.</returns>
    protected static bool IsLoglineObsolete(string newLogline, FileMaintenanceUnits units, int interval)
    {
      bool result = false;
      switch (units)
      {
        case FileMaintenanceUnits.Days:
          result = GetLogAgeInDays(newLogline) >= interval;
          break;
        case FileMaintenanceUnits.Months:
          result = GetLogAgeInMonths(newLogline) >= interval;
          break;
      }
      return result;
    }
    /// <summary>
    /// Returns the timestamp in a log item line.
    /// </summary>
    /// <param name="logline">The log line to analyze.</param>
    /// <param name="defaultTimestamp">The timestamp to use if none is found.</param>
    /// <returns>The timestamp in the log line, or <paramref name="defaultTimestamp"/>
    /// if no timestamp is found.</returns>
    protected static DateTime GetLogTimestamp(string logline, DateTime defaultTimestamp)
    {
      DateTime result = defaultTimestamp;
      if (!string.IsNullOrEmpty(logline) && logline.Length >= 3)
      {
        // Assumes the line starts with a quote. The timestamp is the text between that quote and
        // the next quote at index 2 or later. For "\"1/2/2020 3:04:05 PM\",5", that text is
        // 1/2/2020 3:04:05 PM.
        int timeEnd = logline.IndexOf('"', 2) - 1;
        if (timeEnd >= 0)
        {
          // Parsing uses the current culture, the same culture GetTimestampString writes with.
          // Logs written under another culture may fail to parse and fall back to the default.
          if (!DateTime.TryParse(logline.Substring(1, timeEnd), out result))
          {
            result = defaultTimestamp;
          }
        }
      }

      return result;
    }
    /// <summary>
    /// Returns the age of a log line in days.
    /// </summary>
    /// <param name="logline">The log line to examine.</param>
    /// <returns>The age of the log line in days.  Lines without a timestamp
    /// have an age of zero.</returns>
    protected static int GetLogAgeInDays(string logline)
    {
      DateTime now = DateTime.Now.Date;
      // Both sides are compared by calendar date, so a line from 23:59 yesterday is one day old.
      DateTime then = GetLogTimestamp(logline, DateTime.Now).Date;
      TimeSpan delta = now - then;
      return (int)delta.TotalDays;
    }
    /// <summary>
    /// Returns the age of a log line in months.
    /// </summary>
    /// <param name="logline">The log line to examine.</param>
    /// <returns>The age of the log line in calendar months.  Lines without a
    /// timestamp have an age of zero.</returns>
    protected static int GetLogAgeInMonths(string logline)
    {
      DateTime then = GetLogTimestamp(logline, DateTime.Now);
      // Counts month boundaries crossed, not elapsed time: 31 January to 1 February counts as 1.
      return (DateTime.Now.Year - then.Year) * 12 + (DateTime.Now.Month - then.Month);
    }
    /// <summary>
    /// Counts number of log lines in a reader object.
    /// </summary>
    /// <param name="reader">The object containing log lines.</param>
    /// <returns>The number of log lines in the reader.</returns>
    protected static int GetLoglineCount(StreamReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }

      // Start at 1 because the header has to count, too

      int result = 1;

      // Count the lines to the end of the stream

      while (!reader.EndOfStream)
      {
        reader.ReadLine();
        result++;
      }

      // Return the highest number

      return result;
    }
    /// <summary>
    /// Returns the string that is supposed to represent
    /// the timestamp in the log.
    /// </summary>
    /// <param name="timestamp">The timestamp to convert.</param>
    /// <returns>A string with quotes around it that represents the
    /// timestamp in the log file.</returns>
    public static string GetTimestampString(DateTime timestamp)
    {
      // Uses the current culture's default format, which GetLogTimestamp must be able to parse
      // back.
      return "\"" + timestamp.ToString() + "\"";
    }
    /// <summary>
    /// Returns a human-readable string that describes the database.
    /// </summary>
    /// <returns>A human-readable string that describes the database.</returns>
    public override string ToString()
    {
      return "Text log in " + Folder;
    }
    #endregion
  }
}
