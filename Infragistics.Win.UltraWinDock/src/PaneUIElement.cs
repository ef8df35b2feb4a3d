using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
	/// The base UIElement class for all dockable panes(<see cref="PaneBase"/> derived classes or <see cref="DockableGroupPane"/> class).
    /// </summary>
    public class PaneUIElement : UIElement
	{
        #region Member Variables

        /// <summary>
        /// The child elements are created lazily on first use and then reused for every layout
        /// pass.
        /// </summary>
        private PaneSlidingGroupUIElement slidingGroupElement;
        private PaneCaptionUIElement captionElement;
        private PaneControlAreaUIElement controlAreaElement;

        /// <summary>
        /// Set only in Initialize; until then Pane is null and PositionChildElements does nothing.
        /// </summary>
        private DockablePaneBase pane;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// The element is not bound to a pane here; Initialize must be called before layout
        /// produces children.
        /// </summary>
        public PaneUIElement(UIElement parent) : base(parent)
        {
		}

        #endregion // Constructor

        #region Private Properties

        /// <summary>
        /// The created instance is kept so its state stays the same across layout passes.
        /// </summary>
        private PaneSlidingGroupUIElement SlidingGroupElement
		{
            get
            {
                if (null == this.slidingGroupElement)
                    this.slidingGroupElement = new PaneSlidingGroupUIElement(this);

                return this.slidingGroupElement;
            }
        }

		private PaneCaptionUIElement CaptionElement
		{
			get
			{
				if ( null == this.captionElement )
					this.captionElement = new PaneCaptionUIElement( this );

				return this.captionElement;
			}
		}

		private PaneControlAreaUIElement ControlAreaElement
		{
			get
			{
				if ( null == this.controlAreaElement )
					this.controlAreaElement = new PaneControlAreaUIElement( this );

				return this.controlAreaElement;
			}
		}

        #endregion // Private Properties

        #region Public Properties

        /// <summary>
        /// Null until Initialize; callers must check for null.
        /// </summary>
        public DockablePaneBase Pane { get { return this.pane; } }

        #endregion // Public Properties
		
		#region Base class overrides

		#region UIRole

		/// <summary>
		/// Returns the UIRole controlling the formatting for this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				DockablePaneBase pane = this.Pane;

				// A null role means default formatting while the element has no pane.
				return null != pane ? pane.UIRole : null;
			}
		}
		#endregion //UIRole

		#region PositionChildElements

		/// <summary>
		/// Creates and positions child elements - called immediately prior to arranging and rendering. Only called if the HasChildElements property returns true.
		/// </summary>
		protected override void PositionChildElements()
		{
			((ArrayList)this.ChildElements).Clear();

			// The children are cleared before this check, so an element without a pane or manager
			// renders empty.
			DockablePaneBase pane = this.Pane;

			if ( null == pane || null == pane.Manager )
				return;

			// get the work rect inside the borders
			Rectangle workRect = this.RectInsideBorders;

			// if the rect is 0 width or height then we must be in the middle of an initialization 
			// sequence (like form being loaded)
			if ( workRect.Width <= 0 || workRect.Height <= 0 )
			{
				// The controls are hidden so they do not show at a stale position while the area
				// is empty.
				pane.HideControls();
				// DisplaySize is not updated for an empty area, so the last valid size is kept.
				return;
			}

			// set the display size
			pane.DisplaySize = workRect.Size;

			// The last argument is passed as null, so no old elements are reused here.
			this.PositionPaneElements( workRect, pane, null );
		}

		/// <summary>
		/// Positions the caption or sliding group header and the control area for the pane.
		/// </summary>
		/// <param name="workRect">The remaining rect</param>
		/// <param name="pane">The current pane</param>
        /// <param name="oldElements">The collection of old elements used to optimize the creation of the new elements so they can reuse
        /// whatever objects they need</param>
		private void PositionPaneElements( Rectangle workRect, DockablePaneBase pane, UIElementsCollection oldElements ) 
		{
			// The style decides whether a sliding group header or a caption takes the edge space.
			ChildPaneStyle paneStyle  = pane.PaneStyle;

            // The caption and the sliding group should only be visible if the
            // ShowCaption setting resolves to true.
			bool isCaptionVisible = pane.SettingsResolved.ShowCaption == DefaultableBoolean.True;

            // With no caption, the control area gets the whole work rect.
            if (isCaptionVisible)
            {
                // This value is never read in the method.
                GroupSettingsResolved settingsResolved = pane.ParentGroupSettingsResolved;
                bool isSlidingGroup = paneStyle == ChildPaneStyle.SlidingGroup;

                // A sliding group header sits only on the right when vertical or on the top when
                // horizontal; captions use the pane's own location.
                Location captionArea = isSlidingGroup
                    ? (pane.HasVerticalSlidingGroupButton ? Location.Right : Location.Top)
                    : pane.CaptionLocation;
                // Decides rotation of the text and the image; it must agree with the Right/Top
                // choice above.
                bool isCaptionVertical = isSlidingGroup
                    ? pane.HasVerticalSlidingGroupButton
                    : pane.HasVerticalCaption;

                // Only the thickness of this size matters; the length is replaced below by the
                // full work rect side.
                Size captionElementSize = isSlidingGroup ? pane.Metrics.SlidingGroupSize : pane.Metrics.CaptionSize;

                AppearanceData appearance = new AppearanceData();
                // All render and cursor properties are requested, so the image is resolved by the
                // same rules used when drawing.
                AppearancePropFlags appearanceRequestedProps = AppearancePropFlags.AllRenderAndCursor;

                if (isSlidingGroup)
                    pane.SettingsResolved.ResolveSlidingGroupAppearance(ref appearance, ref appearanceRequestedProps, false);
                else
                    pane.SettingsResolved.ResolveCaptionAppearance(ref appearance, ref appearanceRequestedProps);

				// The image is resolved here because the child element is given its image before
				// it draws.
				Image captionImage = appearance.GetImage( pane.Manager.ImageList );
				ImageAndTextUIElement imageAndTextElement;

				if ( pane.PaneStyle == ChildPaneStyle.SlidingGroup )
				{
					this.SlidingGroupElement.Image = captionImage;
					imageAndTextElement = this.SlidingGroupElement.ImageAndTextElement;
				}
				else
				{
					this.CaptionElement.ImageAndTextElement.Image = captionImage;
					imageAndTextElement = this.CaptionElement.ImageAndTextElement;
				}

                // The color map follows the appearance's image setting, not the resolved Image
                // object.
                imageAndTextElement.ImageElement.ColorMaps = pane.Manager.GetImageColorMapTable(appearance.Image);

				// Each case takes the caption's thickness off one edge and shifts workRect past
				// it. For example, a Top caption 20 high in a rect at (0,0) with height 100 starts
				// at (0,0), and the rect becomes (0,20) with height 80.
				Point captionOrigin;
	            // now set the rect depending on the location of the caption
				switch (captionArea) 
				{
					case Location.Bottom :
						captionOrigin = new Point( workRect.X, workRect.Bottom - captionElementSize.Height );
						captionElementSize.Width  = workRect.Width;
						workRect.Height -= captionElementSize.Height;
						break;
					// Unknown locations fall through to Top, so captionOrigin is always assigned.
					default :
					case Location.Top	 :
						captionOrigin = workRect.Location;
						captionElementSize.Width  = workRect.Width;
						workRect.Height -= captionElementSize.Height;
						workRect.Y   += captionElementSize.Height;
						break;
					case Location.Left	 :
						captionOrigin = workRect.Location;
						captionElementSize.Height = workRect.Height;
						workRect.Width -= captionElementSize.Width;
						workRect.X  += captionElementSize.Width;
						break;
					case Location.Right	 :
						// A Right caption starts at Right - width and leaves the rect's X as it
						// was; only the width shrinks.
						captionOrigin = new Point( workRect.Right - captionElementSize.Width, workRect.Y );
						captionElementSize.Height = workRect.Height;
						workRect.Width -= captionElementSize.Width;
						break;
				}

				if ( isSlidingGroup )
				{
					SlidingGroupElement.Vertical = isCaptionVertical;
					SlidingGroupElement.RotateText = isCaptionVertical;
					SlidingGroupElement.ImageAndTextElement.TranslateAlignments = true;
					SlidingGroupElement.UseTextPlacement = false;
				
					SlidingGroupElement.ScaledImageSize = pane.Manager.ImageSizeCaptionResolved;
					SlidingGroupElement.ScaleImage = pane.Manager.ScaleImages;
					// The rect is assigned every pass so the element follows changes in size and
					// location.
					SlidingGroupElement.Rect = new Rectangle(captionOrigin, captionElementSize);
					this.ChildElements.Add(this.SlidingGroupElement);
				}
				else
				{
					CaptionElement.ImageAndTextElement.Vertical = isCaptionVertical;
					CaptionElement.ImageAndTextElement.RotateText = isCaptionVertical;
					CaptionElement.ImageAndTextElement.TranslateAlignments = true;
					CaptionElement.ImageAndTextElement.UseTextPlacement = false;

					// always update the caption rect
					CaptionElement.Rect = new Rectangle(captionOrigin, captionElementSize);

                    this.ChildElements.Add(this.CaptionElement);
				}
			}

			// set the rect of the control area where the caption used to be
			ControlAreaElement.Rect = workRect;

            // Added last, after any caption or header, so the child order is header then content.
            ChildElements.Add(ControlAreaElement);
        }

		#endregion PositionChildElements

        #region Initialize
        
        /// <summary>
        /// Initializes the element
        /// </summary>
        /// <param name="pane">The pane to initialize the element for</param>
        internal void Initialize( DockablePaneBase pane )
        {
            // The pane becomes the primary context so that GetContext lookups on children find it.
            this.pane = pane;
            this.PrimaryContext = pane;
        }
        
        #endregion //Initialize

        #endregion // Base class overrides
    }
}
