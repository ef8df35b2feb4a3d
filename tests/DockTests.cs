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
            // Like the program's Main, on a single-threaded apartment thread (the dock manager
            // checks it before it allows drag and drop).
            System.Exception failure = null;
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                try { LayOutDockedPane(); }
                catch (System.Exception e) { failure = e; }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new System.Exception(failure.Message, failure);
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
