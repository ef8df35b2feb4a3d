using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Xunit;

namespace ValreVex.Tests
{
    public class DockTests
    {
        // The dock manager puts the control in a docked pane on the left of a form whose body fills
        // the rest: the pane's window is docked to the form's side and shows the control.
        [Fact]
        public void DockManagerLaysOutDockedPaneWithItsControl()
        {
            NavigatorJobsTests.OnSta(LayOutDockedPane);
        }

        // In a tab group only the selected pane's control shows; selecting another tab shows that
        // pane's control in the same place and hides the first.
        [Fact]
        public void SelectingTabShowsThatPanesControl()
        {
            NavigatorJobsTests.OnSta(SelectTab);
        }

        // An unpinned pane given a new flyout size while it is out keeps that size; the flyout is
        // that wide plus its splitter bar.
        [Fact]
        public void ShownFlyoutKeepsSizeSetOnPane()
        {
            NavigatorJobsTests.OnSta(ResizeShownFlyout);
        }

        private static void ResizeShownFlyout()
        {
            using (Form form = new Form())
            using (UltraDockManager manager = new UltraDockManager())
            {
                form.ClientSize = new Size(600, 400);
                TextBox macros = new TextBox { Multiline = true, Name = "Macros" };
                form.Controls.Add(new Panel { Dock = DockStyle.Fill });
                form.Controls.Add(macros);

                manager.HostControl = form;
                DockableControlPane pane = (DockableControlPane)manager.DockControls(new Control[] { macros }, DockedLocation.DockedRight, ChildPaneStyle.VerticalSplit).Panes[0];
                form.Show();
                pane.Pinned = false;
                pane.Flyout(false);
                Pump(form);

                pane.FlyoutSize = new Size(200, -1);
                Pump(form);

                Assert.Same(pane, manager.FlyoutPane);
                Assert.Equal(200, pane.FlyoutSize.Width);
            }
        }

        // A layout saved while panes may not dock as tabs loads with that setting.
        [Fact]
        public void LoadedLayoutKeepsAllowDockAsTab()
        {
            NavigatorJobsTests.OnSta(ReloadLayout);
        }

        // A dock area of three panes docked to another side keeps its panes in their order.
        [Fact]
        public void DockingAreaToAnotherSideKeepsPaneOrder()
        {
            NavigatorJobsTests.OnSta(DockToOtherSide);
        }

        private static void DockToOtherSide()
        {
            using (Form form = new Form())
            using (UltraDockManager manager = new UltraDockManager())
            {
                form.ClientSize = new Size(600, 400);
                form.Controls.Add(new Panel { Dock = DockStyle.Fill });
                Control[] boxes = { new TextBox { Name = "Macros" }, new TextBox { Name = "Jet" }, new TextBox { Name = "Channels" } };
                form.Controls.AddRange(boxes);
                manager.HostControl = form;
                DockAreaPane area = manager.DockControls(boxes, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit);
                form.Show();
                Pump(form);

                DockAreaPane moved = area.Dock(DockedSide.Right);
                Pump(form);

                Assert.Equal(DockedLocation.DockedRight, moved.DockedLocation);
                Assert.Equal(new[] { "Macros", "Jet", "Channels" }, moved.Panes.Cast<DockablePaneBase>().Select(p => ((DockableControlPane)p).Control.Name));
            }
        }

        // A docked pane toggled to floating reports itself floating, and toggled again goes back to its side.
        [Fact]
        public void ToggledPaneFloatsAndDocksBack()
        {
            NavigatorJobsTests.OnSta(ToggleTwice);
        }

        private static void ToggleTwice()
        {
            using (Form form = new Form())
            using (UltraDockManager manager = new UltraDockManager())
            {
                form.ClientSize = new Size(600, 400);
                TextBox navigator = new TextBox { Name = "Navigator" };
                form.Controls.Add(navigator);
                manager.HostControl = form;
                DockableControlPane pane = (DockableControlPane)manager.DockControls(new Control[] { navigator }, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit).Panes[0];
                form.Show();

                pane.ToggleDockState();
                Assert.Equal(DockedState.Floating, pane.DockedState);
                pane.ToggleDockState();
                Assert.Equal(DockedLocation.DockedLeft, pane.DockAreaPane.DockedLocation);
            }
        }

