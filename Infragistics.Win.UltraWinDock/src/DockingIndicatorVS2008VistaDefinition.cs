/*
 * Draws the Vista-style docking indicators from PNG resources with per-pixel alpha. An edge window
 * shows one horizontal or vertical bitmap plus a separately rotated arrow. The center window is
 * assembled from five portion bitmaps placed at fixed offsets inside a 107×105 area. Each
 * portion's region, built from its bitmap, serves three purposes: cutting the window outline,
 * painting the alpha map and hit-testing the mouse. Parts that are not the current target are
 * dimmed to alpha 191 both in the painted image and in the alpha map. One arrow bitmap is shared
 * statically and disposed when the application exits.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// A class that represents the visual appearance and behavior of the Vista look for
    /// docking indicators.
    /// </summary>
    internal class DockingIndicatorVS2008VistaDefinition : DockingIndicatorDefinition
    {
        #region Private Vars

        /// <summary>
        /// Opacity for inactive parts: 191 of 255, about 75%. It is used as a color alpha in the
        /// alpha map and as the scale 191 / 255f ≈ 0.749 when drawing portion images.
        /// </summary>
        private const int InactiveAlpha = 191;

        /// <summary>
        /// Top-left offsets of each center portion inside the 107×105 center window. They position
        /// the drawn bitmaps and shift the regions used for the window shape, the alpha map and hit
        /// testing, so all of these move together when an offset changes.
        /// </summary>
        private static readonly Point centerLeftPosition = new Point(0, 35);
        private static readonly Point centerRightPosition = new Point(71, 35);
        private static readonly Point centerBottomPosition = new Point(36, 69);
        private static readonly Point centerTopPosition = new Point(36, 0);
        private static readonly Point centerTabbedPosition = new Point(15, 15);
        /// <summary>
        /// The single shared instance returned by Instance.
        /// </summary>
        private static readonly DockingIndicatorVS2008VistaDefinition instance = new DockingIndicatorVS2008VistaDefinition();
        /// <summary>
        /// Shared by all instances. It is loaded by the static constructor, then disposed and set
        /// to null on ApplicationExit.
        /// </summary>
        private static Bitmap arrowImage;

        #endregion //Private Vars

        #region Constructor

        /// <summary>
        /// Runs once, before the class is first used. It registers the exit handler before loading
        /// the arrow bitmap.
        /// </summary>
        static DockingIndicatorVS2008VistaDefinition()
        {
            Application.ApplicationExit += new EventHandler(OnApplicationExit);
            arrowImage = Utilities.CreateImageFromResource("Graphics.DockingIndicator_Arrow_VS2008_Vista.png");
        }

        /// <summary>
        /// Protected, so instances are created only here or by subclasses.
        /// </summary>
        protected DockingIndicatorVS2008VistaDefinition()
        {
        }

        #endregion //Constructor

        #region Base Class Overrides

        #region CreateDisplayImage

        /// <summary>
        /// Chooses an active or normal resource for each portion. Top and Bottom share the vertical
        /// bitmap and Left and Right share the horizontal one; their direction comes only from the
        /// arrow drawn on top. Each center portion has its own pair of bitmaps. Unknown portions
        /// return null without loading anything.
        /// </summary>
        protected override Bitmap CreateDisplayImage(
            DockingIndicatorPortion portion,
            bool isActive)
        {
            string imageFileName = null;

            switch (portion)
            {
                case DockingIndicatorPortion.Bottom:
                case DockingIndicatorPortion.Top:
                    imageFileName = isActive ? "Graphics.DockingIndicator_Vertical_Active_VS2008_Vista.png" : "Graphics.DockingIndicator_Vertical_Normal_VS2008_Vista.png";
                    break;

                case DockingIndicatorPortion.Left:
                case DockingIndicatorPortion.Right:
                    imageFileName = isActive ? "Graphics.DockingIndicator_Horizontal_Active_VS2008_Vista.png" : "Graphics.DockingIndicator_Horizontal_Normal_VS2008_Vista.png";
                    break;

                case DockingIndicatorPortion.CenterLeft:
                    imageFileName = isActive ? "Graphics.DockingIndicator_Center_Left_Active_VS2008_Vista.png" : "Graphics.DockingIndicator_Center_Left_Normal_VS2008_Vista.png";
                    break;

                case DockingIndicatorPortion.CenterRight:
                    imageFileName = isActive ? "Graphics.DockingIndicator_Center_Right_Active_VS2008_Vista.png" : "Graphics.DockingIndicator_Center_Right_Normal_VS2008_Vista.png";
                    break;

                case DockingIndicatorPortion.CenterTop:
                    imageFileName = isActive ? "Graphics.DockingIndicator_Center_Top_Active_VS2008_Vista.png" : "Graphics.DockingIndicator_Center_Top_Normal_VS2008_Vista.png";
                    break;

                case DockingIndicatorPortion.CenterBottom:
                    imageFileName = isActive ? "Graphics.DockingIndicator_Center_Bottom_Active_VS2008_Vista.png" : "Graphics.DockingIndicator_Center_Bottom_Normal_VS2008_Vista.png";
                    break;

                case DockingIndicatorPortion.CenterTabbed:
                    imageFileName = isActive ? "Graphics.DockingIndicator_Center_Active_VS2008_Vista.png" : "Graphics.DockingIndicator_Center_Normal_VS2008_Vista.png";
                    break;
            }

            if (imageFileName == null)
                return null;

            return Utilities.CreateImageFromResource(imageFileName);
        }

        #endregion //CreateDisplayImage

        #region CreateIndicatorRegion

        /// <summary>
        /// Edge windows take their shape from their own bitmap. For the center window, the five
        /// portion regions are shifted to their offsets and unioned. The caller owns the returned
        /// Region.
        /// </summary>
        public override Region CreateIndicatorRegion(DockingIndicatorFormUntrusted form)
        {
            Bitmap bmp;
            if (form.Position != DockingIndicatorPosition.Center)
            {
                bmp = this.GetDisplayImage(form.Position);
                if (bmp == null)
                    return null;

                return ImageManager.CreateBitmapRegion(bmp, Color.Empty);
            }

			// Wrapped in a rect so its non-infinite and we don't see black edges.
			Region indicatorRegion = new Region(Rectangle.Empty);

            this.UnionCenterPortionRegion(indicatorRegion, DockingIndicatorPortion.CenterTabbed);
            this.UnionCenterPortionRegion(indicatorRegion, DockingIndicatorPortion.CenterLeft);
            this.UnionCenterPortionRegion(indicatorRegion, DockingIndicatorPortion.CenterRight);
            this.UnionCenterPortionRegion(indicatorRegion, DockingIndicatorPortion.CenterBottom);
            this.UnionCenterPortionRegion(indicatorRegion, DockingIndicatorPortion.CenterTop);

            return indicatorRegion;
        }

        #endregion //CreateIndicatorRegion

        #region DrawAlphaMap

        /// <summary>
        /// Paints the per-pixel opacity for the indicator window. An edge window is cleared
        /// entirely: opaque black when it is the target, black at alpha 191 when the target is
        /// Floating. The center window fills each portion's shifted region opaque or dimmed
        /// depending on whether it matches the target. The order matches DrawIndicator, so the side
        /// portions are filled after the tabbed one and over it.
        /// </summary>
        public override void DrawAlphaMap(DockingIndicatorFormUntrusted form, Graphics graphics)
        {
            DockTarget dockTarget = this.GetDockTarget(form);

            if (form.Position != DockingIndicatorPosition.Center)
            {
                Color color = Color.Black;
                if (dockTarget == DockTarget.Floating)
                    color = Color.FromArgb(InactiveAlpha, color);
                
                graphics.Clear(color);

                return;
            }

            this.DrawCenterPortionAlphaMap(graphics, dockTarget, DockingIndicatorPortion.CenterTabbed);

            this.DrawCenterPortionAlphaMap(graphics, dockTarget, DockingIndicatorPortion.CenterLeft);
            this.DrawCenterPortionAlphaMap(graphics, dockTarget, DockingIndicatorPortion.CenterRight);
            this.DrawCenterPortionAlphaMap(graphics, dockTarget, DockingIndicatorPortion.CenterBottom);
            this.DrawCenterPortionAlphaMap(graphics, dockTarget, DockingIndicatorPortion.CenterTop);
        }

        #endregion //DrawAlphaMap

        #region DrawIndicator

		/// <summary>
		/// Computes the target once and uses it for every part. An edge window is active whenever
		/// the target is anything but Floating, and its arrow is drawn only when the background
		/// bitmap exists. The center window draws the tabbed portion first, then the four side
		/// portions over it.
		/// </summary>
		public override void DrawIndicator(DockingIndicatorFormUntrusted form, Graphics graphics)
        {
            DockTarget dockTarget = this.GetDockTarget(form);

            if (form.Position != DockingIndicatorPosition.Center)
            {
                bool isActive = dockTarget != DockTarget.Floating;

                // draw the image on the form
                Bitmap bmp = this.GetDisplayImage(form.Position, isActive);

                if (bmp != null)
                {
                    graphics.DrawImage(bmp, new Rectangle(Point.Empty, bmp.Size));
                    this.DrawArrowImage(form.Position, graphics);
                }

                return;
            }

            this.DrawCenterPortionIndicator(graphics, dockTarget, DockingIndicatorPortion.CenterTabbed);
            
            this.DrawCenterPortionIndicator(graphics, dockTarget, DockingIndicatorPortion.CenterLeft);
            this.DrawCenterPortionIndicator(graphics, dockTarget, DockingIndicatorPortion.CenterRight);
            this.DrawCenterPortionIndicator(graphics, dockTarget, DockingIndicatorPortion.CenterBottom);
            this.DrawCenterPortionIndicator(graphics, dockTarget, DockingIndicatorPortion.CenterTop);
        }

        #endregion //DrawIndicator

        #region GetDockTarget

        /// <summary>
        /// Passes through any base result other than TabbedOrMdiChildren; otherwise it hit-tests
        /// each portion's bitmap shape. Side portions are tested before the tabbed one, so the side
        /// dock wins where shapes overlap, and a point over none of them becomes Floating. Example:
        /// (5, 45) is tested against the left portion at (0, 35) as local (5, 10); if that pixel is
        /// inside the left bitmap's region, the result is Left.
        /// </summary>
        protected override DockTarget GetDockTarget(DockingIndicatorFormUntrusted form, Point currentMouseLocation)
        {
            DockTarget dockTarget = base.GetDockTarget(form, currentMouseLocation);

            if (dockTarget != DockTarget.TabbedOrMdiChildren)
                return dockTarget;

            if (this.IsOverCenterPortion(currentMouseLocation, DockingIndicatorPortion.CenterLeft))
                return DockTarget.Left;
            else if (this.IsOverCenterPortion(currentMouseLocation, DockingIndicatorPortion.CenterRight))
                return DockTarget.Right;
            else if (this.IsOverCenterPortion(currentMouseLocation, DockingIndicatorPortion.CenterBottom))
                return DockTarget.Bottom;
            else if (this.IsOverCenterPortion(currentMouseLocation, DockingIndicatorPortion.CenterTop))
                return DockTarget.Top;
            else if (this.IsOverCenterPortion(currentMouseLocation, DockingIndicatorPortion.CenterTabbed))
                return DockTarget.TabbedOrMdiChildren;
            else
                return DockTarget.Floating;
        }

        #endregion //GetDockTarget

        #region GetIndicatorSize

        /// <summary>
        /// The center window has a fixed 107×105 size that holds all five portion offsets. Edge
        /// windows keep the base size.
        /// </summary>
        public override Size GetIndicatorSize(DockingIndicatorFormUntrusted form)
        {
            if (form.Position == DockingIndicatorPosition.Center)
                return new Size(107, 105);

            return base.GetIndicatorSize(form);
        }

        #endregion //GetIndicatorSize

        #region SupportsTransparency

        /// <summary>
        /// Reports transparency support. This class also overrides DrawAlphaMap to supply per-pixel
        /// opacity.
        /// </summary>
        public override bool SupportsTransparency
        {
            get { return true; }
        }
        #endregion //SupportsTransparency

        #endregion //Base Class Overrides

        #region Public Methods

        /// <summary>
        /// Returns an instance of the <see cref="DockingIndicatorVS2008VistaDefinition"/>.
        /// </summary>
        public static DockingIndicatorVS2008VistaDefinition Instance
        {
            get { return DockingIndicatorVS2008VistaDefinition.instance; }
        }
        #endregion //Public Methods

        #region Private Methods

        #region DrawIndicator

        #region DrawArrowImage
        /// <summary>
        /// Draws the arrow with no offset and no alpha adjustment, as edge windows need.
        /// </summary>
        private void DrawArrowImage(DockingIndicatorPosition position, Graphics graphics)
        {
            this.DrawArrowImage(position, graphics, Point.Empty, null);
        }

        /// <summary>
        /// Places the shared arrow relative to the edge bitmap for the given position. It then
        /// turns the arrow with the three-point DrawImage overload, which maps the source's
        /// upper-left, upper-right and lower-left corners. The overlay size always comes from the
        /// edge bitmap for that position, even when a center portion passes its offset. Center and
        /// unlisted positions return without drawing.
        /// </summary>
        private void DrawArrowImage(DockingIndicatorPosition position, Graphics graphics, Point offset, ImageAttributes attributes)
        {
            Size imageSize = DockingIndicatorVS2008VistaDefinition.arrowImage.Size;
            Point startPoint;
            Size indicatorOverlaySize = this.GetDisplayImage(position).Size;
            switch (position)
            {
                // Start points sit 21 or 5 pixels in from one side and are centered on the other
                // axis. Example: an overlay 40 high and an arrow 10 high give y = (40 − 10) / 2 =
                // 15.
                case DockingIndicatorPosition.Left: startPoint = new Point(21, (indicatorOverlaySize.Height - imageSize.Height) / 2); break;
                case DockingIndicatorPosition.Right: startPoint = new Point(5, (indicatorOverlaySize.Height - imageSize.Height) / 2); break;
                case DockingIndicatorPosition.Top: startPoint = new Point((indicatorOverlaySize.Width - imageSize.Width) / 2 - 1, 21); break;
                case DockingIndicatorPosition.Bottom: startPoint = new Point((indicatorOverlaySize.Width - imageSize.Width) / 2 - 1, 5); break;

                default: return;
            }

            // Shifts the arrow into a center portion's frame when an offset is given; Point.Empty
            // leaves it unchanged.
            startPoint.Offset(offset);

            Point pt1;
            Point pt2;
            Point pt3;

            // Right draws the bitmap unrotated, and Left turns it half around. Top sends the
            // source's rightward axis upward and Bottom sends it downward; both swap width and
            // height in the destination.
            switch (position)
            {
                case DockingIndicatorPosition.Left:
                    pt1 = new Point(startPoint.X + imageSize.Width, startPoint.Y + imageSize.Height);
                    pt2 = new Point(startPoint.X, startPoint.Y + imageSize.Height);
                    pt3 = new Point(startPoint.X + imageSize.Width, startPoint.Y);
                    break;
                case DockingIndicatorPosition.Right:
                    pt1 = startPoint;
                    pt2 = new Point(startPoint.X + imageSize.Width, startPoint.Y);
                    pt3 = new Point(startPoint.X, startPoint.Y + imageSize.Height);
                    break;
                case DockingIndicatorPosition.Top:
                    pt1 = new Point(startPoint.X, startPoint.Y + imageSize.Width);
                    pt2 = startPoint;
                    pt3 = new Point(startPoint.X + imageSize.Height, startPoint.Y + imageSize.Width);
                    break;
                case DockingIndicatorPosition.Bottom:
                    pt1 = new Point(startPoint.X + imageSize.Height, startPoint.Y);
                    pt2 = new Point(startPoint.X + imageSize.Height, startPoint.Y + imageSize.Width);
                    pt3 = startPoint;
                    break;

                default: return;
            }

            // With attributes, the arrow gets the same alpha scaling as the portion beneath it.
            if (attributes == null)
                graphics.DrawImage(DockingIndicatorVS2008VistaDefinition.arrowImage, new Point[] { pt1, pt2, pt3 });
            else
                graphics.DrawImage(DockingIndicatorVS2008VistaDefinition.arrowImage, new Point[] { pt1, pt2, pt3 }, new Rectangle(Point.Empty, DockingIndicatorVS2008VistaDefinition.arrowImage.Size), GraphicsUnit.Pixel, attributes);
        }
        #endregion //DrawArrowImage

        #region DrawCenterPortionAlphaMap

        /// <summary>
        /// Fills one portion's shape, shifted to its offset, with black whose alpha marks opacity:
        /// 255 when the portion matches the target, InactiveAlpha otherwise. The region and the
        /// temporary brush are disposed; the shared Brushes.Black is not.
        /// </summary>
        private void DrawCenterPortionAlphaMap(Graphics graphics, DockTarget currentDockTarget, DockingIndicatorPortion portion)
        {
            Point offset = DockingIndicatorVS2008VistaDefinition.GetCenterPortionOffset(portion);
            using (Region region = this.GetCenterPortionRegion(portion))
            {
                region.Translate(offset.X, offset.Y);

                if (this.IsCenterPortionActive(portion, currentDockTarget))
                    graphics.FillRegion(Brushes.Black, region);
                else
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(InactiveAlpha, Color.Black)))
                    {
                        graphics.FillRegion(brush, region);
                    }
                }
            }
        }
        #endregion //DrawCenterPortionAlphaMap

        #region DrawCenterPortionIndicator

		/// <summary>
		/// Draws one portion at its offset using the active or normal bitmap. Matrix33 of a color
		/// matrix scales each pixel's alpha: 1.0 when active, 191 / 255f ≈ 0.749 when not. The four
		/// side portions also get an arrow drawn with the same attributes, so it fades with them;
		/// the tabbed portion gets none.
		/// </summary>
		private void DrawCenterPortionIndicator(Graphics graphics, DockTarget currentDockTarget, DockingIndicatorPortion portion)
        {
            bool isActive = this.IsCenterPortionActive(portion, currentDockTarget);
            Bitmap image = this.GetDisplayImage(portion, isActive);
            Point topLeft = DockingIndicatorVS2008VistaDefinition.GetCenterPortionOffset(portion);

            using (ImageAttributes attributes = new ImageAttributes())
            {
                int alpha = isActive ? 255 : InactiveAlpha;

				// The Alpha value needs to be translated into a percentage between 0 and 1
                ColorMatrix colorMatrix = new ColorMatrix() { Matrix33 = alpha / 255f };

                attributes.SetColorMatrix(colorMatrix);

                graphics.DrawImage(image, new Rectangle(topLeft, image.Size), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);

                if (portion != DockingIndicatorPortion.CenterTabbed)
                    this.DrawArrowImage(this.GetCorrespondingPosition(portion), graphics, topLeft, attributes);
            }
        }
        #endregion //DrawCenterPortionIndicator

        #region GetCenterPortionOffset

        /// <summary>
        /// Unlisted portions, including the edge portions, return Point.Empty.
        /// </summary>
        private static Point GetCenterPortionOffset(DockingIndicatorPortion portion)
        {
            switch (portion)
            {
                case DockingIndicatorPortion.CenterLeft: return DockingIndicatorVS2008VistaDefinition.centerLeftPosition;
                case DockingIndicatorPortion.CenterRight: return DockingIndicatorVS2008VistaDefinition.centerRightPosition;
                case DockingIndicatorPortion.CenterBottom: return DockingIndicatorVS2008VistaDefinition.centerBottomPosition;
                case DockingIndicatorPortion.CenterTop: return DockingIndicatorVS2008VistaDefinition.centerTopPosition;
                case DockingIndicatorPortion.CenterTabbed: return DockingIndicatorVS2008VistaDefinition.centerTabbedPosition;
            }

            return Point.Empty;
        }
        #endregion //GetCenterPortionOffset

        #region GetCenterPortionRegion

        /// <summary>
        /// Returns a new Region, rebuilt from the portion bitmap on every call, and every caller in
        /// this class disposes it. Because nothing is cached, each hit test rebuilds the region.
        /// </summary>
        private Region GetCenterPortionRegion(DockingIndicatorPortion portion)
        {
            return ImageManager.CreateBitmapRegion(this.GetDisplayImage(portion), Color.Empty);
        }
        #endregion //GetCenterPortionRegion

        #region GetCorrespondingPosition

        /// <summary>
        /// Maps both edge and center portions to their matching position. Unlisted values fall back
        /// to Left.
        /// </summary>
        private DockingIndicatorPosition GetCorrespondingPosition(DockingIndicatorPortion portion)
        {
            switch (portion)
            {
                case DockingIndicatorPortion.Left:
                case DockingIndicatorPortion.CenterLeft:
                    return DockingIndicatorPosition.Left;
                case DockingIndicatorPortion.Right:
                case DockingIndicatorPortion.CenterRight:
                    return DockingIndicatorPosition.Right;
                case DockingIndicatorPortion.Bottom:
                case DockingIndicatorPortion.CenterBottom:
                    return DockingIndicatorPosition.Bottom;
                case DockingIndicatorPortion.Top:
                case DockingIndicatorPortion.CenterTop:
                    return DockingIndicatorPosition.Top;
                case DockingIndicatorPortion.CenterTabbed:
                    return DockingIndicatorPosition.Center;
            }

            return DockingIndicatorPosition.Left;
        }
        #endregion //GetCorrespondingPosition
        #region IsCenterPortionActive

        /// <summary>
        /// A side portion is active only when the target is its own side, and the tabbed portion
        /// only when the target is TabbedOrMdiChildren. Any other portion is never active.
        /// </summary>
        private bool IsCenterPortionActive(
            DockingIndicatorPortion portion,
            DockTarget currentDockTarget)
        {
			switch (portion)
			{
				case DockingIndicatorPortion.CenterLeft:
					return currentDockTarget == DockTarget.Left;
				case DockingIndicatorPortion.CenterRight:
					return currentDockTarget == DockTarget.Right;
				case DockingIndicatorPortion.CenterTop:
					return currentDockTarget == DockTarget.Top;
				case DockingIndicatorPortion.CenterBottom:
					return currentDockTarget == DockTarget.Bottom;
				case DockingIndicatorPortion.CenterTabbed:
					return currentDockTarget == DockTarget.TabbedOrMdiChildren;
				default:
					break;
			}
			return false;
		}

		#endregion //IsCenterPortionActive
		#region IsOverCenterPortion

        /// <summary>
        /// Moves the point into the portion's local coordinates instead of shifting the region,
        /// then asks whether that pixel lies inside the bitmap's region.
        /// </summary>
        private bool IsOverCenterPortion(Point clientLocation, DockingIndicatorPortion portion)
        {
            Point offset = DockingIndicatorVS2008VistaDefinition.GetCenterPortionOffset(portion);
            using (Region portionRegion = this.GetCenterPortionRegion(portion))
            {
				Point localLocation = new Point(clientLocation.X, clientLocation.Y);
                localLocation.Offset(-offset.X, -offset.Y);

                if (portionRegion.IsVisible(localLocation))
                    return true;
            }

            return false;
        }
        #endregion //IsOverCenterPortion

        #endregion //DrawIndicator

        #region OnApplicationExit

        /// <summary>
        /// Disposes the shared arrow and sets it to null, so a second exit notification does
        /// nothing.
        /// </summary>
        private static void OnApplicationExit(object sender, EventArgs e)
        {
            if (DockingIndicatorVS2008VistaDefinition.arrowImage != null)
            {
                DockingIndicatorVS2008VistaDefinition.arrowImage.Dispose();
                DockingIndicatorVS2008VistaDefinition.arrowImage = null;
            }
        }

        #endregion //OnApplicationExit

        #region UnionCenterPortionRegion

        /// <summary>
        /// Adds one portion's shape, shifted to its offset, to the caller's region, which is
        /// changed in place. The temporary portion region is disposed.
        /// </summary>
        private void UnionCenterPortionRegion(Region region, DockingIndicatorPortion portion)
        {
            Point offset = DockingIndicatorVS2008VistaDefinition.GetCenterPortionOffset(portion);
            using (Region portionRegion = this.GetCenterPortionRegion(portion))
            {
                portionRegion.Translate(offset.X, offset.Y);
                region.Union(portionRegion);
            }
        }
        #endregion //UnionCenterPortionRegion

        #endregion //Private Methods
    }
}
