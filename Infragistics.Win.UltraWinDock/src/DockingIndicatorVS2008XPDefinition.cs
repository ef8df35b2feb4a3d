/*
 * Supplies a docking-indicator style that reuses the VS2005 definition but gives the center form
 * its own image, its own portion boundaries and a translucent alpha map. The base class asks this
 * definition for display images, a blockout region and an alpha map; the overrides here change
 * only the center form's behavior, and other portions fall back to the base. One shared instance
 * is exposed through Instance.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.UltraWinDock
{
	internal class DockingIndicatorVS2008XPDefinition : DockingIndicatorVS2005Definition
	{
		/// <summary>
		/// Created once when the type initializes and handed out by Instance; the protected
		/// constructor still lets subclasses build their own.
		/// </summary>
		private static readonly DockingIndicatorVS2008XPDefinition instance = new DockingIndicatorVS2008XPDefinition();

		protected DockingIndicatorVS2008XPDefinition() : base() { }

		/// <summary>
		/// The horizontal values here and the vertical ones below match pairwise (30, 59, 89), so
		/// both axes of the center image use the same boundaries.
		/// </summary>
		protected override int CenterIndicatorHCenterPortionStart { get { return 30; } }
		protected override int CenterIndicatorHImageEnd { get { return 89; } }
		protected override int CenterIndicatorHRightPortionStart { get { return 59; } }
		protected override int CenterIndicatorVBottomPortionStart { get { return 59; } }
		protected override int CenterIndicatorVImageEnd { get { return 89; } }
		protected override int CenterIndicatorVMiddlePortionStart { get { return 30; } }

		// the portion in which the indicator resides
		protected override Bitmap CreateDisplayImage(DockingIndicatorPortion portion, bool isActive)
		{
			// Each of the five center portions gets the same image whether or not isActive is set;
			// any other portion falls through to the base image.
			switch (portion)
			{
				case DockingIndicatorPortion.CenterLeft:
				case DockingIndicatorPortion.CenterRight:
				case DockingIndicatorPortion.CenterTop:
				case DockingIndicatorPortion.CenterBottom:
				case DockingIndicatorPortion.CenterTabbed:
					return Utilities.CreateImageFromResource("Graphics.DockingIndicator_Center_Normal_vs2008_XP.png");
			}

			return base.CreateDisplayImage(portion, isActive);
		}

		// the blockout region for the form in which the indicator resides
		public override Region CreateIndicatorRegion(DockingIndicatorFormUntrusted form)
		{
			// Only the center form gets a blockout region; every other position returns null.
			if (form.Position != DockingIndicatorPosition.Center)
				return null;

			Bitmap displayImage = this.GetDisplayImage(form.Position);

			if (null == displayImage)
				return null;

			// The region is built from the center display image itself rather than from a fixed
			// rectangle.
			return ImageManager.CreateBitmapRegion(displayImage, Color.Empty);
		}

		/// <summary>
		/// Draws the alpha map used for the indicator form
		/// </summary>
		/// <param name="form">The form for which the alpha map is drawn</param>
		/// <param name="graphics">The graphics on which to draw the alpha map</param>
		public override void DrawAlphaMap(DockingIndicatorFormUntrusted form, Graphics graphics)
		{
			DockTarget target = this.GetDockTarget(form);

			// Alpha 191 of 255 leaves the whole form about 75% opaque; later fills raise the
			// hovered areas to full opacity.
			graphics.Clear(Color.FromArgb(191, Color.Black));

			if (form.Position != DockingIndicatorPosition.Center)
			{
				// For a non-center form, any nonzero target makes the entire form opaque, while
				// zero leaves the translucent clear.
				if (target != 0)
					graphics.Clear(Color.Black);

				return;
			}

			// Each target paints its matching cell of the center image opaque; a target with no
			// case here keeps only the translucent clear.
			switch (target)
			{
				case DockTarget.Left:
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Left, CenterIndicatorVPortion.Middle));
					break;
				case DockTarget.Right:
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Right, CenterIndicatorVPortion.Middle));
					break;
				case DockTarget.Top:
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Center, CenterIndicatorVPortion.Top));
					break;
				case DockTarget.Bottom:
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Center, CenterIndicatorVPortion.Bottom));
					break;
				case DockTarget.TabbedOrMdiChildren:
					// Tabbed fills the four corners and the middle cell, so only the four
					// edge-center cells stay at alpha 191.
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Left, CenterIndicatorVPortion.Top));
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Left, CenterIndicatorVPortion.Bottom));
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Right, CenterIndicatorVPortion.Top));
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Right, CenterIndicatorVPortion.Bottom));
					graphics.FillRectangle(Brushes.Black, this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Center, CenterIndicatorVPortion.Middle));
					break;
			}
		}

		/// <summary>
		/// Returns true if the definition supports translucent indicators.
		/// </summary>
		public override bool SupportsTransparency { get { return true; } }

		/// <summary>
		/// Returns the singleton instance of the VS2008 XP style.
		/// </summary>
		public static DockingIndicatorVS2008XPDefinition Instance { get { return instance; } }
	}
}
