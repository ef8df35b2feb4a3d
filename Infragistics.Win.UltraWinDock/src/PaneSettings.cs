using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Specifies display settings on the <see cref="ControlPane">ControlPane</see> object.
    /// </summary>
    /// 
    /// <remarks>
    /// <para class="body">
    /// There are several levels within the UltraDockManager where you can set pane properties.
    /// The following table lists these levels in order of precedence:
    /// </para>
    /// 
    /// <br/>
    /// 
    /// <table style="WIDTH:115%">
    ///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
    ///     <td>Location to set Pane options</td>
    ///     <td>Level</td>
    ///     <td>Description</td>
    ///		</tr>
    ///		<tr>
    ///     <td>ControlPane.Settings</td>
    ///     <td>Highest</td>
    ///     <td>A PaneSettings object associated with an individual pane.
    ///     Takes precedence in the case of a conflict.
    ///     </td>
    ///		</tr>
    ///		<tr>
    ///     <td>DockAreaPane.Settings</td>
    ///     <td>Lower</td>
    ///     <td>A PaneSettings object associated with a group. Applies the settings to all of the panes in the group.</td>
    ///		</tr>
    ///   <tr>
    ///     <td>UltraDockManager.ControlPaneDefaultPaneSettings</td>
    ///     <td>Control</td>
    ///     <td>A PaneSettings object associated with the control. Applies the settings to all of the panes on the UltraDockManager by default.</td>
    ///   </tr>
    /// </table>
    /// 
    /// <para class="body">
    /// When an object uses a value from a higher level, it stores
    /// its own reference to the object at that level. Therefore, any changes at that level will 
    /// be automatically updated at the lower level. When you change the value at a lower level, 
    /// the High Level object abandons its link to the higher level object and uses its own 
    /// value instead. 
    /// </para>
    /// </remarks>
    /// 
    /// <seealso cref="ControlPane.Settings"/>
    /// <seealso cref="DockAreaPane.Settings"/>
    /// <seealso cref="UltraDockManager.ControlPaneDefaultPaneSettings"/>
    /// 
    [Serializable]    
    [ TypeConverter(typeof(ExpandableObjectConverter)) ]
    public class PaneSettings : SubObjectBase, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback
    {
        internal const int PaddingDefault = -1;
        private const int PaddingMinimum = -1;
        internal const int TabWidthDefault = -1;
        private const int TabWidthMinimum = -1;

        #region Member Variables

        private UltraDockManager manager;
        private AppearanceHolder appearanceHolder;
        private AppearanceHolder activeCaptionAppearanceHolder;
        private AppearanceHolder activePaneAppearanceHolder;
        private AppearanceHolder activeTabAppearanceHolder;
        private DefaultableBoolean allowPin;
        private DefaultableBoolean allowDragging;
        private DefaultableBoolean allowDockLeft;
        private DefaultableBoolean allowDockTop;
        private DefaultableBoolean allowDockRight;
        private DefaultableBoolean allowDockBottom;
        private DefaultableBoolean allowClose;
        private DefaultableBoolean allowFloating;
        private DefaultableBoolean allowMaximize;
        private DefaultableBoolean allowMinimize;
        private DefaultableBoolean allowResize;
        private UIElementBorderStyle borderStylePane;
        private UIElementBorderStyle borderStyleCaption;
        private AppearanceHolder captionAppearanceHolder;
        private AppearanceHolder hotTrackingCaptionAppearanceHolder;
        private AppearanceHolder hotTrackingTabAppearanceHolder;
        private DefaultableBoolean showCaption;
        private AppearanceHolder paneAppearanceHolder;
        private AppearanceHolder tabAppearanceHolder;
        private AppearanceHolder activeSlidingGroupAppearanceHolder;
        private AppearanceHolder hotTrackingSlidingGroupAppearanceHolder;
        private AppearanceHolder slidingGroupAppearanceHolder;
        private PaneDoubleClickAction doubleClickAction;
        private DefaultableBoolean canDisplayAsMdiChild;
        private AppearanceHolder selectedTabAppearanceHolder;
        private AppearanceHolder selectedSlidingGroupAppearanceHolder;
        private DefaultableBoolean allowDockAsTab;
        private CaptionGrabHandleStyle grabHandleStyle;
        private AppearanceHolder horizontalCaptionGrabHandleAppearanceHolder;
        private AppearanceHolder verticalCaptionGrabHandleAppearanceHolder;
        private int paddingLeft = PaddingDefault;
        private int paddingRight = PaddingDefault;
        private int paddingTop = PaddingDefault;
        private int paddingBottom = PaddingDefault;
        private int tabWidth = TabWidthDefault;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the PaneSettings class.
        /// </summary>
        public PaneSettings( ) : base()
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected PaneSettings( SerializationInfo info, StreamingContext context )
        {
            // The serialized entries are read by name in whatever order they arrive. Unknown names
            // fall through the switch and are ignored, so data written with extra entries still
            // loads.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while( enumerator.MoveNext( ) )
            {
                SerializationEntry curEntry = enumerator.Current;

                // These case names must match the names passed to Utils.SerializeProperty in
                // GetObjectData, including the "AllowDocking..." spelling used for the left, right
                // and top dock flags. A rename on either side would silently drop that value on
                // load.
                switch ( curEntry.Name )
                {
                    case "Appearance":
                        // The current field value is passed as the fallback for
                        // Utils.DeserializeProperty. The holders deserialized here are not yet
                        // hooked to the change handler; that happens in
                        // IDeserializationCallback.OnDeserialization.
                        this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, 
							typeof( AppearanceHolder ),
                            this.appearanceHolder );
                        break;

                    case "ActiveCaptionAppearance":
                        this.activeCaptionAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.activeCaptionAppearanceHolder );
                        break;

                    case "ActivePaneAppearance":
                        this.activePaneAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.activePaneAppearanceHolder );
                        break;

                    case "ActiveTabAppearance":
                        this.activeTabAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.activeTabAppearanceHolder );
                        break;

                    case "CaptionAppearance":
                        this.captionAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.captionAppearanceHolder );
                        break;

                    case "HotTrackingCaptionAppearance":
                        this.hotTrackingCaptionAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.hotTrackingCaptionAppearanceHolder );
                        break;

                    case "HotTrackingTabAppearance":
                        this.hotTrackingTabAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.hotTrackingTabAppearanceHolder );
                        break;

                    case "PaneAppearance":
                        this.paneAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.paneAppearanceHolder );
                        break;

                    case "TabAppearance":
                        this.tabAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.tabAppearanceHolder );
                        break;
                    case "HorizontalCaptionGrabHandleAppearance":
                        this.horizontalCaptionGrabHandleAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.horizontalCaptionGrabHandleAppearanceHolder );
                        break;
                    case "VerticalCaptionGrabHandleAppearance":
                        this.verticalCaptionGrabHandleAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.verticalCaptionGrabHandleAppearanceHolder );
                        break;

                    case "Tag":
                        // The tag is handed to the base class, which owns its storage and
                        // serialization format.
                        base.DeserializeTag( curEntry );
                        break;

                    case "AllowClose":
                        this.allowClose = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowClose );
                        break;
                    case "AllowDockBottom":
                        this.allowDockBottom = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowDockBottom );
                        break;
                    // The stored name is "AllowDockingLeft", which differs from the property name
                    // AllowDockLeft. It must stay in step with GetObjectData.
                    case "AllowDockingLeft":
                        this.allowDockLeft = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowDockLeft );
                        break;
                    case "AllowDockingRight":
                        this.allowDockRight = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowDockRight );
                        break;
                    case "AllowDockingTop":
                        this.allowDockTop = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowDockTop );
                        break;
                    case "AllowMinimize":
                        this.allowMinimize = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowMinimize );
                        break;
                    case "AllowMaximize":
                        this.allowMaximize = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowMaximize );
                        break;
                    case "AllowPin":
                        this.allowPin = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowPin );
                        break;
                    case "AllowDragging":
                        this.allowDragging = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowDragging );
                        break;
                    case "AllowFloating":
                        this.allowFloating = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowFloating );
                        break;
                    case "AllowResize":
                        this.allowResize = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowResize );
                        break;
                    case "ShowCaption":
                        this.showCaption = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.showCaption );
                        break;
                    case "BorderStyleCaption":
                        this.borderStyleCaption = (UIElementBorderStyle)Utils.DeserializeProperty( curEntry, typeof( UIElementBorderStyle ), this.borderStyleCaption );
                        break;
                    case "BorderStylePane":
                        this.borderStylePane = (UIElementBorderStyle)Utils.DeserializeProperty( curEntry, typeof( UIElementBorderStyle ), this.borderStylePane );
                        break;
                    // Padding values are restored without the minimum check the setter applies.
                    case "PaddingBottom":
                        this.paddingBottom = (int)Utils.DeserializeProperty( curEntry, typeof( int ), this.paddingBottom );
                        break;
                    case "PaddingLeft":
                        this.paddingLeft = (int)Utils.DeserializeProperty( curEntry, typeof( int ), this.paddingLeft );
                        break;
                    case "PaddingRight":
                        this.paddingRight = (int)Utils.DeserializeProperty( curEntry, typeof( int ), this.paddingRight );
                        break;
                    case "PaddingTop":
                        this.paddingTop = (int)Utils.DeserializeProperty( curEntry, typeof( int ), this.paddingTop );
                        break;
                    case "TabWidth":
                        this.tabWidth = (int)Utils.DeserializeProperty( curEntry, typeof( int ), this.tabWidth );
                        break;

                    case "ActiveSlidingGroupAppearance":
                        this.activeSlidingGroupAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.activeSlidingGroupAppearanceHolder );
                        break;

                    case "HotTrackingSlidingGroupAppearance":
                        this.hotTrackingSlidingGroupAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.hotTrackingSlidingGroupAppearanceHolder );
                        break;
                    
                    case "SlidingGroupAppearance":
                        this.slidingGroupAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.slidingGroupAppearanceHolder );
                        break;
                    
                    case "DoubleClickAction":
                        this.doubleClickAction = (PaneDoubleClickAction)Utils.DeserializeProperty( curEntry, typeof( PaneDoubleClickAction ), this.doubleClickAction );
                        break;

                    case "CanDisplayAsMdiChild":
                        this.canDisplayAsMdiChild = ( DefaultableBoolean )Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.canDisplayAsMdiChild );
                        break;

                    case "SelectedSlidingGroupAppearance":
                        this.selectedSlidingGroupAppearanceHolder = ( AppearanceHolder )Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.selectedSlidingGroupAppearanceHolder );
                        break;

                    case "SelectedTabAppearance":
                        this.selectedTabAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( curEntry, typeof( AppearanceHolder ), this.selectedTabAppearanceHolder );
                        break;

                    case "AllowDockAsTab":
                        this.allowDockAsTab = (DefaultableBoolean)Utils.DeserializeProperty( curEntry, typeof( DefaultableBoolean ), this.allowDockAsTab );
                        break;
                    case "GrabHandleStyle":
                        this.grabHandleStyle = (CaptionGrabHandleStyle)Utils.DeserializeProperty( curEntry, typeof( CaptionGrabHandleStyle ), this.grabHandleStyle );
                        break;
                }
            }
        }

        #endregion //Constructor

        #region ISerializable.GetObjectData

        /// <summary>
        /// The LinkDemand requires callers that link to this method to hold the serialization
        /// formatter permission.
        /// </summary>
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
            #region Save off the subobjects

			// Only non-default members are written, so a default object serializes to the tag
			// alone. The deserialization constructor relies on missing entries leaving fields at
			// their initial defaults.
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeActiveCaptionAppearance() )
                Utils.SerializeProperty( info, "ActiveCaptionAppearance", this.activeCaptionAppearanceHolder );
            
			if ( this.ShouldSerializeActivePaneAppearance() )
                Utils.SerializeProperty( info, "ActivePaneAppearance", this.activePaneAppearanceHolder );
            
			if ( this.ShouldSerializeActiveTabAppearance() )
                Utils.SerializeProperty( info, "ActiveTabAppearance", this.activeTabAppearanceHolder );
            
			if ( this.ShouldSerializeCaptionAppearance() )
                Utils.SerializeProperty( info, "CaptionAppearance", this.captionAppearanceHolder );
            
			if ( this.ShouldSerializeHotTrackingCaptionAppearance() )
                Utils.SerializeProperty( info, "HotTrackingCaptionAppearance", this.hotTrackingCaptionAppearanceHolder );
            
			if ( this.ShouldSerializeHotTrackingTabAppearance() )
                Utils.SerializeProperty( info, "HotTrackingTabAppearance", this.hotTrackingTabAppearanceHolder );
            
			if ( this.ShouldSerializePaneAppearance() )
                Utils.SerializeProperty( info, "PaneAppearance", this.paneAppearanceHolder );
            
			if ( this.ShouldSerializeTabAppearance() )
                Utils.SerializeProperty( info, "TabAppearance", this.tabAppearanceHolder );

			if ( this.ShouldSerializeHorizontalCaptionGrabHandleAppearance() )
				Utils.SerializeProperty( info, "HorizontalCaptionGrabHandleAppearance", this.horizontalCaptionGrabHandleAppearanceHolder );
            
			if ( this.ShouldSerializeVerticalCaptionGrabHandleAppearance() )
				Utils.SerializeProperty( info, "VerticalCaptionGrabHandleAppearance", this.verticalCaptionGrabHandleAppearanceHolder );

            #endregion Save off the subobjects

            #region Miscellaneous serialization

            // The tag is written unconditionally here. The base class decides whether anything is
            // actually stored.
            base.SerializeTag( info );

            // save off some properties
            //
            if ( this.AllowClose != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowClose", this.AllowClose );

            // save off some properties
            //
            if ( this.AllowDockBottom != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowDockBottom", this.AllowDockBottom );

            // save off some properties
            //
            if ( this.AllowDockLeft != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowDockingLeft", this.AllowDockLeft );

            // save off some properties
            //
            if ( this.AllowDockRight != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowDockingRight", this.AllowDockRight );

            // save off some properties
            //
            if ( this.AllowDockTop != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowDockingTop", this.AllowDockTop );

            // save off some properties
            //
            if ( this.AllowMinimize != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowMinimize", this.AllowMinimize );

            // save off some properties
            //
            if ( this.AllowMaximize != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowMaximize", this.AllowMaximize );

            // save off some properties
            //
            if ( this.AllowPin != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowPin", this.AllowPin );

            // save off some properties
            //
            if ( this.AllowDragging != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowDragging", this.AllowDragging );

            // save off some properties
            //
            if ( this.AllowFloating != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowFloating", this.AllowFloating );

            // save off some properties
            //
            if ( this.AllowResize != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "AllowResize", this.AllowResize );

            // save off some properties
            //
            if ( this.ShowCaption != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "ShowCaption", this.ShowCaption );

            // save off some properties
            //
            if ( this.BorderStyleCaption != UIElementBorderStyle.Default )
                Utils.SerializeProperty( info, "BorderStyleCaption", this.BorderStyleCaption );

            // save off some properties
            //
            if ( this.BorderStylePane != UIElementBorderStyle.Default )
                Utils.SerializeProperty( info, "BorderStylePane", this.BorderStylePane );

            // save off some properties
            //
            if ( this.PaddingBottom != PaddingDefault )
                Utils.SerializeProperty( info, "PaddingBottom", this.PaddingBottom );

            // save off some properties
            //
            if ( this.PaddingLeft != PaddingDefault )
                Utils.SerializeProperty( info, "PaddingLeft", this.PaddingLeft );

            // save off some properties
            //
            if ( this.PaddingRight != PaddingDefault )
                Utils.SerializeProperty( info, "PaddingRight", this.PaddingRight );

            // save off some properties
            //
            if ( this.PaddingTop != PaddingDefault )
                Utils.SerializeProperty( info, "PaddingTop", this.PaddingTop );

            // save off some properties
            //
            if ( this.TabWidth != TabWidthDefault )
                Utils.SerializeProperty( info, "TabWidth", this.TabWidth );

            if ( this.ShouldSerializeActiveSlidingGroupAppearance( ) )
                Utils.SerializeProperty( info, "ActiveSlidingGroupAppearance", this.activeSlidingGroupAppearanceHolder );

            if ( this.ShouldSerializeHotTrackingSlidingGroupAppearance( ) )
                Utils.SerializeProperty( info, "HotTrackingSlidingGroupAppearance", this.hotTrackingSlidingGroupAppearanceHolder );
            
            if ( this.ShouldSerializeSlidingGroupAppearance( ) )
                Utils.SerializeProperty( info, "SlidingGroupAppearance", this.slidingGroupAppearanceHolder );

            // save off some properties
            //
            if ( this.DoubleClickAction != PaneDoubleClickAction.Default )
                Utils.SerializeProperty( info, "DoubleClickAction", this.DoubleClickAction );

            // This writes the field rather than the property. The two hold the same value, since
            // the getter returns the field directly.
            if ( this.CanDisplayAsMdiChild != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "CanDisplayAsMdiChild", this.canDisplayAsMdiChild );

            if ( this.ShouldSerializeSelectedSlidingGroupAppearance( ) )
                Utils.SerializeProperty( info, "SelectedSlidingGroupAppearance", this.selectedSlidingGroupAppearanceHolder );

            if ( this.ShouldSerializeSelectedTabAppearance() )
            {
                Utils.SerializeProperty(info, "SelectedTabAppearance", this.selectedTabAppearanceHolder);
            }

            if (this.AllowDockAsTab != DefaultableBoolean.Default)
            {
                Utils.SerializeProperty(info, "AllowDockAsTab", this.AllowDockAsTab);
            }

            if (this.GrabHandleStyle != CaptionGrabHandleStyle.Default)
            {
                Utils.SerializeProperty(info, "GrabHandleStyle", this.GrabHandleStyle);
            }

            #endregion //Miscellaneous serialization

            // Let derived classes save off their own data.
            //
            this.GetObjectData(info, context);
        }

        #endregion ISerializable.GetObjectData

        #region Clone

        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        public object Clone()
        {
            // Clone always creates a plain PaneSettings, so a derived type's extra state is not
            // carried over by this method.
            PaneSettings clone = new PaneSettings();

            // InitializeFrom resets the new object before copying. The clone starts with no
            // manager, so its appearance holders get the Appearances collection only once
            // InitControl has attached one.
            clone.InitializeFrom( this );

            return clone;
        }

        #endregion

        #region Appearance

        /// <summary>
        /// Returns or sets the appearance object used to display the pane. 
        /// </summary>
        /// 
        /// <remarks>
        /// <p class="body">
        /// This property determines the appearance of the pane object. Setting properties of this object 
        /// determine how the pane is displayed.
        /// </p> 
        /// <p class="body">
        /// This level takes precedence over the DockAreaPane.Settings's and the UltraDockManager.ControlPaneDefaultPaneSettings.Appearance property settings.
        /// </p>
        /// <seealso cref="ControlPane.Settings"/>
        /// </remarks>
        /// 
        [LocalizedDescription("LD_PaneSettings_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase Appearance
        {
            get 
            {
                // The holder is created lazily on first read. Reading this property is therefore
                // enough to make HasAppearance-style checks depend on the holder's own state
                // rather than on null.
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    // Hooking the handler here routes changes inside the appearance to
                    // OnSubObjectPropChanged, which re-raises them under PropertyIds.Appearance.
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The collection is refreshed on every access, so a holder created before
                // InitControl picks up the manager's shared Appearances once a manager is set.
                if (this.manager != null)
                    this.appearanceHolder.Collection = this.manager.Appearances;

                return this.appearanceHolder.Appearance;
            }

            set
            {
                // The three-way test skips a redundant assignment and notification only when a
                // holder already exists, already has an appearance, and that appearance is the
                // same value.
                if ( this.appearanceHolder == null ||
                    !this.appearanceHolder.HasAppearance ||
                    value != this.appearanceHolder.Appearance )
                {
                    if (this.appearanceHolder == null)
                    {
                        this.appearanceHolder = new AppearanceHolder();
                        this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if (this.manager != null)
                        this.appearanceHolder.Collection = this.manager.Appearances;

                    this.appearanceHolder.Appearance = value;
                    // This raises the notification once per effective change, after the holder has
                    // been updated.
                    this.NotifyPropChange( PropertyIds.Appearance );
                }
            }
        }

        /// <summary>
        /// Returns true if an appearance instance is being used. 
        /// </summary>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasAppearance
        {
            get
            {
                // This is false both when no holder was ever created and when the holder exists
                // but carries no appearance. The getter alone therefore does not make it true.
                return ( this.appearanceHolder != null &&
                    this.appearanceHolder.HasAppearance );
            }
        }

        /// <summary>
        /// Indicates whether the instance should be persisted
        /// </summary>
        /// <returns>true if the instance is different then its default state; otherwise false</returns>
        protected bool ShouldSerializeAppearance()
        {
            // The check requires an existing appearance and a holder that reports non-default
            // state. An empty or untouched appearance is not persisted.
            return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Removes the appearance object and releases its memory. 
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetAppearance()
        {
            // Nothing happens and no notification is raised when there is no appearance, so
            // repeated resets are cheap and silent.
            if ( this.HasAppearance )
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange( PropertyIds.Appearance );
            }
        }

        #endregion Appearance

        #region ActiveCaptionAppearance

        /// <summary>
        /// Returns or sets the appearance object used to display the caption 
        /// bar when the pane it belongs to is the active pane. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property determines the appearance of the caption bar of the active pane object. 
        /// Setting properties of the Appearance object determine the look of the caption of the active pane.
        /// </p>
        /// <seealso cref="ControlPane.Settings"/>
        /// </remarks>
        /// 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        [LocalizedDescription("LD_PaneSettings_P_ActiveCaptionAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ActiveCaptionAppearance
        {
            get 
            {
                // This follows the same lazy-create, hook and attach-collection pattern as
                // Appearance. Each appearance property below repeats it with its own holder field
                // and PropertyIds value.
                if ( this.activeCaptionAppearanceHolder == null )
                {
                    this.activeCaptionAppearanceHolder = new AppearanceHolder();
                    this.activeCaptionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if ( this.manager != null )
                    this.activeCaptionAppearanceHolder.Collection = this.manager.Appearances;

                return this.activeCaptionAppearanceHolder.Appearance;
            }

            set
            {
                // The assignment is skipped only when the same appearance is already held. A null
                // value still reaches the holder when it currently has none.
                if ( this.activeCaptionAppearanceHolder == null ||
                    !this.activeCaptionAppearanceHolder.HasAppearance ||
                    value != this.activeCaptionAppearanceHolder.Appearance )
                {
                    if ( this.activeCaptionAppearanceHolder == null )
                    {
                        this.activeCaptionAppearanceHolder = new AppearanceHolder();
                        this.activeCaptionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if ( this.manager != null )
                        this.activeCaptionAppearanceHolder.Collection = this.manager.Appearances;

                    this.activeCaptionAppearanceHolder.Appearance = value;
                    this.NotifyPropChange( PropertyIds.ActiveCaptionAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if an appearance instance is being used. 
        /// </summary>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasActiveCaptionAppearance
        {
            get
            {
                return ( this.activeCaptionAppearanceHolder != null &&
                    this.activeCaptionAppearanceHolder.HasAppearance );
            }
        }

        /// <summary>
        /// Indicates whether the instance should be persisted
        /// </summary>
        /// <returns>true if the instance is different then its default state; otherwise false</returns>
        protected bool ShouldSerializeActiveCaptionAppearance()
        {
            return this.HasActiveCaptionAppearance && this.activeCaptionAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Removes the appearance object and releases its memory. 
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetActiveCaptionAppearance()
        {
            if ( this.HasActiveCaptionAppearance )
            {
                this.activeCaptionAppearanceHolder.Reset();
                this.NotifyPropChange( PropertyIds.ActiveCaptionAppearance );
            }
        }

        #endregion ActiveCaptionAppearance

		#region ActivePaneAppearance

		/// <summary>
		/// Returns or sets the appearance object used to display the pane contained in the control pane that 
		/// was last activated.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the active pane contained in the control pane.
		/// Setting properties of this object determine the look of the pane that was last activated.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
        [LocalizedDescription("LD_PaneSettings_P_ActivePaneAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ActivePaneAppearance
		{
			get 
			{
				if ( this.activePaneAppearanceHolder == null )
				{
					this.activePaneAppearanceHolder = new AppearanceHolder();
					this.activePaneAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.activePaneAppearanceHolder.Collection = this.manager.Appearances;

				return this.activePaneAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.activePaneAppearanceHolder == null ||
					!this.activePaneAppearanceHolder.HasAppearance ||
					value != this.activePaneAppearanceHolder.Appearance )
				{
					if ( this.activePaneAppearanceHolder == null )
					{
						this.activePaneAppearanceHolder = new AppearanceHolder();
						this.activePaneAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.activePaneAppearanceHolder.Collection = this.manager.Appearances;

					this.activePaneAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ActivePaneAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used.
		/// </summary>
		 [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasActivePaneAppearance
		{
			get
			{
				return ( this.activePaneAppearanceHolder != null &&
					this.activePaneAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted.
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeActivePaneAppearance()
		{
			return this.HasActivePaneAppearance && this.activePaneAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetActivePaneAppearance()
		{
			if ( this.HasActivePaneAppearance )
			{
				this.activePaneAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.ActivePaneAppearance );
			}
		}

		#endregion ActivePaneAppearance

		#region ActiveTabAppearance

		/// <summary>
		/// Returns or sets the appearance object used to display the tab object when the pane
		/// that it was is active.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the tab object associated with the pane that is active.
		/// Setting properties of this object determine the look of the pane's tab when it is active.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PaneSettings_P_ActiveTabAppearance")]
		public AppearanceBase ActiveTabAppearance
		{
			get 
			{
				if ( this.activeTabAppearanceHolder == null )
				{
					this.activeTabAppearanceHolder = new AppearanceHolder();
					this.activeTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.activeTabAppearanceHolder.Collection = this.manager.Appearances;

				return this.activeTabAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.activeTabAppearanceHolder == null ||
					!this.activeTabAppearanceHolder.HasAppearance ||
					value != this.activeTabAppearanceHolder.Appearance )
				{
					if ( this.activeTabAppearanceHolder == null )
					{
						this.activeTabAppearanceHolder = new AppearanceHolder();
						this.activeTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.activeTabAppearanceHolder.Collection = this.manager.Appearances;

					this.activeTabAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ActiveTabAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used.
		/// </summary>
		 [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasActiveTabAppearance
		{
			get
			{
				return ( this.activeTabAppearanceHolder != null &&
					this.activeTabAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeActiveTabAppearance()
		{
            return this.HasActiveTabAppearance && this.activeTabAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetActiveTabAppearance()
		{
			if ( this.HasActiveTabAppearance )
			{
				this.activeTabAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.ActiveTabAppearance );
			}
		}

		#endregion ActiveTabAppearance

		#region CaptionAppearance

		/// <summary>
		/// Returns or sets the look of the caption bar for the pane object.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the caption bar of the pane object. 
		/// Setting properties of this determine the look of the caption of the pane.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
  		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PaneSettings_P_CaptionAppearance")]
		public AppearanceBase CaptionAppearance
		{
			get 
			{
				if ( this.captionAppearanceHolder == null )
				{
					this.captionAppearanceHolder = new AppearanceHolder();
					this.captionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.captionAppearanceHolder.Collection = this.manager.Appearances;

				return this.captionAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.captionAppearanceHolder == null ||
					!this.captionAppearanceHolder.HasAppearance ||
					value != this.captionAppearanceHolder.Appearance )
				{
					if ( this.captionAppearanceHolder == null )
					{
						this.captionAppearanceHolder = new AppearanceHolder();
						this.captionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.captionAppearanceHolder.Collection = this.manager.Appearances;

					this.captionAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.CaptionAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used.
		/// </summary>
		 [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasCaptionAppearance
		{
			get
			{
				return ( this.captionAppearanceHolder != null &&
					this.captionAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeCaptionAppearance()
		{
			return this.HasCaptionAppearance && this.captionAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCaptionAppearance()
		{
			if ( this.HasCaptionAppearance )
			{
				this.captionAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.CaptionAppearance );
			}
		}

		#endregion CaptionAppearance

        #region HorizontalCaptionGrabHandleAppearance

        /// <summary>
        /// Returns or sets the horizontal grabhandle part of the appearance object which is used to display the pane object.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property determines the horizontal grabhandle appearance of the pane object. 
        /// Setting properties of this determine the look of the grabhandle of the pane.
        /// </p>
        /// <seealso cref="ControlPane.Settings"/>
        /// </remarks>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [LocalizedCategory( "LC_Appearance" )]
        [LocalizedDescription( "LD_PaneSettings_P_HorizontalCaptionGrabHandleAppearance" )]
        public AppearanceBase HorizontalCaptionGrabHandleAppearance
        {
            get
            {
                if ( this.horizontalCaptionGrabHandleAppearanceHolder == null )
                {
                    this.horizontalCaptionGrabHandleAppearanceHolder = new AppearanceHolder();
                    this.horizontalCaptionGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if ( this.manager != null ) this.horizontalCaptionGrabHandleAppearanceHolder.Collection = this.manager.Appearances;

                return this.horizontalCaptionGrabHandleAppearanceHolder.Appearance;
            }

            set
            {
                if ( this.horizontalCaptionGrabHandleAppearanceHolder == null ||
                    !this.horizontalCaptionGrabHandleAppearanceHolder.HasAppearance ||
                    value != this.horizontalCaptionGrabHandleAppearanceHolder.Appearance )
                {
                    if ( this.horizontalCaptionGrabHandleAppearanceHolder == null )
                    {
                        this.horizontalCaptionGrabHandleAppearanceHolder = new AppearanceHolder();
                        this.horizontalCaptionGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if ( this.manager != null ) this.horizontalCaptionGrabHandleAppearanceHolder.Collection = this.manager.Appearances;

                    this.horizontalCaptionGrabHandleAppearanceHolder.Appearance = value;
                    this.NotifyPropChange( PropertyIds.HorizontalCaptionGrabHandleAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if an appearance instance is being used.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasHorizontalCaptionGrabHandleAppearance
        {
            get
            {
                return ( this.horizontalCaptionGrabHandleAppearanceHolder != null &&
                    this.horizontalCaptionGrabHandleAppearanceHolder.HasAppearance );
            }
        }

        /// <summary>
		/// Indicates whether the instance should be persisted
        /// </summary>
        /// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeHorizontalCaptionGrabHandleAppearance()
        {
            return this.HasHorizontalCaptionGrabHandleAppearance && this.horizontalCaptionGrabHandleAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Removes the appearance object and releases its memory.
        /// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetHorizontalCaptionGrabHandleAppearance()
        {
            if ( this.HasHorizontalCaptionGrabHandleAppearance )
            {
                this.horizontalCaptionGrabHandleAppearanceHolder.Reset();
                this.NotifyPropChange( PropertyIds.HorizontalCaptionGrabHandleAppearance );
            }
        }

        #endregion HorizontalCaptionGrabHandleAppearance

		#region HotTrackingCaptionAppearance

		/// <summary>
		/// Returns or sets the look of the caption bar when the mouse is 
		/// over the pane object in the pane object.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the caption object of the pane object when it is 
		/// being hot tracked. Setting properties of this object determine the look of the the 
		/// pane when the user hovers over it.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
        [LocalizedDescription("LD_PaneSettings_P_HotTrackingCaptionAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackingCaptionAppearance
		{
			get 
			{
				if ( this.hotTrackingCaptionAppearanceHolder == null )
				{
					this.hotTrackingCaptionAppearanceHolder = new AppearanceHolder();
					this.hotTrackingCaptionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.hotTrackingCaptionAppearanceHolder.Collection = this.manager.Appearances;
	
				return this.hotTrackingCaptionAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.hotTrackingCaptionAppearanceHolder == null ||
					!this.hotTrackingCaptionAppearanceHolder.HasAppearance ||
					value != this.hotTrackingCaptionAppearanceHolder.Appearance )
				{
					if ( this.hotTrackingCaptionAppearanceHolder == null )
					{
						this.hotTrackingCaptionAppearanceHolder = new AppearanceHolder();
						this.hotTrackingCaptionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.hotTrackingCaptionAppearanceHolder.Collection = this.manager.Appearances;

					this.hotTrackingCaptionAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.HotTrackingCaptionAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used.
		/// </summary>
		 [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasHotTrackingCaptionAppearance
		{
			get
			{
				return ( this.hotTrackingCaptionAppearanceHolder != null &&
					this.hotTrackingCaptionAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeHotTrackingCaptionAppearance()
		{
			return this.HasHotTrackingCaptionAppearance && this.hotTrackingCaptionAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackingCaptionAppearance()
		{
			if ( this.HasHotTrackingCaptionAppearance )
			{
				this.hotTrackingCaptionAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackingCaptionAppearance );
			}
		}

		#endregion HotTrackingCaptionAppearance

		#region HotTrackingTabAppearance

		/// <summary>
		/// Returns or sets the look of the tab when the mouse is 
		/// over it.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the tab object when it being hot tracked.
		/// Setting properties of this object determine the look of the pane's tab when the user hovers over it.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_PaneSettings_P_HotTrackingTabAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackingTabAppearance
		{
			get 
			{
				if ( this.hotTrackingTabAppearanceHolder == null )
				{
					this.hotTrackingTabAppearanceHolder = new AppearanceHolder();
					this.hotTrackingTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.hotTrackingTabAppearanceHolder.Collection = this.manager.Appearances;
	
				return this.hotTrackingTabAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.hotTrackingTabAppearanceHolder == null ||
					!this.hotTrackingTabAppearanceHolder.HasAppearance ||
					value != this.hotTrackingTabAppearanceHolder.Appearance )
				{
					if ( this.hotTrackingTabAppearanceHolder == null )
					{
						this.hotTrackingTabAppearanceHolder = new AppearanceHolder();
						this.hotTrackingTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.hotTrackingTabAppearanceHolder.Collection = this.manager.Appearances;

					this.hotTrackingTabAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.HotTrackingTabAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used.
		/// </summary>
		 [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasHotTrackingTabAppearance
		{
			get
			{
				return ( this.hotTrackingTabAppearanceHolder != null &&
					this.hotTrackingTabAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeHotTrackingTabAppearance()
		{
			return this.HasHotTrackingTabAppearance && this.hotTrackingTabAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackingTabAppearance()
		{
			if ( this.HasHotTrackingTabAppearance )
			{
				this.hotTrackingTabAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackingTabAppearance );
			}
		}

		#endregion HotTrackingTabAppearance

		#region PaneAppearance

		/// <summary>
		/// Returns or sets the appearance that determines the look of the pane object.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the pane object. 
		/// Setting properties of this determine the look of the pane.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PaneSettings_P_PaneAppearance")]
		public AppearanceBase PaneAppearance
		{
			get 
			{
				if ( this.paneAppearanceHolder == null )
				{
					this.paneAppearanceHolder = new AppearanceHolder();
					this.paneAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.paneAppearanceHolder.Collection = this.manager.Appearances;

				return this.paneAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.paneAppearanceHolder == null ||
					!this.paneAppearanceHolder.HasAppearance ||
					value != this.paneAppearanceHolder.Appearance )
				{
					if ( this.paneAppearanceHolder == null )
					{
						this.paneAppearanceHolder = new AppearanceHolder();
						this.paneAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.paneAppearanceHolder.Collection = this.manager.Appearances;

					this.paneAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.PaneAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used.
		/// </summary>
		 [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasPaneAppearance
		{
			get
			{
				return ( this.paneAppearanceHolder != null &&
					this.paneAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializePaneAppearance()
		{
			return this.HasPaneAppearance && this.paneAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPaneAppearance()
		{
			if ( this.HasPaneAppearance )
			{
				this.paneAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.PaneAppearance );
			}
		}

		#endregion PaneAppearance

		#region TabAppearance

		/// <summary>
		/// Returns or sets the appearance used to display the tab of the pane.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the Tab object. 
		/// Setting properties of this determine the look of the tab object.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PaneSettings_P_TabAppearance")]
		public AppearanceBase TabAppearance
		{
			get 
			{
				if ( this.tabAppearanceHolder == null )
				{
					this.tabAppearanceHolder = new AppearanceHolder();
					this.tabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.tabAppearanceHolder.Collection = this.manager.Appearances;

				return this.tabAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.tabAppearanceHolder == null ||
					!this.tabAppearanceHolder.HasAppearance ||
					value != this.tabAppearanceHolder.Appearance )
				{
					if ( this.tabAppearanceHolder == null )
					{
						this.tabAppearanceHolder = new AppearanceHolder();
						this.tabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.tabAppearanceHolder.Collection = this.manager.Appearances;

					this.tabAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.TabAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used.
		/// </summary>
		 [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasTabAppearance
		{
			get
			{
				return ( this.tabAppearanceHolder != null &&
					this.tabAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeTabAppearance()
		{
			return this.HasTabAppearance && this.tabAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTabAppearance()
		{
			if ( this.HasTabAppearance )
			{
				this.tabAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.TabAppearance );
			}
		}

		#endregion TabAppearance

		#region ActiveSlidingGroupAppearance

		/// <summary>
		/// Returns or sets the appearance object used to display the sliding group when the pane that it belongs to is the active pane or if it contains an active pane. 
		/// </summary>
		/// 
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the sliding group object which contains the pane when it is active. Setting properties of the Appearance 
		/// object determine the display of the active pane. 
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_PaneSettings_P_ActiveSlidingGroupAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ActiveSlidingGroupAppearance
		{
			get 
			{
				if ( this.activeSlidingGroupAppearanceHolder == null )
				{
					this.activeSlidingGroupAppearanceHolder = new AppearanceHolder();
					this.activeSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.activeSlidingGroupAppearanceHolder.Collection = this.manager.Appearances;

				return this.activeSlidingGroupAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.activeSlidingGroupAppearanceHolder == null ||
					!this.activeSlidingGroupAppearanceHolder.HasAppearance ||
					value != this.activeSlidingGroupAppearanceHolder.Appearance )
				{
					if ( this.activeSlidingGroupAppearanceHolder == null )
					{
						this.activeSlidingGroupAppearanceHolder = new AppearanceHolder();
						this.activeSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.activeSlidingGroupAppearanceHolder.Collection = this.manager.Appearances;

					this.activeSlidingGroupAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ActiveSlidingGroupAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used. 
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasActiveSlidingGroupAppearance
		{
			get
			{
				return ( this.activeSlidingGroupAppearanceHolder != null &&
					this.activeSlidingGroupAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeActiveSlidingGroupAppearance()
		{
			return this.HasActiveSlidingGroupAppearance && this.activeSlidingGroupAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory. 
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetActiveSlidingGroupAppearance()
		{
			if ( this.HasActiveSlidingGroupAppearance )
			{
				this.activeSlidingGroupAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.ActiveSlidingGroupAppearance );
			}
		}

		#endregion ActiveSlidingGroupAppearance

		#region HotTrackingSlidingGroupAppearance

		/// <summary>
		/// Returns or sets the look of the sliding group when the mouse is over the sliding group that contains the pane. 
		/// </summary>
		/// 
		/// <remarks>
		/// <p class="body">
		/// This property determines the appearance of the sliding group object which contains the pane when it being hot tracked. 
		/// Setting properties of this object determine the look of the pane when the user hovers over its sliding group.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_PaneSettings_P_HotTrackingSlidingGroupAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HotTrackingSlidingGroupAppearance
		{
			get 
			{
				if ( this.hotTrackingSlidingGroupAppearanceHolder == null )
				{
					this.hotTrackingSlidingGroupAppearanceHolder = new AppearanceHolder();
					this.hotTrackingSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.hotTrackingSlidingGroupAppearanceHolder.Collection = this.manager.Appearances;

				return this.hotTrackingSlidingGroupAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.hotTrackingSlidingGroupAppearanceHolder == null ||
					!this.hotTrackingSlidingGroupAppearanceHolder.HasAppearance ||
					value != this.hotTrackingSlidingGroupAppearanceHolder.Appearance )
				{
					if ( this.hotTrackingSlidingGroupAppearanceHolder == null )
					{
						this.hotTrackingSlidingGroupAppearanceHolder = new AppearanceHolder();
						this.hotTrackingSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.hotTrackingSlidingGroupAppearanceHolder.Collection = this.manager.Appearances;

					this.hotTrackingSlidingGroupAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.HotTrackingSlidingGroupAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used. 
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasHotTrackingSlidingGroupAppearance
		{
			get
			{
				return ( this.hotTrackingSlidingGroupAppearanceHolder != null &&
					this.hotTrackingSlidingGroupAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeHotTrackingSlidingGroupAppearance()
		{
			return this.HasHotTrackingSlidingGroupAppearance && this.hotTrackingSlidingGroupAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory. 
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackingSlidingGroupAppearance()
		{
			if ( this.HasHotTrackingSlidingGroupAppearance )
			{
				this.hotTrackingSlidingGroupAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HotTrackingSlidingGroupAppearance );
			}
		}

		#endregion HotTrackingSlidingGroupAppearance

		#region SlidingGroupAppearance

		/// <summary>
		/// Returns or sets the appearance that determines the look of the sliding group that the pane is in. 
		/// </summary>
		/// 
		/// <remarks>
		/// <p class="body">
		/// This property determines the look of the appearance object which contains the pane. Setting properties 
		/// of this object determine the look of the sliding group. 
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_PaneSettings_P_SlidingGroupAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase SlidingGroupAppearance
		{
			get 
			{
				if ( this.slidingGroupAppearanceHolder == null )
				{
					this.slidingGroupAppearanceHolder = new AppearanceHolder();
					this.slidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if ( this.manager != null ) this.slidingGroupAppearanceHolder.Collection = this.manager.Appearances;

				return this.slidingGroupAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.slidingGroupAppearanceHolder == null ||
					!this.slidingGroupAppearanceHolder.HasAppearance ||
					value != this.slidingGroupAppearanceHolder.Appearance )
				{
					if ( this.slidingGroupAppearanceHolder == null )
					{
						this.slidingGroupAppearanceHolder = new AppearanceHolder();
						this.slidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( this.manager != null ) this.slidingGroupAppearanceHolder.Collection = this.manager.Appearances;

					this.slidingGroupAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.SlidingGroupAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if an appearance instance is being used. 
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasSlidingGroupAppearance
		{
			get
			{
				return ( this.slidingGroupAppearanceHolder != null &&
					this.slidingGroupAppearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Indicates whether the instance should be persisted
		/// </summary>
		/// <returns>true if the instance is different then its default state; otherwise false</returns>
		protected bool ShouldSerializeSlidingGroupAppearance()
		{
			return this.HasSlidingGroupAppearance && this.slidingGroupAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Removes the appearance object and releases its memory. 
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSlidingGroupAppearance()
		{
			if ( this.HasSlidingGroupAppearance )
			{
				this.slidingGroupAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.SlidingGroupAppearance );
			}
		}

		#endregion SlidingGroupAppearance

        #region SelectedTabAppearance

        /// <summary>
        /// Returns or sets the appearance that determines the look of the tab of the currently selected pane in the group.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property determines the look of the appearance object associated with the tab of the selected pane in the tab group. 
        /// Setting properties of this appearance determine the look of this tab. 
        /// </p>
        /// <seealso cref="ControlPane.Settings"/>
        /// </remarks>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [LocalizedCategory( "LC_Appearance" )]
        [LocalizedDescription( "LD_PaneSettings_P_SelectedTabAppearance" )]
        public AppearanceBase SelectedTabAppearance
        {
            get
            {
                if ( this.selectedTabAppearanceHolder == null )
                {
                    this.selectedTabAppearanceHolder = new AppearanceHolder();
                    this.selectedTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if ( this.manager != null ) this.selectedTabAppearanceHolder.Collection = this.manager.Appearances;

                return this.selectedTabAppearanceHolder.Appearance;
            }
            set
            {
                if ( this.selectedTabAppearanceHolder == null ||
                    !this.selectedTabAppearanceHolder.HasAppearance ||
                    value != this.selectedTabAppearanceHolder.Appearance )
                {
                    if ( this.selectedTabAppearanceHolder == null )
                    {
                        this.selectedTabAppearanceHolder = new AppearanceHolder();
                        this.selectedTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if ( this.manager != null ) this.selectedTabAppearanceHolder.Collection = this.manager.Appearances;

                    this.selectedTabAppearanceHolder.Appearance = value;
                    this.NotifyPropChange( PropertyIds.SelectedTabAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if an appearance instance is being used. 
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasSelectedTabAppearance
        {
            get
            {
                return ( this.selectedTabAppearanceHolder != null &&
                    this.selectedTabAppearanceHolder.HasAppearance );
            }
        }

        /// <summary>
        /// Indicates whether the instance should be persisted
        /// </summary>
        /// <returns>true if the instance is different then its default state; otherwise false</returns>
        protected bool ShouldSerializeSelectedTabAppearance()
        {
            return this.HasSelectedTabAppearance && this.selectedTabAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Removes the appearance object and releases its memory. 
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetSelectedTabAppearance()
        {
            if ( this.HasSelectedTabAppearance )
            {
                this.selectedTabAppearanceHolder.Reset();
                this.NotifyPropChange( PropertyIds.SelectedTabAppearance );
            }
        }

        #endregion SelectedTabAppearance

        #region SelectedSlidingGroupAppearance

        /// <summary>
        /// Returns or sets the appearance that determines the look of the tab of the sliding group which contains the currently selected pane.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property determines the look of the appearance object associated with the tab sliding group containing the selected pane. 
        /// Setting properties of this appearance determine the look of this tab in the sliding group. 
        /// </p>
        /// <seealso cref="ControlPane.Settings"/>
        /// </remarks>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [LocalizedCategory( "LC_Appearance" )]
        [LocalizedDescription( "LD_PaneSettings_P_SelectedSlidingGroupAppearance" )]
        public AppearanceBase SelectedSlidingGroupAppearance
        {
            get
            {
                if ( this.selectedSlidingGroupAppearanceHolder == null )
                {
                    this.selectedSlidingGroupAppearanceHolder = new AppearanceHolder();
                    this.selectedSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if ( this.manager != null ) this.selectedSlidingGroupAppearanceHolder.Collection = this.manager.Appearances;

                return this.selectedSlidingGroupAppearanceHolder.Appearance;
            }
            set
            {
                if ( this.selectedSlidingGroupAppearanceHolder == null ||
                    !this.selectedSlidingGroupAppearanceHolder.HasAppearance ||
                    value != this.selectedSlidingGroupAppearanceHolder.Appearance )
                {
                    if ( this.selectedSlidingGroupAppearanceHolder == null )
                    {
                        this.selectedSlidingGroupAppearanceHolder = new AppearanceHolder();
                        this.selectedSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if ( this.manager != null ) this.selectedSlidingGroupAppearanceHolder.Collection = this.manager.Appearances;

                    this.selectedSlidingGroupAppearanceHolder.Appearance = value;
                    this.NotifyPropChange( PropertyIds.SelectedSlidingGroupAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if an appearance instance is being used. 
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasSelectedSlidingGroupAppearance
        {
            get
            {
                return ( this.selectedSlidingGroupAppearanceHolder != null &&
                    this.selectedSlidingGroupAppearanceHolder.HasAppearance );
            }
        }

        /// <summary>
        /// Indicates whether the instance should be persisted
        /// </summary>
        /// <returns>true if the instance is different then its default state; otherwise false</returns>
        protected bool ShouldSerializeSelectedSlidingGroupAppearance()
        {
            return this.HasSelectedSlidingGroupAppearance && this.selectedSlidingGroupAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Removes the appearance object and releases its memory. 
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetSelectedSlidingGroupAppearance()
        {
            if ( this.HasSelectedSlidingGroupAppearance )
            {
                this.selectedSlidingGroupAppearanceHolder.Reset();
                this.NotifyPropChange( PropertyIds.SelectedSlidingGroupAppearance );
            }
        }

        #endregion SelectedSlidingGroupAppearance

        #region VerticalCaptionGrabHandleAppearance

        /// <summary>
        /// Returns or sets the vertical grabhandle part of the appearance object which is used to display the pane object.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property determines the vertical grabhandle appearance of the pane object. 
        /// Setting properties of this determine the look of the grabhandle of the pane.
        /// </p>
        /// <seealso cref="ControlPane.Settings"/>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_PaneSettings_P_VerticalCaptionGrabHandleAppearance")]
        public AppearanceBase VerticalCaptionGrabHandleAppearance
        {
            get
            {
                if ( this.verticalCaptionGrabHandleAppearanceHolder == null )
                {
                    this.verticalCaptionGrabHandleAppearanceHolder = new AppearanceHolder();
                    this.verticalCaptionGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if ( this.manager != null ) this.verticalCaptionGrabHandleAppearanceHolder.Collection = this.manager.Appearances;

                return this.verticalCaptionGrabHandleAppearanceHolder.Appearance;
            }

            set
            {
                if ( this.verticalCaptionGrabHandleAppearanceHolder == null ||
                    !this.verticalCaptionGrabHandleAppearanceHolder.HasAppearance ||
                    value != this.verticalCaptionGrabHandleAppearanceHolder.Appearance )
                {
                    if ( this.verticalCaptionGrabHandleAppearanceHolder == null )
                    {
                        this.verticalCaptionGrabHandleAppearanceHolder = new AppearanceHolder();
                        this.verticalCaptionGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if ( this.manager != null ) this.verticalCaptionGrabHandleAppearanceHolder.Collection = this.manager.Appearances;

                    this.verticalCaptionGrabHandleAppearanceHolder.Appearance = value;
                    this.NotifyPropChange( PropertyIds.VerticalCaptionGrabHandleAppearance );
                }
            }
        }

        /// <summary>
        /// Returns true if an appearance instance is being used.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasVerticalCaptionGrabHandleAppearance
        {
            get
            {
                return ( this.verticalCaptionGrabHandleAppearanceHolder != null &&
                    this.verticalCaptionGrabHandleAppearanceHolder.HasAppearance );
            }
        }

        /// <summary>
        /// Indicates whether the instance should be persisted
        /// </summary>
        /// <returns>true if the instance is different then its default state; otherwise false</returns>
        protected bool ShouldSerializeVerticalCaptionGrabHandleAppearance()
        {
            return this.HasVerticalCaptionGrabHandleAppearance && this.verticalCaptionGrabHandleAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Removes the appearance object and releases its memory.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetVerticalCaptionGrabHandleAppearance()
        {
            if ( this.HasVerticalCaptionGrabHandleAppearance )
            {
                this.verticalCaptionGrabHandleAppearanceHolder.Reset();
                this.NotifyPropChange( PropertyIds.VerticalCaptionGrabHandleAppearance );
            }
        }

        #endregion VerticalCaptionGrabHandleAppearance

		#region AllowPin

		/// <summary>
		/// Returns or sets whether the pane can be pinned. When pinned, the pane cannot be moved and the 
		/// resize handles are removed from the pane.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowPin")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowPin
		{
			get { return this.allowPin; }

			set
			{
				// Assigning the current value returns before validation, so no notification fires.
				// Assigning it again is a no-op even for an undefined value that is already
				// stored.
				if ( this.allowPin == value )
					return;

				// Enum.IsDefined rejects numeric casts that name no DefaultableBoolean member,
				// with InvalidEnumArgumentException.
				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowPin = value;
				this.NotifyPropChange( PropertyIds.AllowPin );
			}
		}

		#endregion AllowPin

		#region AllowDragging

		/// <summary>
		/// Returns or sets whether the user is allowed to drag the pane elsewhere.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines if the user is allowed to drag this pane to any other dock area on the Form.
		/// The following table describes possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;" >
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>Use the setting of the parent object, which is DockAreaPane.Settings.AllowDragging.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The pane cannot be dragged.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The pane can be dragged.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowDragging")]
		public DefaultableBoolean AllowDragging
		{
			get { return this.allowDragging; }

			set
			{
				if ( this.allowDragging == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowDragging = value;
				this.NotifyPropChange( PropertyIds.AllowDragging );
			}
		}

		#endregion AllowDragging

		#region AllowDockLeft

		/// <summary>
		/// Returns or sets whether the pane can be docked left.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be docked on the left dock area on the form. 
		/// The following table shows possible values: 
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowDockLeft.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot dock the pane against the left side of the Form. </td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can dock the pane against the left side of the Form. </td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_PaneSettings_P_AllowDockLeft")]
		public DefaultableBoolean AllowDockLeft
		{
			get { return this.allowDockLeft; }

			set
			{
				if ( this.allowDockLeft == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowDockLeft = value;
				this.NotifyPropChange( PropertyIds.AllowDockLeft );
			}
		}

		#endregion AllowDockLeft

		#region AllowDockTop

		/// <summary>
		/// Returns or sets whether the pane can be docked top.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be docked on the top of the Form.
		/// The following table shows possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowDockTop.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot dock the pane against the top of the form.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can dock the pane against the top of the Form.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowDockTop")]
		public DefaultableBoolean AllowDockTop
		{
			get { return this.allowDockTop; }

			set
			{
				if ( this.allowDockTop == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowDockTop = value;
				this.NotifyPropChange( PropertyIds.AllowDockTop );
			}
		}

		#endregion AllowDockTop

		#region AllowDockRight

		/// <summary>
		/// Returns or sets whether the pane can be docked right.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be docked on the right of the Form.
		/// The following table shows possible values: 
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowDockRight.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot dock the pane against the right of the Form.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can dock the pane against the right of the Form.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowDockRight")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowDockRight
		{
			get { return this.allowDockRight; }

			set
			{
				if ( this.allowDockRight == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowDockRight = value;
				this.NotifyPropChange( PropertyIds.AllowDockRight );
			}
		}

		#endregion AllowDockRight

		#region AllowDockBottom

		/// <summary>
		/// Returns or sets whether the pane can be docked bottom.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be docked on the bottom of the Form.
		/// The following table shows possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowDockBottom.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot dock the pane against the bottom of the Form.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can dock the pane against the bottom of the Form.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowDockBottom")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowDockBottom
		{
			get { return this.allowDockBottom; }

			set
			{
				if ( this.allowDockBottom == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowDockBottom = value;
				this.NotifyPropChange( PropertyIds.AllowDockBottom );
			}
		}

		#endregion AllowDockBottom

		#region AllowClose

		/// <summary>
		/// Returns or sets whether the pane can be closed.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be closed.
		/// The following table shows possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowClose.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot close the pane.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can close the pane.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowClose")]
		public DefaultableBoolean AllowClose
		{
			get { return this.allowClose; }

			set
			{
				if ( this.allowClose == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowClose = value;
				this.NotifyPropChange( PropertyIds.AllowClose );
			}
		}
		#endregion AllowClose

		#region AllowFloating

		/// <summary>
		/// Returns or sets whether the pane can be floated.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be floated. 
		/// The following table shows possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The user can float this pane if the pane is in an floating-allowed state and the dock container is in an floating-allowed state as well.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot float the pane.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can float the pane.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowFloating")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowFloating
		{
			get
			{
				return this.allowFloating;
			}

			set 
			{ 
				if ( this.allowFloating == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowFloating = value;
				this.NotifyPropChange( PropertyIds.AllowFloating );
			}
		}

		#endregion AllowFloating

		#region AllowMaximize

		/// <summary>
		/// Returns or sets whether the pane can be maximized.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be maximized to take up the entire form.
		/// The following table shows possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowMaximize.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot maximize the pane.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can maximize the pane.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowMaximize")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowMaximize
		{
			get { return this.allowMaximize; }

			set
			{
				if ( this.allowMaximize == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowMaximize = value;
				this.NotifyPropChange( PropertyIds.AllowMaximize );
			}
		}

		#endregion AllowMaximize

		#region AllowMinimize

		/// <summary>
		/// Returns or sets whether the pane can be minimized.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be minimized to auto hide.
		/// The following table shows possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowMinimize.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot minimize the pane to autohide.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can minimize the pane to autohide.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowMinimize")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowMinimize
		{
			get { return this.allowMinimize; }

			set
			{
				if ( this.allowMinimize == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowMinimize = value;
				this.NotifyPropChange( PropertyIds.AllowMinimize );
			}
		}

		#endregion AllowMinimize

		#region AllowResize

		/// <summary>
		/// Returns or sets whether the pane can be resized.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the pane can be resized. 
		/// The following table shows possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowResize.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The user cannot resize the pane.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The user can resize the pane.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_AllowResize")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowResize
		{
			get { return this.allowResize; }

			set
			{
				if ( this.allowResize == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.allowResize = value;
				this.NotifyPropChange( PropertyIds.AllowResize );
			}
		}

		#endregion AllowResize

        #region CanDisplayAsMdiChild

        /// <summary>
        /// Returns or sets whether the pane should be displayed as an MDI child.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property determines whether the pane should be show as an MDI child form if the pane is docked inside of a document area. 
        /// The following panes also honor this setting in addition to the document area pane: autohide flyout and tabbed pane. The following table shows possible values:
        /// </p>
        /// <br/>
        /// <table style="WIDTH:115%">
        ///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
        ///		<td>Constant</td>
        ///     <td>Description</td>
        ///		</tr>
        ///		<tr>
        ///     <td>DefaultableBoolean.Default </td>
        ///     <td>The value is inherited from the setting of DockAreaPane.Settings.CanDisplayAsMdiChild.</td>
        ///		</tr>
        ///		<tr>
        ///     <td>DefaultableBoolean.False </td>
        ///     <td>The user panel will not be displayed as an MDI child</td>
        ///		</tr>
        ///		<tr>
        ///     <td>DefaultableBoolean.True </td>
        ///     <td>The user panel will be displayed as an MDI child</td>
        ///		</tr>
        /// </table>
        /// <seealso cref="ControlPane.Settings"/>
        /// </remarks>
        [DefaultValue( DefaultableBoolean.Default )]
        [LocalizedDescription( "LD_PaneSettings_P_CanDisplayAsMdiChild" )]
        [LocalizedCategory( "LC_Behavior" )]
        public DefaultableBoolean CanDisplayAsMdiChild
        {
            get
            {
                return this.canDisplayAsMdiChild;
            }
            set
            {
                if ( this.canDisplayAsMdiChild == value )
                    return;

                if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
                    throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

                this.canDisplayAsMdiChild = value;
                this.NotifyPropChange( PropertyIds.CanDisplayAsMdiChild );
            }
        }

        #endregion CanDisplayAsMdiChild

        #region AllowDockAsTab

        /// <summary>
        /// Returns or sets whether a pane can docked as a tab.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property indicates whether the pane can be docked as a tab.  When the pane is floating and docked on another
        /// floating window that contains other panes with tabs the pane will be docked into the tab group.
        /// The following table shows possible values:
        /// </p> 
		/// <p class="body">
		/// <table>
        ///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
        ///		<td>Constant</td>
        ///     <td>Description</td>
        ///		</tr>
        ///		<tr>
        ///     <td>DefaultableBoolean.Default </td>
        ///     <td>The default value is inherited from the setting of DockAreaPane.Settings.AllowDockAsTab.</td>
        ///		</tr>
        ///		<tr>
        ///     <td>DefaultableBoolean.False </td>
        ///     <td>The user cannot dock the panel within the tab group.</td>
        ///		</tr>
        ///		<tr>
        ///     <td>DefaultableBoolean.True </td>
        ///     <td>The user can dock the pane within the tab group.</td>
        ///		</tr>
        /// </table>
        /// </p>
		/// <seealso cref="ControlPane.Settings"/>
        /// </remarks>
        [DefaultValue( DefaultableBoolean.Default )]
        [LocalizedDescription( "LD_PaneSettings_P_AllowDockAsTab" )]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean AllowDockAsTab
        {
            get
            {
                return this.allowDockAsTab;
            }
            set
            {
                if ( this.allowDockAsTab == value )
                    return;

                if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
                    throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

                this.allowDockAsTab = value;
                this.NotifyPropChange( PropertyIds.AllowDockAsTab );
            }
        }

        #endregion AllowDockAsTab

		#region ForceSerialization

		/// <summary>
		/// Determines if the properties of a pane must be serialized in the containing form instead of inherited from the base class.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the properties of a form that inherits from a base class that 
		/// sets this object's properties needs to be persisted in the derived form. If this property is set 
		/// to true, all the non-default properties of this object will be serialized right inside the derived 
        /// form that is deriving from a base class. 
		/// </p>
		/// <p class="body">
		/// This is useful when you have a base form and then a derived form which derives from the base form. 
		/// An scenario where you might want to use this is when you want the derived form to be able to have 
		/// different properties from the base form. In such cases you would set the ForceSerialization 
		/// property in the derived form to true so that the properties are serialized in the derived form. 
		/// If this property is set to false and the base class has this object set to a particular property, 
		/// then the only one that will be serialized and, hence, editable in the derived form would be the 
		/// base form's properties. This would mean that all the derived forms that derive from the base form 
		/// will always use the base form's properties.
		/// </p>
		/// <p class="body">
        /// This property has effect only if you are deriving a form that has an UltraDockManager component from a 
        /// base class. Whereas if you are deriving a user control from a base class, you don't need to set this property 
        /// because when you are deriving from a user control, the properties are always serialized in the derived class.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[ Browsable( false ) ]
		[ DefaultValue( false ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        public bool ForceSerialization
        {
            // At design time on an inherited manager, this reports true for the manager's
            // DefaultPaneSettings when nothing else would be serialized. That keeps the object
            // written into the derived form. In every other case it reports false.
            get
            {
                // Reference equality with manager.DefaultPaneSettings limits this to that single
                // shared instance. Settings on individual panes never take this path.
                if ( this.manager != null && this.manager.IsDesignMode && this == this.manager.DefaultPaneSettings )
                {
                    InheritanceAttribute inheritance = Infragistics.Win.Utilities.GetInheritanceAttribute( this.manager );

                    // The check applies only when the manager is inherited from a base form. A
                    // manager declared directly on the form takes the false path.
                    if ( inheritance != null && inheritance.InheritanceLevel == InheritanceLevel.Inherited )
                        return !this.ShouldSerialize();
                }

                return false;
            }
            // The value is computed, so assignments from designer-generated code are accepted and
            // discarded.
            set { }
        }

		#endregion ForceSerialization

		#region ShowCaption

		/// <summary>
		/// Returns or sets whether the caption bar for the pane should appear when it is floating.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the caption for the pane object will be shown while it is floating. 
		/// The following table shows possible values:
		/// </p> 
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.Default </td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.ShowCaption.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.False </td>
		///     <td>The Pane caption will not be shown while it is floating.</td>
		///		</tr>
		///		<tr>
		///     <td>DefaultableBoolean.True </td>
		///     <td>The Pane caption will be shown while it is floating.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedDescription("LD_PaneSettings_P_ShowCaption")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowCaption
		{
			get { return this.showCaption; }

			set
			{
				if ( this.showCaption == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.showCaption = value;
				this.NotifyPropChange( PropertyIds.ShowCaption );
			}
		}

		#endregion ShowCaption

		#region BorderStylePane

		/// <summary>
		/// Returns or sets the border style of the pane. This only has an effect if the pane is floating.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the border style of the pane object. These properties have no effect if 
        /// the pane is not floating or autohide. The following is a list of possible values for this property:
		/// </p>
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Default</td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.BorderStylePane. </td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Dashed</td>
		///     <td>Displays the Pane with a thin dashed border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Dotted</td>
		///     <td>Displays the Pane with a simple border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Double</td>
		///     <td>Displays the Pane with a thin double border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.None</td>
		///     <td>Displays the Pane with no border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RaisedSoft</td>
		///     <td>Displays the Pane with a soft 3D effect.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RaisedSolid</td>
		///     <td>Displays the Pane with a flat 3D effect.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Rounded</td>
		///     <td>Displays the Pane with rounded borders.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RoundedSoft</td>
		///     <td>Displays the Pane with rounded borders and a soft 3D effect.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Solid</td>
		///     <td>Displays the Pane with a thin solid border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.SolidBold</td>
		///     <td>Displays the Pane with a bolded solid border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Square</td>
		///     <td>Displays the Pane with a square border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RecessedSoft</td>
		///     <td>Displays the Pane with a soft sunken 3D effect.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RecessedSolid</td>
		///     <td>Displays the Pane with a flat sunken 3D effect.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="UIElementBorderStyle"/>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( UIElementBorderStyle.Default )]
		[LocalizedDescription("LD_PaneSettings_P_BorderStylePane")]
		public UIElementBorderStyle BorderStylePane
		{
			get { return this.borderStylePane; }

			set
			{
				if ( this.borderStylePane == value )
					return;

				if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( UIElementBorderStyle ) );

				this.borderStylePane = value;
				this.NotifyPropChange( PropertyIds.BorderStylePane );
			}
		}

		#endregion BorderStylePane

		#region BorderStyleCaption

		/// <summary>
		/// Returns or sets the border style for the caption of the pane when it is floating.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the border style of the caption object of the pane object. These properties 
        /// have no effect if the pane is not floating or autohide. The following is a list of possible values for this property:
		/// </p>
		/// <p class="body">
		/// <table>
		///		<tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
		///		<td>Constant</td>
		///     <td>Description</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Default</td>
		///     <td>The default value is inherited from the setting of DockAreaPane.Settings.BorderStyleCaption. </td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Dashed</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a thin dashed border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Dotted</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a simple border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Double</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a thin double border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.None</td>
		///     <td>Displays the caption with no gap or border between it and the Pane.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RaisedSoft</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a soft 3D effect.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RaisedSolid</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a flat 3D effect.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Rounded</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with rounded borders.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RoundedSoft</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with rounded borders and a soft 3D effect.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Solid</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a thin solid border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.SolidBold</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a bolded solid border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.Square</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a square border.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RecessedSoft</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a soft sunken 3D effect.</td>
		///		</tr>
		///		<tr>
		///     <td>UIElementBorderStyle.RecessedSolid</td>
		///     <td>Displays the caption without a gap between it and the Pane, along with a flat sunken 3D effect.</td>
		///		</tr>
		/// </table>
		/// </p>
		/// <seealso cref="UIElementBorderStyle"/>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[LocalizedDescription("LD_PaneSettings_P_BorderStyleCaption")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( UIElementBorderStyle.Default )]
		public UIElementBorderStyle BorderStyleCaption
		{
			get { return this.borderStyleCaption; }

			set
			{
				if ( this.borderStyleCaption == value )
					return;

				if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( UIElementBorderStyle ) );

				this.borderStyleCaption = value;
				this.NotifyPropChange( PropertyIds.BorderStyleCaption );
			}
		}

		#endregion BorderStyleCaption

		#region PaddingLeft

		/// <summary>
		/// Returns or sets the distance between the left edge of the pane and its
		/// content.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the spacing between the content area's left edge and the content 
        /// within the pane's content area. A value of -1 specifies that the default distance of 1 it to be used.
		/// </p>
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[LocalizedDescription("LD_PaneSettings_P_PaddingLeft")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( PaddingDefault )]
		public int PaddingLeft
		{
			get { return this.paddingLeft; }

			set
			{
                if ( this.paddingLeft == value )
                    return;

                // Values below -1 are rejected. -1 means inherit, 0 and above are explicit
                // distances. For example, 0 is accepted, while -2 throws
                // ArgumentOutOfRangeException with -1 placed in the message.
                if ( value < PaddingMinimum )
                    throw new ArgumentOutOfRangeException( string.Format( SR.GetString( "LE_V2_Exception_38" ), PaddingMinimum ) );

                // The message is built from the localized resource "LE_V2_Exception_38" formatted
                // with the minimum.
                this.paddingLeft = value;

				this.NotifyPropChange( PropertyIds.PaddingLeft );
			}
		}

		#endregion PaddingLeft

		#region PaddingRight

		/// <summary>
		/// Returns or sets the distance between the right edge of the pane and its
		/// content.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the spacing between the content area's right
		/// edge and the content within the pane's content area.  A value of -1 specifies
		/// that the default distance of 1 it to be used.
		/// </p>
        /// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[LocalizedDescription("LD_PaneSettings_P_PaddingRight")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( PaddingDefault )]
		public int PaddingRight
		{
			get { return this.paddingRight; }

			set
			{
                if ( this.paddingRight == value )
                    return;

                if ( value < PaddingMinimum )
                    throw new ArgumentOutOfRangeException( string.Format( SR.GetString( "LE_V2_Exception_38" ), PaddingMinimum ) );

                this.paddingRight = value;

				this.NotifyPropChange( PropertyIds.PaddingRight );
			}
		}

		#endregion PaddingRight

		#region PaddingTop

		/// <summary>
		/// Specifies the distance between the top edge of the pane and its
		/// content.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the spacing between the content area's top edge and
		/// the content within the pane's content area.  A value of -1 specifies that the
		/// default distance of 1 it to be used.
		/// </p>
        /// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[LocalizedDescription("LD_PaneSettings_P_PaddingTop")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( PaddingDefault )]
		public int PaddingTop
		{
			get { return this.paddingTop; }

			set
			{
                if ( this.paddingTop == value )
                    return;

                if ( value < PaddingMinimum )
                    throw new ArgumentOutOfRangeException( string.Format( SR.GetString( "LE_V2_Exception_38" ), PaddingMinimum ) );

                this.paddingTop = value;

				this.NotifyPropChange( PropertyIds.PaddingTop );
			}
		}

		#endregion PaddingTop

		#region PaddingBottom

		/// <summary>
		/// Returns or sets the distance between the bottom edge of the pane and its
		/// content.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the spacing between the content area's bottom
		/// edge and the content within the pane's content area.  A value of -1 specifies
		/// that the default distance of 1 it to be used.
		/// </p>
        /// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( PaddingDefault )]
		[LocalizedDescription("LD_PaneSettings_P_PaddingBottom")]
		[LocalizedCategory("LC_Appearance")]
		public int PaddingBottom
		{
			get { return this.paddingBottom; }

			set
			{
                if ( this.paddingBottom == value )
                    return;

                if ( value < PaddingMinimum )
                    throw new ArgumentOutOfRangeException( string.Format( SR.GetString( "LE_V2_Exception_38" ), PaddingMinimum ) );

                this.paddingBottom = value;

				this.NotifyPropChange( PropertyIds.PaddingBottom );
			}
		}

		#endregion PaddingBottom

		#region TabWidth

		/// <summary>
		/// Returns or sets the size of a tab that is in a tabbed group.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the size of a tab that is in a tabbed group.  A value of -1 specifies
        /// that the default size of -1 it to be used. This property can be set either on the DockAreaPane or the PaneSettings object.
		/// </p>
        /// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
		[DefaultValue( TabWidthDefault )]
		[LocalizedDescription("LD_PaneSettings_P_TabWidth")]
		[LocalizedCategory("LC_Appearance")]
		public int TabWidth
		{
			get { return this.tabWidth; }

			set
			{
                if ( this.tabWidth == value )
                    return;

                // -1 is both the minimum and the default, so only values of -2 or lower throw.
                if ( value < TabWidthMinimum )
                    throw new ArgumentOutOfRangeException( string.Format( SR.GetString( "LE_V2_Exception_38" ), TabWidthMinimum ) );

                this.tabWidth = value;

				this.NotifyPropChange( PropertyIds.TabWidth );
			}
		}

		#endregion TabWidth

        #region DoubleClickAction
        
        /// <summary>
        /// Gets/Sets an action taken on double clicking the pane.
        /// </summary>
        [LocalizedDescription("LD_PaneSettings_P_DoubleClickAction")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue( PaneDoubleClickAction.Default )]
        public PaneDoubleClickAction DoubleClickAction
        {
            get { return this.doubleClickAction; }

            set
            {
                // Equal values return early, so no change notification fires.
                if (this.doubleClickAction == value)
                    return;

                // Undefined PaneDoubleClickAction values are rejected before being stored.
                if (!Enum.IsDefined(typeof(PaneDoubleClickAction), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(PaneDoubleClickAction));

                this.doubleClickAction = value;
                this.NotifyPropChange(PropertyIds.DoubleClickAction);
            }
        }
        
        #endregion DoubleClickAction

        #region GrabHandleStyle

        /// <summary>
        /// Returns or sets the display style of the grab handle of non-tabbed groups.
        /// </summary>
		/// <remarks>
		/// <p class="body">
        /// This property determines how the grab handle of non-tabbed groups should be displayed. 
        /// The following is a list of possible values for this property:
		/// </p>
		/// <p class="body">
        /// <table>
        ///     <tr style="FONT-WEIGHT:bold;COLOR:white;BACKGROUND-COLOR:#555f8e;TEXT-ALIGN:center;">
        ///       <td>Constant</td>
        ///       <td>Description</td>
        ///     </tr>
        ///     <tr>
        ///       <td>CaptionGrabHandleStyle.Default</td>
        ///       <td>The default value is inherited from the setting of DockAreaPane.Settings.GrabHandleStyle.</td>
        ///     </tr>
        ///     <tr>
        ///       <td>CaptionGrabHandleStyle.Standard</td>
        ///       <td>Displays the pane grab handle as a grayed out horizontal line.</td>
        ///     </tr>
        ///     <tr>
        ///       <td>CaptionGrabHandleStyle.IconFirstTabRowLeftOfTabs</td>
        ///       <td>Displays the grab handle as an icon before the first row of tabs in the group.  NOTE: The User must specify an icon in the UltraWinDock.ControlPane.Icon property.</td>
        ///     </tr>
        /// </table>
		/// </p>
        /// <seealso cref="CaptionGrabHandleStyle" />
		/// <seealso cref="ControlPane.Settings"/>
		/// </remarks>
        [DefaultValue( CaptionGrabHandleStyle.Default )]
        [LocalizedDescription( "LD_PaneSettings_P_GrabHandleStyle" )]
        [LocalizedCategory( "LC_Behavior" )]
        public CaptionGrabHandleStyle GrabHandleStyle
        {
            get
            {
                return this.grabHandleStyle;
            }

            set
            {
                if ( this.grabHandleStyle == value )
                    return;

                if ( !Enum.IsDefined( typeof( CaptionGrabHandleStyle ), value ) )
                    throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( CaptionGrabHandleStyle ) );

                this.grabHandleStyle = value;
                this.NotifyPropChange( PropertyIds.GrabHandleStyle );
            }
        }

        #endregion GrabHandleStyle

        #region ShouldSerialize/Reset

        /// <summary>
        /// Indicates whether the instance should be persisted
        /// </summary>
        /// <returns>true if the instance is different then its default state; otherwise false</returns>
        public bool ShouldSerialize()
        {
			// The result is true if any single member differs from its default. The designer and
			// ForceSerialization use it to decide whether the object is worth persisting at all. A
			// member left out of this list would never make an otherwise-default object persist.
			return ( this.ShouldSerializeTag() ||
                this.allowClose	!= DefaultableBoolean.Default		 ||
				this.allowDockBottom != DefaultableBoolean.Default		 ||
                this.allowDockLeft	!= DefaultableBoolean.Default		 ||
                this.allowDockRight	!= DefaultableBoolean.Default		 ||
				this.allowDockTop	!= DefaultableBoolean.Default		 ||
				this.allowDragging	!= DefaultableBoolean.Default		 ||
                this.allowFloating	!= DefaultableBoolean.Default		 ||
                this.allowMaximize	!= DefaultableBoolean.Default		 ||
                this.allowMinimize	!= DefaultableBoolean.Default		 ||
                this.allowResize	!= DefaultableBoolean.Default		 ||
                this.allowPin		!= DefaultableBoolean.Default		 ||
                this.borderStyleCaption != UIElementBorderStyle.Default  ||
                this.borderStylePane    != UIElementBorderStyle.Default	 ||
				this.paddingBottom  != PaddingDefault					 ||
				this.paddingLeft    != PaddingDefault					 ||
				this.paddingRight   != PaddingDefault					 ||
				this.paddingTop     != PaddingDefault					 ||
				this.tabWidth		!= TabWidthDefault				     ||
                this.showCaption    != DefaultableBoolean.Default        ||
                this.doubleClickAction != PaneDoubleClickAction.Default  ||
                this.canDisplayAsMdiChild != DefaultableBoolean.Default  ||
                this.allowDockAsTab != DefaultableBoolean.Default        ||
                this.grabHandleStyle != CaptionGrabHandleStyle.Default   ||
                this.ShouldSerializeActiveCaptionAppearance() ||
                this.ShouldSerializeActivePaneAppearance()   ||
                this.ShouldSerializeActiveTabAppearance()    ||
                this.ShouldSerializeCaptionAppearance()      ||
                this.ShouldSerializeHotTrackingCaptionAppearance()	||
                this.ShouldSerializeHotTrackingTabAppearance()		||
                this.ShouldSerializePaneAppearance() ||
                this.ShouldSerializeTabAppearance()  ||
				this.ShouldSerializeActiveSlidingGroupAppearance( ) ||
				this.ShouldSerializeHotTrackingSlidingGroupAppearance( ) ||
				this.ShouldSerializeSlidingGroupAppearance( ) ||
                this.ShouldSerializeSelectedSlidingGroupAppearance() ||
                this.ShouldSerializeSelectedTabAppearance() ||
                this.ShouldSerializeHorizontalCaptionGrabHandleAppearance() ||
                this.ShouldSerializeVerticalCaptionGrabHandleAppearance() ||
				this.ShouldSerializeAppearance());
        }

		/// <summary>
		/// Resets the property values to their defaults.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void Reset()
		{
			// Each appearance reset raises its own notification only if that appearance existed.
			// The property assignments below notify only for values that actually change.
			this.ResetAppearance();
			this.ResetActiveCaptionAppearance();
			this.ResetActivePaneAppearance();
			this.ResetActiveTabAppearance();
			this.ResetCaptionAppearance();
			this.ResetHotTrackingCaptionAppearance();
			this.ResetHotTrackingTabAppearance();
			this.ResetPaneAppearance();
			this.ResetTabAppearance();
			this.ResetActiveSlidingGroupAppearance();
			this.ResetHotTrackingSlidingGroupAppearance();
			this.ResetSlidingGroupAppearance();
			// The tag is owned by the base class and is reset there.
			base.ResetTag();

            this.ResetHorizontalCaptionGrabHandleAppearance();
            this.ResetVerticalCaptionGrabHandleAppearance();

			// Assigning through the properties means every value that actually changes raises its
			// own notification, one per property.
			this.AllowClose		 = DefaultableBoolean.Default;
			this.AllowDockBottom = DefaultableBoolean.Default;
			this.AllowDockLeft	 = DefaultableBoolean.Default;
			this.AllowDockRight  = DefaultableBoolean.Default;
			this.AllowDockTop	 = DefaultableBoolean.Default;
			this.AllowDragging	 = DefaultableBoolean.Default;
			this.AllowFloating	 = DefaultableBoolean.Default;
			this.AllowMaximize	 = DefaultableBoolean.Default;
			this.AllowMinimize	 = DefaultableBoolean.Default;
			this.AllowPin		 = DefaultableBoolean.Default;
			this.AllowResize	 = DefaultableBoolean.Default;
			this.ShowCaption	 = DefaultableBoolean.Default;
            this.AllowDockAsTab = DefaultableBoolean.Default;
            this.CanDisplayAsMdiChild = DefaultableBoolean.Default;
			this.BorderStyleCaption = UIElementBorderStyle.Default;
			this.BorderStylePane	= UIElementBorderStyle.Default;
			this.PaddingBottom		= PaddingDefault;
			this.PaddingTop			= PaddingDefault;
			this.PaddingLeft		= PaddingDefault;
			this.PaddingRight		= PaddingDefault;
			this.TabWidth			= TabWidthDefault;
			this.DoubleClickAction	= PaneDoubleClickAction.Default;
			this.GrabHandleStyle	= CaptionGrabHandleStyle.Default;
			this.ResetSelectedSlidingGroupAppearance();
			this.ResetSelectedTabAppearance();
		}

        #endregion //ShouldSerialize/Reset

        #region InitControl

        // InitControl will get called when a new manager is initialized
        //
        internal void InitControl(UltraDockManager manager)
        {
            // Re-initializing with the same manager does nothing. A different manager, or null,
            // replaces the reference. Holders pick up the new Appearances collection the next time
            // each appearance property is read.
            if (manager == this.manager)
                return;

            this.manager = manager;
        }

        #endregion //InitControl

        #region InitializeFrom


		/// <summary>
		/// Copies every setting from source into this object, replacing whatever was here. Reset
		/// runs first, so a null source leaves this object at its defaults rather than unchanged.
		/// The enum and padding fields are written directly, not through the property setters. As a
		/// result, no per-property change notification fires for them during the copy.
		/// </summary>
		internal protected void InitializeFrom( PaneSettings source )
		{
			// Reset must come before the copy. Otherwise any appearance or value that source
			// leaves at its default would survive from this object's earlier state.
			this.Reset( );

			// A null source is accepted and produces a fully reset object.
			if ( null == source )
				return;

			// Accessing the appearance properties creates the holders before they are initialized.
			//
			if ( source.HasAppearance )
			{
				// The getter is read only for its side effect: it creates the holder, hooks its
				// change event and attaches the manager's Appearances collection. Without it the
				// field could still be null on the next line.
				_ = this.Appearance;
				this.appearanceHolder.InitializeFrom( source.appearanceHolder );
			}
			else if ( this.HasAppearance )
				this.appearanceHolder.Reset( );

			if ( source.HasActiveCaptionAppearance )
			{
				_ = this.ActiveCaptionAppearance;
				this.activeCaptionAppearanceHolder.InitializeFrom( source.activeCaptionAppearanceHolder );
			}
            else if ( this.HasActiveCaptionAppearance )
				this.activeCaptionAppearanceHolder.Reset( );

			if ( source.HasActivePaneAppearance )
			{
				_ = this.ActivePaneAppearance;
				this.activePaneAppearanceHolder.InitializeFrom( source.activePaneAppearanceHolder );
			}
            else if ( this.HasActivePaneAppearance )
				this.activePaneAppearanceHolder.Reset( );

			if ( source.HasActiveSlidingGroupAppearance )
			{
				_ = this.ActiveSlidingGroupAppearance;
				this.activeSlidingGroupAppearanceHolder.InitializeFrom( source.activeSlidingGroupAppearanceHolder );
			}
            else if ( this.HasActiveSlidingGroupAppearance )
				this.activeSlidingGroupAppearanceHolder.Reset( );

			if ( source.HasActiveTabAppearance )
			{
				_ = this.ActiveTabAppearance;
				this.activeTabAppearanceHolder.InitializeFrom( source.activeTabAppearanceHolder );
			}
            else if ( this.HasActiveTabAppearance )
				this.activeTabAppearanceHolder.Reset( );

			if ( source.HasCaptionAppearance )
			{
				_ = this.CaptionAppearance;
				this.captionAppearanceHolder.InitializeFrom( source.captionAppearanceHolder );
			}
            else if ( this.HasCaptionAppearance )
				this.captionAppearanceHolder.Reset( );

			if ( source.HasHotTrackingCaptionAppearance )
			{
				_ = this.HotTrackingCaptionAppearance;
				this.hotTrackingCaptionAppearanceHolder.InitializeFrom( source.hotTrackingCaptionAppearanceHolder );
			}
            else if ( this.HasHotTrackingCaptionAppearance )
				this.hotTrackingCaptionAppearanceHolder.Reset( );

			if ( source.HasHotTrackingSlidingGroupAppearance )
			{
				_ = this.HotTrackingSlidingGroupAppearance;
				this.hotTrackingSlidingGroupAppearanceHolder.InitializeFrom( source.hotTrackingSlidingGroupAppearanceHolder );
			}
            else if ( this.HasHotTrackingSlidingGroupAppearance )
				this.hotTrackingSlidingGroupAppearanceHolder.Reset( );

			if ( source.HasHotTrackingTabAppearance )
			{
				_ = this.HotTrackingTabAppearance;
				this.hotTrackingTabAppearanceHolder.InitializeFrom( source.hotTrackingTabAppearanceHolder );
			}
            else if ( this.HasHotTrackingTabAppearance )
				this.hotTrackingTabAppearanceHolder.Reset( );

			if ( source.HasPaneAppearance )
			{
				_ = this.PaneAppearance;
				this.paneAppearanceHolder.InitializeFrom( source.paneAppearanceHolder );
			}
            else if ( this.HasPaneAppearance )
				this.paneAppearanceHolder.Reset( );

			if ( source.HasSlidingGroupAppearance )
			{
				_ = this.SlidingGroupAppearance;
				this.slidingGroupAppearanceHolder.InitializeFrom( source.slidingGroupAppearanceHolder );
			}
            else if ( this.HasSlidingGroupAppearance )
				this.slidingGroupAppearanceHolder.Reset( );

			if ( source.HasTabAppearance )
			{
				_ = this.TabAppearance;
				this.tabAppearanceHolder.InitializeFrom( source.tabAppearanceHolder );
			}
            else if ( this.HasTabAppearance )
				this.tabAppearanceHolder.Reset( );

            if ( source.HasSelectedSlidingGroupAppearance )
            {
                _ = this.SelectedSlidingGroupAppearance;
                this.selectedSlidingGroupAppearanceHolder.InitializeFrom( source.selectedSlidingGroupAppearanceHolder );
            }
            else if ( this.HasSelectedSlidingGroupAppearance )
                this.selectedSlidingGroupAppearanceHolder.Reset( );

            if ( source.HasSelectedTabAppearance )
            {
                _ = this.SelectedTabAppearance;
                this.selectedTabAppearanceHolder.InitializeFrom( source.selectedTabAppearanceHolder );
            }
            else if ( this.HasSelectedTabAppearance )
                this.selectedTabAppearanceHolder.Reset( );

			if ( source.HasHorizontalCaptionGrabHandleAppearance )
			{
                _ = this.HorizontalCaptionGrabHandleAppearance;
				this.horizontalCaptionGrabHandleAppearanceHolder.InitializeFrom( source.horizontalCaptionGrabHandleAppearanceHolder );
			}
            else if ( this.HasHorizontalCaptionGrabHandleAppearance )
				this.horizontalCaptionGrabHandleAppearanceHolder.Reset( );

			if ( source.HasVerticalCaptionGrabHandleAppearance )
			{
                _ = this.VerticalCaptionGrabHandleAppearance;
				this.verticalCaptionGrabHandleAppearanceHolder.InitializeFrom( source.verticalCaptionGrabHandleAppearanceHolder );
			}
            else if ( this.HasVerticalCaptionGrabHandleAppearance )
				this.verticalCaptionGrabHandleAppearanceHolder.Reset( );

			// These fields are assigned without the Enum.IsDefined and minimum checks that the
			// setters apply. They depend on source already holding values that passed those
			// checks.
			this.allowClose				= source.AllowClose;
			this.allowPin				= source.AllowPin;
			this.allowDragging			= source.AllowDragging;
			this.allowFloating			= source.AllowFloating;
			this.allowMaximize			= source.AllowMaximize;
			this.allowMinimize			= source.AllowMinimize;
			this.allowResize			= source.AllowResize;
			this.allowDockBottom		= source.AllowDockBottom;
			this.allowDockLeft			= source.AllowDockLeft;
			this.allowDockRight			= source.AllowDockRight;
			this.allowDockTop			= source.AllowDockTop;
			this.showCaption			= source.ShowCaption;
			this.allowDockAsTab			= source.AllowDockAsTab;

			this.borderStyleCaption		= source.BorderStyleCaption;
			this.borderStylePane		= source.BorderStylePane;
			this.paddingBottom			= source.PaddingBottom;
			this.paddingLeft			= source.PaddingLeft;
			this.paddingTop				= source.PaddingTop;
			this.paddingRight			= source.PaddingRight;
			this.tabWidth				= source.TabWidth;
			this.doubleClickAction		= source.DoubleClickAction;
            this.canDisplayAsMdiChild   = source.canDisplayAsMdiChild;
			this.grabHandleStyle = source.grabHandleStyle;

            // The tag is copied only when source has one worth persisting. Reset already cleared
            // this object's tag, so an empty source tag leaves it cleared.
            if (source.ShouldSerializeTag())
            {
                this.tagValue = source.Tag;
            }
		}

		#endregion InitializeFrom

		#region OnSubObjectPropChanged

        /// <summary>
        /// Method called when when one of our subobjects has raised a PropertyChanged notification.
        /// </summary>
        /// <param name="propChange">The change info.</param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
			// Only the first holder whose root appearance matches is forwarded, under that
			// property's id. The base handler then runs for every change, whether or not a holder
			// matched.
			if ( this.HasAppearance &&
				propChange.Source == this.appearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.Appearance, propChange );

			else if ( this.HasActiveCaptionAppearance && 
				propChange.Source == this.activeCaptionAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.ActiveCaptionAppearance, propChange );

			else if ( this.HasActivePaneAppearance &&
				propChange.Source == this.activePaneAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.ActivePaneAppearance, propChange );

			else if ( this.HasActiveTabAppearance &&
				propChange.Source == this.activeTabAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.ActiveTabAppearance, propChange );

			else if ( this.HasCaptionAppearance &&
				propChange.Source == this.captionAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.CaptionAppearance, propChange );

			else if ( this.HasHotTrackingCaptionAppearance &&
				propChange.Source == this.hotTrackingCaptionAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.HotTrackingCaptionAppearance, propChange );

			else if ( this.HasHotTrackingTabAppearance &&
				propChange.Source == this.hotTrackingTabAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.HotTrackingTabAppearance, propChange );

			else if ( this.HasTabAppearance &&
				propChange.Source == this.tabAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.TabAppearance, propChange );

			else if ( this.HasPaneAppearance &&
				propChange.Source == this.paneAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.PaneAppearance, propChange );

			else if ( this.HasActiveSlidingGroupAppearance &&
				propChange.Source == this.activeSlidingGroupAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.ActiveSlidingGroupAppearance, propChange );

			else if ( this.HasHotTrackingSlidingGroupAppearance &&
				propChange.Source == this.hotTrackingSlidingGroupAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.HotTrackingSlidingGroupAppearance, propChange );

			else if ( this.HasSlidingGroupAppearance &&
				propChange.Source == this.slidingGroupAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.SlidingGroupAppearance, propChange );

			else if ( this.HasHorizontalCaptionGrabHandleAppearance &&
				propChange.Source == this.horizontalCaptionGrabHandleAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.HorizontalCaptionGrabHandleAppearance, propChange );

			else if ( this.HasVerticalCaptionGrabHandleAppearance &&
				propChange.Source == this.verticalCaptionGrabHandleAppearanceHolder.RootAppearance )
				this.NotifyPropChange( PropertyIds.VerticalCaptionGrabHandleAppearance, propChange );
            
            // This always runs, so the base class sees changes from unmatched sources too.
            base.OnSubObjectPropChanged( propChange );
        }

		#endregion OnSubObjectPropChanged

		#region OnDispose

        /// <summary>
        /// Called when the object is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // The manager reference is dropped first, so no holder can be re-attached to its
            // Appearances collection during disposal.
            this.manager = null;

			if ( this.activeCaptionAppearanceHolder != null )
            {
				// The handler is removed before Reset. The holder's own reset notification
				// therefore does not re-enter OnSubObjectPropChanged on an object being torn down.
				this.activeCaptionAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.activeCaptionAppearanceHolder.Reset();
				this.activeCaptionAppearanceHolder = null;
            }

			if ( this.activePaneAppearanceHolder != null )
            {
				this.activePaneAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.activePaneAppearanceHolder.Reset();
				this.activePaneAppearanceHolder = null;
            }

			if ( this.activeTabAppearanceHolder != null )
            {
				this.activeTabAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.activeTabAppearanceHolder.Reset();
				this.activeTabAppearanceHolder = null;
            }

			if ( this.captionAppearanceHolder != null )
            {
				this.captionAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.captionAppearanceHolder.Reset();
				this.captionAppearanceHolder = null;
            }

			if ( this.hotTrackingCaptionAppearanceHolder != null )
            {
				this.hotTrackingCaptionAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.hotTrackingCaptionAppearanceHolder.Reset();
				this.hotTrackingCaptionAppearanceHolder = null;
            }

			if ( this.hotTrackingTabAppearanceHolder != null )
            {
				this.hotTrackingTabAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.hotTrackingTabAppearanceHolder.Reset();
				this.hotTrackingTabAppearanceHolder = null;
            }

			if ( this.paneAppearanceHolder != null )
            {
				this.paneAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.paneAppearanceHolder.Reset();
				this.paneAppearanceHolder = null;
            }

			if ( this.tabAppearanceHolder != null )
            {
				this.tabAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.tabAppearanceHolder.Reset();
				this.tabAppearanceHolder = null;
            }

			if ( this.slidingGroupAppearanceHolder != null )
            {
				this.slidingGroupAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.slidingGroupAppearanceHolder.Reset();
				this.slidingGroupAppearanceHolder = null;
            }

			if ( this.activeSlidingGroupAppearanceHolder != null )
            {
				this.activeSlidingGroupAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.activeSlidingGroupAppearanceHolder.Reset();
				this.activeSlidingGroupAppearanceHolder = null;
            }

			if ( this.hotTrackingSlidingGroupAppearanceHolder != null )
            {
				this.hotTrackingSlidingGroupAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.hotTrackingSlidingGroupAppearanceHolder.Reset();
				this.hotTrackingSlidingGroupAppearanceHolder = null;
            }

			// The helper performs the same unhook, reset and null-out sequence as the inline
			// blocks above, through a ref parameter.
			this.DisposeAppearanceHolder( ref this.horizontalCaptionGrabHandleAppearanceHolder );
			this.DisposeAppearanceHolder( ref this.verticalCaptionGrabHandleAppearanceHolder );

			if ( this.appearanceHolder != null )
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

            // The base OnDispose hook is called after every holder is released.
            base.OnDispose();
        }

		#endregion OnDispose

		/// <summary>
		/// Since we would be overriding ISerializable.GetObjectData(), derived classes too should override this 
		/// method to save off any custom data members.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		/// <summary>
		/// Override this method to take some action when the object is deserialized.
		/// </summary>
		protected virtual void OnDeserialization( object sender )
		{
		}

		#region DisposeAppearanceHolder

		/// <summary>
		/// The holder is passed by ref so the caller's field is set to null. A null field is left
		/// untouched, which makes a second call harmless.
		/// </summary>
		private void DisposeAppearanceHolder( ref AppearanceHolder appearanceHolder )
		{
			if ( null != appearanceHolder )
			{
				appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				appearanceHolder.Reset( );
				appearanceHolder = null;
			}
		}

		#endregion		// DisposeAppearanceHolder

		#region ISerializable implementation

		/// <summary>
		/// Holders created by the deserialization constructor bypass the lazy getters, so their
		/// change events are hooked here once the object graph is complete. A holder left unhooked
		/// would change without this object raising notifications.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( this.activeCaptionAppearanceHolder != null )
				this.activeCaptionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.activePaneAppearanceHolder != null )
				this.activePaneAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.activeTabAppearanceHolder != null )
				this.activeTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.captionAppearanceHolder != null )
				this.captionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.hotTrackingCaptionAppearanceHolder != null )
				this.hotTrackingCaptionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.hotTrackingTabAppearanceHolder != null )
				this.hotTrackingTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.paneAppearanceHolder != null )
				this.paneAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.tabAppearanceHolder != null )
				this.tabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.slidingGroupAppearanceHolder != null )
				this.slidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.activeSlidingGroupAppearanceHolder != null )
				this.activeSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.hotTrackingSlidingGroupAppearanceHolder != null )
				this.hotTrackingSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.appearanceHolder != null )
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if ( this.selectedSlidingGroupAppearanceHolder != null )
                this.selectedSlidingGroupAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if ( this.selectedTabAppearanceHolder != null )
                this.selectedTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.horizontalCaptionGrabHandleAppearanceHolder != null )
				this.horizontalCaptionGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.verticalCaptionGrabHandleAppearanceHolder != null )
				this.verticalCaptionGrabHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// The virtual hook runs after every holder is hooked, so derived classes see a fully
			// wired object.
			this.OnDeserialization( sender );
		}

		#endregion // ISerializable implementation
    }
}
