using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using ValreVex.AutoPilot;
using ValreVex.AutoPilot.EmailAlerts;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Smtp;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Logging;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// Virtual channels, e-mail alerts, options and the rest driven through the main
    /// program's own classes. The application event list is tested in
    /// MainProgramTests.ApplicationEventListShowsLoggedAndNewEvents; the virtual channel formula
    /// in FrameworkTests.VirtualChannelFormulaReadsALiveMeterAndFailsWhenTheSiteIsDown.
    /// The SMTP manager and the program settings are shared, so SmtpTests runs apart from these.
    /// </summary>
    [Collection("Smtp")]
    public class OptionsJobsTests
    {
        private static readonly Assembly Program = typeof(ApplicationLog).Assembly;
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly object s_alarmManagerLock = new object();

        private static Type ProgramType(string name)
        {
            return Program.GetType(name, true);
        }

        private static object Invoke(Type type, object target, string method, params object[] args)
        {
            MethodInfo info = type.GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length
                && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw new Exception(e.InnerException.ToString(), e.InnerException);
            }
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        private static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>MainForm's status bar as AlarmManager uses it: on this thread, panels ignored.</summary>
        private sealed class StatusbarHost : RealProxy
        {
            public StatusbarHost(Type type) : base(type) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = call.MethodName == "get_InvokeRequired" ? (object)false : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>MainForm initializes the alarm manager once at start; so do the tests.</summary>
        private static void InitializeAlarmManager()
        {
            lock (s_alarmManagerLock)
            {
                if (AlarmManager.EmailAlarmSettings == null)
                {
                    // MainForm has loaded the networks before it initializes the alarm manager.
                    if (SiteManager.Networks == null)
                    {
                        SiteManager.Initialize();
                    }
                    object host = new StatusbarHost(ProgramType("ValreVex.AutoPilot.IStatusbarHost")).GetTransparentProxy();
                    Invoke(AlarmManager.Instance.GetType(), AlarmManager.Instance, "Initialize", host);
                }
            }
        }

        private static class AlarmManager
        {
            public static object Instance
            {
                get { return ProgramType("ValreVex.AutoPilot.AlarmManager").GetProperty("Instance", All).GetValue(null, null); }
            }

            public static Settings EmailAlarmSettings
            {
                get { return (Settings)Instance.GetType().GetProperty("EmailAlarmSettings").GetValue(Instance, null); }
            }
        }

        private static ApplicationSettingsBase ProgramSettings
        {
            get { return (ApplicationSettingsBase)ProgramType("ValreVex.AutoPilot.Properties.Settings").GetProperty("Default").GetValue(null, null); }
        }

        /// <summary>Runs the body, then puts every program setting back as it was and saves it.</summary>
        private static void KeepingSettings(Action body)
        {
            ApplicationSettingsBase settings = ProgramSettings;
            var saved = settings.Properties.Cast<SettingsProperty>().ToDictionary(p => p.Name, p => settings[p.Name]);
            try
            {
                body();
            }
            finally
            {
                foreach (KeyValuePair<string, object> value in saved)
                {
                    settings[value.Key] = value.Value;
                }
                settings.Save();
            }
        }

        /// <summary>Tools > Options as MainForm opens it: shown, edited, then OK.</summary>
        private static void RunOptions(Action<Form> edit)
        {
            InitializeAlarmManager();
            using (var options = (Form)Activator.CreateInstance(ProgramType("ValreVex.AutoPilot.Dialogs.Options")))
            {
                options.Show();
                Application.DoEvents();
                edit(options);
                Invoke(options.GetType(), options, "btnOK_Click", options, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, options.DialogResult);
                options.Close();
            }
        }

        /// <summary>Clicks a tab of the dialog, as the user does before editing its values.</summary>
        private static void Tab(Form options, string page)
        {
            Field<TabControl>(options, "tabOptions").SelectedTab = Field<TabPage>(options, page);
            Application.DoEvents();
        }

        private static bool CheckPassword(string guess)
        {
            return (bool)Invoke(ProgramType("ValreVex.AutoPilot.ConfigSecurity"), null, "CheckPassword", guess);
        }

        private static bool PasswordEnabled
        {
            get { return (bool)ProgramType("ValreVex.AutoPilot.ConfigSecurity").GetProperty("PasswordEnabled", All).GetValue(null, null); }
        }

        /// <summary>Keeps a user file as it was around the body.</summary>
        private static void KeepingFile(string path, Action body)
        {
            byte[] old = File.Exists(path) ? File.ReadAllBytes(path) : null;
            try
            {
                body();
            }
            finally
            {
                if (old != null) File.WriteAllBytes(path, old);
                else if (File.Exists(path)) File.Delete(path);
            }
        }

        /// <summary>
        /// The Virtual Channels pane's tools follow the AutoPilot licence: with no licence
        /// New, Edit, Rename and Logging stay off and only Delete is offered; a locked
        /// configuration turns Delete off too.
        /// </summary>
        [Fact]
        public void VirtualChannelToolsStayGatedWithoutALicence()
        {
            object licences = ProgramType("ValreVex.AutoPilot.AutoPilotLicenseManager").GetProperty("Instance").GetValue(null, null);
            foreach (string type in new[] { "Jet", "Demo", "SiteLicense" })
            {
                Assert.False((bool)Invoke(licences.GetType(), licences, "ValidLicenseExists", Enum.Parse(ProgramType("ValreVex.AutoPilot.AutoPilotLicenseType"), type)));
            }

            // Only the form's lock state is read by the handler; the form itself is not started.
            Type mainFormType = ProgramType("ValreVex.AutoPilot.MainForm");
            object mainForm = FormatterServices.GetUninitializedObject(mainFormType);
            // Never constructed, so never disposed either.
            GC.SuppressFinalize(mainForm);
            var toolbar = new UltraToolbarsManager();
            foreach (string key in new[] { "New", "Edit", "Delete", "Rename", "Logging" })
            {
                toolbar.Tools.Add(new ButtonTool(key));
            }
            using (var list = (UserControl)Activator.CreateInstance(ProgramType("ValreVex.AutoPilot.Controls.VirtualChannelList"), true))
            {
                object handler = Activator.CreateInstance(ProgramType("ValreVex.AutoPilot.ToolbarHandlers.VirtualChannelToolbarHandler"), mainForm, toolbar, list);
                Invoke(handler.GetType(), handler, "Toggle");
                Assert.False(toolbar.Tools["New"].SharedProps.Enabled);
                Assert.False(toolbar.Tools["Edit"].SharedProps.Enabled);
                Assert.False(toolbar.Tools["Rename"].SharedProps.Enabled);
                Assert.False(toolbar.Tools["Logging"].SharedProps.Enabled);
                Assert.True(toolbar.Tools["Delete"].SharedProps.Enabled);

                mainFormType.GetProperty("ConfigurationLocked").SetValue(mainForm, true, null);
                Invoke(handler.GetType(), handler, "Toggle");
                Assert.False(toolbar.Tools["Delete"].SharedProps.Enabled);

                // The main menu's File > New > Virtual Channel is gated the same.
                toolbar.Tools.Add(new ButtonTool("NewVirtualChannel"));
                object menu = Activator.CreateInstance(ProgramType("ValreVex.AutoPilot.ToolbarHandlers.MainToolbarHandler"), All, null, new object[] { mainForm, toolbar }, null);
                Invoke(menu.GetType(), menu, "Toggle");
                Assert.False(toolbar.Tools["NewVirtualChannel"].SharedProps.Enabled);
            }
        }

        /// <summary>
        /// With the SMTP server of Options > Email, a unit's new alarm (one the stand-in ARC
        /// Solo unit reports after connecting) is e-mailed to the global recipients and to the
        /// selective list whose channel definition names that unit.
        /// </summary>
        [Fact]
        public void NewAlarmIsEmailedToGlobalAndSelectiveRecipients()
        {
            InitializeAlarmManager();
            Settings email = AlarmManager.EmailAlarmSettings;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<string> received = Task.Run(() => SmtpTests.ReceiveOneMessage(listener));
            var standIn = new ArcSoloStandIn();
            KeepingSettings(() =>
            {
                try
                {
                    ApplicationSettingsBase settings = ProgramSettings;
                    settings["SmtpServer"] = "127.0.0.1";
                    settings["SmtpPort"] = (decimal)port;
                    settings["SmtpFromAddress"] = "autopilot@example.com";
                    settings["SmtpUseSecurity"] = false;
                    settings["ShowNewAlarmMessage"] = false;
                    settings["AlarmSoundEnabled"] = false;
                    Invoke(ProgramType("ValreVex.AutoPilot.SettingsManager"), null, "LoadSmtpSettings");

                    ArcSoloSite site = standIn.Connect(ArcSoloNetworkFile.Load(standIn.Port, 0, "AS1000035", 4095));
                    IUnit unit = site.Units[0];

                    email.Enabled = true;
                    email.CriticalOnly = false;
                    email.SetGlobalList("ops@example.com");
                    var selective = new AddressList { Name = "Tower crew" };
                    selective.SetEmailAddresses("tower@example.com");
                    selective.ChannelDefinitions.Add(new ChannelDefinition { NetworkName = site.NetworkName, UnitID = unit.UnitId, AnyChannel = true, EmailAlarmType = EmailAlarmType.Meter });
                    email.CopyAddressLists(new List<AddressList> { selective });

                    // AlarmManager takes the new alarms of every unit of SiteManager's networks
                    // (other tests replace those, so the unit's is handed on here).
                    unit.AlarmList.NewAlarm += (sender, e) => Invoke(AlarmManager.Instance.GetType(), AlarmManager.Instance, "NewAlarm", e.Alarm);

                    Assert.True(received.Wait(TimeSpan.FromSeconds(20)));
                    Assert.Contains("RCPT TO:<ops@example.com>", received.Result);
                    Assert.Contains("RCPT TO:<tower@example.com>", received.Result);
                    Assert.Contains("Subject: Alarm: ", received.Result);
                    Assert.Contains(ArcSoloStandIn.Location, received.Result);
                }
                finally
                {
                    listener.Stop();
                    standIn.Dispose();
                    email.Enabled = false;
                    email.SetGlobalList("");
                    email.CopyAddressLists(new List<AddressList>());
                }
            });
        }

        /// <summary>
        /// Values edited on the Options tabs reach the settings and, on OK, the parts that
        /// read them: the logger (hidden channels), the Jet engine, the SMTP manager and the text log.
        /// </summary>
        [Fact]
        public void OptionsSaveEachTabToTheSettingsAndThePartsThatReadThem()
        {
            KeepingSettings(() =>
            {
                ApplicationSettingsBase settings = ProgramSettings;
                bool hidden = Logger.Instance.LogHiddenChannels;
                try
                {
                    RunOptions(options =>
                    {
                        // The Alarm Notification tab shows its lowest controls.
                        Tab(options, "tpgAlarmNotification");
                        Control page = Field<TabPage>(options, "tpgAlarmNotification");
                        foreach (Control control in new[] { Field<Control>(options, "lnkSelectiveAlarmEmail"), Field<Control>(options, "chkShowDesktopAlert") })
                        {
                            Assert.True(page.RectangleToClient(control.RectangleToScreen(control.ClientRectangle)).Bottom <= page.ClientSize.Height, control.Name);
                        }
                        // The Resources tab shows the startup view's box and "..." button.
                        Tab(options, "tpgNavigator");
                        page = Field<TabPage>(options, "tpgNavigator");
                        foreach (Control control in new[] { Field<Control>(options, "txtStartupView"), Field<Control>(options, "btnBrowseStartupView") })
                        {
                            Assert.True(control.Bottom <= control.Parent.ClientSize.Height && page.RectangleToClient(control.RectangleToScreen(control.ClientRectangle)).Bottom <= page.ClientSize.Height, control.Name);
                        }
                        Tab(options, "tpgLogging");
                        Field<CheckBox>(options, "chkLogHiddenChannels").Checked = true;
                        Tab(options, "tpgJet");
                        Field<NumericUpDown>(options, "nudJetStartupDelay").Value = 17;
                        Tab(options, "tpgEmail");
                        Field<TextBox>(options, "txtSmtpServer").Text = "127.0.0.1";
                        Field<NumericUpDown>(options, "numSmtpPort").Value = 2525;
                        Field<TextBox>(options, "txtFromAddress").Text = "autopilot@example.com";
                        Tab(options, "tpgTextFileLogging");
                        Field<RadioButton>(options, "optTsv").Checked = true;
                    });
                    Assert.True((bool)settings["LogHiddenChannels"]);
                    Assert.True(Logger.Instance.LogHiddenChannels);
                    Assert.Equal(17m, (decimal)settings["JetStartupDelay"]);
                    Assert.Equal(17, JetEngine.Instance.StartupDelay);
                    Assert.Equal(2525m, (decimal)settings["SmtpPort"]);
                    Assert.True(SmtpManager.IsReady());
                    Assert.Equal(ValueSeparator.Tab, TextDatabase.Separator);
                }
                finally
                {
                    Logger.Instance.LogHiddenChannels = hidden;
                }
            });
            Invoke(ProgramType("ValreVex.AutoPilot.SettingsManager"), null, "LoadJetSettings");
        }

        /// <summary>
        /// A password set on the Security tab locks the configuration; reopening the tab
        /// keeps it (the placeholder is never saved as a password); clearing the box removes it.
        /// </summary>
        [Fact]
        public void SecurityTabSetsKeepsAndClearsTheConfigurationPassword()
        {
            string file = APPaths.UserFiles[AutoPilotUserFile.ConfigurePasswordFile];
            KeepingFile(file, () => KeepingSettings(() =>
            {
                RunOptions(options =>
                {
                    Field<CheckBox>(options, "chkConfigPassword").Checked = true;
                    Field<TextBox>(options, "txtPassword").Text = "tower key";
                    Field<TextBox>(options, "txtConfirmPassword").Text = "tower key";
                });
                Assert.True(PasswordEnabled);
                Assert.True(CheckPassword("tower key"));
                Assert.False(CheckPassword("Tower key"));

                RunOptions(options =>
                {
                    Assert.True(Field<CheckBox>(options, "chkConfigPassword").Checked);
                    Assert.NotEqual("tower key", Field<TextBox>(options, "txtPassword").Text);
                });
                Assert.True(CheckPassword("tower key"));
                Assert.False(CheckPassword("[NOPASS]"));

                RunOptions(options => Field<CheckBox>(options, "chkConfigPassword").Checked = false);
                Assert.False(PasswordEnabled);
                Assert.False(CheckPassword("tower key"));
            }));
        }

        /// <summary>The main window's panes as MainForm's constructor lays them out: the designed layout, then the saved one.</summary>
        private static UltraDockManager MainWindowDock(out Form form)
        {
            Type mainForm = ProgramType("ValreVex.AutoPilot.MainForm");
            form = (Form)FormatterServices.GetUninitializedObject(mainForm);
            typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
            Invoke(mainForm, form, "InitializeComponent");
            var dock = Field<UltraDockManager>(form, "udmDock");
            dock.SaveSettings = true;
            dock.LoadComponentSettings();
            form.Show();
            // A location an earlier run saved may put the right-hand tabs off the screen.
            form.Location = Point.Empty;
            Application.DoEvents();
            return dock;
        }

        /// <summary>
        /// The window layout the user changed (a pane closed, one unpinned, the alarms
        /// taller) is saved as the main window saves it on exit and comes back in the next one, and
        /// Reset Windows then gives the designed layout. The alarm grid's layout, saved as MainForm
        /// saves it on close, comes back into a new grid on start; a layout saved for the other
        /// grid is ignored.
        /// </summary>
        [Fact]
        public void SavedLayoutsAreRestoredOnStart()
        {
            NavigatorJobsTests.OnSta(() =>
            {
                Form form;
                UltraDockManager dock = MainWindowDock(out form);
                try
                {
                    // Reset Windows from the designed layout keeps the left area's width.
                    int width = dock.ControlPanes["Resources"].DockAreaPane.Size.Width;
                    Invoke(form.GetType(), form, "ResetWindows");
                    Assert.Equal(width, dock.ControlPanes["Resources"].DockAreaPane.Size.Width);
                    dock.ControlPanes["Events"].Close();
                    dock.ControlPanes["Navigator"].Pinned = false;
                    dock.ControlPanes["Alarms"].DockAreaPane.Size = new Size(900, 250);
                    form.Dispose();

                    dock = MainWindowDock(out form);
                    Assert.True(dock.ControlPanes["Events"].Closed);
                    Assert.False(dock.ControlPanes["Navigator"].Pinned);
                    Assert.Equal(DockedLocation.DockedBottom, dock.ControlPanes["Alarms"].DockAreaPane.DockedLocation);
                    Assert.Equal(250, dock.ControlPanes["Alarms"].DockAreaPane.Size.Height);
                    Assert.Equal(DockedLocation.DockedLeft, dock.ControlPanes["Resources"].DockAreaPane.DockedLocation);

                    Invoke(form.GetType(), form, "ResetWindows");
                    Assert.Same(dock.ControlPanes["Alarms"].Parent, dock.ControlPanes["Events"].Parent);
                    Assert.Equal(ChildPaneStyle.TabGroup, dock.ControlPanes["Alarms"].Parent.ChildPaneStyle);
                    Assert.Same(dock.ControlPanes["Resources"].Parent, dock.ControlPanes["Navigator"].Parent);
                    Assert.Equal(DockedLocation.DockedLeft, dock.ControlPanes["Navigator"].DockAreaPane.DockedLocation);
                    foreach (string key in new[] { "Macros", "Jet", "VirtualChannels" })
                    {
                        Assert.Same(dock.ControlPanes["Macros"].Parent, dock.ControlPanes[key].Parent);
                        Assert.False(dock.ControlPanes[key].Pinned);
                        Assert.Equal(DockedLocation.DockedRight, dock.ControlPanes[key].DockAreaPane.DockedLocation);
                    }

                    // An unpinned pane slides back in while the mouse is elsewhere, and
                    // flies out and stays out while the mouse rests on its tab.
                    Cursor.Position = form.PointToScreen(new Point(300, 300));
                    Assert.True(WaitFor(() => dock.FlyoutPane == null));
                    DockableControlPane channels = dock.ControlPanes["VirtualChannels"];
                    Control tabs = form.Controls.OfType<UnpinnedTabArea>().Single(a => a.Dock == DockStyle.Right);
                    Rectangle tab = ((Infragistics.Win.IUltraControlElement)tabs).MainUIElement.GetDescendant(
                        typeof(Infragistics.Win.UltraWinTabs.TabItemUIElement), channels).Rect;
                    Cursor.Position = tabs.PointToScreen(new Point(tab.X + tab.Width / 2, tab.Y + tab.Height / 2));
                    Assert.True(WaitFor(() => channels.IsFlyoutPaneDisplayed));
                    DateTime later = DateTime.Now.AddSeconds(2.5);
                    WaitFor(() => DateTime.Now > later);
                    Assert.True(channels.IsFlyoutPaneDisplayed);
                    form.Dispose();
                }
                finally
                {
                    dock.ResetComponentSettings();
                }
            });

            Type gridLayout = ProgramType("ValreVex.AutoPilot.GridLayout");
            Type alarmGrid = ProgramType("ValreVex.AutoPilot.AlarmGrid");
            int alarms = (int)gridLayout.GetNestedType("Types").GetField("Alarms").GetValue(null);
            int events = (int)gridLayout.GetNestedType("Types").GetField("Events").GetValue(null);
            PropertyInfo showNetwork = alarmGrid.GetProperty("ShowNetworkColumn");
            using (var form = new Form())
            {
                var first = (Control)Activator.CreateInstance(alarmGrid, true);
                var second = (Control)Activator.CreateInstance(alarmGrid, true);
                var third = (Control)Activator.CreateInstance(alarmGrid, true);
                form.Controls.AddRange(new[] { first, second, third });
                form.Show();

                showNetwork.SetValue(first, false, null);
                var saved = (string)Invoke(gridLayout, null, "Save", first, alarms);

                Invoke(gridLayout, null, "Load", second, alarms, saved);
                Assert.False((bool)showNetwork.GetValue(second, null));

                Invoke(gridLayout, null, "Load", third, events, saved);
                Assert.True((bool)showNetwork.GetValue(third, null));
            }
        }

        /// <summary>
        /// Customize (and Options) is refused while the configuration is locked, and opens
        /// the toolbar list once it is unlocked.
        /// </summary>
        [Fact]
        public void CustomizeIsRefusedWhileTheConfigurationIsLocked()
        {
            NavigatorJobsTests.OnSta(() =>
            {
                Type mainForm = ProgramType("ValreVex.AutoPilot.MainForm");
                var form = (Form)FormatterServices.GetUninitializedObject(mainForm);
                typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
                var toolbars = new UltraToolbarsManager();
                toolbars.Toolbars.Add("View");
                // As MainForm's designer code joins utbMain to the form.
                toolbars.BeforeDisplayCustomizeDialog += (BeforeDisplayCustomizeDialogEventHandler)Delegate.CreateDelegate(typeof(BeforeDisplayCustomizeDialogEventHandler), form, "utbMain_BeforeDisplayCustomizeDialog");
                object handler = Activator.CreateInstance(ProgramType("ValreVex.AutoPilot.ToolbarHandlers.MainToolbarHandler"), All, null, new object[] { form, toolbars }, null);
                PropertyInfo locked = mainForm.GetProperty("ConfigurationLocked");

                locked.SetValue(form, true, null);
                List<string> shown = NavigatorJobsTests.Answering(f => f.Close(), () => Invoke(handler.GetType(), handler, "Customize", null, null));
                Assert.Contains("Please unlock AutoPilot configuration", Assert.Single(shown));
                // So is Tools > Options, whose Security tab could drop the password.
                shown = NavigatorJobsTests.Answering(f => f.Close(), () => Invoke(handler.GetType(), handler, "Options", null, null));
                Assert.Contains("The configuration is locked.", Assert.Single(shown));

                locked.SetValue(form, false, null);
                shown = NavigatorJobsTests.Answering(f => f.Close(), () => Invoke(handler.GetType(), handler, "Customize", null, null));
                Assert.StartsWith("Customize", Assert.Single(shown));
            });
        }

        /// <summary>
        /// A licence file whose key is not valid grants nothing, and a key typed in Help >
        /// Licensing that is not valid for the company is refused; a licence of another company is
        /// not added.
        /// </summary>
        [Fact]
        public void LicenceThatIsNotValidGrantsNothing()
        {
            Type managerType = ProgramType("ValreVex.AutoPilot.AutoPilotLicenseManager");
            Type licenceType = ProgramType("ValreVex.AutoPilot.AutoPilotLicense");
            Type kind = ProgramType("ValreVex.AutoPilot.AutoPilotLicenseType");
            string file = APPaths.UserFiles[AutoPilotUserFile.LicenseInformation];
            KeepingFile(file, () =>
            {
                File.WriteAllText(file, "<AutoPilotLicensing><CompanyName>Valley Radio</CompanyName><Keys><Key>4K2A-9C7E-1B3F-8H5J</Key></Keys></AutoPilotLicensing>");
                object manager = Activator.CreateInstance(managerType, true);

                Assert.Equal(0, ((System.Collections.ICollection)Invoke(managerType, manager, "GetLicenses")).Count);
                foreach (object type in Enum.GetValues(kind))
                {
                    Assert.False((bool)Invoke(managerType, manager, "ValidLicenseExists", type));
                }

                object typed = Invoke(licenceType, null, "CreateLicense", "4K2A-9C7E-1B3F-8H5J", "Valley Radio");
                Assert.Equal("Invalid", licenceType.GetProperty("LicenseType").GetValue(typed, null).ToString());

                object other = Invoke(licenceType, null, "CreateLicense", "4K2A-9C7E-1B3F-8H5J", "Hill Radio");
                Exception refused = Assert.ThrowsAny<Exception>(() => Invoke(managerType, manager, "Add", other));
                Assert.Contains("company", refused.Message);
                Assert.Equal(0, ((System.Collections.ICollection)Invoke(managerType, manager, "GetLicenses")).Count);
            });
        }
    }
}
