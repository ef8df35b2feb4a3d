/*
 * Lists license kinds; Invalid is zero, so a default value reads as Invalid.
 */
namespace ValreVex.AutoPilot.Framework
{
    public enum AutoPilotLicenseType
    {
        Invalid = 0,
        Demo,
        Jet,
        SiteLicense
    }
}
