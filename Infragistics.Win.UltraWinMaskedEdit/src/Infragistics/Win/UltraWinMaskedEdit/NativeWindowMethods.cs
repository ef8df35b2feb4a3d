/*
 * Names Win32 message codes for window text and for edit-control selection, lines and character
 * positions in one nested enum; the class holds nothing else.
 */
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
	internal class NativeWindowMethods
	{
		#region WindowMessages
		internal enum WindowMessages
		{
			#region Message Definitions

			WM_CLEAR						= 0x0303,
			WM_GETTEXT						= 0x000D,
			WM_GETTEXTLENGTH				= 0x000E,

			EM_GETSEL						= 0x00B0,
			EM_SETSEL						= 0x00B1,
			EM_REPLACESEL					= 0x00C2,
			EM_LINEFROMCHAR					= 0x00C9,
			EM_LINEINDEX					= 0x00BB,
			EM_LINELENGTH					= 0x00C1,
			EM_GETFIRSTVISIBLELINE			= 0x00CE,
			EM_GETLINECOUNT					= 0x00BA,
			EM_POSFROMCHAR					= 0x00D6,
			/// <summary>
			/// This code is written as WM_USER (0x0400) plus an offset of 58.
			/// </summary>
			EM_GETCHARFORMAT				= 0x0400 + 58,

			#endregion //Message Definitions
		}
		#endregion WindowMessages
	}
}
