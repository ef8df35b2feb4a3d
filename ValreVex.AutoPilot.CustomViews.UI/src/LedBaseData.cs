/*
 * Holds the base LED settings as plain auto-properties, all starting at type defaults: the on and
 * off colors, the AutoOffColor flag, the current Value and a StatusChannelAdaptor.
 */
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
  public class LedBaseData : TransparentControlBaseData
  {
    #region Public Properties
    public virtual Color OnColor { get; set; }
    public virtual Color OffColor { get; set; }
    public virtual bool AutoOffColor { get; set; }
    public virtual bool Value { get; set; }

    public virtual StatusChannelAdaptor ChannelAdaptor { get; set; }
    #endregion


    #region Constructor
    public LedBaseData()
      : base()
    { }
    #endregion
  }
}
