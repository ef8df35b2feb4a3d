/*
 * Names network device kinds, numbered implicitly from Workstation as 0 to ArcPlus as 9.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public enum NetworkDeviceType
    {
        Workstation,
        Server,
        Printer,
        Switch,
        Router,
        Bridge,
        Firewall,
        Cloud,
        WirelessAccessPoint,
        ArcPlus
    }
}
