using System;

using System.Collections;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using System.Collections.Specialized;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;

using System.Configuration;

using System.Diagnostics.CodeAnalysis;

using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinDock.Design;
using Infragistics.Win.UltraWinTabs;


using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinDock
{
	#region UltraDockManager Class

	/// <summary>
	/// An <see cref="UltraDockManager"/> is an extender control that provides docking/tab layout capability to System.Windows.Forms.Forms.
	/// </summary>
	[ 
	ToolboxItemFilter( "System.Windows.Forms", ToolboxItemFilterType.Allow ),
	LicenseProviderAttribute( typeof( Infragistics.Shared.UltraLicenseProvider ) ),		
	Serializable,
	ToolboxBitmap(typeof(UltraDockManager), "ToolboxBitmaps.CLR2.UltraDockManager.bmp"),
	UltraLicense("UltraDockManager"),
	DefaultEvent( "BeforeDockChange" ),
	DefaultProperty("DockAreas"),
	Designer( "Infragistics.Win.UltraWinDock.Design.UltraDockManagerDesigner, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( IDesigner ) ),
	LocalizedDescription("LD_UltraDockManager"),
	DesignerSerializerAttribute( "Infragistics.Win.UltraWinDock.Design.DockManagerSerializer, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" ),		
	PropertyTabAttribute( typeof(ControlPanePropertyTab), PropertyTabScope.Document ),
	LocalizedUltraPropertyPage("DockablePanesPropertyPageTabCaption", typeof( DockablePanesPropertyPage ))
	]
	public partial class UltraDockManager : UltraComponentControlManagerBase, 
		Infragistics.Shared.IUltraLicensedComponent, 
		System.ComponentModel.ISupportInitialize, 
		System.Runtime.Serialization.ISerializable,
		IDeserializationCallback,
		Infragistics.Win.IImageListProvider,
		System.Configuration.IPersistComponentSettings
	{
		#region Constants

		private const int AutoHideDelayDefault = 500;
		private const UIElementBorderStyle BorderStyleUnpinnedTabAreaDefault = UIElementBorderStyle.None;
		private const UIElementBorderStyle BorderStyleSplitterBarsDefault = UIElementBorderStyle.None;
		private const DragWindowStyle DragWindowStyleDefault = DragWindowStyle.Outline;

		private const ScaleImage ScaleImagesDefault = ScaleImage.Always;
		private const bool ShowFloatingWindowsDefault = true;
		private const bool ShowPinButtonDefault = true;
		private const bool ShowCloseButtonDefault = true;
		private const bool ShowMaximizeButtonDefault = false;
		private const bool ShowMinimizeButtonDefault = false;
		private const bool ShowToolTipsDefault = true;
		private const int SplitterBarWidthDefault = 5;
		private const bool UseDefaultContextMenusDefault = true;
		private const bool HotTrackingDefault = true;
		private const double DragWindowOpacityDefault = .5;

		private const CaptionButtonAlignment CaptionButtonAlignmentDefault = CaptionButtonAlignment.Far;
		private const bool ShowDisabledButtonsDefault = true;

		private const AnimationSpeed AnimationSpeedDefault = AnimationSpeed.StandardSpeed;
		private const bool AnimationEnabledDefault = true;

		private const WindowStyle WindowStyleDefault = WindowStyle.Default;

		private const bool AllowDropDefault = true;
		private const bool CompressUnpinnedTabsDefault = true;

		private const UnpinnedTabHoverAction UnpinnedTabHoverActionDefault = UnpinnedTabHoverAction.Flyout;

		private const DockAreaLayoutStyle LayoutStyleDefault = DockAreaLayoutStyle.Standard;

		/// <summary>
		/// Zero marks a grab handle extent that has not been set, which is the initial value of
		/// both caption grab handle fields.
		/// </summary>
		internal const int UnsetGrabHandleExtent = 0;

		private const bool DefaultHideFloatingPanesWhenDeactivated = false;

		private DockEventManager eventManager;

		// The container control that hosts the UIElement for the UltraDockManager.
		//
		private System.Windows.Forms.ContainerControl hostControl;

		// appearance-related items
		private AppearancesCollection appearances;
		private DockableControlPane activePane;

		// borderstyle-related items
		private UIElementBorderStyle borderStyleUnpinnedTabArea = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleSplitterBars = UIElementBorderStyle.Default;

		// DockableControlPane-related items
		private DockableControlPanesCollection controlPanes;

		// default panel-related items
		private PaneSettings defaultPaneSettings;
		private GroupSettings defaultGroupSettings;

		// drag window style
		private DragWindowStyle dragWindowStyle = DragWindowStyle.Outline;

		// images related-items
		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// A size of -1 by -1 means unset, so the caption and tab image sizes fall back to some
		/// other resolution; the 16 by 16 size below is the resolved default.
		/// </summary>
		private static readonly System.Drawing.Size DefaultImageSize = new System.Drawing.Size(-1, -1);
		private static readonly System.Drawing.Size MinimumImageSize = new System.Drawing.Size(-1, -1);
		private static readonly System.Drawing.Size DefaultResolvedImageSize = new System.Drawing.Size(16, 16);

		// dockarea-related items
		private DockAreasCollection dockAreas;

		// used to display the menu button in the tab/unpinnedtab areas
		private Infragistics.Win.DefaultableBoolean showMenuButton;

		// used to display the maximize button(s) in the tab/unpinnedtab areas
		private bool showMaximizeButton = false;

		// used to display the minimize button(s) in the tab/unpinnedtab areas
		private bool showMinimizeButton = false;

		// SplitterBarAppearance appearance holder
		private AppearanceHolder splitterBarAppearanceHolder;

		// UnpinnedTabAreaAppearance appearance holder
		private AppearanceHolder unpinnedTabAreaAppearanceHolder;

		// used to toggle the display of the tabareas
		private Infragistics.Win.DefaultableBoolean showUnpinnedTabAreas = Infragistics.Win.DefaultableBoolean.Default;

		// captionbutton style
		private UIElementButtonStyle captionButtonStyle;

		/// <summary>
		/// Default color of the drag window.
		/// </summary>
		private static readonly System.Drawing.Color DragWindowColorDefault = SystemColors.Highlight;

		// hot tracking-related items
		private DockablePaneBase hotTrackingPane;
		private HotTrackPaneArea hotTrackingArea = HotTrackPaneArea.None;

		// the alignment of the caption buttons
		private CaptionButtonAlignment captionButtonAlignment = CaptionButtonAlignment.Far;

		/// <summary>
		/// A nesting counter for suspended layout, so layout resumes only when it returns to zero.
		/// </summary>
		private int layoutSuspendCount = 0;

		private WindowStyle windowStyle = WindowStyle.Default;

		private CaptionStyle captionStyle = CaptionStyle.Default;

		// Cached TabStyle for the unpinned tab areas until we create any internal tab groups
		private TabStyle unpinnedTabStyle = TabStyle.Default;

		private UnpinnedTabHoverAction unpinnedTabHoverAction = UnpinnedTabHoverAction.Flyout;

		private DockAreaLayoutStyle layoutStyle = LayoutStyleDefault;

		// We'll create this on-demand
		private NavigatorSettings navigatorSettings;

		// Cache the number of pixels at which a dragged horizontal caption starts resizing the window.
		private int verticalCaptionGrabHandleHeight = UnsetGrabHandleExtent;

		// Cache the number of pixels at which a dragged vertical caption starts resizing the window.
		private int horizontalCaptionGrabHandleWidth = UnsetGrabHandleExtent;

		private DragIndicatorStyle dragIndicatorStyle;

		private bool hideFloatingPanesWhenDeactivated;
        
		// delayed initializing for tab areas
		private ArrayList uninitializedTabAreas;

		// the "pad" that pops up at the side of (or within the form) to show
		// auto-hide windows.
		private AutoHideControl autoHideControl;

		private System.Collections.ArrayList windowDockingAreas;
		private System.Collections.ArrayList dockableWindows;
		private System.Collections.ArrayList floatingWindows;
		private System.Collections.ArrayList mdiChildForms;
		private System.Collections.ArrayList unusedDockableWindows;
		private System.Collections.ArrayList unusedWindowDockingAreas;
		private System.Collections.ArrayList unusedFloatingWindows;

		// store images/streams in case someone loads the state before setting these properties
		private System.Drawing.Image[] paneButtonImages;
		private System.IO.Stream[] paneButtonImageStreams;

		// The UseDefaultContextMenus property that presents a choice between default 
		// context menus and user added context menus in the ControlPane button region.
		//
		private bool useDefaultContextMenus = UseDefaultContextMenusDefault;

		// Non-exposed system-level UltraLicense
		private Infragistics.Shared.UltraLicense license;

		// container for the license information
		private System.ComponentModel.IContainer container;

		// event handler for sub-object change events
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		// indicates whether or not image transparency is supported
		private static readonly bool areLayeredWindowsSupported;

		// flag to indicate whether or not we're initializing
		private bool initializing = false;

		// Used to keep track of the DockableControlPane instances we've added, as well
		// as the DataContext of the member of the collection for which they were created
		private System.Collections.Specialized.HybridDictionary panesCollection;

		private bool isDisposing;

		// Tooltip
		//
		private Infragistics.Win.ToolTip tooltip;

		// Forward declare methods that are used as delegate instances.
		//
		private EventHandler formDeactivateHandler;
		private EventHandler formActivateHandler;
		private EventHandler formLoadHandler;

		// Manages dragging operations.
		//
		private DragManager dragManager = null;

		// Used to store the form's Activated state.
		//
		private bool isHostFormActive = false;

		private System.Windows.Forms.Form hookedHostControlForm;

		private IGControls.IGContextMenu contextMenuManager = null;
		private EventHandler menuItemClickHandler = null;

		// Indicates whether we're in the middle of initializing the component.
		private bool initializingComponent = false;

		private static readonly bool isXP = false;

		/// <summary>
		/// The Infragistics Element last moused over.
		/// </summary>
		private Infragistics.Win.UIElement lastEnteredElement = null;

        private bool hideFloatingWindows = false;

        // This marks which element the mouse is currently over during drag and drop operations.
        private Infragistics.Win.UIElement dragOverElement = null;

        // This handles cases where we're actively de-serializing the DockManager.
        // 
        private bool isLoadingFromStream = false;

        private bool isUnpinning = false;

        private bool isPinning = false;

        private bool isSerializing = false;
        private UnpinnedTabAreaInfo[] serializedUnpinnedInfo = null;

        /// <summary>
        /// Used for determining if the control is in a Layout state when an
        /// unpinned pane should be displayed.
        /// </summary>
        private int hostControlLayoutCount = 0;

        /// <summary>
        /// Used for delaying the OnDisplayChanged if the host control is in a 
        /// Layout stage.
        /// </summary>
        private System.IAsyncResult delayedOverlayInvalidation;

        /// <summary>
        /// Flag to indicate that a group is about to be unpinned so the selected pane can be tracked.
        /// </summary>
        private DockableGroupPane groupBeingUnpinned;

        /// <summary>
        /// The pane that should be displayed after the unpin operation completes if DisplayUnpinnedPanes is processed while the control is in a Layout state.
        /// </summary>
        private DockableControlPane unpinnedPaneToDisplay;

        /// <summary>
        /// Flag for tracking which group is being pinned in case the unpinning process was delayed and the record was cleared.
        /// </summary>
        private DockableGroupPane groupBeingPinned;

        /// <summary>
        /// The pane to display when the pinning operation is complete
        /// </summary>
        private DockableControlPane pinnedPaneToDisplay;

        /// <summary>
        /// Flag to indicate whether settings should be saved.
        /// </summary>
        private bool saveSettings;

        private UltraDockManagerApplicationSettings settings;

        /// <summary>
        /// Controls how window settings are saved and restored.
        /// </summary>
        private SaveSettingsFormat saveSettingsFormat;

        private bool isRemovingUnreferencedDockAreas = false;

        private bool isTogglingMdiChildState = false;

        private bool isShowingNavigator = false;
        private bool messageFilterActive;

        private NavigatorForm navigatorForm;

        private DockableGroupPane activeGroupBeingClosed;
        private System.Collections.ArrayList iconImagesAndStreamsList;
        private bool isActivatingPane = false;

        // This value identifies a count of paused suspend layout actions.
        // DockManager events should not propogate until this counter returns to 0
        private int isInViewEventsSuspendedCount = 0;

        // Suspend pane selection when focus is given the pane.
        private bool preventPaneSelectionOnFocus;

        private List<MdiChildFormBase> childFormsToShow;

        private System.Windows.Forms.Form hookedMdiParent;

        internal static readonly Size DefaultImageSizeCaption = new Size(16, 16);

        // Temporary flag used while resuming the layout
        // 
        private bool isResuming = false;

		// Keep track of the rendered UIElement for which we 
		// parented the caption component element to.
		//
		private Infragistics.Win.UIElement elementFromPoint = null;

		private bool isUnhookingDuringDispose;

        private bool isUnhooking;

		private bool isCheckingActivePane = false;

        private ControlParentManager parentManager;

        private System.Windows.Forms.Form hookedHostFormParent;

        // Flags to make sure we don't infinitely validate children or layout.
        private int validateChildrenCount;
        private List<DockControlBase> validateChildrenList;

		private bool initializingCollections;
		private bool loadingBaseClassSettings;
		private System.Collections.ArrayList inheritedPaneIds;
		private System.IO.MemoryStream msDockManager;
		private System.IAsyncResult checkDragDropInvoke;

		private int autoHideDelay = AutoHideDelayDefault;
		private System.Drawing.Size imageSizeCaption = DefaultImageSize;
		private System.Drawing.Size imageSizeTab = DefaultImageSize;
		private ScaleImage scaleImages = ScaleImagesDefault;
		private bool showFloatingWindows = ShowFloatingWindowsDefault;
		private bool showPinButton = ShowPinButtonDefault;
		private bool showCloseButton = ShowCloseButtonDefault;
		private bool showToolTips = ShowToolTipsDefault;
		private int splitterBarWidth = SplitterBarWidthDefault;
		private bool hotTracking = HotTrackingDefault;
		private double dragWindowOpacity = DragWindowOpacityDefault;
		private System.Drawing.Color dragWindowColor = DragWindowColorDefault;
		private bool showDisabledButtons = ShowDisabledButtonsDefault;
		private AnimationSpeed animationSpeed = AnimationSpeedDefault;
		private bool animationEnabled = AnimationEnabledDefault;
		private System.Drawing.Color imageTransparentColor = Color.Transparent;
		private bool allowDrop = AllowDropDefault;
		private bool compressUnpinnedTabs = CompressUnpinnedTabsDefault;
		/// <summary>
		/// One unpinned tab area slot is kept per dock side. The serialized per-side info uses the
		/// same four-slot layout.
		/// </summary>
		private UnpinnedTabArea[] tabAreas = new UnpinnedTabArea[ 4 ];
		/// <summary>
		/// The two version counters start one apart, so the panes collection first reads as changed
		/// since it was last checked.
		/// </summary>
		private int panesCollectionVersion = int.MinValue + 1;
		private int lastCheckedPanesCollectionVersion = int.MinValue;
		private string settingsKey = string.Empty;
		/// <summary>
		/// MinValue means BeginInit has not yet been recorded.
		/// </summary>
		private DateTime timeOfPrevBeginInit = DateTime.MinValue;

		#endregion //Constants

		#region Events

		private static readonly object EventAfterDockChange = new object();
		private static readonly object EventAfterPaneButtonClick = new object();
		private static readonly object EventAfterSplitterDrag = new object();
		private static readonly object EventBeforeDockChange = new object();
		private static readonly object EventBeforeDockChangeStart = new object();
		private static readonly object EventBeforePaneButtonClick = new object();
		private static readonly object EventBeforeSplitterDrag = new object();
		private static readonly object EventDoubleClickSplitterBar = new object();
		private static readonly object EventInitializePane = new object();
		private static readonly object EventPaneActivate = new object();
		private static readonly object EventPaneDeactivate = new object();
		private static readonly object EventBeforeToggleDockState = new object();
		private static readonly object EventAfterToggleDockState = new object();
		private static readonly object EventBeforeShowFlyout = new object();
		private static readonly object EventAfterHideFlyout = new object();
		private static readonly object EventBeforeNavigatorDisplayed = new object();
		private static readonly object EventInitializeNavigatorItem = new object();
		private static readonly object EventInitializeNavigatorItemDescription = new object();
		private static readonly object EventAfterNavigatorClosed = new object();
		private static readonly object EventPaneDisplayed = new object();
		private static readonly object EventPaneHidden = new object();

		#endregion //Events

		#region Constructor(s)

		static UltraDockManager()
		{
			System.OperatingSystem os = System.Environment.OSVersion;

			// Layered windows and the XP check are only probed on NT-family systems newer than
			// major version 4; everything else reports neither feature and returns early, leaving
			// both statics false.
			if ( os.Platform != System.PlatformID.Win32NT || os.Version.Major <= 4 )
			{
				areLayeredWindowsSupported = false;
				isXP = false;
				return;
			}

			// XP or later means major 5 with minor 1 or higher, or any major above 5. For example,
			// 5.0 gives false, 5.1 gives true and 6.0 gives true.
			isXP = os.Version.Major > 5 || ( os.Version.Major == 5 && os.Version.Minor >= 1 );

			// If the feature probe throws, layered windows are treated as unsupported rather than
			// letting the static constructor fail, since a throwing static constructor would make
			// the type unusable.
			try
			{
				areLayeredWindowsSupported = OSFeature.Feature.IsPresent( OSFeature.LayeredWindows );
			}
			catch
			{
				areLayeredWindowsSupported = false;
			}
		}

		/// <summary>
		/// Initializes a new instance of an <see cref="UltraDockManager"/> class.
		/// </summary>
		public UltraDockManager() : base()
		{
			// A missing license file is swallowed here, so construction still succeeds and the
			// license field stays null; callers of the license must allow for that.
			try
			{
				this.license = System.ComponentModel.LicenseManager.Validate( typeof( UltraDockManager ), this ) as Infragistics.Shared.UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}
            
			// When the office2007 color table changes, we need to re-initialize the manager
			Infragistics.Win.Office2007ColorTable.ColorSchemeChanged += 
				new EventHandler( this.OnOffice2007ColorSchemeChanged );
		}
        
		/// <summary>
		/// Initializes a new instance of an <see cref="UltraDockManager"/> class with the specified <see cref="IContainer"/>.
		/// </summary>
		/// <remarks> 
		/// <p class="body">This constructor supports the .NET Framework infrastructure and is not intended to be used directly from your code. 
		/// <seealso cref="UltraDockManager.UltraDockManager()">UltraDockManager.UltraDockManager constructor</seealso>.</p>
		/// </remarks>
		public UltraDockManager( System.ComponentModel.IContainer container ) : this()
		{
			this.container = container;
                        
			// A null container is allowed; the manager is then simply not added to any container.
			if ( this.container != null )
			{
				this.container.Add( this );
			}
		}
        
		/// <summary>
		/// Initalizes a new instance of an <see cref="UltraDockManager"/> class from the specified serialization info and context.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		protected UltraDockManager( SerializationInfo info, StreamingContext context )
		{
			#region Initializers
			// The serialization constructor does not chain to the default constructor, so field
			// initializers are repeated here to give the same defaults before entries are applied.
			// Any field default changed above must also be changed here, or deserialized instances
			// will disagree with new ones.
			this.autoHideDelay = AutoHideDelayDefault;
			this.imageSizeCaption = DefaultImageSize;
			this.imageSizeTab = DefaultImageSize;
			this.scaleImages = ScaleImagesDefault;
			this.showFloatingWindows = ShowFloatingWindowsDefault;
			this.showPinButton = ShowPinButtonDefault;
			this.showCloseButton = ShowCloseButtonDefault;
			this.showToolTips = ShowToolTipsDefault;
			this.splitterBarWidth = SplitterBarWidthDefault;
			this.useDefaultContextMenus = UseDefaultContextMenusDefault;
			this.hotTracking = HotTrackingDefault;
			this.dragWindowOpacity = DragWindowOpacityDefault;
			this.dragWindowColor = DragWindowColorDefault;
			this.showDisabledButtons = ShowDisabledButtonsDefault;
			this.animationSpeed = AnimationSpeedDefault;
			this.animationEnabled = AnimationEnabledDefault;
			// Transparent by default
			this.imageTransparentColor = Color.Transparent;
			this.allowDrop = AllowDropDefault;
			this.compressUnpinnedTabs = CompressUnpinnedTabsDefault;
			this.tabAreas = new UnpinnedTabArea[ 4 ];
			this.panesCollectionVersion = int.MinValue + 1;
			this.lastCheckedPanesCollectionVersion = int.MinValue;
			this.settingsKey = string.Empty;
			this.timeOfPrevBeginInit = DateTime.MinValue;
			#endregion Initializers

			// Entries are applied in stream order. Each lookup passes the current value as the
			// fallback, so a name that is absent leaves its default in place.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;
				switch ( entry.Name )
				{
					case "Appearances":
						this.appearances = (AppearancesCollection)Utils.DeserializeProperty( entry, typeof( AppearancesCollection ), this.appearances );
						break;
					case "AutoHideDelay":
						this.autoHideDelay = (int)Utils.DeserializeProperty( entry, typeof( int ), this.autoHideDelay );
						break;
					case "BorderStyleSplitterBars":
						this.borderStyleSplitterBars = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleSplitterBars );
						break;
					case "BorderStyleUnpinnedTabArea":
						this.borderStyleUnpinnedTabArea = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleUnpinnedTabArea );
						break;
					case "ControlPanes":
						this.controlPanes = (DockableControlPanesCollection)Utils.DeserializeProperty( entry, typeof( DockableControlPanesCollection ), this.controlPanes );
						break;
					case "DefaultGroupSettings":
						this.defaultGroupSettings = (GroupSettings)Utils.DeserializeProperty( entry, typeof( GroupSettings ), this.defaultGroupSettings );
						break;
					case "DefaultPaneSettings":
						this.defaultPaneSettings = (PaneSettings)Utils.DeserializeProperty( entry, typeof( PaneSettings ), this.defaultPaneSettings );
						break;
					case "DragWindowStyle":
						this.dragWindowStyle = (DragWindowStyle)Utils.DeserializeProperty( entry, typeof( DragWindowStyle ), this.dragWindowStyle );
						break;
                    case "Cursor":
                        Cursor = (Cursor)Utils.DeserializeProperty(entry, typeof(Cursor), Cursor);
			            break;
					case "DockAreas":
						this.dockAreas = (DockAreasCollection)Utils.DeserializeProperty( entry, typeof( DockAreasCollection ), this.dockAreas );
						break;
					case "ImageSizeCaption":
						this.imageSizeCaption = (System.Drawing.Size)Utils.DeserializeProperty( entry, typeof( System.Drawing.Size ), this.imageSizeCaption );
						break;
					case "ImageSizeTab":
                        this.imageSizeTab = (System.Drawing.Size)Utils.DeserializeProperty(entry, typeof(System.Drawing.Size), this.imageSizeTab);
						break;
					case "ScaleImages":
						this.scaleImages = (ScaleImage)Utils.DeserializeProperty( entry, typeof( ScaleImage ), this.scaleImages );
						break;
					case "ShowCloseButton":
						this.showCloseButton = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showCloseButton );
						break;
					case "ShowFloatingWindows":
						this.showFloatingWindows = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showFloatingWindows );
						break;
					case "ShowMaximizeButton":
						this.showMaximizeButton = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showMaximizeButton );
						break;
					case "ShowMinimizeButton":
						this.showMinimizeButton = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showMinimizeButton );
						break;
					case "ShowPinButton":
						this.showPinButton = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showPinButton );
						break;
					case "ShowToolTips":
						this.showToolTips = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showToolTips );
						break;
					case "SplitterBarAppearance":
						this.splitterBarAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.splitterBarAppearanceHolder );
						break;
					case "UnpinnedTabAreaAppearance":
						this.unpinnedTabAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.unpinnedTabAreaAppearanceHolder );
						break;
					case "SplitterBarWidth":
						this.splitterBarWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.splitterBarWidth );
						break;
					case "UseDefaultContextMenus":
						this.useDefaultContextMenus = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.useDefaultContextMenus );
						break;
					case "ShowUnpinnedTabAreas":
						this.showUnpinnedTabAreas = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.showUnpinnedTabAreas );
						break;
					case "CaptionButtonStyle":
						this.captionButtonStyle = (UIElementButtonStyle)Utils.DeserializeProperty( entry, typeof( UIElementButtonStyle ), this.captionButtonStyle );
						break;
					case "HotTracking":
						this.hotTracking = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.hotTracking );
						break;
					case "DragWindowColor":
						this.dragWindowColor = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.dragWindowColor );
						break;
					case "DragWindowOpacity":
						this.dragWindowOpacity = (double)Utils.DeserializeProperty( entry, typeof( double ), this.dragWindowOpacity );
						break;
					case "CaptionButtonAlignment":
						this.captionButtonAlignment = (CaptionButtonAlignment)Utils.DeserializeProperty( entry, typeof( CaptionButtonAlignment ), this.captionButtonAlignment );
						break;
					case "ShowDisabledButtons":
						this.showDisabledButtons = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showDisabledButtons );
						break;
					case "AnimationEnabled":
						this.animationEnabled = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.animationEnabled );
						break;
					case "AnimationSpeed":
						this.animationSpeed = (AnimationSpeed)Utils.DeserializeProperty( entry, typeof( AnimationSpeed ), this.animationSpeed );
						break;
					case "WindowStyle":
						this.windowStyle = (WindowStyle)Utils.DeserializeProperty( entry, typeof( WindowStyle ), this.windowStyle );
						break;
					case "CaptionStyle":
						this.captionStyle = (CaptionStyle)Utils.DeserializeProperty( entry, typeof( CaptionStyle ), this.captionStyle );
						break;
					case "ImageTransparentColor":
						this.imageTransparentColor = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.imageTransparentColor );
						break;
					case "AllowDrop":
						this.allowDrop = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.allowDrop );
						break;
					case "SupportThemes":
						// This entry is the older boolean form of UseOsThemes: true maps to
						// Default and false maps to False. If both names are present, whichever
						// comes later in the stream wins.
						this.UseOsThemes = (bool)Utils.DeserializeProperty( entry, typeof( bool ), true ) ? DefaultableBoolean.Default : DefaultableBoolean.False;
						break;
					case "UseOsThemes":
						this.UseOsThemes = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.UseOsThemes );
						break;
					case "AlphaBlendEnabled":
						// This entry is the older boolean form of AlphaBlendMode: true maps to
						// Optimized and false maps to Disabled. A later AlphaBlendMode entry
						// overrides it.
						this.AlphaBlendMode = (bool)Utils.DeserializeProperty( entry, typeof( bool ), true ) ? AlphaBlendMode.Optimized : AlphaBlendMode.Disabled;
						break;
					case "FlatMode":
						// This entry is the older boolean form of UseFlatMode: true maps to True
						// and false maps to Default. A later UseFlatMode entry overrides it.
						this.UseFlatMode = (bool)Utils.DeserializeProperty( entry, typeof( bool ), false ) ? DefaultableBoolean.True : DefaultableBoolean.Default;
						break;
					case "UseFlatMode":
						this.UseFlatMode = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.UseFlatMode );
						break;
					case "AlphaBlendMode":
						this.AlphaBlendMode = (AlphaBlendMode)Utils.DeserializeProperty( entry, typeof( AlphaBlendMode ), this.AlphaBlendMode );
						break;
					case "CompressUnpinnedTabs":
						this.compressUnpinnedTabs = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.compressUnpinnedTabs );
						break;
					case "UnpinnedTabStyle":
						this.unpinnedTabStyle = (TabStyle)Utils.DeserializeProperty( entry, typeof( TabStyle ), this.unpinnedTabStyle );
						break;
					case "UnpinnedTabHoverAction":
						this.unpinnedTabHoverAction = (UnpinnedTabHoverAction)Utils.DeserializeProperty( entry, typeof( UnpinnedTabHoverAction ), this.unpinnedTabHoverAction );
						break;
					case "LayoutStyle":
						// Unlike its neighbours, this fallback reads the LayoutStyle property
						// rather than the field.
						this.layoutStyle = (DockAreaLayoutStyle)Utils.DeserializeProperty( entry, typeof( DockAreaLayoutStyle ), this.LayoutStyle );
						break;
					case "ShowMenuButton":
						this.showMenuButton = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.showMenuButton );
						break;
					case "NavigatorSettings":
						this.navigatorSettings = (NavigatorSettings)Utils.DeserializeProperty( entry, typeof( NavigatorSettings ), this.navigatorSettings );
						break;
					case "VerticalCaptionGrabHandleHeight":
						this.verticalCaptionGrabHandleHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.verticalCaptionGrabHandleHeight );
						break;
					case "HorizontalCaptionGrabHandleWidth":
						this.horizontalCaptionGrabHandleWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.horizontalCaptionGrabHandleWidth );
						break;
					case "DragIndicatorStyle":
						this.dragIndicatorStyle = (DragIndicatorStyle)Utils.DeserializeProperty( entry, typeof( DragIndicatorStyle ), this.dragIndicatorStyle );
						break;
					case "HideFloatingPanesWhenDeactivated":
						this.hideFloatingPanesWhenDeactivated = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.hideFloatingPanesWhenDeactivated );
						break;
					default:
						// Per-side unpinned tab info is stored under names that start with this
						// prefix, one entry per side. The side recorded in the info object picks
						// the slot, not the entry name.
						if ( null != entry.Name && entry.Name.StartsWith("UnpinnedTabInfo") )
						{
							UnpinnedTabAreaInfo unpinTabInfo = Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UnpinnedTabAreaInfo), null) as UnpinnedTabAreaInfo;
							if ( null != unpinTabInfo )
							{
								// The array is created lazily with one slot per tab area side,
								// matching the four entries in tabAreas. If no such entry is
								// present it stays null.
								if ( null == this.serializedUnpinnedInfo )
                                    this.serializedUnpinnedInfo = new UnpinnedTabAreaInfo[4];

                                // The side enum value is used directly as the index, so it must
                                // fall in 0 to 3. A duplicate side replaces the earlier entry.
                                int tabAreaSide = (int)unpinTabInfo.TabAreaSide;
                                this.serializedUnpinnedInfo[tabAreaSide] = unpinTabInfo;
							}
						}
						break;
				}
			}
		}
		#endregion // Constructor(s)

		#region Properties

		#region Appearances

		/// <summary>
		/// Returns a collection of <see cref="Infragistics.Win.Appearance"/> objects.
		/// </summary>
		/// <remarks><p class="note"><B>Note</B> It is strongly recommended that you <B>do not</B> set properties on Appearance objects 
		/// in this AppearancesCollection directly because the UltraDockManager uses these appearances to draw certain aspects of its user interface.
		/// Instead use the appropriate Appearance property on the DockablePane and set your property on the appropriate Appearance in the Appearances collection of the DockablePane.</p></remarks>
		[
		LocalizedDescription("LD_UltraDockManager_P_Appearances"),
        LocalizedCategory("LC_Appearance"),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content )
		]
		public AppearancesCollection Appearances
		{
			get
			{
				// The collection is created lazily on first read and hooked to the sub-object
				// change handler, so this getter never returns null.
				if ( null == this.appearances )
				{					
					this.appearances = new AppearancesCollection( this );
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.appearances;
			}

			set
			{
				// Assigning the same instance does nothing. Otherwise the handler is moved from
				// the old collection to the new one before the change notification, so a replaced
				// collection no longer reports changes here.
				if ( this.appearances != value )
				{
					if ( null != this.appearances )
						this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.appearances = value;
					// Null may be assigned; the next read of the getter then creates a new empty
					// collection.
					if ( null != this.appearances )
						this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					this.NotifyPropChange( PropertyIds.Appearances );
				}
			}
		}
		#endregion Appearances
		#endregion //Properties
	}
	#endregion UltraDockManager Class
}
