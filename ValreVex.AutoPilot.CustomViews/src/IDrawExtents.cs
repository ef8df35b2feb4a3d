/*
 * Contract for handing a size to an implementing drawing object.
 */
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews
{
    public interface IDrawExtents
    {
        void SetExtents(Size s);
    }
}
