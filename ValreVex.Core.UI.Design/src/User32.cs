using System.Runtime.InteropServices;

namespace ValreVex.Core.UI.Design
{
	/// <summary>
	/// Methods and helper functions for native user32 calls.
	/// </summary>
	public static class User32
	{
		/// <summary>
		/// GetKeyState sets the high-order bit, making the short negative, while the key is down.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern short GetKeyState(int nVirtKey);
	}
}
