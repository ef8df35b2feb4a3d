/*
 * Holds one application event: its message, entry type, timestamp and version, plus optional
 * extended data kept as a byte buffer. Each data-taking constructor first chains to the four-field
 * constructor, then fills the buffer from a UTF-8 string, a byte array or an exception's ToString
 * text. The readers return that buffer as bytes, UTF-8 text or Base64, or an empty result when
 * there is no data.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace ValreVex.Core.ApplicationEvents
{
    internal class ApplicationEvent :
        IApplicationEvent
    {
        public string Message { get; private set; }
        public EventLogEntryType EntryType { get; private set; }
        public DateTime Timestamp { get; private set; }
        public string Version { get; private set; }

        public bool HasExtendedData
        {
            get
            {
                // A null buffer and a zero-length buffer both count as no data, so every reader
                // returns its empty result for either.
                return m_data != null && m_data.Length > 0;
            }
        }

        public byte[] ReadExtendedData()
        {
            if (!HasExtendedData)
            {
                return new byte[0];
            }
            return FastArray.CloneBuffer(m_data);
        }

        public string ReadExtendedDataAsString()
        {
            if (!HasExtendedData)
            {
                return "";
            }
            return Encoding.UTF8.GetString(m_data);
        }

        public string ReadExtendedDataAsBase64()
        {
            if (!HasExtendedData)
            {
                return "";
            }
            return Convert.ToBase64String(m_data);
        }

        /// <summary>
        /// Stays null unless a data-taking constructor assigns it, which is why every reader checks
        /// HasExtendedData first.
        /// </summary>
        private byte[] m_data;

        public ApplicationEvent(DateTime timestamp, string version, string message, EventLogEntryType entryType)
        {
            Version = version;
            Timestamp = timestamp;
            Message = message;
            EntryType = entryType;
        }

        public ApplicationEvent(DateTime timestamp, string version, string message, EventLogEntryType entryType, string data)
            : this(timestamp, version, message, entryType)
        {
            // A null or empty string leaves m_data null, so HasExtendedData reports false.
            if (!String.IsNullOrEmpty(data))
            {
                m_data = Encoding.UTF8.GetBytes(data); 
            }
        }

        public ApplicationEvent(DateTime timestamp, string version, string message, EventLogEntryType entryType, byte[] data)
            : this(timestamp, version, message, entryType)
        {
            m_data = data == null ? null : FastArray.CloneBuffer(data);
        }

        public ApplicationEvent(DateTime timestamp, string version, string message, EventLogEntryType entryType, Exception ex)
            : this(timestamp, version, message, entryType)
        {
            // Unlike the string and byte overloads, a null exception is rejected instead of being
            // treated as no data.
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            m_data = Encoding.UTF8.GetBytes(ex.ToString());
        }


    }
}
