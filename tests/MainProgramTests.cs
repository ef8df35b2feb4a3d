using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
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
        /// Start: Program.Main's application object takes the command line into
        /// OnInitialize (/Diagnostics reaches it), shows the splash screen and creates the main
        /// window, whose constructor runs to its end (sites loaded, navigators built), with the
        /// seven docked panes shown. The start leaves the program's singletons running, so it runs
        /// in an application domain of its own.
        /// </summary>
        [Fact]
        public void StartCreatesMainWindowWithItsDockedPanes()
        {
            AppDomain domain = AppDomain.CreateDomain("Start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var start = (StartPath)domain.CreateInstanceAndUnwrap(typeof(StartPath).Assembly.FullName, typeof(StartPath).FullName);
                string failure = start.Run();
                Assert.True(failure == null, failure);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public class StartPath : MarshalByRefObject
        {
            public string Run()
            {
                try
                {
                    NavigatorJobsTests.OnSta(Start);
                    return null;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            private static void Start()
            {
                const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
                Type appType = Program.GetType("ValreVex.AutoPilot.AutoPilotApplication", true);
                object app = Activator.CreateInstance(appType, true);
                Program.GetType("ValreVex.AutoPilot.Program", true).GetProperty("MyApplication", all).SetValue(null, app);

                bool go = (bool)appType.GetMethod("OnInitialize", all).Invoke(app, new object[] { new ReadOnlyCollection<string>(new[] { "/Diagnostics" }) });
                Assert.True(go);
                Assert.True((bool)appType.GetProperty("DiagnosticsEnabled").GetValue(app));
                appType.GetMethod("OnCreateSplashScreen", all).Invoke(app, null);

                // A start with network devices logs no error: their file is not read as a network.
                string devices = ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.NetworkDevices];
                bool made = !File.Exists(devices);
                if (made) new ValreVex.RemoteControls.Snmp.SnmpNetwork().SaveToFile(devices);
                var logged = new System.Collections.Concurrent.ConcurrentQueue<string>();
                ApplicationLog.NewApplicationEvent += (s, e) => logged.Enqueue(e.ApplicationEvent.Message);
                try { appType.GetMethod("OnCreateMainForm", all).Invoke(app, null); }
                finally { if (made) File.Delete(devices); }
                ApplicationLog.WriteEntry(EventLogEntryType.Information, "started");
                Assert.True(WaitFor(() => logged.Contains("started")));
                Assert.DoesNotContain(logged, m => m.Contains(devices));
                var main = (Form)appType.GetProperty("MainForm", all).GetValue(app);
                Assert.Equal("ValreVex.AutoPilot.MainForm", main.GetType().FullName);
                // the constructor ran to its end: the sites were loaded and the navigators built
                Assert.NotNull(main.GetType().GetProperty("Navigator", all).GetValue(main));
                Assert.NotNull(main.GetType().GetProperty("FlexManager", all).GetValue(main));
                var dock = (UltraDockManager)main.GetType().GetField("udmDock", all).GetValue(main);
                foreach (string pane in new[] { "Resources", "Navigator", "Alarms", "Events", "Macros", "Jet", "VirtualChannels" })
                    Assert.NotNull(dock.ControlPanes[pane].Control);
                main.Show();
                for (int i = 0; i < 20; i++) Application.DoEvents();
                Assert.True(dock.ControlPanes["Alarms"].Control.Visible);
                Assert.True(dock.ControlPanes["Resources"].Control.Visible);
                main.Dispose();
            }
        }

        /// <summary>
        /// The application event list shows what the program logged, and events written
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
