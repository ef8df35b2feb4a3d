/*
 * Holds the same range, pointer and tick settings as GraphicalMeterBase as plain auto-properties,
 * with no defaults, scaling or repainting. A new instance starts at type defaults, so ShowPointer
 * is false and MaximumValue is 0, unlike the control's true and 100, until they are set.
 */
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
  public class GraphicalMeterBaseData : MeterBaseData
  {

    #region Public Properties
    public virtual float MinimumValue { get; set; }
    public virtual float MaximumValue { get; set; }

    public virtual int PointerLength { get; set; }
    public virtual Color PointerColor { get; set; }
    public virtual int PointerWidth { get; set; }
    public virtual bool ShowPointer { get; set; }

    public virtual int MajorTickCount { get; set; }
    public virtual int MinorTickCount { get; set; }
    public virtual Color MajorTickColor { get; set; }
    public virtual Color MinorTickColor { get; set; }
    public virtual int MajorTickLength { get; set; }
    public virtual int MinorTickLength { get; set; }
    public virtual int TickDecimalPlaces { get; set; }

    #endregion

    #region Constructor
    public GraphicalMeterBaseData()
      : base()
    { }

    #endregion
  }
}
