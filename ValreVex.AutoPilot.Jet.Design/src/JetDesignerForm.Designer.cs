namespace ValreVex.AutoPilot.Jet.Design {
    partial class JetDesignerForm {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usbMain;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager utbMain;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager mdiMain;
        internal ValreVex.Core.UI.Design.Toolbox ctrlToolbox;
        internal FlowchartObjectSettingsEditor ctrlSettings;
        internal Infragistics.Win.UltraWinDock.AutoHideControl _MainFormAutoHideControl;
        internal Infragistics.Win.UltraWinDock.UltraDockManager udmMain;
        internal Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
        internal Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        internal Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainFormUnpinnedTabAreaBottom;
        internal Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainFormUnpinnedTabAreaTop;
        internal Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainFormUnpinnedTabAreaRight;
        internal Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainFormUnpinnedTabAreaLeft;
        internal Infragistics.Win.UltraWinDock.DockableWindow dockableWindow2;
        private System.Windows.Forms.TextBox txtDiagnosticOutput;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow3;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
            Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool1 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("Help");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileNew");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenAutoPilot");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenArcPlus");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenArcSoloFlowchart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSave");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSchedule");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsManageCalendars");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileErrorHandling");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCopy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditPaste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditDelete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditUndo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditRedo");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolsStraightLine", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolsRoutedLine", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpJet");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileNew");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileClose");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSave");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsImage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteFlowchart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSchedule");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileErrorHandling");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilePrint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilePrintPreview");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditUndo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditRedo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCopy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditPaste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditDelete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditSelectAll");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewToolbox", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewProperties", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
            Infragistics.Win.UltraWinToolbars.MdiWindowListTool mdiWindowListTool1 = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MDIWindowListTool1");
            Infragistics.Win.UltraWinToolbars.MdiWindowListTool mdiWindowListTool2 = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MDIWindowListTool1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileNew");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileClose");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSave");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilePrint");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilePrintPreview");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditUndo");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditRedo");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCut");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCopy");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditPaste");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditDelete");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditSelectAll");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewToolbox", "");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAll");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewProperties", "");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolsStraightLine", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolsRoutedLine", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolsOptions", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsManageCalendars");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestoreFromFile");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolsStraightLine", "");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolsRoutedLine", "");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolsOptions", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSchedule");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpJet");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGalleryTool2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpJet");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Context");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCopy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditPaste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditDelete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ToolsManageCalendars");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenAutoPilot");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenArcPlus");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenArcSoloFlowchart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenAutoPilot");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenArcPlus");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileErrorHandling");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsImage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpenArcSoloFlowchart");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteFlowchart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestoreFromFile");
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("004c274c-f589-4670-b79c-66f0596887c4"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("9e2af8ed-d79d-4ab3-9f59-c60df28f400a"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("004c274c-f589-4670-b79c-66f0596887c4"), -1);
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane2 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("ff7036c3-73b4-4e37-8787-44a7646efe80"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("004c274c-f589-4670-b79c-66f0596887c4"), -1);
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid("c1792c83-9ab8-4ac7-8f02-4298d4e6542c"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane3 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("21c412e0-f654-4619-a6e0-c911901eb850"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("c1792c83-9ab8-4ac7-8f02-4298d4e6542c"), -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JetDesignerForm));
            this.ctrlToolbox = new ValreVex.Core.UI.Design.Toolbox();
            this.ctrlSettings = new FlowchartObjectSettingsEditor();
            this.txtDiagnosticOutput = new System.Windows.Forms.TextBox();
            this.usbMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._MainForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbMain = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._MainForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.udmMain = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._MainFormUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainFormUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainFormUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainFormUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._MainFormAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.mdiMain = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager(this.components);
            this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
            ((System.ComponentModel.ISupportInitialize)(this.usbMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udmMain)).BeginInit();
            this.windowDockingArea1.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.dockableWindow2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mdiMain)).BeginInit();
            this.windowDockingArea2.SuspendLayout();
            this.dockableWindow3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctrlToolbox
            // 
            this.ctrlToolbox.Location = new System.Drawing.Point(0, 18);
            this.ctrlToolbox.Name = "ctrlToolbox";
            this.ctrlToolbox.Size = new System.Drawing.Size(214, 270);
            this.ctrlToolbox.TabIndex = 19;
            // 
            // ctrlSettings
            // 
            this.ctrlSettings.BackColor = System.Drawing.SystemColors.Window;
            this.ctrlSettings.Location = new System.Drawing.Point(0, 18);
            this.ctrlSettings.MyEditor = null;
            this.ctrlSettings.Name = "ctrlSettings";
            this.ctrlSettings.Size = new System.Drawing.Size(214, 180);
            this.ctrlSettings.TabIndex = 26;
            // 
            // txtDiagnosticOutput
            // 
            this.txtDiagnosticOutput.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDiagnosticOutput.Location = new System.Drawing.Point(0, 18);
            this.txtDiagnosticOutput.Multiline = true;
            this.txtDiagnosticOutput.Name = "txtDiagnosticOutput";
            this.txtDiagnosticOutput.ReadOnly = true;
            this.txtDiagnosticOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDiagnosticOutput.Size = new System.Drawing.Size(565, 77);
            this.txtDiagnosticOutput.TabIndex = 26;
            // 
            // usbMain
            // 
            this.usbMain.Location = new System.Drawing.Point(0, 541);
            this.usbMain.Name = "usbMain";
            appearance1.ForeColor = System.Drawing.Color.White;
            ultraStatusPanel1.Appearance = appearance1;
            ultraStatusPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            this.usbMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1});
            this.usbMain.Size = new System.Drawing.Size(784, 23);
            this.usbMain.TabIndex = 1;
            this.usbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2007;
            // 
            // _MainForm_Toolbars_Dock_Area_Left
            // 
            this._MainForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._MainForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._MainForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 50);
            this._MainForm_Toolbars_Dock_Area_Left.Name = "_MainForm_Toolbars_Dock_Area_Left";
            this._MainForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 491);
            this._MainForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbMain;
            // 
            // utbMain
            // 
            this.utbMain.DesignerFlags = 1;
            this.utbMain.DockWithinContainer = this;
            this.utbMain.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.utbMain.ShowFullMenusDelay = 500;
            this.utbMain.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5,
            popupGalleryTool1});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbar1.Text = "MainMenu";
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 1;
            buttonTool7.InstanceProps.IsFirstInGroup = true;
            buttonTool9.InstanceProps.IsFirstInGroup = true;
            buttonTool10.InstanceProps.IsFirstInGroup = true;
            buttonTool14.InstanceProps.IsFirstInGroup = true;
            stateButtonTool1.InstanceProps.IsFirstInGroup = true;
            stateButtonTool2.Checked = true;
            buttonTool16.InstanceProps.IsFirstInGroup = true;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            stateButtonTool1,
            stateButtonTool2,
            buttonTool16});
            ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar2.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbar2.Text = "MainToolbar";
            this.utbMain.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            popupMenuTool6.SharedPropsInternal.Caption = "&File";
            buttonTool18.InstanceProps.IsFirstInGroup = true;
            buttonTool19.InstanceProps.IsFirstInGroup = true;
            buttonTool23.InstanceProps.IsFirstInGroup = true;
            buttonTool26.InstanceProps.IsFirstInGroup = true;
            buttonTool28.InstanceProps.IsFirstInGroup = true;
            popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            popupMenuTool7,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28});
            popupMenuTool8.SharedPropsInternal.Caption = "&Edit";
            buttonTool31.InstanceProps.IsFirstInGroup = true;
            buttonTool35.InstanceProps.IsFirstInGroup = true;
            popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35});
            popupMenuTool9.SharedPropsInternal.Caption = "&View";
            stateButtonTool3.Checked = true;
            stateButtonTool4.Checked = true;
            popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool3,
            stateButtonTool4});
            popupMenuTool10.SharedPropsInternal.Caption = "&Window";
            popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mdiWindowListTool1});
            mdiWindowListTool2.SharedPropsInternal.Caption = "MDIWindowListTool1";
            appearance2.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.NewFile;
            buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool36.SharedPropsInternal.Caption = "&New";
            buttonTool36.SharedPropsInternal.Category = "File";
            buttonTool36.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            buttonTool37.SharedPropsInternal.Caption = "&Close";
            buttonTool37.SharedPropsInternal.Category = "File";
            appearance3.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Save;
            buttonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool38.SharedPropsInternal.Caption = "&Save";
            buttonTool38.SharedPropsInternal.Category = "File";
            buttonTool38.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            buttonTool39.SharedPropsInternal.Caption = "Save &As...";
            buttonTool39.SharedPropsInternal.Category = "File";
            appearance4.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Print;
            buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool40.SharedPropsInternal.Caption = "&Print...";
            buttonTool40.SharedPropsInternal.Category = "File";
            buttonTool40.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            buttonTool40.SharedPropsInternal.Visible = false;
            appearance5.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.PrintPreview;
            buttonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool41.SharedPropsInternal.Caption = "Print Pre&view";
            buttonTool41.SharedPropsInternal.Category = "File";
            buttonTool41.SharedPropsInternal.Visible = false;
            buttonTool42.SharedPropsInternal.Caption = "E&xit";
            buttonTool42.SharedPropsInternal.Category = "File";
            appearance6.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Undo;
            buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool43.SharedPropsInternal.Caption = "&Undo";
            buttonTool43.SharedPropsInternal.Category = "Edit";
            buttonTool43.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            buttonTool43.SharedPropsInternal.Visible = false;
            appearance7.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Redo;
            buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool44.SharedPropsInternal.Caption = "&Redo";
            buttonTool44.SharedPropsInternal.Category = "Edit";
            buttonTool44.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            buttonTool44.SharedPropsInternal.Visible = false;
            appearance8.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Cut;
            buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool45.SharedPropsInternal.Caption = "Cu&t";
            buttonTool45.SharedPropsInternal.Category = "Edit";
            buttonTool45.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            appearance9.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Copy;
            buttonTool46.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool46.SharedPropsInternal.Caption = "&Copy";
            buttonTool46.SharedPropsInternal.Category = "Edit";
            buttonTool46.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            appearance10.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Paste;
            buttonTool47.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool47.SharedPropsInternal.Caption = "&Paste";
            buttonTool47.SharedPropsInternal.Category = "Edit";
            buttonTool47.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            appearance11.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Delete;
            buttonTool48.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool48.SharedPropsInternal.Caption = "&Delete";
            buttonTool48.SharedPropsInternal.Category = "Edit";
            buttonTool49.SharedPropsInternal.Caption = "Select &All";
            buttonTool49.SharedPropsInternal.Category = "Edit";
            buttonTool49.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            stateButtonTool5.Checked = true;
            appearance12.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Toolbox;
            stateButtonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            stateButtonTool5.SharedPropsInternal.Caption = "&Toolbox";
            stateButtonTool5.SharedPropsInternal.Category = "View";
            stateButtonTool5.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F2;
            appearance13.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.SaveAll;
            buttonTool50.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool50.SharedPropsInternal.Caption = "Save A&ll";
            buttonTool50.SharedPropsInternal.Category = "File";
            buttonTool50.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            buttonTool50.SharedPropsInternal.Visible = false;
            stateButtonTool6.Checked = true;
            appearance14.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Properties;
            stateButtonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            stateButtonTool6.SharedPropsInternal.Caption = "&Properties";
            stateButtonTool6.SharedPropsInternal.Category = "View";
            stateButtonTool6.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F3;
            popupMenuTool11.SharedPropsInternal.Caption = "&Tools";
            stateButtonTool8.Checked = true;
            stateButtonTool9.InstanceProps.IsFirstInGroup = true;
            buttonTool51.InstanceProps.IsFirstInGroup = true;
            popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool7,
            stateButtonTool8,
            stateButtonTool9,
            buttonTool51,
            buttonTool52});
            appearance15.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.StraightLine;
            stateButtonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            stateButtonTool10.SharedPropsInternal.Caption = "&Straight Line";
            stateButtonTool10.SharedPropsInternal.Category = "Tools";
            stateButtonTool11.Checked = true;
            appearance16.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.PathLine;
            stateButtonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            stateButtonTool11.SharedPropsInternal.Caption = "&Routed Line";
            stateButtonTool11.SharedPropsInternal.Category = "Tools";
            stateButtonTool12.SharedPropsInternal.Caption = "&Options";
            stateButtonTool12.SharedPropsInternal.Category = "Tools";
            stateButtonTool12.SharedPropsInternal.Visible = false;
            appearance17.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Schedule_Flowchart;
            buttonTool53.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool53.SharedPropsInternal.Caption = "Sche&dule...";
            buttonTool53.SharedPropsInternal.Category = "File";
            buttonTool53.SharedPropsInternal.ToolTipText = "Schedule";
            appearance18.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Help;
            buttonTool54.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool54.SharedPropsInternal.Caption = "Jet &Help";
            buttonTool54.SharedPropsInternal.Category = "Help";
            buttonTool54.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
            buttonTool54.SharedPropsInternal.ToolTipText = "Help";
            popupGalleryTool2.SharedPropsInternal.Caption = "&Help";
            popupGalleryTool2.SharedPropsInternal.Category = "Help";
            popupGalleryTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool55});
            popupMenuTool12.SharedPropsInternal.Caption = "Context";
            popupMenuTool12.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool56,
            buttonTool57,
            buttonTool58,
            buttonTool59});
            appearance19.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.calendar;
            buttonTool60.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool60.SharedPropsInternal.Caption = "&Manage Calendars...";
            buttonTool60.SharedPropsInternal.Category = "Tools";
            buttonTool60.SharedPropsInternal.ToolTipText = "Manage Calendars";
            popupMenuTool13.SharedPropsInternal.Caption = "&Open";
            popupMenuTool13.SharedPropsInternal.Category = "File";
            popupMenuTool13.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool61,
            buttonTool62,
            buttonTool63});
            appearance20.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.OpenFlowchart;
            buttonTool64.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool64.SharedPropsInternal.Caption = "Auto&Pilot Active Flowchart...";
            buttonTool64.SharedPropsInternal.Category = "File";
            buttonTool64.SharedPropsInternal.ToolTipText = "Open AutoPilot Active Flowchart";
            appearance21.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.OpenArcPlusFlowchart;
            buttonTool65.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonTool65.SharedPropsInternal.Caption = "ARC Plus Active Flowchart...";
            buttonTool65.SharedPropsInternal.Category = "File";
            buttonTool65.SharedPropsInternal.ToolTipText = "Open ARC Plus Active Flowchart";
            appearance22.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.ErrorConfiguration;
            buttonTool66.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool66.SharedPropsInternal.Caption = "&Error Handling...";
            buttonTool66.SharedPropsInternal.Category = "File";
            buttonTool66.SharedPropsInternal.ToolTipText = "Error Handling";
            buttonTool67.SharedPropsInternal.Caption = "Save As &Image...";
            buttonTool67.SharedPropsInternal.Category = "File";
            appearance23.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.OpenArcSoloFlowchart;
            buttonTool68.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            buttonTool68.SharedPropsInternal.Caption = "ARC Solo Active Flowchart...";
            buttonTool68.SharedPropsInternal.Category = "File";
            buttonTool69.SharedPropsInternal.Caption = "Delete Flowchart";
            buttonTool69.SharedPropsInternal.Category = "File";
            buttonTool70.SharedPropsInternal.Caption = "Restore From Backup...";
            this.utbMain.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool6,
            popupMenuTool8,
            popupMenuTool9,
            popupMenuTool10,
            mdiWindowListTool2,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48,
            buttonTool49,
            stateButtonTool5,
            buttonTool50,
            stateButtonTool6,
            popupMenuTool11,
            stateButtonTool10,
            stateButtonTool11,
            stateButtonTool12,
            buttonTool53,
            buttonTool54,
            popupGalleryTool2,
            popupMenuTool12,
            buttonTool60,
            popupMenuTool13,
            buttonTool64,
            buttonTool65,
            buttonTool66,
            buttonTool67,
            buttonTool68,
            buttonTool69,
            buttonTool70});
            // 
            // _MainForm_Toolbars_Dock_Area_Right
            // 
            this._MainForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._MainForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._MainForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(784, 50);
            this._MainForm_Toolbars_Dock_Area_Right.Name = "_MainForm_Toolbars_Dock_Area_Right";
            this._MainForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 491);
            this._MainForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbMain;
            // 
            // _MainForm_Toolbars_Dock_Area_Top
            // 
            this._MainForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._MainForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._MainForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._MainForm_Toolbars_Dock_Area_Top.Name = "_MainForm_Toolbars_Dock_Area_Top";
            this._MainForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(784, 50);
            this._MainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbMain;
            // 
            // _MainForm_Toolbars_Dock_Area_Bottom
            // 
            this._MainForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._MainForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._MainForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 541);
            this._MainForm_Toolbars_Dock_Area_Bottom.Name = "_MainForm_Toolbars_Dock_Area_Bottom";
            this._MainForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(784, 0);
            this._MainForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbMain;
            // 
            // udmMain
            // 
            this.udmMain.CompressUnpinnedTabs = false;
            dockAreaPane1.DockedBefore = new System.Guid("c1792c83-9ab8-4ac7-8f02-4298d4e6542c");
            dockableControlPane1.Control = this.ctrlToolbox;
            dockableControlPane1.Key = "Toolbox";
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(303, 169, 178, 227);
            appearance24.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Toolbox;
            dockableControlPane1.Settings.Appearance = appearance24;
            dockableControlPane1.Size = new System.Drawing.Size(100, 45);
            dockableControlPane1.Text = "Toolbox";
            dockableControlPane2.Control = this.ctrlSettings;
            dockableControlPane2.Key = "Properties";
            dockableControlPane2.OriginalControlBounds = new System.Drawing.Rectangle(344, 240, 168, 208);
            appearance25.Image = global::ValreVex.AutoPilot.Jet.Design.Properties.Resources.Properties;
            dockableControlPane2.Settings.Appearance = appearance25;
            dockableControlPane2.Size = new System.Drawing.Size(100, 31);
            dockableControlPane2.Text = "Properties";
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1,
            dockableControlPane2});
            dockAreaPane1.SelectedTabIndex = 1;
            dockAreaPane1.Size = new System.Drawing.Size(214, 491);
            dockableControlPane3.Control = this.txtDiagnosticOutput;
            dockableControlPane3.Key = "Diagnostics";
            dockableControlPane3.OriginalControlBounds = new System.Drawing.Rectangle(312, 288, 100, 20);
            dockableControlPane3.Size = new System.Drawing.Size(100, 100);
            dockableControlPane3.Text = "Diagnostic Output";
            dockAreaPane2.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane3});
            dockAreaPane2.Size = new System.Drawing.Size(565, 95);
            this.udmMain.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1,
            dockAreaPane2});
            this.udmMain.HostControl = this;
            this.udmMain.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.Office2007;
            // 
            // _MainFormUnpinnedTabAreaLeft
            // 
            this._MainFormUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._MainFormUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MainFormUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 50);
            this._MainFormUnpinnedTabAreaLeft.Name = "_MainFormUnpinnedTabAreaLeft";
            this._MainFormUnpinnedTabAreaLeft.Owner = this.udmMain;
            this._MainFormUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 491);
            this._MainFormUnpinnedTabAreaLeft.TabIndex = 6;
            // 
            // _MainFormUnpinnedTabAreaRight
            // 
            this._MainFormUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._MainFormUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MainFormUnpinnedTabAreaRight.Location = new System.Drawing.Point(784, 50);
            this._MainFormUnpinnedTabAreaRight.Name = "_MainFormUnpinnedTabAreaRight";
            this._MainFormUnpinnedTabAreaRight.Owner = this.udmMain;
            this._MainFormUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 491);
            this._MainFormUnpinnedTabAreaRight.TabIndex = 7;
            // 
            // _MainFormUnpinnedTabAreaTop
            // 
            this._MainFormUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._MainFormUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MainFormUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 50);
            this._MainFormUnpinnedTabAreaTop.Name = "_MainFormUnpinnedTabAreaTop";
            this._MainFormUnpinnedTabAreaTop.Owner = this.udmMain;
            this._MainFormUnpinnedTabAreaTop.Size = new System.Drawing.Size(784, 0);
            this._MainFormUnpinnedTabAreaTop.TabIndex = 8;
            // 
            // _MainFormUnpinnedTabAreaBottom
            // 
            this._MainFormUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._MainFormUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MainFormUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 541);
            this._MainFormUnpinnedTabAreaBottom.Name = "_MainFormUnpinnedTabAreaBottom";
            this._MainFormUnpinnedTabAreaBottom.Owner = this.udmMain;
            this._MainFormUnpinnedTabAreaBottom.Size = new System.Drawing.Size(784, 0);
            this._MainFormUnpinnedTabAreaBottom.TabIndex = 9;
            // 
            // _MainFormAutoHideControl
            // 
            this._MainFormAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MainFormAutoHideControl.Location = new System.Drawing.Point(0, 50);
            this._MainFormAutoHideControl.Name = "_MainFormAutoHideControl";
            this._MainFormAutoHideControl.Owner = this.udmMain;
            this._MainFormAutoHideControl.Size = new System.Drawing.Size(0, 491);
            this._MainFormAutoHideControl.TabIndex = 10;
            // 
            // windowDockingArea1
            // 
            this.windowDockingArea1.Controls.Add(this.dockableWindow1);
            this.windowDockingArea1.Controls.Add(this.dockableWindow2);
            this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Left;
            this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea1.Location = new System.Drawing.Point(0, 50);
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.udmMain;
            this.windowDockingArea1.Size = new System.Drawing.Size(219, 491);
            this.windowDockingArea1.TabIndex = 20;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.ctrlToolbox);
            this.dockableWindow1.Location = new System.Drawing.Point(0, 0);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.udmMain;
            this.dockableWindow1.Size = new System.Drawing.Size(214, 288);
            this.dockableWindow1.TabIndex = 33;
            // 
            // dockableWindow2
            // 
            this.dockableWindow2.Controls.Add(this.ctrlSettings);
            this.dockableWindow2.Location = new System.Drawing.Point(0, 293);
            this.dockableWindow2.Name = "dockableWindow2";
            this.dockableWindow2.Owner = this.udmMain;
            this.dockableWindow2.Size = new System.Drawing.Size(214, 198);
            this.dockableWindow2.TabIndex = 34;
            // 
            // mdiMain
            // 
            this.mdiMain.MdiParent = this;
            this.mdiMain.ViewStyle = Infragistics.Win.UltraWinTabbedMdi.ViewStyle.Office2007;
            this.mdiMain.TabClosed += new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(this.mdiMain_TabSelected);
            this.mdiMain.TabSelected += new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(this.mdiMain_TabSelected);
            // 
            // windowDockingArea2
            // 
            this.windowDockingArea2.Controls.Add(this.dockableWindow3);
            this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea2.Location = new System.Drawing.Point(219, 441);
            this.windowDockingArea2.Name = "windowDockingArea2";
            this.windowDockingArea2.Owner = this.udmMain;
            this.windowDockingArea2.Size = new System.Drawing.Size(565, 100);
            this.windowDockingArea2.TabIndex = 27;
            // 
            // dockableWindow3
            // 
            this.dockableWindow3.Controls.Add(this.txtDiagnosticOutput);
            this.dockableWindow3.Location = new System.Drawing.Point(0, 5);
            this.dockableWindow3.Name = "dockableWindow3";
            this.dockableWindow3.Owner = this.udmMain;
            this.dockableWindow3.Size = new System.Drawing.Size(565, 95);
            this.dockableWindow3.TabIndex = 35;
            // 
            // JetDesignerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 564);
            this.Controls.Add(this._MainFormAutoHideControl);
            this.Controls.Add(this.windowDockingArea2);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._MainFormUnpinnedTabAreaTop);
            this.Controls.Add(this._MainFormUnpinnedTabAreaBottom);
            this.Controls.Add(this._MainFormUnpinnedTabAreaLeft);
            this.Controls.Add(this._MainFormUnpinnedTabAreaRight);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.usbMain);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Top);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "JetDesignerForm";
            this.Text = "Jet Designer";
            ((System.ComponentModel.ISupportInitialize)(this.usbMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udmMain)).EndInit();
            this.windowDockingArea1.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.dockableWindow2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mdiMain)).EndInit();
            this.windowDockingArea2.ResumeLayout(false);
            this.dockableWindow3.ResumeLayout(false);
            this.dockableWindow3.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
