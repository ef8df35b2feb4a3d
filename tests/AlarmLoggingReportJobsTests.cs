using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Reports;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>
    /// Alarms, logging and reports driven the way the main program's commands drive
    /// them. The log viewer is tested in ViewsTests.LogViewerShowsTheUnitsLoggedEventsAndStatusChangesOfItsDays.
    /// Printing, and the e-mailed PDF, need a printer: ReportPrintJobsTests.
    /// </summary>
    // These jobs share the program's singletons (site manager, logger and its primary database,
    // SMTP queue) with other tests, so they run on their own, after the parallel ones.
    [CollectionDefinition("Alarm, logging and report jobs", DisableParallelization = true)]
    public class AlarmLoggingReportJobsCollection { }

    [Collection("Alarm, logging and report jobs")]
    public class AlarmLoggingReportJobsTests
    {
        private static readonly Assembly Program = typeof(ApplicationLog).Assembly;

        private static object Create(string type, params object[] args)
        {
            return Activator.CreateInstance(Program.GetType(type, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        private static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length
                    && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            return info.Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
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

        private static void RunOnStaThread(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                // The UI thread's context, as Application.Run gives the program's window thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception(failure.ToString(), failure);
        }

        /// <summary>A network device (site and unit) as SnmpNetwork.LoadUnit makes it.</summary>
        private static SnmpUnit AddDevice(SnmpNetwork network, int id)
        {
            var site = new SnmpSite();
            var unit = new SnmpUnit(site) { UnitId = id, UnitName = "Device " + id, PingRate = 0 };
            site.Units.Add(unit);
            network.Sites.Add(site);
            return unit;
        }

        private static string[] Messages(UltraGrid grid, bool visibleOnly)
        {
            return grid.Rows.Cast<UltraGridRow>().Where(r => !visibleOnly || !r.Hidden).Select(r => (string)r.Cells["Message"].Value).ToArray();
        }

        /// <summary>
        /// The Alarms pane (MainForm binds it to every network) shows the new alarm that a
        /// connected ARC Solo unit reports, under the unit's name, and the Events pane its event;
        /// Clear All clears the alarm on the unit and, with Show Cleared off, the cleared row is hidden.
        /// The unit's events keep its time, and a reconnect adds none of them again.
        /// </summary>
        [Fact]
        public void AlarmsPaneShowsANewAlarmAndClearAllClearsIt()
        {
            using (var standIn = new ArcSoloStandIn())
            {
                ArcSoloSite site = standIn.Connect(standIn.Made("Alarms " + Guid.NewGuid().ToString("N").Substring(0, 8)));
                var networks = new NetworkCollection();
                networks.Add(site.MyNetwork);
                RunOnStaThread(() =>
                {
                    using (var form = new Form())
                    {
                        var grid = (Control)Create("ValreVex.AutoPilot.AlarmGrid");
                        var events = (Control)Create("ValreVex.AutoPilot.EventGrid");
                        form.Controls.Add(grid);
                        form.Controls.Add(events);
                        Call(grid, "SetAlarmSource", networks);
                        Call(events, "BindNetwork");
                        form.Show();
                        UltraGrid rows = Field<UltraGrid>(grid, "grdAlarms");

                        Assert.True(WaitFor(() => Messages(rows, true).Length == 1));
                        Assert.Equal("Meter 1 high critical", Messages(rows, true)[0]);
                        Assert.True((bool)rows.Rows[0].Cells["IsNew"].Value);
                        Assert.Equal(ArcSoloStandIn.Location, rows.Rows[0].Cells["Site"].Value);
                        Assert.True(WaitFor(() => Messages(Field<UltraGrid>(events, "grdEvents"), true).Contains("Meter 1 high critical alarm")));

                        grid.GetType().GetProperty("ShowClearedAlarms").SetValue(grid, false, null);
                        Call(grid, "ClearAll");
                        Assert.True(WaitFor(() => rows.Rows.Count == 1 && (bool)rows.Rows[0].Cells["Cleared"].Value));
                        Assert.Empty(Messages(rows, true));
                        var unit = (ArcSoloUnit)site.Units[0];
                        Assert.Equal(unit.AlarmList[0].AlarmUtcTime, unit.EventList.Last().EventTimeUtc);
                        int count = unit.EventList.Count;
                        site.Disconnect();
                        // As a user does: connect again once the disconnect has let go of the connection.
                        Assert.True(WaitFor(() => site.Connection == null));
                        site.Connect(site.PrimaryConnection);
                        Assert.True(WaitFor(() => site.SiteConnectionState == SiteConnectionState.Connected));
                        DateTime polled = DateTime.Now.AddSeconds(2);
                        WaitFor(() => DateTime.Now > polled);
                        Assert.Equal(count, unit.EventList.Count);
                    }
                });
            }
        }

        /// <summary>
        /// View Network Alarms opens the alarm list of that network with the alarms its
        /// units already hold, and not those of other networks.
        /// </summary>
        [Fact]
        public void NetworkAlarmListShowsTheAlarmsTheNetworkAlreadyHolds()
        {
            RunOnStaThread(() =>
            {
                var network = new SnmpNetwork();
                SnmpUnit unit = AddDevice(network, 2);
                unit.HandleTrap("1.3.6.1.4.1.99.2");
                var other = new SnmpNetwork();
                AddDevice(other, 3).HandleTrap("1.3.6.1.4.1.99.3");

                using (var dialog = (Form)Create("ValreVex.AutoPilot.Dialogs.AlarmListDialog", (INetwork)network))
                {
                    dialog.Show();
                    var grid = dialog.Controls.Cast<Control>().Single(c => c.GetType().Name == "AlarmGrid");
                    UltraGrid rows = Field<UltraGrid>(grid, "grdAlarms");
                    Assert.True(WaitFor(() => rows.Rows.Count == 1));
                    Assert.Equal(unit.AlarmList[0].Message, Messages(rows, true).Single());
                }
            });
        }
            /// <summary>
        /// Tools > Alarm Relationships opens the saved relationships; a subordinate alarm
        /// added under a root shows under it, takes its network, site, alarm type and channel from
        /// the lists, and is saved with its windows in milliseconds; the file reads back.
        /// </summary>
        [Fact]
        public void AlarmRelationshipEditorSavesANewSubordinateUnderItsRoot()
        {
            // MainForm has loaded the networks before the editor lists them.
            if (SiteManager.Networks == null) SiteManager.Initialize();
            string file = APPaths.UserFiles[AutoPilotUserFile.SubordinateAlarms];
            string saved = File.Exists(file) ? File.ReadAllText(file) : null;
            var network = new ValreVex.RemoteControls.ArcPlus.ArcPlusNetwork("Relations " + Guid.NewGuid().ToString("N").Substring(0, 8));
            var site = new ValreVex.RemoteControls.ArcPlus.ArcSite();
            var unit = new ValreVex.RemoteControls.ArcPlus.ArcPlusUnit(site);
            site.Units.Add(unit);
            unit.CreateDefaultUnit("Tank", 6, "");
            network.Sites.Add(site);
            SiteManager.Networks.Add(network);
            try
            {
                var definitions = new SubordinateAlarmCollection();
                var root = new SubordinateAlarm { Network = "Plant", Alias = 3, AlarmClass = 32, AlarmSourceIndex = 4 };
                root.SubordinateAlarms.Add(new SubordinateAlarm { Network = "Plant", Alias = 5, AlarmClass = 16, AlarmSourceIndex = 1, PreAlarmWindow = 10000, PostAlarmWindow = 20000 });
                definitions.Add(root);
                definitions.SaveToFile(file);

                RunOnStaThread(() =>
                {
                    using (var editor = (Form)Create("ValreVex.AutoPilot.Dialogs.AlarmRelationshipEditor"))
                    {
                        editor.Show();
                        var data = Field<Infragistics.Win.UltraWinDataSource.UltraDataSource>(editor, "dsAlarms");
                        UltraGrid grid = Field<UltraGrid>(editor, "grdAlarms");
                        Assert.Equal(1, data.Rows.Count);
                        Assert.Equal(1, data.Rows[0].GetChildRows(0).Count);
                        Assert.Equal(10, data.Rows[0].GetChildRows(0)[0]["PreAlarmWindow"]);

                        grid.Rows[0].Activate();
                        Call(editor, "AddSubordinateAlarm");
                        // The grid shows the root with both subordinates; a click on the new one makes it the active row.
                        var view = grid.Controls.OfType<DataGridView>().Single();
                        Assert.True(WaitFor(() => view.Rows.Count == 3));
                        view.CurrentCell = view.Rows[2].Cells[1];
                        Assert.Same(data.Rows[0].GetChildRows(0)[1], grid.ActiveRow.ListObject);
                        Pick(view, 1, network.NetworkName);
                        Pick(view, 2, "Tank");
                        Pick(view, 3, "Meter High Critical");
                        Pick(view, 4, "2"); // a channel without a label shows its number
                        view.Rows[2].Cells[5].Value = "5";
                        view.Rows[2].Cells[6].Value = "7";
                        Assert.True((bool)Call(editor, "Save"));
                    }
                });

                SubordinateAlarmCollection reread = SubordinateAlarmCollection.CreateSubordinateAlarms(file);
                ISubordinateAlarm rereadRoot = Assert.Single(reread);
                Assert.Equal(new[] { 5, 6 }, rereadRoot.SubordinateAlarms.Select(a => a.Alias).ToArray());
                var second = (SubordinateAlarm)rereadRoot.SubordinateAlarms.Last();
                Assert.Equal(new object[] { network.NetworkName, 16u, 2, 5000, 7000 }, new object[] { second.Network, second.AlarmClass, (int)second.AlarmSourceIndex, second.PreAlarmWindow, second.PostAlarmWindow });
            }
            finally
            {
                SiteManager.Networks.Remove(network.NetworkName);
                if (saved == null) File.Delete(file); else File.WriteAllText(file, saved);
            }
        }

        /// <summary>Picks an item of the list that a click on a cell of the grid's last row drops down.</summary>
        private static void Pick(DataGridView view, int column, string item)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(DataGridView).GetMethod("OnCellClick", flags).Invoke(view, new object[] { new DataGridViewCellEventArgs(column, view.Rows.Count - 1) });
            ComboBox list = view.Controls.OfType<ComboBox>().Last();
            list.SelectedIndex = list.Items.IndexOf(item);
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", flags).Invoke(list, new object[] { EventArgs.Empty });
        }
            private static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A network device whose unit is due to be logged, in its own network.</summary>
        private static SnmpUnit LoggableDevice(string networkName, int id, out SnmpNetwork network)
        {
            network = new SnmpNetwork { NetworkName = networkName };
            SnmpUnit unit = AddDevice(network, id);
            unit.MySite.NetworkName = networkName;
            unit.LoggingEnabled = true;
            unit.LoggingInterval = 60;
            unit.NextLog = DateTime.Now.AddMinutes(-1);
            return unit;
        }

        private static DateTime WaitForTelemetry(LoggingDatabaseBase database, IUnit unit, Action whileWaiting)
        {
            DateTime latest = DateTime.MinValue;
            for (int i = 0; i < 150 && latest == DateTime.MinValue; i++)
            {
                whileWaiting?.Invoke();
                Thread.Sleep(100);
                latest = database.FindMostRecentEntryDate("Telemetry", unit);
            }
            return latest;
        }

        /// <summary>
        /// With logging enabled (Tools > Enable Logging) the logger that MainForm starts
        /// connects a unit when it is due (here one just made as the ARC Solo wizard makes it, on
        /// the stand-in unit), logs it into the SQLite log database and the text log, and
        /// schedules its next log.
        /// </summary>
        [Fact]
        public void AutomaticLoggingLogsADueUnitIntoTheDatabaseAndTheTextLog()
        {
            if (SiteManager.Networks == null) SiteManager.Initialize();
            string folder = TempFolder();
            string name = "AutoLog " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var standIn = new ArcSoloStandIn();
            ArcSoloSite site = standIn.Made(name);
            var unit = (ArcSoloUnit)site.Units[0];
            unit.LoggingEnabled = true;
            unit.LoggingInterval = 60;
            unit.NextLog = DateTime.Now.AddMinutes(-1);
            var database = new SqliteDatabase(Path.Combine(folder, "Log.db"));
            Logger logger = Logger.Instance;
            bool wasEnabled = logger.LoggingEnabled;
            bool wasRunning = logger.Running;
            // The text log is named by the unit's network, its name (the unit's location) and its id
            // (none: the wizard sets no serial number).
            string textLog = Path.Combine(APPaths.UserFolders[AutoPilotUserFolder.LogDatabase], name + " - " + ArcSoloStandIn.Location + " (0).txt");
            File.Delete(textLog);
            try
            {
                logger.Databases.Add(database);
                logger.ToggleTextLogging(true);
                logger.LoggingEnabled = true;
                logger.Start();
                DateTime latest = WaitForTelemetry(database, unit, () =>
                {
                    // Other tests start the site manager afresh; the network stays loaded as in the program.
                    if (SiteManager.Networks.FindNetwork(site) == null) SiteManager.Networks.Add(site.MyNetwork);
                });
                Assert.NotEqual(DateTime.MinValue, latest);
                Assert.IsType<double>(database.CreateDataSet("SELECT MeterValue FROM Telemetry").Tables[0].Rows[0][0]);
                Assert.True(unit.NextLog > DateTime.Now);
                Assert.Equal(2, File.ReadAllLines(textLog).Length);
            }
            finally
            {
                if (!wasRunning) logger.Stop();
                logger.LoggingEnabled = wasEnabled;
                logger.ToggleTextLogging(false);
                logger.Databases.Remove(database);
                standIn.Dispose();
                File.Delete(textLog);
                // The folder stays: the databases' timers keep using their files.
            }
        }
            /// <summary>
        /// Log Now (QuickLog) logs the selected unit at once (here one made as the ARC Solo
        /// wizard makes it, connected to the stand-in unit); Configure Logging's dialog writes the
        /// unit's schedule back on OK.
        /// </summary>
        [Fact]
        public void LogNowLogsTheUnitAndTheLoggingDialogSetsItsSchedule()
        {
            string folder = TempFolder();
            var standIn = new ArcSoloStandIn();
            ArcSoloSite site = standIn.Connect(standIn.Made("LogNow " + Guid.NewGuid().ToString("N").Substring(0, 8)));
            var unit = (ArcSoloUnit)site.Units[0];
            var database = new SqliteDatabase(Path.Combine(folder, "Log.db"));
            Logger.Instance.Databases.Add(database);
            try
            {
                Call(Create("ValreVex.AutoPilot.QuickLog"), "TakeQuickLog", unit);
                Assert.NotEqual(DateTime.MinValue, WaitForTelemetry(database, unit, null));

                RunOnStaThread(() =>
                {
                    using (var dialog = (Form)Create("ValreVex.AutoPilot.Dialogs.EditLoggingDialog", (ILoggable)unit))
                    {
                        Field<CheckBox>(dialog, "chkLoggingEnabled").Checked = true;
                        Field<NumericUpDown>(dialog, "nudInterval").Value = 15;
                        DateTime next = DateTime.Today.AddDays(1).AddHours(6);
                        dialog.Show();
                        Field<DateTimePicker>(dialog, "dtpNextLog").Value = next;
                        Assert.Equal(next.ToString("g"), Field<DateTimePicker>(dialog, "dtpNextLog").Text);
                        Call(dialog, "btnOK_Click", dialog, EventArgs.Empty);
                        Assert.Equal(next, unit.NextLog);
                    }
                });
                Assert.True(unit.LoggingEnabled);
                Assert.Equal(15, unit.LoggingInterval);
            }
            finally
            {
                standIn.Dispose();
                Logger.Instance.Databases.Remove(database);
                // The folder stays: the databases' timers keep using their files.
            }
        }

        private static void WriteStatus(SqliteDatabase database, IUnit unit, params DateTime[] times)
        {
            foreach (DateTime time in times)
            {
                database.Log(new LogItemCollection { new StatusLog { Unit = unit, Timestamp = time, ChannelNumber = 1, StatusValue = true, StatusMessage = "Open" } });
            }
            DateTime last = times.Max();
            for (int i = 0; i < 100 && database.FindMostRecentEntryDate("StatusChanges", unit) != last; i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Tools > Archive moves the logged data older than the chosen date from the live
        /// log database to the archive file, and keeps the newer data live.
        /// </summary>
        [Fact]
        public void ArchiveMovesTheOlderLogDataToTheArchiveFile()
        {
            string folder = TempFolder();
            string primary = Logger.Instance.PrimaryDatabase.FileName;
            SnmpUnit unit = LoggableDevice("Archive " + Guid.NewGuid().ToString("N").Substring(0, 8), 23, out SnmpNetwork network);
            DateTime old = new DateTime(2024, 1, 10, 12, 0, 0, DateTimeKind.Utc);
            DateTime recent = DateTime.UtcNow.AddHours(-1);
            recent = recent.AddTicks(-(recent.Ticks % TimeSpan.TicksPerSecond));
            try
            {
                string live = Path.Combine(folder, "Log.db");
                WriteStatus(new SqliteDatabase(live), unit, old, recent);
                Logger.Instance.ReassignPrimaryDatabase(live);
                string archive = Path.Combine(folder, "Archive 2024.db");

                RunOnStaThread(() =>
                {
                    using (var dialog = (Form)Create("ValreVex.AutoPilot.Dialogs.ArchiveDialog"))
                    {
                        dialog.Show();
                        Field<TextBox>(dialog, "txtFile").Text = archive;
                        Field<DateTimePicker>(dialog, "dtpOldest").Value = new DateTime(2025, 1, 1);
                        Call(dialog, "btnArchive_Click", dialog, EventArgs.Empty);
                        // Under Mono the worker's progress and completion reach only the first UI
                        // thread of the process, so the test waits for the moved data itself.
                        Assert.True(WaitFor(() => File.Exists(archive) && new SqliteDatabase(live).CreateDataSet("SELECT * FROM StatusChanges").Tables[0].Rows.Count == 1));
                    }
                });

                Assert.Equal(old.Ticks, new SqliteDatabase(archive).FindMostRecentEntryDate("StatusChanges", unit).Ticks);
                var liveDatabase = new SqliteDatabase(live);
                Assert.Equal(recent.Ticks, liveDatabase.FindMostRecentEntryDate("StatusChanges", unit).Ticks);
                Assert.Equal(1, liveDatabase.CreateDataSet("SELECT * FROM StatusChanges").Tables[0].Rows.Count);
            }
            finally
            {
                Logger.Instance.ReassignPrimaryDatabase(primary);
                // The folder stays: the databases' timers keep using their files.
            }
        }
            private static string SaveReport(string folder, string name)
        {
            IReport report = ReportFactory.CreateReport();
            report.Title = "Daily Levels";
            report.DateFilterMode = ReportDateFilter.RecentData;
            report.DateFilterUnits = ReportTimeUnits.Hours;
            report.DateFilterValue = 6;
            string path = Path.Combine(folder, name + ".report");
            report.Save(path);
            return path;
        }

        /// <summary>
        /// Edit Report opens the report's file in the wizard; Finish saves what the pages
        /// show back to that file.
        /// </summary>
        [Fact]
        public void ReportWizardSavesTheEditedReportToItsFile()
        {
            if (SiteManager.Networks == null) SiteManager.Initialize();
            string folder = TempFolder();
            try
            {
                string path = SaveReport(folder, "Levels");
                RunOnStaThread(() =>
                {
                    using (var wizard = (Form)Create("ValreVex.AutoPilot.Wizards.ReportWizard", path))
                    {
                        wizard.Show();
                        // No page's header covers the controls under it.
                        foreach (Control page in Field<ValreVex.Core.UI.Wizard.Wizard>(wizard, "wizReport").Pages)
                        {
                            int bottom = page.Controls.OfType<ValreVex.Core.UI.Wizard.Header>().Single().Bottom;
                            Assert.All(page.Controls.Cast<Control>().Where(c => !(c is ValreVex.Core.UI.Wizard.Header)), c => Assert.True(c.Top >= bottom, c.Text));
                        }
                        TextBox title = Field<TextBox>(wizard, "txtReportTitle");
                        Assert.Equal("Daily Levels", title.Text);
                        title.Text = "Tank Levels";
                        Field<RadioButton>(wizard, "optLandscape").Checked = true;
                        wizard.DialogResult = DialogResult.OK;
                        wizard.Close();
                    }
                    // New Report: Cancel in the save dialog keeps the wizard open with what was entered.
                    using (var wizard = (Form)Create("ValreVex.AutoPilot.Wizards.ReportWizard", new object[] { null }))
                    {
                        var pages = Field<ValreVex.Core.UI.Wizard.Wizard>(wizard, "wizReport");
                        bool open = false;
                        wizard.Shown += delegate
                        {
                            Field<TextBox>(wizard, "txtReportTitle").Text = "Tank Levels";
                            pages.Page = pages.Pages.Last();
                            pages.Next();
                            open = wizard.Visible && Field<TextBox>(wizard, "txtReportTitle").Text == "Tank Levels";
                            wizard.DialogResult = DialogResult.Cancel;
                        };
                        NavigatorJobsTests.Answering(form => { if (form != wizard) form.DialogResult = DialogResult.Cancel; }, () => wizard.ShowDialog());
                        Assert.True(open);
                    }
                });
                IReport saved = ReportFactory.CreateReport(path);
                Assert.Equal("Tank Levels", saved.Title);
                Assert.Equal(ReportOrientation.Landscape, saved.Orientation);
                Assert.Equal(ReportDateFilter.RecentData, saved.DateFilterMode);
                Assert.Equal(6, saved.DateFilterValue);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
