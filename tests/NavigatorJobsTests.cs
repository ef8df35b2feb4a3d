using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ArcPlus;
using ConnectionMethod = ValreVex.RemoteControls.ArcPlus.ConnectionMethod;
using ConnectionSettings = ValreVex.RemoteControls.ArcPlus.ConnectionSettings;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// The navigator and connection jobs as the commands run them: the node,
    /// wizard or dialog the command creates and the method its handler calls. Modal dialogs are
    /// answered by a timer on the same thread, as a user would click them.
    /// </summary>
    [Collection("ApplicationLog")]
    public class NavigatorJobsTests
    {
        private static readonly Assembly Program = typeof(ApplicationLog).Assembly;
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        internal static void OnSta(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the job did not finish");
            if (failure != null)
            {
                throw new Exception(failure.ToString());
            }
        }

        /// <summary>
        /// Answers each modal window that opens while <paramref name="run"/> runs: the answer
        /// fills it in and closes it. Gives the texts each window showed.
        /// </summary>
        internal static List<string> Answering(Action<Form> answer, Action run)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal && form.Visible && handled.Add(form))
                        {
                            seen.Add(form.Text + "\n" + string.Join("\n", Texts(form)));
                            answer(form);
                        }
                    }
                };
                timer.Start();
                run();
            }
            return seen;
        }

        private static IEnumerable<string> Texts(Control control)
        {
            // Mono's message box draws its text itself: it is in a field.
            FieldInfo message = control.GetType().GetField("msgbox_text", All);
            if (message != null) yield return (string)message.GetValue(control);
            foreach (Control child in control.Controls)
            {
                yield return child.Text;
                foreach (string text in Texts(child)) yield return text;
            }
        }

        internal static void Close(Form form)
        {
            form.DialogResult = DialogResult.OK;
        }

        internal static object Create(string type, params object[] args)
        {
            return Activator.CreateInstance(Program.GetType(type, true), All, null, args, null);
        }

        internal static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo info = type.GetMethods(All).Single(m => m.Name == method && m.GetParameters().Length == args.Length
                && m.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(fits => fits));
            try
            {
                return info.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        private static ArcPlusUnit ArcPlusSite(int port)
        {
            var site = new ArcSite();
            var unit = new ArcPlusUnit(site);
            site.Units.Add(unit);
            unit.CreateDefaultUnit("Plant", 12, "");
            site.PrimaryConnection = new ConnectionSettings { HostName = "127.0.0.1", Port = port, ConnectionMethod = ConnectionMethod.Tcp };
            return unit;
        }

        /// <summary>OpenDefaultViewNewWindow on a unit node shows the unit's default view.</summary>
        [Fact]
        public void UnitNodeOpensTheUnitsDefaultViewInANewWindow()
        {
            OnSta(() =>
            {
                ArcPlusUnit unit = ArcPlusSite(2000);
                object node = Create("ValreVex.AutoPilot.Navigator.ArcPlusNode", unit);
                Call(node, "DisplayInNewWindow", null, true);

                Form window = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "DefaultViewWindow");
                Control container = window.Controls[0];
                try
                {
                    Assert.Equal(unit.ToString(), window.Text);
                    Assert.Contains(Descendants(container), c => c.GetType().Name == "ArcDefaultView");
                    // The view's Grid mode shows the unit in the grid view.
                    Call(container, "SetViewMode", ValreVex.AutoPilot.DefaultViews.DefaultViewMode.Grid);
                    Assert.Contains(Descendants(container), c => c.GetType().Name == "GridView");
                }
                finally
                {
                    Call(container, "SetViewMode", ValreVex.AutoPilot.DefaultViews.DefaultViewMode.Graphical);
                    window.Close();
                }

                // An ARC Solo's Graphical view shows the channels the unit keeps visible only (the stand-in hides 5-16).
                using (var standIn = new ArcSoloStandIn())
                {
                    var site = standIn.Made("View " + Guid.NewGuid().ToString("N").Substring(0, 8));
                    int configurations = 0;
                    site.ConfigurationChanged += delegate { configurations++; };
                    standIn.Connect(site);
                    // The window opens once the first poll has read the configuration again, as a user's would a moment
                    // later: under Mono, a site event raised while the window's handle is being made runs its handler on
                    // the poll's pool thread, which then holds a WinForms context bound to this short-lived thread, and
                    // later ARC Solo requests whose completions ran on that pool thread timed out.
                    WaitFor(() => configurations >= 2);
                    Call(Create("ValreVex.AutoPilot.Navigator.ArcSoloNode", site.Units[0]), "DisplayInNewWindow", null, true);
                    Form solo = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "DefaultViewWindow");
                    Func<Control[]> meters = () => Descendants(solo).Where(c => c is ValreVex.AutoPilot.CustomViews.UI.TextMeter).ToArray();
                    WaitFor(() => { Application.DoEvents(); return meters().Length == 4; });
                    Assert.Equal(4, meters().Length);
                    Assert.DoesNotContain(Descendants(solo), c => c.Visible && c.Text == "Channel 5");
                    solo.Close();
                    // Disconnected while this thread still pumps messages, before the stand-in stops.
                    site.Disconnect();
                    WaitFor(() => { Application.DoEvents(); return site.Connection == null; });
                }
            });
        }

        internal static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control c in Descendants(child)) yield return c;
            }
        }

        /// <summary>
        /// Connect on a unit node goes through ConnectionManager to the site, and the
        /// component licence's refusal reaches the user in a message and the application log.
        /// </summary>
        [Fact]
        public void ConnectReachesTheComponentLicenceAndShowsItsRefusal()
        {
            string path = Path.Combine(Path.GetTempPath(), "ApplicationLog-" + Guid.NewGuid().ToString("N") + ".xml");
            string oldPath = ApplicationLog.LogPath;
            ApplicationLog.LogPath = path;
            try
            {
                List<string> shown = null;
                ArcPlusUnit unit = ArcPlusSite(1);
                OnSta(() =>
                {
                    object node = Create("ValreVex.AutoPilot.Navigator.ArcPlusNode", unit);
                    Assert.True((bool)Call(node, "CanConnect"));
                    shown = Answering(Close, () => Call(node, "Connect"));
                });
                string message = Assert.Single(shown);
                Assert.Contains("Unable to connect", message);
                Assert.Contains("licen", message.ToLowerInvariant());
                Assert.NotEqual(ValreVex.RemoteControls.ObjectModel.SiteConnectionState.Connected, unit.MySite.SiteConnectionState);
                DateTime end = DateTime.Now.AddSeconds(10);
                while (!ApplicationLog.ReadEvents().Any(e => e.Message.Contains("Unable to connect")) && DateTime.Now < end) Thread.Sleep(50);
                Assert.Contains(ApplicationLog.ReadEvents(), e => e.Message.Contains("Unable to connect"));
            }
            finally
            {
                ApplicationLog.LogPath = oldPath;
                File.Delete(path);
            }
        }

        /// <summary>
        /// Poll Channels on an ARC Plus node: the channels ticked in SelectPollChannels
        /// become the unit's polled channels.
        /// </summary>
        [Fact]
        public void PollChannelsDialogSetsTheUnitsPolledChannels()
        {
            ArcPlusUnit unit = ArcPlusSite(2000);
            OnSta(() =>
            {
                object node = Create("ValreVex.AutoPilot.Navigator.ArcPlusNode", unit);
                Answering(form =>
                {
                    Field<CheckBox>(form, "chkPollEnabled").Checked = true;
                    Field<NumericUpDown>(form, "nudPollRate").Value = 30;
                    Field<CheckedListBox>(form, "clbMeters").SetItemChecked(2, true);
                    Field<CheckedListBox>(form, "clbStatus").SetItemChecked(0, true);
                    Close(form);
                }, () => Call(node, "ConfigurePolling"));
            });
            Assert.True(unit.PollEnabled);
            Assert.Equal(TimeSpan.FromSeconds(30), unit.PollRate);
            Assert.Equal(new[] { unit.MeterChannels[2].ChannelNumber }, unit.MeterChannelsToPoll.Cast<int>().ToArray());
            Assert.Equal(new[] { unit.StatusChannels[0].ChannelNumber }, unit.StatusChannelsToPoll.Cast<int>().ToArray());
        }

        /// <summary>
        /// Shows a wizard as its command does and clicks Next, filling each page first, until it
        /// closes or stays on a page. Gives the messages it showed.
        /// </summary>
        internal static List<string> RunWizard(Form form, Action<string> fill)
        {
            var wizard = Descendants(form).OfType<ValreVex.Core.UI.Wizard.Wizard>().Single();
            return Answering(Close, () =>
            {
                form.Show();
                Application.DoEvents();
                for (int i = 0; i < 20 && form.Visible; i++)
                {
                    var page = wizard.Page;
                    fill(page.Name);
                    wizard.Next();
                    Application.DoEvents();
                    if (form.Visible && wizard.Page == page)
                    {
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Points the user files at files of this test alone (every run on this machine shares
        /// the user's folder), then back.
        /// </summary>
        internal static void WithOwnFiles(Action run, params ValreVex.AutoPilot.Framework.AutoPilotUserFile[] files)
        {
            var paths = ValreVex.AutoPilot.Framework.APPaths.UserFiles;
            var old = files.ToDictionary(f => f, f => paths[f]);
            string dir = Path.Combine(Path.GetTempPath(), "navjobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                foreach (var f in files) paths[f] = Path.Combine(dir, Path.GetFileName(old[f]));
                run();
            }
            finally
            {
                Thread.Sleep(300);
                foreach (var f in files) paths[f] = old[f];
                Directory.Delete(dir, true);
            }
        }

        internal static string NewName(string kind)
        {
            if (ValreVex.AutoPilot.Framework.SiteManager.Networks == null)
            {
                ValreVex.AutoPilot.Framework.SiteManager.Initialize();
            }
            return "Nav" + kind + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>Saving networks writes the user's network files: these go again.</summary>
        internal static void Forget(params string[] names)
        {
            foreach (string name in names)
            {
                if (ValreVex.AutoPilot.Framework.SiteManager.Networks.NameExists(name))
                {
                    ValreVex.AutoPilot.Framework.SiteManager.Networks.Remove(name);
                }
            }
            Thread.Sleep(300);
            ValreVex.AutoPilot.Framework.SiteManager.Save();
            string folder = ValreVex.AutoPilot.Framework.APPaths.UserFolders[ValreVex.AutoPilot.Framework.AutoPilotUserFolder.Networks];
            foreach (string name in names)
            {
                foreach (string file in Directory.GetFiles(folder, name + "*"))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>Edit Network renames an ARC Plus network through its wizard.</summary>
        [Fact]
        public void ArcPlusNetworkWizardRenamesTheEditedNetwork()
        {
            string name = NewName("Plus"), renamed = NewName("Plus");
            ArcPlusUnit unit = ArcPlusSite(2000);
            var network = new ArcPlusNetwork(name);
            network.Sites.Add(unit.MySite);
            ValreVex.AutoPilot.Framework.SiteManager.Networks.Add(network);
            try
            {
                List<string> shown = null;
                OnSta(() =>
                {
                    var wizard = (Form)Create("ValreVex.AutoPilot.Wizards.ArcPlusNetworkWizard", name);
                    shown = RunWizard(wizard, page =>
                    {
                        if (page == "wpgNetName")
                        {
                            Field<TextBox>(wizard, "txtNetworkName").Text = renamed;
                            Field<TextBox>(wizard, "txtUserName").Text = "user";
                            Field<TextBox>(wizard, "txtPassword").Text = "secret";
                            Field<CheckBox>(wizard, "chkPromptForPassword").Checked = false;
                        }
                        if (page == "wpgConnections")
                        {
                            // Cancel sits inside the form, and the site's connection settings show.
                            var cancel = Field<Button>(Descendants(wizard).OfType<ValreVex.Core.UI.Wizard.Wizard>().Single(), "m_cancel");
                            Assert.True(wizard.ClientRectangle.Contains(wizard.RectangleToClient(cancel.RectangleToScreen(cancel.ClientRectangle))));
                            Assert.NotEqual(0, Field<Control>(wizard, "ctrlPrimaryConnection").Width);
                        }
                        if (page == "wpgFinish")
                        {
                            Field<CheckBox>(wizard, "chkUpdateOtherData").Checked = false;
                        }
                    });
                    Assert.False(wizard.Visible, string.Join(" | ", shown));
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    Assert.Equal(renamed, wizard.GetType().GetProperty("ChangedNetworkName").GetValue(wizard));
                });
                Assert.Same(network, ValreVex.AutoPilot.Framework.SiteManager.Networks[renamed]);
                Assert.False(ValreVex.AutoPilot.Framework.SiteManager.Networks.NameExists(name));
                Assert.Same(unit, Assert.Single(network.Sites).Units[0]);
            }
            finally
            {
                Forget(name, renamed);
            }
        }

        /// <summary>New ARC-16 Network adds the network with the connection given.</summary>
        [Fact]
        public void Arc16NetworkWizardAddsTheNetwork()
        {
            string name = NewName("Arc16");
            try
            {
                OnSta(() =>
                {
                    var wizard = (Form)Create("ValreVex.AutoPilot.Wizards.Arc16NetworkWizard");
                    List<string> shown = RunWizard(wizard, page =>
                    {
                        if (page == "wpgNetwork")
                        {
                            Field<TextBox>(wizard, "txtNetworkName").Text = name;
                            Field<TextBox>(wizard, "txtPassword").Text = "secret";
                            Field<TextBox>(wizard, "txtAuthCode").Text = "abc";
                        }
                        if (page == "wpgConnection")
                        {
                            object primary = Field<object>(wizard, "ctrlPrimary");
                            Field<ComboBox>(primary, "cboConnectionMethod").SelectedIndex = 1;
                            Field<TextBox>(primary, "txtHostname").Text = "127.0.0.1";
                            Field<NumericUpDown>(primary, "nudPort").Value = 4001;
                        }
                    });
                    Assert.False(wizard.Visible, string.Join(" | ", shown));
                });
                var network = (ValreVex.RemoteControls.Arc16.Arc16Network)ValreVex.AutoPilot.Framework.SiteManager.Networks[name];
                var site = (ValreVex.RemoteControls.Arc16.Arc16Site)Assert.Single(network.Sites);
                Assert.Equal(ValreVex.RemoteControls.Arc16.ConnectionMethod.RawTcp, site.PrimaryConnection.ConnectionType);
                Assert.Equal("127.0.0.1", site.PrimaryConnection.HostName);
                Assert.Equal(4001, site.PrimaryConnection.Port);
                Assert.Equal("ABC", site.AuthCode);

                // Its navigator node's context menu offers Edit ARC-16 Network alone.
                var toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager();
                string[] edits = { "ContextEditNetwork", "EditARCSoloNetwork", "ContextEditArc16", "ContextEditGscSite" };
                foreach (string key in edits) toolbars.Tools.Add(new Infragistics.Win.UltraWinToolbars.ButtonTool(key));
                UnitStatusJobsTests.WithSelected(() => (Infragistics.Win.UltraWinTree.UltraTreeNode)Create("ValreVex.AutoPilot.Navigator.Arc16NetworkNode", network), toolbars, handler => Call(handler, "Toggle"));
                Assert.Equal(new[] { "ContextEditArc16" }, edits.Where(key => toolbars.Tools[key].SharedProps.Visible));
            }
            finally
            {
                Forget(name);
            }
        }

        /// <summary>
        /// New GSC Site adds the site as its own network, over TCP. Renaming the
        /// network (as RenameNetwork does) renames the site, whose name is what is saved and shown.
        /// </summary>
        [Fact]
        public void GscWizardAddsTheSite()
        {
            string name = NewName("Gsc"), renamed = NewName("Gsc");
            try
            {
                OnSta(() =>
                {
                    var wizard = (Form)Create("ValreVex.AutoPilot.Wizards.GscWizard");
                    List<string> shown = RunWizard(wizard, page =>
                    {
                        if (page == "wpgSiteInformation")
                        {
                            Field<TextBox>(wizard, "txtSiteName").Text = name;
                            Field<TextBox>(wizard, "txtPrimaryPassword").Text = "secret";
                            Field<TextBox>(wizard, "txtAuthCode").Text = "abc";
                            Field<CheckBox>(wizard, "chkPromptForPassword").Checked = false;
                        }
                        if (page == "wpgPrimaryConnection")
                        {
                            object primary = Field<object>(wizard, "gscPrimary");
                            Field<ComboBox>(primary, "cboConnectionMethod").SelectedIndex = 2;
                            Field<TextBox>(primary, "txtHostname").Text = "127.0.0.1";
                            Field<NumericUpDown>(primary, "nudPort").Value = 4001;
                        }
                    });
                    Assert.False(wizard.Visible, string.Join(" | ", shown));
                });
                var network = (ValreVex.RemoteControls.Gsc.GscNetwork)ValreVex.AutoPilot.Framework.SiteManager.Networks[name];
                var site = (ValreVex.RemoteControls.Gsc.GscSite)Assert.Single(network.Sites);
                Assert.Equal(name, site.NetworkName);
                Assert.Equal(ValreVex.RemoteControls.Gsc.ConnectionMethod.Tcp, site.PrimaryConnection.Method);
                Assert.Equal("127.0.0.1", site.PrimaryConnection.HostName);
                Assert.Equal("ABC", site.AuthCode);
                ValreVex.AutoPilot.Framework.SiteManager.Networks.RenameNetwork(name, renamed);
                Assert.Equal(renamed, site.NetworkName);
            }
            finally
            {
                Forget(name, renamed);
            }
        }

        /// <summary>
        /// New ARC Solo Network adds the network, its site and unit; the name the unit
        /// gives on connecting is saved with the network, so it shows at the next start.
        /// </summary>
        [Fact]
        public void ArcSoloNetworkWizardAddsTheNetwork()
        {
            using (var unit = new ArcSoloStandIn())
            {
                var site = unit.Made(NewName("Solo"));
                Assert.IsType<ValreVex.RemoteControls.ArcSolo.ArcSoloUnit>(Assert.Single(site.Units));
                Assert.Equal("127.0.0.1", site.PrimaryConnection.HostName);
                Assert.Equal(unit.Port, site.PrimaryConnection.Port);
                Assert.Equal("admin", site.PrimaryConnection.Username);
                unit.Connect(site);
                string file = Path.Combine(ValreVex.AutoPilot.Framework.APPaths.UserFolders[ValreVex.AutoPilot.Framework.AutoPilotUserFolder.Networks], site.NetworkName + ".xml");
                ArcSoloNetworkFile.WaitFor(() => File.ReadAllText(file).Contains("<SiteName>" + ArcSoloStandIn.Location + "</SiteName>"), "the unit's name in " + file);
            }
        }

        /// <summary>
        /// New Network Device (pinging only) adds the device to the SNMP network and
        /// writes the network devices file the program loads.
        /// </summary>
        [Fact]
        public void NetworkDeviceWizardAddsAPingedDevice()
        {
            var manager = ValreVex.RemoteControls.Snmp.NetworkManager.Instance;
            if (manager.MyNetwork == null)
            {
                manager.Initialize(new ValreVex.RemoteControls.Snmp.SnmpNetwork());
            }
            string name = NewName("Device");
            WithOwnFiles(() =>
            {
                string file = ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.NetworkDevices];
                OnSta(() =>
                {
                    var wizard = (Form)Create("ValreVex.AutoPilot.Wizards.NetworkDeviceWizard");
                    List<string> shown = RunWizard(wizard, page =>
                    {
                        if (page == "wpgDeviceSettings")
                        {
                            Field<TextBox>(wizard, "txtUnitName").Text = name;
                            Field<Control>(wizard, "ipIPAddress").Text += "127.0.0.1"; // typed into the box as it shows
                            Field<CheckBox>(wizard, "chkPinging").Checked = true;
                            Field<CheckBox>(wizard, "chkSnmp").Checked = false;
                        }
                    });
                    Assert.False(wizard.Visible, string.Join(" | ", shown));
                });
                var unit = manager.MyNetwork.Sites.Cast<ValreVex.RemoteControls.ObjectModel.IRemoteControlSite>()
                    .SelectMany(s => s.Units.Cast<ValreVex.RemoteControls.Snmp.SnmpUnit>()).Single(u => u.UnitName == name);
                Assert.Equal(System.Net.IPAddress.Loopback, unit.IPAddress);
                Assert.Equal(-1, unit.Port);
                Assert.True(unit.PingRate > 0);
                Assert.Contains(name, File.ReadAllText(file));
                // The device's node opens its view.
                OnSta(() =>
                {
                    Call(Create("ValreVex.AutoPilot.Navigator.SnmpUnitNode", unit), "DisplayInNewWindow", null, true);
                    Form window = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "DefaultViewWindow");
                    try { Assert.Contains(Descendants(window), c => c.GetType().Name == "NetworkDeviceDefaultView"); }
                    finally { window.Close(); }
                });
                manager.MyNetwork.Sites.Remove(unit.MySite);
            }, ValreVex.AutoPilot.Framework.AutoPilotUserFile.NetworkDevices);
        }

        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end) Thread.Sleep(50);
        }

        /// <summary>
        /// The incoming-call settings Options saves start a listener on each modem; a
        /// modem this machine lacks is logged, and the disconnect period is taken.
        /// </summary>
        [Fact]
        public void ModemListenersFollowTheIncomingCallSettings()
        {
            WithOwnFiles(() =>
            {
            string file = ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.IncomingMessageConfiguration];
            string path = Path.Combine(Path.GetTempPath(), "ApplicationLog-" + Guid.NewGuid().ToString("N") + ".xml");
            string oldPath = ApplicationLog.LogPath;
            ApplicationLog.LogPath = path;
            string modem = "NoSuchModem " + Guid.NewGuid().ToString("N");
            try
            {
                File.WriteAllText(file, "<?xml version=\"1.0\"?><Modems DisconnectPeriod=\"15\"><Modem Name=\"" + modem + "\" NumberOfRings=\"3\" InitString=\"ATZ\" /></Modems>");
                Call(Program.GetType("ValreVex.AutoPilot.ConnectionManager", true), "LoadModemListeners");

                Assert.Equal(15, ValreVex.Core.IO.ModemManager.Instance.IncomingCallDisconnectPeriod);
                WaitFor(() => ApplicationLog.ReadEvents().Any(e => e.Message.Contains(modem)));
                Assert.Contains(ApplicationLog.ReadEvents(), e => e.Message.Contains("Unable to answer calls on the modem " + modem));
            }
            finally
            {
                ApplicationLog.LogPath = oldPath;
                File.Delete(path);
            }
            }, ValreVex.AutoPilot.Framework.AutoPilotUserFile.IncomingMessageConfiguration);
        }

        private sealed class SyncSite : ValreVex.RemoteControls.ObjectModel.RemoteControlSiteBase, ValreVex.RemoteControls.ObjectModel.ISupportsTimeSync
        {
            public int Synchronized;
            public DateTime LastTimeSync { get; set; }
            public void SynchronizeTime() { Synchronized++; }
        }

        /// <summary>Stands in for the main window's status bar: records the icons shown.</summary>
        private sealed class StatusBar : System.Runtime.Remoting.Proxies.RealProxy
        {
            public readonly List<string> Shown = new List<string>();
            public StatusBar(Type host) : base(host) { }
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
                lock (Shown) Shown.Add(call.MethodName + " " + call.GetArg(0));
                return new System.Runtime.Remoting.Messaging.ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// With time sync on (Options > General), the timer MainForm starts syncs each
        /// connected site that is due and stamps it; a site not connected is left alone.
        /// </summary>
        [Fact]
        public void TimeSyncSynchronizesConnectedSitesThatAreDue()
        {
            var settings = (System.Configuration.ApplicationSettingsBase)Program.GetType("ValreVex.AutoPilot.Properties.Settings", true).GetProperty("Default", All).GetValue(null);
            object enabled = settings["TimeSyncEnabled"];
            string name = NewName("Sync");
            var connected = new SyncSite { SiteConnectionState = ValreVex.RemoteControls.ObjectModel.SiteConnectionState.Connected };
            var recent = new SyncSite { SiteConnectionState = ValreVex.RemoteControls.ObjectModel.SiteConnectionState.Connected, LastTimeSync = DateTime.Now };
            var offline = new SyncSite { SiteConnectionState = ValreVex.RemoteControls.ObjectModel.SiteConnectionState.NotConnected };
            var network = new FrameworkTests.SavedNetwork(name);
            network.Sites.Add(connected);
            network.Sites.Add(recent);
            network.Sites.Add(offline);
            ValreVex.AutoPilot.Framework.SiteManager.Networks.Add(network);
            object timeSync = Program.GetType("ValreVex.AutoPilot.TimeSync", true).GetProperty("Instance", All).GetValue(null);
            var bar = new StatusBar(Program.GetType("ValreVex.AutoPilot.IStatusbarHost", true));
            try
            {
                settings["TimeSyncEnabled"] = true;
                settings["TimeSyncFrequency"] = 24m;
                Call(timeSync, "Initialize", bar.GetTransparentProxy());
                WaitFor(() => connected.LastTimeSync != default(DateTime));
                Call(timeSync, "Shutdown");

                Assert.Equal(1, connected.Synchronized);
                Assert.True(connected.LastTimeSync > DateTime.Now.AddMinutes(-1));
                Assert.Equal(0, recent.Synchronized);
                Assert.Equal(0, offline.Synchronized);
                Assert.Contains("ShowStatusIcon TimeSync", bar.Shown);
            }
            finally
            {
                settings["TimeSyncEnabled"] = enabled;
                ValreVex.AutoPilot.Framework.SiteManager.Networks.Remove(name);
            }
        }

        /// <summary>
        /// Traffic Monitor on a unit node opens the site's monitor; a packet the
        /// connection hands it shows as a row, and double-clicking the row opens PacketViewer
        /// with its bytes.
        /// </summary>
        [Fact]
        public void TrafficMonitorListsPacketsAndOpensThemInPacketViewer()
        {
            OnSta(() =>
            {
                ArcPlusUnit unit = ArcPlusSite(2000);
                object node = Create("ValreVex.AutoPilot.Navigator.ArcPlusNode", unit);
                Call(node, "ShowTrafficMonitor");
                Form monitor = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "TrafficMonitor");
                try
                {
                    Assert.Contains("Plant", monitor.Text);
                    Type kind = monitor.GetType().GetNestedType("MonitorPacketType", All);
                    Call(monitor, "Enqueue", DateTime.Now, "Poll request", Enum.Parse(kind, "Send"), new byte[] { 0x41, 0x01, 0xFF });
                    var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(monitor, "grdTraffic");
                    DateTime end = DateTime.Now.AddSeconds(10);
                    while (grid.Rows.Count == 0 && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.Equal(1, grid.Rows.Count);

                    Call(monitor, "grdTraffic_DoubleClickRow", grid, new Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs(grid.Rows[0]));
                    Form viewer = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "PacketViewer");
                    Assert.Equal("Poll request", Field<TextBox>(viewer, "txtDescription").Text);
                    Assert.StartsWith("0000  41 01 FF ", Field<TextBox>(viewer, "txtRaw").Text);
                    Assert.Contains("A..", Field<TextBox>(viewer, "txtRaw").Text);
                    viewer.Close();
                }
                finally
                {
                    monitor.Close();
                }
            });
        }

        /// <summary>
        /// Renaming a network with "update logs, custom views and reports" moves the
        /// network's report items to the new name (NetworkMigrator, as RenameNetwork calls it).
        /// </summary>
        [Fact]
        public void RenamedNetworksReportsFollowTheNewName()
        {
            string old = NewName("Old"), renamed = NewName("New");
            string report = Path.Combine(ValreVex.AutoPilot.Framework.APPaths.UserFolders[ValreVex.AutoPilot.Framework.AutoPilotUserFolder.Reports], old + ".report");
            File.WriteAllText(report, "<Report><ReportItem networkName=\"" + old + "\" unitId=\"1\" /><ReportItem networkName=\"Other\" /></Report>");
            try
            {
                List<string> shown = null;
                OnSta(() => shown = Answering(Close, () => Call(Program.GetType("ValreVex.AutoPilot.NetworkMigrator", true), "RenameNetwork", old, renamed)));
                Assert.Empty(shown);
                var doc = new System.Xml.XmlDocument();
                doc.Load(report);
                Assert.Equal(new[] { renamed, "Other" }, doc.GetElementsByTagName("ReportItem").Cast<System.Xml.XmlElement>().Select(e => e.GetAttribute("networkName")).ToArray());
            }
            finally
            {
                File.Delete(report);
            }
        }

        /// <summary>
        /// FlexNewFolder adds a folder to the custom navigator and saves it; the next
        /// start loads it back as a folder node. A Resources node dragged without a click first
        /// is selected before the manager's drag start reads the selection; a custom view dropped
        /// on the navigator's empty space is added after the folder and saved.
        /// </summary>
        [Fact]
        public void CustomNavigatorFolderIsSavedAndLoadedBack()
        {
            WithOwnFiles(() =>
            {
                string backup = ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfigurationBackup];
                OnSta(() =>
                {
                    Type mainForm = Program.GetType("ValreVex.AutoPilot.MainForm", true);
                    Type managerType = Program.GetType("ValreVex.AutoPilot.Navigator.FlexManager", true);
                    Type folderType = Program.GetType("ValreVex.AutoPilot.Navigator.FlexFolderNode", true);
                    var types = (IEnumerable<Type>)new[] { folderType, Program.GetType("ValreVex.AutoPilot.Navigator.CustomViewFlexNode", true) };
                    // The main window's own state is not read on this path but its lock.
                    object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(mainForm);

                    var flex = new Infragistics.Win.UltraWinTree.UltraTree();
                    var resources = new Infragistics.Win.UltraWinTree.UltraTree();
                    object manager = Activator.CreateInstance(managerType, form, flex, resources);
                    var dragged = resources.Nodes.Add("Sites", "Sites");
                    resources.GetType().GetMethod("OnItemDrag", All).Invoke(resources, new object[] { new ItemDragEventArgs(MouseButtons.Left, ((TreeView)resources).Nodes[0]) });
                    Assert.Same(dragged, resources.SelectedNodes[0]);
                    Call(manager, "Initialize", types);
                    Call(manager, "Load");
                    // With no file Load saves the empty tree on a pool thread; it reads the static
                    // tree, so it must be done before the second manager puts its own tree there.
                    WaitFor(() => File.Exists(backup));
                    Call(manager, "AddFlexFolder", new object[] { null });
                    Assert.Equal("New Folder", Assert.Single(flex.Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>()).Text);
                    WaitFor(() => File.Exists(backup) && File.ReadAllText(backup).Contains("New Folder"));
                    string view = Path.Combine(Path.GetDirectoryName(backup), "View1.cv");
                    File.WriteAllText(view, "<CustomView />");
                    var viewNode = (Infragistics.Win.UltraWinTree.UltraTreeNode)Create("ValreVex.AutoPilot.Navigator.CustomViewNode", view);
                    resources.Nodes.Add(viewNode);
                    viewNode.Selected = true;
                    Call(manager, "SiteManager_FlexTree_DragDrop", flex, new DragEventArgs(new DataObject(resources.SelectedNodes), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                    WaitFor(() => File.ReadAllText(backup).Contains("View1"));
                    // Edit > Unlink Custom View acts on the navigator's selected folder,
                    // though the open menu holds the focus.
                    var folder = flex.Nodes[0];
                    Call(folder, "SetCustomViewFile", view);
                    Call(manager, "Save");
                    Func<int> mentions = () => File.ReadAllText(backup).Split(new[] { view }, StringSplitOptions.None).Length - 1;
                    WaitFor(() => mentions() == 2);
                    folder.Selected = true;
                    mainForm.GetProperty("FlexManager").SetValue(form, manager, null);
                    Call(Create("ValreVex.AutoPilot.ToolbarHandlers.MainToolbarHandler", form, new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager()), "UnlinkCustomView", null, null);
                    Assert.Null(folderType.GetProperty("CustomViewFile").GetValue(folder, null));
                    // The handler saves on a pool thread (the backup after the file): done before the file is read again.
                    WaitFor(() => mentions() == 1);

                    var next = new Infragistics.Win.UltraWinTree.UltraTree();
                    object nextManager = Activator.CreateInstance(managerType, form, next, new Infragistics.Win.UltraWinTree.UltraTree());
                    Call(nextManager, "Initialize", types);
                    Call(nextManager, "Load");
                    var loaded = next.Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().ToList();
                    Assert.IsType(folderType, loaded[0]);
                    Assert.Equal(new[] { "New Folder", "View1" }, loaded.Select(n => n.Text));
                });
            }, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfigurationBackup);
        }

        /// <summary>
        /// A navigator save reads the tree on the window's thread: one started while that thread
        /// is still changing the tree writes the tree as the change leaves it.
        /// </summary>
        [Fact]
        public void NavigatorSaveReadsTheTreeOnTheWindowsThread()
        {
            WithOwnFiles(() => OnSta(() =>
            {
                string path = ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration];
                object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(Program.GetType("ValreVex.AutoPilot.MainForm", true));
                var flex = new Infragistics.Win.UltraWinTree.UltraTree();
                Assert.NotEqual(IntPtr.Zero, flex.Handle);
                object manager = Create("ValreVex.AutoPilot.Navigator.FlexManager", form, flex, new Infragistics.Win.UltraWinTree.UltraTree());
                Call(manager, "Initialize", (IEnumerable<Type>)new[] { Program.GetType("ValreVex.AutoPilot.Navigator.FlexFolderNode", true) });
                Call(manager, "AddFlexFolder", new object[] { null });
                Func<bool, bool> saved = folder =>
                {
                    for (DateTime end = DateTime.Now.AddSeconds(5); DateTime.Now < end; Thread.Sleep(20))
                    {
                        Application.DoEvents();
                        if (File.Exists(path) && File.ReadAllText(path).Contains("New Folder") == folder) return true;
                    }
                    return false;
                };
                Assert.True(saved(true));
                Call(manager, "Save");
                Thread.Sleep(500);
                flex.Nodes[0].Remove();
                Assert.True(saved(false));
            }), ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfigurationBackup);
        }

        /// <summary>
        /// An ARC Plus network dropped on the custom navigator adds a node for the unit of each
        /// of its sites, past a site that has no unit yet.
        /// </summary>
        [Fact]
        public void NetworkDroppedOnTheCustomNavigatorAddsItsUnits()
        {
            var network = new ArcPlusNetwork(NewName("Plus"));
            network.Sites.Add(new ArcSite());
            ArcPlusUnit unit = ArcPlusSite(2000);
            network.Sites.Add(unit.MySite);
            WithOwnFiles(() => OnSta(() =>
            {
                object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(Program.GetType("ValreVex.AutoPilot.MainForm", true));
                var flex = new Infragistics.Win.UltraWinTree.UltraTree();
                var resources = new Infragistics.Win.UltraWinTree.UltraTree();
                object manager = Create("ValreVex.AutoPilot.Navigator.FlexManager", form, flex, resources);
                Call(manager, "Initialize", (IEnumerable<Type>)new[] { Program.GetType("ValreVex.AutoPilot.Navigator.FlexFolderNode", true) });
                var node = resources.Nodes.Add((Infragistics.Win.UltraWinTree.UltraTreeNode)Create("ValreVex.AutoPilot.Navigator.ArcPlusNetworkNode", network));
                node.Selected = true;
                Call(manager, "SiteManager_FlexTree_DragDrop", flex, new DragEventArgs(new DataObject(resources.SelectedNodes), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Same(unit, ((ValreVex.AutoPilot.Framework.Navigator.UnitNodeBase)Assert.Single(flex.Nodes.Cast<object>())).NodeData);
            }), ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfigurationBackup);
        }

        /// <summary>
        /// A network device saved in the custom navigator is found again when loaded, and its
        /// node's icon follows that device's pings.
        /// </summary>
        [Fact]
        public void SavedNetworkDeviceNodeFollowsTheDevicesPings()
        {
            var network = new ValreVex.RemoteControls.Snmp.SnmpNetwork();
            var site = new ValreVex.RemoteControls.Snmp.SnmpSite();
            var unit = new ValreVex.RemoteControls.Snmp.SnmpUnit(site) { UnitName = NewName("Device") };
            site.Units.Add(unit);
            network.Sites.Add(site);
            var networks = ValreVex.AutoPilot.Framework.SiteManager.Networks;
            bool added = !networks.Contains(network.NetworkName);
            if (added) networks.Add(network); else networks[network.NetworkName].Sites.Add(site);
            try
            {
                OnSta(() =>
                {
                    var saved = new StringWriter();
                    using (var xml = System.Xml.XmlWriter.Create(saved))
                    {
                        Call(Create("ValreVex.AutoPilot.Navigator.SnmpUnitFlexNode", Create("ValreVex.AutoPilot.Navigator.SnmpUnitNode", unit)), "Save", xml);
                    }
                    var doc = new System.Xml.XmlDocument();
                    doc.LoadXml(saved.ToString());
                    var node = (Infragistics.Win.UltraWinTree.UltraTreeNode)Create("ValreVex.AutoPilot.Navigator.SnmpUnitFlexNode", doc.DocumentElement);
                    Assert.Same(unit, ((ValreVex.AutoPilot.Framework.Navigator.UnitNodeBase)node).NodeData);
                    new Infragistics.Win.UltraWinTree.UltraTree().Nodes.Add(node);
                    node.LeftImages.Clear();
                    unit.RegisterPingResponse(5);
                    Assert.Equal(1, node.LeftImages.Count);
                });
            }
            finally
            {
                if (added) networks.Remove(network.NetworkName); else networks[network.NetworkName].Sites.Remove(site);
            }
        }

        /// <summary>
        /// A saved network device that is no longer among the devices loads unbound, and the
        /// custom navigator's entries after it load too.
        /// </summary>
        [Fact]
        public void NavigatorLoadsPastANetworkDeviceThatIsGone()
        {
            NewName("Device");
            WithOwnFiles(() => OnSta(() =>
            {
                File.WriteAllText(ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration],
                    "<FlexDockConfig Version=\"1.0\"><Node Type=\"SnmpUnit\"><Network>Network Devices</Network><UnitName>Gone</UnitName></Node><Node Type=\"Folder\"><Name>Pumps</Name></Node></FlexDockConfig>");
                object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(Program.GetType("ValreVex.AutoPilot.MainForm", true));
                var flex = new Infragistics.Win.UltraWinTree.UltraTree();
                object manager = Create("ValreVex.AutoPilot.Navigator.FlexManager", form, flex, new Infragistics.Win.UltraWinTree.UltraTree());
                Call(manager, "Initialize", (IEnumerable<Type>)new[] { Program.GetType("ValreVex.AutoPilot.Navigator.FlexFolderNode", true) });
                Call(manager, "Load");
                Assert.Equal("Pumps", flex.Nodes[1].Text);
            }), ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfigurationBackup);
        }

        /// <summary>
        /// A saved ARC Solo unit whose network is no longer there loads unbound, and the custom
        /// navigator's entries after it load too.
        /// </summary>
        [Fact]
        public void NavigatorLoadsPastAnArcSoloNetworkThatIsGone()
        {
            string gone = NewName("Solo");
            WithOwnFiles(() => OnSta(() =>
            {
                File.WriteAllText(ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration],
                    "<FlexDockConfig Version=\"1.0\"><Node Type=\"ArcSolo\"><Network>" + gone + "</Network><UnitName>Solo</UnitName></Node><Node Type=\"Folder\"><Name>Pumps</Name></Node></FlexDockConfig>");
                object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(Program.GetType("ValreVex.AutoPilot.MainForm", true));
                var flex = new Infragistics.Win.UltraWinTree.UltraTree();
                object manager = Create("ValreVex.AutoPilot.Navigator.FlexManager", form, flex, new Infragistics.Win.UltraWinTree.UltraTree());
                Call(manager, "Initialize", (IEnumerable<Type>)new[] { Program.GetType("ValreVex.AutoPilot.Navigator.FlexFolderNode", true) });
                Call(manager, "Load");
                Assert.Equal("Pumps", flex.Nodes[1].Text);
                Call(manager, "Serialize", ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration]);
            }), ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfigurationBackup);
        }

        /// <summary>
        /// Favourites whose network or unit was not found at load are saved with the names they
        /// were loaded with, so they bind again once the network or unit is back.
        /// </summary>
        [Fact]
        public void UnboundFavouritesKeepTheirLinkWhenSaved()
        {
            string gone = NewName("Gone");
            string[] entries =
            {
                "<Node Type=\"SnmpUnit\"><Network>Network Devices</Network><UnitName>" + gone + "</UnitName></Node>",
                "<Node Type=\"ArcSolo\"><Network>" + gone + "</Network><UnitName>Solo</UnitName></Node>",
                "<Node Type=\"ArcPlus\"><Network>" + gone + "</Network><Alias>12</Alias></Node>",
                "<Node Type=\"GscUnit\"><Network>" + gone + "</Network><UnitName>Gsc</UnitName></Node>",
            };
            WithOwnFiles(() => OnSta(() =>
            {
                string path = ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration];
                File.WriteAllText(path, "<FlexDockConfig Version=\"1.0\">" + string.Concat(entries) + "</FlexDockConfig>");
                object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(Program.GetType("ValreVex.AutoPilot.MainForm", true));
                object manager = Create("ValreVex.AutoPilot.Navigator.FlexManager", form, new Infragistics.Win.UltraWinTree.UltraTree(), new Infragistics.Win.UltraWinTree.UltraTree());
                Call(manager, "Initialize", (IEnumerable<Type>)new[] { Program.GetType("ValreVex.AutoPilot.Navigator.FlexFolderNode", true) });
                Call(manager, "Load");
                Call(manager, "Serialize", path);
                var saved = new System.Xml.XmlDocument();
                saved.Load(path);
                var nodes = saved.DocumentElement.SelectNodes("Node");
                Assert.Equal(entries.Length, nodes.Count);
                for (int i = 0; i < entries.Length; i++)
                {
                    var entry = new System.Xml.XmlDocument();
                    entry.LoadXml(entries[i]);
                    foreach (System.Xml.XmlNode setting in entry.DocumentElement.ChildNodes)
                        Assert.Equal(setting.OuterXml, nodes[i].SelectSingleNode(setting.Name).OuterXml);
                }
            }), ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfigurationBackup);
        }

        /// <summary>
        /// Sync Configuration marks every configuration block of the site to be read
        /// again, without the prompt a change reported by the unit brings, and starts the
        /// synchronizer (which reads once the site is logged in).
        /// </summary>
        [Fact]
        public void SyncConfigurationMarksEveryBlockWithoutPrompting()
        {
            ArcPlusUnit unit = ArcPlusSite(2000);
            var site = unit.MySite;
            int detected = 0;
            site.ConfigurationSynchronizer.ConfigurationChangeDetected += delegate { detected++; };
            List<string> shown = null;
            OnSta(() => shown = Answering(Close, () =>
            {
                site.ConfigurationSynchronizer.ResyncConfiguration();
                for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(20); }
            }));

            Assert.Empty(shown);
            Assert.Equal(Enum.GetValues(typeof(ValreVex.RemoteControls.ObjectModel.PidBlockID)).Length, detected);
            Assert.False(ConfigurationSynchronizer.SkipConfigurationSync);
            var blocks = (System.Collections.IEnumerable)Field<object>(site.ConfigurationSynchronizer, "m_blocks");
            foreach (ValreVex.RemoteControls.ObjectModel.PidBlockID id in Enum.GetValues(typeof(ValreVex.RemoteControls.ObjectModel.PidBlockID)))
            {
                object block = blocks.Cast<object>().Single(b => (ValreVex.RemoteControls.ObjectModel.PidBlockID)b.GetType().GetProperty("BlockID").GetValue(b) == id);
                Assert.Equal("NotSynchronized", block.GetType().GetProperty("State").GetValue(block).ToString());
            }
        }

        /// <summary>
        /// Rename on a custom view node asks the new name in RenameDialog and renames the
        /// file and the custom navigator's node of it; Delete, confirmed, removes the file and
        /// that node.
        /// </summary>
        [Fact]
        public void CustomViewNodeRenamesAndDeletesItsFile()
        {
            WithOwnFiles(() =>
            {
                string dir = Path.GetDirectoryName(ValreVex.AutoPilot.Framework.APPaths.UserFiles[ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration]);
                string view = Path.Combine(dir, "View1.cv"), renamed = Path.Combine(dir, "View2.cv");
                File.WriteAllText(view, "<CustomView />");
                OnSta(() =>
                {
                    Type mainForm = Program.GetType("ValreVex.AutoPilot.MainForm", true);
                    // The main window is the dialogs' owner and holds the custom navigator; nothing
                    // else of it is read on these paths.
                    var form = (Form)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(mainForm);
                    typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
                    var flex = new Infragistics.Win.UltraWinTree.UltraTree();
                    object manager = Create("ValreVex.AutoPilot.Navigator.FlexManager", form, flex, new Infragistics.Win.UltraWinTree.UltraTree());
                    Call(manager, "Initialize", (IEnumerable<Type>)new[] { Program.GetType("ValreVex.AutoPilot.Navigator.CustomViewFlexNode", true) });
                    Call(manager, "Load");
                    mainForm.GetProperty("FlexManager").SetValue(form, manager);
                    object node = Create("ValreVex.AutoPilot.Navigator.CustomViewNode", view);
                    var flexNode = (Infragistics.Win.UltraWinTree.UltraTreeNode)Create("ValreVex.AutoPilot.Navigator.CustomViewFlexNode", node);
                    flex.Nodes.Add(flexNode);

                    List<string> shown = Answering(dialog =>
                    {
                        Field<TextBox>(dialog, "txtName").Text = "View2";
                        Close(dialog);
                    }, () => Call(node, "Rename", form));
                    Assert.StartsWith("Rename\nNew name:\nView1", Assert.Single(shown));
                    Assert.False(File.Exists(view));
                    Assert.True(File.Exists(renamed));
                    Assert.Equal("View2", flexNode.Text);
                    Assert.Equal(renamed, flexNode.GetType().GetProperty("NodeData").GetValue(flexNode));

                    // The navigator's watcher gives its node the new path.
                    node = Create("ValreVex.AutoPilot.Navigator.CustomViewNode", renamed);
                    shown = Answering(box => box.DialogResult = DialogResult.Yes, () => Call(node, "Delete", form));
                    Assert.Contains("Delete Custom View", Assert.Single(shown));
                    Assert.False(File.Exists(renamed));
                    Assert.Empty(flex.Nodes.Cast<object>());
                });
            }, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfiguration, ValreVex.AutoPilot.Framework.AutoPilotUserFile.FlexDockConfigurationBackup);
        }
    }
}
