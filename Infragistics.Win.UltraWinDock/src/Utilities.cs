/*
 * Static helpers for the docking component. Most of them wrap Windows Forms calls that can throw
 * SecurityException under partial trust: they assert UIPermission where asserting is allowed, and
 * on failure they return null or fall back to a native call instead of failing. GetTabChangeType
 * and IsFontDataChange turn property-change notifications into TabManagerChangeType flags, which
 * say how much tab layout must be recomputed or redrawn. The rest draw grip lines, lay out dialog
 * buttons and load embedded images.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;
using System.IO;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;


namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
	/// Utility class for assorted utility methods
	/// </summary>
    public class Utilities
    {
		#region TabManagerChangeType

		/// <summary>
		/// Flags that are ORed together, so one change can both drop metrics and request a repaint;
		/// None (zero) means the change needs no tab work.
		/// </summary>
		[Flags]
		internal enum TabManagerChangeType
		{
			None			= 0,
			Collection		= 0x00000001, // will invalidate the metrics that are a function of the number of panes (e.g. bounds of active pane).			
			AllMetrics		= 0x00000002, // will invalidate all the metrics such that they have to be recalculated.
			Invalidate		= 0x00000004, // invalidates the pane area.
			/// <summary>
			/// Set together with AllMetrics and Invalidate whenever an appearance or settings
			/// change may alter fonts.
			/// </summary>
			Font			= 0x00000008,
			PropertyCache   = 0x00000010
		}
		#endregion //TabManagerChangeType

		#region Constructor
		/// <summary>
		/// Private so the class is only used through its static members.
		/// </summary>
		private Utilities()
		{
		}
		#endregion

		#region Methods
 
		#region Private

		#region ControlFromHandle
		/// <summary>
		/// Asserting UIPermission(AllWindows) lets the lookup succeed even when callers further up
		/// the stack lack that permission; if asserting is not allowed and the demand fails, the
		/// SecurityException becomes a null result.
		/// </summary>
		internal static System.Windows.Forms.Control ControlFromHandle( IntPtr handle )
		{
			try
			{
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );

				if ( Infragistics.Win.Utilities.CanAssert )
					perm.Assert();            
 
				return System.Windows.Forms.Control.FromHandle( handle );
			}
			catch ( SecurityException )
			{
				return null;
			}
		}
		#endregion //ControlFromHandle

		#region IsClr1
		/// <summary>
		/// Computed once at type load; true only when running on a version 1 runtime.
		/// </summary>
		internal static readonly bool IsClr1 = 1 == Environment.Version.Major;
		#endregion //IsClr1

		#region DrawMac9Lines
		/// <summary>
        /// Given a base color, determines a second/light color that can be used when drawing lines.
        /// </summary>
        /// <param name="g">Graphics that will be used to draw lines.</param>
        /// <param name="rect">Region to be drawn.</param>
		/// <param name="baseColor">Base color.</param>
		/// <param name="vertical">Whether to draw line vertically or horizontally.</param>
        public static void DrawMac9Lines( System.Drawing.Graphics g, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, bool vertical )
        {
			// An empty rectangle has nothing to draw, so no pens are created.
			if (rect.Width == 0 ||
				rect.Height == 0)
				return;

            Pen primary = new Pen( DrawUtility.LightLight( baseColor ) );
            Pen secondary = new Pen( DrawUtility.DarkDark( baseColor ) );

            // Lines run across the strip: vertical mode steps over x columns, horizontal mode over
            // y rows.
            int from = vertical ? rect.Left   : rect.Top;
            int to   = vertical ? rect.Right  : rect.Bottom;

            if ( (to-from) % 2 != 0 )
            	to--;

            // Matching the parity of the first index means the first line is always a light one,
            // e.g. from = 10 gives firstLine 0, so i = 10 is light and i = 11 dark.
            int firstLine = from % 2;
			for (int i = from; i < to; i++)
			{
				bool secondaryLine = !(i%2 == firstLine);

				Pen linePen = secondaryLine ? secondary : primary;

				if ( vertical )
				{
					// Dark lines are shifted one pixel further along than light ones (Top+1 to
					// Bottom-1 versus Top to Bottom-2), which makes each pair look raised.
					if ( secondaryLine )
						g.DrawLine( linePen, i, rect.Top+1, i, rect.Bottom-1 );
					else
						g.DrawLine( linePen, i, rect.Top, i, rect.Bottom-2 );
				}
				else
				{
					if ( secondaryLine )
						g.DrawLine( linePen, rect.Left+1, i, rect.Right-1, i );
					else
						g.DrawLine( linePen, rect.Left, i, rect.Right-2, i );
				}
			}

			// The pens are created per call, so they are disposed here.
			primary.Dispose();
			secondary.Dispose();
		}
		#endregion DrawMac9Lines

		#region DrawVC6Lines
		/// <summary>
        /// Given a base color, determines a second/light color that can be used when drawing lines.
        /// </summary>
        /// <param name="g">Graphics that will be used to draw lines.</param>
        /// <param name="rect">Region to be drawn.</param>
		/// <param name="baseColor">Base color.</param>
		/// <param name="vertical">Whether to draw line vertically or horizontally.</param>
        public static void DrawVC6Lines( System.Drawing.Graphics g, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, bool vertical )
        {
			if (rect.Width == 0 ||
				rect.Height == 0)
				return;

            // Shrinking by one makes Right and Bottom address the last pixel inside the rectangle,
            // because DrawLine includes both end points.
            --rect.Width;
            --rect.Height;

			// nothing to do if exceed threshold
			if ( !vertical && rect.Height < 7 )
				return;

			// Below 7 pixels across, there is not enough room for the two bars placed around the
			// center.
			if ( vertical && rect.Width < 7 )
				return;

            Rectangle lines;
			if ( vertical )
				lines = new Rectangle( rect.Left, rect.Top, 2, rect.Height );
			else 
				lines = new Rectangle( rect.Left, rect.Top, rect.Width, 2 );

			// Two bars sit on either side of the center. Example: vertical, Left 0, width 20 (19
			// after shrinking) gives center 9, so the bars cover columns 6 to 8 and 10 to 12, with
			// column 9 left open.
			int center = vertical ? rect.Left + rect.Width/2 : rect.Top + rect.Height/2;
			if ( vertical )
				lines.X = center - 3;
			else
				lines.Y = center - 3;

			Pen light = new Pen( DrawUtility.LightLight( baseColor ) );
            Pen dark  = new Pen( DrawUtility.Dark( baseColor ) );
            
            // 1st 2px line has the light color on the top and left
			// and dark color on the bottom and right
			g.DrawLine( light, lines.Left, lines.Top, lines.Left, lines.Bottom );
			// Each bar is outlined with light on its left and top edges and dark on its right and
			// bottom edges, so it looks raised.
			g.DrawLine( dark, lines.Right, lines.Top, lines.Right, lines.Bottom );
			g.DrawLine( light, lines.Left, lines.Top, lines.Right, lines.Top );
			g.DrawLine( dark, lines.Left, lines.Bottom, lines.Right, lines.Bottom );

			// Moves the same 2-pixel rectangle to the second bar position, one pixel past the
			// center.
			if ( vertical )
				lines.X = center + 1;
			else
				lines.Y = center + 1;
			g.DrawLine( light, lines.Left, lines.Top, lines.Left, lines.Bottom );
            g.DrawLine( dark, lines.Right, lines.Top, lines.Right, lines.Bottom );
			g.DrawLine( light, lines.Left, lines.Top, lines.Right, lines.Top );
			g.DrawLine( dark, lines.Left, lines.Bottom, lines.Right, lines.Bottom );

			light.Dispose();
			dark.Dispose();
        }

        #endregion // DrawVC6Lines

		#region GetTabChangeType
		/// <summary>
		/// Maps a PropertyIds value straight to the work it needs. Appearance and settings changes
		/// redo all metrics and fonts; layout-affecting properties redo metrics and repaint;
		/// IsSelectedTab and TabAreaAppearance only repaint; unlisted ids give None.
		/// </summary>
		internal static TabManagerChangeType GetTabChangeType( PropertyIds property )
		{
			switch ( property )
			{
				case PropertyIds.ActiveTabAppearance:
				case PropertyIds.HotTrackingTabAppearance:
				case PropertyIds.TabAppearance:
				case PropertyIds.SelectedTabAppearance:
				case PropertyIds.Appearance:
					return TabManagerChangeType.AllMetrics | TabManagerChangeType.Invalidate | TabManagerChangeType.Font;
				case PropertyIds.Settings:
				case PropertyIds.DefaultPaneSettings:					
				case PropertyIds.DefaultGroupSettings:
				case PropertyIds.GroupSettings:
					return TabManagerChangeType.AllMetrics | TabManagerChangeType.Invalidate | TabManagerChangeType.Font;
				case PropertyIds.TabAreaAppearance:
					return TabManagerChangeType.Invalidate;
				case PropertyIds.TabStyle:
				case PropertyIds.ChildPaneStyle:
				case PropertyIds.WindowStyle:
				case PropertyIds.CaptionStyle:
				case PropertyIds.CaptionLocation:
				case PropertyIds.TabLocation:
				case PropertyIds.TabSizing:
				case PropertyIds.Size:
				case PropertyIds.Closed:
				case PropertyIds.Text:
				case PropertyIds.TextTab:
				case PropertyIds.IsMdiChild:
				case PropertyIds.CompressUnpinnedTabs:
				case PropertyIds.UnpinnedTabStyle:
				case PropertyIds.TabWidth:
					return TabManagerChangeType.AllMetrics | TabManagerChangeType.Invalidate;
				// Pinned changes the pane set, so only the
				// count-dependent metrics are dropped, not all of them.
				case PropertyIds.Pinned:
					// Pinned changes the pane set, so only the count-dependent metrics are
					// dropped, not all of them.
					return TabManagerChangeType.Collection | TabManagerChangeType.Invalidate;
				case PropertyIds.IsSelectedTab:
					return TabManagerChangeType.Invalidate;
				case PropertyIds.ToolTipTab:
					return TabManagerChangeType.None;
				case PropertyIds.Panes:
				case PropertyIds.CaptionButtonAlignment:
				case PropertyIds.ImageTransparentColor:
				case PropertyIds.AllowDrop:
				case PropertyIds.DoubleClickAction:
				case PropertyIds.MdiChildIcon:
				case PropertyIds.CanDisplayAsMdiChild:
					return TabManagerChangeType.None;
			}

			return TabManagerChangeType.None;
		}

		/// <summary>
		/// Walks a nested change notification. For settings or collection sources the inner
		/// PropertyIds is used, recursing into the Trigger when one exists. For appearance sources,
		/// only the four tab appearances are inspected further; any other property falls back to
		/// the one-argument map. A null info, or any other source, gives None.
		/// </summary>
		internal static TabManagerChangeType GetTabChangeType( PropertyIds propertyChanged, PropChangeInfo propChangeInfo )
		{
			if ( propChangeInfo == null )
				return TabManagerChangeType.None;

			if ( propChangeInfo.Source is PaneSettings || 
				propChangeInfo.Source is GroupSettings || 
				propChangeInfo.Source is DockAreasCollection ||
				propChangeInfo.Source is DockablePanesCollection )
			{
				// A settings or collection change whose id is not a PropertyIds value cannot be
				// classified, so it is ignored.
				if ( ! ( propChangeInfo.PropId is PropertyIds ) )
					return TabManagerChangeType.None;

				PropertyIds propId = (PropertyIds)propChangeInfo.PropId;

				if ( propChangeInfo.Trigger == null )
					return GetTabChangeType( propId );
				else
					return GetTabChangeType( propId, propChangeInfo.Trigger );
			}
			else if ( propChangeInfo.Source is Infragistics.Win.AppearanceBase )
			{
				switch ( propertyChanged )
				{
					case PropertyIds.ActiveTabAppearance:
					case PropertyIds.HotTrackingTabAppearance:
					case PropertyIds.TabAppearance:
					case PropertyIds.SelectedTabAppearance:
						break;
					default:
						return GetTabChangeType( propertyChanged );
				}

				// A font change anywhere in the trigger chain of a tab appearance changes tab
				// sizes, so everything is recomputed.
				if ( IsFontDataChange( propChangeInfo ) )
					return TabManagerChangeType.AllMetrics | TabManagerChangeType.Invalidate | TabManagerChangeType.Font;
				else if ( propChangeInfo.PropId is Infragistics.Win.AppearancePropIds )
				{
					Infragistics.Win.AppearancePropIds appearancePropId = (Infragistics.Win.AppearancePropIds)propChangeInfo.PropId;

					switch ( appearancePropId )
					{
						// Images, borders and alpha can affect tab metrics, so these force a
						// metrics recalculation as well as a repaint.
						case Infragistics.Win.AppearancePropIds.Image:
						case Infragistics.Win.AppearancePropIds.ImageBackground:
						case Infragistics.Win.AppearancePropIds.ImageBackgroundStyle:
						case Infragistics.Win.AppearancePropIds.BorderColor:
						case Infragistics.Win.AppearancePropIds.BorderColor3DBase:
						case Infragistics.Win.AppearancePropIds.AlphaLevel:
							return TabManagerChangeType.AllMetrics | TabManagerChangeType.Invalidate;
					}
				}

				// Any other tab appearance change, such as a color, only needs a repaint.
				return TabManagerChangeType.Invalidate;
			}
            
			return TabManagerChangeType.None;
		}

		/// <summary>
		/// Returns true when the change is a FontData property, or an appearance FontData or
		/// AlphaLevel id. When the source is an appearance with a Trigger, it recurses into that
		/// trigger instead.
		/// </summary>
		private static bool IsFontDataChange( PropChangeInfo propChangeInfo )
		{
			if ( propChangeInfo == null )
				return false;

			if ( propChangeInfo.PropId is FontDataPropIds )
				return true;
			else if ( propChangeInfo.Source is AppearanceBase && propChangeInfo.Trigger != null )
				return IsFontDataChange( propChangeInfo.Trigger );			
			else if ( propChangeInfo.PropId is Infragistics.Win.AppearancePropIds )
			{
				Infragistics.Win.AppearancePropIds appPropId = (Infragistics.Win.AppearancePropIds)propChangeInfo.PropId;
				return appPropId == Infragistics.Win.AppearancePropIds.FontData ||
					appPropId == Infragistics.Win.AppearancePropIds.AlphaLevel;
			}
           
			return false;
		}

		#endregion //GetTabChangeType

		#region IsWindowVisible
		/// <summary>
		/// Managed controls are judged by their Visible property. Any other window is judged by its
		/// own WS_VISIBLE style bit, read with GetWindowLong.
		/// </summary>
		internal static bool IsWindowVisible( IntPtr hwnd )
		{
			Control control = Utilities.ControlFromHandle( hwnd );
			if ( control != null )
			{
				if ( ! control.Visible )
					return false;
			}
			else
			{
				IntPtr wndStyle = NativeWindowMethods.GetWindowLong( hwnd, NativeWindowMethods.GWL_STYLE );
				if ( ! NativeWindowMethods.AreBitsPresent( wndStyle, NativeWindowMethods.WS_VISIBLE ) )
					return false;
			}

			return true;
		}
		#endregion //IsWindowVisible

		#region PositionDialogButtons
		internal static void PositionDialogButtons( string buttonSizeResource, System.Windows.Forms.Button[] buttons )
		{
			Size size = (Size)Shared.SR.GetObject( "DockControlsFormButtonSize" );
			PositionDialogButtons( size, buttons );
		}

		/// <summary>
		/// Lays the buttons out right to left in one row. The anchor is the largest Right and
		/// largest Top among them, and each button is resized and placed directly left of the
		/// previous one with no gap; e.g. rights 200 and 280 with width 75 put buttons[0] at x 205
		/// and buttons[1] at x 130.
		/// </summary>
		internal static void PositionDialogButtons( System.Drawing.Size size, System.Windows.Forms.Button[] buttons )
		{
			// Null or empty input leaves every button untouched.
			if ( buttons == null || buttons.Length <= 0 )
				return;

			Point loc = Point.Empty;

			foreach ( Button button in buttons )
			{
				if (button.Right > loc.X)
					loc.X = button.Right;

				if (button.Top > loc.Y)
					loc.Y = button.Top;
			}

			for ( int i = 0; i < buttons.Length; i++ )
			{
				Button button = buttons[ i ];
				button.Size = size;
				loc.Offset( -size.Width, 0 );
				button.Location = loc;
			}
		}
		#endregion //PositionDialogButtons

		#endregion Private

		#region Internal

		#region ActivateForm
		/// <summary>
		/// When Activate is refused, falls back to Win32 calls. An MDI child is activated by
		/// sending WM_MDIACTIVATE to its MdiClient parent; any other form is brought to the
		/// foreground. Failures of these fallbacks are swallowed.
		/// </summary>
		internal static void ActivateForm( System.Windows.Forms.Form form )
		{
			try  
			{
				form.Activate();
			}
			catch ( SecurityException )
			{
				// Only change zorder if visible
				if ( !form.Visible || !form.IsHandleCreated )
					return;

				// GetParent is used because reading Parent may itself need permission; a null or
				// non-MdiClient parent means no message is sent.
				if ( form.IsMdiChild )
				{
					Control parent = Utilities.GetParent( form );
					if (parent is MdiClient)
					{
						try
						{
							NativeWindowMethods.SendMessageApi( parent.Handle, NativeWindowMethods.WM_MDIACTIVATE, form.Handle, IntPtr.Zero );
						}
						catch ( SecurityException ) {}
					}

				}
				else
				{
					try
					{
						NativeWindowMethods.SetForegroundWindowApi( form.Handle );
					}
					catch ( SecurityException ) {}
				}
			}
		} 
		#endregion //ActivateForm

		#region ActiveForm
		/// <summary>
		/// Same assert-then-null pattern as ControlFromHandle, so callers must handle a null form.
		/// </summary>
		internal static Form ActiveForm
		{
			get
			{
				try
				{
					// requires all window permission
					UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
					if ( Infragistics.Win.Utilities.CanAssert )
						perm.Assert();            
					return Form.ActiveForm;
				}
				catch ( SecurityException )
				{
					return null;
				}
			}
		} 
		#endregion //ActiveForm

		#region FindForm
		internal static Form FindForm( System.Windows.Forms.Control control )
		{
			try
			{
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );

				if ( Infragistics.Win.Utilities.CanAssert )
					perm.Assert();            
 
				return control.FindForm();
			}
			catch ( SecurityException )
			{
				return null;
			}
		}

		#endregion //FindForm

		#region FocusControl
		/// <summary>
		/// Falls back to the native SetFocus call when Focus() is refused. The return value is the
		/// control's actual Focused state, so it also reports whether the fallback worked.
		/// </summary>
		internal static bool FocusControl( System.Windows.Forms.Control control )
		{
			try
			{
				return control.Focus();
			}
			catch ( SecurityException )
			{
				try
				{
					if ( control.CanFocus )
						NativeWindowMethods.SetFocusApi( control.Handle );
				}
				catch ( SecurityException )
				{
					// Ignore if security exception is thrown.
					//
				}
			}

			return control.Focused;
		}
		#endregion //FocusControl

		#region GetContainerControl
		internal static IContainerControl GetContainerControl( System.Windows.Forms.Control control )
		{
			try
			{
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );

				if ( Infragistics.Win.Utilities.CanAssert )
					perm.Assert();            
 
				return control.GetContainerControl();
			}
			catch ( SecurityException )
			{
				return null;
			}
		}
		#endregion //GetContainerControl

		#region GetOwner

		/// <summary>
		/// Returns null both when the form has no owner and when the permission check fails.
		/// </summary>
		internal static Form GetOwner( Form form )
		{
			try
			{
				// requires all window permission
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Infragistics.Win.Utilities.CanAssert )
					perm.Assert();
            
				return form.Owner;
			}
			catch ( SecurityException )
			{
				return null;
			}
		}
		#endregion //GetOwner

		#region GetParent
		/// <summary>
		/// A null control short-circuits to null before any permission work.
		/// </summary>
		internal static System.Windows.Forms.Control GetParent( System.Windows.Forms.Control control )
		{
			if ( control == null )
				return null;

			try
			{
				// requires all window permission
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Infragistics.Win.Utilities.CanAssert )
					perm.Assert();
            
				return control.Parent;
			}
			catch ( SecurityException )
			{
				return null;
			}
		}
		#endregion //GetParent

		#region SetActiveControl

		/// <summary>
		/// A refused assignment is silently ignored, leaving the previous active control in place.
		/// </summary>
		internal static void SetActiveControl( System.Windows.Forms.IContainerControl container, System.Windows.Forms.Control activeControl )
		{
			try
			{
				container.ActiveControl = activeControl;
			}
			catch ( SecurityException ) {}
		}

		#endregion //SetActiveControl

		#region SetCursorPosition
		/// <summary>
		/// Tries the managed Cursor.Position setter first, then SetCursorPos; if both are refused,
		/// the cursor stays where it is.
		/// </summary>
		internal static void SetCursorPosition( Point screenPosition )
		{
			try
			{
				System.Windows.Forms.Cursor.Position = screenPosition;
			}
			catch ( SecurityException )
			{
				try
				{
					NativeWindowMethods.SetCursorPosApi( screenPosition );
				}
				catch ( SecurityException ) {}
			}
		}
		#endregion //SetCursorPosition

		#region VerifyPermission

		/// <summary>
		/// When asserting is allowed, the assert stops the demand's stack walk at this frame, so
		/// only this assembly's grant is checked. Otherwise the whole call chain must hold the
		/// permission, and Demand throws SecurityException if any caller lacks it.
		/// </summary>
		internal static void VerifyPermission( System.Security.IStackWalk permission )
		{
            if ( Infragistics.Win.Utilities.CanAssert )
				permission.Assert();

            VerifyPermissionHelper( permission );
		}

		private static void VerifyPermissionHelper( System.Security.IStackWalk permission )
		{
			permission.Demand();
		}

		#endregion //VerifyPermission		
    
		#region GetWeakReferenceTarget
		/// <summary>
		/// Returns null for a null reference or a collected target, so callers need only one null
		/// check.
		/// </summary>
		internal static object GetWeakReferenceTarget( WeakReference weakRef )
		{
			try
			{
				if ( weakRef == null || ! weakRef.IsAlive )
					return null;

				return weakRef.Target;
			}
			catch ( InvalidOperationException )
			{
				return null;
			}
		}		
		#endregion //GetWeakReferenceTarget

		
		#region GetClientAreaOffset
		/// <summary>
		/// Returns the distance from the form's outer corner to its client area, which is the width
		/// of the border and caption. Bounds is parent-relative when the form has a parent, so it
		/// is converted to screen coordinates first. Example: outer corner at screen (100,50) and
		/// client origin at (108,80) gives (8,30).
		/// </summary>
		internal static Point GetClientAreaOffset( Form form )
		{
			Rectangle bounds = form.Bounds;
			Point ptWorkArea;

			Point p = bounds.Location;

			Control parent = GetParent( form );
			if ( parent == null )
				ptWorkArea = p;
			else
				ptWorkArea = parent.PointToScreen( p );

			Point ptClient = form.PointToScreen( form.ClientRectangle.Location );
			
			return new Point( ptClient.X - ptWorkArea.X, ptClient.Y - ptWorkArea.Y );
		}
		#endregion GetClientAreaOffset

		#region CreateImageFromResource
		internal static Bitmap CreateImageFromResource( string imageResourceName )
		{
			Bitmap image = null;
			Stream stream = null;

			try
			{
				// The resource name is resolved relative to UltraDockManager's namespace, so
				// callers pass only the short file name.
				stream = typeof( UltraDockManager ).Module.Assembly.GetManifestResourceStream( typeof( UltraDockManager ), imageResourceName );
				// A missing resource, or an image that is not a Bitmap, yields null rather than
				// throwing.
				if ( stream != null )
					image = Image.FromStream( stream, true ) as Bitmap;
			}
			catch ( Exception )
			{
				// Any load failure also yields null, so callers must handle a missing image.
				image = null;
			}

			return image;
		}
		#endregion CreateImageFromResource

		#region GetMdiParent
		/// <summary>
		/// A null form short-circuits to null; otherwise this uses the same assert-then-null
		/// pattern as the other lookups.
		/// </summary>
		internal static System.Windows.Forms.Form GetMdiParent( System.Windows.Forms.Form form )
		{
			if ( form == null )
				return null;

			try
			{
				// requires all window permission
				UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Infragistics.Win.Utilities.CanAssert )
					perm.Assert();
            
				return form.MdiParent;
			}
			catch ( SecurityException )
			{
				return null;
			}
		}
		#endregion //GetMdiParent

		#endregion Internal

		#endregion Methods

	}


}
