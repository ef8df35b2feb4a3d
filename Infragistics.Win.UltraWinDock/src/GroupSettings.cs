/*
 * Holds dock-group display and behavior settings: caption and tab placement, tab sizing and style,
 * close and pin button behavior, sliding-group button style and orientation, and a tab-area
 * appearance. Each enum setter validates its value and raises a property-change notification.
 * Binary serialization writes only nonzero fields and reads back whatever entries are present.
 * After deserialization, the deserialization callback reconnects the appearance holder's change
 * events. An owning UltraDockManager is attached through InitControl; it supplies the shared
 * Appearances collection and design-mode state used by TabAreaAppearance and ForceSerialization.
 */
using System;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
    [ Serializable ]
    [ TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) ) ]
    public class GroupSettings : SubObjectBase, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Every enum field starts at its zero value. GetObjectData compares these fields against
        /// zero, not against the Default member.
        /// </summary>
        private Location					captionLocation;
        private CloseButtonBehavior			closeButtonBehavior;
        private PinButtonBehavior			pinButtonBehavior;
        private UIElementButtonStyle		slidingGroupButtonStyle;
        private DefaultableOrientation		slidingGroupOrientation;
        /// <summary>
        /// Created lazily by the TabAreaAppearance accessors or by deserialization. It stays null
        /// until one of those runs, so every use checks for null first.
        /// </summary>
        private AppearanceHolder		    tabAreaAppearanceHolder;
        private Location					tabLocation;
        private TabSizing					tabSizing;
        private TabStyle					tabStyle;
        /// <summary>
        /// The owning manager, set only through InitControl and cleared on dispose. Clone and
        /// InitializeFrom leave it as it is, so a fresh clone has no manager until InitControl is
        /// called.
        /// </summary>
        private UltraDockManager			manager;
        public GroupSettings()
        {
        }
        /// <summary>
        /// Deserialization constructor. It walks every entry rather than looking names up, so
        /// missing entries leave their fields at zero and unrecognized names fall to the default
        /// branch and are ignored.
        /// </summary>
        protected GroupSettings( SerializationInfo info, StreamingContext context )
        {
            SerializationEntry entry;
            SerializationInfoEnumerator iter = info.GetEnumerator();
            while( iter.MoveNext( ) )
            {
                entry = iter.Current;
                switch ( entry.Name )
                {
                    case "CaptionLocation":
                        // The field's current value, still zero at this point, is passed as the
                        // third argument.
                        this.captionLocation = (Location)Utils.DeserializeProperty( entry, typeof( Location ), this.captionLocation );
                        break;
                    case "CloseButtonBehavior":
                        this.closeButtonBehavior = (CloseButtonBehavior)Utils.DeserializeProperty( entry, typeof( CloseButtonBehavior ), this.closeButtonBehavior );
                        break;
                    case "PinButtonBehavior":
                        this.pinButtonBehavior = (PinButtonBehavior)Utils.DeserializeProperty( entry, typeof( PinButtonBehavior ), this.pinButtonBehavior );
                        break;
                    case "TabAreaAppearance":
                        // The holder read here is not yet subscribed to;
                        // IDeserializationCallback.OnDeserialization hooks its
                        // SubObjectPropChanged event once the object graph is complete.
                        this.tabAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.tabAreaAppearanceHolder );
                        break;
                    case "Tag":
                        this.DeserializeTag(entry);
                        break;
                    // The key "SlidingButtonGroupStyle" differs from the property name
                    // SlidingGroupButtonStyle. It must stay identical to the key written in
                    // GetObjectData, or saved values will no longer be read back.
                    case "SlidingButtonGroupStyle":
                        this.slidingGroupButtonStyle = (UIElementButtonStyle)Utils.DeserializeProperty( entry, typeof( UIElementButtonStyle ), this.slidingGroupButtonStyle );
                        break;
                    case "SlidingGroupOrientation":
                        this.slidingGroupOrientation = (DefaultableOrientation)Utils.DeserializeProperty( entry, typeof( DefaultableOrientation ), this.slidingGroupOrientation );
                        break;
                    case "TabLocation":
                        this.tabLocation = (Location)Utils.DeserializeProperty( entry, typeof( Location ), this.tabLocation );
                        break;
                    case "TabSizing":
                        this.tabSizing = (TabSizing)Utils.DeserializeProperty( entry, typeof( TabSizing ), this.tabSizing );
                        break;
                    case "TabStyle":
                        this.tabStyle = (TabStyle)Utils.DeserializeProperty( entry, typeof( TabStyle ), this.tabStyle );
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Writes only fields that differ from zero, so data stays small and a missing entry means
        /// zero on read. The tag is always handed to SerializeTag.
        /// </summary>
        [SecurityPermission( SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter )]
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if ( this.captionLocation != 0 )
                Utils.SerializeProperty( info, "CaptionLocation", this.captionLocation );

            if ( this.closeButtonBehavior != 0 )
                Utils.SerializeProperty( info, "CloseButtonBehavior", this.closeButtonBehavior );

            if ( this.pinButtonBehavior != 0 )
                Utils.SerializeProperty( info, "PinButtonBehavior", this.pinButtonBehavior );

            if ( this.ShouldSerializeTabAreaAppearance() )
                Utils.SerializeProperty( info, "TabAreaAppearance", this.tabAreaAppearanceHolder );

			this.SerializeTag(info);

            if ( this.slidingGroupButtonStyle != 0 )
                Utils.SerializeProperty( info, "SlidingButtonGroupStyle", this.slidingGroupButtonStyle );

            if ( this.slidingGroupOrientation != 0 )
                Utils.SerializeProperty( info, "SlidingGroupOrientation", this.slidingGroupOrientation );

            if ( this.tabLocation != 0 )
                Utils.SerializeProperty( info, "TabLocation", this.tabLocation );

            if ( this.tabSizing != 0 )
                Utils.SerializeProperty( info, "TabSizing", this.tabSizing );

            if ( this.tabStyle != 0 )
                Utils.SerializeProperty( info, "TabStyle", this.tabStyle );

            // Runs last so that derived classes can add their own entries through the protected
            // virtual overload after the base entries are written.
            this.GetObjectData( info, context);
        }
        /// <summary>
        /// Builds a fresh instance and copies settings through InitializeFrom. Both the copy's
        /// fields and its appearance holder come from this instance; the manager link does not
        /// carry over.
        /// </summary>
        public object Clone()
        {
            GroupSettings clone = new GroupSettings();
            clone.InitializeFrom( this );
            return clone;
        }

        [ LocalizedDescription("LD_GroupSettings_P_CaptionLocation")]
        [ LocalizedCategory("LC_Appearance")]
		[ DefaultValue( Location.Default ) ]
        public Location CaptionLocation
        {
            get { return this.captionLocation; }
            set
            {
                // Assigning the value already held returns early, with no validation and no
                // notification. The other enum setters follow the same pattern.
                if ( this.captionLocation != value )
                {
                    // Rejects any integer cast that matches no named Location member, throwing
                    // InvalidEnumArgumentException before the field changes.
                    if ( !System.Enum.IsDefined( typeof( Location ), value ) )
                        throw new InvalidEnumArgumentException( "value", (int)value, typeof( Location ) );

                    this.captionLocation = value;
                    this.NotifyPropChange( PropertyIds.CaptionLocation );
                }
            }
        }
        [ LocalizedDescription("LD_GroupSettings_P_CloseButtonBehavior")]
        [ LocalizedCategory("LC_Behavior")]
        [ DefaultValue( CloseButtonBehavior.Default ) ]
        public CloseButtonBehavior CloseButtonBehavior
        {
            get { return this.closeButtonBehavior; }
            set
            {
                if ( this.closeButtonBehavior != value )
                {
                    if ( !System.Enum.IsDefined( typeof( CloseButtonBehavior ), value ) )
                        throw new InvalidEnumArgumentException( "value", (int)value, typeof( CloseButtonBehavior ) );

                    this.closeButtonBehavior = value;
                    this.NotifyPropChange( PropertyIds.CloseButtonBehavior );
                }
            }
        }
        /// <summary>
        /// Hidden from the property grid. Its getter reports whether the designer should still emit
        /// this object even though every setting is at its default.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [ Browsable( false )]
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        [ DefaultValue( false ) ]
        public bool ForceSerialization
        {
            get
            {
                // All of these conditions must hold: a manager is attached, it is in design mode,
                // and this instance is the manager's DefaultGroupSettings. Any other instance
                // returns false.
                if ( this.manager != null && this.manager.IsDesignMode && this == this.manager.DefaultGroupSettings )
                {
				    InheritanceAttribute attrib = Infragistics.Win.Utilities.GetInheritanceAttribute( this.manager );
				    // Only for an inherited manager does this return the inverse of
				    // ShouldSerialize. It is true exactly when nothing differs from the defaults.
				    if ( attrib != null && attrib.InheritanceLevel == System.ComponentModel.InheritanceLevel.Inherited )
				        return !this.ShouldSerialize();
                }

                return false;
            }
            // The setter deliberately discards the value, so the designer can assign the property
            // without effect.
            set
            {
            }
        }
        [ LocalizedDescription("LD_GroupSettings_P_PinButtonBehavior")]
        [ LocalizedCategory("LC_Behavior")]
        [ DefaultValue( PinButtonBehavior.Default ) ]
        public PinButtonBehavior PinButtonBehavior
        {
            get { return this.pinButtonBehavior; }
            set
            {
                if ( this.pinButtonBehavior != value )
                {
                    if ( !System.Enum.IsDefined( typeof( PinButtonBehavior ), value ) )
                        throw new InvalidEnumArgumentException( "value", (int)value, typeof( PinButtonBehavior ) );

                    this.pinButtonBehavior = value;
                    this.NotifyPropChange( PropertyIds.PinButtonBehavior );
                }
            }
        }
        [ LocalizedDescription("LD_GroupSettings_P_SlidingGroupButtonStyle")]
        [ LocalizedCategory("LC_Appearance")]
        [ DefaultValue( UIElementButtonStyle.Default ) ]
        public UIElementButtonStyle SlidingGroupButtonStyle
        {
            get { return this.slidingGroupButtonStyle; }
            set
            {
                if ( this.slidingGroupButtonStyle != value )
                {
                    if ( !System.Enum.IsDefined( typeof( UIElementButtonStyle ), value ) )
                        throw new InvalidEnumArgumentException( "value", (int)value, typeof( UIElementButtonStyle ) );

                    this.slidingGroupButtonStyle = value;
                    this.NotifyPropChange( PropertyIds.SlidingGroupButtonStyle );
                }
            }
        }
        [ LocalizedDescription("LD_GroupSettings_P_SlidingGroupOrientation")]
        [ LocalizedCategory("LC_Appearance")]
        [ DefaultValue( DefaultableOrientation.Default ) ]
        public DefaultableOrientation SlidingGroupOrientation
        {
            get { return this.slidingGroupOrientation; }
            set
            {
                if ( this.slidingGroupOrientation != value )
                {
                    if ( !System.Enum.IsDefined( typeof( DefaultableOrientation ), value ) )
                        throw new InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableOrientation ) );

                    this.slidingGroupOrientation = value;
                    this.NotifyPropChange( PropertyIds.SlidingGroupOrientation );
                }
            }
        }
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [ LocalizedDescription("LD_GroupSettings_P_TabAreaAppearance")]
        [ LocalizedCategory("LC_Appearance")]
        public AppearanceBase TabAreaAppearance
        {
            // The getter has side effects. The first read creates and subscribes the holder, and
            // every read with a manager attached re-points the holder at the manager's Appearances
            // collection.
            get
            {
                if (this.tabAreaAppearanceHolder == null)
                {
                    this.tabAreaAppearanceHolder = new AppearanceHolder( );
                    this.tabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if ( null != this.manager )
                    this.tabAreaAppearanceHolder.Collection = this.manager.Appearances;

                return this.tabAreaAppearanceHolder.Appearance;
            }
            set
            {
                // The setter proceeds when there is no holder yet, when the holder has no
                // appearance, or when the new value differs. Assigning the current appearance
                // again therefore does nothing.
                if ( this.tabAreaAppearanceHolder == null || !this.tabAreaAppearanceHolder.HasAppearance || value != this.tabAreaAppearanceHolder.Appearance )
                {
                    if ( this.tabAreaAppearanceHolder == null)
                    {
                        this.tabAreaAppearanceHolder = new AppearanceHolder( );
                        this.tabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if ( null != this.manager )
                        this.tabAreaAppearanceHolder.Collection = this.manager.Appearances;

                    this.tabAreaAppearanceHolder.Appearance = value;
                    this.NotifyPropChange( PropertyIds.TabAreaAppearance );
                }
            }
        }
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasTabAreaAppearance
        {
            // This is true only when a holder exists and actually holds an appearance. A holder
            // created merely by reading TabAreaAppearance does not count.
            get { return this.tabAreaAppearanceHolder != null && this.tabAreaAppearanceHolder.HasAppearance; }
        }
        protected bool ShouldSerializeTabAreaAppearance()
        {
            // HasTabAreaAppearance is checked first, so the holder is known to be non-null before
            // ShouldSerialize is called on it.
            return this.HasTabAreaAppearance && this.tabAreaAppearanceHolder.ShouldSerialize();
        }
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetTabAreaAppearance()
        {
            // The notification fires only when there was an appearance to clear.
            if (this.HasTabAreaAppearance)
            {
                this.tabAreaAppearanceHolder.Reset();
                this.NotifyPropChange( PropertyIds.TabAreaAppearance );
            }
        }
        [ LocalizedDescription("LD_GroupSettings_P_TabLocation")]
        [ LocalizedCategory("LC_Appearance")]
		[ DefaultValue( Location.Default ) ]
        public Location TabLocation
        {
            get { return this.tabLocation; }
            set
            {
                if ( this.tabLocation != value )
                {
                    if ( !System.Enum.IsDefined( typeof( Location ), value ) )
                        throw new InvalidEnumArgumentException( "value", (int)value, typeof( Location ) );

                    this.tabLocation = value;
                    this.NotifyPropChange( PropertyIds.TabLocation );
                }
            }
        }
        [ LocalizedDescription("LD_GroupSettings_P_TabSizing")]
        [ LocalizedCategory("LC_Appearance")]
        [ DefaultValue( TabSizing.Default ) ]
        public TabSizing TabSizing
        {
            get { return this.tabSizing; }
            set
            {
                if ( this.tabSizing != value )
                {
                    if ( !System.Enum.IsDefined( typeof( TabSizing ), value ) )
                        throw new InvalidEnumArgumentException( "value", (int)value, typeof( TabSizing ) );

                    this.tabSizing = value;
                    this.NotifyPropChange( PropertyIds.TabSizing );
                }
            }
        }
        [ LocalizedDescription("LD_GroupSettings_P_TabStyle")]
        [ LocalizedCategory("LC_Appearance")]
        [ DefaultValue( TabStyle.Default ) ]
        public TabStyle TabStyle
        {
            get { return this.tabStyle; }
            set
            {
                if ( this.tabStyle != value )
                {
                    if ( !System.Enum.IsDefined( typeof( TabStyle ), value ) )
                        throw new InvalidEnumArgumentException( "value", (int)value, typeof( TabStyle ) );

                    this.tabStyle = value;
                    this.NotifyPropChange( PropertyIds.TabStyle );
                }
            }
        }
        /// <summary>
        /// True if any setting differs from its Default member or the tab-area appearance needs
        /// saving. Tag is not considered here.
        /// </summary>
        public bool ShouldSerialize()
        {
            return this.CaptionLocation != Location.Default
                || this.CloseButtonBehavior != CloseButtonBehavior.Default
                || this.PinButtonBehavior != PinButtonBehavior.Default
                || this.SlidingGroupButtonStyle != UIElementButtonStyle.Default
                || this.TabLocation != Location.Default
                || this.TabSizing != TabSizing.Default
                || this.ShouldSerializeTabAreaAppearance()
                || this.SlidingGroupOrientation != DefaultableOrientation.Default
                || this.TabStyle != TabStyle.Default;
        }
        /// <summary>
        /// Clears the appearance and tag first, then assigns each Default through its public
        /// setter. Each property that actually changes raises its own notification.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced )]
        public void Reset()
        {
            this.ResetTabAreaAppearance();
            this.ResetTag();
            this.CaptionLocation = Location.Default;
            this.CloseButtonBehavior = CloseButtonBehavior.Default;
            this.PinButtonBehavior = PinButtonBehavior.Default;
            this.SlidingGroupButtonStyle = UIElementButtonStyle.Default;
            this.SlidingGroupOrientation = DefaultableOrientation.Default;
            this.TabLocation = Location.Default;
            this.TabSizing = TabSizing.Default;
            this.TabStyle = TabStyle.Default;
        }
        /// <summary>
        /// Attaching the same manager again is a no-op. Passing null detaches the manager.
        /// </summary>
        internal void InitControl(UltraDockManager manager)
        {
            if ( manager == this.manager )
                return;

            this.manager = manager;
        }
        /// <summary>
        /// Calls Reset first, so the target raises notifications for any values it had, and a null
        /// source leaves everything at its defaults.
        /// </summary>
        protected internal void InitializeFrom( GroupSettings source )
        {
            this.Reset();

            if ( source == null )
                return;

            if ( source.HasTabAreaAppearance )
            {
                // Reading TabAreaAppearance forces the holder to exist and be subscribed before it
                // is filled. GC.KeepAlive only consumes the unused return value.
                GC.KeepAlive( this.TabAreaAppearance );
                this.tabAreaAppearanceHolder.InitializeFrom( source.tabAreaAppearanceHolder );
            }
            else if ( this.HasTabAreaAppearance )
                this.tabAreaAppearanceHolder.Reset();

            // Fields are assigned directly rather than through the setters, so copying skips
            // Enum.IsDefined validation and raises no per-property notifications.
            this.captionLocation		= source.CaptionLocation;
            this.closeButtonBehavior	= source.CloseButtonBehavior;
            this.pinButtonBehavior	= source.PinButtonBehavior;
            slidingGroupButtonStyle		= source.SlidingGroupButtonStyle;
            slidingGroupOrientation		= source.SlidingGroupOrientation;
            tabLocation					= source.TabLocation;
            tabSizing					= source.TabSizing;
            tabStyle					= source.TabStyle;

            // The tag is copied only when the source marks it for serialization. Otherwise it
            // keeps the value Reset gave it.
            if (source.ShouldSerializeTag())
                tagValue = source.Tag;
        }
        /// <summary>
        /// Only changes whose source is the holder's root appearance are forwarded. They are
        /// re-raised as a TabAreaAppearance change with the original change nested inside.
        /// </summary>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
            if ( this.HasTabAreaAppearance && propChange.Source == this.tabAreaAppearanceHolder.RootAppearance )
                this.NotifyPropChange( PropertyIds.TabAreaAppearance, propChange );
        }
        /// <summary>
        /// Detaches from the manager and unsubscribes from the holder before resetting it. This way
        /// the reset raises nothing back into this object. The base cleanup runs last.
        /// </summary>
        protected override void OnDispose()
        {
            this.manager				= null;

            if ( this.tabAreaAppearanceHolder != null)
            {
                this.tabAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.tabAreaAppearanceHolder.Reset( );
                this.tabAreaAppearanceHolder = null;
            }

			base.OnDispose ();
        }
        /// <summary>
        /// Extension point called at the end of ISerializable.GetObjectData. The base version
        /// writes nothing.
        /// </summary>
        [ SecurityPermission( SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter ) ]
        protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
        {
        }
        /// <summary>
        /// Extension point for derived classes, called after the base deserialization callback has
        /// re-subscribed the appearance holder.
        /// </summary>
        protected virtual void OnDeserialization( object sender )
        {
        }
        void IDeserializationCallback.OnDeserialization( object sender )
        {
            // A holder created by the deserialization constructor has no handler attached yet.
            // Without this subscription, changes to a deserialized tab-area appearance would not
            // raise notifications.
            if ( this.tabAreaAppearanceHolder != null )
                this.tabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            this.OnDeserialization( sender );
        }
    }
}
