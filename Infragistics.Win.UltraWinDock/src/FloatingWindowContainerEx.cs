using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Soap;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{	
	/// <summary>
	/// Extends the <see cref="FloatingWindowContainer"/> class.
	/// </summary>
	internal class FloatingWindowContainerEx : FloatingWindowContainer
	{
		internal FloatingWindowContainerEx() : base()		
		{
		}

		#region WndProc
		
		/// <summary>
		/// Overrides the window procedure to intercept window messages we are interested in.
		/// </summary>
		/// <param name="message">Win32 Message as a <see cref="Message"/></param>
		protected override void WndProc( ref Message message )
		{
			const int WM_GETMINMAXINFO = 0x0024;
			if ( message.Msg == WM_GETMINMAXINFO )
			{
				// The base handler fills MINMAXINFO first. After that, only the minimum tracking
				// size is overridden, to one caption button, so the borderless window can be
				// resized very small.
				base.WndProc( ref message );

				NativeWindowMethods.MINMAXINFO mMinMaxInfo;
				mMinMaxInfo = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure( message.LParam, typeof( NativeWindowMethods.MINMAXINFO ) );
				Size captionButtonSize = SystemInformation.CaptionButtonSize;
				mMinMaxInfo.ptMinTrackSize = new NativeWindowMethods.POINT( captionButtonSize.Width, captionButtonSize.Height );
				Marshal.StructureToPtr( mMinMaxInfo, message.LParam, true );
				message.Result = new IntPtr( 0 );
				return;
			}

			// when the owner is an mdi child, activate it instead
			//
			const int WM_MOUSEACTIVATE = 0x0021;
			// Mouse activation is passed to the base handler unless the owner is an MDI
			// child, in which case that child is activated instead.
			if ( message.Msg == WM_MOUSEACTIVATE )
			{
				Form parentForm = Utilities.GetOwner( this );

				if ( null != parentForm && parentForm.IsMdiChild )
				{
					parentForm.Activate();
					return;
				}

				base.WndProc( ref message );
				return;
			}

			const int WM_ACTIVATEAPP = 0x001C;
			if ( message.Msg == WM_ACTIVATEAPP)
			{
				// After the application gains or loses activation, the manager syncs the
				// visibility of floating panes to it.
				base.WndProc(ref message);

				if ( null != this.Manager )
					this.Manager.SyncFloatingPaneVisibilityWithFormActive();

				return;
			}

			// catch alt+space and show the system menu of the owner form
			//
			const int WM_SYSCHAR   = 0x106;
			const int VK_SPACE = 0x20;
			if (WM_SYSCHAR == message.Msg)
			{
				Form parentForm = Utilities.GetOwner(this);

				// Alt+Space opens the owner form's system menu by sending SC_KEYMENU with the
				// space character. Any other system character goes to the base handler.
				if (null != parentForm && VK_SPACE == (message.WParam.ToInt32()))
				{
					parentForm.Activate();

					const int WM_SYSCOMMAND = 0x112;
					const int SC_KEYMENU = 0xF100;

					NativeWindowMethods.SendMessageApi( parentForm.Handle, WM_SYSCOMMAND, new IntPtr(SC_KEYMENU), message.WParam );

					return;
				}

				base.WndProc(ref message);

				return;
			}

			// process the base class
			base.WndProc (ref message);
		}
	
		#endregion //WndProc

		#region IsFullTrust

		/// <summary>
		/// Indicates whether the containing assembly is in full trust.
		/// </summary>
		protected override bool IsFullTrust { get { return true; } }

		#endregion //IsFullTrust
	}
}
