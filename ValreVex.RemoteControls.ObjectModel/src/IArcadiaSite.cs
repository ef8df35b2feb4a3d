using ValreVex.Core;
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// A site that connects through Arcadia and handles authorization codes and rescue codes.
    /// </summary>
    public interface IArcadiaSite : IUserConnectable, IRemoteControlSite,  IDisposable
    {
       /// <summary>
        /// Raised whenever a site requires the Arcadia auth code and one is not set yet.
        /// </summary>
        event EventHandler<RegisterArcadiaAuthCodeEventArgs> RegisterArcadiaAuthCode;
        /// <summary>
		/// Returns the device's serial number.
		/// </summary>
		string SerialNumber { get; }
		/// <summary>
		/// <para>Arcadia auth code used to connect to a tower, prior to required authorization.</para>
		/// <para>This auth code is an optional attribute and, as such, not required to be populated.</para>
		/// </summary>
		string ArcadiaAuthCode { get; set; }
		/// <summary>
        /// Operational Authorization code to be used to write to items protected against unauthorized access.
        /// </summary>
        string NocAuthCode { get; set; }

        /// <summary>
        /// Determines whether the site supports Arcadia.
        /// </summary>
        /// <param name="message">Describes why the site is not supported</param>
        /// <returns>True if supported</returns>
        bool IsArcadiaSupported(out string message);

        /// <summary>
        /// Writes the AuthCode value to the designated pid on the site
        /// </summary>
        /// <param name="pid">The destination pid</param>
        /// <param name="authCode">The AuthCode that will be contained in the body of the pid</param>
        /// <returns>True if set successfully</returns>
        bool SetAuthCode(PidParameter pid, string authCode);

        /// <summary>
        /// Sets the Rescue Code on the unit, supplying BOTH the old and the new
        /// length of current must be exactly the same as the length of rescue code in the unit
        /// and new 
        /// </summary>
        void SetRescueCode(string current, string newRescueCode);

        /// <summary>
        /// Use the rescue code to enable command channels for 1 hour
        /// </summary>
        /// <param name="current">Rescue code currently in the unit</param>
        void UseRescueCode(string current);
    }
}
