/*
 * Hosts a designer window for custom views: a central editor surface with dockable toolbox,
 * property and undo-history panes, and menus, toolbars and a context menu that all route through
 * one ToolClick handler keyed by tool key. New, open, template, save and close all pass through
 * SafeToChange, which compares m_referenceData against a fresh serialization of the editor and
 * offers to save when they differ. m_referenceData is an XML snapshot taken after each new, load
 * or successful save. The current file name lives in the save dialog, and m_isEditingFileNew marks
 * a view that has never been saved. Editor events refresh the property pane, its caption and which
 * commands are enabled, and toolbox additions are forwarded into the editor. Grid settings and
 * window size persist through application settings.
 */
using System;
using System.Reflection;
using System.Diagnostics;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using System.Configuration;
using System.Drawing.Design;
using Infragistics.Shared;

using ValreVex.AutoPilot.CustomViews;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.UI.Design;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.CustomViews.UI.Design.AutoPilotEditor;

namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
	public class EditorForm : System.Windows.Forms.Form
	{
		#region Properties

		/// <summary>
		/// Snapshot that SafeToChange compares against. It stays null only until the constructor's
		/// NewFile runs, and it is replaced after every new, open or successful save.
		/// </summary>
		private XmlDocument m_referenceData;

		#region Toolbar & Docking

		private UltraToolbarsManager mgrToolbars;
		private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
		private UltraDockManager mgrDock;
		private UnpinnedTabArea _MainFormUnpinnedTabAreaLeft;
		private UnpinnedTabArea _MainFormUnpinnedTabAreaRight;
		private UnpinnedTabArea _MainFormUnpinnedTabAreaTop;
		private UnpinnedTabArea _MainFormUnpinnedTabAreaBottom;
		private AutoHideControl _MainFormAutoHideControl;
		#endregion
		#region Dock Windows

		private ValreVex.AutoPilot.CustomViews.UI.Design.PropertyControl ctrlPropertyControl;
		private WindowDockingArea windowDockingArea1;
		private DockableWindow dockableWindow1;

		#endregion
		#region Controls
		private CustomViewEditor ctrlEditor;
		private ValreVex.Core.UI.Design.Toolbox ctrlToolbox;
		#endregion

		#endregion
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;

		/// <summary>
		/// True while the view has no file chosen by the user. It forces SaveFile to show the
		/// dialog even for a plain Save.
		/// </summary>
		private bool m_isEditingFileNew;


		/// <summary>
		/// Holds either the full path the user picked or a generated bare name such as "New View1".
		/// The title bar shows only its file-name part.
		/// </summary>
		private string m_editingFileName;

		private SaveFileDialog dlgSaveFile;
		private System.Windows.Forms.OpenFileDialog dlgOpenFile;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow4;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Chains to the global provider, so lookups the container cannot answer go on to it. The
		/// editor receives this container as its GlobalServiceProvider.
		/// </summary>
		private System.ComponentModel.Design.ServiceContainer m_serviceContainer;
		private UndoHistoryControl ctrlUndoHistory;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow2;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea3;

		/// <summary>
		/// Casting the nulls picks the two-service overload, so this form is built with no report
		/// or default-view service.
		/// </summary>
		public EditorForm() : this((IReportService)null, (IDefaultViewService)null)
		{}
		/// <summary>
		/// Passes AllowedProduct.All on to the toolbox through the three-argument constructor.
		/// </summary>
		public EditorForm(IReportService reportService, IDefaultViewService defaultViewService) : this(reportService, defaultViewService, CategorizedToolboxItemAttribute.AllowedProduct.All)
		{}

		public EditorForm(IReportService reportService, IDefaultViewService defaultViewService, CategorizedToolboxItemAttribute.AllowedProduct product)
		{
			//
			// Upgrade settings if required
			//
			if (!Properties.Settings.Default.Upgraded) 
			{
				// Runs while Upgraded is false. Setting and saving the flag stops later starts
				// from importing again.
				Properties.Settings.Default.Upgrade();
				Properties.Settings.Default.Upgraded = true;
				Properties.Settings.Default.Save();
			}
			
			//
			// Configure the rest of the UI
			//
			InitializeComponent();
			// The window keeps its saved size and an opened view's controls their pixels: scaling
			// to a font wider than the 5x13 one of AutoScaleBaseSize (Mono's) grew both on each open.
			AutoScale = false;
			// These handlers can only be attached after InitializeComponent has created
			// ctrlEditor.
			ctrlEditor.CommandLogicUpdateRequired += new EventHandler(ctrlEditor_CommandLogicUpdateRequired);
			this.ctrlEditor.ControlLayoutChanged += new EventHandler(ctrlEditor_ControlLayoutChanged);
			this.ctrlEditor.SelectionChanged += new EventHandler(ctrlEditor_SelectionChanged);

			//
			// Create a global service for the designer to consume
			//
			m_serviceContainer = new ServiceContainer(ValreVex.Core.UI.Design.GlobalServiceProvider.ServiceProvider);
			m_serviceContainer.AddService(
				typeof(IReportService),
				reportService);
			m_serviceContainer.AddService(
				typeof(IDefaultViewService),
				defaultViewService);
			
			// The toolbox control itself is registered as the IToolboxService, so designer code
			// asking the container for a toolbox gets ctrlToolbox.
			m_serviceContainer.AddService(
				typeof(IToolboxService),
				ctrlToolbox);
			// Set before NewFile below so the editor has its services when the first empty view is
			// built.
			ctrlEditor.GlobalServiceProvider = m_serviceContainer;
			// The undo-history pane is pointed at the same editor whose UndoStack the Undo and
			// Redo commands drive.
			ctrlUndoHistory.Editor = ctrlEditor;

			//
			// Load settings
			//
			this.dlgSaveFile.InitialDirectory = APPaths.UserFolders[AutoPilotUserFolder.CustomViews];
			this.dlgSaveFile.Filter = APFileTypes.CustomViewFileFilter;
			this.dlgSaveFile.DefaultExt = ".cv";
			this.dlgOpenFile.InitialDirectory = this.dlgSaveFile.InitialDirectory;
			this.dlgOpenFile.Filter = this.dlgSaveFile.Filter;
			this.dlgOpenFile.DefaultExt=this.dlgSaveFile.DefaultExt;
			// m_referenceData is still null here, so SafeToChange passes without prompting. This
			// sets up an empty view, a generated name and the first snapshot.
			this.NewFile();
			// Only the product is set here. The toolbox items are loaded later in OnLoad.
			this.ctrlToolbox.Product = product;
		}

		/// <summary>
		/// A layout change can move or resize controls, so the property grid re-reads values it may
		/// be showing.
		/// </summary>
		private void ctrlEditor_ControlLayoutChanged(object sender, EventArgs e)
		{
			ctrlPropertyControl.RefreshProperties();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a call from Dispose() frees the container, which owns mgrDock and mgrToolbars
			// because both were created with it.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("af0cd25d-1ee9-47fa-ad93-aeb33c292143"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("9a72b41e-9123-4edb-9e25-36d50634fb21"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("af0cd25d-1ee9-47fa-ad93-aeb33c292143"), -1);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("cc509b26-7223-4023-9879-3c4e4a256964"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane2 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("fd897fa8-ad77-410f-b099-7bd2eb141aeb"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("cc509b26-7223-4023-9879-3c4e4a256964"), -1);
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane3 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid("5a367965-558d-460e-a4c5-278454bf9fe5"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane3 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("9a5a5c5c-41fd-4053-8458-aab761920900"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("5a367965-558d-460e-a4c5-278454bf9fe5"), -1);
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tbrMainMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Format");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileNew");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSave");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCopy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditPaste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditDelete");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("dockToolbox", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("dockProperties", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowGrid", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("FormatToolbar");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSnapToGrid", "");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignLefts");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignCenters");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignRights");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignTops");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignMiddles");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignBottoms");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeWidth");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeHeight");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeBoth");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalMakeEqual");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalIncrease");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalDecrease");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalRemove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalMakeEqual");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalIncrease");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalDecrease");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalRemove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CenterHorizontally");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CenterVertically");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OrderBringToFront");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OrderSendToBack");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileNew");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFromTemplate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSave");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileOpen");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileNew");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCopy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditPaste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditDelete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindCommand");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindMeter");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindStatus");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindString");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindPing");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditSelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("dockProperties", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("dockToolbox", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("dockUndoHistory", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowGrid", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("dockProperties", "");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("dockToolbox", "");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Format");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Align");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Make Same Size");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Horizontal Spacing");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Vertical Spacing");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Center in View");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool14 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Order");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSnapToGrid", "");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool15 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Context");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OrderBringToFront");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OrderSendToBack");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindCommand");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindMeter");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindStatus");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindString");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindPing");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCopy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditPaste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditDelete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectContents");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSave");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileSaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCut");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCopy");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditPaste");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditDelete");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditSelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool16 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Align");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignLefts");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignCenters");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignRights");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignTops");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignMiddles");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignBottoms");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool17 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Make Same Size");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeWidth");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeHeight");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeBoth");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool18 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Horizontal Spacing");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalMakeEqual");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalIncrease");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool83 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalDecrease");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalRemove");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool19 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Vertical Spacing");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalMakeEqual");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalIncrease");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalDecrease");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalRemove");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool20 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Center in View");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CenterHorizontally");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CenterVertically");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool21 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Order");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OrderBringToFront");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OrderSendToBack");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FormatSnapToGrid", "");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowGrid", "");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignLefts");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignCenters");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignRights");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignTops");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignMiddles");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AlignBottoms");
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeWidth");
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeHeight");
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MakeSameSizeBoth");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool102 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalMakeEqual");
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool103 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalIncrease");
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool104 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalDecrease");
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool105 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HorizontalRemove");
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool106 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalMakeEqual");
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalIncrease");
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool108 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalDecrease");
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool109 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VerticalRemove");
			Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool110 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CenterHorizontally");
			Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool111 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CenterVertically");
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool112 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OrderBringToFront");
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool113 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OrderSendToBack");
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool114 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindMeter");
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool115 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindStatus");
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool116 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindCommand");
			Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool117 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindString");
			Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool118 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BindPing");
			Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool119 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("dockUndoHistory", "");
			Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool121 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFromTemplate");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool122 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool123 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectContents");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorForm));
			this.ctrlPropertyControl = new ValreVex.AutoPilot.CustomViews.UI.Design.PropertyControl();
			this.ctrlEditor = new ValreVex.AutoPilot.CustomViews.UI.Design.CustomViewEditor();
			this.ctrlToolbox = new ValreVex.Core.UI.Design.Toolbox();
			this.ctrlUndoHistory = new UndoHistoryControl();
			this.mgrDock = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
			this._MainFormUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainFormUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainFormUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainFormUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainFormAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
			this.dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
			this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.mgrToolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.dockableWindow4 = new Infragistics.Win.UltraWinDock.DockableWindow();
			this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
			this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
			this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this._MainForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.mgrDock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mgrToolbars)).BeginInit();
			this.windowDockingArea1.SuspendLayout();
			this.dockableWindow4.SuspendLayout();
			this.dockableWindow1.SuspendLayout();
			this.windowDockingArea2.SuspendLayout();
			this.dockableWindow2.SuspendLayout();
			this.windowDockingArea3.SuspendLayout();
			this.SuspendLayout();
			// 
			// ctrlPropertyControl
			// 
			this.ctrlPropertyControl.Editor = this.ctrlEditor;
			this.ctrlPropertyControl.Location = new System.Drawing.Point(0, 18);
			this.ctrlPropertyControl.Name = "ctrlPropertyControl";
			this.ctrlPropertyControl.PropertySort = System.Windows.Forms.PropertySort.CategorizedAlphabetical;
			this.ctrlPropertyControl.Size = new System.Drawing.Size(224, 575);
			this.ctrlPropertyControl.TabIndex = 11;
			// 
			// ctrlEditor
			// 
			this.mgrToolbars.SetContextMenuUltra(this.ctrlEditor, "Context");
			this.ctrlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlEditor.GlobalServiceProvider = null;
			this.ctrlEditor.Location = new System.Drawing.Point(211, 107);
			this.ctrlEditor.Name = "ctrlEditor";
			this.ctrlEditor.Size = new System.Drawing.Size(560, 464);
			this.ctrlEditor.TabIndex = 0;
			// 
			// ctrlToolbox
			// 
			this.ctrlToolbox.Location = new System.Drawing.Point(0, 18);
			this.ctrlToolbox.Name = "ctrlToolbox";
			this.ctrlToolbox.Size = new System.Drawing.Size(206, 575);
			this.ctrlToolbox.TabIndex = 17;
			this.ctrlToolbox.ComponentAdded += new System.EventHandler<ValreVex.Core.UI.Design.ComponentAddedEventArgs>(this.ctrlToolbox_ComponentAdded);
			// 
			// ctrlUndoHistory
			// 
			this.ctrlUndoHistory.Editor = null;
			this.ctrlUndoHistory.Location = new System.Drawing.Point(0, 18);
			this.ctrlUndoHistory.Name = "ctrlUndoHistory";
			this.ctrlUndoHistory.Size = new System.Drawing.Size(560, 106);
			this.ctrlUndoHistory.TabIndex = 23;
			// 
			// mgrDock
			// 
			dockAreaPane1.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
			dockAreaPane1.DockedBefore = new System.Guid("cc509b26-7223-4023-9879-3c4e4a256964");
			dockableControlPane1.Control = this.ctrlPropertyControl;
			dockableControlPane1.Key = "dockProperties";
			dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(0, 0, 168, 336);
			appearance2.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Properties;
			dockableControlPane1.Settings.Appearance = appearance2;
			appearance3.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Properties;
			dockableControlPane1.Settings.TabAppearance = appearance3;
			dockableControlPane1.Size = new System.Drawing.Size(100, 100);
			dockableControlPane1.Text = "Properties";
			dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
			dockAreaPane1.Size = new System.Drawing.Size(224, 593);
			dockAreaPane2.DockedBefore = new System.Guid("5a367965-558d-460e-a4c5-278454bf9fe5");
			dockableControlPane2.Control = this.ctrlToolbox;
			dockableControlPane2.Key = "dockToolbox";
			dockableControlPane2.OriginalControlBounds = new System.Drawing.Rectangle(441, 220, 175, 230);
			appearance4.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Toolbox;
			dockableControlPane2.Settings.Appearance = appearance4;
			appearance5.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Toolbox;
			dockableControlPane2.Settings.TabAppearance = appearance5;
			dockableControlPane2.Size = new System.Drawing.Size(100, 214);
			dockableControlPane2.Text = "Toolbox";
			dockAreaPane2.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane2});
			dockAreaPane2.Size = new System.Drawing.Size(206, 593);
			dockableControlPane3.Control = this.ctrlUndoHistory;
			dockableControlPane3.Key = "dockUndoHistory";
			dockableControlPane3.OriginalControlBounds = new System.Drawing.Rectangle(408, 232, 147, 132);
			appearance6.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.UndoHistory;
			dockableControlPane3.Settings.Appearance = appearance6;
			appearance7.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.UndoHistory;
			dockableControlPane3.Settings.TabAppearance = appearance7;
			dockableControlPane3.Size = new System.Drawing.Size(100, 100);
			dockableControlPane3.Text = "Undo History";
			dockAreaPane3.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane3});
			dockAreaPane3.Size = new System.Drawing.Size(560, 124);
			this.mgrDock.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1,
            dockAreaPane2,
            dockAreaPane3});
			this.mgrDock.HostControl = this;
			this.mgrDock.SaveSettings = true;
			this.mgrDock.SaveSettingsFormat = Infragistics.Win.SaveSettingsFormat.Xml;
			this.mgrDock.SettingsKey = "EditorForm.mgrDock";
			this.mgrDock.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.Office2003;
			this.mgrDock.AfterPaneButtonClick += new Infragistics.Win.UltraWinDock.PaneButtonEventHandler(this.mgrDock_AfterPaneButtonClick);
			// 
			// _MainFormUnpinnedTabAreaLeft
			// 
			this._MainFormUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._MainFormUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 107);
			this._MainFormUnpinnedTabAreaLeft.Name = "_MainFormUnpinnedTabAreaLeft";
			this._MainFormUnpinnedTabAreaLeft.Owner = this.mgrDock;
			this._MainFormUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 593);
			this._MainFormUnpinnedTabAreaLeft.TabIndex = 5;
			// 
			// _MainFormUnpinnedTabAreaRight
			// 
			this._MainFormUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
			this._MainFormUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormUnpinnedTabAreaRight.Location = new System.Drawing.Point(1000, 107);
			this._MainFormUnpinnedTabAreaRight.Name = "_MainFormUnpinnedTabAreaRight";
			this._MainFormUnpinnedTabAreaRight.Owner = this.mgrDock;
			this._MainFormUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 593);
			this._MainFormUnpinnedTabAreaRight.TabIndex = 6;
			// 
			// _MainFormUnpinnedTabAreaTop
			// 
			this._MainFormUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._MainFormUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 107);
			this._MainFormUnpinnedTabAreaTop.Name = "_MainFormUnpinnedTabAreaTop";
			this._MainFormUnpinnedTabAreaTop.Owner = this.mgrDock;
			this._MainFormUnpinnedTabAreaTop.Size = new System.Drawing.Size(1000, 0);
			this._MainFormUnpinnedTabAreaTop.TabIndex = 7;
			// 
			// _MainFormUnpinnedTabAreaBottom
			// 
			this._MainFormUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._MainFormUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 700);
			this._MainFormUnpinnedTabAreaBottom.Name = "_MainFormUnpinnedTabAreaBottom";
			this._MainFormUnpinnedTabAreaBottom.Owner = this.mgrDock;
			this._MainFormUnpinnedTabAreaBottom.Size = new System.Drawing.Size(1000, 0);
			this._MainFormUnpinnedTabAreaBottom.TabIndex = 8;
			// 
			// _MainFormAutoHideControl
			// 
			this._MainFormAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._MainFormAutoHideControl.Location = new System.Drawing.Point(0, 0);
			this._MainFormAutoHideControl.Name = "_MainFormAutoHideControl";
			this._MainFormAutoHideControl.Owner = this.mgrDock;
			this._MainFormAutoHideControl.Size = new System.Drawing.Size(0, 0);
			this._MainFormAutoHideControl.TabIndex = 9;
			// 
			// mgrToolbars
			// 
			this.mgrToolbars.DesignerFlags = 1;
			this.mgrToolbars.DockWithinContainer = this;
			this.mgrToolbars.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.mgrToolbars.SaveSettingsFormat = Infragistics.Win.SaveSettingsFormat.Xml;
			this.mgrToolbars.SettingsKey = "EditorForm.mgrToolbars";
			this.mgrToolbars.ShowFullMenusDelay = 500;
			this.mgrToolbars.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4});
			ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
			ultraToolbar1.Text = "Main Menu";
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			buttonTool6.InstanceProps.IsFirstInGroup = true;
			stateButtonTool1.Checked = true;
			stateButtonTool1.InstanceProps.IsFirstInGroup = true;
			stateButtonTool2.Checked = true;
			stateButtonTool3.Checked = true;
			stateButtonTool3.InstanceProps.IsFirstInGroup = true;
			buttonTool10.InstanceProps.IsFirstInGroup = true;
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
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            buttonTool10});
			ultraToolbar2.Text = "MainToolbar";
			ultraToolbar3.DockedColumn = 0;
			ultraToolbar3.DockedRow = 2;
			stateButtonTool4.Checked = true;
			buttonTool14.InstanceProps.IsFirstInGroup = true;
			buttonTool17.InstanceProps.IsFirstInGroup = true;
			buttonTool20.InstanceProps.IsFirstInGroup = true;
			buttonTool24.InstanceProps.IsFirstInGroup = true;
			buttonTool28.InstanceProps.IsFirstInGroup = true;
			buttonTool30.InstanceProps.IsFirstInGroup = true;
			ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool4,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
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
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31});
			ultraToolbar3.Text = "Format Toolbar";
			this.mgrToolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3});
			popupMenuTool5.SharedPropsInternal.Caption = "&File";
			popupMenuTool5.SharedPropsInternal.Category = "File";
			buttonTool37.InstanceProps.IsFirstInGroup = true;
			popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37});
			appearance8.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Open;
			buttonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
			buttonTool38.SharedPropsInternal.Caption = "&Open...";
			buttonTool38.SharedPropsInternal.Category = "File";
			buttonTool38.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			buttonTool38.SharedPropsInternal.ToolTipText = "Open";
			buttonTool39.SharedPropsInternal.Caption = "E&xit";
			buttonTool39.SharedPropsInternal.Category = "File";
			appearance9.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.NewCustomView;
			buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
			buttonTool40.SharedPropsInternal.Caption = "&New";
			buttonTool40.SharedPropsInternal.Category = "File";
			buttonTool40.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			popupMenuTool6.SharedPropsInternal.Caption = "&Edit";
			popupMenuTool6.SharedPropsInternal.Category = "Edit";
			buttonTool43.InstanceProps.IsFirstInGroup = true;
			buttonTool47.InstanceProps.IsFirstInGroup = true;
			buttonTool52.InstanceProps.IsFirstInGroup = true;
			popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48,
            buttonTool49,
            buttonTool50,
            buttonTool51,
            buttonTool52});
			popupMenuTool7.SharedPropsInternal.Caption = "&View";
			popupMenuTool7.SharedPropsInternal.Category = "View";
			stateButtonTool5.Checked = true;
			stateButtonTool6.Checked = true;
			stateButtonTool7.Checked = true;
			stateButtonTool8.Checked = true;
			stateButtonTool8.InstanceProps.IsFirstInGroup = true;
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool5,
            stateButtonTool6,
            stateButtonTool7,
            stateButtonTool8});
			stateButtonTool9.Checked = true;
			appearance10.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Properties;
			stateButtonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
			stateButtonTool9.SharedPropsInternal.Caption = "&Properties";
			stateButtonTool9.SharedPropsInternal.Category = "View";
			stateButtonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			stateButtonTool9.SharedPropsInternal.ToolTipText = "Show Properties";
			stateButtonTool10.Checked = true;
			appearance11.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Toolbox;
			stateButtonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
			stateButtonTool10.SharedPropsInternal.Caption = "&Toolbox";
			stateButtonTool10.SharedPropsInternal.Category = "View";
			stateButtonTool10.SharedPropsInternal.ToolTipText = "Show Toolbox";
			popupMenuTool8.SharedPropsInternal.Caption = "F&ormat";
			popupMenuTool8.SharedPropsInternal.Category = "Format";
			popupMenuTool11.InstanceProps.IsFirstInGroup = true;
			popupMenuTool13.InstanceProps.IsFirstInGroup = true;
			stateButtonTool11.Checked = true;
			stateButtonTool11.InstanceProps.IsFirstInGroup = true;
			popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool9,
            popupMenuTool10,
            popupMenuTool11,
            popupMenuTool12,
            popupMenuTool13,
            popupMenuTool14,
            stateButtonTool11});
			popupMenuTool15.SharedPropsInternal.Caption = "Context";
			popupMenuTool15.SharedPropsInternal.Category = "Context";
			buttonTool55.InstanceProps.IsFirstInGroup = true;
			buttonTool60.InstanceProps.IsFirstInGroup = true;
			popupMenuTool15.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool56,
            buttonTool57,
            buttonTool58,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            buttonTool64});
			appearance12.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Save;
			buttonTool65.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
			buttonTool65.SharedPropsInternal.Caption = "&Save";
			buttonTool65.SharedPropsInternal.Category = "File";
			buttonTool65.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			buttonTool66.SharedPropsInternal.Caption = "Save &As...";
			buttonTool66.SharedPropsInternal.Category = "File";
			appearance13.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Cut;
			buttonTool67.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
			buttonTool67.SharedPropsInternal.Caption = "Cu&t";
			buttonTool67.SharedPropsInternal.Category = "Edit";
			buttonTool67.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance14.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Copy;
			buttonTool68.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
			buttonTool68.SharedPropsInternal.Caption = "&Copy";
			buttonTool68.SharedPropsInternal.Category = "Edit";
			buttonTool68.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			appearance15.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Paste;
			buttonTool69.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool69.SharedPropsInternal.Caption = "&Paste";
			buttonTool69.SharedPropsInternal.Category = "Edit";
			buttonTool69.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance16.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Delete;
			buttonTool70.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool70.SharedPropsInternal.Caption = "&Delete";
			buttonTool70.SharedPropsInternal.Category = "Edit";
			buttonTool70.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			buttonTool71.SharedPropsInternal.Caption = "Select &All";
			buttonTool71.SharedPropsInternal.Category = "Edit";
			buttonTool71.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			popupMenuTool16.SharedPropsInternal.Caption = "&Align";
			popupMenuTool16.SharedPropsInternal.Category = "Format";
			buttonTool75.InstanceProps.IsFirstInGroup = true;
			popupMenuTool16.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool72,
            buttonTool73,
            buttonTool74,
            buttonTool75,
            buttonTool76,
            buttonTool77});
			popupMenuTool17.SharedPropsInternal.Caption = "&Make Same Size";
			popupMenuTool17.SharedPropsInternal.Category = "Format";
			popupMenuTool17.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool78,
            buttonTool79,
            buttonTool80});
			popupMenuTool18.SharedPropsInternal.Caption = "&Horizontal Spacing";
			popupMenuTool18.SharedPropsInternal.Category = "Format";
			popupMenuTool18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool81,
            buttonTool82,
            buttonTool83,
            buttonTool84});
			popupMenuTool19.SharedPropsInternal.Caption = "&Vertical Spacing";
			popupMenuTool19.SharedPropsInternal.Category = "Format";
			popupMenuTool19.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool85,
            buttonTool86,
            buttonTool87,
            buttonTool88});
			popupMenuTool20.SharedPropsInternal.Caption = "&Center in View";
			popupMenuTool20.SharedPropsInternal.Category = "Format";
			popupMenuTool20.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool89,
            buttonTool90});
			popupMenuTool21.SharedPropsInternal.Caption = "&Order";
			popupMenuTool21.SharedPropsInternal.Category = "Format";
			popupMenuTool21.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool91,
            buttonTool92});
			stateButtonTool12.Checked = true;
			appearance17.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.AlignToGrid;
			stateButtonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			stateButtonTool12.SharedPropsInternal.Caption = "&Snap to Grid";
			stateButtonTool12.SharedPropsInternal.Category = "Format";
			stateButtonTool13.Checked = true;
			appearance18.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.ShowGridLines;
			stateButtonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			stateButtonTool13.SharedPropsInternal.Caption = "&Show Grid";
			stateButtonTool13.SharedPropsInternal.Category = "View";
			appearance19.Image = ((object)(resources.GetObject("appearance18.Image")));
			buttonTool93.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool93.SharedPropsInternal.Caption = "&Lefts";
			buttonTool93.SharedPropsInternal.Category = "Format";
			buttonTool93.SharedPropsInternal.ToolTipText = "Align Lefts";
			appearance20.Image = ((object)(resources.GetObject("appearance19.Image")));
			buttonTool94.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			buttonTool94.SharedPropsInternal.Caption = "&Centers";
			buttonTool94.SharedPropsInternal.Category = "Format";
			buttonTool94.SharedPropsInternal.ToolTipText = "Align Centers";
			appearance21.Image = ((object)(resources.GetObject("appearance20.Image")));
			buttonTool95.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
			buttonTool95.SharedPropsInternal.Caption = "&Rights";
			buttonTool95.SharedPropsInternal.Category = "Format";
			buttonTool95.SharedPropsInternal.ToolTipText = "Align Rights";
			appearance22.Image = ((object)(resources.GetObject("appearance21.Image")));
			buttonTool96.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool96.SharedPropsInternal.Caption = "&Tops";
			buttonTool96.SharedPropsInternal.Category = "Format";
			buttonTool96.SharedPropsInternal.ToolTipText = "Align Tops";
			appearance23.Image = ((object)(resources.GetObject("appearance22.Image")));
			buttonTool97.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
			buttonTool97.SharedPropsInternal.Caption = "&Middles";
			buttonTool97.SharedPropsInternal.Category = "Format";
			buttonTool97.SharedPropsInternal.ToolTipText = "Align Middles";
			appearance24.Image = ((object)(resources.GetObject("appearance23.Image")));
			buttonTool98.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
			buttonTool98.SharedPropsInternal.Caption = "&Bottoms";
			buttonTool98.SharedPropsInternal.Category = "Format";
			buttonTool98.SharedPropsInternal.ToolTipText = "Align Bottoms";
			appearance25.Image = ((object)(resources.GetObject("appearance24.Image")));
			buttonTool99.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
			buttonTool99.SharedPropsInternal.Caption = "&Width";
			buttonTool99.SharedPropsInternal.Category = "Format";
			buttonTool99.SharedPropsInternal.ToolTipText = "Make Same Width";
			appearance26.Image = ((object)(resources.GetObject("appearance25.Image")));
			buttonTool100.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
			buttonTool100.SharedPropsInternal.Caption = "&Height";
			buttonTool100.SharedPropsInternal.Category = "Format";
			buttonTool100.SharedPropsInternal.ToolTipText = "Make Same Height";
			appearance27.Image = ((object)(resources.GetObject("appearance26.Image")));
			buttonTool101.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
			buttonTool101.SharedPropsInternal.Caption = "&Both";
			buttonTool101.SharedPropsInternal.Category = "Format";
			buttonTool101.SharedPropsInternal.ToolTipText = "Make Same Size";
			appearance28.Image = ((object)(resources.GetObject("appearance27.Image")));
			buttonTool102.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
			buttonTool102.SharedPropsInternal.Caption = "&Make Equal";
			buttonTool102.SharedPropsInternal.Category = "Format";
			buttonTool102.SharedPropsInternal.ToolTipText = "Make Horizontal Space Equal";
			appearance29.Image = ((object)(resources.GetObject("appearance28.Image")));
			buttonTool103.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
			buttonTool103.SharedPropsInternal.Caption = "&Increase";
			buttonTool103.SharedPropsInternal.Category = "Format";
			buttonTool103.SharedPropsInternal.ToolTipText = "Increase Horizontal Space";
			appearance30.Image = ((object)(resources.GetObject("appearance29.Image")));
			buttonTool104.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
			buttonTool104.SharedPropsInternal.Caption = "&Decrease";
			buttonTool104.SharedPropsInternal.Category = "Format";
			buttonTool104.SharedPropsInternal.ToolTipText = "Decrease Horizontal Space";
			appearance31.Image = ((object)(resources.GetObject("appearance30.Image")));
			buttonTool105.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
			buttonTool105.SharedPropsInternal.Caption = "&Remove";
			buttonTool105.SharedPropsInternal.Category = "Format";
			buttonTool105.SharedPropsInternal.ToolTipText = "Remove Horizontal Space";
			appearance32.Image = ((object)(resources.GetObject("appearance31.Image")));
			buttonTool106.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
			buttonTool106.SharedPropsInternal.Caption = "&Make Equal";
			buttonTool106.SharedPropsInternal.Category = "Format";
			buttonTool106.SharedPropsInternal.ToolTipText = "Make Vertical Space Equal";
			appearance33.Image = ((object)(resources.GetObject("appearance32.Image")));
			buttonTool107.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
			buttonTool107.SharedPropsInternal.Caption = "&Increase";
			buttonTool107.SharedPropsInternal.Category = "Format";
			buttonTool107.SharedPropsInternal.ToolTipText = "Increase Vertical Space";
			appearance34.Image = ((object)(resources.GetObject("appearance33.Image")));
			buttonTool108.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
			buttonTool108.SharedPropsInternal.Caption = "&Decrease";
			buttonTool108.SharedPropsInternal.Category = "Format";
			buttonTool108.SharedPropsInternal.ToolTipText = "Decrease Vertical Space";
			appearance35.Image = ((object)(resources.GetObject("appearance34.Image")));
			buttonTool109.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
			buttonTool109.SharedPropsInternal.Caption = "&Remove";
			buttonTool109.SharedPropsInternal.Category = "Format";
			buttonTool109.SharedPropsInternal.ToolTipText = "Remove Vertical Space";
			appearance36.Image = ((object)(resources.GetObject("appearance35.Image")));
			buttonTool110.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
			buttonTool110.SharedPropsInternal.Caption = "&Horizontally";
			buttonTool110.SharedPropsInternal.Category = "Format";
			buttonTool110.SharedPropsInternal.ToolTipText = "Center Horizontally in View";
			appearance37.Image = ((object)(resources.GetObject("appearance36.Image")));
			buttonTool111.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
			buttonTool111.SharedPropsInternal.Caption = "&Vertically";
			buttonTool111.SharedPropsInternal.Category = "Format";
			buttonTool111.SharedPropsInternal.ToolTipText = "Center Vertically in View";
			appearance38.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.BringToFront;
			buttonTool112.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
			buttonTool112.SharedPropsInternal.Caption = "&Bring to Front";
			buttonTool112.SharedPropsInternal.Category = "Format";
			buttonTool112.SharedPropsInternal.ToolTipText = "Bring to Front";
			appearance39.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.SendToBack;
			buttonTool113.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
			buttonTool113.SharedPropsInternal.Caption = "&Send to Back";
			buttonTool113.SharedPropsInternal.Category = "Format";
			buttonTool113.SharedPropsInternal.ToolTipText = "Send to Back";
			appearance40.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.BindMeter;
			buttonTool114.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
			buttonTool114.SharedPropsInternal.Caption = "Bind to &Meter...";
			buttonTool114.SharedPropsInternal.Category = "Edit";
			appearance41.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.BindStatus;
			buttonTool115.SharedPropsInternal.AppearancesSmall.Appearance = appearance41;
			buttonTool115.SharedPropsInternal.Caption = "Bind to &Status...";
			buttonTool115.SharedPropsInternal.Category = "Edit";
			appearance42.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.BindCommand;
			buttonTool116.SharedPropsInternal.AppearancesSmall.Appearance = appearance42;
			buttonTool116.SharedPropsInternal.Caption = "&Bind to Command...";
			buttonTool116.SharedPropsInternal.Category = "Edit";
			appearance43.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.BindSnmpString;
			buttonTool117.SharedPropsInternal.AppearancesSmall.Appearance = appearance43;
			buttonTool117.SharedPropsInternal.Caption = "Bind to SNMP S&tring...";
			buttonTool117.SharedPropsInternal.Category = "Edit";
			appearance44.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.BindNetworkDevice;
			buttonTool118.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
			buttonTool118.SharedPropsInternal.Caption = "Bind to &Network Device...";
			buttonTool118.SharedPropsInternal.Category = "Edit";
			appearance45.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Undo;
			buttonTool119.SharedPropsInternal.AppearancesSmall.Appearance = appearance45;
			buttonTool119.SharedPropsInternal.Caption = "&Undo";
			buttonTool119.SharedPropsInternal.Category = "Edit";
			buttonTool119.SharedPropsInternal.Enabled = false;
			buttonTool119.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			appearance46.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Redo;
			buttonTool120.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
			buttonTool120.SharedPropsInternal.Caption = "&Redo";
			buttonTool120.SharedPropsInternal.Category = "Edit";
			buttonTool120.SharedPropsInternal.Enabled = false;
			buttonTool120.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			stateButtonTool14.Checked = true;
			appearance47.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.UndoHistory;
			stateButtonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance47;
			stateButtonTool14.SharedPropsInternal.Caption = "&Undo History";
			stateButtonTool14.SharedPropsInternal.Category = "View";
			buttonTool121.SharedPropsInternal.Caption = "New from &Template...";
			buttonTool121.SharedPropsInternal.Category = "File";
			buttonTool121.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftN;
			appearance48.Image = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Resources.Help;
			buttonTool122.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
			buttonTool122.SharedPropsInternal.Caption = "&Help";
			buttonTool122.SharedPropsInternal.Category = "Help";
			buttonTool123.SharedPropsInternal.Caption = "Select Contents";
			this.mgrToolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool5,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            popupMenuTool6,
            popupMenuTool7,
            stateButtonTool9,
            stateButtonTool10,
            popupMenuTool8,
            popupMenuTool15,
            buttonTool65,
            buttonTool66,
            buttonTool67,
            buttonTool68,
            buttonTool69,
            buttonTool70,
            buttonTool71,
            popupMenuTool16,
            popupMenuTool17,
            popupMenuTool18,
            popupMenuTool19,
            popupMenuTool20,
            popupMenuTool21,
            stateButtonTool12,
            stateButtonTool13,
            buttonTool93,
            buttonTool94,
            buttonTool95,
            buttonTool96,
            buttonTool97,
            buttonTool98,
            buttonTool99,
            buttonTool100,
            buttonTool101,
            buttonTool102,
            buttonTool103,
            buttonTool104,
            buttonTool105,
            buttonTool106,
            buttonTool107,
            buttonTool108,
            buttonTool109,
            buttonTool110,
            buttonTool111,
            buttonTool112,
            buttonTool113,
            buttonTool114,
            buttonTool115,
            buttonTool116,
            buttonTool117,
            buttonTool118,
            buttonTool119,
            buttonTool120,
            stateButtonTool14,
            buttonTool121,
            buttonTool122,
            buttonTool123});
			this.mgrToolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.mgrToolbars_ToolClick);
			// 
			// windowDockingArea1
			// 
			this.windowDockingArea1.Controls.Add(this.dockableWindow4);
			this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Right;
			this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea1.Location = new System.Drawing.Point(771, 107);
			this.windowDockingArea1.Name = "windowDockingArea1";
			this.windowDockingArea1.Owner = this.mgrDock;
			this.windowDockingArea1.Size = new System.Drawing.Size(229, 593);
			this.windowDockingArea1.TabIndex = 12;
			// 
			// dockableWindow4
			// 
			this.dockableWindow4.Controls.Add(this.ctrlPropertyControl);
			this.dockableWindow4.Location = new System.Drawing.Point(5, 0);
			this.dockableWindow4.Name = "dockableWindow4";
			this.dockableWindow4.Owner = this.mgrDock;
			this.dockableWindow4.Size = new System.Drawing.Size(224, 593);
			this.dockableWindow4.TabIndex = 28;
			// 
			// dockableWindow1
			// 
			this.dockableWindow1.Controls.Add(this.ctrlToolbox);
			this.dockableWindow1.Location = new System.Drawing.Point(0, 0);
			this.dockableWindow1.Name = "dockableWindow1";
			this.dockableWindow1.Owner = this.mgrDock;
			this.dockableWindow1.Size = new System.Drawing.Size(206, 593);
			this.dockableWindow1.TabIndex = 29;
			// 
			// windowDockingArea2
			// 
			this.windowDockingArea2.Controls.Add(this.dockableWindow1);
			this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Left;
			this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea2.Location = new System.Drawing.Point(0, 107);
			this.windowDockingArea2.Name = "windowDockingArea2";
			this.windowDockingArea2.Owner = this.mgrDock;
			this.windowDockingArea2.Size = new System.Drawing.Size(211, 593);
			this.windowDockingArea2.TabIndex = 18;
			// 
			// dockableWindow2
			// 
			this.dockableWindow2.Controls.Add(this.ctrlUndoHistory);
			this.dockableWindow2.Location = new System.Drawing.Point(0, 5);
			this.dockableWindow2.Name = "dockableWindow2";
			this.dockableWindow2.Owner = this.mgrDock;
			this.dockableWindow2.Size = new System.Drawing.Size(560, 124);
			this.dockableWindow2.TabIndex = 30;
			// 
			// windowDockingArea3
			// 
			this.windowDockingArea3.Controls.Add(this.dockableWindow2);
			this.windowDockingArea3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.windowDockingArea3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.windowDockingArea3.Location = new System.Drawing.Point(211, 571);
			this.windowDockingArea3.Name = "windowDockingArea3";
			this.windowDockingArea3.Owner = this.mgrDock;
			this.windowDockingArea3.Size = new System.Drawing.Size(560, 129);
			this.windowDockingArea3.TabIndex = 23;
			// 
			// _MainForm_Toolbars_Dock_Area_Left
			// 
			this._MainForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._MainForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 107);
			this._MainForm_Toolbars_Dock_Area_Left.Name = "_MainForm_Toolbars_Dock_Area_Left";
			this._MainForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 593);
			this._MainForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.mgrToolbars;
			// 
			// _MainForm_Toolbars_Dock_Area_Right
			// 
			this._MainForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._MainForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1000, 107);
			this._MainForm_Toolbars_Dock_Area_Right.Name = "_MainForm_Toolbars_Dock_Area_Right";
			this._MainForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 593);
			this._MainForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.mgrToolbars;
			// 
			// _MainForm_Toolbars_Dock_Area_Top
			// 
			this._MainForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._MainForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._MainForm_Toolbars_Dock_Area_Top.Name = "_MainForm_Toolbars_Dock_Area_Top";
			this._MainForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1000, 107);
			this._MainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.mgrToolbars;
			// 
			// _MainForm_Toolbars_Dock_Area_Bottom
			// 
			this._MainForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._MainForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 700);
			this._MainForm_Toolbars_Dock_Area_Bottom.Name = "_MainForm_Toolbars_Dock_Area_Bottom";
			this._MainForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1000, 0);
			this._MainForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mgrToolbars;
			// 
			// EditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Settings.Default.EditorSize;
			this.Controls.Add(this._MainFormAutoHideControl);
			this.Controls.Add(this.ctrlEditor);
			this.Controls.Add(this.windowDockingArea3);
			this.Controls.Add(this.windowDockingArea2);
			this.Controls.Add(this.windowDockingArea1);
			this.Controls.Add(this._MainFormUnpinnedTabAreaTop);
			this.Controls.Add(this._MainFormUnpinnedTabAreaBottom);
			this.Controls.Add(this._MainFormUnpinnedTabAreaLeft);
			this.Controls.Add(this._MainFormUnpinnedTabAreaRight);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Top);
			this.DataBindings.Add(new System.Windows.Forms.Binding("ClientSize", global::ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Settings.Default, "EditorSize", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EditorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Custom View Editor";
			((System.Configuration.IPersistComponentSettings)(this.mgrDock)).LoadComponentSettings();
			((System.ComponentModel.ISupportInitialize)(this.mgrDock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mgrToolbars)).EndInit();
			this.windowDockingArea1.ResumeLayout(false);
			this.dockableWindow4.ResumeLayout(false);
			this.dockableWindow1.ResumeLayout(false);
			this.windowDockingArea2.ResumeLayout(false);
			this.dockableWindow2.ResumeLayout(false);
			this.windowDockingArea3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		#region Control Event Handlers
		private void mgrToolbars_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// InvalidOperationException is swallowed without a message. Any other failure is shown
			// to the user and written to the application log.
			try
			{
				// Tools keyed "dock..." are state buttons whose key equals a dock pane key.
				// Unchecking closes that pane, and mgrDock_AfterPaneButtonClick keeps the check
				// mark in step when the pane is closed from its own button.
				if (e.Tool.Key.StartsWith("dock"))
				{
					// The cast assumes every key starting with "dock" belongs to a
					// StateButtonTool. The three such keys here are dockToolbox, dockProperties
					// and dockUndoHistory.
					StateButtonTool tool = (StateButtonTool) e.Tool;
					// The pane is found by the same key. Example: unchecking "dockToolbox" sets
					// Closed to true on the Toolbox pane.
					this.mgrDock.ControlPanes[tool.Key].Closed = !tool.Checked;
				}
				else switch(e.Tool.Key)
				{
					case "FormatSnapToGrid":
						StateButtonTool tool1 = (StateButtonTool) e.Tool;
						this.ctrlEditor.SetSnapToGrid(tool1.Checked);
						// Saved at once so the choice survives even if the form is not closed
						// normally. LoadPreferences reads it back on load.
						Properties.Settings.Default.SnapToGrid = tool1.Checked;
						Properties.Settings.Default.Save();
						break;
					// Mirrors the snap case: the editor, the setting and the saved file are all
					// updated on each click.
					case "ShowGrid":
						StateButtonTool tool2 = (StateButtonTool) e.Tool;
						this.ctrlEditor.SetShowGrid(tool2.Checked);
						Properties.Settings.Default.ShowGrid = tool2.Checked;
						Properties.Settings.Default.Save();
						break;
					// NewFile may do nothing if the user cancels the save prompt.
					case "FileNew":
						NewFile();
						break;
					// Close raises OnClosing, so the unsaved-changes prompt also applies to Exit.
					case "FileExit":
						this.Close();
						break;
					// A plain Save shows the dialog only for a view that has never been saved.
					case "FileSave":
						SaveFile(false);
						break;
					case "FileSaveAs":
						SaveFile(true);
						break;
					// The parameterless overload asks about unsaved changes before showing the
					// open dialog.
					case "FileOpen":
						OpenFile();
						break;
					case "NewFromTemplate":
						NewFromTemplate();
						break;
					case "EditCut":
						this.ctrlEditor.EditCut();
						break;
					case "EditCopy":
						this.ctrlEditor.EditCopy();
						break;
					case "EditPaste":
						this.ctrlEditor.EditPaste();
						break;
					case "EditDelete":
						this.ctrlEditor.EditDelete();
						break;
					case "EditSelectAll":
						this.ctrlEditor.EditSelectAll();
						break;
					// Each Bind key maps to exactly one adaptor type. The editor and property
					// control are passed so the binding is applied to the current selection.
					case "BindCommand":
						ControlBinder.EditAdaptorProperty(this.ctrlEditor, this.ctrlPropertyControl, typeof(CommandChannelAdaptor));
						break;
					case "BindMeter":
						ControlBinder.EditAdaptorProperty(this.ctrlEditor, this.ctrlPropertyControl, typeof(MeterChannelAdaptor));
						break;
					case "BindStatus":
						ControlBinder.EditAdaptorProperty(this.ctrlEditor, this.ctrlPropertyControl, typeof(StatusChannelAdaptor));
						break;
					case "BindString":
						ControlBinder.EditAdaptorProperty(this.ctrlEditor, this.ctrlPropertyControl, typeof(StringChannelAdaptor));
						break;
					case "BindPing":
						ControlBinder.EditAdaptorProperty(this.ctrlEditor, this.ctrlPropertyControl, typeof(PingAdaptor));
						break;
					// Undo and Redo act directly on the editor's stack. Their buttons are enabled
					// from CanUndo and CanRedo in ctrlEditor_CommandLogicUpdateRequired.
					case "Undo":
						this.ctrlEditor.UndoStack.Undo();
						break;
					case "Redo":
						this.ctrlEditor.UndoStack.Redo();
						break;
					case "SelectContents":
						this.ctrlEditor.SelectContents();
						break;
					// The layout commands below act on the editor's current selection. Their
					// enabled state is set in ctrlEditor_CommandLogicUpdateRequired.
					case "AlignLefts":
						this.ctrlEditor.AlignLefts();
						break;
					case "AlignCenters":
						this.ctrlEditor.AlignCenters();
						break;
					case "AlignRights":
						this.ctrlEditor.AlignRights();
						break;
					case "AlignTops":
						this.ctrlEditor.AlignTops();
						break;
					case "AlignMiddles":
						this.ctrlEditor.AlignMiddles();
						break;
					case "AlignBottoms":
						this.ctrlEditor.AlignBottoms();
						break;
					case "MakeSameSizeWidth":
						this.ctrlEditor.MakeSameSizeWidth();
						break;
					case "MakeSameSizeHeight":
						this.ctrlEditor.MakeSameSizeHeight();
						break;
					case "MakeSameSizeBoth":
						this.ctrlEditor.MakeSameSizeBoth();
						break;
					case "HorizontalMakeEqual":
						this.ctrlEditor.MakeHorizontalSpacingEqual();
						break;
					case "HorizontalIncrease":
						this.ctrlEditor.IncreaseHorizontalSpacing();
						break;
					case "HorizontalDecrease":
						this.ctrlEditor.DecreaseHorizontalSpacing();
						break;
					case "HorizontalRemove":
						this.ctrlEditor.RemoveHorizontalSpacing();
						break;
					case "VerticalMakeEqual":
						this.ctrlEditor.VerticalSpacingMakeEqual();
						break;
					case "VerticalIncrease":
						this.ctrlEditor.VerticalSpacingIncrease();
						break;
					case "VerticalDecrease":
						this.ctrlEditor.VerticalSpacingDecrease();
						break;
					case "VerticalRemove":
						this.ctrlEditor.VerticalSpacingRemove();
						break;
					case "CenterHorizontally":
						this.ctrlEditor.CenterInFormHorizontally();
						break;
					case "CenterVertically":
						this.ctrlEditor.CenterInFormVertically();
						break;
					case "OrderBringToFront":
						this.ctrlEditor.OrderBringToFront();
						break;
					case "OrderSendToBack":
						this.ctrlEditor.OrderSendToBack();
						break;
					// Opens the custom-views help file at the named topic page.
					case "Help":
						Help.ShowHelp(this, APPaths.SystemFiles[AutoPilotSystemFile.CustomViewsHelpFile], HelpNavigator.Topic, "CreatingCustomViews.htm");
						break;
					default:
						// Any key without a case lands here, so a new tool needs its own case
						// above.
						System.Diagnostics.Trace.WriteLine(e.Tool.Key);
						MessageBox.Show(this, "Not Implemented");
						break;
				}

			}
			catch(InvalidOperationException) {}
			catch(Exception ex)
			{
				// The exception is both shown and logged, and the form stays open.
				MessageBox.Show(this, "Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(ex);
			}
		}

		/// <summary>
		/// Returns true when the caller may replace or discard the current view. That happens after
		/// a successful save, after the user answers No, or when nothing differs from the snapshot.
		/// </summary>
		private bool SafeToChange()
		{
			// A null snapshot means no view has been set up yet, so the change goes ahead without
			// asking.
			if ( m_referenceData == null )
			{
				return true;
			}
			bool retval = false;

			// Dirty check: compares the text content of the last saved or loaded snapshot with a
			// fresh serialization of the editor.
			if ( m_referenceData.InnerText != ctrlEditor.Save().InnerText )
			{
				switch (MessageBox.Show(this, "Do you want to save the changes to this Custom View?", "Save Changes",
					MessageBoxButtons.YesNoCancel))  
				{
					// Yes returns whatever SaveFile returns, so cancelling the save dialog also
					// cancels the pending new, open or close.
					case DialogResult.Yes:
						retval = this.SaveFile(false);
						break;
					case DialogResult.No:
						retval = true;
						break;
					case DialogResult.Cancel:
						retval = false;
						break;
					// Any other result leaves retval false, which blocks the change.
					default:
						break;
				}
			}
			else
			{
				retval = true;
			}
			return retval;
		}

		private string EditingFileName
		{
			get
			{
				// Reads back from the save dialog, which the setter keeps equal to
				// m_editingFileName.
				return dlgSaveFile.FileName;
			}
			set
			{
				// An empty name marks an unsaved new view. It gets a generated name for the title
				// and the save dialog, but the open dialog stays blank.
				m_isEditingFileNew = value == "";
				
				// Example: an empty value with no "New View.cv" in the views folder gives
				// m_editingFileName "New View".
				m_editingFileName =  (m_isEditingFileNew) ? GetNextNewFileName(): value;
				dlgSaveFile.FileName = m_editingFileName;
				dlgOpenFile.FileName = (m_isEditingFileNew) ? "" : m_editingFileName;
				// Example: a path ending in "Lobby.cv" gives the title "Custom View Editor
				// [Lobby.cv]". A generated name has no extension, so the title shows e.g. "Custom
				// View Editor [New View]".
				this.Text  = "Custom View Editor [" + Path.GetFileName(m_editingFileName) + "]";
			}
		}
		/// <summary>
		/// Returns a bare name with no folder or extension, e.g. "New View", or "New View1", "New
		/// View2" and so on if earlier names already exist as .cv files in the views folder.
		/// </summary>
		public static string GetNextNewFileName()
		{
			string retval = "New View";
			string fname = retval;
			string dir = APPaths.UserFolders[AutoPilotUserFolder.CustomViews];
			string extension = ".cv";
			// Paths are joined with a backslash. The result is only a candidate and no file is
			// created.
			string path = dir + @"\" + fname + extension;
			int counter = 1;
			
			// Trace: if "New View.cv" and "New View1.cv" exist, the first pass gives "New View1"
			// with counter 2. The second gives "New View2" with counter 3. That file is absent, so
			// "New View2" is returned.
			while ( File.Exists(path))
			{
				fname = retval + counter.ToString();
				path = dir + @"\" + fname + extension;
				counter ++;
			}
			return fname;
		}

		/// <summary>
		/// The order matters: the view is cleared before the snapshot is taken, so an empty new
		/// view reads as unchanged.
		/// </summary>
		private void NewFile()
		{
			// Query to see if any unsaved chagnes to current file
			// should be saved
			if ( ! SafeToChange() )
			{
				return;
			}
			
			// Clear controls
			ctrlEditor.Clear();

			// Filename
			EditingFileName = "";

			// Get reference version
			m_referenceData = ctrlEditor.Save();
		}

		/// <summary>
		/// Returns true only when the view was written inside the views folder and the name and
		/// snapshot were updated. Otherwise it returns false, which SafeToChange passes on to block
		/// the pending change.
		/// </summary>
		private bool SaveFile(bool saveAs)
		{
			DialogResult result = DialogResult.OK;

			// The dialog appears only for Save As or a view never saved. Otherwise the name
			// already in dlgSaveFile is reused.
			if ( saveAs || m_isEditingFileNew) 
			{
				// ShowDialog returns Cancel when the user dismisses the dialog, which ends the
				// save below.
				result = dlgSaveFile.ShowDialog();
			}

			if ( result != DialogResult.OK )
			{
				return false;
			}

			XmlDocument doc = ctrlEditor.Save();
			// The document is written before the folder check below.
			CustomViewStorage.DefaultStorage .Write(doc, dlgSaveFile.FileName );

			// We need to make sure we're saving to a directory that can be read
			if (!dlgSaveFile.FileName.StartsWith(APPaths.UserFolders[AutoPilotUserFolder.CustomViews]))
			{
				// Returning false leaves the editing name and the reference snapshot unchanged, so
				// SafeToChange still treats the view as modified.
				MessageBox.Show("You must save a custom view under " + APPaths.UserFolders[AutoPilotUserFolder.CustomViews], "Error saving custom view");
				return false;
			}

			// Configure
			this.EditingFileName = dlgSaveFile.FileName;

			// Get new reference data
			m_referenceData = ctrlEditor.Save();
			
			return true;
		}

		/// <summary>
		/// Public entry for opening a known path. It asks about unsaved changes itself before
		/// replacing the view.
		/// </summary>
		public void OpenFile(string filename)
		{
			if ( ! SafeToChange() )
			{
				return;
			}

			XmlDocument doc = CustomViewStorage.Load(filename);
			// The editor is cleared before loading so controls from the previous view do not
			// remain.
			ctrlEditor.Clear();
			// When Load reports true, the original is kept beside it as ".bak" and the file is
			// rewritten from the editor's own serialization.
			if (ctrlEditor.Load(doc))
			{
				// File.Copy throws if the target exists, so any older backup is removed first.
				// File.Delete does nothing when there is none.
				File.Delete(filename + ".bak");
				File.Copy(filename, filename + ".bak");
				doc = ctrlEditor.Save();
				CustomViewStorage.DefaultStorage.Write(doc, filename);
			}

			EditingFileName = filename;
			// The snapshot is taken after loading, so a freshly opened view is not reported as
			// changed.
			this.GetReferenceData();
		}

		/// <summary>
		/// The template dialog runs before the unsaved-changes check, so cancelling the dialog
		/// leaves the current view untouched.
		/// </summary>
		public void NewFromTemplate()
		{
			CustomViewTemplateDialog dlg = new CustomViewTemplateDialog();
			if ( dlg.ShowDialog(this) == DialogResult.OK )
			{
				// Get paramters
				string filename = dlg.txtTemplate.Text;
				// The dialog shows channels from 1, while Migrate takes a zero-based start:
				// entering 1 passes 0.
				int startingChannel = ((int) dlg.nudStartingChannel.Value) -1;
				// The network and unit chosen in the dialog are passed unchanged to every Migrate
				// call below.
				INetwork newDevice = (INetwork) dlg.cboNetwork.SelectedItem;
				IUnit unit = (IUnit) dlg.cboSite.SelectedItem;

				// Bild UI
				if ( ! SafeToChange() )
				{
					return;
				}
				// After the user has answered the prompt, the current state becomes the snapshot.
				// The SafeToChange inside OpenFile then finds no difference and does not ask a
				// second time.
				this.GetReferenceData();
				this.OpenFile(filename);
				// Clearing the name makes the next Save show the dialog instead of overwriting the
				// template. The migration below runs after the open took its snapshot, so the
				// migrated view counts as unsaved.
				EditingFileName = "";

				// Make channel migrations
				foreach (object obj in ctrlEditor.Controls)
				{
					// Only top-level controls of the editor are passed to Migrate.
					Migrator.Migrate((Control) obj, newDevice, unit, startingChannel);
				}

			}
		}

		/// <summary>
		/// Marks the editor's current contents as the saved state for later dirty checks.
		/// </summary>
		protected void GetReferenceData()
		{
			m_referenceData = ctrlEditor.Save();
		}

		/// <summary>
		/// Asking before the dialog means that cancelling the save prompt never shows the open
		/// dialog.
		/// </summary>
		public void OpenFile()
		{
			if ( ! SafeToChange() )
			{
				return;
			}

			if ( dlgOpenFile.ShowDialog() == DialogResult.OK)
			{
				// Same as in NewFromTemplate: refreshing the snapshot stops OpenFile's own check
				// from prompting again.
				this.GetReferenceData();
				this.OpenFile(dlgOpenFile.FileName);
			}

		}

		#region Form Event Handlers
		/// <summary>
		/// Closing is cancelled when the user cancels the save prompt or the save itself fails.
		/// Settings are saved only when closing goes ahead.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// The base handler runs first, and then the unsaved-changes check may still cancel
			// closing.
			base.OnClosing (e);

			// Check to see if we can close
			if ( SafeToChange() )
			{
				// Saving settings here also stores EditorSize, which the data binding keeps equal
				// to the form's ClientSize.
				ValreVex.AutoPilot.CustomViews.UI.Design.Properties.Settings.Default.Save();	
			}
			else
			{
				e.Cancel = true;
			}
		}
		/// <summary>
		/// Fills the toolbox with types from this assembly in the given namespace, then applies the
		/// saved grid preferences.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Refresh toolbox to show all registered controls
			ctrlToolbox.LoadControls(Assembly.GetExecutingAssembly(), "ValreVex.AutoPilot.CustomViews.UI");
			LoadPreferences();
		}

		private void LoadPreferences()
		{
			// Show grid?
			StateButtonTool ShowGrid = (StateButtonTool) mgrToolbars.Tools["ShowGrid"];
			// Tools are looked up by key, so these are the shared tools behind every menu and
			// toolbar instance of those keys.
			StateButtonTool SnapToGrid = (StateButtonTool) mgrToolbars.Tools["FormatSnapToGrid"];
			// Applied to both the buttons and the editor, so the editor matches the saved settings
			// even if no ToolClick fires.
			ShowGrid.Checked = Properties.Settings.Default.ShowGrid;
			SnapToGrid.Checked = Properties.Settings.Default.SnapToGrid;
			ctrlEditor.SetShowGrid(ShowGrid.Checked);
			ctrlEditor.SetSnapToGrid(SnapToGrid.Checked);
		}
		#endregion

		#endregion

		#region Misc Event handlers
		// The user clicked on the little pin/x at the top of a tabbed dock window
		private void mgrDock_AfterPaneButtonClick(object sender, Infragistics.Win.UltraWinDock.PaneButtonEventArgs e)
		{
			// Make sure the UI is updated to reflect the change
			((StateButtonTool) mgrToolbars.Tools[e.Pane.Key]).Checked = ! e.Pane.Closed;
		}
		/// <summary>
		/// Recomputes which commands are available each time the editor asks for it.
		/// </summary>
		private void ctrlEditor_CommandLogicUpdateRequired(object sender, EventArgs e)
		{
			// Check these booleans
			bool somethingSelected = ctrlEditor.IsSomethingSelected();
			// These checks feed the enabled state of the commands set below.
			bool canPaste = ctrlEditor.IsClipboardNotEmpty();
			bool IsNonempty = ctrlEditor.IsNonempty();
			bool groupSelected = ctrlEditor.IsGroupSelected();
			bool editorHasFocus = ctrlEditor.ContainsFocus;

			// Initialize channel bindings
			bool supportsCommand = false;
			bool supportsMeter = false;
			bool supportsStatus = false;
			bool supportsSNMPString = false;
			bool supportsPing = false;

			// Check channels that can be bound to controls
			bool undoIsEnabled = ctrlEditor.UndoStack.CanUndo;
			// Kept under this name and used only for the Redo button.
			bool redoblade = ctrlEditor.UndoStack.CanRedo;
			// Binding commands are offered only for a single selection. Support is checked on the
			// first selected control.
			if ( somethingSelected && !groupSelected )
			{
				// Only the first selected control is checked. somethingSelected ensures the list
				// has at least one entry.
				Control obj = ctrlEditor.GetSelectedControls()[0];
				supportsCommand = ControlBinder.ControlSupportsChannel(obj, typeof(CommandChannelAdaptor));
				supportsMeter = ControlBinder.ControlSupportsChannel(obj, typeof(MeterChannelAdaptor));
				supportsStatus = ControlBinder.ControlSupportsChannel(obj, typeof(StatusChannelAdaptor));
				supportsSNMPString = ControlBinder.ControlSupportsChannel(obj, typeof(StringChannelAdaptor));
				supportsPing = ControlBinder.ControlSupportsChannel(obj, typeof(PingAdaptor));
			}

			// SharedProps is common to every instance of a key, so one assignment updates the
			// menu, toolbar and context-menu copies together.
			mgrToolbars.Tools["Undo"].SharedProps.Enabled = undoIsEnabled;
			mgrToolbars.Tools["Redo"].SharedProps.Enabled = redoblade;
			// Cut, copy, delete and paste are enabled only while the editor holds focus. Select
			// All needs only a non-empty view.
			mgrToolbars.Tools["EditCut"].SharedProps.Enabled = somethingSelected && editorHasFocus;
			mgrToolbars.Tools["EditCopy"].SharedProps.Enabled = somethingSelected && editorHasFocus;
			mgrToolbars.Tools["EditDelete"].SharedProps.Enabled = somethingSelected && editorHasFocus;
			mgrToolbars.Tools["EditPaste"].SharedProps.Enabled = canPaste && editorHasFocus;
			mgrToolbars.Tools["EditSelectAll"].SharedProps.Enabled = IsNonempty;
			mgrToolbars.Tools["BindMeter"].SharedProps.Enabled = supportsMeter;
			mgrToolbars.Tools["BindStatus"].SharedProps.Enabled = supportsStatus;
			mgrToolbars.Tools["BindCommand"].SharedProps.Enabled = supportsCommand;
			mgrToolbars.Tools["BindString"].SharedProps.Enabled = supportsSNMPString;
			mgrToolbars.Tools["BindPing"].SharedProps.Enabled = supportsPing;
			// Alignment, sizing and spacing need a group selection. Centering and ordering work on
			// any selection.
			mgrToolbars.Tools["AlignLefts"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["AlignCenters"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["AlignRights"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["AlignTops"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["AlignMiddles"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["AlignBottoms"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["MakeSameSizeWidth"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["MakeSameSizeHeight"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["MakeSameSizeBoth"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["HorizontalMakeEqual"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["HorizontalIncrease"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["HorizontalDecrease"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["HorizontalRemove"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["VerticalMakeEqual"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["VerticalIncrease"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["VerticalDecrease"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["VerticalRemove"].SharedProps.Enabled = groupSelected;
			mgrToolbars.Tools["CenterHorizontally"].SharedProps.Enabled = somethingSelected;
			mgrToolbars.Tools["CenterVertically"].SharedProps.Enabled = somethingSelected;
			mgrToolbars.Tools["OrderBringToFront"].SharedProps.Enabled = somethingSelected;
			mgrToolbars.Tools["OrderSendToBack"].SharedProps.Enabled = somethingSelected;
			mgrToolbars.Tools["SelectContents"].SharedProps.Enabled = somethingSelected;
		}

		/// <summary>
		/// Retitles the Properties pane to name the kind of control now selected.
		/// </summary>
		private void ctrlEditor_SelectionChanged(object sender, EventArgs e)
		{
			string newPropertyText = "";
			if (this.ctrlEditor.PrimarySelection != null)
			{
				// Example: with no attribute on the class, the caption uses the class name, as in
				// "Properties (ClassName)".
				string shortName = this.ctrlEditor.PrimarySelection.GetType().Name;
				// The pane caption prefers the ToolboxNameAttribute name and falls back to the CLR
				// type name.
				object[] attributes = this.ctrlEditor.PrimarySelection.GetType().GetCustomAttributes(typeof(ValreVex.Core.UI.Design.ToolboxNameAttribute), true);
				if ( attributes.Length > 0 )
				{
					shortName = ((ValreVex.Core.UI.Design.ToolboxNameAttribute) attributes[0]).ToolboxName;
				}
				newPropertyText = "Properties (" + shortName + ")";
			}
			else
			{
				// With nothing selected the caption goes back to plain "Properties".
				newPropertyText = "Properties";
			}

			// A missing "dockProperties" pane is ignored, leaving the caption unchanged.
			try
			{
				mgrDock.ControlPanes["dockProperties"].Text = newPropertyText;
			}
			catch (Exception)  {}
		}


		#endregion

		/// <summary>
		/// The toolbox creates the component and raises this event. The editor then takes ownership
		/// of it as part of the view.
		/// </summary>
		private void ctrlToolbox_ComponentAdded(object sender, ComponentAddedEventArgs e)
		{
			// Components that are not controls are added to the editor but skip the z-order change
			// below.
			ctrlEditor.Add(e.Component);
			// New controls are moved to the top of the z-order so they are not hidden under
			// existing ones.
			if (e.Component is Control)
			{
				((Control) e.Component).BringToFront();
			}
		}
	}
}
