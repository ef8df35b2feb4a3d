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
        DefaultViewTemplate
    }
}
