using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet;
using ValreVex.AutoPilot.Jet.Design;
using ValreVex.AutoPilot.Jet.Design.Controls;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcSolo;
using Xunit;

namespace ValreVex.Tests
{
    /// <summary>The Jet designer: its saved block layout, flowcharts compiled into unit macros, the AutoPilot schedule dialog.</summary>
    public class JetDesignTests
    {
        /// <summary>The designer's layout bytes, as FlowchartSerializer writes them for a file or a unit macro.</summary>
        private static byte[] Serialize(IEnumerable<FlowchartControlBase> controls)
        {
            Type serializer = typeof(FlowchartControlBase).Assembly.GetType("ValreVex.AutoPilot.Jet.Design.FlowchartSerializer", true);
            MethodInfo serialize = serializer.GetMethod("Serialize", new[] { typeof(IEnumerable<FlowchartControlBase>) });
            return (byte[])serialize.Invoke(null, new object[] { controls });
        }

        /// <summary>
        /// Reads the records back the way FlowchartSerializer.Deserialize does; that method wants the
        /// flowchart the blocks join, and an ActiveFlowchart is refused without the component licence.
        /// </summary>
        private static List<FlowchartControlBase> Open(byte[] layout)
        {
            var controls = new List<FlowchartControlBase>();
            using (var reader = new BinaryReader(new MemoryStream(layout)))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    controls.Add(FlowchartControlBase.CreateControl(reader.ReadBytes(reader.ReadInt32()), null));
                }
            }
            return controls;
        }

        [Fact]
        public void LayoutFromStartToAJointOpensWithItsBlocksSettingsAndLines()
        {
            var start = new StartControl { Location = new System.Drawing.Point(40, 0) };
            var action = new ActionControl { Bounds = new System.Drawing.Rectangle(40, 50, 112, 64) };
            action.MyFlowchartObject.Settings = new WaitSettings(null) { Duration = 1500 };
            var joint = new LineJointControl { Location = new System.Drawing.Point(92, 160) };
            ConnectorControl line = ConnectorControl.CreateConnectorControl(LineStyle.Straight);
            line.SourceConnection = new LineConnection(action, ControlConnectionSide.Bottom) { IsPrimary = true };
            line.DestinationConnection = new LineConnection(joint, ControlConnectionSide.Top);
            action.OutputConnectors.Add(line);
            joint.InputConnectors.Add(line);
            ConnectorControl first = ConnectorControl.CreateConnectorControl(LineStyle.Straight);
            first.SourceConnection = new LineConnection(start, ControlConnectionSide.Bottom) { IsPrimary = true };
            first.DestinationConnection = new LineConnection(action, ControlConnectionSide.Top);
            start.OutputConnectors.Add(first);
            action.InputConnectors.Add(first);

            // The action's goto follows its line, as the editor sets it before a save.
            action.SynchronizeConnectors();
            Assert.Equal(joint.MyFlowchartObject.UniqueId, ((ISupportsPrimaryGoto)action.MyFlowchartObject).PrimaryGoto);

            List<FlowchartControlBase> opened = Open(Serialize(new FlowchartControlBase[] { start, action, joint }));

            Assert.Equal(3, opened.Count);
            Assert.IsType<FlowchartStart>(Assert.IsType<StartControl>(opened[0]).MyFlowchartObject);
            Assert.Equal(opened[1].Id, Assert.Single(opened[0].OutputConnectors).PendingDestinationId);
            var openedAction = Assert.IsType<ActionControl>(opened[1]);
            Assert.Equal(action.Bounds, openedAction.Bounds);
            Assert.Equal(action.MyFlowchartObject.UniqueId, openedAction.MyFlowchartObject.UniqueId);
            Assert.Equal(1500, Assert.IsType<WaitSettings>(openedAction.MyFlowchartObject.Settings).Duration);
            ConnectorControl openedLine = Assert.Single(openedAction.OutputConnectors);
            Assert.True(openedLine.SourceConnection.IsPrimary);
            Assert.Equal(ControlConnectionSide.Bottom, openedLine.SourceConnection.Side);
            Assert.Equal(ControlConnectionSide.Top, openedLine.PendingDestinationSide);
            Assert.Equal(opened[2].Id, openedLine.PendingDestinationId);

            var openedJoint = Assert.IsType<LineJointControl>(opened[2]);
            Assert.IsType<FlowchartJunction>(openedJoint.MyFlowchartObject);
            Assert.Equal(joint.MyFlowchartObject.UniqueId, openedJoint.MyFlowchartObject.UniqueId);
            Assert.True(openedJoint.SuppressInputArrows);
        }

        /// <summary>The parts of a flowchart the compilers read; a real ActiveFlowchart needs the component licence.</summary>
        private sealed class Chart : IActiveFlowchart
        {
            public FlowchartObjectCollection Items { get; } = new FlowchartObjectCollection();
            public FlowchartSchedule Schedule { get; } = new FlowchartSchedule(null);
            public DateTime LastErrorTime { get; set; }
            public string LastError { get; set; } = "";
            public int ErrorRestartDelay { get; set; } = -1;
            public string ErrorNotificationList { get; set; } = "";
        }

        /// <summary>Start, wait 1.5 s, end: the chart the designer compiles into a unit macro.</summary>
        private static Chart WaitChart()
        {
            var chart = new Chart();
            var start = new FlowchartStart();
            var wait = new FlowchartAction { Settings = new WaitSettings(null) { Duration = 1500 } };
            var end = new FlowchartEnd();
            start.PrimaryGoto = wait.UniqueId;
            wait.PrimaryGoto = end.UniqueId;
            chart.Items.Add(end);
            chart.Items.Add(wait);
            chart.Items.Add(start);
            return chart;
        }

        private static byte[] Compile(string compilerType, object macro, IActiveFlowchart chart)
        {
            Type type = typeof(FlowchartControlBase).Assembly.GetType(compilerType, true);
            var compiler = (JetCompilerBase)Activator.CreateInstance(type, true);
            type.GetProperty("TargetMacro").SetValue(compiler, macro, null);
            return compiler.Compile(chart);
        }

        private static byte[] Line(byte[] code, int line)
        {
            var bytes = new byte[9];
            Buffer.BlockCopy(code, line * 9, bytes, 0, 9);
            return bytes;
        }

        [Fact]
        public void FlowchartCompiledForAnArcPlusMacroBecomesItsLines()
        {
            var macro = new ArcPlusMacro(new ArcPlusUnit(new ArcSite())) { MacroNumber = 3 };
            byte[] code = Compile("ValreVex.AutoPilot.Jet.Design.ArcPlus.Compiler", macro, WaitChart());

            Assert.Equal(18, code.Length);
            Assert.Equal(ValreVex.RemoteControls.ArcPlus.Macros.MacroCommandType.Wait, ValreVex.RemoteControls.ArcPlus.Macros.CommandFactory.Create(macro, Line(code, 0), 0).CommandType);
            Assert.Equal(ValreVex.RemoteControls.ArcPlus.Macros.MacroCommandType.End, ValreVex.RemoteControls.ArcPlus.Macros.CommandFactory.Create(macro, Line(code, 1), 1).CommandType);

            // As the designer's save writes them: every line blanked, then the compiled lines.
            foreach (var line in macro.Lines) line.Code = new byte[9];
            macro.Lines[0].Code = Line(code, 0);
            macro.Lines[1].Code = Line(code, 1);
            Assert.Equal(code, macro.Code);
            Assert.Equal(2, macro.LineCount);
            Assert.Equal(Line(code, 1), macro.Lines[1].Code);
        }

        [Fact]
        public void FlowchartCompiledForAnArcSoloMacroBecomesItsLines()
        {
            var macro = new ArcSoloMacro(new ArcSoloUnit(), 0);
            byte[] code = Compile("ValreVex.AutoPilot.Jet.Design.ArcSolo.Compiler", macro, WaitChart());

            Assert.Equal(18, code.Length);
            Assert.Equal(ValreVex.RemoteControls.ArcSolo.Macros.MacroCommandType.Wait, ValreVex.RemoteControls.ArcSolo.Macros.CommandFactory.Create(macro, Line(code, 0), 0).CommandType);
            Assert.Equal(ValreVex.RemoteControls.ArcSolo.Macros.MacroCommandType.End, ValreVex.RemoteControls.ArcSolo.Macros.CommandFactory.Create(macro, Line(code, 1), 1).CommandType);
        }

        private static void Confirm(FlowchartSchedule schedule)
        {
            using (var dialog = new FlowchartScheduleDialog(schedule))
            {
                dialog.Show();
                ((Button)dialog.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void ScheduleDialogKeepsTheUnitsTheJetEngineReads()
        {
            // Interval in milliseconds: two hours show as 2 hour(s) and come back as 7200000.
            var interval = new FlowchartSchedule(null) { Schedule = ScheduleType.Interval, Interval = 7200000 };
            Confirm(interval);
            Assert.Equal(ScheduleType.Interval, interval.Schedule);
            Assert.Equal(7200000, interval.Interval);
            Assert.True(interval.Dirty);

            // Daily time in seconds after midnight: 13:05:30.
            var daily = new FlowchartSchedule(null) { Schedule = ScheduleType.Time, Interval = 47130 };
            Confirm(daily);
            Assert.Equal(ScheduleType.Time, daily.Schedule);
            Assert.Equal(47130, daily.Interval);

        }
    
        /// <summary>Edits answered No at the editor's "Save changes?" leave the calendar the engine reads as it was saved.</summary>
        [Fact]
        public void CalendarEditsDiscardedOnCloseAreNotKept()
        {
            string folder = Path.Combine(Path.GetTempPath(), "JetDesignTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var saved = new ValreVex.AutoPilot.Jet.Calendars.FlowchartCalendar { FileName = Path.Combine(folder, "Plant.xml"), Id = 1 };
            saved[0][FlowchartCalendarTime.Sunrise] = new DateTime(2000, 1, 1, 7, 0, 0);
            saved.Save();
            try
            {
                ValreVex.AutoPilot.Jet.Calendars.CalendarManager.Load(folder);
                NavigatorJobsTests.OnSta(() =>
                {
                    var editor = new CalendarEditor();
                    editor.Show();
                    NavigatorJobsTests.Field<Infragistics.Win.UltraWinToolbars.ComboBoxTool>(editor, "m_calendarList").SelectedIndex = 0;
                    NavigatorJobsTests.Field<Infragistics.Win.UltraWinDataSource.UltraDataSource>(editor, "udsCalendar").Rows[0]["Sunrise"] = new DateTime(2000, 1, 1, 9, 30, 0);
                    Assert.Single(NavigatorJobsTests.Answering(f => f.DialogResult = DialogResult.No, editor.Close));
                });
                Assert.Equal(new DateTime(2000, 1, 1, 7, 0, 0), ValreVex.AutoPilot.Jet.Calendars.CalendarManager.Calendars.GetCalendarById(1)[0][FlowchartCalendarTime.Sunrise]);
            }
            finally
            {
                ValreVex.AutoPilot.Jet.Calendars.CalendarManager.Calendars.Clear();
                Directory.Delete(folder, true);
            }
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The Jet designer window opens with its panes and closes, on an STA thread as the program's Main runs it.</summary>
        [Fact]
        public void DesignerWindowOpensAndCloses()
        {
            Exception failure = null;
            bool shown = false;
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    using (var designer = new JetDesignerForm(false))
                    {
                        designer.Shown += delegate { shown = true; };
                        designer.Show();
                        for (int i = 0; i < 20; i++) Application.DoEvents();
                        // OnLoad ran: the diagnostics pane is closed (diagnostics off), the toolbox and
                        // settings panes show, and with no flowchart open the save tools are off.
                        var dock = (Infragistics.Win.UltraWinDock.UltraDockManager)Field(designer, "udmMain");
                        Assert.True(dock.ControlPanes["Diagnostics"].Closed);
                        Assert.True(dock.ControlPanes["Toolbox"].Control.Visible);
                        // The toolbox lists the flowchart blocks alone.
                        var toolbox = (ValreVex.Core.UI.Design.Toolbox)Field(designer, "ctrlToolbox");
                        Assert.Equal(new[] { "Action", "Conditional", "End", "Start" }, toolbox.GetToolboxItems().Cast<System.Drawing.Design.ToolboxItem>().Select(i => i.DisplayName).Distinct().OrderBy(n => n));
                        Assert.True(dock.ControlPanes["Properties"].Control.Visible);
                        var toolbars = (Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)Field(designer, "utbMain");
                        Assert.False(toolbars.Tools["FileSave"].SharedProps.Enabled);
                        Assert.True(toolbars.Tools["FileNew"].SharedProps.Enabled);
                        Assert.Null(designer.ActiveEditor);
                        // Tools > Manage Calendars opens the calendar editor.
                        Assert.Single(NavigatorJobsTests.Answering(NavigatorJobsTests.Close,
                            () => NavigatorJobsTests.Call(Field(designer, "m_toolbarHandler"), "ToolsManageCalendars", null, null)));
                        designer.Close();
                        Application.DoEvents();
                    }
                }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the designer window hangs");
            if (failure != null) throw new Exception(failure.Message, failure);
            Assert.True(shown);
        }
}
}
