/*
 * Top-level folder node of the navigator. Its context menu key is fixed at construction, and its
 * icon follows its expanded state.
 */
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot.Navigator
{
    internal sealed class RootNode : NavigatorNodeBase, INodeSupportsContextMenu
    {
        public string ContextMenuKey { get; private set; }

        public RootNode( string text, string contextMenuKey )
            : base( text )
        {
            ContextMenuKey = contextMenuKey;
        }

        public override void SetIcon()
        {
            LeftImages.Clear();

            if ( Expanded )
                LeftImages.Add( Resources.OpenFolder );
            else
                LeftImages.Add( Resources.ClosedFolder );
        }

        /// <summary>
        /// Refreshes the icon so the folder shows open or closed after each expand change.
        /// </summary>
        public override void HandleExpandChange()
        {
            SetIcon();
        }
    }
}
