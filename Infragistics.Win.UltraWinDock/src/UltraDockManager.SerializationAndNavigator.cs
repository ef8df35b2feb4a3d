using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Configuration;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinDock.Design;
using Utils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// UltraDockManager component.
    /// </summary>
    /// <remarks>
    /// <para class="body">UltraDockManager provides docking, floating, and tabbing capabilities to controls.
    /// UltraDockManager can be used with Form, MdiParent, MdiChild, and UserControl controls. When using UltraDockManager 
    /// with a Form, MdiParent, or MdiChild owner, child controls can be docked, floated and tabbed along the edges of the owner.
    /// When the owner is a UserControl, child controls can be docked, floated and tabbed contained within the area of the UserControl. </para>
    /// <para class="body">This component can be used programmatically or via a visual interface at design time. The visual interface for
    /// UltraDockManager is the <b>ControlContainerPane</b> which can be added to and removed from the UltraDockManager via the DockManager's
    /// property grid user interface  using the 'Add/Remove ControlContainerPane(s)' link or directly to the DockAreas collection using the Add and
    /// Remove methods.  After a ControlContainerPane has been added to the DockManager's DockAreas collection, a UI Control can be added to the 
    /// Controls collection of the ControlContainerPane at design time.</para>
    /// <para class="body">See the Dock help topic for more information.</para>
    /// </remarks>
    /// <seealso cref="DockableControlPane"/>
    /// <seealso cref="ControlContainerPane"/>
    public partial class UltraDockManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, ISerializable, IDeserializationCallback, IImageListProvider, IPersistComponentSettings
    {
        #region ISerializable.GetObjectData

        internal const string PRP_ControlPanes = "ControlPanes";
		internal const string PRP_DefaultGroupSettings = "DefaultGroupSettings";
		internal const string PRP_DefaultPaneSettings = "DefaultPaneSettings";
		internal const string PRP_DockAreas = "DockAreas";
        internal const string PRP_UseDefaultContextMenus = "UseDefaultContextMenus";

		internal const string PRP_ImageSizeCaption = "ImageSizeCaption";
		internal const string PRP_ImageSizeTab = "ImageSizeTab";

		internal const string PRP_ImageTransparentColor = "ImageTransparentColor";
		internal const string PRP_ScaleImages = "ScaleImages";
        internal const string PRP_ShowCloseButton = "ShowCloseButton";

        internal const string PRP_ShowFloatingWindows = "ShowFloatingWindows";
		internal const string PRP_ShowMaximizeButton = "ShowMaximizeButton";
		internal const string PRP_ShowMinimizeButton  = "ShowMinimizeButton";
        internal const string PRP_ShowPinButton = "ShowPinButton";

        internal const string PRP_ShowToolTips = "ShowToolTips";

        internal const string PRP_HostControl = "HostControl";

		internal const string PRP_Appearances = "Appearances";

		internal const string PRP_Cursor = "Cursor";

        internal const string PRP_SplitterBarAppearance = "SplitterBarAppearance";
        internal const string PRP_SplitterBarWidth = "SplitterBarWidth";
        internal const string PRP_AutoHideDelay = "AutoHideDelay";

        internal const string PRP_UnpinnedTabAreaAppearance = "UnpinnedTabAreaAppearance";

        // SSP 7/27/04 UWP964
        //
        internal const string PRP_BorderStyleSplitterBars = "BorderStyleSplitterBars";
        internal const string PRP_BorderStyleUnpinnedTabArea = "BorderStyleUnpinnedTabArea";

        /// <summary>
        /// Serializes UltraDockManager data.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
			// Each property is written only when it differs from its default, so its key is absent
			// otherwise. Deserialization must treat a missing key as the default value.
			if( this.ShouldSerializeAppearances( ) )
				Utils.SerializeProperty( info, PRP_Appearances, this.appearances );

            // SSP 11/21/03 UWT186
            //
            if ( this.autoHideDelay != AutoHideDelayDefault )
                Utils.SerializeProperty( info, PRP_AutoHideDelay, this.autoHideDelay );

            // SSP 7/27/04 UWP964
            //
            if ( this.borderStyleSplitterBars != UIElementBorderStyle.Default )
                Utils.SerializeProperty( info, PRP_BorderStyleSplitterBars, this.borderStyleSplitterBars );

            // SSP 7/27/04 UWP964
            //
            if ( this.borderStyleUnpinnedTabArea != UIElementBorderStyle.Default )
                Utils.SerializeProperty( info, PRP_BorderStyleUnpinnedTabArea, this.borderStyleUnpinnedTabArea );

            if ( this.ShouldSerializeControlPanes( ) )
                Utils.SerializeProperty( info, PRP_ControlPanes, this.controlPanes );
            
			if( this.ShouldSerializeDefaultGroupSettings( ) )
				Utils.SerializeProperty( info, PRP_DefaultGroupSettings, this.defaultGroupSettings );

			if( this.ShouldSerializeDefaultPaneSettings( ) )
				Utils.SerializeProperty( info, PRP_DefaultPaneSettings, this.defaultPaneSettings );

            if ( this.dragWindowStyle != default( DragWindowStyle ) )
				Utils.SerializeProperty( info, "DragWindowStyle", this.dragWindowStyle );

			if( this.ShouldSerializeCursor() )
                Utils.SerializeProperty( info, PRP_Cursor, this.Cursor );

            if ( this.ShouldSerializeDockAreas( ) )
				Utils.SerializeProperty( info, PRP_DockAreas, this.dockAreas );
            
            // SSP 5/24/02 UWK1033
            //
			if( this.ShouldSerializeImageSizeCaption() )
				Utils.SerializeProperty( info, PRP_ImageSizeCaption, this.imageSizeCaption );
				
			if( this.ShouldSerializeImageSizeTab() )
				Utils.SerializeProperty( info, PRP_ImageSizeTab, this.imageSizeTab );
				
			if( this.scaleImages != ScaleImage.OnlyWhenNeeded )
				Utils.SerializeProperty( info, PRP_ScaleImages, this.scaleImages );
			
			if( ! this.showCloseButton )
                Utils.SerializeProperty( info, PRP_ShowCloseButton, this.showCloseButton );

			if( ! this.showFloatingWindows )
				Utils.SerializeProperty( info, PRP_ShowFloatingWindows, this.showFloatingWindows );

			if( this.showMaximizeButton )
				Utils.SerializeProperty( info, PRP_ShowMaximizeButton, this.showMaximizeButton );

			if( this.showMinimizeButton )
				Utils.SerializeProperty( info, PRP_ShowMinimizeButton, this.showMinimizeButton );

			if( ! this.showPinButton )
				Utils.SerializeProperty( info, PRP_ShowPinButton, this.showPinButton );

			if( ! this.showToolTips )
                Utils.SerializeProperty( info, PRP_ShowToolTips, this.showToolTips );

            if ( this.ShouldSerializeSplitterBarAppearance() )
                Utils.SerializeProperty( info, PRP_SplitterBarAppearance, this.splitterBarAppearanceHolder );

            if ( this.ShouldSerializeUnpinnedTabAreaAppearance() )
                Utils.SerializeProperty( info, PRP_UnpinnedTabAreaAppearance, this.unpinnedTabAreaAppearanceHolder );

            // SSP 11/21/03 UWT186
            //
            if ( this.splitterBarWidth != SplitterBarWidthDefault )
                Utils.SerializeProperty( info, PRP_SplitterBarWidth, this.splitterBarWidth );

            // SSP 5/29/02 NAS1.1 Use of Custom Context Menus
            // Added UseDefaultContextMenus property.
            //
            if ( !this.useDefaultContextMenus )
                Utils.SerializeProperty( info, PRP_UseDefaultContextMenus, this.useDefaultContextMenus );

            if ( this.showUnpinnedTabAreas != DefaultableBoolean.Default )
                Utils.SerializeProperty( info, "ShowUnpinnedTabAreas", this.showUnpinnedTabAreas );

            if ( this.captionButtonStyle != UIElementButtonStyle.Default )
                Utils.SerializeProperty( info, "CaptionButtonStyle", this.captionButtonStyle );

			// SSP 2/7/05
            // 
            if ( !this.hotTracking )
                Utils.SerializeProperty( info, "HotTracking", this.hotTracking );

            if ( this.dragWindowColor != DragWindowColorDefault )
                Utils.SerializeProperty( info, "DragWindowColor", this.dragWindowColor );

            // .5 is the default opacity. It is compared exactly, so any other stored double is
            // written out.
            if ( this.dragWindowOpacity != DragWindowOpacityDefault )
                Utils.SerializeProperty( info, "DragWindowOpacity", this.dragWindowOpacity );

            if ( this.captionButtonAlignment != default( CaptionButtonAlignment ) )
                Utils.SerializeProperty( info, "CaptionButtonAlignment", this.captionButtonAlignment );

            if ( !this.showDisabledButtons )
                Utils.SerializeProperty( info, "ShowDisabledButtons", this.showDisabledButtons );

			// SSP 1/3/06
            // Added animationEnabled, animationSpeed, windowStyle and captionStyle properties.
            // 
            if ( !this.AnimationEnabled )
                Utils.SerializeProperty( info, "AnimationEnabled", this.animationEnabled );
			
			if ( AnimationSpeed.StandardSpeed != this.AnimationSpeed )
                Utils.SerializeProperty( info, "AnimationSpeed", this.AnimationSpeed );

			if ( default( WindowStyle ) != this.WindowStyle )
                Utils.SerializeProperty( info, "WindowStyle", this.WindowStyle );

			if ( default( CaptionStyle ) != this.CaptionStyle )
                Utils.SerializeProperty( info, "CaptionStyle", this.CaptionStyle );

			// SSP 1/20/06 - NAS 2006 Vol 1
            // Added ImageTransparentColor property.
            //
			if ( this.ShouldSerializeImageTransparentColor() )
				Utils.SerializeProperty( info, PRP_ImageTransparentColor, this.ImageTransparentColor );

            if (this.AllowDrop != true)
                Utils.SerializeProperty(info, "AllowDrop", this.AllowDrop);

            // JJD 7/8/07 - 7.3 Office2007 style support
            // Serialize the new properies.
            //
            if (base.AlphaBlendMode != AlphaBlendMode.Disabled)
                Utils.SerializeProperty(info, "AlphaBlendMode", base.AlphaBlendMode);

            if (base.UseOsThemes != DefaultableBoolean.Default)
                Utils.SerializeProperty(info, "UseOsThemes", base.UseOsThemes);

			if ( base.UseFlatMode != DefaultableBoolean.Default)
				Utils.SerializeProperty(info, "UseFlatMode", base.UseFlatMode);

			// SSP 8/13/07 BR25679
            // 
            if ( !this.CompressUnpinnedTabs )
                Utils.SerializeProperty( info, "CompressUnpinnedTabs", this.CompressUnpinnedTabs );

			if ( this.UnpinnedTabStyle != UltraWinTabs.TabStyle.Default )
                Utils.SerializeProperty( info, "UnpinnedTabStyle", this.UnpinnedTabStyle );

			if ( default( UnpinnedTabHoverAction ) != this.UnpinnedTabHoverAction )
				Utils.SerializeProperty( info, "UnpinnedTabHoverAction", this.UnpinnedTabHoverAction );

			// SSP 9/14/07 BR26593
			// Save the layout style.
			// 
			// ------------------------------------------------------------------------------------
			if ( default( DockAreaLayoutStyle ) != LayoutStyle )
				Utils.SerializeProperty( info, "LayoutStyle", LayoutStyle );
			// ------------------------------------------------------------------------------------
			
			string propertyName;
			// Writes one entry per docked side, keyed as "UnpinnedTabInfo" plus the side, so each
			// side keeps its own tab-area state. Null entries are skipped. Two areas on the same
			// side would write the same key.
			foreach ( UnpinnedTabArea tabArea in this.tabAreas )
			{
				if ( null == tabArea )
					continue;

				propertyName = string.Format( "UnpinnedTabInfo{0}", DockStyleToDockedSide( tabArea.Dock ) );
				Utils.SerializeProperty( info, propertyName, new UnpinnedTabAreaInfo( tabArea ) );
			}

			// SSP 1/19/07 BR19307
            // 
            if ( DefaultableBoolean.Default != this.ShowMenuButton )
                Utils.SerializeProperty( info, "ShowMenuButton", this.ShowMenuButton );

			// SSP 3/2/07 BR19857
            // Navigator.
            // 
            if ( this.ShouldSerializeNavigatorSettings() )
                Utils.SerializeProperty( info, "NavigatorSettings", this.navigatorSettings );

            // SSP 3/11/07 - NAS7.3 Themes
            // Added VerticalCaptionGrabHandleHeight and and HorizontalCaptionGrabHandleWidth properties.
            //
            if (0 != this.VerticalCaptionGrabHandleHeight)
                Utils.SerializeProperty(info, "VerticalCaptionGrabHandleHeight", this.VerticalCaptionGrabHandleHeight);
            if (0 != this.HorizontalCaptionGrabHandleWidth)
                Utils.SerializeProperty(info, "HorizontalCaptionGrabHandleWidth", this.HorizontalCaptionGrabHandleWidth);

            // SSP 9/5/07 BR25504
            // 
            if (default(DragIndicatorStyle) != this.DragIndicatorStyle)
                Utils.SerializeProperty(info, "DragIndicatorStyle", this.DragIndicatorStyle);

            // SSP 7/24/08 - Floating Panes Anchoring Feature (BR34799)
            // 
            if (false != this.HideFloatingPanesWhenDeactivated)
                Utils.SerializeProperty(info, "HideFloatingPanesWhenDeactivated", this.HideFloatingPanesWhenDeactivated);

			// The base data is written after all of this class's own properties.
			GetObjectData( info, context );
        }

        #endregion // ISerializable.GetObjectData

        #region IDeserializationCallback.OnDeserialization

        // SSP 5/2/06 BR11596
        // Added IDeserializationCallback interface because we no longer handle deserialization
        // constructors. We just always defer deserialization of this class until
        // IDeserializationCallback implementation gets called (which in turn calls OnDeserialization
        // on the base class).
        //
        /// <summary>
        /// Implementation of <see cref="Infragistics.Win.UltraWinDock.UltraDockManager"/> of the <see cref="System.Runtime.Serialization.IDeserializationCallback"/>.
        /// </summary>
        /// <param name="sender">The <see cref="Infragistics.Win.UltraWinDock.UltraDockManager"/> instance.</param>
        /// <remarks>
        /// <p class="body">Ensures that controls held within the UltraDockManager have been deserialized before
        /// before deserializing the UltraDockManager.</p>
        /// <p class="note">This method should not be called in code.</p>
        /// </remarks>
        void IDeserializationCallback.OnDeserialization( Object sender )
		{
			// Dock areas finish deserializing first, so their panes exist before the control pane
			// collection is rebuilt from them.
			foreach ( DockAreaPane dockAreaPane in this.DockAreas )
				dockAreaPane.DeserializationCallback( null );

            // SSP 8/12/04 UWP919
            // Generate the controls collection now upon deserialization of the dock manager 
            // because the controls may not have been deserialized before by the deserialization
            // constructors of the dockable control panes which was the cause of
            // the problem in the first place.
            //
            this.InitializeControlPanesCollection();
			
			// The base OnDeserialization runs last, once panes and the control collection are in
			// place.
			this.OnDeserialization( sender );
		}

        #endregion // IDeserializationCallback.OnDeserialization

        #region Component Settings

		// SSP 3/1/06 BR10393 BR10387
        // Removed the saving and loading of modified images.
        // 

        /// <summary>
        /// Loads the Componet layout settings using the save/restore format.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Given that the <see cref="Infragistics.Win.UltraWinDock.UltraDockManager"/> is an integral part for docking, floating and tabbing logic, this component provides increased performance in the serialization and deserialization of the layouts,
        /// opening the possibility of looking for a layout every time the application is loaded.
        /// </p>
        /// <p class="note">
        /// This method uses the <see cref="System.Configuration"/> API to save the settings of the component. More information about using the configuration settings can be found in in the <loc id="Configuration_API">Configuration API Help</loc>.
        /// </p>
        /// </remarks>
        public void LoadComponentSettings()
        {
            // The designer must never pick up layout stored from a run, so loading is skipped at
            // design time.
            if ( this.DesignMode )
                return;

            bool restored = false;
            // These flags guard the mutual goto between the Binary and Xml cases. Without them, a
            // layout that fails in both formats would bounce between the cases forever.
            bool triedFormatBinary = false;
            bool triedFormatXml = false;

            switch ( this.saveSettingsFormat )
            {
                case SaveSettingsFormat.Binary:
                    // Attempt to load the binary layout.
#region BinaryOptimizedComponentLayoutSerialization
                    triedFormatBinary = true;
                    // The binary and XML branches jump into each other with goto case; the
                    // triedFormat flags stop the loop, so each format is tried at most once. An
                    // empty or null buffer counts as a failed load and falls through to the XML
                    // attempt.
                    byte[] buffer = this.Settings.BinaryData;
                    if ( null != buffer && 0 < buffer.Length )
                    {
                        MemoryStream stream = new MemoryStream( );						
                        try
                        {
                            // Read settings and apply if there is any.
                            stream.Write( buffer, 0, buffer.Length );
                            // Rewind after writing the buffer, otherwise LoadFromBinary would
                            // start reading at the end of the stream and see no data.
                            stream.Position = 0;
                            try
                            {
                                // Load/Restore from a Stream.
                                this.LoadFromBinary( stream );
                                // Layout has been restored succesfully.
                                restored = true;
                            }
                            catch
                            {
                                // Nothing to do, the other format may still be tried.
                            }
                        }
                        finally
                        {
                            if ( null != stream )
                                stream.Dispose( );
                        }
                    }
#endregion // BinaryOptimizedComponentLayoutSerialization
                    // If the layout failed to load in the Binary optimized format
                    // Then also tried to apply it as the XML format, this is to
                    // preserve backward compatibility with previous versions
                    // that uses always XML and might fail reading using Binary reader.
                    if ( !restored && !triedFormatXml )
                        goto case SaveSettingsFormat.Xml;
                    break;

                case SaveSettingsFormat.Xml:
                    // Load/Restore from the XML layout 
#region XmlComponentLayoutSerialization
                    triedFormatXml = true;
                    // A null or empty XML string is skipped like a failed load, so an empty store
                    // leaves the current layout untouched after both formats are tried.
                    string xml = this.Settings.XmlData;
                    if ( null != xml && 0 < xml.Length )
                    {
                        MemoryStream stream = new MemoryStream( );
                        try
                        {
                            // The writer is not disposed here because disposing a StreamWriter
                            // also closes the underlying MemoryStream. Flush must run before
                            // rewinding, or the stream would still be empty when LoadFromXML reads
                            // it.
                            StreamWriter writer = new StreamWriter( stream );
                            writer.Write( xml );
                            writer.Flush( );
                            // Rewind so LoadFromXML reads from the start of what was just written.
                            stream.Position = 0;
                            try
                            {
                                // Load/Restore from a Stream.
                                this.LoadFromXML( stream );
                                // Layout has been restored succesfully.
                                restored = true;
                            }
                            catch
                            {
                                // Nothing to do, the other format may still be tried.
                            }
                        }
                        finally
                        {
                            if ( null != stream )
                                stream.Dispose( );
                        }
                    }
#endregion // XmlComponentLayoutSerialization
                    // If the layout failed to load in the Xml format
                    // Then also tried to apply it as the Binary optimized format.
                    if ( !restored && !triedFormatBinary )
                        goto case SaveSettingsFormat.Binary;
                    break;
            }
        }

        /// <summary>
        /// Resets the component layout settings to the default serialization.
        /// </summary>
        public void ResetComponentSettings( )
        {
            this.Settings.Reset( );
        }

        /// <summary>
        /// Saves the component layout settings as the default.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method saves the settings in the default binary serialization or XML serialization. This could also be specified using the <see cref="Infragistics.Win.UltraWinDock.UltraDockManager.SaveComponentSettings"/> property.</p>
        /// <p class="note">Serializing the <see cref="Infragistics.Win.UltraWinDock.UltraDockManager"/> is more accurate than using the standard serialization approach for other controls. This is because the docking logic is based on absolute position of the child docked components, hence the serialization will save every position, size and state of the component.</p>
        /// </remarks>
        public void SaveComponentSettings( )
        {
            using ( MemoryStream stream = new MemoryStream( ) )
            {
                switch ( this.saveSettingsFormat )
                {
                    case SaveSettingsFormat.Binary:
                        // Save as binary (Optimized).
                        this.SaveAsBinary( stream );
                        // Rewind before copying out, because SaveAsBinary leaves the position at
                        // the end. The (int) cast limits a layout to int.MaxValue bytes.
                        stream.Position = 0;
                        // Read the stream to get the buffer out.
                        byte[] bytes = new byte[stream.Length];
                        stream.Read( bytes, 0, (int)stream.Length );

                        this.Settings.BinaryData = bytes;

                        // Only the field for the current format is written. The other field keeps
                        // whatever was last saved in it, which the load fallback may read if the
                        // current format fails.
                        this.Settings.Save( );
                        break;
                    case SaveSettingsFormat.Xml:
                        // Save as XML (as previous versions).
                        this.SaveAsXML( stream );
                        stream.Position = 0;
                        // Read the stream to get the xml.
                        StreamReader streamReader = new StreamReader( stream );
                        this.Settings.XmlData = streamReader.ReadToEnd( );

                        this.Settings.Save( );
                        break;
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="Settings"/> are read from and saved to the configuration file.
        /// </summary>
        [
        DefaultValue( false ),
        LocalizedCategory("LC_Serialization"),
		LocalizedDescription( "LD_UltraDockManager_P_SaveSettings" )
        ]
        public bool SaveSettings
        {
            get { return this.saveSettings; }
            set { this.saveSettings = value; }
        }

        /// <summary>
        /// The key name that identifies the UltraDockManager's settings in the configuration file.
        /// </summary>
		[LocalizedCategory("LC_Serialization"),
		LocalizedDescription( "LD_UltraDockManager_P_SettingsKey" )
		]
        public string SettingsKey
        {
            get { return this.settingsKey; }
            set { this.settingsKey = value; }
        }

        #endregion // Component Settings
		
		#region Message Filter Management

        private void AddMessageFilter()
        {
            // The filter is not added at design time or during initialization. The flag stops the
            // same manager from being registered twice.
            if ( !this.messageFilterActive && !this.DesignMode && !this.IsInitializing )
            {
                try
                {
                    UltraDockManager.MessageFilterManager.AddManager( this );
                    this.messageFilterActive = true;
                }
                catch { }
            }
        }
		
		private void RemoveMessageFilter()
		{
			if ( this.messageFilterActive )
			{
				try
				{
					UltraDockManager.MessageFilterManager.RemoveManager( this );
					// The flag is cleared only if removal succeeds, so a failed removal can be
					// retried.
					this.messageFilterActive = false;
				}
				catch { }
			}
		}

		#endregion // Message Filter Management

		#region Navigator Form

        // SSP 3/2/07 BR19857
        // Navigator.
        // 

        #region CanShowNavigator

        private bool CanShowNavigator
        {
            get
            {
                // The navigator opens only for an MDI container host that is not already showing
                // it, and only when the host's form or the active pane's control is on the active
                // form. This covers floating panes whose windows are separate from the host.
                if ( ! this.isShowingNavigator && this.hostControl is Form
                        && ( (Form)this.hostControl ).IsMdiContainer && this.NavigatorSettings.Enabled )
                {
                    if ( this.IsOnActiveForm( this.hostControl ) )
                        return true;

                    DockableControlPane activeDockableControlPane = this.ActivePane;

                    if ( null != activeDockableControlPane
                          && this.IsOnActiveForm( activeDockableControlPane.Control ) )
                        return true;
                }

                return false;
            }
        }			   

        #endregion // CanShowNavigator

        #region CreateFormIconImage

        private Image CreateFormIconImage( Form frm )
        {
            if ( null == frm || null == frm.Icon || frm.Disposing || frm.IsDisposed )
                return null;

            // ToBitmap creates a new image that this class owns. It is recorded so it can be
            // disposed when the navigator closes.
            Image icon = frm.Icon.ToBitmap( );

            this.IconImagesAndStreamsList.Add( icon );

            return icon;
        } 

        #endregion // CreateFormIconImage

        #region CreateNavigatorForm

		private NavigatorForm CreateNavigatorForm( bool userRequested, bool isShiftKeyDown )
        {
			// Holds the appearances of pane items that have no image. They get a blank image later
			// so their text lines up with items that do have one.
			ArrayList tabImages = new ArrayList( );
			int maxTabImageWidth = 0;

			// Populate the value list with items from the dock area panes.
			// 
			ValueList paneList = new ValueList( );
			for ( int i = 0; i < this.ControlPanes.Count; i++ )
			{
				#region ControlPanes

				DockableControlPane pane = this.ControlPanes[i];
				if ( ! pane.ShowInNavigator )
					continue;

				// The pane itself is stored as the item's data value; activation casts it back and
				// checks that it is still in ControlPanes.
				ValueListItem item = paneList.ValueListItems.Add( pane, pane.Text );
				// The description starts from the pane text and tooltip. The
				// InitializeNavigatorItemDescription event can replace it later, when the item is
				// first selected.
				item.Tag = new NavigatorItemDescriptionInfo( pane.Text, pane.ToolTipCaption );

				Image tabImage = this.GetTabImageFromPane( pane );
				item.Appearance.Image = tabImage;
				if ( null != tabImage )
					maxTabImageWidth = Math.Max( tabImage.Width, maxTabImageWidth );
				else
					tabImages.Add( item.Appearance );

				InitializeNavigatorItemEventArgs args = new InitializeNavigatorItemEventArgs( item, false );
				this.FireEvent( DockManagerEventIds.InitializeNavigatorItem, args ); 

				#endregion // ControlPanes
			}

			// The padding only matters when some items have images and some do not. A 1-pixel-high
			// transparent bitmap as wide as the widest image indents the imageless items by that
			// width, for example 16 pixels when the widest icon is 16 wide.
			if ( maxTabImageWidth > 0 && tabImages.Count > 0 )
			{
				Bitmap transparentBmp = new Bitmap( maxTabImageWidth, 1 );
				Graphics g = Graphics.FromImage( transparentBmp );
				g.Clear( Color.Transparent );
				g.Dispose( );

				// The blank bitmap is shared by all imageless items and disposed along with the
				// icons when the navigator closes.
				this.IconImagesAndStreamsList.Add( transparentBmp );

				for ( int i = 0; i < tabImages.Count; i++ )
				{
					Infragistics.Win.Appearance app = tabImages[i] as Infragistics.Win.Appearance;
					app.Image = transparentBmp;
				}
			}

			// Populate the value list with items from the mdi children forms.
			// 
			ValueList childFormsList = null;
			if ( null != this.HostControl && this.HostControl is Form 
				&& ((Form)this.HostControl).IsMdiContainer )
			{
				childFormsList = new ValueList( );

				MdiClient mdiClient = UltraDockManager.GetMdiClient( this.HostControl as Form );
				Infragistics.Win.UltraWinTabs.ITabbedMdiManager tabbedMdiManager =
					Infragistics.Win.UltraWinTabs.MdiParentManager.GetTabbedMdiManager( this.HostControl as Form );

				// A tabbed MDI manager that is disabled is treated as absent, so the child form's
				// own pane or icon is used instead.
				if ( null != tabbedMdiManager && ! tabbedMdiManager.Enabled )
					tabbedMdiManager = null;

				for ( int i = 0; null != mdiClient && i < mdiClient.Controls.Count; i++ )
				{
					Form visibleChildForm = mdiClient.Controls[i] as Form;
					
					// SSP 3/18/07 BR20864
					// Check for visible child forms only.
					// 
					if ( null != visibleChildForm && visibleChildForm.Visible )
					{
						#region Visible Child Forms

						string text = null;
						string toolTipText = null;
						Image image = null;

						// If we have a tabbed mdi manager then use the tab's image, text and tool tip text
						// for navigator item.
						// 
						if ( null != tabbedMdiManager )
						{
							text = tabbedMdiManager.GetFormText( visibleChildForm );
							toolTipText = tabbedMdiManager.GetFormToolTipText( visibleChildForm );
							image = tabbedMdiManager.GetFormImage( visibleChildForm );
						}
						else
						{
							MdiChildFormBase childForm = visibleChildForm as MdiChildFormBase;
							if ( null != childForm && null != childForm.Pane )
							{
								text = childForm.Pane.Text;
								toolTipText = childForm.Pane.ToolTipCaption;
								image = this.GetTabImageFromPane( childForm.Pane );
							}
							else
							{
								text = visibleChildForm.Text;
								image = this.CreateFormIconImage( visibleChildForm );
							}
						}

						// The form itself is the data value, so activation can check that it is
						// still among the MDI client's controls.
						ValueListItem item = childFormsList.ValueListItems.Add( visibleChildForm, text );
						item.Tag = new NavigatorItemDescriptionInfo( text, toolTipText );

						item.Appearance.Image = image;
						
						InitializeNavigatorItemEventArgs args = new InitializeNavigatorItemEventArgs( item, true );
                        this.FireEvent( DockManagerEventIds.InitializeNavigatorItem, args );

						#endregion // Visible Child Forms
					}
				}
			}

			// Don't show the form if neither has any items in it.
			// 
			if ( 0 == paneList.ValueListItems.Count )
			{
				if ( null == childFormsList || 0 == childFormsList.ValueListItems.Count )
					return null;
			}
            
            UIElementButtonStyle buttonStyle;
            WindowStyle windowStyle = this.WindowStyleResolved;
            // VisualStudio2008 reuses the VisualStudio2005 button style; styles not listed use the
            // default.
            if ( windowStyle == WindowStyle.Office2003 )
                buttonStyle = UIElementButtonStyle.Office2003ToolbarButton;
            else if ( windowStyle == WindowStyle.VisualStudio2005 )
                buttonStyle = UIElementButtonStyle.VisualStudio2005Button;
            else if ( windowStyle == WindowStyle.Office2007 )
                buttonStyle = UIElementButtonStyle.Office2007RibbonButton;
            else if ( windowStyle == WindowStyle.VisualStudio2008 )
                buttonStyle = UIElementButtonStyle.VisualStudio2005Button;
            else
                buttonStyle = UIElementButtonStyle.Default;

            Form owner = this.HostControl as Form;
            Form activeChildForm = null;
            if (owner != null && owner.IsMdiContainer)
                activeChildForm = owner.ActiveMdiChild;

            // MD 10/30/08 - BR35230
            // Need to check if shift key is down so we know to start with the child forms shown.
            // The only way to reliably determine this is in a native events filter and we do not
            // have access to that here, so pass the information in.
            NavigatorForm navigatorForm = new NavigatorForm(this, userRequested, paneList, childFormsList, this.NavigatorSettings, ActivePane, activeChildForm, buttonStyle, isShiftKeyDown);
            
            // The owner is the host's form, so the navigator stays in front of it.
            navigatorForm.Owner = this.FindHostForm();

            // These handlers are removed in DestroyNavigatorForm; both places must be kept in
            // step.
            navigatorForm.Closed += new EventHandler( this.OnNavigatorFormClosed );
            navigatorForm.SelectedIndexChanged += new EventHandler( this.OnNavigatorFormSelectedIndexChanged );
			navigatorForm.SelectedItemActivated += new EventHandler( this.OnNavigatorFormSelectedItemActivated );

			// Position the navigator form directly in the middle of the host.
			// 
			if ( null != this.HostControl )
			{
                // For a Form host, Location is already in screen coordinates. For a UserControl it
                // is relative to the parent, so it is converted.
                Rectangle hostBounds = new Rectangle(this.HostControl.Location, this.HostControl.Size);
                if (this.HostControl is UserControl)
                    hostBounds = this.HostControl.RectangleToScreen(hostBounds);

				Screen relatedScreen = Infragistics.Win.Utilities.ScreenFromRectangle(hostBounds);
                Rectangle workingArea;
                // If the host does not touch the working area at all, for example when it lies
                // only under the taskbar, the whole screen bounds are used so the navigator still
                // lands on that screen.
                if (Rectangle.Intersect(hostBounds, relatedScreen.WorkingArea).IsEmpty)
                    workingArea = relatedScreen.Bounds;
                else
                    workingArea = relatedScreen.WorkingArea;

                Rectangle visibleArea = Rectangle.Intersect(hostBounds, workingArea);

				// The form is centered on the visible part of the host, then clamped to the
				// working area. With a visible width of 800 starting at x=100 and a form 300 wide,
				// left is 100 + 400 - 150 = 350. If the form would overflow the right edge, it is
				// shifted left so its right edge meets the working area's.
				int left = Math.Max( workingArea.Left, visibleArea.Left + ( visibleArea.Width / 2 - navigatorForm.Width / 2 ) );
				if ( left + navigatorForm.Width > workingArea.Right )
					left -= left + navigatorForm.Width - workingArea.Right;

				// The same centering and clamping, applied vertically.
				int top = Math.Max( workingArea.Top, visibleArea.Top + ( visibleArea.Height / 2 - navigatorForm.Height / 2 ) );
				if ( top + navigatorForm.Height > workingArea.Bottom )
					top -= top + navigatorForm.Height - workingArea.Bottom;

				navigatorForm.Location = new Point( left, top );	
			}

            return navigatorForm;
        } 

        #endregion // CreateNavigatorForm

        #region DestroyNavigatorForm

        private void DestroyNavigatorForm( )
        {
            if ( null != this.navigatorForm )
            {
                // Unhooks the handlers before disposing, so no events come back to this manager
                // from a dead form.
                this.navigatorForm.Closed -= new EventHandler( this.OnNavigatorFormClosed );
				this.navigatorForm.SelectedIndexChanged -= new EventHandler( this.OnNavigatorFormSelectedIndexChanged );
				this.navigatorForm.SelectedItemActivated -= new EventHandler( this.OnNavigatorFormSelectedItemActivated );

                this.navigatorForm.Dispose( );
                this.navigatorForm = null;
            }
        } 

        #endregion // DestroyNavigatorForm

		#region DisposeFormIconImagesAndStreams

		private void DisposeFormIconImagesAndStreams( )
		{
			if ( null == this.iconImagesAndStreamsList )
				return;

			// Goes backward so removing items does not shift the ones still to be visited. Images
			// are disposed and streams closed; any other object is just dropped.
			for ( int i = this.IconImagesAndStreamsList.Count - 1; i >= 0; i-- )
			{
				object obj = this.IconImagesAndStreamsList[i];
				this.IconImagesAndStreamsList.Remove( obj );

				if ( obj is Image )
				{
					Image img = (Image)obj;
					img.Dispose( );
				}
				else if ( obj is Stream )
				{
					Stream stream = (Stream)obj;
					stream.Close( );
				}

				obj = null;
			}            
		}

		#endregion // DisposeFormIconImagesAndStreams

		#region FindHostForm

		private Form FindHostForm( )
		{
			// For a control that is not a Form, this returns the form that contains it; for a Form
			// host, the host itself. A null host gives null.
			return null != this.HostControl && ! ( this.HostControl is Form ) ? Utilities.FindForm( this.HostControl ) : this.HostControl as Form;
		} 

		#endregion // FindHostForm

		#region GetMdiClient

		private static MdiClient GetMdiClient( Form form )
		{
			if ( null == form )
				return null;

			foreach ( Control ctrl in form.Controls )
			{
				if ( ctrl is MdiClient )
					return (MdiClient)ctrl;
			}

			return null;
		}

		#endregion // GetMdiClient

		#region GetTabImageFromPane

		private Image GetTabImageFromPane( DockablePaneBase pane )
		{
			if ( null == pane )
				return null;

			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags useProps = AppearancePropFlags.Image;
			// Only the Image property is resolved from the pane's tab appearance; the image comes
			// from this manager's ImageList when it is given by index.
			pane.SettingsResolved.ResolveTabAppearance( ref appData, ref useProps );
			return appData.GetImage( this.ImageList );
		} 

		#endregion // GetTabImageFromPane

		#region IconImagesAndStreamsList

		private System.Collections.ArrayList IconImagesAndStreamsList
		{
			get
			{
				if ( null == this.iconImagesAndStreamsList )
					this.iconImagesAndStreamsList = new ArrayList( );

				return this.iconImagesAndStreamsList;
			}
		} 

		#endregion // IconImagesAndStreamsList

		#region NavigatorSettings

		// SSP 3/21/07 BR20974
		// Moved ShouldSerializeNavigatorSettings and ResetNavigatorSettings out of #region.
		// 
		#region Moved Outside Region

        /// <summary>
        /// Returns information about the Navigator feature used for tracking panes and mdi children forms.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <see cref="Infragistics.Win.UltraWinDock.NavigatorSettings"/> provides information about the Navigator feature used for tracking panes and mdi children forms.
        /// </para>
        /// </remarks>
        [
        LocalizedCategory("LC_Behavior"),
        LocalizedDescription( "LD_UltraDockManager_P_NavigatorSettings" ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Content )
        ]
        public NavigatorSettings NavigatorSettings
        {
            get
            {
                // Created on first access and hooked to SubObjectPropChangeHandler, so changes to
                // its settings reach the manager. Reading this property always allocates, unlike
                // HasNavigatorSettings.
                if ( null == this.navigatorSettings )
                {
                    this.navigatorSettings = new NavigatorSettings( );
                    this.navigatorSettings.InitControl( this );
                    this.navigatorSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.navigatorSettings;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="UltraDockManager.NavigatorSettings"/> object has been allocated.
        /// </summary>
        [
        Browsable( false ),
        EditorBrowsable( EditorBrowsableState.Advanced ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
        public bool HasNavigatorSettings
        {
            get
            {
                return null != this.navigatorSettings;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="UltraDockManager.NavigatorSettings"/> object needs to be serialized.
        /// </summary>
        /// <returns>True if <see cref="UltraDockManager.NavigatorSettings"/> object needs to be serialized.</returns>
        protected bool ShouldSerializeNavigatorSettings()
        {
            // This reads NavigatorSettings, so it allocates the object if it does not exist yet.
            return this.NavigatorSettings.ShouldSerialize();
        }

        /// <summary>
        /// Resets the properties associated with <see cref="UltraDockManager.NavigatorSettings"/> to their default values.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetNavigatorSettings()
        {
            // Checks HasNavigatorSettings so that a reset does not create settings that were never
            // used.
            if ( this.HasNavigatorSettings )
                this.navigatorSettings.Reset();
        }

		#endregion // Moved Outside Region

		#endregion // NavigatorSettings

		#region OnNavigatorFormClosed

		private void OnNavigatorFormClosed( object sender, EventArgs e )
		{
			// The flag is cleared first, so CanShowNavigator allows a new navigator even if later
			// cleanup throws.
			this.isShowingNavigator = false;

			this.DestroyNavigatorForm( );
			// Icons and the padding bitmap are disposed only after the form is gone, since its
			// items still refer to them.
			this.DisposeFormIconImagesAndStreams( );

			this.FireEvent( DockManagerEventIds.AfterNavigatorClosed, AfterNavigatorClosedEventArgs.Instance );
		} 

		#endregion // OnNavigatorFormClosed

		#region OnNavigatorFormSelectedIndexChanged

		private void OnNavigatorFormSelectedIndexChanged( object sender, EventArgs e )
		{
			ValueListItem selItem = this.navigatorForm.SelectedItem;
			if ( null == selItem )
				return;

			NavigatorItemDescriptionInfo descriptionInfo = selItem.Tag as NavigatorItemDescriptionInfo;
			if ( null == descriptionInfo )
				return;

			// The description event fires at most once per item, on its first selection, and only
			// when descriptions are displayed. HasFinalValues then keeps the event's values.
			if ( ! descriptionInfo.HasFinalValues && NavigatorItemDescriptionLocation.None != this.NavigatorSettings.ItemDescriptionLocationResolved )
			{
				InitializeNavigatorItemDescriptionEventArgs args = 
                    new InitializeNavigatorItemDescriptionEventArgs( selItem, ! this.navigatorForm.IsSelectedItemInPaneList );
				this.FireEvent( DockManagerEventIds.InitializeNavigatorItemDescription, args );
				descriptionInfo.HasFinalValues = true;
			}
		}

		#endregion // OnNavigatorFormSelectedIndexChanged

		#region OnNavigatorFormSelectedItemActivated

		private void OnNavigatorFormSelectedItemActivated( object sender, EventArgs e )
		{
			// Get the selected item before closing the form.
			// 
			ValueListItem selItem = this.navigatorForm.SelectedItem;
			bool isSelectedItemInPaneList = this.navigatorForm.IsSelectedItemInPaneList;

			if ( null != this.navigatorForm )
				this.navigatorForm.Close( );

			// Process the activation on async. This is important, because when we close the navigator
			// form the focus goes back to the current active pane or childform. Since we are seeting focus
			// somewhere else it should be done on an async call.
			// 
			if ( null != this.HostControl && this.HostControl.IsHandleCreated  )
				this.HostControl.BeginInvoke( new ProcessNavigatorItemActivationHandler( this.ProcessNavigatorItemActivationAsync ),
					new object[] { selItem, isSelectedItemInPaneList } );
		}

		private void ProcessNavigatorItemActivationAsync( ValueListItem selectedItem, bool isSelectedItemInPaneList )
		{
			if ( null != selectedItem )
			{
                // SSP 9/14/07 BR25931 BR26195
                // Check if the pane is still in controlPanes collection.
                // 
                if (isSelectedItemInPaneList)
				{
                    DockablePaneBase dockablePane = selectedItem.DataValue as DockablePaneBase;
                    // The pane may have been removed between the post and this call, so it is
                    // activated only if it is still present.
                    if (this.ControlPanes.Contains( dockablePane) )
                        dockablePane.Activate();
				}
				else
				{
                    Form visibleChildForm = selectedItem.DataValue as Form;

                    // SSP 9/14/07 BR25931 BR26195
					// Check if the mdi child form is still in parent's mdi children collection.
                    // 
                    MdiClient mdiClient = UltraDockManager.GetMdiClient( this.HostControl as Form );

                    // The child form may have closed in the meantime, so it is activated only if
                    // it still belongs to the MDI client.
                    if (null != mdiClient && mdiClient.Controls.Contains(visibleChildForm))
                    {
                        Utilities.ActivateForm(visibleChildForm);

                        // MRS 1/4/2007 - BR17961
                        // In addition to activating the Form, we also may have to set
                        // the ActiveControl in the parent form so that shortcuts pertaining
                        // to the suggested child form work.
						Form mainForm = this.HostControl as Form;
                        if (mainForm != null)
                        {
                            // Makes the child the main form's active control so its shortcuts
                            // work.
                            Utilities.SetActiveControl(mainForm, visibleChildForm);

							// MD 7/25/07 - BR25224
							// Use Utilities.ActivateForm instead of Form.Activate. Additionally, Form.Activate has a
							// bug where it brings the main form to the front, even when it shouldn't.
							Form activeForm = Form.ActiveForm;
							// If a form owned by the main form is active, for example a floating
							// pane window, the main form is activated so the chosen child actually
							// gets focus.
							if (activeForm != null && activeForm != mainForm && Utilities.GetOwner(activeForm) == mainForm)
								Utilities.ActivateForm(mainForm);
                        }
						
					}
				}
			}
		} 

		#endregion // OnNavigatorFormSelectedItemActivated

		#endregion // Navigator Form
    }
}
