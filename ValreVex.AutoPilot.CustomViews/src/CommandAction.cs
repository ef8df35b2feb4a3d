namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// The action carried out when a component raises its command event.
    /// </summary>
    public enum CommandAction
    {
        /// <summary>
        /// Nothing is done when an event occurs.
        /// </summary>
        None,
        /// <summary>
        /// An associated channel is raised when an event occurs.
        /// </summary>
        Raise,
        /// <summary>
        /// An associated channel is lowered when an event occurs.
        /// </summary>
        Lower,
        /// <summary>
        /// A new view is displayed when an event occurs.
        /// </summary>
        Navigate,
        /// <summary>
        /// A macro is run when an event occurs.
        /// </summary>
        RunMacro,
        /// <summary>
        /// A macro is stopped when an event occurs.
        /// </summary>
        StopMacro,
        /// <summary>
        /// An alarm is cleared when an event occurs.
        /// </summary>
        ClearAlarms,
        /// <summary>
        /// A site connection is initiated when an event occurs.
        /// </summary>
        Connect,
        /// <summary>
        /// A site connection is ended when an event occurs.
        /// </summary>
        Disconnect,
        /// <summary>
        /// An external application is run when an event occurs.
        /// </summary>
        RunApplication,
        /// <summary>
        /// An url is opened in the target window.
        /// </summary>
        OpenUrl,
        /// <summary>
        /// A report is printed when an event occurs
        /// </summary>
        PrintReport,
        /// <summary>
        /// Ping a device.
        /// </summary>
        Ping,
        /// <summary>
        /// Show a new custom view in a new window.
        /// </summary>
        NavigateInNewWindow,
        /// <summary>
        /// Opens the default view of the site bound to the adaptor, through IDefaultViewService.
        /// </summary>
        OpenDefaultView,
        OpenDefaultViewInNewWindow,
        /// <summary>
        /// Flowchart actions start or stop the flowchart named by the command target.
        /// </summary>
        RunFlowchart,
        StopFlowchart
    }
}
