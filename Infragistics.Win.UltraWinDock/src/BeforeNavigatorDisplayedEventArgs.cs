using System.ComponentModel;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Event args for the BeforeNavigatorDisplayed event of the <see cref="UltraDockManager"/>
    /// </summary>
    /// <seealso cref="UltraDockManager.BeforeNavigatorDisplayed"/>
    /// <seealso cref="UltraDockManager.AfterNavigatorClosed"/>
    /// <seealso cref="AfterNavigatorClosedEventArgs"/>
    public class BeforeNavigatorDisplayedEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Initializes a new <see cref="BeforeNavigatorDisplayedEventArgs"/>.
        /// </summary>
        public BeforeNavigatorDisplayedEventArgs()
        {
        }
    }
}
