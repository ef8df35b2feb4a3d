using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Describes the state an incoming call goes through on its way to disconnection.
    /// </summary>
    public enum IncomingCallDisposition
    {
        StayConnected, //Chose to stay connected via hangup command
        WarningDue, //Generate Alarm & clock adaptive delay and set the disposition to DisconnectDue
        DisconnectDue, //Warning expired and now user may loose the call at will
    }

    /// <summary>
    /// A site that can accept incoming calls.
    /// </summary>
    public interface ISupportsDialin : IUserConnectable, IRemoteControlSite
    {
        ISiteIdentifier CreateSiteIdentifier(NetworkCollection networks);
        void AcceptCall(IModem modem);
        IncomingCallDisposition DetermineCallDisposition();
    }
}
