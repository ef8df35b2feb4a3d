/*
 * Names editor toolbar icons with fixed integer values.
 */
namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    public enum EditorToolbarIcon
    {
        /// <summary>
        /// None is -1 and sits outside the range; the 28 other members run without gaps from Cut at
        /// 0 to ShowGrid at 27, so each can double as a zero-based position.
        /// </summary>
        None = -1,
        Cut = 0,
        Copy = 1,
        Paste = 2,
        AlignBottoms = 3,
        AlignCenters = 4,
        AlignLefts = 5,
        AlignMiddles = 6,
        AlignRights = 7,
        AlignToGrid = 8,
        AlignTops = 9,
        CenterInFormHorizontally = 10,
        CenterInFormVertically = 11,
        HorizontalSpacingDecrease = 12,
        HorizontalSpacingIncrease = 13,
        HorizontalSpacingMakeEqual = 14,
        HorizontalSpacingRemove = 15,
        MakeSameSizeBoth = 16,
        MakeSameSizeHeight = 17,
        MakeSameSizeSizeToGrid = 18,
        MakeSameSizeWidth = 19,
        OrderBringToFront = 20,
        OrderSendToBack = 21,
        VerticalSpacingDecrease = 22,
        VerticalSpacingIncrease = 23,
        VerticalSpacingMakeEqual = 24,
        VerticalSpacingRemove = 25,
        Delete = 26,
        ShowGrid = 27
    }
}
