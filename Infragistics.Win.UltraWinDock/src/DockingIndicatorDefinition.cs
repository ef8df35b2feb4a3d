/*
 * Describes, for one style of docking indicator, how its form is shaped, sized and painted, and
 * which dock target the mouse position selects. Derived classes supply the region, the drawing and
 * the transparency flag. They may also override CreateDisplayImage to build the bitmap for a
 * portion and active state. Every image request goes through the per-instance
 * DockingIndicatorImageCache, with CreateDisplayImage passed as the callback for making images.
 * GetIndicatorSize and the GetDisplayImage overloads all map a DockingIndicatorPosition to a
 * DockingIndicatorPortion first.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion Using directives

namespace Infragistics.Win.UltraWinDock
{
	#region Abstract DockingIndicatorDefinition Class

	internal abstract class DockingIndicatorDefinition
	{

		#region Member Variables

		private readonly DockingIndicatorImageCache imageCache = new DockingIndicatorImageCache();

		#endregion // Member Variables

		#region SupportsTransparency

		public abstract bool SupportsTransparency { get; }

		#endregion // SupportsTransparency

		#region CreateIndicatorRegion

		public abstract Region CreateIndicatorRegion(DockingIndicatorFormUntrusted form);

		#endregion //ClipRegion

		#region DrawAlphaMap

		public virtual void DrawAlphaMap(DockingIndicatorFormUntrusted form, Graphics graphics) 
		{
			// The default alpha map is a plain black fill; derived classes override it to paint
			// their own.
			graphics.Clear(Color.Black);
		}

		#endregion // DrawAlphaMap

		#region GetIndicatorSize
		// SSP 9/4/03
		// Needs to be public for Docking Fly window.
		//
		public virtual Size GetIndicatorSize( DockingIndicatorFormUntrusted form ) 
		{
			// The size comes from the inactive image for the form's position, so for example
			// Center measures the CenterTabbed image; if no bitmap comes back, the result is
			// Size.Empty.
			Bitmap bitmap = this.GetDisplayImage( DockingIndicatorDefinition.GetCorrespondingPortion( form.Position ) );
			if ( null == bitmap )
				return Size.Empty;

			return bitmap.Size;
		}

		#endregion // GetIndicatorSize

		#region DrawIndicator

		public abstract void DrawIndicator(DockingIndicatorFormUntrusted form, Graphics graphics);

		#endregion // DrawIndicator


		#region GetCorrespondingPortion

		private static DockingIndicatorPortion GetCorrespondingPortion(DockingIndicatorPosition position)
		{
			switch ( position )
			{
				case DockingIndicatorPosition.Bottom:
					return DockingIndicatorPortion.Bottom;
				case DockingIndicatorPosition.Center:
					return DockingIndicatorPortion.CenterTabbed;
				case DockingIndicatorPosition.Left:
					return DockingIndicatorPortion.Left;
				case DockingIndicatorPosition.Right:
					return DockingIndicatorPortion.Right;
				case DockingIndicatorPosition.Top:
					return DockingIndicatorPortion.Top;
				default:
					// Any position without a case of its own falls back to CenterTabbed, the same
					// as Center.
					return DockingIndicatorPortion.CenterTabbed;
			}
		}

		#endregion // GetCorrespondingPortion


		#region GetDockTarget
		public DockTarget GetDockTarget( DockingIndicatorFormUntrusted form )
		{
			// PointToClient treats CurrentMousePosition as screen coordinates and converts it into
			// the form's client space before hit testing.
			return this.GetDockTarget( form, form.PointToClient(form.CurrentMousePosition));
		}

		protected virtual DockTarget GetDockTarget( DockingIndicatorFormUntrusted form, Point currentMouseLocation )
		{
			if (!form.ClientRectangle.Contains(currentMouseLocation))
				return DockTarget.Floating;

            // With a shaped form, a point can lie inside the client rectangle but in a cut-away
            // part of the region; that point is treated as off the indicator and counts as
            // Floating.
            if (form.Region != null &&
                !form.Region.IsVisible(currentMouseLocation))
                return DockTarget.Floating;

			switch (form.Position) 
			{
				case DockingIndicatorPosition.Bottom:
					return DockTarget.Bottom;

				case DockingIndicatorPosition.Left:
					return DockTarget.Left;

				case DockingIndicatorPosition.Right:
					return DockTarget.Right;

				case DockingIndicatorPosition.Top:
					return DockTarget.Top;

				case DockingIndicatorPosition.Center:
				default:
					// Center and any unlisted position both give TabbedOrMdiChildren.
					return DockTarget.TabbedOrMdiChildren;
			}
		}

		#endregion // GetDockTarget

		#region GetDisplayImage

		protected virtual Bitmap CreateDisplayImage(DockingIndicatorPortion portion, bool isActive)
		{
			// Implement in derived classes.
			return null;
		}

		protected Bitmap GetDisplayImage(DockingIndicatorPosition position) 
		{
			return this.GetDisplayImage(position, false);
		}

		protected Bitmap GetDisplayImage(DockingIndicatorPosition position, bool isActive) 
		{
			return this.GetDisplayImage(GetCorrespondingPortion(position), isActive);
		}

		protected Bitmap GetDisplayImage(DockingIndicatorPortion portion) 
		{
			return this.GetDisplayImage(portion, false);
		}

		protected Bitmap GetDisplayImage(DockingIndicatorPortion portion, bool isActive) 
		{
			// Every overload ends here; the ones without an isActive argument pass false, so they
			// ask for the inactive image.
			return this.imageCache.GetImage(portion, isActive, new CreateImageCallback(CreateDisplayImage));
		}

		#endregion // GetDisplayImage
	}

	#endregion // Abstract DockingIndicatorDefinition Class
}
