using ValreVex.Core;
using System;
using System.Xml.XPath;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// A named group of sites. Units can be looked up by name or by ID.
    /// </summary>
    public interface INetwork : IDisposable
    {
        /// <summary>
        /// Raised when a network name changes.
        /// </summary>
        event EventHandler<NetworkNameChangedEventArgs> NetworkNameChanged;

        string NetworkName { get; set; }

        /// <summary>
        /// Determines whether to ignore new telemetry alarms (a connection then downloads no alarm list).
        /// </summary>
        bool IgnoreAlarms { get; }

        /// <summary>
        /// Determines whether to ignore new telemetry events (a connection then downloads no event list).
        /// </summary>
        bool IgnoreEvents { get; }

        ThreadSafeCollection<IRemoteControlSite> Sites { get; }

        IUnit GetUnit(string unitName);

        IUnit GetUnit(int unitId);

        void Save(string path);
        void Save(string path, string filename);

        /// <summary>
        /// LoadXml reads back the data written by Save.
        /// </summary>
        void LoadXml(IXPathNavigable xml);
    }
}
