/*
 * Orders tab items for an IComparer-based sort: objects that are not an ITabItem come first, then
 * items that are not a DockablePaneBase or have no Manager, then the remaining panes by ascending
 * Index.
 */
using System;
using System.Collections;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
    internal class TabPaneComparer : IComparer
    {
        internal TabPaneComparer()
        {
        }

        #region IComparer Explicit Implementation

        int IComparer.Compare( object x, object y )
        {
            ITabItem firstTabItem = x as ITabItem;
            ITabItem secondTabItem = y as ITabItem;

            if( firstTabItem == null && firstTabItem == secondTabItem )
                return 0;
            else if( firstTabItem == null )
                return -1;
            else if( secondTabItem == null )
                return 1;

            DockablePaneBase firstPane = firstTabItem as DockablePaneBase;
            DockablePaneBase secondPane = secondTabItem as DockablePaneBase;

            // Two items that are both not panes or both lack a Manager compare as equal, so the
            // sort decides their relative order.
            if( firstPane == null && firstPane == secondPane )
                return 0;
            else if( ( firstPane == null || firstPane.Manager == null ) && ( secondPane == null || secondPane.Manager == null ) )
                return 0;
            else if( firstPane == null || firstPane.Manager == null )
                return -1;
            else if( secondPane == null || secondPane.Manager == null )
                return 1;

            // For example, panes with Index 2 and 5 give a negative result, putting the first one
            // before the second.
            return firstPane.Index.CompareTo( secondPane.Index );
        }

        #endregion // IComparer Explicit Implementation
    }
}
