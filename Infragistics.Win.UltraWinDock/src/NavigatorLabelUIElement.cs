/*
 * Provides the UI element that draws a NavigatorLabel. Its appearance comes first from the label's
 * own layered resolution and then from the base defaults. Its layout holds one image-and-text
 * child that shows the caption. The style role is looked up through the label's dock manager and
 * is null when there is no dock manager.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorLabelUIElement : ControlUIElementBase
	{
		public NavigatorLabelUIElement( NavigatorLabel navLabel, Infragistics.Win.IUltraControl ultraControl )
			: base ( navLabel, ultraControl )
		{
		}

		private NavigatorLabel NavLabel
		{
			get { return this.Control as NavigatorLabel; }
		}


		protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
		{
			// The label resolves first, so the base sees only the flags that are still requested
			// afterwards.
			this.NavLabel.ResolveAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}


		protected override void PositionChildElements()
		{
			//Get all the old UIElements so that we don't 
			//have to create a new one if one is found 
			ArrayList	oldElements	= new ArrayList( this.ChildElements );

			// Clear this element's Child Collection
			this.childElementsCollection = null;
			
			// Reuses the image-and-text child from the previous layout when one exists, instead of
			// making a new element on every repositioning.
			Infragistics.Win.ImageAndTextUIElementEx imageAndTextUIElement = 
				UIElement.ExtractExistingElement( oldElements, typeof(Infragistics.Win.ImageAndTextUIElementEx), true ) as Infragistics.Win.ImageAndTextUIElementEx;

			if ( imageAndTextUIElement == null )
				imageAndTextUIElement = new Infragistics.Win.ImageAndTextUIElementEx(this);

			Rectangle rect = this.RectInsideBorders;
			// Moves the text right by TextOffset and shrinks the width by the same amount, so the
			// right edge stays put; for example, x=0 and width=100 become x=6 and width=94.
			rect.Offset( TextOffset, 0 );
			rect.Width -= TextOffset;
			imageAndTextUIElement.Rect = rect;

			imageAndTextUIElement.Text	= this.NavLabel.Caption;
			imageAndTextUIElement.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ChildElements.Add(imageAndTextUIElement);
		}
		private int TextOffset
		{
			get { return 6; }
		}
		#region UIRole
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{

			get 
			{ 
				UltraDockManager dockManager = this.NavLabel.DockManager;
				if (dockManager == null)
					return null;
				return StyleUtils.GetRole(dockManager, StyleUtils.Role.NavigatorListHeader); 
			}
		} 
		#endregion //UIRole
	}
}
