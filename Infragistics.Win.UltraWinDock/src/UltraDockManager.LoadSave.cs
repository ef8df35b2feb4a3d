#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win.UltraWinDock.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock.Design;
using ValueList = Infragistics.Win.ValueList;
using Debug = System.Diagnostics.Debug;

#endregion Using directives

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Implements a container for DockableWindows with non-rectangular borders and complete ability to arrange windows.
	/// </summary>
	/// <remarks>This works by associated the UltraDockManager with a form, placing DockableWindows as controls onto that form, 
	/// and as the user drags the DockableWindows that are currently docked, they can dock those windows on any of the four sides of 
	/// the form that is associated with the manager. These windows can also be made “floating” and moved onto the screen independent 
	/// of the form that is associated with the manager.</remarks>
	public partial class UltraDockManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider, System.Configuration.IPersistComponentSettings
	{
		#region Properties

		#region Public

		#region HorizontalCaptionGrabHandleWidthResolved

		/// <summary>
		/// Returns the resolved width of the grab handle displayed in horizontal captions.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int HorizontalCaptionGrabHandleWidthResolved
		{
			get
			{
				object resolvedVal;

				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.HorizontalCaptionGrabHandleWidth, out resolvedVal ) )
					resolvedVal = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.HorizontalCaptionGrabHandleWidth, this.horizontalCaptionGrabHandleWidth, UnsetGrabHandleExtent, 3 );

				return (int)resolvedVal;
			}
		}

		#endregion HorizontalCaptionGrabHandleWidthResolved

		#region DragIndicatorStyle

        /// <summary>
		///  Determines the style of the drag and drop indicators.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>DragIndicatorStyle</b> is used to specify the style of the drag and drop indicators. 
		/// When set to <b>Default</b>, the style is resolved from the WindowStyle and the operating system.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraDockManager_P_DragIndicatorStyle")]
		[DefaultValue( DragIndicatorStyle.Default )]
		public DragIndicatorStyle DragIndicatorStyle
		{
			get { return this.dragIndicatorStyle; }

			set
			{
				if ( this.dragIndicatorStyle == value )
					return;

				if ( !Enum.IsDefined(typeof(DragIndicatorStyle), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( DragIndicatorStyle ) );

				this.dragIndicatorStyle = value;

				this.NotifyPropChange( PropertyIds.DragIndicatorStyle );
			}
		}

		#endregion DragIndicatorStyle

		#region DragIndicatorStyleResolved

		/// <summary>
		/// Returns Resolved DragIndicatorStyle based upon the actual DragIndicatorStyle property in conjunction with the WindowStyle
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DragIndicatorStyle DragIndicatorStyleResolved
		{
			get
			{
				object resolvedVal;

				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.DragIndicatorStyle, out resolvedVal ) )
				{
					WindowStyle windowStyle = this.WindowStyleResolved;
					DragIndicatorStyle defDragIndicatorStyle;
					if ( WindowStyle.VisualStudio2008 == windowStyle )
					{
						if ( IsVistaOS )
						{
							defDragIndicatorStyle = DragIndicatorStyle.VisualStudio2008Vista;
						}
						else
						{
							defDragIndicatorStyle = DragIndicatorStyle.VisualStudio2008XP;
						}
					}
					else
					{
						defDragIndicatorStyle = DragIndicatorStyle.VisualStudio2005;
					}

					resolvedVal = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.DragIndicatorStyle, this.dragIndicatorStyle, DragIndicatorStyle.Default, defDragIndicatorStyle );
				}
				return (DragIndicatorStyle)resolvedVal;
			}
		}
		#endregion DragIndicatorStyleResolved

		#region HideFloatingPanesWhenDeactivated

		/// <summary>
		/// Determines whether the manager's floating-panes are hidden when the application becomes inactive.
		/// </summary>
		/// <remarks>
		/// <p class="note"><B>Note:</B> This setting has no effect when at design time.</p>
		/// <p class="body">When <b>HideFloatingPanesWhenDeactivated</b> is set to <b>true</b> and the application becomes inactive 
		/// (like when another application is activated), the floating-panes owned by the manager are hidden; similarly, when the 
		/// application is activated, the floating-panes are made visible again.  When it is <b>false</b> (the default), the 
		/// floating-panes stay visible even if the application is inactive.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraDockManager_P_HideFloatingPanesWhenDeactivated")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool HideFloatingPanesWhenDeactivated
		{
			get { return this.hideFloatingPanesWhenDeactivated; }

			set
			{
				if (this.hideFloatingPanesWhenDeactivated == value)
					return;

				this.hideFloatingPanesWhenDeactivated = value;

				if (this.hideFloatingPanesWhenDeactivated)
					this.SyncFloatingPaneVisibilityWithFormActive();
				else
					this.ResetFloatingWindowVisibility(true);

				// notify of the property change
				this.NotifyPropChange(PropertyIds.HideFloatingPanesWhenDeactivated);
			}
		}

		#endregion HideFloatingPanesWhenDeactivated

		#endregion Public

		#region Private

		internal static bool AreLayeredWindowsSupported
		{
			get { return UltraDockManager.areLayeredWindowsSupported; }
		}

        internal bool IsDesignMode { get { return this.DesignMode; } }

        internal DragManager DragManager
        {
            get
            {
                if (this.dragManager == null)
                    this.dragManager = new DragManager();

                return this.dragManager;
            }
        }

		internal bool HideFloatingWindowsAtDesignTime
		{
			get { return this.hideFloatingWindows; }

			set
			{
				if (!this.IsDesignMode)
					return;

				if (this.hideFloatingWindows == value)
					return;

				this.hideFloatingWindows = value;
				this.ResetFloatingWindowVisibility(!value);
			}
		}

		internal bool HideDockableWindowsNotInView
		{
			get
			{
				if (this.DesignMode)
					return false;

				return true;
			}
		}

		internal bool IsDropDownOpen
		{
			get
			{
				System.Windows.Forms.Control container = DropDownManager.GetCurrentDropDownControl(null);
				if (container == null)
					return false;

				System.Windows.Forms.Control relationship = this.HostControl;

				while (relationship != null)
				{
					if (container == relationship)
						break;

					relationship = Utilities.GetParent(relationship);
				}

				return (container != relationship);
			}
		}

		internal bool IsLoadingFromStream
		{
			get { return this.isLoadingFromStream; }
		}

		internal bool IsSerializing
		{
			get { return this.isSerializing; }
			set { this.isSerializing = value; }
		}

		internal bool IsTogglingMdiChildState
		{
			get { return this.isTogglingMdiChildState; }
		}

		internal Infragistics.Win.MicrosoftColorTable MSColors
		{
			get
			{
				switch (this.WindowStyleResolved)
				{
					case UltraWinDock.WindowStyle.Office2003: return Infragistics.Win.Office2003ColorTable.Colors;
					case UltraWinDock.WindowStyle.VisualStudio2005: return Infragistics.Win.VisualStudio2005ColorTable.Colors;
					case UltraWinDock.WindowStyle.VisualStudio2008: return Infragistics.Win.VisualStudio2008ColorTable.Colors;
					default: return Infragistics.Win.Office2003ColorTable.Colors;
				}
			}
		}

		internal Infragistics.Win.MicrosoftColorTable MSColorsCaption
		{
			get
			{
				switch (this.CaptionStyleResolved)
				{
					case UltraWinDock.CaptionStyle.Office2003: return Infragistics.Win.Office2003ColorTable.Colors;
					case UltraWinDock.CaptionStyle.VisualStudio2005: return Infragistics.Win.VisualStudio2005ColorTable.Colors;
					case UltraWinDock.CaptionStyle.VisualStudio2008: return Infragistics.Win.VisualStudio2008ColorTable.Colors;
					default: return Infragistics.Win.Office2003ColorTable.Colors;
				}
			}
		}

		internal bool ShowDockingIndicators
		{
			get
			{
				return
					UltraWinDock.DragWindowStyle.OutlineWithIndicators == this.DragWindowStyleResolved ||
					UltraWinDock.DragWindowStyle.LayeredWindowWithIndicators == this.DragWindowStyleResolved;
			}
		}

		internal bool ThemesActive
		{
			get
			{
				return
					this.UseOsThemesResolved &&
					XPThemes.ThemesSupported &&
					XPThemes.IsThemeActive &&
					XPThemes.AppControlsThemeThemed;
			}
		}

		internal static bool IsVistaOS
		{
			get
			{
				return System.Environment.OSVersion.Version.Major >= 6;
			}
		}

		#endregion Private

		#region PreventPaneSelectionOnFocus

        internal bool PreventPaneSelectionOnFocus
        {
            get { return this.preventPaneSelectionOnFocus; }
            set { this.preventPaneSelectionOnFocus = value; }
        }

		#endregion PreventPaneSelectionOnFocus

		#region SubObjectPropChangeHandler

		/// <summary>
		/// The delegate used when subscribing to property changes in subobjects.
		/// </summary>
		/// <seealso cref="SubObjectPropChangeEventArgs"/>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion SubObjectPropChangeHandler

		#endregion Properties

		/// <summary>
		/// Returns true if the control is visible in the UI.
		/// </summary>
		private bool IsHostControlVisible
		{
			get
			{
				if (!this.HostControl.Visible)
					return false;

				if (!this.HostControl.IsHandleCreated)
					return false;

				try
				{
					for (IntPtr handle = HostControl.Handle; handle != IntPtr.Zero; handle = NativeWindowMethods.GetParentApi(handle))
					{
						if (!Utilities.IsWindowVisible(handle))
							return false;
					}

					return true;
				}
				catch (SecurityException)
				{
				}

				try
				{
					UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);

					if (Infragistics.Win.Utilities.CanAssert)
						permission.Assert();

					return this.HostControl.TopLevelControl != null;
				}
				catch
				{
				}

				return true;
			}
		}

		/// <summary>
		/// Returns true if it can detect that this control is within a nested host designer referenced by a <see cref="DockableWindow"/>.
		/// </summary>
		private bool IsWithinClosingNestedHostDesigner
		{
			get
			{
				if (this.IsDesignMode)
					return false;

				if (this.HostControl == null)
					return false;

				try
				{
					UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);

					if (Infragistics.Win.Utilities.CanAssert)
						permission.Assert();

					for (Control control = this.HostControl; control != null; control = control.Parent)
					{
						if (control.Site != null && control.Site.DesignMode)
						{
							IDesignerHost designerHost = control.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;

							// if the designer was closed, we won't find it in the designer collection
							IDesignerEventService dsvc = control.Site.GetService(typeof(IDesignerEventService)) as IDesignerEventService;
							DesignerCollection designers = dsvc == null ? null : dsvc.Designers;

							bool found = false;

							if (designers != null)
							{
								foreach (IDesignerHost host in designers)
								{
									if (host == designerHost)
									{
										found = true;
										break;
									}
								}
							}

							return !found;
						}
					}
				}
				catch (SecurityException) 
				{
					// don't want to break down if we have trouble with security stuff.
				}

				return false;
			}
		}

		private UltraDockManagerApplicationSettings Settings
		{
			get
			{
				if (this.settings == null)
					this.settings = new UltraDockManagerApplicationSettings(this, this.settingsKey);

				return this.settings;
			}
		}

		#region LoadFrom* Functions

		/// <summary>
		/// Deserializes using binary serialization.
		/// </summary>
		/// <param name="stream">The stream to read from.</param>
		public void LoadFromBinary(System.IO.Stream stream)
		{
			this.Load(stream, false);
		}

		/// <summary>
		/// Deserializes using binary serialization.
		/// </summary>
		/// <param name="filename">The filename that holds the serialized data.</param>
		public void LoadFromBinary(string filename)
		{
			using (System.IO.FileStream input = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				this.Load(input, false);
			}
		}

		/// <summary>
		/// Deserializes using XML serialization.
		/// </summary>
		/// <param name="stream">The stream to read from.</param>
		public void LoadFromXML(System.IO.Stream stream)
		{
			this.Load(stream, true);
		}

		/// <summary>
		/// Deserializes using XML serialization.
		/// </summary>
		/// <param name="filename">The filename that holds the serialized data.</param>
		public void LoadFromXML(string filename)
		{
			using (System.IO.FileStream input = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				this.Load(input, true);
			}
		}

		#endregion LoadFrom* Functions

        #region TraceLoadSave
        [System.Diagnostics.Conditional("TRACE_LOADSAVE")]
        private static void TraceLoadSave(string message)
        {
        }
        #endregion //TraceLoadSave

        #region OutputPaneTree
        
        [System.Diagnostics.Conditional("DEBUG")]
        private void OutputPaneTree()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DockAreaPane pane in this.DockAreas)
            {
                OutputPaneTree(pane, sb, 1);
                sb.Append(Environment.NewLine);
            }
        }

        private static void OutputPaneTree(DockablePaneBase pane, StringBuilder sb, int indent)
        {
            sb.Append(new string('\t', indent));
            sb.Append(pane.ToString());
            sb.Append(Environment.NewLine);

            DockableGroupPane group = pane as DockableGroupPane;
            if (group != null)
            {
                foreach (DockablePaneBase childPane in group.Panes)
                {
                    OutputPaneTree(childPane, sb, indent + 1);
                }
            }
        } 
        #endregion //OutputPaneTree

		private void Load(System.IO.Stream stream, bool xml)
		{
            if ( null != this.AutoHideControl && null != this.AutoHideControl.FlyoutPane )
                this.AutoHideControl.HideFlyoutPane( false );

			// make sure we check dragul versions on all panes
			// this way any saved sizes are restored relative to any resizing that occurred since the save
			this.IncrementPanesCollectionVersion();

			System.Runtime.Serialization.IFormatter formatter = this.GetFormatter( xml );
			formatter.Binder = new Serialization.Binder();
			UltraDockManager loadFrom = formatter.Deserialize( stream ) as UltraDockManager;

			this.isLoadingFromStream = true;

            // When the window showing the dockable window is not shown disabling redraw will save a lot of CPU time.
            bool disabledRedraw = false;
			if ((!this.IsDesignMode) && null != this.HostControl && this.HostControl.IsHandleCreated)
			{
				disabledRedraw = NativeWindowMethods.SetRedraw(this.HostControl, false, false);
			}
			
			int suspendCount = this.layoutSuspendCount;
			this.layoutSuspendCount = 0;

			try
			{
				this.SuspendIsInViewEvents();

				this.InitializeFrom(loadFrom);

				StyleUtils.DirtyCachedPropertyVals(this);

				if (this.HostControl != null)
				{
					this.InvalidateAutoHideControl(true, false);
					this.InvalidateUnpinnedTabAreas(true, false);
					this.InvalidatePaneControls(true, false, true);

                    if (this.serializedUnpinnedInfo != null)
                    {
                        foreach (UnpinnedTabAreaInfo unpinnedInfo in this.serializedUnpinnedInfo)
                        {
                            if (unpinnedInfo == null)
                            {
                                continue;
                            }

                            UnpinnedTabArea tabArea = this.GetTabArea(unpinnedInfo.TabAreaSide);

                            if (tabArea != null)
                            {
                                tabArea.TabGroups.SortGroupsAndItems(unpinnedInfo);
                            }
                        }

                        this.serializedUnpinnedInfo = null;
                    }
				}

                // Verify TabInfoCollections after serialization.
                // 
                foreach ( DockAreaPane pane in this.DockAreas )
                    pane.VerifyTabInfoCollection( );

                // if there are no panes that are docked or floating, we
                // need to convert a floating pane to a docked one
                this.VerifyFillPane(true);

                this.CheckDragDropAllowed();

                this.InvalidateUnpinnedTabAreas(true, true);

                this.ControlPanes.SortSerializedControlPanes( );
                
                // Verify the child elements of the docking areas
                foreach ( WindowDockingArea dockingArea in this.WindowDockingAreas )
                {
                    UIElement browserElement = dockingArea.ControlElement;
                    if ( null != browserElement )
                        browserElement.VerifyChildElements( );
                }
			}
			finally
			{
				this.isLoadingFromStream = false;
				this.NotifyDesignEnvironmentOfChange();

                // Only ControlPanes need to be notified of a resize. Floating window container panes only size
                // according to the container's size.
                foreach (DockAreaPane pane in this.DockAreas)
                    if (pane.IsVisible && pane.Container != null)
                        pane.Container.SynchronizePaneDisplaySize();

				this.layoutSuspendCount = suspendCount;

				// Since when we are loading from a stream we suspend IsInView events, we need to resume with forced notify
				this.ResumeIsInViewEvents(true);
			}

            // bring host's form to the front if it is active
            // 
            if ( ! this.IsDesignMode && this.isHostFormActive && null != this.hookedHostControlForm )
            {
                if ( this.hookedHostControlForm.IsMdiChild )
                {
                    if ( null != this.hookedHostFormParent && this.hookedHostFormParent.ActiveMdiChild == this.hookedHostControlForm && this.hookedHostControlForm.CanSelect )
                        this.hookedHostFormParent.BringToFront( );
                }
                else if ( this.hookedHostControlForm.CanSelect )
                    this.hookedHostControlForm.BringToFront( );
            }

			if (disabledRedraw)
			{
				NativeWindowMethods.SetRedraw(this.HostControl, true, true);
			}

			this.OnLayoutLoaded();
		}

		private System.Runtime.Serialization.IFormatter GetFormatter(bool xml)
		{
			if (xml)
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				return formatter;
			}
			else
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				return formatter;
			}
		}

		#region InitializeFrom

		/// <summary>
		/// Initializes this object from another one.
		/// </summary>
		/// <param name="source">The object to initialize from.</param>
		protected virtual void InitializeFrom(UltraDockManager source)
		{
			// We really don't want the layout to resume before the component is initialized and all of the properties are set
			this.UninitializeComponent();
			this.initializing = true;

			if (this.appearances != null)
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if (source.appearances != null)
				source.appearances.SubObjectPropChanged -= source.SubObjectPropChangeHandler;

			this.appearances = source.appearances;
			
			if (this.appearances != null)
			{
				appearances.Initialize(this);
				
				this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if (this.controlPanes != null)
				this.controlPanes.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if (source.controlPanes != null)
				source.controlPanes.SubObjectPropChanged -= source.SubObjectPropChangeHandler;

			this.controlPanes = source.controlPanes;

			if (this.controlPanes != null)
				this.controlPanes.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.ShouldSerializeDefaultPaneSettings() || source.ShouldSerializeDefaultPaneSettings())
				this.DefaultPaneSettings.InitializeFrom(source.defaultPaneSettings);

			if (this.ShouldSerializeDefaultGroupSettings() || source.ShouldSerializeDefaultGroupSettings())
				this.DefaultGroupSettings.InitializeFrom(source.defaultGroupSettings);

			if (this.dockAreas != null)
				this.dockAreas.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if (source.dockAreas != null)
				source.dockAreas.SubObjectPropChanged -= source.SubObjectPropChangeHandler;

			this.dockAreas = source.dockAreas;

			if (this.dockAreas != null)
				this.dockAreas.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.ShouldSerializeNavigatorSettings() || source.ShouldSerializeNavigatorSettings())
				this.NavigatorSettings.InitializeFrom(source.navigatorSettings);

			if (this.splitterBarAppearanceHolder != null)
				this.splitterBarAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if (source.splitterBarAppearanceHolder != null)
				source.splitterBarAppearanceHolder.SubObjectPropChanged -= source.SubObjectPropChangeHandler;

			this.splitterBarAppearanceHolder = source.splitterBarAppearanceHolder;

			if (this.splitterBarAppearanceHolder != null)
				this.splitterBarAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.unpinnedTabAreaAppearanceHolder != null)
				this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if (source.unpinnedTabAreaAppearanceHolder != null)
				source.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged -= source.SubObjectPropChangeHandler;

			this.unpinnedTabAreaAppearanceHolder = source.unpinnedTabAreaAppearanceHolder;

			if (this.unpinnedTabAreaAppearanceHolder != null)
				this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.autoHideDelay = source.autoHideDelay;
			this.borderStyleSplitterBars = source.borderStyleSplitterBars;
			this.borderStyleUnpinnedTabArea = source.borderStyleUnpinnedTabArea;
			this.dragWindowStyle = source.dragWindowStyle;
			this.imageSizeCaption = source.imageSizeCaption;
			this.imageSizeTab = source.imageSizeTab;
			this.scaleImages = source.scaleImages;
			this.showPinButton = source.showPinButton;
			this.showCloseButton = source.showCloseButton;
			this.showMaximizeButton = source.showMaximizeButton;
			this.showMinimizeButton = source.showMinimizeButton;
			this.showFloatingWindows = source.showFloatingWindows;
            this.showToolTips = source.showToolTips;
			this.showUnpinnedTabAreas = source.showUnpinnedTabAreas;
			this.splitterBarWidth = source.splitterBarWidth;
			this.useDefaultContextMenus = source.useDefaultContextMenus;
			this.captionButtonStyle = source.captionButtonStyle;
			this.hotTracking = source.hotTracking;
			this.dragWindowColor = source.dragWindowColor;
			this.dragWindowOpacity = source.dragWindowOpacity;
			this.captionButtonAlignment = source.captionButtonAlignment;
			this.showDisabledButtons = source.showDisabledButtons;
			this.animationEnabled = source.animationEnabled;
			this.animationSpeed = source.animationSpeed;
			this.windowStyle = source.windowStyle;
			this.captionStyle = source.captionStyle;
			this.imageTransparentColor = source.imageTransparentColor;
            this.allowDrop = source.allowDrop;
			// Suspend this until everything is set so the layout doesn't resume before we are ready
			bool isInitializing = this.initializing;
			this.initializing = true;

			this.UseOsThemes = source.UseOsThemes;
			this.AlphaBlendMode = source.AlphaBlendMode;
			this.UseFlatMode = source.UseFlatMode;
            this.Cursor = source.Cursor;

			this.compressUnpinnedTabs = source.compressUnpinnedTabs;
			this.unpinnedTabStyle = source.unpinnedTabStyle;
			this.unpinnedTabHoverAction = source.unpinnedTabHoverAction;
			this.layoutStyle = source.layoutStyle;
			this.serializedUnpinnedInfo = source.serializedUnpinnedInfo;

			this.showMenuButton = source.showMenuButton;

			this.verticalCaptionGrabHandleHeight = source.verticalCaptionGrabHandleHeight;

			this.horizontalCaptionGrabHandleWidth = source.horizontalCaptionGrabHandleWidth;
			this.initializing = isInitializing;
			this.InitializeComponent();
		}
		#endregion //InitializeFrom

		#region Save* methods

		/// <summary>
		/// Saves the UltraDockManager.
		/// </summary>
		/// <param name="stream">The stream to write the serialized data to.</param>
		public void SaveAsBinary(System.IO.Stream stream)
		{
			this.Save(stream, false);
		}

		/// <summary>
		/// Saves the UltraDockManager.
		/// </summary>
		/// <param name="filename">The filename to write the serialized data to.</param>
		public void SaveAsBinary(string filename)
		{
			using (System.IO.FileStream output = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
			{
				this.Save(output, false);
			}
		}

		private void Save(System.IO.Stream stream, bool xml)
		{
			if (null == stream)
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_44"));

			System.Runtime.Serialization.IFormatter formatter = this.GetFormatter(xml);

			formatter.Serialize(stream, this);
		}

		/// <summary>
		/// Saves the UltraDockManager.
		/// </summary>
		/// <param name="stream">The stream to write the serialized data to.</param>
		public void SaveAsXML(System.IO.Stream stream)
		{
			this.Save(stream, true);
		}

		/// <summary>
		/// Saves the UltraDockManager.
		/// </summary>
		/// <param name="filename">The filename to write the serialized data to.</param>
		public void SaveAsXML(string filename)
		{
			using (System.IO.FileStream output = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
			{
				this.Save(output, true);
			}
		}

		#endregion Save* methods

		#region PaneFrom* Methods

		/// <summary>
		/// Gets the controlpane based on a given control, may be null.
		/// </summary>
		/// <param name="control"><see cref="System.Windows.Forms.Control"/> to resolve back to a <see cref="DockablePaneBase"/>.</param>
		/// <returns><see cref="DockablePaneBase"/> that owns the given control.</returns>
		public DockableControlPane PaneFromControl(System.Windows.Forms.Control control)
		{
			foreach (DockableControlPane keyedPane in this.ControlPanes)
				if (keyedPane.Control == control)
					return keyedPane;

			return null;
		}

		/// <summary>
		/// Resolves a DockablePaneBase based on a reference key.
		/// </summary>
		/// <param name="key"><see cref="DockableControlPane"/> or or <see cref="DockAreaPane"/> Key.</param> 
		/// <returns>Matching or null for not found.</returns>
		public DockablePaneBase PaneFromKey(string key)
		{
			return this.FindPaneWithCriteria(key, new DoesPaneMeetCriteria(this.DoesPaneKeyMatch));
		}

        /// <summary>
        /// Returns the pane at the position passed in if there is one at that position.
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="ignoreFloatingWindows">True to exclude floating windows</param>
        /// <returns>The control pane at the position passed in or null if there isn't one at that position</returns>
        public DockablePaneBase PaneFromPosition(int x, int y, bool ignoreFloatingWindows)
        {
            return this.PaneFromPosition(new Point(x, y), ignoreFloatingWindows);
        }

        /// <summary>
        /// Returns the pane at the position passed in if there is one at that position.
        /// </summary>
        /// <param name="pt">Position</param>
        /// <param name="ignoreFloatingWindows">True to exclude floating windows</param>
        /// <returns>The control pane at the position passed in or null if there isn't one at that position</returns>
        public DockablePaneBase PaneFromPosition(Point pt, bool ignoreFloatingWindows)
        {
            return this.PaneFromPosition(pt, ignoreFloatingWindows, false, false);
        }

        #region PaneFromPosition

        internal DockablePaneBase PaneFromPosition(Point pt, bool ignoreFloatingWindows, bool ignoreControlPane, bool ignoreAutoHideControl)
        {
            return this.PaneFromPosition(pt, ignoreFloatingWindows, ignoreControlPane, ignoreAutoHideControl, null);
        }

		internal DockablePaneBase PaneFromPosition(Point pt, bool ignoreFloatingWindows, bool ignoreControlPane, bool ignoreAutoHideControl, WindowDockingArea dockingAreaToIgnore)
		{
            if (!ignoreFloatingWindows)
            {
                // floating windows always pinned and expanded
                foreach (FloatingWindowContainer floater in this.FloatingWindows)
                {
                    WindowDockingArea dockingArea = floater.DockingArea;

					if ( dockingArea == dockingAreaToIgnore )
						continue;

                    // get the area of the dockingarea
                    Rectangle rect = dockingArea.RectangleToScreen(dockingArea.ClientRectangle);

                    if (floater.Visible && rect.Contains(pt))
                        return this.PaneFromPosition(pt, dockingArea, ignoreControlPane);
                }
            }

            if ( !ignoreAutoHideControl )
            {
                if ( null != this.AutoHideControl && this.AutoHideControl.Visible )
                {
                    DockableControlPane flyoutPane = this.AutoHideControl.FlyoutPane;

                    if ( null != flyoutPane )
                    {
                        Rectangle rect = flyoutPane.Container.RectangleToScreen( flyoutPane.Container.DisplayRectangle );

                        if ( rect.Contains( pt ) )
                            return flyoutPane;
                    }
                }
            }

            foreach (WindowDockingArea dockingArea in this.WindowDockingAreas)
			{
				DockAreaPane dockAreaPane = dockingArea.DockAreaPane;
				if ( dockingArea.Visible && dockAreaPane.DockedState != DockedState.Unknown )
				{
					if ( dockingArea == dockingAreaToIgnore )
						continue;

					// get the area of the dockingarea
					Rectangle rect = dockingArea.RectangleToScreen( dockingArea.ClientRectangle );

					if ( rect.Contains( pt ) )
						return this.PaneFromPosition( pt, dockingArea, ignoreControlPane );
				}
			}		

			return null;
		}

		private DockablePaneBase PaneFromPosition(Point pt, Control container, bool ignoreChildControls)
		{
			if ( null == container || container.IsDisposed || container.Disposing )
				return null;

			// transform to our internal coordinates
			Point ptClient = container.PointToClient(pt);

			// if we may query the child window first
			if (!ignoreChildControls)
			{
				// figure out the child control at that point
				Control child = container.GetChildAtPoint( ptClient, GetChildAtPointSkip.Invisible );

				// if the user has clicked on the DWP owner control, return itself
				if ( child is DockableWindow )
					return ( (DockableWindow) child ).ControlPane;
			}

			if ( container is WindowDockingArea )
			{
				// if the ultracontroloverlay contains the point (always will) check it's underlying shifting control contents
				ControlUIElementBase uiElement = ((IUltraControlElement)container).MainUIElement;
				if ( uiElement != null )
				{
					UIElement foundElem = uiElement.ElementFromPoint( ptClient, false );

					if ( null != foundElem )
						return foundElem.GetContext( typeof( DockablePaneBase ), true ) as DockablePaneBase;
				}
			}

			return null;
		}
		#endregion //PaneFromPosition

		#endregion PaneFrom* Methods

		#region LayoutSuspension

		/// <summary>
		/// Suspends any operations that would otherwise end up in an internal relayout.
		/// </summary>
		/// <returns>True if suspending, false if already suspended.</returns>
		public bool SuspendLayout()
		{
			// We should not be able to suspend the layout when we are in the middle of resuming it.
			if (this.isResuming)
				return false;

			bool alreadySuspending = this.IsLayoutSuspended;

			this.layoutSuspendCount++;
			return alreadySuspending;
		}

		internal bool IsResumingLayout
		{
			get { return this.isResuming; }
		}

		#endregion LayoutSuspension
	}
}
