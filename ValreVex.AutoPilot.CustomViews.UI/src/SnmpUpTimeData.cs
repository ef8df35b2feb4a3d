/*
 * Adds nothing to SnmpStringValueData and exists as a separately named type.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class SnmpUpTimeData : SnmpStringValueData
    {
    }
}
