using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinDock
{
    #region AfterNavigatorClosedHandler

    /// <summary>
    /// Represents the method that will handle the <see cref="UltraDockManager.AfterNavigatorClosed"/> event of an <see cref="UltraDockManager"/>.
    /// </summary>
    /// <remarks>
    /// <p class="body">The <b>AfterNavigatorClosed</b> and <see cref="UltraDockManager.BeforeNavigatorDisplayed"/> events are raised to allow 
    /// the Form containing the <see cref="UltraDockManager"/> to know when the <b>UltraDockManager</b> navigator is opened 
    /// or closed. The <b>BeforeNavigatorDisplayed</b> event is raised before the Navigator is opened while 
    /// <b>AfterNavigatorClosed</b> event is raised after the Navigator has been closed.
    /// </p>
    /// </remarks>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public delegate void AfterNavigatorClosedHandler(object sender, AfterNavigatorClosedEventArgs e);

    #endregion // AfterNavigatorClosedHandler
}
