/*
 * Records warnings about PIDs with corrupt data in a plain-text log file and reads them back. The
 * public WriteEntry and WriteFormattedEntry overloads build an ApplicationEvent stamped with the
 * current time and product version. They then hand it to a thread-pool delegate, so callers return
 * before the file is touched. The private writer appends one line per entry under s_lock and then
 * raises NewPidCorruptionEvent. Clear and ReadEvents take the same lock, so deleting, reading and
 * appending never interleave.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace ValreVex.Core.ApplicationEvents {
    public static class PidValidatorLog {
        private static string s_logPath;


        /// <summary>
        /// Raised with a null sender and null arguments after each write attempt, including
        /// attempts whose file write failed. It runs on the thread-pool thread that did the write.
        /// </summary>
        public static event EventHandler NewPidCorruptionEvent;
        // Property to get the log path
        public static string LogPath {
            get
            {
                // An unset or empty path falls back to DataValidatorLog.txt beside the executing
                // assembly. The fallback is recomputed on each get, and assigning null or empty
                // restores it.
                if (string.IsNullOrEmpty(s_logPath))
                {
                    return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DataValidatorLog.txt");
                }
                return s_logPath;
            }
            set { s_logPath = value; }
        }

        // Fire the event if there are any observers
        static void OnNewPidValidatorEvent() {
            if(NewPidCorruptionEvent != null) {
                NewPidCorruptionEvent(null, null);
            }
        }

        public static void WriteEntry(EventLogEntryType type, string message) {
            WriteEntry(type, "", message);
        }

        public static void WriteFormattedEntry(EventLogEntryType type, string format, params object[] args) {
            // string.Format runs on the caller's thread, so a bad format string throws here
            // instead of being swallowed by the background writer.
            WriteEntry(type, string.Format(format, args));
        }
        
        public static void WriteEntry(EventLogEntryType type, string extendedData, string message) {
            BeginWriteEntry(new ApplicationEvent(DateTime.Now, Application.ProductVersion, message, type, extendedData));
        }

        public static void WriteEntry(EventLogEntryType type, Exception ex, string message) {
            BeginWriteEntry(new ApplicationEvent(DateTime.Now, Application.ProductVersion, message, type, ex));
        }

        public static void WriteEntry(Exception ex, string message) {
            WriteEntry(EventLogEntryType.Error, ex, message);
        }

        public static void WriteEntry(Exception ex) {
            if (ex == null) {
                throw new ArgumentNullException("ex");
            }
            WriteEntry(ex, ex.Message);
        }

        public static void WriteFormattedEntry(EventLogEntryType type, Exception ex, string format, params object[] args) {
            WriteEntry(type, ex, string.Format(format, args));
        }

        public static void WriteFormattedEntry(Exception ex, string format, params object[] args) {
            WriteEntry(ex, string.Format(format, args));
        }

        public static void WriteEntry(EventLogEntryType type, byte[] rawData, string message) {
            if (rawData == null) {
                throw new ArgumentNullException("rawData");
            }
            BeginWriteEntry(new ApplicationEvent(DateTime.Now, Application.ProductVersion, message, type, rawData));
        }

        public static void WriteFormattedEntry(EventLogEntryType type, byte[] rawData, string format, params object[] args) {
            WriteEntry(type, rawData, string.Format(format, args));
        }
        
        private static object s_lock = new object();
        private delegate void WriteHandler(IApplicationEvent entry);
        /// <summary>
        /// The delegate itself is passed as async state so EndWriteEntry can call EndInvoke on it.
        /// Entries from separate calls may reach the file in a different order than they were
        /// submitted.
        /// </summary>
        private static void BeginWriteEntry(IApplicationEvent entry) {
            WriteHandler handler = new WriteHandler(WriteEntry);
            handler.BeginInvoke(entry, new AsyncCallback(EndWriteEntry), handler);            
        }

        private static void EndWriteEntry(IAsyncResult result) {
            ((WriteHandler)result.AsyncState).EndInvoke(result);
        }

        private static void WriteEntry(IApplicationEvent entry) {
            try {
                lock (s_lock) {

                // The header is written only when the file is missing, so after Clear the next
                // entry starts a fresh file with the header first.
                if (!File.Exists(LogPath))
                {
                    var header = "The following PIDs had corrupt data." + Environment.NewLine;
                    File.WriteAllText(LogPath, header);
                }

                // ReadEvents splits on the first two separators and the last one, so a message
                // containing ", " reads back whole, while the version must not contain one.
                var myEvent = entry.Timestamp.ToString("o") + ", " + entry.Version + ", "+entry.Message + ", "+entry.ReadExtendedDataAsBase64() + Environment.NewLine;
                File.AppendAllText(LogPath, myEvent);
                }
            }
            catch (XmlException) { }
            catch (ObjectDisposedException) { }
            catch (Exception) { }
            // This sits outside the try, so observers are notified even when the write threw and
            // was ignored.
            OnNewPidValidatorEvent();
        }

        public static void Clear() {
            lock (s_lock) {
                // Because the delete holds s_lock, a pending background write either finishes
                // before it or recreates the file, header first, afterwards.
                if(File.Exists(LogPath)) {
                    File.Delete(LogPath);
                }
            }
        }

        public static IList<IApplicationEvent> ReadEvents() {
            return ReadEvents(LogPath);
        }

        public static IList<IApplicationEvent> ReadEvents(string path) {
            List<IApplicationEvent> list = new List<IApplicationEvent>();

            lock (s_lock) {
                // A missing or unreadable file lands in the IOException or
                // UnauthorizedAccessException handler, giving an empty list.
                try {
                    // WriteEntry keeps plain text: a header line, then a "timestamp, version, message, data"
                    // line for each entry. The type is not kept; the entries are warnings of cleaned data.
                    foreach (string line in File.ReadAllLines(path)) {
                        try {
                            // For the header line, which has no ", ", IndexOf returns -1, so
                            // versionStart and messageStart are both 1. Substring(0, -1) then
                            // throws ArgumentOutOfRangeException, an ArgumentException, so the
                            // header is skipped like any malformed line.
                            int versionStart = line.IndexOf(", ") + 2, messageStart = line.IndexOf(", ", versionStart) + 2, dataStart = line.LastIndexOf(", ") + 2;
                            DateTime timestamp = DateTime.Parse(line.Substring(0, versionStart - 2));
                            string version = line.Substring(versionStart, messageStart - versionStart - 2);
                            string message = line.Substring(messageStart, dataStart - messageStart - 2);
                            EventLogEntryType type = EventLogEntryType.Warning;
                            string extendedDataBase64Encoded = line.Substring(dataStart);
                            // A line ending in ", " gives a dataStart equal to the line length,
                            // hence an empty string and null data.
                            byte[] extendedData = extendedDataBase64Encoded.Length == 0 ? null : Convert.FromBase64String(extendedDataBase64Encoded);

                            list.Add(new ApplicationEvent(timestamp, version, message, type, extendedData));
                        }
                        catch (FormatException) { }
                        catch (OverflowException) { }
                        catch (ArgumentException) { }
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            // Sorting restores time order, which concurrent appends need not keep; entries with
            // equal timestamps may swap.
            list.Sort(delegate (IApplicationEvent a, IApplicationEvent b) { return a.Timestamp.CompareTo(b.Timestamp); });
            return list;
        }
    }
}
