using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Infragistics.Documents.Reports.TTF
{
	/// <summary>
	/// The Windows calls that read a font's TrueType data from the screen device context.
	/// </summary>
	[SecurityCritical]
	internal static class NativeWindowMethods
	{
		[DllImport("user32.dll", EntryPoint = "GetDC")]
		public static extern IntPtr GetDCApi(IntPtr hwnd);

		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		public static extern int ReleaseDCApi(IntPtr hwnd, IntPtr hdc);

		[DllImport("gdi32.dll", EntryPoint = "SelectObject")]
		public static extern IntPtr SelectObjectApi(IntPtr hdc, IntPtr obj);

		[DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
		public static extern bool DeleteObjectApi(IntPtr obj);

		[DllImport("gdi32.dll", EntryPoint = "GetFontData")]
		public static extern uint GetFontDataApi(IntPtr hdc, uint table, uint offset, byte[] buffer, uint length);
	}
}
