using Infragistics.Win.UltraWinTabs;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Represents a <see cref="ControlUIElement"/> for the <see cref="UnpinnedTabArea"/> control.
    /// </summary>
    public class UnpinnedTabAreaUIElement : Infragistics.Win.ControlUIElementBase
    {
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="UnpinnedTabAreaUIElement"/> class.
		/// </summary>
		/// <param name="control">The associated <see cref="UnpinnedTabArea"/> control</param>
		/// <param name="dockManager">The associated <see cref="UltraDockManager"/></param>
		public UnpinnedTabAreaUIElement( UnpinnedTabArea control, UltraDockManager dockManager )
            : base((System.Windows.Forms.Control)control, dockManager)
        {
        }

        #endregion //Constructor

        #region Base class overrides

        #region BorderStyle

        /// <summary>
        /// Returns the <see cref="UIElementBorderStyle"/> used to draw the borders of the element.
        /// </summary>
		/// <seealso cref="ControlUIElementBase.BorderStyle"/>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraDockManager manager = this.Manager;

				if ( null == manager )
					return Infragistics.Win.UIElementBorderStyle.None;

				return manager.BorderStyleUnpinnedTabAreaResolved;
			}
		}

        #endregion //BorderStyle

        #region InitAppearance

        /// <summary>
        /// Used to initialize the appearance settings for the element.
        /// </summary>
        /// <param name="appearance">An AppearanceData structure that needs to be initialized.</param>
        /// <param name="requestedProps">Structure that is used to specify which properties from the AppearanceData structure the caller requires values for.</param>
		/// <seealso cref="UIElement.InitAppearance"/>
		protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
            // get the manager
            UltraDockManager manager = this.Manager;

            if ( manager != null )
                manager.ResolveUnpinnedTabAreaAppearance( ref appearance, ref requestedProps, this.TabArea );
            
            // always call the base class implementation
            base.InitAppearance( ref appearance, ref requestedProps );
        }

        #endregion //InitAppearance

		#region UIRole (read-only)

		/// <summary>
		/// Gets the ui role.
		/// </summary>
		public override UIRole UIRole
		{
			get { return StyleUtils.GetRole(this.TabArea); }
		}

		#endregion // UIRole (read-only)

        #region PositionChildElements
        /// <summary>
		/// Positions the child elements of this element.
		/// </summary>
		/// <seealso cref="UIElement.PositionChildElements"/>
        protected override void PositionChildElements()
        {
            // get the child elements
            UIElementsCollection oldElements = this.ChildElements;

            // clear out the collection (don't dispose since we're putting items back in)
            this.childElementsCollection = null;

            // parent stuff off of our rectangle inside the borders
            System.Drawing.Rectangle childRect = this.RectInsideBorders;

            // account for the splitter positions
            if ( this.TabArea.Dock == System.Windows.Forms.DockStyle.Right )
                childRect.Offset( 2, 0 );
            else if ( this.TabArea.Dock == System.Windows.Forms.DockStyle.Bottom )
                childRect.Offset( 0, 2 );

            bool isVertical = this.TabArea.IsVertical;

            // See if the tabarea's bounds are equal to the manager's inner unpinned tab area bounds. In
            // constrast to the non-discrete mode were the manager's inner unpinned tab area covers the 
            // whole control, in excel mode the manager's inner unpinned area covers the whole screen.
            // 
            System.Drawing.Rectangle innerTabAreaBounds = this.Manager.InnerUnpinnedTabAreaBounds;
            System.Drawing.Point offsetPt;

            if ( isVertical )
                offsetPt = new System.Drawing.Point( 0, innerTabAreaBounds.Top - this.Control.Top );
            else
                offsetPt = new System.Drawing.Point( innerTabAreaBounds.Left - this.Control.Left, 0 );

			// A zero offset means the tab area already starts where the inner bounds do; otherwise
			// the children start later and lose that much length.
			if ( !offsetPt.IsEmpty )
			{
				childRect.Offset( offsetPt );
				// Only one of X or Y is non-zero here, so only the strip's long side shrinks, e.g.
				// inner left 40 and control left 10 move the children right 30 and narrow them by
				// 30.
				childRect.Width -= offsetPt.X;
				childRect.Height -= offsetPt.Y;
			}

            
            // for all our tabmanagers
            foreach ( UnpinnedTabManager manager in this.TabArea.TabGroups )
            {
                // if there's no more space left then break out
                if ( childRect.Width <= 0 || childRect.Height <= 0 )
                    break;

                // Reuses a group element from the previous layout when one exists for this
                // manager, so existing elements are kept instead of rebuilt on each pass.
                UIElement childElement = UIElement.ExtractExistingElement( oldElements, typeof( TabGroupUIElement ), true, manager );

				// A reused element must still belong to this manager; otherwise a fresh one is
				// created from the manager.
				if (childElement == null || (childElement is TabGroupUIElement && ((TabGroupUIElement)childElement).TabManager != manager))
                    childElement = manager.CreateTabAreaUIElement( this );

                // Each group gets its required size, limited along the strip to what is left, so a
                // group does not extend past the end of the area.
                System.Drawing.Size availableSize = manager.GetRequiredSize();

                if ( isVertical )
                    availableSize.Height = System.Math.Min( availableSize.Height, childRect.Height );
                else
                    availableSize.Width = System.Math.Min( availableSize.Width, childRect.Width );

                // The manager is told the size it was laid out with before its element is placed.
                manager.AvailableSize = availableSize;

                childElement.Rect = new System.Drawing.Rectangle( childRect.Location, availableSize );

                this.ChildElements.Add( childElement );

                if ( isVertical )
                {
					// Pad the space between groups by 11 pixels
					childRect.Y += availableSize.Height + 11;
					// Consumed space includes the 11 pixel gap, e.g. a 60 pixel group leaves the
					// next one starting 71 pixels further on, and the loop stops once the
					// remaining length is not positive.
					childRect.Height -= availableSize.Height + 11;
                }
                else
                {
					childRect.X += availableSize.Width + 11;
					childRect.Width -= availableSize.Width + 11;
                }
            }
        }
        #endregion // PositionChildElements

        #endregion Base class overrides

        #region Properties

		/// <summary>
		/// The associated <see cref="UltraDockManager"/> control.
		/// </summary>
		public UltraDockManager Manager
		{
			get
			{
				// Null when the element's control is not owned by an UltraDockManager, which
				// BorderStyle handles by returning None.
				return this.UltraControl as UltraDockManager;
			}
		}

		/// <summary>
		/// The associated <see cref="UnpinnedTabArea"/> control
		/// </summary>
		public UnpinnedTabArea TabArea
		{
			get
			{
				// Direct cast: the constructor always passes an UnpinnedTabArea, so this throws
				// only if the control was set some other way.
				return (UnpinnedTabArea)this.Control;
			}
		}
		#endregion // Properties
    }
}
