/*
 * Names the files the application ships with, numbered from zero in the order declared. The last
 * three members reuse earlier values, so ApHelp equals HelpFile and compares equal to it.
 */
namespace ValreVex.AutoPilot.Framework
{
    public enum AutoPilotSystemFile
    {
        HelpFile,
        CustomViewComponents,

        SnmpV1Mib,
        SnmpV1Smi,
        SnmpV2Mib,
        SnmpV2Smi,

        SqlServerScript,
        Eula,
        ArcPlusMib,
        GarrezoMib,
        DefaultViewTemplate,
        SnmpV1Mib1Traps,
        SnmpV2cMib1Traps,
        RTSeriesAssembly,
        JetHelp,
        CustomViewsHelpFile,

        // Other names the code uses for the files above.
        ApHelp = HelpFile,
        SnmpV2cMibMain = SnmpV2Mib,
        CustomViewLibrary = CustomViewComponents
    }
}
