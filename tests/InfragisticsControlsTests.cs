using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace ValreVex.Tests
{
    // The Infragistics controls as the program's forms set them up (designer style): toolbar clicks reach the
    // handlers by key, navigator trees hold real nodes, grids show the rows of their data sources.
    public class InfragisticsControlsTests
    {
        private static UltraToolbarsManager MakeToolbar(Form form, out UltraToolbarsDockArea top)
        {
            var manager = new UltraToolbarsManager();
            top = new UltraToolbarsDockArea { DockedPosition = DockedPosition.Top, ToolbarsManager = manager };
            form.Controls.Add(top);
            manager.BeginInit();
            manager.DockWithinContainer = form;
            var menuBar = new UltraToolbar("MainMenu") { IsMainMenuBar = true };
            menuBar.NonInheritedTools.AddRange(new ToolBase[] { new PopupMenuTool("Tools") });
            var toolbar = new UltraToolbar("Main") { DockedRow = 1 };
            toolbar.NonInheritedTools.AddRange(new ToolBase[] { new ButtonTool("Run"), new StateButtonTool("ShowCleared", "") });
            manager.Toolbars.AddRange(new[] { menuBar, toolbar });
            var tools = new PopupMenuTool("Tools");
            tools.SharedPropsInternal.Caption = "&Tools";
            tools.Tools.AddRange(new ToolBase[] { new ButtonTool("Run") });
            manager.Tools.Add(tools);
            var run = new ButtonTool("Run");
            run.SharedPropsInternal.Caption = "&Run";
            var show = new StateButtonTool("ShowCleared", "");
            show.SharedPropsInternal.Caption = "Show Cleared";
            manager.Tools.AddRange(new ToolBase[] { run, show });
            manager.EndInit();
            return manager;
        }

        private static ToolStripItem ItemFor(UltraToolbarsDockArea area, string caption)
        {
            return area.Controls.OfType<ToolStrip>().Where(s => !(s is MenuStrip)).SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == caption);
        }

        [Fact]
        public void ToolbarClickReachesHandlerWithItsKeyAndFollowsSharedState()
        {
            using (var form = new Form())
            {
                UltraToolbarsDockArea top;
                UltraToolbarsManager manager = MakeToolbar(form, out top);
                var keys = new List<string>();
                manager.ToolClick += (s, e) => keys.Add(e.Tool.Key);

                ItemFor(top, "&Run").PerformClick();
                Assert.Equal(new[] { "Run" }, keys);

                // The same tool in a menu of the main menu bar reaches the handler with the same key.
                var menu = (ToolStripMenuItem)top.Controls.OfType<MenuStrip>().Single().Items[0];
                Assert.Equal("&Tools", menu.Text);
                menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "&Run").PerformClick();
                Assert.Equal(new[] { "Run", "Run" }, keys);

                // A handler's Toggle disables the tool through the manager; the button on the toolbar follows.
                manager.Tools["Run"].SharedProps.Enabled = false;
                Assert.False(ItemFor(top, "&Run").Enabled);

                // A state button flips before the click is handled, and the manager's tool reads the new state.
                ItemFor(top, "Show Cleared").PerformClick();
                Assert.True(((StateButtonTool)manager.Tools["ShowCleared"]).Checked);
                Assert.Equal("ShowCleared", keys.Last());
            }
        }

        [Fact]
        public void ComboBoxToolChoiceRaisesToolValueChanged()
        {
            var manager = new UltraToolbarsManager();
            var combo = new ComboBoxTool("ChannelBank");
            manager.Tools.Add(combo);
            combo.ValueList.ValueListItems.Add(1, "Bank 1");
            combo.ValueList.ValueListItems.Add(2, "Bank 2");
            ToolBase changed = null;
            manager.ToolValueChanged += (s, e) => changed = e.Tool;

            combo.SelectedIndex = 1;

            Assert.Same(combo, changed);
            Assert.Equal(2, combo.Value);
        }

        // A navigator node sets its icon when it joins a collection (NavigatorNodeBase.OnAddedToCollection).
        private class FolderNode : ValreVex.AutoPilot.Framework.Navigator.NavigatorNodeBase
        {
            public int Added;
            public FolderNode(string text) : base(text) { }
            public override void SetIcon() { Added++; }
        }

        [Fact]
        public void TreeNodesAreRealNodesKeptSortedAndSelectable()
        {
            using (var tree = new UltraTree())
            {
                var root = new FolderNode("Networks");
                root.Nodes.Override.Sort = SortType.Ascending;
                tree.Nodes.Add(root);
                var b = new FolderNode("Beta");
                root.Nodes.Add(b);
                root.Nodes.Add(new FolderNode("Alpha"));
                Assert.Equal(1, b.Added);

                TreeNodeCollection view = ((TreeView)tree).Nodes[0].Nodes;
                Assert.Equal(new[] { "Alpha", "Beta" }, root.Nodes.Select(n => n.Text));
                Assert.Equal(new[] { "Alpha", "Beta" }, view.Cast<TreeNode>().Select(n => n.Text));

                UltraTreeNode selected = null;
                tree.AfterSelect += (s, e) => selected = e.NewSelections[0];
                tree.CreateControl();
                ((TreeView)tree).SelectedNode = view[1];
                Assert.Same(b, selected);
                Assert.True(b.Selected);
                Assert.Same(b, tree.SelectedNodes[0]);

                b.Remove();
                Assert.Single(view.Cast<TreeNode>());
                Assert.Equal(0, tree.SelectedNodes.Count);
            }
        }

        [Fact]
        public void GridRowsComeFromItsDataSourceInSortOrder()
        {
            using (var grid = new UltraGrid())
            {
                var data = new UltraDataSource();
                data.Band.Columns.Add("Name", typeof(string));
                data.Band.Columns.Add("Priority", typeof(int));
                data.Rows.Add(new object[] { "low", 1 });
                UltraDataRow high = data.Rows.Add(new object[] { "high", 9 });
                grid.DataSource = data;
                grid.DisplayLayout.Bands[0].SortedColumns.Add("Priority", true);

                Assert.Equal(new object[] { "high", "low" }, grid.Rows.Select(r => r.Cells["Name"].Value));
                grid.CreateControl();
                DataGridView view = grid.Controls.OfType<DataGridView>().Single();
                Assert.Equal(2, view.Rows.Count);
                Assert.Equal("high", view.Rows[0].Cells["Name"].Value);

                grid.Rows[0].Selected = true;
                Assert.Same(high, grid.Selected.Rows[0].ListObject);

                high.SetCellValue("Priority", 0);
                Assert.Equal(new object[] { "low", "high" }, grid.Rows.Select(r => r.GetCellValue("Name")));

                data.Rows.Remove(high);
                Assert.Single(grid.Rows);
                Assert.Equal(0, grid.Selected.Rows.Count);
                Application.DoEvents();
                Assert.Single(view.Rows.Cast<DataGridViewRow>());
            }
        }

        [Fact]
        public void GridLayoutSavedForAVersionIsRestoredOnlyForThatVersion()
        {
            Type layout = typeof(ValreVex.AutoPilot.Framework.Navigator.NavigatorNodeBase).Assembly.GetType("ValreVex.AutoPilot.GridLayout");
            Func<string, Type[], System.Reflection.MethodInfo> method = (name, types) => layout.GetMethod(name, types);
            using (var grid = new UltraGrid())
            {
                var data = new UltraDataSource();
                data.Band.Columns.Add("Network");
                data.Band.Columns.Add("Site");
                grid.DataSource = data;
                grid.DisplayLayout.Bands[0].Columns["Site"].Hidden = true;
                string saved = (string)method("Save", new[] { typeof(UltraGrid), typeof(int) }).Invoke(null, new object[] { grid, 3 });
                var load = method("Load", new[] { typeof(UltraGrid), typeof(int), typeof(string) });

                grid.DisplayLayout.Bands[0].Columns["Site"].Hidden = false;
                load.Invoke(null, new object[] { grid, 4, saved });
                Assert.False(grid.DisplayLayout.Bands[0].Columns["Site"].Hidden);

                load.Invoke(null, new object[] { grid, 3, saved });
                Assert.True(grid.DisplayLayout.Bands[0].Columns["Site"].Hidden);
            }
        }
    }
}
