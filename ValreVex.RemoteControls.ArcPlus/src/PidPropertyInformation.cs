using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// What the PID attributes of one settings property say: which PID it uses, how it is
    /// registered and for which firmware versions.
    /// </summary>
    internal sealed class PidPropertyInformation
    {
        private readonly PidPropertyAttribute m_attribute;

        private PidPropertyInformation(PropertyInfo property, PidPropertyAttribute attribute)
        {
            m_attribute = attribute;
            IsRequired = Attribute.IsDefined(property, typeof(RequiredPidPropertyAttribute), true);
            IsBulk = Attribute.IsDefined(property, typeof(BulkPidPropertyAttribute), true);
            RegisterInitialized = Attribute.IsDefined(property, typeof(AlwaysRegisterPidInitializedAttribute), true);
            IgnoreRegistration = Attribute.IsDefined(property, typeof(IgnorePidRegistrationAttribute), true);
            MinimumVersion = ParseVersions(attribute.Versions);
        }

        public PidParameter Parameter
        {
            get { return m_attribute.Parameter; }
        }

        public bool IsRequired { get; private set; }

        public bool IsBulk { get; private set; }

        public bool RegisterInitialized { get; private set; }

        public bool IgnoreRegistration { get; private set; }

        /// <summary>The firmware ranges that have the PID, or null for every version.</summary>
        public List<VersionPair> MinimumVersion { get; private set; }

        /// <summary>
        /// Returns the PID data for the property's default value: the attribute's value encoded the
        /// way <see cref="ArcParameter"/> stores it, padded with zeros to the PID length.
        /// </summary>
        public byte[] GetDefaultValue()
        {
            byte[] value;
            object defaultValue = m_attribute.DefaultValue;
            if (defaultValue == null)
                value = new byte[0];
            else if (defaultValue is bool)
                value = BitConverter.GetBytes((bool)defaultValue);
            else if (defaultValue is byte)
                value = new byte[] { (byte)defaultValue };
            else if (defaultValue is short)
                value = BitConverter.GetBytes((short)defaultValue);
            else if (defaultValue is ushort)
                value = BitConverter.GetBytes((ushort)defaultValue);
            else if (defaultValue is int)
                value = BitConverter.GetBytes((int)defaultValue);
            else if (defaultValue is uint)
                value = BitConverter.GetBytes((uint)defaultValue);
            else if (defaultValue is float)
                value = BitConverter.GetBytes((float)defaultValue);
            else if (defaultValue is string)
                value = Encoding.ASCII.GetBytes((string)defaultValue + "\0");
            else
                throw new NotSupportedException("PID default values of type " + defaultValue.GetType() + " are not supported.");

            if (value.Length >= m_attribute.Length)
                return value;
            byte[] padded = new byte[m_attribute.Length];
            value.CopyTo(padded, 0);
            return padded;
        }

        /// <summary>
        /// Returns the PID properties of a settings type, public or not.
        /// </summary>
        public static IEnumerable<PidPropertyInformation> GetProperties(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                PidPropertyAttribute attribute = (PidPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(PidPropertyAttribute), true);
                if (attribute != null)
                    yield return new PidPropertyInformation(property, attribute);
            }
        }

        private static List<VersionPair> ParseVersions(string[] versions)
        {
            if (versions == null || versions.Length == 0)
                return null;
            List<VersionPair> result = new List<VersionPair>();
            foreach (string version in versions)
            {
                int dash = version.IndexOf('-');
                if (dash < 0)
                    result.Add(new VersionPair(version));
                else
                    result.Add(new VersionPair(version.Substring(0, dash), version.Substring(dash + 1)));
            }
            return result;
        }
    }
}
