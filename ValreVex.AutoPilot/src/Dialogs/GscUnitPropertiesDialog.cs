using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.Gsc;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Unit Properties of a GSC unit: what the site holds about the unit from its last connection
    /// (its alias and type, firmware and modem versions, configuration blocks and update times).
    /// </summary>
    internal partial class GscUnitPropertiesDialog : Form
    {
        public GscUnitPropertiesDialog(GscUnit unit)
        {
            InitializeComponent();
            Text = "Unit Properties - " + unit;
            lvwProperties.BeginUpdate();
            Add("Unit name", unit.UnitName);
            Add("Site", unit.NetworkName);
            Add("Unit number", unit.UnitNumber.ToString());
            Add("Alias", unit.Alias.ToFullString());
            Add("Unit type", unit.Alias.GetFriendlyUnitTypeString());
            Add("Firmware version", unit.FirmwareVersion);
            Add("Modem version", unit.ModemVersion);
            Add("Configuration blocks", unit.BlockDirectoryListing.Count.ToString());
            Add("Configuration size", unit.GetTotalConfigurationSize().ToString("N0") + " bytes");
            Add("Last full update", Time(unit.LastFullUpdate));
            Add("Last update", Time(unit.LastUpdate));
            lvwProperties.EndUpdate();
        }

        private static string Time(DateTime time)
        {
            return time == DateTime.MinValue ? "" : time.ToString("G");
        }

        private void Add(string property, string value)
        {
            lvwProperties.Items.Add(new ListViewItem(new[] { property, value ?? "" }));
        }
    }
}
