using System.Drawing;
using System.Windows.Forms;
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
                Assert.True(dockingArea.Width < form.ClientSize.Width);
                Assert.True(body.Left >= dockingArea.Right, "body " + body.Bounds + ", dock area " + dockingArea.Bounds);
            }
        }
    }
}
