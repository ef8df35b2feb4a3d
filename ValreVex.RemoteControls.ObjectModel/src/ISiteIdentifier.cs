/*
 * Identifies a dial-in site through a modem and returns the identification result as an out
 * parameter.
 */
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISiteIdentifier
    {
        string SiteDescription { get; }
        ISupportsDialin IdentifySite(IModem modem, out SiteIdentificationResult result);
    }
}
