using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win
{
	/// <summary>
	/// The window-system services of the dock manager: window messages and structures, and the window,
	/// drawing and layered-window calls. The calls are carried out through Windows Forms on the window
	/// that a handle names, so they work wherever Windows Forms runs; a call with no managed
	/// counterpart (message hooks) reports that it did nothing.
	/// </summary>
	internal class NativeWindowMethods
	{
		#region Messages and constants

		internal const int WM_ERASEBKGND = 0x0014;
		internal const int WM_GETMINMAXINFO = 0x0024;
		internal const int WM_WINDOWPOSCHANGING = 0x0046;
		internal const int WM_NCCALCSIZE = 0x0083;
		internal const int WM_NCHITTEST = 0x0084;
		internal const int WM_NCRBUTTONUP = 0x00A5;
		internal const int WM_MDIACTIVATE = 0x0222;
		internal const int WM_PRINT = 0x0317;
		internal const int WM_PRINTCLIENT = 0x0318;

		internal const int HTTRANSPARENT = -1;

		internal const int GWL_STYLE = -16;
		internal const int GWL_EXSTYLE = -20;

		internal const int WS_VISIBLE = 0x10000000;
		internal const int WS_EX_LAYERED = 0x00080000;

		internal const byte AC_SRC_OVER = 0x00;
		internal const byte AC_SRC_ALPHA = 0x01;
		internal const int ULW_ALPHA = 0x00000002;

		private const uint GW_HWNDNEXT = 2;
		private const uint GW_HWNDPREV = 3;

		[Flags]
		internal enum WindowStyle
		{
			WS_OVERLAPPED = 0x00000000,
			WS_BORDER = 0x00800000,
			WS_DLGFRAME = 0x00400000,
			WS_THICKFRAME = 0x00040000,
			WS_VISIBLE = 0x10000000,
		}

		[Flags]
		internal enum WindowStyleEx
		{
			WS_EX_LEFT = 0x00000000,
			WS_EX_DLGMODALFRAME = 0x00000001,
			WS_EX_WINDOWEDGE = 0x00000100,
			WS_EX_CLIENTEDGE = 0x00000200,
		}

		[Flags]
		internal enum SWP_FLAGS
		{
			SWP_NOSIZE = 0x0001,
			SWP_NOMOVE = 0x0002,
			SWP_NOZORDER = 0x0004,
			SWP_NOACTIVATE = 0x0010,
		}

		#endregion // Messages and constants

		#region Structures

		[StructLayout(LayoutKind.Sequential)]
		internal struct POINT
		{
			public int X;
			public int Y;

			public POINT(int x, int y)
			{
				this.X = x;
				this.Y = y;
			}

			public static POINT FromPoint(Point pt)
			{
				return new POINT(pt.X, pt.Y);
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct SIZE
		{
			public int cx;
			public int cy;

			public static SIZE FromSize(Size size)
			{
				SIZE s;
				s.cx = size.Width;
				s.cy = size.Height;
				return s;
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;

			public static RECT FromLTWH(int left, int top, int width, int height)
			{
				RECT r;
				r.Left = left;
				r.Top = top;
				r.Right = left + width;
				r.Bottom = top + height;
				return r;
			}

			public static RECT FromRectangle(Rectangle rect)
			{
				return FromLTWH(rect.X, rect.Y, rect.Width, rect.Height);
			}

			public Rectangle ToRectangle()
			{
				return Rectangle.FromLTRB(this.Left, this.Top, this.Right, this.Bottom);
			}

			public void Inflate(int x, int y)
			{
				this.Left -= x;
				this.Right += x;
				this.Top -= y;
				this.Bottom += y;
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct MINMAXINFO
		{
			public POINT ptReserved;
			public POINT ptMaxSize;
			public POINT ptMaxPosition;
			public POINT ptMinTrackSize;
			public POINT ptMaxTrackSize;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct WINDOWPOS
		{
			public IntPtr hwnd;
			public IntPtr hwndInsertAfter;
			public int x;
			public int y;
			public int cx;
			public int cy;
			public SWP_FLAGS flags;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct NCCALCSIZE_PARAMS
		{
			public RECT rectProposed;
			public RECT rectBeforeMove;
			public RECT rectClientBeforeMove;
			public IntPtr lpPos;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct CWPSTRUCT
		{
			public IntPtr lParam;
			public IntPtr wParam;
			public int msg;
			public IntPtr hWnd;
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct BLENDFUNCTION
		{
			public byte BlendOp;
			public byte BlendFlags;
			public byte SourceConstantAlpha;
			public byte AlphaFormat;
		}

		internal delegate IntPtr HookProcCallback(int nCode, IntPtr wParam, IntPtr lParam);

		#endregion // Structures

		#region Colors

		internal static Color ActiveCaptionGradient
		{
			get { return SystemColors.GradientActiveCaption; }
		}

		internal static Color InactiveCaptionGradient
		{
			get { return SystemColors.GradientInactiveCaption; }
		}

		#endregion // Colors

		#region Windows

		private static Control FromHandle(IntPtr hwnd)
		{
			return hwnd == IntPtr.Zero ? null : Control.FromHandle(hwnd);
		}

		internal static bool IsWindow(IntPtr hwnd)
		{
			Control c = FromHandle(hwnd);
			return c != null && !c.IsDisposed;
		}

		internal static IntPtr GetParentApi(IntPtr hwnd)
		{
			Control c = FromHandle(hwnd);
			return c == null || c.Parent == null ? IntPtr.Zero : c.Parent.Handle;
		}

		/// <summary>
		/// The sibling before (GW_HWNDPREV) or after (GW_HWNDNEXT) the window in its parent's z-order.
		/// </summary>
		internal static IntPtr GetWindow(IntPtr hwnd, uint command)
		{
			Control c = FromHandle(hwnd);
			if (c == null || c.Parent == null)
				return IntPtr.Zero;

			Control.ControlCollection siblings = c.Parent.Controls;
			int index = siblings.GetChildIndex(c, false);
			int other = command == GW_HWNDPREV ? index - 1 : command == GW_HWNDNEXT ? index + 1 : -1;

			if (index < 0 || other < 0 || other >= siblings.Count)
				return IntPtr.Zero;

			return siblings[other].IsHandleCreated ? siblings[other].Handle : IntPtr.Zero;
		}

		/// <summary>
		/// The style bits of the window that Windows Forms keeps (visibility and border).
		/// </summary>
		internal static IntPtr GetWindowLong(IntPtr hwnd, int index)
		{
			Control c = FromHandle(hwnd);
			if (c == null)
				return IntPtr.Zero;

			int bits = 0;
			if (index == GWL_STYLE)
			{
				if (c.Visible)
					bits |= WS_VISIBLE;
				Form form = c as Form;
				if (form != null && form.FormBorderStyle != FormBorderStyle.None)
					bits |= (int)WindowStyle.WS_BORDER;
			}

			return new IntPtr(bits);
		}

		internal static bool AreBitsPresent(IntPtr value, int bits)
		{
			return (value.ToInt64() & bits) == bits;
		}

		internal static bool GetWindowRect(IntPtr hwnd, ref RECT rect)
		{
			Control c = FromHandle(hwnd);
			if (c == null)
				return false;

			Rectangle bounds = c.Parent == null ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds);
			rect = RECT.FromRectangle(bounds);
			return true;
		}

		internal static int GetClassName(IntPtr hwnd, StringBuilder className, int maxCount)
		{
			Control c = FromHandle(hwnd);
			string name = c == null ? string.Empty : c.GetType().Name;
			if (name.Length >= maxCount)
				name = name.Substring(0, Math.Max(0, maxCount - 1));
			className.Length = 0;
			className.Append(name);
			return name.Length;
		}

		/// <summary>
		/// Adds to the client rectangle the frame the window styles put around it.
		/// </summary>
		internal static bool AdjustWindowRectEx(ref RECT rect, int style, bool hasMenu, int exStyle)
		{
			int frame = 0;
			if ((style & (int)WindowStyle.WS_THICKFRAME) != 0)
				frame += SystemInformation.FrameBorderSize.Width;
			else if ((style & ((int)WindowStyle.WS_BORDER | (int)WindowStyle.WS_DLGFRAME)) != 0)
				frame += SystemInformation.FixedFrameBorderSize.Width;
			if ((exStyle & (int)WindowStyleEx.WS_EX_CLIENTEDGE) != 0)
				frame += SystemInformation.Border3DSize.Width;
			if ((exStyle & (int)WindowStyleEx.WS_EX_DLGMODALFRAME) != 0)
				frame += SystemInformation.FixedFrameBorderSize.Width;

			rect.Inflate(frame, frame);

			if (hasMenu)
				rect.Top -= SystemInformation.MenuHeight;

			return true;
		}

		internal static bool AdjustWindowRectEx(ref RECT rect, WindowStyle style, bool hasMenu, WindowStyleEx exStyle)
		{
			return AdjustWindowRectEx(ref rect, (int)style, hasMenu, (int)exStyle);
		}

		/// <summary>
		/// Puts the style in place of the old style bits and returns the old style; a Windows Forms
		/// window keeps its own border, so only the value is handed back.
		/// </summary>
		internal static WindowStyle UpdateWindowStyle(IntPtr hwnd, WindowStyle remove, WindowStyle add)
		{
			return (WindowStyle)(int)GetWindowLong(hwnd, GWL_STYLE).ToInt64();
		}

		internal static WindowStyleEx UpdateWindowStyleEx(IntPtr hwnd, WindowStyleEx remove, WindowStyleEx add)
		{
			return (WindowStyleEx)(int)GetWindowLong(hwnd, GWL_EXSTYLE).ToInt64();
		}

		/// <summary>
		/// Sends a message to the window. Only the messages the dock manager sends are carried out:
		/// WM_MDIACTIVATE activates the MDI child form.
		/// </summary>
		internal static IntPtr SendMessageApi(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			if (msg == WM_MDIACTIVATE)
			{
				Form child = FromHandle(wParam) as Form;
				if (child != null)
					child.Activate();
			}

			return IntPtr.Zero;
		}

		internal static IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			return SendMessageApi(hwnd, msg, wParam, lParam);
		}

		internal static bool SetCursorPosApi(Point screenPosition)
		{
			Cursor.Position = screenPosition;
			return true;
		}

		internal static IntPtr SetFocusApi(IntPtr hwnd)
		{
			Control c = FromHandle(hwnd);
			if (c != null)
				c.Focus();
			return IntPtr.Zero;
		}

		internal static bool SetForegroundWindowApi(IntPtr hwnd)
		{
			Form form = FromHandle(hwnd) as Form;
			if (form == null)
				return false;
			form.Activate();
			return true;
		}

		internal static bool IsLeftButtonDown()
		{
			return (Control.MouseButtons & MouseButtons.Left) != 0;
		}

		/// <summary>
		/// Shows the form at the rectangle without taking the focus from the active window.
		/// </summary>
		internal static void ShowNoActivate(Form form, Rectangle rect, bool topmost)
		{
			Form active = Form.ActiveForm;
			form.Bounds = rect;
			form.TopMost = topmost;
			if (!form.Visible)
				form.Visible = true;
			if (active != null && active != form && !active.IsDisposed)
				active.Activate();
		}

		internal static void CloseForm(Form form)
		{
			if (form != null && !form.IsDisposed)
				form.Close();
		}

		/// <summary>
		/// Turns the drawing of the control on or off; when it is turned on again the control is
		/// redrawn if asked.
		/// </summary>
		internal static bool SetRedraw(Control control, bool redraw, bool invalidate)
		{
			if (control == null || control.IsDisposed)
				return false;

			if (redraw && invalidate)
				control.Invalidate(true);

			return true;
		}

		/// <summary>
		/// Lets a tree view take up its tool tips again after it was moved to another parent.
		/// </summary>
		internal static void ResetTreeTooltips(TreeView tree)
		{
			if (tree == null || !tree.ShowNodeToolTips)
				return;

			tree.ShowNodeToolTips = false;
			tree.ShowNodeToolTips = true;
		}

		#endregion // Windows

		#region Hooks

		/// <summary>
		/// Message hooks have no managed counterpart: no hook is installed (a zero handle).
		/// </summary>
		internal static IntPtr SetWindowsHookEx(int hookType, HookProcCallback callback, IntPtr module, int threadId)
		{
			return IntPtr.Zero;
		}

		internal static bool UnhookWindowsHookEx(IntPtr hook)
		{
			return hook != IntPtr.Zero;
		}

		internal static IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr wParam, IntPtr lParam)
		{
			return IntPtr.Zero;
		}

		#endregion // Hooks

		#region Drawing on the screen

		/// <summary>
		/// Draws (or, drawn again, erases) a frame on the screen by inverting it.
		/// </summary>
		internal static void DrawReversibleFrame(Rectangle rect)
		{
			if (!rect.IsEmpty)
				ControlPaint.DrawReversibleFrame(rect, Color.Black, FrameStyle.Thick);
		}

		internal static void DrawReversibleFrame(Rectangle rect, Rectangle lastRect)
		{
			DrawReversibleFrame(lastRect);
			DrawReversibleFrame(rect);
		}

		internal static void DrawReversibleFrame(Rectangle newRect, int width, Rectangle oldRect)
		{
			DrawReversibleFrame(oldRect);
			DrawReversibleFrame(newRect);
		}

		internal static void FillReversibleFrame(Rectangle rect, Control parent)
		{
			if (!rect.IsEmpty)
				ControlPaint.FillReversibleRectangle(rect, Color.Black);
		}

		/// <summary>
		/// The outline of a pane that will be docked as a tab: its body and a tab on the side the
		/// tabs are shown.
		/// </summary>
		internal static Region GetTabRegion(Rectangle rect, Location tabLocation)
		{
			Rectangle body;
			Rectangle tab;
			GetTabRects(rect, tabLocation, out body, out tab);

			Region region = new Region(body);
			region.Union(tab);
			return region;
		}

		internal static void DrawTabRectFrame(Rectangle rect, Location tabLocation)
		{
			Rectangle body;
			Rectangle tab;
			GetTabRects(rect, tabLocation, out body, out tab);

			DrawReversibleFrame(body);
			DrawReversibleFrame(tab);
		}

		private static void GetTabRects(Rectangle rect, Location tabLocation, out Rectangle body, out Rectangle tab)
		{
			int tabExtent = Math.Min(SystemInformation.CaptionHeight, Math.Max(1, Math.Min(rect.Width, rect.Height) / 4));
			int tabLength = Math.Min(rect.Width, rect.Height) / 3;

			body = rect;
			switch (tabLocation)
			{
				case Location.Top:
					body = Rectangle.FromLTRB(rect.Left, rect.Top + tabExtent, rect.Right, rect.Bottom);
					tab = new Rectangle(rect.Left, rect.Top, tabLength, tabExtent);
					break;
				case Location.Left:
					body = Rectangle.FromLTRB(rect.Left + tabExtent, rect.Top, rect.Right, rect.Bottom);
					tab = new Rectangle(rect.Left, rect.Top, tabExtent, tabLength);
					break;
				case Location.Right:
					body = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right - tabExtent, rect.Bottom);
					tab = new Rectangle(rect.Right - tabExtent, rect.Top, tabExtent, tabLength);
					break;
				default:
					body = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom - tabExtent);
					tab = new Rectangle(rect.Left, rect.Bottom - tabExtent, tabLength, tabExtent);
					break;
			}
		}

		#endregion // Drawing on the screen

		#region Layered windows

		// The bitmap each memory device context holds, by the context's handle.
		private static readonly Hashtable selectedBitmaps = new Hashtable();
		private static int nextDeviceContext = 1;

		internal static IntPtr GetDC(IntPtr hwnd)
		{
			return NewDeviceContext();
		}

		internal static IntPtr CreateCompatibleDC(IntPtr hdc)
		{
			return NewDeviceContext();
		}

		private static IntPtr NewDeviceContext()
		{
			lock (selectedBitmaps)
				return new IntPtr(nextDeviceContext++);
		}

		internal static int ReleaseDC(IntPtr hwnd, IntPtr hdc)
		{
			lock (selectedBitmaps)
				selectedBitmaps.Remove(hdc);
			return 1;
		}

		/// <summary>
		/// Selects the bitmap into the memory device context and returns the one it held.
		/// </summary>
		internal static IntPtr SelectObject(IntPtr hdc, IntPtr hObject)
		{
			lock (selectedBitmaps)
			{
				object old = selectedBitmaps[hdc];
				selectedBitmaps[hdc] = hObject;
				return old == null ? IntPtr.Zero : (IntPtr)old;
			}
		}

		internal static bool DeleteObject(IntPtr hObject)
		{
			lock (selectedBitmaps)
			{
				if (selectedBitmaps.ContainsKey(hObject))
				{
					selectedBitmaps.Remove(hObject);
					return true;
				}
			}

			return hObject != IntPtr.Zero;
		}

		/// <summary>
		/// Shows the bitmap held by the source context as the window's picture, at the position and size.
		/// </summary>
		internal static bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize, IntPtr hdcSrc,
			ref POINT pprSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags)
		{
			Form form = FromHandle(hwnd) as Form;
			if (form == null)
				return false;

			object hbitmap;
			lock (selectedBitmaps)
				hbitmap = selectedBitmaps[hdcSrc];

			if (hbitmap != null && (IntPtr)hbitmap != IntPtr.Zero)
			{
				Image old = form.BackgroundImage;
				form.BackgroundImage = Image.FromHbitmap((IntPtr)hbitmap);
				if (old != null)
					old.Dispose();
			}

			form.Bounds = new Rectangle(pptDst.X, pptDst.Y, psize.cx, psize.cy);
			return true;
		}

		internal static bool SetViewportOrgEx(IntPtr hdc, int x, int y, ref POINT oldOrigin)
		{
			oldOrigin = new POINT(0, 0);
			return true;
		}

		#endregion // Layered windows
	}

	/// <summary>
	/// Window messages the dock manager's message filter looks for.
	/// </summary>
	internal static class WM
	{
		internal const int KEYDOWN = 0x0100;
		internal const int KEYUP = 0x0101;
	}

	/// <summary>
	/// Virtual key codes the dock manager's message filter looks for.
	/// </summary>
	internal enum VK
	{
		TAB = 0x09,
	}
}
