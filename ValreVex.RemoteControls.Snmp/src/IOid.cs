using System;
using System.Reflection;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Snmp
{
    /// <summary>
    /// A channel which may be tied to a specific OID
    /// </summary>
    [global::System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
    public interface IOid
    {
        /// <summary>
        /// Gets or sets the OID.
        /// </summary>
        /// <value>The OID.</value>
        string Oid { get; set; }
        /// <summary>
        /// Gets or sets the OID name.
        /// </summary>
        /// <value>The OID name.</value>
        string OidName { get; set; }
        /// <summary>
        /// Gets or sets the polling rate.
        /// </summary>
        /// <value>The polling rate.</value>
        TimeSpan PollingRate { get; set; }
        /// <summary>
        /// Gets the timestamp of the last update.
        /// </summary>
        /// <value>The last update timestamp.</value>
        DateTime LastUpdate { get; }
        /// <summary>
        /// Flag for whether this OID is no longer being polled. If it is, it will not cause alarms or be graphed, although it can still 
        /// be updated manually.
        /// </summary>
        /// <value>The OID is no longer being polled</value>
        bool Obsolete { get; set; }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="Online">If set to <c>true</c> [online].</param>
        void SetValue(object data, bool Online);
        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="target">The target.</param>
        void CopyTo(Object target);
    }
}
