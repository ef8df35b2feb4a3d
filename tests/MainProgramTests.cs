using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValreVex.Core.ApplicationEvents;
using Xunit;

namespace ValreVex.Tests
{
    [Collection("ApplicationLog")]
    public class MainProgramTests
    {
        private static readonly Assembly Program = typeof(ApplicationLog).Assembly;

        private static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private static string[] Messages(Form list)
        {
            var view = (ListView)list.GetType().GetField("lvwEvents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
            return view.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text).ToArray();
        }

        /// <summary>
        /// Job 39: the application event list shows what the program logged, and events written
        /// while it is open.
        /// </summary>
        [Fact]
        public void ApplicationEventListShowsLoggedAndNewEvents()
        {
            string path = Path.Combine(Path.GetTempPath(), "ApplicationLog-" + Guid.NewGuid().ToString("N") + ".xml");
            string oldPath = ApplicationLog.LogPath;
            ApplicationLog.LogPath = path;
            try
            {
                string first = "first " + Guid.NewGuid();
                ApplicationLog.WriteEntry(EventLogEntryType.Warning, first);
                Assert.True(WaitFor(() => ApplicationLog.ReadEvents().Any(e => e.Message == first)));

                Type type = Program.GetType("ValreVex.AutoPilot.Dialogs.ApplicationEventList", true);
                using (var list = (Form)Activator.CreateInstance(type))
                {
                    Assert.Contains(first, Messages(list));
                    Assert.NotEqual(IntPtr.Zero, list.Handle);

                    string second = "second " + Guid.NewGuid();
                    ApplicationLog.WriteEntry(EventLogEntryType.Error, second);
                    Assert.True(WaitFor(() => Messages(list).Contains(second)));
                    Assert.True(Array.IndexOf(Messages(list), second) < Array.IndexOf(Messages(list), first));
                }
            }
            finally
            {
                ApplicationLog.LogPath = oldPath;
                File.Delete(path);
            }
        }
    }
}
