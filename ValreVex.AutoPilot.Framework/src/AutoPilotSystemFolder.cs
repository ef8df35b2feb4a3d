/*
 * Names system folders, numbered from zero in the order declared.
 */
namespace ValreVex.AutoPilot.Framework
{
    public enum AutoPilotSystemFolder
    {
        Mibs,
        Templates,
        CustomViewTemplates,
        CommonApplicationDataFolder
    }
}
