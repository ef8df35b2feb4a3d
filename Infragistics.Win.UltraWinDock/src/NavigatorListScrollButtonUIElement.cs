/*
 * Implements an up or down scroll button that sits inside a navigator list column. A click asks
 * the list to scroll in the button's direction. Button style and appearance are resolved through
 * the owning list, and the button can be moved to another parent element.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorListScrollButtonUIElement : ScrollButtonUIElement
	{
        public NavigatorListScrollButtonUIElement(NavigatorListColumnUIElement parent, ScrollButton scrollButton)
			: base(parent, scrollButton)
		{
		}

        public override Infragistics.Win.UIElementButtonStyle ButtonStyle
        {
            get
            {
                return this.NavigatorList.NavigatorForm.ButtonStyleScrollButton;
            }
        }

        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearanceData, ref Infragistics.Win.AppearancePropFlags requestedProps)
        {
			// Appearance is resolved by the list using both mouse-over and hot-tracked state.
			this.NavigatorList.ResolveScrollButtonAppearance(ref appearanceData, ref requestedProps, this.IsMouseOver, this.IsHotTracked);

			base.InitAppearance (ref appearanceData, ref requestedProps);
        }


        /// <summary>
        /// Called due to a mouse/keyboard action on this element.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();

            // Any button type other than Up scrolls down.
            Boolean scrollUp = (ScrollButtonType == ScrollButton.Up);
            this.NavigatorList.Scroll(scrollUp);
        }

		/// <summary>
		/// The body is empty, so the base focus handling does not run for this button.
		/// </summary>
		protected override void OnControlFocus( ref ControlUIElementBase controlElement )
		{
		}

        private NavigatorList NavigatorList
        {
            get
            {
                return this.Control as NavigatorList;
            }
        }

        /// <summary>
        /// Exposes SetParent so the same button element can be moved under a different column.
        /// </summary>
        internal void Reparent(UIElement newParent)
        {
            this.SetParent(newParent);
        }
	}
}
