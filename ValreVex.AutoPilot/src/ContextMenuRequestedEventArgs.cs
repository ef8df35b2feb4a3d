/*
 * Carries the screen point where a context menu was requested; it is set only at construction.
 */
using System;
using System.Drawing;

namespace ValreVex.AutoPilot
{
    internal class ContextMenuRequestedEventArgs : EventArgs
    {
        public Point Point { get; private set; }
        public ContextMenuRequestedEventArgs(Point point)
        {
            this.Point = point;
        }
    }
}
