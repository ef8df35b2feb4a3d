/*
 * Names the per-user folders, numbered from zero in the order declared. The trailing members share
 * values with earlier folders; six of them, from Charts through UserCustomFlowchartsFolder, equal
 * Jet. Any of those names selects the same folder, and a switch cannot list two of them as
 * separate cases.
 */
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
        VirtualChannels,
        Temp,
        AutoPilotData,

        // Other names the code uses for the folders above.
        Views = CustomViews,
        Charts = Jet,
        Flowcharts = Jet,
        JetFlowcharts = Jet,
        JetFlowchartFiles = Jet,
        JetLibraryFlowcharts = Jet,
        UserCustomFlowchartsFolder = Jet,
        UserCustomCalendarsFolder = Calendars,
        LogDatabase = TextLogs,
        Archive = TextLogArchive,
        ArcPlusSiteCache = ArcCache,
        ArcPlusHistory = ArcCache,
        GscSiteCache = GscCache,
        GscDeviceHistory = GscCache,
        Arc16SiteCache = Arc16Cache,
        Arc16History = Arc16Cache
    }
}
