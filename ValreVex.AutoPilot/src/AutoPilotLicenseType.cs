/*
 * Lists license kinds with fixed numeric values; zero is Invalid.
 */
namespace ValreVex.AutoPilot
{
    public enum AutoPilotLicenseType
    {
        Invalid = 0,
        Demo = 1,
        Jet = 2,
        SiteLicense = 3,
    }
}
