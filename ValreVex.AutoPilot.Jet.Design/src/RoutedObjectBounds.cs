/*
 * Finds where a connection line meets a rectangle: the midpoint of the chosen side, either on the
 * edge itself (secondary) or moved 16 pixels inward (primary).
 */
using System.Drawing;

namespace ValreVex.AutoPilot.Jet.Design
{
  internal class RoutedObjectBounds
  {
    public RoutedObjectBounds(Rectangle bounds, ControlConnectionSide side)
    {
      this.Bounds = bounds;
      this.Side = side;
    }

    public Rectangle Bounds { get; set; }
    public ControlConnectionSide Side { get; set; }
    public Point CreatePrimaryPoint()
    {
      return this.CreatePoint(16);
    }
    public Point CreateSecondaryPoint()
    {
      return this.CreatePoint(0);
    }

    /// <summary>
    /// Bottom and Right subtract 1 because Rectangle.Bottom and Right lie one past the last pixel;
    /// for bounds (10,20,100,40) on Bottom, primary is (60,43) and secondary is (60,59).
    /// </summary>
    private Point CreatePoint(int offset)
    {
      var point = new Point();
      // Any Side value other than these four leaves the point at (0,0).
      switch (this.Side)
      {
        case ControlConnectionSide.Top:
          point = new Point(this.Bounds.Width / 2 + this.Bounds.Left, this.Bounds.Top + offset);
          break;

        case ControlConnectionSide.Bottom:
          point = new Point(this.Bounds.Width / 2 + this.Bounds.Left, this.Bounds.Bottom - 1 - offset);
          break;

        case ControlConnectionSide.Left:
          point = new Point(this.Bounds.Left + offset, this.Bounds.Height / 2 + this.Bounds.Top);
          break;

        case ControlConnectionSide.Right:
          point = new Point(this.Bounds.Right - 1 - offset, this.Bounds.Height / 2 + this.Bounds.Top);
          break;
      }
      return point;
    }
  }
}
