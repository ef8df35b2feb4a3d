/*
 * Defines the classic docking-indicator look and shares it through one static instance. Each
 * indicator window shows a single bitmap. The center window is trimmed to its bitmap's shape by
 * treating the top-left pixel color as background. When the base hit test reports a tabbed drop
 * over the center image, a 3×3 grid built from the virtual Center* boundary properties refines it:
 * the middle cells of the left, right, top and bottom edges become side docks. DrawIndicator then
 * outlines the zone under the mouse with lines, using the client-rectangle corners for edge
 * windows and lazily cached point arrays for the center zones.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// A class that represents the visual appearance and behavior of the Visual Studio 2005 look 
    /// for docking indicators.
    /// </summary>
    internal class DockingIndicatorVS2005Definition : DockingIndicatorDefinition
    {
        /// <summary>
        /// Created once by the static initializer and returned by Instance, so the cached
        /// hot-tracking arrays below are built once and reused by every caller of Instance.
        /// </summary>
        private static readonly DockingIndicatorVS2005Definition instance = new DockingIndicatorVS2005Definition();
        #region Private Vars

        /// <summary>
        /// Outlines for the five center drop zones. Each stays null until its property below is
        /// first read; after that the same array is returned on every call, so callers must not
        /// modify it.
        /// </summary>
        private Point[] centerBottomHotTrackingPoints;
        private Point[] centerLeftHotTrackingPoints;
        private Point[] centerRightHotTrackingPoints;
        private Point[] centerTabbedHotTrackingPoints;
        private Point[] centerTopHotTrackingPoints;

        #endregion //Private Vars

        #region Constructor

        /// <summary>
        /// Protected, so only this class and subclasses create instances. A subclass may override
        /// the virtual grid boundaries, and each instance caches outlines computed from its own
        /// values.
        /// </summary>
        protected DockingIndicatorVS2005Definition()
        {
        }

        #endregion //Constructor

        #region Base Class Overrides

        #region CreateDisplayImage

        /// <summary>
        /// Ignores isActive, so the active and inactive states look the same. All five center
        /// portions share one center bitmap. Any portion not listed leaves the name null, and the
        /// method returns null without loading a resource.
        /// </summary>
        protected override Bitmap CreateDisplayImage(
            DockingIndicatorPortion portion,
            bool isActive)
        {
            string imageFileName = null;

            switch (portion)
            {
                case DockingIndicatorPortion.Bottom: imageFileName = "DockingIndicator_Bottom.bmp"; break;
                case DockingIndicatorPortion.Top: imageFileName = "DockingIndicator_Top.bmp"; break;
                case DockingIndicatorPortion.Right: imageFileName = "DockingIndicator_Right.bmp"; break;
                case DockingIndicatorPortion.Left: imageFileName = "DockingIndicator_Left.bmp"; break;

                case DockingIndicatorPortion.CenterLeft:
                case DockingIndicatorPortion.CenterRight:
                case DockingIndicatorPortion.CenterTop:
                case DockingIndicatorPortion.CenterBottom:
                case DockingIndicatorPortion.CenterTabbed:
                    imageFileName = "DockingIndicator_Center.bmp";
                    break;
            }

            if (imageFileName == null)
                return null;

            return Utilities.CreateImageFromResource(imageFileName);
        }

        #endregion //CreateDisplayImage

        #region CreateIndicatorRegion

        /// <summary>
        /// Only the center window gets a shaped region; edge windows return null. The center
        /// bitmap's top-left pixel is taken as the background color to cut away, so that corner
        /// must hold background.
        /// </summary>
        public override Region CreateIndicatorRegion(DockingIndicatorFormUntrusted form)
        {
            if (form.Position != DockingIndicatorPosition.Center)
                return null;

            Bitmap bmp = this.GetDisplayImage(form.Position);
            if (bmp == null)
                return null;

            // Clone gives the caller its own Region, separate from the ImageRegion that is
            // disposed when the using block ends.
            using (ImageRegion imageRegion = new ImageRegion(bmp, bmp.GetPixel(0, 0)))
                return imageRegion.Region.Clone();
        }

        #endregion //CreateIndicatorRegion

        #region DrawIndicator

		/// <summary>
		/// Paints the bitmap at its natural size from the window's top-left corner. It then adds
		/// the hot-tracking outline unless the current dock target is Floating.
		/// </summary>
		public override void DrawIndicator(DockingIndicatorFormUntrusted form, Graphics graphics)
		{
			// draw the image on the form
			Bitmap bmp = this.GetDisplayImage(form.Position);

			if (bmp != null)
				graphics.DrawImage(bmp, new Rectangle(Point.Empty, bmp.Size));

            // only draw the hot tracking lines if we are over the indicator
            if (DockTarget.Floating != this.GetDockTarget(form))
                this.DrawHotTrackingLines(form, graphics);
		}

        #endregion //DrawIndicator

        #region GetDockTarget

        /// <summary>
        /// Refines the base result only when it is TabbedOrMdiChildren; any other result passes
        /// through. Example with the default boundaries 0, 29, 58, 88: a mouse at (10, 40) lies in
        /// the Left/Middle cell (x 0–28, y 29–57) and returns Left. A mouse at (29, 40) lies in the
        /// center column and stays TabbedOrMdiChildren.
        /// </summary>
        protected override DockTarget GetDockTarget(DockingIndicatorFormUntrusted form, Point currentMouseLocation)
        {
            DockTarget dockTarget = base.GetDockTarget(form, currentMouseLocation);

            if (dockTarget != DockTarget.TabbedOrMdiChildren)
                return dockTarget;

            // If the dock target is tabbed, it may be that that the user
            // is trying to tab group the pane.

            // left portion
            Rectangle portionBounds = this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Left, CenterIndicatorVPortion.Middle);
            // Rectangle.Contains includes the left and top edges but excludes the right and
            // bottom, so a point on a shared boundary belongs to the following cell.
            if (portionBounds.Contains(currentMouseLocation))
                return DockTarget.Left;

            // right portion
            portionBounds = this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Right, CenterIndicatorVPortion.Middle);
            if (portionBounds.Contains(currentMouseLocation))
                return DockTarget.Right;

            // top portion
            portionBounds = this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Center, CenterIndicatorVPortion.Top);
            if (portionBounds.Contains(currentMouseLocation))
                return DockTarget.Top;

            // bottom  portion
            portionBounds = this.GetCenterIndictorPortionRect(CenterIndicatorHPortion.Center, CenterIndicatorVPortion.Bottom);
            if (portionBounds.Contains(currentMouseLocation))
                return DockTarget.Bottom;

            // Reached for the middle cell, the four corner cells and any point outside the grid.
            return DockTarget.TabbedOrMdiChildren;
        }

        #endregion //GetDockTarget

        #region SupportsTransparency

        /// <summary>
        /// Returns false, unlike the Vista definition. This class overrides no DrawAlphaMap and
        /// shapes only the center window, through CreateIndicatorRegion.
        /// </summary>
        public override bool SupportsTransparency
        {
            get { return false; }
        }
        #endregion //SupportsTransparency
        #endregion //Base Class Overrides

        #region Public Methods

        /// <summary>
        /// Returns an instance of the <see cref="DockingIndicatorVS2005Definition"/>.
        /// </summary>
        public static DockingIndicatorVS2005Definition Instance
        {
            get { return DockingIndicatorVS2005Definition.instance; }
        }
        #endregion //Public Methods

        #region Private Methods

        #region DrawIndicator Helpers

		/// <summary>
		/// Draws nothing when the form disallows hot-tracking or no outline exists. A 4-point array
		/// is drawn as one connected polyline of three sides, leaving one side open. An 8-point
		/// array is drawn as four separate segments from consecutive pairs (0–1, 2–3, 4–5, 6–7).
		/// Arrays of any other length draw nothing.
		/// </summary>
		private void DrawHotTrackingLines(DockingIndicatorFormUntrusted form, Graphics grfx)
        {
            if (!form.IsHottrackingAllowed)
                return;

            Point[] points = this.GetHotTrackingPoints(form);

            if (points == null)
                return;

            using (Pen pen = new Pen(Color.FromArgb(65, 112, 202)))
            {
                if (points.Length == 4)
                    grfx.DrawLines(pen, points);
                else if (points.Length == 8)
                {
                    for (int i = 0; i < points.Length; i += 2)
                        grfx.DrawLine(pen, points[i], points[i + 1]);
                }
            }
        }

		/// <summary>
		/// For the center window, the outline follows the zone reported by GetDockTarget and comes
		/// from the cached arrays; any other target gives null. For edge windows, the outline is
		/// built fresh from the client rectangle's corners.
		/// </summary>
		private Point[] GetHotTrackingPoints(DockingIndicatorFormUntrusted form)
        {
            if (form.Position == DockingIndicatorPosition.Center)
            {
                // detect the dock target so we can show the correct hot tracking area
                DockTarget dockTarget = this.GetDockTarget(form);

                switch (dockTarget)
                {
                    case DockTarget.Left: return this.CenterLeftHotTrackingPoints;
                    case DockTarget.Right: return this.CenterRightHotTrackingPoints;
                    case DockTarget.Top: return this.CenterTopHotTrackingPoints;
                    case DockTarget.Bottom: return this.CenterBottomHotTrackingPoints;
                    case DockTarget.TabbedOrMdiChildren: return this.CenterTabbedHotTrackingPoints;
                }

                return null;
            }

            // compute the corner points of the arrow
            Rectangle rect = form.ClientRectangle;
            Point pt1 = rect.Location;
            Point pt2 = new Point(rect.Width - 1, 0);
            Point pt3 = new Point(0, rect.Height - 1);
            Point pt4 = new Point(rect.Width - 1, rect.Height - 1);

            switch (form.Position)
            {
                // Each order walks three edges and leaves the fourth open. Bottom draws the left,
                // bottom and right edges (top open). Left draws top, left and bottom (right open).
                // Top draws right, top and left (bottom open). Right draws bottom, right and top
                // (left open).
                case DockingIndicatorPosition.Bottom: return new Point[4] { pt1, pt3, pt4, pt2 };
                case DockingIndicatorPosition.Left: return new Point[4] { pt2, pt1, pt3, pt4 };
                case DockingIndicatorPosition.Top: return new Point[4] { pt4, pt2, pt1, pt3 };
                case DockingIndicatorPosition.Right: return new Point[4] { pt3, pt4, pt2, pt1 };
            }

            return null;
        }

        #endregion //DrawIndicatorHelpers

        #region GetCenterIndictorPortionRect
        /// <summary>
        /// Builds one grid cell with Rectangle.FromLTRB, so right and bottom are exclusive. With
        /// the defaults, Center/Bottom gives FromLTRB(29, 58, 58, 88), a 29×30 cell; the right
        /// column and bottom row are one pixel wider because they end at 88. An unlisted enum value
        /// leaves that axis at 0, which gives an empty span.
        /// </summary>
        protected Rectangle GetCenterIndictorPortionRect(
            CenterIndicatorHPortion hSection,
            CenterIndicatorVPortion vSection)
        {
            int left = 0;
            int top = 0;
            int right = 0;
            int bottom = 0;

            switch (hSection)
            {
                case CenterIndicatorHPortion.Left:
                    left = this.CenterIndicatorHLeftPortionStart;
                    right = this.CenterIndicatorHCenterPortionStart;
                    break;
                case CenterIndicatorHPortion.Center:
                    left = this.CenterIndicatorHCenterPortionStart;
                    right = this.CenterIndicatorHRightPortionStart;
                    break;
                case CenterIndicatorHPortion.Right:
                    left = this.CenterIndicatorHRightPortionStart;
                    right = this.CenterIndicatorHImageEnd;
                    break;
            }

            switch (vSection)
            {
                case CenterIndicatorVPortion.Top:
                    top = this.CenterIndicatorVTopPortionStart;
                    bottom = this.CenterIndicatorVMiddlePortionStart;
                    break;
                case CenterIndicatorVPortion.Middle:
                    top = this.CenterIndicatorVMiddlePortionStart;
                    bottom = this.CenterIndicatorVBottomPortionStart;
                    break;
                case CenterIndicatorVPortion.Bottom:
                    top = this.CenterIndicatorVBottomPortionStart;
                    bottom = this.CenterIndicatorVImageEnd;
                    break;
            }

            return Rectangle.FromLTRB(left, top, right, bottom);
        }
        #endregion // GetCenterIndictorPortionRect

        #endregion //Private Methods	

        #region Nested Classes

        /// <summary>
        /// Columns of the center grid. Each maps to a start/end pair of the H boundary properties
        /// in GetCenterIndictorPortionRect.
        /// </summary>
        protected enum CenterIndicatorHPortion
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// Rows of the center grid, mapped the same way to the V boundary properties.
        /// </summary>
        protected enum CenterIndicatorVPortion
        {
            Top,
            Middle,
            Bottom
        }

        #endregion //Nested Classes

        #region VS Specific Properties

        #region CenterIndicatorV/HStart

        /// <summary>
        /// Pixel boundaries of the center grid, four ascending edges per axis: 0, 29, 58 and an end
        /// of 88. The hit-test cells and the hot-tracking outlines are both derived from these
        /// values, so an override moves both together. Keep each axis ascending, or cells stop
        /// matching any point.
        /// </summary>
        protected virtual int CenterIndicatorHCenterPortionStart
        {
            get { return 29; }
        }

        protected virtual int CenterIndicatorHImageEnd
        {
            get { return 88; }
        }

        protected virtual int CenterIndicatorHLeftPortionStart
        {
            get { return 0; }
        }

        protected virtual int CenterIndicatorHRightPortionStart
        {
            get { return 58; }
        }

        protected virtual int CenterIndicatorVBottomPortionStart
        {
            get { return 58; }
        }

        protected virtual int CenterIndicatorVImageEnd
        {
            get { return 88; }
        }

        protected virtual int CenterIndicatorVMiddlePortionStart
        {
            get { return 29; }
        }

        protected virtual int CenterIndicatorVTopPortionStart
        {
            get { return 0; }
        }

        #endregion //CenterIndicatorV/HStart

        #region HotTracking Points
        /// <summary>
        /// With the defaults the points are (29, 64), (29, 87), (57, 87), (57, 64). This traces the
        /// left, bottom and right edges of the bottom-center cell, starting 6 pixels below the
        /// cell's top and staying one pixel inside its right and bottom ends.
        /// </summary>
        private Point[] CenterBottomHotTrackingPoints
        {
            get
            {
                if (this.centerBottomHotTrackingPoints == null)
                {
                    this.centerBottomHotTrackingPoints = new Point[] 
                    { 
                        new Point(this.CenterIndicatorHCenterPortionStart, this.CenterIndicatorVBottomPortionStart + 6), 
                        new Point(this.CenterIndicatorHCenterPortionStart, this.CenterIndicatorVImageEnd-1), 
                        new Point(this.CenterIndicatorHRightPortionStart-1, this.CenterIndicatorVImageEnd-1), 
                        new Point(this.CenterIndicatorHRightPortionStart-1, this.CenterIndicatorVBottomPortionStart + 6)
                    };
                }

                return this.centerBottomHotTrackingPoints;
            }
        }

        /// <summary>
        /// With the defaults the points are (23, 29), (0, 29), (0, 57), (23, 57). This traces the
        /// top, left and bottom edges of the left-middle cell, stopping 6 pixels short of the
        /// center column.
        /// </summary>
        private Point[] CenterLeftHotTrackingPoints
        {
            get
            {
                if (this.centerLeftHotTrackingPoints == null)
                {
                    this.centerLeftHotTrackingPoints = new Point[] 
                    { 
                        new Point(this.CenterIndicatorHCenterPortionStart - 6, this.CenterIndicatorVMiddlePortionStart), 
                        new Point(this.CenterIndicatorHLeftPortionStart, this.CenterIndicatorVMiddlePortionStart), 
                        new Point(this.CenterIndicatorHLeftPortionStart, this.CenterIndicatorVBottomPortionStart-1), 
                        new Point(this.CenterIndicatorHCenterPortionStart - 6, this.CenterIndicatorVBottomPortionStart-1)
                    };
                }

                return this.centerLeftHotTrackingPoints;
            }
        }

        /// <summary>
        /// With the defaults the points are (64, 29), (87, 29), (87, 57), (64, 57), mirroring the
        /// left outline inside the right-middle cell.
        /// </summary>
        private Point[] CenterRightHotTrackingPoints
        {
            get
            {
                if (this.centerRightHotTrackingPoints == null)
                {
                    this.centerRightHotTrackingPoints = new Point[] 
                    { 
                        new Point(this.CenterIndicatorHRightPortionStart + 6, this.CenterIndicatorVMiddlePortionStart), 
                        new Point(this.CenterIndicatorHImageEnd-1, this.CenterIndicatorVMiddlePortionStart), 
                        new Point(this.CenterIndicatorHImageEnd-1, this.CenterIndicatorVBottomPortionStart-1), 
                        new Point(this.CenterIndicatorHRightPortionStart + 6, this.CenterIndicatorVBottomPortionStart-1)
                    };
                }

                return this.centerRightHotTrackingPoints;
            }
        }

        /// <summary>
        /// Eight points read as four pairs, each a short diagonal just outside one corner of the
        /// middle cell. With the defaults: (23, 28)–(28, 23), (58, 23)–(63, 28), (63, 58)–(58, 63),
        /// (28, 63)–(23, 58). Changing the count away from 8 stops DrawHotTrackingLines from
        /// drawing it.
        /// </summary>
        private Point[] CenterTabbedHotTrackingPoints
        {
            get
            {
                if (this.centerTabbedHotTrackingPoints == null)
                {
                    this.centerTabbedHotTrackingPoints = new Point[] 
                    { 
						// Get the points synchronized with the image.
                        new Point(this.CenterIndicatorHCenterPortionStart - 6, this.CenterIndicatorVMiddlePortionStart-1),
                        new Point(this.CenterIndicatorHCenterPortionStart-1, this.CenterIndicatorVMiddlePortionStart - 6), 
                        new Point(this.CenterIndicatorHRightPortionStart, this.CenterIndicatorVMiddlePortionStart - 6), 
                        new Point(this.CenterIndicatorHRightPortionStart + 5, this.CenterIndicatorVMiddlePortionStart-1),
                        new Point(this.CenterIndicatorHRightPortionStart+5, this.CenterIndicatorVBottomPortionStart), 
                        new Point(this.CenterIndicatorHRightPortionStart, this.CenterIndicatorVBottomPortionStart + 5), 
                        new Point(this.CenterIndicatorHCenterPortionStart-1, this.CenterIndicatorVBottomPortionStart + 5), 
                        new Point(this.CenterIndicatorHCenterPortionStart-6, this.CenterIndicatorVBottomPortionStart)                                                                         
                    };
                }

                return this.centerTabbedHotTrackingPoints;
            }
        }

        /// <summary>
        /// With the defaults the points are (29, 23), (29, 0), (57, 0), (57, 23). This traces the
        /// left, top and right edges of the top-center cell, ending 6 pixels above the middle row.
        /// </summary>
        private Point[] CenterTopHotTrackingPoints
        {
            get
            {
                if (this.centerTopHotTrackingPoints == null)
                {
                    this.centerTopHotTrackingPoints = new Point[] 
                    { 
                        new Point(this.CenterIndicatorHCenterPortionStart, this.CenterIndicatorVMiddlePortionStart - 6), 
                        new Point(this.CenterIndicatorHCenterPortionStart, this.CenterIndicatorVTopPortionStart), 
                        new Point(this.CenterIndicatorHRightPortionStart - 1, this.CenterIndicatorVTopPortionStart), 
                        new Point(this.CenterIndicatorHRightPortionStart - 1, this.CenterIndicatorVMiddlePortionStart - 6)
                    };
                }

                return this.centerTopHotTrackingPoints;
            }
        }
        #endregion //HotTracking Points
        #endregion //VS Specific Properties
    }
}
