/*
 * Wraps report enum values and remote units or channels in objects that combo boxes and list views
 * can show and select. Each dropdown item type shows its Name through ToString and bases equality
 * only on its wrapped enum value. Each InitializeDropDown fills the list, then picks the selection
 * by assigning a new unnamed item, which the combo box matches to the listed item through Equals.
 */
using System;
using System.Windows.Forms;
using ValreVex.AutoPilot.Reports;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Wizards
{
    /// <summary>
    /// Shared base for the dropdown items: ToString returns Name, so the combo box shows the label
    /// while the subclass carries the value.
    /// </summary>
    abstract internal class ReportDropdownItem
    {
        public string Name;

        public ReportDropdownItem(string Name)
        {
            this.Name = Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Stores ReportTimeUnits in a UI-friendly format
    /// </summary>
    internal class TimeUnitItem : ReportDropdownItem
    {
        public ReportTimeUnits Units;

        public TimeUnitItem(string name, ReportTimeUnits units)
            : base(name)
        {
            Units = units;
        }

        public TimeUnitItem(ReportTimeUnits units)
            : this("", units)
        { }

        /// <summary>
        /// Name is ignored here, so an unnamed item equals the listed item holding the same Units;
        /// InitializeDropDown relies on this to select an entry.
        /// </summary>
        public override bool Equals(object obj)
        {
            TimeUnitItem item = obj as TimeUnitItem;

            return item != null && Units.Equals(item.Units);
        }

        /// <summary>
        /// Hashing on Units alone agrees with Equals, since two items with the same Units are equal
        /// whatever their names.
        /// </summary>
        public override int GetHashCode()
        {
            return Units.GetHashCode();
        }

        public static void InitializeDropDown(ComboBox cbo, ReportTimeUnits selectedItem)
        {
            InitializeDropDown(cbo, selectedItem, true);
        }

        /// <summary>
        /// Clears any existing entries, adds the six units in order from minute to year, and
        /// optionally pluralises the labels, e.g. "Hour" becomes "Hour(s)".
        /// </summary>
        public static void InitializeDropDown(ComboBox cbo, ReportTimeUnits selectedItem, bool usePlural)
        {
            cbo.Items.Clear();

            cbo.Items.Add(new TimeUnitItem("Minute", ReportTimeUnits.Minutes));
            cbo.Items.Add(new TimeUnitItem("Hour", ReportTimeUnits.Hours));
            cbo.Items.Add(new TimeUnitItem("Day", ReportTimeUnits.Days));
            cbo.Items.Add(new TimeUnitItem("Week", ReportTimeUnits.Weeks));
            cbo.Items.Add(new TimeUnitItem("Month", ReportTimeUnits.Months));
            cbo.Items.Add(new TimeUnitItem("Year", ReportTimeUnits.Years));

            if (usePlural)
            {
                // The cast to TimeUnitItem holds for every entry because Clear ran first and only
                // TimeUnitItems were added.
                foreach (TimeUnitItem item in cbo.Items)
                {
                    item.Name += "(s)";
                }
            }

            // The probe has an empty name but equals the listed item with the same Units, so that
            // entry becomes the selection, e.g. Days selects "Day(s)".
            cbo.SelectedItem = new TimeUnitItem("", selectedItem);
        }
    }

    internal class HeaderLocationItem : ReportDropdownItem
    {
        public ReportHeaderItemLocation Location;

        public HeaderLocationItem(string name, ReportHeaderItemLocation location)
            : base(name)
        {
            Location = location;
        }

        public HeaderLocationItem(ReportHeaderItemLocation location)
            : this("", location)
        { }

        /// <summary>
        /// Like TimeUnitItem, equality compares only Location so an unnamed probe can select a
        /// listed entry.
        /// </summary>
        public override bool Equals(object obj)
        {
            HeaderLocationItem item = obj as HeaderLocationItem;

            return item != null && Location.Equals(item.Location);
        }

        public override int GetHashCode()
        {
            return Location.GetHashCode();
        }

        public static void InitializeDropDown(ComboBox cbo, ReportHeaderItemLocation selectedItem)
        {
            cbo.Items.Clear();

            cbo.Items.Add(new HeaderLocationItem("Top of the report", ReportHeaderItemLocation.TopOfReport));
            cbo.Items.Add(new HeaderLocationItem("Top of each page", ReportHeaderItemLocation.TopOfEachPage));
            cbo.Items.Add(new HeaderLocationItem("Bottom of the report", ReportHeaderItemLocation.BottomOfReport));
            cbo.Items.Add(new HeaderLocationItem("Bottom of each page", ReportHeaderItemLocation.BottomOfEachPage));

            // Selects the entry whose Location equals selectedItem by matching through Equals.
            cbo.SelectedItem = new HeaderLocationItem("", selectedItem);
        }
    }

    internal class HeaderAlignmentItem : ReportDropdownItem
    {
        public ReportHeaderItemAlignment Alignment;

        public HeaderAlignmentItem(string name, ReportHeaderItemAlignment alignment)
            : base(name)
        {
            Alignment = alignment;
        }

        public HeaderAlignmentItem(ReportHeaderItemAlignment alignment)
            : this("", alignment)
        { }

        /// <summary>
        /// Compares only Alignment, ignoring the display name.
        /// </summary>
        public override bool Equals(object obj)
        {
            HeaderAlignmentItem item = obj as HeaderAlignmentItem;

            return item != null && Alignment.Equals(item.Alignment);
        }

        public override int GetHashCode()
        {
            return Alignment.GetHashCode();
        }

        public static void InitializeDropDown(ComboBox cbo, ReportHeaderItemAlignment selectedItem)
        {
            cbo.Items.Clear();

            cbo.Items.Add(new HeaderAlignmentItem("Left", ReportHeaderItemAlignment.Left));
            cbo.Items.Add(new HeaderAlignmentItem("Center", ReportHeaderItemAlignment.Center));
            cbo.Items.Add(new HeaderAlignmentItem("Right", ReportHeaderItemAlignment.Right));

            // The unnamed probe matches the listed entry with the same Alignment, which becomes
            // the selection.
            cbo.SelectedItem = new HeaderAlignmentItem("", selectedItem);
        }
    }

    /// <summary>
    /// Stores an IUnit instance in a UI-friendly format
    /// </summary>
    internal class SiteListViewItem : ListViewItem
    {
        public IUnit Unit { get; private set; }

        /// <summary>
        /// Builds three columns: an empty first column, the site's network name, then the unit's
        /// text; unit and its site are dereferenced here, so neither may be null.
        /// </summary>
        public SiteListViewItem(IUnit unit)
            : base(new string[] { "", unit.MySite.NetworkName, unit.ToString() })
        {
            Unit = unit;
        }

        public override bool Equals(object obj)
        {
            SiteListViewItem item = obj as SiteListViewItem;

            // Two rows are equal only when both the unit id and the site network name match, so
            // identical ids on different sites stay distinct.
            return item != null && Unit.UnitId.Equals(item.Unit.UnitId) && Unit.MySite.NetworkName.Equals(item.Unit.MySite.NetworkName);
        }

        public override int GetHashCode()
        {
            // Hashing only UnitId agrees with Equals, since equal items always share a UnitId.
            return Unit.UnitId.GetHashCode();
        }
    }

    /// <summary>
    /// Stores an IChannel instance in a UI-friendly format
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class ChannelListViewItem<T> : ListViewItem
        where T : IChannel
    {
        public T Channel { get; private set; }

        /// <summary>
        /// The ?? "" fallback means a channel whose ToString returns null still gets an empty text
        /// instead of passing null to the base constructor.
        /// </summary>
        public ChannelListViewItem(T channel)
            : base(channel.ToString() ?? "")
        {
            Channel = channel;
        }
    }

    internal class VirtualChannelListViewItem : ListViewItem
    {
        public IVirtualChannel Channel { get; private set; }

        /// <summary>
        /// The first column is left empty and the channel's Name fills the second.
        /// </summary>
        public VirtualChannelListViewItem(IVirtualChannel channel)
            : base(new string[] { "", channel.Name })
        {
            Channel = channel;
        }
    }
}
