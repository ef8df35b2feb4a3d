/*
 * Draws an LED as a diamond within its client area, filled with OnColor when Value is true and
 * OffColor otherwise, and outlined according to BorderStyle. OnPaint runs the base painting, then
 * the fill, then the border, so the outline lies over the fill. Both the fill and the border take
 * their four corners from getDiamond, which insets the vertices from the control's edges by a
 * given offset.
 */
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
  [ToolboxBitmap(typeof(DiamondLed), "ToolboxIcons.DiamondLed.ico")]
  [ToolboxName("Diamond LED")]
  public class DiamondLed : LedBase
  {
    #region Constructor
    public DiamondLed()
      : base()
    { }

    #endregion

    #region Protected Methods
    protected override Size DefaultSize
    {
      get
      {
        return (new Size(24, 24));
      }
    }

    #endregion

    #region Overridden Methods
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      DrawLed(e.Graphics);
      DrawBorder(e.Graphics);
    }

    protected void DrawLed(Graphics g)
    {
      // The fill is inset one pixel less than BorderMargin, and getDiamond adds that pixel back.
      // So BorderMargin 3 gives vertices 3 pixels in, and BorderMargin 0 gives vertices 1 pixel
      // in.
      int margin = BorderMargin;

      if (margin > 0)
        margin -= 1;

      Color c = (Value) ? OnColor : OffColor;
      using (SolidBrush brush = new SolidBrush(AdjustColor(c)))
        g.FillPolygon(brush, getDiamond(margin));
    }

    protected override void DrawBorder(Graphics g)
    {
      // Only BlackThick, Single and ThreeD draw anything here; any other style leaves the diamond
      // without an outline.
      switch (BorderStyle)
      {
        case CVBorderStyle.BlackThick:
          g.DrawPolygon(SystemPens.WindowFrame, getDiamond(0));
          break;
        // Two nested outlines are drawn, one and two pixels in from the edges. Only the edge from
        // the bottom vertex to the right vertex uses the bottom-right pens; the other three edges
        // use the top-left pens. ThreeD gives those three edges light pens, and Single swaps them
        // for dark ones.
        case CVBorderStyle.Single:
        case CVBorderStyle.ThreeD:
          Point[] innerDiamond = getDiamond(1);
          Point[] outerDiamond = getDiamond(0);

          Pen topLeftOuter, bottomRightOuter, topLeftInner, bottomRightInner;
          if (BorderStyle == CVBorderStyle.ThreeD)
          {
            topLeftOuter = SystemPens.ControlLightLight;
            topLeftInner = SystemPens.ControlLight;
            bottomRightInner = SystemPens.ControlDarkDark;
            bottomRightOuter = SystemPens.ControlDark;
          }
          else
          {
            topLeftOuter = SystemPens.ControlDark;
            topLeftInner = SystemPens.ControlDarkDark;
            bottomRightInner = SystemPens.ControlLightLight;
            bottomRightOuter = SystemPens.ControlLight;
          }

          g.DrawLine(topLeftOuter, outerDiamond[0], outerDiamond[1]);
          g.DrawLine(bottomRightInner, outerDiamond[1], outerDiamond[2]);
          g.DrawLine(topLeftOuter, outerDiamond[2], outerDiamond[3]);
          g.DrawLine(topLeftOuter, outerDiamond[3], outerDiamond[0]);

          g.DrawLine(topLeftInner, innerDiamond[0], innerDiamond[1]);
          g.DrawLine(bottomRightOuter, innerDiamond[1], innerDiamond[2]);
          g.DrawLine(topLeftInner, innerDiamond[2], innerDiamond[3]);
          g.DrawLine(topLeftInner, innerDiamond[3], innerDiamond[0]);

          break;
      }
    }


    #endregion
    
    #region Private Methods
    /// <summary>
    /// Returns the left, bottom, right and top vertices in that order, each inset offset + 1
    /// pixels. A 24 by 24 control with offset 0 gives (1,12), (12,23), (23,12), (12,1). Integer
    /// halving rounds an odd size down, so a 25-pixel side centers at 12.
    /// </summary>
    private Point[] getDiamond(int offset)
    {
      int y = Height / 2;
      int x = Width / 2;
      offset += 1;

      return new Point[] { new Point(offset, y), new Point(x, Height - offset), new Point(Width - offset, y), new Point(x, offset) };
    }

    #endregion
  }
}
