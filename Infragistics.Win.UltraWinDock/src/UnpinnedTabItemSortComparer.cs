using System.Collections;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Orders panes by their index in the shared group info rather than by anything on the pane
    /// itself, so relative order matches the tab layout order for the alignment.
    /// </summary>
    internal class UnpinnedTabItemSortComparer : IComparer
    {
        private UnpinnedTabGroupInfo groupInfo;

        internal UnpinnedTabItemSortComparer(UnpinnedTabGroupInfo groupInfo)
        {
            this.groupInfo = groupInfo;
        }

        int IComparer.Compare(object x, object y)
        {
            DockablePaneBase paneX = x as DockablePaneBase;
            DockablePaneBase paneY = y as DockablePaneBase;

            // Since the list of items passed in for x and y are not necessarily all of the panes in the positin manager,
            // get the index of the pane using the group info keyed in the alignment since that will include all panes
            // ordered based on their tab layout order. We will then sort the items relative to one another based on those indexes,
            // which will keep items for the same alignment but in different groups grouped together. We will rely on the 
            // UnpinnedTabManager to get this list of items and prepopulate the group info correctly.
            int index1 = this.groupInfo.GetPaneIndex( paneX );
            // A non-pane argument reaches GetPaneIndex as null, since the as casts above do not
            // throw.
            int index2 = this.groupInfo.GetPaneIndex( paneY );

            // Equal indexes give 0, so panes the group info ranks the same are left as ties for
            // the sort to place.
            if ( index1 < index2 )
                return -1;
            else
                if ( index1 > index2 )
                return 1;
            else
                return 0;
        }
    }
}
