using System;
using System.Collections.Generic;
using System.Management;

namespace ROOT.CIMV2.Win32
{
    /// <summary>
    /// A modem known to Windows, read from the WMI class Win32_POTSModem (namespace root\CIMV2).
    /// </summary>
    public class POTSModem : IDisposable
    {
        private readonly ManagementBaseObject m_instance;

        private POTSModem(ManagementBaseObject instance)
        {
            m_instance = instance;
        }

        /// <summary>Gets the name of the modem.</summary>
        public string Name
        {
            get { return (string)m_instance["Name"]; }
        }

        /// <summary>Gets the port the modem is attached to (for example COM3).</summary>
        public string AttachedTo
        {
            get { return (string)m_instance["AttachedTo"]; }
        }

        /// <summary>Gets the highest rate between the computer and the modem, in bits per second.</summary>
        public uint MaxBaudRateToSerialPort
        {
            get
            {
                object value = m_instance["MaxBaudRateToSerialPort"];
                return value == null ? 0u : Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Gets every modem installed. Where the system offers no WMI there are none.
        /// </summary>
        public static IEnumerable<POTSModem> GetInstances()
        {
            List<POTSModem> modems = new List<POTSModem>();
            ManagementObjectCollection instances;
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(new ManagementScope(@"root\CIMV2"), new ObjectQuery("SELECT * FROM Win32_POTSModem")))
                {
                    instances = searcher.Get();
                }
            }
            catch (NotImplementedException)
            {
                return modems;
            }
            catch (PlatformNotSupportedException)
            {
                return modems;
            }
            catch (TypeInitializationException)
            {
                return modems;
            }

            foreach (ManagementBaseObject instance in instances)
            {
                modems.Add(new POTSModem(instance));
            }
            return modems;
        }

        public void Dispose()
        {
            m_instance.Dispose();
        }
    }
}
