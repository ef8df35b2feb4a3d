using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace ValreVex.AutoPilot
{
	internal partial class MainForm : Form, ValreVex.AutoPilot.CustomViews.IDefaultViewService, IStatusbarHost, ISynchronizeInvoke, ValreVex.AutoPilot.Jet.Engine.ICustomViewDisplayer, ValreVex.AutoPilot.Logging.ISplashScreen
	{
		
                private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("AlarmTools");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearSelected");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowCleared", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowActiveAlarmsOnly", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowDuplicateAlarms", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearAll");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowCleared", "");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearSelected");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowActiveAlarmsOnly", "");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowDuplicateAlarms", "");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("utbMacros");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FlowchartContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar5 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar6 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Logging");
            this.panAlarms = new System.Windows.Forms.Panel();
            this.panAlarms_Fill_Panel = new System.Windows.Forms.Panel();
            this._panAlarms_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbAlarms = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._panAlarms_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panAlarms_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panAlarms_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.panEvents = new System.Windows.Forms.Panel();
            this.panNavigator = new System.Windows.Forms.Panel();
            this.trvNavigator = new Infragistics.Win.UltraWinTree.UltraTree();
            this.panFlex = new System.Windows.Forms.Panel();
            this.trvFlex = new Infragistics.Win.UltraWinTree.UltraTree();
            this.panMacroList = new System.Windows.Forms.Panel();
            this._panMacroList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbMacros = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._panMacroList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panMacroList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panMacroList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.panJet = new System.Windows.Forms.Panel();
            this.panJet_Fill_Panel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnJetPerformance = new System.Windows.Forms.Button();
            this._panJet_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbJet = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._panJet_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panJet_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panJet_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.panVirtualChannels = new System.Windows.Forms.Panel();
            this.panVirtualChannels_Fill_Panel = new System.Windows.Forms.Panel();
            this._panVirtualChannels_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbVirtualChannels = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._panVirtualChannels_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panVirtualChannels_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panVirtualChannels_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.picAnswerModem = new System.Windows.Forms.PictureBox();
            this.picConfigSync = new System.Windows.Forms.PictureBox();
            this.picSyncNetworkDevice = new System.Windows.Forms.PictureBox();
            this.picTimeSync = new System.Windows.Forms.PictureBox();
            this.picLogging = new System.Windows.Forms.PictureBox();
            this.picPrintReport = new System.Windows.Forms.PictureBox();
            this.picEmailReport = new System.Windows.Forms.PictureBox();
            this.picConnectionStatus = new System.Windows.Forms.PictureBox();
            this.MainForm_Fill_Panel = new System.Windows.Forms.Panel();
            this._MainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.udaDesktopAlert = new Infragistics.Win.Misc.UltraDesktopAlert(this.components);
            this.udmDock = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._MainFormNewUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainFormNewUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainFormNewUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainFormNewUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainFormNewAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockableWindow6 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow5 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow4 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow7 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dlgPrint = new System.Windows.Forms.PrintDialog();
            this.sbrStatus = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.tmrLicense = new System.Windows.Forms.Timer(this.components);
            this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.windowDockingArea5 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.windowDockingArea4 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow8 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.mlMacros = new MacroList();
            this.fclJet = new ValreVex.AutoPilot.Controls.FlowchartList();
            this.jetPerformanceGauge1 = new ValreVex.AutoPilot.Controls.JetPerformanceGauge();
            this.vclVirtualChannels = new ValreVex.AutoPilot.Controls.VirtualChannelList();
            this.almAlarms = new AlarmGrid();
            this.evlEvents = new EventGrid();
            this.utbMain = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.panAlarms.SuspendLayout();
            this.panAlarms_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utbAlarms)).BeginInit();
            this.panEvents.SuspendLayout();
            this.panNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trvNavigator)).BeginInit();
            this.panFlex.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trvFlex)).BeginInit();
            this.panMacroList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utbMacros)).BeginInit();
            this.panJet.SuspendLayout();
            this.panJet_Fill_Panel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utbJet)).BeginInit();
            this.panVirtualChannels.SuspendLayout();
            this.panVirtualChannels_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utbVirtualChannels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAnswerModem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picConfigSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSyncNetworkDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTimeSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogging)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEmailReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picConnectionStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udaDesktopAlert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udmDock)).BeginInit();
            this._MainFormNewAutoHideControl.SuspendLayout();
            this.dockableWindow6.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.dockableWindow5.SuspendLayout();
            this.dockableWindow4.SuspendLayout();
            this.dockableWindow3.SuspendLayout();
            this.dockableWindow2.SuspendLayout();
            this.windowDockingArea1.SuspendLayout();
            this.windowDockingArea2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sbrStatus)).BeginInit();
            this.sbrStatus.SuspendLayout();
            this.dockableWindow8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utbMain)).BeginInit();
            this.SuspendLayout();
            // 
            // panAlarms
            // 
            this.panAlarms.Controls.Add(this.panAlarms_Fill_Panel);
            this.panAlarms.Controls.Add(this._panAlarms_Toolbars_Dock_Area_Left);
            this.panAlarms.Controls.Add(this._panAlarms_Toolbars_Dock_Area_Right);
            this.panAlarms.Controls.Add(this._panAlarms_Toolbars_Dock_Area_Bottom);
            this.panAlarms.Controls.Add(this._panAlarms_Toolbars_Dock_Area_Top);
            this.panAlarms.Location = new System.Drawing.Point(0, 18);
            this.panAlarms.Name = "panAlarms";
            this.panAlarms.Size = new System.Drawing.Size(995, 71);
            this.panAlarms.TabIndex = 0;
            // 
            // panAlarms_Fill_Panel
            // 
            this.panAlarms_Fill_Panel.Controls.Add(this.almAlarms);
            this.panAlarms_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.panAlarms_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panAlarms_Fill_Panel.Location = new System.Drawing.Point(0, 28);
            this.panAlarms_Fill_Panel.Name = "panAlarms_Fill_Panel";
            this.panAlarms_Fill_Panel.Size = new System.Drawing.Size(995, 43);
            this.panAlarms_Fill_Panel.TabIndex = 0;
            // 
            // _panAlarms_Toolbars_Dock_Area_Left
            // 
            this._panAlarms_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panAlarms_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panAlarms_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._panAlarms_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panAlarms_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._panAlarms_Toolbars_Dock_Area_Left.Name = "_panAlarms_Toolbars_Dock_Area_Left";
            this._panAlarms_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 43);
            this._panAlarms_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbAlarms;
            // 
            // utbAlarms
            // 
            this.utbAlarms.DesignerFlags = 1;
            this.utbAlarms.DockWithinContainer = this.panAlarms;
            this.utbAlarms.ShowFullMenusDelay = 500;
            this.utbAlarms.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            stateButtonTool1.Checked = true;
            stateButtonTool3.Checked = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Caption;
            ultraToolbar1.Text = "AlarmTools";
            this.utbAlarms.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance32.Image = global::ValreVex.AutoPilot.Properties.Resources.ClearAllAlarms;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            buttonTool3.SharedPropsInternal.Caption = "Clear All Alarms";
            buttonTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            stateButtonTool5.Checked = true;
            appearance2.Image = global::ValreVex.AutoPilot.Properties.Resources.ClearedAlarm;
            stateButtonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            stateButtonTool5.SharedPropsInternal.Caption = "Show Cleared Alarms";
            stateButtonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            appearance4.Image = global::ValreVex.AutoPilot.Properties.Resources.ClearAlarm;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool5.SharedPropsInternal.Caption = "Clear Selected Alarms";
            buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            appearance8.Image = global::ValreVex.AutoPilot.Properties.Resources.ActiveAlarm;
            stateButtonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            stateButtonTool7.SharedPropsInternal.Caption = "Show Active Alarms Only";
            stateButtonTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            stateButtonTool9.Checked = true;
            appearance10.Image = global::ValreVex.AutoPilot.Properties.Resources.ShowDuplicateAlarms;
            stateButtonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            stateButtonTool9.SharedPropsInternal.Caption = "Show Duplicate Alarms";
            stateButtonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            this.utbAlarms.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            stateButtonTool5,
            buttonTool5,
            stateButtonTool7,
            stateButtonTool9});
            // 
            // _panAlarms_Toolbars_Dock_Area_Right
            // 
            this._panAlarms_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panAlarms_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panAlarms_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._panAlarms_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panAlarms_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(995, 28);
            this._panAlarms_Toolbars_Dock_Area_Right.Name = "_panAlarms_Toolbars_Dock_Area_Right";
            this._panAlarms_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 43);
            this._panAlarms_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbAlarms;
            // 
            // _panAlarms_Toolbars_Dock_Area_Bottom
            // 
            this._panAlarms_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panAlarms_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panAlarms_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._panAlarms_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panAlarms_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 71);
            this._panAlarms_Toolbars_Dock_Area_Bottom.Name = "_panAlarms_Toolbars_Dock_Area_Bottom";
            this._panAlarms_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(995, 0);
            this._panAlarms_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbAlarms;
            // 
            // _panAlarms_Toolbars_Dock_Area_Top
            // 
            this._panAlarms_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panAlarms_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panAlarms_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._panAlarms_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panAlarms_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._panAlarms_Toolbars_Dock_Area_Top.Name = "_panAlarms_Toolbars_Dock_Area_Top";
            this._panAlarms_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(995, 28);
            this._panAlarms_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbAlarms;
            // 
            // panEvents
            // 
            this.panEvents.Controls.Add(this.evlEvents);
            this.panEvents.Location = new System.Drawing.Point(0, 18);
            this.panEvents.Name = "panEvents";
            this.panEvents.Size = new System.Drawing.Size(995, 71);
            this.panEvents.TabIndex = 1;
            // 
            // panNavigator
            // 
            this.panNavigator.Controls.Add(this.trvNavigator);
            this.panNavigator.Location = new System.Drawing.Point(0, 18);
            this.panNavigator.Name = "panNavigator";
            this.panNavigator.Size = new System.Drawing.Size(177, 189);
            this.panNavigator.TabIndex = 2;
            // 
            // trvNavigator
            // 
            this.trvNavigator.AllowDrop = true;
            this.trvNavigator.DisplayStyle = Infragistics.Win.UltraWinTree.UltraTreeDisplayStyle.WindowsVista;
            this.trvNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvNavigator.HideSelection = false;
            this.trvNavigator.Location = new System.Drawing.Point(0, 0);
            this.trvNavigator.Name = "trvNavigator";
            this.trvNavigator.RightImagesSize = new System.Drawing.Size(8, 8);
            this.trvNavigator.Size = new System.Drawing.Size(177, 189);
            this.trvNavigator.TabIndex = 0;
            // 
            // panFlex
            // 
            this.panFlex.Controls.Add(this.trvFlex);
            this.panFlex.Location = new System.Drawing.Point(0, 18);
            this.panFlex.Name = "panFlex";
            this.panFlex.Size = new System.Drawing.Size(177, 179);
            this.panFlex.TabIndex = 0;
            // 
            // trvFlex
            // 
            this.trvFlex.AllowDrop = true;
            this.trvFlex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvFlex.Location = new System.Drawing.Point(0, 0);
            this.trvFlex.Name = "trvFlex";
            this.trvFlex.RightImagesSize = new System.Drawing.Size(8, 8);
            this.trvFlex.Size = new System.Drawing.Size(177, 179);
            this.trvFlex.TabIndex = 0;
            // 
            // panMacroList
            // 
            this.panMacroList.Controls.Add(this.mlMacros);
            this.panMacroList.Controls.Add(this._panMacroList_Toolbars_Dock_Area_Left);
            this.panMacroList.Controls.Add(this._panMacroList_Toolbars_Dock_Area_Right);
            this.panMacroList.Controls.Add(this._panMacroList_Toolbars_Dock_Area_Bottom);
            this.panMacroList.Controls.Add(this._panMacroList_Toolbars_Dock_Area_Top);
            this.panMacroList.Location = new System.Drawing.Point(0, 18);
            this.panMacroList.Name = "panMacroList";
            this.panMacroList.Size = new System.Drawing.Size(177, 216);
            this.panMacroList.TabIndex = 0;
            // 
            // _panMacroList_Toolbars_Dock_Area_Left
            // 
            this._panMacroList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panMacroList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panMacroList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._panMacroList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panMacroList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._panMacroList_Toolbars_Dock_Area_Left.Name = "_panMacroList_Toolbars_Dock_Area_Left";
            this._panMacroList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 188);
            this._panMacroList_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbMacros;
            // 
            // utbMacros
            // 
            this.utbMacros.DesignerFlags = 1;
            this.utbMacros.DockWithinContainer = this.panMacroList;
            this.utbMacros.LockToolbars = true;
            this.utbMacros.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.utbMacros.ShowFullMenusDelay = 500;
            this.utbMacros.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7});
            ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar2.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Caption;
            ultraToolbar2.Text = "utbMacros";
            this.utbMacros.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar2});
            appearance11.Image = global::ValreVex.AutoPilot.Properties.Resources.Play;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool8.SharedPropsInternal.Caption = "&Run";
            buttonTool8.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            appearance12.Image = global::ValreVex.AutoPilot.Properties.Resources.Stop;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool9.SharedPropsInternal.Caption = "&Stop";
            buttonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            popupMenuTool1.SharedPropsInternal.Caption = "ContextMenu";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10,
            buttonTool11});
            this.utbMacros.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            popupMenuTool1});
            // 
            // _panMacroList_Toolbars_Dock_Area_Right
            // 
            this._panMacroList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panMacroList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panMacroList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._panMacroList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panMacroList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(177, 28);
            this._panMacroList_Toolbars_Dock_Area_Right.Name = "_panMacroList_Toolbars_Dock_Area_Right";
            this._panMacroList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 188);
            this._panMacroList_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbMacros;
            // 
            // _panMacroList_Toolbars_Dock_Area_Bottom
            // 
            this._panMacroList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panMacroList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panMacroList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._panMacroList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panMacroList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 216);
            this._panMacroList_Toolbars_Dock_Area_Bottom.Name = "_panMacroList_Toolbars_Dock_Area_Bottom";
            this._panMacroList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(177, 0);
            this._panMacroList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbMacros;
            // 
            // _panMacroList_Toolbars_Dock_Area_Top
            // 
            this._panMacroList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panMacroList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panMacroList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._panMacroList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panMacroList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._panMacroList_Toolbars_Dock_Area_Top.Name = "_panMacroList_Toolbars_Dock_Area_Top";
            this._panMacroList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(177, 28);
            this._panMacroList_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbMacros;
            // 
            // panJet
            // 
            this.panJet.Controls.Add(this.panJet_Fill_Panel);
            this.panJet.Controls.Add(this._panJet_Toolbars_Dock_Area_Left);
            this.panJet.Controls.Add(this._panJet_Toolbars_Dock_Area_Right);
            this.panJet.Controls.Add(this._panJet_Toolbars_Dock_Area_Bottom);
            this.panJet.Controls.Add(this._panJet_Toolbars_Dock_Area_Top);
            this.panJet.Location = new System.Drawing.Point(0, 18);
            this.panJet.Name = "panJet";
            this.panJet.Size = new System.Drawing.Size(995, 73);
            this.panJet.TabIndex = 0;
            // 
            // panJet_Fill_Panel
            // 
            this.panJet_Fill_Panel.Controls.Add(this.tableLayoutPanel1);
            this.panJet_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.panJet_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panJet_Fill_Panel.Location = new System.Drawing.Point(0, 56);
            this.panJet_Fill_Panel.Name = "panJet_Fill_Panel";
            this.panJet_Fill_Panel.Size = new System.Drawing.Size(995, 17);
            this.panJet_Fill_Panel.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.fclJet, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnJetPerformance, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.jetPerformanceGauge1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(995, 17);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // btnJetPerformance
            // 
            this.btnJetPerformance.Location = new System.Drawing.Point(968, -6);
            this.btnJetPerformance.Margin = new System.Windows.Forms.Padding(0);
            this.btnJetPerformance.Name = "btnJetPerformance";
            this.btnJetPerformance.Size = new System.Drawing.Size(27, 23);
            this.btnJetPerformance.TabIndex = 2;
            this.btnJetPerformance.Text = "...";
            this.btnJetPerformance.UseVisualStyleBackColor = true;
            this.btnJetPerformance.Click += new System.EventHandler(this.btnJetPerformance_Click);
            // 
            // _panJet_Toolbars_Dock_Area_Left
            // 
            this._panJet_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panJet_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panJet_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._panJet_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panJet_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 56);
            this._panJet_Toolbars_Dock_Area_Left.Name = "_panJet_Toolbars_Dock_Area_Left";
            this._panJet_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 17);
            this._panJet_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbJet;
            // 
            // utbJet
            // 
            this.utbJet.DesignerFlags = 1;
            this.utbJet.DockWithinContainer = this.panJet;
            this.utbJet.ShowFullMenusDelay = 500;
            this.utbJet.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar3.DockedColumn = 0;
            ultraToolbar3.DockedRow = 0;
            ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool12,
            buttonTool13});
            ultraToolbar3.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar3.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Caption;
            ultraToolbar3.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            ultraToolbar3.Text = "UltraToolbar1";
            ultraToolbar4.DockedColumn = 0;
            ultraToolbar4.DockedRow = 1;
            ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool14,
            buttonTool15});
            ultraToolbar4.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar4.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Caption;
            ultraToolbar4.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnLeft;
            ultraToolbar4.Text = "UltraToolbar2";
            this.utbJet.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar3,
            ultraToolbar4});
            this.utbJet.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            appearance14.Image = global::ValreVex.AutoPilot.Properties.Resources.Play;
            buttonTool16.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool16.SharedPropsInternal.Caption = "&Run";
            appearance15.Image = global::ValreVex.AutoPilot.Properties.Resources.Stop;
            buttonTool17.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool17.SharedPropsInternal.Caption = "&Stop";
            appearance16.Image = global::ValreVex.AutoPilot.Properties.Resources.NewFlowchart;
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool18.SharedPropsInternal.Caption = "&New";
            appearance17.Image = global::ValreVex.AutoPilot.Properties.Resources.EditFlowchart;
            buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool19.SharedPropsInternal.Caption = "&Edit";
            appearance18.Image = global::ValreVex.AutoPilot.Properties.Resources.DeleteFlowchart;
            buttonTool20.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool20.SharedPropsInternal.Caption = "&Delete";
            popupMenuTool2.SharedPropsInternal.Caption = "FlowchartContextMenu";
            buttonTool23.InstanceProps.IsFirstInGroup = true;
            buttonTool26.InstanceProps.IsFirstInGroup = true;
            buttonTool27.InstanceProps.IsFirstInGroup = true;
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27});
            appearance13.Image = global::ValreVex.AutoPilot.Properties.Resources.Properties;
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool28.SharedPropsInternal.Caption = "&Properties";
            buttonTool29.SharedPropsInternal.Caption = "&Rename...";
            this.utbJet.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            popupMenuTool2,
            buttonTool28,
            buttonTool29});
            // 
            // _panJet_Toolbars_Dock_Area_Right
            // 
            this._panJet_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panJet_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panJet_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._panJet_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panJet_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(995, 56);
            this._panJet_Toolbars_Dock_Area_Right.Name = "_panJet_Toolbars_Dock_Area_Right";
            this._panJet_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 17);
            this._panJet_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbJet;
            // 
            // _panJet_Toolbars_Dock_Area_Bottom
            // 
            this._panJet_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panJet_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panJet_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._panJet_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panJet_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 73);
            this._panJet_Toolbars_Dock_Area_Bottom.Name = "_panJet_Toolbars_Dock_Area_Bottom";
            this._panJet_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(995, 0);
            this._panJet_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbJet;
            // 
            // _panJet_Toolbars_Dock_Area_Top
            // 
            this._panJet_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panJet_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panJet_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._panJet_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panJet_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._panJet_Toolbars_Dock_Area_Top.Name = "_panJet_Toolbars_Dock_Area_Top";
            this._panJet_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(995, 56);
            this._panJet_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbJet;
            // 
            // panVirtualChannels
            // 
            this.panVirtualChannels.Controls.Add(this.panVirtualChannels_Fill_Panel);
            this.panVirtualChannels.Controls.Add(this._panVirtualChannels_Toolbars_Dock_Area_Left);
            this.panVirtualChannels.Controls.Add(this._panVirtualChannels_Toolbars_Dock_Area_Right);
            this.panVirtualChannels.Controls.Add(this._panVirtualChannels_Toolbars_Dock_Area_Bottom);
            this.panVirtualChannels.Controls.Add(this._panVirtualChannels_Toolbars_Dock_Area_Top);
            this.panVirtualChannels.Location = new System.Drawing.Point(0, 18);
            this.panVirtualChannels.Name = "panVirtualChannels";
            this.panVirtualChannels.Size = new System.Drawing.Size(995, 73);
            this.panVirtualChannels.TabIndex = 0;
            // 
            // panVirtualChannels_Fill_Panel
            // 
            this.panVirtualChannels_Fill_Panel.Controls.Add(this.vclVirtualChannels);
            this.panVirtualChannels_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.panVirtualChannels_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panVirtualChannels_Fill_Panel.Location = new System.Drawing.Point(0, 56);
            this.panVirtualChannels_Fill_Panel.Name = "panVirtualChannels_Fill_Panel";
            this.panVirtualChannels_Fill_Panel.Size = new System.Drawing.Size(995, 17);
            this.panVirtualChannels_Fill_Panel.TabIndex = 0;
            // 
            // _panVirtualChannels_Toolbars_Dock_Area_Left
            // 
            this._panVirtualChannels_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panVirtualChannels_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._panVirtualChannels_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._panVirtualChannels_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panVirtualChannels_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 56);
            this._panVirtualChannels_Toolbars_Dock_Area_Left.Name = "_panVirtualChannels_Toolbars_Dock_Area_Left";
            this._panVirtualChannels_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 17);
            this._panVirtualChannels_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbVirtualChannels;
            // 
            // utbVirtualChannels
            // 
            this.utbVirtualChannels.DesignerFlags = 1;
            this.utbVirtualChannels.DockWithinContainer = this.panVirtualChannels;
            this.utbVirtualChannels.ShowFullMenusDelay = 500;
            this.utbVirtualChannels.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar5.DockedColumn = 0;
            ultraToolbar5.DockedRow = 0;
            ultraToolbar5.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool30,
            buttonTool31});
            ultraToolbar5.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar5.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar5.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Caption;
            ultraToolbar5.ShowInToolbarList = false;
            ultraToolbar5.Text = "UltraToolbar1";
            ultraToolbar6.DockedColumn = 0;
            ultraToolbar6.DockedRow = 1;
            ultraToolbar6.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool32});
            ultraToolbar6.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar6.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar6.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Caption;
            ultraToolbar6.ShowInToolbarList = false;
            ultraToolbar6.Text = "UltraToolbar2";
            this.utbVirtualChannels.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar5,
            ultraToolbar6});
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
		}




        private Panel panMacroList_Fill_Panel;
        private Controls.JetPerformanceGauge jetPerformanceGauge2;
    }
}
