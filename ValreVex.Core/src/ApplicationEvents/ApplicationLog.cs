using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace ValreVex.Core.ApplicationEvents
{
    /// <summary>
    /// The program's own event log: each entry is added to an XML list of events at LogPath and
    /// reported through NewApplicationEvent.
    /// </summary>
    public static class ApplicationLog
    {
        private static string s_logPath;
        private static readonly object s_lock = new object();

        /// <summary>
        /// Occurs after an entry has been written.
        /// </summary>
        public static event EventHandler<ApplicationEventEventArgs> NewApplicationEvent;

        /// <summary>
        /// Gets or sets the file the events are written to; beside the program until set.
        /// </summary>
        public static string LogPath
        {
            get
            {
                if (string.IsNullOrEmpty(s_logPath))
                {
                    return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ApplicationLog.xml");
                }
                return s_logPath;
            }
            set { s_logPath = value; }
        }

        public static void WriteEntry(EventLogEntryType type, string message)
        {
            WriteEntry(type, "", message);
        }

        public static void WriteEntry(EventLogEntryType type, string extendedData, string message)
        {
            BeginWriteEntry(new ApplicationEvent(DateTime.Now, Application.ProductVersion, message, type, extendedData));
        }

        public static void WriteEntry(EventLogEntryType type, Exception ex, string message)
        {
            BeginWriteEntry(new ApplicationEvent(DateTime.Now, Application.ProductVersion, message, type, ex));
        }

        public static void WriteEntry(Exception ex, string message)
        {
            WriteEntry(EventLogEntryType.Error, ex, message);
        }

        public static void WriteEntry(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }
            WriteEntry(ex, ex.Message);
        }

        public static void WriteFormattedEntry(EventLogEntryType type, string format, params object[] args)
        {
            WriteEntry(type, string.Format(format, args));
        }

        public static void WriteFormattedEntry(EventLogEntryType type, Exception ex, string format, params object[] args)
        {
            WriteEntry(type, ex, string.Format(format, args));
        }

        public static void WriteFormattedEntry(Exception ex, string format, params object[] args)
        {
            WriteEntry(ex, string.Format(format, args));
        }

        /// <summary>
        /// Reads the events of the log at LogPath, oldest first.
        /// </summary>
        public static IList<IApplicationEvent> ReadEvents()
        {
            List<IApplicationEvent> list = new List<IApplicationEvent>();
            lock (s_lock)
            {
                XmlDocument document = OpenApplicationEventList(LogPath);
                foreach (XmlNode eventNode in document.DocumentElement.ChildNodes)
                {
                    try
                    {
                        DateTime timestamp = DateTime.Parse(eventNode.SelectSingleNode("Timestamp").InnerText, null, System.Globalization.DateTimeStyles.RoundtripKind);
                        string version = eventNode.SelectSingleNode("Version").InnerText;
                        string message = eventNode.SelectSingleNode("Message").InnerText;
                        EventLogEntryType type = (EventLogEntryType)int.Parse(eventNode.SelectSingleNode("EventType").InnerText);
                        string data = eventNode.SelectSingleNode("Data").InnerText;
                        list.Add(new ApplicationEvent(timestamp, version, message, type, data.Length == 0 ? null : Convert.FromBase64String(data)));
                    }
                    catch (FormatException) { }
                    catch (OverflowException) { }
                    catch (NullReferenceException) { }
                }
            }
            list.Sort(delegate(IApplicationEvent a, IApplicationEvent b) { return a.Timestamp.CompareTo(b.Timestamp); });
            return list;
        }

        private delegate void WriteHandler(IApplicationEvent entry);

        private static void BeginWriteEntry(IApplicationEvent entry)
        {
            WriteHandler handler = new WriteHandler(WriteEntry);
            handler.BeginInvoke(entry, new AsyncCallback(EndWriteEntry), handler);
        }

        private static void EndWriteEntry(IAsyncResult result)
        {
            ((WriteHandler)result.AsyncState).EndInvoke(result);
        }

        private static XmlDocument OpenApplicationEventList(string path)
        {
            XmlDocument list = new XmlDocument();
            if (File.Exists(path))
            {
                try
                {
                    list.Load(path);
                    if (list.DocumentElement != null)
                    {
                        return list;
                    }
                }
                catch (XmlException) { }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }

            list = new XmlDocument();
            list.AppendChild(list.CreateXmlDeclaration("1.0", null, null));
            list.AppendChild(list.CreateElement("Events"));
            return list;
        }

        private static void WriteEntry(IApplicationEvent entry)
        {
            try
            {
                lock (s_lock)
                {
                    XmlDocument document = OpenApplicationEventList(LogPath);
                    XmlElement node = document.CreateElement("Event");
                    AddValue(node, "Timestamp", entry.Timestamp.ToString("o"));
                    AddValue(node, "Version", entry.Version);
                    AddValue(node, "Message", entry.Message);
                    AddValue(node, "EventType", ((int)entry.EntryType).ToString());
                    AddValue(node, "Data", entry.ReadExtendedDataAsBase64());
                    document.DocumentElement.AppendChild(node);
                    document.Save(LogPath);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            catch (XmlException) { }

            EventHandler<ApplicationEventEventArgs> handler = NewApplicationEvent;
            if (handler != null)
            {
                handler(null, new ApplicationEventEventArgs(entry));
            }
        }

        private static void AddValue(XmlElement parent, string name, string value)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            element.InnerText = value ?? "";
            parent.AppendChild(element);
        }
    }
}