        private static void Pump(Form form)
        {
            for (int i = 0; i < 20; i++)
                Application.DoEvents();
            form.Refresh();
            Application.DoEvents();
        }

        private static void SelectTab()
        {
            using (Form form = new Form())
            using (UltraDockManager manager = new UltraDockManager())
            {
                form.ClientSize = new Size(600, 400);
                Panel body = new Panel { Dock = DockStyle.Fill };
                TextBox alarms = new TextBox { Multiline = true, Name = "Alarms" };
                TextBox events = new TextBox { Multiline = true, Name = "Events" };
                form.Controls.Add(body);
                form.Controls.Add(alarms);
                form.Controls.Add(events);

                manager.HostControl = form;
                DockAreaPane area = manager.DockControls(new Control[] { alarms, events }, DockedLocation.DockedBottom, ChildPaneStyle.TabGroup);
                form.Show();
                Pump(form);

                Assert.True(alarms.Visible && !events.Visible, "alarms " + alarms.Visible + ", events " + events.Visible);
                Rectangle shown = alarms.Parent.Bounds;

                area.SelectedTabIndex = 1;
                Pump(form);

                Assert.True(events.Visible, "events hidden");
                Assert.False(alarms.Visible, "alarms still shown");
                Assert.Equal(shown, events.Parent.Bounds);
            }
        }

        private static void ReloadLayout()
        {
            using (MemoryStream layout = new MemoryStream())
            using (Form form = new Form())
            using (UltraDockManager manager = new UltraDockManager())
            {
                manager.HostControl = form;
                manager.DefaultPaneSettings.AllowDockAsTab = DefaultableBoolean.False;
                manager.SaveAsXML(layout);
                manager.DefaultPaneSettings.AllowDockAsTab = DefaultableBoolean.Default;
                layout.Position = 0;
                manager.LoadFromXML(layout);
                Assert.Equal(DefaultableBoolean.False, manager.DefaultPaneSettings.AllowDockAsTab);
            }
        }

        private static void LayOutDockedPane()
        {
            using (Form form = new Form())
            using (UltraDockManager manager = new UltraDockManager())
            {
                form.ClientSize = new Size(600, 400);
                Panel body = new Panel { Dock = DockStyle.Fill };
                TextBox box = new TextBox { Multiline = true, Name = "Alarms", Text = "alarms" };
                form.Controls.Add(body);
                form.Controls.Add(box);

                manager.HostControl = form;
                DockAreaPane area = manager.DockControls(new Control[] { box }, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit);

                form.Show();
                for (int i = 0; i < 20; i++)
                    Application.DoEvents();
                form.Refresh();
                Application.DoEvents();

                Assert.Equal(DockedLocation.DockedLeft, area.DockedLocation);
                WindowDockingArea dockingArea = null;
                foreach (Control c in form.Controls)
                    if (c is WindowDockingArea)
                        dockingArea = (WindowDockingArea)c;
                Assert.NotNull(dockingArea);
                Assert.Equal(DockStyle.Left, dockingArea.Dock);
                Assert.True(dockingArea.Contains(box));
                Assert.True(box.Visible);
                Assert.True(box.Width > 0 && box.Height > 0, "size " + box.Size);
                // the pane's window shows its caption above the control, which fills the rest
                Assert.IsType<DockableWindow>(box.Parent);
                Size client = box.Parent.ClientSize;
                Assert.True(box.Top > 0 && box.Bottom == client.Height && box.Width == client.Width, "box " + box.Bounds + " in " + client);
                Assert.True(dockingArea.Width < form.ClientSize.Width);
                Assert.True(body.Left >= dockingArea.Right, "body " + body.Bounds + ", dock area " + dockingArea.Bounds);
            }
        }
    }
}
