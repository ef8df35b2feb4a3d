/*
 * Declares an LED data type that adds no members to LedBaseData.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
  public class DiamondLedData : LedBaseData
  {

    #region Constructor
    public DiamondLedData()
      : base()
    { }

    #endregion
  }
}
