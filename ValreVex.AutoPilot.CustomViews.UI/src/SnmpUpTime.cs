/*
 * Adds a second toolbox entry with its own name and icon. Because it adds no members, it behaves
 * exactly like SnmpStringValue.
 */
using System.Drawing;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    [ToolboxBitmap(typeof(SnmpUpTime), "ToolboxIcons.SnmpUpTime.ico")]
    [ToolboxName("SNMP Up Time")]
    [CategorizedToolboxItem("Network Management", CategorizedToolboxItemAttribute.AllowedProduct.ArcSolo)]
    public class SnmpUpTime : SnmpStringValue
    {
    }
}
