using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Gsc.Protocol;
using Xunit;
using static ValreVex.Tests.NavigatorJobsTests;

namespace ValreVex.Tests
{
    /// <summary>
    /// PlusBus Status and Unit Properties, clicked with a unit selected in the navigator:
    /// MainToolbarHandler opens the dialog of the selected unit.
    /// </summary>
    [Collection("Alarm, logging and report jobs")]
    public class UnitStatusJobsTests
    {
        /// <summary>
        /// Runs <paramref name="run"/> on the MainToolbarHandler of <paramref name="toolbars"/>
        /// with <paramref name="node"/> selected in the navigator.
        /// </summary>
        internal static void WithSelected(Func<UltraTreeNode> node, UltraToolbarsManager toolbars, Action<object> run)
        {
            OnSta(() =>
            {
                Type mainForm = typeof(ValreVex.Core.ApplicationEvents.ApplicationLog).Assembly.GetType("ValreVex.AutoPilot.MainForm", true);
                // The main window is the dialog's owner and holds the navigator; nothing else of it
                // is read on this path.
                var form = (Form)FormatterServices.GetUninitializedObject(mainForm);
                typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
                var tree = new UltraTree();
                object navigator = FormatterServices.GetUninitializedObject(mainForm.GetProperty("Navigator").PropertyType);
                navigator.GetType().GetField("m_myTreeView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(navigator, tree);
                mainForm.GetProperty("Navigator").SetValue(form, navigator);
                UltraTreeNode selected = node();
                tree.Nodes.Add(selected);
                selected.Selected = true;

                run(Create("ValreVex.AutoPilot.ToolbarHandlers.MainToolbarHandler", form, toolbars));
            });
        }

        /// <summary>
        /// Runs the handler's method of <paramref name="key"/> with <paramref name="node"/>
        /// selected in the navigator; gives the rows of the list view the dialog showed.
        /// </summary>
        private static List<string> ClickWithSelected(string key, Func<UltraTreeNode> node)
        {
            var rows = new List<string>();
            WithSelected(node, new UltraToolbarsManager(), handler =>
            {
                List<string> shown = Answering(dialog =>
                {
                    var list = dialog.Controls.OfType<ListView>().Single();
                    rows.AddRange(list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
                    dialog.Close();
                }, () => Call(handler, key, null, null));
                Assert.Single(shown);
            });
            return rows;
        }

        /// <summary>PlusBus Status lists the ARC Plus's installed and missing PLUS bus units.</summary>
        [Fact]
        public void PlusBusStatusShowsTheUnitsOnTheArcPlusBus()
        {
            var site = new ArcSite();
            var unit = new ArcPlusUnit(site);
            site.Units.Add(unit);
            unit.CreateDefaultUnit("Plant", 12, "");
            unit.IntegratedInputUnits[1].CurrentState = PeripheralCurrentState.Installed;
            unit.IntegratedCommandRelays[3].CurrentState = PeripheralCurrentState.Missing;

            List<string> rows = ClickWithSelected("PlusBusStatus", () => (UltraTreeNode)Create("ValreVex.AutoPilot.Navigator.ArcPlusNode", unit));

            Assert.Equal(new[] { "Input unit 2|17-32|Installed", "Command relay unit 4|25-32|Missing" }, rows);
        }

        /// <summary>Unit Properties shows what the GSC site holds about the selected unit.</summary>
        [Fact]
        public void GscUnitPropertiesShowsTheSelectedUnitsProperties()
        {
            using (var site = new GscSite())
            {
                site.NetworkName = "Plant";
                var unit = new GscUnit(site, 2, new GscAlias(UnitType.IO16, 0x123456)) { FirmwareVersion = "5.2", ModemVersion = "M1.4" };
                unit.BlockDirectoryListing.Add(new BlockDirectoryItem("S01", new DateTime(2021, 3, 4), 40));
                unit.BlockDirectoryListing.Add(new BlockDirectoryItem("S02", new DateTime(2021, 3, 4), 60));
                site.Units.Add(unit);

                List<string> rows = ClickWithSelected("GscUnitProperties", () => (UltraTreeNode)Create("ValreVex.AutoPilot.Navigator.GscUnitNode", unit));

                Assert.Equal(new[]
                {
                    "Unit name|Unit 2", "Site|Plant", "Unit number|2", "Alias|00123456", "Unit type|I/O 16",
                    "Firmware version|5.2", "Modem version|M1.4", "Configuration blocks|2", "Configuration size|100 bytes",
                    "Last full update|", "Last update|",
                }, rows);
            }
        }
    }
}
