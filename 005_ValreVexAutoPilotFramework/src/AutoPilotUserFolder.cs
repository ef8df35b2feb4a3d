namespace ValreVex.AutoPilot.Framework
{
    public enum AutoPilotUserFolder
    {
        Settings,
        Networks,
        Cache,
        ArcCache,
        GscCache,
        Arc16Cache,
        Reports,
        CustomViews,
        TextLogs,
        TextLogArchive,
        Databases,
        Licensing,
        JetBackup,
        Jet,
        Calendars,
        VirtualChannels
    }
}
