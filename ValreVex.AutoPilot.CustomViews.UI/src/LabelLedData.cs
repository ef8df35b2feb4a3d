/*
 * Holds a LabelLed's label font, on and off captions and colors, show flag and alignment as plain
 * auto-properties over RectangularLedData. ShowLabel starts false here, while the control defaults
 * to true.
 */
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
  public class LabelLedData : RectangularLedData
  {
    #region Public Properties
    
    public Font LabelFont { get; set; }
    public string OnLabel { get; set; }
    public string OffLabel { get; set; }
    public bool ShowLabel { get; set; }
    public Color OnLabelColor { get; set; }
    public Color OffLabelColor { get; set; }
    public virtual ContentAlignment LabelAlignment { get; set; }

    #endregion

    #region Constructor
    public LabelLedData()
      : base()
    { }
    #endregion

  }
}
