using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock.Menus;
using Infragistics.Win.IGControls;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// A class for MDI child forms that when combined with UltraDockManager
	/// provide docking tabbed document capabilities.
	/// </summary>
	public class MdiChildForm : MdiChildFormBase
	{
		#region constructor

		/// <summary>
		/// Creates a new instance of an MdiChildForm.
		/// </summary>
		/// <param name="pane">The pane with which to associate this form.</param>
		/// <param name="manager">The UltraDockManager that will be tabbing and positioning this form.</param>
		internal MdiChildForm(DockableControlPane pane, UltraDockManager manager) 
			: base(pane, manager)
		{
		}

		#endregion constructor

		#region overriden protected properties

		/// <summary>
		/// Gets a boolean value indicating if UI Permission Window=unrestricted is set.
		/// </summary>
		protected override bool IsFullTrust
		{
			get { return true; }
		}

		#endregion overriden protected properties

		#region overriden protected methods

		/// <summary>
		/// Processes Windows messages.
		/// </summary>
		/// <param name="message">The Windows Message to process.</param>
		protected override void WndProc( ref Message message ) 
		{
			switch ( message.Msg )
			{
				case NativeWindowMethods.WM_NCRBUTTONUP:
					
					// The base handler runs first. After that, the context menu may have been
					// cleared or the form disposed, so both are checked before showing anything.
					base.WndProc( ref message );

					// Since we are setting the form's context menu to null, we need to make sure that the
					// context menu hasn't been disposed.
					//
					if ( this.ContextMenu == null || this.Disposing || this.IsDisposed )
						break;

					IntPtr pt = message.LParam;
					int lParam = (int)pt.ToInt64( );
					// LParam packs screen coordinates into two signed 16-bit halves. The casts
					// keep negative positions on secondary monitors, so 0xFFF6_0010 gives x=16,
					// y=-10.
					int xPos = (short)( lParam & 0xFFFF );
					int yPos = lParam >> 16;

				// Make sure to conver the screen coordinates to the client coordinates when calling the
				// Show method of the Context menu
					Point message_pt = this.PointToClient( new Point( xPos, yPos ) );

					this.ContextMenu.Show( this, message_pt );
					break;
				
				case NativeWindowMethods.WM_GETMINMAXINFO:

					base.WndProc( ref message );

					// The pane's limits describe the client area. AdjustWindowRectEx below adds
					// the frame, caption and menu sizes for the form's current styles, so the
					// tracking limits Windows applies match those client sizes.
					Size minimumSize = this.Pane.ActualMinimumSize;
					Size maximumSize = this.Pane.ActualMaximumSize;

					// Don't mess with the sizing if the Minimum- and MaximumSize properties are empty
					if ( minimumSize.IsEmpty && maximumSize.IsEmpty )
					{
						message.Result = IntPtr.Zero;
						break;
					}

					NativeWindowMethods.MINMAXINFO minmaxinfo =
						(NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure( message.LParam, typeof( NativeWindowMethods.MINMAXINFO ) );
					IntPtr windowST = NativeWindowMethods.GetWindowLong( this.Handle, NativeWindowMethods.GWL_STYLE );
					int ws = (int)windowST.ToInt64( );
					IntPtr windowSX = NativeWindowMethods.GetWindowLong( this.Handle, NativeWindowMethods.GWL_EXSTYLE );
					int wse = (int)windowSX.ToInt64( );
					bool hasMenu = this.Menu != null && this.Menu.MenuItems.Count > 0;

					if ( ! minimumSize.IsEmpty )
					{
						NativeWindowMethods.RECT minRect = NativeWindowMethods.RECT.FromLTWH( 0, 0, minimumSize.Width, minimumSize.Height );
						NativeWindowMethods.AdjustWindowRectEx( ref minRect, ws, hasMenu, wse );

						minmaxinfo.ptMinTrackSize =
							new NativeWindowMethods.POINT(
							minimumSize.Width == 0 ? minmaxinfo.ptMinTrackSize.X : minRect.Right - minRect.Left,
							minimumSize.Height == 0 ? minmaxinfo.ptMinTrackSize.Y : minRect.Bottom - minRect.Top
							);
					}

					if ( ! maximumSize.IsEmpty )
					{
						NativeWindowMethods.RECT maxRect = NativeWindowMethods.RECT.FromLTWH( 0, 0, maximumSize.Width, maximumSize.Height );
						NativeWindowMethods.AdjustWindowRectEx( ref maxRect, ws, hasMenu, wse );

						minmaxinfo.ptMaxTrackSize =
							new NativeWindowMethods.POINT(
							maximumSize.Width == 0 ? minmaxinfo.ptMaxTrackSize.X : maxRect.Right - maxRect.Left,
							maximumSize.Height == 0 ? minmaxinfo.ptMaxTrackSize.Y : maxRect.Bottom - maxRect.Top
							);
					}

					// The changed structure is written back into the buffer Windows passed, and
					// returning zero tells Windows the message was handled.
					Marshal.StructureToPtr( minmaxinfo, message.LParam, true );
					
					message.Result = IntPtr.Zero;
					break;

				default:
					base.WndProc( ref message );
					break;
			}
		}

		#endregion overriden protected methods
	}
}
