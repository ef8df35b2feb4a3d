/*
 * Gives the inherited license provider a fixed product code of 1000.
 */
using ValreVex.Core.UI.Design;

namespace ValreVex.Core.UI.Design
{
  public class AutoPilotComponentLicenseProvider : GarrezoLicenseProvider
  {
    protected override int ProductCode => 1000;
  }
}
