/*
 * Paints a shadowed, scaled-down snapshot of the navigator form's selected item at the top right
 * of a transparent, double-buffered control. The snapshot is taken fresh on every paint: a
 * DockableControlPane or Form stored in the selected item's DataValue is captured to a bitmap,
 * which is then scaled, drawn and disposed. Selection changes invalidate the control so the next
 * paint shows the new item. Dispose removes the subscription and drops the form reference.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Policy;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorPreviewPanel : Control
	{
		/// <summary>
		/// All sizes are in pixels; the shadow depth and padding are reserved on the bottom and
		/// right of the preview area.
		/// </summary>
		private const int ShadowDepth = 5;
		private const int PaddingBottom = 5;
		private const int PaddingRight = 7;
		/// <summary>
		/// Lower limit used when scaling, so a wide image is not shrunk below 200 pixels high (or
		/// below the panel height, if that is smaller).
		/// </summary>
		private const int MinPreviewHeight = 200;
		
		internal const int MinPanelHeight = 210;

		internal const int PanelWidth = 213;
		private NavigatorForm navigatorForm;

        #region CTor
        public NavigatorPreviewPanel( NavigatorForm navigatorForm )
		{
			this.navigatorForm = navigatorForm;
			this.navigatorForm.SelectedIndexChanged += new EventHandler( this.navigatorForm_SelectedIndexChanged );

            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.BackColor = Color.Transparent;
        } 
        #endregion //CTor

        #region Base class overrides
        protected override void Dispose(bool disposing)
		{
			// Clearing navigatorForm makes PaintSelectedItemPreview return early, so a paint after
			// disposal draws nothing.
			if ( disposing && navigatorForm != null )
			{
				navigatorForm.SelectedIndexChanged -= new EventHandler( this.navigatorForm_SelectedIndexChanged );
				navigatorForm = null;
			}

			base.Dispose( disposing );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			this.PaintSelectedItemPreview( e );
		}

		#endregion //Base class overrides

		#region Utility methods

		private static Bitmap GetFormPreviewImage(Form form)
		{
			// A form without a handle gives no preview; otherwise the caller owns and must dispose
			// the returned bitmap.
			if (false == form.IsHandleCreated)
				return null;

			// DrawToBitmap on a form may misplace the client area, so the whole form is
			// drawn and the client area offset is computed separately.
			//
			using (Bitmap temp = new Bitmap(form.Width, form.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
			{
				form.DrawToBitmap(temp, new Rectangle(Point.Empty, temp.Size));

				// The client size could be 0x0. In that case we default to the size of the form.
				//
				Size scaledSize = form.ClientSize;
				// A zero client dimension falls back to the whole form size, so the bitmap never
				// has a zero width or height.
				if (scaledSize.Height == 0 || scaledSize.Width == 0)
					scaledSize = form.Size;

				Bitmap bmp = new Bitmap(scaledSize.Width, scaledSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					Point offset = Utilities.GetClientAreaOffset(form);
					// Copies a client-sized block starting at the client-area offset, cutting the
					// window frame out of the full-form capture.
					g.DrawImage(temp, new Rectangle(Point.Empty, scaledSize), new Rectangle(offset, scaledSize), GraphicsUnit.Pixel);
				}

				return bmp;
			}
		}

		private static Bitmap GetPanePreviewImage( DockableControlPane pane )
		{
			// Each unmet precondition (not initialized, no element, no host control, no handle,
			// zero size) returns null, which makes the paint skip the preview.
			if ( !pane.IsInitialized )
				return null;

			PaneUIElement paneElement = pane.Element;
			if ( paneElement == null )
				return null;

			Control hwndControl = paneElement.Control;

			if ( hwndControl == null )
				return null;

			Control paneControl = pane.Control;
			if ( !paneControl.IsHandleCreated )
				return null;

			if ( paneControl.Width == 0 || paneControl.Height == 0 )
				return null;

			//Getting the image of the pane controls
			Bitmap bmp;

			// DrawToBitmap is used when the pane contains a caption drawn by the control itself
			// or when the pane's caption is hidden, since drawing the pane element would then
			// only draw the client content.
			if ( pane.ContainsFloatingDockAreaCaption || pane.SettingsResolved.ShowCaption == DefaultableBoolean.False )
			{
				// Here the control's own DrawToBitmap covers everything visible, so one capture at
				// the control's size is enough.
				bmp = new Bitmap(paneControl.Width, paneControl.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				paneControl.DrawToBitmap(bmp, new Rectangle(Point.Empty, paneControl.Size));
			}
			else
			{
				// The pane element may extend past the control so the image is created using
				// the element's rect and the bounds are computed relative to the screen.
				//
				Rectangle elemRect = paneElement.Rect;
				bmp = new Bitmap(elemRect.Width, paneElement.Rect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

				Graphics g = Graphics.FromImage(bmp);
				
				try
				{
					// The pane is drawn in its entirety and the graphics is aligned to the
					// element's origin.
					//
					Point virtualOrigin = new Point(-elemRect.Location.X, -paneElement.Rect.Location.Y);
					g.RenderingOrigin = virtualOrigin;
					g.TranslateTransform(virtualOrigin.X, virtualOrigin.Y);

					pane.Element.Draw(g, pane.Element.Rect, false, AlphaBlendMode.Standard);
				}
				finally
				{
					if (g != null)
						g.Dispose();
				}

				Point screenPoint = hwndControl.PointToScreen(paneElement.Rect.Location);
				Point clientOffset = paneControl.PointToScreen(Point.Empty);
				// Both points are in screen coordinates, so their difference is the control's
				// position inside the element. Example: element at screen (100,100) and control at
				// (104,124) give a paint offset of (4,24).
				Point paintOffset = new Point(clientOffset.X - screenPoint.X, clientOffset.Y - screenPoint.Y);

				paneControl.DrawToBitmap(bmp, new Rectangle(paintOffset, paneControl.Size));
			}

			return bmp;
		}
		#endregion // Utility methods

		#region Private/Internal Methods

		private void PaintSelectedItemPreview( PaintEventArgs e )
		{
			if (this.navigatorForm == null)
				return;

			// With no selection, or a DataValue that is neither a pane nor a form, nothing is
			// painted.
			ValueListItem selectedItem = this.navigatorForm.SelectedItem;
			if ( selectedItem == null )
				return;

			DockableControlPane pane = selectedItem.DataValue as DockableControlPane;
			Form f = selectedItem.DataValue as Form;

			Bitmap bitmap = null;

			if (pane != null)
				bitmap = GetPanePreviewImage( pane );
			else if (f != null)
			{
				bitmap = NavigatorPreviewPanel.GetFormPreviewImage(f);
			}

			if ( bitmap == null )
				return;

			try
			{
				int panelHeight = this.Height - NavigatorPreviewPanel.ShadowDepth - NavigatorPreviewPanel.PaddingBottom;
				int panelWidth = this.Width - NavigatorPreviewPanel.ShadowDepth - NavigatorPreviewPanel.PaddingRight;

				// We don't want to upscale the images.
				//
                int minHeight = Math.Min(NavigatorPreviewPanel.MinPreviewHeight, panelHeight);
				// The scale never exceeds 1, so images are only shrunk. It first fits the width,
				// then grows back to meet minHeight if the height got too small. Example: a
				// 220x210 panel and a 440x300 bitmap give a 208x200 area; 208/440 is about 0.47,
				// so the height is about 142, below 200, and the scale becomes 200/300.
				float scale = Math.Min(1, (float)panelWidth / (float)bitmap.Width);

				if (bitmap.Height * scale < minHeight)
					scale = Math.Min(1, (float)minHeight / (float)bitmap.Height);

				int maxHeight = Math.Min(panelHeight, (int)Math.Round(bitmap.Height * scale, MidpointRounding.AwayFromZero));
				int maxWidth = Math.Min(panelWidth, (int)Math.Round(bitmap.Width * scale, MidpointRounding.AwayFromZero));

				// Aligned to the right of panelWidth, which leaves PaddingRight plus ShadowDepth
				// free beyond it.
				Rectangle destRect = new Rectangle(panelWidth - maxWidth, 0, maxWidth, maxHeight);
				// The source is the destination size divided back by the scale, which crops rather
				// than squeezes overflow. In the example, dest 208x200 maps to a 312x300 source,
				// so only the left 312 of 440 columns show.
				Rectangle sourceRect = new Rectangle(0, 0, (int)Math.Round(maxWidth / scale, MidpointRounding.AwayFromZero), (int)Math.Round(maxHeight / scale, MidpointRounding.AwayFromZero));

				// The shadow is drawn before the image, so the image covers the part of the shadow
				// under it.
				DrawUtility.DrawBorderShadow( e.Graphics, e.ClipRectangle,
                    destRect, Color.Black, 70, 0, (byte)NavigatorPreviewPanel.ShadowDepth);

				e.Graphics.DrawImage(bitmap, destRect, sourceRect, GraphicsUnit.Pixel);
			}
			finally
			{
				// Each paint creates a new bitmap, so it is disposed here even if drawing throws.
				bitmap.Dispose();
			}
		}

		#endregion //Private/Internal Methods	
    
		#region EventHandlers

		private void navigatorForm_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Invalidating only schedules a repaint; the new snapshot is captured in OnPaint.
			this.Invalidate();
		}

		#endregion //EventHandlers

	}
}
