/*
 * Provides a design-time property page that shows an UltraDockManager's dock areas as trees of
 * group panes, control panes and their controls, and edits the selected item in a property grid.
 * InitializeControl takes the manager, points the grid at it, fills the docked and floating trees
 * through AddPaneNode, and subscribes to the manager's PropertyChanged. AddPaneNode recurses
 * through group panes and hands control panes to AddControlNode. Both pick icons from one shared
 * ImageList that the constructor lays out as a blank filler at 0, then the pane-type and
 * window-type strips, then their hatched gray copies, with toolbox bitmaps appended per control
 * type on demand. Selecting a node puts its Tag into the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Reflection;
using Infragistics.Win.UltraWinDock;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Summary description for DockablePanesPropertyPage.
	/// </summary>
	public class DockablePanesPropertyPage : UltraPropertyPageBase
	{
		/// <summary>
		/// Each value is an offset into the pane-type strip that GetPaneImageIndex adds to a strip
		/// start index, so the order must match the images' left-to-right order in the bitmap.
		/// </summary>
		private enum PaneTypeImage
		{
			DockableWindow,
			HorizontalSplit,
			VerticalSplit,
			TabGroup,
			SlidingGroup,
			TaskPane
		};

		/// <summary>
		/// Offsets of the dock location within one segment of the window-type strip. The value
		/// count, five, becomes WindowTypeSegmentSize.
		/// </summary>
		private enum WindowTypeImage
		{
			Left,
			Right,
			Bottom,
			Top,
			Floating
		}

		/// <summary>
		/// Segment order of the window-type strip, with one segment of WindowTypeImage entries per
		/// child pane style. GetDockAreaImageIndex multiplies by the segment size in this order:
		/// Vertical is one segment, SlidingGroup two and TabGroup three.
		/// </summary>
		private enum WindowTypeImageSegment
		{
			Horizontal,
			Vertical,
			SlidingGroup,
			TabGroup,
			TaskPane,
			Unspecified
		}


		/// <summary>
		/// Caches the ImageList index of each control type's toolbox bitmap, keyed by Type, so each
		/// type is loaded and added at most once. The dithered table keeps the gray copies
		/// separately because both forms of one type may be needed.
		/// </summary>
		private Hashtable	controlImageCollection = new Hashtable(4);
		private Hashtable	ditheredControlImageCollection = new Hashtable(4); // Dithered means grayed out button image.
		/// <summary>
		/// Index bounds of each strip within imageListImages, set by LoadResourceImages. Only the
		/// start indices are read when choosing icons.
		/// </summary>
		private int			PaneTypeImageStartIndex;
		private int			PaneTypeImageEndIndex;
		private int			WindowTypeImageStartIndex;
		private int			WindowTypeImageEndIndex;
		/// <summary>
		/// Number of images per child-pane-style segment in the window-type strip, taken from the
		/// WindowTypeImage value count.
		/// </summary>
		private int			WindowTypeSegmentSize;
		private int			DitheredPaneTypeImageStartIndex;
		private int			DitheredPaneTypeImageEndIndex;
		private int			DitheredWindowTypeImageStartIndex;
		private int			DitheredWindowTypeImageEndIndex;

		/// <summary>
		/// The manager being edited, set by InitializeControl. hookedManager is the one whose
		/// PropertyChanged event currently has a handler, so a later call can unhook it before
		/// hooking another.
		/// </summary>
		private UltraDockManager manager = null;
		private UltraDockManager hookedManager = null;


		private Infragistics.Shared.UltraPropPagePropertyGrid propertyGridMain;
		private System.Windows.Forms.ImageList imageListImages;
		private System.Windows.Forms.Splitter splitterVertical;
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Splitter splitterHorizontal;
		private System.Windows.Forms.Panel panelDocked;
		private System.Windows.Forms.Panel panelUndocked;
		private System.Windows.Forms.Label labelUndocked;
		private System.Windows.Forms.TreeView treeViewUndocked;
		private System.Windows.Forms.Label labelDocked;
		private System.Windows.Forms.TreeView treeViewDockedPanes;
		private System.Windows.Forms.Panel panelFloating;
		private System.Windows.Forms.TreeView treeViewFloatingPanes;
		private System.Windows.Forms.Label labelFloating;
		private System.Windows.Forms.ToolTip toolTipPropPage;
		private System.Windows.Forms.Splitter splitter1;
		private System.ComponentModel.IContainer components;

		#region PaneTreeNode
		/// <summary>
		/// Tree node bound to one pane that refreshes its text when any property of that pane
		/// changes. The pane is also its tree's Tag or, for control nodes, the Tag is the control.
		/// </summary>
		private class PaneTreeNode : TreeNode
		{
			private DockablePaneBase pane;

			internal PaneTreeNode(DockablePaneBase pane, string text, int imageIndex) : base(text, imageIndex, imageIndex)
			{
				this.pane = pane;
				// Every node, including control nodes, subscribes to its pane's changes, so a pane
				// with a control node has two handlers.
				this.pane.SubObjectPropChanged += new SubObjectPropChangeEventHandler(OnSubObjectPropChange);
			}

			private void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
			{
				this.Reinitialize();
			}

			internal DockablePaneBase Pane
			{
				get 
				{ 
					return this.pane; 
				}
			}

			internal bool Dither
			{
				get
				{
					// If the pane is a group, dither it of it is not visible.
					if (this.pane is DockableGroupPane && !((DockableGroupPane)this.pane).IsVisible)
						return true;

					if (this.pane is DockableControlPane)
					{
						PaneTreeNode parentNode = this.Parent as PaneTreeNode;
						if (parentNode != null && parentNode.Pane != this.pane.Parent)
							return false;
					}

					return false;
				}
			}

			protected void Reinitialize()
			{
				// Control nodes show the control's name and pane nodes show the pane's ToString.
				// Recursing keeps the whole subtree's captions current after a change.
				this.Text = this.Tag is Control ? ((Control)this.Tag).Name : this.pane.ToString();

				// Reinitialize all children.
				foreach (TreeNode node in this.Nodes)
				{
					if (node is PaneTreeNode)
					{
						PaneTreeNode paneNode = (PaneTreeNode)node;
						paneNode.Reinitialize();
					}
				}
			}

			internal bool IsReadOnly
			{
				get
				{
					// Panes the manager reports as inherited are treated as read-only, and
					// OnSelectTreeNode disables the grid for them.
					return this.pane.Manager.IsInheritedPane(this.pane);
				}
			}
		}
		#endregion PaneTreeNode
	
		#region InitializeComponent
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitterVertical = new System.Windows.Forms.Splitter();
			this.propertyGridMain = new Infragistics.Shared.UltraPropPagePropertyGrid();
			this.imageListImages = new System.Windows.Forms.ImageList(this.components);
			this.panelMain = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelFloating = new System.Windows.Forms.Panel();
			this.treeViewFloatingPanes = new System.Windows.Forms.TreeView();
			this.labelFloating = new System.Windows.Forms.Label();
			this.panelDocked = new System.Windows.Forms.Panel();
			this.treeViewDockedPanes = new System.Windows.Forms.TreeView();
			this.labelDocked = new System.Windows.Forms.Label();
			this.splitterHorizontal = new System.Windows.Forms.Splitter();
			this.panelUndocked = new System.Windows.Forms.Panel();
			this.treeViewUndocked = new System.Windows.Forms.TreeView();
			this.labelUndocked = new System.Windows.Forms.Label();
			this.toolTipPropPage = new System.Windows.Forms.ToolTip(this.components);
			this.panelMain.SuspendLayout();
			this.panelFloating.SuspendLayout();
			this.panelDocked.SuspendLayout();
			this.panelUndocked.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitterVertical
			// 
			this.splitterVertical.Location = new System.Drawing.Point(296, 0);
			this.splitterVertical.Name = "splitterVertical";
			this.splitterVertical.Size = new System.Drawing.Size(6, 296);
			this.splitterVertical.TabIndex = 1;
			this.splitterVertical.TabStop = false;
			// 
			// propertyGridMain
			// 
			this.propertyGridMain.CommandsVisibleIfAvailable = true;
			this.propertyGridMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridMain.LargeButtons = false;
			this.propertyGridMain.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGridMain.Location = new System.Drawing.Point(302, 0);
			this.propertyGridMain.Name = "propertyGridMain";
			this.propertyGridMain.Size = new System.Drawing.Size(154, 296);
			this.propertyGridMain.TabIndex = 2;
			this.propertyGridMain.Text = "propertyGrid1";
			this.propertyGridMain.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGridMain.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// imageListImages
			// 
			this.imageListImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageListImages.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panelMain
			// 
			this.panelMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.panelDocked,
																					this.splitter1,
																					this.panelFloating,
																					this.splitterHorizontal,
																					this.panelUndocked});
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(296, 296);
			this.panelMain.TabIndex = 3;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 132);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(296, 6);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// panelFloating
			// 
			this.panelFloating.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.treeViewFloatingPanes,
																						this.labelFloating});
			this.panelFloating.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelFloating.Location = new System.Drawing.Point(0, 138);
			this.panelFloating.Name = "panelFloating";
			this.panelFloating.Size = new System.Drawing.Size(296, 120);
			this.panelFloating.TabIndex = 6;
			// 
			// treeViewFloatingPanes
			// 
			this.treeViewFloatingPanes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewFloatingPanes.ImageList = this.imageListImages;
			this.treeViewFloatingPanes.Location = new System.Drawing.Point(0, 16);
			this.treeViewFloatingPanes.Name = "treeViewFloatingPanes";
			this.treeViewFloatingPanes.Size = new System.Drawing.Size(296, 104);
			this.treeViewFloatingPanes.TabIndex = 14;
			this.treeViewFloatingPanes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSelectTreeNode);
			this.treeViewFloatingPanes.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnDragTreeNode);
			// 
			// labelFloating
			// 
			this.labelFloating.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.labelFloating.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelFloating.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.labelFloating.Name = "labelFloating";
			this.labelFloating.Size = new System.Drawing.Size(296, 16);
			this.labelFloating.TabIndex = 13;
			this.labelFloating.Text = "Floating Panes:";
			this.toolTipPropPage.SetToolTip(this.labelFloating, "Displays the floating dock area panes.");
			// 
			// panelDocked
			// 
			this.panelDocked.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.treeViewDockedPanes,
																					  this.labelDocked});
			this.panelDocked.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDocked.Name = "panelDocked";
			this.panelDocked.Size = new System.Drawing.Size(296, 132);
			this.panelDocked.TabIndex = 4;
			// 
			// treeViewDockedPanes
			// 
			this.treeViewDockedPanes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewDockedPanes.ImageList = this.imageListImages;
			this.treeViewDockedPanes.Location = new System.Drawing.Point(0, 16);
			this.treeViewDockedPanes.Name = "treeViewDockedPanes";
			this.treeViewDockedPanes.Size = new System.Drawing.Size(296, 116);
			this.treeViewDockedPanes.TabIndex = 14;
			this.treeViewDockedPanes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSelectTreeNode);
			this.treeViewDockedPanes.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnDragTreeNode);
			// 
			// labelDocked
			// 
			this.labelDocked.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.labelDocked.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelDocked.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.labelDocked.Name = "labelDocked";
			this.labelDocked.Size = new System.Drawing.Size(296, 16);
			this.labelDocked.TabIndex = 13;
			this.labelDocked.Text = "Docked Panes:";
			this.toolTipPropPage.SetToolTip(this.labelDocked, "Displays the docked DockAreaPanes.");
			// 
			// splitterHorizontal
			// 
			this.splitterHorizontal.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterHorizontal.Location = new System.Drawing.Point(0, 258);
			this.splitterHorizontal.Name = "splitterHorizontal";
			this.splitterHorizontal.Size = new System.Drawing.Size(296, 6);
			this.splitterHorizontal.TabIndex = 3;
			this.splitterHorizontal.TabStop = false;
			this.splitterHorizontal.Visible = false;
			// 
			// panelUndocked
			// 
			this.panelUndocked.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.treeViewUndocked,
																						this.labelUndocked});
			this.panelUndocked.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelUndocked.Location = new System.Drawing.Point(0, 264);
			this.panelUndocked.Name = "panelUndocked";
			this.panelUndocked.Size = new System.Drawing.Size(296, 32);
			this.panelUndocked.TabIndex = 5;
			this.panelUndocked.Visible = false;
			// 
			// treeViewUndocked
			// 
			this.treeViewUndocked.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewUndocked.ImageList = this.imageListImages;
			this.treeViewUndocked.Location = new System.Drawing.Point(0, 16);
			this.treeViewUndocked.Name = "treeViewUndocked";
			this.treeViewUndocked.Size = new System.Drawing.Size(296, 16);
			this.treeViewUndocked.TabIndex = 2;
			this.treeViewUndocked.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSelectTreeNode);
			this.treeViewUndocked.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnDragTreeNode);
			// 
			// labelUndocked
			// 
			this.labelUndocked.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.labelUndocked.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelUndocked.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.labelUndocked.Name = "labelUndocked";
			this.labelUndocked.Size = new System.Drawing.Size(296, 16);
			this.labelUndocked.TabIndex = 13;
			this.labelUndocked.Text = "Undocked Controls";
			this.toolTipPropPage.SetToolTip(this.labelUndocked, "Displays the controls which are not currently associated with a dockable control pane.");
			// 
			// DockablePanesPropertyPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.propertyGridMain,
																		  this.splitterVertical,
																		  this.panelMain});
			this.Name = "DockablePanesPropertyPage";
			this.Size = new System.Drawing.Size(456, 296);
			this.panelMain.ResumeLayout(false);
			this.panelFloating.ResumeLayout(false);
			this.panelDocked.ResumeLayout(false);
			this.panelUndocked.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion InitializeComponent

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the DockablePanesPropertyPage class.
		/// </summary>
		public DockablePanesPropertyPage()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Magenta becomes the transparent key, so the magenta background of the resource
			// strips is not drawn. The tree views are then bound to the list again.
			imageListImages.ImageSize = new System.Drawing.Size(16,16);
			imageListImages.TransparentColor = System.Drawing.Color.Magenta;
			this.treeViewDockedPanes.ImageList = this.imageListImages;
			this.treeViewFloatingPanes.ImageList = this.imageListImages;
			this.treeViewUndocked.ImageList = this.imageListImages;

			// Add a filler image at index 0.
			Bitmap fillerImage = new Bitmap(16, 16);
			// The blank image holds index 0, which GetControlImageIndex returns when a control
			// type has no toolbox bitmap.
			imageListImages.Images.Add(fillerImage);

			// Load the pane and window type images into the image list.
			LoadResourceImages(false);
			// The normal strips are loaded first and the dithered ones second, so the dithered
			// indices come after the normal ones.
			LoadResourceImages(true);

			WindowTypeSegmentSize = Enum.GetValues(typeof(WindowTypeImage)).Length;

			// Set the property grids to not show the command buttons.
			this.propertyGridMain.CommandsVisibleIfAvailable = false;

			// Don't hide the selected nodes in the tree views.
			this.treeViewDockedPanes.HideSelection = false;
			this.treeViewFloatingPanes.HideSelection = false;
			this.treeViewUndocked.HideSelection = false;

			InitializeLocalizedCaptions();
		}
		#endregion Constructor

		#region InitializeLocalizedCaptions
		private void InitializeLocalizedCaptions()
		{
			this.labelDocked.Text = SR.GetString("PanePropPageDockedPanesText");
			this.toolTipPropPage.SetToolTip(this.labelDocked, SR.GetString("PanePropPageDockedPanesToolTip"));
			this.labelFloating.Text = SR.GetString("PanePropPageFloatingPanesText");
			this.toolTipPropPage.SetToolTip(this.labelFloating, SR.GetString("PanePropPageFloatingPanesToolTip"));
			this.labelUndocked.Text = SR.GetString("PanePropPageUndockedPanesText");
			this.toolTipPropPage.SetToolTip(this.labelUndocked, SR.GetString("PanePropPageUndockedPanesTooltip"));
		}
		#endregion InitializeLocalizedCaptions

		#region LoadResourceImages
		/// <summary>
		/// Appends the pane-type strip and then the window-type strip to imageListImages, and
		/// records where each starts and ends. AddStrip cuts the bitmap into 16x16 images, so a
		/// strip's count is its width divided by 16. When dithered is true, a hatched copy of each
		/// strip is added instead.
		/// </summary>
		private void LoadResourceImages(bool dithered)
		{
			if (dithered)
				this.DitheredPaneTypeImageStartIndex = this.imageListImages.Images.Count;
			else
				this.PaneTypeImageStartIndex = this.imageListImages.Images.Count;

			// Create a bitmap strip that contains the pane type images.
			Image paneTypeImage = this.GetImage("PaneType.bmp");
			if (dithered)
			{
				// If we are building the dithered strip, we need to overlay a 50% hatch
				// on each image in the strip.
				Bitmap bitmap = new Bitmap(paneTypeImage);
				// A Percent50 hatch with a transparent foreground and a Window-colored background
				// paints every other pixel in the window color, so the icon looks grayed. The
				// hatch is drawn on a copy, and the loaded resource image is left as it is.
				Graphics g = Graphics.FromImage(bitmap);
				HatchBrush brush = new HatchBrush(HatchStyle.Percent50, Color.Transparent, SystemColors.Window);
				g.FillRectangle(brush, 0, 0, paneTypeImage.Width, paneTypeImage.Height);
				g.Dispose();
				brush.Dispose();
				this.imageListImages.Images.AddStrip(bitmap);
			}
			else
			{
				this.imageListImages.Images.AddStrip(paneTypeImage);
			}


			if (dithered)
				this.DitheredPaneTypeImageEndIndex = this.imageListImages.Images.Count - 1;
			else
				this.PaneTypeImageEndIndex = this.imageListImages.Images.Count - 1;

			// Create a bitmap strip that contains teh window type images.
			if (dithered)
				this.DitheredWindowTypeImageStartIndex = this.imageListImages.Images.Count;
			else 
				this.WindowTypeImageStartIndex = this.imageListImages.Images.Count;

			Image windowTypeImage = this.GetImage("WindowType.bmp");
			if (dithered)
			{
				// If we are building the dithered strip, we need to overlay a 50% hatch
				// on each image in the strip.
				Bitmap bitmap = new Bitmap(windowTypeImage);
				Graphics g = Graphics.FromImage(bitmap);
				HatchBrush brush = new HatchBrush(HatchStyle.Percent50, Color.Transparent, SystemColors.Window);
				g.FillRectangle(brush, 0, 0, windowTypeImage.Width, windowTypeImage.Height);
				g.Dispose();
				brush.Dispose();
				this.imageListImages.Images.AddStrip(bitmap);
			}
			else 
			{
				this.imageListImages.Images.AddStrip(windowTypeImage);
			}

			if (dithered)
				this.DitheredWindowTypeImageEndIndex = this.imageListImages.Images.Count;
			else
				this.WindowTypeImageEndIndex = this.imageListImages.Images.Count - 1;
		}
		#endregion LoadResourceImages

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// Dispose the image list resources.
				this.imageListImages.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region GetToolboxBitmap
		/// <summary>
		/// Gets the toolbox icon of a control type. ToolboxBitmapAttribute, including inherited
		/// attributes, is tried first. If that fails, the full type name plus ".bmp" is looked up
		/// as an embedded resource of the type's assembly. Returns null if neither yields an image.
		/// </summary>
		private Image GetToolboxBitmap(Type type)
		{
			object[] attributes = type.GetCustomAttributes(typeof(ToolboxBitmapAttribute), true);

			if (attributes != null && attributes.Length > 0)
			{
				foreach (ToolboxBitmapAttribute attribute in attributes)
				{
					Image image = attribute.GetImage(type);

					if (image != null)
						return image;
				}
			}

			// Create the resource name as returned by the IToolboxService.
			string resourceName = type.FullName + ".bmp";
			
			// Look for the resource in the control's assembly.
			Stream resource = type.Assembly.GetManifestResourceStream(resourceName);

			if (resource != null)
				return Image.FromStream(resource);
			
			return null;
		}
		#endregion GetToolboxBitmap

		#region InitializeControl
		/// <summary>
		/// Entry point from the property page host. The manager must be set before the trees are
		/// populated, because the population code reads its DockAreas and ControlPanes.
		/// </summary>
		public override void InitializeControl(object baseObject)
		{
			if (!(baseObject is UltraDockManager))
				throw new System.NotSupportedException(SR.GetString("LE_V2_Exception_0"));

			this.manager = (UltraDockManager)baseObject;

			// Setup the property grid on this property page.
			this.propertyGridMain.Initialize(this.manager);

			// Populate the tree views with their respective nodes.
			this.PopulateDockedNodes(true, this.treeViewDockedPanes);
			// Both trees are filled with includeAllControlPanes set, so control panes whose parent
			// in the other docked state is a listed group also appear under that group, grayed.
			this.PopulateDockedNodes(false, this.treeViewFloatingPanes);

			// Remember state of manager to be able to revert back.
			this.StoreCurrentState();
			this.HookPropertyChanged();
		}
		#endregion InitializeControl

		#region PopulateDockedNodes
		/// <summary>
		/// Rebuilds a tree from the manager's dock areas. The docked tree drops Floating areas and
		/// the floating tree drops Docked areas.
		/// </summary>
		private void PopulateDockedNodes(bool docked, TreeView tree)
		{
			tree.Nodes.Clear();

			// Populate the docked panes tree view.
			foreach (DockAreaPane pane in this.manager.DockAreas)
			{
				if ((docked && pane.DockedState == DockedState.Floating) ||
					(!docked && pane.DockedState == DockedState.Docked))
					continue;

				this.AddPaneNode(tree.Nodes, pane, true, false);
			}
		}

		private void PopulateDockedNodes(TreeView tree)
		{
			tree.Nodes.Clear();

			// Populate the docked panes tree view.
			foreach (DockAreaPane pane in this.manager.DockAreas)
			{
				this.AddPaneNode(tree.Nodes, pane, false, false);
			}

			tree.ExpandAll();
		}

		#endregion PopulateDockedNodes

		#region AddPaneNode
		/// <summary>
		/// Adds a node for the pane and, recursively, for its children. For example, a docked group
		/// also lists the control panes whose ParentDocked is that group but whose own state
		/// differs. Those are passed with dither true, so they are drawn gray with hatched icons.
		/// </summary>
		private void AddPaneNode(TreeNodeCollection nodes, DockablePaneBase pane, bool includeAllControlPanes, bool dither)
		{
			// If the group is not visible at any location, show it dithered.
			if (pane is DockableGroupPane && !((DockableGroupPane)pane).HasChildControlPane(true))
				dither = true;

			int imageIndex = this.GetPaneImageIndex(pane, dither);
			TreeNode newNode = new PaneTreeNode(pane, pane.ToString(), imageIndex);
			newNode.Tag = pane;

			if (dither)
				newNode.ForeColor = SystemColors.GrayText;

			// If the pane is a DockableGroupPane, loop through its panes and recurse this method
			// for each of their children.  Otherwise, get the controls of the DockableControlPane
			// and add them as well.
			if (pane is DockableGroupPane)
			{
				DockableGroupPane groupPane = (DockableGroupPane)pane;
				foreach (DockablePaneBase childPane in groupPane.Panes)
					this.AddPaneNode(newNode.Nodes, childPane, includeAllControlPanes, false);

				// If includeAllControlPanes is true, search the DockableWindow for DockableControlPane 
				// instances which have the same parent as this DockableGroupPane.
				// These are DockableControlPanes that are physically elsewhere in the hierarchy.
				if (includeAllControlPanes)
				{
					foreach (DockableControlPane controlPane in this.manager.ControlPanes)
					{
						// Control panes in the same state as this group are already reached
						// through Panes, so they are skipped here to avoid adding them twice.
						if (pane.DockedState == controlPane.DockedState)
							continue;
						
						// If the pane is not docked, check the ParentFloating.
						if (pane.DockedState == DockedState.Floating && controlPane.ParentFloating == pane)
						{
							this.AddPaneNode(newNode.Nodes, controlPane, includeAllControlPanes, true);
							continue;
						}

						// If the pane is docked, check the ParentDocked.
						if (pane.DockedState == DockedState.Docked && controlPane.ParentDocked == pane)
							this.AddPaneNode(newNode.Nodes, controlPane, includeAllControlPanes, true);
					}
				}

				newNode.Expand();
			}
				// If the pane is a DockableControlPane, add its associated controls.
			else if (pane is DockableControlPane)
				this.AddControlNode(newNode.Nodes, (DockableControlPane)pane, dither);

			nodes.Add(newNode);
		}
		#endregion AddPaneNode
		
		#region AddControlNode
		/// <summary>
		/// Adds a leaf for the control hosted by a control pane, tagged with the control so
		/// selection edits the control itself. Panes with no control get no leaf.
		/// </summary>
		private void AddControlNode(TreeNodeCollection nodes, DockableControlPane pane, bool dither)
		{
			if (pane.Control == null)
				return;

			int imageIndex = this.GetControlImageIndex(pane.Control, dither);
			TreeNode newNode = new PaneTreeNode(pane, pane.Control.Name, imageIndex);
			newNode.Tag = pane.Control;

			if (dither)
				newNode.ForeColor = SystemColors.GrayText;

			nodes.Add(newNode);
		}
		#endregion AddControlNode

		#region GetPaneImageIndex
		/// <summary>
		/// Maps a pane to an icon index. For a group the index is the pane-strip start plus its
		/// style offset. For example, with the filler at 0 the normal strip starts at 1, so a
		/// TabGroup group gets index 4. Control panes and unlisted styles get the strip's first
		/// image.
		/// </summary>
		private int GetPaneImageIndex(DockablePaneBase pane, bool dithered)
		{
			// Determine the type of the pane, and the ChildPaneStyle and return
			// the appropriate image index.
			if (pane is DockAreaPane)
			{
				DockAreaPane dockArea = (DockAreaPane)pane;
				return this.GetDockAreaImageIndex(dockArea.DockedLocation, dockArea.ChildPaneStyle, dithered);
			}
			else if (pane is DockableGroupPane)
			{
				ChildPaneStyle groupStyle = ((DockableGroupPane)pane).ChildPaneStyle;
				int imageIndex = dithered ? this.DitheredPaneTypeImageStartIndex : this.PaneTypeImageStartIndex;
				switch (groupStyle)
				{
					case ChildPaneStyle.HorizontalSplit:
						imageIndex++;
						break;
					case ChildPaneStyle.VerticalSplit:
						imageIndex += 2;
						break;
					case ChildPaneStyle.TabGroup:
						imageIndex += 3;
						break;
					case ChildPaneStyle.SlidingGroup:
						imageIndex += 4;
						break;
				}
				return imageIndex;
			}
			else
				return dithered ? this.DitheredPaneTypeImageStartIndex : this.PaneTypeImageStartIndex;
		}
		#endregion GetPaneImageIndex

		#region GetDockAreaImageIndex
		/// <summary>
		/// Chooses the window-type icon as start + style segment * segment size + location offset.
		/// With five images per segment, a VerticalSplit area docked on the right gives start + 5 +
		/// 1, and a TabGroup area floating gives start + 15 + 4.
		/// </summary>
		private int GetDockAreaImageIndex(DockedLocation location, 
			ChildPaneStyle style, bool dithered)
		{
			int imageIndex = dithered ? this.DitheredWindowTypeImageStartIndex : this.WindowTypeImageStartIndex;

			switch (style)
			{
				case ChildPaneStyle.HorizontalSplit:
					imageIndex += (int)WindowTypeImageSegment.Horizontal;
					break;
				case ChildPaneStyle.VerticalSplit:
					imageIndex += this.WindowTypeSegmentSize;
					break;
				case ChildPaneStyle.TabGroup:
					imageIndex += this.WindowTypeSegmentSize * 3;
					break;
				case ChildPaneStyle.SlidingGroup:
					imageIndex += this.WindowTypeSegmentSize * 2;
					break;
			}
			switch (location)
			{
				case DockedLocation.DockedLeft:
					imageIndex += (int)WindowTypeImage.Left;
					break;
				case DockedLocation.DockedRight:
					imageIndex += (int)WindowTypeImage.Right;
					break;
				case DockedLocation.DockedTop:
					imageIndex += (int)WindowTypeImage.Top;
					break;
				case DockedLocation.DockedBottom:
					imageIndex += (int)WindowTypeImage.Bottom;
					break;
				case DockedLocation.Floating:
					imageIndex += (int)WindowTypeImage.Floating;
					break;
			}

			return imageIndex;
		}
		#endregion GetDockAreaImageIndex

		#region GetImage
		private Image GetImage(string resourceName)
		{
			// The Type overload scopes the resource name by that type's namespace, so only the
			// file name is passed.
			Stream stream = typeof(UltraDockManager).Module.Assembly.GetManifestResourceStream(typeof(UltraDockManager), resourceName);
			Image image = Image.FromStream(stream);
			return image;
		}
		#endregion GetImage

		#region GetControlImageIndex
		/// <summary>
		/// Returns the cached index for the control type and form (normal or dithered), or loads
		/// its toolbox bitmap, grays it if needed, appends it to the image list and caches the new
		/// index. Types with no bitmap fall back to the filler at 0 and are not cached, so the
		/// lookup is repeated for each such node.
		/// </summary>
		private int GetControlImageIndex(Control control, bool dither)
		{
			// If there already was an image for this control type, return it.
			Type controlType = control.GetType();
			if (!dither && this.controlImageCollection.Contains(controlType))
				return (int)this.controlImageCollection[controlType];

			if (dither && this.ditheredControlImageCollection.Contains(controlType))
				return (int)this.ditheredControlImageCollection[controlType];

			// Get the Toolbox bitmap from the control.
			Image image = this.GetToolboxBitmap(controlType);

			if (image == null)
				return 0;

			// Make the bitmap transparent if it is a Bitmap type.
			if (image is Bitmap)
				((Bitmap)image).MakeTransparent();

			// If we need a dithered image (for grayed out tree node), process the image here.
			if (dither)
			{
				Graphics g = Graphics.FromImage(image);
				HatchBrush brush = new HatchBrush(HatchStyle.Percent50, Color.Transparent, SystemColors.Window);
				g.FillRectangle(brush, 0, 0, image.Width, image.Height);
				brush.Dispose();

				g.Dispose();
			}

			// Add the image to the image list.
			this.imageListImages.Images.Add(image);
			int index = this.imageListImages.Images.Count - 1;
			
			// Add the new image to the respective image map.
			if (dither)
				this.ditheredControlImageCollection.Add(controlType, index);
			else
				this.controlImageCollection.Add(controlType, index);

			return index;
		}

		#endregion GetControlImageIndex

		#region ApplyChanges
		public override void ApplyChanges()
		{
			Clean();
		}
		#endregion ApplyChanges

		#region CancelChanges
		public override void CancelChanges()
		{
			base.CancelChanges();
		}
		#endregion CancelChanges

		#region StoreCurrentState
		private void StoreCurrentState()
		{
		}
		#endregion StoreCurrentState

		#region HookPropertyChanged
		private void HookPropertyChanged()
		{
			// Repeated calls for the same manager do nothing, and a new manager replaces the old
			// subscription, so at most one handler is attached.
			if (this.hookedManager == this.manager)
				return;

			if (this.hookedManager != null)
				this.hookedManager.PropertyChanged -= new Infragistics.Win.PropertyChangedEventHandler(this.OnManagerPropertyChanged);

			if (this.manager != null)
				this.manager.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(this.OnManagerPropertyChanged);

			this.hookedManager = this.manager;
		}
		#endregion HookPropertyChanged

		#region OnManagerPropertyChanged
		private void OnManagerPropertyChanged(object sender, Infragistics.Win.PropertyChangedEventArgs e)
		{
		}
		#endregion OnManagerPropertyChanged

		#region DesignerHost
		private IDesignerHost DesignerHost
		{
			get
			{
				// Returns null when the manager is not sited in a designer.
				ISite site = this.manager.Site;
				if (site != null)
					return site.GetService(typeof(IDesignerHost)) as IDesignerHost;

				return null;
			}
		}
		#endregion DesignerHost

		#region OnDragTreeNode
		private void OnDragTreeNode(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
		}
		#endregion OnDragTreeNode

		#region OnSelectTreeNode
		private void OnSelectTreeNode(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// If there's a tag.
			TreeNode node = e.Node;
			if (node != null && node.Tag != null)
			{
				// If the tag is not a control, and it is read-only, disable the property grid.  
				// These are panes that were copied from another manager because of inheritence.
				if (node is PaneTreeNode &&
					((PaneTreeNode)node).IsReadOnly &&
					!(node.Tag is Control))
				{
					this.propertyGridMain.Enabled = false;
				}
				else
					this.propertyGridMain.Enabled = true;

				// Set the property grid's selected object.
				this.propertyGridMain.SelectedObject = node.Tag;

			}

		}
		#endregion OnSelectTreeNode

	}
}
