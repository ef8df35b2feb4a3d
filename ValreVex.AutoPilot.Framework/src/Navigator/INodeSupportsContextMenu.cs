/*
 * Exposes only a read-only string key for a node's context menu.
 */
using System;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Framework.Navigator
{
    public interface INodeSupportsContextMenu
    {
        String ContextMenuKey { get; }

    }
}
