namespace Infragistics.Win.UltraWinDock
{
    #region CloseButtonBehavior
    /// <summary>
    /// Describes the behavior of the close button when Tabs are displayed in a Tab Group.
    /// </summary>
    public enum CloseButtonBehavior
    {
        /// <summary>
        /// Uses the default behavior.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Specifies that the close button closes the tab group.
        /// </summary>
        CloseTabGroup = 1,

        /// <summary>
        /// Specifies that the close button closes the active tab.
        /// </summary>
        CloseActiveTab = 2
    }
    #endregion // CloseButtonBehavior
}
