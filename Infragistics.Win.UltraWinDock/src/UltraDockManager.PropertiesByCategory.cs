using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinDock;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinDock
{
	public partial class UltraDockManager : UltraComponentControlManagerBase, 
									IUltraLicensedComponent,                        
									ISerializable,
									IDeserializationCallback,
									IImageListProvider,
									ISupportInitialize,
									System.Configuration.IPersistComponentSettings
	{
		#region Appearances

		#region SplitterBarAppearance		

		/// <summary>
		/// Resets the setting of the <see cref="SplitterBarAppearance"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSplitterBarAppearance() 
		{
			// With no appearance there is nothing to reset, so no repaint and no change
			// notification happen.
			if ( false == this.HasSplitterBarAppearance )
				return;

			this.splitterBarAppearanceHolder.Reset();

			this.InvalidateControls();

			NotifyPropChange(PropertyIds.SplitterBarAppearance);
		}

		#endregion //SplitterBarAppearance


		#region UnpinnedTabAreaAppearance
		
		/// <summary>
		/// Returns or sets the object that controls the appearance of the tab area for unpinned panes.
		/// </summary>
		/// <remarks>
		/// <para class="note">Accessing this property will automatically create the default object that controls the appearance. To determine if this object has been created and properties have had values set, use the <see cref="HasUnpinnedTabAreaAppearance"/> property.</para>
		/// </remarks>
		/// <seealso cref="HasUnpinnedTabAreaAppearance"/>
		/// <seealso cref="ResetUnpinnedTabAreaAppearance"/>
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraDockManager_P_UnpinnedTabAreaAppearance")]
		public Infragistics.Win.AppearanceBase UnpinnedTabAreaAppearance
		{
			get
			{
				// Reading this property creates the holder if it does not exist yet, so a plain
				// get makes HasUnpinnedTabAreaAppearance's holder non-null even though nothing has
				// been set.
				if ( this.unpinnedTabAreaAppearanceHolder == null )
				{
					this.unpinnedTabAreaAppearanceHolder = new AppearanceHolder();
					this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged	+= this.SubObjectPropChangeHandler;
				}

				// The holder is pointed at the current Appearances collection on every access, in
				// case that collection has been replaced since the holder was created.
				this.unpinnedTabAreaAppearanceHolder.Collection = this.Appearances;
		
				return this.unpinnedTabAreaAppearanceHolder.Appearance;
			}
			set 
			{
				// The assignment is skipped only when an appearance already exists and is the same
				// object; assigning the same value to an empty holder still stores it and raises
				// the change.
				if ( this.unpinnedTabAreaAppearanceHolder == null ||
					 false == this.unpinnedTabAreaAppearanceHolder.HasAppearance ||
					 value != this.unpinnedTabAreaAppearanceHolder.Appearance )
				{
					// The holder is created here in the same way as in the getter, so the change
					// handler is attached exactly once.
					if ( this.unpinnedTabAreaAppearanceHolder == null )
					{
						this.unpinnedTabAreaAppearanceHolder = new AppearanceHolder();
						this.unpinnedTabAreaAppearanceHolder.SubObjectPropChanged	+= this.SubObjectPropChangeHandler;
					}

					this.unpinnedTabAreaAppearanceHolder.Collection = this.Appearances;

					this.unpinnedTabAreaAppearanceHolder.Appearance = value;

					this.InvalidateUnpinnedTabAreas(true, false);

					NotifyPropChange(PropertyIds.UnpinnedTabAreaAppearance);
				}
			}
		}

		/// <summary>
		/// Returns True if the <see cref="UnpinnedTabAreaAppearance"/> property 
		/// has been set.
		/// </summary>
		/// <seealso cref="UnpinnedTabAreaAppearance"/>
		/// <seealso cref="ResetUnpinnedTabAreaAppearance"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasUnpinnedTabAreaAppearance
		{
			get
			{
				// Both checks are needed: a holder created by the getter alone exists but reports
				// no appearance.
				return this.unpinnedTabAreaAppearanceHolder != null && this.unpinnedTabAreaAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="UnpinnedTabAreaAppearance"/> should be serialized.
		/// </summary>
		/// <seealso cref="UnpinnedTabAreaAppearance"/>
		protected bool ShouldSerializeUnpinnedTabAreaAppearance()	
		{
			// An appearance can exist and still have nothing worth writing, so the holder decides
			// as well.
			return this.HasUnpinnedTabAreaAppearance && this.unpinnedTabAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the setting of the <see cref="UnpinnedTabAreaAppearance"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetUnpinnedTabAreaAppearance() 
		{
			// Resetting an appearance that was never set is a no-op and raises no change
			// notification.
			if ( this.HasUnpinnedTabAreaAppearance == false )
				return;

			this.unpinnedTabAreaAppearanceHolder.Reset();

			this.InvalidateUnpinnedTabAreas(true, false);

			NotifyPropChange(PropertyIds.UnpinnedTabAreaAppearance);
		}

		#endregion UnpinnedTabAreaAppearance
	
		#endregion //Appearances

		#region Public Properties

		#region Appearance Category		

		#region ShowDisabledButtons

		/// <summary>
		/// Specifies whether disabled caption buttons will be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Captions can have a set of buttons which correspond to the items in the <see cref="Caption.Buttons"/> collection.
		///  These buttons can be enabled or disabled via their <see cref="UIElement.Enabled"/> properties, and when disabled they will be drawn 
		///  with a light appearance, indicating that they are not currently clickable. However there may be situations where its 
		///  desirable to not display the disabled buttons, and this property governs whether or not they will be displayed.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraDockManager_P_ShowDisabledButtons"),
		DefaultValue(true)]
		public bool ShowDisabledButtons
		{
			get { return this.showDisabledButtons; }
			set 
			{
				if (this.showDisabledButtons == value)
					return;

				this.showDisabledButtons = value;

				// invalidate any of the ui elements that may have disabled buttons
				this.DirtyChildElements();

				this.NotifyPropChange(PropertyIds.ShowDisabledButtons);
			}
		}

		#endregion //ShowDisabledButtons
		#region CaptionButtonAlignment

		/// <summary>
		/// Returns/sets the alignment of the pane caption buttons
		/// </summary>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraDockManager_P_CaptionButtonAlignment"),
		DefaultValue(CaptionButtonAlignment.Far)]
		public CaptionButtonAlignment CaptionButtonAlignment
		{
			get { return this.captionButtonAlignment; }
			set 
			{
				if ( this.captionButtonAlignment == value )
					return;

				// Values cast from integers that are outside the enumeration are rejected before
				// they are stored.
				if ( false == Enum.IsDefined( typeof(CaptionButtonAlignment), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException("value",(int)value,typeof(CaptionButtonAlignment));

				this.captionButtonAlignment = value;

				this.InvalidatePaneControls( true, false, true );

				this.NotifyPropChange(PropertyIds.CaptionButtonAlignment);
			}
		}
		#endregion //CaptionButtonAlignment		

		#region CaptionStyle

		/// <summary>
		/// Returns and sets the <see cref="Infragistics.Win.UltraWinDock.CaptionStyle"/> 
		/// to use for drawing this control
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> You should consider using the <see cref="WindowStyle"/> 
		/// to set the <see cref="Infragistics.Win.UltraWinDock.WindowStyle"/> instead.</p>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraDockManager_P_CaptionStyle"),
		  DefaultValue(CaptionStyle.Default)]
		public CaptionStyle CaptionStyle
		{
			get { return this.captionStyle; }
			set 
			{
				if ( this.captionStyle == value )
					return;

				this.captionStyle = value;

				// Only do property invalidation if the component is not initializing
				if ( false == this.IsInitializing )
				{
					this.InvalidatePaneControls( true, false, true );

					// The tab managers are told which kind of tab change this property causes so
					// they can refresh only what that change needs.
					this.DirtyTabManagers( Utilities.GetTabChangeType(PropertyIds.CaptionStyle) );
				}

				this.NotifyPropChange(PropertyIds.CaptionStyle);
			}
		}

		/// <summary>
		/// Returns the resolved <see cref="Infragistics.Win.UltraWinDock.CaptionStyle"/> 
		/// where the <see cref="Infragistics.Win.UltraWinDock.CaptionStyle.Default"/> 
		/// is resolved based on the current value of the 
		/// <see cref="UltraDockManager.WindowStyle"/>
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CaptionStyle CaptionStyleResolved
		{
			get
			{
				object captionStyle;

				// The resolved value is looked up in the style cache first; the switch runs only
				// on a miss, and its result is stored for later reads.
				if (!StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.CaptionStyle, out captionStyle ) )
				{ 
				
					// Default is mapped through the resolved window style. For example,
					// WindowStyle.Office2003 with captionStyle left at Default resolves to
					// CaptionStyle.Office2003, while an explicit captionStyle is kept as set.
					switch ( this.WindowStyleResolved ) 
					{ 
						case Infragistics.Win.UltraWinDock.WindowStyle.VC6:
							captionStyle = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.CaptionStyle,
								this.captionStyle, CaptionStyle.Default, CaptionStyle.VC6);
							break;
						case Infragistics.Win.UltraWinDock.WindowStyle.Windows:
							captionStyle = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.CaptionStyle,
								this.captionStyle, CaptionStyle.Default, CaptionStyle.Windows);
							break;
						case Infragistics.Win.UltraWinDock.WindowStyle.Office2003:
							captionStyle = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.CaptionStyle,
								this.captionStyle, CaptionStyle.Default, CaptionStyle.Office2003);
							break;
						case Infragistics.Win.UltraWinDock.WindowStyle.VisualStudio2005:
							captionStyle = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.CaptionStyle,
								this.captionStyle, CaptionStyle.Default, CaptionStyle.VisualStudio2005);
							break;
						case Infragistics.Win.UltraWinDock.WindowStyle.Office2007:
							captionStyle = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.CaptionStyle,
								this.captionStyle, CaptionStyle.Default, CaptionStyle.Office2007);
							break;
                        case Infragistics.Win.UltraWinDock.WindowStyle.VisualStudio2008:
                            captionStyle = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.CaptionStyle,
                                this.captionStyle, CaptionStyle.Default, CaptionStyle.VisualStudio2008);
                            break;
						// Every window style without a case of its own, including VSNet, falls
						// back to the VSNet caption style.
						default:
							captionStyle = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.CaptionStyle,
								this.captionStyle, CaptionStyle.Default, CaptionStyle.VSNet);
							break;

					}
				}
  
				return (CaptionStyle) captionStyle;
			}
		}

		internal bool IsVCStyleCaption
		{
			get
			{
				CaptionStyle captionStyle = this.CaptionStyleResolved;

				// Only a resolved VC6 caption counts, so Default counts when the window style
				// resolves to VC6.
				if ( captionStyle != CaptionStyle.VC6 )
					return false;

				return true;
			}
		}
		#endregion //CaptionStyle
		
		#region CaptionButtonStyle
		/// <summary>
		/// Returns or sets the <see cref="UIElementButtonStyle"/> to be used when drawing the pane caption buttons.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraDockManager_P_CaptionButtonStyle")]
		[DefaultValue(UIElementButtonStyle.Default)]
		public UIElementButtonStyle CaptionButtonStyle
		{
#pragma warning disable 1591
			get { return captionButtonStyle; }
			set
			{
                if (value == captionButtonStyle)
                    return;

				if (false == Enum.IsDefined(typeof(Infragistics.Win.UIElementButtonStyle), value))
				{
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(Infragistics.Win.UIElementButtonStyle));
                }

				this.captionButtonStyle = value;
                this.DirtyChildElements();
                
                NotifyPropChange(PropertyIds.CaptionButtonStyle);
			}
        }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementButtonStyle CaptionButtonStyleResolved
        {
            get
            {
                object buttonStyle;

                // The default button style depends on the resolved caption style, so changing
                // WindowStyle or CaptionStyle can change which button look is used here.
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ButtonStyleCaptionButton, out buttonStyle))
                {
                    UIElementButtonStyle defaultButtonStyle;

                    switch (this.CaptionStyleResolved)
                    {
                        // Windows and VC6 captions share the older 3D button look.
                        case CaptionStyle.Windows:
                        case CaptionStyle.VC6:
                            defaultButtonStyle = UIElementButtonStyle.Button3DOldStyle;
                            break;
                        case CaptionStyle.Office2003:
                            defaultButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
                            break;
                        case CaptionStyle.Office2007:
                            defaultButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
                            break;
                        case CaptionStyle.VisualStudio2005:
                            defaultButtonStyle =  UIElementButtonStyle.VisualStudio2005Button;
                            break;
                        case CaptionStyle.VisualStudio2008:
                            defaultButtonStyle =  UIElementButtonStyle.WindowsVistaButton;
                            break;
                        default:
                            defaultButtonStyle = UIElementButtonStyle.PopupBorderless;
                            break;
                    }
                    buttonStyle = StyleUtils.CacheButtonStylePropertyValue(this, StyleUtils.CachedProperty.ButtonStyleCaptionButton, StyleUtils.Role.PaneCaptionButton, this.captionButtonStyle, defaultButtonStyle);
                }

                // The cached style is adjusted for flat mode on every read, after the cache
                // lookup, so a change to flat mode takes effect without clearing this cache.
                return DrawUtility.AdjustedButtonStyle((UIElementButtonStyle)buttonStyle, this.UseFlatModeResolved);
            } 

        }
