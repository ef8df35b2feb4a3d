using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Names a network type as it is written to (and read back from) the network files.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class NetworkTypeNameAttribute : Attribute
    {
        public NetworkTypeNameAttribute(string name)
        {
            Name = name;
            IncludeInNetworkFile = true;
        }

        public string Name { get; private set; }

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
