/*
 * Holds the email alert configuration (enabled flags, global recipients and per-alarm address
 * lists) behind a ReaderWriterLock used by the accessors. Address lists go in and out through
 * XmlSerializer round trips, so the copy methods hand out and take in separate instances. Load
 * reads the settings file, falls back to defaults, and moves an alarm notification list file into
 * the global list. GetEmailAddresses merges the global recipients with those of each matching
 * address list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot.EmailAlerts
{
    [Serializable]
    public class Settings : ILockableObject
    {
        /// <summary>
        /// Lock timeout in milliseconds; if a lock is not granted within 30 seconds,
        /// ReaderWriterLock throws ApplicationException.
        /// </summary>
        private const int Timeout = 30000;
        public bool Enabled { get; set; }
        public bool CriticalOnly { get; set; }
        public List<AddressList> AddressLists { get; set; }
        public List<string> GlobalAddresses { get; set; }
        /// <summary>
        /// Private, so XmlSerializer skips it; a deserialized instance gets a fresh lock from this
        /// initializer.
        /// </summary>
        private ReaderWriterLock m_lock = new ReaderWriterLock();

        public Settings()
        {
            AddressLists = new List<AddressList>();
            GlobalAddresses = new List<string>();
        }

        /// <summary>
        /// Deep copy taken under the reader lock, so the caller can edit the result without holding
        /// any lock.
        /// </summary>
        public List<AddressList> CopyAddressLists()
        {
            using (CreateReaderLock())
            {
                return CloneAddressList(AddressLists);
            }
        }

        /// <summary>
        /// Stores a clone rather than the caller's list, so later edits to the argument do not
        /// reach these settings.
        /// </summary>
        public void CopyAddressLists(List<AddressList> lists)
        {
            using (CreateWriterLock())
            {
                AddressLists = CloneAddressList(lists);
            }
        }

        /// <summary>
        /// Copies by serializing and deserializing, so only public read-write members survive:
        /// Name, Addresses, ChannelDefinitions and the definitions' properties.
        /// </summary>
        private static List<AddressList> CloneAddressList(List<AddressList> source)
        {
            using(MemoryStream stream = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<AddressList>));
                serializer.Serialize(stream, source);
                stream.Position = 0;
                return (List<AddressList>)serializer.Deserialize(stream);
            }
        }

        public string ToGlobalAddressListString()
        {
            using(CreateReaderLock())
            {
                return SmtpManager.JoinAddressList(GlobalAddresses); 
            }
        }

        /// <summary>
        /// Unlike AddressList.SetEmailAddresses, drops empty entries.
        /// </summary>
        public void SetGlobalList(string addressList)
        {
            using (CreateWriterLock())
            {
                GlobalAddresses.Clear();
                foreach (string address in SmtpManager.SplitAddressList(addressList))
                {
                    if (!String.IsNullOrEmpty(address))
                    {
                        GlobalAddresses.Add(address);
                    }
                }
            }
        }

        /// <summary>
        /// Only reads the fields, so the reader lock is enough; File.Create overwrites any existing
        /// file.
        /// </summary>
        public void Save()
        {
            using (CreateReaderLock())
            {
                using (FileStream stream = File.Create(APPaths.UserFiles[AutoPilotUserFile.EmailAlarmSettings]))
                {
                    XmlSerializer serializer = new XmlSerializer(this.GetType());
                    serializer.Serialize(stream, this);
                }
            }
        }

        public static Settings Load()
        {
            Settings settings = null;
            if (File.Exists(APPaths.UserFiles[AutoPilotUserFile.EmailAlarmSettings]))
            {
                try
                {
                    using (FileStream stream = File.Open(APPaths.UserFiles[AutoPilotUserFile.EmailAlarmSettings], FileMode.Open))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                        settings = (Settings)serializer.Deserialize(stream);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(ex, "Unable to read email alarm settings.");
                }
            }

            if(settings == null)
            {
                settings = new Settings();
            }

            // The address list from this file overwrites GlobalAddresses, CriticalOnly comes from
            // application settings, and Enabled is forced on only when the list is non-empty.
            if(File.Exists(APPaths.UserFiles[AutoPilotUserFile.AlarmNotificationList]))
            {
                XmlDocument document = new XmlDocument();
                // A null resolver stops the document from fetching external DTDs or entities.
                document.XmlResolver = null;
                document.Load(APPaths.UserFiles[AutoPilotUserFile.AlarmNotificationList]);
                string list = XmlProcessor.ReadValue(document.DocumentElement, "AddressList", String.Empty);
                settings.SetGlobalList(list);
                settings.CriticalOnly = Properties.Settings.Default.EmailCriticalAlarmsOnly;
                if (!String.IsNullOrEmpty(list))
                {
                    settings.Enabled = true;
                }
                // The file is deleted only after the migrated values are written; if Save throws,
                // the file stays and the migration repeats on the next Load.
                settings.Save();
                File.Delete(APPaths.UserFiles[AutoPilotUserFile.AlarmNotificationList]);                
            }

            return settings;
        }

        /// <summary>
        /// Addresses are gathered under the reader lock, then deduplicated outside it on the local
        /// copy.
        /// </summary>
        public ICollection<string> GetEmailAddresses(IAlarm alarm)
        {
            List<string> list = new List<string>();
            using(CreateReaderLock())
            {
                list.AddRange(GlobalAddresses);
                foreach(AddressList addressList in AddressLists)
                {
                    list.AddRange(addressList.GetEmailAddresses(alarm));
                }
            }
            // Lowercased keys make the comparison case-insensitive while the first spelling is
            // kept: an entry written Ops followed by one written OPS yields the single value Ops.
            // Empty entries are skipped.
            var uniqueAddresses = new Dictionary<string, string>();
            foreach(string address in list)
            {
                string lower = address.ToLower();
                if (!String.IsNullOrEmpty(lower) && !uniqueAddresses.ContainsKey(lower))
                {
                    uniqueAddresses.Add(lower, address);
                }
            }
            return uniqueAddresses.Values;
        }

        public void AcquireReaderLock()
        {
            m_lock.AcquireReaderLock(Timeout);
        }

        public void AcquireWriterLock()
        {
            m_lock.AcquireWriterLock(Timeout);
        }

        public void ReleaseReaderLock()
        {
            m_lock.ReleaseReaderLock();
        }

        public void ReleaseWriterLock()
        {
            m_lock.ReleaseWriterLock();
        }

        public ILockHelper CreateReaderLock()
        {
            return new ReaderLockHelper(this);
        }

        public ILockHelper CreateWriterLock()
        {
            return new WriterLockHelper(this);
        }
    }
}
