using System;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Names a network type as it is written to (and read back from) the network files.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class NetworkTypeNameAttribute : Attribute, IDefinesConstructorDictionaryKey<string>
    {
        public NetworkTypeNameAttribute(string name)
        {
            Name = name;
            IncludeInNetworkFile = true;
        }

        public string Name { get; private set; }

        /// <summary>SiteManager finds the network type to create from a file by this name.</summary>
        public string DictionaryKey
        {
            get { return Name; }
        }

        /// <summary>
        /// Whether networks of this type are written to the network file.
        /// </summary>
        public bool IncludeInNetworkFile { get; set; }

        /// <summary>
        /// Returns the network type name of the given network's class, or null when it has none.
        /// </summary>
        public static string ReadNetworkTypeName(object network)
        {
            if (network == null)
                throw new ArgumentNullException("network");
            object[] attributes = network.GetType().GetCustomAttributes(typeof(NetworkTypeNameAttribute), false);
            if (attributes.Length == 0)
                return null;
            return ((NetworkTypeNameAttribute)attributes[0]).Name;
        }
    }
}
