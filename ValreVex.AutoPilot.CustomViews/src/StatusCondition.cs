namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Specifies the meter status condition.
    /// </summary>
    public enum StatusCondition
    {
        /// <summary>
        /// Specifies that no status is to be displayed.
        /// </summary>
        None,
        /// <summary>
        /// Specifies status of a status channel.
        /// </summary>
        StatusChannel,
        /// <summary>
        /// Specifies a raise relay active.
        /// </summary>
        RaiseRelayActive,
        /// <summary>
        /// Specifies a lower relay active.
        /// </summary>
        LowerRelayActive,
        /// <summary>
        /// Specifies a macro running.
        /// </summary>
        MacroRunning,
        /// <summary>
        /// Not currently supported in the engine.
        /// </summary>
        MeterBelowLowCritical,
        /// <summary>
        /// Not currently supported in the engine.
        /// </summary>
        MeterBelowLowWarning,
        /// <summary>
        /// Not currently supported in the engine.
        /// </summary>
        MeterAboveHighWarning,
        /// <summary>
        /// Not currently supported in the engine.
        /// </summary>
        MeterAboveHighCritical,
        /// <summary>
        /// Not currently supported in the engine.
        /// </summary>
        MeterOutOfTolerance,
        /// <summary>
        /// These conditions are on while the site, network or any watched source is in alarm,
        /// connected, in maintenance, or running a flowchart.
        /// </summary>
        SiteInAlarm,
        NetworkInAlarm,
        SiteConnected,
        SiteInMaintenanceMode,
        FlowchartRunning,
        /// <summary>
        /// Specifies status of a virtual channel.
        /// </summary>
        VirtualChannel,
        /// <summary>
        /// On when any watched source is in alarm.
        /// </summary>
        AnythingInAlarm,
        /// <summary>
        /// Specifies that the communications path is connected on the device's primary communications path.
        /// </summary>
        SiteConnectedOnPrimary,
        /// <summary>
        /// Specifies that the communications path is connected on the device's backup communications path.
        /// </summary>
        SiteConnectedOnBackup
    }
}
