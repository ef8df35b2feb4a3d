/*
 * Wraps Marshal calls for unmanaged memory: allocating a global block, copying bytes in either
 * direction between it and a managed array, freeing it, and getting a type's unmanaged size.
 */
using System;
using System.Runtime.InteropServices;

namespace Infragistics.Documents.Reports.Utils
{
	using System.Security;

	internal class MarshalProxy
	{
		/// <summary>
		/// The caller owns the returned block and must release it with FreeHGlobal.
		/// </summary>
		[SecurityCritical]
		internal static IntPtr AllocHGlobal(int cb)
		{
			return Marshal.AllocHGlobal(cb);
		}

		[SecurityCritical]
		internal static void Copy(IntPtr source, byte[] destination, int startIndex, int length)
		{
			Marshal.Copy(source, destination, startIndex, length);
		}

		[SecurityCritical]
		internal static void Copy(byte[] source, int startIndex, IntPtr destination, int length)
		{
			Marshal.Copy(source, startIndex, destination, length);
		}

		[SecurityCritical]
		internal static void FreeHGlobal(IntPtr hglobal)
		{
			Marshal.FreeHGlobal(hglobal);
		}

		internal static int SizeOf(Type t)
		{
			return Marshal.SizeOf(t);
		}
	}
}