#pragma warning restore 1591
        #endregion //CaptionButtonStyle

		#region HotTracking

		/// <summary>
		/// Gets or sets a value indicating whether items are to be highlighted as the mouse pointer passes over them.
		/// </summary>
		[LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraDockManager_P_HotTracking"),
		DefaultValue(true)]
		public bool HotTracking
		{
			get { return this.hotTracking; }
			set 
			{
				if ( this.hotTracking == value )
					return;

				this.hotTracking = value;

				// Only the pane that is hot tracked right now is repainted, because it is the only
				// one drawn with a highlight; if no pane has an element, nothing is repainted.
				if ( this.hotTrackingPane != null )
				{
					UIElement paneElem = this.hotTrackingPane.Element;

					if ( paneElem != null )
						paneElem.Invalidate( );
				}
			
				this.NotifyPropChange(PropertyIds.HotTracking);
			}
		}

		#endregion //HotTracking		
	
		#region ImageTransparentColor

		/// <summary>
		/// Determines which color in the images is transparent.
		/// </summary>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraDockManager_P_ImageTransparentColor")]
		public Color ImageTransparentColor
			{
			get { return this.imageTransparentColor; }
			set
				{
				if ( this.imageTransparentColor == value )
					return;
					

				this.imageTransparentColor = value;
				this.DirtyChildElements();
					
				NotifyPropChange(PropertyIds.ImageTransparentColor);
				}
			}

		/// <summary>
		/// Returns true if the <see cref="ImageTransparentColor"/> should be serialized.
		/// </summary>
		protected bool ShouldSerializeImageTransparentColor()
		{
			// Transparent is treated as the default, so only other colors are written out.
			return this.ImageTransparentColor != System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// Resets the <see cref="ImageTransparentColor"/> to its default value.
		/// </summary>
		public void ResetImageTransparentColor()
		{
			// Reset goes through the property setter, so it repaints and notifies only if the
			// color actually changes.
			this.ImageTransparentColor = System.Drawing.Color.Transparent;
		}
		#endregion // ImageTransparentColor		
	
		#region WindowStyle

		/// <summary>
		/// Returns and sets the <see cref="Infragistics.Win.UltraWinDock.WindowStyle"/>
		/// to use for drawing this control
		/// </summary>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraDockManager_P_WindowStyle"),
		  DefaultValue(WindowStyle.Default)]
		public WindowStyle WindowStyle
		{
			get { return this.windowStyle; }
			set 
			{
				if ( this.windowStyle == value )
					return;

				this.windowStyle = value;

				// Only do property invalidation if the component is not initializing
				if ( false == this.IsInitializing )
				{
					this.InvalidatePaneControls( true, false, true );

					this.DirtyTabManagers( Utilities.GetTabChangeType(PropertyIds.WindowStyle) );
				}

				this.NotifyPropChange(PropertyIds.WindowStyle);
			}
		}

		/// <summary>
		/// Returns the resolved <see cref="Infragistics.Win.UltraWinDock.WindowStyle"/> 
		/// where the <b>WindowStyle.Default</b> 
		/// is resolved based on the current value of the application <see cref="AppStyling.ControlStyleResolved"/> property.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public WindowStyle WindowStyleResolved
		{
			get
			{
				object windowStyle;

				// The window style resolves in two steps: a style value from application styling
				// is considered first, then this.WindowStyle, and Default finally becomes VSNet.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.WindowStyle, out windowStyle ) )
				{
					windowStyle = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.WindowStyle,
						StyleUtils.GetWindowStyle(this, StyleUtils.CustomProperty.WindowStyle), 
						this.WindowStyle,
						WindowStyle.Default,WindowStyle.VSNet);
				}

				return (WindowStyle) windowStyle;
			}
		}

		#endregion //WindowStyle		

		#region VerticalCaptionGrabHandleHeight
		/// <summary>
		/// Gets or sets the height (in pixels) of the grab handles for dockable panes and auto-hide controls on left and right sides.
		/// </summary>
		[ LocalizedCategory("LC_Layout"),
		  LocalizedDescription("LD_UltraDockManager_P_VerticalCaptionGrabHandleHeight"),
		  DefaultValue(UnsetGrabHandleExtent) ]
		public int VerticalCaptionGrabHandleHeight
		{
			get { return this.verticalCaptionGrabHandleHeight;}
			set
			{
				if ( value != this.verticalCaptionGrabHandleHeight )
				{
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( "value", value, Shared.SR.GetString("InvalidGrabHandleExtent") );

					this.verticalCaptionGrabHandleHeight = value;	

					// Controls are repainted only after initialization; the notification is raised
					// in either case.
					if ( false == this.IsInitializing )
					{
						this.InvalidateAutoHideControl( true, false );

						this.InvalidatePaneControls( true, false, true );
					}

					this.NotifyPropChange( PropertyIds.VerticalCaptionGrabHandleHeight );
				}
			}
		}

		/// <summary>
		/// Returns the resolved height (in pixels) of the grab handles for dockable panes and auto-hide controls on left and right sides.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int VerticalCaptionGrabHandleHeightResolved
		{
			get
			{
				object res;

				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.VerticalCaptionGrabHandleHeight, out res ) )
				{
					// An unset height of 0 resolves to 3 pixels, so 0 means "use the default"
					// rather than "no grab handle".
					res = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.VerticalCaptionGrabHandleHeight,
														 this.verticalCaptionGrabHandleHeight, UnsetGrabHandleExtent, 3 );
				}

				return (int) res;
			}
		}
		#endregion //VerticalCaptionGrabHandleHeight

		#region HorizontalCaptionGrabHandleWidth
		/// <summary>
		/// Gets or sets the width (in pixels) of the grab handles for dockable panes and auto-hide controls on top and bottom sides.
		/// </summary>
		[ LocalizedCategory("LC_Layout"),
		  LocalizedDescription("LD_UltraDockManager_P_HorizontalCaptionGrabHandleWidth"),
		  DefaultValue(UnsetGrabHandleExtent) ]
		public int HorizontalCaptionGrabHandleWidth
		{
			get { return this.horizontalCaptionGrabHandleWidth;}
			set
			{
				if ( value != this.horizontalCaptionGrabHandleWidth )
				{
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( "value", value, Shared.SR.GetString("InvalidGrabHandleExtent") );

					this.horizontalCaptionGrabHandleWidth = value;

					if ( false == this.IsInitializing )
					{
						this.InvalidateAutoHideControl( true, false );

						this.InvalidatePaneControls( true, false, true );
					}

					this.NotifyPropChange( PropertyIds.HorizontalCaptionGrabHandleWidth );
				}
			}
		}

		#endregion //HorizontalCaptionGrabHandleWidth

		#endregion //Appearance Category

		#region Behavior Category		

		#region AnimationEnabled

		/// <summary>
		/// Specifies whether animation is used when expanding and collapsing auto-hide panes.
		/// </summary>
		[ LocalizedCategory("LC_Behavior"),
		  LocalizedDescription("LD_UltraDockManager_P_AnimationEnabled"),
		  DefaultValue(true)]
		public bool AnimationEnabled
		{
			get { return this.animationEnabled; }
			set
			{
				if ( this.animationEnabled == value )
					return;

				this.animationEnabled = value;

				this.NotifyPropChange(PropertyIds.AnimationEnabled);
			}
		}
		#endregion //AnimationEnabled
			
		#region AnimationSpeed

		/// <summary>
		/// Specifies the speed of animation used when opening and closing 
		/// auto-hide panes.
		/// </summary>
		[ LocalizedCategory("LC_Behavior"),
		  LocalizedDescription("LD_UltraDockManager_P_AnimationSpeed"),
		  DefaultValue(AnimationSpeed.StandardSpeed)]
		public AnimationSpeed AnimationSpeed
		{
			get { return this.animationSpeed; }
			set
			{
				if ( this.animationSpeed == value )
					return;

				if ( false == System.Enum.IsDefined( typeof(AnimationSpeed), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException("value",(int)value,typeof(AnimationSpeed));

				this.animationSpeed = value;

				this.NotifyPropChange(PropertyIds.AnimationSpeed);
			}
		}
		#endregion //AnimationSpeed

		#region AllowDrop

		/// <summary>
		/// Specifies if dropping is allowed on the docking manager.
		/// </summary>
		[ LocalizedCategory("LC_DragDrop"),
		LocalizedDescription("LD_UltraDockManager_P_AllowDrop"),
		DefaultValue(true)]
		public bool AllowDrop
		{
			get { return this.allowDrop; }
			set
			{
				if ( this.allowDrop == value )
					return;

				this.allowDrop = value;

				// We need to do extra work when this property is set because the
				// default Form.AllowDrop property is being superceeded
				this.InitializeAllowDrop(value);

				this.NotifyPropChange(PropertyIds.AllowDrop);
			}
		}
		#endregion // AllowDrop

		#region DragWindowColor

		/// <summary>
		/// Returns or sets the color for the drag window. NOTE: This 
		/// property does not effect themed windows. 
		/// </summary>
		/// <seealso cref="ResetDragWindowColor"/>
		/// <seealso cref="ShouldSerializeDragWindowColor"/>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraDockManager_P_DragWindowColor") ]
		public Color DragWindowColor
		{
			get { return this.dragWindowColor; }
			set
			{
				if ( this.dragWindowColor == value )
					return;
					
				this.dragWindowColor = value;
				
				this.NotifyPropChange( PropertyIds.DragWindowColor );
			}
		}
        
		/// <summary>
		/// Determines whether the <see cref="DragWindowColor"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="DragWindowColor"/> property has changed since it was initialized; otherwise, false.</returns>
		/// <seealso cref="ResetDragWindowColor"/>
		/// <seealso cref="DragWindowColor"/>
		protected bool ShouldSerializeDragWindowColor() 
		{
			// Any color other than the default constant is written out; Reset assigns that same
			// constant.
			return ( this.dragWindowColor != DragWindowColorDefault );
		}
		
		/// <summary>
		/// Resets the <see cref="DragWindowColor"/> property to its default value.
		/// </summary>
		/// <seealso cref="ShouldSerializeDragWindowColor"/>
		/// <seealso cref="DragWindowColor"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDragWindowColor() 
		{
			this.DragWindowColor = UltraDockManager.DragWindowColorDefault;
		}
		
		#endregion //DragWindowColor

		#region DragWindowOpacity

		/// <summary>
		/// Returns or sets a value between 0.0 (transparent) and 1.0 (opaque) representing the opacity of the dragging window.
		/// </summary>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraDockManager_P_DragWindowOpacity"),
		  DefaultValue(DragWindowOpacityDefault) ]
		public double DragWindowOpacity
		{
			get { return this.dragWindowOpacity; }
			set
			{
				if ( this.dragWindowOpacity == value )
					return;

				// NaN and the infinities are listed explicitly; together with the range test they
				// limit the value to the closed interval 0.0 to 1.0, so 0.0 and 1.0 are both
				// accepted.
				if ( double.NaN == value || double.NegativeInfinity == value || 
					 double.PositiveInfinity == value || value < 0.0 || 
					 value > 1.0 )
				    throw new ArgumentOutOfRangeException( "value", value, Shared.SR.GetString("LE_V2_Exception_70") );
	
				this.dragWindowOpacity = value;

				this.NotifyPropChange(PropertyIds.DragWindowOpacity);
			}
		}

		#endregion //DragWindowOpacity

		#region SplitterBarWidth

		/// <summary>
		/// Returns or sets the thickness (in pixels) of the splitter bars between dockable panes.
		/// </summary>
		[ DefaultValue(SplitterBarWidthDefault),
		  LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraDockManager_P_SplitterBarWidth") ]
		public int SplitterBarWidth
		{
			get { return this.splitterBarWidth; }
			set
			{
				if ( this.splitterBarWidth == value )
					return;
	
				// Negative widths are clamped to 0 instead of being rejected; for example, -3 is
				// stored as 0.
				this.splitterBarWidth = Math.Max( 0, value );

				this.DirtyChildElements();

				this.NotifyPropChange(PropertyIds.SplitterBarWidth);
			}
		}

        #endregion //SplitterBarWidth
            
        #region ContainerControl

        /// <summary>
		/// Returns or sets the host control that contains the <see cref="DockableWindow"/> and/or <see cref="DockableControlPane"/> objects managed by this <see cref="UltraDockManager"/>.
		/// </summary>
        [ Browsable(false),
          DefaultValue( null ) ]  
		public ContainerControl HostControl
		{
			get 
			{ 
				return this.hostControl; 
			}
			set
			{
				// Assigning the same container again returns at once, so the teardown and
				// re-registration below run only when the host really changes.
				if ( value == this.hostControl )
					return;

				// Call this first.
				this.UninitializeComponent();

				// remove this from the registered list on the old container control
				//
				if ( this.hostControl != null )
					DockingAreaManager.UnregisterDockingAreaParent(this.hostControl);

				this.RemoveMessageFilter();

				this.hostControl = value;

				// A null host leaves the manager detached: nothing is registered, no message
				// filter is added, and the component is not initialized again.
				if ( this.hostControl != null )
				{
					// add this to the registered list on the new container control
					//
					DockingAreaManager.RegisterDockingAreaParent(this.hostControl);

					// The component is rebuilt against the new host only once initialization has
					// finished; during designer or serialized setup that work is left for the end
					// of initialization.
					if ( this.IsInitialized )
						this.InitializeComponent();

					// The message filter is installed only when the host is a Form, so a plain
					// container control gets docking-area registration but no filter.
					if (this.hostControl is Form)
						this.AddMessageFilter();

				}
			}
		}

        #endregion //ContainerControl	

        #region DockAreaLayoutStyle

        /// <summary>
        /// A value from the <b>DockAreaLayoutStyle</b> enumeration that specifies how additional dock areas will be created when dock 
        /// operations are performed. 
        /// </summary>
        [ DefaultValue(DockAreaLayoutStyle.Standard),
          LocalizedCategory("LC_Layout"),
          LocalizedDescription("LD_UltraDockManager_P_LayoutStyle") ]
        public DockAreaLayoutStyle LayoutStyle
        {
            get { return this.layoutStyle; }
            set
            {
                if ( this.layoutStyle == value )
                    return;

                if ( false == Enum.IsDefined( typeof(DockAreaLayoutStyle), value ) )
                    throw new System.ComponentModel.InvalidEnumArgumentException("value",(int)value,typeof(DockAreaLayoutStyle));

                this.layoutStyle = value;

                // The fill pane is checked only after initialization, once the panes it depends on
                // exist.
                if ( false == this.IsInitializing )
                    this.VerifyFillPane( true );

                this.NotifyPropChange(PropertyIds.LayoutStyle);
            }
        }

        #endregion //DockAreaLayoutStyle

        #region CompressUnpinnedTabs

        /// <summary>
        /// Returns or sets a value indicating if unpinned tabs are compressed or not.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The UnpinnedTabs have a couple properties to affect how they look
        /// and behave: AllowSizing and CompressUnpinnedTabs.
        /// If AllowSizing is Free, CompressUnpinnedTabs is ignored and users can freely 
        /// resize the unpinned tabs.
        /// If AllowSizing is Default (which resolves to "FreeWithinGroup"),
        /// then if CompressUnpinnedTabs is False, the unpinned
        /// tabs will be bigger, but non-resizable. If CompressUnpinnedTabs
        /// is True, then the unpinned tabs are drawn more compactly so it appears
        /// that more can fit in the same amount of space, but they are not.
        /// </para>
        /// </remarks>
        /// <seealso cref="UnpinnedTabStyleResolved"/>
        /// <seealso cref="UnpinnedTabHoverAction"/>
        [ LocalizedCategory("LC_Appearance"),
          LocalizedDescription("LD_UltraDockManager_P_CompressUnpinnedTabs"),
          DefaultValue(true)]  
        public bool CompressUnpinnedTabs
        {
            get { return this.compressUnpinnedTabs; }
            set
            {
                if ( this.compressUnpinnedTabs == value )
                    return;

                this.compressUnpinnedTabs = value;

                // While initializing, the tab managers are not dirtied; the notification is still
                // raised.
                if ( false == this.IsInitializing )
                {
                    this.DirtyUnpinnedTabManagers( Utilities.GetTabChangeType(PropertyIds.CompressUnpinnedTabs) );

                    this.InvalidateUnpinnedTabAreas(true, true);
                }

                this.NotifyPropChange(PropertyIds.CompressUnpinnedTabs);
            }
        }

        #endregion //CompressUnpinnedTabs        

        #region UnpinnedTabStyle

        /// <summary>
        /// Specifies the <see cref="Infragistics.Win.UltraWinTabs.TabStyle"/> to use for the unpinned tabs
        /// </summary>
        /// <remarks>
        /// <para class="knowsAbout"><seealso cref="Infragistics.Win.UltraWinTabs.TabStyle"/> for more information.</para>
        /// <para class="body">
        /// The UnpinnedTabs have a couple properties to affect how they look
        /// and behave: AllowSizing and CompressUnpinnedTabs.
        /// If AllowSizing is Free, CompressUnpinnedTabs is ignored and users can freely 
        /// resize the unpinned tabs.
        /// If AllowSizing is Default (which resolves to "FreeWithinGroup"),
        /// then if CompressUnpinnedTabs is False, the unpinned
        /// tabs will be bigger, but non-resizable. If CompressUnpinnedTabs
        /// is True, then the unpinned tabs are drawn more compactly so it appears
        /// that more can fit in the same amount of space, but they are not.
        /// </para>
        /// </remarks>
        /// <seealso cref="UnpinnedTabStyleResolved"/>
		/// <seealso cref="UnpinnedTabHoverAction"/>
        [ LocalizedCategory("LC_Appearance"),
          LocalizedDescription("LD_UltraDockManager_P_UnpinnedTabStyle"),
          DefaultValue(UltraWinTabs.TabStyle.Default)]  
        public UltraWinTabs.TabStyle UnpinnedTabStyle
		{
			get { return this.unpinnedTabStyle; }
			set
			{
				if ( this.unpinnedTabStyle == value )
					return;

				if ( false == System.Enum.IsDefined( typeof(Infragistics.Win.UltraWinTabs.TabStyle), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException("value",(int)value,typeof(Infragistics.Win.UltraWinTabs.TabStyle));

				this.unpinnedTabStyle = value;

				// Only do property invalidation if the component is not initializing
				if ( false == this.IsInitializing )
				{
                    this.DirtyUnpinnedTabManagers( Utilities.GetTabChangeType(PropertyIds.UnpinnedTabStyle) );

					this.InvalidateUnpinnedTabAreas(true, true);
				}

				this.NotifyPropChange(PropertyIds.UnpinnedTabStyle);
			}
		}

		/// <summary>
        /// Returns the resolved <see cref="UltraWinTabs.TabStyle"/> for unpinned tabs. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraWinTabs.TabStyle UnpinnedTabStyleResolved
		{
			get
			{
                // A themed VisualStudio2008 window style makes Default tabs resolve to Standard;
                // every other case resolves Default to VisualStudio.
                UltraWinTabs.TabStyle defaultStyle = UltraWinTabs.TabStyle.VisualStudio;

                WindowStyle windowStyle = this.WindowStyleResolved;
                // ThemesActive is read on every call, but only before the cache is consulted; once
                // a value is cached, this default is used only when that cache entry is missing.
                if ( WindowStyle.VisualStudio2008 == windowStyle && this.ThemesActive )
                    defaultStyle = UltraWinTabs.TabStyle.Standard;

				object tabStyle;

				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.UnpinnedTabStyle, out tabStyle ) )
				{
					tabStyle = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.UnpinnedTabStyle,
						this.unpinnedTabStyle, UltraWinTabs.TabStyle.Default, defaultStyle );
				}

				return (UltraWinTabs.TabStyle) tabStyle;
			}
        }
        #endregion //UnpinnedTabStyle     
		
		#region UnpinnedTabHoverAction
		
		/// <summary>
		/// Returns or sets the action that is taken when the mouse pointer is hovered over an unpinned pane's tab.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The UnpinnedTabs have a couple properties to affect how they look
		/// and behave: AllowSizing and CompressUnpinnedTabs.
		/// If AllowSizing is Free, CompressUnpinnedTabs is ignored and users can freely 
		/// resize the unpinned tabs.
		/// If AllowSizing is Default (which resolves to "FreeWithinGroup"),
		/// then if CompressUnpinnedTabs is False, the unpinned
		/// tabs will be bigger, but non-resizable. If CompressUnpinnedTabs
		/// is True, then the unpinned tabs are drawn more compactly so it appears
		/// that more can fit in the same amount of space, but they are not.
		/// </para>
		/// </remarks>
		/// <seealso cref="UnpinnedTabStyle"/>
		/// <seealso cref="UnpinnedTabStyleResolved"/>
		[ LocalizedCategory("LC_Behavior"),
			LocalizedDescription("LD_UltraDockManager_P_UnpinnedTabHoverAction"),
		DefaultValue(UnpinnedTabHoverAction.Flyout)]
		public UnpinnedTabHoverAction UnpinnedTabHoverAction
		{
			get { return this.unpinnedTabHoverAction; }
			set
			{
				if ( this.unpinnedTabHoverAction == value )
					return;

				if ( false == System.Enum.IsDefined( typeof(UnpinnedTabHoverAction), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException("value",(int)value,typeof(UnpinnedTabHoverAction));

				this.unpinnedTabHoverAction = value;

				this.NotifyPropChange(PropertyIds.UnpinnedTabHoverAction);
			}
		}
		#endregion //UnpinnedTabHoverAction		
        		
		#region UseDefaultMenus

		/// <summary>
		/// Specifies whether the control exhibits default behavior when
		/// detecting the right mouse click
		/// </summary>
		[ DefaultValue(true),
		  LocalizedCategory("LC_Behavior"),
		  LocalizedDescription("LD_UltraDockManager_P_UseDefaultContextMenus")]
		public bool UseDefaultContextMenus
		{
			get
			{
				return this.useDefaultContextMenus;
			}
			set
			{
				if ( this.useDefaultContextMenus == value )
					return;

				this.useDefaultContextMenus = value;

				// Context menus are set up again only after initialization; a value changed before
				// that is applied when initialization completes.
				if ( this.IsInitialized )
					this.InitializeContextMenus();

				this.NotifyPropChange(PropertyIds.UseDefaultContextMenus);
			}
		}

		#endregion //UseDefaultMenus
		#endregion //Behavior Category		

		#region Serialization Category		

		#region SaveSettingsFormat

		/// <summary>
		/// Returns/sets the serialization format.
		/// </summary>
		[ LocalizedCategory("LC_Serialization"),
		  LocalizedDescription("LD_UltraDockManager_P_SaveSettingsFormat"),
        DefaultValue(Infragistics.Win.SaveSettingsFormat.Binary)]
		public Infragistics.Win.SaveSettingsFormat SaveSettingsFormat
		{
			get { return this.saveSettingsFormat; }
			set 
			{
				// Setting this raises no change notification and takes no early return, unlike the
				// other properties.
				this.saveSettingsFormat = value;
			}
		}

		#endregion //SaveSettingsFormat		
		#endregion //Serialization Category

		#region All Categories		

		#region Not Browsable

			#region LastEnteredElement

		/// <summary>
		/// Returns the last <see cref="Infragistics.Win.UIElement"/> that the pseudo mouse pointer entered.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
		public Infragistics.Win.UIElement LastEnteredElement
		{
			get { return this.lastEnteredElement; }
		}

			#endregion //LastEnteredElement		

		/// <summary>
		/// Returns true if the control is in the the middle of a suspend update
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsLayoutSuspended 
		{
			// Suspend calls are counted, so layout stays suspended until every suspend has been
			// matched by a resume.
			get { return this.layoutSuspendCount > 0; }
		}

		#region CanCreateMdiChildForms

		/// <summary>
		/// Returns True if the <see cref="HostControl"/> is a <see cref="Form"/> and its <see cref="Form.IsMdiContainer"/> property is True.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
		public bool CanCreateMdiChildForms
		{
			get
			{
				// The type test comes first, so the cast only runs for a Form and a null or
				// non-Form host returns false.
				return (this.HostControl is Form) &&
					   ((Form)this.HostControl).IsMdiContainer;
			}
		}
		#endregion //CanCreateMdiChildForms

		#region DockEventManager

		/// <summary>
		/// Returns the <see cref="DockEventManager"/> object. 
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
		public DockEventManager EventManager
		{	
			get
			{
				// The event manager is created on first access, so this property never returns
				// null.
				if ( this.eventManager == null )
					this.eventManager = new Infragistics.Win.UltraWinDock.DockEventManager(this);

				return this.eventManager;
			}
		}

		#endregion //DockEventManager
			
		#endregion //Not Browsable		

		#endregion //All Categories		

		#endregion //Public Properties
	}
}
