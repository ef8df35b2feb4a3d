/*
 * Supplies the argument-free data object for the navigator-closed event. The Instance getter
 * creates one object on first access and returns that same object on later calls, so no per-raise
 * allocation occurs.
 */
using System;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Event args for the AfterNavigatorClosed event of the <see cref="UltraDockManager"/>
    /// </summary>
    /// <seealso cref="UltraDockManager.AfterNavigatorClosed"/>
    /// <seealso cref="UltraDockManager.BeforeNavigatorDisplayed"/>
    /// <seealso cref="BeforeNavigatorDisplayedEventArgs"/>
    public class AfterNavigatorClosedEventArgs : EventArgs
    {
        #region Data Members

        /// <summary>
        /// The shared object, null until Instance is first read.
        /// </summary>
        private static AfterNavigatorClosedEventArgs instance;

        #endregion Data Members

        #region Constructor

        /// <summary>
        /// Because the constructor is private, Instance is the only way to obtain an object.
        /// </summary>
        private AfterNavigatorClosedEventArgs()
        {
        }

        #endregion Constructor

        #region Instance

        internal static AfterNavigatorClosedEventArgs Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AfterNavigatorClosedEventArgs();
                }

                return instance;
            }
        }
        #endregion Instance
    }
}
