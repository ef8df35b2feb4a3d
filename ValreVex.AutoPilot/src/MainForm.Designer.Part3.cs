using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot
{
	internal partial class MainForm : Form, CustomViews.IDefaultViewService, IStatusbarHost, System.ComponentModel.ISynchronizeInvoke, Jet.Engine.ICustomViewDisplayer, Logging.ISplashScreen
	{
		///<summary>
		///This method contains the statements that from part 3 of the code gets executed when the method InitializeComponent is called.
		///</summary>
		private void InitializeComponentPart3()
		{
			//***********************************************************************
			//*********** SECTION  START:::  Constructor INC - [3/3] ****************
			//***********************************************************************
			Infragistics.Win.UltraWinToolbars.UltraToolbar utbarMain_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu_PopupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu_PopupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu_PopupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ToolsMenu_PopupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool HelpMenu_PopupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool DiagnosticsMenu_PopupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("DiagnosticsMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainToolBar");
			Infragistics.Win.UltraWinToolbars.StateButtonTool LockAutoPilotConfig_MainToobarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LockAutoPilotConfiguration", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool Connect_MainToobarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Connect");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectBackup_MainToolbarBtnTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectBackup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectAs_MainToobarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool Disconnect_MainToobarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Disconnect");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewNetwork_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewARCSoloNetwork_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewARCSoloNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool AddNewArcherNetwork_MainMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddNewArcherNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewArc16Network_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewArc16Network");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewGscSite_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewGscSite");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewNetworkDevice_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewNetworkDevice");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewCustomView_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewReport_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewReport");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewFlowchart_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFlowchart");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewVirtualChannel_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewVirtualChannel");
			Infragistics.Win.UltraWinToolbars.ButtonTool AddAlarm_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddAlarm");
			Infragistics.Win.UltraWinToolbars.ButtonTool AddEvent_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddEvent");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditNetwork_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditARCSoloNetwork_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditARCSoloNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditArcherNetwork_MainMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditArcherNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditArc16Network_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditArc16Network");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditGscSite_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditGscSite");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditNetworkDevice_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditNetworkDevice");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEditCustomView_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEditReport_MainToolbarBtnTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditReport");
			Infragistics.Win.UltraWinToolbars.ButtonTool ToolsJet_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsJet");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewResources_MainToolbarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewResources", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewAllAlarms_MainToolbarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewAllAlarms", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewEvents_MainToolbarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewEvents", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMacros_MainToolbarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewMacros", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewJet_MainToolbarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewJet", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewVirtualChannels_MainToolbarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewVirtualChannels", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewNavigator_MainToolbarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewNavigator", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool EnableLogging_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EnableLogging", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool LogNow_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogNow");
			Infragistics.Win.UltraWinToolbars.ButtonTool TakeCapture_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("TakeCapture");
			Infragistics.Win.UltraWinToolbars.ButtonTool SyncConfiguration_MainToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SyncConfiguration");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool fileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileNew_MenuPopupMenutool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileNewMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileOpen_MenuPopupMenutool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileOpenMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool Connect_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Connect");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectBackup_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectBackup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectAs_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool Disconnect_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Disconnect");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectionDetails_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectionDetails");
			Infragistics.Win.UltraWinToolbars.ButtonTool GscUnitProperties_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GscUnitProperties");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlusBusStatus_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlusBusStatus");
			Infragistics.Win.UltraWinToolbars.ButtonTool Print_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintPreview_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreview");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintPreviewNewWindow_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreviewNewWindow");
			Infragistics.Win.UltraWinToolbars.ButtonTool ClearCache_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearCache");
			Infragistics.Win.UltraWinToolbars.StateButtonTool LockAutoPilotConfig_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LockAutoPilotConfiguration", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool FileExit_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool editMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditNetwork_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditARCSoloNetwork_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMenuARCSoloNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditArcherNetwork_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddNewArcherNetworkMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditArc16Network_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditArc16Network");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditGscSite_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditGscSite");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditNetworkDevice_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditNetworkDevice");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditCustomView_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditReport_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditReport");
			Infragistics.Win.UltraWinToolbars.ButtonTool Rename_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConfigureLogging_MenubButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigureLogging");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditLinkCustomView_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditLinkCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditUnlinkCustomView_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditUnlinkCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool viewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewResources_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewResources", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewEvents_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewEvents", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewAllAlarms_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewAllAlarms", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMacros_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewMacros", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewJet_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewJet", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewVirtualChannels_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewVirtualChannels", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewNavigator_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewNavigator", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ResetWindows_MenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetWindows");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewNetworkAlarms_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewNetworkAlarms");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewSiteAlarms_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewSiteAlarms");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FullScreen_StateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FullScreen", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewApplicationEventLog_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewApplicationEventLog");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool toolsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool AddAlarm_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddAlarm");
			Infragistics.Win.UltraWinToolbars.ButtonTool AddEvent_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddEvent");
			Infragistics.Win.UltraWinToolbars.StateButtonTool EnableLogging_ToolMenuButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EnableLogging", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool LogNow_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogNow");
			Infragistics.Win.UltraWinToolbars.ButtonTool TakeCapture_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("TakeCapture");
			Infragistics.Win.UltraWinToolbars.ButtonTool AlarmMuting_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlarmMuting");
			Infragistics.Win.UltraWinToolbars.ButtonTool AlarmRelationships_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlarmRelationships");
			Infragistics.Win.UltraWinToolbars.ButtonTool Export_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.UltraWinToolbars.ButtonTool Archive_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Archive");
			Infragistics.Win.UltraWinToolbars.ButtonTool ScheduleReport_ToolMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ScheduleReport");
			Infragistics.Win.UltraWinToolbars.ButtonTool Jet_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsJet");
			Infragistics.Win.UltraWinToolbars.ButtonTool Customize_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize");
			Infragistics.Win.UltraWinToolbars.ButtonTool Options_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool helpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpContents_HelpMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpContents");
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpLicensing_HelpMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLicensing");
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpAbout_HelpMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpAbout");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileNew_ToolbarFileNewPopupMenutool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileNewMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewNetwork_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewARCSoloNetwork_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewARCSoloNetworkMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool AddNewArcherNetwork_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddNewArcherNetworkMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewArc16Network_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewArc16Network");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewGscSite_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewGscSite");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewNetworkDevice_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewNetworkDevice");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewCustomView_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewReport_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewReport");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewFlowchart_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFlowchart");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewVirtualChannel_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewVirtualChannel");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool FileOpen_ToolbarFileOpenPopupMenutool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileOpenMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenDefaultView_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDefaultView");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenDefaultViewNewWindow_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDefaultViewNewWindow");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenCustomView_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenCustomViewNewWindow_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCustomViewNewWindow");
			Infragistics.Win.UltraWinToolbars.ButtonTool Connect_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Connect");
			Infragistics.Win.Appearance appearance642 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectAs_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectAs");
			Infragistics.Win.Appearance appearance595 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Disconnect_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Disconnect");
			Infragistics.Win.Appearance appearance630 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Print_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance appearance644 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Print_ToolbarTextOnlyButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintTo");
			Infragistics.Win.Appearance appearance4382 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintPreview_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreview");
			Infragistics.Win.Appearance appearance632 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintPreviewNewWindow_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreviewNewWindow");
			Infragistics.Win.Appearance appearance401 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenDefaultView_ToolbarPopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDefaultView");
			Infragistics.Win.Appearance appearance594 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenDefaultViewNewWindow_ToolbarPopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDefaultViewNewWindow");
			Infragistics.Win.Appearance appearance206 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenCustomView_ToolbarPopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCustomView");
			Infragistics.Win.Appearance appearance394 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenCustomViewNewWindow_ToolbarPopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenCustomViewNewWindow");
			Infragistics.Win.Appearance appearance3129 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance284 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Edit_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditNetwork");
			Infragistics.Win.Appearance appearance280 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Edit_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditReport");
			Infragistics.Win.Appearance appearance375 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Edit_ToolbarButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCustomView");
			Infragistics.Win.Appearance appearance376 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Edit_ToolbarButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditNetwork");
			Infragistics.Win.Appearance appearance715 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Edit_ToolbarButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditReport");
			Infragistics.Win.Appearance appearance470 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Edit_ToolbarButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditCustomView");
			Infragistics.Win.Appearance appearance2954 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Rename_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewNetworkAlarms_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewNetworkAlarms");
			Infragistics.Win.Appearance appearance2887 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewSiteAlarms_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewSiteAlarms");
			Infragistics.Win.Appearance appearance2188 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ToolsOptions_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
			Infragistics.Win.UltraWinToolbars.ButtonTool ReportScheduler_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ScheduleReport");
			Infragistics.Win.Appearance appearance378 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Tools_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddEvent");
			Infragistics.Win.Appearance appearance457 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Tools_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddAlarm");
			Infragistics.Win.Appearance appearance290 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Help_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpContents");
			Infragistics.Win.Appearance appearance588 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpSearch_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpSearch");
			Infragistics.Win.Appearance appearance478 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpAbout_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpAbout");
			Infragistics.Win.UltraWinToolbars.ButtonTool New_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewNetwork");
			Infragistics.Win.Appearance appearance579 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool New_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewReport");
			Infragistics.Win.Appearance appearance454 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool New_ToolbarButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCustomView");
			Infragistics.Win.Appearance appearance461 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool File_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
			Infragistics.Win.UltraWinToolbars.ButtonTool ToolsCustomize_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewNavigator_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewResources", "");
			Infragistics.Win.Appearance appearance212 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewEvents_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewEvents", "");
			Infragistics.Win.Appearance appearance221 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewAlarms_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewAllAlarms", "");
			Infragistics.Win.Appearance appearance226 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewApplicationEventLog_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewApplicationEventLog");
			Infragistics.Win.Appearance appearance238 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool viewPopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NavViewPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEdit_OpenButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool Rename_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool FlexNewFolder_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlexNewFolder");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool NavSortBy_ButtonTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SortBy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Open_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextShowView");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenNewWindow_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextShowInNewWindow");
			Infragistics.Win.UltraWinToolbars.ButtonTool Open_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextShowView");
			Infragistics.Win.Appearance appearance2001 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenNewWindow_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextShowInNewWindow");
			Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool reportPopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NavReportPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEdit_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditReport");
			Infragistics.Win.UltraWinToolbars.ButtonTool Rename_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool FlexNewFolder_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlexNewFolder");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool NavSortBy_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SortBy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Print_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool Print_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintPreview_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreview");
			Infragistics.Win.UltraWinToolbars.ButtonTool PrintPreviewNewWindow_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreviewNewWindow");
			Infragistics.Win.UltraWinToolbars.ButtonTool NavSchedule_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ScheduleReport");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool networkPopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NavNetworkPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewNetworkAlarms_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewNetworkAlarms");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEditARCPlus_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEditArcSolo_NavNetworkPopUp = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditARCSoloNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEditArcher_NavNetworkPopUp = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditArcherNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEditArc16_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditArc16");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEditGscSite_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditGscSite");
			Infragistics.Win.UltraWinToolbars.ButtonTool Rename_ContextButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool Connect_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Connect");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectBackup_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectBackup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectAs_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool Disconnect_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Disconnect");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectionDetials_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectionDetails");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool sitePopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NavSitePopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewSiteAlarms_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewSiteAlarms");
			Infragistics.Win.UltraWinToolbars.ButtonTool AddEvent_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddEvent");
			Infragistics.Win.UltraWinToolbars.ButtonTool AddAlarm_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddAlarm");
			Infragistics.Win.UltraWinToolbars.ButtonTool Connect_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Connect");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectBackup_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectBackup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectAs_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool Disconnect_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Disconnect");
			Infragistics.Win.UltraWinToolbars.ButtonTool SyncConfiguration_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SyncConfiguration");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectionDetails_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectionDetails");
			Infragistics.Win.UltraWinToolbars.ButtonTool PlusBusStatus_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlusBusStatus");
			Infragistics.Win.UltraWinToolbars.ButtonTool PollChannels_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PollChannels");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenDefaultView_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDefaultView");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenDefaultViewNewWindow_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDefaultViewNewWindow");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditLink_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditLinkCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditUnlink_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditUnlinkCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool LogNow_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogNow");
			Infragistics.Win.UltraWinToolbars.ButtonTool TakeCapture_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("TakeCapture");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConfigureLogging_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigureLogging");
			Infragistics.Win.UltraWinToolbars.ButtonTool delete_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewBaseStationChannel = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBaseStationChannel");
			Infragistics.Win.UltraWinToolbars.ButtonTool FlexNewFolder_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlexNewFolder");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool NavSortBy_ButtonTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SortBy");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewReport_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewReport");
			Infragistics.Win.Appearance appearance444 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextNewView_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewView");
			Infragistics.Win.Appearance appearance445 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectionDetails_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectionDetails");
			Infragistics.Win.Appearance appearance667 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewNetworkDevice_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewNetworkDevice");
			Infragistics.Win.Appearance appearance688 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditNetworkDevice_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditNetworkDevice");
			Infragistics.Win.Appearance appearance2887111 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool networkDevicePopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NavNetworkDevicePopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool PopupProperties_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PopupEditNetworkDevice");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConfigureLogging_PopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigureLogging");
			Infragistics.Win.UltraWinToolbars.ButtonTool LogNow_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogNow");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_PopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool FlexNewFolder_PopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlexNewFolder");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool NavSortBy_PopupButtonTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SortBy");
			Infragistics.Win.UltraWinToolbars.ButtonTool PopupProperties_PopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PopupEditNetworkDevice");
			Infragistics.Win.Appearance appearance2591 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewMacros_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewMacros", "");
			Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool EnableLogging_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EnableLogging", "");
			Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ClearSavedSiteConfiguration_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearCache");
			Infragistics.Win.UltraWinToolbars.StateButtonTool LockAutoPilotConfig_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LockAutoPilotConfiguration", "");
			Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool LogNow_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogNow");
			Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ConfigureLogging_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigureLogging");
			Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Export_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool Archive_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Archive");
			Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool PlusBusStatus_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PlusBusStatus");
			Infragistics.Win.UltraWinToolbars.StateButtonTool FullScreen_ToolbarStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FullScreen", "");
			Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool AlarmMuting_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlarmMuting");
			Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool AlarmRelationships_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlarmRelationships");
			Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewGscSite_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewGscSite");
			Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool GscUnitProperties_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GscUnitProperties");
			Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditGscSite_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditGscSite");
			Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool diagnostics = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("DiagnosticsMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool TrafficMonitor_DiagnosticsButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("TrafficMonitor");
			Infragistics.Win.UltraWinToolbars.ButtonTool JetDiagnostics_DiagnosticsButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("JetDiagnostics");
			Infragistics.Win.UltraWinToolbars.ButtonTool GDIException_DiagnosticsButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GDI+ Exception");
			Infragistics.Win.UltraWinToolbars.ButtonTool TrafficMonitor_DiagnosticsButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TrafficMonitor");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewArc16Network_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewArc16Network");
			Infragistics.Win.Appearance appearance139 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditArc16_ToobarBButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditArc16Network");
			Infragistics.Win.Appearance appearance141 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextEditArc16_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditArc16");
			Infragistics.Win.Appearance appearance138 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditGscSite_PopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditGscSite");
			Infragistics.Win.Appearance appearance1888 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectBackup_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectBackup");
			Infragistics.Win.Appearance appearance124 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool newGscSit_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewGscSite");
			Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextNewArcPlusNetwork_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewArcPlusNetwork");
			Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewArc16Network_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewArc16Network");
			Infragistics.Win.Appearance appearance136 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewNetworkDevice_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewNetworkDevice");
			Infragistics.Win.Appearance appearance161 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool sitePopup1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SiteFolderPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewArc16Network_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewArc16Network");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewArcPlusNetwork_SitePopup = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewArcPlusNetwork");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewGscSite_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewGscSite");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextNewArcSoloNetwork = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewARCSoloNetworkMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool ContextNewArcherNetwork = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddNewArcherNetworkMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool networkDevicePopup1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NetworkDeviceFolderPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewNetworkDevice_ContextButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewNetworkDevice");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool reportPopup1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReportFolderPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewReport_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewReport");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool customViewPopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CustomViewFolderPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool New_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextNewView");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool gscSitePopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GscSitePopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewSiteAlarms_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewSiteAlarms");
			Infragistics.Win.UltraWinToolbars.ButtonTool Edit_GSCPopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ContextEditGscSite");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConfigureLogging_GSCContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigureLogging");
			Infragistics.Win.UltraWinToolbars.ButtonTool Rename_ContextButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditLink_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditLinkCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditUnlink_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditUnlinkCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool Connect_ContextButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Connect");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectBackup_ContextButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectBackup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectAs_ContextButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool Disconnect_ContextButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Disconnect");
			Infragistics.Win.UltraWinToolbars.ButtonTool LogNow_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogNow");
			Infragistics.Win.UltraWinToolbars.ButtonTool ConnectionDetails_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConnectionDetails");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool gscUnitPopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("GscUnitPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenDefaultView_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDefaultView");
			Infragistics.Win.UltraWinToolbars.ButtonTool OpenDefaultViewNewWindow_ContextButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenDefaultViewNewWindow");
			Infragistics.Win.UltraWinToolbars.ButtonTool GscUnitPropertieso_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GscUnitProperties");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditLink_ContextButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditLinkCustomView");
			Infragistics.Win.Appearance appearance435 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance436 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditUnlink_ContextButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditUnlinkCustomView");
			Infragistics.Win.Appearance appearance437 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool HelpLicensing_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpLicensing");
			Infragistics.Win.UltraWinToolbars.ButtonTool Jet_ToolsJetButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsJet");
			Infragistics.Win.Appearance appearance308 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewJet_ToolJetStateButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewJet", "");
			Infragistics.Win.Appearance appearance325 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewJetChart_ToolsJetButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFlowchart");
			Infragistics.Win.Appearance appearance349 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool JetDiagnostics_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("JetDiagnostics");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewVirtualChannel_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewVirtualChannel");
			Infragistics.Win.Appearance appearance352 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewVirtualChannels_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewVirtualChannels", "");
			Infragistics.Win.Appearance appearance350 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewArcSoloNetwork_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewARCSoloNetwork");
			Infragistics.Win.Appearance appearance389 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditArcSolo_btnButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditARCSoloNetwork");
			Infragistics.Win.Appearance appearance390 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditArcSolo_btnButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMenuARCSoloNetwork");
			Infragistics.Win.Appearance appearance391 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool NewArcSoloNetwork_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewARCSoloNetworkMenu");
			Infragistics.Win.Appearance appearance392 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool SyncConfiguration_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SyncConfiguration");
			Infragistics.Win.Appearance appearance393 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool GDIException_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GDI+ Exception");
			Infragistics.Win.UltraWinToolbars.ButtonTool flexNewFolder_ContextButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlexNewFolder");
			Infragistics.Win.Appearance appearance384 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool flexFolderPopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FlexFolderPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewBlankCustomView = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBlankCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool FlexNewFolder_ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlexNewFolder");
			Infragistics.Win.UltraWinToolbars.ButtonTool Rename_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool sortBY = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SortBy");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditLink_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditLinkCustomView");
			Infragistics.Win.UltraWinToolbars.ButtonTool EditUnlink_ContextButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditUnlinkCustomView");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool flexNewFolderPopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FlexNewFolderPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool flexNewFolder_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlexNewFolder");
			Infragistics.Win.UltraWinToolbars.ButtonTool Rename_ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewNavigator_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewNavigator", "");
			Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool reportPopup2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SortBy");
			Infragistics.Win.UltraWinToolbars.ButtonTool AlphabeticalOption_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortByAlphabetical");
			Infragistics.Win.UltraWinToolbars.ButtonTool CategoryOption_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortByCategory");
			Infragistics.Win.UltraWinToolbars.ButtonTool Alphabetical_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortByAlphabetical");
			Infragistics.Win.UltraWinToolbars.ButtonTool Category_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortByCategory");
			Infragistics.Win.UltraWinToolbars.ButtonTool Delete_ButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteFolder");
			Infragistics.Win.UltraWinToolbars.ButtonTool NewBlankCustomView_Button = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBlankCustomView");
			Infragistics.Win.Appearance appearance428 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance420 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool res_ResetWindowsButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetWindows");
			Infragistics.Win.UltraWinToolbars.ButtonTool Connect_ToolsMenuButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PollChannels");
			Infragistics.Win.Appearance appearance3394 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool navigatorDefaultPopup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("NavigatorDefaultPopup");
			Infragistics.Win.UltraWinToolbars.ButtonTool FlexNewFolder_ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FlexNewFolder");
			Infragistics.Win.UltraWinToolbars.ButtonTool TakeCapture_ToolsButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("TakeCapture");
			Infragistics.Win.Appearance appearance148 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool AddArcherNetwork_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddNewArcherNetwork");
			Infragistics.Win.Appearance appearance395 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool AddArcherNetwork_ToolbarButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddNewArcherNetworkMenu");
			Infragistics.Win.Appearance appearance396 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool EditArcherNetwork_ToolbarButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditArcherNetwork");
			Infragistics.Win.Appearance appearance397 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool EditArcherContext_BtnTool = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("EditArcherNetworkContext");
			Infragistics.Win.Appearance appearance398 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.ButtonTool NewBaseStationChannel_PopupButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBaseStationChannel");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			//****************** --------------------- ******************
			//****************** INSTANCE CONSTRUCTORS ******************
			//****************** --------------------- ******************
			this.utbMain.DockWithinContainer = this;
			this.utbMain.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.utbMain.SaveSettingsFormat = Infragistics.Win.SaveSettingsFormat.Xml;
			this.utbMain.SettingsKey = "MainForm.utbMain";
			this.utbMain.ShowFullMenusDelay = 500;
			this.utbMain.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
			utbarMain_Toolbar.DockedColumn = 0;
			utbarMain_Toolbar.DockedRow = 0;
			utbarMain_Toolbar.IsMainMenuBar = true;
			utbarMain_Toolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileMenu_PopupMenuTool,
            EditMenu_PopupMenuTool,
            ViewMenu_PopupMenuTool,
            ToolsMenu_PopupMenuTool,
            HelpMenu_PopupMenuTool,
            DiagnosticsMenu_PopupMenuTool});
			utbarMain_Toolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			utbarMain_Toolbar.Text = "Main Menu";
			ultraToolbar3.DockedColumn = 0;
			ultraToolbar3.DockedRow = 1;
			Connect_MainToobarButtonTool.InstanceProps.IsFirstInGroup = true;
			NewNetwork_MainToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			NewCustomView_MainToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			AddAlarm_MainToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			EditNetwork_MainToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			ContextEditCustomView_MainToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			ToolsJet_MainToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			ViewResources_MainToolbarStateButtonTool.Checked = true;
			ViewResources_MainToolbarStateButtonTool.InstanceProps.IsFirstInGroup = true;
			ViewAllAlarms_MainToolbarStateButtonTool.Checked = true;
			ViewEvents_MainToolbarStateButtonTool.Checked = true;
			ViewMacros_MainToolbarStateButtonTool.Checked = true;
			ViewJet_MainToolbarStateButtonTool.Checked = true;
			ViewVirtualChannels_MainToolbarStateButtonTool.Checked = true;
			ViewNavigator_MainToolbarStateButtonTool.Checked = true;
			EnableLogging_MainToolbarButtonTool.Checked = true;
			EnableLogging_MainToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            LockAutoPilotConfig_MainToobarStateButtonTool,
            Connect_MainToobarButtonTool,
            ConnectBackup_MainToolbarBtnTool,
            ConnectAs_MainToobarButtonTool,
            Disconnect_MainToobarButtonTool,
            NewNetwork_MainToolbarButtonTool,
            NewARCSoloNetwork_MainToolbarButtonTool,
            AddNewArcherNetwork_MainMenu,
            NewArc16Network_MainToolbarButtonTool,
            NewGscSite_MainToolbarButtonTool,
            NewNetworkDevice_MainToolbarButtonTool,
            NewCustomView_MainToolbarButtonTool,
            NewReport_MainToolbarButtonTool,
            NewFlowchart_MainToolbarButtonTool,
            NewVirtualChannel_MainToolbarButtonTool,
            AddAlarm_MainToolbarButtonTool,
            AddEvent_MainToolbarButtonTool,
            EditNetwork_MainToolbarButtonTool,
            EditARCSoloNetwork_MainToolbarButtonTool,
            EditArcherNetwork_MainMenu,
            EditArc16Network_MainToolbarButtonTool,
            EditGscSite_MainToolbarButtonTool,
            EditNetworkDevice_MainToolbarButtonTool,
            ContextEditCustomView_MainToolbarButtonTool,
            ContextEditReport_MainToolbarBtnTool,
            ToolsJet_MainToolbarButtonTool,
            ViewResources_MainToolbarStateButtonTool,
            ViewAllAlarms_MainToolbarStateButtonTool,
            ViewEvents_MainToolbarStateButtonTool,
            ViewMacros_MainToolbarStateButtonTool,
            ViewJet_MainToolbarStateButtonTool,
            ViewVirtualChannels_MainToolbarStateButtonTool,
            ViewNavigator_MainToolbarStateButtonTool,
            EnableLogging_MainToolbarButtonTool,
            LogNow_ButtonTool,
            TakeCapture_ButtonTool,
            SyncConfiguration_MainToolbarButtonTool});
			ultraToolbar3.Text = "Main Toolbar";
			this.utbMain.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            utbarMain_Toolbar,
            ultraToolbar3});
			fileMenu.SharedPropsInternal.Caption = "&File";
			fileMenu.SharedPropsInternal.Category = "Built-in Menus";
			Connect_MenuButtonTool.InstanceProps.IsFirstInGroup = true;
			ConnectionDetails_ButtonTool.InstanceProps.IsFirstInGroup = true;
			Print_MenuButtonTool.InstanceProps.IsFirstInGroup = true;
			ClearCache_ButtonTool.InstanceProps.IsFirstInGroup = true;
			FileExit_MenuButtonTool.InstanceProps.IsFirstInGroup = true;
			fileMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileNew_MenuPopupMenutool,
            FileOpen_MenuPopupMenutool,
            Connect_MenuButtonTool,
            ConnectBackup_MenuButtonTool,
            ConnectAs_MenuButtonTool,
            Disconnect_MenuButtonTool,
            ConnectionDetails_ButtonTool,
            GscUnitProperties_ButtonTool,
            PlusBusStatus_MenuButtonTool,
            Print_MenuButtonTool,
            PrintPreview_MenuButtonTool,
            PrintPreviewNewWindow_MenuButtonTool,
            ClearCache_ButtonTool,
            LockAutoPilotConfig_MenuButtonTool,
            FileExit_MenuButtonTool});
			editMenu.SharedPropsInternal.Caption = "&Edit";
			editMenu.SharedPropsInternal.Category = "Built-in Menus";
			EditCustomView_MenuButtonTool.InstanceProps.IsFirstInGroup = true;
			Rename_MenuButtonTool.InstanceProps.IsFirstInGroup = true;
			EditLinkCustomView_MenuButtonTool.InstanceProps.IsFirstInGroup = true;
			Delete_MenuButtonTool.InstanceProps.IsFirstInGroup = true;
			editMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            EditNetwork_MenuButtonTool,
            EditARCSoloNetwork_MenuButtonTool,
            EditArcherNetwork_MenuButtonTool,
            EditArc16Network_MenuButtonTool,
            EditGscSite_MenuButtonTool,
            EditNetworkDevice_MenuButtonTool,
            EditCustomView_MenuButtonTool,
            EditReport_MenuButtonTool,
            Rename_MenuButtonTool,
            ConfigureLogging_MenubButtonTool,
            EditLinkCustomView_MenuButtonTool,
            EditUnlinkCustomView_MenuButtonTool,
            Delete_MenuButtonTool});
			viewMenu.SharedPropsInternal.Caption = "&View";
			viewMenu.SharedPropsInternal.Category = "Built-in Menus";
			ViewResources_MenuButtonTool.Checked = true;
			ViewEvents_MenuButtonTool.Checked = true;
			ViewAllAlarms_MenuButtonTool.Checked = true;
			ViewMacros_MenuButtonTool.Checked = true;
			ViewJet_MenuButtonTool.Checked = true;
			ViewVirtualChannels_MenuButtonTool.Checked = true;
			ViewNavigator_MenuButtonTool.Checked = true;
			ResetWindows_MenuButtonTool.InstanceProps.IsFirstInGroup = true;
			ViewNetworkAlarms_ButtonTool.InstanceProps.IsFirstInGroup = true;
			FullScreen_StateButtonTool.InstanceProps.IsFirstInGroup = true;
			viewMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ViewResources_MenuButtonTool,
            ViewEvents_MenuButtonTool,
            ViewAllAlarms_MenuButtonTool,
            ViewMacros_MenuButtonTool,
            ViewJet_MenuButtonTool,
            ViewVirtualChannels_MenuButtonTool,
            ViewNavigator_MenuButtonTool,
            ResetWindows_MenuButtonTool,
            ViewNetworkAlarms_ButtonTool,
            ViewSiteAlarms_ButtonTool,
            FullScreen_StateButtonTool,
            ViewApplicationEventLog_ButtonTool});
			toolsMenu.SharedPropsInternal.Caption = "&Tools";
			toolsMenu.SharedPropsInternal.Category = "Built-in Menus";
			EnableLogging_ToolMenuButtonTool.Checked = true;
			EnableLogging_ToolMenuButtonTool.InstanceProps.IsFirstInGroup = true;
			Export_ToolsMenuButtonTool.InstanceProps.IsFirstInGroup = true;
			ScheduleReport_ToolMenuButtonTool.InstanceProps.IsFirstInGroup = true;
			Jet_ToolsMenuButtonTool.InstanceProps.IsFirstInGroup = true;
			Customize_ToolsMenuButtonTool.InstanceProps.IsFirstInGroup = true;
			toolsMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            AddAlarm_ButtonTool,
            AddEvent_ButtonTool,
            EnableLogging_ToolMenuButtonTool,
            LogNow_ToolsMenuButtonTool,
            TakeCapture_ToolsMenuButtonTool,
            AlarmMuting_ToolsMenuButtonTool,
            AlarmRelationships_ToolsMenuButtonTool,
            Export_ToolsMenuButtonTool,
            Archive_ToolsMenuButtonTool,
            ScheduleReport_ToolMenuButtonTool,
            Jet_ToolsMenuButtonTool,
            Customize_ToolsMenuButtonTool,
            Options_ToolsMenuButtonTool});
			helpMenu.SharedPropsInternal.Caption = "&Help";
			helpMenu.SharedPropsInternal.Category = "Built-in Menus";
			HelpLicensing_HelpMenuButtonTool.InstanceProps.IsFirstInGroup = true;
			HelpAbout_HelpMenuButtonTool.InstanceProps.IsFirstInGroup = true;
			helpMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            HelpContents_HelpMenuButtonTool,
            HelpLicensing_HelpMenuButtonTool,
            HelpAbout_HelpMenuButtonTool});
			FileNew_ToolbarFileNewPopupMenutool.SharedPropsInternal.Caption = "&New";
			FileNew_ToolbarFileNewPopupMenutool.SharedPropsInternal.Category = "Built-in Menus";
			NewCustomView_ToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			NewFlowchart_ToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			FileNew_ToolbarFileNewPopupMenutool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            NewNetwork_ToolbarButtonTool,
            NewARCSoloNetwork_ToolbarButtonTool,
            AddNewArcherNetwork_ToolbarButtonTool,
            NewArc16Network_ToolbarButtonTool,
            NewGscSite_ToolbarButtonTool,
            NewNetworkDevice_ToolbarButtonTool,
            NewCustomView_ToolbarButtonTool,
            NewReport_ToolbarButtonTool,
            NewFlowchart_ToolbarButtonTool,
            NewVirtualChannel_ToolbarButtonTool});
			FileOpen_ToolbarFileOpenPopupMenutool.SharedPropsInternal.Caption = "&Open";
			FileOpen_ToolbarFileOpenPopupMenutool.SharedPropsInternal.Category = "Built-in Menus";
			OpenCustomView_ToolbarButtonTool.InstanceProps.IsFirstInGroup = true;
			FileOpen_ToolbarFileOpenPopupMenutool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            OpenDefaultView_ToolbarButtonTool,
            OpenDefaultViewNewWindow_ToolbarButtonTool,
            OpenCustomView_ToolbarButtonTool,
            OpenCustomViewNewWindow_ToolbarButtonTool});
			appearance642.Image = global::ValreVex.AutoPilot.Properties.Resources.Connect;
			Connect_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance642;
			Connect_ToolbarButtonTool.SharedPropsInternal.Caption = "&Connect";
			Connect_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			appearance595.Image = global::ValreVex.AutoPilot.Properties.Resources.ConnectAs;
			ConnectAs_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance595;
			ConnectAs_ToolbarButtonTool.SharedPropsInternal.Caption = "Connect &As...";
			ConnectAs_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			ConnectAs_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "Connect As";
			appearance630.Image = global::ValreVex.AutoPilot.Properties.Resources.Disconnect;
			Disconnect_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance630;
			Disconnect_ToolbarButtonTool.SharedPropsInternal.Caption = "&Disconnect";
			Disconnect_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			appearance644.Image = global::ValreVex.AutoPilot.Properties.Resources.Print;
			Print_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance644;
			Print_ToolbarButtonTool.SharedPropsInternal.Caption = "&Print";
			Print_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			appearance4382.Image = global::ValreVex.AutoPilot.Properties.Resources.Print;
			Print_ToolbarTextOnlyButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance4382;
			Print_ToolbarTextOnlyButtonTool.SharedPropsInternal.Caption = "Print...";
			Print_ToolbarTextOnlyButtonTool.SharedPropsInternal.Category = "File";
			Print_ToolbarTextOnlyButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			appearance632.Image = global::ValreVex.AutoPilot.Properties.Resources.PrintPreview;
			PrintPreview_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance632;
			PrintPreview_ToolbarButtonTool.SharedPropsInternal.Caption = "Print Pre&view";
			PrintPreview_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			appearance401.Image = global::ValreVex.AutoPilot.Properties.Resources.PrintPreview;
			PrintPreviewNewWindow_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance401;
			PrintPreviewNewWindow_ToolbarButtonTool.SharedPropsInternal.Caption = "Print Preview in New &Window";
			PrintPreviewNewWindow_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			PrintPreviewNewWindow_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "Print Preview in New Window";
			appearance594.Image = global::ValreVex.AutoPilot.Properties.Resources.OpenDefaultView;
			OpenDefaultView_ToolbarPopupButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance594;
			OpenDefaultView_ToolbarPopupButtonTool.SharedPropsInternal.Caption = "&Default View";
			OpenDefaultView_ToolbarPopupButtonTool.SharedPropsInternal.Category = "Open";
			OpenDefaultView_ToolbarPopupButtonTool.SharedPropsInternal.ToolTipText = "Open Default View";
			appearance206.Image = global::ValreVex.AutoPilot.Properties.Resources.OpenDefaultViewInNewWindow;
			OpenDefaultViewNewWindow_ToolbarPopupButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance206;
			OpenDefaultViewNewWindow_ToolbarPopupButtonTool.SharedPropsInternal.Caption = "Default View in New &Window";
			OpenDefaultViewNewWindow_ToolbarPopupButtonTool.SharedPropsInternal.Category = "Open";
			OpenDefaultViewNewWindow_ToolbarPopupButtonTool.SharedPropsInternal.ToolTipText = "Open Default View in New Window";
			appearance394.Image = global::ValreVex.AutoPilot.Properties.Resources.OpenCustomView;
			OpenCustomView_ToolbarPopupButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance394;
			OpenCustomView_ToolbarPopupButtonTool.SharedPropsInternal.Caption = "&Custom View";
			OpenCustomView_ToolbarPopupButtonTool.SharedPropsInternal.Category = "Open";
			OpenCustomView_ToolbarPopupButtonTool.SharedPropsInternal.ToolTipText = "Open Custom View";
			appearance3129.Image = global::ValreVex.AutoPilot.Properties.Resources.OpenCustomViewInNewWindow;
			OpenCustomViewNewWindow_ToolbarPopupButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance3129;
			OpenCustomViewNewWindow_ToolbarPopupButtonTool.SharedPropsInternal.Caption = "Custom View in &New Window";
			OpenCustomViewNewWindow_ToolbarPopupButtonTool.SharedPropsInternal.Category = "Open";
			OpenCustomViewNewWindow_ToolbarPopupButtonTool.SharedPropsInternal.ToolTipText = "Open Custom View in New Window";
			appearance284.Image = global::ValreVex.AutoPilot.Properties.Resources.Delete;
			Delete_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance284;
			Delete_ToolbarButtonTool.SharedPropsInternal.Caption = "&Delete";
			Delete_ToolbarButtonTool.SharedPropsInternal.Category = "Edit";
			Delete_ToolbarButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			appearance280.Image = global::ValreVex.AutoPilot.Properties.Resources.EditArcPlus;
			Edit_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance280;
			Edit_ToolbarButtonTool.SharedPropsInternal.Caption = "ARC Plus &Network...";
			Edit_ToolbarButtonTool.SharedPropsInternal.Category = "Edit";
			Edit_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "Edit ARC Plus Network";
			appearance375.Image = global::ValreVex.AutoPilot.Properties.Resources.EditReport;
			Edit_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance375;
			Edit_ToolbarButtonTool1.SharedPropsInternal.Caption = "&Report...";
			Edit_ToolbarButtonTool1.SharedPropsInternal.Category = "Edit";
			Edit_ToolbarButtonTool1.SharedPropsInternal.ToolTipText = "Edit Report";
			appearance376.Image = global::ValreVex.AutoPilot.Properties.Resources.EditCustomView;
			Edit_ToolbarButtonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance376;
			Edit_ToolbarButtonTool2.SharedPropsInternal.Caption = "&Custom View...";
			Edit_ToolbarButtonTool2.SharedPropsInternal.Category = "Edit";
			Edit_ToolbarButtonTool2.SharedPropsInternal.ToolTipText = "Edit Custom View";
			appearance715.Image = global::ValreVex.AutoPilot.Properties.Resources.EditArcPlus;
			Edit_ToolbarButtonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance715;
			Edit_ToolbarButtonTool3.SharedPropsInternal.Caption = "&Edit ARC Plus Network...";
			Edit_ToolbarButtonTool3.SharedPropsInternal.Category = "NavNetworkDevicePopup";
			Edit_ToolbarButtonTool3.SharedPropsInternal.ToolTipText = "Edit ARC Plus Network";
			appearance470.Image = global::ValreVex.AutoPilot.Properties.Resources.EditReport;
			Edit_ToolbarButtonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance470;
			Edit_ToolbarButtonTool4.SharedPropsInternal.Caption = "&Edit Report...";
			Edit_ToolbarButtonTool4.SharedPropsInternal.Category = "Navigator Context Menu";
			Edit_ToolbarButtonTool4.SharedPropsInternal.ToolTipText = "Edit Report";
			appearance2954.Image = global::ValreVex.AutoPilot.Properties.Resources.EditCustomView;
			Edit_ToolbarButtonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance2954;
			Edit_ToolbarButtonTool5.SharedPropsInternal.Caption = "&Edit Custom View...";
			Edit_ToolbarButtonTool5.SharedPropsInternal.Category = "Navigator Context Menu";
			Edit_ToolbarButtonTool5.SharedPropsInternal.ToolTipText = "Edit Custom View";
			Rename_ToolbarButtonTool.SharedPropsInternal.Caption = "&Rename...";
			Rename_ToolbarButtonTool.SharedPropsInternal.Category = "Edit";
			appearance2887.Image = global::ValreVex.AutoPilot.Properties.Resources.NetworkAlarms;
			ViewNetworkAlarms_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance2887;
			ViewNetworkAlarms_ToolbarButtonTool.SharedPropsInternal.Caption = "Ne&twork Alarms";
			ViewNetworkAlarms_ToolbarButtonTool.SharedPropsInternal.Category = "View";
			ViewNetworkAlarms_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "View Network Alarms";
			appearance2188.Image = global::ValreVex.AutoPilot.Properties.Resources.SiteAlarms;
			ViewSiteAlarms_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance2188;
			ViewSiteAlarms_ToolbarButtonTool.SharedPropsInternal.Caption = "&Site Alarms";
			ViewSiteAlarms_ToolbarButtonTool.SharedPropsInternal.Category = "View";
			ViewSiteAlarms_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "View Site Alarms";
			ToolsOptions_ToolbarButtonTool.SharedPropsInternal.Caption = "&Options...";
			ToolsOptions_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			appearance378.Image = global::ValreVex.AutoPilot.Properties.Resources.ReportScheduler;
			ReportScheduler_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance378;
			ReportScheduler_ToolbarButtonTool.SharedPropsInternal.Caption = "&Schedule Report...";
			ReportScheduler_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			ReportScheduler_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "Schedule Report";
			appearance457.Image = global::ValreVex.AutoPilot.Properties.Resources.CreateEvent;
			Tools_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance457;
			Tools_ToolbarButtonTool.SharedPropsInternal.Caption = "Add &Event Message...";
			Tools_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			Tools_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "Add Event Message";
			appearance290.Image = global::ValreVex.AutoPilot.Properties.Resources.CreateAlarm;
			Tools_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance290;
			Tools_ToolbarButtonTool1.SharedPropsInternal.Caption = "Add &Alarm Message...";
			Tools_ToolbarButtonTool1.SharedPropsInternal.Category = "Tools";
			Tools_ToolbarButtonTool1.SharedPropsInternal.ToolTipText = "Add Alarm Message";
			appearance588.Image = global::ValreVex.AutoPilot.Properties.Resources.pdf1;
			Help_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance588;
			Help_ToolbarButtonTool.SharedPropsInternal.Caption = "&AutoPilot Manual";
			Help_ToolbarButtonTool.SharedPropsInternal.Category = "Help";
			Help_ToolbarButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
			appearance478.Image = global::ValreVex.AutoPilot.Properties.Resources.Find;
			HelpSearch_ButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance478;
			HelpSearch_ButtonTool.SharedPropsInternal.Caption = "&Search...";
			HelpSearch_ButtonTool.SharedPropsInternal.Category = "Help";
			HelpAbout_ToolbarButtonTool.SharedPropsInternal.Caption = "&About";
			HelpAbout_ToolbarButtonTool.SharedPropsInternal.Category = "Help";
			appearance579.Image = global::ValreVex.AutoPilot.Properties.Resources.AddArcPlus;
			New_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance579;
			New_ToolbarButtonTool.SharedPropsInternal.Caption = "ARC Plus &Network...";
			New_ToolbarButtonTool.SharedPropsInternal.Category = "New";
			New_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "New ARC Plus Network";
			appearance454.Image = global::ValreVex.AutoPilot.Properties.Resources.NewReport;
			New_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance454;
			New_ToolbarButtonTool1.SharedPropsInternal.Caption = "&Report...";
			New_ToolbarButtonTool1.SharedPropsInternal.Category = "New";
			New_ToolbarButtonTool1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftN;
			New_ToolbarButtonTool1.SharedPropsInternal.ToolTipText = "New Report";
			appearance461.Image = global::ValreVex.AutoPilot.Properties.Resources.NewCustomView;
			New_ToolbarButtonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance461;
			New_ToolbarButtonTool2.SharedPropsInternal.Caption = "&Custom View...";
			New_ToolbarButtonTool2.SharedPropsInternal.Category = "New";
			New_ToolbarButtonTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			New_ToolbarButtonTool2.SharedPropsInternal.ToolTipText = "New Custom View";
			File_ToolbarButtonTool.SharedPropsInternal.Caption = "E&xit";
			File_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			ToolsCustomize_ToolbarButtonTool.SharedPropsInternal.Caption = "&Customize...";
			ToolsCustomize_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			ViewNavigator_ToolbarButtonTool.Checked = true;
			appearance212.Image = global::ValreVex.AutoPilot.Properties.Resources.Navigator;
			ViewNavigator_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance212;
			ViewNavigator_ToolbarButtonTool.SharedPropsInternal.Caption = "&Resources";
			ViewNavigator_ToolbarButtonTool.SharedPropsInternal.Category = "View";
			ViewNavigator_ToolbarButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F2;
			ViewNavigator_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "View Resources";
			ViewEvents_ToolbarButtonTool.Checked = true;
			appearance221.Image = global::ValreVex.AutoPilot.Properties.Resources.EventList;
			ViewEvents_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance221;
			ViewEvents_ToolbarButtonTool.SharedPropsInternal.Caption = "&Events";
			ViewEvents_ToolbarButtonTool.SharedPropsInternal.Category = "View";
			ViewEvents_ToolbarButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F3;
			ViewEvents_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "View Events";
			ViewAlarms_ToolbarButtonTool.Checked = true;
			appearance226.Image = global::ValreVex.AutoPilot.Properties.Resources.AlarmList;
			ViewAlarms_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance226;
			ViewAlarms_ToolbarButtonTool.SharedPropsInternal.Caption = "&All Alarms";
			ViewAlarms_ToolbarButtonTool.SharedPropsInternal.Category = "View";
			ViewAlarms_ToolbarButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F4;
			ViewAlarms_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "View All Alarms";
			appearance238.Image = global::ValreVex.AutoPilot.Properties.Resources.ApplicationEventList;
			ViewApplicationEventLog_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance238;
			ViewApplicationEventLog_ToolbarButtonTool.SharedPropsInternal.Caption = "Application Event &List";
			ViewApplicationEventLog_ToolbarButtonTool.SharedPropsInternal.Category = "View";
			ViewApplicationEventLog_ToolbarButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F12;
			viewPopup.SharedPropsInternal.Caption = "NavViewPopup";
			viewPopup.SharedPropsInternal.Category = "NavViewPopup";
			viewPopup.SharedPropsInternal.ShowInCustomizer = false;
			ContextEdit_OpenButtonTool.InstanceProps.IsFirstInGroup = true;
			Open_ButtonTool.InstanceProps.IsFirstInGroup = true;
			viewPopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ContextEdit_OpenButtonTool,
            Rename_ContextButtonTool,
            Delete_ButtonTool,
            FlexNewFolder_ButtonTool,
            NavSortBy_ButtonTool,
            Open_ButtonTool,
            OpenNewWindow_ButtonTool});
			appearance2001.Image = global::ValreVex.AutoPilot.Properties.Resources.OpenCustomView;
			Open_ButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance2001;
			Open_ButtonTool1.SharedPropsInternal.Caption = "Show View";
			Open_ButtonTool1.SharedPropsInternal.Category = "Navigator Context Menu";
			Open_ButtonTool1.SharedPropsInternal.ToolTipText = "Open Custom View";
			appearance60.Image = global::ValreVex.AutoPilot.Properties.Resources.OpenCustomViewInNewWindow;
			OpenNewWindow_ButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance60;
			OpenNewWindow_ButtonTool1.SharedPropsInternal.Caption = "Show View in New Window";
			OpenNewWindow_ButtonTool1.SharedPropsInternal.Category = "Navigator Context Menu";
			OpenNewWindow_ButtonTool1.SharedPropsInternal.ToolTipText = "Open Custom View in New Window";
			reportPopup.SharedPropsInternal.Caption = "NavReportPopup";
			reportPopup.SharedPropsInternal.Category = "NavReportPopup";
			reportPopup.SharedPropsInternal.ShowInCustomizer = false;
			ContextEdit_ButtonTool.InstanceProps.IsFirstInGroup = true;
			Print_ButtonTool.InstanceProps.IsFirstInGroup = true;
			NavSchedule_ButtonTool.InstanceProps.IsFirstInGroup = true;
			reportPopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ContextEdit_ButtonTool,
            Rename_ContextButtonTool1,
            Delete_ButtonTool1,
            FlexNewFolder_ButtonTool1,
            NavSortBy_ButtonTool1,
            Print_ButtonTool,
            Print_ButtonTool1,
            PrintPreview_ButtonTool,
            PrintPreviewNewWindow_ButtonTool,
            NavSchedule_ButtonTool});
			networkPopup.SharedPropsInternal.Caption = "NavNetworkPopup";
			networkPopup.SharedPropsInternal.Category = "NavNetworkPopup";
			networkPopup.SharedPropsInternal.ShowInCustomizer = false;
			ContextEditARCPlus_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			ContextEditArcSolo_NavNetworkPopUp.InstanceProps.IsFirstInGroup = true;
			ContextEditArcher_NavNetworkPopUp.InstanceProps.IsFirstInGroup = true;
			ContextEditArc16_ButtonTool.InstanceProps.IsFirstInGroup = true;
			ContextEditGscSite_ButtonTool.InstanceProps.IsFirstInGroup = true;
			Rename_ContextButtonTool2.InstanceProps.IsFirstInGroup = true;
			Connect_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			ConnectionDetials_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			networkPopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ViewNetworkAlarms_ButtonTool1,
            ContextEditARCPlus_ContextButtonTool,
            ContextEditArcSolo_NavNetworkPopUp,
            ContextEditArcher_NavNetworkPopUp,
            ContextEditArc16_ButtonTool,
            ContextEditGscSite_ButtonTool,
            Rename_ContextButtonTool2,
            Delete_ContextButtonTool,
            Connect_ContextButtonTool,
            ConnectBackup_ContextButtonTool,
            ConnectAs_ContextButtonTool,
            Disconnect_ContextButtonTool,
            ConnectionDetials_ContextButtonTool});
			sitePopup.SharedPropsInternal.Caption = "NavSitePopup";
			sitePopup.SharedPropsInternal.Category = "NavSitePopup";
			sitePopup.SharedPropsInternal.ShowInCustomizer = false;
			AddEvent_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			Connect_ContextButtonTool1.InstanceProps.IsFirstInGroup = true;
			ConnectionDetails_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			OpenDefaultView_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			EditLink_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			LogNow_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			delete_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			sitePopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ViewSiteAlarms_ContextButtonTool,
            AddEvent_ContextButtonTool,
            AddAlarm_ContextButtonTool,
            Connect_ContextButtonTool1,
            ConnectBackup_ButtonTool,
            ConnectAs_ContextButtonTool1,
            Disconnect_ContextButtonTool1,
            SyncConfiguration_ContextButtonTool,
            ConnectionDetails_ContextButtonTool,
            PlusBusStatus_ContextButtonTool,
            PollChannels_ContextButtonTool,
            OpenDefaultView_ContextButtonTool,
            OpenDefaultViewNewWindow_ContextButtonTool,
            EditLink_ContextButtonTool,
            EditUnlink_ContextButtonTool,
            LogNow_ContextButtonTool,
            TakeCapture_ContextButtonTool,
            ConfigureLogging_ContextButtonTool,
            delete_ContextButtonTool,
            NewBaseStationChannel,
            FlexNewFolder_ContextButtonTool,
            NavSortBy_ButtonTool2});
			appearance444.Image = global::ValreVex.AutoPilot.Properties.Resources.NewReport;
			NewReport_ContextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance444;
			NewReport_ContextButtonTool.SharedPropsInternal.Caption = "New Report...";
			NewReport_ContextButtonTool.SharedPropsInternal.Category = "Navigator Context Menu";
			NewReport_ContextButtonTool.SharedPropsInternal.ToolTipText = "New Report";
			appearance445.Image = global::ValreVex.AutoPilot.Properties.Resources.NewCustomView;
			ContextNewView_ContextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance445;
			ContextNewView_ContextButtonTool.SharedPropsInternal.Caption = "New Custom View...";
			ContextNewView_ContextButtonTool.SharedPropsInternal.Category = "Navigator Context Menu";
			ContextNewView_ContextButtonTool.SharedPropsInternal.ToolTipText = "New Custom View";
			appearance667.Image = global::ValreVex.AutoPilot.Properties.Resources.ConnectionDetails;
			ConnectionDetails_ButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance667;
			ConnectionDetails_ButtonTool1.SharedPropsInternal.Caption = "Connection De&tails";
			ConnectionDetails_ButtonTool1.SharedPropsInternal.Category = "File";
			appearance688.Image = global::ValreVex.AutoPilot.Properties.Resources.AddNetworkDevice;
			NewNetworkDevice_ContextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance688;
			NewNetworkDevice_ContextButtonTool.SharedPropsInternal.Caption = "Network &Device...";
			NewNetworkDevice_ContextButtonTool.SharedPropsInternal.Category = "New";
			NewNetworkDevice_ContextButtonTool.SharedPropsInternal.ToolTipText = "New Network Device";
			appearance2887111.Image = global::ValreVex.AutoPilot.Properties.Resources.EditNetworkDevice;
			EditNetworkDevice_ContextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance2887111;
			EditNetworkDevice_ContextButtonTool.SharedPropsInternal.Caption = "Network De&vice...";
			EditNetworkDevice_ContextButtonTool.SharedPropsInternal.Category = "Edit";
			EditNetworkDevice_ContextButtonTool.SharedPropsInternal.ToolTipText = "Edit Network Device";
			networkDevicePopup.SharedPropsInternal.Caption = "NavNetworkDevicePopup";
			networkDevicePopup.SharedPropsInternal.Category = "NavNetworkDevicePopup";
			networkDevicePopup.SharedPropsInternal.ShowInCustomizer = false;
			PopupProperties_ButtonTool.InstanceProps.IsFirstInGroup = true;
			ConfigureLogging_PopupButtonTool.InstanceProps.IsFirstInGroup = true;
			Delete_PopupButtonTool.InstanceProps.IsFirstInGroup = true;
			networkDevicePopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupProperties_ButtonTool,
            ConfigureLogging_PopupButtonTool,
            LogNow_ToolbarButtonTool,
            Delete_PopupButtonTool,
            FlexNewFolder_PopupButtonTool,
            NavSortBy_PopupButtonTool});
			appearance2591.Image = global::ValreVex.AutoPilot.Properties.Resources.EditNetworkDevice;
			PopupProperties_PopupButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance2591;
			PopupProperties_PopupButtonTool.SharedPropsInternal.Caption = "&Edit Network Device...";
			PopupProperties_PopupButtonTool.SharedPropsInternal.Category = "NavNetworkDevicePopup";
			PopupProperties_PopupButtonTool.SharedPropsInternal.ToolTipText = "Edit Network Device";
			ViewMacros_ToolbarButtonTool.Checked = true;
			appearance83.Image = global::ValreVex.AutoPilot.Properties.Resources.MacroList;
			ViewMacros_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance83;
			ViewMacros_ToolbarButtonTool.SharedPropsInternal.Caption = "&Macros";
			ViewMacros_ToolbarButtonTool.SharedPropsInternal.Category = "View";
			ViewMacros_ToolbarButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F6;
			ViewMacros_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "View Macros";
			EnableLogging_ToolbarButtonTool.Checked = true;
			appearance84.Image = global::ValreVex.AutoPilot.Properties.Resources.EnableLogging;
			EnableLogging_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance84;
			EnableLogging_ToolbarButtonTool.SharedPropsInternal.Caption = "Enable &Logging";
			EnableLogging_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			ClearSavedSiteConfiguration_ToolbarButtonTool.SharedPropsInternal.Caption = "Clear &Saved Site Configuration";
			ClearSavedSiteConfiguration_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			appearance61.Image = global::ValreVex.AutoPilot.Properties.Resources.Keys;
			LockAutoPilotConfig_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance61;
			LockAutoPilotConfig_ToolbarButtonTool.SharedPropsInternal.Caption = "&Lock AutoPilot Configuration";
			LockAutoPilotConfig_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			appearance62.Image = global::ValreVex.AutoPilot.Properties.Resources.TakeLog;
			LogNow_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance62;
			LogNow_ToolbarButtonTool1.SharedPropsInternal.Caption = "Log &Now";
			LogNow_ToolbarButtonTool1.SharedPropsInternal.Category = "Tools";
			appearance63.Image = global::ValreVex.AutoPilot.Properties.Resources.ConfigureLogging;
			ConfigureLogging_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance63;
			ConfigureLogging_ToolbarButtonTool.SharedPropsInternal.Caption = "Configure &Logging...";
			ConfigureLogging_ToolbarButtonTool.SharedPropsInternal.Category = "Edit";
			appearance64.Image = global::ValreVex.AutoPilot.Properties.Resources.Export;
			Export_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance64;
			Export_ToolbarButtonTool.SharedPropsInternal.Caption = "E&xport Logged Data...";
			Export_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			appearance65.Image = global::ValreVex.AutoPilot.Properties.Resources.Archive;
			Archive_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance65;
			Archive_ToolbarButtonTool.SharedPropsInternal.Caption = "A&rchive Logged Data...";
			Archive_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			PlusBusStatus_ToolbarButtonTool.SharedPropsInternal.Caption = "Plus&Bus Status";
			PlusBusStatus_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			appearance114.Image = global::ValreVex.AutoPilot.Properties.Resources.FullScreen;
			FullScreen_ToolbarStateButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance114;
			FullScreen_ToolbarStateButtonTool.SharedPropsInternal.Caption = "&Full Screen";
			FullScreen_ToolbarStateButtonTool.SharedPropsInternal.Category = "View";
			FullScreen_ToolbarStateButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F11;
			appearance66.Image = global::ValreVex.AutoPilot.Properties.Resources.AlarmMuting;
			AlarmMuting_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance66;
			AlarmMuting_ToolbarButtonTool.SharedPropsInternal.Caption = "Alarm &Muting...";
			AlarmMuting_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			appearance72.Image = global::ValreVex.AutoPilot.Properties.Resources.AlarmRelationships;
			AlarmRelationships_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance72;
			AlarmRelationships_ToolbarButtonTool.SharedPropsInternal.Caption = "Alarm Relationshi&ps...";
			AlarmRelationships_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			appearance93.Image = global::ValreVex.AutoPilot.Properties.Resources.AddGsc;
			NewGscSite_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance93;
			NewGscSite_ToolbarButtonTool1.SharedPropsInternal.Caption = "&GSC/VRC Site...";
			NewGscSite_ToolbarButtonTool1.SharedPropsInternal.Category = "New";
			NewGscSite_ToolbarButtonTool1.SharedPropsInternal.ToolTipText = "New GSC/VRC Site";
			appearance67.Image = global::ValreVex.AutoPilot.Properties.Resources.Properties;
			GscUnitProperties_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance67;
			GscUnitProperties_ToolbarButtonTool.SharedPropsInternal.Caption = "&Unit Properties";
			GscUnitProperties_ToolbarButtonTool.SharedPropsInternal.Category = "File";
			appearance108.Image = global::ValreVex.AutoPilot.Properties.Resources.EditGsc;
			EditGscSite_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance108;
			EditGscSite_ToolbarButtonTool.SharedPropsInternal.Caption = "&GSC/VRC Site...";
			EditGscSite_ToolbarButtonTool.SharedPropsInternal.Category = "Edit";
			EditGscSite_ToolbarButtonTool.SharedPropsInternal.ToolTipText = "Edit GSC/VRC Site";
			diagnostics.SharedPropsInternal.Caption = "&Diagnostics";
			diagnostics.SharedPropsInternal.Category = "Diagnostics";
			diagnostics.SharedPropsInternal.ShowInCustomizer = false;
			diagnostics.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            TrafficMonitor_DiagnosticsButtonTool,
            JetDiagnostics_DiagnosticsButtonTool,
            GDIException_DiagnosticsButtonTool});
			TrafficMonitor_DiagnosticsButtonTool1.SharedPropsInternal.Caption = "&Traffic Monitor";
			TrafficMonitor_DiagnosticsButtonTool1.SharedPropsInternal.Category = "Diagnostics";
			TrafficMonitor_DiagnosticsButtonTool1.SharedPropsInternal.ShowInCustomizer = false;
			appearance139.Image = global::ValreVex.AutoPilot.Properties.Resources.AddArc16;
			NewArc16Network_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance139;
			NewArc16Network_ToolbarButtonTool1.SharedPropsInternal.Caption = "&ARC-16 Network...";
			NewArc16Network_ToolbarButtonTool1.SharedPropsInternal.Category = "New";
			NewArc16Network_ToolbarButtonTool1.SharedPropsInternal.ToolTipText = "New ARC-16 Network";
			appearance141.Image = global::ValreVex.AutoPilot.Properties.Resources.EditArc16;
			EditArc16_ToobarBButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance141;
			EditArc16_ToobarBButtonTool.SharedPropsInternal.Caption = "&ARC-16 Network...";
			EditArc16_ToobarBButtonTool.SharedPropsInternal.Category = "Edit";
			EditArc16_ToobarBButtonTool.SharedPropsInternal.ToolTipText = "Edit ARC-16 Network";
			appearance138.Image = global::ValreVex.AutoPilot.Properties.Resources.EditArc16;
			ContextEditArc16_ButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance138;
			ContextEditArc16_ButtonTool1.SharedPropsInternal.Caption = "Edit ARC-16 Network...";
			ContextEditArc16_ButtonTool1.SharedPropsInternal.Category = "Navigator Context Menu";
			appearance1888.Image = global::ValreVex.AutoPilot.Properties.Resources.EditGsc;
			EditGscSite_PopupButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance1888;
			EditGscSite_PopupButtonTool.SharedPropsInternal.Caption = "Edit GSC/VRC Site...";
			EditGscSite_PopupButtonTool.SharedPropsInternal.Category = "Navigator Context Menu";
			appearance124.Image = global::ValreVex.AutoPilot.Properties.Resources.ConnectBackup;
			ConnectBackup_ContextButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance124;
			ConnectBackup_ContextButtonTool1.SharedPropsInternal.Caption = "Connect to &Backup";
			ConnectBackup_ContextButtonTool1.SharedPropsInternal.Category = "File";
			appearance98.Image = global::ValreVex.AutoPilot.Properties.Resources.AddGsc;
			newGscSit_ContextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance98;
			newGscSit_ContextButtonTool.SharedPropsInternal.Caption = "&New GSC Site...";
			appearance101.Image = global::ValreVex.AutoPilot.Properties.Resources.AddArcPlus;
			ContextNewArcPlusNetwork_ContextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance101;
			ContextNewArcPlusNetwork_ContextButtonTool.SharedPropsInternal.Caption = "&New ARC Plus Network...";
			appearance136.Image = global::ValreVex.AutoPilot.Properties.Resources.AddArc16;
			NewArc16Network_ContextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance136;
			NewArc16Network_ContextButtonTool.SharedPropsInternal.Caption = "&New ARC-16 Network...";
			appearance161.Image = global::ValreVex.AutoPilot.Properties.Resources.AddNetworkDevice;
			NewNetworkDevice_ContextButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance161;
			NewNetworkDevice_ContextButtonTool1.SharedPropsInternal.Caption = "&New Network Device...";
			sitePopup1.SharedPropsInternal.Caption = "SiteFolderPopup";
			sitePopup1.SharedPropsInternal.ShowInCustomizer = false;
			sitePopup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            NewArc16Network_ContextButtonTool1,
            NewArcPlusNetwork_SitePopup,
            NewGscSite_ContextButtonTool,
            ContextNewArcSoloNetwork,
            ContextNewArcherNetwork});
			networkDevicePopup1.SharedPropsInternal.Caption = "NetworkDeviceFolderPopup";
			networkDevicePopup1.SharedPropsInternal.ShowInCustomizer = false;
			networkDevicePopup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            NewNetworkDevice_ContextButtonTool2});
			reportPopup1.SharedPropsInternal.Caption = "ReportFolderPopup";
			reportPopup1.SharedPropsInternal.ShowInCustomizer = false;
			reportPopup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            NewReport_ContextButtonTool1});
			customViewPopup.SharedPropsInternal.Caption = "CustomViewFolderPopup";
			customViewPopup.SharedPropsInternal.ShowInCustomizer = false;
			customViewPopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            New_ContextButtonTool});
			gscSitePopup.SharedPropsInternal.Caption = "GscSitePopup";
			gscSitePopup.SharedPropsInternal.ShowInCustomizer = false;
			Edit_GSCPopupButtonTool.InstanceProps.IsFirstInGroup = true;
			Rename_ContextButtonTool3.InstanceProps.IsFirstInGroup = true;
			EditLink_ContextButtonTool1.InstanceProps.IsFirstInGroup = true;
			Connect_ContextButtonTool2.InstanceProps.IsFirstInGroup = true;
			LogNow_ContextButtonTool1.InstanceProps.IsFirstInGroup = true;
			ConnectionDetails_ContextButtonTool1.InstanceProps.IsFirstInGroup = true;
			gscSitePopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ViewSiteAlarms_ContextButtonTool1,
            Edit_GSCPopupButtonTool,
            ConfigureLogging_GSCContextButtonTool,
            Rename_ContextButtonTool3,
            Delete_ContextButtonTool1,
            EditLink_ContextButtonTool1,
            EditUnlink_ContextButtonTool1,
            Connect_ContextButtonTool2,
            ConnectBackup_ContextButtonTool2,
            ConnectAs_ContextButtonTool2,
            Disconnect_ContextButtonTool2,
            LogNow_ContextButtonTool1,
            ConnectionDetails_ContextButtonTool1});
			gscUnitPopup.SharedPropsInternal.Caption = "GscUnitPopup";
			gscUnitPopup.SharedPropsInternal.ShowInCustomizer = false;
			GscUnitPropertieso_ContextButtonTool.InstanceProps.IsFirstInGroup = true;
			gscUnitPopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            OpenDefaultView_ContextButtonTool1,
            OpenDefaultViewNewWindow_ContextButtonTool1,
            GscUnitPropertieso_ContextButtonTool});
			appearance435.Image = global::ValreVex.AutoPilot.Properties.Resources.LinkCustomView;
			EditLink_ContextButtonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance435;
			appearance436.Image = global::ValreVex.AutoPilot.Properties.Resources.LinkCustomView;
			EditLink_ContextButtonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance436;
			EditLink_ContextButtonTool2.SharedPropsInternal.Caption = "&Link Custom View...";
			EditLink_ContextButtonTool2.SharedPropsInternal.Category = "Edit";
			appearance437.Image = global::ValreVex.AutoPilot.Properties.Resources.UnlinkCustomView;
			EditUnlink_ContextButtonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance437;
			EditUnlink_ContextButtonTool2.SharedPropsInternal.Caption = "&Unlink Custom View";
			EditUnlink_ContextButtonTool2.SharedPropsInternal.Category = "Edit";
			HelpLicensing_ToolbarButtonTool.SharedPropsInternal.Caption = "&Licensing";
			HelpLicensing_ToolbarButtonTool.SharedPropsInternal.Category = "Help";
			appearance308.Image = global::ValreVex.AutoPilot.Properties.Resources.JetIcon;
			Jet_ToolsJetButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance308;
			Jet_ToolsJetButtonTool.SharedPropsInternal.Caption = "&Jet";
			Jet_ToolsJetButtonTool.SharedPropsInternal.Category = "Tools";
			ViewJet_ToolJetStateButtonTool.Checked = true;
			appearance325.Image = global::ValreVex.AutoPilot.Properties.Resources.FlowchartList;
			ViewJet_ToolJetStateButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance325;
			ViewJet_ToolJetStateButtonTool.SharedPropsInternal.Caption = "&Jet Active Flowcharts";
			ViewJet_ToolJetStateButtonTool.SharedPropsInternal.Category = "View";
			ViewJet_ToolJetStateButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F7;
			ViewJet_ToolJetStateButtonTool.SharedPropsInternal.ToolTipText = "View Jet Active Flowcharts";
			appearance349.Image = global::ValreVex.AutoPilot.Properties.Resources.NewFlowchart;
			NewJetChart_ToolsJetButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance349;
			NewJetChart_ToolsJetButtonTool.SharedPropsInternal.Caption = "&Jet Active Flowchart...";
			NewJetChart_ToolsJetButtonTool.SharedPropsInternal.Category = "New";
			NewJetChart_ToolsJetButtonTool.SharedPropsInternal.ToolTipText = "New Jet Active Flowchart";
			JetDiagnostics_ButtonTool.SharedPropsInternal.Caption = "&Jet Diagnostics";
			JetDiagnostics_ButtonTool.SharedPropsInternal.Category = "Diagnostics";
			JetDiagnostics_ButtonTool.SharedPropsInternal.ShowInCustomizer = false;
			appearance352.Image = global::ValreVex.AutoPilot.Properties.Resources.NewVirtualChannel;
			NewVirtualChannel_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance352;
			NewVirtualChannel_ToolbarButtonTool1.SharedPropsInternal.Caption = "&Virtual Channel...";
			NewVirtualChannel_ToolbarButtonTool1.SharedPropsInternal.Category = "New";
			NewVirtualChannel_ToolbarButtonTool1.SharedPropsInternal.ToolTipText = "New Virtual Channel";
			ViewVirtualChannels_ToolbarButtonTool.Checked = true;
			appearance350.Image = global::ValreVex.AutoPilot.Properties.Resources.VirtualChannelList;
			ViewVirtualChannels_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance350;
			ViewVirtualChannels_ToolbarButtonTool.SharedPropsInternal.Caption = "&Virtual Channels";
			ViewVirtualChannels_ToolbarButtonTool.SharedPropsInternal.Category = "View";
			ViewVirtualChannels_ToolbarButtonTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F8;
			appearance389.Image = global::ValreVex.AutoPilot.Properties.Resources.AddArcSolo;
			NewArcSoloNetwork_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance389;
			NewArcSoloNetwork_ToolbarButtonTool.SharedPropsInternal.Caption = "New ARC Solo Network";
			NewArcSoloNetwork_ToolbarButtonTool.SharedPropsInternal.Category = "New";
			appearance390.Image = global::ValreVex.AutoPilot.Properties.Resources.EditArcSolo;
			EditArcSolo_btnButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance390;
			EditArcSolo_btnButtonTool.SharedPropsInternal.Caption = "Edit ARC Solo Network";
			EditArcSolo_btnButtonTool.SharedPropsInternal.Category = "Edit";
			appearance391.Image = global::ValreVex.AutoPilot.Properties.Resources.EditArcSolo;
			EditArcSolo_btnButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance391;
			EditArcSolo_btnButtonTool1.SharedPropsInternal.Caption = "ARC Solo Network...";
			EditArcSolo_btnButtonTool1.SharedPropsInternal.Category = "Edit";
			appearance392.Image = global::ValreVex.AutoPilot.Properties.Resources.AddArcSolo;
			NewArcSoloNetwork_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance392;
			NewArcSoloNetwork_ToolbarButtonTool1.SharedPropsInternal.Caption = "ARC Solo Network...";
			NewArcSoloNetwork_ToolbarButtonTool1.SharedPropsInternal.Category = "New";
			appearance393.Image = global::ValreVex.AutoPilot.Properties.Resources.ConfigSync;
			SyncConfiguration_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance393;
			SyncConfiguration_ToolbarButtonTool.SharedPropsInternal.Caption = "Sync Configuration";
			SyncConfiguration_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			GDIException_ButtonTool1.SharedPropsInternal.Caption = "GDI+ Exception";
			GDIException_ButtonTool1.SharedPropsInternal.Category = "Diagnostics";
			appearance384.Image = global::ValreVex.AutoPilot.Properties.Resources.OpenFolder;
			flexNewFolder_ContextButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance384;
			flexNewFolder_ContextButtonTool.SharedPropsInternal.Caption = "New Folder";
			flexFolderPopup.SharedPropsInternal.Caption = "FlexFolderPopup";
			EditLink_ButtonTool.InstanceProps.IsFirstInGroup = true;
			flexFolderPopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            NewBlankCustomView,
            FlexNewFolder_ButtonTool3,
            Rename_ButtonTool,
            sortBY,
            Delete_ButtonTool2,
            EditLink_ButtonTool,
            EditUnlink_ContextButtonTool3});
			flexNewFolderPopup.SharedPropsInternal.Caption = "Flex New Folder";
			flexNewFolderPopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            flexNewFolder_ButtonTool,
            Rename_ButtonTool1,
            Delete_ButtonTool3});
			ViewNavigator_ToolbarButtonTool1.Checked = true;
			appearance57.Image = global::ValreVex.AutoPilot.Properties.Resources.Navigator;
			ViewNavigator_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance57;
			ViewNavigator_ToolbarButtonTool1.SharedPropsInternal.Caption = "&Navigator";
			ViewNavigator_ToolbarButtonTool1.SharedPropsInternal.Category = "View";
			ViewNavigator_ToolbarButtonTool1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F9;
			ViewNavigator_ToolbarButtonTool1.SharedPropsInternal.ToolTipText = "View Navigator";
			reportPopup2.SharedPropsInternal.Caption = "Sort By";
			reportPopup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            AlphabeticalOption_ButtonTool,
            CategoryOption_ButtonTool});
			Alphabetical_ButtonTool.SharedPropsInternal.Caption = "Alphabetical";
			Category_ButtonTool.SharedPropsInternal.Caption = "Category";
			Delete_ButtonTool4.SharedPropsInternal.Caption = "Delete Folder";
			appearance428.Image = global::ValreVex.AutoPilot.Properties.Resources.NewCustomView;
			NewBlankCustomView_Button.SharedPropsInternal.AppearancesLarge.Appearance = appearance428;
			appearance420.Image = global::ValreVex.AutoPilot.Properties.Resources.NewCustomView;
			NewBlankCustomView_Button.SharedPropsInternal.AppearancesSmall.Appearance = appearance420;
			NewBlankCustomView_Button.SharedPropsInternal.Caption = "New Custom View";
			res_ResetWindowsButtonTool.SharedPropsInternal.Caption = "Reset Windows";
			res_ResetWindowsButtonTool.SharedPropsInternal.Category = "View";
			appearance3394.Image = global::ValreVex.AutoPilot.Properties.Resources.PollConnect;
			Connect_ToolsMenuButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance3394;
			Connect_ToolsMenuButtonTool.SharedPropsInternal.Caption = "Warp Engine™ Polling...";
			Connect_ToolsMenuButtonTool.SharedPropsInternal.Category = "NavSitePopup";
			navigatorDefaultPopup.SharedPropsInternal.Caption = "Navigator Default Popup";
			navigatorDefaultPopup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FlexNewFolder_ButtonTool2});
			appearance148.Image = global::ValreVex.AutoPilot.Properties.Resources.TakeCapture;
			TakeCapture_ToolsButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance148;
			TakeCapture_ToolsButtonTool.SharedPropsInternal.Caption = "Take Capture";
			TakeCapture_ToolsButtonTool.SharedPropsInternal.Category = "Tools";
			appearance395.Image = global::ValreVex.AutoPilot.Properties.Resources.AddArcSolo;
			AddArcherNetwork_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance395;
			AddArcherNetwork_ToolbarButtonTool.SharedPropsInternal.Caption = "New Archer Network";
			AddArcherNetwork_ToolbarButtonTool.SharedPropsInternal.Category = "Tools";
			AddArcherNetwork_ToolbarButtonTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			appearance396.Image = global::ValreVex.AutoPilot.Properties.Resources.AddArcSolo;
			AddArcherNetwork_ToolbarButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance396;
			AddArcherNetwork_ToolbarButtonTool1.SharedPropsInternal.Caption = "New Archer Network...";
			AddArcherNetwork_ToolbarButtonTool1.SharedPropsInternal.Category = "File";
			appearance397.Image = global::ValreVex.AutoPilot.Properties.Resources.EditArcSolo;
			EditArcherNetwork_ToolbarButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance397;
			EditArcherNetwork_ToolbarButtonTool.SharedPropsInternal.Caption = "Edit Archer Network";
			EditArcherNetwork_ToolbarButtonTool.SharedPropsInternal.Category = "Edit";
			EditArcherNetwork_ToolbarButtonTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			appearance398.Image = global::ValreVex.AutoPilot.Properties.Resources.EditArcSolo;
			EditArcherContext_BtnTool.SharedPropsInternal.AppearancesLarge.Appearance = appearance398;
			EditArcherContext_BtnTool.SharedPropsInternal.Caption = "New Archer Network...";
			EditArcherContext_BtnTool.SharedPropsInternal.Category = "Edit";
			EditArcherContext_BtnTool.ValueList = valueList2;
			NewBaseStationChannel_PopupButtonTool.SharedPropsInternal.Caption = "Base Station Channel...";
			NewBaseStationChannel_PopupButtonTool.SharedPropsInternal.Category = "Navigator Context Menu";
			this.utbMain.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            fileMenu,
            editMenu,
            viewMenu,
            toolsMenu,
            helpMenu,
            FileNew_ToolbarFileNewPopupMenutool,
            FileOpen_ToolbarFileOpenPopupMenutool,
            Connect_ToolbarButtonTool,
            ConnectAs_ToolbarButtonTool,
            Disconnect_ToolbarButtonTool,
            Print_ToolbarButtonTool,
            Print_ToolbarTextOnlyButtonTool,
            PrintPreview_ToolbarButtonTool,
            PrintPreviewNewWindow_ToolbarButtonTool,
            OpenDefaultView_ToolbarPopupButtonTool,
            OpenDefaultViewNewWindow_ToolbarPopupButtonTool,
            OpenCustomView_ToolbarPopupButtonTool,
            OpenCustomViewNewWindow_ToolbarPopupButtonTool,
            Delete_ToolbarButtonTool,
            Edit_ToolbarButtonTool,
            Edit_ToolbarButtonTool1,
            Edit_ToolbarButtonTool2,
            Edit_ToolbarButtonTool3,
            Edit_ToolbarButtonTool4,
            Edit_ToolbarButtonTool5,
            Rename_ToolbarButtonTool,
            ViewNetworkAlarms_ToolbarButtonTool,
            ViewSiteAlarms_ToolbarButtonTool,
            ToolsOptions_ToolbarButtonTool,
            ReportScheduler_ToolbarButtonTool,
            Tools_ToolbarButtonTool,
            Tools_ToolbarButtonTool1,
            Help_ToolbarButtonTool,
            HelpSearch_ButtonTool,
            HelpAbout_ToolbarButtonTool,
            New_ToolbarButtonTool,
            New_ToolbarButtonTool1,
            New_ToolbarButtonTool2,
            File_ToolbarButtonTool,
            ToolsCustomize_ToolbarButtonTool,
            ViewNavigator_ToolbarButtonTool,
            ViewEvents_ToolbarButtonTool,
            ViewAlarms_ToolbarButtonTool,
            ViewApplicationEventLog_ToolbarButtonTool,
            viewPopup,
            Open_ButtonTool1,
            OpenNewWindow_ButtonTool1,
            reportPopup,
            networkPopup,
            sitePopup,
            NewReport_ContextButtonTool,
            ContextNewView_ContextButtonTool,
            ConnectionDetails_ButtonTool1,
            NewNetworkDevice_ContextButtonTool,
            EditNetworkDevice_ContextButtonTool,
            networkDevicePopup,
            PopupProperties_PopupButtonTool,
            ViewMacros_ToolbarButtonTool,
            EnableLogging_ToolbarButtonTool,
            ClearSavedSiteConfiguration_ToolbarButtonTool,
            LockAutoPilotConfig_ToolbarButtonTool,
            LogNow_ToolbarButtonTool1,
            ConfigureLogging_ToolbarButtonTool,
            Export_ToolbarButtonTool,
            Archive_ToolbarButtonTool,
            PlusBusStatus_ToolbarButtonTool,
            FullScreen_ToolbarStateButtonTool,
            AlarmMuting_ToolbarButtonTool,
            AlarmRelationships_ToolbarButtonTool,
            NewGscSite_ToolbarButtonTool1,
            GscUnitProperties_ToolbarButtonTool,
            EditGscSite_ToolbarButtonTool,
            diagnostics,
            TrafficMonitor_DiagnosticsButtonTool1,
            NewArc16Network_ToolbarButtonTool1,
            EditArc16_ToobarBButtonTool,
            ContextEditArc16_ButtonTool1,
            EditGscSite_PopupButtonTool,
            ConnectBackup_ContextButtonTool1,
            newGscSit_ContextButtonTool,
            ContextNewArcPlusNetwork_ContextButtonTool,
            NewArc16Network_ContextButtonTool,
            NewNetworkDevice_ContextButtonTool1,
            sitePopup1,
            networkDevicePopup1,
            reportPopup1,
            customViewPopup,
            gscSitePopup,
            gscUnitPopup,
            EditLink_ContextButtonTool2,
            EditUnlink_ContextButtonTool2,
            HelpLicensing_ToolbarButtonTool,
            Jet_ToolsJetButtonTool,
            ViewJet_ToolJetStateButtonTool,
            NewJetChart_ToolsJetButtonTool,
            JetDiagnostics_ButtonTool,
            NewVirtualChannel_ToolbarButtonTool1,
            ViewVirtualChannels_ToolbarButtonTool,
            NewArcSoloNetwork_ToolbarButtonTool,
            EditArcSolo_btnButtonTool,
            EditArcSolo_btnButtonTool1,
            NewArcSoloNetwork_ToolbarButtonTool1,
            SyncConfiguration_ToolbarButtonTool,
            GDIException_ButtonTool1,
            flexNewFolder_ContextButtonTool,
            flexFolderPopup,
            flexNewFolderPopup,
            ViewNavigator_ToolbarButtonTool1,
            reportPopup2,
            Alphabetical_ButtonTool,
            Category_ButtonTool,
            Delete_ButtonTool4,
            NewBlankCustomView_Button,
            res_ResetWindowsButtonTool,
            Connect_ToolsMenuButtonTool,
            navigatorDefaultPopup,
            TakeCapture_ToolsButtonTool,
            AddArcherNetwork_ToolbarButtonTool,
            AddArcherNetwork_ToolbarButtonTool1,
            EditArcherNetwork_ToolbarButtonTool,
            EditArcherContext_BtnTool,
            NewBaseStationChannel_PopupButtonTool});
			this.utbMain.AfterToolbarReset += new Infragistics.Win.UltraWinToolbars.ToolbarEventHandler(this.utbMain_AfterToolbarReset);
			this.utbMain.BeforeDisplayCustomizeDialog += new Infragistics.Win.UltraWinToolbars.BeforeDisplayCustomizeDialogEventHandler(this.utbMain_BeforeDisplayCustomizeDialog);
			//*****************************************************************
			//*********** SECTION  END:::  Constructor INC - [3/3] ************
			//*****************************************************************
			//****************************************************
			//*********** SECTION  START:::  UC - [1/1] **********
			//****************************************************
			//
			//Form MainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1016, 653);
			this.Controls.Add(this._MainFormNewAutoHideControl);
			this.Controls.Add(this.MainForm_Fill_Panel);
			this.Controls.Add(this.windowDockingArea3);
			this.Controls.Add(this.windowDockingArea2);
			this.Controls.Add(this.windowDockingArea1);
			this.Controls.Add(this._MainFormNewUnpinnedTabAreaTop);
			this.Controls.Add(this._MainFormNewUnpinnedTabAreaBottom);
			this.Controls.Add(this._MainFormNewUnpinnedTabAreaLeft);
			this.Controls.Add(this._MainFormNewUnpinnedTabAreaRight);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.sbrStatus);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Top);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ValreVex.AutoPilot.Properties.Settings.Default, "MainWindowLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = global::ValreVex.AutoPilot.Properties.Settings.Default.MainWindowLocation;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "AutoPilot";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);

			panAlarms.ResumeLayout(false);
			panAlarms_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(utbAlarms)).EndInit();
			panEvents.ResumeLayout(false);
			panNavigator.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(trvNavigator)).EndInit();
			panFlex.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(trvFlex)).EndInit();
			panMacroList.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(utbMacros)).EndInit();
			panJet.ResumeLayout(false);
			this.panJet_Fill_Panel.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.utbJet)).EndInit();
			panVirtualChannels.ResumeLayout(false);
			this.panVirtualChannels_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.utbVirtualChannels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picAnswerModem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picConfigSync)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picSyncNetworkDevice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picTimeSync)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picLogging)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picPrintReport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picEmailReport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picConnectionStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(udaDesktopAlert)).EndInit();
			((System.ComponentModel.ISupportInitialize)(udmDock)).EndInit();
			this._MainFormNewAutoHideControl.ResumeLayout(false);
			this.dockableWindow6.ResumeLayout(false);
			this.dockableWindow1.ResumeLayout(false);
			this.dockableWindow5.ResumeLayout(false);
			this.dockableWindow4.ResumeLayout(false);
			this.dockableWindow3.ResumeLayout(false);
			this.dockableWindow2.ResumeLayout(false);
			this.windowDockingArea1.ResumeLayout(false);
			this.windowDockingArea2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sbrStatus)).EndInit();
			this.sbrStatus.ResumeLayout(false);
			this.sbrStatus.PerformLayout();
			this.dockableWindow8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.utbMain)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
