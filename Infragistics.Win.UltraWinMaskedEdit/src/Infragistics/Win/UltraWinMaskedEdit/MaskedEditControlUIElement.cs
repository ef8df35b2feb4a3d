using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
	/// The user interface element representing an UltraMaskedEdit control.
	/// </summary>
    public class MaskedEditControlUIElement : ControlUIElementBase
    {
        /// <summary>
        /// Created once, on the first layout pass, and reused on every later pass, so the editor's
        /// element and its edit-mode state survive resizing.
        /// </summary>
        private EditorWithMaskEmbeddableUIElement editorWithMaskEmbeddableElement;


        /// <summary>
        /// The control serves as both the host control and the owner passed to the base; it also
        /// becomes the primary context that MaskedEdit casts back from.
        /// </summary>
        internal MaskedEditControlUIElement(UltraMaskedEdit maskedEdit) : base( maskedEdit as Control, maskedEdit as IUltraControl )
		{
			this.PrimaryContext = maskedEdit;			
		}

		#region MaskedEdit
		internal UltraMaskedEdit MaskedEdit
		{
			// Holds only while PrimaryContext is the control set in the constructor; any other
			// value makes this cast throw.
			get { return (UltraMaskedEdit)this.PrimaryContext;}
		}
		#endregion MaskedEdit
        #region InitAppearance
        /// <summary>
        /// This method is used to initialize the appearance object that will be used to draw the element. Elements
        /// that derive from this base class can override this method to add element specific data to the appearance.
        /// When overriding this method you should first call the base class then set only the
        /// properties you are specifically concered with. For example to specify that an element should use the
        /// forecolor as defined in the control you would do the following:
        /// 		
        /// appearanceData.ForeColor = this.Control.ForeColor;
        /// requestedProps = AppearancePropFlags.ForeColor;
        /// 
        /// </summary>
        /// <param name="appearanceData">An AppearanceData object that is initialized to the defaults ( as defined by this object ) for this element. No resolution has been performed on appearanceData.</param>
        /// <param name="requestedProps">Flags that specify which values need to be put into appearanceData.NOTE: you should modify these flags as you pull data from sources - this value is used to determine when to continue looking for unresolved properties.</param>
        protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            // The control's own appearance is merged before the base defaults. Whatever it
            // resolves has its flags cleared from requestedProps, so the base only fills in what
            // the control left unset.
            this.MaskedEdit.ResolveAppearance(ref appData, ref requestedProps );            

            base.InitAppearance( ref appData, ref requestedProps );
        }
        #endregion InitAppearance	
		#region BorderStyle
		/// <summary>
		/// Indicates the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			// The element draws no border of its own, because the embedded editor draws the border
			// through the owner's GetBorderStyle.
			get { return UIElementBorderStyle.None;}
		}
		#endregion BorderStyle
        #region Rect
        /// <summary>
        /// Gets or sets the visible bounding rectangle of the element.
        /// </summary>
        public override System.Drawing.Rectangle Rect
        {
            get
            {
                // The getter returns the stored field directly. The setter goes through the base
                // and then re-verifies the children, so a new size also moves the editor element.
                return rectValue;
            }
            set
            {
                base.Rect = value;
                // The children are re-verified after the base has stored the new bounds, so they
                // are positioned against the updated rectangle.
                this.VerifyChildElements(this.ControlElement, false);
            }
        }
        #endregion Rect        
        #region PositionChildElements
        /// <summary>
        /// Positions the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Clearing and then adding the single cached element keeps exactly one child in the
            // collection, however many times layout runs.
            this.ChildElements.Clear();

            // Create the editor with mask element if it hasn't been created yet
            if (this.editorWithMaskEmbeddableElement == null)
            {
                // The editor element is passed as the last argument. On this first call it is
                // always null, so the editor creates a new element.
                this.editorWithMaskEmbeddableElement = (EditorWithMaskEmbeddableUIElement)this.MaskedEdit.MaskEditor.GetEmbeddableElement(
                    this,
                    this.MaskedEdit.EditorOwnerInfo,
                    this.MaskedEdit,
                    true,
                    true,
                    true,
                    this.editorWithMaskEmbeddableElement);

                // Edit mode is entered only once, right after the element is created; later layout
                // passes only reposition it.
                this.MaskedEdit.MaskEditor.EnterEditMode(this.editorWithMaskEmbeddableElement);
            }

            // The editor fills the area inside the borders, which is also the rectangle used by
            // ClipRectChildren.
            this.editorWithMaskEmbeddableElement.Rect = this.RectInsideBorders;

            this.ChildElements.Add(this.editorWithMaskEmbeddableElement);
        }
        #endregion PositionChildElements	

        #region ClipChildren
        /// <summary>
        /// Called to determine whether to clip the drawing of child elements
        /// to the rectangle defined by ClipRectChildren.
        /// </summary>
        protected override bool ClipChildren
        {
            // Clipping to RectInsideBorders keeps the editor from painting over the border area.
            get { return true; }
        }
        #endregion ClipChildren

        #region ClipRectChildren
        /// <summary>
        /// Called to get the boundaries of the rectanglular area that child
        /// elements should be clipped to when drawn if ClipChildren is true.
        /// </summary>
        protected override System.Drawing.Rectangle ClipRectChildren
        {
            get { return this.RectInsideBorders; }
        }
        #endregion ClipRectChildren

        #region instance_ClipRectChildren
        /// <summary>
        /// Exposes the protected clip rectangle to code in this assembly without widening its
        /// access.
        /// </summary>
        internal System.Drawing.Rectangle InternalClipRectChildren
        {
            get { return this.ClipRectChildren; }
        }
        #endregion instance_ClipRectChildren

        #region PerformKeyAction
        /// <summary>
        /// Performs an UltraMaskedEdit control action in response to a keyboard action. Called when the protected method Control.ProcessDialogKey
        /// is called from the OnKeyDown method. Elements that support keyboard actions should override this method and perform the neccessary keyboard actions.
        /// </summary>
        /// <param name="actionCode"></param>
        /// <param name="shift"></param>
        /// <param name="control"></param>
        /// <returns>True if the action was performed. Otherwise, False.</returns>
        protected override bool PerformKeyAction(Enum actionCode, bool shift, bool control)
        {
            // Returning false lets the key go on to the embedded editor; this element maps no key
            // actions of its own.
            return false;
        }
        #endregion PerformKeyAction	

		#region UIRole
		/// <summary>
		/// Returns the associated ui role.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			// The role is looked up under the name "UltraMaskedEdit", so application styling must
			// use that name for this control.
			get { return StyleUtils.GetRole(this.GetComponentRole(), "UltraMaskedEdit"); }
		}
		#endregion UIRole

        #region DrawBackColor
        /// <summary>
        /// Draws the backcolor of the element using the specified device context.
        /// </summary>
        /// <param name="drawParams">A UIElementDrawParams structure containing the information required to draw the element.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // Do nothing here - the children will draw the background
            // using their appereance.
        }
        #endregion
        
        #region RightToLeft
        /// <summary>
        /// Gets a value indicating whether the element and its children draw with their left and right sides reversed.
        /// </summary>
        public override System.Windows.Forms.RightToLeft RightToLeft
        {
            // The direction is always taken from the hosting control, so setting RightToLeft on
            // the control also mirrors the editor.
            get { return this.Control.RightToLeft; }
        }
        #endregion RightToLeft
    }
}
