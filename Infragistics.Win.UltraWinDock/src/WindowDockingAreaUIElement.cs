using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// UI element for WindowDockingArea.
	/// </summary>
	public class WindowDockingAreaUIElement : ControlUIElementBase
	{
		private bool isBeingVerified;

		#region Constructor

		/// <summary>
		/// Creates an instance of WindowDockingAreaUIElement object.
		/// </summary>
		/// <param name="control">WindowDockingArea control</param>
		/// <param name="dockManager">UltraDockManager object</param>
		public WindowDockingAreaUIElement( WindowDockingArea control, UltraDockManager dockManager ) : 
			base( control, dockManager )
		{
		}

		#endregion // Constructor

		#region Base overrides

		#region VerifyChildElements

		/// <summary>
		/// Creates child elements collection and child elements that need to be displayed.
		/// </summary>
		/// <param name="controlElement">Control element</param>
		/// <param name="recursive">True to recursively create child elements</param>
		protected override void VerifyChildElements( ControlUIElementBase controlElement, bool recursive )
		{
			// We need to know if this is being done as the result of the verification causing 
			// the additional verification.
			//
			bool wasVerifying = this.isBeingVerified;
			// The previous value is saved and restored rather than reset to false, so nested
			// verifications leave the outer state intact.
			this.isBeingVerified = true;

			base.VerifyChildElements( controlElement, recursive );

			// Dirty child control elements are verified as part of this same pass; see
			// EnsureChildrenControlElementsVerified.
			this.EnsureChildrenControlElementsVerified();

			// When we return from the verification we want to restore the verifying state to its prior condition.
			this.isBeingVerified = wasVerifying;
		}

		#endregion // VerifyChildElements

		#endregion // Base overrides

        #region Properties

            #region DockAreaPane

        /// <summary>
        /// The associated dock area pane.
        /// </summary>
		public DockAreaPane DockAreaPane 
		{
			get
			{
				return ((WindowDockingArea)this.Control).DockAreaPane;
			}
		}

            #endregion // DockAreaPane

			#region IsBeingVerified

		// Set while the element is in VerifyChildElements so that the verification
		// performed by the dock manager does not recurse.
		internal bool IsBeingVerified { get { return this.isBeingVerified; } }

			#endregion // IsBeingVerified	

        #endregion // Properties

		#region EnsureChildrenControlElementsVerified

		/// <summary>
		/// EnsureChildrenControlElementsVerified verifies the elements of child dock controls. It
		/// returns as soon as it finds a child that is not a DockControlBase, so any children after
		/// that one are left as they are.
		/// </summary>
		private void EnsureChildrenControlElementsVerified()
		{
			Control control = this.Control;
			DockControlBase dockControl = control as DockControlBase;

			// Ensure that we don't evaluate the child elements when our child controls are unpositioned
			if (dockControl != null && dockControl.IsVerifyChildElementsPending)
				return;

			foreach (Control childControl in control.Controls)
			{
				dockControl = childControl as DockControlBase;

				// if any child control isn't a DockControlBase then we cannot be certain if
				// its verification will be tied to ours either so we'll just exit
				if (dockControl == null)
					return;

				// if the element is dirty then explicitly mark it verified
				if (dockControl.HasControlUIElement && dockControl.ControlElement.ElementsChanged)
				{
					// The element rectangle is set to the child's client area before verification
					// so that positioning uses its current bounds.
					dockControl.ControlElement.Rect = dockControl.ClientRectangle;
					dockControl.ControlElement.VerifyChildElements(true);
				}
			}
		}

		#endregion // EnsureChildrenControlElementsVerified	

		#region Initialize

		internal void Initialize( DockAreaPane context )
		{
			this.PrimaryContext = context;
		}

		#endregion // Initialize
		
		#region PositionChildElements

		/// <summary>
		/// Helper method which 
		/// may be overridden in a 
		/// derived class which needs to provide 
		/// custom positioning logic.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;			
			// Clearing the collection lets the old elements be reused through
			// ExtractExistingElement instead of created again. The order of positioning matters:
			// the splitter has to take its strip out of workRect before the pane gets the rest.
			this.childElementsCollection = null;


			DockAreaPane pane = this.DockAreaPane;

			if (pane == null)
				return;

			// An empty element rectangle on a control that has a size means bounds have not been
			// assigned yet, so positioning is put off.
			if (this.Rect == Rectangle.Empty && this.Control.Size != Size.Empty)
				return;

			if (pane != null && pane.Manager != null)
			{
				Rectangle workRect = this.RectInsideBorders;

				if (pane.Manager.IsSplitterBarRequired(pane))
				{
					PositionSplitterBar(ref workRect, pane, oldElements);
				}

				// If there is no usable area left for the pane element, the pane's controls are
				// hidden so they do not draw outside the area.
				if (!this.PositionPaneElement(workRect, pane, oldElements))
					pane.HideControls();
			}
		}

		#endregion // PositionChildElements	
        
		#region PositionPaneElement

		private bool PositionPaneElement(Rectangle workRect, 
											DockAreaPane pane,
											UIElementsCollection oldElements)
		{
			// A zero or negative area remains when the splitter uses up the whole rectangle, and
			// then no pane element is added.
			if (workRect.Width <= 0 || workRect.Height <= 0 || pane == null)
				return false;

			// grab an existing element?
			PaneUIElement paneElem =
			  UIElement.ExtractExistingElement(
					(ArrayList)oldElements,
					typeof(PaneUIElement),
					true) as PaneUIElement;

			if ( paneElem == null )
				paneElem = new PaneUIElement( this );

			paneElem.Initialize( pane );

			paneElem.Rect = workRect;
			this.ChildElements.Add(paneElem);

			return true;
		}

		#endregion // PositionPaneElement
  
		#region PositionSplitterBar

		private void PositionSplitterBar(ref Rectangle workRect,
			DockAreaPane	pane,
			UIElementsCollection oldElements)
		{
			int PaneSplitter_Width = pane.Manager.SplitterBarWidth;

			// A bar width of 0 means no splitter is drawn and workRect keeps its full size.
			if (PaneSplitter_Width == 0)
				return;

			bool verticalSplit = (pane.DockedLocation == DockedLocation.DockedLeft) ||
				(DockedLocation.DockedRight == pane.DockedLocation);

			// grab an existing element?
			WindowDockingAreaSplitterUIElement splitterElement = UIElement.ExtractExistingElement(
					(ArrayList)oldElements,
					typeof( WindowDockingAreaSplitterUIElement ),
					true ) as WindowDockingAreaSplitterUIElement;
			

			// A reused splitter keeps the orientation it was built with, so a new one is created
			// when the docked edge changes between vertical and horizontal.
			if ( splitterElement == null || splitterElement.IsVerticalSplitterBar != verticalSplit )
				splitterElement = new WindowDockingAreaSplitterUIElement( this, verticalSplit );

            Point location;
            Size size;

			switch (pane.DockedLocation)
			{
				// The bar always sits on the edge that faces the form interior. For example,
				// docked Bottom in a rectangle 100 pixels high with a 4-pixel bar, the bar takes
				// rows 0 to 3 and the pane starts at Y = 4 with a height of 96.
				case DockedLocation.DockedBottom:
					location = workRect.Location;

					size = new Size(workRect.Width, PaneSplitter_Width);
					workRect.Height -= PaneSplitter_Width;
					workRect.Y += PaneSplitter_Width;
					break;
				case DockedLocation.DockedLeft:
					location = new Point(workRect.Right - PaneSplitter_Width,
						workRect.Y);
					size = new Size(PaneSplitter_Width, workRect.Height);
					workRect.Width -= PaneSplitter_Width;
					break;
				case DockedLocation.DockedRight:
					location = workRect.Location;

					size = new Size(PaneSplitter_Width, workRect.Height);
					workRect.Width -= PaneSplitter_Width;
					workRect.X += PaneSplitter_Width;
					break;
				case DockedLocation.DockedTop:
				// Unrecognized locations are laid out the same way as Top, with the bar along the
				// bottom edge.
				default:
					location = new Point(workRect.X, workRect.Bottom - PaneSplitter_Width);

					size = new Size(workRect.Width, PaneSplitter_Width);
					workRect.Height -= PaneSplitter_Width;
					break;
			}
            
            splitterElement.Rect = new Rectangle(location, size);
			this.ChildElements.Add(splitterElement);
		}

		#endregion // PositionSplitterBar	
	}
}
