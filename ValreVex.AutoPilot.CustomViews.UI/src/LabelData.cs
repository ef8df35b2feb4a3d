/*
 * Holds a label's Caption and CaptionAlignment as plain auto-properties; Caption starts null
 * rather than at the control's default text.
 */
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
  public class LabelData : CustomViewComponentBaseData
  {
    #region Public Properties

    public virtual string Caption { get; set; }
    public virtual ContentAlignment CaptionAlignment { get; set; }

    #endregion

    #region Constructor
    public LabelData()
      : base()
    { }

    #endregion
  }
}
