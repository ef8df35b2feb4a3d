#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

using Infragistics.Shared;
using Infragistics.Win;
#endregion // Using directives

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A control that is placed on a <see cref="DockableControlPane"/>.
	/// </summary>
	[ToolboxItem(false)]
	[Designer("Infragistics.Win.UltraWinDock.Design.DockableWindowDesigner, Infragistics.Win.v11.1.Design, Version=11.1.20111.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	public class DockableWindow : DockControlBase
	{
        /// <summary>
        /// Created lazily by ControlUIElement once an Owner exists; null until then, so
        /// HasControlUIElement can check for it without creating it.
        /// </summary>
        private DockableWindowUIElement controlElement;
		private DockableControlPane pane;
		private string paneId;
		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="DockableWindow"/> control.
		/// </summary>
		public DockableWindow() : base()
		{
			// Initialize the control's style info.
			this.UpdateStyles();
		}
		#endregion

		#region Internal Properties

		/// <summary>
		/// Holds the pane's InternalIdString, kept in step by the ControlPane setter and cleared
		/// when the pane is set to null.
		/// </summary>
		internal string PaneId { get { return this.paneId; } set { this.paneId = value; } }

		#endregion Internal Properties

        /// <summary>
        /// Gets a reference to the <see cref="DockableControlPane"/> that contains this control.
        /// </summary>
        [LocalizedDescription("LD_DockableWindow_P_Pane")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public DockableControlPane Pane
        {
            get { return this.ControlPane; }
        }

        internal DockableControlPane ControlPane
        {
            get { return this.pane; }

            set
            {
                // Assigning the same pane again returns early so the handler is not subscribed
                // twice.
                if (this.pane == value)
                    return;

                // The handler is removed from the old pane before the field is replaced; otherwise
                // the old pane would keep raising change notifications into this window.
                if (pane != null)
                    this.pane.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.pane = value;
                if (this.pane == null)
                    this.paneId = null;
                else
                    this.paneId = this.pane.InternalIdString;

                // Runs after the field has been assigned, so the handler goes onto the new pane
                // and a null value subscribes to nothing.
                if (this.ControlPane != null)
                    this.pane.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                // An element that already exists must be pointed at the new pane, because it keeps
                // the pane as its primary context.
                if (this.controlElement != null)
                    this.controlElement.Initialize(this.pane);
            }
        }

        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                // No element is built while there is no Owner, so this returns null until the
                // control has one. The Owner is cast with "as", so an owner that is not an
                // UltraDockManager passes null to the element.
                if (this.controlElement == null && this.Owner != null)
                {
                    this.controlElement = new DockableWindowUIElement(this, this.Owner as UltraDockManager);
                    this.controlElement.Initialize(this.ControlPane);
                }

                return this.controlElement;
            }
        }




        /// <summary>
        /// Gets a rectangle representing the display area of the control, constrained
        /// within the DockableControlPane.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                // The pane's content margins are taken off each side. For example, a base
                // rectangle of 0,0,100,80 with margins of 2 on every side gives 2,2,96,76.
                Rectangle rect = base.DisplayRectangle;
                if (this.Pane != null)
                {
                    Margins margins = this.Pane.ContentsMargins;
                    rect.X += margins.Left;
                    rect.Width -= margins.Left + margins.Right;
                    rect.Y += margins.Top;
                    rect.Height -= margins.Top + margins.Bottom;
                }
                return rect;
            }
        }

        #region HasControlUIElement
        /// <summary>
        /// Returns true if the UIElement used to display the control as already been created.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override bool HasControlUIElement
		{
			get
			{	
				// The field is checked first so that asking this question never creates the
				// element through the ControlUIElement getter.
				return this.controlElement != null && this.ControlUIElement != null;
			}
		}
		#endregion HasControlUIElement

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a notification is received from a subobject
		/// </summary>
		/// <param name="propChange">The PropChangeInfo identifying the source of the notification and what triggered it.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
            // A pane change only marks child elements dirty when the element already exists. A
            // window that has not drawn yet builds them fresh later.
            if (this.HasControlUIElement)
                this.ControlUIElement.DirtyChildElements(true);
		}
		#endregion OnSubObjectPropChanged

		#region OnLayout
		/// <summary>
		/// Overridden. Overrides the OnLayout function of the Control class.
		/// </summary>
		/// <param name="levent">Layout event parameters</param>
		protected override void OnLayout(LayoutEventArgs levent) 
		{
		}
		#endregion OnLayout

    } // end of DockableWindow class

    /// <summary>
    /// UIElement class for a <see cref="DockableWindow"/>
    /// </summary>
    public class DockableWindowPlaceholderUIElement : UIElement 
    {


        private DockableControlPane pane;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pane">The DockableControlPane that this UIElement is for.</param>
        /// <param name="parent">The UIElement that is the parent of this element.</param>
        public DockableWindowPlaceholderUIElement( DockableControlPane pane, UIElement parent )
            : base( parent )
        {
            this.Initialize( pane );
        }

        internal void Initialize(DockableControlPane pane)
        {
            this.PrimaryContext = pane;
            this.pane = pane;
        }

        /// <summary>
        /// Overridden. Draw the background color for this element.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // do nothing, the form will draw its host color
        }

        /// <summary>
        /// Overridden; Used to position the child elements of this element.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The pane's container is only repositioned when it is a child of this element's
            // control, which keeps it from moving a control hosted somewhere else.
            if (this.pane != null && this.pane.Container != null && this.Control.Contains((Control)this.pane.Container))
            {
                Rectangle rect = this.RectInsideBorders;
                ((Control)this.pane.Container).Bounds = rect;
                // The container is only made visible once it has a positive width and height. A
                // zero-sized layout leaves its visibility as it was.
                if (rect.Width > 0 && rect.Height > 0)
                    ((Control)this.pane.Container).Visible = true;


                ControlUIElementBase element = ((IUltraControlElement)this.pane.Container).MainUIElement;

                // When the container's element is already drawing, dirtying it here would trigger
                // verification again and recurse, so it is skipped.
                if (null != element &&
                    // Verification may result in this method to be called repeatedly and cause infinite recursion, so we will use this flag.
                    //
                    element.IsDrawing == false)                                           
                    element.DirtyChildElements();	
            }

            base.PositionChildElements();
        }

        public override bool IsElementDrawn 
        {
            get
            {
                // Always false, so the framework does not count this element as drawn; the
                // surrounding form paints the area instead.
                return false;
            }
        }

    }

    /// <summary>
    /// UIElement class for a <see cref="DockableWindow"/>
    /// </summary>
    public class DockableWindowUIElement : ControlUIElementBase 
    {
        private PaneUIElement paneElement;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="control">The DockableWindow that this UIElement is for.</param>
        /// <param name="dockManager">The UltraDockManager that owns the control.</param>
        public DockableWindowUIElement( DockableWindow control, UltraDockManager dockManager )
            : base( control, dockManager)
        {
        }

        /// <summary>
        /// Returns the DockablePaneBase associated with this control.
        /// </summary>
        public DockablePaneBase Pane { get { return ((DockableWindow)this.Control).ControlPane; } }

        /// <summary>
        /// Returns the child element used for drawing the window's Title Bar, CaptionButtons, ClientArea and Border.
        /// </summary>
        private PaneUIElement PaneElement
        {
            get
            {
                if (this.paneElement == null)
                {
                    this.paneElement = new PaneUIElement(this);
                }

                return this.paneElement;
            }
        }

        /// <summary>
        /// Before this window verifies its own elements, the docking control that holds the pane's
        /// parent group is verified first, so this window's position comes from an up-to-date
        /// parent layout. Any missing link in the chain ends the method without doing anything.
        /// </summary>
        private void EnsureParentControlElementsVerified()
        {
            DockableWindow dockableWindow = this.Control as DockableWindow;
            if (dockableWindow == null)
                return;

            DockableControlPane ctrlPane = dockableWindow.Pane;
            if (ctrlPane == null)
                return;

            DockableGroupPane groupPane = ctrlPane.Parent;
            if (groupPane == null)
                return;

            DockControlBase parentControl = groupPane.ContainingControl;
            if (parentControl == null)
                return;

            // Only a parent whose elements have changed is verified again, which keeps every child
            // verification from repeating the parent's work.
            if (parentControl.HasControlUIElement && parentControl.ControlElement.ElementsChanged)
            {
                // if ResetupForDragDrop is called and an attempt is made to dirty the windowsdockingareas uielement we want to skip verifying it 
                WindowDockingAreaUIElement windowDockingAreaUIElement = parentControl.ControlElement as WindowDockingAreaUIElement;
                if (null != windowDockingAreaUIElement && windowDockingAreaUIElement.IsBeingVerified)
                    return;

                parentControl.ControlElement.VerifyChildElements(true);
            }
        }

        internal void Initialize(DockablePaneBase context)
        {
            this.PrimaryContext = context;
        }

        protected override void PositionChildElements()
        {
            // Nullify the position of the children. Currently we are using
            // DockableWindow's ui element to position the owning control which is semi-wrong.
            // Once we move that to the DockableWindowPlaceholderUIElement, we can remove below
            // code.
            // 
            this.ChildElements.Clear( );

            if ( null == this.Pane )
                return;

            Rectangle rect = this.RectInsideBorders;

            // If rect is empty and the control already has a size then don't
            // reposition the paneElement - this way the control's size won't
            // get messed up when validate is called internally during resize 
            // operations.
            //
            if ( this.Rect == Rectangle.Empty && this.Control.Size != Size.Empty )
                return;

            // A collapsed rect hides the pane's hosted controls. MDI child control panes are left
            // alone so their child forms are not hidden.
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                if(!(this.Pane is DockableControlPane) || ((DockableControlPane)this.Pane).IsMdiChild == false)
                    this.Pane.HideControls();

                return;
            }

            this.PaneElement.Rect = rect;            
            // The pane element is reused across layouts, so it is initialized with the current
            // pane again each time.
            this.PaneElement.Initialize(this.Pane);

            this.ChildElements.Add(this.PaneElement);
        }

        protected override void VerifyChildElements( ControlUIElementBase controlElement, bool recursive )
        {
            // This must run before the base verification so the parent's layout is settled first.
            this.EnsureParentControlElementsVerified();
            base.VerifyChildElements( controlElement, recursive );
        }
    } // end of DockableWindowUIElement class
}
