/*
 * Adds nothing to ShapeBaseData, which gives the rectangle shape its own named data type.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class StandardRectangleData : ShapeBaseData
    {
    }
}
