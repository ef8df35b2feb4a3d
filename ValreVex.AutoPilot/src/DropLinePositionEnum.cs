/*
 * Bit flags for drop positions relative to a node; All combines the three single bits.
 */
using System;


namespace ValreVex.AutoPilot
{
    [Flags]
    public enum DropLinePositionEnum
    {
        None = 0,
        OnNode = 1,
        AboveNode = 2,
        BelowNode = 4,
        All = OnNode | AboveNode | BelowNode
    }
}
