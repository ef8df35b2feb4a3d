/*
 * Hooks native context-menu popup windows so an UltraContextMenuManager can draw their border and
 * background. Subclass takes a lock on the type, creates the single shared manager on first use
 * and wraps each new, valid window handle in a ContextMenuPopup, stored in a table keyed by that
 * handle. Each popup changes the window's styles, swaps the frame size the system adds for the
 * menu's own border widths, and paints WM_PRINTCLIENT through an offscreen bitmap. When the window
 * gets WM_NCDESTROY, the popup raises DestroyWindow and the manager removes its entry under the
 * same lock.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win.UltraWinDock.Menus
{
	[Obsolete("This class is obsolete")]
	internal class ContextMenuPopupManager
	{     
		#region ContextMenuPopup

		/// <summary>
		/// This class does the actual subclassing. Every time a context menu is displayed a new instance of this class is created
		/// to draw the border and background of the menu window.
		/// </summary>
        [Obsolete("This class is obsolete")]
		protected class ContextMenuPopup : NativeWindow
		{
			#region Member Variables

			private UltraContextMenuManager menu;			
			private NativeWindowMethods.WindowStyle originalWindowStyle;
			private NativeWindowMethods.WindowStyleEx originalWindowStyleEx;
			/// <summary>
			/// Total frame width and height that the window's styles add, taken from
			/// AdjustWindowRectEx; WM_WINDOWPOSCHANGING takes these off each proposed size and adds
			/// the menu's border widths instead.
			/// </summary>
			private Int32 extraX;
			private Int32 extraY;

			#endregion //Member Variables

			#region Constructor

			/// <summary>
			/// The styles are changed before AssignHandle, and the frame size is measured from the
			/// style values kept in the fields. AdjustWindowRectEx grows an empty rect outward, so
			/// a 3-pixel frame on each side gives (-3,-3,3,3), which makes extraX and extraY 6.
			/// </summary>
			internal ContextMenuPopup(UltraContextMenuManager menu, IntPtr hwnd)
			{
				this.menu = menu;

				//make the original window a border style window
				this.originalWindowStyle = NativeWindowMethods.UpdateWindowStyle(hwnd, NativeWindowMethods.WindowStyle.WS_OVERLAPPED, 
					NativeWindowMethods.WindowStyle.WS_BORDER);

				//make the original window a dialog modal window
				this.originalWindowStyleEx = NativeWindowMethods.UpdateWindowStyleEx(hwnd, NativeWindowMethods.WindowStyleEx.WS_EX_LEFT, 
					NativeWindowMethods.WindowStyleEx.WS_EX_DLGMODALFRAME | NativeWindowMethods.WindowStyleEx.WS_EX_WINDOWEDGE);

				//Get the width and height offset required for the new window styles
				NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
				NativeWindowMethods.AdjustWindowRectEx(ref rect, this.originalWindowStyle, false, this.originalWindowStyleEx);	
				this.extraX = rect.Right - rect.Left;
				this.extraY = rect.Bottom - rect.Top;

				AssignHandle(hwnd);
			}

			#endregion //Constructor

			private EventHandler destroyWindow;
			/// <summary>
			/// Add and remove use a CompareExchange loop. If another thread changes the delegate
			/// between the read and the write, the exchange returns that newer value and the
			/// combine is tried again.
			/// </summary>
			public event EventHandler DestroyWindow
			{
				add
				{
					EventHandler current;
					EventHandler expected;

					current = (EventHandler)this.destroyWindow;

					do
					{
						expected = current;
						current = (EventHandler)System.Threading.Interlocked.CompareExchange(ref this.destroyWindow, expected + value, current);
					} while (current != expected);
				}
				remove
				{
					EventHandler current;
					EventHandler expected;

					current = (EventHandler)this.destroyWindow;

					do
					{
						expected = current;
						current = (EventHandler)System.Threading.Interlocked.CompareExchange(ref this.destroyWindow, expected - value, current);
					} while (current != expected);
				}
			}
			/// <summary>
			/// The popup itself is the sender, which the manager needs to find the handle to
			/// remove.
			/// </summary>
			protected virtual void OnDestroyWindow(EventArgs e)
			{
				if (this.destroyWindow != null)
					this.destroyWindow(this, e);
			}

			#region Properties

			/// <summary>
			/// These properties read GetWindowRect, so they are in screen coordinates and include
			/// the non-client area.
			/// </summary>
			private Point Location
			{
				get
				{
					NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
					NativeWindowMethods.GetWindowRect(this.Handle, ref rect);
					return new Point( rect.Left, rect.Top);
				}
			}

			private Size Size
			{
				get
				{
					NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
					NativeWindowMethods.GetWindowRect(this.Handle, ref rect);
					return new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);
				}
			}

			private Rectangle DesktopBounds
			{
				get
				{
					NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT();
					NativeWindowMethods.GetWindowRect(this.Handle, ref rect);
					return rect.ToRectangle();
				}
			}

			/// <summary>
			/// Whole window size at origin zero, used as the drawing area for both erasing and
			/// printing.
			/// </summary>
			private Rectangle DisplayRectangle
			{
				get
				{
					return new Rectangle(Point.Empty, this.Size);
				}
			}

			#endregion //Properties

			#region WndProc

			protected override void WndProc(ref Message m)
			{
				switch (m.Msg)
				{
					// Background and border are drawn first into a bitmap. The viewport is then
					// moved by the border widths so the window's own WM_PRINT output lands inside
					// the border, and the bitmap is copied to the DC passed in WParam. Success
					// returns without base processing; any exception falls through to the break
					// and default handling.
					case NativeWindowMethods.WM_PRINTCLIENT:
						Rectangle clientRect = this.DisplayRectangle;
						Bitmap image = null;
						PaintEventArgs printEventArgs = null;
						Graphics imageGraphics = null;
						Graphics messageGraphics = null;
						IntPtr dcHandle = IntPtr.Zero;

						try
						{
							image = new Bitmap(clientRect.Width, clientRect.Height);
							imageGraphics = Graphics.FromImage(image);
							printEventArgs = new PaintEventArgs(imageGraphics, clientRect);

							//draw the background and border of the menu
							this.menu.EraseBackground(printEventArgs);
							this.menu.NonClientPaint(printEventArgs, clientRect);

							//get the window border offsets, so we can move the coordinate space over for drawing the client area of the menu
							UIElementBorderWidths borderWidths = menu.GetBorderWidth();
							dcHandle = imageGraphics.GetHdc();
							NativeWindowMethods.POINT pt = new NativeWindowMethods.POINT();
							pt.X = borderWidths.Left;
							pt.Y = borderWidths.Top;
							// SetViewportOrgEx writes the previous origin back into pt, so the
							// second call restores it. With 2-pixel borders, the first call moves
							// the origin to (2,2) and the second puts back the earlier origin.
							NativeWindowMethods.SetViewportOrgEx(dcHandle, pt.X, pt.Y, ref pt);

							//draw the menu element
							const Int32 WM_PRINT = NativeWindowMethods.WM_PRINT;
							NativeWindowMethods.SendMessage(m.HWnd, WM_PRINT, dcHandle, m.LParam);

							//move the coordinate space back so we can draw the rest of the popup window
							NativeWindowMethods.SetViewportOrgEx(dcHandle, pt.X, pt.Y, ref pt);
							// The handle is zeroed after release so the finally block does not
							// release it a second time.
							imageGraphics.ReleaseHdc(dcHandle);
							dcHandle = IntPtr.Zero;

							//draw the popup into the clients device context
							messageGraphics = Graphics.FromHdc(m.WParam);
							messageGraphics.DrawImage(image, clientRect, 0, 0, clientRect.Width, clientRect.Height, GraphicsUnit.Pixel);
							return;
						}
						catch
						{
							// fall back to the default processing
						}
						finally
						{
							if (dcHandle != IntPtr.Zero)
								imageGraphics.ReleaseHdc(dcHandle);
							if (printEventArgs != null)
								printEventArgs.Dispose();
							if (imageGraphics != null)
								imageGraphics.Dispose();
							if (messageGraphics != null)
								messageGraphics.Dispose();
							if (image != null)
								image.Dispose();
						}
						break;

					// Return is reached whether or not EraseBackground handled the message, so the
					// base window procedure never erases this window.
					case NativeWindowMethods.WM_ERASEBKGND:
						Graphics graphics = null;
                        try{

						    graphics = Graphics.FromHdc( m.WParam );
						    Rectangle rect = this.DisplayRectangle;
						    PaintEventArgs args = new PaintEventArgs( graphics, rect );
						    if ( menu.EraseBackground( args ) )
						    {
							    // Return false to stop any default processing from taking place.
							    m.Result = new IntPtr( 0 );
						    }
                        }
                        finally
                        {
                            if (graphics != null)
                                graphics.Dispose();
                        }
						return;
					// Only proposals that change the size are adjusted. For example, cx 120 with
					// extraX 6 and 1-pixel left and right borders becomes 116, and the struct is
					// written back before base processing sees it.
					case NativeWindowMethods.WM_WINDOWPOSCHANGING:
						NativeWindowMethods.WINDOWPOS windowsPos = (NativeWindowMethods.WINDOWPOS)m.GetLParam( typeof( NativeWindowMethods.WINDOWPOS ) );
						if( ( windowsPos.flags & NativeWindowMethods.SWP_FLAGS.SWP_NOSIZE ) == 0 )
						{
							UIElementBorderWidths borderWidth = menu.GetBorderWidth();
							windowsPos.cx = windowsPos.cx - extraX;
							windowsPos.cy = windowsPos.cy - extraY;
							windowsPos.cx = windowsPos.cx + ( borderWidth.Left + borderWidth.Right );
							windowsPos.cy = windowsPos.cy + ( borderWidth.Top + borderWidth.Bottom );					
							Marshal.StructureToPtr( windowsPos, m.LParam, false );
						}
						break;                    
					// When WParam is 1 the first rect is the proposed window rect; shrinking it by
					// the border widths leaves the client area inside the border the menu draws,
					// so a left edge of 100 with a 2-pixel border becomes 102.
					case NativeWindowMethods.WM_NCCALCSIZE:
						if( m.WParam.ToInt64() == 1 )
						{
							NativeWindowMethods.NCCALCSIZE_PARAMS parms = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );
							UIElementBorderWidths borderWidth = menu.GetBorderWidth();							
							parms.rectProposed.Left     = parms.rectProposed.Left + borderWidth.Left;
							parms.rectProposed.Right    = parms.rectProposed.Right - borderWidth.Right;
							parms.rectProposed.Top      = parms.rectProposed.Top + borderWidth.Top;
							parms.rectProposed.Bottom   = parms.rectProposed.Bottom - borderWidth.Bottom;							
							Marshal.StructureToPtr( parms, m.LParam, false );
						}
						break;
				}

				// Base processing runs after the adjustments above, so the system sees the changed
				// structures.
				base.WndProc(ref m);

				// WM_NCDESTROY is the last message the window receives; the handle is still assigned here.
				const Int32 WM_NCDESTROY = 0x0082;
				if (m.Msg == WM_NCDESTROY)
					this.OnDestroyWindow(EventArgs.Empty);
			}

			#endregion //WndProc
		}

		#endregion //ContextMenuPopup

		/// <summary>
		/// One shared instance, created by GetManager and used only inside a lock on the type.
		/// </summary>
		private static ContextMenuPopupManager manager;

		/// <summary>
		/// Maps each window handle to its ContextMenuPopup; the table keeps the popup referenced
		/// until the window is destroyed.
		/// </summary>
		private System.Collections.Hashtable menus;
		private EventHandler destroyWindowHandler;

		private ContextMenuPopupManager() { }

		#region Properties

		/// <summary>
		/// One cached delegate, so every popup subscribes with the same handler instance.
		/// </summary>
		private EventHandler DestroyWindowHandler
		{
			get
			{
				if( this.destroyWindowHandler == null )
					this.destroyWindowHandler = new EventHandler( this.OnDestroyWindow );
				return this.destroyWindowHandler;
			}
		}		

		#endregion //Properties

		#region Event Handlers

		/// <summary>
		/// Called from the popup's WndProc on WM_NCDESTROY, while its Handle still matches the
		/// table key; it locks the same object as Subclass.
		/// </summary>
		private void OnDestroyWindow(object sender, EventArgs e)
		{
			lock(typeof(ContextMenuPopupManager))
			{
				ContextMenuPopup contextMenuPopup = sender as ContextMenuPopup;
				if (contextMenuPopup != null)
				{
					this.Menus.Remove( contextMenuPopup.Handle );
				}	
			}
		}

		#endregion //Event Handlers

		#region Private/Internal Methods

		private Hashtable Menus
		{
			get
			{
				if( this.menus == null )
					this.menus = new Hashtable( 5 );
				return this.menus;
			}
		}

		/// <summary>
		/// Invalid handles and handles already in the table are skipped, so a window is subclassed
		/// at most once. The lookup goes through the static instance, which is this object when
		/// called from Subclass.
		/// </summary>
		private void AddItem( UltraContextMenuManager contextMenu, IntPtr hwnd )
		{	
			if( !NativeWindowMethods.IsWindow( hwnd ) )
				return;

			// Check to see if we already have a popup object
			ContextMenuPopup contextMenuPopup = manager.FindItem( hwnd );
			if( contextMenuPopup != null )
				return;

			contextMenuPopup = new ContextMenuPopup( contextMenu, hwnd );
			this.Menus.Add( hwnd, contextMenuPopup );

			contextMenuPopup.DestroyWindow += this.DestroyWindowHandler;
		}

		/// <summary>
		/// Returns null for handles that are not in the table, or for a value that is not a
		/// ContextMenuPopup.
		/// </summary>
		private ContextMenuPopup FindItem( IntPtr hwnd )
		{
            ContextMenuPopup contextMenuPopup = null;

            if (!this.Menus.ContainsKey(hwnd))
                return null;

            contextMenuPopup = this.Menus[hwnd] as ContextMenuPopup;
			return contextMenuPopup;
		}

		/// <summary>
		/// Lazy creation has no lock of its own; Subclass calls it only while holding the lock on
		/// the type.
		/// </summary>
		private static ContextMenuPopupManager GetManager()
		{
			if( manager == null )
				manager = new ContextMenuPopupManager();
			return manager;
		}

		#endregion //Private/Internal Methods

		#region Static Methods

		internal static void Subclass( UltraContextMenuManager contextMenu, IntPtr hwnd )
		{
			lock( typeof( ContextMenuPopupManager ) )
			{
				ContextMenuPopupManager manager = ContextMenuPopupManager.GetManager();
				manager.AddItem( contextMenu, hwnd );
			}
		}
		#endregion //Static Methods
	}
}
