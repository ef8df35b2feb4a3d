using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI;
using ValreVex.AutoPilot.CustomViews.UI.Design;
using ValreVex.AutoPilot.DefaultViews;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.Reports;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.UI.Design;
using Infragistics.Win.UltraWinToolbars;
using ValreVex.RemoteControls.Snmp;
using Xunit;

namespace ValreVex.Tests
{
    public class ViewsTests
    {
        internal static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "views-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The networks the adaptors and reports look units up in, empty as before any are loaded.
            if (SiteManager.Networks == null)
                SiteManager.Initialize();
            return folder;
        }

        // The editor places a meter as the user does (dragged from its toolbox onto the surface,
        // then clicked), shows it on the surface, and saves the view (ContentObject into the view's
        // XML, written by the default storage); the viewer's open (CustomViewStorage.Load,
        // LoadComponents) gives back each control with its settings and the channel its adaptor names.
        [Fact]
        public void CustomViewSavedAndOpenedAgainKeepsItsControlsAndAdaptors()
        {
            string folder = TempFolder();
            try
            {
                string path = Path.Combine(folder, "Plant.cv");
                NavigatorJobsTests.OnSta(() =>
                {
                    // The view service UpdateCustomViewFormat hands its editors, which shows nothing.
                    var views = (IDefaultViewService)Activator.CreateInstance(Type.GetType("UpdateCustomViewFormat.DefaultViewService, UpdateCustomViewFormat", true), true);
                    using (var form = new EditorForm(new CustomViewReportPrinter(), views))
                    {
                        form.Show();
                        var editor = NavigatorJobsTests.Field<CustomViewEditor>(form, "ctrlEditor");
                        var designer = NavigatorJobsTests.Field<Panel>(editor, "pnlDesigner");
                        var toolbox = NavigatorJobsTests.Field<Toolbox>(form, "ctrlToolbox");
                        ToolboxItem item = toolbox.GetToolboxItems().Cast<ToolboxItem>().First(i => i.DisplayName == "Linear Meter");
                        Cursor.Position = designer.PointToScreen(new Point(20, 30));
                        NavigatorJobsTests.Call(designer, "OnDragDrop", new DragEventArgs(new DataObject(item), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                        var meter = Assert.Single(editor.Components.OfType<LinearMeter>());
                        editor.ProcessScreenClick(meter.PointToScreen(new Point(5, 5)));
                        Assert.Same(meter, editor.PrimarySelection);
                        var glass = NavigatorJobsTests.Field<GlassControl>(editor, "ctrlGlass");
                        // With a toolbox item selected, an area drawn on the glass gets that item's control, as large as the area.
                        toolbox.SetSelectedToolboxItem(toolbox.GetToolboxItems().Cast<ToolboxItem>().First(i => i.DisplayName == "Rectangle"));
                        glass.StartMouseTracking(glass.PointToScreen(new Point(300, 150)));
                        Cursor.Position = glass.PointToScreen(new Point(360, 190));
                        NavigatorJobsTests.Call(glass, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 360, 190, 0));
                        Assert.Equal(new Rectangle(300, 150, 60, 40), Assert.Single(editor.Components.OfType<StandardRectangle>()).Bounds);
                        // Undo of a delete brings the rectangle back alone, under its name and at its
                        // place; Redo deletes it again.
                        var rectangle = editor.Components.OfType<StandardRectangle>().Single();
                        var before = new object[] { rectangle.Name, rectangle.Bounds, editor.Components.Count };
                        editor.SetSelectedComponent(rectangle);
                        editor.EditDelete();
                        editor.UndoStack.Undo();
                        rectangle = Assert.Single(editor.Components.OfType<StandardRectangle>());
                        Assert.Equal(before, new object[] { rectangle.Name, rectangle.Bounds, editor.Components.Count });
                        editor.UndoStack.Redo();
                        Assert.Empty(editor.Components.OfType<StandardRectangle>());
                        editor.UndoStack.Undo();
                        // Under Mono the glass over the surface is a window of its own: it draws the surface's controls.
                        using (var seen = new Bitmap(glass.Width, glass.Height))
                        using (var drawn = new Bitmap(meter.Width, meter.Height))
                        {
                            glass.DrawToBitmap(seen, glass.ClientRectangle);
                            meter.DrawToBitmap(drawn, meter.ClientRectangle);
                            Assert.Equal(drawn.GetPixel(8, 8), seen.GetPixel(meter.Left + 8, meter.Top + 8));
                        }
                        meter.Location = new Point(10, 20);
                        meter.PointerStyle = MeterPointerStyle.Triangle;
                        meter.ChannelAdaptor = new MeterChannelAdaptor("Plant", 3, 5, true);
                        var led = new RoundLed { Location = new Point(200, 20), OnColor = Color.Lime };
                        led.ChannelAdaptor = new StatusChannelAdaptor("Plant", 3, 2, false);
                        var timer = new TimerChannel { Location = new Point(10, 120), Format = TimerFormat.HHH_MM };
                        timer.ChannelAdaptor = new TimerChannelAdaptor("Plant", 1, 7, false);
                        editor.Add(led);
                        editor.Add(timer);
                        // A press on one of three selected controls makes it primary in place: its box
                        // tracks the press. A move reported from another window moves nothing; a drag
                        // moves all three by the drag, lets the mouse go, and is one undo step.
                        editor.EditSelectAll();
                        SelectionBoxBase box = designer.Controls.OfType<SelectionBoxBase>().Single(b => b.Control == led);
                        Cursor.Position = led.PointToScreen(new Point(5, 5));
                        Point at = box.PointToClient(Cursor.Position);
                        NavigatorJobsTests.Call(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
                        Assert.Same(led, editor.PrimarySelection);
                        Assert.False(box.IsDisposed);
                        NavigatorJobsTests.Call(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, at.X + box.Left, at.Y + box.Top, 0));
                        Cursor.Position += new Size(40, 32);
                        NavigatorJobsTests.Call(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, at.X + 40, at.Y + 32, 0));
                        NavigatorJobsTests.Call(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X + 40, at.Y + 32, 0));
                        Assert.False(box.Capture);
                        Assert.Equal(new[] { new Point(50, 52), new Point(240, 52), new Point(50, 152) }, new[] { meter.Location, led.Location, timer.Location });
                        editor.UndoStack.Undo();
                        Assert.Equal(new[] { new Point(10, 20), new Point(200, 20), new Point(10, 120) }, new[] { meter.Location, led.Location, timer.Location });
                        CustomViewStorage.DefaultStorage.Write(editor.Save(), path);
                        // Delete, pre-processed as the message loop does, is Edit > Delete on the surface; typed in the Properties text box it is not.
                        editor.ProcessScreenClick(glass.PointToScreen(new Point(305, 155)));
                        foreach (Control typedIn in new Control[] { NavigatorJobsTests.Descendants(form.Controls.Find("ctrlPropertyControl", true)[0]).OfType<TextBox>().First(), glass })
                        {
                            var delete = Message.Create(typedIn.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero); // WM_KEYDOWN
                            typedIn.PreProcessControlMessage(ref delete);
                            Assert.Equal(typedIn != glass, editor.Components.OfType<StandardRectangle>().Any());
                        }
                    }
                });

                List<IComponent> loaded = CustomViewStorage.LoadComponents(CustomViewStorage.Load(path)).ToList();

                LinearMeter meter2 = Assert.Single(loaded.OfType<LinearMeter>());
                Assert.Equal(new Point(10, 20), meter2.Location);
                Assert.Equal(MeterPointerStyle.Triangle, meter2.PointerStyle);
                Assert.Equal(new object[] { "Plant", 3, 5, true }, new object[] { meter2.ChannelAdaptor.NetworkName, meter2.ChannelAdaptor.UnitNumber, meter2.ChannelAdaptor.ChannelNumber, meter2.ChannelAdaptor.AutoSetProperties });

                RoundLed led2 = Assert.Single(loaded.OfType<RoundLed>());
                Assert.Equal(Color.Lime.ToArgb(), led2.OnColor.ToArgb());
                Assert.Equal(new object[] { "Plant", 3, 2 }, new object[] { led2.ChannelAdaptor.NetworkName, led2.ChannelAdaptor.UnitNumber, led2.ChannelAdaptor.ChannelNumber });

                TimerChannel timer2 = Assert.Single(loaded.OfType<TimerChannel>());
                Assert.Equal(TimerFormat.HHH_MM, timer2.Format);
                // An hour and 45 minutes reads 1:45, not 2:45.
                timer2.Value = 6300;
                Assert.Equal("1:45", NavigatorJobsTests.Call(timer2, "GetValueString"));
                Assert.IsType<TimerChannelAdaptor>(timer2.ChannelAdaptor);
                Assert.Equal(new object[] { "Plant", 1, 7 }, new object[] { timer2.ChannelAdaptor.NetworkName, timer2.ChannelAdaptor.UnitNumber, timer2.ChannelAdaptor.ChannelNumber });

                Assert.Equal(new Rectangle(300, 150, 60, 40), Assert.Single(loaded.OfType<StandardRectangle>()).Bounds);

                // A view saved without extents gets the default ones on opening.
                Assert.Single(loaded.OfType<CustomViewExtents>());

                // Show View in New Window opens it in a window of its own, as MainForm.DisplayViewNewWindow does.
                NavigatorJobsTests.OnSta(() =>
                {
                    using (var window = new CustomViewWindow(false, new Form()))
                    {
                        window.LoadView(path, new CustomViewReportPrinter(), null);
                        window.Show();
                        Assert.Equal("Plant", window.Text);
                    }
                });
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // A view whose Run Macro button and macro LED name a macro the unit has not got (a GSC unit
        // before its configuration is read has none) opens with both controls.
        [Fact]
        public void ViewOpensWhenItsMacroControlsNameAMacroTheUnitHasNot()
        {
            string folder = TempFolder();
            var network = new ValreVex.RemoteControls.Gsc.GscNetwork("Macros " + Guid.NewGuid().ToString("N").Substring(0, 8));
            var site = new ValreVex.RemoteControls.Gsc.GscSite();
            var unit = new ValreVex.RemoteControls.Gsc.GscUnit(site, 2, new ValreVex.RemoteControls.Gsc.Protocol.GscAlias(ValreVex.RemoteControls.Gsc.Protocol.UnitType.GX128, 0x123456));
            site.Units.Add(unit);
            network.Sites.Add(site);
            try
            {
                string path = Path.Combine(folder, "Macros.cv");
                NavigatorJobsTests.OnSta(() =>
                {
                    var button = new ValreVex.AutoPilot.CustomViews.UI.Label { Size = new Size(80, 20), Caption = "Run" };
                    button.CommandAdaptor = new CommandChannelAdaptor(network.NetworkName, unit.UnitId, 0, false, CommandAction.RunMacro);
                    var led = new RoundLed { Location = new Point(100, 0) };
                    led.ChannelAdaptor = new StatusChannelAdaptor(network.NetworkName, unit.UnitId, 0, false, StatusCondition.MacroRunning);
                    var content = new ContentObject();
                    content.EncodeComponents(new IComponent[] { button, led });
                    var document = new System.Xml.XmlDocument();
                    document.LoadXml("<form version='1' />");
                    content.SaveToXml(document.DocumentElement);
                    CustomViewStorage.DefaultStorage.Write(document, path);
                });
                SiteManager.Networks.Add(network);
                NavigatorJobsTests.OnSta(() =>
                {
                    using (var viewer = new Viewer(path, null, null))
                    {
                        Assert.Single(viewer.Controls.OfType<ValreVex.AutoPilot.CustomViews.UI.Label>());
                        Assert.Single(viewer.Controls.OfType<RoundLed>());
                    }
                });
            }
            finally
            {
                SiteManager.Networks.Remove(network.NetworkName);
                Directory.Delete(folder, true);
            }
        }

        // Format > Vertical Spacing > Remove stacks the selected controls edge to edge down from
        // the topmost, as Horizontal Spacing > Remove does across.
        [Fact]
        public void EditorRemoveVerticalSpacingStacksTheSelectedControls()
        {
            OnEditor((form, editor) =>
            {
                StandardRectangle[] shapes = new[] { 10, 60, 150 }.Select(top => new StandardRectangle { Bounds = new Rectangle(20, top, 40, 20) }).ToArray();
                foreach (StandardRectangle shape in shapes)
                    editor.Add(shape);
                editor.EditSelectAll();
                NavigatorJobsTests.Call(NavigatorJobsTests.Field<UltraToolbarsManager>(form, "mgrToolbars").Tools["VerticalRemove"], "OnItemClick");
                Assert.Equal(new[] { 10, 30, 50 }, shapes.Select(shape => shape.Top));
            });
        }

        // Bind Command on a label and Bind Status on a LED, neither bound yet, cancelled, leave
        // both unbound.
        [Fact]
        public void EditorBindCancelledLeavesTheControlUnbound()
        {
            OnEditor((form, editor) =>
            {
                var label = new ValreVex.AutoPilot.CustomViews.UI.Label();
                var led = new RoundLed { Location = new Point(100, 0) };
                editor.Add(label);
                editor.Add(led);
                foreach (string key in new[] { "BindCommand", "BindStatus" })
                {
                    editor.SetSelectedComponent(key == "BindCommand" ? (IComponent)label : led);
                    ToolBase bind = NavigatorJobsTests.Field<UltraToolbarsManager>(form, "mgrToolbars").Tools[key];
                    Assert.Single(NavigatorJobsTests.Answering(dialog => dialog.DialogResult = DialogResult.Cancel, () => NavigatorJobsTests.Call(bind, "OnItemClick")));
                }
                Assert.Null(label.CommandAdaptor);
                Assert.Null(led.ChannelAdaptor);
            });
        }

        // A button whose command sets its caption shows Caption read-only in Properties, also
        // with a button beside it selected too; that button, bound to no command, keeps it editable.
        [Fact]
        public void EditorLocksTheAutomaticCaptionOfTheBoundButtonOnly()
        {
            OnEditor((form, editor) =>
            {
                var bound = new CommandButton { CommandAdaptor = new CommandChannelAdaptor("Plant.cv", 0, 0, true, CommandAction.Navigate) };
                var free = new CommandButton { Location = new Point(100, 0) };
                editor.Add(bound);
                editor.Add(free);
                editor.SetSelectedComponent(bound);
                editor.EditSelectAll();
                Assert.Equal("Navigate to Plant", bound.Caption);
                Assert.Equal(new[] { true, false }, new[] { bound, free }.Select(b => TypeDescriptor.GetProperties(b)["Caption"].IsReadOnly));
            });
        }

        // Runs a test on a shown custom view editor, with the view service UpdateCustomViewFormat
        // hands its editors.
        private static void OnEditor(Action<EditorForm, CustomViewEditor> test)
        {
            NavigatorJobsTests.OnSta(() =>
            {
                var views = (IDefaultViewService)Activator.CreateInstance(Type.GetType("UpdateCustomViewFormat.DefaultViewService, UpdateCustomViewFormat", true), true);
                using (var form = new EditorForm(new CustomViewReportPrinter(), views))
                {
                    form.Show();
                    test(form, NavigatorJobsTests.Field<CustomViewEditor>(form, "ctrlEditor"));
                }
            });
        }

        // A power monitor with forward power and no reflected power shows a matched load.
        [Fact]
        public void PowerMonitorWithNoReflectedPowerShowsVswrOneAndFullEfficiency()
        {
            using (var monitor = new CompositePowerMonitor { ForwardPower = 100, ReflectedPower = 0 })
            {
                Assert.Equal(1f, NavigatorJobsTests.Field<VswrMeter>(monitor, "m_vswr").Value);
                Assert.Equal(100f, NavigatorJobsTests.Field<TextMeterDualInputs>(monitor, "m_efficiency").Value);
            }
        }

        // A status label whose unit goes into maintenance before the label has a window takes its
        // On colours, as it does with one.
        [Fact]
        public void StatusLabelTakesItsOnColoursFromAChangeBeforeItHasAWindow()
        {
            if (SiteManager.Networks == null)
                SiteManager.Initialize();
            var network = new ValreVex.RemoteControls.Gsc.GscNetwork("Maintenance " + Guid.NewGuid().ToString("N").Substring(0, 8));
            var site = new ValreVex.RemoteControls.Gsc.GscSite();
            var unit = new ValreVex.RemoteControls.Gsc.GscUnit(site, 2, new ValreVex.RemoteControls.Gsc.Protocol.GscAlias(ValreVex.RemoteControls.Gsc.Protocol.UnitType.GX128, 0x123456));
            site.Units.Add(unit);
            network.Sites.Add(site);
            SiteManager.Networks.Add(network);
            try
            {
                using (var label = new StatusLabel { OnForeColor = Color.Red, OffForeColor = Color.Blue })
                {
                    label.ChannelAdaptor = new StatusChannelAdaptor(network.NetworkName, unit.UnitId, 0, false, StatusCondition.SiteInMaintenanceMode);
                    unit.MaintenanceMode = true;
                    Assert.Equal(Color.Red, label.ForeColor);
                }
            }
            finally
            {
                SiteManager.Networks.Remove(network.NetworkName);
            }
        }

        internal static SqliteDatabase LogDatabase(string path, IEnumerable<ILogItem> items)
        {
            var database = new SqliteDatabase(path);
            var collection = new LogItemCollection();
            foreach (ILogItem item in items)
                collection.Add(item);
            database.Log(collection);
            // Log only buffers; the database's own timer writes the batch.
            for (int i = 0; i < 100; i++)
            {
                using (IDatabaseConnectionManager connection = database.CreateConnection())
                using (DataSet data = database.CreateDataSet(connection, "SELECT COUNT(*) FROM " + collection.First().TableName))
                {
                    if (Convert.ToInt32(data.Tables[0].Rows[0][0]) >= collection.Count)
                        return database;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("The log items were not written.");
        }

        private static TelemetryLog Reading(DateTime utc, int channel, float value)
        {
            return new TelemetryLog { Timestamp = utc, NetworkName = "Plant", SiteName = "Pump House", SiteId = 3, ChannelNumber = channel, MeterName = "Level", MeterValue = value, MeterUnits = "m" };
        }

        // A report file written with the wizard's names opens with the report's own filters, reads
        // its archived log database, and prints one telemetry row for every two samples of the
        // last hour (readings of the same second share a row; older readings are left out).
        [Fact]
        public void ReportFromLogDatabaseKeepsTheWizardsChoicesAndSummarizesBySamples()
        {
            // The folder stays afterwards: the databases' timers (log writes, PTT clean-up) keep
            // using their files, and the clean-up retries for ever once they are gone.
            string folder = TempFolder();
            {
                DateTime now = DateTime.UtcNow.AddMinutes(-5);
                now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                var readings = new List<ILogItem> { Reading(now.AddHours(-3), 5, 99F) };
                for (int i = 0; i < 5; i++)
                {
                    readings.Add(Reading(now.AddSeconds(10 * i), 5, i));
                    readings.Add(Reading(now.AddSeconds(10 * i), 6, 10 + i));
                }
                string databasePath = Path.Combine(folder, "Archive.db");
                LogDatabase(databasePath, readings);

                IReport report = ReportFactory.CreateReport();
                report.DatabaseSelect = ReportDatabaseSelect.Archive;
                report.DatabaseArchivePath = databasePath;
                report.DateFilterMode = ReportDateFilter.RecentData;
                report.DateFilterUnits = ReportTimeUnits.Hours;
                report.DateFilterValue = 1;
                report.SummarizeTelemetryRows = true;
                report.MaxTelemetryRowsUnits = ReportTimeUnits.Samples;
                report.MaxTelemetryRowsValue = 2;
                report.ShowPageNumber.Location = ReportHeaderItemLocation.TopOfEachPage;
                report.TelemetryChannels.Add(new OrderedReportChannel { NetworkName = "Plant", SiteId = 3, ChannelNumber = 5, Position = 1 });
                report.TelemetryChannels.Add(new OrderedReportChannel { NetworkName = "Plant", SiteId = 3, ChannelNumber = 6, Position = 2 });
                string reportPath = Path.Combine(folder, "Levels.rpt");
                report.Save(reportPath);

                IReport reopened = ReportFactory.CreateReport(reportPath);
                Assert.Equal(ReportDateFilter.RecentPeriod, reopened.DateFilterMode);
                Assert.Equal(ReportTimeUnits.Hour, reopened.DateFilterUnits);
                Assert.Equal(ReportHeaderItemLocation.PageHeader, reopened.ShowPageNumber.Location);

                TelemetryRow[] rows = reopened.GetSections()[0].Rows.OfType<TelemetryRow>().ToArray();
                Assert.Equal(new[] { now, now.AddSeconds(20), now.AddSeconds(40) }, rows.Select(r => r.Timestamp).ToArray());
                Assert.Equal(new[] { "1", "11" }, rows[0].Values.Select(v => v.ToString()).ToArray());
                Assert.Equal(new[] { "4", "14" }, rows[2].Values.Select(v => v.ToString()).ToArray());
            }
        }

        // The log viewer of a unit (the default view's Log mode) queries the primary log database
        // for that unit's events and status changes of the last days and shows them in time order.
        [Fact]
        public void LogViewerShowsTheUnitsLoggedEventsAndStatusChangesOfItsDays()
        {
            NavigatorJobsTests.OnSta(ShowLogViewer);
        }

        // With Auto Scroll on (as it starts), the log viewer shows its newest row once loaded.
        [Fact]
        public void LogViewerScrollsToItsNewestRow()
        {
            NavigatorJobsTests.OnSta(() =>
            {
                string primary = Logger.Instance.PrimaryDatabase.FileName;
                try
                {
                    DateTime start = DateTime.UtcNow.AddHours(-2);
                    string databasePath = Path.Combine(TempFolder(), "Log.db");
                    LogDatabase(databasePath, Enumerable.Range(0, 60).Select(i => (ILogItem)new ArcEventLog { Timestamp = start.AddMinutes(i), SiteId = 7, NetworkName = "Devices", EventMessage = "Event " + i }));
                    Logger.Instance.ReassignPrimaryDatabase(databasePath);
                    using (var form = new Form { Height = 300 })
                    {
                        ViewBase view = DefaultViewFactory.CreateDefaultView(new SnmpUnit(new SnmpSite()) { UnitId = 7, PingRate = 0 }, 0, DefaultViewMode.Log);
                        view.Dock = DockStyle.Fill;
                        form.Controls.Add(view);
                        form.Show();
                        var shown = NavigatorJobsTests.Descendants(view).OfType<DataGridView>().Single();
                        for (int i = 0; i < 100 && (shown.Rows.Count < 60 || !shown.Rows[59].Displayed); i++)
                        {
                            Application.DoEvents();
                            Thread.Sleep(50);
                        }
                        Assert.Equal("Event 59", shown.Rows[59].Cells[1].Value);
                        Assert.True(shown.Rows[59].Displayed);
                        Assert.False(shown.Rows[0].Displayed);
                    }
                }
                finally
                {
                    Logger.Instance.ReassignPrimaryDatabase(primary);
                }
            });
        }

        private static void ShowLogViewer()
        {
            string folder = TempFolder();
            string primary = Logger.Instance.PrimaryDatabase.FileName;
            try
            {
                DateTime now = DateTime.UtcNow.AddMinutes(-10);
                string databasePath = Path.Combine(folder, "Log.db");
                var items = new List<ILogItem>
                {
                    new ArcEventLog { Timestamp = now, SiteId = 7, NetworkName = "Devices", EventMessage = "Door opened" },
                    new ArcEventLog { Timestamp = now.AddSeconds(5), SiteId = 8, NetworkName = "Devices", EventMessage = "Other unit's event" },
                    new ArcEventLog { Timestamp = now.AddDays(-40), SiteId = 7, NetworkName = "Devices", EventMessage = "Too old" },
                };
                LogDatabase(databasePath, items);
                LogDatabase(databasePath, new List<ILogItem>
                {
                    new StatusLog { Timestamp = now.AddSeconds(30), SiteId = 7, NetworkName = "Devices", ChannelNumber = 1, StatusMessage = "Generator running" },
                });
                Logger.Instance.ReassignPrimaryDatabase(databasePath);

                var unit = new SnmpUnit(new SnmpSite()) { UnitId = 7, PingRate = 0 };
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                Func<object, List<string>> logged = view => ((Infragistics.Win.UltraWinGrid.UltraGrid)view.GetType().GetField("grdLog", flags).GetValue(view)).Rows
                    .SelectMany(r => r.ChildBands["Events"].Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>()).Select(r => (string)r.Cells["Message"].Value).ToList();
                using (var form = new Form())
                {
                    ViewBase view = DefaultViewFactory.CreateDefaultView(unit, 0, DefaultViewMode.Log);
                    view.Dock = DockStyle.Fill;
                    form.Controls.Add(view);
                    form.Show();
                    var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)view.GetType().GetField("grdLog", flags).GetValue(view);
                    // What the grid shows: the child rows under their (column-less) Main rows.
                    var shown = grid.Controls.OfType<DataGridView>().Single();
                    List<string> messages = new List<string>();
                    for (int i = 0; i < 100 && (messages.Count < 2 || shown.Rows.Count < 2); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                        messages = logged(view);
                    }
                    Assert.Equal(new[] { "Door opened", StatusLog.GetLogString(1, "Generator running") }, messages);
                    Assert.Equal("Date / Time", shown.Columns[0].HeaderText);
                    Assert.Equal(messages, shown.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value).ToList());
                }

                // The default view's Messages and Date range tools drop down their filters; closing them narrows the history.
                var settings = (System.Configuration.ApplicationSettingsBase)typeof(DefaultViewContainer).Assembly
                    .GetType("ValreVex.AutoPilot.DefaultViews.Properties.Settings").GetProperty("Default").GetValue(null);
                var kept = new[] { "ViewMode", "LogViewerMaxDays", "LogViewerShowAlarms", "LogViewerShowEvents", "LogViewerShowStatus" }.ToDictionary(k => k, k => settings[k]);
                using (var form = new Form())
                {
                    // The main form's menu bar, whose shortcut keys Mono looks up for every key typed.
                    var menus = new UltraToolbarsManager { DockWithinContainer = form };
                    var print = new ButtonTool("Print");
                    print.SharedPropsInternal.Shortcut = Shortcut.CtrlP;
                    menus.Tools.Add(print);
                    menus.Toolbars.AddRange(new[] { new UltraToolbar("MainMenu") { IsMainMenuBar = true } });
                    menus.Toolbars[0].NonInheritedTools.Add(new ButtonTool("Print"));
                    var container = new DefaultViewContainer { Dock = DockStyle.Fill };
                    form.Controls.Add(container);
                    container.SetUnit(unit);
                    form.Show();
                    container.SetViewMode(DefaultViewMode.Log);
                    Func<string, ToolStripDropDownItem> tool = text => NavigatorJobsTests.Descendants(container).OfType<ToolStrip>()
                        .SelectMany(s => s.Items.OfType<ToolStripDropDownItem>()).Single(i => i.Text == text);
                    Func<string[], bool> shows = expected => Enumerable.Range(0, 100).Any(i =>
                        { Application.DoEvents(); Thread.Sleep(50); return logged(container.GetType().GetField("m_logViewer", flags).GetValue(container)).SequenceEqual(expected); });
                    try
                    {
                        ToolStripDropDownItem filter = tool("Messages");
                        filter.ShowDropDown();
                        ((CheckedListBox)((ToolStripControlHost)filter.DropDown.Items[0]).Control).SetItemChecked(2, false);
                        filter.HideDropDown();
                        Assert.True(shows(new[] { "Door opened" }));
                        ToolStripDropDownItem range = tool("Date range");
                        range.ShowDropDown();
                        Control panel = ((ToolStripControlHost)range.DropDown.Items[0]).Control;
                        ((RadioButton)panel.Controls["optLogViewerDateFilterRange"]).Checked = true;
                        ((DateTimePicker)panel.Controls["dtpLogViewerDateFilterStart"]).Value = DateTime.Now.Date.AddDays(-41);
                        ((DateTimePicker)panel.Controls["dtpLogViewerDateFilterEnd"]).Value = DateTime.Now.Date.AddDays(-39);
                        range.HideDropDown();
                        Assert.True(shows(new[] { "Too old" }));
                        // Days typed in "Last n days" reach its box as in a form: each key is pre-processed as the message loop does, then typed.
                        range.ShowDropDown();
                        ((RadioButton)panel.Controls["optLogViewerDateFilterDays"]).Checked = true;
                        TextBox days = panel.Controls["nudLogViewerDateFilterDays"].Controls.OfType<TextBox>().Single();
                        days.Focus();
                        days.SelectAll();
                        foreach (char c in "45")
                        {
                            var key = Message.Create(days.Handle, 0x100, (IntPtr)c, IntPtr.Zero); // WM_KEYDOWN
                            days.PreProcessControlMessage(ref key);
                            var typed = Message.Create(days.Handle, 0x102, (IntPtr)c, IntPtr.Zero); // WM_CHAR
                            days.WindowTarget.OnMessage(ref typed);
                        }
                        range.HideDropDown();
                        Assert.True(shows(new[] { "Too old", "Door opened" }));
                    }
                    finally
                    {
                        foreach (var setting in kept) settings[setting.Key] = setting.Value;
                        settings.Save();
                    }
                }

                // At start MainForm fills each unit's event list from the same database (Logger.LoadEventLists).
                unit.MySite.NetworkName = "Devices";
                var events = new EventList(unit);
                typeof(SqliteDatabase).GetMethod("LoadEvents", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(Logger.Instance.PrimaryDatabase, new object[] { events, 10, TimeSpan.FromDays(30) });
                Assert.Equal(new[] { "Door opened" }, events.Select(e => e.Text));
                // SQLite hands the stored UTC time back as local time of no kind; the event keeps it in UTC.
                Assert.Equal(DateTimeKind.Utc, events.Single().EventTimeUtc.Kind);
            }
            finally
            {
                // The folder stays, as in the report test.
                Logger.Instance.ReassignPrimaryDatabase(primary);
            }
        }
    }
}
